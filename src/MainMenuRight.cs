/*
 * Handles the right-hand menu buttons of the main screen: actor, skill, wings, weapon and
 * go-fight. Each handler first passes CheckBtnLock, a 0.1 s lock stored on avatarChoicePanel that
 * drops clicks in quick succession. It then records the menu index, sets DataPool's current node,
 * reports the page change, restarts the tp tween and refreshes parts of avatarChoicePanel.
 * OnEnable starts a short delayed check that shows guide prompts on the wings or weapon button at
 * certain guide steps. RefreshRedPoint picks one random menu among those with something not at
 * full level and lights its red point.
 */
using VeldaRel.ArmourWarrior;
using UnityEngine;
using System.Collections;

public class MainMenuRight : MonoBehaviour
{
    public UI_AvatarChoicePanel avatarChoicePanel;
    public TweenPosition tp;

    public System.Collections.Generic.List<GameObject> redPoints;
    public System.Collections.Generic.List<GameObject> effects;

    public System.Collections.Generic.List<UI_AudioTrigger> audioTriggers;

    /// <summary>
    /// Found in Start two levels up. Its random movement stays off until the go-fight handler moves
    /// it to the top root.
    /// </summary>
    Transform m_giftBtn;
    RandomMoveAnimation m_rma;
    /// <summary>
    /// 0 at start, then 1 actor, 2 skill, 3 wings, 4 weapon. RefreshRedPoint skips the open menu.
    /// </summary>
    int m_selectMenuIndex = 0;

    void Start()
    {
        m_giftBtn = transform.parent.parent.FindChild("GiftButtons");
        m_rma = m_giftBtn.GetComponent<RandomMoveAnimation>();
        m_rma.enabled = false;
    }

    void OnEnable()
    {
        // Stopping by the same name first means re-enabling the menu never leaves two guide checks
        // running.
        StopCoroutine("YiledShow");
        StartCoroutine("YiledShow");
    }

    IEnumerator YiledShow()
    {
        yield return new WaitForSeconds(0.1f);
        if (PlayerGuideControler.CheckUIGuideStep() == eGuideStep.STEP_8)
        {
            // The first child of child 2 is the guide target for the wings steps and that of child
            // 3 for the weapon steps, so this hierarchy order must be kept.
            PlayerGuideControler.ShowGuidePanle(transform.GetChild(2).GetChild(0).GetComponent<UISprite>(), OnWingsBtnClick, true);
        }
        if (PlayerGuideControler.CheckUIGuideStep() == eGuideStep.STEP_11)
        {
            PlayerGuideControler.ShowGuidePanle(transform.GetChild(3).GetChild(0).GetComponent<UISprite>(),OnWeaponBtnClick, true);
        }

        if (PlayerGuideControler.CheckUIGuideStep() == eGuideStep.STEP_9)
        {
            PlayerGuideControler.ShowGuidePanle(transform.GetChild(2).GetChild(0).GetComponent<UISprite>(), OnWingsBtnClick, false);
        }

        if (PlayerGuideControler.CheckUIGuideStep() == eGuideStep.STEP_12)
        {
            PlayerGuideControler.ShowGuidePanle(transform.GetChild(3).GetChild(0).GetComponent<UISprite>(),OnWeaponBtnClick, false);
        }
    }

    void Update()
    {
    }

    void OnDestroy()
    {
        // Removes the two handlers that OnSkillBtnClick adds.
        if (avatarChoicePanel.m_skillView != null)
        {
            avatarChoicePanel.m_skillView.SelectSkillChangedEvent -= avatarChoicePanel.PlaySkillAnimator;
            avatarChoicePanel.m_skillView.SkillUnlockEvent -= avatarChoicePanel.PlaySkillAnimator;
        }
    }
    /// <summary>
    /// 出招按钮
    /// </summary>
    public void OnActorBtnClick()
    {
        if (CheckBtnLock()) return;
        m_selectMenuIndex = 1;
        SingletonBehaviour<DataPool>.Instance.m_currentNode = NodeType.ActorMenu;
        navigatePage("角色界面", "主界面角色按钮点击切换");
        tp.enabled = true;
        tp.ResetToBeginning();
        avatarChoicePanel.RefreshAvatarBottomBtn();
        avatarChoicePanel.RefreshBottomPrice();
        avatarChoicePanel.m_giftButtons.Refresh();
        avatarChoicePanel.ShowBigMask();
        avatarChoicePanel.m_startFightBtn.SetActive(false);
        // Preview opens only when EnableGoldenArmour is 1, the character is owned and its mode ID is at
        // most 1005.
        if (VeldaRel.ArmourWarrior.PopupGiftPakegeManage.Instance.EnableGoldenArmour == 1)
        {
            if (DataPool.Player.ContainAvatar(avatarChoicePanel.currentAvatarId) &&
                DataPool.Player.mainMenuAvatarModeIDs[avatarChoicePanel.currentAvatarIndex] <= 1005)
            {
                avatarChoicePanel.OnPreviewBtnClick();
            }
        }
        // The actor menu passes 1 here; the skill and wings menus pass 2 and 3.
        int sikllid = avatarChoicePanel.GetSkillidOfAvatar(1);
        avatarChoicePanel.PlaySkillAnimator(sikllid);
    }
    /// <summary>
    /// 技能系统入口按钮
    /// </summary>
    public void OnSkillBtnClick()
    {
        if (CheckBtnLock()) return;
        m_selectMenuIndex = 2;
        SingletonBehaviour<DataPool>.Instance.m_currentNode = NodeType.SkillMenu;
        navigatePage("技能界面", "主界面技能按钮点击切换");
        tp.enabled = true;
        tp.ResetToBeginning();
        avatarChoicePanel.m_skillView.Init(avatarChoicePanel.currentAvatarId);
        // Removing before adding keeps PlaySkillAnimator subscribed only once however often the
        // button is clicked. Removing a handler that is not subscribed does nothing.
        avatarChoicePanel.m_skillView.SelectSkillChangedEvent -= avatarChoicePanel.PlaySkillAnimator;
        avatarChoicePanel.m_skillView.SkillUnlockEvent -= avatarChoicePanel.PlaySkillAnimator;
        avatarChoicePanel.m_skillView.SelectSkillChangedEvent += avatarChoicePanel.PlaySkillAnimator;
        avatarChoicePanel.m_skillView.SkillUnlockEvent += avatarChoicePanel.PlaySkillAnimator;
        avatarChoicePanel.RefreshAvatarBottomBtn();
        avatarChoicePanel.RefreshBottomPrice();
        avatarChoicePanel.m_giftButtons.Refresh();
        avatarChoicePanel.ShowBigMask();
        avatarChoicePanel.m_startFightBtn.SetActive(false);
        int sikllid = avatarChoicePanel.GetSkillidOfAvatar(2);
        //处理神女特制表情索引
        if (sikllid == 2)
        {
            sikllid = 3;
        }
        // For example, when GetSkillidOfAvatar(2) returns 2, animation 3 plays.
        avatarChoicePanel.PlaySkillAnimator(sikllid);
    }
    public void OnWingsBtnClick()
    {
        if (CheckBtnLock()) return;
        // A click on wings at step 8 marks both step 8 and step 9 done, each only if it is not
        // already done.
        if (PlayerGuideControler.CheckUIGuideStep() == eGuideStep.STEP_8)
        {
            if (!PlayerGuideControler.IsStepDone(eGuideStep.STEP_8))
            {
                PlayerGuideControler.UIGuideStepDone(eGuideStep.STEP_8);
            }
            if (!PlayerGuideControler.IsStepDone(eGuideStep.STEP_9))
            {
                PlayerGuideControler.UIGuideStepDone(eGuideStep.STEP_9);
            }
        }
        m_selectMenuIndex = 3;
        SingletonBehaviour<DataPool>.Instance.m_currentNode = NodeType.WingsMenu;
        navigatePage("翅膀界面", "主界面翅膀按钮点击切换");
        tp.enabled = true;
        tp.ResetToBeginning();
        avatarChoicePanel.RefreshAvatarBottomBtn();
        avatarChoicePanel.RefreshBottomPrice();
        avatarChoicePanel.ShowWings();
        int sikllid = avatarChoicePanel.GetSkillidOfAvatar(3);
        //处理神女特制表情索引
        if (sikllid == 3)
        {
            sikllid = 2;
        }
        avatarChoicePanel.PlaySkillAnimator(sikllid);
        avatarChoicePanel.SetAvatarHeadVoiceWingsMenu();
        avatarChoicePanel.m_giftButtons.Refresh();
        avatarChoicePanel.ShowBigMask();
        avatarChoicePanel.m_startFightBtn.SetActive(false);
    }
    public void OnWeaponBtnClick()
    {
        if (CheckBtnLock()) return;
        // Same as wings: a click at step 11 marks steps 11 and 12 done.
        if (PlayerGuideControler.CheckUIGuideStep() == eGuideStep.STEP_11)
        {
            if (!PlayerGuideControler.IsStepDone(eGuideStep.STEP_11))
            {
                PlayerGuideControler.UIGuideStepDone(eGuideStep.STEP_11);
            }
            if (!PlayerGuideControler.IsStepDone(eGuideStep.STEP_12))
            {
                PlayerGuideControler.UIGuideStepDone(eGuideStep.STEP_12);
            }
        }
        m_selectMenuIndex = 4;
        SingletonBehaviour<DataPool>.Instance.m_currentNode = NodeType.WeaponMenu;
        navigatePage("武器界面", "主界面武器按钮点击切换");
        tp.enabled = true;
        tp.ResetToBeginning();
        // Unlike the other menus, weapon also slides the left menu and hides the centre view and
        // its effects.
        avatarChoicePanel.m_mainMenuLeftTP.enabled = true;
        avatarChoicePanel.m_mainMenuLeftTP.ResetToBeginning();
        avatarChoicePanel.ShowCenter(false);
        avatarChoicePanel.m_avatarModeBackEffect.SetActive(false);
        avatarChoicePanel.m_effectXuanRen.SetActive(false);
        UI_QuataNexStorePanel.HideMenuEffShow(true);
        avatarChoicePanel.SetAvatarHeadVoiceWeaponMenu();
        avatarChoicePanel.RefreshBottomPrice();
        avatarChoicePanel.m_giftButtons.Refresh();
        avatarChoicePanel.ShowBigMask();
        avatarChoicePanel.m_startFightBtn.SetActive(false);
    }
    /// <summary>
    /// 出战按钮
    /// </summary>
    public void OnGoFightBtnClick()
    {
        if (CheckBtnLock()) return;
        // Set before the ownership check, so it holds in both branches.
        avatarChoicePanel.m_isGoingToRecommendView = true;
        if (DataPool.Player.ContainAvatar(avatarChoicePanel.currentAvatarId))
        {
            // Moves the gift buttons to the top root at a fixed local position, then starts their
            // random movement.
            UI_Manager.AddToTopRoot(m_giftBtn);
            m_giftBtn.localPosition = new Vector3(-783, -477, 0);
            m_rma.enabled = true;
            CommonFunc.StatisticsStartGameButtonClick("主界面", "主界面选中已解锁捕将", CommonFunc.StartGameType.MainMenuPanelButton_AvatarHave);
            SingletonBehaviour<DataPool>.Instance.m_currentNode = NodeType.RecommendMenu;
            tp.enabled = true;
            tp.ResetToBeginning();
            navigatePage("出战界面", "主界面右下角开始战斗按钮点击切换");
            avatarChoicePanel.RefreshAvatarBottomBtn();
            avatarChoicePanel.m_mainMenuLeftTP.enabled = true;
            avatarChoicePanel.m_mainMenuLeftTP.ResetToBeginning();
            avatarChoicePanel.m_giftButtons.Refresh();
            avatarChoicePanel.m_startFightBtn.SetActive(false);
            avatarChoicePanel.ShowBigMask();
            avatarChoicePanel.m_startFightBtn.SetActive(false);
        }
        else
        {
            CommonFunc.StatisticsStartGameButtonClick("主界面", "主界面选中未解锁捕将", CommonFunc.StartGameType.MainMenuPanelButton_AvatarDontHave);
            // Values 1, 3 and 4 skip the confirmation tip and buy directly; any other value shows
            // BuyAvatarTipScript first.
            int type = PopupGiftPakegeManage.Instance.EnableCloseBillPop;
            if(type == 1 || type == 3 || type == 4)
            {
                // A return of 1 is treated as an immediate purchase and leads to a refresh, the
                // entrance animation and the character voice.
                int ret = CommonFunc.BuyAvatar(avatarChoicePanel.currentAvatarId, BuyAvatarCallBack, 2);
                if (ret == 1)
                {
                    RefreshMainView();
                    avatarChoicePanel.PlayChuchangAnimator();
                    AudioManager.PlayAvatarVoice(avatarChoicePanel.m_currentMainMenuBottomBtnAudioID);
                }
            }
            else
            {
                // The buy callback repeats the direct purchase path. The exit callback picks a
                // random icon and hides the cost node.
                var buyAvatarTipScript = BuyAvatarTipScript.ShowTip(avatarChoicePanel.currentAvatarId);
                buyAvatarTipScript.buyCallback = delegate()
                {
                    int ret = CommonFunc.BuyAvatar(avatarChoicePanel.currentAvatarId, BuyAvatarCallBack, 2);
                    if (ret == 1)
                    {
                        RefreshMainView();
                        avatarChoicePanel.PlayChuchangAnimator();
                        AudioManager.PlayAvatarVoice(avatarChoicePanel.m_currentMainMenuBottomBtnAudioID);
                    }
                };
                buyAvatarTipScript.exitCallback = delegate()
                {
                    avatarChoicePanel.RandomClickIcon();
                    avatarChoicePanel.m_costNode.SetActive(false);
                };
            }
        }
    }

    /// <summary>
    /// Passed to BuyAvatar as its callback, and it passes itself again. On a return of 1 it
    /// refreshes and plays the entrance animation and voice.
    /// </summary>
    void BuyAvatarCallBack()
    {
        int ret = CommonFunc.BuyAvatar(avatarChoicePanel.currentAvatarId, BuyAvatarCallBack, 2);
        if (ret == 1)
        {
            RefreshMainView();
            avatarChoicePanel.RefreshAvatarBottomBtn();
            avatarChoicePanel.RefreshBottomPrice();
            avatarChoicePanel.PlayChuchangAnimator();
            AudioManager.PlayAvatarVoice(avatarChoicePanel.m_currentMainMenuBottomBtnAudioID);
        }
    }


    public void RefreshRedPoint()
    {
        // The two lists grow in step, so one random index selects a matching red point and effect.
        // redPoints and effects need at least four entries and the same count.
        System.Collections.Generic.List<GameObject> showRedPintGmaeObjects = new System.Collections.Generic.List<GameObject>();
        System.Collections.Generic.List<GameObject> showEffect = new System.Collections.Generic.List<GameObject>();
        // Example: with avatars and wings not at full level and menu 3 open, only the actor entry
        // is added, and redPoints[0] lights up.
        if (!CommonFunc.CheckAllAvatarFullLv() && m_selectMenuIndex != 1)
        {
            showRedPintGmaeObjects.Add(redPoints[0]);
            showEffect.Add(effects[0]);
        }
        if (!CommonFunc.CheckAllSkillFullLv() && m_selectMenuIndex != 2)
        {
            showRedPintGmaeObjects.Add(redPoints[1]);
            showEffect.Add(effects[1]);
        }
        if (!CommonFunc.CheckAllWingFullLv() && m_selectMenuIndex != 3)
        {
            showRedPintGmaeObjects.Add(redPoints[2]);
            showEffect.Add(effects[2]);
        }
        if (!CommonFunc.CheckAllWeaponFullLv() && m_selectMenuIndex != 4)
        {
            showRedPintGmaeObjects.Add(redPoints[3]);
            showEffect.Add(effects[3]);
        }
        // Everything is cleared first; if no menu qualifies, all stay hidden.
        for (int i = 0; i < redPoints.Count; i++)
        {
            redPoints[i].SetActive(false);
            effects[i].SetActive(false);
        }
        if (showRedPintGmaeObjects.Count > 0)
        {
            int r = UnityEngine.Random.Range(0, showRedPintGmaeObjects.Count);
            showRedPintGmaeObjects[r].SetActive(true);
            showEffect[r].SetActive(true);
        }
    }

    void RefreshMainView()
    {
        avatarChoicePanel.RefreshIcons();
        avatarChoicePanel.avatarInfoBar.Refresh();
        avatarChoicePanel.RefreshAvatarBottomBtn();
        avatarChoicePanel.RefreshBottomPrice();
    }

    public void SetAudioTriggers(int i)
    {
        // Triggers 0 and 1 get 601 + i, trigger 2 gets 501 + i and trigger 3 gets 701 + i. For
        // example, i = 2 gives 603, 603, 503 and 703.
        audioTriggers[0].m_id = 601 + i;
        audioTriggers[1].m_id = 601 + i;
        audioTriggers[2].m_id = 501 + i;
        audioTriggers[3].m_id = 701 + i;
    }

    /// <summary>
    /// Bugly_149411_2015年4月11日_星期六下午3:40:05
    /// 防止用户连续快速点击UI造成UI逻辑混乱
    /// </summary>
    bool CheckBtnLock()
    {
        // The lock lives on avatarChoicePanel, so any code reading m_mulClickBtnLock there shares
        // it. A click inside the 0.1 s window returns true and is dropped.
        if (avatarChoicePanel.m_mulClickBtnLock)
        {
            return true;
        }
        else
        {
            avatarChoicePanel.m_mulClickBtnLock = true;
            // Invoke by name reaches the private RestBtnLock after 0.1 s.
            Invoke("RestBtnLock", 0.1f); //默认0.1秒过后就解锁
            return false;
        }
    }

    void RestBtnLock()
    {
        avatarChoicePanel.m_mulClickBtnLock = false;
    }

    private void navigatePage(string topModule, string pageDesc)
    {
        // The first two arguments are always 1 and the main-screen name; only the module and
        // description vary.
        StatisticsManager.navigatePage(1, "主界面", topModule, pageDesc);
    }
}
