/*
 * Panel for a one-time paid gift bundle tied to activity row 12. Awake fills the tips triggers
 * with the bundle's items. The get button starts a recharge only while that ID is absent from
 * ThlbColled. BuyFinished then grants the items, records the ID, shows the reward popup and closes
 * the panel.
 */
using UnityEngine;

public class UI_GiftWeaponPanel : UI_BasePanel
{
    public const int m_id = 12;

    public UIButton m_close;
    public UIButton m_button;
    [Space(10)]
    public UI_TipsTrigger[] m_triggers;

    private void Awake()
    {
        EventDelegate.Add(m_close.onClick, OnCloseButtonClick);
        EventDelegate.Add(m_button.onClick, OnGetButtonClick);

        var row = SheetManager.Activity.FindByID(m_id);
        var items = SheetUtility.TranslateStringToItemsData(row.GoodsID, row.GoodsType, row.GoodsNumber);
        // Fills at most as many triggers as there are items; extra triggers keep whatever they
        // held before.
        for (int i = 0, count = Mathf.Min(m_triggers.Length, items.Length); i < count; ++i)
        {
            m_triggers[i].Set(items[i].m_id, items[i].m_type);
        }
    }

    void OnCloseButtonClick()
    {
        Hide();
    }

    void OnGetButtonClick()
    {
        if (!DataPool.Player.ThlbColled.Contains(m_id))
        {
            SheetManager.ActivityRow row = SheetManager.Activity.FindByID(m_id);
            SingletonBehaviour<DataPool>.Instance.RechargeBegin(4, m_id, row.Price, 0);
        }
    }

    public void BuyFinished()
    {
        var row = SheetManager.Activity.FindByID(m_id);
        var items = SheetUtility.TranslateStringToItemsData(row.GoodsID, row.GoodsType, row.GoodsNumber);
        var items_list = new System.Collections.Generic.List<WealthData>(items);
        
        // Grants items in order and returns at the first one AddWealth rejects, leaving the ID
        // unrecorded and the panel open.
        for (int i = 0; i < items.Length; ++i)
        {
            if (!DataPool.Player.AddWealth(items[i], AnalyzeType.CollAchievementAword, 0))
            {
                return;
            }
        }
        // Recording the ID stops OnGetButtonClick from starting another purchase.
        DataPool.Player.ThlbColled.Add(m_id);
        
        UI_CongratulationsToGet.Popup(items_list);
        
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
        // Deactivation waits for the fade-out callback so the fade can finish playing.
        UI_Manager.StandardFade(gameObject, false, () => { gameObject.SetActive(false); });
    }

    public override void Refresh()
    {
    }
}
