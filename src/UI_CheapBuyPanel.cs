/*
 * Single-purchase gift pack panel for activity 3: Awake loads the pack's goods from the activity
 * table and binds tip triggers to them. The buy button starts a recharge only if the pack is not
 * yet in the player's collected list. BuyFinished grants the goods, records the pack as collected,
 * pops up the rewards and closes the panel.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 代表3个超值礼包
/// </summary>
public class UI_CheapBuyPanel : UI_BasePanel
{
    public UITexture m_itemTexture; //特价图片

    public new Texture2D texture;  //老图片
    public Texture2D newTexture;  //新图片

    public GameObject m_closeTarget;//关闭按钮
    public UIButton m_closeButton;
    public UIButton m_buyButton;
    public UIGrid m_itemIconGrid;   //道具栏
    [Space(10)]
    public UI_TipsTrigger[] m_wealthTypeTirgger;
    public UIEventTrigger m_uiBackground;

    List<UI_ItemIcon> m_itemIcons = new List<UI_ItemIcon>();

    public const int cheapBuyInfoActivityId = 3;

    #region 生命周期

    void Awake()
    {
        // Background clicks are wired to the buy handler as well.
        EventDelegate.Add(m_uiBackground.onClick, OnBuyButtonClick);

        EventDelegate.Add(m_closeButton.onClick, OnCloseButtonClick);
        EventDelegate.Add(m_buyButton.onClick, OnBuyButtonClick);

        //首先，需要加载数据表的物品情况
        SheetManager.ActivityRow acRow = SheetManager.Activity.FindByID(cheapBuyInfoActivityId);
        WealthData[] wd = SheetUtility.TranslateStringToItemsData(acRow.GoodsID, acRow.GoodsType, acRow.GoodsNumber);

        // Triggers beyond the number of goods stay unset, and goods beyond the number of triggers
        // get no tip; e.g. 3 triggers and 2 goods bind only indices 0 and 1.
        int length = Mathf.Min(m_wealthTypeTirgger.Length, wd.Length);
        for (int i = 0; i < length; ++i)
        {
            m_wealthTypeTirgger[i].Set(wd[i].m_id, wd[i].m_type);
        }
    }
    #endregion

    #region IFUConcretePanel
    public override void Show()
    {
        gameObject.SetActive(true);
        UI_Manager.StandardFade(gameObject, true, null);
        Refresh();
    }

    public override void Hide()
    {
        UI_Manager.StandardFade(gameObject, false, delegate()
        {
            gameObject.SetActive(false);
        });
    }

    public override void Refresh()
    {
        // Show calls Refresh, so after Show the background, and with it its buy handler, is turned
        // off.
        m_uiBackground.gameObject.SetActive(false);
    }
    #endregion

    private void OnCloseButtonClick()
    {
        Hide();
    }

    //购买按钮
    private void OnBuyButtonClick()
    {
        // A pack already in ThlbColled cannot be bought again; the click then does nothing.
        if (!DataPool.Player.ThlbColled.Contains(cheapBuyInfoActivityId))
        {
            SheetManager.ActivityRow acRow = SheetManager.Activity.FindByID(cheapBuyInfoActivityId);
            // 第四个参数是支付接口的开关，当前暂定没有。
            SingletonBehaviour<DataPool>.Instance.RechargeBegin(4, cheapBuyInfoActivityId, acRow.Price, 0);
        }
    }


    //入口
    public void BuyFinished()
    {
        SheetManager.ActivityRow acRow = SheetManager.Activity.FindByID(cheapBuyInfoActivityId);
        WealthData[] wd = SheetUtility.TranslateStringToItemsData(acRow.GoodsID, acRow.GoodsType, acRow.GoodsNumber);
        // The award list for the popup is copied from the same goods array that is granted below.
        List<WealthData> award = new List<WealthData>(wd);
        for (int i = 0; i < wd.Length; ++i)
        {
            // If any AddWealth fails, the method returns before recording the pack, showing the
            // popup or closing; nothing here undoes goods added earlier in the loop.
            if (!DataPool.Player.AddWealth(wd[i], AnalyzeType.CollAchievementAword, 0))
            {
                return;
            }
        }
        // 这句话的功能是记录已经领过，领一个余生不再领。
        DataPool.Player.ThlbColled.Add(cheapBuyInfoActivityId);
        UI_CongratulationsToGet.Popup(award);

        if (UI_Manager.CurPanelType == UI_Manager.PanelType.ChoiceAvatarPanel)
        {

        }


        if (UI_Manager.CurPanelType == UI_Manager.PanelType.SkillPanel)
        {

        }

        // 购买成功，需要自动关闭。
        OnCloseButtonClick();
    }
}
