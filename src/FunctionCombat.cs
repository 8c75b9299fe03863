using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The combat rules: builds the heroes' and enemies' combat values from the tables and settles
/// each attack between them (hit, miss, dodge, crit and damage), skills and revives.
/// </summary>
public static class FunctionCombat
{
	// The row of CombatFormula that holds the damage formula.
	const int DAMAGE_FORMULA_ID = 1;

	/// <summary>
	/// Builds the combat values of the hero in slot index of the team the battle type plays.
	/// </summary>
	public static CPlayerPropValues InitAvatar(int index, BattleManager.CombatType combatType)
	{
		CPlayerPropValues ppv = new CPlayerPropValues();
		InitAvatarBasProp(ppv, index, combatType);
		ppv.CurHP = ppv.FinalMaxHP;
		ppv.CurMP = ppv.FinalMaxMP;
		ppv.Charge = 0;
		return ppv;
	}

	/// <summary>
	/// (Re)computes the hero's maximum values and rates from its current level, e.g. after a
	/// level-up in battle; the current HP and MP are left to the caller.
	/// </summary>
	public static void InitAvatarBasProp(CPlayerPropValues ppv, int index, BattleManager.CombatType combatType)
	{
		if (ppv.ID <= 0)
		{
			ppv.ID = GetTeamAvatarID(index, combatType);
		}

		AvatarData avatar = DataPool.Instance.playerUnit.GetAvatar(ppv.ID);
		ppv.Level = avatar != null ? (int)avatar.Level : 1;

		SheetManager.AvatarLevelPropRow levelRow = SheetManager.AvatarLevelProp.FindByID_Level(ppv.ID, ppv.Level);
		if (levelRow == null)
		{
			List<SheetManager.AvatarLevelPropRow> rows = SheetManager.AvatarLevelProp.FindByID(ppv.ID);
			levelRow = rows.Count > 0 ? rows[rows.Count - 1] : new SheetManager.AvatarLevelPropRow();
		}

		float maxHP = levelRow.HP;
		ppv.FinalAttack = levelRow.AP;
		ppv.FinalDefence = levelRow.CP;
		ppv.CritHurt = levelRow.ExplodeHurt > 0 ? levelRow.ExplodeHurt : 1.0f;
		ppv.Hit = GetGlobalRate("PlayerHitRate");
		ppv.Dodge = GetGlobalRate("PlayerDodgeRate");
		ppv.Crit = GetGlobalRate("PlayerCritRate");
		ppv.BonusDamage = 0;

		// Wings add HP, hit and dodge rates and a share of extra damage.
		List<int> wingsLevel = DataPool.Instance.playerUnit.m_wingsLevel;
		int wingLv = (ppv.ID >= 1 && ppv.ID <= wingsLevel.Count) ? wingsLevel[ppv.ID - 1] : 0;
		if (wingLv > 0)
		{
			SheetManager.WingsRow wingRow = SheetManager.Wings.FindByAvatarID_Level(ppv.ID, wingLv);
			if (wingRow != null)
			{
				maxHP += wingRow.fEHP;
				ppv.Hit += wingRow.fHitRate;
				ppv.Dodge += wingRow.fDodgeRate;
				ppv.BonusDamage += wingRow.fBunsDamage;
			}
		}

		ppv.FinalMaxHP = Mathf.Max(1, Mathf.CeilToInt(maxHP));
		ppv.FinalMaxMP = Mathf.Max(0, (int)GetGlobalRate("PlayerMaxMP"));

		// The hero's skills, in the table's order: skill button n uses the n-th (UseSkillOnce refuses a locked one).
		ppv.m_Props.Clear();
		foreach (SheetManager.SkillPropRow skillRow in SheetManager.SkillProp.FindByAvatarID(ppv.ID))
		{
			ppv.m_Props.Add(skillRow.SpellID);
		}
	}

	/// <summary>
	/// Builds an enemy's combat values from its EnemyProp row.
	/// </summary>
	public static CNPCPropValues InitNPC(CDataIn_Init input)
	{
		CNPCPropValues npc = new CNPCPropValues();
		npc.ID = input.NPCID;
		SheetManager.EnemyPropRow row = SheetManager.EnemyProp.FindByID(input.NPCID);
		if (row != null)
		{
			npc.MaxHP = row.BaseHP;
			npc.Attack = row.BaseAttack;
			npc.Defence = row.BaseDefence;
			npc.Hit = row.hit;
			npc.Dodge = row.dog;
			npc.Crit = row.ct;
		}
		npc.MaxHP = Mathf.Max(1, npc.MaxHP);
		npc.HP = npc.MaxHP;
		npc.CritHurt = GetFormula().CoffMax;
		return npc;
	}

	/// <summary>
	/// Settles one attack between the hero in play and the enemy npc. ShifterHneck false: the
	/// hero strikes the enemy (with skill SkillID, or the plain attack for 0); true: the enemy
	/// strikes the hero. The rolls come in this order: the defender's dodge, then the attacker's
	/// miss (1 - hit rate), then the attacker's crit. A kill is told to BattleManager; the hero's
	/// HP reaching zero records the death and opens the death dialog.
	/// </summary>
	public static void CallAtack(CDataIn_Update callIn, CDataOut_Update callOut, CNPCPropValues npc)
	{
		callOut.Damage = 0;
		callOut.IsMiss = false;
		callOut.IsDodge = false;
		callOut.IsOngoing = false;
		callOut.IsDead = false;
		callOut.DropItems.Clear();
		callOut.Exp = 0;

		PlayerProperty player = PlayerPropertyUpdate.Instance.m_props;
		if (player == null || player.m_basicProp == null || npc == null)
		{
			return;
		}
		CPlayerPropValues hero = player.m_basicProp;
		bool foeStrikes = callIn.ShifterHneck;

		// Nobody strikes from the grave, and the dead are not struck again.
		if (hero.CurHP <= 0 || npc.HP <= 0)
		{
			return;
		}

		float attack = foeStrikes ? npc.Attack : hero.FinalAttack;
		float defence = foeStrikes ? hero.FinalDefence : npc.Defence;
		float hit = foeStrikes ? npc.Hit : hero.Hit;
		float dodge = foeStrikes ? hero.Dodge : npc.Dodge;
		float crit = foeStrikes ? npc.Crit : hero.Crit;
		float critHurt = foeStrikes ? npc.CritHurt : hero.CritHurt;

		if (Random.value < dodge)
		{
			callOut.IsDodge = true;
			return;
		}
		if (Random.value >= hit)
		{
			callOut.IsMiss = true;
			return;
		}
		bool isCrit = Random.value < crit;

		float damage = GetDamage(attack, defence);
		if (!foeStrikes)
		{
			damage *= (1.0f + hero.BonusDamage) * GetSkillModifier(hero.ID, callIn.SkillID);
		}
		if (isCrit)
		{
			damage *= Mathf.Min(critHurt, GetFormula().CoffMax);
		}
		int dmg = Mathf.Max(1, (int)System.Math.Round(damage));
		callOut.Damage = dmg;
		callOut.IsOngoing = isCrit;

		// The thousand-fight simulation only counts; it tells no one.
		bool tell = !BattleManager.Instance.GetIsSimCombat1000Time();
		if (foeStrikes)
		{
			hero.CurHP = Mathf.Max(0, hero.CurHP - dmg);
			if (tell)
			{
				BattleManager.Instance.DmgBy(dmg);
			}
			if (hero.CurHP <= 0)
			{
				callOut.IsDead = true;
				if (tell)
				{
					PlayerDie();
				}
			}
		}
		else
		{
			npc.HP = Mathf.Max(0, npc.HP - dmg);
			if (npc.HP <= 0)
			{
				callOut.IsDead = true;
				if (tell)
				{
					DropOnKill(npc, callOut);
					BattleManager.Instance.TellKillOneFoe(npc.ID);
				}
			}
		}
	}

	/// <summary>
	/// A killed enemy drops a roll of its drop table (EnemyProp BaseDropID): exp is given at once
	/// and told in callOut.Exp; the rest become pickups (callOut.DropItems) that the scene grants
	/// when the hero reaches them. nLevel is the pickup pool: 1 gold, 21 diamonds.
	/// </summary>
	static void DropOnKill(CNPCPropValues npc, CDataOut_Update callOut)
	{
		SheetManager.EnemyPropRow row = SheetManager.EnemyProp.FindByID(npc.ID);
		List<WealthData> drops = row != null ? CommonFunc.RandomDrop(row.BaseDropID) : null;
		for (int i = 0; drops != null && i < drops.Count; ++i)
		{
			if (drops[i].m_type == WealthData.Type.Exp)
			{
				callOut.Exp += drops[i].m_number;
				continue;
			}
			CDataOut_DropItem item = CommonFunc.WealthData2DropItemData(drops[i]);
			if (item.nLevel <= 0)
			{
				item.nLevel = 1;
			}
			callOut.DropItems.Add(item);
		}
		if (callOut.Exp > 0)
		{
			BattleManager.Instance.AddRewardRuntime(new WealthData(WealthData.Type.Exp, callOut.Exp, 0));
		}
	}

	/// <summary>
	/// The hero in play uses the skill CallAttackSkillID: it must be unlocked and its MP cost at
	/// the hero's level must be at hand; the MP is then spent.
	/// </summary>
	public static void UseSkillOnce(CPlayerCall_In callIn, CPlayerCall_Out callOut)
	{
		callOut.IsSkillUsed = false;
		callOut.CostMP = 0;
		PlayerProperty player = PlayerPropertyUpdate.Instance.m_props;
		if (player == null || player.m_basicProp == null || player.m_basicProp.CurHP <= 0)
		{
			return;
		}
		CPlayerPropValues hero = player.m_basicProp;
		int skillID = callIn.CallAttackSkillID;
		SkillData skill = DataPool.Instance.playerUnit.avatarSkills.Find((SkillData s) => { return s.skillID == skillID; });
		if (skill == null || !skill.IsUnlock)
		{
			return;
		}
		SheetManager.SkillMPCostRow costRow = SheetManager.SkillMPCost.FindBySkillID_AvatarLevel(skillID, hero.Level);
		int cost = costRow != null ? costRow.MPCost : 0;
		if (hero.CurMP < cost)
		{
			return;
		}
		hero.CurMP -= cost;
		callOut.CostMP = cost;
		callOut.IsSkillUsed = true;
	}

	/// <summary>
	/// Brings the hero in play back with full HP and MP.
	/// </summary>
	public static void PlayerRelive()
	{
		PlayerProperty player = PlayerPropertyUpdate.Instance.m_props;
		if (player == null || player.m_basicProp == null)
		{
			return;
		}
		player.m_basicProp.CurHP = player.m_basicProp.FinalMaxHP;
		player.m_basicProp.CurMP = player.m_basicProp.FinalMaxMP;
	}

	/// <summary>
	/// The hero in play has fallen: the battle records it, and outside the endless waves (which
	/// end on their own) the death dialog offers the revive.
	/// </summary>
	static void PlayerDie()
	{
		PlayerPropertyUpdate.Instance.m_isPlayerAlive.Add(PlayerPropertyUpdate.Instance.m_battleIdx);
		BattleManager.Instance.RecordDie();
		if (BattleManager.Instance.Battle_type != BattleManager.CombatType.EndlessCombat)
		{
			BattleManager.Instance.MakeGamePause();
			UI_Manager.GetPanel<UI_DeadDialogPanel>(UI_Manager.PanelType.DeadDialogPanel).Show();
		}
	}

	/// <summary>
	/// Damage before crit and skill: attack * Base * attack / (attack + defence * Coff1) + Coff2,
	/// e.g. 120 against 10 with Base 1, Coff1 1 and Coff2 0 gives 110.77.
	/// </summary>
	static float GetDamage(float attack, float defence)
	{
		SheetManager.CombatFormulaRow f = GetFormula();
		float div = attack + defence * f.Coff1;
		if (div <= 0)
		{
			return attack * f.Base + f.Coff2;
		}
		return attack * f.Base * attack / div + f.Coff2;
	}

	static SheetManager.CombatFormulaRow GetFormula()
	{
		SheetManager.CombatFormulaRow f = SheetManager.CombatFormula.FindByID(DAMAGE_FORMULA_ID);
		if (f == null)
		{
			f = new SheetManager.CombatFormulaRow();
			f.Base = 1;
			f.Coff1 = 1;
			f.Coff2 = 0;
			f.CoffMax = 2;
		}
		return f;
	}

	/// <summary>
	/// A skill strikes with AvatarModifier percent of the hero's attack at the skill's level; the
	/// plain attack (0) and unknown skills with 100 percent.
	/// </summary>
	static float GetSkillModifier(int avatarID, int skillID)
	{
		if (skillID <= 0)
		{
			return 1.0f;
		}
		SkillData skill = DataPool.Instance.playerUnit.avatarSkills.Find((SkillData s) => { return s.skillID == skillID; });
		int level = (skill != null && skill.skillLevel > 0) ? skill.skillLevel : 1;
		SheetManager.SkillUpgradeRow row = SheetManager.SkillUpgrade.FindByID_Level(skillID, level);
		if (row == null || row.AvatarModifier <= 0)
		{
			return 1.0f;
		}
		return row.AvatarModifier / 100.0f;
	}

	static float GetGlobalRate(string name)
	{
		SheetManager.OthersRow row = SheetManager.Others.FindByName(name);
		return row != null ? row.BaseValueFloat : 0;
	}

	static int GetTeamAvatarID(int index, BattleManager.CombatType combatType)
	{
		List<int> ids = PlayerPropertyUpdate.Instance.GetAvatarList(combatType);
		if (index >= 0 && index < ids.Count)
		{
			return ids[index];
		}
		if (ids.Count > 0)
		{
			return ids[0];
		}
		List<AvatarData> owned = DataPool.Instance.playerUnit.AvatarList;
		return owned != null && owned.Count > 0 ? (int)owned[0].ID : 1;
	}
}
