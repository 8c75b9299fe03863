/*
 * Builds and runs a level-selection map: one cloned item per FoePoint sheet row is placed across
 * horizontal screens, the view scrolls to the player's next level, and the panel drives the arrow
 * buttons, reward boxes and a floating gift box. Widgets and items are built once, through
 * null-guarded InitWidget and CreatLevelItem, while every full Show re-runs InitAllLevel to set
 * each item's state. The static m_isShowNextLevel flag, set by ShowNextLevel, makes the next
 * InitAllLevel play the unlock animations. OpenGift sets isFromBuyFlow and hides the panel, so the
 * following Show takes a short path that only restores levels and the currency bar.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using VeldaRel.ArmourWarrior;
using VeldaRel.ArmourWarrior.UI;
using UnityEngine.Events;

public class SelectLevelManager : UI_BasePanel
{
    /// <summary>
    /// Each chapter's items are shifted right by whole screens, e.g. an item in chapter 3 with mapX
    /// 200 sits at x = 200 + 2 * 1280 = 2760.
    /// </summary>
    private const int WIDTH = 1280;          //每一屏的宽度
    private const int MAX_SCREEN_COUNT = 6;    //每一屏显示的数量
    /// <summary>
    /// Same index order as the FoePoint rows. Null means the items have not been built yet; once
    /// built, the list is never rebuilt.
    /// </summary>
    private List<LevelItem> m_levelItemsList;
    private GameObject m_parentGo;
    private GameObject m_rewordBoxGo;
    private GameObject m_levelGoodsGo;
    private UIScrollView m_sv;
    private ScrollViewHandler m_svControl;
    public LevelStarReword m_levelStarReword;
    private UIButton mGiftRewordBoxBtn;
    public OnlineReword m_onlineReword;
    public RedPacketHander m_redPacketHander;
    private GiftFloatingReword m_giftFloatingReward;
    private RandomMoveAnimation ramdomMoveScript;
    int m_levelCount;

    UIButton m_leftBtn;
    UIButton m_rightBtn;
    UIButton m_returnBtn;
    GameObject m_rightEdge;
    /// <summary>
    /// chapterID of the last sheet row, used as the screen count for the right edge, the scroll
    /// limits and the arrow visibility.
    /// </summary>
    int m_edage;
    /// <summary>
    /// Holds the ID of the last sheet row. SetBeginPosition uses it to stop at the final level
    /// instead of looking up one past it.
    /// </summary>
    int m_maxChapter = 0;
    /// <summary>
    /// Static, so it survives while the panel is hidden. It is cleared once the next-level unlock
    /// plays, or on the return from the buy flow.
    /// </summary>
    static bool m_isShowNextLevel;
    /// <summary>
    /// ID of the newest entry in the passed-levels list, or 0 when nothing has been passed.
    /// </summary>
    int m_passID = 0;
    GameObject m_mask;

    /// <summary>
    /// Set by OpenGift and consumed by the next Show, which then skips the full rebuild.
    /// </summary>
    bool isFromBuyFlow = false;
    private GiftButtons giftButtons = null;

    void Start()
    {
        // InitWidget is guarded by m_leftBtn, so calling it again from Show does nothing. The
        // GiftButtons lookup follows a fixed path under the parent, through a sibling panel.
        InitWidget();
        giftButtons = transform.parent.FindChild("AvatarChoicePanel(Clone)/GiftButtons").GetComponent<GiftButtons>();
    }

    public override void Show()
    {
        // An already visible panel does nothing here, so Refresh only has an effect while the
        // panel is hidden.
        if (gameObject.activeSelf)
        {
            return;
        }
        gameObject.SetActive(true);
        // The code below indexes the last row, so the sheet must not be empty.
        SheetManager.FoePointRow[] temp = SheetManager.FoePoint.GetAll();
        // Return from the gift panel: the flag is cleared so no unlock animation replays, and
        // levels are re-initialised with the m_passID kept from the previous full Show.
        if (isFromBuyFlow)
        {
            ChangeCurrencyView(true);
            m_redPacketHander.Excute();
            isFromBuyFlow = false;
            m_isShowNextLevel = false;
            InitAllLevel(temp);
            return;
        }
        UI_Manager.GetPanel<UI_BottomWealthPanel>(UI_Manager.PanelType.BottomWealthPanel).Show();
        m_maxChapter = temp[temp.Length - 1].ID;
        m_edage = temp[temp.Length - 1].chapterID;
        this.m_passID = DataPool.Player.m_passedLevels.Count > 0 ? DataPool.Player.m_passedLevels[DataPool.Player.m_passedLevels.Count - 1].m_id : 0;
        // Order matters: InitWidget supplies m_rightEdge and m_parentGo to SetEdge and
        // CreatLevelItem, and the items must exist before InitAllLevel.
        InitWidget();
        SetEdge();
        CreatLevelItem(temp);
        InitAllLevel(temp);
        InitAllGoods();
        SetBeginPosition();

        InitGiftRewordBox(true);

        SetButtonArrow();
        m_onlineReword.Init(OnlineMoneyReword);

        if (PlayerGuideControler.CheckUIGuideStep() == eGuideStep.STEP_1_1)
        {
            // Points the guide at the second item, so at least two levels must exist.
            PlayerGuideControler.ShowGuidePanle(m_levelItemsList[1].GetBtnSprite(), m_levelItemsList[1].SelectLevel, false, 5);
        }

        // NextLevel is consumed once. If a gift popup opens, this panel and the currency bar hide,
        // and OnGiftPakegeHide brings them back when the gift panel closes.
        if (SingletonBehaviour<DataPool>.Instance.NextLevel)
        {
            SingletonBehaviour<DataPool>.Instance.NextLevel = false;
            if (UI_Manager.PopupGiftPakege((int)eGiftShowConditionType.PASS_LEVEL_5, 8, UI_Manager.PanelType.LevelChoicePanel))
            {
                UI_Manager.GetPanel<UI_BottomWealthPanel>(UI_Manager.PanelType.BottomWealthPanel).Hide();
                UI_Manager.GetPanel<SelectLevelManager>(UI_Manager.PanelType.LevelChoicePanel).Hide();
                UI_Manager.GetPanel<GiftPakegeViewModel>(UI_Manager.PanelType.HaoHuaLiBaoPanel).HidePanelEvent += OnGiftPakegeHide;
            }
        }
        else if (SingletonBehaviour<DataPool>.Instance.FromUI == NodeType.RecommendMenu)
        {
            if (UI_Manager.PopupGiftPakege((int)eGiftShowConditionType.PASSIVE_GIFT, 8, UI_Manager.PanelType.LevelChoicePanel))
            {
                UI_Manager.GetPanel<UI_BottomWealthPanel>(UI_Manager.PanelType.BottomWealthPanel).Hide();
                UI_Manager.GetPanel<SelectLevelManager>(UI_Manager.PanelType.LevelChoicePanel).Hide();
                UI_Manager.GetPanel<GiftPakegeViewModel>(UI_Manager.PanelType.HaoHuaLiBaoPanel).HidePanelEvent += OnGiftPakegeHide;
            }
            // FromUI is reset whether or not a popup was shown.
            SingletonBehaviour<DataPool>.Instance.FromUI = NodeType.None;
        }
    }

    void OnGiftPakegeHide(System.Object sender, System.EventArgs e)
    {
        // Unsubscribing first keeps the handler to one run per popup. Show works here because this
        // panel was hidden when the popup opened, so the active check does not return early.
        UI_Manager.GetPanel<GiftPakegeViewModel>(UI_Manager.PanelType.HaoHuaLiBaoPanel).HidePanelEvent -= OnGiftPakegeHide;
        UI_Manager.GetPanel<UI_BottomWealthPanel>(UI_Manager.PanelType.BottomWealthPanel).Show();
        UI_Manager.GetPanel<SelectLevelManager>(UI_Manager.PanelType.LevelChoicePanel).Show();
    }

    public void ShowNextLevel()
    {
        // Only sets the flag. The animation happens on the next InitAllLevel.
        m_isShowNextLevel = true;
    }

    public override void Refresh()
    {
        Show();
    }

    public override void Hide()
    {
        gameObject.SetActive(false);
    }



    /// <summary>
    /// Runs once. Template child 0 is switched on so the clones copy it as active, then switched
    /// off again; clones are named item_1, item_2 and so on.
    /// </summary>
    private void CreatLevelItem(SheetManager.FoePointRow[] foePointRows)
    {
        if (m_levelItemsList != null)
        {
            return;
        }
        m_levelItemsList = new List<LevelItem>();
        GameObject go = m_parentGo.transform.GetChild(0).gameObject;
        go.SetActive(true);
        for (int i = 0; i < foePointRows.Length; i++)
        {
            GameObject temp = CloneByBrother(go);
            temp.name = "item_" + (i + 1);
            SetItemPosition(temp, foePointRows[i]);
            LevelItem lev = CheckCompment<LevelItem>(temp);
            m_levelItemsList.Add(lev);
        }
        go.SetActive(false);
    }

    private void SetItemPosition(GameObject temp, SheetManager.FoePointRow foePointRow)
    {
        int SID = foePointRow.chapterID;
        Vector3 pos = new Vector3(foePointRow.mapX + (SID - 1) * WIDTH, foePointRow.mapY, 0);
        temp.transform.localPosition = pos;
    }

    /// <summary>
    /// Every item except the last receives the next item's transform; the last receives null. Items
    /// are settled with (true, false), open with animation and report to ItemOpenDone with (false,
    /// false), and unlock as the next level with (false, true).
    /// </summary>
    private void InitAllLevel(SheetManager.FoePointRow[] foePointRows)
    {
        for (int i = 0; i < m_levelItemsList.Count; i++)
        {
            if (0 == (i + 1) - m_levelItemsList.Count)
            {
                m_levelItemsList[i].Initlevel(foePointRows[i], null, true, false);
            }
            else
            {
                if (m_isShowNextLevel && 0 != m_passID)
                {
                    // The item of level m_passID is the latest passed level. If the recorded last active
                    // level is not the next one, it plays the open animation, and ItemOpenDone
                    // continues the chain.
                    if (foePointRows[i].ID == m_passID)
                    {
                        // Example: m_passID 105 with last active level 105 makes going true, so
                        // item 105 animates and ItemOpenDone then opens item 106. With last active
                        // already 106, item 105 is drawn settled.
                        int currLevelID = m_passID + 1;
                        bool going = (DataPool.Player.m_lastActiveLevel != currLevelID);
                        if (going)//2.解锁当前
                        {
                            m_levelItemsList[i].eventOpenDone = ItemOpenDone;
                            m_levelItemsList[i].Initlevel(foePointRows[i], m_levelItemsList[i + 1].gameObject.transform, false, false);
                        }
                        else
                        {
                            m_levelItemsList[i].Initlevel(foePointRows[i], m_levelItemsList[i + 1].gameObject.transform, true, false);
                        }
                    }
                    else if (foePointRows[i].ID == m_passID + 1)
                    {
                        // The item after it is the next level. It unlocks with animation only when
                        // newer than the recorded last active level, and the flag is cleared so
                        // this happens once.
                        if (m_passID + 1 > DataPool.Player.m_lastActiveLevel) //1.解锁下一关
                        {
                            m_levelItemsList[i].Initlevel(foePointRows[i], m_levelItemsList[i + 1].gameObject.transform, false, true);
                            m_isShowNextLevel = false;
                        }
                        else
                        {
                            m_levelItemsList[i].Initlevel(foePointRows[i], m_levelItemsList[i + 1].gameObject.transform, true, false);
                        }
                    }
                    else
                    {
                        m_levelItemsList[i].Initlevel(foePointRows[i], m_levelItemsList[i + 1].gameObject.transform, true, false);
                    }
                }
                else
                {
                    m_levelItemsList[i].Initlevel(foePointRows[i], m_levelItemsList[i + 1].gameObject.transform, true, false);
                }
            }
            // m_finishRewordBox keeps each item to one reward box across repeated shows.
            InitRewordBox(m_levelItemsList[i], foePointRows[i]);
        }
        // Recording the next level marks its unlock as done. With nothing passed this stores 1.
        DataPool.Player.m_lastActiveLevel = m_passID + 1;
    }

    private void InitRewordBox(LevelItem lev, SheetManager.FoePointRow foePointRow)
    {
        // A row keyed by the level ID means that level has a box; the clone is attached to the
        // level item, and clicks route to ClickRewordBox.
        SheetManager.LevelRewordBoxRow row = SheetManager.LevelRewordBox.FindByID(foePointRow.ID);
        if (null != row && !lev.m_finishRewordBox)
        {
            GameObject go = CloneByBrother(m_rewordBoxGo);
            CheckCompment<LevelRewordBox>(go).Init(row, DataPool.Player.GetHonorNum(), lev.gameObject, ClickRewordBox);
            lev.m_finishRewordBox = true;
        }
    }

    private void InitAllGoods()
    {
        CheckCompment<LevelGoods>(m_levelGoodsGo).Init(m_sv.transform);
    }

    private void SetEdge()
    {
        // Example: 6 screens place the edge at 6 * 1280 - 40 = 7640.
        m_rightEdge.transform.localPosition = new Vector3(m_edage * WIDTH - 40, 0, 0);
    }

    private void SetBeginPosition()
    {
        // With none passed, the one before the first level (101) counts as passed.
        int passID = DataPool.Player.m_passedLevels.Count > 0 ? DataPool.Player.m_passedLevels[DataPool.Player.m_passedLevels.Count - 1].m_id : 100;
        // Example: last passed 105 with final level 130 gives 106; once 130 is passed, the view
        // stays on 130.
        int currLevelID = (passID == m_maxChapter) ? passID : passID + 1;
        SheetManager.FoePointRow foePointRow = SheetManager.FoePoint.FindByID(currLevelID);
        int SID = foePointRow.chapterID;
        float temp = foePointRow.mapX + (SID - 1) * WIDTH;
        if (temp < 0)
        {
            temp = 0;
        }
        // For mapX ≥ 0 the clamp snaps to the start of the level's chapter screen, e.g. chapter 2,
        // mapX 300 gives 1580, clamped to 1280.
        if (temp > (SID - 1) * WIDTH)
        {
            temp = (SID - 1) * WIDTH;
        }
        m_sv.transform.localPosition = new Vector3(-temp, 0, 0);
        // The clip offset moves opposite to the panel so the visible window matches the new
        // position before UpdatePosition.
        m_sv.transform.GetComponent<UIPanel>().clipOffset = new Vector2(temp, 0);
        m_sv.UpdatePosition();
    }

    private void InitWidget()
    {
        // The guard relies on m_leftBtn, which is set only by this method. All children are found
        // by fixed hierarchy paths.
        if (m_leftBtn != null)
        {
            return;
        }
        m_leftBtn = transform.FindChild("ArrowButton/ButtonLeft").GetComponent<UIButton>();
        m_rightBtn = transform.FindChild("ArrowButton/ButtonRight").GetComponent<UIButton>();
        m_returnBtn = transform.FindChild("ButtonReturn").GetComponent<UIButton>();
        m_sv = transform.FindChild("Scroll View").GetComponent<UIScrollView>();
        m_mask = transform.FindChild("Musk").gameObject;

        m_svControl = CheckCompment<ScrollViewHandler>(m_sv.gameObject);

        m_parentGo = m_sv.transform.FindChild("LevelItems").gameObject;
        m_rightEdge = m_sv.transform.FindChild("LeftEdge/RightEdge").gameObject;
        EventDelegate.Add(m_leftBtn.onClick, ClickMoveLeft);
        EventDelegate.Add(m_rightBtn.onClick, ClicMoveRight);
        EventDelegate.Add(m_returnBtn.onClick, ClickReturn);
        // Both drag end and momentum re-evaluate which arrows to show.
        m_sv.onMomentumMove = SetButtonArrow;
        m_sv.onDragFinished = SetButtonArrow;
        m_rewordBoxGo = m_sv.transform.FindChild("RewordBox").gameObject;
        m_rewordBoxGo.SetActive(false);
        m_levelGoodsGo = transform.FindChild("AllGoods").gameObject;
        GameObject go = transform.FindChild("StarReword").gameObject;
        m_levelStarReword = CheckCompment<LevelStarReword>(go);

        mGiftRewordBoxBtn = transform.FindChild("FloatingRoot/GiftRewordBox").GetComponent<UIButton>();
        // m_redPacketHander is read here but never assigned in this class, so it must already be
        // set.
        EventDelegate.Add(mGiftRewordBoxBtn.onClick, m_redPacketHander.Show);

        m_onlineReword = transform.FindChild("OnlineReword").GetComponent<OnlineReword>();

        m_giftFloatingReward = mGiftRewordBoxBtn.transform.GetComponent<GiftFloatingReword>();
        ramdomMoveScript = mGiftRewordBoxBtn.transform.GetComponent<RandomMoveAnimation>();
        m_redPacketHander.eventOpenGift = OpenGift;

    }

    private void InitGiftRewordBox(bool isSetPos = true)
    {
        // The floating box is hidden when closing is enabled or no red packets remain.
        if (SingletonEx<PopupGiftPakegeManage>.Instance.EnableCloseFloatGift == 1 || DataPool.Player.m_currentRedPacket <= 0)
        {
            m_giftFloatingReward.gameObject.SetActive(false);
            return;
        }
        m_giftFloatingReward.Init();
        if (isSetPos)
        {
            // Integer Random.Range excludes the maximum, so x falls in -550..549 and y in 0..249.
            mGiftRewordBoxBtn.gameObject.transform.localPosition = new Vector3(UnityEngine.Random.Range(-550, 550), UnityEngine.Random.Range(0, 250), 0);
        }
        // OpenGift chooses gifts from this store list, so it is filled when empty.
        if (DataPool.Player.QuataNexStoreItemsData.Count == 0)
        {
            ItemView.RefreshGiftData();
        }
    }

    private void SetMusk(bool isEnable)
    {
        m_mask.SetActive(isEnable);
    }

    /// <summary>
    /// This is only wired to the newest passed item, which is never the last one, so index + 1
    /// always exists.
    /// </summary>
    private void ItemOpenDone(LevelItem item)
    {
        // The item after the one that finished opening.
        m_levelItemsList[m_levelItemsList.IndexOf(item) + 1].OpenAnimation();
    }

    void SetButtonArrow()
    {
        // A 3-unit tolerance hides the arrows at the ends. Example: with 6 screens the right arrow
        // hides once x ≤ -6397.
        bool isLeft = m_sv.transform.localPosition.x < -3;
        bool isRight = m_sv.transform.localPosition.x > -(m_edage - 1) * WIDTH + 3;
        m_leftBtn.gameObject.SetActive(isLeft);
        m_rightBtn.gameObject.SetActive(isRight);
    }

    private void ClickMoveLeft()
    {
        // Moves one screen width with the same limit vector as ClicMoveRight; only the sign
        // differs. The callback updates the arrows when the move ends.
        m_svControl.MoveDis(1280, new Vector2(-(m_edage - 1) * WIDTH - 40, -1), SetButtonArrow);
    }

    private void ClicMoveRight()
    {
        m_svControl.MoveDis(-1280, new Vector2(-(m_edage - 1) * WIDTH - 40, -1), SetButtonArrow);
    }

    public void ClickReturn()
    {
        SingletonBehaviour<DataPool>.Instance.m_currentNode = NodeType.MainMenu;
        UI_Manager.ChangePanel(UI_Manager.PanelType.ChoiceAvatarPanel, false);
        // The quit-level gift popup is requested after switching to the avatar panel.
        UI_Manager.PopupGiftPakege((int)eGiftShowConditionType.QUIT_LEVEL, 2, UI_Manager.PanelType.ChoiceAvatarPanel);
    }
    void OpenGift()
    {
        // The box is slowed even when the method returns early below.
        ramdomMoveScript.PauseSpeed(0.5f);
        int ID = 6;//默认打开牛蛙礼包
        List<int> list = new List<int>();
        for (int i = 0; i < DataPool.Player.QuataNexStoreItemsData.Count; i++)
        {
            // A gift is a candidate only when IsGiftEmpty returns 0 for its ID.
            if (0 == CommonFunc.IsGiftEmpty(DataPool.Player.QuataNexStoreItemsData[i].id))
            {
                list.Add(DataPool.Player.QuataNexStoreItemsData[i].id);
            }
        }
        if (list.Count == 0)//没有礼包
        {
            return;
        }
        if (SingletonEx<PopupGiftPakegeManage>.Instance.EnableFloatGift != 1)//前置条件不满足
        {
            return;
        }
        // The first time, gift 6 is forced if it is available; after that, or when 6 is
        // unavailable, a random candidate is chosen.
        if (!DataPool.Player.m_isFirstGiftShow && 0 == CommonFunc.IsGiftEmpty(ID))
        {
            DataPool.Player.m_isFirstGiftShow = true;
        }
        else
        {
            ID = list[UnityEngine.Random.Range(0, list.Count)];//随机取一个礼包ID
        }
        // Marks the next Show of this panel as a return from the buy flow.
        isFromBuyFlow = true;
        SingletonEx<PopupGiftPakegeManage>.Instance.FromUI = NodeType.FloatingBox;
        SingletonEx<PopupGiftPakegeManage>.Instance.DestinationUI = NodeType.None;
        ShowBuyGift(ID);
        StatisticsManager.navigatePage(1, "悬浮宝箱界面", "礼包界面", "悬浮宝箱跳转到礼包界面");
    }
    //额外显示的礼包
    private void ShowBuyGift(int ID)
    {
        // The currency bar and this panel are hidden before the gift panel opens. TargetPanel
        // points back to this panel.
        ChangeCurrencyView(false);
        this.gameObject.SetActive(false);
        if (ID == 6)
        {
            GIFTPAKEGE id1 = GIFTPAKEGE.ONE;
            UI_Manager.ChangePanel(UI_Manager.PanelType.HaoHuaLiBaoPanel, false);
            UI_Manager.GetPanel<GiftPakegeViewModel>(UI_Manager.PanelType.HaoHuaLiBaoPanel).View.TargetPanel = UI_Manager.PanelType.LevelChoicePanel;
            UI_Manager.GetPanel<GiftPakegeViewModel>(UI_Manager.PanelType.HaoHuaLiBaoPanel).Show(id1);
        }
        else
        {
            // Any ID other than 6 maps by subtracting 3, e.g. ID 7 gives enum value 4.
            GIFTPAKEGE id1 = (GIFTPAKEGE)(ID - 3);
            UI_Manager.ChangePanel(UI_Manager.PanelType.HaoHuaLiBaoPanel, false);
            UI_Manager.GetPanel<GiftPakegeViewModel>(UI_Manager.PanelType.HaoHuaLiBaoPanel).View.TargetPanel = UI_Manager.PanelType.LevelChoicePanel;
            UI_Manager.GetPanel<GiftPakegeViewModel>(UI_Manager.PanelType.HaoHuaLiBaoPanel).Show(id1);
        }
    }
    void OnlineMoneyReword(int rewardIndex)
    {
        // Callback passed to m_onlineReword.Init; the reward index is forwarded as the gift ID.
        CommonFunc.BuyGiftByID(rewardIndex);
    }

    public void OpenSelectDetailLevel(int levelId)
    {
        UI_LevelDetailPanel panel = UI_Manager.GetPanel<UI_LevelDetailPanel>(UI_Manager.PanelType.LevelDetailPanel);
        // The detail panel is moved to the top root so it draws over this map; CurPanelType is
        // updated last.
        UI_Manager.AddToTopRoot(panel.transform);
        SingletonBehaviour<DataPool>.Instance.m_currentNode = NodeType.LevelDetails;
        panel.InitPanel(levelId);

        UI_Manager.CurPanelType = UI_Manager.PanelType.LevelDetailPanel;
    }

    private void ClickRewordBox(LevelRewordBox item)
    {
        // The star-reward view is raised the same way as the detail panel, with no second
        // argument.
        UI_Manager.AddToTopRoot(m_levelStarReword.gameObject.transform);
        SingletonBehaviour<DataPool>.Instance.m_currentNode = NodeType.LevelRewordBox;
        m_levelStarReword.Show(item, null);
    }

    public void BuyGiftSucess()
    {
        m_onlineReword.HidePanle();
    }

    public static void ChangeCurrencyView(bool isShow)
    {
        if (isShow)
        {
            UI_Manager.GetPanel<UI_BottomWealthPanel>(UI_Manager.PanelType.BottomWealthPanel).Show();
        }
        else
        {
            UI_Manager.GetPanel<UI_BottomWealthPanel>(UI_Manager.PanelType.BottomWealthPanel).Hide();
        }
    }


    /// <summary>
    /// Returns the existing component or adds one, so repeated calls never stack duplicates.
    /// </summary>
    public static T CheckCompment<T>(GameObject go) where T : Component
    {
        if (go.GetComponent<T>() != null)
        {
            return go.GetComponent<T>();
        }
        else
        {
            return go.AddComponent<T>();
        }
    }
    public static GameObject CloneByBrother(GameObject go)
    {
        GameObject copy = Instantiate(go) as GameObject;
        // Setting transform.parent keeps the world transform, so local scale and rotation are
        // copied back afterwards. The position is left for the caller to set.
        copy.transform.parent = go.transform.parent;
        copy.transform.localScale = go.transform.localScale;
        copy.transform.localEulerAngles = go.transform.localEulerAngles;
        return copy;
    }


    public void OnClickWingBtn()
    {
        // giftButtons is assigned in Start, so this must not run before then.
        giftButtons.OnGift2BtnClick();
    }
}
