using System;
using UnityEngine.Events;
using UnityEngine;
using VeldaRel.ArmourWarrior.UI;


namespace VeldaRel.ArmourWarrior.UI
{


/// <summary>
/// Presenter for one skill slot: it pairs a SkillCellView with a SkillCellModel and turns unlock or
/// upgrade clicks into currency spending.
/// </summary>
public class SkillCellViewModel : MonoBehaviour
{
	public SkillCellView View;						//视图
	public SkillCellModel Model;					//模型
	
	public event Action<int> SkillUnlockEvent;

	private void Awake()
	{
		// Created in Awake so Model exists before any outside Init call, which can come before
		// Start runs.
		Model = new SkillCellModel();
	}
	
	private void Start()
	{
	}

	public void Init( SkillData skill)
	{
		Model.Init(skill);
		
		//reset
		View.UnInit();
		View.Init();
		View.Reset();
	
		View.SetSkillIcon(Model.SkillIcon.iconName);

		//skill is select skill
		if(Model.SkillIcon.isSelectSkill)
		{
			View.ShowSkillAttribute(true);
			SheetManager.OthersRow maxLevel = SheetManager.OthersSheet.FindByName("SkillMaxLevel");
			View.SetSkillAttribute(Model.currentLevel,maxLevel.Value,Model.SkillProp.hurtValue,Model.SkillProp.hurtRate);
			// Cached here so SkillUpgrade and SkillUnlock can re-check the cap without reading the
			// sheet again; it is only set for select skills.
			Model.skillMaxlevel = maxLevel.Value;
			
			//hadunlock and is not max level
			if(Model.isUnlock)
			{
				ShowUpgradeOrMaxlevel(maxLevel.Value);
			}
			else
			{
				ShowUnlock();
			}

		}
		else
		{
			View.SetSkillDescription(Model.SkillIcon.description);

		}
		

	}

	public void SetValidator(UIToggle.Validate validateDelegate)
	{
		View.SkillToggle.validator = validateDelegate;
	}

	private void ShowUpgradeOrMaxlevel(int maxLevelValue)
	{
		//level >= max
		if(Model.currentLevel >= maxLevelValue)
		{
			HideUpgrade();
			View.ShowMaxLevel(true);
		}
		else
		{
			ShowUpgrade();
		}
	}

	private void ShowUnlock()
	{
		View.ShowSkillUnlock(true);
		// Removing before adding keeps exactly one handler when Init runs again on the same cell,
		// so a single click cannot charge twice.
		View.ClickSkillUnlockEvent -= OnClickSKillUnlock;
		View.ClickSkillUnlockEvent += OnClickSKillUnlock;
		
		View.ShowCurrency(true);
		View.SetCurrency((WealthData.Type)(Model.SkillIcon).unlockType,Model.SkillIcon.unlockCurrency);
	}

	private void HideUnlock()
	{
		View.ShowSkillUnlock(false);
		View.ShowLockIcon(false);
		View.ClickSkillUnlockEvent -= OnClickSKillUnlock;
		
		View.ShowCurrency(false);
	}

	private void ShowUpgrade()
	{
		View.ShowSkillUpgrade(true);
		View.ClickSkillUpgradeEvent -= OnClickSkillUpgrade;
		View.ClickSkillUpgradeEvent += OnClickSkillUpgrade;
		
		View.ShowCurrency(true);
		// When currencyDiamond is above zero the cost is shown as Gold and taken from money;
		// otherwise price is shown as Diamond. OnClickSkillUpgrade spends the same way.
		View.SetCurrency(Model.SkillProp.currencyDiamond>0? WealthData.Type.Gold:WealthData.Type.Diamond,
				Model.SkillProp.currencyDiamond>0?Model.SkillProp.currencyDiamond: Model.SkillProp.price);
	}

	private void HideUpgrade()
	{
		View.ShowSkillUpgrade(false);
		View.ShowUpgradeIcon(false);
		View.ClickSkillUpgradeEvent -= OnClickSkillUpgrade;
		
		View.ShowCurrency(false);
	}

	
	private void OnClickSkillUpgrade(object sender, EventArgs eventArgs)
	{
		// Checking the toggle first makes the clicked cell the selected skill, whether or not the
		// purchase goes through.
		View.SkillToggle.isChecked = true;

		if(Model.SkillProp.currencyDiamond > 0)
		{
			int needMoney = Model.SkillProp.currencyDiamond;
			// SimAddMoney tests the deduction before AddMoney applies it, so a failed check spends
			// nothing.
			if(DataPool.Instance.SimAddMoney(-needMoney))
			{
				DataPool.Instance.AddMoney(-needMoney, AnalyzeType.Unknow);
				StatisticsManager.use(Model.SkillIcon.cd_skill_id,-9999,DataPool.Instance.GetMaxPassedFoePointID(1),2,(int)needMoney,4,6 + "_" + Model.SkillIcon.cd_skill_id);
				SkillUpgrade();
			}
			else
			{
				// Only one recharge callback is held; setting it here replaces any callback
				// another screen registered earlier.
				DataPool.m_action_ChargeSuccess = OnChargeSkillUpgradeSuccess; 
				PointOutScript.ShowHint (WealthData.Type.Gold, -Model.SkillProp.currencyDiamond, 0);
			}
		}
		else if(Model.SkillProp.price > 0)
		{
			if(DataPool.Instance.SimAddRMB(-Model.SkillProp.price))
			{
				DataPool.Instance.AddRMB(-Model.SkillProp.price, AnalyzeType.Unknow);
				StatisticsManager.use(Model.SkillIcon.cd_skill_id,-9999,DataPool.Instance.GetMaxPassedFoePointID(1),1,Model.SkillProp.price,4,6 + "_" + Model.SkillIcon.cd_skill_id);
				SkillUpgrade();
			}
			else
			{
				DataPool.m_action_ChargeSuccess = OnChargeSkillUpgradeSuccess; 
				PointOutScript.ShowHint (WealthData.Type.Diamond, -Model.SkillProp.price, 0);
			}
		}
	}

	private void OnClickSKillUnlock(object sender, EventArgs eventArgs)
	{
		View.SkillToggle.isChecked = true;

		// An unlockType that is neither Gold nor Diamond does nothing at all.
		if(Model.SkillIcon.unlockType == (int)WealthData.Type.Gold)
		{
			if(DataPool.Instance.SimAddMoney(-Model.SkillIcon.unlockCurrency))
			{
				DataPool.Instance.AddMoney(-Model.SkillIcon.unlockCurrency, AnalyzeType.Unknow);
				StatisticsManager.use(Model.SkillIcon.cd_skill_id,-9999,DataPool.Instance.GetMaxPassedFoePointID(1),2,Model.SkillIcon.unlockCurrency,4,3 + "_" + Model.SkillIcon.cd_skill_id);
				SkillUnlock(); 
			}
			else
			{
				//充值黄金
				DataPool.m_action_ChargeSuccess = OnChargeUnLockSuccess;
				PointOutScript.ShowHint(WealthData.Type.Gold, -Model.SkillIcon.unlockCurrency, 2);
			}
		}
		else if(Model.SkillIcon.unlockType == (int)WealthData.Type.Diamond)
		{
			if(DataPool.Instance.SimAddRMB(-Model.SkillIcon.unlockCurrency))
			{
				DataPool.Instance.AddRMB(-Model.SkillIcon.unlockCurrency, AnalyzeType.Unknow);
				StatisticsManager.use(Model.SkillIcon.cd_skill_id,-9999,DataPool.Instance.GetMaxPassedFoePointID(1),1,Model.SkillIcon.unlockCurrency,4,3 + "_" + Model.SkillIcon.cd_skill_id);
				SkillUnlock();
			}
			else
			{
				//充值钻石
				DataPool.m_action_ChargeSuccess = OnChargeUnLockSuccess;
				PointOutScript.ShowHint (WealthData.Type.Diamond, -Model.SkillIcon.unlockCurrency, 2);
			}
		}
	}

	//充值升级技能
	private void OnChargeSkillUpgradeSuccess()
	{
		if(Model.SkillProp.currencyDiamond > 0)
		{
			int needMoney = Model.SkillProp.currencyDiamond;
			if(DataPool.Instance.SimAddMoney(-needMoney))
			{
				DataPool.Instance.AddMoney(-needMoney, AnalyzeType.Unknow);
				StatisticsManager.use(Model.SkillIcon.cd_skill_id,-9999,DataPool.Instance.GetMaxPassedFoePointID(1),2,(int)needMoney,4,6 + "_" + Model.SkillIcon.cd_skill_id);
				SkillUpgrade();
			}
			else
			{
				DataPool.m_action_ChargeSuccess = OnChargeSkillUpgradeSuccess; 
				PointOutScript.ShowHint (WealthData.Type.Gold, -Model.SkillProp.currencyDiamond, 2);
			}
		}
		else if(Model.SkillProp.price > 0)
		{
			if(DataPool.Instance.SimAddRMB(-Model.SkillProp.price))
			{
				DataPool.Instance.AddRMB(-Model.SkillProp.price, AnalyzeType.Unknow);
				StatisticsManager.use(Model.SkillIcon.cd_skill_id,-9999,DataPool.Instance.GetMaxPassedFoePointID(1),1,Model.SkillProp.price,4,6 + "_" + Model.SkillIcon.cd_skill_id);
				SkillUpgrade();
			}
			else
			{
				DataPool.m_action_ChargeSuccess = OnChargeSkillUpgradeSuccess; 
				PointOutScript.ShowHint (WealthData.Type.Diamond, -Model.SkillProp.price, 2);
			}
		}
	}
	
	private void SkillUpgrade()
	{
		//adjust data
		Model.currentLevel++;

		//统计信息
		int ShowSkillID = Model.SkillIcon.cd_skill_id - (Model.SkillIcon.cd_avatar_id-1)*4;
		string navigateName = SheetManager.AvatarSheet.FindByID(Model.SkillIcon.cd_avatar_id).strName
			+ "升级技能" + ShowSkillID;
		StatisticsManager.navigatePage(2,"技能界面","升级",navigateName);

		//show effect
		View.ShowUpgradeEffect();
		// Refreshes the upgrade button after the level rises, so reaching the cap hides it and
		// shows the max-level mark.
		ShowUpgradeOrMaxlevel(Model.skillMaxlevel);
		
		//show  change
		View.SetSkillAttribute(Model.currentLevel, Model.skillMaxlevel, Model.SkillProp.hurtValue, Model.SkillProp.hurtRate);

		UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel).avatarInfoBar.Refresh();
		UI_Hint.Show(CommonFunc.getCN("技能升级成功"), UI_Hint.IconType.None);
	}

	private void OnChargeUnLockSuccess()
	{
		if(Model.SkillIcon.unlockType == (int)WealthData.Type.Gold)
		{
			if(DataPool.Instance.SimAddMoney(-Model.SkillIcon.unlockCurrency))
			{
				DataPool.Instance.AddMoney(-Model.SkillIcon.unlockCurrency, AnalyzeType.Unknow);
				StatisticsManager.use(Model.SkillIcon.cd_skill_id,-9999,DataPool.Instance.GetMaxPassedFoePointID(1),2,Model.SkillIcon.unlockCurrency,4,3 + "_" + Model.SkillIcon.cd_skill_id);
				SkillUnlock(); 
			}
			else
			{
				DataPool.m_action_ChargeSuccess = OnChargeUnLockSuccess;
				PointOutScript.ShowHint (WealthData.Type.Gold, -Model.SkillIcon.unlockCurrency, 0);
			}
		}
		else if(Model.SkillIcon.unlockType == (int)WealthData.Type.Diamond)
		{
			if(DataPool.Instance.SimAddRMB(-Model.SkillIcon.unlockCurrency))
			{
				DataPool.Instance.AddRMB(-Model.SkillIcon.unlockCurrency, AnalyzeType.Unknow);
				StatisticsManager.use(Model.SkillIcon.cd_skill_id,-9999,DataPool.Instance.GetMaxPassedFoePointID(1),1,Model.SkillIcon.unlockCurrency,4,3 + "_" + Model.SkillIcon.cd_skill_id);
				SkillUnlock();
			}
			else
			{
				DataPool.m_action_ChargeSuccess = OnChargeUnLockSuccess;
				PointOutScript.ShowHint (WealthData.Type.Diamond, -Model.SkillIcon.unlockCurrency, 0);
			}
		}
	
	}

	/// <summary>
	/// BuySkillPopup passes isNavigate false, because its own purchase path already pays for the
	/// unlock.
	/// </summary>
	public void SkillUnlock( bool isNavigate = true)
	{
		//adjust data
		Model.isUnlock = true;

		//统计信息
		if(isNavigate == true)
		{
			int ShowSkillID = Model.SkillIcon.cd_skill_id - (Model.SkillIcon.cd_avatar_id-1)*4;
			string navigateName = SheetManager.AvatarSheet.FindByID(Model.SkillIcon.cd_avatar_id).strName
			+ "解锁技能" + ShowSkillID;
			StatisticsManager.navigatePage(2,"技能界面","解锁",navigateName);
		}

		//show effect
		View.ShowUnlockEffect();
		// Hides the unlock controls before showing the upgrade controls, because both share the
		// single currency display.
		HideUnlock();
		ShowUpgradeOrMaxlevel(Model.skillMaxlevel);	

		//通知外部
		if( SkillUnlockEvent != null)
		{
			SkillUnlockEvent(Model.SkillIcon.cd_skill_id);
		}

		UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel).avatarInfoBar.Refresh();
		UI_Hint.Show(CommonFunc.getCN("技能购买成功"), UI_Hint.IconType.None);
	}

}

}//end namespace
