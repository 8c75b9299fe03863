using UnityEngine;

/// <summary>
/// Process-wide static state shared by scenes and scripts. Nothing resets it on scene load, so
/// object references can go stale after a switch.
/// </summary>
public class GameGlobalInfo  {
    public static GameObject character;
    /// <summary>
    /// EnemyMgr_Boss01.Update reads it every frame without a null check, so it must be set before
    /// any boss updates.
    /// </summary>
    public static Transform character_topos;
    public static PlayerMoveController_Actions character_script;
    public static MyGUIGL m_MyGUIGL;
    public static MyGUI_ProgressBar m_MyGUI_ProgressBar;
    public static GameObject m_EnemyMgrObj;
    public static EnemyMgr m_EnemyMgrFunc;
    public static EnemyMgr_Boss01 m_EnemyMgr_Boss01;
    public static GameObject JoystickPad1_Obj;
    public static JoystickPad1 m_JoystickPad1;
    public static JoystickPad1 m_JoystickPad2;
    public static JoystickButtons m_JoystickButtons;
    public static MotionBlur m_MotionBlur;
    public static GameObject pUIpanel_Fighting;
    public static UIpanel_Fighting m_UIpanel_Fighting;
    public static GameObject m_UI_XinShouZhiYin;
    public static UI_XinShouZhiYin m_UI_XinShouZhiYin1;
    public static int m_bifangdaotu = 0;//用于显示的敌人型，以后应根据敌人类型变化的脚踩圈调整
    public static GameObject m_UI_Doodad;//辅助GUI的按钮绑定种类似于控件一样的东西
    public static Vector3 pos_Doodad;
    public static int m_changjingguuai= 0;//场景里的怪物死亡定义，逻辑
    public static bool m_bCharactorDead = false;
    public static bool m_bDie = false;

    public static int m_CameraSize = 0;//相机大小
    public static int m_FightingAndStand = 0;//0:战斗模式1：直立模式
    public static string m_sName;//用户名字
    public static PlayerPropData m_PlayerPropData;//用户属性
    public static int iNum_SkillIcon=0;//用户技能图标的时间轴
    public static int iTotalSkillIcon=0;//技能表中有效技能的个数0....
    public static float fSkillIconTime=0;//技能图标的时间轴
    /// <summary>
    /// Default scene names used until the game changes them.
    /// </summary>
    public static string m_scene = "kapo01";
    public static string m_scene1 = "changjing02_1a";//切场景时保留的场景名
    public static bool m_bSinglePlayer = false;
	public static int m_iSkillTime = 0;
	/// <summary>
	/// 1.0e+8.
	/// </summary>
	public static float m_iMonsterShutRegister = 1.0e+8f;
	public static int iBossSateATK = -1;  //boss 震慑状态 改变主角跳跃动作用
	/// <summary>
	/// Fixed 30 slots; entries stay null until filled.
	/// </summary>
	public static WupinPool[] g_WupinPool = new WupinPool[30];//用于拆分的池,用于送递通用攻击用
    public static int filelenth = 21;//物品每个拥有的物品参数个数，耗用来动态显示用的控件参数
    public static int FangJu = 0;
    public static string[] PropNum = new string[5];
    public static int iWaRen =0;//用于战场用的
    public static float fChenjiao = 0;//成交总额,用于战场用的
    public static int[] ShouJiType1 = new int[3];
    /// <summary>
    /// Cache matching ShouJiType1 index for index, three entries each.
    /// </summary>
    public static ParticleSystem[] ShouJitexiao1 = new ParticleSystem[3];//用于迅速定位受击粒子的缓存

    // The battle scene (StartInit) sets these; the heroes, enemies, HUD and pools read them.
    public static int g_PlayerSelectIndex = 0;//当前操作的英雄在队伍中的位置
    public static int g_PlayerAmount = 0;
    public static int g_BattleAvatarSelectIndex = 0;
    public static string g_strModelName;
    public static string[] g_strModelNameArray = new string[6];
    public static ParticleSystem[] PlayerSwapParticleArray = new ParticleSystem[6];
    public static int[] g_iIsLow = new int[6];
    /// <summary>A copy of the current hero's values that StartInit refreshes every frame (the HP store itself is PlayerPropertyUpdate's).</summary>
    public static CPlayerPropValues g_CurPlayerProp = new CPlayerPropValues();
    public static int g_MagicWand_Lv = 0;
    public static int g_WupinClassType = 0;//每帧更新的掉落池个数
    public static GameObject g_mJoystick;//指向最近敌人的箭头
    public static int g_InitX = 0;
    public static int g_HpAdding = 0;
    public static float g_HpAddingStartTime = 0;
    public static int g_BattlePauseTime_hp = 0;
    public static int g_BattleZhiYin = 0;//战斗新手指引的步骤
    public static float g_TimeFromLastInput = 0;
    public static bool m_bEndless = false;//无尽或BOSS战
    public static int g_WaveOfEndless = 0;
    /// <summary>
    /// Squared distance to the nearest living enemy, which EnemyMgr lowers during the frame;
    /// 100000000 means none. StartInit.LateUpdate reads it and resets it every frame.
    /// </summary>
    public static float TargetEnemyDist = 100000000.0f;
    public static Vector3 TargetPosition;
    public static AttackButtonUI PlayerJoystick;//攻击与技能按钮
    public static int GUI_State = 0;
    public static bool Forward_Switch = false;
    public static int Run_Flag = 0;
    public static int TestTmpMonsterClearId = 0;
    public static int Test_Avatar_Ground = 0;
    public static int noMonster = 0;
    public static int noAttack = 0;
    public static int mnFirst = 0;
}
