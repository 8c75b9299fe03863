using UnityEngine;
/// <summary>
/// A spawned group of NPCs with its spawn layout and the refresh condition that produced it.
/// </summary>
public class NpcGroup  
{
	public float    fRadian;                                   //该Npc组的出生朝向  
	public float 	fCircleRadius;							   //出生的圆的半径  
	public float 	fCenterDistance;						   //出生的中心点距离  

	public int   	m_groudID;								   //Npc组在表格中的id(可能存在相同组id)  
	public int   	m_objectProcessState;                              //Npc组中的当前npc数量  

	public CBattleSceneNPCRefreshData    m_refreshData;       //在刷新该Npc组时保存的刷怪条件

	public SGList<NpcData_Out> 	m_Npcs = new SGList<NpcData_Out>();	//放小怪信息的集合	

	public float	m_timeRecord;								//刷出（或进入延迟队列）的时间
	public float	m_delayTime;								//逐个延迟刷出时，下一个的倒计时
	public float	m_delayNextTime;							//首次延迟还剩的时间

	public NpcGroup()
	{

	}

	//添加npc数据  
	public void Add(NpcData_Out npcData)
	{
		m_Npcs.Add(npcData);
		// m_objectProcessState counts additions only; Remove does not lower it, and m_count reads the
		// live list size.
		m_objectProcessState++;
	}
	//移除npc数据  
	public void Remove(int iGuid)
	{
		// After a RemoveAt the loop index still advances, so a duplicate GUID right after a
		// removed entry is skipped.
		for (int i = 0; i < m_Npcs.Count; i++)
		{
			if (m_Npcs[i].m_UID == iGuid)
			{
				m_Npcs.RemoveAt(i);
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
		m_groudID = pGroup.m_groudID;								   //Npc组在表格中的id(可能存在相同组id)  
		m_objectProcessState = pGroup.m_objectProcessState;                              //Npc组中的当前npc数量  

		// save refresh condition	
		m_refreshData = pGroup.m_refreshData;
		m_timeRecord = pGroup.m_timeRecord;
		m_delayTime = pGroup.m_delayTime;
		m_delayNextTime = pGroup.m_delayNextTime;
	}
	public int m_count {get{return m_Npcs.Count;}}
};

public class NpcData_Out
{
	public	  int		m_id;												//刷出小怪的模型ID
	public    string    m_strNpcModelName;													//刷出怪物的ID    
	public    int       m_UID;													//刷出怪物的GUID  
	public    int       nNpcType;													//Npc怪物的类型
	public    int       dwHPPercent;												//刷出小怪的血量百分比    
	public	  int		dwAttack;													//刷出小怪的攻击力    
	public	  int		dwExp;														//刷出小怪的经验
	public	  Vector3	m_NpcBornPos;											//出生的位置    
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

	// From the refresh table's NPC slot.
	public	  int		m_camp;
	public	  int		m_gender;
	public	  int		m_currentEquiped_Weapon;
	public	  int		m_BornRotationY;
	public	  Vector2	m_setMoveTargetPos;
	public	  Vector3	m_targetPos;
	public	  Vector2	m_startPos;
	public	  Vector3	m_circleCenterPos;
	public	  Vector2	m_moveRange;
	public	  float		m_circleR;

	// How StartInit spawns it: the spread of the born area, the walk (patrol) and run (chase)
	// areas, the search distance and size. A negative width lets EnemyMgr put a default box
	// around the born point.
	public	  Vector2	m_NpcBornSize;
	public	  Vector3	m_NpcWalkLeftRightXYZ = new Vector3(-10001, 0, -10001);
	public	  Vector3	m_NpcWalkFrontBackXYZ = new Vector3(-1, -1, 0);
	public	  Vector3	m_NpcRunLeftRightXYZ = new Vector3(-10001, 0, -10001);
	public	  Vector3	m_NpcRunFrontBackXYZ = new Vector3(-1, -1, 0);
	public	  int		m_iQuality = 10;
	public	  int		m_iNpcSizeType;

	// What the NPC's AI (SGBattleNpcAI) reads: its patrol area (centre and half extents), how far
	// it may chase from there, how near the hero must come to be noticed, and its attacks.
	public	  int		NpcId = 1;												//AI的种类：1普通攻击，2带技能，101～105各BOSS
	public	  Vector3	patrolCenterPos;
	public	  Vector2	patrolRadius;
	public	  Vector2	maxMoveBackRadius = new Vector2(15, 15);
	public	  float		searchDistance = 10;
	public	  float		skillAttackNormalSkillDistance = 2;
	public	  float		skillAttackDistance = 3;
	public	  float		normalAttackCD = 1.5f;
	public	  float		skillCD = 5;
	public	  float		attackIntervalCD = 1;
}

public	class	KeepMonsterCount
{
	public int		m_status;				//刷怪组ID
	public bool		keep_fight_flag;				//再次刷新时能否打架
	public int		m_addCount;				//总共刷新的数量
	public int		cur_keep_number;				//当前存活的数量
	public int		dead_number;					//死亡的数量
	public int		m_timeStart;					//出生下来的时间
	public NPCRefreshingCondition		m_timeType;	//刷新条件
	public bool		m_isOpen;
	public int		m_interval;					//按时间补怪时持续的秒数
	public int		m_monsterID;				//按存活补怪时盯住的怪物ID
}

public class CBattleSceneNPCRefreshData
{
	public static int  max_refreshinfo_num = 2;			//刷新对话ID的条数

	public int       battleSceneID;											//战场关卡ID
	public Vector3   huguUnit;									//出生的位置   
	public int       dwRegionID;										//一个Init事件内的Region的id
	public int		   nRegionIndex;										//该Region是初始Region第几个
	public int		   monsterGroupID;									//刷的怪物组ID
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
	public NpcData[] npcDt		 = new NpcData[MaxNpcList];
	public int       dwLocationIndex;									//第几个站位上的
	public int		   nRefreshLimitNum;									//总共刷新的数量
	public int		   dwRefreshedNum;										//已经刷新的数量
	public int		   nCurrentAliveCount;									//当前活着的数量
	public int		   monsterAmountMax;										//能同时存在的最大数量
	public string[]		strScritpName = new string[3];							//event脚本名列表（最多3个）
	//***高亮度显示至目标刷新点
	public Vector3   vPosHighLight;									    //***NPC出生地
	public Vector2   vecGrid;
	public float 	 fPosHighLight;										//***NPC出生地， 1～出生 0～消失
	public float     fExtraParam;
	public double[]    curr_percent_high = new double[5];							//***高亮血量比率

	public char[]    show_param;
	public char[]    level_param;

	public static int MaxNpcList = 5;										//每组最多几种怪
	public int       monsterTypeCount;									//表中怪物组的行数（第0行有效）
	public int       monsterTrapCount;									//表中陷阱的行数（第0行有效）
	public float     m_delayRfreshTime;									//首次刷出前的延迟
	public float     m_minDelayRefreshTime;								//逐个刷出的间隔
	public char[]    monsterCampPreserved;
	public char[]    reservedInt;
	public int       monsterRefreshTypeID;								//刷怪条件 0开场 1陷阱 2走到 3组死 4杀怪 5倒计时 6BOSS血量
	public double[]  param = new double[6];								//刷怪条件的参数
	public int       monsterRepeatRefresh;								//补怪方式 1按时间 2按存活
	public int[]     monsterRefreshTime = new int[2];
	public int       trapPositionType;
	public int       isOn;
	public int       trapSkillID;
	public double[]  pos = new double[5];
	public string[]  ObjectiveNameFin = new string[3];					//此组清完后隐藏的物体名
}
