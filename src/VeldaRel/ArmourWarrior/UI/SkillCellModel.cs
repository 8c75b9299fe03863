/*
 * Holds the data for one skill cell: the player's SkillData plus the SkillProp and SkillUpgrade
 * sheet rows looked up from it. Init must run before any property that reads m_skillData or
 * m_skillProp. Setting SkillLevel writes the level into the SkillData and looks up the upgrade row
 * again, so both stay at the same level.
 */
using UnityEngine;

namespace VeldaRel.ArmourWarrior.UI
{
	public class SkillCellModel
	{
		private SheetManager.SkillPropRow m_skillProp;

		private SheetManager.SkillUpgradeRow m_skillUpgrade;

		private SkillData m_skillData;

		private int m_cellIndex;

		private int m_skillMaxLevel;

		public SkillCellModel()
		{
		}

		public SheetManager.SkillPropRow SkillPropertyData
		{
			get
			{
				return this.m_skillProp;
			}
		}

		public SheetManager.SkillUpgradeRow SkillUpgradeData
		{
			get
			{
				return this.m_skillUpgrade;
			}
		}

		public int SkillLevel
		{
			get
			{
				return this.m_skillData.skillLevel;
			}
			set
			{
				this.m_skillData.skillLevel = value;
				// Re-read so that SkillUpgradeData matches the new level.
				this.m_skillUpgrade = SheetManager.SkillUpgrade.FindByID_Level(this.m_skillProp.SpellID, this.m_skillData.skillLevel);
			}
		}

		public bool IsUnlock
		{
			get
			{
				return this.m_skillData.IsUnlock;
			}
			set
			{
				this.m_skillData.IsUnlock = value;
			}
		}

		/// <summary>
		/// The level cap the cell was shown with (the SkillMaxLevel value of the Others table).
		/// </summary>
		public int skillMaxlevel
		{
			get
			{
				return this.m_skillMaxLevel;
			}
			set
			{
				this.m_skillMaxLevel = value;
			}
		}

		public int CellIndex
		{
			get
			{
				return this.m_cellIndex;
			}
			set
			{
				this.m_cellIndex = value;
			}
		}

		public void Init(SkillData data)
		{
			this.m_skillData = data;
			// The prop row supplies the SpellID that, together with the level, keys the upgrade
			// row.
			this.m_skillProp = SheetManager.SkillProp.FindByID(data.skillID);
			this.m_skillUpgrade = SheetManager.SkillUpgrade.FindByID_Level(this.m_skillProp.SpellID, this.m_skillData.skillLevel);
		}
	}
}
