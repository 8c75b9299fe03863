/*
 * Controls the level detail panel. InitPanel loads a level's rewards, avatar cards and star goals
 * from sheet rows, rebuilds the team slots from the saved team list, picks a recommended avatar
 * and runs any pending tutorial step. Adding an avatar flows from UseRandomAvatar or a card's use
 * button into BuyAndUseAvatar. That either places an owned avatar with SetUsedAvatar or buys it
 * first, directly or through a dialog. The public buttonDisabled flag is a lock shared with the
 * cards and slots: handlers return while it is set, and each completed path clears it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using VeldaRel.ArmourWarrior.UI;

/// <summary>
/// UI_LevelDetailPanel.cs
/// 占领关卡界面UI控制器
/// </summary>
public class UI_LevelDetailPanel : UI_BasePanel
{
    private const int KAPO_ENTER_SOUND_ID = 604;
    private const int ALUOYI_ENTER_SOUND_ID = 602;
    private const int AIGESHI_ENTER_SOUND_ID = 603;
    private const int RUIFU_ENTER_SOUND_ID = 601;
    private const int ZHANSHUAI_ENTER_SOUND_ID = 605;

    public List<SimpleItemIcon> rewards;
    public List<AvatarViewComponent> avatarPhotos;
    public UILabel[] starGoals;
    public UseAvatarComponent[] usedAvatars;
    public UIButton startBtn;
    public UIButton closeBtn;
    public UIButton sweepBtn;
    public UI_SweepReadyBoard sweepReadyBoard;

    /// <summary>
    /// True only while InitPanel runs; SetUsedAvatar checks it so rebuilding the saved team shows
    /// no success hint.
    /// </summary>
    private bool isInit;
    private int curLevelID;

    private int recommendAvatarId;

    public bool buttonDisabled;
    /// <summary>
    /// Remembered by BuyAvatar so OnBuyAvatarSuccess knows which avatar to place once the purchase
    /// completes.
    /// </summary>
    private int tryBuyAvatarId;
    /// <summary>
    /// Set while a buy dialog is open; BuyAndUseAvatar returns early on any further request until
    /// the dialog's buy or close callback clears it.
    /// </summary>
    private bool isShowingBuyDialog;
    /// <summary>
    /// Cached card for avatar ID 1, found on first use by ForceSelectKapo.
    /// </summary>
    private AvatarViewComponent forceSelectKapoView;

    void Awake()
    {
        EventDelegate.Add(startBtn.onClick, OnStartBattleClick);
        EventDelegate.Add(closeBtn.onClick, OnCloseClick);
        EventDelegate.Add(sweepBtn.onClick, OnSweepClick);
    }

    /// <summary>
    /// Only a cleared level (one with stars) can be swept; the board then sweeps this level.
    /// </summary>
    private void OnSweepClick()
    {
        LevelData levelData = DataPool.Player.GetLevelData(curLevelID);
        if (levelData == null || levelData.m_starsID.Count == 0)
        {
            UI_Hint.Show("通关后才能快速闯关", UI_Hint.IconType.None);
            return;
        }
        sweepReadyBoard.gameObject.SetActive(true);
        sweepReadyBoard.Set(curLevelID);
    }

    public override void Show()
    {
        gameObject.SetActive(true);
        // Opening or closing the panel always releases the shared button lock so a stale lock
        // cannot freeze the buttons.
        buttonDisabled = false;
    }

    public override void Hide()
    {
        gameObject.SetActive(false);
        buttonDisabled = false;
    }

    public override void Refresh()
    {
        InitPanel(curLevelID);
    }

    public void InitPanel(int levelId)
    {
        // Clears the buy-dialog flag in case a previous showing was left with it set.
        isShowingBuyDialog = false;
        Show();
        isInit = true;
        curLevelID = levelId;
        LevelData levelData = DataPool.Player.GetLevelData(curLevelID);

        InitReward(curLevelID, levelData != null);
        InitAvatar(curLevelID);
        InitStarGoal(curLevelID);
        InitUsedAvatar();
        // Runs after InitAvatar so the chosen recommendation can be matched against the cards'
        // curID values.
        RandomRecommendAvatar();

        TutorialStep();

        isInit = false;
    }

    private void InitReward(int levelID, bool isStarIcon)
    {
        string rewardTypes = null;
        string rewardValues = null;
        String rewardNumbers = null;

        var foePointRow = SheetManager.FoePoint.FindByID(levelID);
        // Three parallel comma lists hold reward types, IDs and counts. Example: types "1,2", IDs
        // "100,200" and counts "5,10" give two icons, and the remaining slots are hidden.
        rewardTypes = foePointRow.flySmokeLocalX;
        rewardValues = foePointRow.conveySmokeA;
        rewardNumbers = foePointRow.boom;

        string[] rewardTypeStrs = rewardTypes.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        string[] rewardValueStrs = rewardValues.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        string[] rewardNumberStrs = rewardNumbers.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

        int rewardCount = 0;
        // The ID list sets the reward count, so the type and count lists need at least as many
        // entries, and rewards must have that many slots.
        for (rewardCount = 0; rewardCount < rewardValueStrs.Length; rewardCount++)
        {
            // Clearing first stops the handler from being added again on every refresh; pressing a
            // reward hides the recommend tag and releasing it shows the tag again.
            rewards[rewardCount].onPress = null;
            rewards[rewardCount].onPress = rewards[rewardCount].onPress + HideOrShowRecommendTag;
            rewards[rewardCount].SetIcon(int.Parse(rewardTypeStrs[rewardCount]), int.Parse(rewardValueStrs[rewardCount]), int.Parse(rewardNumberStrs[rewardCount]));
            rewards[rewardCount].gameObject.SetActive(true);
        }

        // 隐藏没有奖励的位置
        for (int i = rewardCount; i < rewards.Count; i++)
        {
            rewards[i].gameObject.SetActive(false);
        }
    }

    private void InitAvatar(int levelID)
    {
        var foePointRow = SheetManager.FoePoint.FindByID(levelID);
        var recommnedAvatarStrs = foePointRow.audioSource.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

        List<int> avatarOrder = DataPool.Player.avatarOrder;
        // Only as many cards are set as the shortest of the recommended-level list, the card list
        // and the player's avatar order allows. Card i shows avatarOrder[i] with the level parsed
        // from entry i.
        int count = Mathf.Min(Mathf.Min(recommnedAvatarStrs.Length, avatarPhotos.Count), avatarOrder.Count);
        for (int i = 0; i < count; i++)
        {
            avatarPhotos[i].Init(avatarOrder[i], int.Parse(recommnedAvatarStrs[i]));
        }
    }

    private void InitStarGoal(int levelID)
    {
        var levelStarRows = SheetManager.LevelsStar.FindByLevelID(levelID);
        // Labels beyond the number of star rows keep their old text.
        int count = Mathf.Min(levelStarRows.Count, starGoals.Length);
        for (int i = 0; i < count; i++)
        {
            starGoals[i].text = levelStarRows[i].reword;
        }
    }

    private void InitUsedAvatar()
    {
        // Every slot is emptied first and then refilled in saved order, so the team on screen
        // matches DataPool.
        for (int i = 0; i < usedAvatars.Length; i++)
        {
            usedAvatars[i].Reset();
        }
        List<int> usedAvatarList = DataPool.Instance.playerUnit.m_usedAvatar;
        for (int i = 0; i < usedAvatarList.Count; i++)
        {
            SetUsedAvatar(usedAvatarList[i]);
        }
    }

    private void SetUsedAvatar(int avatarId)
    {
        // Outside InitPanel a hint confirms the avatar joined the team.
        if(!isInit)
        {
            UI_Hint.Show(CommonFunc.getCN("捕将出战成功"), UI_Hint.IconType.Hook);
        }

        bool isSetTheAvatarIntoEmptyAvatarIcon = false;
        for (int i = 0; i < usedAvatars.Length; i++)
        {
            if (!usedAvatars[i].isUsed)
            {
                isSetTheAvatarIntoEmptyAvatarIcon = true;
                usedAvatars[i].SetIcon(avatarId);
                SetAvatarPhotoBottomButton(avatarId, true);
                SaveUsedAvatar();
                break;
            }
        }

        // 出战队列没有空位时，替换头部的捕将
        if(!isSetTheAvatarIntoEmptyAvatarIcon)
        {
            SetAvatarPhotoBottomButton(usedAvatars[0].avatarID, false);
            usedAvatars[0].SetIcon(usedAvatars[1].avatarID);
            SetAvatarPhotoBottomButton(avatarId, true);
            usedAvatars[1].SetIcon(avatarId);
            if(DataPool.IsAvatarUnlocked(avatarId))
            {
                SaveUsedAvatar();
            }
        }
    }

    public void SetAvatarPhotoBottomButton(int avatarId , bool isUnlocked)
    {
        for (int i = 0; i < avatarPhotos.Count; i++)
        {
            if (avatarPhotos[i].curID == avatarId)
            {
                avatarPhotos[i].SetBottomButtons(isUnlocked);
            }
        }
    }


    /// <summary>
    /// Writes each in-team slot's avatar ID into the stored team list at the same index, appending
    /// when the list is shorter. Avatars the player does not own are skipped, so they are never
    /// saved.
    /// </summary>
    public void SaveUsedAvatar()
    {
        List<int> usedAvatarList = DataPool.Instance.playerUnit.m_usedAvatar;
        List<int> tempUsedAvatarList = new List<int>();
        tempUsedAvatarList.AddRange(usedAvatarList.ToArray());
        for (int i = 0; i < usedAvatars.Length; i++)
        {
            if (usedAvatars[i].isUsed)
            {
                bool isUnlocked = DataPool.IsAvatarUnlocked(usedAvatars[i].avatarID);
                if(!isUnlocked)
                {
                    continue;
                }

                if (i < usedAvatarList.Count)
                {
                    usedAvatarList[i] = usedAvatars[i].avatarID;
                }
                else
                {
                    usedAvatarList.Add(usedAvatars[i].avatarID);
                }
            }
        }
    }

    /// <summary>
    /// 随机使用选择捕将队列的捕将
    /// </summary>
    public void UseRandomAvatar()
    {
        if (buttonDisabled)
        {
            return;
        }
        buttonDisabled = true;

        int avatarId = 0;
        // When the recommended avatar is already owned, a random unowned avatar is chosen instead.
        // If all are owned, it picks a random one from IDs 1 to 5 that is not already in a slot.
        // Random.Range(0,100) modulo the count gives an index from 0 to count-1.
        if (DataPool.IsAvatarUnlocked(recommendAvatarId))
        {
            var lockedAvatars = DataPool.GetLockedAvatarIDs();
            if(lockedAvatars.Count > 0)
            {
                avatarId = lockedAvatars[UnityEngine.Random.Range(0,100) % lockedAvatars.Count];
            }
            else
            {
                var orderList = new List<int> { 1, 2, 3, 4, 5 };
                for (int i = 0; i < usedAvatars.Length; i++)
                {
                    if (usedAvatars[i].isUsed)
                    {
                        orderList.Remove(usedAvatars[i].avatarID);
                    }
                }
                avatarId = orderList[UnityEngine.Random.Range(0, 100) % orderList.Count];
            }
        }
        else
        {
            avatarId = recommendAvatarId;
        }

        if (DataPool.IsAvatarUnlocked(avatarId))
        {
            SetUsedAvatar(avatarId);
            buttonDisabled = false;
        }
        else
        {
            // For an unowned avatar the lock stays set here; BuyAndUseAvatar or its dialog
            // callbacks release it.
            BuyAndUseAvatar(avatarId);
        }
    }

    public void BuyAndUseAvatar(int avatarId)
    {
        int tempAvatarId = avatarId;
        if (isShowingBuyDialog)
        {
            buttonDisabled = false;
            return;
        }

        bool isUnlock = DataPool.IsAvatarUnlocked(tempAvatarId);
        if (isUnlock)
        {
            SetUsedAvatar(tempAvatarId);
            buttonDisabled = false;
        }
        else
        {
            int closePrompt = CommonFunc.GetClosePrompt();
            // For these prompt settings the purchase is attempted straight away without a
            // confirmation dialog.
            if (closePrompt == 1 || closePrompt == 3 || closePrompt == 4)
            {
                BuyAvatar(tempAvatarId);
                buttonDisabled = false;
            }
            else
            {
                // The recommend effect is hidden while the buy dialog is up; closing the dialog
                // shows it again.
                ShowOrHideRecommendTag(false);
                UI_Dialog dialog = UI_Dialog.Show(string.Empty, UI_Dialog.ButtonType.Buy, false, tempAvatarId);
                isShowingBuyDialog = true;
                PlayAvatarSound(tempAvatarId);
                dialog.AvatarBuyCallBack = () =>
                {
                    // Buying from the dialog routes through BuyAvatar, which places the avatar in
                    // the team on success.
                    BuyAvatar(tempAvatarId);
                    isShowingBuyDialog = false;
                    buttonDisabled = false;
                };

                dialog.CloseCallback = () =>
                {
                    buttonDisabled = false;
                    ShowOrHideRecommendTag(true);
                    isShowingBuyDialog = false;
                };
            }
        }

    }

    public void BuyAvatar(int avatarId)
    {
        int tempId = avatarId;
        tryBuyAvatarId = tempId;
        // A result of 1 means the purchase completed now. The callback re-runs BuyAvatar for the
        // same ID when CommonFunc.BuyAvatar invokes it.
        if(CommonFunc.BuyAvatar(tempId, () => { BuyAvatar(tempId); }, 9) == 1)
        {
            OnBuyAvatarSuccess();
        }
    }

    private void PlayAvatarSound(int avatarId)
    {
        int soundId = 0;
        // IDs outside 1 to 5 leave soundId at 0, and no voice plays.
        switch (avatarId)
        {
            case 1:
                soundId = KAPO_ENTER_SOUND_ID;
                break;
            case 2:
                soundId = ALUOYI_ENTER_SOUND_ID;
                break;
            case 3:
                soundId = AIGESHI_ENTER_SOUND_ID;
                break;
            case 4:
                soundId = RUIFU_ENTER_SOUND_ID;
                break;
            case 5:
                soundId = ZHANSHUAI_ENTER_SOUND_ID;
                break;
        }

        if(soundId > 0)
        {
            AudioManager.PlayAvatarVoice(soundId);
        }
    }

    public void OnBuyAvatarSuccess()
    {
        ShowOrHideRecommendTag(true);
        SetUsedAvatar(tryBuyAvatarId);
    }

    public void RandomRecommendAvatar()
    {
        recommendAvatarId = 0;
        var lockedAvatars = DataPool.GetLockedAvatarIDs();
        if (lockedAvatars.Count > 0)
        {
            // Prefers recommending an avatar the player does not own yet.
            recommendAvatarId = lockedAvatars[UnityEngine.Random.Range(0, 100) % lockedAvatars.Count];
        }
        else
        {
            var avatarOrder = DataPool.Player.avatarOrder;
            // With everything owned, the pick comes from positions 2 to 4 of avatarOrder
            // (Range(0,100) % 3 + 2), so that list must hold at least five entries.
            recommendAvatarId = avatarOrder[UnityEngine.Random.Range(0, 100) % 3 + 2];
        }

        //刷新推荐捕将显示
        for (int i = 0; i < avatarPhotos.Count; i++)
        {
            avatarPhotos[i].SetRecommendTag(avatarPhotos[i].curID == recommendAvatarId);
        }

        // The recommendation is also handed to BattleManager.
        BattleManager.Instance.RecommendAvatarID = recommendAvatarId;
    }

    public void LevelUpAvatar(int avatarId)
    {
        int tempAvatarId = avatarId;
        // The callback lets CommonFunc.NormalLevelupAvatar retry the same level-up. When it
        // reports failure, this returns without releasing buttonDisabled.
        var isSuccess = CommonFunc.NormalLevelupAvatar(tempAvatarId, () =>
        {
            LevelUpAvatar(tempAvatarId);
        });
        if (!isSuccess)
        {
            return;
        }
        
        // Relies on a card with this ID existing; FindAvatarViewByID returns null otherwise.
        var photoView = FindAvatarViewByID(tempAvatarId);
        photoView.OnLevelUpSuccess();
        StatisticsManager.navigatePage(2, "出战捕将界面", "升级", "捕将升级");
        buttonDisabled = false;
    }

    private void SetButtonNormal()
    {
        buttonDisabled = false;
    }

    public void UpdateAllAvatarBattlePoint()
    {
        for (int i = 0; i < avatarPhotos.Count; i++)
        {
            avatarPhotos[i].SetBattlePoint(false);
        }
    }

    private AvatarViewComponent FindAvatarViewByID(int id)
    {
        for (int i = 0; i < avatarPhotos.Count; i++)
        {
            if (avatarPhotos[i].curID == id)
            {
                return avatarPhotos[i];
            }
        }
        return null;
    }

    private void OnStartBattleClick()
    {
        if (buttonDisabled)
        {
            return;
        }
        buttonDisabled = true;

        // Any empty slot means the team is not full, and the player must confirm before the battle
        // starts.
        bool isAvatarFull = true;
        for (int i = 0; i < usedAvatars.Length; i++)
        {
            if (!usedAvatars[i].isUsed)
            {
                isAvatarFull = false;
                break;
            }
        }

        if (!isAvatarFull)
        {
            // The recommend effect is hidden behind the confirmation dialog and restored only when
            // the player declines.
            ShowOrHideRecommendTag(false);
            var dialog = UI_Dialog.Show(CommonFunc.getCN("当前出战队列未满，是否确定现在开始战斗?"), UI_Dialog.ButtonType.YesNo, false, 0);
            dialog.YesCallback = () =>
            {
                buttonDisabled = false;

                CommonFunc.StatisticsStartGameButtonClick("选择捕将出战提示队列未满", "关卡详情界面捕将出战数量小于2", CommonFunc.StartGameType.ChoiceAvatarToFightTipPanelButton);

                EnterGame();
            };
            dialog.NoCallback = () =>
            {
                buttonDisabled = false;
                ShowOrHideRecommendTag(true);
            };
            return;
        }

        CommonFunc.StatisticsStartGameButtonClick("选择等于2个捕将出战界面", "关卡详情界面捕将出战数量等于2", CommonFunc.StartGameType.ChoiceAvatarToFightPanelButton);

        EnterGame();
    }

    /// <summary>
    /// Only the card whose ID is the current recommendation is affected.
    /// </summary>
    public void ShowOrHideRecommendTag(bool enabled)
    {
        for (int i = 0; i < avatarPhotos.Count; i++)
        {
            if (avatarPhotos[i].curID == recommendAvatarId)
            {
                avatarPhotos[i].ShowOrHideRecommendTag(enabled);
            }
        }
    }

    public void HideOrShowRecommendTag(bool isPress)
    {
        // Inverts the press state: the tag is hidden while a reward icon is held down and shown
        // when it is released.
        ShowOrHideRecommendTag(!isPress);
    }

    private void EnterGame()
    {
        StatisticsManager.navigatePage(1, "关卡详情界面", "战斗场景", "关卡详情界面进入战斗");
        // Enters battle with the IDs in filled slots, in slot order, always at Easy difficulty.
        BattleManager.Instance.EnterDramaBattle(GetUsedAvatarList(), curLevelID, BattleManager.CombatFoePointDiff.Easy);
    }

    public void OnCloseClick()
    {
        if (buttonDisabled)
        {
            return;
        }
        buttonDisabled = true;

        DataPool.Instance.m_currentNode = NodeType.SelectLevel;
        // Hide also releases the button lock set just above.
        Hide();

        UI_Manager.CurPanelType = UI_Manager.PanelType.LevelChoicePanel;

        if (UI_Manager.PopupGiftPakege(11, 8, UI_Manager.PanelType.LevelChoicePanel))
        {
            UI_Manager.GetPanel<UI_BottomWealthPanel>(UI_Manager.PanelType.BottomWealthPanel).Hide();
            // While the gift panel is up the bottom wealth panel is hidden. OnGiftPakegeHide
            // unsubscribes itself and restores the wealth panel when the gift panel closes.
            UI_Manager.GetPanel<GiftPakegeViewModel>(UI_Manager.PanelType.HaoHuaLiBaoPanel).HidePanelEvent += OnGiftPakegeHide;
        }
    }

    private void OnGiftPakegeHide(object sender, EventArgs e)
    {
        UI_Manager.GetPanel<GiftPakegeViewModel>(UI_Manager.PanelType.HaoHuaLiBaoPanel).HidePanelEvent -= OnGiftPakegeHide;
        UI_Manager.GetPanel<UI_BottomWealthPanel>(UI_Manager.PanelType.BottomWealthPanel).Show();
    }

    private void TutorialStep()
    {
        eGuideStep step = PlayerGuideControler.CheckUIGuideStep();
        if (step == eGuideStep.NONE)
        {
            return;
        }

        // Step 1_2 requires avatar ID 1 in the team. If it is already there the step is skipped;
        // otherwise the guide forces the player to add it, and this method runs again after that
        // click.
        if (step == eGuideStep.STEP_1_2)
        {
            bool IsAvatarKapo = false;
            for (int i = 0; i < usedAvatars.Length; i++)
            {
                if (usedAvatars[i].isUsed && usedAvatars[i].avatarID == 1)
                {
                    IsAvatarKapo = true;
                    break;
                }
            }

            if (IsAvatarKapo)
            {
                PlayerGuideControler.SkipUIStep(eGuideStep.STEP_1_2);
            }
            else
            {
                ForceSelectKapo();
                return;
            }
        }

        // Re-read because skipping step 1_2 may advance the guide to step 1_3, which forces the
        // start button.
        step = PlayerGuideControler.CheckUIGuideStep();
        if (step == eGuideStep.STEP_1_3)
        {
            ForceEnterGame();
            return;
        }
    }

    private void ForceSelectKapo()
    {
        if (forceSelectKapoView == null)
        {
            for (int i = 0; i < avatarPhotos.Count; i++)
            {
                if (avatarPhotos[i].curID == 1)
                {
                    forceSelectKapoView = avatarPhotos[i];
                    break;
                }
            }
        }

        // The guide highlights the use button on avatar 1's card. Clicking it calls
        // OnForceSelectKapoClick instead of the card's normal handler.
        PlayerGuideControler.ShowGuidePanle(forceSelectKapoView.useBtn.gameObject.GetComponent<UISprite>(), OnForceSelectKapoClick, false, 5);
    }

    private void OnForceSelectKapoClick()
    {
        SetUsedAvatar(1);
        TutorialStep();
    }

    private void ForceEnterGame()
    {
        PlayerGuideControler.ShowGuidePanle(startBtn.gameObject.GetComponent<UISprite>(), ForceEnterGameClick, false, 6);
    }

    private void ForceEnterGameClick()
    {
        // Goes straight to EnterGame without the team-full check used by OnStartBattleClick.
        BattleManager.Instance.AddTryAvatarWithSkillUnlocked(1);
        EnterGame();
    }

    /// <summary>
    /// 获取队列中的Avatar数据
    /// </summary>
    private List<int> GetUsedAvatarList()
    {
        // Empty slots are skipped, so a partly filled team yields a shorter list.
        List<int> usedAvatarList = new List<int>();
        for (int i = 0; i < usedAvatars.Length; i++)
        {
            if (usedAvatars[i].isUsed)
            {
                usedAvatarList.Add(usedAvatars[i].avatarID);
            }
        }

        return usedAvatarList;
    }
}
