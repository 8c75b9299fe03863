/*
 * Turns screen touches into held, just-pressed and just-released states for a set of on-screen
 * GUITexture buttons. Awake places and scales each button for the current screen and marks all of
 * them released. The owner must then call ManualUpdate once per frame; it hit-tests every touch
 * against every button, records the holding finger, tints the button and raises one-shot down and
 * up flags. Game code polls GetButtonState for held buttons and GetButtonDownState or
 * GetButtonUpState for edges, which clear on read.
 */
using UnityEngine;

public class JoystickButtons : MonoBehaviour
{
	static private JoystickButtons[] instanceArray;
	static private bool enumeratedJoysticks = false;
	static private float tapTimeDelta = 0.3f; 
	
	public bool touchPad = false;
	public Rect touchZone;
	public float deadZone = 0;
	public bool normalize = false;
	public Vector2 position;
	public int tapCount;
	
	private float lastFingerDownTime = 0;
	private Vector2 fingerDownPos;
	private float touchPadTime = 0;
	
	private int enabledFrame = -1;
	private float m_fTouchSizeMultiple = 0.5f;
	
	private GUITexture m_GUICircle;
	private Rect m_GUIRect;
	private Boundary m_TouchBoundary = new Boundary();

	Vector2 m_TouchHalfSize;
	Vector2 m_PadPos;
	
	Vector2 m_Pos;
	
	GUITexture m_GUICircleBackgroud;
	
	/// <summary>
	/// Unscaled pixel insets, read from the buttons only once, so every rerun of Awake scales from
	/// the originals.
	/// </summary>
	Rect[] m_ButtonInsets;
	
	public GUITexture[] m_GUICButtonArray;
	private int m_iButtonNum;
	
	/// <summary>
	/// Per button: -1 when released, otherwise the fingerId of the touch holding it.
	/// </summary>
	public int[] m_ButtonStateArray;
	public bool[] m_ButtonDownStateArray;
	public bool[] m_ButtonUpStateArray;
	/// <summary>
	/// Number of touches found on each button during the current ManualUpdate; zero marks the
	/// button for release.
	/// </summary>
	public int[] m_tmpButtonStateArray;
	
	public int m_iTouchNum;
		
	/// <summary>
	/// Count of buttons the last ManualUpdate with touches found pressed; ResetJoystick acts only
	/// when this is above zero.
	/// </summary>
	private int m_iPadButtonPressed;

	void Awake()
	{
		m_iButtonNum = m_GUICButtonArray.Length;
		
		m_ButtonStateArray = new int[m_iButtonNum];
		m_ButtonDownStateArray = new bool[m_iButtonNum];
		m_ButtonUpStateArray = new bool[m_iButtonNum];
		m_tmpButtonStateArray = new int[m_iButtonNum];

		
		// Sizes use the larger of the two ratios to a 1280x720 layout, while positions use each
		// axis's own ratio. On 1280x800 a button keeps its x, while its y and its size grow by
		// about 1.11.
		float scale_w = Screen.width/1280.0f;
		float scale_h = Screen.height/720.0f;
		float scale = scale_w;
		if(scale <scale_h)scale = scale_h;
		
		if(m_ButtonInsets == null)
		{
			m_ButtonInsets = new Rect[m_iButtonNum];
			for(int i=0; i<m_iButtonNum; i++) m_ButtonInsets[i] = m_GUICButtonArray[i].pixelInset;
		}
		for(int i=0; i<m_iButtonNum; i++)
		{
			// With the transform at x,y 0, the pixel inset alone places the button in screen
			// pixels.
			Vector3 lv_Pos = m_GUICButtonArray[i].transform.position;
			lv_Pos.x = 0.0f;
			lv_Pos.y = 0.0f;
			m_GUICButtonArray[i].transform.position = lv_Pos;
		
			
			Rect rect = m_ButtonInsets[i];
			rect.width *= scale;
			rect.height *= scale;
			rect.x *= scale_w;
			rect.y *= scale_h;
			m_GUICButtonArray[i].pixelInset = rect;
			
			
			m_ButtonStateArray[i] = -1;
		}
			
		
		if(touchPad)
		{
			// If there is a texture on the circle, use its pixel inset rect as the touch zone
			if(m_GUICircle && m_GUICircle.texture) touchZone = m_GUIRect;
		}
		else
		{
			// Otherwise, just use width/height
			m_TouchHalfSize.x = m_GUIRect.width * 0.5f;
			m_TouchHalfSize.y = m_GUIRect.height * 0.5f;
			
			m_PadPos.x = m_GUIRect.x + m_TouchHalfSize.x;
			m_PadPos.y = m_GUIRect.y + m_TouchHalfSize.y;
			
			m_TouchBoundary.min.x = (m_GUIRect.x - m_TouchHalfSize.x);
			m_TouchBoundary.max.x = (m_GUIRect.x + m_TouchHalfSize.x);
			
			
			
			
			m_TouchBoundary.min.y = (m_GUIRect.y - m_TouchHalfSize.y);
			m_TouchBoundary.max.y = (m_GUIRect.y + m_TouchHalfSize.y);
		}
	}
	
	/// <summary>
	/// Re-running Awake scales the insets cached by the first Awake, so repeated calls do not
	/// compound the scale.
	/// </summary>
	public void SetPos(float Ax, float Ay)
	{
		m_Pos.x = Ax;
		m_Pos.y = Ay;

		Awake();
		ResetJoystick();
	}
	
	public void SetPos2(float Ax, float Ay)
	{
		// x is rescaled by height over width; on 1920x1080, 0.5 becomes 0.28125.
		m_Pos.x = Ax * Screen.height / Screen.width;
		m_Pos.y = Ay;

		Awake();
		ResetJoystick();
	}
	
	
	public bool GetButtonState(int AButtonIndex)
	{
		if(AButtonIndex<0 || AButtonIndex>=m_iButtonNum)return false;
		return (m_ButtonStateArray[AButtonIndex]>=0);
	}
	
	/// <summary>
	/// Reading clears the flag, so each press is reported only to the first caller after it
	/// happens; the up flag works the same way.
	/// </summary>
	public bool GetButtonDownState(int AButtonIndex)
	{
		if(AButtonIndex<0 || AButtonIndex>=m_iButtonNum)return false;
		
		bool lv_Temp = m_ButtonDownStateArray[AButtonIndex]; 
		m_ButtonDownStateArray[AButtonIndex] = false;
		
		return lv_Temp;
	}
	
	public bool GetButtonUpState(int AButtonIndex)
	{
		if(AButtonIndex<0 || AButtonIndex>=m_iButtonNum)return false;
		
		bool lv_Temp = m_ButtonUpStateArray[AButtonIndex]; 
		m_ButtonUpStateArray[AButtonIndex] = false;
		
		return lv_Temp;
	}
	

	
	void Disable()
	{
		gameObject.SetActive(false);
		enumeratedJoysticks = false;
	}
	
	void ResetJoystick()
	{
		// Example: if a button was held in one update and all fingers are lifted by the next, this
		// is still 1, so the button gets its up flag and grey tint here.
		if(m_iPadButtonPressed>0)
		{
			for(int i=0; i<m_iButtonNum; i++)
			{
				if(m_ButtonStateArray[i]>=0)
				{
					m_ButtonUpStateArray[i] = true;
				}
				m_ButtonStateArray[i] = -1;
				
				Color lv_CC = m_GUICButtonArray[i].color;
				lv_CC.r = 0.50f;
				lv_CC.g = 0.50f;
				lv_CC.b = 0.50f;
				lv_CC.a = 0.45f;
				
				m_GUICButtonArray[i].color = lv_CC;
			}
			
			m_iPadButtonPressed = 0;
		}
	}
	
	// Latch the finger if this is a new Touch
	bool IsFingerDown()
	{
		return (enabledFrame != -1);
	}
	void LatchedFinger(int fingerId)
	{
		if(enabledFrame == fingerId)
		{
			ResetJoystick();
		}
	}
	
	/// <summary>
	/// Not a Unity message, so the owner must call it every frame.
	/// </summary>
	public void ManualUpdate()
	{
		int l_iCount = Input.touchCount;
		m_iTouchNum = l_iCount;
		
		if(touchPadTime>0)
		{
			touchPadTime -= Time.deltaTime;
		}
		else
		{
			tapCount = 0;
		}
		if(l_iCount==0)
		{
			ResetJoystick();
		}
		else
		{
			m_iPadButtonPressed=0;
			
			for(int i=0; i<m_iButtonNum; i++)
			{
				Color lv_CC = m_GUICButtonArray[i].color;
				
				m_tmpButtonStateArray[i] = 0;
				
				for(int j=0; j<l_iCount; j++)
				{
					Touch touch = Input.GetTouch(j);
					Vector2 guiTouchPos = touch.position - m_TouchHalfSize;
					
					bool lv_bHit=false;
					
					
					if(m_GUICButtonArray[i].HitTest(touch.position))
					{
						lv_bHit = true;
						
						
						// A down edge is raised only when the button was free; a finger sliding on
						// or a second finger keeps the held state without a new edge.
						if(m_ButtonStateArray[i]<0)
						{
							m_ButtonDownStateArray[i] = true;
						}
						
						m_ButtonStateArray[i] = touch.fingerId;
						
						lv_CC.r = 0.2f;
						lv_CC.g = 0.2f;
						lv_CC.b = 0.2f;
						
						m_iPadButtonPressed++;
						m_tmpButtonStateArray[i]++;
						
						break;
					}
					
				}
				// No touch hit this button this frame: its up flag is raised if it was held, then
				// it is marked released and its grey tint is restored, with alpha left unchanged.
				if(m_tmpButtonStateArray[i]==0)
				{
					if(m_ButtonStateArray[i]>=0)
					{
						m_ButtonUpStateArray[i] = true;
						Debug.Log("Up:"+i);
					}
					m_ButtonStateArray[i] = -1;
					lv_CC.r = 0.50f;
					lv_CC.g = 0.50f;
					lv_CC.b = 0.50f;
				}
				m_GUICButtonArray[i].color = lv_CC;
			}
		}
	}
}


/// <summary>
/// Axis-aligned bounds held as min and max corners, both starting at zero.
/// </summary>
class Boundary {
	// Boundary defines the joystick's bounds.
	public Vector2 min = Vector2.zero;
	public Vector2 max = Vector2.zero;
}
