/*
 * Controls the skill panel, which holds four cell slots taken from the children of Background/Grid
 * in Start. Init clears the lists, resets the view and initialises one cell per skill row of the
 * avatar. It forwards each cell's unlock event outward and records which spell skills below max
 * can be unlocked or upgraded. One random entry of each list then gets a marker icon.
 * OnSelectChanged reports the checked cell's spell ID, and the close button hides the view.
 */
using UnityEngine;
using VeldaRel.ArmourWarrior.UI;
using System;
using System.Collections.Generic;


namespace VeldaRel.ArmourWarrior.UI
{
public class SkillViewModel : MonoBehaviour
{
	public SkillView View;						//视图
	public SkillModel Model;					//模型
	
	private GameObject[] m_cellSkillIconSet;										//保存各技能Icon娃娃

	private readonly List<int> m_canUnlockedList = new List<int>();					//保存可解锁技能列表
	private readonly List<int> m_canUpgradedList = new List<int>();					//保存可升级技能列表


	#region event
	public event Action<int> SelectSkillChangedEvent;								//周知切换技能
	public event Action<int> SkillUnlockEvent;										//当技能解锁，通知外部管理器
	#endregion
	private void Awake()
	{
		Model = new SkillModel();
		// Fixed at four slots, so the grid may have at most four children and an avatar at most
		// four skill rows.
		m_cellSkillIconSet = new GameObject[4];										//技能图标数量
	}
	
	private void Start()
	{
		GameObject skillGrid = transform.Find("Background/Grid").gameObject;		//技能图标面板
		for(int i = 0 ; i < skillGrid.transform.childCount;i++)
		{
			m_cellSkillIconSet[i] = skillGrid.transform.GetChild(i).gameObject; 	//获得子物体
		}

		View.ClickCloseButtonEvent += OnClickCloseButton;
	}

	/// <summary>
	/// Start must have run first, because it fills the slots this loop reads.
	/// </summary>
	public void Init(int avatarID)
	{
		//adjust data
		Reset();
		View.Reset();
		
		List<SheetManager.SkillPropRow> skillList = SheetManager.SkillProp.FindByAvatarID(avatarID);
		//init skill data
		for(int i=0; i < skillList.Count;i++)
		{
			SkillCellViewModel skillCell = m_cellSkillIconSet[i].GetComponent<SkillCellViewModel>();
			skillCell.Init(SingletonBehaviour<DataPool>.Instance.playerUnit.avatarSkills.Find(skill=>skill.skillID == skillList[i].SpellID));
			// This adds a handler each time Init is called, after removing the one from the previous
			// Init.
			skillCell.SkillUnlockEvent -= OnSkillUnlock;
			skillCell.SkillUnlockEvent += OnSkillUnlock;


			//keep can unlock skill and can level up model list
			bool isSelectSkill = skillCell.Model.SkillPropertyData.IsSpell;
			int skillMaxLevel = skillCell.Model.skillMaxlevel;
			int skillCurrentLevel = skillCell.Model.SkillLevel;
			bool isUnlock = skillCell.Model.IsUnlock;

			// A spell skill at level 3 of 5 goes to the unlock list when locked and to the upgrade
			// list when unlocked; at level 5 it goes to neither. The slot index i is stored, not
			// the spell ID.
			if(isSelectSkill == true && skillCurrentLevel < skillMaxLevel)
			{
				if(isUnlock == true)
				{
					m_canUpgradedList.Add(i);
				}
				else
				{
					m_canUnlockedList.Add(i);
				}
			}
		}

		RandomUnlockIcon();
		RandomUpgradeIcon();
	}

	public void Show()
	{
		View.Show();
	}

	public void Hide()
	{
		View.Hide();
	}

	public void Reset()
	{
		m_canUpgradedList.Clear();
		m_canUnlockedList.Clear();
	}

	private void OnDestroy()
	{
		Reset();
		// Unsubscribes from every slot's cell, matching the subscriptions made in Init.
		for(int i = 0;i < m_cellSkillIconSet.Length;i++)
		{
			SkillCellViewModel skillCell = m_cellSkillIconSet[i].GetComponent<SkillCellViewModel>();
			skillCell.SkillUnlockEvent-= OnSkillUnlock;
		}
		View.ClickCloseButtonEvent -= OnClickCloseButton;
	}

	public void OnSkillUnlock(int skillID)
	{
		if(SkillUnlockEvent != null)
		{
			SkillUnlockEvent(skillID);
		}
	}

	
	//切换技能, 1,控制其他View内部技能效果播放 2,Model内部切换数据 
	public void OnSelectChanged()
	{
		//选择了
		if(UIToggle.current.isChecked == true && SelectSkillChangedEvent != null)
		{
			//获取组合UI组合类切换类
			SkillCellViewModel skillIcon = UIToggle.current.GetComponentInParent<SkillCellViewModel>();
			
			//通知管理类切换到该ID技能
			if(skillIcon != null)
			{
				// UIToggle.current is the toggle that fired. Acting only when it is checked means
				// a toggle being unchecked reports nothing, and GetComponentInParent finds the
				// cell above it.
				SelectSkillChangedEvent(skillIcon.Model.SkillPropertyData.SpellID);
			}

		}
	}

	private void OnClickCloseButton(object sender, EventArgs args)
	{
		Hide();
	}

	private bool Validate(bool isChecked)
	{
		return true;
	}

	private void RandomUnlockIcon()
	{
		if(m_canUnlockedList.Count <= 0)
		{
			return;
		}
		
		// Range's integer upper bound is exclusive, so a list of 3 yields an index from 0 to 2.
		int randomIndex = UnityEngine.Random.Range(0, m_canUnlockedList.Count);
		// The entry is a slot index into m_cellSkillIconSet.
		int splid = m_canUnlockedList[randomIndex];
		SkillCellViewModel skill = m_cellSkillIconSet[splid].GetComponent<SkillCellViewModel>();
		skill.View.ShowLockIcon(true);
	}

	private void RandomUpgradeIcon()
	{
		if(m_canUpgradedList.Count <= 0)
		{
			return;
		}

		int randomIndex = UnityEngine.Random.Range(0, m_canUpgradedList.Count);
		int skillIndex = m_canUpgradedList[randomIndex];

		SkillCellViewModel skill = m_cellSkillIconSet[skillIndex].GetComponent<SkillCellViewModel>();
		skill.View.ShowUpgradeIcon(true);
	}


}
}//end namespace
