/*
 * Draws pooled, camera-facing bar quads with immediate-mode GL, using a sprite table loaded by
 * MyGUILoader. Init must run first: it loads the material and sprites and takes the centre of
 * sprite 113, which the centred show styles use. AddProgressBar and AddProgressBar2 take a
 * MyGUIProgressBarNode from the pool and set its lengths, placement, colour and lifetime; callers
 * then change view_length or bind the bar to a Transform. Each OnPostRender ages every used bar
 * and stacks up to three layers: sprite 113, a full segment and a partial one. It emits four
 * vertices per layer along the camera's right and up axes, then returns expired bars to the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Per-bar state: the total length is split into bar_num segments, and the visible length picks
/// which segment sprites are stacked and how much of the top one shows.
/// </summary>
public class MyGUIProgressBarNode : BasePoolItem
{
	public  int				bar_num = 0;					//总共几个bar
	public  int				bar_index = 0;					//当前第几个bar
	public  int				bar_index2 = 0;
	public  float			bar_length;						//血条的长度
	public  float			view_length;					//当前可见的长度
	public  float			bar_length_in_single;			//每个bar的显示长度
	public  float			length_offset;					//余数长度
	public  Vector3			bar_position = new Vector3();
	public  Vector3			bar_move_offset = new Vector3();
	public  float			bar_scalex;
	public  float			bar_scaley;
	/// <summary>
	/// Seconds since the bar was added: OnPostRender adds Time.deltaTime to it each frame and
	/// removes the bar once it reaches bar_limit_time. It also drives the opening scale pulse and
	/// the drift by bar_move_offset.
	/// </summary>
	public	float			fGroupAlpha;
	public  float			bar_limit_time;
	public  int				bar_show_style = 0;				//血条显示方式 （0 1 2）
	public  int				bar_layer = 1;
	/// <summary>
	/// When this is 1, a bar whose visible length exceeds its total is skipped for that frame
	/// instead of being drawn clamped.
	/// </summary>
	public	int				bar_model_num;
	public	Color			bar_color = new Color(1,1,1,1);	//血条颜色
	/// <summary>
	/// Maps a segment index to a character whose code is a sprite key in the loaded array, so with
	/// the default order index 3 uses the sprite stored under '3'.
	/// </summary>
	public  char[]			strIndexArray = new char[10];	
	public  Vector3			bar_normalized = new Vector3( 0.0f, 0.0f, 0.0f);//血条位置偏差修正
	public	int				eBloodClear = 0;				//血条消除模式（0永不消失、1消失、2一段时间后消失）
	public	float			fBloodClearTime = 1;			//血条消失时间
	public	float			fBloodClearProgress = 0;		//血条消失的进度
	public	Transform		host_obj;						//绑定的实际的对象transform

	public MyGUIProgressBarNode()
		:base()
	{
		bar_scalex = 1;
		bar_scaley = 1;
		for (int i = 0; i < 10; i++ ) {
			strIndexArray[i] = (char)('0' + i);
		}
	}
	/// <summary>
	/// Layer 1 keeps ascending digits; any other layer reverses them, so index 0 uses the '9'
	/// sprite and index 9 uses the '0' sprite.
	/// </summary>
	public void SetLayerBarIndexArray(int pLayer)
	{
		if(pLayer==1)
		{
			for (int i = 0; i < 10; i++) {
				strIndexArray [i] = (char)('0' + i);
			}
		}
		else
		{
			for (int i = 0; i < 10; i++) {
				strIndexArray [i] = (char)('9' - i);
			}
		}
	}

	public void SetLayerBarIndexArray2()
	{
		for (int i = 0; i < 10; i++) {
			strIndexArray [i] = (char)('0' + i);
		}
	}

	/// <summary>
	/// Once bound, OnPostRender copies the Transform's position each frame and adds bar_normalized
	/// to it.
	/// </summary>
	public void BindObject(Transform pTrans,Vector3 pOffSet)
	{
		host_obj = pTrans;
		bar_normalized = pOffSet;
	}
	public void BindObject(Transform pTrans, float fOffSetX,float fOffSetY,float fOffSetZ)
	{
		host_obj = pTrans;
		bar_normalized.x = fOffSetX;
		bar_normalized.x = fOffSetX;
		bar_normalized.y = fOffSetY;
		bar_normalized.z = fOffSetZ;
	}
}

public class MyGUI_ProgressBar : MonoBehaviour
{
	/// <summary>
	/// Length of the sprite array filled by LoadPUI; only name characters with codes below this can
	/// be reached by index.
	/// </summary>
	private static int MAX_MYGUIIMAGECOUNT = 300;
	Transform m_pTransform;
	Material m_pUIBloodMaterial;
	MyGUILoader m_pUILoader = new MyGUILoader();
	Hashtable m_DictionaryPUIImageNodeCache = new Hashtable();
	MYGUIImageNode[] m_DictionaryPUIImageNodeCache2 = new MYGUIImageNode[MAX_MYGUIIMAGECOUNT];
	List<MyGUIProgressBarNode> m_vectorResult = new List<MyGUIProgressBarNode>();
	BasePool<MyGUIProgressBarNode> m_ProgressBarPool = new BasePool<MyGUIProgressBarNode>();
	/// <summary>
	/// Bars that expire during one OnPostRender wait here until the loop ends, so the enumerated
	/// collection does not change mid-loop; at most 1000 fit per frame.
	/// </summary>
	MyGUIProgressBarNode[]	removed_prog_bar = new MyGUIProgressBarNode[1000];
	int				removed_prog_bar_count;
	Vector3 widget_vec;
	Vector3 widget_vec2;
	Vector3 center_pos;
	int				m_vertex_count = 6;
	Vector3 bar_pos;
	Vector3 model_pos0;
	Vector3 model_pos1;
	Vector3 model_pos2;
	Vector3 model_pos3;
	Vector3 bar_pos_real;
	Vector3 tmp_vec;
	Color		cur_color = new Color(1, 1, 1, 1);
	/// <summary>
	/// Sprite keys for the layers of the bar being drawn: slot 0 is always 113, and slots 1 and 2
	/// hold segment digits; only three slots are used.
	/// </summary>
	public int[] m_RenderLayerIndex = new int[5];

	int m_nMaxInstanceWaitToRenderCount = 1000;	
	/// <summary>
	/// Midpoint of sprite 113's corner offsets, set in Init; show styles 1 and 2 subtract it so the
	/// bar is centred on its position.
	/// </summary>
	float center_x;
	float center_y;
	/// <summary>
	/// Caches this object's world-space right, up and forward vectors as differences of transformed
	/// unit points.
	/// </summary>
	void Start () 
	{
		m_pTransform = this.transform;

		Vector3 cur_pos = this.m_pTransform.TransformPoint(0, 0, 0);
		Vector3 x_pos = this.m_pTransform.TransformPoint(1, 0, 0);
		Vector3 y_pos = this.m_pTransform.TransformPoint(0, 1, 0);
		Vector3 z_pos = this.m_pTransform.TransformPoint(0, 0, 1);
		widget_vec = x_pos - cur_pos;
		widget_vec2 = y_pos - cur_pos;
		center_pos = z_pos - cur_pos;
	}
	
	public bool Init(string strMatPath,string strPUIPath, int iMaxObjectNum)
	{
		m_pUIBloodMaterial = Resources.Load(strMatPath, typeof(Material)) as Material;
		// Sprites are loaded with a rate of 1.5 on both axes, and the pool is sized by
		// iMaxObjectNum.
		m_pUILoader.LoadPUI(strPUIPath, m_DictionaryPUIImageNodeCache, m_DictionaryPUIImageNodeCache2, 1.5f, 1.5f, Screen.width, Screen.height);
		
		m_ProgressBarPool.Init(iMaxObjectNum);

		// The table must hold an entry under key 113, or this line throws; every centred bar uses
		// its centre.
		MYGUIImageNode NormalizationSprite = m_DictionaryPUIImageNodeCache2[113];
		center_x = (NormalizationSprite.xoffset0 + NormalizationSprite.xoffset1) / 2; 
		center_y = (NormalizationSprite.yoffset0 + NormalizationSprite.yoffset1) / 2;
		return true;
	}

	/// <summary>
	/// The second argument is the current value and is stored in view_length, while
	/// bar_length_in_single is derived as total_length over iBarType. With 100, 70 and 4, each
	/// segment is 25, bar_index is 2 and length_offset is 20.
	/// </summary>
	public MyGUIProgressBarNode	AddProgressBar(float total_length,float bar_length_in_single,int iBarType,
		Vector3 cPos, float fScaleX,float fScaleY,float fLimitTime,int nShowType,
		int nLayer = 1,float fr = 1, float fg = 1, float fb = 1, float fa = 1,float fOffSetX = 0,float fOffSetY = 0, float fOffSetZ = 0)
	{
		MyGUIProgressBarNode NewProgress = m_ProgressBarPool.GetInstance();
		NewProgress.bar_num = iBarType;
		NewProgress.bar_length = total_length;
		NewProgress.view_length = bar_length_in_single;
		NewProgress.bar_length_in_single =  total_length / iBarType;
		NewProgress.bar_index =(int) (NewProgress.view_length / NewProgress.bar_length_in_single);
		NewProgress.length_offset = NewProgress.view_length % NewProgress.bar_length_in_single;
		NewProgress.bar_position = cPos;
		NewProgress.bar_move_offset.x = fOffSetX;
		NewProgress.bar_move_offset.y = fOffSetY;
		NewProgress.bar_move_offset.z = fOffSetZ;
		NewProgress.bar_scalex = fScaleX;
		NewProgress.bar_scaley = fScaleY;
		NewProgress.bar_color.r = fr;
		NewProgress.bar_color.g = fg;
		NewProgress.bar_color.b = fb;
		NewProgress.bar_color.a = fa;
		NewProgress.bar_limit_time = fLimitTime;
		NewProgress.fGroupAlpha = 0;
		NewProgress.bar_show_style = nShowType;
		NewProgress.bar_layer = nLayer;
		NewProgress.fBloodClearProgress = 0;
		// A negative fLimitTime becomes 1e9 seconds, so the bar in effect never expires.
		if (NewProgress.bar_limit_time < 0)
			NewProgress.bar_limit_time = 1e9f;
		return NewProgress;
	}

	/// <summary>
	/// Like AddProgressBar, but total_length is the length of one segment and there are always 10:
	/// with 25 and 70, bar_length is 250, bar_index is 2 and length_offset is 20.
	/// </summary>
	public MyGUIProgressBarNode AddProgressBar2(float total_length, float bar_length_in_single, 
		Vector3 cPos, float fScaleX, float fScaleY, float fLimitTime,int nShowType,
		int nLayer = 1,float fr = 1, float fg = 1, float fb = 1, float fa = 1,float fOffSetX = 0, float fOffSetY = 0, float fOffSetZ = 0)
	{
		MyGUIProgressBarNode NewProgress = m_ProgressBarPool.GetInstance();
		NewProgress.bar_num = 10;
		NewProgress.bar_length = total_length * NewProgress.bar_num;
		NewProgress.view_length = bar_length_in_single;
		NewProgress.bar_length_in_single = total_length;//把所有的血条都化为10单位长度左右以内 
		NewProgress.bar_index = (int)(NewProgress.view_length / NewProgress.bar_length_in_single);
		NewProgress.length_offset = NewProgress.view_length % NewProgress.bar_length_in_single;
		NewProgress.bar_position = cPos;
		NewProgress.bar_move_offset.x = fOffSetX;
		NewProgress.bar_move_offset.y = fOffSetY;
		NewProgress.bar_move_offset.z = fOffSetZ;
		NewProgress.bar_scalex = fScaleX;
		NewProgress.bar_scaley = fScaleY;
		NewProgress.bar_color.r = fr;
		NewProgress.bar_color.g = fg;
		NewProgress.bar_color.b = fb;
		NewProgress.bar_color.a = fa;
		NewProgress.bar_limit_time = fLimitTime;
		NewProgress.fGroupAlpha = 0;
		NewProgress.bar_show_style = nShowType;
		NewProgress.fBloodClearProgress = 0;
		NewProgress.bar_layer = nLayer;
		if (NewProgress.bar_limit_time < 0)
			NewProgress.bar_limit_time = 1e9f;
		return NewProgress;
	}

	/// <summary>
	/// Returns the bar to the pool; the caller should drop its reference, because the pool may hand
	/// the same object out again.
	/// </summary>
	public void	Delete(MyGUIProgressBarNode pProgBar)
	{
		m_ProgressBarPool.ToUnused(pProgBar);
	}

	public void DeleteAll()
	{
		m_ProgressBarPool.AllToUnused();
	}
	
	/// <summary>
	/// Unity calls this after the camera this script sits on has rendered; nothing is drawn while
	/// no bars are in use.
	/// </summary>
	void  OnPostRender ()
	{		
		if(m_ProgressBarPool.m_InstanceArray_Used.Count<=0)
		{
			return ;
		}
		// Axes are recomputed every frame so the quads keep facing the camera as it moves.
		Vector3 cur_pos = this.m_pTransform.TransformPoint(0, 0, 0);
		Vector3 x_pos = this.m_pTransform.TransformPoint(1, 0, 0);
		Vector3 y_pos = this.m_pTransform.TransformPoint(0, 1, 0);
		Vector3 z_pos = this.m_pTransform.TransformPoint(0, 0, 1);
		widget_vec = x_pos - cur_pos;
		widget_vec2 = y_pos - cur_pos;
		center_pos = z_pos - cur_pos;
		if (m_pUIBloodMaterial!=null)
		{	
			m_pUIBloodMaterial.SetPass(0);
		}

		GL.Begin(GL.QUADS);
		GL.PushMatrix();
		GL.LoadIdentity();
		GL.Color(Color.white);

		Color	cur_color = new Color(1, 1, 1, 0);

		removed_prog_bar_count = 0;
		foreach(MyGUIProgressBarNode pCurProgbar in m_ProgressBarPool.m_InstanceArray_Used)
		{
			if(pCurProgbar.host_obj!=null)
			{
				// A bound bar follows its host, and bar_normalized is then added as a fixed world
				// offset.
				pCurProgbar.bar_position = pCurProgbar.host_obj.position;
			}
			pCurProgbar.bar_position	= pCurProgbar.bar_position + pCurProgbar.bar_normalized;

			// Advances the age; once it reaches bar_limit_time, the bar is queued for removal and
			// not drawn.
			pCurProgbar.fGroupAlpha	+= Time.deltaTime;
			if (pCurProgbar.fGroupAlpha >= pCurProgbar.bar_limit_time) 
			{
				removed_prog_bar[removed_prog_bar_count] = pCurProgbar;
				++removed_prog_bar_count;
				continue;
			}

			float bar_left_time = pCurProgbar.bar_limit_time - pCurProgbar.fGroupAlpha;

			float bar_scalex = pCurProgbar.bar_scalex;
			float bar_scaley = pCurProgbar.bar_scaley;
			// Layer 1 bars pulse for half a second: below 0.15 s the extra scale is age times 30,
			// clamped to 1, and after that it is (0.5 - age) times 5. At age 0.4 it is 0.5, so a
			// scale of 1 draws at 1.5; from about 0.033 s to 0.3 s the bar is doubled.
			if (pCurProgbar.bar_layer==1 && pCurProgbar.fGroupAlpha < .5f )
			{//0.5秒内血条由大到小
				float fDeltaScale;
				if(pCurProgbar.fGroupAlpha < .15f )
					fDeltaScale = pCurProgbar.fGroupAlpha * 30;
				else
					fDeltaScale =  ( .5f -pCurProgbar.fGroupAlpha )* 5 ;
				if(fDeltaScale >1 ) fDeltaScale = 1;
				bar_scalex += bar_scalex * fDeltaScale;
				bar_scaley += bar_scaley * fDeltaScale;
			}
			
			// Style 0 anchors at bar_position, style 1 centres on sprite 113 in both axes, and
			// style 2 centres only horizontally.
			if(pCurProgbar.bar_show_style == 0)
			{
				bar_pos_real = pCurProgbar.bar_position;
			}
			if( pCurProgbar.bar_show_style == 1)
			{
				bar_pos_real = pCurProgbar.bar_position - widget_vec * center_x * bar_scalex - widget_vec2 * center_y * bar_scaley;
			}
			if( pCurProgbar.bar_show_style == 2)
			{
				bar_pos_real = pCurProgbar.bar_position - widget_vec * center_x * bar_scalex;
			}
			// bar_move_offset acts as a velocity: the bar drifts by that amount per second of age.
			bar_pos = bar_pos_real + pCurProgbar.fGroupAlpha * pCurProgbar.bar_move_offset;

			// Alpha fades over the last third of a second: with 0.1 s left, the colour's alpha is
			// multiplied by 0.3.
			float fSaturate = bar_left_time * 3;
			if (fSaturate > 1 ) fSaturate = 1;
			cur_color.r = pCurProgbar.bar_color.r;
			cur_color.g = pCurProgbar.bar_color.g;
			cur_color.b = pCurProgbar.bar_color.b;
			cur_color.a = pCurProgbar.bar_color.a * fSaturate;
			float fViewLen = pCurProgbar.view_length;
			// A value above the total is drawn 0.01 under it, so it still lands in the last
			// segment: total 100 with segments of 25 gives index 3 and offset 24.99.
			if(fViewLen > pCurProgbar.bar_length)
			{
				fViewLen = pCurProgbar.bar_length - 0.01f;
				if(pCurProgbar.bar_model_num == 1 )
				{
					continue;
				}
			}
			
			// Exactly one full segment is nudged 0.01 lower so it draws as index 0 almost full,
			// instead of index 1 with no remainder, which would show only sprite 113.
			if(fViewLen == pCurProgbar.bar_length_in_single)
			{
				fViewLen = pCurProgbar.bar_length_in_single - 0.01f;
			}
			pCurProgbar.bar_index = (int)(fViewLen / pCurProgbar.bar_length_in_single);
			pCurProgbar.length_offset = fViewLen % pCurProgbar.bar_length_in_single;
			float length_per;
			
			// A bar_index above 0 stacks 113, a full segment and a partial one; otherwise 113 and
			// a partial first segment are drawn. Indexes of 9 and above are clamped to 9.
			int nTotalLayer = 2;
			
			if(pCurProgbar.bar_index>0)
			{
				nTotalLayer = 3;
				m_RenderLayerIndex[0] = 113;
				
				if (pCurProgbar.bar_index < 0)
				{
					pCurProgbar.bar_index = 0;
				}
				if(pCurProgbar.bar_index >=9 )
				{
					pCurProgbar.bar_index = 9;
				}	
				// With bar_index 2 this stacks strIndexArray[1] under strIndexArray[2]; assigning
				// a char stores its code, which LoadPUI used as the array index.
				m_RenderLayerIndex[1] = pCurProgbar.strIndexArray[pCurProgbar.bar_index-1];
				m_RenderLayerIndex[2] = pCurProgbar.strIndexArray[pCurProgbar.bar_index];
			}
			else
			{
				nTotalLayer = 2;
				m_RenderLayerIndex[0] = 113;
				m_RenderLayerIndex[1] = pCurProgbar.strIndexArray[0];
			}
			// Fraction of the top segment shown: an offset of 20 in a segment of 25 gives 0.8.
			length_per = pCurProgbar.length_offset / pCurProgbar.bar_length_in_single; 
			// A zero remainder draws only sprite 113. With eBloodClear set, alpha then falls
			// linearly over fBloodClearTime: with a time of 1 and progress of 0.25 it is
			// multiplied by 0.75. After that, mode 2 removes the bar and other nonzero modes draw
			// nothing.
			if((pCurProgbar.length_offset<=0)) 
			{				
				nTotalLayer = 1;
				if (pCurProgbar.eBloodClear != 0 )
				{
					if(pCurProgbar.fBloodClearProgress < pCurProgbar.fBloodClearTime)
					{
						pCurProgbar.fBloodClearProgress += Time.deltaTime;
						cur_color.a *= (pCurProgbar.fBloodClearTime - pCurProgbar.fBloodClearProgress) / pCurProgbar.fBloodClearTime;
					}
					else
					{
						if( pCurProgbar.eBloodClear == 2)
						{
							removed_prog_bar[removed_prog_bar_count] = pCurProgbar;
							++removed_prog_bar_count;
							continue;
						}
						nTotalLayer = 0;
					}
				}
			}
			
			GL.Color(cur_color );
			for(int i = 0 ;i<nTotalLayer;i++)
			{
				// A key with no loaded sprite is skipped, leaving that layer undrawn.
				MYGUIImageNode NormalizationSprite = m_DictionaryPUIImageNodeCache2[m_RenderLayerIndex[i]];
				if(NormalizationSprite == null)
					continue;
				float u0 = NormalizationSprite.u0;
				float xoffset0 =NormalizationSprite.xoffset0 * bar_scalex;
				float yoffset0 =NormalizationSprite.yoffset0 * bar_scaley;
				float xoffset1 =NormalizationSprite.xoffset1 * bar_scalex;
				float u1;
				
				// Only the last layer is cut, and only when it is not layer 0: its right edge and
				// u1 are scaled by length_per, so 0.8 keeps the left 80% of both width and
				// texture.
				if ((i == 0) || (nTotalLayer - 1 != i))
				{
					u1 = NormalizationSprite.u1;
				} 
				else
				{
					float temp_offset = xoffset1-xoffset0;
					xoffset1 = xoffset0 + temp_offset * length_per; 
					float temp_u = NormalizationSprite.u1 - u0;
					u1 = u0 + temp_u * length_per;
				}
				float yoffset1 =NormalizationSprite.yoffset1 * bar_scaley;
				//symble 1 1
				u0 = NormalizationSprite.u0;				
				// Corners go (x0,y0), (x1,y0), (x1,y1), (x0,y1), built along widget_vec and
				// widget_vec2 so the quad lies in the camera's plane; u pairs with x and v with y.
				model_pos0 = bar_pos + widget_vec * xoffset0 + widget_vec2 * yoffset0;
				GL.TexCoord2(u0, NormalizationSprite.v0);
				GL.Vertex3(model_pos0.x,model_pos0.y,model_pos0.z);
				
				//symble 0 1
				model_pos1 = bar_pos + widget_vec * xoffset1 + widget_vec2 * yoffset0;
				GL.TexCoord2(u1, NormalizationSprite.v0);
				GL.Vertex3(model_pos1.x,model_pos1.y,model_pos1.z);
				
				//symble 0 0
				model_pos2 = bar_pos + widget_vec * xoffset1 + widget_vec2 * yoffset1;
				GL.TexCoord2(u1, NormalizationSprite.v1);
				GL.Vertex3(model_pos2.x,model_pos2.y,model_pos2.z);
				
				//symble 1 0
				model_pos3 = bar_pos + widget_vec * xoffset0 + widget_vec2 * yoffset1;
				GL.TexCoord2(u0, NormalizationSprite.v1);
				GL.Vertex3(model_pos3.x,model_pos3.y,model_pos3.z);
			}
		}
		// Expired bars go back to the pool only here, after the enumeration has finished.
		for (int i = 0;i<removed_prog_bar_count;i++ ) {
			Delete(removed_prog_bar[i]);
		}
		GL.PopMatrix();
		GL.End();
	}

}
