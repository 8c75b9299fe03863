/*
 * Shows today's free and total sweep counts for the level given to Set, prices one-clear and
 * five-clear sweeps in diamonds, and runs them. Each click handler checks the daily cap and then
 * charges diamonds only for clears that free sweeps do not cover. When no diamonds are needed it
 * sweeps at once. When the player has enough, it opens the tips board, whose confirm calls Sweep
 * back through onOk. Otherwise it raises oneSweeping or fiveSweeping and starts a recharge for the
 * shortfall. Sweep lowers the counts, rolls and grants the level's drops, shows them on the reward
 * board and redraws the labels.
 */
using System.Collections.Generic;
using UnityEngine;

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
	public UI_SweepTipsBoard m_sweepTipsBoard;
	
	/// <summary>
	/// Set true when a one-clear sweep has to start a recharge; fiveSweeping is set the same way
	/// for five clears.
	/// </summary>
	public bool oneSweeping;
	public bool fiveSweeping;

	// The cleared level this board sweeps.
	int m_levelID;
	
	void Awake()
	{
		EventDelegate.Add(m_sweepOneButton.onClick, OnSweepOneClick);
		EventDelegate.Add(m_sweepFiveButton.onClick, OnSweepFiveClick);
		EventDelegate.Add(m_closeButton.onClick, OnCloseClick);
	}
	
	public void Set(int index)
	{
		m_levelID = index;
		Refresh();
	}
	
	public void Refresh()
	{
		// Each count label reads "left/limit", with the limit taken from the Others sheet.
		int oneDayHaveFreeSweepTimes = SheetManager.Others.FindByName("EachDayFreeSweepTimes").BaseValueNum;
		m_todayFreeTimes.text = string.Format("{0}/{1}", DataPool.Player.m_todayHaveFreeSweepTimes, oneDayHaveFreeSweepTimes);
		m_todayTimes.text = string.Format("{0}/{1}", DataPool.Player.m_todayHaveSweepTimes, SheetManager.Others.FindByName("EachDaySweepTimes").BaseValueNum);
		
		// With no free sweep left, both labels show full prices: price P gives P and 5P. With 2
		// free, the one-clear price hides and m_tenTimesCost shows 3P. With 5 or more free, both
		// hide.
		int needFreeTimes1 = Mathf.Max(0,1 - DataPool.Player.m_todayHaveFreeSweepTimes);
		
		int oneTimesCost = SheetManager.Others.FindByName("SweepOneceDiamond").BaseValueNum;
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
			
			int needFreeTimes2= Mathf.Max(0,5 - DataPool.Player.m_todayHaveFreeSweepTimes);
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
	
	/// <summary>
	/// True when today's free count covers needCount: need 5 with 3 free leaves 2, so the result is
	/// false.
	/// </summary>
	bool ChecHaveFreeTimes(int needCount)
	{
		int newFreeCount = needCount - DataPool.Player.m_todayHaveFreeSweepTimes;
		return newFreeCount <= 0;
	}
	
	public void OnSweepOneClick()
	{
		if (DataPool.Player.CheckHaveEnoughSweepTimes(1) == false)
		{
			UI_Hint.Show("今天快速闯关次数达到上限", UI_Hint.IconType.None);
			return;
		}
		
		int needFreeTimes = Mathf.Max(0,1 - DataPool.Player.m_todayHaveFreeSweepTimes);
		int needDiamond = needFreeTimes * (int)SheetManager.Others.FindByName("SweepOneceDiamond").BaseValueNum;
		
		if (needDiamond == 0 || (int)DataPool.Player.RMB >= needDiamond)
		{
			// Diamonds are spent only once the tips board confirms them.
			if (needDiamond > 0)
			{
				AskDiamondSweep(1);
				return;
			}
			DataPool.Player.AddRMB(-needDiamond, AnalyzeType.Sweep);
			Sweep(1);
		}
		else
		{
			oneSweeping = true;
			// The missing diamonds choose the billing option, and its RMB value is passed on as
			// the billing ID. No sweep runs on this path.
			int selectBillingType = (int)SingletonBehaviour<DataPool>.Instance.GetNearestBilling(1, needDiamond - (int)DataPool.Player.RMB);
			int billingID = SheetManager.Store.FindByType_Idx(1, selectBillingType).RMB;
			SingletonBehaviour<DataPool>.Instance.RechargeBegin(1, selectBillingType, billingID, 0);
		}
	}
	
	public void OnSweepFiveClick()
	{
		if (DataPool.Player.CheckHaveEnoughSweepTimes(5) == false)
		{
			UI_Hint.Show("今天快速闯关次数不足5次", UI_Hint.IconType.None);
			return;
		}
		
		int needFreeTimes = Mathf.Max(0,5 - DataPool.Player.m_todayHaveFreeSweepTimes);
		// With 2 free sweeps, 3 of the 5 clears are paid, so a price of 10 gives 30 diamonds.
		int needDiamond = needFreeTimes * (int)SheetManager.Others.FindByName("SweepOneceDiamond").BaseValueNum;
		
		if (needDiamond == 0 || (int)DataPool.Player.RMB >= needDiamond)
		{
			// Diamonds are spent only once the tips board confirms them.
			if (needDiamond > 0)
			{
				AskDiamondSweep(5);
				return;
			}
			DataPool.Player.AddRMB(-needDiamond, AnalyzeType.Sweep);
			Sweep(5);
		}
		else
		{
			fiveSweeping = true;
			int selectBillingType = (int)SingletonBehaviour<DataPool>.Instance.GetNearestBilling(1, needDiamond - (int)DataPool.Player.RMB);
			int billingID = SheetManager.Store.FindByType_Idx(1, selectBillingType).RMB;
			SingletonBehaviour<DataPool>.Instance.RechargeBegin(1, selectBillingType, billingID, 0);
		}
	}
	
	void AskDiamondSweep(int times)
	{
		m_sweepTipsBoard.gameObject.SetActive(true);
		m_sweepTipsBoard.Set(DataPool.Player.m_todayHaveFreeSweepTimes, times);
		// Assigning replaces any earlier callback, so confirming on the tips board runs Sweep with
		// these times.
		m_sweepTipsBoard.onOk = Sweep;
	}

	void Sweep(int times)
	{
		// Each clear takes one of today's sweeps, the free ones first, and rolls the level's drop
		// once; the rewards are granted and listed on the reward board.
		DataPool.Player.m_todayHaveFreeSweepTimes -= Mathf.Min(times, DataPool.Player.m_todayHaveFreeSweepTimes);
		DataPool.Player.m_todayHaveSweepTimes -= times;
		List<WealthData> rewards = new List<WealthData>();
		int dropID = SheetManager.FoePoint.FindByID(m_levelID).dropID;
		for (int i = 0; i < times; i++)
		{
			List<WealthData> drop = CommonFunc.RandomDrop(dropID);
			if (drop != null)
			{
				rewards.AddRange(drop);
			}
		}
		for (int i = 0; i < rewards.Count; i++)
		{
			DataPool.Player.AddWealth(rewards[i], AnalyzeType.Sweep);
		}
		m_sweepRewardBoard.gameObject.SetActive(true);
		m_sweepRewardBoard.Set(rewards);
		Refresh();
	}
	
	void OnCloseClick()
	{
		gameObject.SetActive(false);
	}
}
