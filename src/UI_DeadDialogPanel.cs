/*
 * Death dialog for a battle: it shows the death hint, offers a relive and, on refusal, ends the
 * battle. GetTake returns 0, so Show always takes the free-relive branch. That branch shows how
 * many VIP free relives remain, computed as the Others value VIPRebornAddCount minus the player's
 * ReliveFreeCount. A yes click relives only a VIP with free relives left and counts one use; the
 * yes handler does not hide the panel itself.
 */
using UnityEngine;

public class UI_DeadDialogPanel : UI_BasePanel
{
	public UILabel m_tishi;
	public UIButton m_yesButton;
	public UIButton m_noButton;
	public UILabel m_costLabel;
	public GameObject m_goldCost;
	public GameObject m_diamondCost;
	public UILabel costGoldNumber;
	public UILabel m_vipReliveTime;
	public GameObject m_vipReliveTimeGo;
	public UILabel m_vipFreeTimeNumber;

	private void Awake()
	{
		EventDelegate.Add(this.m_yesButton.onClick, new EventDelegate.Callback(this.OnYesButtonClick));
		EventDelegate.Add(this.m_noButton.onClick, new EventDelegate.Callback(this.OnNoButtonClick));
	}

	private int GetVipReliveFreeTime()
	{
		// Number of free relives allowed, from the Others sheet row named VIPRebornAddCount.
		return SheetManager.Others.FindByName("VIPRebornAddCount").BaseValueNum;
	}

	public override void Show()
	{
		// Refresh runs before activation so the labels are set when the fade starts.
		this.Refresh();
		this.gameObject.SetActive(true);
		UI_Manager.CreatePanelAlphaFade(this.gameObject, 0f, 1f, 0.35f, 0f, SingletonBehaviour<UI_Manager>.Instance.m_panelIn_0, null);
		// All cost widgets are hidden first, then one group is turned back on below.
		this.m_vipFreeTimeNumber.gameObject.SetActive(false);
		this.m_vipReliveTimeGo.gameObject.SetActive(false);
		this.m_goldCost.SetActive(false);
		this.m_diamondCost.SetActive(false);
		if (this.GetTake() == 0)
		{
			this.m_vipFreeTimeNumber.gameObject.SetActive(true);
			// Example: 3 allowed with ReliveFreeCount 1 puts 2 into the text.
			this.m_vipFreeTimeNumber.text = string.Format(CommonFunc.getCN("VipReliveFreeTime"), this.GetVipReliveFreeTime() - DataPool.Player.ReliveFreeCount);
		}
		else
		{
			this.m_vipReliveTimeGo.gameObject.SetActive(true);
		}
		this.m_vipReliveTime.text = string.Format(CommonFunc.getCN("VipReliveTime"), this.GetVipReliveFreeTime());
	}

	public override void Hide()
	{
		UI_Manager.CreatePanelAlphaFade(this.gameObject, 1f, 0f, 0.35f, 0f, SingletonBehaviour<UI_Manager>.Instance.m_panelOut_0, delegate
		{
			this.gameObject.SetActive(false);
		});
	}

	public override void Refresh()
	{
		this.m_tishi.text = BattleManager.Instance.DeathHint.ToString();
		this.m_costLabel.text = this.GetTake().ToString();
	}

	public void ReliveOver()
	{
		this.Hide();
	}

	private int GetTake()
	{
		return 0;
	}

	private void OnYesButtonClick()
	{
		// Non-VIP players, or VIPs whose ReliveFreeCount has reached the limit, get no response.
		if (DataPool.Player.IsVIP() && DataPool.Player.ReliveFreeCount < this.GetVipReliveFreeTime())
		{
			// The use is counted before the relive runs.
			DataPool.Player.ReliveFreeCount++;
			this.OnYesButtonClickBuyFinish();
		}
	}

	public void OnYesButtonClickBuyFinish()
	{
		BattleManager.Instance.DoRelive();
	}

	private void OnNoButtonClick()
	{
		this.Hide();
		// Only DrameCombat and EndlessCombat end the battle here; for other combat types the click
		// just hides the panel.
		if (BattleManager.Instance.Battle_type == BattleManager.CombatType.DrameCombat)
		{
			BattleManager.Instance.TellCombatResult(BattleManager.CombatResult.Lose);
		}
		else if (BattleManager.Instance.Battle_type == BattleManager.CombatType.EndlessCombat)
		{
			BattleManager.Instance.EndlessBattleFinishAll();
		}
	}
}
