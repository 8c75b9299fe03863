/*
 * Drives the game through Host.Player.Do script lines (tap, wait, type, key), with all output
 * discarded, to exercise the level map, level unlocks, sweeps, naming a new player, the guides and
 * the achievement hint. Assertions then read DataPool.Player, scene objects and sheet rows. Most
 * tests first seed a player at the main menu with Start, or play from the title screen. They then
 * change player fields before opening the map with Map, so the map opens on that state. Sprite,
 * Hint and Unlocked read back what the UI and the player data show.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Level map, sweep, naming the player, guides, missions, achievements and help.</summary>
public class LevelMapTests
{
    /// <summary>
    /// Looks a field up by name, public or not, instance or static, and returns its value. An
    /// unknown name makes GetField return null, so the GetValue call throws.
    /// </summary>
    static object Get(object target, string field)
    {
        return target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).GetValue(target);
    }

    static string Hint()
    {
        // The result is null when no UI_Hint is in the scene, so a refused action with no hint
        // fails the equality checks against a hint text.
        UI_Hint hint = Object.FindObjectOfType<UI_Hint>();
        return hint == null ? null : hint.m_text.text;
    }

    // A new player at the main menu who passed the given levels with these stars and has this gold and these diamonds.
    static void Start(int gold, int diamonds, params int[] starsOfPassedLevels)
    {
        // The passed levels are added after the main menu is entered. The gold and diamonds set
        // below overwrite whatever the menu start gave the player.
        StartTests.EnterMainMenu();
        for (int i = 0; i < starsOfPassedLevels.Length; i++)
        {
            LevelData level = new LevelData();
            // Passed levels are numbered from 101 in argument order. For example, Start(0, 0, 3,
            // 1) makes level 101 and level 102.
            level.m_id = 101 + i;
            // Star IDs are the level ID times ten plus 1, 2, 3. For example, a second level with
            // two stars gets 1021 and 1022.
            for (int s = 0; s < starsOfPassedLevels[i]; s++) level.m_starsID.Add((101 + i) * 10 + s + 1);
            DataPool.Player.m_passedLevels.Add(level);
        }
        DataPool.Player.Money = gold;
        DataPool.Player.RMB = diamonds;
    }

    // The level map, opened from the main menu.
    static void Map()
    {
        // Taps the main menu's fight button, then the recommended-start button, with waits so that
        // each panel can open.
        foreach (string line in new[] { "tap StartFightBtn", "wait 2", "tap RecommendStartFight", "wait 3" }) Do(line);
    }

    static string Sprite(string path)
    {
        // Splits the path at its first slash: "item_1/Star/Star2" finds the root object "item_1",
        // then its child "Star/Star2". A path without a slash makes IndexOf return -1, and
        // Substring then throws.
        return GameObject.Find(path.Substring(0, path.IndexOf('/'))).transform.FindChild(path.Substring(path.IndexOf('/') + 1)).GetComponent<UISprite>().spriteName;
    }

    static bool Unlocked(int levelId)
    {
        // The unlock record for level N is fetched with N - 1. Unlocked(102) therefore reads the
        // record stored under 101, and a missing record counts as locked.
        EndlessLevelData data = DataPool.Player.GetUnlockLevelData(levelId - 1);
        return data != null && data.m_unlocked;
    }

    [Fact]
    public void J20_FromTheMainMenuTheMapsFirstLevelStartsItsBattleWithTheTeam()
    {
        StartTests.StartGame();
        // The full path from the title screen: start, take a random name, confirm, open the map,
        // pick level 1, start it, confirm the team, and wait for the battle to load.
        foreach (string line in new[] { "tap button_GameStart", "wait 6", "tap RandButton", "tap OkButton", "wait 6", "tap StartFightBtn",
            "wait 2", "tap RecommendStartFight", "wait 3", "tap item_1/BG", "wait 1", "tap startBtn", "wait 1", "tap m_yesButton", "wait 8" })
            Host.Player.Do(line, System.IO.TextWriter.Null);

        // The test expects scene index 5 as the scene the battle runs in.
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
        // Levels 101 and 102 are marked passed with three stars each after the name screen and
        // before the map opens, so item_3 (level 103) can be picked.
        for (int id = 101; id <= 102; id++)
            DataPool.Player.m_passedLevels.Add(new LevelData { m_id = id, m_starsID = new List<int> { id * 10 + 1, id * 10 + 2, id * 10 + 3 } });
        foreach (string line in new[] { "tap StartFightBtn", "wait 2", "tap RecommendStartFight", "wait 3", "tap item_3/BG", "wait 1",
            "tap startBtn", "wait 1", "tap m_yesButton", "wait 8" })
            Host.Player.Do(line, System.IO.TextWriter.Null);

        Assert.Equal(103, BattleManager.Instance.m_curLevelID);
        EnemyData boss = (EnemyData)GameGlobalInfo.m_EnemyMgrFunc.m_EnemysArray[0];
        Assert.Single(GameGlobalInfo.m_EnemyMgrFunc.m_EnemysArray);
        Assert.Equal("manjiangkui", boss.m_Object.name);
        // The attack is raised so high that a few of the at most 20 hits end the boss. The loop
        // stops as soon as its HP is no longer above zero.
        PlayerPropertyUpdate.Instance.m_props.m_basicProp.FinalAttack = 100000;
        for (int i = 0; i < 20 && boss.GetHPValue() > 0; i++)
        {
            // Each pass sets the call to an attack with ShifterHneck off, then runs it once: one
            // hit on the boss per iteration.
            boss.m_npcPropertyUpdate.CallIn.m_Type = CDataIn_Update.CallType.Atack;
            boss.m_npcPropertyUpdate.CallIn.ShifterHneck = false;
            boss.m_npcPropertyUpdate.CallOnce();
        }
        // The wait gives the battle time to record the win before Result is read.
        Host.Player.Do("wait 2", System.IO.TextWriter.Null);
        Assert.True(BattleManager.Instance.Result);
    }

    [Fact]
    public void J21_TheMapShowsEachLevelsStarsAndLocksALevelNotYetReached()
    {
        // Level 101 has two stars (1011, 1012), so its third star shows the other sprite. Level
        // 103, two steps past the last passed level, is shown locked and its tap collider is
        // disabled.
        Start(0, 0, 2);

        Map();

        Assert.Equal("StarBig", Sprite("item_1/Star/Star2"));
        Assert.Equal("StarBig2", Sprite("item_1/Star/Star3"));
        Assert.Equal("WayPoint2", Sprite("item_1/BG"));
        Assert.Equal("WayPoint0", Sprite("item_3/BG"));
        Assert.False(GameObject.Find("item_3").transform.FindChild("BG").GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void J21_BackFromAWonLevelTheMapLightsTheWayAndOpensTheNextLevel()
    {
        // With 101 passed and marked as the last active level, ShowNextLevel is expected to move
        // the last active level on to 102 and light item_2's waypoint.
        Start(0, 0, 1);
        DataPool.Player.m_lastActiveLevel = 101;
        UI_Manager.GetPanel<SelectLevelManager>(UI_Manager.PanelType.LevelChoicePanel).ShowNextLevel();

        Map();

        Assert.Equal("WayPoint2", Sprite("item_2/BG"));
        Assert.Equal(102, DataPool.Player.m_lastActiveLevel);
    }

    [Fact]
    public void J21_ALevelIsUnlockedForItsPriceInGold()
    {
        // 150 gold with level 101 passed. The assertion of 50 left puts level 102's price at 100
        // gold.
        Start(150, 0, 1);
        Map();

        Do("tap item_2/BG");
        Do("tap avatarBuyButton");

        Assert.Equal(50, (int)DataPool.Player.Money);
        Assert.True(Unlocked(102));
        Assert.Equal("关卡解锁成功", Hint());
    }

    [Fact]
    public void Unlock_TooLittleGoldIsRefusedAndOffersATopUp()
    {
        // 40 gold is under that price, so the gold stays, the level stays locked, and OnBuySucess
        // is set, which the test takes as the top-up offer.
        Start(40, 0, 1);
        Map();

        Do("tap item_2/BG");
        Do("tap avatarBuyButton");

        Assert.Equal(40, (int)DataPool.Player.Money);
        Assert.False(Unlocked(102));
        Assert.NotNull(DataPool.OnBuySucess);
    }

    [Fact]
    public void Unlock_EnoughStarsOpenTheLevelAfterThePassedOneForFreeOnTheMap()
    {
        // Level 101 has three stars and 102 has one. Level 103 is expected to be open as soon as
        // the map shows, with all 50 diamonds left.
        Start(0, 50, 3, 1);

        Map();

        Assert.True(Unlocked(103));
        Assert.Equal(50, (int)DataPool.Player.RMB);
    }

    [Fact]
    public void Unlock_TooFewStarsArePaidForWithDiamonds()
    {
        // Only two stars in total. Buying level 103 is expected to take 10 diamonds, from 50 down
        // to 40.
        Start(0, 50, 1, 1);
        Map();

        Do("tap item_3/BG");
        Do("tap avatarBuyButton");

        Assert.True(Unlocked(103));
        Assert.Equal(40, (int)DataPool.Player.RMB);
    }

    // The sweep board of the level detail, opened on the map's first level (cleared with three stars).
    static UI_SweepReadyBoard SweepBoard(int diamonds, int free, int left)
    {
        // Seeds level 101 with three stars and the given diamonds, free sweeps and sweeps left,
        // then opens level 1's details and its sweep board.
        Start(0, diamonds, 3);
        DataPool.Player.m_todayHaveFreeSweepTimes = free;
        DataPool.Player.m_todayHaveSweepTimes = left;
        Map();
        foreach (string line in new[] { "tap item_1/BG", "wait 1", "tap sweepBtn" }) Do(line);
        return Object.FindObjectOfType<UI_SweepReadyBoard>();
    }

    [Fact]
    public void J35_ASweepOfAClearedLevelTakesAFreeSweepAndGrantsTheLevelsRewards()
    {
        UI_SweepReadyBoard board = SweepBoard(0, 1, 3);
        // Rewards may come as gold or as diamonds, so the sum of both is compared before and
        // after.
        int wealth = DataPool.Player.Money + DataPool.Player.RMB;

        Do("tap m_sweepOneButton");

        // One sweep uses the single free sweep and one of the three left. The label is expected to
        // read "0/3".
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
        // With no sweeps left the tap is refused: the limit hint shows and no reward board opens.
        UI_SweepReadyBoard board = SweepBoard(0, 0, 0);

        Do("tap m_sweepOneButton");

        Assert.Equal("今天快速闯关次数达到上限", Hint());
        Assert.False(board.m_sweepRewardBoard.gameObject.activeSelf);
    }

    [Fact]
    public void Sweep_WithoutFreeSweepsTheTipsBoardTakesDiamondsForTheRest()
    {
        // Five sweeps with two free leave three to pay for. The tips board is expected to ask 30
        // diamonds for them.
        UI_SweepReadyBoard board = SweepBoard(100, 2, 10);

        Do("tap m_sweepFiveButton");
        Assert.True(board.m_sweepTipsBoard.gameObject.activeSelf);
        Assert.Equal("30", board.m_sweepTipsBoard.m_useDiamondNum.text);
        // The same rolls the sweep will make, to know the diamonds it grants.
        int granted = 0;
        // Seeding 7 and rolling level 101's drop table five times predicts the sweep's rolls. The
        // seed is set back to 7 before the tap, so the sweep draws the same numbers, provided it
        // rolls five times in the same order.
        Random.seed = 7;
        for (int i = 0; i < 5; i++)
            foreach (WealthData w in CommonFunc.RandomDrop(SheetManager.FoePoint.FindByID(101).dropID))
                if (w.m_type == WealthData.Type.Diamond) granted += w.m_number;
        Random.seed = 7;
        Do("tap m_useDiamondButton");

        // For example, if the rolls grant 4 diamonds, the player ends with 100 - 30 + 4 = 74.
        Assert.Equal(100 - 30 + granted, (int)DataPool.Player.RMB);
        // 10 sweeps left minus 5 gives 5. Both free sweeps are used up.
        Assert.Equal(5, DataPool.Player.m_todayHaveSweepTimes);
        Assert.Equal(0, DataPool.Player.m_todayHaveFreeSweepTimes);
        Assert.True(board.m_sweepRewardBoard.gameObject.activeSelf);
    }

    [Fact]
    public void Sweep_TooFewDiamondsAsksTheShopAndDoesNotSweep()
    {
        // 5 diamonds cannot pay for a non-free sweep. The board is left marked as sweeping one,
        // and the sweep count and diamonds are unchanged.
        UI_SweepReadyBoard board = SweepBoard(5, 0, 10);

        Do("tap m_sweepOneButton");

        Assert.True(board.oneSweeping);
        Assert.Equal(10, DataPool.Player.m_todayHaveSweepTimes);
        Assert.Equal(5, (int)DataPool.Player.RMB);
    }

    [Fact]
    public void J5_ANewPlayerIsOfferedARandomNameAndAGoodOneIsKept()
    {
        StartTests.StartGame();
        foreach (string line in new[] { "tap button_GameStart", "wait 6" }) Do(line);
        // The offered name is read before OK is tapped, then checked against every
        // surname-plus-given-name pair from the two name sheets.
        string offered = GameObject.Find("NameInput").GetComponent<UIInput>().value;

        foreach (string line in new[] { "tap OkButton", "wait 3" }) Do(line);

        var names = new List<string>();
        foreach (var xin in SheetManager.RandNameXin.GetAll())
            foreach (var ming in SheetManager.RandNameMing.GetAll()) names.Add(xin.names + ming.names);
        Assert.Contains(offered, names);
        Assert.Equal(offered, DataPool.Player.PlayerName);
        // The test expects scene index 4 once the name is accepted.
        Assert.Equal(4, SceneSwitch.currLevelIndex);
    }

    /// <summary>
    /// An empty name maps to one hint key. Both "gm" and "Zhao Yun" map to the forbidden-name key.
    /// </summary>
    [Theory]
    [InlineData("", "InputNameEmpty")]
    [InlineData("gm", "InputNameForbidden")]
    [InlineData("Zhao Yun", "InputNameForbidden")]
    public void Name_AnEmptyOrForbiddenNameIsRefusedWithAHint(string name, string hintKey)
    {
        StartTests.StartGame();
        Host.Player.Do("tap button_GameStart", System.IO.TextWriter.Null);
        Host.Player.Do("wait 6", System.IO.TextWriter.Null);
        // The name from before typing must survive the refused OK. getCN turns the hint key into
        // the text the hint is expected to show.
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
        // On entering the menu, the guide shows the first row of group 0's text with its
        // background button hidden. The tap then records guide step 1 and shows the hand.
        Guide shown = GuideManager.Instance.guide;
        Assert.Equal(SheetManager.Guide.FindByGroupStep(0)[0].ScreenText, shown.m_talk.m_content.text);
        Assert.False(shown.m_bgBtn.activeSelf);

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
        // Level 101 passed with all three stars, so level 102 is next for the level guide.
        passed.m_starsID.AddRange(new[] { 1011, 1012, 1013 });
        DataPool.Player.m_passedLevels.Add(passed);
        foreach (string line in new[] { "tap StartFightBtn", "wait 2", "tap RecommendStartFight", "wait 3" }) Do(line);

        // The hand points at level 2 (unlocked for gold), then at hero 1's use button, then at the start button.
        foreach (string line in new[] { "tap GuideTrigger", "tap avatarBuyButton", "tap item_2/BG", "wait 1", "tap GuideTrigger", "wait 1", "tap GuideTrigger", "wait 1" })
            Do(line);
        // The last wait lets the battle scene load for level 102 with hero 1 in the chosen team.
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
        // The collection initializer adds one star to each level's existing list. Levels 101 to
        // 103 count as passed, so level 103 is replayed rather than played for the first time.
        for (int id = 101; id <= 103; id++) DataPool.Player.m_passedLevels.Add(new LevelData { m_id = id, m_starsID = { id * 10 + 1 } });
        foreach (string line in new[] { "tap StartFightBtn", "wait 2", "tap RecommendStartFight", "wait 3", "tap item_3/BG", "wait 2", "tap startBtn", "wait 1", "tap m_yesButton", "wait 6" })
            Do(line);

        Assert.Equal(103, BattleManager.Instance.m_curLevelID);
        // A 0 in the first slot of g_iIsLow is what the test takes as no guide wing loaded.
        Assert.Equal(0, GameGlobalInfo.g_iIsLow[0]);
    }

    [Fact]
    public void J57_AfterTwoLevelsTheMainMenuGuideTalksOfTheWingsThenPointsAtThem()
    {
        StartTests.StartGame();
        foreach (string line in new[] { "tap button_GameStart", "wait 6", "tap RandButton", "tap OkButton", "wait 6" })
            Host.Player.Do(line, System.IO.TextWriter.Null);
        // Levels 101 and 102 are added without stars after the first menu visit. Escape and the
        // title's start button then re-enter the menu with two levels passed.
        for (int id = 101; id <= 102; id++) DataPool.Player.m_passedLevels.Add(new LevelData { m_id = id });
        foreach (string line in new[] { "key Escape", "wait 1", "tap button_GameStart", "wait 6" })
            Host.Player.Do(line, System.IO.TextWriter.Null);

        // The talking guide is expected to show the dial text of Drama row 1000.
        Assert.Equal(SheetManager.Drama.FindByIndex(1000).dial, Object.FindObjectOfType<UITalkingGuidePanel>().m_guideTalking.m_content.text);
        const string guide = "UI_TopRoot(Clone)/GuidePanel(Clone)/Guide/";
        Assert.NotNull(GameObject.Find(guide + "m_talkingPanel"));
        // A tap beside the talk brings the hand to the wings button.
        Do("tap GuidePanel(Clone)/Guide/m_bgBtn");
        // The hand object exists under the guide after the tap beside the talk.
        Assert.NotNull(GameObject.Find(guide + "m_hande"));
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void J56_AnAchievementPopsUpItsIconOnTheMainMenu()
    {
        StartTests.EnterMainMenu();

        // Nothing in src shows the hint; the call is the achievement's own, on the host's prefab.
        UI_AchievementHint.Show(AchType.GotGold, 1);

        // The popped hint's icon uses the sprite name that GetAchIconName gives for gold.
        Assert.Equal(CommonFunc.GetAchIconName(AchType.GotGold), Object.FindObjectOfType<UI_AchievementHint>().m_icon.spriteName);
    }
}
