/*
 * Shows a tips panel while this widget is pressed and hides it on release. The panel is static and
 * shared by every trigger. The first Set call creates it from the "ItemsTip" prefab, attaches it
 * to the base UI root and starts it hidden. Each press fills the panel with this trigger's type
 * and id, then places it above the widget, or below if it would pass the top of a 1280x720 area.
 */
using UnityEngine;

/// <summary>
/// 财富面板的自定义事件.
/// </summary>
public class UI_TipsTrigger : MonoBehaviour
{
    private WealthData.Type m_type;
    private int m_id;
    private static ItemsTips m_tipsPanel;

    public void Set(int _id, WealthData.Type _type)
    {
        m_id = _id;
        m_type = _type;

        if (null == m_tipsPanel)
        {
            m_tipsPanel = (Instantiate(ResourceManager.Instance.GetPrefab("ItemsTip")) as GameObject).GetComponent<ItemsTips>();
            UI_Manager.AddToBaseRoot(m_tipsPanel.transform);
            m_tipsPanel.gameObject.SetActive(false);
        }

        UIEventListener.Get(gameObject).onPress += OnTriggerPress;
    }

    private void OnTriggerPress(GameObject go, bool state)
    {
        if (null != m_tipsPanel)
        {
            if (state)
            {
                m_tipsPanel.gameObject.SetActive(true);
                // The panel is filled before positioning, because the placement reads the size of
                // its first child's sprite.
                m_tipsPanel.InitDate(m_type, m_id);
                UpdateItemTipsPosition();
            }
            else
            {
                m_tipsPanel.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 刷新itmeTips位置.
    /// </summary>
    private void UpdateItemTipsPosition()
    {
        // The panel starts at the trigger's world position. Only the local y is changed
        // afterwards.
        m_tipsPanel.transform.position = transform.position;

        Vector2 bgSize = m_tipsPanel.transform.GetChild(0).GetComponent<UISprite>().localSize;
        Vector3 bgScale = m_tipsPanel.transform.GetChild(0).localScale;
        // Sizes are multiplied by local scale so the tip and the trigger are compared in the same
        // units.
        bgSize = new Vector2(bgSize.x * bgScale.x, bgSize.y * bgScale.y);

        Vector2 parentSize = gameObject.GetComponent<UIWidget>().localSize;
        Vector2 parentScale = gameObject.transform.localScale;
        parentSize = new Vector2(parentSize.x * parentScale.x, parentSize.y * parentScale.y);

        Vector2 size = new Vector2(1280f, 720f);
        Vector3 childPos = m_tipsPanel.transform.localPosition;
        float yPos = childPos.y + parentSize.y / 2 + bgSize.y;
        // For example, with childPos.y 200, a parent height of 80 and a background height of 150,
        // yPos is 200 + 40 + 150 = 390. That is above 360, so the panel moves to 200 - 40 = 160.
        if (yPos > size.y * 0.5f)
        {
            yPos = childPos.y - parentSize.y / 2;
        }
        m_tipsPanel.transform.localPosition = new Vector3(childPos.x, yPos, childPos.z);
    }
}
