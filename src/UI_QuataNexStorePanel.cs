/*
 * Runs the store screen with a gold tab and a gift tab. Show saves the node that was active in
 * fromUI, marks the store as current, points the gift popup manager at the store, hides the
 * avatar-choice effects, opens the bottom wealth panel and redraws the gift view. ReturnClick
 * later restores the saved node. The tab clicks and return are ignored while a recharge is in
 * progress. Gift purchases start a recharge, and the callbacks redraw the view or mark the bought
 * item empty.
 */
using UnityEngine;
using VeldaRel.ArmourWarrior;

public class UI_QuataNexStorePanel : UI_BasePanel
{
	public UIButton goldBtn;
	public UIButton giftBtn;
	public UIButton returnBtn;

	/// <summary>
	/// Filled by Show and put back, then reset to None, by ReturnClick, so Show must run before
	/// ReturnClick.
	/// </summary>
	public NodeType fromUI;
	
	// Use this for initialization
	void Start ()
	{
		EventDelegate.Add(goldBtn.onClick, ShowGoldView);
		EventDelegate.Add(giftBtn.onClick, ShowGiftView);
		EventDelegate.Add(returnBtn.onClick, ReturnClick);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public override void Show()
	{
		fromUI = DataPool.Instance.m_currentNode;
		DataPool.Instance.m_currentNode = NodeType.Store;

		PopupGiftPakegeManage.Instance.FromUI = NodeType.Store;
		PopupGiftPakegeManage.Instance.DestinationUI = NodeType.Store;
		
		HideMenuEffShow(false);
		gameObject.SetActive(true);
		UI_Manager.GetPanel<UI_BottomWealthPanel>(UI_Manager.PanelType.BottomWealthPanel).Show();
		
		Refresh();
	}

	/// <summary>
	/// Both branches turn off every avatar-choice effect; isHide only chooses the test: the current
	/// panel type when true, the top of the panel stack when false.
	/// </summary>
	public static void HideMenuEffShow(bool isHide=false)
	{
		if(isHide)
		{
			if(UI_Manager.CurPanelType == UI_Manager.PanelType.ChoiceAvatarPanel)
			{
				GameObject[] eff = UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel).m_effectsPrefab;
				for(int i = 0; i < eff.Length; i++)
				{
					eff[i].SetActive(false);
				}
			}
		}
		else
		{
			if(UI_Manager.GetStackTopPanelType == UI_Manager.PanelType.ChoiceAvatarPanel)
			{
				GameObject[] eff = UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel).m_effectsPrefab;
				for(int i = 0; i < eff.Length; i++)
				{
					eff[i].SetActive(false);
				}
			}
		}
	}

	public void ShowMoneyStore()
	{
		goldBtn.gameObject.GetComponent<TabItem>().Init(true);
		
		giftBtn.gameObject.GetComponent<TabItem>().Init(false);
	}
	
	public void ShowGiftStore()
	{
		giftBtn.gameObject.GetComponent<TabItem>().Init(true);
		
		goldBtn.gameObject.GetComponent<TabItem>().Init(false);
	}

	public override void Hide()
	{
		gameObject.SetActive(false);
	}
	
	public void ReturnClick()
	{
		// Leaves the current node and fromUI unchanged, so a later click after the recharge can
		// still return.
		if(DataPool.Instance.m_isRecharging)
		{
			return;
		}

		DataPool.Instance.m_currentNode = fromUI;
		fromUI = NodeType.None;

		// In a battle scene the panel only hides itself and the panel stack is not used.
		if(DataPool.Instance.m_isOnBattleScene)
		{
			this.Hide();
		}
		else
		{
			UI_Manager.TryBackPreviousPanel(UI_Manager.PanelType.ChoiceAvatarPanel);
		}
	}
	
	public override void Refresh()
	{
		// Always redraws the gift tab's view, whichever tab is selected.
		giftBtn.gameObject.GetComponent<TabItem>().selectView.GetComponent<ItemView>().ShowView();
	}
	
	//显示金币集保界面
	public void ShowGoldView()
	{
		if(DataPool.Instance.m_isRecharging)
		{
			return;
		}

		giftBtn.gameObject.GetComponent<TabItem>().SetNoSelect();
		goldBtn.gameObject.GetComponent<TabItem>().SetSelect();
	}
	
	//显示礼包界面
	public void ShowGiftView()
	{
		if(DataPool.Instance.m_isRecharging)
		{
			return;
		}

		goldBtn.gameObject.GetComponent<TabItem>().SetNoSelect();
		giftBtn.gameObject.GetComponent<TabItem>().SetSelect();
	}
	
	//购买礼包
	public void BuyGiftByID(int goodId)
	{
		SheetManager.ActivityRow data = SheetManager.Activity.FindByID(goodId);
		// The first argument, 4, is passed as the recharge kind, with the row's ID and price.
		DataPool.Instance.RechargeBegin(4,data.ID,data.Price,0);
	}
	
	public void BuyGiftSucceed(int goodid)
	{
		CommonFunc.BuyGiftSucceed(goodid);
		
		giftBtn.gameObject.GetComponent<TabItem>().selectView.GetComponent<ItemView>().ShowView();
	}

	public void BuyGiftCallback(int goodId)
	{
		// Linear search for the first item with this id: with ids [3, 7] and goodId 7, index
		// becomes 1 and that item is marked empty.
		int data_count = DataPool.Player.QuataNexStoreItemsData.Count;
		int index = -1;
		for(int i = 0; i < data_count; ++i)
		{
			if(DataPool.Player.QuataNexStoreItemsData[i].id == goodId)
			{
				index = i;
				break;
			}
		}

		if(index == -1)
		{
			Debug.LogWarning("没有该礼包");
			return;
		}

		DataPool.Player.QuataNexStoreItemsData[index].isEmpty = true;
	}

	public static void PanelNavigatePage()
	{
		// Ids 7 and 19 share one label, as do 8 and 16; any other id records nothing.
		int fromId = CommonFunc.ReturnPanelID();
		switch (fromId) {
		case 2: //主界面
			navigatePage ("主界面", "从主界面到商店");
			break;
		case 3: //角色界面
			navigatePage ("角色界面", "从角色界面到商店");
			break;
		case 4: //技能界面
			navigatePage ("技能界面", "从技能界面到商店");
			break;
		case 5: //战翅界面
			navigatePage ("战翅界面", "从战翅界面到商店");
			break;
		case 6: //武器界面
			navigatePage ("武器界面", "从武器界面到商店");
			break;
		case 7: //出战界面
		case 19:
			navigatePage ("出战界面", "从出战界面到商店");
			break;
		case 8: //大地图界面
		case 16:
			navigatePage ("大地图界面", "从大地图界面到商店");
			break;
		default:
			break;
		}
	}

	static public void navigatePage(string fromPage,string pondCnt = "")
	{
		// Every call records the store page as the destination, with 1 as the first argument.
		StatisticsManager.navigatePage (1, fromPage, "商店界面", pondCnt);
	}
}
