using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using VeldaRel.ArmourWarrior;
using Xunit;

/// <summary>Issue 10: level map, sweep, naming the player, guides, missions, achievements and help.</summary>
public class LevelMapTests
{
    static object Get(object target, string field)
    {
        return target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).GetValue(target);
    }

    static void Click(UIButton button)
    {
        EventDelegate.Execute(button.onClick);
    }

    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).SetValue(target, value);
    }

    static string Hint()
    {
        UI_Hint hint = Object.FindObjectOfType<UI_Hint>();
        return hint == null ? null : hint.m_text.text;
    }

    // The global object (data, screens, gift switches), the tables, a new player who passed the given levels with these stars.
    static UI_Manager Start(params int[] starsOfPassedLevels)
    {
        TestEngine.Fresh();
        TestEngine.LoadTables();
        GameObject global = EngineLoop.SceneObject("GlobalObject", typeof(DataPool), typeof(UI_Manager), typeof(PopupGiftPakegeManage),
            typeof(SceneSwitch), typeof(ScreenFadeController), typeof(RPCRet), typeof(AudioManager), typeof(GuideManager), typeof(PlayerGuideControler));
        UI_Manager manager = global.GetComponent<UI_Manager>();
        manager.m_UIRootPrefab = EngineLoop.Prefab("UIRoot", typeof(UIRoot));
        EngineLoop.Child(manager.m_UIRootPrefab, "Camera", typeof(Camera), typeof(UICamera));
        manager.m_BaseUIRootPrefab = EngineLoop.Prefab("BaseUIRoot", typeof(UIRoot));
        EngineLoop.Child(manager.m_BaseUIRootPrefab, "Camera", typeof(Camera), typeof(UICamera));
        manager.HintPrefab = EngineLoop.Prefab("Hint", typeof(UI_Hint));
        manager.m_panelIn_0 = manager.m_panelOut_0 = AnimationCurve.Linear(0, 0, 1, 1);
        // The unlock prompt as the asset holds it: the cost and its icon in one group, three star slots.
        GameObject dialog = EngineLoop.Prefab("PopMessage", typeof(UI_Dialog));
        UI_Dialog d = dialog.GetComponent<UI_Dialog>();
        GameObject cost = EngineLoop.Child(dialog, "CostGroup");
        d.costStringLabel = EngineLoop.Child(cost, "Cost", typeof(UILabel)).GetComponent<UILabel>();
        EngineLoop.Child(cost, "CostIcon", typeof(UISprite));
        EngineLoop.Child(d.avatarBuyButton.gameObject, "Sprite", typeof(UISprite));
        for (int i = 0; i < 3; i++) EngineLoop.Child(d.ull_Star, "Star" + i, typeof(UISprite));
        Set(Get(d, "m_tweenGroup"), "m_tweeners", new UITweener[] { dialog.AddComponent<TweenScale>() });
        manager.popMessage_UIPreAsset = dialog;
        // The top-up prompt a shortfall opens, with its show/hide tween.
        GameObject point = EngineLoop.Prefab("PointOut", typeof(PointOutScript), typeof(UI_TweenGroup), typeof(TweenScale));
        Set(point.GetComponent<UI_TweenGroup>(), "m_tweeners", new UITweener[] { point.GetComponent<TweenScale>() });
        Set(point.GetComponent<PointOutScript>(), "m_tweenGroup", point.GetComponent<UI_TweenGroup>());
        manager.PointOutPrefab = point;
        manager.m_inputPlayerNamePanelPrefab = EngineLoop.Prefab("InputPlayerNamePanel", typeof(UI_InputPlayerNamePanel));
        DataPool.Instance.playerUnit = new PlayerUnit();
        for (int i = 0; i < starsOfPassedLevels.Length; i++)
        {
            LevelData level = new LevelData();
            level.m_id = 101 + i;
            for (int s = 0; s < starsOfPassedLevels[i]; s++) level.m_starsID.Add((101 + i) * 10 + s + 1);
            DataPool.Player.m_passedLevels.Add(level);
        }
        DataPool.OnBuySucess = null;
        DataPool.m_PointOutScript = null;
        AndroidJavaObject.PayAnswer = "0";
        EngineLoop.Frame();
        return manager;
    }

    // A level button of the map, with the children LevelItem looks up.
    static LevelItem MapItem(int levelId)
    {
        GameObject go = EngineLoop.SceneObject("item_" + levelId, typeof(LevelItem));
        EngineLoop.Child(go, "BG", typeof(UISprite), typeof(UIButton), typeof(BoxCollider));
        GameObject star = EngineLoop.Child(go, "Star");
        for (int i = 1; i <= 3; i++) EngineLoop.Child(star, "Star" + i, typeof(UISprite));
        EngineLoop.Child(EngineLoop.Child(go, "LevelId", typeof(UILabel)), "Shadow", typeof(UILabel));
        GameObject effect = EngineLoop.Child(go, "ActiveEffect");
        EngineLoop.Child(effect, "eff_ui_item");
        EngineLoop.Child(effect, "eff_ui_item_boss");
        GameObject head = EngineLoop.Child(go, "Head");
        EngineLoop.Child(EngineLoop.Child(head, "Sword", typeof(UISprite)), "Sword", typeof(UISprite));
        EngineLoop.Child(head, "Boss", typeof(UISprite));
        EngineLoop.Child(head, "SwordAnimation");
        EngineLoop.Child(head, "BossEffect");
        EngineLoop.Child(go, "Unlockable");
        LevelItem item = go.GetComponent<LevelItem>();
        item.Initlevel(SheetManager.FoePoint.FindByID(levelId), null, true, false);
        return item;
    }

    static string Sprite(LevelItem item, string path)
    {
        return item.transform.FindChild(path).GetComponent<UISprite>().spriteName;
    }

    static bool Unlocked(int levelId)
    {
        EndlessLevelData data = DataPool.Player.GetUnlockLevelData(levelId - 1);
        return data != null && data.m_unlocked;
    }

    [Fact]
    public void J20_FromTheMainMenuTheMapsFirstLevelStartsItsBattleWithTheTeam()
    {
        StartTests.StartGame();
        foreach (string line in new[] { "tap button_GameStart", "wait 6", "tap RandButton", "tap OkButton", "wait 6", "tap StartFightBtn",
            "wait 2", "tap RecommendStartFight", "wait 3", "tap item_1/BG", "wait 1", "tap startBtn", "wait 1", "tap m_yesButton", "wait 8" })
            Host.Player.Do(line, System.IO.TextWriter.Null);

        Assert.Equal(5, Application.loadedLevel);
        Assert.Equal(101, BattleManager.Instance.m_curLevelID);
        Assert.NotEmpty(DataPool.Player.ChoicePlayAvatarIDs);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void J20_TheBossLevelFromTheMapPlaysItsOwnWaveTableAndIsWon()
    {
        StartTests.StartGame();
        foreach (string line in new[] { "tap button_GameStart", "wait 6", "tap RandButton", "tap OkButton", "wait 6" })
            Host.Player.Do(line, System.IO.TextWriter.Null);
        for (int id = 101; id <= 102; id++)
            DataPool.Player.m_passedLevels.Add(new LevelData { m_id = id, m_starsID = new List<int> { id * 10 + 1, id * 10 + 2, id * 10 + 3 } });
        foreach (string line in new[] { "tap StartFightBtn", "wait 2", "tap RecommendStartFight", "wait 3", "tap item_3/BG", "wait 1",
            "tap startBtn", "wait 1", "tap m_yesButton", "wait 8" })
            Host.Player.Do(line, System.IO.TextWriter.Null);

        Assert.Equal(103, BattleManager.Instance.m_curLevelID);
        EnemyData boss = (EnemyData)GameGlobalInfo.m_EnemyMgrFunc.m_EnemysArray[0];
        Assert.Single(GameGlobalInfo.m_EnemyMgrFunc.m_EnemysArray);
        Assert.Equal("manjiangkui", boss.m_Object.name);
        PlayerPropertyUpdate.Instance.m_props.m_basicProp.FinalAttack = 100000;
        for (int i = 0; i < 20 && boss.GetHPValue() > 0; i++)
        {
            boss.m_npcPropertyUpdate.CallIn.m_Type = CDataIn_Update.CallType.Atack;
            boss.m_npcPropertyUpdate.CallIn.ShifterHneck = false;
            boss.m_npcPropertyUpdate.CallOnce();
        }
        Host.Player.Do("wait 2", System.IO.TextWriter.Null);
        Assert.True(BattleManager.Instance.Result);
    }

    [Fact]
    public void J21_TheMapShowsEachLevelsStarsAndLocksALevelNotYetReached()
    {
        Start(2);

        LevelItem passed = MapItem(101);
        LevelItem far = MapItem(103);

        Assert.Equal("StarBig", Sprite(passed, "Star/Star2"));
        Assert.Equal("StarBig2", Sprite(passed, "Star/Star3"));
        Assert.Equal("WayPoint2", Sprite(passed, "BG"));
        Assert.Equal("WayPoint0", Sprite(far, "BG"));
        Assert.False(far.transform.FindChild("BG").GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void J21_ALevelIsUnlockedForItsPriceInGold()
    {
        Start(1);
        DataPool.Player.Money = 150;
        LevelItem next = MapItem(102);

        Click(next.transform.FindChild("BG").GetComponent<UIButton>());
        Click(UI_Dialog.Me.avatarBuyButton);

        Assert.Equal(50, (int)DataPool.Player.Money);
        Assert.True(Unlocked(102));
        Assert.Equal("关卡解锁成功", Hint());
    }

    [Fact]
    public void Unlock_TooLittleGoldIsRefusedAndOffersATopUp()
    {
        Start(1);
        DataPool.Player.Money = 40;
        LevelItem next = MapItem(102);

        next.SelectLevel();
        Click(UI_Dialog.Me.avatarBuyButton);

        Assert.Equal(40, (int)DataPool.Player.Money);
        Assert.False(Unlocked(102));
        Assert.NotNull(DataPool.OnBuySucess);
    }

    [Fact]
    public void Unlock_EnoughStarsOpenTheLevelAfterThePassedOneForFreeOnTheMap()
    {
        Start(3, 1);
        DataPool.Player.RMB = 50;

        MapItem(103);

        Assert.True(Unlocked(103));
        Assert.Equal(50, (int)DataPool.Player.RMB);
    }

    [Fact]
    public void Unlock_TooFewStarsArePaidForWithDiamonds()
    {
        Start(1, 1);
        DataPool.Player.RMB = 50;
        LevelItem boss = MapItem(103);

        boss.SelectLevel();
        Click(UI_Dialog.Me.avatarBuyButton);

        Assert.True(Unlocked(103));
        Assert.Equal(40, (int)DataPool.Player.RMB);
    }

    // The sweep boards as the level detail panel holds them, opened on a cleared level.
    static UI_SweepReadyBoard SweepBoard(int free, int left)
    {
        EngineLoop.SetAsset("UI/Prefab/ItemsTip", EngineLoop.Prefab("ItemsTip", typeof(ItemsTips)));
        DataPool.Player.m_todayHaveFreeSweepTimes = free;
        DataPool.Player.m_todayHaveSweepTimes = left;
        UI_SweepReadyBoard board = EngineLoop.SceneObject("SweepReadyBoard", typeof(UI_SweepReadyBoard)).GetComponent<UI_SweepReadyBoard>();
        board.m_sweepRewardBoard.m_itemIconPrefab = EngineLoop.Prefab("ItemIcon", typeof(UI_ItemIcon));
        board.m_sweepRewardBoard.gameObject.SetActive(false);
        board.m_sweepTipsBoard.gameObject.SetActive(false);
        EngineLoop.Frame();
        board.Set(101);
        return board;
    }

    [Fact]
    public void J35_ASweepOfAClearedLevelTakesAFreeSweepAndGrantsTheLevelsRewards()
    {
        Start(3);
        int wealth = DataPool.Player.Money + DataPool.Player.RMB;
        UI_SweepReadyBoard board = SweepBoard(1, 3);

        board.OnSweepOneClick();

        Assert.Equal(0, DataPool.Player.m_todayHaveFreeSweepTimes);
        Assert.Equal(2, DataPool.Player.m_todayHaveSweepTimes);
        Assert.True(board.m_sweepRewardBoard.gameObject.activeSelf);
        Assert.NotEmpty((List<UI_ItemIcon>)Get(board.m_sweepRewardBoard, "m_itemIcons"));
        Assert.True(DataPool.Player.Money + DataPool.Player.RMB > wealth);
        Assert.Equal("0/3", board.m_todayFreeTimes.text);
    }

    [Fact]
    public void Sweep_NoSweepsLeftTodayIsRefused()
    {
        Start(3);
        UI_SweepReadyBoard board = SweepBoard(0, 0);

        board.OnSweepOneClick();

        Assert.Equal("今天快速闯关次数达到上限", Hint());
        Assert.False(board.m_sweepRewardBoard.gameObject.activeSelf);
    }

    [Fact]
    public void Sweep_WithoutFreeSweepsTheTipsBoardTakesDiamondsForTheRest()
    {
        Start(3);
        DataPool.Player.RMB = 100;
        UI_SweepReadyBoard board = SweepBoard(2, 10);

        board.OnSweepFiveClick();
        Assert.True(board.m_sweepTipsBoard.gameObject.activeSelf);
        Assert.Equal("30", board.m_sweepTipsBoard.m_useDiamondNum.text);
        // The same rolls the sweep will make, to know the diamonds it grants.
        int granted = 0;
        Random.seed = 7;
        for (int i = 0; i < 5; i++)
            foreach (WealthData w in CommonFunc.RandomDrop(SheetManager.FoePoint.FindByID(101).dropSmokeLocalX))
                if (w.m_type == WealthData.Type.Diamond) granted += w.m_number;
        Random.seed = 7;
        Click(board.m_sweepTipsBoard.m_useDiamondButton);

        Assert.Equal(100 - 30 + granted, (int)DataPool.Player.RMB);
        Assert.Equal(5, DataPool.Player.m_todayHaveSweepTimes);
        Assert.Equal(0, DataPool.Player.m_todayHaveFreeSweepTimes);
        Assert.True(board.m_sweepRewardBoard.gameObject.activeSelf);
    }

    [Fact]
    public void Sweep_TooFewDiamondsAsksTheShopAndDoesNotSweep()
    {
        Start(3);
        DataPool.Player.RMB = 5;
        UI_SweepReadyBoard board = SweepBoard(0, 10);

        board.OnSweepOneClick();

        Assert.True(board.oneSweeping);
        Assert.Equal(10, DataPool.Player.m_todayHaveSweepTimes);
        Assert.Equal(5, (int)DataPool.Player.RMB);
    }

    // The naming scene: the panel UI_Manager opens for a new player.
    static UI_InputPlayerNamePanel NamePanel()
    {
        Start();
        EngineLoop.SceneObject("SceneCreatPlayer", typeof(SceneCreatPlayer));
        EngineLoop.Frame();
        EngineLoop.Frame();
        return UI_Manager.GetPanel<UI_InputPlayerNamePanel>(UI_Manager.PanelType.InputPlayerNamePanel);
    }

    [Fact]
    public void J5_ANewPlayerIsOfferedARandomNameAndAGoodOneIsKept()
    {
        UI_InputPlayerNamePanel panel = NamePanel();
        string offered = panel.m_lbName.value;

        Click(panel.m_okButton);

        var names = new List<string>();
        foreach (var xin in SheetManager.RandNameXin.GetAll())
            foreach (var ming in SheetManager.RandNameMing.GetAll()) names.Add(xin.names + ming.names);
        Assert.Contains(offered, names);
        Assert.Equal(offered, DataPool.Player.PlayerName);
        Assert.Equal(4, SceneSwitch.currLevelIndex);
    }

    [Theory]
    [InlineData("", "InputNameEmpty")]
    [InlineData("gm", "InputNameForbidden")]
    [InlineData("Zhao Yun", "InputNameForbidden")]
    public void Name_AnEmptyOrForbiddenNameIsRefusedWithAHint(string name, string hintKey)
    {
        StartTests.StartGame();
        Host.Player.Do("tap button_GameStart", System.IO.TextWriter.Null);
        Host.Player.Do("wait 6", System.IO.TextWriter.Null);
        string before = DataPool.Player.PlayerName;
        Host.Player.Do("type NameInput " + name, System.IO.TextWriter.Null);

        Host.Player.Do("tap OkButton", System.IO.TextWriter.Null);

        Assert.Equal(before, DataPool.Player.PlayerName);
        Assert.Equal(CommonFunc.getCN(hintKey), Hint());
    }

    static void Do(string line) { Host.Player.Do(line, System.IO.TextWriter.Null); }

    [Fact]
    public void J57_ANewPlayersFirstGuideRowShowsAndItsTapIsRecorded()
    {
        StartTests.EnterMainMenu();
        Guide shown = GuideManager.Instance.guide;
        Assert.Equal(SheetManager.Guide.FindByGroupStep(0)[0].ScreenText, shown.m_talk.m_content.text);

        Do("tap ScreenTrigger");

        Assert.Equal(1, DataPool.Player.GuideStep);
        Assert.True(shown.m_hande.gameObject.activeSelf);
    }

    [Fact]
    public void J57_TheLevelGuideLeadsFromTheNextLevelThroughTheHeroPickToTheBattle()
    {
        StartTests.EnterMainMenu();
        LevelData passed = new LevelData();
        passed.m_id = 101;
        passed.m_starsID.AddRange(new[] { 1011, 1012, 1013 });
        DataPool.Player.m_passedLevels.Add(passed);
        foreach (string line in new[] { "tap StartFightBtn", "wait 2", "tap RecommendStartFight", "wait 3" }) Do(line);

        // The hand points at level 2 (unlocked for gold), then at hero 1's use button, then at the start button.
        foreach (string line in new[] { "tap GuideTrigger", "tap avatarBuyButton", "tap item_2/BG", "wait 1", "tap GuideTrigger", "wait 1", "tap GuideTrigger", "wait 1" })
            Do(line);
        Do("wait 8");

        Assert.Equal(5, Application.loadedLevel);
        Assert.Equal(102, BattleManager.Instance.m_curLevelID);
        Assert.Contains(1, DataPool.Player.ChoicePlayAvatarIDs);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void J57_Level103PlayedAgainAfterItIsPassedLoadsNoGuideWing()
    {
        StartTests.EnterMainMenu();
        for (int id = 101; id <= 103; id++) DataPool.Player.m_passedLevels.Add(new LevelData { m_id = id, m_starsID = { id * 10 + 1 } });
        foreach (string line in new[] { "tap StartFightBtn", "wait 2", "tap RecommendStartFight", "wait 3", "tap item_3/BG", "wait 2", "tap startBtn", "wait 1", "tap m_yesButton", "wait 6" })
            Do(line);

        Assert.Equal(103, BattleManager.Instance.m_curLevelID);
        Assert.Equal(0, GameGlobalInfo.g_iIsLow[0]);
    }

    [Fact]
    public void J57_AfterTwoLevelsTheMainMenuGuideTalksOfTheWingsThenPointsAtThem()
    {
        StartTests.StartGame();
        PlayerGuideControler.bossType = 0;
        foreach (string line in new[] { "tap button_GameStart", "wait 6", "tap RandButton", "tap OkButton", "wait 6" })
            Host.Player.Do(line, System.IO.TextWriter.Null);
        for (int id = 101; id <= 102; id++) DataPool.Player.m_passedLevels.Add(new LevelData { m_id = id });
        foreach (string line in new[] { "key Escape", "wait 1", "tap button_GameStart", "wait 6" })
            Host.Player.Do(line, System.IO.TextWriter.Null);

        Assert.Equal(SheetManager.Drama.FindByIndex(1000).dial, Object.FindObjectOfType<UITalkingGuidePanel>().m_guideTalking.m_content.text);
        const string guide = "UI_TopRoot(Clone)/GuidePanel(Clone)/Guide/";
        Assert.NotNull(GameObject.Find(guide + "m_talkingPanel"));
        // A tap beside the talk brings the hand to the wings button.
        Do("tap GuidePanel(Clone)/Guide/m_bgBtn");
        Assert.NotNull(GameObject.Find(guide + "m_hande"));
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void J56_AMissionRowShowsItsProgressAndAnAchievementPopsUpItsIcon()
    {
        UI_Manager manager = Start();
        EngineLoop.SetAsset("UI/Prefab/ItemsTip", EngineLoop.Prefab("ItemsTip", typeof(ItemsTips)));
        manager.m_achievementHintSource = EngineLoop.Prefab("AchievementHint", typeof(UI_AchievementHint));
        UI_MissionNode row = EngineLoop.SceneObject("Mission", typeof(UI_MissionNode)).GetComponent<UI_MissionNode>();
        row.m_itemIconPrefab = EngineLoop.Prefab("ItemIcon", typeof(UI_ItemIcon));

        row.Set(new WealthData(WealthData.Type.Gold, 100, 0), 3, 5, true, false);
        Assert.Equal("3/5", row.m_progress.text);
        row.Set(new WealthData(WealthData.Type.Gold, 100, 0), 5, 5, true, false);
        Assert.Equal("可领取", row.m_progress.text);

        UI_AchievementHint.Show(AchType.GotGold, 1);
        Assert.Equal(CommonFunc.GetAchIconName(AchType.GotGold), Object.FindObjectOfType<UI_AchievementHint>().m_icon.spriteName);
    }
}
