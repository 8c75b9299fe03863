/*
 * Row type for the player property table: one tab-separated line is read into an ID, two strings,
 * size, rotation, offset and force values, and six growth values. InputData rejects short lines
 * with -1 before reading anything, so partial rows never reach SData_Array. Otherwise the shared
 * TextDataProcess cursor consumes the fields strictly from left to right.
 */
using UnityEngine;

public class SData_PlayerProp : SData_BaseData
{

	//****一下开表数据

		
	// 每次射击时显示弹孔的平面
	public	string 	modelfile;
		
	public	string	model_package;	
		
	public	float	float_w = 0;	// 宽，长，高
		
	public	float	float_h = 0;	
		
	public	float	float_z = 0;
		
	public	float	float_along_x = 0;  // 沿xyz轴旋转速度（度/每秒）
		
	public	float	float_along_y = 0;	
		
	public	float	float_along_z = 0;
		
		public	float	float_x = 0;  // 在xyz方向偏移
		
	public	float	float_y = 0;	
		
	public	float	float_z1 = 0;
		
	public	float	float_final_degree = 0;	// 子弹在竖直方向上的偏移
		
	public	float	ang_speed2 = 0;	// 角速度attackRange
		
	public  float   force = 0;    //加多大的力度
		
	/// <summary>
	/// Always five entries, filled from five consecutive columns after force.
	/// </summary>
	public float[] float_force_degree = new float[5];	// 力作用的方向

	/// <summary>
	/// These six are read last, in declared order, from the final six of the 26 required columns.
	/// </summary>
	public float m_HPMax, m_HPAd, m_SPMax, m_SPAd, m_BreakDefense, m_BDAd;	// base value and gain per level
		
	public SData_PlayerProp ()
	{
		/* Empty */
	}

	// 将数据从文本中读出来
	public override int InputData (string str_line)
	{
		TextDataProcess line_data_str = new TextDataProcess (str_line);
		int len = line_data_str.GetDataNum ();
		// Needs at least 26 tab-separated fields: ID, two strings, twelve floats, five force
		// directions and the six growth values. Extra columns are ignored.
		if (len < GetDataNum ())
		{
			return -1;
		}
		
		// Each Get call advances the cursor by one column, so reordering these calls shifts every
		// later field. A column that fails to parse sets its field to 0 instead of rejecting the
		// row.
		line_data_str.GetInt (out this.nID);

		line_data_str.GetString (out this.modelfile);

		line_data_str.GetString (out this.model_package);

		line_data_str.GetFloat (out this.float_w);
		
		line_data_str.GetFloat (out this.float_h);
		
		line_data_str.GetFloat (out this.float_z);

		line_data_str.GetFloat (out this.float_along_x);
		
		line_data_str.GetFloat (out this.float_along_y);

		line_data_str.GetFloat (out this.float_along_z);
		
		line_data_str.GetFloat (out this.float_x);

		line_data_str.GetFloat (out this.float_y);
		
		line_data_str.GetFloat (out this.float_z1);
		
		line_data_str.GetFloat (out this.float_final_degree);

		line_data_str.GetFloat (out this.ang_speed2);

		line_data_str.GetFloat (out this.force);
		
		line_data_str.GetFloat (out this.float_force_degree[0]);
		
		line_data_str.GetFloat (out this.float_force_degree[1]);
		
		line_data_str.GetFloat (out this.float_force_degree[2]);
		
		line_data_str.GetFloat (out this.float_force_degree[3]);
		
		line_data_str.GetFloat (out this.float_force_degree[4]);

		line_data_str.GetFloat (out this.m_HPMax);
		line_data_str.GetFloat (out this.m_HPAd);
		line_data_str.GetFloat (out this.m_SPMax);
		line_data_str.GetFloat (out this.m_SPAd);
		line_data_str.GetFloat (out this.m_BreakDefense);
		line_data_str.GetFloat (out this.m_BDAd);
		
		// Returns the actual field count, which is positive and so tells SData_Array to keep the
		// row.
		return len;
	}

	public override int GetDataNum ()
	{
		return 26;
	}
};
