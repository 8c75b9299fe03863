/*
 * Fills one reward slot with an icon, an amount and item tips.
 */
using UnityEngine;
using static SheetManager;

public class LevelStarRewordItem : MonoBehaviour
{
    private UISprite m_Icon;
    private UILabel m_Count;
    
    public void Init(int itemId,int count,int type)
    {
        InitWidget();
        ItemRow itemRow=SheetManager.Item.FindByID(itemId);
        string icon=string.Empty;
        // An ID that is not in the Item sheet is treated as currency: type 0 shows gold, and any
        // other type shows diamonds.
        if (itemRow == null)
        {
            //金币，砖石图标已改变需要特殊处理
            icon=type == 0 ? "IconGold2" : "IconDiamond2";
        }
        else
            icon = itemRow.ImagePath;
        m_Icon.spriteName = icon;
        // MakePixelPerfect sizes the widget to the new sprite's native size.
        m_Icon.MakePixelPerfect();
        m_Count.text = count.ToString();
        // Requires a UI_ItemIcon component on the same object.
        this.gameObject.GetComponent<UI_ItemIcon>().UseItemTips((WealthData.Type)type,itemId);
    }

    private void InitWidget()
    {
        // The children are looked up once and reused on later calls.
        if (this.m_Icon != null)
            return;
        m_Icon = this.gameObject.transform.FindChild("Icon").GetComponent<UISprite>();
        m_Count = this.gameObject.transform.FindChild("Count").GetComponent<UILabel>();
    }
}
