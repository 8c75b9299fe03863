/*
 * Holds one saved hero's level, exp, skills and wings, and derives level-ups and stats from
 * SheetManager's tables. AddExp climbs the level-exp rows from the current level, spending each
 * row's Exp, with GetMaxLevel as the ceiling. The attribute and power lookups both read the
 * level-prop row matching the hero's ID and current level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 捕将数据：存档里保存的一个英雄（等级、经验、翅膀、技能）
/// </summary>
[Serializable]
public class AvatarData
{
	/// <summary>
	/// 角色特性（AvatarBasic表的整数值）
	/// </summary>
	public enum CharacteristicType
	{
		Nature = 0,		//  自然
		Quantum,		//  量子
		Nanometer,		//  纳米
		Biochemical,	//  生化
		HighSpeed,		//  高速
	}

	/// <summary>
	/// 属性总和（等级属性加翅膀加成）
	/// </summary>
	public class TotalAttribute
	{
		public float Attack;
		public float Defence;
		public float Hp;
		public float Crit;
	}

	public int ID;
	public EncryptInt32 Level;
	public EncryptInt32 Exp;
	public bool isTryAvatar;
	public List<SkillData> SkillDatas;

	//  翅膀
	public int m_equipWingsID;
	public int m_equipWingsLevel;
	public List<int> m_haveWingsIDs;

	public AvatarData()
	{
		ID = 0;
		Level = 1;
		Exp = 0;
		isTryAvatar = false;
		SkillDatas = new List<SkillData>();
		m_equipWingsID = 0;
		m_equipWingsLevel = 0;
		m_haveWingsIDs = new List<int>();
	}

	public AvatarData(int id) : this()
	{
		ID = id;
	}

	/// <summary>
	/// 数值表里的默认捕将（1级，没有经验）
	/// </summary>
	public static AvatarData GetDefaultAvatar(int id)
	{
		return new AvatarData(id);
	}

	/// <summary>
	/// 捕将的最高等级：等级经验表的最后一级
	/// </summary>
	public static int GetMaxLevel()
	{
		// Takes the largest Level in the table, whatever the row order. Starting at 1 means an
		// empty or missing table caps at 1, so AddExp then adds nothing.
		int max = 1;
		SheetManager.AvatarLevelExpRow[] rows = SheetManager.AvatarLevelExp.GetAll();
		if (rows != null)
		{
			for (int i = 0; i < rows.Length; i++)
			{
				max = Mathf.Max(max, rows[i].Level);
			}
		}
		return max;
	}

	/// <summary>
	/// 加经验，经验够等级经验表当前等级所需就升级，可连升；到最高等级后经验不再累加。
	/// 升了级返回true
	/// </summary>
	public bool AddExp(int exp, AnalyzeType type)
	{
		if (exp <= 0)
		{
			return false;
		}
		int maxLevel = GetMaxLevel();
		int level = Level;
		if (level >= maxLevel)
		{
			return false;
		}
		int curExp = (int)Exp + exp;
		bool levelUp = false;
		// Example: level 3 with Exp 40 gains 100, and the rows need 80 at level 3 and 120 at level
		// 4. The 140 pays 80 to reach level 4, and the remaining 60 is short of 120, giving level
		// 4 with Exp 60.
		while (level < maxLevel)
		{
			SheetManager.AvatarLevelExpRow row = SheetManager.AvatarLevelExp.FindByLevel(level);
			// A missing row stops the climb and keeps the remaining exp.
			if (row == null || curExp < row.Exp)
			{
				break;
			}
			curExp -= row.Exp;
			level++;
			levelUp = true;
		}
		if (level >= maxLevel)
		{
			// Leftover exp is discarded on reaching the cap.
			curExp = 0;
		}
		Level = level;
		Exp = curExp;
		return levelUp;
	}

	public void AddPrepaidWings(int wingsID)
	{
		// Adding a wing ID that is already owned does nothing.
		if (!m_haveWingsIDs.Contains(wingsID))
		{
			m_haveWingsIDs.Add(wingsID);
		}
	}

	public bool CheckHaveWings(int wingsID)
	{
		return m_haveWingsIDs.Contains(wingsID);
	}

	/// <summary>
	/// 等级属性表里这个捕将当前等级的属性
	/// </summary>
	public TotalAttribute GetTotalAttribute()
	{
		// Without a matching row, every stat stays 0, as GetCombatPower's power does.
		TotalAttribute result = new TotalAttribute();
		SheetManager.AvatarLevelPropRow row = SheetManager.AvatarLevelProp.FindByID_Level(ID, Level);
		if (row != null)
		{
			result.Attack = row.AP;
			result.Defence = row.CP;
			result.Hp = row.HP;
			result.Crit = row.CRT;
		}
		return result;
	}

	/// <summary>
	/// 战斗力：等级属性表的战力
	/// </summary>
	public int GetCombatPower()
	{
		SheetManager.AvatarLevelPropRow row = SheetManager.AvatarLevelProp.FindByID_Level(ID, Level);
		if (row == null)
		{
			return 0;
		}
		return row.Power;
	}
}
