/*
 * Runs the bookkeeping for one battle as a singleton. An Enter method resets state through
 * InitBattle. The scene then reports kills, deaths, damage and pickups, and a result is turned
 * into stars, saved progress, rewards and a result panel. Requests for the battle background go
 * into a one-slot mailbox that the background polls and clears. For a drama level the calls run
 * EnterDramaBattle, TellKillOneFoe until no foes remain, TellCombatResult, ShowCombatResult, an
 * optional closing drama, then TellCombatEndDramaAndEnd. Trial avatars are snapshotted before
 * being boosted and restored later from that snapshot.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System.Linq;
using System;


public class BattleManager : Singleton<BattleManager> {
	/// <summary>
	/// Cleared at the end of TellCombatEndDramaAndEnd; nothing shown here sets it.
	/// </summary>
	public bool EdDlgHasOpen = false;
	public bool m_isTryBattle = false;

    /// <summary>
    /// Set and cleared by BuySkillPopup and BuyAvatarPopup; the Need flags mean a dialog is
    /// pending, the Have flags whether one was already dealt with.
    /// </summary>
    public bool isNeedShowBuySkillDialog = false;
    public bool isHaveShowBuySkillDialog = false;
    public bool isNeedShowBuyAvatarDialog = false;
    public bool isHaveShowBuySkillAvatar = false;
    public int ID2Buy;

    /// <summary>
    /// Keyed by avatar ID; RemoveTryAvatar consults it to keep skills unlocked during a trial from
    /// being relocked by the restore.
    /// </summary>
    public Dictionary<int, TryBattleNeedSaveAvatarData> m_tryBattleNeedSaveAvatarData = new Dictionary<int, TryBattleNeedSaveAvatarData>();

    /// <summary>
    /// Set by EnterDramaBattle before InitBattle runs; TellKillOneFoe, RecordDie and
    /// EndlessBattleFinishAll branch on it.
    /// </summary>
    public CombatType Battle_type { get; private set; }
    public int m_curLevelID { get; private set; }
    public CombatFoePointDiff m_curFoePointDiff { get; private set; }
    public int m_curFoePointId { get; private set; }
    /// <summary>
    /// Endless mode: grows by each killed foe's BaseWorth in TellKillOneFoe.
    /// </summary>
    public int m_totalDmg { get; private set; }
    /// <summary>
    /// Endless mode: overwritten with the latest cumulative figure, compared with m_totalNeedDmg to
    /// decide a pass.
    /// </summary>
    public int m_nowTotalDmg { get; private set; }
    public int m_totalNeedDmg { get; private set; }
    /// <summary>
    /// Holds the same list object InitBattle was given, after zero IDs were stripped from it.
    /// </summary>
    public List<int> m_battleAvatarID { get; private set; }
    public int m_curPlayAvatarID { get; private set; }
    public int m_reviveNum { get; private set; }
    public bool m_isHasShowMidDram { get; private set; }
    public int m_hpItemUseNum { get; private set; }
    public int m_mpItemUseNum { get; private set; }
    public int m_rageItemUseNum { get; private set; }
    public bool _IsGamePause { get; private set; }
    public int m_XItemUseComboNo { get; set; }
    public int m_battleUseTime { get; set; }
    public int m_dramaShowState { get; set; }
    public bool m_useBigBGBattle { get; private set; }
    public int _curBattleTime { get; private set; }
    public int m_runtimeGoldNum { get; private set; }

    // Values the battle scene, the simulator and the result screens read that no member above holds.
    public int EndlessStageRound { get; set; }
    public int totalRound = 30;
    public int m_Combat_PauseTime;
    public int m_Combat_PauseTBegin;
    public EBattleState IsSuccess { get; set; }
    /// <summary>
    /// True only after TellCombatResult recorded a win; false while the result is still Unknow.
    /// </summary>
    public bool Result { get { return AppearBornPlayer == CombatResult.Win; } }
    public string DeathHint { get { return CommonFunc.getCN("DeathHint"); } }
    /// <summary>
    /// Looks the chapter up on every read; an unknown level (including ID 0 after InitBattle)
    /// yields chapter 0.
    /// </summary>
    public int m_curCombatChapter { get { SheetManager.LevelsRow row = SheetManager.Levels.FindByID(m_curLevelID); return row != null ? row.chapterID : 0; } }
    /// <summary>
    /// Chapter minus one, floored at zero: chapter 0 or 1 gives mode 0, chapter 3 gives mode 2.
    /// </summary>
    public BattleMode Mode { get { return (BattleMode)Mathf.Max(0, m_curCombatChapter - 1); } }
    public bool isBattle;
    public bool isShowResume;
    public bool m_isAllStarFight;
    public bool bInit0401;
    public bool b0401HeadPic;
    public bool bShow0401;
    public bool bYao0402;
    // A purchase during battle (CommonFunc.BuyAvatar/BuySkill) asks the battle to refresh the hero's data, skills or props.
    public bool m_isNeedRefresh_data, m_isNeedRefresh_Skill, m_isNeedRefresh_Prop;
    public int RecommendAvatarID; // the hero the level detail recommended for this battle
    // The battle scene's state (StartInit): 1 once a win's result is shown; the HUD state; the endless HUD's score; the scene is built; a PvP fight (never here).
    public int m_iPassBattle;
    public int m_iCurrBattleState;
    public int m_iHelpPlayerAmount;
    public bool m_bEnterFightScene;
    public bool m_bPVPOnline;

    /// <summary>
    /// Raised and lowered by SimCombat1000Begin/End; InitBattle also lowers it.
    /// </summary>
    bool _DoSimCombat1000;
    /// <summary>
    /// Damage summed by DmgBy; the UnderDamage star is earned when it stays at or below the star
    /// row's score.
    /// </summary>
    int m_runtimeDmg;
    bool m_isCurPlayAvatarDead;
    /// <summary>
    /// The battle's result; Unknow until TellCombatResult accepts its first report, after which
    /// later reports are ignored.
    /// </summary>
    CombatResult AppearBornPlayer;
    /// <summary>
    /// Endless-mode latch: once set, the timers and die handler skip showing the finish sequence
    /// again.
    /// </summary>
    bool m_hasShow;
    /// <summary>
    /// -1 when no drama is playing; otherwise the type passed to DramaShowBegin, where 2 is the
    /// closing drama shown after a win.
    /// </summary>
    int _showDramaType = -1;
    /// <summary>
    /// Rewards deferred to battle end; merged by OverlayAddItem and granted by ApplyAllReward, then
    /// cleared.
    /// </summary>
    List<WealthData> m_rewards = new List<WealthData>();
    /// <summary>
    /// First-clear drops, collected separately from m_rewards and cleared at the end with it.
    /// </summary>
    List<WealthData> m_rewards_first = new List<WealthData>();
    /// <summary>
    /// Every foe the level spawns, one entry per foe; never shrinks during the battle.
    /// </summary>
    List<int> m_initLstLvlFoeIDs = new List<int>();
    List<int> m_killMonsterIDs = new List<int>();
    /// <summary>
    /// Foes still alive, starting as a copy of m_initLstLvlFoeIDs; each kill removes one matching
    /// entry.
    /// </summary>
    List<int> m_lastLevelFoeIDs = new List<int>();
    /// <summary>
    /// -1 is the "clock not started" sentinel read by GetEspTimeLastCall.
    /// </summary>
    float m_lastTime = -1.0f;
    /// <summary>
    /// -1 means no trial avatar; the SaveTry* methods act only when their argument matches it.
    /// </summary>
    int tryAvatarID = -1;
	
	// ++ 让BG调用ui的函数管理器 --------------------------------
	public enum BG_FunctionType : int
	{
		/// <summary>
		/// The mailbox is empty; the background has nothing to do.
		/// </summary>
		None = 0,
		
		EndBattle = 1,
		
		ShowBattleResultMenu = 2,
		
		AvatarLevelUp = 3,
		
		PlayerDie = 4,
		
		PlayerRelive = 5,
		
		EndDramaShow = 6,
		UseXItemDone = 7,
	}
	
	/// <summary>
	/// The single mailbox slot; a second BG_CallFunction before the background polls overwrites the
	/// first request.
	/// </summary>
	BG_FunctionType _bgCallFunctionType = BG_FunctionType.None;
	
	/// <summary>
	/// Polled by the background; pair each handled request with BG_ProcessedFunction so it isn't
	/// handled twice.
	/// </summary>
	public BG_FunctionType BG_GetCallFunctionType()
	{
		return _bgCallFunctionType;
	}
	public void BG_ProcessedFunction()
	{
		_bgCallFunctionType = BG_FunctionType.None;
	}
	/// <summary>
	/// Posts a request; it stays until BG_ProcessedFunction or InitBattle clears it.
	/// </summary>
	public void BG_CallFunction(BG_FunctionType func_t)
	{
		_bgCallFunctionType = func_t;
	}
	
	// -- 让BG调用ui的函数管理器 --------------------------------
	
	public bool GetIsSimCombat1000Time()
	{
		return _DoSimCombat1000;
	}
	
	/// <summary>
	/// Marks a bulk simulated-combat run so callers of GetIsSimCombat1000Time can tell it apart
	/// from normal play.
	/// </summary>
	public void SimCombat1000Begin()
	{
		_DoSimCombat1000 = true;
	}
	public void SimCombat1000End()
	{
		_DoSimCombat1000 = false;
	}

    /// <summary>
    /// 求出距离上次调用经过了多少时间
    /// </summary>
    /// <returns></returns>
    public float GetEspTimeLastCall()
    {
        float lastTime;
        // The first call after a reset starts the clock and returns 0. If that call is at
        // Time.time 10.0 and the next at 95.5, the next returns 85.5 and moves the mark to 95.5.
        if (m_lastTime < 0.0f)
        {
            m_lastTime = Time.time;
        }
        lastTime = Time.time - m_lastTime;
        m_lastTime = Time.time;
        return lastTime;
    }


    /// <summary>
    /// Pause is only this flag; many methods below also set or clear it directly.
    /// </summary>
    public void MakeGamePause()
    {
        _IsGamePause = true;
    }
    public void MakeGameContinue()
    {
        _IsGamePause = false;
    }

    /// <summary>
    /// 玩家运行时获得的金币，为的是死了要掉金币，只会运行时计算金币
    /// </summary>
    public void AddRewardRuntime(WealthData data)
    {
        // Unlike AddReward, these amounts take effect at once: gold is counted and granted,
        // diamonds granted, exp applied to the battle avatars; zero amounts and other types are
        // ignored.
        if (data.m_number == 0)
        {
            return;
        }
        switch (data.m_type)
        {
            case WealthData.Type.Gold:
                // Summed so the end screen and statistics can report gold that was already granted
                // during the fight.
                m_runtimeGoldNum += data.m_number;
                DataPool.Player.AddWealth(data, AnalyzeType.CombatIng);
                break;
            case WealthData.Type.Diamond:
                DataPool.Player.AddWealth(data, AnalyzeType.CombatIng);
                break;
            case WealthData.Type.Exp:
                ApplyExpReward(data.m_number);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Deferred rewards; only gold, diamond, exp, bird egg and equipment are kept, and zero amounts
    /// are dropped.
    /// </summary>
    public void AddReward(WealthData wd)
    {
        if (wd.m_number == 0)
        {
            return;
        }
        switch (wd.m_type)
        {
            case WealthData.Type.Gold:
            case WealthData.Type.Diamond:
            case WealthData.Type.Exp:
            case WealthData.Type.BirdEgg:
            case WealthData.Type.Equipment:
                OverlayAddItem(wd, m_rewards);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Accepts any type and amount, including zero.
    /// </summary>
    public void AddFirstReward(WealthData wd)
    {
        OverlayAddItem(wd, m_rewards_first);
    }

    // 叠加道具！这个会合并所有关卡可以完成并且一样的道具，减少UI数据的显示等
    void OverlayAddItem(WealthData wd, List<WealthData> list)
    {
        // 如果这个道具已经有了，就不添加新的，只是叠加
        for (int i = 0; i < list.Count; ++i)
        {
            // Gold and diamond merge on type alone; item, bird egg and equipment also need the
            // same id; exp matches no case, so each exp entry is appended separately.
            bool sameItem = false;
            if (list[i].m_type == wd.m_type)
            {
                switch (wd.m_type)
                {
                    case WealthData.Type.Gold:
                    case WealthData.Type.Diamond:
                        // 这几种东西没有id，而且是唯一的
                        sameItem = true;
                        break;
                    // 普通道具的id必须一样才下一步叠加
                    case WealthData.Type.Item:
                    case WealthData.Type.BirdEgg:
                    case WealthData.Type.Equipment:
                        if (list[i].m_id == wd.m_id)
                        {
                            sameItem = true;
                        }
                        break;
                }
            }
            if (sameItem)
            {
                // A new entry replaces the old one. Gold 100 plus gold 50 becomes one gold 150;
                // item id 3 x2 plus item id 4 x1 gives two entries.
                int newNumber = list[i].m_number + wd.m_number;
                list[i] = new WealthData(wd.m_type, newNumber, wd.m_id);
                return;
            }
        }

        // 如果是一种新道具，就直接添加
        list.Add(wd);
    }

	/// <summary>
	/// Gives exp to each avatar in m_battleAvatarID unless its ID matches the prop entry at an
	/// index listed in m_isPlayerAlive. m_battleAvatarID must be set by InitBattle first.
	/// </summary>
	public void ApplyExpReward(int exp)
	{
		AvatarData avatarTmp  ;
        int playerPropertyUpdate_Battle_IndexTmp ;
		
        for (int i = 0; i < m_battleAvatarID.Count; ++i)
        {
            avatarTmp = DataPool.Instance.playerUnit.GetAvatar(m_battleAvatarID[i]);
			
			bool needContinue = false;
			// Scans the prop entries whose indexes are listed in m_isPlayerAlive for one carrying
			// this avatar's ID.
			for( playerPropertyUpdate_Battle_IndexTmp = 0 ; playerPropertyUpdate_Battle_IndexTmp < PlayerPropertyUpdate.Instance.m_isPlayerAlive.Count ; playerPropertyUpdate_Battle_IndexTmp++ )
			{
				int index = PlayerPropertyUpdate.Instance.m_isPlayerAlive[playerPropertyUpdate_Battle_IndexTmp];
				
				if(PlayerPropertyUpdate.Instance.m_playerPropLst[index].m_basicProp.ID == (int)(avatarTmp.ID))
				{
					needContinue = true;
					break;
				}
			}
			
			if(needContinue)
				continue;
			
			// When AddExp returns true, the current fighter's props (m_battleIdx) are rebuilt and
			// refilled, the background is told, and data is saved.
			if (avatarTmp.AddExp(exp, AnalyzeType.CombatIng))
            {
				// ppv is the live prop object, so the rebuilt values reach the fight without a
				// copy back.
				CPlayerPropValues ppv = PlayerPropertyUpdate.Instance.m_props.m_basicProp;
				FunctionCombat.InitAvatarBasProp(ppv, PlayerPropertyUpdate.Instance.m_battleIdx, this.Battle_type);
				ppv.CurHP = ppv.FinalMaxHP; // 升级之后回满血蓝！！！
				ppv.CurMP = ppv.FinalMaxMP;
				
				BG_CallFunction(BG_FunctionType.AvatarLevelUp); // 让bg处理用的函数
				DataPool.Instance.SaveData();
            }
        }
        
	}

    /// <summary>
    /// 等ui播放撤场时调用！这样一来即便中途断线了，也能让玩家感觉还掉点奖励
    /// </summary>
    public void ApplyAllReward()
    {
        // Exp entries are summed and applied once at the end so each avatar runs AddExp one time
        // rather than once per entry.
        int exp = 0;
        int gold = 0;
        for (int i = 0; i < m_rewards.Count; ++i)
        {
            WealthData d = m_rewards[i];
            switch (d.m_type)
            {
                case WealthData.Type.Gold:
                    gold += d.m_number;
                    DataPool.Player.AddWealth(d, AnalyzeType.Unknow);
                    break;

                case WealthData.Type.Diamond:
                case WealthData.Type.Item:
                case WealthData.Type.BirdEgg:
                case WealthData.Type.Equipment:
                    DataPool.Player.AddWealth(d, AnalyzeType.Unknow);
                    break;

                case WealthData.Type.Exp:
                    exp += d.m_number;
                    break;
            }
        }

        // Can post AvatarLevelUp to the mailbox, replacing a request not yet read.
        ApplyExpReward(exp);
    }

    /// <summary>
    /// Adds to the damage total checked by the UnderDamage star.
    /// </summary>
    public void DmgBy(int dmg)
    {
        m_runtimeDmg += dmg;
    }

    /// <summary>
    /// Clears death and pause, revives the fighter and counts the revive, then tells the background
    /// and the dead dialog.
    /// </summary>
    public void DoRelive()
    {
        m_isCurPlayAvatarDead = false;
        _IsGamePause = false;
        FunctionCombat.PlayerRelive();
        m_reviveNum += 1;

        BG_CallFunction(BG_FunctionType.PlayerRelive); // 让bg处理用的函数
        UI_Manager.GetPanel<UI_DeadDialogPanel>(UI_Manager.PanelType.DeadDialogPanel).ReliveOver();
		
		// Takes the current battle index out of m_isPlayerAlive; ApplyExpReward,
		// ChangeBattleAvatar and the ReviveCount star all read this list.
		PlayerPropertyUpdate.Instance.m_isPlayerAlive.Remove(PlayerPropertyUpdate.Instance.m_battleIdx);
    }
    /// <summary>
    /// 只负责记录下玩家死了，具体复活还是失败等等，交给其他逻辑处理
    /// </summary>
    public void RecordDie()
    {
        // The flag blocks item use and makes an endless run count as not passed.
        m_isCurPlayAvatarDead = true;

        BG_CallFunction(BG_FunctionType.PlayerDie); // 让bg处理用的函数

        // In endless mode a death ends the run after 4 seconds unless the finish sequence has
        // already started.
        if (Singleton<BattleManager>.Instance.Battle_type == CombatType.EndlessCombat)
        {
            DataPool.DelayCallFunction(4.0f, EndlessCombatDieEnd);
        }
    }

    /// <summary>
    /// Delayed target of RecordDie; m_hasShow stops a second finish if a timer already ran one.
    /// </summary>
    public void EndlessCombatDieEnd()
    {
        if (m_hasShow)
        {
            return;
        }
        Singleton<BattleManager>.Instance.EndlessBattleFinishAll();
    }

    /// <summary>
    /// Same effect as MakeGamePause/MakeGameContinue.
    /// </summary>
    public void RecordPauseTrue()
    {
        _IsGamePause = true;
    }
    public void RecordPauseFalse()
    {
        _IsGamePause = false;
    }

    /// <summary>
    /// 通知战斗结果，只接受第一次通知
    /// </summary>
    public void TellCombatResult(CombatResult result)
    {
		// Needs InitBattle to have reset the result to Unknow; otherwise every report is ignored.
		if(AppearBornPlayer != CombatResult.Unknow)
			return ;
        AppearBornPlayer = result;
        m_battleUseTime = (int)GetEspTimeLastCall(); // seconds since the scene was entered

        // A win first tells the background the battle ended and shows the result a second later; a
        // loss shows it at once.
        if (AppearBornPlayer == CombatResult.Win)
        {
            BG_CallFunction(BG_FunctionType.EndBattle);
            EventTimer.Create(1.0f, ShowCombatResult);
        }
        else
        {
            // 如果不是1就代表输了直接显示结果就行
            ShowCombatResult();
        }
    }

    /// <summary>
    /// Where the small-background simulator is used, it is turned off before any drama or result
    /// panel appears.
    /// </summary>
    public void ShowCombatResult()
    {
        if (!m_useBigBGBattle)
        {
            SingletonBehaviour<BattleSim>.Instance.gameObject.SetActive(false);
        }


        // 判断能不能做统计了
        List<SheetManager.DramaRow> dramaRowList = null;
        // Level ID 0 means no level is set, so no closing-drama lookup is done.
        if (m_curLevelID != 0)
        {
            dramaRowList = SheetManager.Drama.FindByBarrierId_BarrierDiff_ChapterProgressFlag(m_curLevelID, (int)m_curFoePointDiff, 2);
        }

        // Only a win with closing-drama rows plays it; DramaShowEnd then calls
        // TellCombatEndDramaAndEnd.
        if (AppearBornPlayer == CombatResult.Win && dramaRowList != null && dramaRowList.Count > 0)
        {
            DramaShowBegin(2);
            return;
        }
        // 如果没有后置剧情就直接跳过
        m_dramaShowState = 2;
        // Finishes at once when no closing drama plays.
        TellCombatEndDramaAndEnd();
    }

    /// <summary>
    /// Settles the battle: computes stars and first-clear drops on a win, saves, grants rewards,
    /// reports statistics, clears the buffers and opens the win or fail panel.
    /// </summary>
    public void TellCombatEndDramaAndEnd()
    {
        // Stays paused; the result panel takes over.
        _IsGamePause = true;

        List<int> starIds = new List<int>();

        // 通知战斗UI，战斗结束
        switch (AppearBornPlayer)
        {
            case CombatResult.Win:
				// 记录玩家战胜过了这个关卡！
				DataPool.Instance.m_isLastLevelFailed = false;
				m_iPassBattle = 1; // the scene leaves the finishing slow motion for the result

                // 计算本关获得的星星
                List<SheetManager.LevelsStarRow> starRows = SheetManager.LevelsStar.FindByLevelID(m_curLevelID);
                // Each star row names its rule in requseLandScore and its limit in score; the
                // row's levelID is what is recorded when the star is earned.
                for (int s = 0; s < starRows.Count; ++s)
                {
                    bool gotStar = false;
                    switch ((LevelData.StarType)starRows[s].requseLandScore)
                    {
                        case LevelData.StarType.PassLevel:
                            gotStar = true;
                            break;
                        case LevelData.StarType.PassTime:
                            gotStar = m_battleUseTime <= starRows[s].score;
                            break;
                        case LevelData.StarType.UnderDamage:
                            gotStar = m_runtimeDmg <= starRows[s].score;
                            break;
                        case LevelData.StarType.ReviveCount:
                            // Compared against the count of entries in m_isPlayerAlive.
                            gotStar = PlayerPropertyUpdate.Instance.m_isPlayerAlive.Count <= starRows[s].score;
                            break;
                        case LevelData.StarType.ClearAll:
                            // Earned only when every spawned foe has been removed from
                            // m_lastLevelFoeIDs.
                            gotStar = m_lastLevelFoeIDs.Count == 0;
                            break;
                    }
                    if (gotStar)
                    {
                        starIds.Add(starRows[s].levelID);
                    }
                }

                // Level data is fetched or created after this honor update, so the stars recorded
                // below aren't yet stored when it runs.
                DataPool.Player.TotalHonorNumChange();

                LevelData ld;
                // On a first clear a fresh LevelData is made and each FirstDropItems row is rolled
                // once; the drops go to both reward lists, with AddReward keeping only its own
                // types.
                if (DataPool.Player.CheckLevelIsPassed(m_curLevelID))
                {
                    ld = DataPool.Player.GetLevelData(m_curLevelID);
                }
                else
                {
                    ld = new LevelData();
                    ld.m_id = m_curLevelID;
                    List<int> fdl = new List<int>();
                    List<SheetManager.FirstDropItemsRow> fdil = SheetManager.FirstDropItems.FindByLevelID(m_curLevelID);
                    for (int t = 0; t < fdil.Count; ++t)
                    {
                        fdl.Add(fdil[t].DropID);
                        // RandomDrop may give null, which the inner loop skips.
                        List<WealthData> firstDrops = CommonFunc.RandomDrop(fdil[t].DropID);
                        for (int d = 0; firstDrops != null && d < firstDrops.Count; ++d)
                        {
                            AddFirstReward(firstDrops[d]);
                            AddReward(firstDrops[d]);
                        }
                    }

                    ld.m_firstDropEnemies = fdl;
                    DataPool.Player.m_passedLevels.Add(ld);
                }

                // Merges stars with earlier clears without duplicates: stored [1] plus new [1,2]
                // gives [1,2].
                for (int i = 0; i < starIds.Count; ++i)
                {
                    if (!ld.m_starsID.Contains(starIds[i]))
                    {
                        ld.m_starsID.Add(starIds[i]);
                    }
                }


                DataPool.Instance.LastFightFPID = m_curLevelID;
                DataPool.Instance.LastFightFPDiff = (int)m_curFoePointDiff;

				StatisticsManager.onEvent("PassLv_" + m_curLevelID);

                break;

            case CombatResult.Lose:
				// 记录玩家本关失败了
                DataPool.Instance.m_isLastLevelFailed = true;
                break;
        }

        // Posted before ApplyAllReward, which may overwrite it with AvatarLevelUp.
        BG_CallFunction(BG_FunctionType.ShowBattleResultMenu);
		
        // 记录战斗结束了
        DataPool.Instance.m_isOnBattleScene = false;
        // Saved before ApplyAllReward runs below.
        DataPool.Instance.SavePlayerData();

        DataPool.Player.TotalKillMostorChange();
        // Grants the deferred rewards; the clears below stop them from being granted twice.
        ApplyAllReward();

        StatisticsManager.finishLevel(0, m_killMonsterIDs.Count, m_curLevelID, 0, m_runtimeGoldNum, m_battleUseTime, AppearBornPlayer == CombatResult.Win ? 1 : 0, m_battleAvatarID);

        // Runtime gold was already granted by AddRewardRuntime; only its counter is reset.
        m_rewards.Clear();
        m_runtimeGoldNum = 0;
        m_rewards_first.Clear();
        EdDlgHasOpen = false;

        // The panel is switched to before Init is called on it.
        if (AppearBornPlayer == CombatResult.Win)
        {
            UI_Manager.ChangePanel(UI_Manager.PanelType.LevelSuccessPanel);
            UI_Manager.GetPanel<UI_LevelSuccessPanel>(UI_Manager.PanelType.LevelSuccessPanel).Init(m_curLevelID, starIds);
        }
        else
        {
            UI_Manager.ChangePanel(UI_Manager.PanelType.LevelFailPanel);
            UI_Manager.GetPanel<UI_LevelFailPanel>(UI_Manager.PanelType.LevelFailPanel).Init(m_curLevelID);
        }
    }

    /// <summary>
    /// 为了剧情战斗进入添加的函数，可以调用加载LOAD场景
    /// </summary>
    /// <param name="ids"></param>
    public void EnterDramaBattle(List<int> ids, int levelID, CombatFoePointDiff spDiff = CombatFoePointDiff.Easy)
    {
        // Set before InitAvatarList, which is given this type.
        Battle_type = CombatType.DrameCombat;

        // The three choice lists receive the IDs before InitBattle strips zeros from them, so they
        // may still hold zeros.
        DataPool.Player.ChoicePlayAvatarIDs.Clear();
        DataPool.Player.ChoiceLimitAvatarIDs.Clear();
        DataPool.Player.ChoiceBossAvatarIDs.Clear();
        DataPool.Player.ChoicePlayAvatarIDs.AddRange(ids);
        DataPool.Player.ChoiceLimitAvatarIDs.AddRange(ids);
        DataPool.Player.ChoiceBossAvatarIDs.AddRange(ids);

        PlayerPropertyUpdate.Instance.InitAvatarList(Battle_type);

        // InitBattle zeros the level ID and difficulty, so both are set only after it.
        InitBattle(ids, false);

        // 记录下这关是什么
        m_curLevelID = levelID;
        // The difficulty's int value is the key used for foe, drama and star sheet lookups.
        m_curFoePointDiff = spDiff;

        // 记录下关卡怪物id
        List<SheetManager.FoeRushRow> frl = SheetManager.FoeRush.FindByID_Diff(m_curLevelID, (int)m_curFoePointDiff);
        // Each row adds its foe foeCount times: rows (foe 7 x3) and (foe 9 x1) give [7,7,7,9] in
        // both lists.
        for (int i = 0; i < frl.Count; ++i)
        {
            for (int j = 0; j < frl[i].foeCount; ++j)
            {
                m_initLstLvlFoeIDs.Add(frl[i].foeID);
                m_lastLevelFoeIDs.Add(frl[i].foeID);
            }
        }

        // Needs a Levels row for levelID; the music and scene resource come from it.
        AudioManager.Play(SheetManager.Levels.FindByID(m_curLevelID).bgMusic);
        GameGlobalInfo.m_scene1 = SheetManager.Levels.FindByID(m_curLevelID).loadSceneResource;

        StatisticsManager.startLevel(levelID);

        // The scene switch follows all state setup, so the battle scene starts with it in place.
        PreloadSceneData pdd = new PreloadSceneData(5, null);
        SceneSwitch.Instance.ChangeScene(pdd);
    }


    /// <summary>
    /// 必须调用战斗场景切换，否则就变成Loading了！
    /// 为了战斗场景专门使用的，使玩家能先赢得战斗，在跳转场景
    /// </summary>
    /// <returns>为真等待场景切换，否则继续</returns>
    public bool EnterBattleLoadSceneDone()
    {
        // Returns what the background's entry call reports and keeps it; InitBattle's default is
        // true until this runs.
        m_useBigBGBattle = BattleBGInterface.BG_EnterBattleScene();

        return m_useBigBGBattle;
    }

    /// <summary>
    /// 为了战斗初始化，时间都从0开始算
    /// 应该把所有关于这些时间的量都初始化出来！！
    /// </summary>
    /// <param name="ids"></param>
    void InitBattle(List<int> ids, bool istry)
    {
        // Resets every per-battle value. Enter methods call it before setting the level, since it
        // zeros the level ID.
        m_lastTime = -1.0f;
        AppearBornPlayer = CombatResult.Unknow;
        m_iPassBattle = 0;
        _bgCallFunctionType = BG_FunctionType.None;
        m_battleUseTime = 0;
        _IsGamePause = false;
        m_isCurPlayAvatarDead = false;
        m_isTryBattle = istry;

        m_XItemUseComboNo = 0;
        m_hpItemUseNum = 0;
        m_mpItemUseNum = 0;
        m_rageItemUseNum = 0;
        m_dramaShowState = 0;
        // Copies the current HP, MP and rage item counts so the HUD starts correct.
        UpdateXItemNum();

        m_curLevelID = 0;
        m_curFoePointDiff = CombatFoePointDiff.Unknow;

        // Removes zeros in place, stepping i back after each removal: [0,3,0,5] becomes [3,5]. The
        // caller's list is changed.
        for (int i = 0; i < ids.Count; ++i)
        {
            if (ids[i] == 0)
            {
                ids.RemoveAt(i);
                i--;
            }
        }

        m_battleAvatarID = ids; // 初始化需要战斗的捕将

        // A trial fights with the first remaining ID, so the list needs at least one nonzero
        // entry; otherwise the current prop's avatar is used.
        if (istry)
        {
            m_curPlayAvatarID = ids[0]; // 试玩规定战第一个
        }
        else
        {
            m_curPlayAvatarID = PlayerPropertyUpdate.Instance.m_props.m_basicProp.ID;
        }

        m_reviveNum = 0;
        m_hasShow = false;
        m_isHasShowMidDram = false;
        _DoSimCombat1000 = false;
        _showDramaType = -1;
        // Default until EnterBattleLoadSceneDone reports the real mode.
        m_useBigBGBattle = true;
        // Timestamp of battle start, read by other code through _curBattleTime.
        _curBattleTime = CommonFunc.GetTimeStamp();

        m_runtimeDmg = 0;
        m_initLstLvlFoeIDs.Clear();
        m_killMonsterIDs.Clear();
        m_lastLevelFoeIDs.Clear();

        SingletonBehaviour<DataPool>.Instance.m_isOnBattleScene = true;
        isBattle = true;
        AudioManager.StopMusic(1);
        SingletonBehaviour<UI_ScreenMask>.Instance.enabled = false;
    }

    /// <summary>
    /// 当前杀掉一个怪！
    /// </summary>
    /// <param name="foeID"></param>
    public void TellKillOneFoe(int foeID)
    {
        // 剧情
        if (Battle_type == CombatType.DrameCombat)
        {
            // Each kill is recorded; the count goes to finishLevel statistics.
            m_killMonsterIDs.Add(foeID);

            // List.Remove drops one matching entry, so a foe ID spawned three times needs three
            // kills.
            if (m_lastLevelFoeIDs.Contains(foeID))
            {
                m_lastLevelFoeIDs.Remove(foeID);
            }

            // The level is won when its last foe dies (the foe's drops are picked up in the scene).
            if (m_initLstLvlFoeIDs.Count > 0 && CheckBattleIsEnd())
            {
                // A level that spawned no foes never wins this way.
                TellCombatResult(CombatResult.Win);
            }
        }
        // 跑酷
        else if (Battle_type == CombatType.EndlessCombat)
        {
            // Needs an EnemyProp row for the foe ID.
            m_totalDmg += SheetManager.EnemyProp.FindByID(foeID).BaseWorth;
        }
    }

    /// <summary>
    /// True once every spawned foe has been removed, and also when none were spawned.
    /// </summary>
    public bool CheckBattleIsEnd()
    {
        return m_lastLevelFoeIDs.Count == 0;
    }

    public void DramaShowBegin(int type)
    {
        _IsGamePause = true;
        // Type 1 marks the mid-battle drama as shown; type 2 is the closing drama from
        // ShowCombatResult.
        if (type == 1)
        {
            m_isHasShowMidDram = true;
        }
        // With the small-background simulator, it is hidden for the drama.
        if (!m_useBigBGBattle)
        {
            SingletonBehaviour<BattleSim>.Instance.gameObject.SetActive(false);
        }

        // Kept so DramaShowEnd knows whether to resume the fight or end the battle.
        _showDramaType = type;

        m_dramaShowState = 1;

        UI_DramaSystem.OpenDramaSystemDialog(m_curLevelID, (int)m_curFoePointDiff, type);
    }

    public void DramaShowEnd()
    {
        _IsGamePause = false;
        // With the big background the background is told the drama ended; otherwise the simulator
        // returns, except after the closing drama.
        if (m_useBigBGBattle)
        {
            BG_CallFunction(BG_FunctionType.EndDramaShow);
            m_dramaShowState = 2;
        }
        else if (_showDramaType != 2)
        {
            SingletonBehaviour<BattleSim>.Instance.gameObject.SetActive(true);
        }
        // The closing drama leads straight to the result; _showDramaType is reset afterward either
        // way.
        if (_showDramaType == 2)
        {
            TellCombatEndDramaAndEnd();
        }
        _showDramaType = -1;
    }
	
    /// <summary>
    /// Diamond price for one HP purchase of 5 items, checked and charged in the buy dialog.
    /// </summary>
    public int GetBuyHPItemTake()
    {
        return 20;
    }

    /// <summary>
    /// 这个函数是处理道具的，主要是如果道具不够自动购买了，购买之后还需要回调同名函数
    /// 只有当使用成功的时候才返回true
    /// </summary>
    public bool UseHPItem()
    {
        // A dead fighter can't use items.
        if (m_isCurPlayAvatarDead)
        {
            return false;
        }

        // The live prop object; writing CurHP changes the fighter directly.
        CPlayerPropValues propValue = PlayerPropertyUpdate.Instance.m_props.m_basicProp;

        bool usedOk = false;

        // With no items it pauses and offers a purchase, and reports false; the purchase itself
        // runs in the dialog's callbacks.
        if ((int)SingletonBehaviour<DataPool>.Instance.playerUnit.HPItem <= 0)
        {
            _IsGamePause = true;
			SheetManager.ItemRow iRow = SheetManager.Item.FindByID(1);
			
            UI_DialogComplex dlgc = UI_DialogComplex.Show(CommonFunc.getCN("BuyTipsHPItem"), iRow.Desc, iRow.Name, string.Format("{0}:x{1}", iRow.Name, 5), CommonFunc.getCN("NeedTake"), UI_DialogComplex.CurrencyType.Diamond, GetBuyHPItemTake().ToString(), UI_DialogComplex.ButtonType.YesNo, true);
            dlgc.YesLabel = CommonFunc.getCN("Buy");
            // With enough diamonds it charges GetBuyHPItemTake and runs BuyHPItemDone, which
            // closes the dialog and unpauses.
            dlgc.YesCallback = () =>
            {
                if ((int)DataPool.Player.RMB < GetBuyHPItemTake())
                {
                }
                else
                {
                    DataPool.Player.AddRMB(-1 * GetBuyHPItemTake(), AnalyzeType.BuyHPItem);
                    BuyHPItemDone();
                }
            };
            // Declining closes this dialog and resumes the fight.
            dlgc.NoCallback = () =>
            {
                UI_DialogComplex.Hide(dlgc);
                _IsGamePause = false;
            };
        }
        else if (propValue.CurHP < propValue.FinalMaxHP)
        {
            // An item is spent only when HP is below max; at full HP nothing is consumed and false
            // is returned.
            usedOk = true;
            SingletonBehaviour<DataPool>.Instance.playerUnit.AddHPItem(-1, AnalyzeType.UseXItem);
            propValue.CurHP = propValue.FinalMaxHP;
            BG_CallFunction(BG_FunctionType.UseXItemDone);
            UpdateXItemNum();
        }
        return usedOk;
    }

    /// <summary>
    /// Closes the current dialog, adds the 5 items, resumes, refreshes counts and tells the
    /// background.
    /// </summary>
    public void BuyHPItemDone()
    {
        UI_DialogComplex.Hide(UI_DialogComplex.Me);
        SingletonBehaviour<DataPool>.Instance.playerUnit.AddHPItem(5, AnalyzeType.RMBBuy);
        _IsGamePause = false;
        UpdateXItemNum();
        BG_CallFunction(BG_FunctionType.UseXItemDone);
    }

    public void BuyMPItemDone()
    {
        UI_DialogComplex.Hide(UI_DialogComplex.Me);
        SingletonBehaviour<DataPool>.Instance.playerUnit.AddMPItem(5, AnalyzeType.RMBBuy);
        _IsGamePause = false;
        UpdateXItemNum();
        BG_CallFunction(BG_FunctionType.UseXItemDone);
    }

    /// <summary>
    /// Leaves items unchanged; resumes and refreshes counts as a completed purchase does.
    /// </summary>
    public void BuyXItemFailed()
    {
        _IsGamePause = false;
        UpdateXItemNum();
        BG_CallFunction(BG_FunctionType.UseXItemDone);
    }

    /// <summary>
    /// Diamond price for one MP purchase of 5 items.
    /// </summary>
    public int GetBuyMPItemTake()
    {
        return 20;
    }

    /// <summary>
    /// 这个函数是处理道具的，主要是如果道具不够自动购买了，购买之后还需要回调同名函数
    /// 只有当使用成功的时候才返回true
    /// </summary>
    public bool UseMPItem()
    {
        // Same flow as UseHPItem, for MP items and item row 2.
        if (m_isCurPlayAvatarDead)
        {
            return false;
        }

        CPlayerPropValues propValue = PlayerPropertyUpdate.Instance.m_props.m_basicProp;
        bool usedOk = false;
        if ((int)SingletonBehaviour<DataPool>.Instance.playerUnit.MPItem <= 0)
        {
            _IsGamePause = true;
			SheetManager.ItemRow iRow = SheetManager.Item.FindByID(2);
			
            UI_DialogComplex dlgc = UI_DialogComplex.Show(CommonFunc.getCN("BuyTipsMPItem"), iRow.Desc, iRow.Name, string.Format("{0}:x{1}", iRow.Name, 5), CommonFunc.getCN("NeedTake"), UI_DialogComplex.CurrencyType.Diamond, GetBuyMPItemTake().ToString(), UI_DialogComplex.ButtonType.YesNo, true);
            dlgc.YesLabel = CommonFunc.getCN("Buy");
            dlgc.YesCallback = () =>
            {
                if ((int)DataPool.Player.RMB < GetBuyMPItemTake())
                {
                }
                else
                {
                    DataPool.Player.AddRMB(-1 * GetBuyMPItemTake(), AnalyzeType.BuyMPItem);
                    BuyMPItemDone();
                }
            };
            dlgc.NoCallback = () =>
            {
                UI_DialogComplex.Hide(dlgc);
                _IsGamePause = false;
            };
        }
        else if (propValue.CurMP < propValue.FinalMaxMP)
        {
            // Spent only when MP is below max.
            usedOk = true;
            SingletonBehaviour<DataPool>.Instance.playerUnit.AddMPItem(-1, AnalyzeType.UseXItem);
            propValue.CurMP = propValue.FinalMaxMP;
            UpdateXItemNum();
            BG_CallFunction(BG_FunctionType.UseXItemDone);
        }
        return usedOk;
    }

    public bool UseRageItem()
    {
        return false;
    }

    /// <summary>
    /// Despite the names, these hold inventory counts read from the player unit.
    /// </summary>
    void UpdateXItemNum()
    {
        m_hpItemUseNum = (int)SingletonBehaviour<DataPool>.Instance.playerUnit.HPItem;
        m_mpItemUseNum = (int)SingletonBehaviour<DataPool>.Instance.playerUnit.MPItem;
        m_rageItemUseNum = (int)SingletonBehaviour<DataPool>.Instance.playerUnit.RageItem;
    }

    public void EnterTryBattle(List<int> ids)
    {
    }

    #region 跑酷关
    public void EnterEndlessBattle(List<int> ids, int _foePointId)
    {
    }
    public float EndlessBattleEfficiencyPointMul()
    {
        float efficiemcyPointMul = 0.0f;

        return efficiemcyPointMul;
    }

    /// <summary>
    /// 告诉manager当前累计伤害是xx
    /// </summary>
    /// <param name="dmg"></param>
    public void EndlessBattleFinishOneBatch(int dmg)
    {
        // Takes the cumulative total rather than adding to it.
        m_nowTotalDmg = dmg;
    }

    /// <summary>
    /// Marks the target as reached, then shows a 5-second timer whose end calls
    /// EndlessBattleFinishAll; m_hasShow makes repeats no-ops.
    /// </summary>
    public void EndlessBattleFinishAllBatch()
    {
        if (m_hasShow)
        {
            return;
        }

        m_nowTotalDmg = m_totalNeedDmg;
        m_hasShow = true;

        // The timer text comes from ShowCombatWinTimeTickOneTick on each tick.
        UI_HintTimer uia = UI_HintTimer.Show(5.0f, ShowCombatWinTimeTickOneTick, EndlessBattleFinishAll);
        uia.transform.localPosition = Vector3.up * 250.0f;
    }

    /// <summary>
    /// 跑酷时间到了该弹出适当的结算面板了。
    /// </summary>
    public void EndlessBattleTimesUp()
    {
        // Same timer as a completed run, but damage is left as is, so the pass test decides.
        if (m_hasShow)
        {
            return;
        }

        m_hasShow = true;
        UI_HintTimer uia = UI_HintTimer.Show(5.0f, ShowCombatWinTimeTickOneTick, EndlessBattleFinishAll);
        uia.transform.localPosition = Vector3.up * 250.0f;
    }

    /// <summary>
    /// Seconds are truncated: 4.7 shows as 4.
    /// </summary>
    string ShowCombatWinTimeTickOneTick(float time)
    {
        return string.Format(CommonFunc.getCN("LeaveLevelTimer"), (int)time);
    }

    /// <summary>
    /// Ends an endless or boss run: a trial only grants rewards; otherwise the statistics panel
    /// (except boss type) is shown, rewards granted and data saved. The buffers are cleared either
    /// way.
    /// </summary>
    public void EndlessBattleFinishAll()
    {
        m_hasShow = true;

        if (m_isTryBattle)
        {
            // 试玩战斗结束了，只发放奖励
            ApplyAllReward();
        }
        else
        {
            // 显示结算界面
            List<WealthData> list = new List<WealthData>(m_rewards);
            // A copy for display; runtime gold is appended as one gold entry because it was
            // granted during the run.
            if (m_runtimeGoldNum != 0)
            {
                list.Add(new WealthData(WealthData.Type.Gold, m_runtimeGoldNum, 0));
            }

            if (Battle_type != CombatType.BossCombat)
            {
                // 正常关卡
                bool isThisPass = false;

                // Passing needs the damage target reached and the fighter alive: 900 of 1000
                // fails, 1000 of 1000 passes.
                if (m_nowTotalDmg >= m_totalNeedDmg && !m_isCurPlayAvatarDead)
                {
                    isThisPass = true;

                    EndlessLevelData eld = DataPool.Player.GetEndlessLevelData(m_curFoePointId);
                    eld.m_haveWon = true;
                }

                UI_Manager.GetPanel<UI_BattleStatisticsPanel>(UI_Manager.PanelType.BattleStatisticsPanel).Set(isThisPass, list);
                UI_Manager.ChangePanel(UI_Manager.PanelType.BattleStatisticsPanel);
            }

            BG_CallFunction(BG_FunctionType.ShowBattleResultMenu);
		
            // 记录战斗结束了
            DataPool.Instance.m_isOnBattleScene = false;

            // Grants only the deferred list; the display list's runtime gold entry is not granted
            // again.
            ApplyAllReward();
            DataPool.Instance.SavePlayerData();
            DataPool.Player.TotalKillMostorChange();
        }

        m_rewards.Clear();
        m_runtimeGoldNum = 0;
        m_rewards_first.Clear();
    }

    #endregion

    #region 横版关卡

    public void EnterBossBattle(List<int> ids, int id)
    {
    }

    #endregion

    // 更换了试玩角色！记得保证能更换，这个函数不负责通知界面！请使用者自行通知
    public void ChangeBattleAvatar(int reqAvatarID)
    {
        // The argument is an index into m_playerPropLst and becomes m_battleIdx; indexes listed in
        // m_isPlayerAlive are refused.
        if (PlayerPropertyUpdate.Instance.m_isPlayerAlive.Contains(reqAvatarID))
        {
            return;
        }

        PlayerPropertyUpdate.Instance.m_battleIdx = reqAvatarID;
        PlayerPropertyUpdate.Instance.m_props = PlayerPropertyUpdate.Instance.m_playerPropLst[reqAvatarID];
        // The avatar ID is read from the chosen prop entry, not taken from the argument.
        m_curPlayAvatarID = PlayerPropertyUpdate.Instance.m_props.m_basicProp.ID;
    }

    // ++ 捕获战添加！
    public void AddTryAvatar(int avatarID, bool isSetToMax = true)
    {
        // Saves before anything is changed, so the stored data still reflects the unboosted state.
        SingletonBehaviour<DataPool>.Instance.SavePlayerData();


        // Set before the SaveTry* calls, which act only when their argument equals tryAvatarID.
        tryAvatarID = avatarID;

        // The snapshot is taken once per trial; calls after the flag is set keep the first
        // snapshot.
        if (!DataPool.Player.m_cacheTryData.isClickedBeginTryBtn)
        {
            SaveTryAvatar(avatarID);
            SaveTryWing(avatarID);
            SaveTryWeapon(avatarID);

            SaveTrySkills(avatarID);
        }

        AvatarData currAvatar = null;
        currAvatar = DataPool.Player.GetAvatar(avatarID);
        if (currAvatar == null)
        {
            DataPool.Player.AddNewAvatar(avatarID); // 这是新加的捕将
        }
        // A newly added avatar is marked as a trial; an owned avatar keeps its existing flag.
        DataPool.Player.GetAvatar(avatarID).isTryAvatar = (currAvatar == null) || currAvatar.isTryAvatar;

        if (isSetToMax)
        {
            SetAvatarToAllMax(avatarID);
        }

        DataPool.Player.m_cacheTryData.isClickedBeginTryBtn = true;
    }

    /// <summary>
    /// Weapon and wing arrays are indexed by avatar ID minus one: avatar 1 uses slot 0.
    /// </summary>
    public void SaveTryWeapon(int itemID)
    {
        if (itemID != tryAvatarID)
        {
            return;
        }
        if (itemID <= 0)
        {
            return;
        }
        DataPool.Player.m_cacheTryData.m_normalWeapon = DataPool.Player.m_nomalWeaponLevel[itemID - 1];
        DataPool.Player.m_cacheTryData.m_moneyWeapon = DataPool.Player.m_moneyWeaponLevel[itemID - 1];
    }

    public void SaveTryWing(int itemID)
    {
        if (itemID != tryAvatarID)
        {
            return;
        }
        if (itemID <= 0)
        {
            return;
        }
        // Restored into m_wingsLevel by RemoveTryAvatar.
        DataPool.Player.m_cacheTryData.m_wingsLv = DataPool.Player.m_wingsLevel[itemID - 1];
    }

    /// <summary>
    /// Level 1 in the snapshot makes RemoveTryAvatar keep the avatar at level 1 instead of deleting
    /// it.
    /// </summary>
    public void SaveUnlockedTryAvatar(int avatarID)
    {
        if (avatarID != tryAvatarID)
        {
            return;
        }
        if (avatarID <= 0)
        {
            return;
        }
        DataPool.Player.m_cacheTryData.m_avatarID = avatarID;
        DataPool.Player.m_cacheTryData.TryPlayerLevel = 1;
    }

    /// <summary>
    /// Level 0 is stored when the player doesn't own the avatar; RemoveTryAvatar deletes the avatar
    /// in that case.
    /// </summary>
    public void SaveTryAvatar(int itemID)
    {
        if (itemID != tryAvatarID)
        {
            return;
        }
        if (itemID <= 0)
        {
            return;
        }
        AvatarData currAvatar = null;
        currAvatar = DataPool.Player.GetAvatar(itemID);
        DataPool.Player.m_cacheTryData.m_avatarID = itemID;
        DataPool.Player.m_cacheTryData.TryPlayerLevel = (currAvatar == null) ? 0 : (int)currAvatar.Level;
    }

    /// <summary>
    /// Snapshots skill ID, level and unlock state in the SkillProp sheet order; RemoveTryAvatar
    /// restores by the same position.
    /// </summary>
    public void SaveTrySkills(int itemID)
    {
        if (itemID != tryAvatarID)
        {
            return;
        }
        if (itemID <= 0)
        {
            return;
        }
        // 需要将技能数据保存出来
        List<SheetManager.SkillPropRow> skillProps = SheetManager.SkillProp.FindByAvatarID(itemID);

        // Cleared first so a new snapshot replaces the old one rather than adding to it.
        DataPool.Player.m_cacheTryData.m_trialSkillList.Clear();
        for (int i = 0; i < skillProps.Count; i++)
        {
            // Needs every sheet skill to exist in avatarSkills; a missing one makes Find return
            // null and the next line throws.
            SkillData skillDataTemp = SingletonBehaviour<DataPool>.Instance.playerUnit.avatarSkills.Find((SkillData a) => { return (a.skillID == skillProps[i].SpellID); });
            SkillData curSkillData = new SkillData();
            curSkillData.skillID = skillDataTemp.skillID;
            curSkillData.skillLevel = skillDataTemp.skillLevel;
            curSkillData.IsUnlock = skillDataTemp.IsUnlock;

            DataPool.Player.m_cacheTryData.m_trialSkillList.Add(curSkillData);
        }
    }


    // ++ 捕获战解锁技能check **********

    public void AddTryAvatarWithSkillUnlocked(int avatarID)
    {
        // Adds the trial without maxing stats, then unlocks every skill of the avatar.
        AddTryAvatar(avatarID, false);

        // 需要把这个捕将所有技能都打开
        List<SheetManager.SkillPropRow> skillProps = SheetManager.SkillProp.FindByAvatarID(avatarID); // 这个捕将所有的技能
        for (int j = 0; j < skillProps.Count; j++)
        {
            SkillData skillData2TmpFind = SingletonBehaviour<DataPool>.Instance.playerUnit.avatarSkills.Find((SkillData a) => { return (a.skillID == skillProps[j].SpellID); });

            skillData2TmpFind.IsUnlock = true;

            // Skills flagged IsSpell are set to level 1; the others keep their level.
            skillData2TmpFind.skillLevel = skillProps[j].IsSpell ? 1 : skillData2TmpFind.skillLevel;
        }
    }

    /// <summary>
    /// Raises the avatar, wings, both weapons and its IsSpell skills to the maximum levels; all of
    /// its skills are unlocked.
    /// </summary>
    public void SetAvatarToAllMax(int avatarID)
    {
        AvatarData targetAvatar = DataPool.Player.GetAvatar(avatarID);
        targetAvatar.Level = (EncryptInt32)AvatarData.GetMaxLevel();
		SheetManager.WingsRow row_wings = SheetManager.Wings.FindByAvatarID_Level(avatarID, DataPool.wingMaxLevel);
        targetAvatar.m_equipWingsID = row_wings.iID;
        targetAvatar.m_equipWingsLevel = DataPool.wingMaxLevel;
        // Same ID-minus-one slots that SaveTryWeapon and SaveTryWing snapshot.
        DataPool.Player.m_wingsLevel[avatarID - 1] = DataPool.wingMaxLevel;
        DataPool.Player.m_nomalWeaponLevel[avatarID - 1] = DataPool.weaponMaxLevel;
        DataPool.Player.m_moneyWeaponLevel[avatarID - 1] = DataPool.weaponMaxLevel;
		
		List<SheetManager.SkillPropRow> skillProps = SheetManager.SkillProp.FindByAvatarID(avatarID);
        // The skill cap comes from the Others sheet row "SkillMaxLevel".
        int skillLvMax = SheetManager.Others.FindByName("SkillMaxLevel").BaseValueNum;
        for (int j = 0; j < skillProps.Count; j++)
        {
            SkillData sd = SingletonBehaviour<DataPool>.Instance.playerUnit.avatarSkills.Find((SkillData a) => { return (a.skillID == skillProps[j].SpellID); });
            sd.IsUnlock = true;
            sd.skillLevel = skillProps[j].IsSpell ? skillLvMax : sd.skillLevel;
        }


    }
	
    /// <summary>
    /// Undoes AddTryAvatar from the snapshot, only when a trial has begun and a trial avatar ID is
    /// stored.
    /// </summary>
    public void RemoveTryAvatar()
    {
        // Without a begun trial the snapshot may be stale, so nothing is restored.
        if (!DataPool.Player.m_cacheTryData.isClickedBeginTryBtn)
        {
            return;
        }
        if (DataPool.Player.m_cacheTryData.m_avatarID <= 0)
        {
            return;
        }
        int tmpAvatarID = DataPool.Player.m_cacheTryData.m_avatarID;
        AvatarData temAvatar = null;
        temAvatar = DataPool.Player.GetAvatar(tmpAvatarID);

        if (temAvatar != null)
        {
            temAvatar.isTryAvatar = false;
            // Snapshot level 0 means the avatar wasn't owned, so it is removed; otherwise its old
            // level returns.
            if (DataPool.Player.m_cacheTryData.TryPlayerLevel <= 0)
            {
                DataPool.Player.RemoveAvatar(tmpAvatarID);
            }
            else
            {
                temAvatar.Level = (EncryptInt32)DataPool.Player.m_cacheTryData.TryPlayerLevel;
            }
        }
        // Equipment levels are restored even when the avatar was removed.
        DataPool.Player.m_wingsLevel[tmpAvatarID - 1] = DataPool.Player.m_cacheTryData.m_wingsLv;
        DataPool.Player.m_nomalWeaponLevel[tmpAvatarID - 1] = DataPool.Player.m_cacheTryData.m_normalWeapon;
        DataPool.Player.m_moneyWeaponLevel[tmpAvatarID - 1] = DataPool.Player.m_cacheTryData.m_moneyWeapon;

        List<SheetManager.SkillPropRow> skillProps = SheetManager.SkillProp.FindByAvatarID(tmpAvatarID);
        for (int j = 0; j < skillProps.Count; j++)
        {
            SkillData skillData3TemFind = SingletonBehaviour<DataPool>.Instance.playerUnit.avatarSkills.Find((SkillData a) => { return (a.skillID == skillProps[j].SpellID); });
            // The snapshot is read by position j, so it must have at least as many entries as the
            // sheet returns now.
            skillData3TemFind.IsUnlock = DataPool.Player.m_cacheTryData.m_trialSkillList[j].IsUnlock;
            skillData3TemFind.skillLevel = DataPool.Player.m_cacheTryData.m_trialSkillList[j].skillLevel;

            // 如果技能没有解锁，需要单独记录！
            if (!skillData3TemFind.IsUnlock)
            {
                // A skill locked by the restore is unlocked again if it is recorded for this
                // avatar in m_tryBattleNeedSaveAvatarData.
                SetTryBattleNeedSaveSkillData(tmpAvatarID, skillData3TemFind);
            }
        }

        // Clearing these ends the trial, so later SaveTry* calls and RemoveTryAvatar do nothing.
        tryAvatarID = -1;
        DataPool.Player.m_cacheTryData.isClickedBeginTryBtn = false;
        DataPool.Player.m_cacheTryData.m_avatarID = -1;
    }

    /// <summary>
    /// Changes skillData only when the avatar has an entry listing this skill ID.
    /// </summary>
    private void SetTryBattleNeedSaveSkillData(int avatarID, SkillData skillData)
    {
        if (m_tryBattleNeedSaveAvatarData.ContainsKey(avatarID))
        {
            if (m_tryBattleNeedSaveAvatarData[avatarID].m_unlockedSkillID.Contains(skillData.skillID))
            {
                skillData.IsUnlock = true;
            }
        }
    }

    /// <summary>
    /// Re-snapshots the avatar's skills; the snapshot is taken only when avatarID equals
    /// tryAvatarID.
    /// </summary>
    public void SetTryBattleUnLockSkill(int avatarID, int skillID)
    {
        SaveTrySkills(avatarID);
    }

    // **********

    public void BuySkillPopup(CPlayerPropValues propValue, int skillIndex)
    {
        // Marks the dialog as pending; declining clears both skill-dialog flags.
        isNeedShowBuySkillDialog = true;
        UI_Dialog tempDlg = UI_Dialog.Show(string.Empty, UI_Dialog.ButtonType.UnLockSkill, false, skillIndex);
        tempDlg.YesCallback = delegate
        {
            isNeedShowBuySkillDialog = true;
            // The callback passed in repeats the same purchase with no further callback.
            CommonFunc.BuySkill(propValue, skillIndex, m_curLevelID, delegate
            {
                CommonFunc.BuySkill(propValue, skillIndex, m_curLevelID, null);
            });
        };

        tempDlg.NoCallback = delegate
        {
            isNeedShowBuySkillDialog = false;
            isHaveShowBuySkillDialog = false;
        };
    }

    // 捕将战的购买提示
    public void BuyAvatarPopup()
    {
        // Only avatars not marked as trial are counted.
        List<AvatarData> tempList = DataPool.Player.AvatarList;
        int avatarCount = tempList.FindAll(a => !a.isTryAvatar).Count;
        // At a count of 5 no dialog opens and the new avatar is added at once.
        if (avatarCount != 5)
        {
            isNeedShowBuyAvatarDialog = true;
            UI_Dialog tempDlg = UI_Dialog.Show(string.Empty, UI_Dialog.ButtonType.Buy, false, ID2Buy);
            tempDlg.YesCallback = delegate
            {
                isNeedShowBuyAvatarDialog = true;

                // A return of 1 from BuyAvatar adds the avatar now; the callback adds it when a
                // repeated purchase returns 1.
                int result = CommonFunc.BuyAvatar(ID2Buy, delegate
                {
                    if (CommonFunc.BuyAvatar(ID2Buy, null, 2) == 1)
                    {
                        PlayerPropertyUpdate.Instance.AddNewBuyAvatar();
                    }
                }, 2);

                if (result == 1)
                {
                    PlayerPropertyUpdate.Instance.AddNewBuyAvatar();
                }
            };

            tempDlg.NoCallback = delegate
            {
                isNeedShowBuyAvatarDialog = false;
                isHaveShowBuySkillAvatar = false;
            };
        }
        else
        {
            // Recorded as already handled so the dialog isn't asked for again.
            isNeedShowBuyAvatarDialog = false;
            isHaveShowBuySkillAvatar = true;
            PlayerPropertyUpdate.Instance.AddNewBuyAvatar();
        }
    }


    // 捕将战的数据。以免造成执行顺序的冲突，暂时放在这里
    public bool CheckHaveTryAvatar()
    {
        // True between AddTryAvatar and RemoveTryAvatar.
        return DataPool.Player.m_cacheTryData.isClickedBeginTryBtn;
    }

    public int[] GetPlayCGfin()
    {
        return DataPool.Player.playCGfin;
    }
	
    /// <summary>
    /// Per-avatar list of skills unlocked during a trial, read by RemoveTryAvatar so they stay
    /// unlocked after the restore.
    /// </summary>
    public class TryBattleNeedSaveAvatarData
    {
        public int _avatarID;

        public List<int> m_unlockedSkillID;

        public TryBattleNeedSaveAvatarData(int avatarIDTemp)
        {
            _avatarID = avatarIDTemp;
            m_unlockedSkillID = new List<int>();
        }

        /// <summary>
        /// A skill already listed is only logged, so the list holds each skill ID once.
        /// </summary>
        public void AddUnlockSkill(int skillId)
        {
            if (m_unlockedSkillID.Contains(skillId))
            {
                Debug.LogWarning(string.Format("这个捕将的技能{0}已经解锁了！", skillId));
            }
            else
            {
                m_unlockedSkillID.Add(skillId);
            }
        }
    }

    /// <summary>
    /// Cast to int as the difficulty key in sheet lookups; Unknow is what InitBattle resets to.
    /// </summary>
    public enum CombatFoePointDiff : int
    {
        Unknow = 0,
        Easy = 1,
        Hard = 2,
    }

    public enum CombatResult : int
    {
        /// <summary>
        /// Sentinel meaning no result yet; TellCombatResult accepts a report only while the result
        /// holds this value.
        /// </summary>
        Unknow = 0,
        Win = 1,
        Lose = 2,
    }

    /// <summary>
    /// Battle_type takes these; EndlessCombatDieEnd and the endless finish run only for
    /// EndlessCombat and BossCombat flows.
    /// </summary>
    public enum CombatType : int
    {
        None = 0,
        DrameCombat = 1,
        EndlessCombat = 2,
        BossCombat = 3,
    }
}
