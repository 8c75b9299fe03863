using UnityEngine;

/// <summary>
/// Quick-clear board showing today's free and total attempts and the diamond cost of one or five
/// clears.
/// </summary>
public class UI_SweepReadyBoard : MonoBehaviour
{
	public UILabel m_todayFreeTimes;
	public UILabel m_todayTimes;
	public UILabel m_oneTimesCost;
	public UILabel m_tenTimesCost;
	
	[Space(10)]
	public UIButton m_sweepOneButton;
	public UIButton m_sweepFiveButton;
	public UIButton m_closeButton;
	
	[Space(10)]
	public UI_SweepRewardBoard m_sweepRewardBoard;
	
	public bool oneSweeping;
	public bool fiveSweeping;
	
	void Awake()
	{
		EventDelegate.Add(m_sweepOneButton.onClick, OnSweepOneClick);
		EventDelegate.Add(m_sweepFiveButton.onClick, OnSweepFiveClick);
		EventDelegate.Add(m_closeButton.onClick, OnCloseClick);
	}
	
	public void Set(int index)
	{
		Refresh();
	}
	
	public void Refresh()
	{
		int oneDayHaveFreeSweepTimes = SheetManager.OthersSheet.FindByName("EachDayFreeSweepTimes").Value;
		m_todayFreeTimes.text = string.Format("{0}/{1}", DataPool.Instance.m_todayHaveFreeSweepTimes, oneDayHaveFreeSweepTimes);
		m_todayTimes.text = string.Format("{0}/{1}", DataPool.Instance.m_todayHaveSweepTimes, SheetManager.OthersSheet.FindByName("EachDaySweepTimes").Value);
		
		// Is 1 only when no free attempts remain, which is when a single clear costs diamonds.
		int needFreeTimes1 = Mathf.Max(0,1 - DataPool.Instance.m_todayHaveFreeSweepTimes);
		
		int oneTimesCost = SheetManager.OthersSheet.FindByName("SweepOneceDiamond").Value;
		if (needFreeTimes1 > 0)
		{
			m_oneTimesCost.gameObject.SetActive(true);
			m_oneTimesCost.text = oneTimesCost.ToString() + "钻石";
			m_tenTimesCost.gameObject.SetActive(true);
			m_tenTimesCost.text = (oneTimesCost * 5).ToString() + "钻石";
		}
		else
		{
			m_oneTimesCost.gameObject.SetActive(false);
			
			// Diamonds are charged only for clears the free attempts do not cover; for example 2
			// free left gives 3 x cost for five clears.
			int needFreeTimes2= Mathf.Max(0,5 - DataPool.Instance.m_todayHaveFreeSweepTimes);
			if (needFreeTimes2 > 0)
			{
				m_tenTimesCost.gameObject.SetActive(true);
				m_tenTimesCost.text = (oneTimesCost * needFreeTimes2).ToString() + "钻石";
			}
			else
			{
				m_tenTimesCost.gameObject.SetActive(false);
			}
		}
		
	}
	
	bool ChecHaveFreeTimes(int needCount)
	{
		int newFreeCount = needCount - DataPool.Instance.m_todayHaveFreeSweepTimes;
		return newFreeCount <= 0;
	}
	
	public void OnSweepOneClick()
	{
		if (DataPool.Instance.CheckHaveEnoughSweepTimes(1) == false)
		{
			UI_Hint.Show("今天快速闯关次数达到上限", UI_Hint.IconType.None);
			return;
		}
		
		int needFreeTimes = Mathf.Max(0,1 - DataPool.Instance.m_todayHaveFreeSweepTimes);
		int needDiamond = needFreeTimes * (int)SheetManager.OthersSheet.FindByName("SweepOneceDiamond").Value;
		
		// A zero cost skips the balance check, so free clears always go ahead.
		if (needDiamond == 0 || (int)DataPool.Instance.RMB >= needDiamond)
		{
			DataPool.Instance.AddRMB(-needDiamond, AnalyzeType.Sweep);
			Sweep(1);
		}
		else
		{
			// The flag records which clear to resume after the recharge; a recharge is started for
			// at least the shortfall.
			oneSweeping = true;
			int selectBillingType = (int)SingletonBehaviour<DataPool>.Instance.GetNearestBilling(1, needDiamond - (int)DataPool.Instance.RMB);
			int billingID = SheetManager.RechargeSheet.FindByType_Idx(1, selectBillingType).cd_billing_id;
			SingletonBehaviour<DataPool>.Instance.RechargeBegin(1, selectBillingType, billingID, 0);
		}
	}
	
	public void OnSweepFiveClick()
	{
		if (DataPool.Instance.CheckHaveEnoughSweepTimes(5) == false)
		{
			UI_Hint.Show("今天快速闯关次数不足5次", UI_Hint.IconType.None);
			return;
		}
		
		int needFreeTimes = Mathf.Max(0,5 - DataPool.Instance.m_todayHaveFreeSweepTimes);
		int needDiamond = needFreeTimes * (int)SheetManager.OthersSheet.FindByName("SweepOneceDiamond").Value;
		
		if (needDiamond == 0 || (int)DataPool.Instance.RMB >= needDiamond)
		{
			DataPool.Instance.AddRMB(-needDiamond, AnalyzeType.Sweep);
			Sweep(5);
		}
		else
		{
			fiveSweeping = true;
			int selectBillingType = (int)SingletonBehaviour<DataPool>.Instance.GetNearestBilling(1, needDiamond - (int)DataPool.Instance.RMB);
			int billingID = SheetManager.RechargeSheet.FindByType_Idx(1, selectBillingType).cd_billing_id;
			SingletonBehaviour<DataPool>.Instance.RechargeBegin(1, selectBillingType, billingID, 0);
		}
	}
	
	void Sweep(int times)
	{
		m_sweepRewardBoard.gameObject.SetActive(true);
		Refresh();
	}
	
	void OnCloseClick()
	{
		gameObject.SetActive(false);
	}
}
