/*
 * Fills a store tile from its store sheet row: name, VIP tag, first-purchase text, price in one of
 * two cost layouts, icon, and a type-specific gold or diamond amount with its background.
 * GetStoreTypeName maps the gold and diamond types to display names.
 */
using System;
using UnityEngine;

/// <summary>
/// 控制商城商品行为.
/// </summary>
public class UI_StoreItemBox : UI_MarkButton
{
    public UILabel BuyCountLabel;   //购买数量.
    public UILabel CendCountLabel;
    public UILabel GoldCountLabel;
    public UILabel DiamondCountLabel;
    public UILabel FirstPayLabel;
    [Space(10)]
    public GameObject NotFirstBuy;
    public GameObject diamondBg;
    public GameObject goldBg;
    public GameObject cardObj;
    public GameObject VipObj;//VIP标签
    public GameObject goldObj;
    public GameObject diamondObj;
    public GameObject FirstBuyObj;
    public GameObject m_CostCenterObj;
    public GameObject m_oldCostCenter;
    [Space(10)]
    public UISprite ItemSprite;    //物品图片.

    public void Set(int _id)
    {
        SheetManager.StoreRow _row =

           SheetManager.Store.FindByID(_id);

        // commodity_type is cast straight to the StoreType enum.
        UI_StorePanel.StoreType type = (UI_StorePanel.StoreType)_row.commodity_type;

        BuyCountLabel.text = _row.Name;

        VipObj.SetActive(_row.SpecialGiveRole);

        //设置是否是首次售卖。

        if (!_row.PopDownReward || DataPool.Player.CheckStoreHaveFirstPay(_id)
                || (type == UI_StorePanel.StoreType.MonthCard))
        {
            // This is the normal description. The double-reward banner appears only when the row
            // has PopDownReward, the player has no first payment recorded for this id, and the
            // item is not a month card.
            FirstPayLabel.text = _row.Descirbe;
            FirstBuyObj.SetActive(false);
        }
        else
        {
            FirstPayLabel.text = string.Format("首次购买双倍");
            FirstBuyObj.SetActive(true);
        }

        // A nonzero RMB selects the new cost layout and shows RMB. Zero falls back to the old
        // layout and shows MoneyPrice. Both branches write to CendCountLabel.
        bool isIAP = (_row.RMB == 0) ? false : true;
        if (isIAP)
        {
            m_CostCenterObj.SetActive(true);
            m_oldCostCenter.SetActive(false);
            CendCountLabel.text = _row.RMB.ToString();
        }
        else
        {
            m_CostCenterObj.SetActive(false);
            m_oldCostCenter.SetActive(true);
            CendCountLabel.text = _row.MoneyPrice.ToString();
        }
        ItemSprite.spriteName = _row.Resource;


        // All four are reset so a reused tile does not keep the previous type's visuals. Types
        // outside the three cases below leave them all hidden.
        goldObj.SetActive(false);
        diamondObj.SetActive(false);
        goldBg.SetActive(false);
        diamondBg.SetActive(false);

        switch (type)
        {
            case UI_StorePanel.StoreType.Gold:
                goldObj.SetActive(true);
                // Shown in units of ten thousand, so a GoldCount of 50000 displays as 5.
                GoldCountLabel.text = (_row.GoldCount / 10000).ToString();// 以万为单位显示
                goldBg.SetActive(true);
                break;

            case UI_StorePanel.StoreType.Diamond:
                diamondObj.SetActive(true);
                DiamondCountLabel.text = _row.RMBCount.ToString();
                diamondBg.SetActive(true);
                break;
                
                
            // A month card shows only the diamond background and no amount.
            case UI_StorePanel.StoreType.MonthCard: 
                diamondBg.SetActive(true);
                break;
        }
    }

    public string GetStoreTypeName(UI_StorePanel.StoreType _type)
    {
        switch (_type)
        {
            case UI_StorePanel.StoreType.Gold:
                return "金币";
            case UI_StorePanel.StoreType.Diamond:
                return "钻石";
            default:
                // Every other type, including MonthCard, gets an empty name.
                return string.Empty;
        }
    }
}
