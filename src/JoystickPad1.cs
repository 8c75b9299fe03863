using System;
using UnityEngine;

/// <summary>
/// Virtual thumbstick drawn with this GUITexture as the knob and a child GUITexture as the
/// background.
/// </summary>
[RequireComponent(typeof(GUITexture))]
public class JoystickPad1 : MonoBehaviour
{
	// Array of all joysticks in the scene, used to release a finger latched by another stick
	static private JoystickPad1[] instanceArray;
	static private bool enumeratedJoysticks = false;
	static private float tapTimeDelta = 0.3f;    // Time allowed between taps
	
	public bool touchPad = false;
	public Rect touchZone;               // Rect used for touch area or touchpad effect
	public float deadZone = 0;            // Whether the normalized position should be zero when it is close to zero (within the dead zone).
	public bool normalize = false;            // Whether the normalized position should be normalized.
	public Vector2 position;                  // [ READ ONLY ] The current position of the virtual joystick in -1..1 coordinates
	public int tapCount;
	
	private float lastFingerDownTime = 0;
	private Vector2 fingerDownPos;
	private float touchPadTime = 0;
	
	private int enabledFrame = -1;
	private float m_fTouchSizeMultiple = 0.5f;
	
	private Rect m_GUIRect;                   // Rect of the guiTexture
	private Boundary m_TouchBoundary = new Boundary(); // Boundary defines the joystick's bounds
	
	Vector2 m_vTouchHalfSize;
	Vector2 m_vOriginalPos;
	
	GUITexture m_GUICircle;//内圆
	GUITexture m_GUICircleBackgroud;//外圆
	
	Vector2 m_Pos;
	
	Rect m_KnobInset;
	Rect m_BackInset;
	bool m_bInsetCached = false;
	
	void Start()
	{
		// Cache this component at startup instead of looking up every frame	
		if(m_GUICircle == null)
		{
			m_GUICircle = GetComponent<GUITexture>();       
		}
		if(m_GUICircleBackgroud == null)
		{
			// Any child whose name differs from the knob's becomes the background; with several,
			// the last one found wins.
			GUITexture[] lv_ChildrenGUITextureArray = GetComponentsInChildren<GUITexture>();

			foreach(GUITexture lv_Temper in lv_ChildrenGUITextureArray)
			{
				if(lv_Temper.name != m_GUICircle.name)
				{
					m_GUICircleBackgroud = lv_Temper;
					Color lv_CC = m_GUICircleBackgroud.color;
					lv_CC.a = 0.15f;
					m_GUICircleBackgroud.color = lv_CC;
				}
			}
		}
		
		if(!m_bInsetCached)
		{
			m_KnobInset = m_GUICircle.pixelInset;
			m_BackInset = m_GUICircleBackgroud.pixelInset;
			m_bInsetCached = true;
		}
		m_GUIRect = m_KnobInset;
		Vector3 lv_Pos = transform.position;
		lv_Pos.x = 0.0f;
		lv_Pos.y = 0.0f;
		transform.position = lv_Pos;
		
		// Size follows the larger of the 1280x720 scale factors; m_Pos is a 0..1 screen fraction
		// giving the circle centre.
		float scale_w = Screen.width/1280.0f;
		float scale_h = Screen.height/720.0f;
		float scale = scale_w;
		if(scale <scale_h)scale = scale_h;
		m_GUIRect.width *= scale;
		m_GUIRect.height *= scale;
		
		m_GUIRect.x = m_Pos.x*Screen.width - m_GUIRect.width * 0.5f;
		// Width is used for both offsets, so the circle is centred only when the rect is square.
		m_GUIRect.y = m_Pos.y*Screen.height - m_GUIRect.width * 0.5f;
		
		lv_Pos = m_GUICircleBackgroud.transform.position;
		lv_Pos.x = 0.0f;
		lv_Pos.y = 0.0f;
		m_GUICircleBackgroud.transform.position = lv_Pos;
		Rect lv_Rect =  m_BackInset;
		lv_Rect.width *= scale;
		lv_Rect.height *= scale;
		
		lv_Rect.x = m_Pos.x*Screen.width- lv_Rect.width * 0.5f;
		lv_Rect.y = m_Pos.y*Screen.height- lv_Rect.width * 0.5f;
		
		m_GUICircleBackgroud.pixelInset = lv_Rect;
		
		if(touchPad)
		{
			// If there is a guiTexture on this object, the use it's pixel inset rect as the touch zone
			if(m_GUICircle.texture) touchZone = m_GUIRect;
		}
		else
		{
			// Otherwise, just use width/height
			// Assume joystick for now
			m_vTouchHalfSize.x = m_GUIRect.width * 0.5f;
			m_vTouchHalfSize.y = m_GUIRect.height * 0.5f;
			
			m_vOriginalPos.x = m_GUIRect.x + m_vTouchHalfSize.x;
			m_vOriginalPos.y = m_GUIRect.y + m_vTouchHalfSize.y;
			
			m_TouchBoundary.min.x = (m_GUIRect.x - m_vTouchHalfSize.x);
			m_TouchBoundary.max.x = (m_GUIRect.x + m_vTouchHalfSize.x);
			
			
			
			
			m_TouchBoundary.min.y = (m_GUIRect.y - m_vTouchHalfSize.y);
			m_TouchBoundary.max.y = (m_GUIRect.y + m_vTouchHalfSize.y);
		}
	}
	
	/// <summary>
	/// Calling Start again scales the insets cached by the first Start, so repeated calls do not
	/// compound the scale.
	/// </summary>
	public void SetPos(float Ax, float Ay)
	{
		m_Pos.x = Ax;
		m_Pos.y = Ay;

		Start();
		ResetJoystick();
	}
	
	public void SetPos2(float Ax, float Ay)
	{
		// Ax is given in screen-height units, e.g. 0.2 on 1280x720 gives x fraction 0.1125.
		m_Pos.x = Ax * Screen.height / Screen.width;
		m_Pos.y = Ay;

		Start();
		ResetJoystick();
	}
	// Disable this script.
	
	void Disable()
	{
		gameObject.SetActive(false);
		enumeratedJoysticks = false;
	}
	
	/// <summary>
	/// Puts the knob back at rest and releases the latched finger; -1 means no finger.
	/// </summary>
	void ResetJoystick()
	{
		// Release the finger control and set the joystick back to the default position
		m_GUICircle.pixelInset = m_GUIRect;
		enabledFrame = -1;
		position = Vector2.zero;
		fingerDownPos = Vector2.zero;
		
		if(touchPad)
		{
			Color lv_CC = m_GUICircle.color;
			lv_CC.a = 0.025f;
			m_GUICircle.color = lv_CC;
		}
	}
	
	// Latch the finger if this is a new Touch
	bool IsFingerDown()
	{
		return (enabledFrame != -1);
	}
	void LatchedFinger(int fingerId)
	{
		// If another joystick has latched this finger, then we must release it
		if(enabledFrame == fingerId)
		{
			ResetJoystick();
		}
	}
	
	/// <summary>
	/// The joystick list is gathered once and shared; Disable clears the flag so the next Update
	/// rebuilds it.
	/// </summary>
	void Update()
	{
		// Find all joysticks 
		if(!enumeratedJoysticks)
		{
			instanceArray = FindObjectsOfType(typeof(JoystickPad1)) as JoystickPad1[];
			enumeratedJoysticks = true;
		}
		
		int count = Input.touchCount;
		
		// Adjust the tap time 
		if(touchPadTime>0)
		{
			touchPadTime -= Time.deltaTime;
		}
		else
		{
			tapCount = 0;
		}
		
		if(count==0)
		{
			ResetJoystick();
		}
		else
		{
			for(int i = 0; i < count; i ++)
			{
				Touch touch = Input.GetTouch(i);
				
				Vector2 guiTouchPos = touch.position - m_vTouchHalfSize;
				
				bool shouldLatchFinger = false;
				if(touchPad)
				{
					if(touchZone.Contains(touch.position))
						shouldLatchFinger = true;
				}
				else if(m_GUICircle.HitTest(touch.position))
				{
					shouldLatchFinger = true;
					
				}
				
					
				// Latch the finger for this stick
				if(shouldLatchFinger)
				{
					// A new finger on the stick takes it over and the tap count advances if within
					// 0.3 s of the last tap.
					if(enabledFrame == -1 || enabledFrame != touch.fingerId)
					{
						if(touchPad)
						{
							Color lv_CC = m_GUICircle.color;
							lv_CC.a = 0.15f;
							m_GUICircle.color = lv_CC;
							
							enabledFrame = touch.fingerId;
							fingerDownPos = touch.position;
							lastFingerDownTime = Time.time;
						}
						
						enabledFrame = touch.fingerId;
						
						if(touchPadTime>0)
						{
							tapCount++;
						}
						else
						{
							tapCount = 1;
							touchPadTime = tapTimeDelta;
						}
						
						// Latch the finger for other sticks 
						foreach(JoystickPad1 j in instanceArray)
						{
							if(j!=null && j!=this)
							{
								j.LatchedFinger(touch.fingerId);
							}
						}
					}
				}
				
				if(enabledFrame == touch.fingerId)
				{ 
					
					if(touch.tapCount > tapCount)
						tapCount = touch.tapCount;
					
					// Calculate the position
					if(touchPad)
					{
						// Touchpad mode measures drag from the point the finger went down, clamped
						// to -1..1 over half the zone.
						position.x = Mathf.Clamp((touch.position.x - fingerDownPos.x) / ( touchZone.width / 2), -1, 1); 
						position.y = Mathf.Clamp((touch.position.y - fingerDownPos.y) / ( touchZone.height / 2), -1, 1);  
					}
					else
					{
						// Joystick mode measures from the pad centre in half-size units, e.g. 60
						// px right of centre on a 120 px half-width gives 0.5.
						position.x = (touch.position.x - m_vOriginalPos.x) / m_vTouchHalfSize.x;
						position.y = (touch.position.y  - m_vOriginalPos.y) / m_vTouchHalfSize.y;
					}
					
					// finger lifted
					if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
					{
						ResetJoystick();
					}
				}
			}
		}
		
		// Normalize
		float mag = position.magnitude;
		if(mag < deadZone)
			position = Vector2.zero;
		else if(mag > 1)
			position = position/mag;
		else if(normalize && mag > 0)		
			position = position/mag * Mathf.InverseLerp(deadZone,1,mag);
		if(!touchPad)
		{	
			Rect r = m_GUICircle.pixelInset;
			// Places the knob so its centre sits position half-sizes from the rest centre.
			r.x = (position.x - 1) * m_vTouchHalfSize.x + m_vOriginalPos.x;
			r.y = (position.y - 1) * m_vTouchHalfSize.y + m_vOriginalPos.y;
			m_GUICircle.pixelInset = r;
		}
	}
}
