/*
 * Declares shared enums and plain data structs that other game code uses as codes, states and
 * records; none of them has methods or behavior of its own. Server reply codes form one enum with
 * a single success value of 1 and only negative values for errors. The NPC, trap and refresh enums
 * name AI states and the conditions that fire traps and spawns. The structs group fields for
 * traps, player movement, an image header and skill widgets, and the last two enums label screens
 * and data tables. System.ComponentModel supplies the Description attribute on screen names, and
 * UnityEngine supplies ParticleSystem.
 */
using System;
using System.ComponentModel;
using UnityEngine;


/// <summary>
/// Only MSG_RESPOND_RESULT_OK is positive, so a test such as value &lt; 0 separates every error
/// from success. The numbering has gaps: for example, -13 to -19, -24 and -32 are unnamed. Casting
/// such an int yields a value with no name, which Enum.IsDefined reports as false and ToString
/// prints as the bare number. Because the enum is internal, it is visible only inside its own
/// assembly.
/// </summary>
internal enum MSG_RESPOND_RESULT
{
    MSG_RESPOND_RESULT_OK = 1,
    MSG_RESPOND_RESULT_ERROR_GENERAL = -1,
    MSG_RESPOND_RESULT_ERROR_NOTFOUND = -2,
    MSG_RESPOND_RESULT_ERROR_LEVEL = -3,
    MSG_RESPOND_RESULT_ERROR_NOTMATCH = -4,
    MSG_RESPOND_RESULT_ERROR_RESOURCE_LIMIT = -5,
    MSG_RESPOND_RESULT_ERROR_EXCEED_MAXNUM = -6,
    MSG_RESPOND_RESULT_ERROR_POS_IN_OTHER_BUILDING = -7,
    MSG_RESPOND_RESULT_ERROR_BUSY = -8,
    MSG_RESPOND_RESULT_ERROR_NOT_CONFORM_BUILDING = -9,
    MSG_RESPOND_RESULT_ERROR_TYPE_NOTMATCH = -10,
    MSG_RESPOND_RESULT_ERROR_NOT_ENOUGH_ROOM = -11,
    MSG_RESPOND_RESULT_ERROR_PLAYER_LEVEL_NOT_ENOUGH = -12,
    MSG_RESPOND_RESULT_ERROR_IN_UPGRADING = -20,
    MSG_RESPOND_RESULT_ERROR_NOT_IN_UPGRADING = -21,
    MSG_RESPOND_RESULT_ERROR_NOT_BUILDING_LAIR = -22,
    MSG_RESPOND_RESULT_ERROR_EXCEED_LAIR_ROOMSPACE_MAXNUM = -23,
    MSG_RESPOND_RESULT_ERROR_ELEMENTTYPE_NOTMATCH = -25,
    MSG_RESPOND_RESULT_ERROR_MONSTER_EXP_NOT_ENOUGH = -26,
    MSG_RESPOND_RESULT_ERROR_MONSTER_CANNOT_TRANSFER = -27,
    MSG_RESPOND_RESULT_ERROR_MONSTER_NOT_INPRODUCE = -28,
    MSG_RESPOND_RESULT_ERROR_MONSTER_LAIR = -29,
    MSG_RESPOND_RESULT_ERROR_MONSTER_LAIR_ROOM_EMPTY = -30,
    MSG_RESPOND_RESULT_ERROR_BREEDINGROOM_FULL = -31,
    MSG_RESPOND_RESULT_ERROR_NO_FUNC_BUILDING = -33,
    MSG_RESPOND_RESULT_ERROR_CANNOT_UPGRADE = -34,
    MSG_RESPOND_RESULT_ERROR_MONSTER_BUSY = -35,
    MSG_RESPOND_RESULT_ERROR_IN_WORKING = -36,
    MSG_RESPOND_RESULT_ERROR_NOT_WORKING = -37,
    MSG_RESPOND_RESULT_ERROR_WORKING_NOT_READY = -38,
    MSG_RESPOND_RESULT_ERROR_NEED_BUILDING_NOT_READY = -39,
    MSG_RESPOND_RESULT_ERROR_NEED_ITEM_NOT_READY = -40,
    MSG_RESPOND_RESULT_ERROR_BUILDING_CANNOT_MOVE = -41,
    MSG_RESPOND_RESULT_ERROR_BUILDING_CANNOT_SELL = -42,
    MSG_RESPOND_RESULT_ERROR_MONSTER_LAIR_ROOM_NOT_EMPTY = -43,
    MSG_RESPOND_RESULT_ERROR_MONSTER_CAN_TRANSFER = -50,
    MSG_RESPOND_RESULT_ERROR_NUMBER_NOT_IN_RANGE = -51,
    MSG_RESPOND_RESULT_ERROR_ALREADY_UNLOCKED = -52,
    MSG_RESPOND_RESULT_ERROR_BATTLE_MONSTER_NUM_LIMIT = -60,
    MSG_RESPOND_RESULT_ERROR_BATTLE_MONSTER_BATTLE_SCENE_LIMIT = -61,
    MSG_RESPOND_RESULT_ERROR_RESOURCE_EXCEED_MAXNUM = -62,
    MSG_RESPOND_RESULT_ERROR_MONSTER_EQUIPMENT1_NOROOM = -63,
    MSG_RESPOND_RESULT_ERROR_MONSTER_EQUIPMENT1_NOTFOUND = -65,
    MSG_RESPOND_RESULT_ERROR_SCENEBLOCK_INDEX_INVALID = -66,
    MSG_RESPOND_RESULT_ERROR_ITEM_NOTFOUND = -67,
    MSG_RESPOND_RESULT_ERROR_FRIEND_NOTFOUND = -68,
    MSG_RESPOND_RESULT_ERROR_FRIEND_EXCEED_MAXNUM = -69,
    MSG_RESPOND_RESULT_ERROR_FRIEND_ALREADY_IN_LIST = -70,
    MSG_RESPOND_RESULT_ERROR_EXCEED_LIMIT = -71,
    MSG_RESPOND_RESULT_ERROR_FRIEND_GIFT_ALREADY_SENT_TODAY = -72,
    MSG_RESPOND_RESULT_ERROR_FRIEND_GIFT_EXCEED_LIMIT_TODAY = -73,
    MSG_RESPOND_RESULT_ERROR_FRIEND_GATHER_RESOURCE_EXCEED_LIMIT_TODAY = -75,
    MSG_RESPOND_RESULT_ERROR_FRIEND_GATHER_RESOURCE_EXCEED_TOTAL_LIMIT_TODAY = -76,
    MSG_RESPOND_RESULT_ERROR_FRIEND_ADD_SELF = -78,
    MSG_RESPOND_RESULT_ERROR_MONSTER_PLAYER_LEVEL_LIMIT = -80,
    MSG_RESPOND_RESULT_ERROR_BATTLE_TYPE_NOTFOUND = -90,
    MSG_RESPOND_RESULT_ERROR_BATTLE_ID_NOTFOUND = -91,
    MSG_RESPOND_RESULT_ERROR_BATTLE_DIFFICULTY_NOTFOUND = -92,
    MSG_RESPOND_RESULT_ERROR_BATTLE_PROGRESS_LIMITD = -93,
    MSG_RESPOND_RESULT_ERROR_BATTLE_TOTALCONUT_LIMIT = -95,
    MSG_RESPOND_RESULT_ERROR_TIME_ACCELERATE_NO_NEEDED = -97,
    MSG_RESPOND_RESULT_ERROR_GAMEQUEST_EXCEED_LIMIT = -100,
    MSG_RESPOND_RESULT_ERROR_GAMEQUEST_NOT_COMPLETE = -101,
    MSG_RESPOND_RESULT_ERROR_GAMEQUEST_GAMEQUEST_NOT_FOUND = -102,
    MSG_RESPOND_RESULT_ERROR_GAMEQUEST_ALREADY_DONE = -103,
    MSG_RESPOND_RESULT_ERROR_GAMEQUEST_REQUIREMENT_QUEST_NOT_ENOUGH = -105,
    MSG_RESPOND_RESULT_ERROR_GAMEQUEST_REQUIREMENT_BUILDING_NOT_ENOUGH = -106,
    MSG_RESPOND_RESULT_ERROR_GAMEQUEST_REQUIREMENT_ITEM_NOT_ENOUGH = -107,
    MSG_RESPOND_RESULT_ERROR_GAMEQUEST_GAMEQUEST_CANNOT_REMOVE = -108,
    MSG_RESPOND_RESULT_ERROR_GAMEQUEST_ALREADY_IN_LIST = -109,
    MSG_RESPOND_RESULT_ERROR_GAMETECH_UPGRADE_LEVEL_NOT_MATCH = -120,
    MSG_RESPOND_RESULT_ERROR_GAMETECH_UPGRADE_ALREADY_IN_USE = -121,
    MSG_RESPOND_RESULT_ERROR_GAMETECH_NOT_HAVE_BUILDING = -122,
    MSG_RESPOND_RESULT_ERROR_GAMETECH_REQUIREMENT_BUILDING_NOT_ENOUGH = -125,
    MSG_RESPOND_RESULT_ERROR_GAMETECH_REQUIREMENT_GAMETECH_NOT_ENOUGH = -126,
    MSG_RESPOND_RESULT_ERROR_BUILDING_MAKE_RESOURCE_BUSY = -130,
    MSG_RESPOND_RESULT_ERROR_BUILDING_MAKE_RESOURCE_NOT_BUSY = -131,
    MSG_RESPOND_RESULT_ERROR_BUILDING_MAKE_RESOURCE_NOT_MATCH_BUILDING = -132,
    MSG_RESPOND_RESULT_ERROR_BUILDING_MAKE_RESOURCE_NOT_COMPLETE = -133,
    MSG_RESPOND_RESULT_ERROR_BUILDING_MAKE_RESOURCE_REQUIREMENT_BUILDING_NOT_ENOUGH = -135,
    MSG_RESPOND_RESULT_ERROR_BUILDING_MAKE_RESOURCE_REQUIREMENT_MAKEBUILDING_NOT_ENOUGH = -136,
    MSG_RESPOND_RESULT_ERROR_BUILDING_MAKE_ENERGY_LIMIT = -137,
    MSG_RESPOND_RESULT_ERROR_MONSTER_WAIT_TRANSFER_CANNOT_FEED = -150,
    MSG_RESPOND_RESULT_ERROR_BUILDING_LAIR_CANNOT_UNLOCK_SLOT = -151,
    MSG_RESPOND_RESULT_ERROR_ITEM_BUY_BATTLE_CONUT_NOT_ENOUGH = -152,
    MSG_RESPOND_RESULT_ERROR_BATTLE_ERROR = -153,
    MSG_RESPOND_RESULT_ERROR_LOGINDAY_LOGINED = -155,
    MSG_RESPOND_RESULT_ERROR_LOGINDAY_LEVEL_LIMIT = -157,
    MSG_RESPOND_RESULT_ERROR_DAILYBONUS_ROOM_FULL = -159,
    MSG_RESPOND_RESULT_ERROR_PVP_BATTLE_OPPONENT_PLAYERID_NOTFOUND = -160,
    MSG_RESPOND_RESULT_ERROR_PVP_BATTLE_BATTLE_TIMECD_LIMIT = -161,
    MSG_RESPOND_RESULT_ERROR_PVP_BATTLE_BONUS_NOT_READY = -162,
    MSG_RESPOND_RESULT_ERROR_PVP_BATTLE_BONUS_NOT_IN_LIST = -163,
    MSG_RESPOND_RESULT_ERROR_PVP_BATTLE_REVENGE_NOT_READY = -165,
    MSG_RESPOND_RESULT_ERROR_PVP_BATTLE_SCENE_NUM_EXCEED_LIMIT = -166,
    MSG_RESPOND_RESULT_ERROR_PVP_BATTLE_FIELD_NUM_EXCEED_LIMIT = -167,
    MSG_RESPOND_RESULT_ERROR_PVP_BATTLE_RECORD_NOTFOUND = -169,
    MSG_RESPOND_RESULT_ERROR_MONSTER_HALL_INTERACT_NUM_LIMIT = -170,
    MSG_RESPOND_RESULT_ERROR_IAP_PURCHASE_DATA = -180,
    MSG_RESPOND_RESULT_ERROR_IAP_PURCHASE_TRANSACTION_ID = -181,
    MSG_RESPOND_RESULT_ERROR_MONSTER_SKILL_EXP_NOT_ENOUGH = -190,
    MSG_RESPOND_RESULT_ERROR_MONSTER_SKILL_PLAYER_LEVEL_NOT_ENOUGH = -191,
    MSG_RESPOND_RESULT_ERROR_MONSTER_SKILL_ALREADY_MAX_LEVEL = -192,
    MSG_RESPOND_RESULT_ERROR_MONSTER_SET_GROW_UP_FACTOR_ADD_RATE_TIMEOUT = -200,
    MSG_RESPOND_RESULT_ERROR_RECHARGE_NOT_FOUND = -210,
    MSG_RESPOND_RESULT_ERROR_NICKNAME_ALREADY_EXIST = -220,
    MSG_RESPOND_RESULT_ERROR_GAMEACTIVITY_TYPE_NOT_FOUND = -230,
    MSG_RESPOND_RESULT_ERROR_GAMEACTIVITY_BONUS_LEVEL_NOT_FOUND = -231,
    MSG_RESPOND_RESULT_ERROR_GAMEACTIVITY_BONUS_ALREADY_GAIN = -232,
    MSG_RESPOND_RESULT_ERROR_GAMEACTIVITY_SCORE_ALREADY_GAIN = -233,
    MSG_RESPOND_RESULT_ERROR_GAMEACTIVITY_BONUS_LEVEL_SCORE_NOT_ENOUGH = -235,
    MSG_RESPOND_RESULT_ERROR_MONSTER_EQUIPMENT1_UNLOCK_NO_SLOT = -251,
    MSG_RESPOND_RESULT_ERROR_DAILYLOGINBONUS_NOT_START = -255,
    MSG_RESPOND_RESULT_ERROR_MAIL_GETLIST = -257,
    MSG_RESPOND_RESULT_ERROR_MAIL_GETATTACHMENT = -258,
    MSG_RESPOND_RESULT_ERROR_MAIL_ATTACHMENT_ALREADY_GAIN = -259,
    MSG_RESPOND_RESULT_ERROR_MAIL_ATTACHMENT_EGG_CANNOT_GAIN = -260,
    MSG_RESPOND_RESULT_ERROR_MAIL_SET_MAIL_STATUS = -263,
    MSG_RESPOND_RESULT_ERROR_LUCKYDRAW_SLOT_NOROOM = -270,
    MSG_RESPOND_RESULT_ERROR_LUCKYDRAW_GATHERMONSTER_NOTMONSTER = -271,
    MSG_RESPOND_RESULT_ERROR_LUCKYDRAW_GATHERMONSTER_ROOM_NOT_ENOUGH = -272,
    MSG_RESPOND_RESULT_ERROR_GAMEACTIVITYDATA2_BONUS_NOT_READY = -280,
    MSG_RESPOND_RESULT_ERROR_GAMEACTIVITYDATA2_BONUS_ALREADY_GAIN = -281,
    MSG_RESPOND_RESULT_ERROR_DYNAMATICBULLETIN_APPEND = -291,
    MSG_RESPOND_RESULT_ERROR_DYNAMATICBULLETIN_GET = -292,
    MSG_RESPOND_RESULT_ERROR_DYNAMATICBULLETIN_GET_NOITEM = -293,
    MSG_RESPOND_RESULT_ERROR_VIP_VIPLEVEL_NOT_ENOUGH = -300,
    MSG_RESPOND_RESULT_ERROR_VIP_VIPLEVEL_BONUS_ALREADY_GAIN = -301,
    MSG_RESPOND_RESULT_ERROR_VIP_VIPLEVEL_BONUS_EGG_CANNOT_GAIN = -302,
    MSG_RESPOND_RESULT_ERROR_SPREADGIFTCODE_CODE_NOT_FOUND = -310,
    MSG_RESPOND_RESULT_ERROR_SPREADGIFTCODE_GIFT_ALREADY_GAIN = -311,
    MSG_RESPOND_RESULT_ERROR_SPREADGIFTCODE_GIFT_EGG_CANNOT_GAIN = -312,
}

/// <summary>
/// Stand is 0, so a zero-initialized field or default(NPCAIState) reads as Stand, not Non; Non has
/// to be assigned explicitly.
/// </summary>
public enum NPCAIState
{
    /// <summary>
    /// At -1, Non sits outside the 0 to 11 range that the other members fill in order.
    /// </summary>
    Non = -1,

    Stand = 0,  //原地待机

    Patrol = 1, //巡逻

    Follow = 2, //跟随

    FollowStand = 3, //站在目标位置上处于跟随状态

    BattlePatrol = 4,

    MoveToPlayer = 5,

    MoveBack = 6,

    Attack = 7,

    AttackBossSkill = 8,

    PlayAction = 9,

    PlayAction2 = 10,

    Speak = 11,
}

/// <summary>
/// With Non at -1 and the other members starting at 1, default(NPCRefreshingCondition) is 0, which
/// matches no named member.
/// </summary>
public enum NPCRefreshingCondition
{
    Non = -1,

    TimeToRefreshNpcNum = 1,

    AssignAliveToRefreshNpcNum = 2,
}

/// <summary>
/// default(TrapState) is 0, which matches none of Non, On, Off or Change. A new TrapData therefore
/// starts with an unnamed state until code assigns one.
/// </summary>
public enum TrapState
{
    Non = -1,

    On = 1,

    Off = 2,

    Change = 3,
}


public enum TrapRefreshCondition
{
    Non = -1,

    MoveINPlace = 1,

    AssignNpcGroupDead = 2,

    Attacked = 3,

    MoveINPlaceLasting = 4,
}

public enum NPCRefreshCondition
{
    Non = -1,

    /// <summary>
    /// StartInitMonster is explicitly 0, so default(NPCRefreshCondition) names it.
    /// </summary>
    StartInitMonster = 0,

    TriggerTrap = 1,

    MoveInPlace = 2,

    AssignNpcGroupDead = 3,

    /// <summary>
    /// This member and the two after it take implicit values by counting on from the last explicit
    /// one. AssignNpcGroupDead is 3, so this is 4, TimeCountDown is 5 and TheAssignMonserHp is 6.
    /// Inserting a member above them shifts all three.
    /// </summary>
    BeatAssignMonster,

    TimeCountDown,

    TheAssignMonserHp,

}


/// <summary>
/// As a struct, TrapData is copied on assignment. Changing a copy read from a list or dictionary
/// leaves the stored entry as it was until the copy is written back.
/// </summary>
public struct TrapData
{
    public int trapId;

    public int lineId;

    public TrapState state;

    public bool isOpen;
}

/// <summary>
/// The struct declares no constructor, so a default instance has every speed and smashTime at zero.
/// </summary>
public struct PlayerPropData
{
    public float walkSpeed;

    public float boxingRunSpeed;

    public float weaponRunSpeed;

    // 前跳

    public float caperWalkSpeed;

    public float caperBoxingRunSpeed;

    public float caperWeaponRunSpeed;

    // 攻击

    public int smashTime;

}

/// <summary>
/// Int32 and String are the System names for int and string. A default instance has left, top and
/// size at 0 and name null.
/// </summary>
struct PUIImageFileHeader
{
    public Int32 left;
    public Int32 top;
    public Int32 size;
    public String name;
}

/// <summary>
/// The fields hold references to scene objects. Copying a SkillObject copies only those references,
/// so both copies drive the same label, sprites and particle system. A default instance has all
/// four null.
/// </summary>
struct SkillObject
{
    public UILabel Level;
    
    public UISprite Light;

    public UISprite LevelUp;

    public ParticleSystem levelStarEffect;
}

/// <summary>
/// Unknow is 0, so a freshly declared or zeroed RPCRetState reads as Unknow rather than OK or
/// ERROR.
/// </summary>
public enum RPCRetState
{
    Unknow = 0,

    OK = 1,

    ERROR = 2
}

/// <summary>
/// Members run from 0 to 2 with no gaps, so a cast to int stays within an array of length three.
/// </summary>
public enum RarityTypes  //羽毛级别
{
    Common = 0,
    Uncommon = 1,
    Rare = 2
}

/// <summary>
/// Members run from 0 to 5 with no gaps, so a cast to int stays within an array of length six.
/// </summary>
public enum SkillName  //技能种类
{
    Melee_Offence = 0,
    Melee_Defence = 1,
    Ranged_Offence = 2,
    Ranged_Defence = 3,
    Magic_Offence = 4,
    Magic_Defence = 5
}

/// <summary>
/// Values are consecutive, from 390001001 up to 390001007, one apart in member order. Any int
/// outside that range casts to an unnamed value.
/// </summary>
public enum TimeRecoveryItem
{
    RefreshActivityBattle1 = 390001001,
    RefreshActivityBattle2 = 390001002,
    RefreshArenaPoint = 390001003,
    RefreshPvePoint = 390001004,
    RefreshNormalMarket = 390001005,
    RefreshVipMarket = 390001006,
    RefreshArenaMarket = 390001007
}

/// <summary>
///用于判断礼包兑换码中的类型选择，决定具体兑换类型
/// </summary>
public enum REDEEMTYPE
{
    /// <summary>
    /// 直接送钱
    /// </summary>
    ACQUIER_CURRENCY = 1,
    /// <summary>
    /// 召唤兽升级满级
    /// </summary>
    MAXLEVEL_AVATAR = 2,
    /// <summary>
    /// 武器进阶
    /// </summary>
    EVOLVE_WEAPON = 3,
    /// <summary>
    /// 获得战翅
    /// </summary>
    ACQUIRE_WING = 4,
    /// <summary>
    /// 翅膀升级满级
    /// </summary>
    MAXLEVEL_WING = 5,
    /// <summary>
    /// 获得召唤兽
    /// </summary>
    ACQUIRE_AVATAR = 6,
    /// <summary>
    /// 进入游戏送个礼包
    /// </summary>
    ACQUIRE_GIFT = 7,
    /// <summary>
    /// 开启某个关卡
    /// </summary>
    ACTIVE_LEVEL = 8,
}

/// <summary>
/// Members carry no explicit values, so they count up from None at 0 to Store at 17, and inserting
/// one shifts every later value. Every member except PointOutView carries a Description attribute,
/// so code that reads that attribute by reflection finds none on PointOutView.
/// </summary>
public enum NodeType
{
    /// <summary>
    /// 默认
    /// </summary>
    [Description("")]
    None,

    /// <summary>
    /// 登录
    /// </summary>
    [Description("登录界面")]
    LoginMenu,

    /// <summary>
    /// 主菜单
    /// </summary>
    [Description("主界面")]
    MainMenu,

    /// <summary>
    /// 角色
    /// </summary>
    [Description("角色界面")]
    ActorMenu,

    /// <summary>
    /// 技能界面
    /// </summary>
    [Description("技能界面")]
    SkillMenu,

    /// <summary>
    /// 战翅界面
    /// </summary>
    [Description("战翅界面")]
    WingsMenu,

    /// <summary>
    /// 武器界面
    /// </summary>
    [Description("武器界面")]
    WeaponMenu,  

    /// <summary>
    /// 推荐界面
    /// </summary>
    [Description("推荐界面")]
    RecommendMenu,

    /// <summary>
    /// 选择关卡界面
    /// </summary>
    [Description("大地图")]
    SelectLevel,

    /// <summary>
    /// 点击弹出的界面
    /// </summary>
    PointOutView,

    /// <summary>
    /// 购买物品提示界面
    /// </summary>
    [Description("提示界面")]
    BuyAvatarTip,

    /// <summary>
    /// 关卡详情界面
    /// </summary>
    [Description("关卡详情")]
    LevelDetails,

    /// <summary>
    /// 交易界面
    /// </summary>
    [Description("礼包")]
    GiftView,

    /// <summary>
    /// 等级奖励
    /// </summary>
    [Description("星星奖励箱")]
    LevelRewordBox,

    /// <summary>
    /// 在线奖励
    /// </summary>
    [Description("在线奖励")]
    OnlineRewordBox,

    /// <summary>
    /// 结算界面
    /// </summary>
    [Description("结算界面")]
    Clearing,

    /// <summary>
    /// 悬浮宝箱界面
    /// </summary>
    [Description("悬浮宝箱界面")]
    FloatingBox,

    /// <summary>
    /// 商店
    /// </summary>
    [Description("商店")]
    Store
}

///<summary>
/// 对其数据中心的表格，用于查询关联表格的枚举
///</summary>
public enum SDataTableEnum
{
    /// <summary>
    /// Members take implicit values from 0: this one is 0, SData_PlayerProp is 1,
    /// SData_ShockCameraProp is 2 and SData_EnemyProp is 3, so each stays below SData_MaxNum.
    /// </summary>
    SDate_PlayerAnimEventConfig,
    SData_PlayerProp,
    SData_ShockCameraProp,
    SData_EnemyProp,
    /// <summary>
    /// Must stay last. With four tables before it, this evaluates to 4, the table count. A new
    /// table added after it would fall outside that count, and one added in between shifts every
    /// later value.
    /// </summary>
    SData_MaxNum,
}
