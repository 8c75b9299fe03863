/*
 * Builds one PlayerProperty per chosen avatar for a combat type, with a matching list of wing
 * model names, and tracks the active one through m_battleIdx and m_props. GetAvatarList gives the
 * order, and the other methods index both lists by that order.
 */
using UnityEngine;
using Heluo;
using Heluo.Data;
using System.Collections.Generic;
using System;

public class PlayerPropertyUpdate : Singleton<PlayerPropertyUpdate>
{
    public int m_battleIdx = 0;
    public PlayerProperty m_props;
    public List<PlayerProperty> m_playerPropLst = new List<PlayerProperty>();
    public List<int> m_isPlayerAlive = new List<int>();

    public List<string> m_playerWingsName = new List<string>();

	/// <summary>
	/// For None only entry 0 is created, without a wing name, and m_battleIdx and m_props are left
	/// unchanged.
	/// </summary>
	public void InitAvatarList(BattleManager.CombatType combatType)
    {
        m_playerPropLst.Clear();
        m_playerWingsName.Clear();

        List<int> avatarlist = GetAvatarList(combatType);

        if (combatType == BattleManager.CombatType.None)
        {
            m_playerPropLst.Add(new PlayerProperty());
            m_playerPropLst[0].m_basicProp = FunctionCombat.InitAvatar(0, combatType);
        }
        else 
        {
            //创建多个player对象
            for (int i = 0; i < avatarlist.Count; i++)
            {
                m_playerPropLst.Add(new PlayerProperty());
                m_playerPropLst[i].m_basicProp = FunctionCombat.InitAvatar(i, combatType);

                AvatarData avData = DataPool.Player.GetAvatar(avatarlist[i]);
                // Wing levels are indexed by avatar ID minus 1; level 0 gives an empty name, any
                // other level gives the model name from the Wings row.
                m_playerWingsName.Add(DataPool.Player.m_wingsLevel[(int)(avData.ID - 1)] == 0 ? string.Empty : SheetManager.Wings.FindByAvatarID_Level((int)avData.ID, DataPool.Player.m_wingsLevel[(int)(avData.ID - 1)]).sModelName1);
            } 
            m_battleIdx = 0;
            m_props = m_playerPropLst[m_battleIdx];
        }
		m_isPlayerAlive.Clear();
    }

	/// <summary>
	/// Appends the bought avatar to the story list, saves, and builds its entry as avatar 1 of a
	/// story battle.
	/// </summary>
	public void AddNewBuyAvatar()
	{
        DataPool.Player.ChoicePlayAvatarIDs.Add(BattleManager.Instance.ID2Buy);
        //创建一个
        PlayerProperty newOne = new PlayerProperty();
        m_playerPropLst.Add(newOne);
        newOne.m_basicProp = FunctionCombat.InitAvatar(1, BattleManager.CombatType.DrameCombat);

        List<int> avatarlist = GetAvatarList(BattleManager.CombatType.DrameCombat);
        // Index 1 of the filtered list is the bought avatar when exactly one nonzero ID came
        // before it.
        AvatarData avData = DataPool.Player.GetAvatar(avatarlist[1]);
        m_playerWingsName.Add(DataPool.Player.m_wingsLevel[(int)(avData.ID - 1)] == 0 ? string.Empty : SheetManager.Wings.FindByAvatarID_Level((int)avData.ID, DataPool.Player.m_wingsLevel[(int)(avData.ID - 1)]).sModelName1);

        DataPool.Player.m_usedAvatar.Add(BattleManager.Instance.ID2Buy);
        DataPool.Instance.SaveData();
	}

    /// <summary>
    /// Reinitialises existing entries in place, so the list must already hold at least as many
    /// entries as there are avatars.
    /// </summary>
    public void RefreshAvatarList(BattleManager.CombatType combatType)
    {
        List<int> avatarlist = GetAvatarList(combatType);
        if (combatType == BattleManager.CombatType.None)
        {
            m_playerPropLst[0].m_basicProp = FunctionCombat.InitAvatar(0, combatType);
        }
        else
        {
            m_playerWingsName.Clear();
            //创建多个player对象
            for (int i = 0; i < avatarlist.Count; i++)
            {
                m_playerPropLst[i].m_basicProp = FunctionCombat.InitAvatar(i, combatType);

                AvatarData avData = DataPool.Player.GetAvatar(avatarlist[i]);
                m_playerWingsName.Add(DataPool.Player.m_wingsLevel[(int)(avData.ID - 1)] == 0 ? string.Empty : SheetManager.Wings.FindByAvatarID_Level((int)avData.ID, DataPool.Player.m_wingsLevel[(int)(avData.ID - 1)]).sModelName1);
            }
        }
    }

    /// <summary>
    /// Returns the first index not listed in m_isPlayerAlive, or -1 when every index is listed or
    /// there are none.
    /// </summary>
    public int GetFirstAliveAvatar()
    {
        for (int i = 0; i < m_playerPropLst.Count; i++)
        {
			if(!m_isPlayerAlive.Contains(i))
			{
				return i;
			}
        }
		return -1;
    }

    //投入顺序
    public List<int> GetAvatarList(BattleManager.CombatType type)
    {
        // Copies the saved list, so removing zeros leaves DataPool unchanged; None returns an
        // empty list.
        List<int> avatarlist = new List<int>();
        switch (type)
        { 
            case BattleManager.CombatType.DrameCombat:
                avatarlist = new List<int>(DataPool.Player.ChoicePlayAvatarIDs);
                break;
            case BattleManager.CombatType.EndlessCombat:
                avatarlist = new List<int>(DataPool.Player.ChoiceLimitAvatarIDs);
                break;
            case BattleManager.CombatType.BossCombat:
                avatarlist = new List<int>(DataPool.Player.ChoiceBossAvatarIDs);
                break;
        }

        for (int i = 0; i < avatarlist.Count; i++)
        {
            if (avatarlist[i] == 0)
            {
                avatarlist.RemoveAt(i);
                // Steps back to check the element that shifted in: [3, 0, 0, 5] becomes [3, 5].
                i--;
            }
        }
        return avatarlist;
    }

    public bool[] CheckAvatarGoldMode()
    {
        // Fixed at two slots; slots without an avatar stay false.
        bool[] isGoldAvatar = new bool[2];
        for (int i = 0; i < m_playerPropLst.Count; i++)
        {
            isGoldAvatar[i] = m_playerPropLst[i].IsActiveGoldAvatar();
        }
        return isGoldAvatar;
    }
}
