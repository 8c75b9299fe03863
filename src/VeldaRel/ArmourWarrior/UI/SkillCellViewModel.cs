/*
 * Presents one skill cell by joining a SkillCellModel to a SkillCellView. Init loads the model and
 * resets the view. Spell skills then show level against the sheet's maximum and either an unlock
 * or an upgrade/max state, while other skills show a description. Unlock and upgrade clicks check
 * affordability with SimAddMoney or SimAddRMB, then deduct, log statistics and apply the change.
 * When the player is short, they register a charge-success callback on DataPool.OnBuySucess and
 * show a hint, and that callback repeats the same check. SkillUnlock and SkillUpgrade update
 * model, view and the avatar info bar, and an unlock also raises SkillUnlockEvent.
 */
using System;
using UnityEngine.Events;
using UnityEngine;
using VeldaRel.ArmourWarrior.UI;


namespace VeldaRel.ArmourWarrior.UI
{


public class SkillCellViewModel : MonoBehaviour
{
	public SkillCellView View;						//视图
	public SkillCellModel Model;					//模型
	
	/// <summary>
	/// Raised with the spell ID after an unlock; SkillViewModel forwards it outward.
	/// </summary>
	public event Action<int> SkillUnlockEvent;

	private void Awake()
	{
		// The model is created here, so Init must not run before Awake.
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
		// The view is torn down and rebuilt before this skill's data is applied.
		View.Init();
		View.Reset();
	
		View.SetSkillIcon(Model.SkillPropertyData.SkillName);

		//skill is select skill
		if(Model.SkillPropertyData.IsSpell)
		{
			View.ShowSkillAttribute(true);
			SheetManager.OthersRow maxLevel = SheetManager.Others.FindByName("SkillMaxLevel");
			View.SetSkillAttribute(Model.SkillLevel,maxLevel.BaseValueNum,Model.SkillUpgradeData.HurtValue,Model.SkillUpgradeData.HurtRate);
			// Stored so that SkillUpgrade, SkillUnlock and SkillViewModel can compare levels
			// without reading the sheet again; it is set only for spell skills.
			Model.skillMaxlevel = maxLevel.BaseValueNum;
			
			//hadunlock and is not max level
			if(Model.IsUnlock)
			{
				// An unlocked skill shows either the upgrade control or the max-level mark; a
				// locked one shows the unlock price.
				ShowUpgradeOrMaxlevel(maxLevel.BaseValueNum);
			}
			else
			{
				ShowUnlock();
			}

		}
		else
		{
			View.SetSkillDescription(Model.SkillUpgradeData.Desc);

		}
		

	}

	public void SetValidator(UIToggle.Validate validateDelegate)
	{
		View.SkillToggle.validator = validateDelegate;
	}

	/// <summary>
	/// With max 10, level 10 hides the upgrade control and shows the max mark, while level 9 shows
	/// the upgrade control.
	/// </summary>
	private void ShowUpgradeOrMaxlevel(int maxLevelValue)
	{
		//level >= max
		if(Model.SkillLevel >= maxLevelValue)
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
		// Removing before adding keeps exactly one subscription when the unlock state is shown
		// again.
		View.ClickSkillUnlockEvent -= OnClickSKillUnlock;
		View.ClickSkillUnlockEvent += OnClickSKillUnlock;
		
		View.ShowCurrency(true);
		View.SetCurrency((WealthData.Type)(Model.SkillPropertyData).buySkillType,Model.SkillPropertyData.buySkillNumber);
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
		// The price is in gold when the copper cost is positive, otherwise in diamonds: copper 0
		// and diamond 50 show 50 diamonds.
		View.SetCurrency(Model.SkillUpgradeData.UpgradeCopperCost>0? WealthData.Type.Gold:WealthData.Type.Diamond,
				Model.SkillUpgradeData.UpgradeCopperCost>0?Model.SkillUpgradeData.UpgradeCopperCost: Model.SkillUpgradeData.UpgradeDiamondCost);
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
		// Pressing the button also checks this cell's toggle, so the clicked skill becomes the
		// selected one.
		View.SkillToggle.isChecked = true;

		if(Model.SkillUpgradeData.UpgradeCopperCost > 0)
		{
			int needMoney = Model.SkillUpgradeData.UpgradeCopperCost;
			// SimAddMoney is used as the affordability check; AddMoney then takes the money away.
			if(DataPool.Player.SimAddMoney(-needMoney))
			{
				DataPool.Player.AddMoney(-needMoney, AnalyzeType.Unknow);
				StatisticsManager.use(Model.SkillPropertyData.SpellID,-9999,DataPool.Player.GetMaxPassedFoePointID(1),2,(int)needMoney,4,6 + "_" + Model.SkillPropertyData.SpellID);
				SkillUpgrade();
			}
			else
			{
				// Assigning replaces any other purchase callback, so after a recharge only this
				// upgrade is retried.
				DataPool.OnBuySucess = OnChargeSkillUpgradeSuccess; 
				PointOutScript.ShowHint (WealthData.Type.Gold, -Model.SkillUpgradeData.UpgradeCopperCost, 0);
			}
		}
		else if(Model.SkillUpgradeData.UpgradeDiamondCost > 0)
		{
			if(DataPool.Player.SimAddRMB(-Model.SkillUpgradeData.UpgradeDiamondCost))
			{
				DataPool.Player.AddRMB(-Model.SkillUpgradeData.UpgradeDiamondCost, AnalyzeType.Unknow);
				StatisticsManager.use(Model.SkillPropertyData.SpellID,-9999,DataPool.Player.GetMaxPassedFoePointID(1),1,Model.SkillUpgradeData.UpgradeDiamondCost,4,6 + "_" + Model.SkillPropertyData.SpellID);
				SkillUpgrade();
			}
			else
			{
				DataPool.OnBuySucess = OnChargeSkillUpgradeSuccess; 
				PointOutScript.ShowHint (WealthData.Type.Diamond, -Model.SkillUpgradeData.UpgradeDiamondCost, 0);
			}
		}
	}

	private void OnClickSKillUnlock(object sender, EventArgs eventArgs)
	{
		View.SkillToggle.isChecked = true;

		// Only gold and diamond unlock types are handled; any other buySkillType does nothing.
		if(Model.SkillPropertyData.buySkillType == (int)WealthData.Type.Gold)
		{
			if(DataPool.Player.SimAddMoney(-Model.SkillPropertyData.buySkillNumber))
			{
				DataPool.Player.AddMoney(-Model.SkillPropertyData.buySkillNumber, AnalyzeType.Unknow);
				StatisticsManager.use(Model.SkillPropertyData.SpellID,-9999,DataPool.Player.GetMaxPassedFoePointID(1),2,Model.SkillPropertyData.buySkillNumber,4,3 + "_" + Model.SkillPropertyData.SpellID);
				SkillUnlock(); 
			}
			else
			{
				//充值黄金
				DataPool.OnBuySucess = OnChargeUnLockSuccess;
				PointOutScript.ShowHint(WealthData.Type.Gold, -Model.SkillPropertyData.buySkillNumber, 2);
			}
		}
		else if(Model.SkillPropertyData.buySkillType == (int)WealthData.Type.Diamond)
		{
			if(DataPool.Player.SimAddRMB(-Model.SkillPropertyData.buySkillNumber))
			{
				DataPool.Player.AddRMB(-Model.SkillPropertyData.buySkillNumber, AnalyzeType.Unknow);
				StatisticsManager.use(Model.SkillPropertyData.SpellID,-9999,DataPool.Player.GetMaxPassedFoePointID(1),1,Model.SkillPropertyData.buySkillNumber,4,3 + "_" + Model.SkillPropertyData.SpellID);
				SkillUnlock();
			}
			else
			{
				//充值钻石
				DataPool.OnBuySucess = OnChargeUnLockSuccess;
				PointOutScript.ShowHint (WealthData.Type.Diamond, -Model.SkillPropertyData.buySkillNumber, 2);
			}
		}
	}

	//充值升级技能
	private void OnChargeSkillUpgradeSuccess()
	{
		// Repeats the upgrade check after a purchase; if the player is still short, it registers
		// itself again and shows another hint.
		if(Model.SkillUpgradeData.UpgradeCopperCost > 0)
		{
			int needMoney = Model.SkillUpgradeData.UpgradeCopperCost;
			if(DataPool.Player.SimAddMoney(-needMoney))
			{
				DataPool.Player.AddMoney(-needMoney, AnalyzeType.Unknow);
				StatisticsManager.use(Model.SkillPropertyData.SpellID,-9999,DataPool.Player.GetMaxPassedFoePointID(1),2,(int)needMoney,4,6 + "_" + Model.SkillPropertyData.SpellID);
				SkillUpgrade();
			}
			else
			{
				DataPool.OnBuySucess = OnChargeSkillUpgradeSuccess; 
				PointOutScript.ShowHint (WealthData.Type.Gold, -Model.SkillUpgradeData.UpgradeCopperCost, 2);
			}
		}
		else if(Model.SkillUpgradeData.UpgradeDiamondCost > 0)
		{
			if(DataPool.Player.SimAddRMB(-Model.SkillUpgradeData.UpgradeDiamondCost))
			{
				DataPool.Player.AddRMB(-Model.SkillUpgradeData.UpgradeDiamondCost, AnalyzeType.Unknow);
				StatisticsManager.use(Model.SkillPropertyData.SpellID,-9999,DataPool.Player.GetMaxPassedFoePointID(1),1,Model.SkillUpgradeData.UpgradeDiamondCost,4,6 + "_" + Model.SkillPropertyData.SpellID);
				SkillUpgrade();
			}
			else
			{
				DataPool.OnBuySucess = OnChargeSkillUpgradeSuccess; 
				PointOutScript.ShowHint (WealthData.Type.Diamond, -Model.SkillUpgradeData.UpgradeDiamondCost, 2);
			}
		}
	}
	
	/// <summary>
	/// Raises the level first, so the max check and attribute labels below see the new level.
	/// </summary>
	private void SkillUpgrade()
	{
		//adjust data
		Model.SkillLevel++;

		//统计信息
		int ShowSkillID = Model.SkillPropertyData.SpellID - (Model.SkillPropertyData.AvatarID-1)*4;
		// ShowSkillID subtracts (AvatarID-1)*4 from the spell ID: spell 7 of avatar 2 gives 3.
		string navigateName = SheetManager.AvatarBasic.FindByID(Model.SkillPropertyData.AvatarID).Name
			+ "升级技能" + ShowSkillID;
		StatisticsManager.navigatePage(2,"技能界面","升级",navigateName);

		//show effect
		View.ShowUpgradeEffect();
		// Reaching the stored maximum here hides the upgrade control and shows the max mark.
		ShowUpgradeOrMaxlevel(Model.skillMaxlevel);
		
		//show  change
		View.SetSkillAttribute(Model.SkillLevel, Model.skillMaxlevel, Model.SkillUpgradeData.HurtValue, Model.SkillUpgradeData.HurtRate);

		// Refreshes the avatar info bar on the choice panel so it reflects the new level.
		UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel).avatarInfoBar.Refresh();
		UI_Hint.Show(CommonFunc.getCN("技能升级成功"), UI_Hint.IconType.None);
	}

	private void OnChargeUnLockSuccess()
	{
		if(Model.SkillPropertyData.buySkillType == (int)WealthData.Type.Gold)
		{
			if(DataPool.Player.SimAddMoney(-Model.SkillPropertyData.buySkillNumber))
			{
				DataPool.Player.AddMoney(-Model.SkillPropertyData.buySkillNumber, AnalyzeType.Unknow);
				StatisticsManager.use(Model.SkillPropertyData.SpellID,-9999,DataPool.Player.GetMaxPassedFoePointID(1),2,Model.SkillPropertyData.buySkillNumber,4,3 + "_" + Model.SkillPropertyData.SpellID);
				SkillUnlock(); 
			}
			else
			{
				DataPool.OnBuySucess = OnChargeUnLockSuccess;
				PointOutScript.ShowHint (WealthData.Type.Gold, -Model.SkillPropertyData.buySkillNumber, 0);
			}
		}
		else if(Model.SkillPropertyData.buySkillType == (int)WealthData.Type.Diamond)
		{
			if(DataPool.Player.SimAddRMB(-Model.SkillPropertyData.buySkillNumber))
			{
				DataPool.Player.AddRMB(-Model.SkillPropertyData.buySkillNumber, AnalyzeType.Unknow);
				StatisticsManager.use(Model.SkillPropertyData.SpellID,-9999,DataPool.Player.GetMaxPassedFoePointID(1),1,Model.SkillPropertyData.buySkillNumber,4,3 + "_" + Model.SkillPropertyData.SpellID);
				SkillUnlock();
			}
			else
			{
				DataPool.OnBuySucess = OnChargeUnLockSuccess;
				PointOutScript.ShowHint (WealthData.Type.Diamond, -Model.SkillPropertyData.buySkillNumber, 0);
			}
		}
	
	}

	/// <summary>
	/// Public so SkillView can unlock after a dialog purchase; it passes false for isNavigate,
	/// which skips the navigate statistic.
	/// </summary>
	public void SkillUnlock( bool isNavigate = true)
	{
		//adjust data
		Model.IsUnlock = true;

		//统计信息
		if(isNavigate == true)
		{
			int ShowSkillID = Model.SkillPropertyData.SpellID - (Model.SkillPropertyData.AvatarID-1)*4;
			string navigateName = SheetManager.AvatarBasic.FindByID(Model.SkillPropertyData.AvatarID).Name
			+ "解锁技能" + ShowSkillID;
			StatisticsManager.navigatePage(2,"技能界面","解锁",navigateName);
		}

		//show effect
		View.ShowUnlockEffect();
		// The unlock controls are hidden before the upgrade state is shown, so the cell switches
		// from buying to levelling.
		HideUnlock();
		ShowUpgradeOrMaxlevel(Model.skillMaxlevel);	

		//通知外部
		if( SkillUnlockEvent != null)
		{
			// Raised after the model and view are updated, so listeners see the skill as unlocked.
			SkillUnlockEvent(Model.SkillPropertyData.SpellID);
		}

		UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel).avatarInfoBar.Refresh();
		UI_Hint.Show(CommonFunc.getCN("技能购买成功"), UI_Hint.IconType.None);
	}

}

}//end namespace
