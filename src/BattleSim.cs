/*
 * Runs a test battle scene: Start binds the debug buttons, creates the player object and either
 * spawns one fixed story wave from the FoeRush table or schedules a timed foe attack for endless
 * and boss battles. Foes live in m_rushFoes, and GetRandFoeShow hands them out one at a time from
 * a shuffled queue to the buttons, the timed attack and Update. In endless and boss battles,
 * Update sees when a wave is cleared, reports it through BattleBGInterface, waits, then calls
 * EndlessRushFoe for the next wave. Sim1000One runs repeated attacks on a separate NPC and writes
 * averages to the ten-line log.
 */
using UnityEngine;
using Heluo;
using System.Collections.Generic;
using Heluo.Data;
using Heluo.UI;
using Heluo.Flow;
using Heluo.Utility;

public class BattleSim : SingletonBehaviour<BattleSim>
{
    /// <summary>
    /// Player object created in Start under m_battleCall; GetPlayerShow reads it, so it is null
    /// until Start has run.
    /// </summary>
    GameObject m_player;
    public GameObject m_battleCall;
    public UILabel  m_log;
    public UILabel log;
    public UILabel m_logFoe;
    public UIButton m_sim1000Btn;
    public UIButton m_playerHitSkill1Btn;
    public UIButton m_playerHitSkill2Btn;
    public UIButton m_playerHitSkill3Btn;
    public UIButton m_KilllAllFoeBtn;
    public UIButton m_playerDmgBtn;
    public UIButton m_unlockSkillBtn;
    /// <summary>
    /// Mode counter cycled 0, 1, 2 by Sim1000Click; in this class only the label follows it.
    /// </summary>
    public int m_hightlight = 0;
    /// <summary>
    /// Foe objects of the current wave, in rushList order; m_foeUnit stores indices into this list.
    /// </summary>
    List<GameObject> m_rushFoes=new List<GameObject>();
    List<string> m_logText=new List<string>();
    /// <summary>
    /// Shuffled queue of indices into m_rushFoes, holding foes that had HP above 0 when it was
    /// filled; each GetRandFoeShow call takes one, and it is refilled only once empty.
    /// </summary>
    List<int> m_foeUnit = new List<int>();

    int nowGoRushTime;
    int m_endlessRoundIdx = 0;//每个关卡最大30round，0to29
    bool isGotoNextBatch = true;//无尽本，过一批
    /// <summary>
    /// Seconds left before Update spawns the next wave; starting at 2 puts the first endless or
    /// boss wave about two seconds in.
    /// </summary>
    float waitForNext=2f;
    /// <summary>
    /// Pause state from the previous frame, so each change is logged once.
    /// </summary>
    bool isPause;

    public void AddLog(string log)
    {
        m_logText.Add(log);
        // Keeps at most ten lines: the eleventh add drops the oldest.
        if (m_logText.Count > 10)
        {
            m_logText.RemoveAt(0);
        }
        ShowLog();
    }

    void ShowLog()
    {
        string str = "log:\n";
        for (int i = 0; i < m_logText.Count;i++ )
        {
            str += m_logText[i]+"\n";
        }
        // Every line ends in a newline, so the last one is cut; with no lines this cuts the one
        // after "log:".
        str = str.Remove(str.Length - 1, 1);
        m_log.text = str;
    }

    /// <summary>
    /// Returns the next foe from the queue, refilling it with living foes in the order
    /// CommonFunc.GetRandomList gives when empty; returns null only when a refill finds no foe with
    /// HP above 0.
    /// </summary>
    public SimBattleObj GetRandFoeShow()
    {
        //出存活假人
        if (m_foeUnit.Count <= 0)
        {
            for (int i = 0; i < m_rushFoes.Count;i++)
            {
                if (m_rushFoes[i].GetComponent<SimBattleObj>().prop.m_props.HP > 0)
                {
                    m_foeUnit.Add(i);
                }
            }
            m_foeUnit = CommonFunc.GetRandomList(m_foeUnit);
        }
        if (m_foeUnit.Count == 0)
        {
            return null;
        }
        // A foe can die after being queued, so a caller may still get one with HP 0 until the
        // queue runs out.
        int idx = m_foeUnit[0];
        m_foeUnit.RemoveAt(0);
        return m_rushFoes[idx].GetComponent<SimBattleObj>();
    }

    public SimBattleObj GetPlayerShow()
    {
        return m_player.GetComponent<SimBattleObj>();
    }

    /// <summary>
    /// Reuses children of m_battleCall from index 1 up, instantiates more when there are too few,
    /// initialises each with type 1 and its foe ID, and hides the children left over.
    /// </summary>
    void RushFoe(List<int> rushList)
    {
        //清空旧
        m_rushFoes.Clear();

        Transform parent = m_battleCall.transform;
        // Starting at 1 leaves child 0 untouched; foe i takes rushList[i - 1].
        for (int i = 1; i < rushList.Count+1; i++)
        {
            GameObject obj = null;
            // childCount grows as objects are instantiated and parented, so later i values compare
            // against the new count.
            if (i < parent.childCount)
            {
                obj = parent.GetChild(i).gameObject;
                obj.SetActive(true);
            }
            else {
                obj = (GameObject)Instantiate(SingletonBehaviour<ResourceManager>.Instance.GetPrefab("battle/SimObj"));
                obj.transform.parent = parent;
                // Grid of 14 per row, 90 apart and 70 down: i = 15 gives column 0, row 1, so x =
                // -580, y = 160; reused children keep the position they had.
                obj.transform.localPosition = new Vector3(-580 + ((i - 1) % 14) * 90,230-70*((i-1)/14), 1);
                obj.transform.localScale = new Vector3(1, 1, 1);
            }
            SimBattleObj unit = obj.GetComponent<SimBattleObj>();
            unit.initData(1, rushList[i - 1]);
            m_rushFoes.Add(obj);
        }
        //隐藏未使用
        for (int j = rushList.Count + 1; j < parent.childCount; j++)
        {
            // Children beyond the last foe are deactivated, not destroyed, so a later, larger wave
            // can reuse them.
            parent.GetChild(j).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Attacks the queued foes one by one with ShifterHneck false, and stops only when
    /// GetRandFoeShow returns null, that is when a refill finds no foe with HP above 0.
    /// </summary>
    void KillAllClick()
    {
        while (true)
        {
            SimBattleObj foeShow = SingletonBehaviour<BattleSim>.Instance.GetRandFoeShow();
            if (foeShow != null)
            {
                foeShow.prop.CallIn.m_Type = CDataIn_Update.CallType.Atack;
                foeShow.prop.CallIn.ShifterHneck = false;
                foeShow.prop.CallOnce();
                foeShow.UpdateX(foeShow.prop.CallOut);
            }
            else {
                break;
            }
        }
    }

    /// <summary>
    /// Keeps attacking with the same foe and ShifterHneck true until the player's HP reaches 0;
    /// with no living foe it does nothing. HP that never drops keeps the loop going.
    /// </summary>
    void ZiShaClick()
    {
        SimBattleObj foeShow = SingletonBehaviour<BattleSim>.Instance.GetRandFoeShow();
        if (foeShow == null)
        {
            return;
        }
        while (true)
        {
            foeShow.prop.CallIn.m_Type = CDataIn_Update.CallType.Atack;
            foeShow.prop.CallIn.ShifterHneck = true;
            foeShow.prop.CallOnce();
            foeShow.UpdateX(foeShow.prop.CallOut);
            CPlayerPropValues playerProp = PlayerPropertyUpdate.Instance.m_props.m_basicProp;
            if (playerProp.CurHP<=0)
            {
                break;
            }
        }
    }

	// Use this for initialization
	void Start ()
	{
	    EventDelegate.Add(m_sim1000Btn.onClick, Sim1000Click);
        EventDelegate.Add(m_playerHitSkill1Btn.onClick, UseSkill1);
        EventDelegate.Add(m_playerHitSkill2Btn.onClick, UseSkill2);
        EventDelegate.Add(m_playerHitSkill3Btn.onClick, UseSkill3);
        EventDelegate.Add(m_KilllAllFoeBtn.onClick, KillAllClick);
        EventDelegate.Add(m_playerDmgBtn.onClick, ZiShaClick);


        BattleBGInterface.BG_Call_EnterBattleSceneDone();

        // With a try avatar the unlock button is hidden.
        if (BattleBGInterface.BG_CALL_CheckHaveTryAvatar())
        {
            m_unlockSkillBtn.gameObject.SetActive(false);
        }


        //先创建假人，k到rushList里
	    List<int> rushList = new List<int>();
        // Story battles spawn one fixed wave here; endless and boss battles spawn waves from
        // Update and get the timed foe attack instead.
        if (BattleManager.Instance.Battle_type == BattleManager.CombatType.DrameCombat)
        {
            List<SheetManager.FoeRushRow> rushRows = SheetManager.FoeRush.FindByID_Diff(BattleManager.Instance.m_curLevelID, (int)BattleManager.Instance.m_curFoePointDiff);      
            for (int i = 0; i < rushRows.Count; i++)
            {
                for (int j = 0; j < rushRows[i].foeCount; j++)
                {
                    // Each row adds its foe ID foeCount times: rows (101, 2) and (102, 1) give
                    // [101, 101, 102].
                    rushList.Add(rushRows[i].foeID);
                }
            }
            
            //刷假人
            RushFoe(rushList);
        }
        else
        {
            // EndlessPlayerDmg first runs after two seconds, then every two seconds.
            InvokeRepeating("EndlessPlayerDmg", 2f, 2f);
        }

  
        //创建自己
        m_player = (GameObject)Instantiate(SingletonBehaviour<ResourceManager>.Instance.GetPrefab("battle/SimObj"));
        m_player.transform.parent = m_battleCall.transform;
        m_player.transform.localPosition = new Vector3(0, -315, 1);
        m_player.transform.localScale = new Vector3(1, 1, 1);
        SimBattleObj playerOnly = m_player.GetComponent<SimBattleObj>();
        // Initialised with 2 where RushFoe uses 1 for foes, and with the active avatar's ID.
        playerOnly.initData(2, PlayerPropertyUpdate.Instance.m_props.m_basicProp.ID);

        // Shows the empty log so the label reads "log:" from the first frame.
        ShowLog();
    }

    /// <summary>
    /// Stamps the wave start in milliseconds for Update's report, builds the wave list from the
    /// FoeRush table, spawns it and advances the round counter.
    /// </summary>
    bool EndlessRushFoe()
    {
        //记开始时间
        nowGoRushTime = CommonFunc.GetTimeStamp();//nowGoRushTime是毫秒

        List<int> rushList = new List<int>();
        // Boss battles look the table up by the foe point ID itself, endless ones by that ID plus
        // 10000, both with difficulty 0.
        int diffLv = BattleManager.Instance.Battle_type == BattleManager.CombatType.BossCombat ? BattleManager.Instance.m_curFoePointId : (BattleManager.Instance.m_curFoePointId + 10000);
        List<SheetManager.FoeRushRow> RushRows = SheetManager.FoeRush.FindByID_Diff(diffLv, 0);//每个无尽关卡 对应表里一行数据，第一次刷第一行里的假人，后面几次依次刷后面几行的假人
        for (int i = 0; i < RushRows.Count; i++)
        {
            int foeId = RushRows[i].foeID;
            int rushAmount = RushRows[i].foeCount;

            if (BattleManager.Instance.Battle_type == BattleManager.CombatType.EndlessCombat)
            {
                int rowIdxInTable = foeId % 1000; //我加的，这样的话，表里少两列，少一个关卡数，少一个wave
                // Round number is the ID's last three digits divided by ten: foe 12034 gives 34,
                // then 3, so it spawns when m_endlessRoundIdx is 2.
                rowIdxInTable = (int)(rowIdxInTable / 10f);
                if (rowIdxInTable == m_endlessRoundIdx + 1)
                {
                    for (int j = 0; j < rushAmount; j++)
                    {
                        rushList.Add(foeId);
                    }
                }
            }
            else
            {
                //boss连续刷
                for (int j = 0; j < rushAmount; j++)
                {
                    rushList.Add(foeId);
                }
            }
        }

        //刷假人
        RushFoe(rushList);

        // Advances even when no row matched and the wave is empty; Update compares it with
        // totalRound.
        m_endlessRoundIdx++;

        return true;
    }

    /// <summary>
    /// Each call takes one foe from the queue and triggers its onClick while the player has HP
    /// above 0; with no foe left or a dead player nothing happens.
    /// </summary>
    void EndlessPlayerDmg()
    {
        SimBattleObj foeShow = GetRandFoeShow();
        if (foeShow != null && PlayerPropertyUpdate.Instance.m_props.m_basicProp.CurHP>0)
        {
            foeShow.onClick();
        }
    }

    void UseSkill1()
    {
        // The skill ID is entry 1 of the avatar row's comma-separated Prop list; the call object
        // only holds that ID for the search below.
        CPlayerCall_In call = new CPlayerCall_In();
        SheetManager.AvatarBasicRow swankAvatarRow = SheetManager.AvatarBasic.FindByID(PlayerPropertyUpdate.Instance.m_props.m_basicProp.ID);
        int[] SwankSkillIDs = SheetUtility.SplitByComma(swankAvatarRow.Prop);
        call.CallAttackSkillID = SwankSkillIDs[1];
        SkillData data = DataPool.Player.avatarSkills.Find(delegate(SkillData skill)
        {
            return skill.skillID == call.CallAttackSkillID;
        });
        CPlayerPropValues playerProp = PlayerPropertyUpdate.Instance.m_props.m_basicProp;
        // A locked skill opens the unlock popup; an unlocked one is used on one queued foe, and
        // nothing happens if none is left.
        if (data.IsUnlock)
        {
            SimBattleObj foeShow = GetRandFoeShow();
            if (foeShow == null)
            {
                return;
            }
            foeShow.UseSkillIdx(1);
            foeShow.prop.CallOnce();
            foeShow.UpdateX(foeShow.prop.CallOut);
        }
        else {
            BattleBGInterface.BG_CALL_UnlockSkillPopup(playerProp, data.skillID);
        }
    }

    /// <summary>
    /// Same steps as UseSkill1, with entry 2 and skill index 2.
    /// </summary>
    void UseSkill2()
    {
        CPlayerCall_In call = new CPlayerCall_In();
        SheetManager.AvatarBasicRow swankAvatarRow = SheetManager.AvatarBasic.FindByID(PlayerPropertyUpdate.Instance.m_props.m_basicProp.ID);
        int[] SwankSkillIDs = SheetUtility.SplitByComma(swankAvatarRow.Prop);
        call.CallAttackSkillID = SwankSkillIDs[2];
        SkillData data = DataPool.Player.avatarSkills.Find(delegate(SkillData skill)
        {
            return skill.skillID == call.CallAttackSkillID;
        });
        CPlayerPropValues playerProp = PlayerPropertyUpdate.Instance.m_props.m_basicProp;
        if (data.IsUnlock)
        {
            SimBattleObj foeShow = GetRandFoeShow();
            if (foeShow == null)
            {
                return;
            }
            foeShow.UseSkillIdx(2);
            foeShow.prop.CallOnce();
            foeShow.UpdateX(foeShow.prop.CallOut);
        }
        else
        {
            BattleBGInterface.BG_CALL_UnlockSkillPopup(playerProp, data.skillID);
        }
    }

    /// <summary>
    /// Same steps as UseSkill1, with entry 3 and skill index 3.
    /// </summary>
    void UseSkill3()
    {
        CPlayerCall_In call = new CPlayerCall_In();
        SheetManager.AvatarBasicRow swankAvatarRow = SheetManager.AvatarBasic.FindByID(PlayerPropertyUpdate.Instance.m_props.m_basicProp.ID);
        int[] SwankSkillIDs = SheetUtility.SplitByComma(swankAvatarRow.Prop);
        call.CallAttackSkillID = SwankSkillIDs[3];
        SkillData data = DataPool.Player.avatarSkills.Find(delegate(SkillData skill)
        {
            return skill.skillID == call.CallAttackSkillID;
        });
        CPlayerPropValues playerProp = PlayerPropertyUpdate.Instance.m_props.m_basicProp;
        if (data.IsUnlock)
        {
            SimBattleObj foeShow = GetRandFoeShow();
            if (foeShow == null)
            {
                return;
            }
            foeShow.UseSkillIdx(3);
            foeShow.prop.CallOnce();
            foeShow.UpdateX(foeShow.prop.CallOut);
        }
        else
        {
            BattleBGInterface.BG_CALL_UnlockSkillPopup(playerProp, data.skillID);
        }
    }

    /// <summary>
    /// From 2 the increment gives 3, which wraps to 0, so presses cycle 0, 1, 2 and the label
    /// follows.
    /// </summary>
    void Sim1000Click()
    {
        m_hightlight ++;
        if (m_hightlight>2)
        {
            m_hightlight = 0;
        }
        if (m_hightlight==0)
        {
            log.text = "state:common";
        }else if (m_hightlight==1)
        {
            log.text = "state:sim1000 player hit foe";
        }else if (m_hightlight==2)
        {
            log.text = "state:sim1000 foe hit player";
        }
    }
    /// <summary>
    /// Attacks a fresh NPC built from foeID over 10000 rounds, each lasting until the target dies,
    /// and logs the mean attacks per round and the rates per attack.
    /// </summary>
    public void Sim1000One(int foeID,bool playerHitFoe)
    {
        BattleManager.Instance.SimCombat1000Begin();
        // This NPC is separate from the spawned foes, so their HP is not touched.
        NPCPropertyUpdate foeNPC = new NPCPropertyUpdate();
        CDataIn_Init foeNPCDataIn = new CDataIn_Init();
        foeNPCDataIn.NPCID = foeID;
        CDataOut_Init foeNPCDataOut;
        foeNPC.Init(foeNPCDataIn, out foeNPCDataOut);

        double hitTimes = 0;
        double onceDamage = 0;
        double dogTimes = 0;
        double missTimes = 0;
        double ongoingTimes = 0;

        double dogCountTimes = 0;
        double missCountTimes = 0;
        double ongoingCountTimes = 0;

        int allTimes = 10000;
        for (int i = 0; i < allTimes;i++ )
        {
            double onceHitTimes = 0;
            double onceDamage2 = 0;
            double oncedogTimes = 0;
            double oncemissTimes = 0;
            double onceongoingTimes = 0;
            while (true)
            {
                onceHitTimes++;

                foeNPC.CallIn.m_Type = CDataIn_Update.CallType.Atack;
                // False when the player hits the foe and true when the foe hits the player, the
                // same as KillAllClick and ZiShaClick.
                foeNPC.CallIn.ShifterHneck = !playerHitFoe;

                //攻击一次
                foeNPC.CallOnce();

                onceDamage2 += foeNPC.CallOut.Damage;

                if (foeNPC.CallOut.IsOngoing)
                {
                    onceongoingTimes++;
                }

                if (playerHitFoe)//玩家打假人
                {
                    //假人死了，跳出循环，开始新一轮累计
                    if (foeNPC.m_props.HP <= 0)
                    {
                        // Restored to MaxHP so the next round starts at full HP without another
                        // Init.
                        foeNPC.m_props.HP = foeNPC.m_props.MaxHP;
                        break;
                    }
                }
                else//假人打玩家
                {
                    //玩家死了，跳出循环，开始新一轮累计
                    if (PlayerPropertyUpdate.Instance.m_props.m_basicProp.CurHP <= 0)
                    {
                        // The real player HP is used here; since every round ends with this reset,
                        // the player is left at FinalMaxHP when the run ends.
                        PlayerPropertyUpdate.Instance.m_props.m_basicProp.CurHP = PlayerPropertyUpdate.Instance.m_props.m_basicProp.FinalMaxHP;
                        break;
                    }
                }
            }//一轮 onceHitTimes著即可

            dogTimes += oncedogTimes; 
            missTimes += oncemissTimes;
            ongoingTimes += onceongoingTimes;

            hitTimes += onceHitTimes;
            // Adds this round's damage per attack, e.g. 4 attacks dealing 200 in total add 50; the
            // log divides the sum by the number of rounds.
            onceDamage += onceDamage2 / (onceHitTimes - oncedogTimes - oncemissTimes);

            dogCountTimes += (oncedogTimes / onceHitTimes);
            missCountTimes += (oncemissTimes / (onceHitTimes-oncedogTimes));
            ongoingCountTimes += (onceongoingTimes / (onceHitTimes - oncedogTimes - oncemissTimes));
        }//n次
        AddLog("\n");
        AddLog("sim 1000 time");
        if (playerHitFoe)
        {
            AddLog("player hit foe");
        }
        else {
            AddLog("foe hit player");
        }
        // Rates divide per-round counts by the mean attack count: 30000 critical hits over 10000
        // rounds with a mean of 6 attacks give 3 / 6 = 0.5.
        double averHittimes = hitTimes / allTimes;
        AddLog("平均攻击次数:" + averHittimes.ToString("f6"));
        AddLog("平均每击伤害:" + (onceDamage / allTimes).ToString("f6"));
        AddLog("dog次数:" + (dogTimes / allTimes)+"   几率:"+((dogTimes/allTimes)/averHittimes).ToString("f6"));
        AddLog("miss次数:" + (missTimes / allTimes) + "   几率:" + ((missTimes / allTimes) / (averHittimes - dogTimes / allTimes)).ToString("f6"));
        AddLog("暴击次数:" + (ongoingTimes / allTimes) + "   几率:" + ((ongoingTimes / allTimes) / (averHittimes - dogTimes / allTimes - missTimes / allTimes)).ToString("f6"));
        BattleManager.Instance.SimCombat1000End();
    }

    void Update()
    {
        bool pause = BattleManager.Instance._IsGamePause;

        // Recomputed each frame from the current time, whether paused or not.
        BattleManager.Instance.m_Combat_PauseTime = CommonFunc.GetTimeStamp() - BattleManager.Instance.m_Combat_PauseTBegin;
        m_logFoe.text = "isPause:" + (pause ? "true" : "false");
        if (isPause != pause)
        {
            Debug.Log(CommonFunc.GetTimeStamp() + ":isPause Change:" + pause);
            isPause = pause;
        }

        if (BattleManager.Instance.Battle_type == BattleManager.CombatType.EndlessCombat || BattleManager.Instance.Battle_type == BattleManager.CombatType.BossCombat)
	    {
	        // Called every frame, so it takes one queued foe per frame; null comes only when the
	        // queue is empty and no foe is alive.
	        SimBattleObj foeShow = GetRandFoeShow();

	        //怪都死光了,兑现刷怪，向服务器发送刷怪时间
	        if (foeShow==null)
	        {
                // Runs once per cleared wave: isGotoNextBatch is set right after, and a round
                // index of 0 skips it before the first wave.
                if (m_endlessRoundIdx >= 1 && m_endlessRoundIdx <= BattleManager.Instance.totalRound && !isGotoNextBatch)
                {
                    if (BattleManager.Instance.EndlessStageRound >= BattleManager.Instance.totalRound)
                    {
                        // When the stage round has reached totalRound, all batches are reported
                        // finished, and the single batch report below is still sent.
                        BattleBGInterface.BG_CALL_EndlessBattleFinishAllBatch();
                    }
                    // Milliseconds since EndlessRushFoe stamped the wave start.
                    int micsec = CommonFunc.GetTimeStamp() - nowGoRushTime;
                    BattleBGInterface.BG_CALL_EndlessBattleFinishOneBatch(micsec, BattleManager.Instance.EndlessStageRound+1);
                    isGotoNextBatch = true;
	                waitForNext = 2;
                    //最后表示等待时间极长
	                if (m_endlessRoundIdx ==BattleManager.Instance.totalRound)
	                {
	                    // After the last round the countdown is 5000 seconds, so no further wave
	                    // is spawned in practice.
	                    waitForNext = 5000;
	                }
                }
                if (isGotoNextBatch)
                {
                    // Counts down in real frame time; on reaching 0 the next wave spawns and the
                    // flag is cleared, so the next clear is reported.
                    waitForNext -= Time.deltaTime;
                    if (waitForNext<=0)
                    {
                        EndlessRushFoe();
                        isGotoNextBatch = false;
                    }
                    
                }

	        }
            log.text = "b:" + BattleManager.Instance.EndlessStageRound + "/" + BattleManager.Instance.totalRound + " point:" + BattleManager.Instance.m_totalDmg;
	    }
	    // Appended to the pause text set earlier in this frame.
	    m_logFoe.text += " HP:" + PlayerPropertyUpdate.Instance.m_props.m_basicProp.CurHP + " MP:" + PlayerPropertyUpdate.Instance.m_props.m_basicProp.CurMP;
    }

	public void UseBlood()
	{
        BattleManager.Instance.UseHPItem();
	}

    public void UseMana()
    {
        BattleManager.Instance.UseMPItem();
    }

    public void UseEnergy()
    {
        BattleManager.Instance.UseRageItem();
    }

    /// <summary>
    /// Switches to the next avatar in list order, wrapping to 0, or opens the unlock popup with
    /// only one avatar outside a try battle.
    /// </summary>
    public void ChangeBattleAvatar()
    {
		if (PlayerPropertyUpdate.Instance.m_playerPropLst.Count > 1 || BattleManager.Instance.m_isTryBattle)
		{
			int battleID = PlayerPropertyUpdate.Instance.m_battleIdx;
			// With 3 avatars and index 2 this gives 0.
			battleID = (battleID + 1 >= PlayerPropertyUpdate.Instance.m_playerPropLst.Count) ? 0 : battleID + 1;
			// An index listed in m_isPlayerAlive is stepped over once; the index after it is not
			// checked.
			if (PlayerPropertyUpdate.Instance.m_isPlayerAlive.Contains(battleID))
			{
				battleID = (battleID + 1 >= PlayerPropertyUpdate.Instance.m_playerPropLst.Count) ? 0 : battleID + 1;
			}
			BattleManager.Instance.ChangeBattleAvatar(battleID);
		}
		else 
        {
             BattleBGInterface.BG_CALL_UnlockAvatarPopup();
        }
    }

    public void TestEnd()
    {
        BattleBGInterface.BG_CALL_EndlessBattleTimesUp();
    }

    /// <summary>
    /// Opens the unlock popup for skill 15 if it is still locked.
    /// </summary>
    void TestSkillUnlock()
    {
        List<SkillData> playerSkill = DataPool.Player.avatarSkills;
        SkillData sk = playerSkill.Find(
            delegate(SkillData skill)
            {
                return skill.skillID == 15;
            });

        if (sk.IsUnlock)
        {
            return;
        }
        CPlayerPropValues playerProp = PlayerPropertyUpdate.Instance.m_props.m_basicProp;
        BattleBGInterface.BG_CALL_UnlockSkillPopup(playerProp, 15);
    }
}
