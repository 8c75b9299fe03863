/*
 * Shows a list of reward items in a scrollable grid. Set sorts the data, fills or hides icons
 * through the grid helper, then resets the scroll position. The close button only deactivates the
 * board.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class UI_SweepRewardBoard : MonoBehaviour
{
    public GameObject m_itemIconPrefab;

    [Space(10)]
    public UIGrid m_itemGrid;
    public UIScrollView m_scrollView;

    [Space(10)]
    public UIButton m_closeButton;

    List<UI_ItemIcon> m_itemIcons;

    private void Awake()
    {
        EventDelegate.Add(m_closeButton.onClick, OnCloseButtonClick);
    }

    public void Set(List<WealthData> datas)
    {
        // The sort runs first so that index i in both callbacks below refers to the sorted order.
        CommonFunc.WealthDatasSort(ref datas);
        // The first callback fills icon i from datas[i]; the second deactivates icon i.
        CommonFunc.GridElementSupplement(datas.Count, m_itemGrid, m_itemIconPrefab, ref m_itemIcons, (int i) =>
        {
            m_itemIcons[i].CountText = datas[i].m_number.ToString();
            m_itemIcons[i].IconName = CommonFunc.GetWealthIconName(datas[i].m_type, datas[i].m_id);
            m_itemIcons[i].TopText = m_itemIcons[i].ExtraText = string.Empty;
            m_itemIcons[i].OtherFill(datas[i]);
            m_itemIcons[i].gameObject.SetActive(true);
            m_itemIcons[i].ExtraText = datas[i].m_id == -1000 ? "福利" : string.Empty;
            m_itemIcons[i].UseItemTips(datas[i].m_type, datas[i].m_id);
            // UIDragScrollView lets a drag that starts on an icon scroll the view.
            m_itemIcons[i].gameObject.AddComponent<UIDragScrollView>();
        },
        (int i) =>
        {
            m_itemIcons[i].gameObject.SetActive(false);
        }, true);

        // The reset runs after refilling, so the board does not keep the previous list's scroll
        // offset.
        m_scrollView.ResetPosition();
    }

    private void OnCloseButtonClick()
    {
        gameObject.SetActive(false);
    }
}
