/*
 * Splits one line on tabs and hands the fields out in order through a cursor that each Get call
 * advances.
 */
using UnityEngine;
public class TextDataProcess
{
	public string[]  m_strdata;		//!< 返回的数据	
	private int m_ndex;
	
	public TextDataProcess ()
	{
	}
	public TextDataProcess (string lineStr)
	{
		Init (lineStr);
	}
	
	public void Init (string lineStr)
	{
		m_strdata = lineStr.Split ('\t');
		m_ndex = 0;
	}

	public int GetDataNum()
	{
		return m_strdata.Length;
	}
	public int GetInt (out int t)
	{
		// int.TryParse writes 0 on failure, so a bad field reads as 0. Reading past the last field
		// throws IndexOutOfRangeException.
		int.TryParse (m_strdata [m_ndex], out t);
		m_ndex++;
		return t;
	}

	public float GetFloat (out float f)
	{
		float.TryParse (m_strdata [m_ndex], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out f);
		m_ndex++;
		return f;
	}

	public void GetString (out string  s)
	{
		s = m_strdata [m_ndex];
		m_ndex++;
	}

};
