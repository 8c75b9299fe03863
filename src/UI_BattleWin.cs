/*
 * Fills the battle-victory panel from the reward lists. Set tallies exp, fills the avatar exp
 * icons and marks which level-star goals were met. It then takes the first-time drops out of the
 * normal rewards and shows them at the front of the item grid. Start reveals the stars after 0.2
 * seconds, and Set schedules the second tween and the avatar animations 3 seconds later. Back and
 * retry do nothing until OnOkButtonShow is called.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_BattleWin : MonoBehaviour
{
    //agents
    public GameObject m_itemIconPrefab;
    public GameObject m_avatarExpIconPrefab;

    //私有字段
    int m_levelID;
    int m_wealthSum;

    List<int> m_avatarIds;

    List<UI_ItemIcon> m_uiItemIcons;
    List<UI_AvatarExpIcon> m_uiAvatarIcons;

    /// <summary>
    /// Set only by OnOkButtonShow; both button handlers return early while it is false.
    /// </summary>
    bool m_isOkButtonShow;

    //公有字段
    public UI_SwitchSprite[] m_startInfoIcons;
    public UILabel[] m_starInfoTexts;

    public TweenAlpha m_secondTween;

    //work place
    public GameObject m_starsParent;
    public GameObject m_itemsParnet;
    public UILabel m_expAddition;
    public UILabel m_goldAddition;
    public UI_LabelNumberRoll m_expNumber;
    public UI_LabelNumberRoll m_goldNumber;

    public UIGrid m_itemsGrid;
    public UIGrid m_avatarIconGrid;

    public UIButton m_tryAgainButton;
    public UIButton m_backButton;

    void Awake()
    {

        EventDelegate.Add(m_tryAgainButton.onClick, OnTryAgainButton);
        EventDelegate.Add(m_backButton.onClick, OnBackButton);
    }

    // Use this for initialization
    void Start()
    {
        EventTimer.Create(0.2f, () =>
        {
            m_starsParent.SetActive(true);
        });
    }

    //外部调用
    public void OnOkButtonShow()
    {
        m_isOkButtonShow = true;
        //戳引导
        if (GuideManager.isGuideOn)
        {
            GuideManager.BattlePanelCheck();
        }
    }


    void PlayOutView(float time)
    {
        EventTimer.Create(time, () =>
        {
            // This runs when the timer fires, 3 seconds after Set, by which time Set has already
            // filled m_uiAvatarIcons.
            m_secondTween.PlayForward();

            for (int i = 0; i < m_uiAvatarIcons.Count; i++)
            {
                m_uiAvatarIcons[i].PlayAnim();
            }
        });
    }

    public void Set(int levelId, List<int> starInfoLevels, List<WealthData> wealthData, List<WealthData> firstTimeWealth, List<int> avatarId)
    {
        // data and firstTimeDrop refer to the caller's lists, so the removals and inserts below
        // change wealthData itself.
        var data = wealthData;
        var firstTimeDrop = firstTimeWealth;
        PlayOutView(3);

        int starExp = 0;
        int starGold = 0;

        // These sums are taken before first-time amounts are subtracted, so the exp given to
        // avatar icons includes first-time exp.
        for (int i = 0; i < data.Count; i++)
        {
            if (data[i].m_type == WealthData.Type.Exp)
            {
                starExp += data[i].m_number;
            }
            else if (data[i].m_type == WealthData.Type.Gold)
            {
                starGold += data[i].m_number;
            }
        }

        int normalGold = 0;
        int normalExp = 0;

        m_avatarIds = avatarId;


        CommonFunc.GridElementSupplement<UI_AvatarExpIcon>(m_avatarIds.Count, m_avatarIconGrid, m_avatarExpIconPrefab, ref m_uiAvatarIcons, (index) =>
        {
            m_uiAvatarIcons[index].Set(m_avatarIds[index], starExp, normalExp);

        }, null);

        int count = 0;
        var starDatas = SheetManager.LevelsStar.FindByLevelID(levelId);
        // Row i of starDatas fills entry i of both m_starInfoTexts and m_startInfoIcons, so each
        // array needs at least as many entries as the level has star rows.
        for (int i = 0; i < starDatas.Count; i++)
        {
            bool show = false;

            for (int j = 0; j < starInfoLevels.Count; j++)
            {
                // A star goal counts as met when its levelID appears anywhere in starInfoLevels.
                if (starInfoLevels[j] == starDatas[i].levelID)
                {
                    show = true;
                    count++;
                    break;
                }
            }

            m_starInfoTexts[i].text = starDatas[i].reword;
            m_startInfoIcons[i].switchItem = show;
        }
        //firstTime deal
        for (int i = 0; i < data.Count;)
        {
            bool isCan = true;
            for (int j = 0; j < firstTimeDrop.Count; j++)
            {
                if (data[i].m_type == firstTimeDrop[j].m_type)
                {
                    switch (data[i].m_type)
                    {
                        case WealthData.Type.Gold:
                        case WealthData.Type.Diamond:
                        case WealthData.Type.Exp:
                        case WealthData.Type.Honor:
                            // Currencies match on type alone. For example, Gold 150 against a
                            // first-time Gold 100 becomes Gold 50, while Gold 80 against 100 is
                            // removed entirely.
                            if (data[i].m_number <= firstTimeDrop[j].m_number)
                            {
                                data.RemoveAt(i);
                                isCan = false;
                            }
                            else
                            {
                                data[i] = new WealthData(data[i].m_type, data[i].m_number - firstTimeDrop[j].m_number, data[i].m_id);
                            }
                            break;
                        // Items, eggs and equipment match by id as well as type; a drop of the
                        // same type with another id is skipped and the inner loop moves on.
                        case WealthData.Type.Item:
                        case WealthData.Type.BirdEgg:
                        case WealthData.Type.Equipment:
                            // With a matching id, the same subtract-or-remove rule applies as for
                            // currencies.
                            if (data[i].m_id == firstTimeDrop[j].m_id)
                            {
                                if (data[i].m_number <= firstTimeDrop[j].m_number)
                                {
                                    data.RemoveAt(i);
                                    isCan = false;
                                }
                                else
                                {
                                    data[i] = new WealthData(data[i].m_type, data[i].m_number - firstTimeDrop[j].m_number, data[i].m_id);
                                }
                            }
                            else
                            {
                                continue;
                            }
                            break;
                    }

                    // After the first matching drop is handled the search stops, so each data
                    // entry is reduced by at most one first-time drop. After a RemoveAt this also
                    // keeps the loop from reading the entry that slid into slot i.
                    break;
                }
            }

            // i is not advanced after a removal, because the next entry has moved into slot i and
            // advancing would skip it.
            if (isCan)
            {
                i++;
            }
        }

        //get exp remove because i need deal it seperately
        for (int i = 0; i < data.Count; i++)
        {
            // Only the first Exp entry left after the first-time pass is removed; any later Exp
            // entry stays in the item grid.
            if (data[i].m_type == WealthData.Type.Exp)
            {
                data.RemoveAt(i);
                break;
            }
        }

        //sort data
        CommonFunc.WealthDatasSort(ref data);

        //normal add exp and gold
        if (normalGold != 0)
        {
            data.Insert(0, new WealthData(WealthData.Type.Gold, normalGold, -1000));
        }

        // First-time drops go ahead of everything else, so grid indexes below firstTimeDrop.Count
        // are exactly those drops. The corner-label test in the fill callback relies on this
        // order.
        data.InsertRange(0, firstTimeDrop);


        CommonFunc.GridElementSupplement<UI_ItemIcon>(data.Count, m_itemsGrid, m_itemIconPrefab, ref m_uiItemIcons, (index) =>
         {
             // The callback runs once per grid index and reads the final ordering of data built
             // above.
             int itemId = data[index].m_id;
             int num = data[index].m_number;
             WealthData.Type wtype = data[index].m_type;

             CommonFunc.SetWealthIconToItemIcon(wtype, itemId, m_uiItemIcons[index]);

             m_uiItemIcons[index].isButton = false;
             m_uiItemIcons[index].OtherFill(data[index]);
             m_uiItemIcons[index].CountText = num.ToString();
             m_uiItemIcons[index].ExtraText = string.Empty;
             m_uiItemIcons[index].gameObject.AddComponent<UIDragScrollView>();
             //add tips
             m_uiItemIcons[index].UseItemTips(wtype, itemId);

             if (index < firstTimeDrop.Count)
             {
                 m_uiItemIcons[index].CornerText = CommonFunc.getCN("FirstDrop");
             }
             else if (itemId == -1000)
             {
                 m_uiItemIcons[index].CornerText = "福利";
             }
             else
             {
                 m_uiItemIcons[index].CornerText = string.Empty;
             }
         }, null);
    }
    void OnBackButton()
    {
        if (!m_isOkButtonShow)
        {
            return;
        }

        UI_BattlePanel panel = UI_Manager.GetPanel<UI_BattlePanel>(UI_Manager.PanelType.BattlePanel);
        panel.OnOkButtonClick();
    }
    void OnTryAgainButton()
    {
        if (!m_isOkButtonShow)
        {
            return;
        }

        UI_BattlePanel panel = UI_Manager.GetPanel<UI_BattlePanel>(UI_Manager.PanelType.BattlePanel);
        // The battle panel is hidden first, and then the drama battle is entered again with the
        // stored avatar, the current level ID and the foe-point difficulty.
        panel.Hide();

        int actorId = BattleManager.Instance.m_curLevelID;

        BattleManager.Instance.EnterDramaBattle(BattleManager.Instance.m_battleAvatarID, actorId, BattleManager.Instance.m_curFoePointDiff);
    }
}
