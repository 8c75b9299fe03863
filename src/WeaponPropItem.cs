/*
 * Fills an item slot with an icon and a have/total count, or hides it and disables its collider
 * when the total is zero.
 */
using UnityEngine;

public class WeaponPropItem : MonoBehaviour {

    private UISprite m_IconIcon;
    private UILabel m_IconCount;

    public void Init( int itemID,int allNum,int haveNum)
    {
        if (allNum == 0)
        {
            Hide();
            return;
        }
        InitWidget();
        m_IconIcon.gameObject.SetActive(true);
        m_IconCount.gameObject.SetActive(true);
        this.GetComponent<BoxCollider>().enabled = true;

        SheetManager.ItemRow itemRow = SheetManager.Item.FindByID(itemID);
        m_IconIcon.spriteName = itemRow.ImagePath;
        // For 2 owned of 5 needed, the label reads 2/5.
        m_IconCount.text = string.Format("{0}/{1}", haveNum, allNum);
        
        this.gameObject.GetComponent<UI_ItemIcon>().UseItemTips(WealthData.Type.Item, itemID);
    }

	private void InitWidget () {
        // The children are looked up once and then cached, so Hide can run before Init.
        if (m_IconIcon != null) { return; }

        m_IconIcon = this.gameObject.transform.FindChild("Icon").GetComponent<UISprite>();
        m_IconCount = this.gameObject.transform.FindChild("Count").GetComponent<UILabel>();
    }

    public void Hide()
    {
        InitWidget();
        m_IconIcon.gameObject.SetActive(false);
        m_IconCount.gameObject.SetActive(false);
        this.GetComponent<BoxCollider>().enabled = false;
    }
}
