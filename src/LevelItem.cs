/*
 * Drives one level node on the map: its stars, its look, its lock state, unlock payment and the
 * arrow line toward the next node. Initlevel reads the player's data for this level and for the
 * previous one (levelId - 1), and chooses between the unlockable marker and the sword animation.
 * It then lets InitBG set the cleared, playable or locked look and builds the arrows. Clicking the
 * BG button runs SelectLevel, which either opens the detail panel or shows an unlock prompt whose
 * callback pays through MeetUnlockLevelCondition. When funds fall short, OnUnlockLevelSuccessed is
 * stored in DataPool.OnBuySucess to retry the charge.
 */
using UnityEngine;
using VeldaRel.ArmourWarrior.UI;
using VeldaRel.ArmourWarrior;

public class LevelItem : MonoBehaviour
{
    const int PAGE_INTERVAL = 1280;
    /// <summary>
    /// Raised with this item once its arrows finish lighting one by one. It is not raised when the
    /// arrows are shown at once or left dim.
    /// </summary>
    public UnityEngine.Events.UnityAction<LevelItem> eventOpenDone;


    GameObject startOrLock;

    ArrowHandler spriteArrow;

    SheetManager.FoePointRow foePointRow;

    UIButton btnLevel;

    UILabel label;

    GameObject activeEffect;

    /// <summary>
    /// Also keys lookups for the previous level: unlock records, pass checks and FindByPrevLevel
    /// all use levelId - 1.
    /// </summary>
    public int levelId;

    /// <summary>
    /// Number of star IDs recorded for this level, 0 when there is no record. It decides the star
    /// display, the cleared look and whether the arrows are lit.
    /// </summary>
    int starCount;

    /// <summary>
    /// Set by InitBG to true for a cleared or playable node and to false for a locked one.
    /// </summary>
    bool isClear = false;
    bool isBoss = false;
    bool isMarked = false;

    // Set once SelectLevelManager has cloned this level's star reward box.
    public bool m_finishRewordBox = false;

    public bool IsMarked
    {
        get
        {
            return isMarked;
        }

        set
        {
            isMarked = value;
        }
    }

    /// <summary>
    /// level item's icon
    /// </summary>
    /// <param name="info">clear level's info from server</param>
    /// <param name="lastPos">last item pos from scroll view</param>
    /// <param name="isInit">Whether you need animations</param>
    /// <param name="isLast">Is point to the end</param>
    public void Initlevel(SheetManager.FoePointRow info, Transform lastPos, bool isInit = true, bool isLast = false)
    {
        gameObject.SetActive(true);
        foePointRow = info;
        levelId = info.ID;
        starCount = DataPool.Player.GetLevelData(levelId) == null ? 0 : DataPool.Player.GetLevelData(levelId).m_starsID.Count;

        // Must run before ShowStar and InitBG, which use the star root, label and button it looks
        // up.
        InitWidget();

        ShowStar();

        // If the previous level's unlock record is already unlocked, all unlock rules are
        // bypassed.
        var unlockdata = DataPool.Player.GetUnlockLevelData(levelId - 1);
        if (unlockdata != null && unlockdata.m_unlocked == true)
        {
            HideUnlockable();
            InitBG(isLast);
        }
        else if (GetClearType() != -1)
        {
            if (ShouldShowUnlockable())
            {
                // The repair level is the one after the last entry in m_passedLevels. For example,
                // a last passed id of 105 gives 106, and the marker shows only when
                // m_lastActiveLevel equals 106.
                int lastActiveStage = DataPool.Player.m_passedLevels.Count > 0
                    ? DataPool.Player.m_passedLevels[DataPool.Player.m_passedLevels.Count - 1].m_id
                    : 0;
                int repairLevelID = lastActiveStage + 1;
                var isRepairItem = DataPool.Player.m_lastActiveLevel == repairLevelID;

                if (isRepairItem)
                {
                    ShowUnlockable();
                    InitBG(isLast);
                    // Runs after InitBG because InitBG can switch the sword animation on for a
                    // playable node; this turns it back off while the level waits to be unlocked.
                    ChangeAnimation(false);
                }
                else
                {
                    HideUnlockable();
                    InitBG(isLast);
                    ChangeAnimation(false);
                }
            }
            else
            {
                // Only a level whose previous level is passed, when the map is built with animation,
                // is unlocked for free here.
                if (DataPool.Player.CheckLevelIsPassed(levelId - 1) && isInit)
                {
                    UnlockLevel(false);
                    HideUnlockable();
                    InitBG(isLast);
                }
                else
                {
                    HideUnlockable();
                    InitBG(isLast);
                }
            }
        }
        else
        {
            HideUnlockable();
            InitBG(isLast);
        }

        // isInit is passed as showAtOnce. A default build therefore lights the arrows immediately,
        // and only isInit false animates them and later raises eventOpenDone.
        InitArrow(lastPos, isInit);

        label.text = levelId.ToString();
        // The label's first child shows the same number.
        label.transform.GetChild(0).GetComponent<UILabel>().text = levelId.ToString();
    }

    /// <summary>
    /// Repeats Initlevel's unlock choice without the isLast flag. Here a level with no applicable
    /// rule, or one that needs no marker, is unlocked without a hint.
    /// </summary>
    public void OpenAnimation()
    {
        var unlockdata = DataPool.Player.GetUnlockLevelData(levelId - 1);
        if (unlockdata != null && unlockdata.m_unlocked == true)
        {
            InitBG();
        }
        else if (GetClearType() != -1)
        {
            if (ShouldShowUnlockable())
            {
                ShowUnlockable();
                InitBG();
                ChangeAnimation(false);
            }
            else
            {
                UnlockLevel();
                HideUnlockable();
                InitBG();
            }
        }
        else
        {
            UnlockLevel(false);
            HideUnlockable();
            InitBG();
        }
    }

    void ShowUnlockable()
    {
        transform.Find("Unlockable").gameObject.SetActive(true);
    }

    void HideUnlockable()
    {
        transform.Find("Unlockable").gameObject.SetActive(false);
    }

    public UISprite GetBtnSprite()
    {
        return btnLevel.transform.GetComponent<UISprite>();
    }

    private void ChangeAnimation(bool flag)
    {
        transform.FindChild("Head/SwordAnimation").gameObject.SetActive(flag);
    }

    /// <summary>
    /// Returns -1 when the switch value is 0 or no rule matches; otherwise 1 to 4 picks the unlock
    /// prompt kind. Rows with unlock rule 1 (unlockRule) and both costs set give 4 in place of 3.
    /// </summary>
    private int GetClearType()
    {
        // Example with rule 0 and both needStar and unlockCostType set: LevelUnLock 3 gives 3,
        // LevelUnLock 2 gives 1 because the star test excludes 2, and LevelUnLock 1 gives 2. Any
        // unlockRule other than 0 or 1 stays -1.
        int result = -1;
        if (VeldaRel.ArmourWarrior.SingletonEx<VeldaRel.ArmourWarrior.PopupGiftPakegeManage>.Instance.LevelUnLock != 0)
        {
            SheetManager.FoePointRow foePointRow = SheetManager.FoePoint.FindByPrevLevel(levelId - 1);
            if (foePointRow.unlockRule == 0)
            {
                if (foePointRow.needStar != -1 && foePointRow.unlockCostType != -1 && VeldaRel.ArmourWarrior.SingletonEx<VeldaRel.ArmourWarrior.PopupGiftPakegeManage>.Instance.LevelUnLock == 3)
                {
                    result = 3;
                }
                else if (foePointRow.needStar != -1 && VeldaRel.ArmourWarrior.SingletonEx<VeldaRel.ArmourWarrior.PopupGiftPakegeManage>.Instance.LevelUnLock != 2)
                {
                    result = 2;
                }
                else if (foePointRow.unlockCostType != -1 && VeldaRel.ArmourWarrior.SingletonEx<VeldaRel.ArmourWarrior.PopupGiftPakegeManage>.Instance.LevelUnLock != 1)
                {
                    result = 1;
                }
            }
            else if (foePointRow.unlockRule == 1)
            {
                if (foePointRow.needStar != -1 && foePointRow.unlockCostType != -1 && VeldaRel.ArmourWarrior.SingletonEx<VeldaRel.ArmourWarrior.PopupGiftPakegeManage>.Instance.LevelUnLock == 3)
                {
                    result = 4;
                }
                else if (foePointRow.needStar != -1 && VeldaRel.ArmourWarrior.SingletonEx<VeldaRel.ArmourWarrior.PopupGiftPakegeManage>.Instance.LevelUnLock != 2)
                {
                    result = 2;
                }
                else if (foePointRow.unlockCostType != -1 && VeldaRel.ArmourWarrior.SingletonEx<VeldaRel.ArmourWarrior.PopupGiftPakegeManage>.Instance.LevelUnLock != 1)
                {
                    result = 1;
                }
            }
        }

        return result;
    }

    public void SelectLevel()
    {
        int clearType = GetClearType();

        SheetManager.FoePointRow foePointRow = SheetManager.FoePoint.FindByPrevLevel(levelId - 1);
        // -1 means no unlock rule applies, so the level is unlocked silently and opened.
        if (clearType != -1)
        {
            var data = DataPool.Player.GetUnlockLevelData(levelId - 1);
            if (data != null && data.m_unlocked == true)
            {
                ShowLevelDetail();
            }
            else
            {
                // The prompt path does not open the detail panel. After a successful unlock the
                // node switches to playable, and the player selects it again.
                var unlockPrompt = UI_Dialog.UnlockLevelPrompt(clearType, foePointRow.needStar, DataPool.Player.GetHonorNum(), foePointRow.unlockCostType, foePointRow.unlockCost);
                unlockPrompt.AvatarBuyCallBack = () =>
                 {
                     if (MeetUnlockLevelCondition())
                     {
                         UnlockLevel(true);
                         HideUnlockable();
                         ChangeAnimation(true);
                     }
                 };
            }
        }
        else
        {
            UnlockLevel(false);
            ShowLevelDetail();
        }
    }

    private void ShowLevelDetail()
    {
        // After the detail panel opens, a true result from PopupGiftPakege hides the bottom wealth
        // and level choice panels until OnGiftPakegeHide shows them again.
        PlayerGuideControler.bossType = levelId;
        StatisticsManager.navigatePage(1, "大地图界面", "关卡详情界面", "大地图界面到关卡详情界面");
        SelectLevelManager selectLevelManager = UI_Manager.GetPanel<SelectLevelManager>(UI_Manager.PanelType.LevelChoicePanel);
        selectLevelManager.OpenSelectDetailLevel(levelId);
        bool flag = UI_Manager.PopupGiftPakege(8, 11, UI_Manager.PanelType.LevelDetailPanel);
        if (flag)
        {
            UI_Manager.GetPanel<UI_BottomWealthPanel>(UI_Manager.PanelType.BottomWealthPanel).Hide();
            UI_Manager.GetPanel<SelectLevelManager>(UI_Manager.PanelType.LevelChoicePanel).Hide();
            UI_Manager.GetPanel<GiftPakegeViewModel>(UI_Manager.PanelType.HaoHuaLiBaoPanel).HidePanelEvent += this.OnGiftPakegeHide;
        }
    }


    private void UnlockLevel(bool isShowHint = false)
    {
        // A missing record is created locked (the third argument is the won flag), so the first
        // unlock below marks it and shows the hint.
        EndlessLevelData data = DataPool.Player.GetUnlockLevelData(levelId - 1);
        if (data == null)
        {
            data = new EndlessLevelData(levelId - 1, 0, true);
            DataPool.Player.EndlessLevelDatas.Add(data);
        }
        // The hint shows only on the change from locked to unlocked, so repeated calls do nothing.
        if (data.m_unlocked == false)
        {
            data.m_unlocked = true;
            if (isShowHint)
            {
                UI_Hint.Show("关卡解锁成功", UI_Hint.IconType.None);
            }
        }
    }

    /// <summary>
    /// Runs again through DataPool.OnBuySucess after a shortfall. It retries the charge, with type
    /// 0 using the money calls and Gold hint and type 1 using the RMB calls and Diamond hint. If
    /// funds are still short, it registers itself again and reshows the hint; other cost types do
    /// nothing.
    /// </summary>
    private void OnUnlockLevelSuccessed()
    {
        SheetManager.FoePointRow foePointRow = SheetManager.FoePoint.FindByPrevLevel(levelId - 1);
        if (foePointRow.unlockCostType == 0)
        {
            // AddMoney applies the negative cost only when SimAddMoney accepts it. The statistics
            // tag is 7_ followed by the level id, for example 7_105.
            if (DataPool.Player.SimAddMoney(-foePointRow.unlockCost))
            {
                DataPool.Player.AddMoney(-foePointRow.unlockCost, AnalyzeType.Unknow);
                StatisticsManager.use(levelId, -9999, DataPool.Player.GetMaxPassedFoePointID(1), 2, foePointRow.unlockCost, 8, 7 + "_" + levelId);
                UnlockLevel(false);
                HideUnlockable();
                ChangeAnimation(true);
            }
            else
            {
                DataPool.OnBuySucess = OnUnlockLevelSuccessed;
                PointOutScript.ShowHint(WealthData.Type.Gold, -foePointRow.unlockCost, 0);
            }
        }
        else if (foePointRow.unlockCostType == 1)
        {
            if (DataPool.Player.SimAddRMB(-foePointRow.unlockCost))
            {
                DataPool.Player.AddRMB(-foePointRow.unlockCost, AnalyzeType.Unknow);
                StatisticsManager.use(levelId, -9999, DataPool.Player.GetMaxPassedFoePointID(1), 2, foePointRow.unlockCost, 8, 7 + "_" + levelId);
                UnlockLevel(false);
                HideUnlockable();
                ChangeAnimation(true);
            }
            else
            {
                DataPool.OnBuySucess = OnUnlockLevelSuccessed;
                PointOutScript.ShowHint(WealthData.Type.Diamond, -foePointRow.unlockCost, 0);
            }
        }
    }

    /// <summary>
    /// 当前关卡未解锁的时候，是否要显示unlockword东西
    /// 当开关卡条件为第N关下全部星星获得则显示unlock
    /// </summary>
    /// <returns></returns>
    private bool ShouldShowUnlockable()
    {
        // Example: with rule 0, no cost and needStar 30, a player with 35 honor gets false because
        // the star rule is already met without paying; with 20 honor the result is true.
        SheetManager.FoePointRow foePointRow = SheetManager.FoePoint.FindByPrevLevel(levelId - 1);

        // The unlockable marker shows only for a level right after a passed one.
        if (!DataPool.Player.CheckLevelIsPassed(levelId - 1))
            return false;

        if (foePointRow.unlockRule == 0 && foePointRow.unlockCostType == -1 && foePointRow.needStar != -1 && foePointRow.needStar <= DataPool.Player.GetHonorNum())//第N关开放后可选择
            return false;

        if (foePointRow.unlockRule == 1 && foePointRow.needStar != -1 && foePointRow.needStar <= DataPool.Player.GetHonorNum())//通关第N关后可选择
            return false;

        return true;
    }

    /// <summary>
    /// 满足解锁关卡的条件先会检查关卡有没有全满星
    /// </summary>
    private bool MeetUnlockLevelCondition()
    {
        // Rule 0 needs every part that applies: stars are checked first, and a shortfall returns
        // false before any charge; then the cost is charged. Rule 1 accepts enough stars alone
        // without charging; otherwise it charges a type 0 or 1 cost when LevelUnLock isn't 1.
        // Cases where no part applies fall through to true.
        bool result = true;

        if (VeldaRel.ArmourWarrior.SingletonEx<VeldaRel.ArmourWarrior.PopupGiftPakegeManage>.Instance.LevelUnLock == 0)
            return false;

        SheetManager.FoePointRow foePointRow = SheetManager.FoePoint.FindByPrevLevel(levelId - 1);
        if (foePointRow.unlockRule == 0)//第N关开放后可选择
        {
            if (foePointRow.needStar != -1 && VeldaRel.ArmourWarrior.SingletonEx<VeldaRel.ArmourWarrior.PopupGiftPakegeManage>.Instance.LevelUnLock != 2)
            {
                if (foePointRow.needStar > DataPool.Player.GetHonorNum())
                {
                    UI_Hint.Show("评价星星数量不够", UI_Hint.IconType.None);
                    return false;
                }
            }

            if (foePointRow.unlockCostType != -1 && VeldaRel.ArmourWarrior.SingletonEx<VeldaRel.ArmourWarrior.PopupGiftPakegeManage>.Instance.LevelUnLock != 1)
            {
                if (foePointRow.unlockCostType == 0)//pay with money
                {
                    if (DataPool.Player.SimAddMoney(-foePointRow.unlockCost))
                    {
                        DataPool.Player.AddMoney(-foePointRow.unlockCost, AnalyzeType.Unknow);
                        StatisticsManager.use(levelId, -9999, DataPool.Player.GetMaxPassedFoePointID(1), 2, foePointRow.unlockCost, 8, 7 + "_" + levelId);
                        return true;
                    }
                    else
                    {
                        DataPool.OnBuySucess = OnUnlockLevelSuccessed;
                        PointOutScript.ShowHint(WealthData.Type.Gold, -foePointRow.unlockCost, 0);
                        return false;
                    }
                }
                else if (foePointRow.unlockCostType == 1)//pay with rmb
                {
                    if (DataPool.Player.SimAddRMB(-foePointRow.unlockCost))
                    {
                        DataPool.Player.AddRMB(-foePointRow.unlockCost, AnalyzeType.Unknow);
                        StatisticsManager.use(levelId, -9999, DataPool.Player.GetMaxPassedFoePointID(1), 2, foePointRow.unlockCost, 8, 7 + "_" + levelId);
                        return true;
                    }
                    else
                    {
                        DataPool.OnBuySucess = OnUnlockLevelSuccessed;
                        PointOutScript.ShowHint(WealthData.Type.Diamond, -foePointRow.unlockCost, 0);
                        return false;
                    }
                }
            }
        }
        else if (foePointRow.unlockRule == 1)//通关第N关后可选择
        {
            if (foePointRow.needStar != -1 && VeldaRel.ArmourWarrior.SingletonEx<VeldaRel.ArmourWarrior.PopupGiftPakegeManage>.Instance.LevelUnLock != 2 && foePointRow.needStar <= DataPool.Player.GetHonorNum())
            {
                return true;
            }

            if (foePointRow.unlockCostType == 0 && VeldaRel.ArmourWarrior.SingletonEx<VeldaRel.ArmourWarrior.PopupGiftPakegeManage>.Instance.LevelUnLock != 1)//pay with money
            {
                if (DataPool.Player.SimAddMoney(-foePointRow.unlockCost))
                {
                    DataPool.Player.AddMoney(-foePointRow.unlockCost, AnalyzeType.Unknow);
                    StatisticsManager.use(levelId, -9999, DataPool.Player.GetMaxPassedFoePointID(1), 2, foePointRow.unlockCost, 8, 7 + "_" + levelId);
                    return true;
                }
                else
                {
                    DataPool.OnBuySucess = OnUnlockLevelSuccessed;
                    PointOutScript.ShowHint(WealthData.Type.Gold, -foePointRow.unlockCost, 0);
                    return false;
                }
            }
            else if (foePointRow.unlockCostType == 1 && VeldaRel.ArmourWarrior.SingletonEx<VeldaRel.ArmourWarrior.PopupGiftPakegeManage>.Instance.LevelUnLock != 1)//pay with rmb
            {
                if (DataPool.Player.SimAddRMB(-foePointRow.unlockCost))
                {
                    DataPool.Player.AddRMB(-foePointRow.unlockCost, AnalyzeType.Unknow);
                    StatisticsManager.use(levelId, -9999, DataPool.Player.GetMaxPassedFoePointID(1), 2, foePointRow.unlockCost, 8, 7 + "_" + levelId);
                    return true;
                }
                else
                {
                    DataPool.OnBuySucess = OnUnlockLevelSuccessed;
                    PointOutScript.ShowHint(WealthData.Type.Diamond, -foePointRow.unlockCost, 0);
                    return false;
                }
            }
        }

        return result;
    }

    private void OnGiftPakegeHide(object sender, System.EventArgs e)
    {
        // Unsubscribes itself first, so each subscription made in ShowLevelDetail restores the
        // panels only once.
        UI_Manager.GetPanel<GiftPakegeViewModel>(UI_Manager.PanelType.HaoHuaLiBaoPanel).HidePanelEvent -= this.OnGiftPakegeHide;
        UI_Manager.GetPanel<UI_BottomWealthPanel>(UI_Manager.PanelType.BottomWealthPanel).Show();
        UI_Manager.GetPanel<SelectLevelManager>(UI_Manager.PanelType.LevelChoicePanel).Show();
    }

    private void InitArrow(Transform lastPos, bool showAtOnce)
    {
        // Without a target transform no arrows are built.
        if (lastPos == null)
            return;

        spriteArrow = SelectLevelManager.CheckCompment<ArrowHandler>(transform.FindChild("Arrows").gameObject);

        // The done callback is set only when the arrows light one by one; eventOpenDone then fires
        // at the end.
        if (!showAtOnce)
            spriteArrow.eventShowDone = ArrowAnimationDone;

        spriteArrow.Init(transform, lastPos, (starCount > 0), showAtOnce);
    }

    private void ArrowAnimationDone()
    {
        if (eventOpenDone != null)
            eventOpenDone.Invoke(this);
    }

    /// <summary>
    /// 因程序要判断活动关卡,故在 未初始过 前仍要 调用InitBG()
    /// </summary>
    private void InitBG(bool isLast = false)
    {
        // levelType 2 marks a boss node, and isBoss must be set before ChangeActiveEffect reads
        // it.
        isBoss = foePointRow.levelType == 2;

        // Level 101 has no previous level, so it always counts as reachable.
        bool isClear = true;

        // The field is reset here and set again only in the cleared and playable branches; the
        // local above decides which branch is taken.
        this.isClear = false;

        if (levelId != 101)
        {
            LevelData levelData = DataPool.Player.GetLevelData(levelId - 1);
            isClear = levelData != null && levelData.m_starsID.Count > 0;
        }

        // The last node never takes the playable branch from its predecessor's stars. Example:
        // level 105 with 0 stars, level 104 with 2 stars and isLast false takes the playable
        // branch.
        isClear = !isLast && isClear;

        if (this.starCount > 0)//已经打过此关或可打钥
        {
            label.gameObject.SetActive(!isBoss);

            SetButtonEnable(true);

            transform.FindChild("BG").GetComponent<UISprite>().spriteName = isBoss ? "WayPoint1" : "WayPoint2";
            transform.FindChild("Head/Sword").gameObject.SetActive(false);
            transform.FindChild("Head/Boss").gameObject.SetActive(isBoss);
            transform.FindChild("Head/Boss").GetComponent<UISprite>().spriteName = "WayPointTigger1";
            transform.FindChild("Head/SwordAnimation").gameObject.SetActive(false);

            this.isClear = true;
            ChangeActiveEffect(this.isClear);
        }
        else
        {
            label.gameObject.SetActive(false);
            if (isClear)//如果还没打过此关 但上一关已开启 则表示是一个现在可是使用的一个status
            {
                SetButtonEnable(true);

                transform.FindChild("BG").GetComponent<UISprite>().spriteName = isBoss ? "WayPoint1" : "WayPoint2";
                transform.FindChild("Head/Sword").gameObject.SetActive(false);
                transform.FindChild("Head/Boss").gameObject.SetActive(false);

                this.isClear = true;
                ChangeAnimation(true);
                ChangeActiveEffect(true);
            }
            else//否则表示是不可进入的
            {
                // Locked look: the button is off and the sword or boss head gets its locked
                // sprites, while the active effect is left as it was.
                SetButtonEnable(false);

                transform.FindChild("Head/Sword").gameObject.SetActive(!isBoss);
                transform.FindChild("Head/Boss").gameObject.SetActive(isBoss);
                transform.FindChild("BG").GetComponent<UISprite>().spriteName = "WayPoint0";
                transform.FindChild("Head/Sword").GetComponent<UISprite>().spriteName = "Sword2";
                transform.FindChild("Head/Sword/Sword").GetComponent<UISprite>().spriteName = "Sword2";
                transform.FindChild("Head/Boss").GetComponent<UISprite>().spriteName = "WayPointTigger2";
            }
        }

        transform.FindChild("Head/BossEffect").gameObject.SetActive(isBoss);
    }

    /// <summary>
    /// The collider and the UIButton component are always switched together.
    /// </summary>
    private void SetButtonEnable(bool enable)
    {
        //防止未打过状态的Item被使用
        btnLevel.gameObject.GetComponent<BoxCollider>().enabled = enable;
        btnLevel.enabled = enable;
    }

    private void ShowStar()
    {
        // With 0 stars all three are hidden. Otherwise stars up to starCount use StarBig and the
        // rest StarBig2, so 2 stars give StarBig, StarBig, StarBig2.
        for (int i = 0; i < 3; i++)
        {
            int index = i + 1;
            GameObject starObj = startOrLock.transform.FindChild("Star" + index).gameObject;
            if (starCount == 0)
            {
                starObj.SetActive(false);
                continue;
            }
            starObj.SetActive(true);
            UISprite sprite = starObj.transform.GetComponent<UISprite>();
            string spriteName = starCount >= index ? "StarBig" : "StarBig2";
            sprite.spriteName = spriteName;
        }
    }

    /// <summary>
    /// Initlevel can run more than once, so the null check also keeps SelectLevel from being added
    /// to onClick twice.
    /// </summary>
    private void InitWidget()
    {
        //初始化一遍 下面就不需要了
        if (btnLevel != null)
            return;

        btnLevel = transform.FindChild("BG").GetComponent<UIButton>();
        EventDelegate.Add(btnLevel.onClick, SelectLevel);

        startOrLock = transform.FindChild("Star").gameObject;

        label = transform.FindChild("LevelId").GetComponent<UILabel>();

        activeEffect = transform.FindChild("ActiveEffect").gameObject;
    }

    private void ChangeActiveEffect(bool isActive)
    {
        if (activeEffect != null)
        {
            // Only the child that matches isBoss is toggled; the other effect child is left
            // untouched.
            string animationName = isBoss ? "eff_ui_item_boss" : "eff_ui_item";
            activeEffect.transform.FindChild(animationName).gameObject.SetActive(isActive);
        }
    }
}
