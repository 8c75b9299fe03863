using UnityEngine;

/// <summary>
/// Shared constants for asset loading, character states and animation names, and service settings.
/// They are read throughout the game.
/// </summary>
public static class GlobalDefine
{
    /// <summary>
    /// 备份版本号
    /// </summary>
    public const int VERSION = 1;

    /// <summary>
    /// The logic server's address and the player's area, as the centre server answers them
    /// </summary>
    public static string LogicURL = string.Empty;
    public static int AreaID;

    /// <summary>
    /// 资源所处的目录
    /// </summary>
    public readonly static string ASSET_PATH = Application.dataPath + "/StreamingAssets";

    /// <summary>
    /// bundle资源定位
    /// </summary>
    public const string WWW_PATH_HEAD = "file://";

    /// <summary>
    /// 资源后缀
    /// </summary>
    public const string ASSET_SUFFIX = ".assetbundle";

    /// <summary>
    /// 角色状态-未激活
    /// </summary>
    public const int UNACTIVATED = 0;

    /// <summary>
    /// 角色状态-跑动
    /// </summary>
    public const int RUN = 1;

    /// <summary>
    /// 角色状态-站立
    /// </summary>
    public const int IDLE = 2;

    /// <summary>
    /// 角色状态-升级
    /// </summary>
    public const int UPGRADE = 3;

    /// <summary>
    /// 角色状态-死亡
    /// </summary>
    public const int DIE = 4;

    /// <summary>
    /// 角色动作-待机
    /// </summary>
    public const string ANIM_IDLE = "Idle";

    /// <summary>
    /// 角色动作-跑动
    /// </summary>
    public const string ANIM_RUN = "Run";

    /// <summary>
    /// 角色动作-行走
    /// </summary>
    public const string ANIM_WALK = "Walk";

    /// <summary>
    /// 角色动作-蹲下
    /// </summary>
    public const string ANIM_SQUAT = "Squat";

    /// <summary>
    /// 角色动作-被击
    /// </summary>
    public const string ANIM_HIT = "Hit";

    /// <summary>
    /// 角色动作-攻击1
    /// </summary>
    public const string ANIM_ATK1 = "Attack1";

    /// <summary>
    /// 角色动作-攻击2
    /// </summary>
    public const string ANIM_ATK2 = "Attack2";

    /// <summary>
    /// 角色动作-攻击3
    /// </summary>
    public const string ANIM_ATK3 = "Attack3";

    /// <summary>
    /// 角色动作-攻击4
    /// </summary>
    public const string ANIM_ATK4 = "Attack4";

    /// <summary>
    /// 角色动作-攻击5
    /// </summary>
    public const string ANIM_ATK5 = "Attack5";

    /// <summary>
    /// 枪支总数
    /// </summary>
    public const int GUN_COUNT = 5;

    /// <summary>
    /// 奖牌总数
    /// </summary>
    public const int REWARD_COUNT = 6;

    /// <summary>
    /// Shared mutable state. It is not reset here.
    /// </summary>
    public static int loadVersionCount;

	/// <summary>
	/// 缓存目录
	/// </summary>
	public static string FrontURL = string.Empty;
    /// <summary>
    /// 查询用户是否充值 POST
    /// </summary>
    public const string QueryUserPay = "http://pay.example:8179/kjys/userAreaInfo";

    /// <summary>
    /// 用户查询是否充值 秘钥
    /// </summary>
    public const string QueryPaySecret = "YOUR_QUERY_PAY_SECRET";

    /// <summary>
    /// These values are compiled in as constants, so every caller sees them through this class.
    /// </summary>
    public const string Umeng_Key = "YOUR_UMENG_APP_KEY";

    /// <summary>
    ///  UI摄像机右键标识
    /// </summary>
    public static readonly int uiLayer = LayerMask.NameToLayer("UI");

    /// <summary>
    ///  UI物体 右键标识
    /// </summary>
    public static readonly int uiObjLayer = LayerMask.NameToLayer("UIObject");
}
