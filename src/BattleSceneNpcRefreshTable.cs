/*
 * Decides, update by update, which NPC groups and traps of a battle scene become active, using a
 * tab-separated table that Init loads. Each table row is one group, its index is the group ID, and
 * row 0 also holds the scene-wide counts. Update first rebuilds the active trap list. It then
 * calls GetNpcGroupList, which tests every group not yet spawned or delayed against its refresh
 * condition, adds queued and top-up groups, holds back delayed groups, and records what it returns
 * as spawned. Outside code reports deaths through NpcIsDead and queues groups through
 * AddCreatAssignNpcGroup between updates, and the next Update consumes and clears those inputs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BattleSceneNPCRefreshTable
{
    /// <summary>
    /// Parsed table rows, where a row's index is the group ID used everywhere else. Rows below row
    /// 0's monsterTypeCount are tested as NPC groups and rows below its monsterTrapCount as traps.
    /// Row 0 alone supplies those two counts and the start position.
    /// </summary>
    public SGList<CBattleSceneNPCRefreshData> m_BattleSceneData = new SGList<CBattleSceneNPCRefreshData>();

    /// <summary>
    /// Values shared with outside code: the position used for area checks (m_huguTransform), the
    /// battle time for type 5 rows, and the watched boss ID and HP for type 6 rows.
    /// </summary>
    public Data_IN m_dataIn = new Data_IN();

    /// <summary>
    /// Last NPC UID handed out. Init sets it to 100000 and CreatNpcData raises it before use, so
    /// the first NPC gets 100001 and UIDs keep rising until the next Init.
    /// </summary>
    int m_PlayerNewestId;
    int m_RefreshNpcIdMax;

    /// <summary>
    /// Trap states written by SetTrapState and cleared by Init. It is a different list from
    /// m_trapList, which GetTrapList rebuilds on every update.
    /// </summary>
    SGList<TrapData> m_TrapList = new SGList<TrapData>();

    /// <summary>
    /// Groups already spawned, with at most one entry per group ID. AddNpcGroup merges later NPCs
    /// of the same ID into the existing entry, and NpcIsDead removes NPCs from it.
    /// </summary>
    SGList<NpcGroup>  RefreshedNpcGroupList = new SGList<NpcGroup>();

    /// <summary>
    /// UIDs of NPCs reported dead by NpcIsDead since the last update. Only type 4 rows read it, and
    /// it is cleared at the end of every GetNpcGroupList and again by Update.
    /// </summary>
    SGList<int> AssignGroupIsDeadList = new SGList<int>();

    /// <summary>
    /// Top-up rules added by CreatNpcGroup for rows with monsterRepeatRefresh 1 or 2.
    /// GetNpcGroupList applies each rule on every update until its time window ends or its watched
    /// monster is gone, and then removes it.
    /// </summary>
    SGList<KeepMonsterCount> keepMonsterCount = new SGList<KeepMonsterCount>();
    /// <summary>
    /// 已刷出Npc组缓存
    /// </summary>
    public SGList<NpcGroup> m_notRefreshedNpcGroup = new SGList<NpcGroup>(100);
    /// <summary>
    /// 陷阱组
    /// </summary>
	public SGList<TrapData> m_trapList = new SGList<TrapData>();
    /// <summary>
    /// 延迟刷新组缓存
    /// </summary>
	public SGList<NpcGroup> m_delayRefreshGroupList = new SGList<NpcGroup>(100);
    /// <summary>
    /// 指定的组
    /// </summary>
    public SGList<AssignGroupData> m_assignGroups = new SGList<AssignGroupData>();

    public BattleSceneNPCRefreshTable()
    {

    }

    static BattleSceneNPCRefreshTable m_instance = null;
    /// <summary>
    /// Lazily created single instance. Init must be called on it before Update or any getter that
    /// indexes row 0.
    /// </summary>
    public static BattleSceneNPCRefreshTable instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new BattleSceneNPCRefreshTable();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// Loads the table for the given scene name, then resets spawn state. Type 1 selects the full
    /// column layout; any other value selects the layout without trap count, camp and reserved
    /// columns. Only the trap state list, the recorded groups, the dead UID list and the top-up
    /// rules are cleared here, so the delay list and the queued groups keep their contents.
    /// </summary>
    public void Init(string txt, int type = 1)
    {
        if (type == 1)
        {
            LoadBattleScene(txt);
        }
        else
        {
            LoadBattleScene_kjys(txt);
        }
        m_TrapList.Clear();
        RefreshedNpcGroupList.Clear();
        this.AssignGroupIsDeadList.Clear();
        this.keepMonsterCount.Clear();

        // Finds the first group row with refresh type 6 and makes its param[0] the watched boss
        // ID. With checkBossHp at 200 the compared product is 20000, so a type 6 row whose
        // param[1] is below 20000 stays idle until outside code lowers checkBossHp.
        for(int i=0;i<m_BattleSceneData[0].monsterTypeCount;i++)
        {
            CBattleSceneNPCRefreshData refreshData = m_BattleSceneData[i];
            if (refreshData.monsterRefreshTypeID == 6)
            {
                m_dataIn.checkBossId = (int)refreshData.param[0];
                m_dataIn.checkBossHp = 200;
                break;
            }
        }

        // Row 0's start position is the initial value used by every area check for traps of mode 1
        // and rows of type 2.
        if(m_BattleSceneData.Count>0)
        {
            m_dataIn.m_huguTransform = m_BattleSceneData[0].huguUnit;
        }
        m_PlayerNewestId = 100000;

    }

    /// <summary>
    /// Returns null rather than an empty list when no rows are loaded.
    /// </summary>
    public SGList<CBattleSceneNPCRefreshData> GetBattleSceneData()
    {
        if (m_BattleSceneData != null && m_BattleSceneData.Count > 0)
        {
            return m_BattleSceneData;
        }
        return null;
    }



    /// <summary>
    /// 定时更新
    /// 1. 刷陷阱
    /// 2. 刷组
    /// </summary>
    public void Update()
    {
        // Order matters here. GetNpcGroupList reads m_trapList for type 1 rows, so the traps are
        // rebuilt first. Afterwards the dead UIDs and queued groups are cleared, so a death report
        // or an AddCreatAssignNpcGroup call affects only the next update.
        GetTrapList();
        GetNpcGroupList();
        AssignGroupIsDeadList.Clear();
        m_assignGroups.Clear();
    }

    /// <summary>
    /// Rebuilds m_trapList from rows 0 up to row 0's monsterTrapCount minus one. Each trap gets its
    /// row index as lineId, the row's monsterGroupID as trapId and its isOn column as starting
    /// state.
    /// </summary>
    public SGList<TrapData> GetTrapList()
    {
        m_trapList.Clear();
        for (int i = 0; i < m_BattleSceneData[0].monsterTrapCount; ++i)
        {
            CBattleSceneNPCRefreshData data = m_BattleSceneData[i];
            // Mode 1 traps are active while the position lies inside a rectangle on the x-z plane,
            // centred at (pos[0], pos[2]) with width pos[3] and depth pos[4]. Example: pos[0] = 10
            // and pos[3] = 4 accept x from 8 to 12 inclusive.
            if (m_BattleSceneData[i].monsterRepeatRefresh == 1 && Mathf.Abs(m_dataIn.m_huguTransform.x - (float)data.pos[0]) <= data.pos[3] / 2.0f && Mathf.Abs(m_dataIn.m_huguTransform.z - (float)data.pos[2]) <= data.pos[4] / 2.0f)
            {
                TrapData trap;
                trap = new TrapData();
                trap.trapId = data.monsterGroupID;
                trap.lineId = i;
                trap.state = (TrapState)data.isOn;
                m_trapList.Add(trap);
            }
            // Mode 2 traps treat pos[0] to pos[4] as group IDs and ignore negative entries. The
            // trap becomes active only when every listed group is clear according to
            // AssignGroupIsClear. Example: pos = {3, -1, -1, -1, -1} waits only for group 3, and a
            // listed group that has never spawned keeps the trap inactive.
            if (m_BattleSceneData[i].monsterRepeatRefresh == 2)
            {
                bool isOk = true;
                for (int k = 0; k < 5; ++k)
                {
                    int v = (int)data.pos[k];
                    if (v >= 0)
                    {
                        if (!AssignGroupIsClear(v))
                        {
                            isOk = false;
                            break;
                        }
                    }
                }
                if (isOk)
                {
                    TrapData trap;
                    trap = new TrapData();
                    trap.trapId = data.monsterGroupID;
                    trap.lineId = i;
                    trap.state = (TrapState)data.isOn;
                    m_trapList.Add(trap);
                }
            }
        }
        return m_trapList;
    }

    /// <summary>
    /// Builds this update's batch of groups to spawn and returns it. The returned list is the
    /// m_notRefreshedNpcGroup field itself, cleared at the start of the next call, so callers must
    /// use it before calling again.
    /// </summary>
    public SGList<NpcGroup> GetNpcGroupList()
    {
        m_notRefreshedNpcGroup.Clear();
        // Each group row spawns through its condition at most once. Rows already recorded or
        // waiting in the delay list are skipped, and later NPCs for them come only from top-up
        // rules or queued groups.
        for (int i = 0; i < m_BattleSceneData[0].monsterTypeCount; ++i)
        {
            bool isNext = false;
            for (int k = 0; k < RefreshedNpcGroupList.Count; ++k)
            {
                if (i == RefreshedNpcGroupList[k].m_groudID)
                {
                    isNext = true;
                    break;
                }
            }
            for (int k = 0; k < m_delayRefreshGroupList.Count; ++k)
            {
                if (i == m_delayRefreshGroupList[k].m_groudID)
                {
                    isNext = true;
                    break;
                }
            }
            if (isNext == true)
            {
                continue;
            }
            // Each helper checks its own monsterRefreshTypeID, so at most one can match a row. The
            // first non-null result is taken and the remaining helpers are not called.
            NpcGroup newGroup = NpcRefreshByStartInit(i);
            if (newGroup != null)
            {
                m_notRefreshedNpcGroup.Add(newGroup);
                continue;
            }
            newGroup = NpcRefreshByTriggerTrap(i);
            if (newGroup != null)
            {
                m_notRefreshedNpcGroup.Add(newGroup);
                continue;
            }
            newGroup = NpcRefreshByMoveInPlace(i);
            if (newGroup != null)
            {
                m_notRefreshedNpcGroup.Add(newGroup);
                continue;
            }
            newGroup = NpcRefreshByAssignNpcGroupDead(i);
            if (newGroup != null)
            {
                m_notRefreshedNpcGroup.Add(newGroup);
                continue;
            }
            newGroup = NpcRefreshByBeatAssignMonster(i);
            if (newGroup != null)
            {
                m_notRefreshedNpcGroup.Add(newGroup);
                continue;
            }
            newGroup = NpcRefreshByTimeCountDown(i);
            if (newGroup != null)
            {
                m_notRefreshedNpcGroup.Add(newGroup);
                continue;
            }
            newGroup = NpcRefreshByTheAssignMonserHp(i);
            if (newGroup != null)
            {
                m_notRefreshedNpcGroup.Add(newGroup);
                continue;
            }
        }
        // Groups queued by AddCreatAssignNpcGroup are created without any condition check.
        // Out-of-range IDs yield null and are dropped.
        for (int i = 0; i < m_assignGroups.Count; ++i)
        {
            NpcGroup newGroup = CreatAssignNpcGroup(m_assignGroups[i].groupID);
            if (newGroup != null)
            {
                m_notRefreshedNpcGroup.Add(newGroup);
            }
        }

        // Applies the top-up rules. n advances only when the entry stays, because RemoveAt shifts
        // the next entry into slot n.
        int n = 0;
        while (n < keepMonsterCount.Count)
        {
            // Time-window rule: while the time stamp is within m_interval of m_timeStart, recorded
            // group m_status is refilled towards m_addCount NPCs. Example: m_addCount 5 with 3
            // alive requests 2 more. With 5 or more alive the request is zero or negative, and
            // AddNpcGroupCount returns null. Once the window has passed, the rule is removed.
            if (keepMonsterCount[n].m_timeType == NPCRefreshingCondition.TimeToRefreshNpcNum)
            {
                if (SGTimeManage.GetTimeStamp() - keepMonsterCount[n].m_timeStart <= keepMonsterCount[n].m_interval)
                {
                    for (int i = 0; i < RefreshedNpcGroupList.Count; ++i)
                    {
                        if (RefreshedNpcGroupList[i].m_groudID == keepMonsterCount[n].m_status)
                        {
                            NpcGroup newGroup = AddNpcGroupCount(m_BattleSceneData[RefreshedNpcGroupList[i].m_groudID], keepMonsterCount[n].m_status, keepMonsterCount[n].m_addCount - RefreshedNpcGroupList[i].m_count);
                            if (newGroup != null)
                            {
                                m_notRefreshedNpcGroup.Add(newGroup);
                            }
                        }
                    }
                }
                else
                {
                    keepMonsterCount.RemoveAt(n);
                    continue;
                }
            }
            else if (keepMonsterCount[n].m_timeType == NPCRefreshingCondition.AssignAliveToRefreshNpcNum)
            {
                if (GetAssignNpcCount(keepMonsterCount[n].m_monsterID) > 0)
                {
                    for (int i = 0; i < RefreshedNpcGroupList.Count; ++i)
                    {
                        if (RefreshedNpcGroupList[i].m_groudID == keepMonsterCount[n].m_status)
                        {
                            NpcGroup newGroup = AddNpcGroupCount(m_BattleSceneData[RefreshedNpcGroupList[i].m_groudID], keepMonsterCount[n].m_status, keepMonsterCount[n].m_addCount - RefreshedNpcGroupList[i].m_count);
                            if (newGroup != null)
                            {
                                m_notRefreshedNpcGroup.Add(newGroup);
                            }
                        }
                    }
                }
                else
                {
                    keepMonsterCount.RemoveAt(n);
                    continue;
                }
            }
            ++n;
        }
        // Advances the timers of waiting groups. m_delayTime counts down by frame time and is the
        // gap between single releases. m_delayNextTime is the time left until the group is due,
        // and it goes negative once that time has passed.
        for (int i = 0; i < m_delayRefreshGroupList.Count; ++i)
        {
            NpcGroup newGroup = m_delayRefreshGroupList[i];
            newGroup.m_delayTime -= Time.deltaTime;
            newGroup.m_delayNextTime = newGroup.m_refreshData.m_delayRfreshTime - (Time.time - newGroup.m_timeRecord);
            m_delayRefreshGroupList[i] = newGroup;
        }
        int k1 = 0;
        // Any new group whose row has a delay or a minimum gap is moved into the delay list,
        // merged by group ID, and left out of this update's batch. k1 is not advanced after a
        // removal.
        while (k1 < m_notRefreshedNpcGroup.Count)//判断group是否需要延迟刷新
        {
            if (m_notRefreshedNpcGroup[k1].m_refreshData.m_delayRfreshTime > 0 || m_notRefreshedNpcGroup[k1].m_refreshData.m_minDelayRefreshTime > 0)
            {
                AddDelayNpcGroup(m_notRefreshedNpcGroup[k1]);
                m_notRefreshedNpcGroup.RemoveAt(k1);
            }
            else
            {
                k1++;
            }
        }
        int k2 = 0;
        while (k2 < m_delayRefreshGroupList.Count)//判断延迟经过時間
        {
            // A waiting group becomes due once m_delayRfreshTime has passed since its
            // m_timeRecord. Without a minimum gap it is released whole. With a gap, one NPC is
            // released each time m_delayTime reaches zero, and the timer is then reset to the gap.
            // Example: delay 2, gap 0.5, three NPCs: m_delayTime is already below zero at 2 s, so
            // one NPC leaves then, the next at about 2.5 s and the last at about 3 s.
            if ((Time.time - m_delayRefreshGroupList[k2].m_timeRecord >= m_delayRefreshGroupList[k2].m_refreshData.m_delayRfreshTime))
            {
                if (m_delayRefreshGroupList[k2].m_refreshData.m_minDelayRefreshTime > 0)
                {
                    if (m_delayRefreshGroupList[k2].m_delayTime <= 0)
                    {
                        m_delayRefreshGroupList[k2].m_delayTime = m_delayRefreshGroupList[k2].m_refreshData.m_minDelayRefreshTime;

                        // The released NPC travels in a new group copied from the waiting one and
                        // is then taken off the waiting group's list. When the waiting group
                        // reports no NPCs left it is dropped and k2 is not advanced.
                        NpcGroup newGroup = new NpcGroup();
                        newGroup.copy(m_delayRefreshGroupList[k2]);
                        if (m_delayRefreshGroupList[k2].m_count > 0)
                        {
                            newGroup.Add(m_delayRefreshGroupList[k2].m_Npcs[0]);
                            m_notRefreshedNpcGroup.Add(newGroup);
                            m_delayRefreshGroupList[k2].m_Npcs.RemoveAt(0);
                        }
                        if (m_delayRefreshGroupList[k2].m_count <= 0)
                        {
                            m_delayRefreshGroupList.RemoveAt(k2);
                            continue;
                        }
                    }
                }
                else
                {
                    m_notRefreshedNpcGroup.Add(m_delayRefreshGroupList[k2]);
                    m_delayRefreshGroupList.RemoveAt(k2);
                    continue;
                }
            }
            k2++;
        }

        // The dead UID list is cleared here so that a type 4 row reacts only to deaths reported
        // since the previous call. Recording the batch in RefreshedNpcGroupList before returning
        // is what makes these groups count as spawned on the next call.
        AssignGroupIsDeadList.Clear();
        if (m_notRefreshedNpcGroup.Count > 0)
        {
            AddNpcGroup(m_notRefreshedNpcGroup);
            return m_notRefreshedNpcGroup;
        }
        return m_notRefreshedNpcGroup;
    }
    /// <summary>
    /// 获取已有的怪物组怪物数
    /// </summary>
    /// <returns></returns>
    private int GetAssignNpcCount(int monsterID)
    {
        int count = 0;
        for (int i = 0; i < RefreshedNpcGroupList.Count; i++)
        {
            for (int n = 0; n < RefreshedNpcGroupList[i].m_count; n++)
            {
                if (RefreshedNpcGroupList[i].m_Npcs[n].m_id == monsterID)
                {
                    count++;
                }
            }
        }
        return count;
    }

    /// <summary>
    /// Queues a group for the next GetNpcGroupList. Unless override1 is set, a group that is
    /// already recorded or waiting in the delay list is ignored. The check does not look at the
    /// queue itself, so a repeated call before the next update adds a second queue entry.
    /// </summary>
    public void AddCreatAssignNpcGroup(int groupID, bool override1 = false)
    {
        AssignGroupData newData;
        newData.groupID = groupID;
        newData.isForceAdd = override1;
        if (!override1)
        {
            bool isExistence = false;
            for (int k = 0; k < RefreshedNpcGroupList.Count; ++k)
            {
                if (RefreshedNpcGroupList[k].m_groudID == groupID)
                {
                    isExistence = true;
                    break;
                }
            }
            for (int k = 0; k < m_delayRefreshGroupList.Count; ++k)
            {
                if (m_delayRefreshGroupList[k].m_groudID == groupID)
                {
                    isExistence = true;
                    break;
                }
            }
            if (isExistence == true)
            {
                return;
            }
        }
        m_assignGroups.Add(newData);
    }

    /// <summary>
    /// Checks the ID against all loaded rows, not only the group rows. It then builds the group the
    /// same way condition-triggered groups are built, including any top-up rule.
    /// </summary>
    private NpcGroup CreatAssignNpcGroup(int groupID)
    {
        if (groupID >= 0 && groupID < m_BattleSceneData.Count)
        {
            CBattleSceneNPCRefreshData data = m_BattleSceneData[groupID];
            return CreatNpcGroup(data, groupID);
        }
        return null;
    }


    /// <summary>
    /// Type 0: spawns on the first update after Init, since nothing else is required.
    /// </summary>
    private NpcGroup NpcRefreshByStartInit(int i)
    {
        CBattleSceneNPCRefreshData data = m_BattleSceneData[i];
        if (data.monsterRefreshTypeID == 0)
        {
            return CreatNpcGroup(data, i);
        }
        return null;

    }

    /// <summary>
    /// Type 1: spawns when a trap in m_trapList is On, not yet marked, and has a row index equal to
    /// param[0]. The mark stops a second row that points at the same trap from spawning in the same
    /// update.
    /// </summary>
    private NpcGroup NpcRefreshByTriggerTrap(int i)
    {
        CBattleSceneNPCRefreshData data = m_BattleSceneData[i];
        if (data.monsterRefreshTypeID == 1)
        {
            for (int k = 0; k < m_trapList.Count; ++k)
            {
                if (m_trapList[k].state == TrapState.On)
                {
                    if (m_trapList[k].isOpen == false)
                    {
                        // param[0] holds the trap row index. GetTrapList rebuilds the list each
                        // update, so the activated mark holds for this update only.
                        if (m_trapList[k].lineId == data.param[0])
                        {
                            TrapData trap = m_trapList[k];
                            trap.isOpen = true;
                            m_trapList[k] = trap;
                            return CreatNpcGroup(data, i);
                        }
                    }
                }
            }
        }
        return null;

    }
    /// <summary>
    /// Type 2: spawns when the position enters the rectangle centred at (param[0], param[2]) with
    /// width param[3] and depth param[4]. This is the same test that mode 1 traps apply to pos.
    /// </summary>
    private NpcGroup NpcRefreshByMoveInPlace(int i)
    {
        CBattleSceneNPCRefreshData data = m_BattleSceneData[i];
        if (data.monsterRefreshTypeID == 2 && Mathf.Abs(m_dataIn.m_huguTransform.x - (float)data.param[0]) <= data.param[3] / 2.0f && Mathf.Abs(m_dataIn.m_huguTransform.z - (float)data.param[2]) <= data.param[4] / 2.0f)
        {
            return CreatNpcGroup(data, i);
        }
        return null;

    }
    /// <summary>
    /// Type 3: spawns once group param[0] has been recorded and is clear, that is, it has no NPCs
    /// left and nothing of it is waiting in the delay list.
    /// </summary>
    private NpcGroup NpcRefreshByAssignNpcGroupDead(int i)
    {
        CBattleSceneNPCRefreshData data = m_BattleSceneData[i];
        if (data.monsterRefreshTypeID == 3)
        {
            for (int k = 0; k < RefreshedNpcGroupList.Count; ++k)
            {
                if (RefreshedNpcGroupList[k].m_groudID == data.param[0] && AssignGroupIsClear(RefreshedNpcGroupList[k].m_groudID))
                {
                    return CreatNpcGroup(data, i);
                }
            }
        }
        return null;

    }
    /// <summary>
    /// Type 4: spawns when an NPC whose UID equals param[0] was reported dead since the previous
    /// update. The list holds UIDs from NpcIsDead, not monster or group IDs.
    /// </summary>
    private NpcGroup NpcRefreshByBeatAssignMonster(int i)
    {
        CBattleSceneNPCRefreshData data = m_BattleSceneData[i];
        if (data.monsterRefreshTypeID == 4)
        {
            for (int k = 0; k < AssignGroupIsDeadList.Count; ++k)
            {
                if (AssignGroupIsDeadList[k] == data.param[0])
                {
                    return CreatNpcGroup(data, i);
                }
            }
        }
        return null;

    }
    /// <summary>
    /// Type 5: spawns once m_dataIn.battle_time, set by outside code, reaches param[0].
    /// </summary>
    private NpcGroup NpcRefreshByTimeCountDown(int i)
    {
        CBattleSceneNPCRefreshData data = m_BattleSceneData[i];
        if (data.monsterRefreshTypeID == 5 && m_dataIn.battle_time >= data.param[0])
        {
            return CreatNpcGroup(data, i);
        }
        return null;

    }
    /// <summary>
    /// Type 6: spawns when the watched boss is this row's param[0] and checkBossHp * 100 is at most
    /// param[1]. Example: param[1] = 5000 fires once checkBossHp falls to 50 or lower.
    /// </summary>
    private NpcGroup NpcRefreshByTheAssignMonserHp(int i)
    {
        CBattleSceneNPCRefreshData data = m_BattleSceneData[i];
        if (data.monsterRefreshTypeID == 6 && m_dataIn.checkBossId == (int)data.param[0] && (m_dataIn.checkBossHp * 100 ) <= data.param[1])
        {
            return CreatNpcGroup(data, i);
        }
        return null;

    }

    /// <summary>
    /// Builds a new group for row i and, for repeat modes 1 and 2, registers a top-up rule on every
    /// call. NPCs are taken from npcDt in order, npcAmount of each entry that has a positive
    /// monster ID. This stops when the total, starting from the recorded group's
    /// m_objectProcessState, reaches monsterAmountMax. Example: max 5, nothing recorded, entries of
    /// 3 and 4 NPCs give 3 + 2 = 5. Returns null when no NPC fits.
    /// </summary>
    private NpcGroup CreatNpcGroup(CBattleSceneNPCRefreshData refreshData, int i)
    {
        if (refreshData.monsterRepeatRefresh == 1)
        {
            // Mode 1 rule: refill to monsterRefreshTime[0] NPCs while within monsterRefreshTime[1]
            // of now, measured with SGTimeManage time stamps.
            KeepMonsterCount kc = new KeepMonsterCount();
            kc.m_timeType = NPCRefreshingCondition.TimeToRefreshNpcNum;
            kc.m_status = i;
            kc.m_isOpen = true;
            kc.m_interval = refreshData.monsterRefreshTime[1];
            kc.m_addCount = refreshData.monsterRefreshTime[0];
            kc.m_timeStart = SGTimeManage.GetTimeStamp();
            keepMonsterCount.Add(kc);
        }
        if (refreshData.monsterRepeatRefresh == 2)
        {
            // Mode 2 rule: refill to monsterRefreshTime[1] NPCs while a monster with ID
            // monsterRefreshTime[0] is alive.
            KeepMonsterCount kc = new KeepMonsterCount();
            kc.m_timeType = NPCRefreshingCondition.AssignAliveToRefreshNpcNum;
            kc.m_status = i;
            kc.m_isOpen = true;
            kc.m_addCount = refreshData.monsterRefreshTime[1];
            kc.m_monsterID = refreshData.monsterRefreshTime[0];
            keepMonsterCount.Add(kc);
        }

        NpcGroup newGroup = new NpcGroup();
        newGroup.m_groudID = i;
        newGroup.m_refreshData = refreshData;
        // m_timeRecord is the starting point for the delay check in GetNpcGroupList. Setting
        // m_delayTime to 0 lets the first single release of a gapped group happen as soon as the
        // delay has passed.
        newGroup.m_timeRecord = Time.time;
        newGroup.m_delayTime = 0;

        NpcGroup currentGroup = GetRefreshedNpcGroup(i);
        int currentCount = 0;
        if (currentGroup != null)
            currentCount = currentGroup.m_objectProcessState;

        for (int k = 0; k < CBattleSceneNPCRefreshData.MaxNpcList; ++k)
        {
            if (refreshData.npcDt[k].npcMonsterId > 0)
            {
                for (int j = 0; j < refreshData.npcDt[k].npcAmount; ++j)
                {
                    // The break leaves only this entry's loop; later entries reach the same cap
                    // check and add nothing.
                    if (currentCount >= refreshData.monsterAmountMax)
                    {
                        break;
                    }
                    currentCount++;
                    NpcData_Out newData = CreatNpcData(refreshData, k);
                    newGroup.Add(newData);
                }
            }

        }

        if (newGroup.m_count > 0)
        {
            return newGroup;
        }

        return null;
    }


    /// <summary>
    /// Works like CreatNpcGroup, but stops once count NPCs have been added and registers no top-up
    /// rule. A count of zero or less stops before the first entry and returns null. Example: count
    /// 2 with an entry of 3 NPCs adds 2 and stops.
    /// </summary>
    private NpcGroup AddNpcGroupCount(CBattleSceneNPCRefreshData refreshData, int i, int count)
    {
        //再次刷新
        NpcGroup newGroup = new NpcGroup();
        newGroup.m_groudID = i;
        newGroup.m_refreshData = refreshData;
        newGroup.m_timeRecord = Time.time;
        newGroup.m_delayTime = 0;

        NpcGroup currentGroup = GetRefreshedNpcGroup(i);
        int currentCount = 0;
        if (currentGroup != null)
            currentCount = currentGroup.m_objectProcessState;

        for (int k = 0; k < CBattleSceneNPCRefreshData.MaxNpcList; ++k)
        {
            if (count <= newGroup.m_count)
                break;

            if (refreshData.npcDt[k].npcMonsterId > 0)
            {
                for (int j = 0; j < refreshData.npcDt[k].npcAmount; ++j)
                {
                    if (currentCount >= refreshData.monsterAmountMax)
                    {
                        break;
                    }
                    currentCount++;
                    NpcData_Out newData = CreatNpcData(refreshData, k);
                    newGroup.Add(newData);
                    if (count <= newGroup.m_count)
                    {
                        break;
                    }
                }
            }

        }
        if (newGroup.m_count > 0)
        {
            return newGroup;
        }

        return null;
    }


    /// <summary>
    /// Copies one npcDt entry into output data and gives it a fresh UID. Here i indexes npcDt, not
    /// the table row.
    /// </summary>
    private NpcData_Out CreatNpcData(CBattleSceneNPCRefreshData refreshData, int i)
    {
        NpcData_Out newData = new NpcData_Out();
        newData.m_id = refreshData.npcDt[i].npcMonsterId;
        newData.m_strNpcModelName = new string(refreshData.npcDt[i].npcMonsterName);
        newData.m_camp = refreshData.npcDt[i].npcCamp;
        newData.m_gender = refreshData.npcDt[i].npcMonsterGenderID;

        // The counter is raised first, and the new value is both stored in the field and given to
        // this NPC.
        newData.m_UID = m_PlayerNewestId += 1;
        newData.m_currentEquiped_Weapon = refreshData.npcDt[i].npcWeapon;

        newData.m_NpcBornPos = refreshData.npcDt[i].npcMonsterBornPos;
        newData.m_setMoveTargetPos = refreshData.npcDt[i].moveTragetPos;
        newData.m_targetPos = refreshData.npcDt[i].m_targetPos;
        newData.m_startPos = refreshData.npcDt[i].m_startPos;
        newData.m_circleCenterPos = refreshData.npcDt[i].m_circleCenterPos;
        newData.m_moveRange = refreshData.npcDt[i].m_moveRange;
        newData.m_circleR = refreshData.npcDt[i].m_circleR;

        newData.m_BornRotationY = refreshData.npcDt[i].m_BornRotationY;
        return newData;
    }
    /// <summary>
    /// 将此批刷出的怪物组进行记录
    /// 将此批刷出的怪物组进行记录
    /// </summary>
    /// <param name="groups">刷出的怪物组</param>
    private void AddNpcGroup(SGList<NpcGroup> groups)
    {
        for (int i = 0; i < groups.Count; ++i)
        {
            bool inserted = false;
            for (int k = 0; k < RefreshedNpcGroupList.Count; ++k)
            {
                if (groups[i].m_groudID == RefreshedNpcGroupList[k].m_groudID)
                {
                    for (int j = 0; j < groups[i].m_count; ++j)
                    {
                        RefreshedNpcGroupList[k].Add(groups[i].m_Npcs[j]);
                    }
                    inserted = true;
                }
            }
            if (!inserted)
            {
                RefreshedNpcGroupList.Add(groups[i]);
            }

        }
    }

    /// <summary>
    /// Single-group form of the same merge into RefreshedNpcGroupList.
    /// </summary>
    private void AddNpcGroup(NpcGroup groups)
    {
        bool inserted = false;
        for (int k = 0; k < RefreshedNpcGroupList.Count; ++k)
        {
            if (groups.m_groudID == RefreshedNpcGroupList[k].m_groudID)
            {
                for (int j = 0; j < groups.m_count; ++j)
                {
                    RefreshedNpcGroupList[k].Add(groups.m_Npcs[j]);
                }
                inserted = true;
            }
        }
        if (!inserted)
        {
            RefreshedNpcGroupList.Add(groups);
        }
    }

    /// <summary>
    /// Merges the group's NPCs into a waiting entry with the same ID, or adds the group as a new
    /// waiting entry.
    /// </summary>
    private void AddDelayNpcGroup(NpcGroup groups)
    {
        bool inserted = false;
        for (int i = 0; i < m_delayRefreshGroupList.Count; ++i)
        {
            if (groups.m_groudID == m_delayRefreshGroupList[i].m_groudID)
            {
                for (int j = 0; j < groups.m_count; ++j)
                {

                    m_delayRefreshGroupList[i].Add(groups.m_Npcs[j]);
                }
                inserted = true;
            }
        }
        //假如插入不成功，加入新的怪物组
        if (!inserted)
        {
            // A new waiting entry for an already recorded group takes that group's m_timeRecord,
            // so the delay counts from the earlier spawn. Example: recorded at t = 10 with delay
            // 5, a top-up arriving at t = 13 is released at t = 15, not 18.
            NpcGroup currentGroup = GetRefreshedNpcGroup(groups.m_groudID);
            if (currentGroup != null)
            {
                groups.m_timeRecord = currentGroup.m_timeRecord;
            }

            m_delayRefreshGroupList.Add(groups);
        }
    }
    /// <summary>
    /// 组内成员全部死亡
    /// 组内成员全部死亡
    /// </summary>
    /// <param name="groupID"></param>
    /// <returns></returns>
    private bool AssignGroupIsClear(int groupID)
    {
        bool isDead = false;
        bool delayNpcIsDead = true;
        for (int i = 0; i < RefreshedNpcGroupList.Count; ++i)
        {
            if (RefreshedNpcGroupList[i].m_groudID == groupID)
            {
                if (RefreshedNpcGroupList[i].m_count <= 0)
                {
                    isDead = true;
                    break;
                }
            }

        }
        for (int i = 0; i < m_delayRefreshGroupList.Count; ++i)
        {
            if (m_delayRefreshGroupList[i].m_groudID == groupID)
            {
                if (m_delayRefreshGroupList.Count > 0)
                {
                    delayNpcIsDead = false;
                    break;
                }
            }
        }

        return isDead && delayNpcIsDead;
    }

    /// <summary>
    /// True only when nothing is waiting and at least as many groups are recorded as row 0's
    /// monsterTypeCount. Every recorded group must also be empty, and the last group row (ID
    /// monsterTypeCount - 1) must have m_objectProcessState at monsterAmountMax. Example: with 3
    /// group rows and only those recorded, groups 0, 1 and 2 must be empty and group 2 must have
    /// reached its maximum.
    /// </summary>
    public bool MonstersAllClear()
    {
        if (m_delayRefreshGroupList.Count > 0)
        {
            return false;
        }
        //刷怪不须等怪物组中的怪物被杀怪后，其他的怪物组才刷。
        if (RefreshedNpcGroupList.Count >= m_BattleSceneData[0].monsterTypeCount)
        {
            for (int i = 0; i < RefreshedNpcGroupList.Count; ++i)
            {
                if (RefreshedNpcGroupList[i].m_count > 0)
                {
                    return false;
                }
                if (RefreshedNpcGroupList[i].m_groudID == m_BattleSceneData[0].monsterTypeCount - 1 && RefreshedNpcGroupList[i].m_objectProcessState < RefreshedNpcGroupList[i].m_refreshData.monsterAmountMax)
                {
                    return false;
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// 怪物死亡
    /// 怪物死亡
    /// </summary>
    /// <param name="groupID">怪物组标识</param>
    /// <param name="npcIndex">怪物种类内部标识</param>
    /// <param name="npcUID">怪物全局标识</param>
    public string[] NpcIsDead(int groupID, int npcIndex, int npcUID, out bool assignGroupDead)
    {
        assignGroupDead = false;
        for (int i = 0; i < RefreshedNpcGroupList.Count; ++i)
        {
            if (groupID == RefreshedNpcGroupList[i].m_groudID)
            {
                RefreshedNpcGroupList[i].Remove(npcIndex);
                AssignGroupIsDeadList.Add(npcUID);
                break;
            }
        }
        if(AssignGroupIsClear(groupID))
        {
            assignGroupDead = true;
            CBattleSceneNPCRefreshData data = m_BattleSceneData[groupID];
            return data.ObjectiveNameFin;
        }
        else
        {
            return null;
        }
    }
    /// <summary>
    /// 根据怪物组ID，获取刷出的某怪物组
    /// </summary>
    /// <param name="groupID">怪物组ID</param>
    /// <returns>刷出的某怪物组</returns>
    public NpcGroup GetRefreshedNpcGroup(int groupID)
    {
        for (int i = 0; i < RefreshedNpcGroupList.Count; ++i)
        {
            if (groupID == RefreshedNpcGroupList[i].m_groudID)
            {
                return RefreshedNpcGroupList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Sets the state of the trap in m_TrapList whose lineId (its row index) matches; nothing
    /// changes when no trap has that index. This list is separate from m_trapList, which
    /// GetTrapList rebuilds from the table's isOn column.
    /// </summary>
    public void SetTrapState(int index, int state)
    {
        for (int i = 0; i < m_TrapList.Count; ++i)
        {
            if (m_TrapList[i].lineId == index)
            {
                TrapData trap = m_TrapList[i];
                trap.state = (TrapState)state;

                m_TrapList[i] = trap;
                break;
            }
        }
    }
    #region 读取txt数据
    /// <summary>
    /// 读取NPC设置资料的文本信息
    /// </summary>
    /// <param name="sceneName"></param>
    private void LoadBattleScene(string sceneName)
    {
        m_BattleSceneData.Clear();
        char split = '\t';
        TextAsset text = SGLoadAssetBundle.Instance.GetResourceAsset("GameCultivateUIRes/UserData/BattleSceneNpcData/" + sceneName);
        string[] values1 = text.text.Split('\n');
        int datasize = 0;
        for (int i = 1; i < values1.Length; i++)
        {
            if (!values1[i].Equals(string.Empty) && values1[i].Contains(split + string.Empty))
            {
                string[] values = values1[i].Split(split);
                datasize = 0;
                CBattleSceneNPCRefreshData newData = new CBattleSceneNPCRefreshData();
                SGCommonMethod.readInt32(values, ref datasize, ref newData.battleSceneID);


                SGCommonMethod.readFloat(values, ref datasize, ref newData.huguUnit.x);
                SGCommonMethod.readFloat(values, ref datasize, ref newData.huguUnit.y);
                SGCommonMethod.readFloat(values, ref datasize, ref newData.huguUnit.z);

                SGCommonMethod.readInt32(values, ref datasize, ref newData.monsterTypeCount);
                SGCommonMethod.readInt32(values, ref datasize, ref newData.monsterTrapCount);
                SGCommonMethod.readInt32(values, ref datasize, ref newData.monsterAmountMax);

                SGCommonMethod.readFloat(values, ref datasize, ref newData.m_delayRfreshTime);
                SGCommonMethod.readFloat(values, ref datasize, ref newData.m_minDelayRefreshTime);

                SGCommonMethod.readChar(values, ref datasize, ref newData.monsterCampPreserved);
                SGCommonMethod.readChar(values, ref datasize, ref newData.reservedInt);

                SGCommonMethod.readInt32(values, ref datasize, ref newData.monsterRefreshTypeID);

                for (int j = 0; j < 6; ++j)
                {
                    SGCommonMethod.readDouble(values, ref datasize, ref newData.param[j]);
                }
                SGCommonMethod.readInt32(values, ref datasize, ref newData.monsterRepeatRefresh);
                SGCommonMethod.readInt32(values, ref datasize, ref newData.monsterRefreshTime[0]);
                SGCommonMethod.readInt32(values, ref datasize, ref newData.monsterRefreshTime[1]);
                for (int j = 0; j < CBattleSceneNPCRefreshData.MaxNpcList; ++j)
                {
                    newData.npcDt[j] = new NpcData();
                    SGCommonMethod.readInt32(values, ref datasize, ref newData.npcDt[j].npcMonsterId);
                    SGCommonMethod.readInt32(values, ref datasize, ref newData.npcDt[j].npcAmount);
                    SGCommonMethod.readFloat(values, ref datasize, ref newData.npcDt[j].npcRadiusBestStep);

                    SGCommonMethod.readInt32(values, ref datasize, ref newData.npcDt[j].m_BornRotationY);

                    SGCommonMethod.readInt32(values, ref datasize, ref newData.npcDt[j].npcMonsterGenderID);
                    SGCommonMethod.readInt32(values, ref datasize, ref newData.npcDt[j].npcCamp);
                    SGCommonMethod.readInt32(values, ref datasize, ref newData.npcDt[j].npcWeapon);

                    SGCommonMethod.readInt32(values, ref datasize, ref newData.npcDt[j].npcMoveSpeedLevel);

                    SGCommonMethod.readFloat(values, ref datasize, ref newData.npcDt[j].npcMonsterBornPos.x);
                    SGCommonMethod.readFloat(values, ref datasize, ref newData.npcDt[j].npcMonsterBornPos.y);
                    SGCommonMethod.readFloat(values, ref datasize, ref newData.npcDt[j].npcMonsterBornPos.z);

                    SGCommonMethod.readFloat(values, ref datasize, ref newData.npcDt[j].moveTragetPos.x);
                    SGCommonMethod.readFloat(values, ref datasize, ref newData.npcDt[j].moveTragetPos.y);

                    SGCommonMethod.readFloat(values, ref datasize, ref newData.npcDt[j].m_targetPos.x);
                    SGCommonMethod.readFloat(values, ref datasize, ref newData.npcDt[j].m_targetPos.y);
                    SGCommonMethod.readFloat(values, ref datasize, ref newData.npcDt[j].m_targetPos.z);

                    SGCommonMethod.readFloat(values, ref datasize, ref newData.npcDt[j].m_startPos.x);
                    SGCommonMethod.readFloat(values, ref datasize, ref newData.npcDt[j].m_startPos.y);

                    SGCommonMethod.readFloat(values, ref datasize, ref newData.npcDt[j].m_circleCenterPos.x);
                    SGCommonMethod.readFloat(values, ref datasize, ref newData.npcDt[j].m_circleCenterPos.y);
                    SGCommonMethod.readFloat(values, ref datasize, ref newData.npcDt[j].m_circleCenterPos.z);

                    SGCommonMethod.readFloat(values, ref datasize, ref newData.npcDt[j].m_moveRange.x);
                    SGCommonMethod.readFloat(values, ref datasize, ref newData.npcDt[j].m_moveRange.y);

                    SGCommonMethod.readFloat(values, ref datasize, ref newData.npcDt[j].m_circleR);
                }
                SGCommonMethod.readInt32(values, ref datasize, ref newData.monsterGroupID);
                SGCommonMethod.readInt32(values, ref datasize, ref newData.trapPositionType);
                SGCommonMethod.readInt32(values, ref datasize, ref newData.isOn);
                // This column is also read into trapPositionType, so the value read here replaces
                // the one read two columns earlier.
                SGCommonMethod.readInt32(values, ref datasize, ref newData.trapPositionType);

                SGCommonMethod.readInt32(values, ref datasize, ref newData.trapSkillID);

                // GetTrapList reads these five values as a rectangle for mode 1 traps or as group
                // IDs for mode 2 traps.
                for (int k = 0; k < 5; ++k)
                {
                    SGCommonMethod.readDouble(values, ref datasize, ref newData.pos[k]);
                }
                m_BattleSceneData.Add(newData);

            }
        }
    }

    /// <summary>
    /// Reads the same row format without the trap count, camp and reserved columns. Each NPC entry
    /// adds a name and a level column, and each row ends with three objective names instead of trap
    /// columns. monsterTrapCount is set to 0, so GetTrapList yields no traps for tables read this
    /// way.
    /// </summary>
    private void LoadBattleScene_kjys(string sceneName)
    {
        m_BattleSceneData.Clear();
        char split = '\t';
        TextAsset text = SGLoadAssetBundle.Instance.GetResourceAsset("UserData/kjys/" + sceneName);
        string[] values1 = text.text.Split('\n');
        int datasize = 0;
        for (int i = 1; i < values1.Length; i++)
        {
            if (!values1[i].Equals(string.Empty) && values1[i].Contains(split + string.Empty))
            {
                string[] values = values1[i].Split(split);
                datasize = 0;
                CBattleSceneNPCRefreshData newData = new CBattleSceneNPCRefreshData();
                SGCommonMethod.readInt32(values, ref datasize, ref newData.battleSceneID);


                SGCommonMethod.readFloat(values, ref datasize, ref newData.huguUnit.x);
                SGCommonMethod.readFloat(values, ref datasize, ref newData.huguUnit.y);
                SGCommonMethod.readFloat(values, ref datasize, ref newData.huguUnit.z);

                SGCommonMethod.readInt32(values, ref datasize, ref newData.monsterTypeCount);
                newData.monsterTrapCount = 0;
                SGCommonMethod.readInt32(values, ref datasize, ref newData.monsterAmountMax);

                newData.m_delayRfreshTime = 0;
                newData.m_minDelayRefreshTime = 0;
                SGCommonMethod.readFloat(values, ref datasize, ref newData.m_delayRfreshTime);
                SGCommonMethod.readFloat(values, ref datasize, ref newData.m_minDelayRefreshTime);

                SGCommonMethod.readInt32(values, ref datasize, ref newData.monsterRefreshTypeID);

                for (int j = 0; j < 6; ++j)
                {
                    SGCommonMethod.readDouble(values, ref datasize, ref newData.param[j]);
                }
                SGCommonMethod.readInt32(values, ref datasize, ref newData.monsterRepeatRefresh);
                SGCommonMethod.readInt32(values, ref datasize, ref newData.monsterRefreshTime[0]);
                SGCommonMethod.readInt32(values, ref datasize, ref newData.monsterRefreshTime[1]);
                for (int j = 0; j < CBattleSceneNPCRefreshData.MaxNpcList; ++j)
                {
                    newData.npcDt[j] = new NpcData();
                    SGCommonMethod.readInt32(values, ref datasize, ref newData.npcDt[j].npcMonsterId);

                    SGCommonMethod.readChar(values, ref datasize, ref newData.npcDt[j].npcMonsterName);


                    SGCommonMethod.readInt32(values, ref datasize, ref newData.npcDt[j].npcAmount);
                    SGCommonMethod.readFloat(values, ref datasize, ref newData.npcDt[j].npcRadiusBestStep);
                    SGCommonMethod.readInt32(values, ref datasize, ref newData.npcDt[j].m_BornRotationY);
                    SGCommonMethod.readInt32(values, ref datasize, ref newData.npcDt[j].npcMonsterGenderID);
                    SGCommonMethod.readInt32(values, ref datasize, ref newData.npcDt[j].npcMonsterLevel);
                    SGCommonMethod.readInt32(values, ref datasize, ref newData.npcDt[j].npcCamp);
                    SGCommonMethod.readInt32(values, ref datasize, ref newData.npcDt[j].npcWeapon);
                    SGCommonMethod.readInt32(values, ref datasize, ref newData.npcDt[j].npcMoveSpeedLevel);

                    SGCommonMethod.readFloat(values, ref datasize, ref newData.npcDt[j].npcMonsterBornPos.x);
                    SGCommonMethod.readFloat(values, ref datasize, ref newData.npcDt[j].npcMonsterBornPos.y);
                    SGCommonMethod.readFloat(values, ref datasize, ref newData.npcDt[j].npcMonsterBornPos.z);

                    SGCommonMethod.readFloat(values, ref datasize, ref newData.npcDt[j].moveTragetPos.x);
                    SGCommonMethod.readFloat(values, ref datasize, ref newData.npcDt[j].moveTragetPos.y);

                    SGCommonMethod.readFloat(values, ref datasize, ref newData.npcDt[j].m_targetPos.x);
                    SGCommonMethod.readFloat(values, ref datasize, ref newData.npcDt[j].m_targetPos.y);
                    SGCommonMethod.readFloat(values, ref datasize, ref newData.npcDt[j].m_targetPos.z);

                    SGCommonMethod.readFloat(values, ref datasize, ref newData.npcDt[j].m_startPos.x);
                    SGCommonMethod.readFloat(values, ref datasize, ref newData.npcDt[j].m_startPos.y);

                    SGCommonMethod.readFloat(values, ref datasize, ref newData.npcDt[j].m_circleCenterPos.x);
                    SGCommonMethod.readFloat(values, ref datasize, ref newData.npcDt[j].m_circleCenterPos.y);
                    SGCommonMethod.readFloat(values, ref datasize, ref newData.npcDt[j].m_circleCenterPos.z);

                    SGCommonMethod.readFloat(values, ref datasize, ref newData.npcDt[j].m_moveRange.x);
                    SGCommonMethod.readFloat(values, ref datasize, ref newData.npcDt[j].m_moveRange.y);

                    SGCommonMethod.readFloat(values, ref datasize, ref newData.npcDt[j].m_circleR);
                }

                // The buffer is reused for all three reads. new string copies its current
                // characters, so each stored name stays unaffected by later reads.
                char[] objectiveName = new char[] { '0' };
                for (int k = 0; k < 3; ++k)
                {
                    SGCommonMethod.readChar(values, ref datasize, ref objectiveName);
                    newData.ObjectiveNameFin[k] = new string(objectiveName);
                }
                m_BattleSceneData.Add(newData);

            }
        }
    }
    #endregion
}
