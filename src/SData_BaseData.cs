/*
 * Base row type: reads the ID from the first tab field and declares how many fields a row needs,
 * and subclasses override both.
 */
using UnityEngine;

public class SData_BaseData
{
	public	int	nID = 0;			// 技能效果编号
	
	// 将数据从文本中读出来
	public virtual int InputData (string str_line)
	{
		
		TextDataProcess line_data_str = new TextDataProcess (str_line);
		int len = line_data_str.GetDataNum ();
		if (len < GetDataNum ())
		{
			return -1;
		}
		line_data_str.GetInt (out this.nID);
		Debug.Log("SDate_BaseData!");
		return len;
	}

	// 数据的长度
	public virtual int GetDataNum ()
	{
		return 1;
	}
};
