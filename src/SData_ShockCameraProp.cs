/*
 * Row type for the camera shake table: an ID followed by seven floats, read in column order once
 * the line has at least eight fields. Shorter lines return -1 and are dropped.
 */
using UnityEngine;

public class SData_ShockCameraProp : SData_BaseData
{
	public	float 	speedoffset_time = 0;	// 震动类型
	
	public	float	speedoffset_angle = 0;	// 震动强度
	
	//****一下开表数据
	public	float	speedoffset_ts = 0;		// 震动持续的时间
	
	public	float	speedoffset_speed = 0;	// 震动速度
	
	public	float	degreemax_ux = 0;		// 震动偏移值
	
	public	float	degreemax_uy = 0;		// 震动持续的时间
	
	public	float	degreemax_uz = 0;
	
	public SData_ShockCameraProp ()
	{
		/* Empty */
	}
	
	// 将数据从文本中读出来
	public override int InputData (string str_line)
	{
		TextDataProcess line_data_str = new TextDataProcess (str_line);
		int len = line_data_str.GetDataNum ();
		if (len < GetDataNum ())
		{
			return -1;
		}
		// An unparsable column becomes 0, because the parsers write 0 on failure.
		line_data_str.GetInt (out this.nID);
		
		line_data_str.GetFloat (out this.speedoffset_time);

		line_data_str.GetFloat (out this.speedoffset_angle);

		line_data_str.GetFloat (out this.speedoffset_ts);
		
		line_data_str.GetFloat (out this.speedoffset_speed);

		line_data_str.GetFloat (out this.degreemax_ux);
		
		line_data_str.GetFloat (out this.degreemax_uy);

		line_data_str.GetFloat (out this.degreemax_uz);
		
		return len;
	}
	
	public override int GetDataNum ()
	{
		// One ID plus seven floats.
		return 8;
	}
};
