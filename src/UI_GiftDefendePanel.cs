/*
 * Shows the one-off gift tied to activity row 13. On wake it wires the close and get buttons and
 * fills the reward slots from that row's goods columns. Pressing get starts a recharge only while
 * 13 is not in the player's collected list. BuyFinished grants each reward, records 13 as
 * collected, pops the congratulations panel and then closes.
 */
using UnityEngine;
using System.Collections.Generic; 
using VeldaRel;

public class UI_GiftDefendePanel : UI_BasePanel {

    public const int m_goodsId = 13;

    public UIButton closeButton;
    public UIButton getButton;

    [Space(10)]
    public UI_TipsTrigger[] UI_ThlbRewardItems;            // 礼包奖励物品

    private void Awake()
    {
        EventDelegate.Add(closeButton.onClick, OnCloseButtonClick);
        EventDelegate.Add(getButton.onClick, OnGetButtonClick);

        var actData = SheetManager.Activity.FindByID(m_goodsId);

        WealthData[] reward = SheetUtility.TranslateStringToItemsData(actData.GoodsID, actData.GoodsType, actData.GoodsNumber);
        // Fills only as many slots as both arrays allow; with 4 slots and 3 rewards, slots 0 to 2
        // are set and slot 3 is left untouched.
        for (int i = 0, imax = Mathf.Min(UI_ThlbRewardItems.Length, reward.Length); i < imax; i++)
        {
            UI_ThlbRewardItems[i].Set(reward[i].m_id, reward[i].m_type);
        }
    }

    private void OnCloseButtonClick()
    {
        Hide();
    }

    private void OnGetButtonClick()
    {
        if (!DataPool.Player.ThlbColled.Contains(m_goodsId))
        {
            var actData = SheetManager.Activity.FindByID(m_goodsId);
            SingletonBehaviour<DataPool>.Instance.RechargeBegin(4, m_goodsId, actData.Price, 0);
        }
    }

    public void BuyFinished()
    {
        var actData = SheetManager.Activity.FindByID(m_goodsId);
        WealthData[] reward = SheetUtility.TranslateStringToItemsData(actData.GoodsID, actData.GoodsType, actData.GoodsNumber);
        List<WealthData> data = new List<WealthData>(reward);
        for (int i = 0; i < reward.Length; i++)
        {
            // A failed grant returns at once, so the gift is not marked collected and no popup
            // shows; rewards granted before the failure are not rolled back here.
            if (!DataPool.Player.AddWealth(reward[i], AnalyzeType.CollAchievementAword, 0))
            {
                return;
            }
        }

        DataPool.Player.ThlbColled.Add(m_goodsId);

        UI_CongratulationsToGet.Popup(data);

        OnCloseButtonClick();
    }

    public override void Show()
    {
        gameObject.SetActive(true);
        UI_Manager.StandardFade(gameObject, true, null);
        Refresh();
    }

    public override void Hide()
    {
        UI_Manager.StandardFade(gameObject, false, () => { gameObject.SetActive(false); });
    }

    public override void Refresh()
    {

    }
}
