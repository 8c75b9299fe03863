/*
 * Drives the game from scene 0 through the host's player lines ("tap", "wait", "key") and checks
 * the start, the loading and naming screens, the main menu, the back key, dialogs, hints, stamina
 * and the bottom menu. StartGame wipes the engine with TestEngine.Fresh, resets the statics a new
 * process begins with, then installs and starts the host scenes. EnterMainMenu builds on StartGame
 * to reach the main menu as a new player. Every test here begins with one of these two helpers, so
 * state left by an earlier test is cleared before its scenes run.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The start: each job run from scene 0 as host/ starts it, through the player's lines.</summary>
public class StartTests
{
    /// <summary>Opens the game as host/ does and lets the welcome screen come up (the global object lives, no screen open yet);
    /// a save folder given is the last run's; with giftPacksPop the gift table's packs pop up on the way.</summary>
    internal static void StartGame(string saveFolder = null, bool giftPacksPop = false)
    {
        // Fresh runs first because it also picks a new temp save folder; assigning
        // persistentDataPath after it swaps that folder for the given one, so a second start can
        // read the save of the run before.
        TestEngine.Fresh();
        if (saveFolder != null) Application.persistentDataPath = saveFolder;
        // The statics a fresh process starts with.
        SceneWelcome.once = false;
        AndroidBackButtonClick.lastTime = 0;
        AndroidBackButtonClick.activeF = false;
        PointOutScript.m_bCanShowGiftBag = false;
        BuyAvatarTipScript.ISSHOWTIP = false;
        // The scenes are installed and started only after the statics are reset, so scene code
        // that reads them at start sees the values of a new process.
        Host.Scenes.Install();
        Host.Scenes.Start();
        // Two seconds let the loading tips pass, so the welcome screen is up when StartGame
        // returns: m_lodingTips is gone and button_GameStart exists.
        Do("wait 2");
        // With giftPacksPop the popup lists stay as loaded, so a test that expects the main menu's
        // gift pack can see it appear.
        if (giftPacksPop) return;
        // No gift pack pops up by chance on the way (the popup table's odds are the test's input).
        var gifts = VeldaRel.ArmourWarrior.SingletonEx<VeldaRel.ArmourWarrior.PopupGiftPakegeManage>.Instance;
        gifts.PopupDatas.Clear();
        gifts.LocalPopupDatas.Clear();
    }

    /// <summary>
    /// Each line's output goes to TextWriter.Null, so a test sees a line's effect only through the
    /// game state it then asserts on.
    /// </summary>
    static void Do(string line) { Host.Player.Do(line, TextWriter.Null); }

    /// <summary>A new player: Start, the loading screen, the naming screen (a random name, OK), the main menu.</summary>
    internal static void EnterMainMenu()
    {
        StartGame();
        // The waits match the scenes the new-player test checks: six seconds after this tap the
        // naming screen (level 2) is up, and three seconds after OK the main menu (level 4).
        Do("tap button_GameStart");
        Do("wait 6");
        Do("tap RandButton");
        Do("tap OkButton");
        Do("wait 3");
    }

    [Fact]
    public void Start_ShowsTheWelcomeScreenAfterTheLoadingTips()
    {
        StartGame();

        // The global object must carry its DataPool once the welcome screen is up, and the loading
        // tips must already be gone.
        Assert.NotNull(GameObject.Find("GlobalObject").GetComponent<DataPool>());
        Assert.NotNull(GameObject.Find("JavaInterface"));
        Assert.Null(GameObject.Find("m_lodingTips"));
        Assert.NotNull(GameObject.Find("button_GameStart"));
        Assert.NotNull(GameObject.Find("rightBottomPanel"));
    }

    [Fact]
    public void Start_TheUserNoticeClosesOnItsButton()
    {
        StartGame();
        Assert.NotNull(GameObject.Find("popup_YongHuXuZhi"));

        Do("tap YongHuXuZhiOK");

        Assert.Null(GameObject.Find("popup_YongHuXuZhi"));
    }

    [Fact]
    public void EnterGame_ANewPlayerGoesThroughLoadingAndNamingToTheMainMenu()
    {
        StartGame();
        GameObject global = GameObject.Find("GlobalObject");
        Do("tap button_GameStart");
        Do("wait 1");

        // One second after the tap the loading screen (level 1) is showing, with a non-empty tip
        // label and a slider already past zero.
        Assert.Equal(1, Application.loadedLevel);
        var loading = UI_Manager.GetPanel<UI_LoadingPanel>(UI_Manager.PanelType.LoadingPanel);
        Assert.False(string.IsNullOrEmpty(loading.label0.text));
        Assert.True(loading.slider0.value > 0f);

        Do("wait 5");
        Assert.Equal(2, Application.loadedLevel);
        Do("tap RandButton");
        Do("tap OkButton");
        Do("wait 3");
        Assert.Equal(4, Application.loadedLevel);
        // The GlobalObject found in scene 4 is the same instance as in scene 0, so it survives
        // both scene loads.
        Assert.Same(global, GameObject.Find("GlobalObject"));
        Assert.True(DataPool.Instance.playerUnit.ContainAvatar(4));
        Assert.Equal(UI_Manager.PanelType.ChoiceAvatarPanel, UI_Manager.CurPanelType);
        Assert.True(UI_Manager.IsPanelActive(UI_Manager.PanelType.BottomWealthPanel));
    }

    [Fact]
    public void EnterGame_AReturningPlayerGoesStraightToTheMainMenu()
    {
        StartGame();
        // A name set before the tap makes the player a returning one: no naming screen, and "wait
        // 6" alone reaches level 4.
        DataPool.Player.SetPlayerName("Zhao");

        Do("tap button_GameStart");
        Do("wait 6");

        Assert.Equal(4, Application.loadedLevel);
        Assert.Equal(UI_Manager.PanelType.ChoiceAvatarPanel, UI_Manager.CurPanelType);
    }

    [Fact]
    public void BackKey_ReturnsFromTheMainMenuToTheWelcomeScreen()
    {
        EnterMainMenu();

        // On the main menu the back key loads scene 0 again, where the start button is found once
        // more.
        Do("key Escape");
        Do("wait 1");
        Assert.Equal(0, Application.loadedLevel);
        Assert.NotNull(GameObject.Find("button_GameStart"));
    }

    [Fact]
    public void BackKey_ThenStartAgain_TheHeroScreenAndTheWayToTheLevelMapWork()
    {
        EnterMainMenu();
        Do("key Escape");
        Do("wait 1");
        // After going back and starting again, the lines open hero 4's skill screen, leave it with
        // Escape, then go through StartFightBtn and RecommendStartFight to the level map, whose
        // item_1 must exist with no engine errors logged.
        foreach (string line in new[] { "tap button_GameStart", "wait 6", "tap AvatarIcon4", "tap SkillBtn", "wait 1", "key Escape", "wait 1",
            "tap StartFightBtn", "wait 2", "tap RecommendStartFight", "wait 3" })
            Do(line);

        Assert.NotNull(GameObject.Find("item_1"));
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void Mute_TheSavedSettingSurvivesVisitsToTheWelcomeScreen()
    {
        EnterMainMenu();
        Do("key Escape");
        Do("wait 1");
        // The effect setting is read before the mute tap; a new player has it on, and after a
        // round trip to the main menu it must still be off with effectMute set.
        bool open = DataPool.Instance.cachedData.isEffectOpen;
        Do("tap button_MuteGame");
        Do("tap button_GameStart");
        Do("wait 6");
        Do("key Escape");
        Do("wait 1");

        Assert.True(open);
        Assert.False(DataPool.Instance.cachedData.isEffectOpen);
        Assert.True(AudioManager.effectMute);
    }

    [Fact]
    public void Dialog_YesAndNoReachTheirCallbacks()
    {
        StartGame();
        string answer = null;

        // The callbacks are set after Show returns and before the tap, so the tap on m_yesButton
        // reaches the lambda that writes the answer.
        UI_Dialog yes = UI_Dialog.Show("Sure?", UI_Dialog.ButtonType.YesNo);
        yes.YesCallback = () => answer = "yes";
        yes.NoCallback = () => answer = "no";
        Do("tap m_yesButton");
        Assert.Equal("yes", answer);
        // One second lets the first dialog close, so Me is null and its buttons are gone before
        // the second Show builds a new one.
        Do("wait 1");
        Assert.Null(UI_Dialog.Me);
        Assert.Null(GameObject.Find("m_yesButton"));

        UI_Dialog no = UI_Dialog.Show("Sure?", UI_Dialog.ButtonType.YesNo);
        no.YesCallback = () => answer = "yes";
        no.NoCallback = () => answer = "no";
        Assert.Equal("Sure?", GameObject.Find("m_content").GetComponent<UILabel>().text);
        Do("tap m_noButton");
        Assert.Equal("no", answer);
    }

    [Fact]
    public void Hint_ShowsItsTextAndScreensGoBack()
    {
        StartGame();

        UI_Hint.Show("Saved", UI_Hint.IconType.Hook);
        Assert.Equal("Saved", GameObject.Find("m_text").GetComponent<UILabel>().text);
        Assert.Equal("Hook", GameObject.Find("m_icon").GetComponent<UISprite>().spriteName);

        // Opening SkillPanel over BackpackPanel hides the backpack; going back then makes
        // BackpackPanel current and shows it again.
        UI_Manager.ChangePanel(UI_Manager.PanelType.BackpackPanel);
        UI_Manager.ChangePanel(UI_Manager.PanelType.SkillPanel);
        Assert.False(UI_Manager.IsPanelActive(UI_Manager.PanelType.BackpackPanel));
        UI_Manager.TryBackPreviousPanel(UI_Manager.PanelType.LevelChoicePanel);
        Assert.Equal(UI_Manager.PanelType.BackpackPanel, UI_Manager.CurPanelType);
        Assert.True(UI_Manager.IsPanelActive(UI_Manager.PanelType.BackpackPanel));
    }

    [Fact]
    public void Hint_GoesAwayWhenItsTweensEnd()
    {
        StartGame();

        UI_Hint.Show("Saved", UI_Hint.IconType.Hook);
        // Two seconds are enough for the hint's tweens to end and its object to be removed.
        Do("wait 2");

        Assert.Null(Object.FindObjectOfType<UI_Hint>());
    }

    [Fact]
    public void CurrencyBar_StaminaGrowsBack()
    {
        EnterMainMenu();
        DataPool pool = DataPool.Instance;
        // Power is set to one auto-add short of full and the last auto-add to one full interval
        // ago, so one second's tick adds exactly PowerAutoAddNum and the bar reads PowerMax.
        pool.playerUnit.Power = pool.PowerMax - pool.PowerAutoAddNum;
        pool.playerUnit.LastAutoAddPowerTime = pool.GetNowTime() - pool.PowerAutoAddEspSecond;

        Do("wait 1");

        var bar = UI_Manager.GetPanel<UI_BottomWealthPanel>(UI_Manager.PanelType.BottomWealthPanel);
        Assert.Equal(pool.PowerMax.ToString(), bar.m_powerValue.text);
    }

    [Fact]
    public void BottomMenu_OpensItsScreens()
    {
        StartGame();
        var menu = UI_Manager.GetPanel<UI_BottomMenuPanel>(UI_Manager.PanelType.BottomMenuPanel);
        // The bottom menu is shown directly from the welcome screen; each button tap then makes
        // its screen the current panel.
        menu.Show();

        Do("tap Button_Backpack");
        Assert.Equal(UI_Manager.PanelType.BackpackPanel, UI_Manager.CurPanelType);
        Do("tap Button_DrawCard");
        Assert.Equal(UI_Manager.PanelType.DrawCardPanel, UI_Manager.CurPanelType);
        Do("tap Button_Store");
        Assert.Equal(UI_Manager.PanelType.NewStorePanel, UI_Manager.CurPanelType);
    }

    [Fact]
    public void CurrencyBar_BuyingStaminaAddsAFullBarAndCountsThePurchase()
    {
        EnterMainMenu();
        DataPool pool = DataPool.Instance;
        int before = pool.playerUnit.Power;
        int bought = pool.playerUnit.BuyPowerTime;

        // The buy prompt does not exist until m_powerAdd is tapped; confirming it adds PowerMax to
        // Power, counts one purchase and closes the prompt.
        Assert.Null(GameObject.Find("m_buyPowerYes"));
        Do("tap m_powerAdd");
        Assert.NotNull(GameObject.Find("m_buyPower"));
        Do("tap m_buyPowerYes");

        Assert.Equal(before + pool.PowerMax, (int)pool.playerUnit.Power);
        Assert.Equal(bought + 1, (int)pool.playerUnit.BuyPowerTime);
        Assert.Null(GameObject.Find("m_buyPower"));
        var bar = UI_Manager.GetPanel<UI_BottomWealthPanel>(UI_Manager.PanelType.BottomWealthPanel);
        Assert.Equal((before + pool.PowerMax).ToString(), bar.m_powerValue.text);
    }

    [Fact]
    public void BottomMenu_HidesTheLockOfAnOpenedFeature()
    {
        StartGame();
        // An opened feature hides its lock: the skill flag is set and its lock goes inactive,
        // while the wings flag is cleared and its lock stays active.
        DataPool.Instance.playerUnit.HadPopupSkillOpen = true;
        DataPool.Instance.playerUnit.HadWingsOpen = false;
        var menu = UI_Manager.GetPanel<UI_BottomMenuPanel>(UI_Manager.PanelType.BottomMenuPanel);

        menu.Show();

        Assert.False(menu.equipmentKongfu.activeSelf);
        Assert.True(menu.equipmentWings.activeSelf);
    }
}
