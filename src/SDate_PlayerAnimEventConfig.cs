using UnityEngine;

public class SDate_PlayerAnimEventConfig : SData_BaseData
{
	public	int	  	type = 0;			// 技能效果类型
	public	string	modelfile;
	public	int     size_w = 0;           // 模型要加上的实际大小  宽
	public	int     size_h = 0;         // 高
	public	float   size_z = 0;         // 远近
	public	string	model_package;
	public	string	tagName;   //下面要绑定到的子骨骼的名称
	public	int		einheit = 0;	//单位类型（普通怪物为0，城门为1，狼烟塔某为2，吕布为3）
	public	float	cZoom = 0;	    //推镜头距离
	public	float	cAngle1 = 0;	//镜头角度
	public	float	cAngle2 = 0;	//镜头角度
	public	int	sTimes = 0;	        //需要播放的震动次数
	public	int	sMovestype = 0;	    //震动时的镜头运动形式
	public	string	stateName;		//事件所在的动画状态（Base Layer 下的状态名）
	public SDate_PlayerAnimEventConfig ()
	{
		/* Empty */
	}
	
	// 将数据从文本中读出来
	public override int InputData (string str_line)
	{
		TextDataProcess line_data_str = new TextDataProcess (str_line);
		int len = line_data_str.GetDataNum ();
		// Needs at least 15 fields; the mix of int, string and float reads below follows the
		// column order exactly.
		if (len < GetDataNum ())
		{
			return -1;
		}
		line_data_str.GetInt (out this.nID);
		line_data_str.GetInt (out this.type);

		line_data_str.GetString (out this.modelfile);

		line_data_str.GetInt (out this.size_w);

		line_data_str.GetInt (out this.size_h);

		line_data_str.GetFloat (out this.size_z);
		
		line_data_str.GetString (out this.model_package);

		line_data_str.GetString (out this.tagName);
		
		line_data_str.GetInt (out this.einheit);
		
		line_data_str.GetFloat (out this.cZoom);
		
		line_data_str.GetFloat (out this.cAngle1);
		
		line_data_str.GetFloat (out this.cAngle2);
		
		line_data_str.GetInt (out this.sTimes);
		
		line_data_str.GetInt (out this.sMovestype);

		line_data_str.GetString (out this.stateName);
				
		return len;
	}

	// 数据的长度
	public override int GetDataNum ()
	{
		return 15;
	}
};
