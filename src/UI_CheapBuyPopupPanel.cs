/*
 * Shows a fixed gift offer read from the Activity sheet row with ID PRICE_ID_LITTLE_GIFT, lists
 * its goods as icons, and starts a purchase for it. Show fades the panel in and calls Refresh,
 * which builds one icon per goods entry. The buy button and the event trigger both call
 * OnBuyButtonClick, which starts a recharge only while the gift ID is absent from ThlbColled.
 * BuyFinished grants the goods, records the ID in ThlbColled so this panel will not start the
 * purchase again, shows the reward popup and closes.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_CheapBuyPopupPanel : UI_BasePanel
{
	/// <summary>
	/// Row ID in the Activity sheet for this offer; it is also the value stored in ThlbColled once
	/// the gift is bought.
	/// </summary>
	public const int PRICE_ID_LITTLE_GIFT = 3;

	public GameObject m_icoPrefab;
	public UIButton m_closeButton;
	public UIButton m_buyButton;
	public UIGrid m_goodsGrid;
	public UIEventTrigger m_trigger;

	/// <summary>
	/// Filled through the ref argument of GridElementSupplement; the delegates in Refresh index
	/// into it.
	/// </summary>
	private List<UI_ItemIcon> m_irBuyGoods;

	private void Awake()
	{
		// Clicks on the trigger area and on the buy button go to the same handler.
		EventDelegate.Add(m_trigger.onClick, new EventDelegate.Callback(this.OnBuyButtonClick));
		EventDelegate.Add(m_closeButton.onClick, new EventDelegate.Callback(this.OnCloseButtonClick));
		EventDelegate.Add(m_buyButton.onClick, new EventDelegate.Callback(this.OnBuyButtonClick));
	}

	public override void Show()
	{
		gameObject.SetActive(true);
		UI_Manager.StandardFade(gameObject, true);
		Refresh();
	}

	public override void Hide()
	{
		UI_Manager.StandardFade(gameObject, false, delegate
		{
			gameObject.SetActive(false);
		});
	}

	public override void Refresh()
	{
		SheetManager.ActivityRow row = SheetManager.Activity.FindByID(PRICE_ID_LITTLE_GIFT);
		// The three comma lists are read in parallel by index, so GoodsID, GoodsNumber and GoodsType
		// must have the same length in the sheet row.
		int[] nums = SheetUtility.SplitByComma(row.GoodsID);
		int[] array = SheetUtility.SplitByComma(row.GoodsNumber);
		int[] array2 = SheetUtility.SplitByComma(row.GoodsType);
		// The first delegate fills and activates the icon at each index below nums.Length; the
		// second deactivates the icon at the index it is given.
		CommonFunc.GridElementSupplement<UI_ItemIcon>(nums.Length, m_goodsGrid, m_icoPrefab, ref this.m_irBuyGoods, delegate(int index)
		{
			WealthData.Type type = (WealthData.Type)array2[index];
			this.m_irBuyGoods[index].IconName = CommonFunc.GetWealthIconName(type, nums[index]);
			this.m_irBuyGoods[index].Template = true;
			// Gem icons get star level 0 and scale 1; other types keep their current values.
			if (type == WealthData.Type.Gem)
			{
				this.m_irBuyGoods[index].StarLevel = 0;
				this.m_irBuyGoods[index].IconScale = 1f;
			}
			this.m_irBuyGoods[index].BaseIconName = string.Empty;
			this.m_irBuyGoods[index].CountText = array[index].ToString();
			this.m_irBuyGoods[index].ExtraText = string.Empty;
			this.m_irBuyGoods[index].UseItemTips(type, nums[index]);
			this.m_irBuyGoods[index].gameObject.SetActive(true);
		}, delegate(int index)
		{
			this.m_irBuyGoods[index].gameObject.SetActive(false);
		}, true);
	}

	private void OnCloseButtonClick()
	{
		this.Hide();
	}

	private void OnBuyButtonClick()
	{
		// An already collected gift makes the click do nothing.
		if (!DataPool.Player.ThlbColled.Contains(PRICE_ID_LITTLE_GIFT))
		{
			SheetManager.ActivityRow row = SheetManager.Activity.FindByID(PRICE_ID_LITTLE_GIFT);
			DataPool.Instance.RechargeBegin(4, PRICE_ID_LITTLE_GIFT, row.Price, 0);
		}
	}

	public void BuyFinished()
	{
		SheetManager.ActivityRow row = SheetManager.Activity.FindByID(PRICE_ID_LITTLE_GIFT);
		WealthData[] array = SheetUtility.TranslateStringToItemsData(row.GoodsID, row.GoodsType, row.GoodsNumber);
		// Copied before granting so the reward popup gets the full list.
		List<WealthData> list = new List<WealthData>(array);
		for (int i = 0; i < array.Length; i++)
		{
			// If any grant fails the method stops here: the ID is not added to ThlbColled, no
			// popup shows and the panel stays open.
			if (!DataPool.Player.AddWealth(array[i], AnalyzeType.CollAchievementAword))
			{
				return;
			}
		}
		DataPool.Player.ThlbColled.Add(PRICE_ID_LITTLE_GIFT);
		UI_CongratulationsToGet.Popup(list);
		this.OnCloseButtonClick();
	}
}
