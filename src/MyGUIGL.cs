/*
 * Draws short-lived floating text, such as score pop-ups, as textured quads with immediate-mode GL
 * after the camera renders. Init loads the material and a glyph table indexed by character code,
 * and it sizes a pool of string nodes. The AddText overloads and AddCriText take a node from the
 * pool and fill in its text, origin, font size, colour, drift and lifetime. Each OnPostRender ages
 * every live node and draws its glyphs along the transform's current axes with a pop-in scale and
 * a fade-out. Expired nodes go back to the pool after the pass, and DeleteText returns a node
 * early.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One pooled text item: AddText fills its fields, and OnPostRender reads it each frame until
/// m_fTimeUsed reaches m_fTimeSec.
/// </summary>
public class MyGUIStringNode:BasePoolItem
{
	public string m_String = string.Empty;
	public int m_iStrLen;
	public int m_DotNum;
	
	public Vector3 m_Orgin;
	/// <summary>
	/// Drift in world units per second: the draw origin is m_Orgin plus m_Move times m_fTimeUsed,
	/// so a zero vector keeps the text still.
	/// </summary>
	public Vector3 m_Move = new Vector3();
	
	public float m_fFontWidth = 1;
	public float m_fFontHeight = 1;
	public Color m_cColor = new Color(1, 1, 1, 1);
	
	/// <summary>
	/// Lifetime in seconds; m_fTimeUsed is the age, advanced by Time.deltaTime in each
	/// OnPostRender.
	/// </summary>
	public float m_fTimeSec;
	public float m_fTimeUsed = 0;
	/// <summary>
	/// Upper bound on the extra size factor during the first half second; a value of 2 lets a glyph
	/// grow to three times its size.
	/// </summary>
	public float m_fScaleMultiple = 2;
};

public class MyGUIGL : MonoBehaviour
{
	public Vector3 m_PointOffset = new Vector3(0, 0, 0);
	
	
	private Transform m_CameraTransform;
	
	private Material m_tempMat = null;
	
	private int mm = 0;
	
	private float st = 0;
	
	private Transform m_VirtualCamera;
	
	/// <summary>
	/// Right, up and forward vectors of this transform in world space, refreshed at every render so
	/// that text follows the object's current orientation and scale.
	/// </summary>
	private Vector3 m_WidthVector = new Vector3();
	
	private Vector3 m_HightVector = new Vector3();
	
	private Vector3 m_ZDepth = new Vector3();

	private int m_l0 = 6;
	
	
	private Vector3 rPos = new Vector3();
	
	private Vector3 vPos = new Vector3();
	
	private Vector3 lPos = new Vector3();
	
	private Vector3 xPos = new Vector3();
	private Vector3 yPos = new Vector3();
	private Vector3 zPos = new Vector3();
	private Color m_tmpRGBA = new Color(1, 1, 1, 1);
	
	private MyGUILoader m_MyGUILoader = new MyGUILoader();
	private Hashtable m_CharHashTable = new Hashtable();
	
	/// <summary>
	/// Glyph table indexed directly by character code; with MAX_CHAR_NUM at 300, only codes below
	/// 300 can be drawn and the rest are skipped.
	/// </summary>
	private MYGUIImageNode[] m_MYCharArray = new MYGUIImageNode[MAX_CHAR_NUM];

	private static int MAX_CHAR_NUM = 300;
	
	private List<MyGUIStringNode> m_pguiStringList = new List<MyGUIStringNode>();
	
	
	private BasePool<MyGUIStringNode> m_MyGUIStringNodePool = new BasePool<MyGUIStringNode>();
	/// <summary>
	/// Holds the nodes that expired during one OnPostRender; mm counts the used slots, and these
	/// nodes are released after the drawing loop.
	/// </summary>
	private MyGUIStringNode[] m_DotUnusedArray = new MyGUIStringNode[1000];
	
	private Vector3 m_ArrayPos = new Vector3();
	private int m_iDotUsedArraySize = 1000;
	
	// Use this for initialization
	void Start ()
	{
		m_VirtualCamera = transform;
		
		Vector3 v_Orgin = m_VirtualCamera.TransformPoint(0, 0, 0);
		Vector3 v_WidthAxis = m_VirtualCamera.TransformPoint(1, 0, 0);
		Vector3 v_HightAxis = m_VirtualCamera.TransformPoint(0, 1, 0);
		Vector3 v_ZDepthAxis = m_VirtualCamera.TransformPoint(0, 0, 1);
		
		m_WidthVector = v_WidthAxis - v_Orgin;
		m_HightVector = v_HightAxis - v_Orgin;
		m_ZDepth = v_ZDepthAxis - v_Orgin;
	}

	/// <summary>
	/// Must run before any AddText: it fills m_CharHashTable and m_MYCharArray through the loader,
	/// using the screen size, and sizes the pool to a_iMaxTextNodes, which caps how many texts can
	/// be live at once.
	/// </summary>
	public bool Init( string a_MatName ,string a_TextAssetName , int  a_iMaxTextNodes)
	{
		m_tempMat = Resources.Load(a_MatName, typeof(Material)) as Material;

		m_MyGUILoader.LoadPUI(a_TextAssetName, m_CharHashTable, m_MYCharArray, 1.5f, 1.5f, Screen.width, Screen.height);
		
		m_MyGUIStringNodePool.Init(a_iMaxTextNodes);
		
		return true;
	}

	/// <summary>
	/// Returns null with no side effects when every pooled node is live. Otherwise the node stays
	/// live until its lifetime ends or DeleteText is called. A reused node restarts its animation
	/// because m_fTimeUsed is reset.
	/// </summary>
	public MyGUIStringNode AddText(string AText, Vector3 ATextOrgin, float AFontWidth, float AFontHeight, float ATime, float AScaleMultiple, float AR = 1, float AG = 1, float AB = 1, float AA = 1, float AMoveX = 0, float AMoveY = 0, float AMoveZ = 0)
	{
        // Like the other overloads this one returns null when the pool is exhausted.
        MyGUIStringNode lv_String = m_MyGUIStringNodePool.GetInstance();
        if (lv_String == null) return lv_String;
		lv_String.m_String = AText;
		lv_String.m_iStrLen = AText.Length;
		lv_String.m_Orgin = ATextOrgin;
		
		lv_String.m_Move.x = AMoveX;
		lv_String.m_Move.y = AMoveY;
		lv_String.m_Move.z = AMoveZ;
		
		lv_String.m_fFontWidth = AFontWidth;
		lv_String.m_fFontHeight = AFontHeight;

		lv_String.m_cColor.r = AR;
		lv_String.m_cColor.g = AG;
		lv_String.m_cColor.b = AB;
		lv_String.m_cColor.a = AA;
		
		
		lv_String.m_fTimeSec = ATime;
		lv_String.m_fTimeUsed = 0f;
		lv_String.m_fScaleMultiple = AScaleMultiple;
		return lv_String;
	}
	
	public MyGUIStringNode AddText(int AScore, Vector3 ATextOrgin, float AFontWidth, float AFontHeight, float ATime, float AScaleMultiple, float AR = 1, float AG = 1, float AB = 1, float AA = 1, float AMoveX = 0, float AMoveY = 0, float AMoveZ = 0)
	{
		// The number is drawn as its decimal text, so -25 becomes the three glyphs '-', '2' and
		// '5'.
		string AText = AScore.ToString();

        MyGUIStringNode lv_String = m_MyGUIStringNodePool.GetInstance();
        if (lv_String == null) return lv_String;
		
		lv_String.m_String = AText;
		lv_String.m_iStrLen = AText.Length;
		lv_String.m_Orgin = ATextOrgin;
		
		lv_String.m_Move.x = AMoveX;
		lv_String.m_Move.y = AMoveY;
		lv_String.m_Move.z = AMoveZ;
		
		lv_String.m_fFontWidth = AFontWidth;
		lv_String.m_fFontHeight = AFontHeight;

		lv_String.m_cColor.r = AR;
		lv_String.m_cColor.g = AG;
		lv_String.m_cColor.b = AB;
		lv_String.m_cColor.a = AA;
		
		
		lv_String.m_fTimeSec = ATime;
		lv_String.m_fTimeUsed = 0f;

		lv_String.m_fScaleMultiple = AScaleMultiple;
		return lv_String;
	}
	/// <summary>
	/// string[0] = "-";
	///string[1] = "0";
	///string[2] = "1";
	///string[3] = "2";
	///string[4] = "3";
	///string[5] = "4";
	///string[6] = "5";
	///string[7] = "6";
	///string[8] = "7";
	///string[9] = "8";
	///string[10]= "9";
	///string[11]= ")";
	///
	///string[12]= "A";
	///string[13]= "B";
	///string[14]= "C";
	///string[15]= "D";
	///string[16]= "E";
	///string[17]= "F";
	///string[18]= "G";
	///string[19]= "H";
	///string[20]= "I";
	///string[21]= "J";
	///string[22]= "(=";
	///string[23]= "#";
	///string[24]= "*";
	///string[25]= "?";
	///
	///string[26]= "g";
	///string[27]= "h";
	///string[28]= "i";
	///string[29]= "j";
	///string[30]= "k";
	///string[31]= "l";
	///string[32]= "m";
	///string[33]= "n";
	///string[34]= "o";
	///string[35]= "p";
	///
	///string[36]= "q";
	///string[37]= "r";
	///string[38]= "s";
	///string[39]= "t";
	///string[40]= "u";
	///string[41]= "v";
	///string[42]= "w";
	///string[43]= "x";
	///string[44]= "y";
	///string[45]= "z";
	/// </summary>
	/// <param name="AScore"></param>
	/// <param name="ATextOrgin"></param>
	/// <param name="AFontWidth"></param>
	/// <param name="AFontHeight"></param>
	/// <param name="ATime"></param>
	/// <param name="AScaleMultiple"></param>
	/// <param name="AR"></param>
	/// <param name="AG"></param>
	/// <param name="AB"></param>
	/// <param name="AA"></param>
	/// <param name="AMoveX"></param>
	/// <param name="AMoveY"></param>
	/// <param name="AMoveZ"></param>
	public MyGUIStringNode AddCriText(int AScore, Vector3 ATextOrgin, float AFontWidth, float AFontHeight, float ATime, float AScaleMultiple, float AR = 1, float AG = 1, float AB = 1, float AA = 1, float AMoveX = 0, float AMoveY = 0, float AMoveZ = 0)
	{
		// Digits are remapped to the glyph table's second set: each digit d becomes the letter
		// 'A'+d, a minus sign becomes the two characters "(=", and zero becomes ")". For example,
		// -25 gives "(=CF", so m_iStrLen is 4, not 3.
		string lvOldStr = AScore.ToString();
		MyGUIStringNode lv_String = m_MyGUIStringNodePool.GetInstance();
        if (lv_String == null) return lv_String;
		lv_String.m_String = string.Empty;
		
		if(AScore!=0)
		{
			
			for(int i=0; i<lvOldStr.Length; i++)
			{
				if(lvOldStr[i]>='0' && lvOldStr[i]<='9')
				{
					// 48 is '0' and 65 is 'A', so '7' maps to 'H'.
					lv_String.m_String += (char)(lvOldStr[i]-48+65);
				}
				else if(lvOldStr[i] == '-')
				{
					lv_String.m_String += "(=";
				}
				else
				{
					lv_String.m_String += lvOldStr[i];
				}
			}
		}
		else
		{
			lv_String.m_String = ")";
		}
		
		lv_String.m_iStrLen = lv_String.m_String.Length;
		lv_String.m_Orgin = ATextOrgin;
		
		lv_String.m_Move.x = AMoveX;
		lv_String.m_Move.y = AMoveY;
		lv_String.m_Move.z = AMoveZ;
		
		lv_String.m_fFontWidth = AFontWidth;
		lv_String.m_fFontHeight = AFontHeight;

		lv_String.m_cColor.r = AR;
		lv_String.m_cColor.g = AG;
		lv_String.m_cColor.b = AB;
		lv_String.m_cColor.a = AA;
		
		
		lv_String.m_fTimeSec = ATime;
		lv_String.m_fTimeUsed = 0f;

		lv_String.m_fScaleMultiple = AScaleMultiple;
		return lv_String;
	}

	public void DeleteText(MyGUIStringNode a_Text)
	{
		m_MyGUIStringNodePool.ToUnused(a_Text);
	}
	
	void OnPostRender()
	{
		// Skips the whole GL pass when no text is live.
		if(m_MyGUIStringNodePool.m_InstanceArray_Used.Count<=0)
			return;
		
		Vector3 v_Orgin = m_VirtualCamera.TransformPoint(0, 0, 0);
		Vector3 v_WidthAxis = m_VirtualCamera.TransformPoint(1, 0, 0);
		Vector3 v_HightAxis = m_VirtualCamera.TransformPoint(0, 1, 0);
		Vector3 v_ZDepthAxis = m_VirtualCamera.TransformPoint(0, 0, 1);
		
		m_WidthVector = v_WidthAxis - v_Orgin;
		m_HightVector = v_HightAxis - v_Orgin;
		m_ZDepth = v_ZDepthAxis - v_Orgin;
		
		
		
		
		if (m_tempMat != null)
			m_tempMat.SetPass(0);


		GL.Begin(GL.QUADS);
		GL.PushMatrix();
		
		GL.LoadIdentity();
		
		GL.Color(Color.white);
		
		Color lv_LightPineGreen = new Color(1, 1, 1, 0);
		mm = 0;
		MYGUIImageNode lv_MyGUIImageNode;
		float fa = 0, fb = 0, fc = 0, fd = 0;
		float lv_CharWidth = 0;
		float lv_CharHight = 0;
		
		float lv_CurrentCharWidth=0;
		float lv_CurrentCharHight=0;
		foreach(MyGUIStringNode lv_Text in m_MyGUIStringNodePool.m_InstanceArray_Used)
		{
			
			// Age advances only here, so a text ages only while this component's camera is
			// rendering.
			lv_Text.m_fTimeUsed += Time.deltaTime;
			if (lv_Text.m_fTimeUsed >= lv_Text.m_fTimeSec )
			{
				// Expired nodes are collected instead of released here, so the used collection is
				// not changed while it is being enumerated.
				m_DotUnusedArray[mm] = lv_Text;
				mm++;
				continue;
			}
			float lv_fTimeRemianing = lv_Text.m_fTimeSec - lv_Text.m_fTimeUsed;
			lv_CharWidth = lv_Text.m_fFontWidth;
			lv_CharHight = lv_Text.m_fFontHeight;
			
			// Pop-in: for the first 0.15 s the factor rises at 30 per second, then it falls from
			// 1.75 to 0 at 0.5 s, and m_fScaleMultiple caps it throughout. With a cap of 2 at 0.1
			// s, the raw 3 is capped to 2, so the glyph is three times its base size; at 0.4 s the
			// factor is 0.5, so the glyph is 1.5 times its size.
			if(lv_Text.m_fTimeUsed < 0.5f)
			{
				float lv_Multiple;
				if (lv_Text.m_fTimeUsed < 0.15f)
				{
					lv_Multiple = lv_Text.m_fTimeUsed*30;
				}
				else
				{
					lv_Multiple = (0.5f - lv_Text.m_fTimeUsed)*5;
				}
				if(lv_Multiple>lv_Text.m_fScaleMultiple)lv_Multiple = lv_Text.m_fScaleMultiple;
				
				lv_CharWidth += lv_CharWidth * lv_Multiple;
				lv_CharHight += lv_CharHight * lv_Multiple;
				
			}
			
			rPos = lv_Text.m_Orgin + lv_Text.m_Move*lv_Text.m_fTimeUsed;
			
			int lv_i_index = 0;

			
			string lv_String = lv_Text.m_String;
			int lv_i_StrLength = lv_Text.m_iStrLen;

			
			// The alpha factor is three times the remaining time, capped at 1, so text fades out
			// linearly over its last third of a second; with 0.2 s left, alpha is scaled by 0.6.
			float lv_fCharHightOffset = lv_fTimeRemianing*3;
			if(lv_fCharHightOffset>1)lv_fCharHightOffset=1;
			lv_LightPineGreen.r = lv_Text.m_cColor.r;
			lv_LightPineGreen.g = lv_Text.m_cColor.g;
			lv_LightPineGreen.b = lv_Text.m_cColor.b;
			lv_LightPineGreen.a = lv_Text.m_cColor.a*lv_fCharHightOffset;
			
			GL.Color(lv_LightPineGreen);
			for(lv_i_index=0; lv_i_index<lv_i_StrLength; lv_i_index++)
			{
				// A character whose code is outside the table, or which has no loaded glyph, is
				// skipped and does not advance the pen.
				if ((int)lv_String[lv_i_index] >= m_MYCharArray.Length)
				{
					continue;
				}
				lv_MyGUIImageNode = m_MYCharArray[(int)lv_String[lv_i_index]];
				
				if(lv_MyGUIImageNode == null)
				{
					continue;
				}
				// Quad edges in the transform's axes: left at font width times xoffset0, right at
				// the glyph's scaled width, bottom at font height times yoffset0 and top at the
				// glyph's scaled height, with u0/u1 and v0/v1 on the matching edges.
				lv_CurrentCharWidth = lv_CharWidth * lv_MyGUIImageNode.g_widget_width;
				lv_CurrentCharHight = lv_CharHight * lv_MyGUIImageNode.g_widget_height;
				fa = lv_CharWidth*lv_MyGUIImageNode.xoffset0;
				fb = lv_CurrentCharHight;
				fc = lv_CurrentCharWidth;
				fd = lv_CharHight*lv_MyGUIImageNode.yoffset0;
				
				
				
				
				vPos = rPos + m_WidthVector * fa + m_HightVector * fb;
				GL.TexCoord2(lv_MyGUIImageNode.u0, lv_MyGUIImageNode.v1);
				GL.Vertex3(vPos.x, vPos.y, vPos.z);
				
				vPos = rPos + m_WidthVector * fc + m_HightVector * fb;
				GL.TexCoord2(lv_MyGUIImageNode.u1, lv_MyGUIImageNode.v1);
				GL.Vertex3(vPos.x, vPos.y, vPos.z);
				
				vPos = rPos + m_WidthVector * fc + m_HightVector * fd;
				GL.TexCoord2(lv_MyGUIImageNode.u1, lv_MyGUIImageNode.v0);
				GL.Vertex3(vPos.x, vPos.y, vPos.z);
				
				vPos = rPos + m_WidthVector * fa + m_HightVector * fd;
				GL.TexCoord2(lv_MyGUIImageNode.u0, lv_MyGUIImageNode.v0);
				GL.Vertex3(vPos.x, vPos.y, vPos.z);
				
				// Moves the pen by the glyph's scaled width along the right axis, so the glyphs
				// sit side by side.
				rPos += m_WidthVector*fc;
			}
		}
		
		// Returning expired nodes after drawing makes them available to the next AddText.
		for(int lv_i=0; lv_i<mm; lv_i++)
		{
			//Release
			DeleteText(m_DotUnusedArray[lv_i]);
		}
		GL.PopMatrix();
		
		GL.End();
	}

}
