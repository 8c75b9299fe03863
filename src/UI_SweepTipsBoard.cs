/*
 * Asks the player to pay diamonds for sweeps that free ones cannot cover. Set stores the requested
 * clears and the paid count and shows the price. Confirming deducts the diamonds through AddWealth
 * and, only when that returns true, hides the board and calls onOk with the requested count.
 */
using UnityEngine;
using UnityEngine.Events;

public class UI_SweepTipsBoard : MonoBehaviour
{
	public UILabel m_tip;
	public UILabel m_useDiamondNum;
	
	[Space(10)]
	public UIButton m_closeButton;
	public UIButton m_useDiamondButton;
	
	private int m_needDiamondNum;
	private int m_needTimes;

	public UnityAction<int> onOk;
	
	void Awake()
	{
		EventDelegate.Add(m_useDiamondButton.onClick, OnUseDiamondClick);
		EventDelegate.Add(m_closeButton.onClick, OnCloseClick);
	}
	
	public void Set(int freeTimes, int needTimes)
	{
		// onOk receives the clears asked for; diamonds pay for those the free ones left do not cover.
		m_needTimes = needTimes;
		// freeTimes 2 and needTimes 5 give 3 paid clears.
		m_needDiamondNum = Mathf.Max(0, needTimes - freeTimes);
		
		m_useDiamondNum.text = ((int)SheetManager.Others.FindByName("SweepOneceDiamond").BaseValueNum * m_needDiamondNum).ToString();
		m_tip.text = string.Format("剩余免费快速闯关次数不足，是否花费钻石进行 {0} 次快速闯关？", m_needDiamondNum);
	}
	
	void OnCloseClick()
	{
		// Dropping the callback means a closed board runs no sweep.
		onOk = null;
		gameObject.SetActive(false);
	}
	
	void OnUseDiamondClick()
	{
		int needDiamond = m_needDiamondNum * (int)SheetManager.Others.FindByName("SweepOneceDiamond").BaseValueNum;
		if (DataPool.Player.AddWealth(new WealthData(WealthData.Type.Diamond, -needDiamond, 0), AnalyzeType.Sweep, 0))
		{
			gameObject.SetActive(false);
			if (onOk != null)
			{
				onOk(m_needTimes);
			}
		}
	}
}
