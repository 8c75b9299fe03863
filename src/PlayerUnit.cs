/*
 * Holds one player's saved progress and the rules for changing it: currencies, power and key
 * counters, owned avatars and their skills, level and foe-point records, item and bird-egg stacks,
 * equipment, store purchases, achievements and weapon levels. AddWealth checks a change with a Sim
 * method before applying it with the matching Add method. Those Add methods push new totals
 * through RPCRet, and some also submit leaderboard values. VersionChange upgrades an older save
 * one step at a time, EnterGameDone repairs loaded data after entering the game, and RefreshTime
 * resets daily counters when the local day changes. Most lookups here are linear scans that return
 * null, 0 or -1 when nothing matches.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Serializable, so the whole object, including the lists built in the constructor, can be stored
/// and restored with the save; the values set in the constructor are a new player's starting state.
/// </summary>
[System.Serializable]
public class PlayerUnit : PlayerUnitBase
{
    /// <summary>
    /// Target save version: VersionChange finishes by writing this value into DataVersion, so
    /// raising it needs a matching upgrade step added there.
    /// </summary>
    private const int PlayerDataVersion = 5;

    public PlayerUnit()
    {
        TypeEntityIDLastID = "1";
        DataVersion = PlayerDataVersion;
        // Placeholder name built from the current timestamp; HaveName stays false until
        // SetPlayerName stores a chosen name.
        PlayerName = "p_" + CommonFunc.GetTimeStamp();
        HaveName = false;
        CreatePlayerTime = DataPool.Instance.GetNowTime();
        // A new player starts with power and keys full at the pool maximums, and with both
        // purchase counters and both auto-refill clocks at zero.
        Power = DataPool.Instance.PowerMax;
        BuyPowerTime = 0;
        LastAutoAddPowerTime = 0;
        KeyCount = DataPool.Instance.KeyMax;
        BuyKeyTime = 0;
        LastAutoAddKeyTime = 0;

        Money = 2000;
        RMB = 20;
        Honor = 0;
        HPItem = 0;
        MPItem = 0;
        RageItem = 0;
        DrawCardTime = 0;

        isFirstStrengthenLackGold = true;
        isFirstSkillLevelUpLackGold = true;
        isShowMonthCard = true;
        CombatTutorialStep = new List<int>();
        MajorAvatarID = 0;
        // -1 means no battle avatar is selected, while a MajorAvatarID of 0 means no major avatar,
        // which is what HaveMajorAvatar tests.
        ReadyToBattleID = -1;
        ThlbColled = new List<int>();
        CreatePlayerTime = 0;
        PlayerIconName = "12";
        ColledHonorAwordIDList = new List<int>();

        equipmentList = new List<EquipmentData>();
        birdEggList = new List<WealthData>();
        itemList = new List<WealthData>();

        prepayWingsList = new List<int>();
        AvatarList = new List<AvatarData>();
        m_passedLevels = new List<LevelData>();
        m_soloLevels = new List<SoloLevelData>();
        m_haveGottenRewardChapters = new List<int>();

        FoePointEasyList = new List<FoePoint>();
        FoePointDiffList = new List<FoePoint>();
        EndlessLevelDatas = new List<EndlessLevelData>();

        AchievementDatas = new List<AchievementData>();
        NewAchDatas = new List<NewAchData>();
        NewAchValues = new List<NewAchValue>();

        StoreFirstPayIDList = new List<int>();
        StoreGiftGotIDList = new List<int>();

        CapterHonorGot = new List<CapterHonor>();

        SecretStoreItemsData = new List<SecretItemData>();
        SecretStoreItemsDataBirdEdd = new List<SecretItemData>();
        SecretStoreItemsDataGift = new List<SecretItemData>();

        TriedPlayAvatarIDs = new List<int[]>();
        TryAvatarGotIDs = new List<int>();

        ChoicePlayAvatarIDs = new List<int>();
        ChoiceLimitAvatarIDs = new List<int>();
        // Starts with three entries, all 0, unlike the empty choice lists above.
        ChoiceBossAvatarIDs = new List<int>() { 0, 0, 0 };

        m_wingsLevel = new List<int>();
        // Five zero entries, one per avatar id 1 to 5; wing level, normal weapon level and money
        // weapon level are all indexed by avatarId - 1, so avatar 3 uses index 2.
        m_wingsLevel.AddRange(new int[5]);
        m_usedAvatar = new List<int>();
        m_usedAvatar.Add(4);

        // Normal weapons start at level 1 for every avatar and money weapons at 0; a money-weapon
        // level of 0 means not owned, which both IsOwnMoneyWeapon and BuyMoneyWeapon test.
        m_nomalWeaponLevel = new int[5] { 1, 1, 1, 1, 1 };
        m_moneyWeaponLevel = new int[5];

        avatarSkills = new List<SkillData>();

        rewordedLevels = new List<int>();

        avatarOrder = new List<int>();
        avatarOrder.AddRange(new int[5] {4,2,3,1,5});



        // Must run after avatarSkills is created above, because it appends one SkillData for each
        // table skill of avatars 1 to 5.
        SetAvatarSkillUnlock();

        isAlreadyPopedWingsGiftList = new List<int>();

        m_todayHaveFreeSweepTimes = m_todayHaveSweepTimes = 0;
        DataVersion = 0;
        QuataNexStoreItemsData = new List<SecretItemData>();

        // Stored as a tick count in string form, not as the int time used by the power and key
        // fields.
        m_lastOnlinRewordTime = System.DateTime.Now.Ticks.ToString();
        m_lastOnlinRewordFloatingTime = System.DateTime.Now.Ticks.ToString();
        
        m_passPlayerGuideSteps = new List<int>();
        m_cacheTryData = new CacheTryData();
        m_cacheTryData.isClickedBeginTryBtn = false;


        // Red packet counters start at the maximums configured in the Others table, so that table
        // has to be loaded before a player is constructed.
        m_currentRedPacket = SheetManager.Others.FindByName("RedPacketMaxNum").BaseValueNum;
        m_currentRedPacketGold = SheetManager.Others.FindByName("RedPacketGoldMaxNum").BaseValueNum;

        mainMenuAvatarModeIDs = new int[] {
            1004,//小七
            1002,//诺诺
            1003,//蒂娜
            1001,//九狸
            1005 //苏火
        };

        startGameButtonClickCount = new int[6];
        playCGfin = new int[5];

    }
    /// <summary>
    /// Stores the name as given, with no length or empty check, and marks the default p_ name as
    /// replaced.
    /// </summary>
    public void SetPlayerName(string name)
    {
        PlayerName = name;
        HaveName = true;
    }
    #region   //  评分获得和判断
    /// <summary>
    /// Linear search on the pair of chapter id and difficulty that returns the first match or null;
    /// EnterGameDone relies on the null to add the entries that are missing.
    /// </summary>
    public CapterHonor GetCapterHonorID(int CapterID, int DiffType)
    {
        for (int i = 0; i < CapterHonorGot.Count; i++)
        {
            if (CapterHonorGot[i].CapterID == CapterID && CapterHonorGot[i].DiffType == DiffType)
            {
                return CapterHonorGot[i];
            }
        }
        return null;
    }

    #endregion



    #region 玩家捕将操作

    /// <summary>
    /// 获取主捕将数据
    /// </summary>
    /// <returns></returns>
    public AvatarData GetMajorAvatar()
    {
        // Goes through GetAvatar, so during an all-star fight this returns a table default at
        // level 10 instead of the owned record.
        return GetAvatar(MajorAvatarID);
    }
    /// <summary>
    /// 获取战斗捕将数据
    /// </summary>
    /// <returns></returns>
    public AvatarData GetCombatAvatar()
    {
        // Same lookup for ReadyToBattleID; while that id is -1, no owned avatar matches outside
        // all-star fights and the result is null.
        return GetAvatar(ReadyToBattleID);
    }

    #endregion

    #region 玩家属性操作

    #region 金钱
    /// <summary>
    /// Dry run for AddMoney that changes nothing. It checks only that the balance would not drop
    /// below zero and sets no upper limit; Money 50 with num -80 gives -30 and returns false.
    /// </summary>
    public bool SimAddMoney(int num)
    {
        int newNum = Money;
        newNum += num;
        if (newNum < 0)
        {
            return false;
        }
        return true;
    }

    public void AddMoney(int num, AnalyzeType type)
    {
        // Zero is ignored before any update, so a zero change sends no RPC and no leaderboard
        // submission.
        if (num == 0)
        {
            return;
        }

        // No floor check here; callers that need one run SimAddMoney first, as AddWealth does.
        Money += num;
        SingletonBehaviour<RPCRet>.Instance.rpc_UpdateMoney(Money);
        // Only gains are counted in statistics, under get_money_ followed by the numeric value of
        // the source type.
        if (num > 0)
        {
            StatisticsManager.bonus("get_money_" + (int)type, num, 1, 1);
        }

        // Every non-zero change resubmits the money total to the leaderboard through
        // TotalMoneyChange.
        TotalMoneyChange();
    }
    #endregion


    #region 体力
    /// <summary>
    /// Accepts results from 0 to 999999 inclusive. Outside that range it shows the not-enough-key
    /// prompt, even when the upper bound is the one passed, and returns false.
    /// </summary>
    public bool SimAddKey(int num)
    {
        int value = KeyCount;
        int addValue = value + num;

        if (addValue < 0 || addValue > 999999)
        {
            SingletonBehaviour<RPCRet>.Instance.rpc_PromptNotEnoughKey();
            return false;
        }
        return true;
    }
    public void AddKey(int num, AnalyzeType type)
    {
        if (num == 0)
        {
            return;
        }
        int oldValue = KeyCount;
        if (num > 0)
        {
            // The cap applies only to entry and automatic refills; other gain sources can push
            // KeyCount above KeyMax.
            if (type == AnalyzeType.EnterGameAdd || type == AnalyzeType.AutoAddKey)
            {
                int max = DataPool.Instance.KeyMax;
                // With KeyMax 5, an old count of 5 adds nothing, and an old count of 4 plus an
                // automatic 3 is trimmed to +1, ending at 5.
                if (oldValue >= max)
                {
                    return;
                }
                if (num + oldValue > max)
                {
                    num = max - oldValue;
                }
            }
        }
        else
        {
            if (oldValue < num)
            {
                num = oldValue;
            }
            // Spending while the count is at or above KeyMax stamps LastAutoAddKeyTime with the
            // current time; below the maximum the stamp is left as it is.
            if (KeyCount >= DataPool.Instance.KeyMax)
            {
                LastAutoAddKeyTime = DataPool.Instance.GetNowTime();
            }
        }
        KeyCount = KeyCount + num;
        // The final count is pushed through RPCRet after every applied change.
        SingletonBehaviour<RPCRet>.Instance.rpc_UpdateKey(KeyCount);
    }
    #endregion


    #region 能量
    /// <summary>
    /// Same 0 to 999999 range check as SimAddKey, with the power prompt instead.
    /// </summary>
    public bool SimAddPower(int num)
    {
        int value = Power;
        int addValue = value + num;

        if (addValue < 0 || addValue > 999999)
        {
            SingletonBehaviour<RPCRet>.Instance.rpc_PromptNotEnoughPower();
            return false;
        }
        return true;
    }
    public void AddPower(int num, AnalyzeType type)
    {
        if (num == 0)
        {
            return;
        }
        int oldValue = Power;
        if (num > 0)
        {
            // Only entry and automatic refills are capped at PowerMax; with PowerMax 100, an old
            // value of 95 plus 10 is trimmed to +5.
            if (type == AnalyzeType.EnterGameAdd || type == AnalyzeType.AutoAddPower)
            {
                int max = DataPool.Instance.PowerMax;
                if (oldValue >= max)
                {
                    return;
                }
                if (num + oldValue > max)
                {
                    num = max - oldValue;
                }
            }
        }
        else
        {
            if (oldValue < num)
            {
                num = oldValue;
            }
            // Spending from full stamps LastAutoAddPowerTime, the same rule AddKey applies to
            // keys.
            if (Power >= DataPool.Instance.PowerMax)
            {
                LastAutoAddPowerTime = DataPool.Instance.GetNowTime();
            }
        }
        Power = Power + num;
        SingletonBehaviour<RPCRet>.Instance.rpc_UpdatePower(Power);
    }
    #endregion

    #region 元宝
    /// <summary>
    /// Like SimAddMoney, only a negative result is refused.
    /// </summary>
    public bool SimAddRMB(int num)
    {
        int newNum = RMB;
        newNum += num;
        if (newNum < 0)
        {
            return false;
        }
        return true;
    }

    public void AddRMB(int num, AnalyzeType type2)
    {
        if (num == 0)
        {
            return;
        }
        // Applied without a floor check because AddWealth calls SimAddRMB first; unlike AddMoney,
        // this submits no leaderboard value.
        RMB += num;
        SingletonBehaviour<RPCRet>.Instance.rpc_UpdateRMB(RMB);
        if (num > 0)
        {
            StatisticsManager.bonus("get_rmb_" + (int)type2, num, 1, 1);
        }
    }
    #endregion


    #region 功勋

    public void AddHonor(int num, AnalyzeType type)
    {
        // Adds the amount directly, with no zero check, RPC or statistics; the type argument is
        // not read.
        Honor += num;
    }
    #endregion

    #region 血瓶
    public void AddHPItem(int num, AnalyzeType type)
    {
        if (num == 0)
        {
            return;
        }

        HPItem += num;
        if (num > 0)
        {
            // Statistics count only gains, under the fixed key hp_item rather than one key per
            // source type.
            StatisticsManager.bonus("hp_item", num, 1, 1);
        }
    }
    #endregion

    #region 蓝瓶
    public void AddMPItem(int num, AnalyzeType type)
    {
        if (num == 0)
        {
            return;
        }

        MPItem += num;
        if (num > 0)
        {
            // Same rule as the HP item, under the fixed key mp_item.
            StatisticsManager.bonus("mp_item", num, 1, 1);
        }
    }
    #endregion

    #region 怒气瓶
    public void AddRageItem(int num, AnalyzeType type)
    {
        // No zero check or statistics, unlike the HP and MP items.
        RageItem += num;
    }
    #endregion


    #endregion





    #region 玩家数值统计
    /// <summary>
    /// 统计功勋总共数量
    /// </summary>
    /// <returns></returns>
    public int GetHonorNum()
    {
        // The total here is the number of star ids across all passed level records, not the Honor
        // field; two levels with 3 and 2 stars give 5.
        int num = 0;

        for (int i = 0; i < m_passedLevels.Count; i++)
        {
            num += m_passedLevels[i].m_starsID.Count;
        }

        return num;
    }

    /// <summary>
    /// 统计某章某难度功勋数量
    /// </summary>
    /// <param name="capterId"></param>
    /// <param name="DifficultId"></param>
    /// <returns></returns>
    public  int GetHonorNum(int capterId, int DifficultId)
    {
        int num = 0;

        return num;
    }

    #endregion


    #region 玩家是否VIP
    /// <summary>
    /// 是否VIP
    /// </summary>
    /// <returns></returns>
    public bool IsVIP()
    {
        // VIP lasts while days remain, and RefreshTime lowers VIPRemainingDay by the number of
        // days that have passed.
        return VIPRemainingDay > 0;
    }
    #endregion




    #region 玩家铱晶操作
    /// <summary>
    /// 预购翅膀铱晶
    /// </summary>
    /// <param name="id"></param>
    public void PrepayWings(int id)
    {
        // List.Add keeps duplicates, and RemovePrepayWings drops only the first matching entry, so
        // an id added twice stays prepaid after one removal.
        prepayWingsList.Add(id);
    }
    /// <summary>
    /// 移除预购翅膀铱晶
    /// </summary>
    /// <param name="id"></param>
    public void RemovePrepayWings(int id)
    {
        prepayWingsList.Remove(id);
    }

    public bool HavePrepaidWings(int id)
    {
        return prepayWingsList.Contains(id);
    }

    public int GetPrepaidMaxWingsID(int avatarID)
    {
        List<SheetManager.WingsRow> list = SheetManager.Wings.FindByAvatarID(avatarID);

        // Scans the avatar's wing rows from last to first and returns the first prepaid id it
        // finds, which is the prepaid wing latest in table order; -1 when none is prepaid.
        for (int i = list.Count - 1; i >= 0; i--)
        {
            int id = list[i].iID;
            if (HavePrepaidWings(id))
            {
                return id;
            }
        }
        return -1;



    }
    #endregion



    #region 玩家捕将操作


    public void AddNewAvatar(int id)
    {
        // Receiving an avatar already in the list only clears its trial flag, and the method
        // returns before the major-avatar, combat-power and prepaid-wing steps.
        if (ContainAvatar(id))
        {
            AvatarData findData=GetAvatar(id);
            findData.isTryAvatar = false;
            return;
        }
        AvatarData data = new AvatarData(id); 
        AvatarList.Add(data);
        // The first avatar ever added becomes the major avatar, because MajorAvatarID stays 0
        // until then.
        if (!HaveMajorAvatar())
        {
            MajorAvatarID = id;
            StatisticsManager.setPlayerLevel(1);
        }
        // Resubmits total combat power now that the list has grown.
        TotalCombatPowerChange();
        //检查预购翅膀铱晶
        List<SheetManager.WingsRow> list = SheetManager.Wings.FindByAvatarID(id);
        for (int i = 0; i < list.Count; i++)
        {
            int wingsID = list[i].iID;
            if (HavePrepaidWings(wingsID))
            {
                // Each prepaid wing of this avatar moves onto the new avatar record and leaves the
                // prepaid list, so it is applied only once.
                data.AddPrepaidWings(wingsID);
                RemovePrepayWings(wingsID);
            }
        }

    }

    public void RemoveAvatar(int id)
    {
        // Logs an error and does nothing for an id that is not owned; MajorAvatarID and
        // ReadyToBattleID are not changed here.
        if (!ContainAvatar(id))
        {
            DebugConsole.LogError("该捕将不存在");
            return;
        }
        for (int i = 0; i < AvatarList.Count; i++)
        {
            if (AvatarList[i].ID == id)
            {
                AvatarList.RemoveAt(i);
            }
        }
    }
    /// <summary>
    /// 此方法获得的数据从数值表获得，不能改
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public AvatarData GetBaseAvatar(int id)
    {
        AvatarData avatar = AvatarData.GetDefaultAvatar(id);

        return avatar;
    }

    public AvatarData GetRealAvatar(int id)
    {
        // Unlike GetAvatar, this always searches the owned list, even during an all-star fight;
        // null when the avatar is not owned.
        for (int i = 0; i < AvatarList.Count; i++)
        {
            if (AvatarList[i].ID == id)
            {
                AvatarData avatar = AvatarList[i];

                return avatar;
            }
        }
        return null;
    }

    public AvatarData GetAvatar(int id)
    {
        // In an all-star fight every id resolves to a default avatar set to level 10, and
        // AvatarList is not read.
        if (Singleton<BattleManager>.Instance.m_isAllStarFight)
        {
            AvatarData data1 = AvatarData.GetDefaultAvatar(id);
            data1.Level = 10;
            return data1;
        }
        for (int i = 0; i < AvatarList.Count; i++)
        {
            if (AvatarList[i].ID == id)
            {
                AvatarData data = AvatarList[i];

                return data;
            }
        }
        return null;
    }

    public bool ContainAvatar(int id)
    {
        for (int i = 0; i < AvatarList.Count; i++)
        {
            if (AvatarList[i].ID == id)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 获得捕将等级
    /// </summary>
    /// <returns></returns>
    public int GetMaxAvatarLevel()
    {
        // An empty list gives 0; otherwise the result is the highest Level, starting from the
        // first entry.
        if (AvatarList.Count == 0)
        {
            return 0;
        }
        int result = AvatarList[0].Level;
        for (int i = 1; i < AvatarList.Count; i++)
        {
            result = Mathf.Max(AvatarList[i].Level, result);
        }
        return result;
    }

    public bool CheckSkillIsAvtive(int avatarId, int skillId)
    {
        // Ownership is checked on the owned list, but the level comes from GetAvatar, which during
        // an all-star fight is the fixed level 10.
        if (!ContainAvatar(avatarId))
        {
            return false;
        }
        AvatarData data = GetAvatar(avatarId);
        // (skillId - 1) % 4 + 1 maps the skill id onto one of four unlock settings: ids 1 and 5
        // read Skill1UnlockLv, id 6 reads Skill2UnlockLv and id 8 reads Skill4UnlockLv. The
        // avatar's level must reach that value.
        if (data.Level < SheetManager.Others.FindByName(string.Format("Skill{0}UnlockLv", (skillId - 1) % 4 + 1)).BaseValueNum)
        {
            return false;
        }
        return true;
    }
    #endregion

    #region 玩家关卡操作

    public int GetMaxPassedFoePointID(int diff)
    {
        List<FoePoint> list = GetFoePointList(diff);
        int result = 0;
        for (int i = 0; i < list.Count; i++)
        {
            // State above 0 counts as passed; the result is the largest passed id, or 0 when
            // nothing is passed or the list is empty.
            if (list[i].ID > result && list[i].State > 0)
            {
                result = list[i].ID;
            }
        }
        return result;
    }

    public int GetMaxFoePointID(int diff)
    {
        List<FoePoint> list = GetFoePointList(diff);
        int result = 0;
        for (int i = 0; i < list.Count; i++)
        {
            // Largest id in the list regardless of state; 0 when the list is empty.
            if (list[i].ID > result)
            {
                result = list[i].ID;
            }
        }
        return result;
    }

    public bool HaveFoePoint(int foePointID, int diff)
    {
        List<FoePoint> list = GetFoePointList(diff);
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].ID == foePointID)
            {
                return true;
            }
        }
        return false;
    }

    public void AddFoePoint(int ID, int Diff)
    {
        // Ignores an id already recorded for that difficulty, and also id 0. New points start with
        // State 0, which GetMaxPassedFoePointID does not count as passed.
        if (HaveFoePoint(ID, Diff))
        {
            return;
        }
        if (ID == 0)
        {
            return;
        }
        FoePoint data = new FoePoint();
        data.ID = ID;
        data.State = 0;
        List<FoePoint> list = GetFoePointList(Diff);
        list.Add(data);
    }

    public List<FoePoint> GetFoePointList(int diff)
    {
        List<FoePoint> list;
        // Difficulty 1 selects the easy list, and every other value, including 0 or 3, selects the
        // other list. The live list is returned, so adding to it changes the player's data.
        if (diff == 1)
        {
            list = FoePointEasyList;
        }
        else
        {
            list = FoePointDiffList;
        }
        return list;
    }

    public FoePoint GetFoePoint(int foePointID, int diff)
    {
        List<FoePoint> list = GetFoePointList(diff);
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].ID == foePointID)
            {
                return list[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 获得某章节获得星星总数
    /// </summary>
    /// <param name="chapterID"></param>
    /// <returns></returns>
    public int GetChapterGotStarCount(int chapterID)
    {
        int result = 0;

        return result;
    }

    public bool CheckChapterIsUnlock(int chapterID)
    {
        return false;
    }
    /// <summary>
    /// 获取已解锁的职业角色，章节中的最大关
    /// </summary>
    /// <param name="chapterID"></param>
    /// <returns></returns>
    public int GetChapterUnlockMaxLevelID(int chapterID)
    {
        return -1;
    }

    public int GetChapterUnlockMaxLevelIndex(int chapterID)
    {
        return -1;

    }

    public LevelData GetLevelData(int levelID)
    {
        // Searches passed levels only; null means the level has no record, which
        // CheckLevelIsPassed also reports as false.
        for (int i = 0; i < m_passedLevels.Count; i++)
        {
            if (m_passedLevels[i].m_id == levelID)
            {
                return m_passedLevels[i];
            }
        }
        return null;
    }

    public EndlessLevelData GetUnlockLevelData(int levelid)
    {
        // Same search as GetEndlessLevelData over the endless level records.
        for (int i = 0; i < EndlessLevelDatas.Count; i++)
        {
            if (EndlessLevelDatas[i].m_id == levelid)
            {
                return EndlessLevelDatas[i];
            }
        }
        return null;
    }

    public bool CheckLevelIsPassed(int levelID)
    {
        for (int i = 0; i < m_passedLevels.Count; i++)
        {
            if (m_passedLevels[i].m_id == levelID)
            {
                return true;
            }
        }
        return false;
    }

    public bool CheckLevelIsUnlock(int difficultLevelId)
    {
        return false;
    }

    public SoloLevelData GetSoloLevelData(int levelId)
    {
        // Recreates the list when it is null so the loop below can run; a missing id still returns
        // null.
        if (m_soloLevels==null)
        {
            m_soloLevels = new List<SoloLevelData>();
        }
        for (int i = 0; i < m_soloLevels.Count; i++)
        {
            if (levelId == m_soloLevels[i].m_id)
            {
                return m_soloLevels[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 是否解锁无限关
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool HaveEndlessLevel(int id)
    {
        for (int i = 0; i < EndlessLevelDatas.Count; i++)
        {
            if (id == EndlessLevelDatas[i].m_id)
            {
                return true;
            }
        }
        return false;
    }

    public EndlessLevelData GetEndlessLevelData(int id)
    {
        for (int i = 0; i < EndlessLevelDatas.Count; i++)
        {
            if (id == EndlessLevelDatas[i].m_id)
            {
                return EndlessLevelDatas[i];
            }
        }
        return null;
    }
    #endregion

    #region 玩家扫荡操作

    public bool CheckHaveEnoughSweepTimes(int needTimes)
    {
        bool result=true;

        // Compares against the paid sweep counter only, and m_todayHaveFreeSweepTimes is not
        // counted. With 3 left, needing 3 gives true and needing 4 gives false.
        result = (m_todayHaveSweepTimes >= needTimes);

        return result;
    }

    #endregion

    #region 玩家成就获取

    public NewAchData GetAchData(AchType type, int diffType)
    {
        // Matches on both the type from GetRealType and the index. When nothing matches, a new
        // record is appended and returned, so callers never get null and each first lookup grows
        // the list.
        for (int i = 0; i < NewAchDatas.Count; i++)
        {
            if (type == NewAchDatas[i].GetRealType() && diffType == NewAchDatas[i].m_index)
            {
                return NewAchDatas[i];
            }
        }

        //如果没有找到的话
        NewAchData data = new NewAchData();
        data.m_type = (int)type;
        data.m_index = diffType;
        NewAchDatas.Add(data);
        return data;
    }

    public NewAchValue GetAchValue(AchType type, int valueType = 0)
    {
        // Matches on type alone; valueType is only the starting m_value of a record created on a
        // miss, and is ignored when a record already exists.
        for (int i = 0; i < NewAchValues.Count; i++)
        {
            if (NewAchValues[i].GetRealType() == type)
            {
                return NewAchValues[i];
            }
        }

        NewAchValue data = new NewAchValue();
        data.m_type = (int)type;
        data.m_value = valueType;
        NewAchValues.Add(data);

        return data;


    }
    #endregion

    #region 商城购买
    public bool CheckStoreHaveFirstPay(int dataid)
    {
        return StoreFirstPayIDList.Contains(dataid);
    }
    public void BuyStoreItem(int storeItemID)
    {
        SheetManager.StoreRow datarow = SheetManager.Store.FindByID(storeItemID);

        // A non-zero RMB price makes this a real-money purchase handed to DataPool.RechargeBegin;
        // the grant happens later through BuyStoreItemsSucceed, which clears IsBuying.
        if (datarow.RMB != 0)
        {
            int paymentPlatform = 0;
            // commodity_type 1, 0 and 2 choose platform codes 1, 2 and 9; any other type leaves 0,
            // and no recharge starts.
            if (datarow.commodity_type == 1) { paymentPlatform = 1; }
            if (datarow.commodity_type == 0) { paymentPlatform = 2; }
            if (datarow.commodity_type == 2) { paymentPlatform = 9; }
            // IsBuying blocks a second recharge while one is in progress; the method returns
            // either way, so the in-game price path below never runs for these rows.
            if (paymentPlatform!=0 && !UI_StorePanel.IsBuying)
            {
                UI_StorePanel.IsBuying = true;
                DataPool.Instance.RechargeBegin(paymentPlatform, datarow.id, datarow.RMB, 17);
            }
            return;
        }
        // In-game price is paid in Diamond; AddWealth returns false when the balance would go
        // below zero, and then nothing is granted and the top-up prompt shows.
        if (AddWealth(new WealthData(WealthData.Type.Diamond, -datarow.MoneyPrice, 0), AnalyzeType.BuyStoreGoods))
        {
            BuyStoreItemsSucceed(storeItemID);
        }
        else
        {
            PointOutScript.ShowHint(WealthData.Type.Diamond, -datarow.MoneyPrice);
        }
    }

    public void BuyStoreItemsSucceed(int storeItemID)
    {
        // IsBuying is cleared first, so even an unknown store id unblocks further purchases.
        UI_StorePanel.IsBuying = false;
        SheetManager.StoreRow datarow = SheetManager.Store.FindByID(storeItemID);
        if (datarow == null)
        {
            return;
        }
        WealthData data;
        // For commodity_type 1 the amount comes from RMBCount, otherwise from GoldCount, and the
        // wealth type is the commodity_type value cast to WealthData.Type.
        if (datarow.commodity_type == 1)//暂时的防止数据表出错
        {
            data = new WealthData((WealthData.Type)datarow.commodity_type, datarow.RMBCount, datarow.BodyID);
        }
        else
        {
            data = new WealthData((WealthData.Type)datarow.commodity_type, datarow.GoldCount, datarow.BodyID);
        }
        // Type 1 also adds GoldCount to Money and type 0 adds RMBCount to RMB, both directly and
        // before AddWealth runs with the data built above.
        if (datarow.commodity_type == 1)//这里添加钱 暂时的防止数据表出错
        {
            AddMoney(datarow.GoldCount, AnalyzeType.BuyStoreGoods);
        }
        else if (datarow.commodity_type == 0)
        {
            AddRMB(datarow.RMBCount, AnalyzeType.BuyStoreGoods);
        }

        DataPool.Player.AddWealth(data, AnalyzeType.BuyStoreGoods);//处理获取的道具
        // Statistics record the row name together with its real-money price.
        StatisticsManager.buy(datarow.Name, 1, datarow.RMB);
        UI_StorePanel.StoreType type = (UI_StorePanel.StoreType)datarow.commodity_type;

        //购买成功之后弹出获得提示消息
        UI_Hint.Show(CommonFunc.getCN("充值成功"), UI_Hint.IconType.None);
        // Only month cards show a second hint after the common success hint; the gold and diamond
        // cases add nothing.
        switch (type)
        {
            case UI_StorePanel.StoreType.Gold:
                break;
            case UI_StorePanel.StoreType.Diamond:
                break;
            case UI_StorePanel.StoreType.MonthCard:
                UI_Hint.Show(CommonFunc.getCN("BuySucceed"), UI_Hint.IconType.None);
                break;
        }
        StatisticsManager.onEvent("BT_StoreClick_" + datarow.commodity_type + "_" + datarow.id);//购买成功后面宏观统计数据
        //检查界面是否需要更新信息
        if (UI_Manager.CurPanelType == UI_Manager.PanelType.StorePanel)
        {
            UI_StorePanel panel = UI_Manager.GetPanel<UI_StorePanel>(UI_Manager.PanelType.StorePanel);
            panel.Refresh();
            panel.RefreshContents();
        }
        
    }
    #endregion






    #region 新术士
    public void TutorialRun()
    {
        // Advances TutorialStep by one; TutorialRunStep adds any amount, including a negative one.
        TutorialStep++;
    }

    public void TutorialRunStep(int StepNum)
    {
        TutorialStep = TutorialStep + StepNum;
    }

    /// <summary>
    /// 设置玩家点赞状态
    /// </summary>
    /// <param name="index">
    /// 0表示该关卡的章节号
    /// 0~1表示题袅ニ 
    /// 2~3表示竟技场
    /// 4~5表示无限回廊 
    /// </param>
    /// <param name="flag"></param>
    public void SetDianZanState(int index, bool flag)
    {
        // Item index is kept in bit index + 1 of DianZanDone, so index 0 uses mask 2 and index 3
        // uses mask 16. Setting ORs the bit in and clearing ANDs with its complement, which leaves
        // other bits alone. C# masks shift counts to five bits, so index 31 would land on bit 0.
        int mask = 1;
        mask <<= index + 1;//偏移一位，第一个开始用作表示本关关卡号是否被赞过
        if (flag)
        {
            DianZanDone = DianZanDone | mask;
        }
        else
        {
            DianZanDone = DianZanDone & ~mask;
        }
    }
    /// <summary>
    /// 判断该项点赞状态是否为已点赞
    /// </summary>
    /// <param name="index">0表示该关卡的章节号  0~1表示题袅ニ  2~3表示竟技场 4~5表示无限回廊</param>
    /// <returns>如果返回true表示已经点赞过</returns>
    public bool GetDianZanState(int index)
    {
        // Reads the same bit that SetDianZanState writes; index 2 tests mask 8.
        int mask = 1;
        mask <<= index + 1;
        int result = DianZanDone & mask;
        return (result != 0);
    }

    #endregion

    #region 怪物成员的战力评估，计算
    /// <summary>
    /// 计算某个怪物的战力
    /// </summary>
    /// <param name="foeId"></param>
    /// <returns></returns>
    public static float ComputeOneFoeCombatPower(int foeId)
    {
        // Static and reads no player state. Each enemy stat is divided by its own divisor from the
        // Others table and the quotients are added, so attack 120 with a divisor of 12 contributes
        // 10.
        float combatPower = 0;
        SheetManager.EnemyPropRow data=SheetManager.EnemyProp.FindByID(foeId);
        SheetManager._Others other = SheetManager.Others;
        combatPower = data.BaseAttack / other.FindByName("CPCFoeAtk").BaseValueFloat
            + data.BaseDefence / other.FindByName("CPCFoeDef").BaseValueFloat
            + data.BaseHP / other.FindByName("CPCFoeHP").BaseValueFloat
            + data.hit / other.FindByName("CPCFoeHit").BaseValueFloat
            + data.dog / other.FindByName("CPCFoeDog").BaseValueFloat
            + data.kb / other.FindByName("CPCFoeKB").BaseValueFloat
            + data.ct / other.FindByName("CPCFoeCT").BaseValueFloat;

        return combatPower;
    }
    /// <summary>
    /// 传入关卡ID,计算出第一波里最大的战力
    /// </summary>
    /// <param name="foePointID"></param>
    /// <returns></returns>
    public static float ComputeMaxFoePointCombatPower(int foePointID, int diff)
    {
        // Takes the highest single-enemy value over all rows FindByID_Diff returns for the point
        // and difficulty; 0 when there are no rows, since maxData starts at 0.
        float maxData = 0;
        List<SheetManager.FoeRushRow> list = SheetManager.FoeRush.FindByID_Diff(foePointID, diff);
        for (int i = 0; i < list.Count; i++)
        {
            float onceData = ComputeOneFoeCombatPower(list[i].foeID);
            if (onceData > maxData)
            {
                maxData = onceData;
            }
        }
        return maxData;
    }
    #endregion

    #region 捕将技能操作
    /// <summary>
    /// 创建玩家时确定初始化捕将技能
    /// </summary>
    private void SetAvatarSkillUnlock()
    {
        // Covers avatar ids 1 to 5; every table skill starts at level 1 with its unlock flag
        // copied from its row.
        for (int avatarId = 1; avatarId <= 5; avatarId++)
        {
            List<SheetManager.SkillPropRow> skills = SheetManager.SkillProp.FindByAvatarID(avatarId);
            for (int i = 0; i < skills.Count; i++)
            {
                SheetManager.SkillPropRow skillRow = skills[i];
                avatarSkills.Add(new SkillData()
                {
                    skillID = skillRow.SpellID,
                    skillLevel = 1,
                    IsUnlock = skillRow.IsUnlock,
                });
            }
        }
    }

    #endregion

    #region 打开游戏时操作
    /// <summary>
    /// 检查替占指令ID
    /// </summary>
    public void CheckEntityID()
    {
    }
    /// <summary>
    /// 版本改变的时候操作
    /// </summary>
    public void VersionChange()
    {
        // Each test reads the stored version, which none of the steps changes, so an older save
        // runs every later step in order. Version 1 runs all four steps, version 3 runs 3To4 and
        // 4To5, and version 5 runs none.
        if (DataVersion == 0 || DataVersion == 1)
        {
            Version1To2();
        }
        if (DataVersion <= 2)
        {
            Version2To3();
        }
        if (DataVersion <= 3)
        {
            Version3To4();
        }

        if (DataVersion <= 4)
        {
            Version4To5();
        }

        // Written last, so a save is marked current only after all the steps it needs have run.
        DataVersion = PlayerDataVersion;
    }
    /// <summary>
    /// 进入游戏后再检查一次
    /// </summary>
    public void EnterGameDone()
    {
        // The table rows are read here but used only after the repairs below, to add missing
        // chapter honor records.
        SheetManager.FoePointComposeRow[] data = SheetManager.FoePointCompose.GetAll();
        // Removes chapter honor entries whose CapterID is 0, one per pass, restarting the scan
        // after each removal until a full pass finds none.
        while (true)
        {
            bool isDone = false;
            for (int i = 0; i < CapterHonorGot.Count; i++)
            {
                if (CapterHonorGot[i].CapterID == 0)
                {
                    CapterHonorGot.RemoveAt(i);
                    isDone = true;
                    break;
                }
            }
            if (!isDone)
            {
                break;
            }
        }

        for (int i = 0; i < AvatarList.Count; i++)
        {
            List<SheetManager.SkillPropRow> skilldata = SheetManager.SkillProp.FindByAvatarID(AvatarList[i].ID);
            // When an avatar's skill count differs from the table, its skill list is cleared and
            // rebuilt with new SkillData entries made from the table spell ids; matching counts
            // are left untouched.
            if (AvatarList[i].SkillDatas.Count != skilldata.Count)
            {
                AvatarList[i].SkillDatas.Clear();
                for (int j = 0; j < skilldata.Count; j++)
                {
                    SkillData InstaceData = new SkillData(skilldata[j].SpellID);
                    AvatarList[i].SkillDatas.Add(InstaceData);
                }
            }
        }
        // Clamps both counters: negatives become 0, and anything above 999999 goes back to the
        // pool maximum.
        if (KeyCount < 0)
        {
            KeyCount = 0;
        }

        if (Power < 0)
        {
            Power = 0;
        }

        if (KeyCount > 999999)
        {
            KeyCount = DataPool.Instance.KeyMax;
        }

        if (Power > 999999)
        {
            Power = DataPool.Instance.PowerMax;
        }

        for (int j = 0; j < data.Length; j++)
        {

            // Makes sure every chapter in the table has records for difficulties 1 and 2, keeping
            // any that already exist.
            if (GetCapterHonorID(data[j].ID, 1) == null)
            {
                CapterHonorGot.Add(new CapterHonor(data[j].ID, 1));
            }
            if (GetCapterHonorID(data[j].ID, 2) == null)
            {
                CapterHonorGot.Add(new CapterHonor(data[j].ID, 2));
            }
        }

        GuideManager.FirstCheck();
    }
    /// <summary>
    /// 每天自动回复，在打开游戏时调用
    /// </summary>
    public void RefreshTime()
    {
        int GlobalNewSaveTime = DataPool.Instance.GetNowTime();
        // Compares local day numbers, so the reset triggers once the calendar day differs rather
        // than after 24 hours; the absolute value also triggers it when the clock moves back a
        // day.
        int deltaDay = Mathf.Abs(CommonFunc.GetLocalDay(GlobalLastRefreshTime) - CommonFunc.GetLocalDay(GlobalNewSaveTime));
        if (deltaDay != 0)
        {
            // Saving the new time here stops a second call on the same day from resetting again.
            GlobalLastRefreshTime = GlobalNewSaveTime;
            BuyPowerTime = 0;
            BuyKeyTime = 0;
            VIPHasGot = false;

            //扣减VIP天数
            if (VIPRemainingDay > 0)
            {
                // VIP days drop by the number of days passed, floored at 0, so 2 days left with 3
                // days passed gives 0.
                VIPRemainingDay = Mathf.Max(0, VIPRemainingDay - deltaDay);
            }
            SecretStoreRefreshNumber = 0;
            SecretFreeRefreshCount = 0;

            for (int i = 0; i < EndlessLevelDatas.Count; i++)
            {
                EndlessLevelDatas[i].m_enterTimes = 0;
            }

            for (int i = 0; i < m_soloLevels.Count; i++)
            {
                m_soloLevels[i].m_enterTimes = 0;
            }

            for (int i = 0; i < EndlessLevelDatas.Count; i++)
            {
                EndlessLevelDatas[i].m_enterTimes = 0;
            }
            ReliveFreeCount = 0;
            // 每天自动回复扫荡次数
            m_todayHaveFreeSweepTimes = SheetManager.Others.FindByName("EachDayFreeSweepTimes").BaseValueNum;
            m_todayHaveSweepTimes = SheetManager.Others.FindByName("EachDaySweepTimes").BaseValueNum;
        }
    }

    #endregion

    #region 数据升级时处理



    #region         //定义版本变化

    public void Version1To2()
    {
        // Any step above 27 jumps to 30; lower values are kept.
        if (m_step > 27)
        {
            m_step = 30;
        }
        DebugConsole.Log("版本 1 转 2");
    }

    public void Version2To3()
    {
        // Refills power and keys and clears their clocks and purchase counters, so an upgraded
        // save starts full the way a new player does.
        Power = DataPool.Instance.PowerMax;
        LastAutoAddPowerTime = 0;
        BuyPowerTime = 0;
        KeyCount = DataPool.Instance.KeyMax;
        LastAutoAddKeyTime = 0;
        BuyKeyTime = 0;
        SalutationLevel = 0;

        ExchangeTime = 0;

        SheetManager.FoePointComposeRow[] datarow = SheetManager.FoePointCompose.GetAll();

        // Chapter honor records are rebuilt from the table, two per chapter for difficulties 1 and
        // 2, and earlier entries are discarded.
        CapterHonorGot.Clear();
        for (int i = 0; i < datarow.Length; i++)
        {
            CapterHonorGot.Add(new CapterHonor(datarow[i].ID, 1));
            CapterHonorGot.Add(new CapterHonor(datarow[i].ID, 2));
        }
        // A player with any m_step progress moves to step 30 and GuideGroupStep 10.
        if (m_step >= 1)
        {
            m_step = 30;
            GuideGroupStep = 10;
        }
        // Foe point 101 on difficulty 1 is added if missing, starting at State 0.
        AddFoePoint(101, 1);
        DebugConsole.Log("版本 2 转 3");
    }

    public void Version3To4()
    {
        // Any started guide group jumps to 10, and 0 stays 0.
        if (GuideGroupStep != 0)
        {
            GuideGroupStep = 10;
        }
        DebugConsole.Log(string.Format("当前引导步骤{0}", GuideGroupStep));
        DebugConsole.Log("版本 3 转 4");
    }

    public void Version4To5()
    {
        DebugConsole.Log("版本 4 转 5");
    }



    #endregion
    #endregion
    #region 玩家财富统一操作,请一定要用这个方法

    public bool AddWealth(WealthData Data, AnalyzeType fnt, int battleAvatarID = 0)
    {

        // A zero amount returns false at once, the same result as a refused spend.
        if (Data.m_number == 0)
        {
            return false;
        }
        // The sign decides between adding and spending for the stacked lists below.
        bool isAdd = Data.m_number > 0;

        switch (Data.m_type)
        {
            case WealthData.Type.Gold:
                // Gold and Diamond are checked by their Sim methods first, so a spend larger than
                // the balance returns false and changes nothing.
                if (!SimAddMoney(Data.m_number))
                {
                    return false;
                }
                AddMoney(Data.m_number, fnt);

                break;
            case WealthData.Type.Diamond:
                if (!SimAddRMB(Data.m_number))
                {
                    return false;
                }
                AddRMB(Data.m_number, fnt);
                break;
            case WealthData.Type.Honor:
                AddHonor(Data.m_number, fnt);
                break;
            case WealthData.Type.Gift:
                break;
            case WealthData.Type.Item:
                // Items are routed by Type1 of their table row: material types stack in itemList,
                // and type None covers two counters chosen by id.
                SheetManager.ItemRow ItemRowData = SheetManager.Item.FindByID(Data.m_id);
                switch ((ItemData.Type)ItemRowData.Type1)
                {
                    case ItemData.Type.BirdEggMaterial:
                    case ItemData.Type.EquipmentMaterial:
                        if (isAdd)
                        {
                            WealthData newData = WealthData.GetEmpty();
                            // Adding to an existing stack replaces the entry with one holding the
                            // summed count, while a new id is appended as given; the resulting
                            // stack is then checked for compounding.
                            if (ContainWealthData(itemList, Data.m_id))
                            {
                                for (int i = 0; i < itemList.Count; i++)
                                {
                                    if (itemList[i].m_id == Data.m_id)
                                    {
                                        newData = new WealthData(Data.m_type, itemList[i].m_number + Data.m_number, Data.m_id);
                                        itemList[i] = newData;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                itemList.Add(Data);
                                newData = Data;
                            }
                            CheckItemCompound(newData, ItemRowData);
                        }
                        else
                        {
                            if (ContainWealthData(itemList, Data.m_id))
                            {
                                // A spend that would leave the stack at zero or below removes the
                                // entry; otherwise the entry is replaced with the reduced count.
                                if (GetWealthData(Data.m_id, Data.m_type).m_number + Data.m_number <= 0)
                                {
                                    RemoveWealthData(itemList, Data.m_id);
                                }
                                else
                                {
                                    for (int i = 0; i < itemList.Count; i++)
                                    {
                                        if (itemList[i].m_id == Data.m_id)
                                        {
                                            itemList[i] = new WealthData(Data.m_type, itemList[i].m_number + Data.m_number, Data.m_id);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                Debug.LogError("没都没有怎么减");
                            }
                        }
                        break;
                    case ItemData.Type.None:
                        switch (Data.m_id)
                        {
                            // Id 310001 changes Power and 310002 changes KeyCount, each through
                            // its Sim and Add pair; a failed Sim check returns false after showing
                            // its prompt.
                            case 310001:
                                if (!SimAddPower(Data.m_number))
                                {
                                    return false;
                                }
                                AddPower(Data.m_number, fnt);
                                break;
                            case 310002:
                                if (!SimAddKey(Data.m_number))
                                {
                                    return false;
                                }
                                AddKey(Data.m_number, fnt);
                                break;
                        }
                        break;
                }
                break;
            case WealthData.Type.BirdEgg:
                // Bird eggs follow the same stacking and removal rules as material items, in
                // birdEggList, but never trigger compounding.
                if (isAdd)
                {
                    if (ContainWealthData(birdEggList, Data.m_id))
                    {
                        for (int i = 0; i < birdEggList.Count; i++)
                        {
                            if (birdEggList[i].m_id == Data.m_id)
                            {
                                birdEggList[i] = new WealthData(Data.m_type, birdEggList[i].m_number + Data.m_number, Data.m_id);
                            }
                        }
                    }
                    else
                    {
                        birdEggList.Add(Data);
                    }
                }
                else
                {
                    if (ContainWealthData(birdEggList, Data.m_id))
                    {
                        if (GetWealthData(Data.m_id, Data.m_type).m_number + Data.m_number <= 0)
                        {
                            RemoveWealthData(birdEggList, Data.m_id);
                        }
                        else
                        {
                            for (int i = 0; i < birdEggList.Count; i++)
                            {
                                if (birdEggList[i].m_id == Data.m_id)
                                {
                                    birdEggList[i] = new WealthData(Data.m_type, birdEggList[i].m_number + Data.m_number, Data.m_id);
                                }
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError("没都没有怎么减");
                    }
                }
                break;
            case WealthData.Type.Equipment:
                // Equipment arrives unequipped at strengthen level 0 and stacks through
                // AddEquipment.
                AddEquipment(new EquipmentData(Data.m_id, Data.m_number, 0, false));
                break;
            case WealthData.Type.Gem:
            case WealthData.Type.Exp:
                // Gem and Exp both add experience to the given battle avatar; false is returned
                // without a positive id or when GetAvatar finds no avatar.
                if (battleAvatarID <= 0)
                {
                    return false;
                }
                AvatarData avatar = GetAvatar(battleAvatarID);
                if (avatar == null)
                {
                    return false;
                }
                avatar.AddExp(Data.m_number, AnalyzeType.CombatIng);
                break;
        }
        // Gift, and any type without a branch, reaches true without changing anything.
        return true;

    }

    /// <summary>
    /// 添加装备
    /// </summary>
    /// <param name="data"></param>
    public void AddEquipment(EquipmentData data)
    {
        // Unequipped items stack when both id and strengthen level match, adding the count to the
        // existing entry; equipped items are always appended as separate entries.
        if (data.isEquiped == false)
        {
            bool isHaveItem = false;
            for (int i = 0; i < equipmentList.Count; i++)
            {
                EquipmentData temp = equipmentList[i];

                if (temp.id == data.id && temp.strengthenLv == data.strengthenLv)
                {
                    temp.count += data.count;
                    isHaveItem = true;
                    break;
                }
            }

            if (!isHaveItem)
            {
                equipmentList.Add(data);
            }

        }

        if (data.isEquiped == true)
        {
            equipmentList.Add(data);
        }

    }

    /// <summary>
    /// 清除装备
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public bool RemoveEquipment(EquipmentData data)
    {
        // Removes the first entry List.Remove treats as equal to data, and returns false when
        // there is none.
        return equipmentList.Remove(data);
    }



    private void CheckItemCompound(WealthData data, SheetManager.ItemRow datarow)
    {
        // Rows without a positive ComposeNeedNum never compound, which also keeps the division
        // below from dividing by zero.
        if (datarow.ComposeNeedNum <= 0)
        {
            return;
        }
        if (datarow.IsCompose && data.m_number >= datarow.ComposeNeedNum)
        {
            // Only whole batches count: needing 10 and holding 25 gives 2 batches, so 2 units of
            // ComposeID are granted and 20 materials are removed, leaving 5.
            int newNum = data.m_number / datarow.ComposeNeedNum;
            switch ((WealthData.Type)datarow.Type1)
            {
                case WealthData.Type.BirdEgg:
                    AddWealth(new WealthData(WealthData.Type.BirdEgg, newNum, datarow.ComposeID), AnalyzeType.CompoundGem);
                    break;
                case WealthData.Type.Equipment:
                    AddEquipment(new EquipmentData(datarow.ComposeID, newNum, 0, false));
                    break;
            }
            // The used materials are taken back through AddWealth's spend path after the result
            // has been granted.
            AddWealth(new WealthData(WealthData.Type.Item, -datarow.ComposeNeedNum * newNum, data.m_id), AnalyzeType.CompoundGem);
        }
    }

    /// <summary>
    /// 获取某一类的财富总数
    /// </summary>
    /// <param name="type">WealthData.Type类型</param>
    /// <param name="dataId">如果WealthData.Type为gem;传入gemId,为equipment传入equipmenrid</param>
    /// <returns></returns>
    public int GetWealthNumber(WealthData.Type type, int dataId = 0)
    {
        // Currencies read their fields directly; stacked types return the stored count, or 0 when
        // absent, and Gem logs an error and returns 0.
        switch (type)
        {
            case WealthData.Type.Diamond:
                return RMB;
            case WealthData.Type.Gold:
                return Money;
            case WealthData.Type.Honor:
                return Honor;
            case WealthData.Type.Item:
                if (ContainWealthData(itemList, dataId))
                {
                    return GetWealthData(dataId, type).m_number;
                }
                break;
            case WealthData.Type.BirdEgg:
                if (ContainWealthData(birdEggList, dataId))
                {
                    return GetWealthData(dataId, type).m_number;
                }
                return 0;
            case WealthData.Type.Gem:
                Debug.LogError("当前类型无效！！！");
                return 0;
        }
        return 0;

    }
    /// <summary>
    /// 按照id和财富类型获取对应的财富数据
    /// </summary>
    /// <param name="id"></param>
    /// <param name="fnt"></param>
    /// <returns></returns>
    public WealthData GetWealthData(int id, WealthData.Type fnt)
    {
        // Stacked types return the stored entry. Gold and Diamond return a newly built entry
        // holding the current balance, so changing it does not touch Money or RMB, and anything
        // else gives WealthData.GetEmpty().
        switch (fnt)
        {
            case WealthData.Type.BirdEgg:
                for (int i = 0; i < birdEggList.Count; i++)
                {
                    if (id == birdEggList[i].m_id)
                    {
                        return birdEggList[i];
                    }
                }
                break;
            case WealthData.Type.Item:
                for (int i = 0; i < itemList.Count; i++)
                {
                    if (id == itemList[i].m_id)
                    {
                        return itemList[i];
                    }
                }
                break;
            case WealthData.Type.Gold:
                return new WealthData(WealthData.Type.Gold, Money, 0);
            case WealthData.Type.Diamond:
                return new WealthData(WealthData.Type.Diamond, RMB, 0);
        }
        return WealthData.GetEmpty();

    }

    /// <summary>
    /// 设置财富数据 
    /// </summary>
    /// <param name="data"></param>
    public void SetWealthData(WealthData data)
    {
        // Replaces every entry with the same id in the matching list. When none exists nothing is
        // added, and types other than BirdEgg and Item are ignored.
        switch (data.m_type)
        {
            case WealthData.Type.BirdEgg:
                for (int i = 0; i < birdEggList.Count; i++)
                {
                    if (data.m_id == birdEggList[i].m_id)
                    {
                        birdEggList[i] = data;
                    }
                }
                break;
            case WealthData.Type.Item:
                for (int i = 0; i < itemList.Count; i++)
                {
                    if (data.m_id == itemList[i].m_id)
                    {
                        itemList[i] = data;
                    }
                }
                break;
        }

    }
    /// <summary>
    /// 发现包含财富数据
    /// </summary>
    /// <param name="list"></param>
    /// <param name="ID"></param>
    /// <returns></returns>
    private bool ContainWealthData(List<WealthData> list, int ID)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].m_id == ID)
            {
                return true;
            }
        }
        return false;
    }

    public void RemoveWealthData(List<WealthData> list, int ID)
    {
        // Removes only the first entry with the id.
        for (int i = 0; i < list.Count; i++)
        {
            if (ID == list[i].m_id)
            {
                list.RemoveAt(i);
                break;
            }
        }
    }

    /// <summary>
    /// 以旧方法添加财富
    /// </summary>
    /// <param name="type"></param>
    /// <param name="num"></param>
    /// <param name="fna"></param>
    /// <returns></returns>
    public bool AddWealth_Old(int type, int num, AnalyzeType fna = 0)
    {
        // Builds a Gold entry whose id is the type argument, then runs it through the normal
        // AddWealth path.
        WealthData.Type goldType = WealthData.Type.Gold;
        return AddWealth(new WealthData(goldType, num, type), fna);
    }

    /// <summary>
    /// 判断有没有玩家主捕将
    /// </summary>
    /// <returns></returns>
    public bool HaveMajorAvatar()
    {
        return !(0 == MajorAvatarID);
    }

    /// <summary>
    /// 判断有没有玩家副捕将
    /// </summary>
    /// <returns></returns>
    public bool HaveAdjutantAvatar()
    {
        // True when more than one avatar is owned, whichever one is major.
        return AvatarList.Count > 1;
    }
    #endregion
    #region    //  调用之后不统一了战力和各种
    /// <summary>
    /// 玩家角色总战力
    /// </summary>
    /// <returns></returns>
    public int GetTotalAvatarCombatPower()
    {
        // A null list counts as 0; otherwise the result sums GetCombatPower over every owned
        // avatar.
        if (AvatarList == null)
        {
            return 0;
        }
        int combatPower = 0;
        for (int i = 0; i < AvatarList.Count; i++)
        {
            combatPower = combatPower + AvatarList[i].GetCombatPower();
        }
        return combatPower;
    }

    public void SubmitRankAllData()
    {
        // Resubmits all six leaderboard values. The ids passed to SubmitEndlessLevelPoint are 104
        // for money, 101 for combat power, 102 for total avatar level, 103 for stars, 105 for
        // kills and 106 for salutation level.
        TotalMoneyChange();
        TotalCombatPowerChange();
        TotalLevelChange();
        TotalHonorNumChange();
        TotalKillMostorChange();
        TotalSalutionLvChange();
    }
    public void TotalMoneyChange()
    {
        DataPool.SubmitEndlessLevelPoint(104, DataPool.Player.PlayerName, DataPool.Player.PlayerIconName, Money);
    }
    public void TotalCombatPowerChange()
    {
        int CBPower = GetTotalAvatarCombatPower();
        DataPool.SubmitEndlessLevelPoint(101, this.PlayerName, this.PlayerIconName, CBPower);
        // The avatar choice panel is refreshed only outside the battle scene and only while that
        // panel is active.
        if (!DataPool.Instance.m_isOnBattleScene && UI_Manager.IsPanelActive(UI_Manager.PanelType.ChoiceAvatarPanel))
        {
            UI_AvatarChoicePanel choicepanel = UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel);
            choicepanel.RefreshPlayerSetting();
        }
    }
    public void TotalLevelChange()
    {
        int levelTotalNum = 0;
        // Sums Level over owned avatars, so levels 3 and 5 submit 8.
        for (int i = 0; i < AvatarList.Count; i++)
        {
            levelTotalNum = levelTotalNum + AvatarList[i].Level;
        }
        DataPool.SubmitEndlessLevelPoint(102, this.PlayerName, this.PlayerIconName, levelTotalNum);
    }
    public void TotalHonorNumChange()
    {
        int num = (int)GetHonorNum();
        DataPool.SubmitEndlessLevelPoint(103, this.PlayerName, this.PlayerIconName, num);
    }
    public void TotalKillMostorChange()
    {
        // GetAchValue creates a KillMoster record with value 0 if none exists, so this always
        // submits a number.
        NewAchValue value = GetAchValue(AchType.KillMoster);
        DataPool.SubmitEndlessLevelPoint(105, this.PlayerName, this.PlayerIconName, value.m_value);
    }
    public void TotalSalutionLvChange()
    {
        int bombsaluteLv = SalutationLevel;
        DataPool.SubmitEndlessLevelPoint(106, this.PlayerName, this.PlayerIconName, bombsaluteLv);

    }

    #endregion


    public ActorAttribute GetSalutationAttribute(out int thupid)//放烟花额外属性
    {
        int ateValuetoAdd = 0;
        int ateAoetoAdd = 0;
        int ateSpetoAdd = 0;
        int ateDefToAdd = 0;
        int ateNatoAdd = 0;
        thupid = 0;
        float hpperToAdd = 0.0f;
        float atkperToAdd = 0.0f;
        float aoeperToAdd = 0.0f;
        float speperToAdd = 0.0f;
        float defperToAdd = 0.0f;
        float naperToAdd = 0.0f;

        #region    //  烟花额外的属性加成

        // Each slot adds its table row only when its level is non-zero. Every lookup indexes the
        // per-avatar arrays with MajorAvatarID - 1, so a major avatar id from 1 to 5 is required;
        // with id 2, all three read index 1.
        if (DataPool.Player.m_moneyWeaponLevel[MajorAvatarID - 1] != 0)
        {

            SheetManager.WeaponConfigRow dtamone = SheetManager.WeaponConfig.FindByroleId_level_weaponType(MajorAvatarID, DataPool.Player.m_moneyWeaponLevel[MajorAvatarID-1],2);
            ateValuetoAdd = ateValuetoAdd + dtamone.Power;
            ateAoetoAdd = ateAoetoAdd + dtamone.HP;
            ateSpetoAdd = ateSpetoAdd + dtamone.CriticalRate;
            ateNatoAdd = ateNatoAdd + dtamone.Defence;
        }
        if (DataPool.Player.m_nomalWeaponLevel[MajorAvatarID - 1] != 0)//玩家普通烟花附加
        {

            SheetManager.WeaponConfigRow datacommon = SheetManager.WeaponConfig.FindByroleId_level_weaponType(MajorAvatarID, DataPool.Player.m_nomalWeaponLevel[MajorAvatarID-1] , 1);
            ateValuetoAdd = ateValuetoAdd + datacommon.Power;
            ateAoetoAdd = ateAoetoAdd + datacommon.HP;
            ateSpetoAdd = ateSpetoAdd + datacommon.CriticalRate;
            ateNatoAdd = ateNatoAdd + datacommon.Defence;
        }
        if (DataPool.Player.m_wingsLevel[MajorAvatarID - 1] != 0)//玩家翅膀
        {
            SheetManager.WingsRow datawing = SheetManager.Wings.FindByAvatarID_Level(MajorAvatarID, DataPool.Player.m_wingsLevel[MajorAvatarID-1]);

            ateValuetoAdd = (int) (ateValuetoAdd + datawing.fBunsDamage);
            ateAoetoAdd = (int)(ateAoetoAdd + datawing.fEHP);
            ateSpetoAdd = (int)(ateSpetoAdd + datawing.fHitRate);
            ateNatoAdd = (int)(ateNatoAdd + datawing.fDodgeRate);
        }
        #endregion

        ActorAttribute atera = new ActorAttribute();
        atera.vit = (int)(ateValuetoAdd * (1 + atkperToAdd));
        atera.atk = (int)(ateAoetoAdd * (1 + aoeperToAdd));
        atera.magic = (int)(ateSpetoAdd * (1 + speperToAdd));
        atera.agi = (int)(ateDefToAdd * (1 + defperToAdd));
        atera.def = (int)(ateNatoAdd * (1 + naperToAdd));
        atera.cri = (int)hpperToAdd;

        return atera;
    }


    #region   //skilljno

    /// <summary>
    /// 获得多少个角色存储在这个角色中的技能
    /// </summary>
    /// <param name="skillid"></param>
    /// <returns></returns>
    public int GetAvatarTriedPlayCount(int skillid)
    {
        // Each entry is a pair, with [0] the key and [1] the count; the first matching pair wins,
        // and a missing key gives 0.
        for (int i = 0; i < TriedPlayAvatarIDs.Count; i++)
        {
            if (TriedPlayAvatarIDs[i][0] == skillid)
            {
                return TriedPlayAvatarIDs[i][1];
            }
        }
        return 0;
    }

    public void SetAvatarTriedPlayCount(int skillid, int value)
    {
        // Only updates pairs that already exist, every one with that key; an unknown key adds
        // nothing, so a later get still returns 0.
        for (int i = 0; i < TriedPlayAvatarIDs.Count; i++)
        {
            if (TriedPlayAvatarIDs[i][0] == skillid)
            {
                TriedPlayAvatarIDs[i][1] = value;
            }
        }
    }
    /// <summary>
    /// 判断技能是否解锁
    /// </summary>
    /// <param name="avatarID"></param>
    /// <returns>如果返回true表示解锁了</returns>
    public bool IsSkillUnlock(int avatarID)
    {
        // Compares the argument with skillID of each entry in avatarSkills, and no match counts as
        // locked.
        SkillData data = avatarSkills.Find(skillData => skillData.skillID == avatarID);
        if (data != null)
        {
            return data.IsUnlock;
        }
        return false;
    }
    /// <summary>
    /// 得到该职业捕将当前的技能等级
    /// </summary>
    /// <param name="avatarId"></param>
    /// <returns></returns>
    public int GetSkillLevel(int avatarId)
    {
        // Same lookup; no match reports level 1, the starting level set by SetAvatarSkillUnlock.
        SkillData data = avatarSkills.Find(skillData => skillData.skillID == avatarId);
        if (data != null)
        {
            return data.skillLevel;
        }
        return 1;

    }

    #endregion

    #region 玩家点金手，愤怒追场模式

    /// <summary>
    /// 玩家是否已经拥有了点金手
    /// </summary>
    /// <param name="avatarId"></param>
    /// <returns></returns>
    public bool IsOwnMoneyWeapon(int avatarId)
    {
        int index = avatarId - 1;
        if (CheckWeaponAvatarId(avatarId))
        {
            // A level above 0 means owned.
            return m_moneyWeaponLevel[index] > 0;
        }
        return false;  // 如果avatarId错误，也是返回false;      
    }
    /// <summary>
    /// 玩家点金手是否已经到达最高等级
    /// </summary>
    /// <param name="avatarId"></param>
    /// <returns></returns>
    public bool IsMoneyWeaponLevelMax(int avatarId)
    {
        return GetMoneyWeaponLevel(avatarId) == MoneyWeaponLevelMax();
    }

    public bool IsNomalWeaponLevelMax(int avatarId)
    {
        return GetNomalWeaponLevel(avatarId) == NomalWeaponLevelMax();
    }

    /// <summary>
    /// 这种武器的最大等级
    /// </summary>
    /// <returns></returns>
    public int MoneyWeaponLevelMax()
    {
        // Read from the Others table on every call.
        return SheetManager.Others.FindByName("WeaponMoneyLevelMax").BaseValueNum;
    }

    public int NomalWeaponLevelMax()
    {
        return SheetManager.Others.FindByName("WeaponNomalLevelMax").BaseValueNum;
    }

    /// <summary>
    /// 得到武器等级，-1表示失败，算法是roleid=avatarId
    /// </summary>
    /// <param name="avatarId"></param>
    /// <returns></returns>
    public int GetNomalWeaponLevel(int avatarId)
    {
        int index = avatarId - 1;
        if (CheckWeaponAvatarId(avatarId))
        {
            return DataPool.Player.m_nomalWeaponLevel[index];
        }
        return -1;
    }
    /// <summary>
    /// 得到点金手武器等级，-1表示失败，算法是roleid=avatarId
    /// </summary>
    /// <param name="avatarId"></param>
    /// <returns></returns>
    public int GetMoneyWeaponLevel(int avatarId)
    {
        int index = avatarId - 1;
        if (CheckWeaponAvatarId(avatarId))
        {
            return DataPool.Player.m_moneyWeaponLevel[index];
        }
        return -1;
    }
    /// <summary>
    /// 开始建造点金手
    /// </summary>
    /// <param name="avatarId"></param>
    public void BuyMoneyWeapon(int avatarId)
    {
        int index = avatarId - 1;
        if (CheckWeaponAvatarId(avatarId))
        {
            // Only a level of 0 can be bought, and buying goes through MoneyWeaponLevelUp, which
            // sets level 1 when the table maximum is at least 1.
            if (m_moneyWeaponLevel[index] == 0)
            {
                MoneyWeaponLevelUp(avatarId);
            }
            else
            {
                Debug.LogWarning(string.Format("this avatar {0} is own moneyWeapon", avatarId));
            }
        }
    }

    public void MoneyWeaponLevelUp(int avatarId)
    {
        int index = avatarId - 1;
        if (CheckWeaponAvatarId(avatarId))
        {
            int currentLevel = m_moneyWeaponLevel[index];
            // The level rises by one while it is below the table maximum, and at the maximum only
            // a warning is logged; with a maximum of 5, level 4 becomes 5 and level 5 stays 5.
            if (currentLevel < MoneyWeaponLevelMax())
            {
                m_moneyWeaponLevel[index]++;
            }
            else
            {
                Debug.LogWarning(string.Format("level up money weapon error with avatarID ={0} currentLevel = {1}", avatarId, currentLevel));
            }
        }
    }

    public void NomalWeaponLevelUp(int avatarId)
    {
        int index = avatarId - 1;
        if (CheckWeaponAvatarId(avatarId))
        {
            // Same rule for normal weapons, which start from level 1.
            int currentLevel = m_nomalWeaponLevel[index];
            if (currentLevel < NomalWeaponLevelMax())
            {
                m_nomalWeaponLevel[index]++;
            }
            else
            {
                Debug.LogWarning(string.Format("level up money weapon error with avatarID ={0} currentLevel = {1}", avatarId, currentLevel));
            }
        }
    }


    /// <summary>
    /// 检查当处avatarId是否正确是一个有效值,弹出错误警告
    /// </summary>
    /// <param name="avatarId"></param>
    /// <returns></returns>
    private bool CheckWeaponAvatarId(int avatarId)
    {
        // Valid ids are 1 to 5, matching the five-slot weapon and wing arrays indexed by avatarId
        // - 1; anything else logs an error.
        if (avatarId <= 5 && avatarId >0)
            return true;
        Debug.LogError(string.Format("avatarID {0} is error !!!", avatarId));
        return false;
    }

    #endregion
}
