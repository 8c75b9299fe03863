/*
 * Lets the player pick one of a set of icon buttons and pay a configured diamond cost to make it
 * their profile icon. Awake gives each button its array index, Show marks the button whose sprite
 * matches the stored icon, and clicks move a frame over the chosen button. Confirming starts a
 * gold recharge when funds fall short; otherwise it deducts the cost, saves the sprite name and
 * notifies other panels.
 */
using UnityEngine;
using UnityEngine.Events;

public class UI_PlayerIconsSelection : MonoBehaviour
{
	public UIButton m_cancelButton;
	public UIButton m_changeButton;
	public GameObject m_selectFrame;
	public UILabel m_cost;
	public UI_MarkButton[] m_iconButtons;
	public UnityEngine.Events.UnityAction m_onChangeButtonClick;

	/// <summary>
	/// The first icon until Show finds a matching sprite or an icon is clicked.
	/// </summary>
	int mCurIcon = 0;

	// Use this for initialization
	void Awake ()
	{
		EventDelegate.Add(m_cancelButton.onClick, OnCancelClick);
		EventDelegate.Add(m_changeButton.onClick, OnChangeClick);

		for(int i = 0; i < m_iconButtons.Length; i++)
		{
			// Each button reports its array index on click, so mCurIcon indexes m_iconButtons
			// directly.
			m_iconButtons[i].m_mark = i;
			m_iconButtons[i].m_onClickIndex = OnIconButtonClick;
		}

		m_cost.text = SheetManager.Others.FindByName("ChangeIconCost").BaseValueNum + "钻石";
	}

	public void Show()
	{
		gameObject.SetActive(true);

		string useIcon = DataPool.Player.PlayerIconName;

		// If several sprites match, the last one wins; if none match, mCurIcon keeps its previous
		// value.
		for(int i = 0; i < m_iconButtons.Length; i++)
		{
			if(m_iconButtons[i].btn.normalSprite == useIcon)
			{
				mCurIcon = i;
			}
		}

		RefreshSelection();
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	void RefreshSelection()
	{
		m_selectFrame.transform.position = m_iconButtons[mCurIcon].transform.position;
	}

	void OnIconButtonClick(int index)
	{
		mCurIcon = index;
		RefreshSelection();
	}

	void OnCancelClick()
	{
		if (UI_Manager.IsPanelActive (UI_Manager.PanelType.StorePanel)) {
			UI_Manager.GetPanel<UI_StorePanel>(UI_Manager.PanelType.StorePanel).onClickBackButtonEvent = null;
			UI_Manager.GetPanel<UI_StorePanel>(UI_Manager.PanelType.StorePanel).Hide ();
		}

		Hide ();
	}

	public void OnChangeClick()
	{
		int needMoney = SheetManager.Others.FindByName("ChangeIconCost").BaseValueNum;
		if(needMoney > DataPool.Player.RMB)
		{
			// The recharge asks only for the shortfall. For example, a cost of 50 with 30 RMB
			// requests the nearest gold shelf covering 20, and the icon stays unchanged.
			int shelfLevel = DataPool.Instance.GetNearestBilling((int)BillingType.Gold, needMoney - DataPool.Player.RMB);
			int cash = SheetManager.Store.FindByType_Idx((int)BillingType.Gold, shelfLevel).RMB;
			DataPool.Instance.RechargeBegin((int)BillingType.Gold, shelfLevel, cash, 0);
			return;
		}

		if (UI_Manager.IsPanelActive (UI_Manager.PanelType.StorePanel)) {
			UI_Manager.GetPanel<UI_StorePanel>(UI_Manager.PanelType.StorePanel).onClickBackButtonEvent = null;
		}

		Hide();
		DataPool.Player.AddRMB(-needMoney, AnalyzeType.ChangeIcon);
		// Only the sprite name of the chosen button is stored as the player's icon.
		DataPool.Player.PlayerIconName = m_iconButtons[mCurIcon].btn.normalSprite;
		if(UI_Manager.IsPanelActive(UI_Manager.PanelType.ChoiceAvatarPanel))
		{
			UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel).RefreshPlayerIcon();
		}

		if(m_onChangeButtonClick != null)
			m_onChangeButtonClick();

		DataPool.Player.SubmitRankAllData();
	}
}
