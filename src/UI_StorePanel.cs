/*
 * Store screen that switches between an items view, a grid of every Store sheet row, and a
 * functions view shown through m_funcInfo. m_showInfo picks the view. Refresh shows the switch
 * button that leads to the other view, and RefreshContents activates the matching parent and fills
 * the grid. The two switch handlers set the flag and call both. Clicking an item passes its int to
 * BuyStoreItem. The static IsBuying flag is reset to false in Awake, Show, Hide, Refresh and
 * BuyFaild, and the bottom wealth panel is shown and hidden together with this one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class UI_StorePanel : UI_BasePanel
{
	public UIButton m_backButton;
	public UIButton m_switchButton;
	public UIButton m_switchButton2;
	[Space(10f)]
	public GameObject m_infoParent;
	public GameObject m_itemsParent;
	public GameObject m_itemsHugeParent;
	public GameObject m_itemsHugeParent2;
	[Space(10f)]
	public UILabel m_goldLabel;
	public UILabel m_goldLabel2;
	public UILabel m_DiamondLabel;
	public UILabel m_DiamondLabel2;
	[Space(10f)]
	public UISlider m_progressBar;
	[Header("Store Items")]
	public GameObject m_tplItem;
	[Space(10f)]
	public UIScrollView m_sclViewItems;
	public UIGrid m_grdItems;
	[Header("Store Functions")]
	public UI_StoreFunctionInfo m_funcInfo;
	/// <summary>
	/// True shows the functions view; false shows the items grid.
	/// </summary>
	private bool m_showInfo;
	private StoreType m_focusType;
	public UnityAction onClickBackButtonEvent;
	/// <summary>
	/// Loaded once in Awake. Its order sets both the grid order and the index that
	/// ScrollToItemsHead uses.
	/// </summary>
	private SheetManager.StoreRow[] m_itemsArray;
	private List<UI_StoreItemBox> m_lsiItems = new List<UI_StoreItemBox>();
	public static bool IsBuying = false;

	private void Awake()
	{
		UI_StorePanel.IsBuying = false;
		this.m_itemsArray = SheetManager.Store.GetAll();
		EventDelegate.Add(this.m_backButton.onClick, new EventDelegate.Callback(this.OnCloseButtonClick));
		EventDelegate.Add(this.m_switchButton.onClick, new EventDelegate.Callback(this.OnOpenInfoButtonClick));
		EventDelegate.Add(this.m_switchButton2.onClick, new EventDelegate.Callback(this.OnOpenItemsButtonClick));
	}

	private void OnCloseButtonClick()
	{
		// Outside the battle scene the panel manager goes back with ChoiceAvatarPanel; in battle
		// the panel just hides.
		if (!DataPool.Instance.m_isOnBattleScene)
		{
			UI_Manager.TryBackPreviousPanel(UI_Manager.PanelType.ChoiceAvatarPanel);
		}
		else
		{
			this.Hide();
		}
	}

	private void OnOpenInfoButtonClick()
	{
		this.m_showInfo = true;
		this.Refresh();
		this.RefreshContents();
	}

	private void OnOpenItemsButtonClick()
	{
		this.m_showInfo = false;
		this.Refresh();
		this.RefreshContents();
		this.m_sclViewItems.ResetPosition();
	}

	/// <summary>
	/// Scrolls the grid toward the first row whose commodity_type equals type.
	/// </summary>
	public void ScrollToItemsHead(StoreType type)
	{
		int num = 0;
		for (int i = 0; i < m_itemsArray.Length; i++)
		{
			if (m_itemsArray[i].commodity_type == (int)type)
			{
				num = i;
				break;
			}
		}
		// No match leaves num at 0, which the clamp lifts to 1; the upper bound is Length - 2.
		// Example: a match at index 5 with cellWidth 200 adds 1000 + 50 to the current x, and the
		// scroll targets the negative of that.
		num = Mathf.Clamp(num, 1, m_itemsArray.Length - 2);
		float num2 = (float)num * this.m_grdItems.cellWidth;
		Vector3 localPosition = this.m_sclViewItems.transform.localPosition;
		localPosition.x += num2 + 50f;
		CommonFunc.ScrollViewHorizontal(-localPosition.x, this.m_sclViewItems, 15f);
	}

	public void SetFocusType(StoreType type)
	{
		if (type == m_focusType)
		{
			return;
		}
		m_focusType = type;
	}

	public override void Show()
	{
		this.gameObject.SetActive(true);
		this.m_showInfo = false;
		this.Refresh();
		this.RefreshContents();
		// Reset after the grid is refilled so the view starts at its first cell.
		this.m_sclViewItems.ResetPosition();
		UI_StorePanel.IsBuying = false;
		UI_Manager.StandardFade(this.gameObject, true);
		UI_Manager.GetPanel<UI_BottomWealthPanel>(UI_Manager.PanelType.BottomWealthPanel).Show();
	}

	public override void Hide()
	{
		UI_StorePanel.IsBuying = false;
		UI_Manager.StandardFade(this.gameObject, false, delegate
		{
			this.gameObject.SetActive(false);
		});
		UI_Manager.GetPanel<UI_BottomWealthPanel>(UI_Manager.PanelType.BottomWealthPanel).Hide();
		// Called on every Hide, not only from the back button.
		if (this.onClickBackButtonEvent != null)
		{
			this.onClickBackButtonEvent();
		}
	}

	public override void Refresh()
	{
		UI_StorePanel.IsBuying = false;
		this.m_switchButton.gameObject.SetActive(!this.m_showInfo);
		this.m_switchButton2.gameObject.SetActive(this.m_showInfo);
	}

	public void RefreshContents()
	{
		this.m_infoParent.SetActive(this.m_showInfo);
		this.m_itemsParent.SetActive(!this.m_showInfo);
		if (this.m_showInfo)
		{
			this.m_funcInfo.Show();
		}
		else
		{
			// The first delegate fills and activates the box at each index from the sheet row at
			// the same index and routes its click to OnStoreItemClick; the second deactivates a
			// box.
			CommonFunc.GridElementSupplement<UI_StoreItemBox>(m_itemsArray.Length, this.m_grdItems, this.m_tplItem, ref this.m_lsiItems, delegate(int index)
			{
				this.m_lsiItems[index].Set(m_itemsArray[index].id);
				this.m_lsiItems[index].m_mark = m_itemsArray[index].id;
				this.m_lsiItems[index].m_onClickIndex = new UnityAction<int>(this.OnStoreItemClick);
				this.m_lsiItems[index].gameObject.SetActive(true);
			}, delegate(int index)
			{
				this.m_lsiItems[index].gameObject.SetActive(false);
			}, true);
		}
	}

	private void OnStoreItemClick(int index)
	{
		// The int comes from the item box's click callback, and BuyStoreItem takes it as is.
		DataPool.Player.BuyStoreItem(index);
	}

	public void BuyFaild()
	{
		UI_StorePanel.IsBuying = false;
	}

	public enum StoreType
	{
		Gold,
		Diamond,
		MonthCard
	}

	public enum StoreFunctionType
	{
		SweepCount,
		ArenaCount,
		LevelExp,
		LevelGold,
		SoloBattleCount,
		StoreRefreshCount
	}
}
