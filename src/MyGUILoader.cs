/*
 * Reads a binary sprite table and turns each record into a MYGUIImageNode that holds texture UVs,
 * a physical quad size and corner offsets from the pivot. LoadPUI first reads a header whose
 * second int32 gives the record count. For each record it reads an animation part and an image
 * part into two reused scratch objects and derives the output from the image part. It stores each
 * result under the first character of the animation node's name, in the caller's Hashtable and
 * also in the caller's array when that character's code fits. The caller owns both containers, and
 * LoadPUI only adds to them.
 */
using UnityEngine;
using System.Collections;
using System.IO;

/// <summary>
/// Common leading fields of every record: an id, a type, a 64-bit code and a name read from 32
/// bytes.
/// </summary>
class PUIDataNode
{
	public int	nNodeId;
	public int	nNodeType;
	public long	uNameCode;
	public string	strNodeName;
};

/// <summary>
/// Image part of a record; LoadPUI fills it in file order, which differs from the declaration order
/// here (nZoomClickType is read before the position).
/// </summary>
class PUIImageNode:PUIDataNode
{
	public int		nPosX;
	public int		nPosY;
	public int		nWidth;
	public int		nHeight;
	public int		nZoomClickType;
	public float	fPivotPointX;
	public float	fPivotPointY;
	public int		nModelWidth;
	public int		nModelHeight; 
	public int		nTextureWidth;
	public int		nTextureHeight;
	public int		reserve;
};

/// <summary>
/// Animation part of a record; it is read first, but only its name code and name reach the output.
/// </summary>
class PUIAnimeNode:PUIDataNode
{
	public int		nLoop;
	public int		nTotalWindowCount;
};

/// <summary>
/// Result per record: UVs in 0..1 with v flipped, quad size scaled by the caller's rate, and corner
/// offsets from the pivot in the same units as that size.
/// </summary>
public class MYGUIImageNode
{
	public long				uGUINameCode;	//暂时用不到
	public float			u0;			//Vertex UV
	public float			v0;
	public float			u1;
	public float			v1;
	public float			g_widget_width;	//物理宽度，单位米
	public float			g_widget_height;
	public float			xoffset0;		//顶点偏移，单位米
	public float			yoffset0;
	public float			xoffset1;
	public float			yoffset1;
};

public class MyGUILoader
{
	/// <summary>
	/// These three are scratch buffers overwritten on each call and each record; only the newly
	/// created MYGUIImageNode objects outlive a loop pass.
	/// </summary>
	PUIImageFileHeader m_pPUIImageFileHeader = new PUIImageFileHeader();
	PUIAnimeNode m_PUIAnimeNode = new PUIAnimeNode();
	PUIImageNode m_PUIImageNode = new PUIImageNode();
	public MyGUILoader()
	{

	}
	public void LoadPUI(string strFile, Hashtable pDictionaryPUIImageNode, MYGUIImageNode[] pMYGUIImageNodeArray, float screenWidthRate, float screenHeightRate, float screenWidth, float screenHeight)
	{
		// The header is three little-endian int32 values plus a 32-byte name, 44 bytes in all;
		// size is the record count, so a wrong value misaligns every later read.
		Stream stream = FileIO.FileToStream(strFile);
		BinaryReader reader = new BinaryReader(stream);
		m_pPUIImageFileHeader.left = reader.ReadInt32();
		m_pPUIImageFileHeader.size = reader.ReadInt32();
		m_pPUIImageFileHeader.top = reader.ReadInt32();
		byte[] byteArray = reader.ReadBytes(32);
		m_pPUIImageFileHeader.name = FileIO.BytesToString(byteArray);
		Debug.Log("pPageFileName:"+m_pPUIImageFileHeader.name);
		for (int i = 0; i < m_pPUIImageFileHeader.size; i++)
		{
			// Each record is a 56-byte animation part followed by a 96-byte image part.
			m_PUIAnimeNode.nNodeId 		= reader.ReadInt32();
			m_PUIAnimeNode.nNodeType 		= reader.ReadInt32();
			m_PUIAnimeNode.uNameCode 		= reader.ReadInt64();
			byteArray = reader.ReadBytes(32);
			m_PUIAnimeNode.strNodeName 		= FileIO.BytesToString(byteArray);
			m_PUIAnimeNode.nLoop 		= reader.ReadInt32();
			m_PUIAnimeNode.nTotalWindowCount 		= reader.ReadInt32();	
			Debug.Log(m_PUIAnimeNode.nLoop+" pNodeName: "+m_pPUIImageFileHeader.name);
			
			
			m_PUIImageNode.nNodeId 		= reader.ReadInt32();
			m_PUIImageNode.nNodeType 		= reader.ReadInt32();
			m_PUIImageNode.uNameCode 		= reader.ReadInt64();
			byteArray = reader.ReadBytes(32);
			m_PUIImageNode.strNodeName 		= FileIO.BytesToString(byteArray);
			m_PUIImageNode.nZoomClickType 		= reader.ReadInt32();
			m_PUIImageNode.nPosX 		= reader.ReadInt32();
			m_PUIImageNode.nPosY 		= reader.ReadInt32();
			m_PUIImageNode.nWidth 		= reader.ReadInt32();
			m_PUIImageNode.nHeight= reader.ReadInt32();
			m_PUIImageNode.fPivotPointX 		= reader.ReadSingle();
			m_PUIImageNode.fPivotPointY 		= reader.ReadSingle();
			m_PUIImageNode.nModelWidth 	= reader.ReadInt32();
			m_PUIImageNode.nModelHeight 	= reader.ReadInt32(); 
			m_PUIImageNode.nTextureWidth 	= reader.ReadInt32();
			m_PUIImageNode.nTextureHeight 	= reader.ReadInt32();	
			// A trailing int32 is skipped so the next record starts aligned.
			reader.ReadInt32();
			
			MYGUIImageNode pMYGUIImageNode = new MYGUIImageNode();
			
			pMYGUIImageNode.uGUINameCode = m_PUIAnimeNode.uNameCode;			//uv
			// Pixel rectangle to UV: with nPosX 64, nWidth 128 and nTextureWidth 256, u0 is 0.25
			// and u1 is 0.75.
			pMYGUIImageNode.u0 = (float)(m_PUIImageNode.nPosX) / m_PUIImageNode.nTextureWidth;
			pMYGUIImageNode.v0 = (float)(m_PUIImageNode.nPosY) / m_PUIImageNode.nTextureHeight;
			pMYGUIImageNode.u1 = pMYGUIImageNode.u0 + (float)(m_PUIImageNode.nWidth) / m_PUIImageNode.nTextureWidth;
			pMYGUIImageNode.v1 = pMYGUIImageNode.v0 + (float)(m_PUIImageNode.nHeight) / m_PUIImageNode.nTextureHeight;
			
			// Quad size is the model size as a fraction of the texture size, times the rate: 128
			// over 256 at a rate of 1.5 gives 0.75.
			pMYGUIImageNode.g_widget_width = (float)(m_PUIImageNode.nModelWidth) / m_PUIImageNode.nTextureWidth * screenWidthRate;
			pMYGUIImageNode.g_widget_height = (float)(m_PUIImageNode.nModelHeight) / m_PUIImageNode.nTextureHeight * screenHeightRate;
			
			//顶点数据offset
			pMYGUIImageNode.xoffset0 = 0.5f - m_PUIImageNode.fPivotPointX / m_PUIImageNode.nModelWidth;
			// Offsets start as fractions of the model size measured from the pivot: pivot 32,
			// model width 128 and width 64 give xoffset0 0.25 and xoffset1 0.75.
			pMYGUIImageNode.yoffset0 = 0.5f - m_PUIImageNode.fPivotPointY / m_PUIImageNode.nModelHeight;
			pMYGUIImageNode.xoffset1 = pMYGUIImageNode.xoffset0 + (float)(m_PUIImageNode.nWidth) / m_PUIImageNode.nModelWidth;
			pMYGUIImageNode.yoffset1 = pMYGUIImageNode.yoffset0 + (float)(m_PUIImageNode.nHeight) / m_PUIImageNode.nModelHeight;
			
			// Multiplying by the quad size puts the offsets into the same units as g_widget_width.
			pMYGUIImageNode.xoffset0 *= pMYGUIImageNode.g_widget_width;
			pMYGUIImageNode.yoffset0 *= pMYGUIImageNode.g_widget_height;
			pMYGUIImageNode.xoffset1 *= pMYGUIImageNode.g_widget_width;
			pMYGUIImageNode.yoffset1 *= pMYGUIImageNode.g_widget_height;
			
			// Swaps and flips v so pixel rows counted from the top map to bottom-up texture
			// coordinates: v0 0.25 and v1 0.5 become 0.5 and 0.75.
			float tempV = pMYGUIImageNode.v0;
			pMYGUIImageNode.v0 = 1 - pMYGUIImageNode.v1;
			pMYGUIImageNode.v1 = 1 - tempV;

			// The key is the name's first character, so Hashtable.Add throws when two records
			// share a first character.
			pDictionaryPUIImageNode.Add(m_PUIAnimeNode.strNodeName[0], pMYGUIImageNode);
			// The same character, taken as its code, indexes the array; codes outside the array's
			// length are kept only in the Hashtable.
			int idx = m_PUIAnimeNode.strNodeName[0];
			if(idx >= 0 && idx < pMYGUIImageNodeArray.Length)
			{
				pMYGUIImageNodeArray[idx] = pMYGUIImageNode;
			}

		}
	}
}
