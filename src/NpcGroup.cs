using UnityEngine;
/// <summary>
/// A spawned group of NPCs with its spawn layout and the refresh condition that produced it.
/// </summary>
public class NpcGroup  
{
	public float    fRadian;                                   //该Npc组的出生朝向  
	public float 	fCircleRadius;							   //出生的圆的半径  
	public float 	fCenterDistance;						   //出生的中心点距离  

	public int   	nGroupID;								   //Npc组在表格中的id(可能存在相同组id)  
	public int   	nCurNpcCount;                              //Npc组中的当前npc数量  

	public CBattleSceneNPCRefreshData    pBattleRefreshInfo;       //在刷新该Npc组时保存的刷怪条件

	public SGList<NpcData_Out> 	vectorNPCData = new SGList<NpcData_Out>();	//放小怪信息的集合	

	public NpcGroup()
	{

	}

	//添加npc数据  
	public void Add(NpcData_Out npcData)
	{
		vectorNPCData.Add(npcData);
		// nCurNpcCount counts additions only; Remove does not lower it, and NpcCount reads the
		// live list size.
		nCurNpcCount++;
	}
	//移除npc数据  
	public void Remove(int iGuid)
	{
		// After a RemoveAt the loop index still advances, so a duplicate GUID right after a
		// removed entry is skipped.
		for (int i = 0; i < vectorNPCData.Count; i++)
		{
			if (vectorNPCData[i].dwNpcGUID == iGuid)
			{
				vectorNPCData.RemoveAt(i);
			}
		}
	}

	/// <summary>
	/// Copies the scalar settings and shares the refresh-info reference; fCircleRadius and the NPC
	/// list are left unchanged.
	/// </summary>
	public void copy(NpcGroup pGroup)
	{
		fRadian = pGroup.fRadian;                                   //该Npc组的出生朝向  
		fCenterDistance = pGroup.fCenterDistance;						   //出生的中心点距离  
		nGroupID = pGroup.nGroupID;								   //Npc组在表格中的id(可能存在相同组id)  
		nCurNpcCount = pGroup.nCurNpcCount;                              //Npc组中的当前npc数量  

		// save refresh condition	
		pBattleRefreshInfo = pGroup.pBattleRefreshInfo;
	}
	public int NpcCount {get{return vectorNPCData.Count;}}
};

public class NpcData_Out
{
	public	  int		iResourceID;												//刷出小怪的模型ID
	public    string    szNpcName;													//刷出怪物的ID    
	public    int       dwNpcGUID;													//刷出怪物的GUID  
	public    int       nNpcType;													//Npc怪物的类型
	public    int       dwHPPercent;												//刷出小怪的血量百分比    
	public	  int		dwAttack;													//刷出小怪的攻击力    
	public	  int		dwExp;														//刷出小怪的经验
	public	  Vector3	vecBornPosition;											//出生的位置    
	public	  Vector2	vecGrid;													//所属格子的坐标
	public	  Vector3	vPlayerLoveDir;												//玩家看行小怪时的朝向
	public	  Vector2	vecGridLoveDir;												//出生时的小格子朝向
	public	  Vector3	vBornSetDir;												//出生时的朝向
	public	  Vector2	vecGridSetDir;												//出生的格子的朝向
	public	  float		fBornDelay;													//每个小怪出生的延迟 
	public	  float		fMoveDelay;													//移动延迟
	public	  int		nLevel;														//小怪等级  
	public	  float		fExtraParam1;
	public	  float		fExtraParam2;
	public	  float		fExtraParam3;
	public	  float		fExtraParam4;
	public	  float		fScale = 1;													//小怪模型的放大倍数  
}

public	class	KeepMonsterCount
{
	public int		monster_group_id;				//刷怪组ID
	public bool		keep_fight_flag;				//再次刷新时能否打架
	public int		total_keep_number;				//总共刷新的数量
	public int		cur_keep_number;				//当前存活的数量
	public int		dead_number;					//死亡的数量
	public int		apperance_sec;					//出生下来的时间
	public NPCRefreshingCondition		refresh_condition;	//刷新条件
}

public class CBattleSceneNPCRefreshData
{
	public static int  max_refreshinfo_num = 2;			//刷新对话ID的条数

	public int       wSceneNum;											//战场关卡ID
	public Vector3   vecEntrancePos;									//出生的位置   
	public int       dwRegionID;										//一个Init事件内的Region的id
	public int		   nRegionIndex;										//该Region是初始Region第几个
	public int		   dwRefreshGroupID;									//刷的怪物组ID
	public int       nNpcGroupIndex;										//一个Region中的npc组的索引
	/// <summary>
	/// Fixed-size arrays are allocated here so each instance starts with entries that can be set
	/// directly.
	/// </summary>
	public double[]    fRefreshgroupPercent = new double[6];
	public int[]       iTrackIndex = new int[2];
	public int         iLastRefreshTime;									//上一次刷新时间
	/// <summary>
	/// Sized by max_refreshinfo_num; changing that static affects only instances created
	/// afterwards.
	/// </summary>
	public NpcData[] stNpcInfo		 = new NpcData[max_refreshinfo_num];
	public int       dwLocationIndex;									//第几个站位上的
	public int		   nRefreshLimitNum;									//总共刷新的数量
	public int		   dwRefreshedNum;										//已经刷新的数量
	public int		   nCurrentAliveCount;									//当前活着的数量
	public int		   nMaxAliveCount;										//能同时存在的最大数量
	public string[]		strScritpName = new string[3];							//event脚本名列表（最多3个）
	//***高亮度显示至目标刷新点
	public Vector3   vPosHighLight;									    //***NPC出生地
	public Vector2   vecGrid;
	public float 	 fPosHighLight;										//***NPC出生地， 1～出生 0～消失
	public float     fExtraParam;
	public double[]    curr_percent_high = new double[5];							//***高亮血量比率

	public char[]    show_param;
	public char[]    level_param;
}
