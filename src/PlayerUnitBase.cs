/*
 * Holds one player's saved state as plain public fields, grouped by region: profile and
 * currencies, avatars, level progress, check-in, achievements, shops, tutorials and guides, pop-up
 * flags and cached data. It has no logic of its own, so other code reads and writes these fields
 * directly. It is marked serializable and derives from PropertiesBase, but does not override
 * WriteToString, so that call on this exact type returns PropertiesBase's empty string.
 */
using UnityEngine;

using System.Collections.Generic;

/// <summary>
/// 配置用户信息的可继承脚本
/// </summary>

[System.Serializable]
public class PlayerUnitBase : PropertiesBase
{

#region 角色基础属性
    /// <summary>
    /// PlayerName and PlayerIconName are strings with no initializer, so they start null until
    /// something assigns them.
    /// </summary>
    public string PlayerName;

    /// <summary>
    /// 有随机名字根据这个为true
    /// </summary>
    public bool HaveName;

    public string PlayerIconName;

    /// <summary>
	/// 有弹过QQ后改为true
	/// </summary>
    public bool HavePopupQQ;

	/// <summary>
	/// This and every other List or array field below has no initializer, so each starts null; code
	/// that reads one must check for null or be sure a loader has filled it.
	/// </summary>
	public List<CapterHonor> CapterHonorGot;

    public int MajorAvatarID;
    /// <summary>
    /// Money through RageItem are declared as EncryptInt32 rather than int, while
    /// LastAutoAddPowerTime among them stays a plain int; changing a field's type here changes what
    /// every reader of it receives.
    /// </summary>
    public EncryptInt32 Money;
    public EncryptInt32 RMB;
    public EncryptInt32 Honor;
    public EncryptInt32 Power;
    public EncryptInt32 BuyPowerTime;
    public int LastAutoAddPowerTime;
    public EncryptInt32 HPItem;
    public EncryptInt32 MPItem;
    public EncryptInt32 RageItem;
    public List<int> ColledHonorAwordIDList;
    public List<EquipmentData> equipmentList;
    public List<WealthData> birdEggList;
    public List<WealthData> itemList;
    public List<int> prepayWingsList;
    /// <summary>
    /// These are per-day sweep counters by name, but nothing in this class resets them; any daily
    /// reset happens in the code that writes them.
    /// </summary>
    public int m_todayHaveFreeSweepTimes;
    public int m_todayHaveSweepTimes;

#endregion 角色基础属性

#region 角色扮演相关
    public List<AvatarData> AvatarList;
    /// <summary>
    /// ReadyToBattleID is a single int stored beside AvatarList; this class does not tie it to an
    /// entry in that list.
    /// </summary>
    public int ReadyToBattleID;

#endregion 角色扮演相关

#region 副本相关

    public List<LevelData> m_passedLevels;
    //solo
    public List<SoloLevelData> m_soloLevels;

    public List<EndlessLevelData> EndlessLevelDatas;
    public List<int> m_haveGottenRewardChapters;
    //精英副本
    public List<FoePoint> FoePointEasyList;
    public List<FoePoint> FoePointDiffList;

    /// <summary>
    /// The open indexes for endless and hard levels are single ints, kept apart from the per-level
    /// record lists above.
    /// </summary>
    public int EndlessLevelOpenIndex;
    public int HardLevelOpenIndex;

    public bool IsNewHistory;

#endregion 副本相关

#region 签到相关
    /// <summary>
    /// Check-in state is three ints: a start time, the last check-in time and a count; the time
    /// unit is set by whoever writes them.
    /// </summary>
    public int QianDaoBeginTime;

    public int QianDaoLastTime;

    public int QianDaoCount;
#endregion 签到相关

#region 成就相关
    public List<AchievementData> AchievementDatas;

    public List<NewAchData> NewAchDatas;

    public List<NewAchValue> NewAchValues;
#endregion

#region 商店相关

    public List<int> StoreFirstPayIDList;

    public List<int> StoreGiftGotIDList;

    public int StorePayProgress;

#endregion 商店相关

#region 武器分解

    public int m_step;

#endregion 武器分解
#region 战斗教程

    public List<int> CombatTutorialStep;

#endregion 战斗教程

#region 战场教程
    //新增加战场教程
    public int TutorialStep;

#endregion 战场教程

#region 主线任务
    public List<int> ThlbColled;
#endregion 主线任务

#region 秘密商店
//玩家创建时的时
    public int CreatePlayerTime;
    /// <summary>
    /// DataVersion is stored with the player, but nothing in this class reads or compares it.
    /// </summary>
    public int DataVersion;

    //上次刷新秘密商店状态的时间
    public int SecretStoreLastRefreshTime;

    /// <summary>
    /// The secret store keeps three separate slot lists, each slot carrying a wealth type, an id,
    /// an index and an empty flag.
    /// </summary>
    public List<SecretItemData> SecretStoreItemsData;
    public List<SecretItemData> SecretStoreItemsDataBirdEdd;
    public List<SecretItemData> SecretStoreItemsDataGift;

    //本次和下次刷新秘密商店所需要的价格
    public int SecretStoreRefreshNumber;

#endregion 秘密商店

#region 限时抢购
    //上次刷新限时抢购活动的时间
    public int GlobalLastRefreshTime;

#endregion 限时抢购

#region 交流大厅
    //交流大厅等级
    public int SalutationLevel;
    //兑换元宝数量
    public int ExchangeTime;
    //当前关卡钥匙数
    public int KeyCount;
    //购买体力时间
    public EncryptInt32 BuyKeyTime;
    //最后一次加体力时间 
    public int LastAutoAddKeyTime;
#endregion 交流大厅

#region 新功能引导


    //开服活动点赞完成次数
    public int DianZanDone;

    /// <summary>
    /// These Had… flags, like every bool here, default to false until set.
    /// </summary>
    public bool HadPopupSkillOpen;
    public bool HadPopupEquipmentOpen;
    public bool HadPopupEndlessOpen;
    public bool HadEverydayMissionModeOpen;

    //是否按过
    //----------------------------------------------
    public bool HadWingsOpen;
    public bool HadTreasureOpen;
    public bool HadBossLevelOpen;
    public bool HadArenaOpen;

    /// <summary>
    /// The position in the new-feature guide is held as two ints, a group step and a step within
    /// it.
    /// </summary>
    public int GuideGroupStep;
    public int GuideStep;

    public string TypeEntityIDLastID;

    //每日任务相关
    //---------------------------------
    public EverydayMissionData CurrentMissionData;

    //下次刷新每日任务时间标记
    public int MissionNextRefreshTime;

    //---------------------------------
    //每日任务相关   

    //第一次弹购买面板
    public bool HadSkillUpCheapBuyPanel;

    //第一次非法操作金币后弹出购买面板
    public bool HadMoneyPop;

	/// <summary>
	/// VIPRemainingDay and VIPHasGot are separate fields; nothing here keeps them consistent with
	/// each other.
	/// </summary>
	public int VIPRemainingDay;

	public bool VIPHasGot;

    //是否为点击强化按钮时判定首冲礼包
    public bool isFirstStrengthenLackGold;

    //是否为点击技能界面的升级按钮时判断首冲礼包
    public bool isFirstSkillLevelUpLackGold;

    //是否弹出翅膀礼包
    public List<int> isAlreadyPopedWingsGiftList;

    //上次召唤的时间，判断优惠券是否过时
    public int DrawCardTime;

    public bool isShowMonthCard;
#endregion 新功能引导

#region 神秘商店
    //神秘刷新次数
    public int SecretFreeRefreshCount;
    public int ReliveFreeCount;
#endregion

#region 试玩角色
    public List<int> TryAvatarGotIDs;
    public bool HavePopupZhuLiGift;
    public bool HavePopupJinJiGift;
#endregion 试玩角色

#region 二期修改（役代）

    /// <summary>
    /// 试玩英雄的两个英雄ID
    /// </summary>
    public List<int[]> TriedPlayAvatarIDs;

    /// <summary>
    /// The three Choice… lists hold plain int IDs, whereas TriedPlayAvatarIDs above holds int
    /// arrays.
    /// </summary>
    public List<int> ChoicePlayAvatarIDs;
    public List<int> ChoiceLimitAvatarIDs;
    public List<int> ChoiceBossAvatarIDs;
    public string LogicURL;
    public int AreaID;

    //物品限时礼包弹出管理
    public bool m_giftWeaponPopup104;
    public bool m_giftWeaponPopup204;
    public bool m_giftWeaponPopup304;

    //翅膀等级礼包弹出管理
    public bool[] m_giftWingsPopupArray;

    //迎战礼包弹出管理
    public bool m_giftDefendPopup;

    //技能便宜购买弹窗异常
    public bool m_giftCheapBuyPopupQiangHua;
    public bool m_giftCheapBuyPopupShengJi;
    #region 装备等级
    public List<int> m_wingsLevel;

    public List<int> m_usedAvatar;

    /// <summary>
    /// Two parallel arrays of weapon levels; their length is not fixed here but set by whoever
    /// creates them.
    /// </summary>
    public int[] m_nomalWeaponLevel;

    public int[] m_moneyWeaponLevel;
    #endregion
    #region 技能缓存
    /// <summary>
    /// 技能缓存
    /// </summary>
    public List<SkillData> avatarSkills;

    public List<SecretItemData> QuataNexStoreItemsData;
    #endregion

    #region 保存所有奖励关卡
     public List<int> rewordedLevels;
    #endregion

    public int m_lastActiveLevel;
    //玩家头像选择框显示默认排序
    public List<int> avatarOrder;
    public bool m_isFirstGiftShow;

    /// <summary>
    /// 最后一次领取离线收益时间  
    /// </summary>
    public string m_lastOnlinRewordTime;
    /// <summary>
    /// Each offline-reward record pairs a time stored as a string with an int id, unlike most other
    /// times here, which are ints.
    /// </summary>
    public int m_lastOnlineRewordId;

    /// <summary>
    /// 最后一次领取离线收益的可浮动的显示面板
    /// </summary>
    public string m_lastOnlinRewordFloatingTime;
    public int m_lastOnlineRewordFloatingId;

    public List<int> m_passPlayerGuideSteps;
    public bool m_hadMFLQ;

    /// <summary>
    /// m_cacheTryData is a single object reference and, like the lists, starts null.
    /// </summary>
    public CacheTryData m_cacheTryData;

    public int m_currentRedPacket;
    public int m_currentRedPacketGold;
    public string m_currentRedPacketTime;

    /// <summary>
    /// mainMenuAvatarModeIDs, startGameButtonClickCount and playCGfin are int arrays whose sizes
    /// come from the code that creates them.
    /// </summary>
    public int[] mainMenuAvatarModeIDs;
    public int[] startGameButtonClickCount;
    /// <summary>
    /// 标记CG弹窗是否播放过
    /// </summary>
    public int[] playCGfin;
#endregion

}
