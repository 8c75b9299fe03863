/*
 * Results list panel: Set shows a win or lose state through the switch sprite, sorts the given
 * rewards, fills a grid of item icons from them and then resets the scroll view. Clicking the
 * background returns to the endless menu through a screen fade and scene change. A flag limits
 * that to a single run per instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_BattleStatisticsPanel : UI_BasePanel
{
    public GameObject m_itemTemplate;
    [Space(10)]
    public UIGrid m_uiGrids;
    public UIScrollView m_uiScrollView;
    [Space(10)]
    public UI_SwitchSprite m_uiSwitch;
    public UIEventTrigger m_uiBackground;

    List<UI_ItemIcon> m_itemIcons = new List<UI_ItemIcon>();

    private bool m_isBackToMenu = false;

    #region 生命周期

    void Awake()
    {
        EventDelegate.Add(m_uiBackground.onClick, OnBackgroundClick);
    }

    #endregion

    #region IFUConcretePanel
    public override void Hide()
    {
        UI_Manager.StandardFade(gameObject, false, delegate()
        {
            gameObject.SetActive(false);
        });
    }

    public override void Show()
    {
        gameObject.SetActive(true);
        UI_Manager.StandardFade(gameObject, true, null);
    }

    public void Set(bool isWin, List<WealthData> wealthDatas)
    {
        List<WealthData> ServerItemDatas = wealthDatas;

        m_uiSwitch.switchItem = isWin;
        // Sorting goes through the local reference, which the fill callback below reads, so the
        // icons follow the sorted order.
        CommonFunc.WealthDatasSort(ref ServerItemDatas);
        // The callback uses its index i for both the reward entry and the icon, so m_itemIcons
        // must hold at least ServerItemDatas.Count icons when it runs.
        CommonFunc.GridElementSupplement<UI_ItemIcon>(ServerItemDatas.Count, m_uiGrids, m_itemTemplate, ref m_itemIcons, delegate(int i)
        {
            int itemId = ServerItemDatas[i].m_id;
            int number = ServerItemDatas[i].m_number;
            WealthData.Type type = ServerItemDatas[i].m_type;

            m_itemIcons[i].IconName = CommonFunc.GetWealthIconName(type, itemId);
            m_itemIcons[i].CountText = number.ToString();
            m_itemIcons[i].OtherFill(ServerItemDatas[i]);
            // Corner and top texts are cleared so stale text from a reused icon is not shown (the
            // tip reads the item table itself).
            m_itemIcons[i].CornerText = m_itemIcons[i].TopText = string.Empty;

            // Icons with no UIDragDropItem get a UIDragScrollView, so dragging over them still
            // scrolls the list.
            if (null == m_itemIcons[i].gameObject.GetComponent<UIDragDropItem>())
            {
                m_itemIcons[i].gameObject.AddComponent<UIDragScrollView>();//滑动拖装备图标中，滑动失效
            }

            m_itemIcons[i].UseItemTips(type, itemId);
        }
        , null);

        // Reset after filling so the view starts at its beginning rather than at a previous scroll
        // offset.
        m_uiScrollView.ResetPosition();
    }

    public override void Refresh()
    {
    }
    #endregion
    private void OnBackgroundClick()
    {
        if (m_isBackToMenu) return;

        DataPool.Instance.m_backToMenuType = DataPool.BackToMenuType.Endless;
        m_isBackToMenu = true;

        ScreenFadeController.Instance.FadeScene(true, delegate
        {
            SceneSwitch.Instance.ChangeScene(new PreloadSceneData(4, null, false, 0), false);
        });
    }
}
