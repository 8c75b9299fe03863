using UnityEngine;
using VeldaRel.ArmourWarrior;
using Xunit;

/// <summary>Store, top-up prompt and billing, gift packs, online box, red packet and star boxes.</summary>
public class StoreTests
{
    static void Click(UIButton button)
    {
        EventDelegate.Execute(button.onClick);
    }

    /// <summary>J43: a hero whose gold weapon is at the top is offered its wings in the loadout; they are real money,
    /// unpaid until the test's own paid answer.</summary>
    [Fact]
    public void J43_ARealMoneyWingAnswersUnpaidThenTheTestsPaidAnswerGrantsIt()
    {
        StartTests.EnterMainMenu();
        DataPool.Player.m_moneyWeaponLevel[3] = DataPool.weaponMaxLevel;
        foreach (string line in new[] { "tap StartFightBtn", "wait 2", "tap RecommendCheckBtn" }) Do(line);
        Assert.Equal(0, DataPool.Player.m_wingsLevel[3]);
        Assert.False(DataPool.Instance.m_isRecharging);

        AndroidJavaObject.PayAnswer = "1";
        Do("tap RecommendCheckBtn");
        Assert.Equal(1, DataPool.Player.m_wingsLevel[3]);
        Assert.Empty(EngineLoop.Errors);
    }

    /// <summary>J48: the currency bar's +gold opens the store; its first gold tile (Store row 1) shows its price and goes
    /// to billing, which grants the gold only when it answers paid.</summary>
    [Fact]
    public void J48_AGoldTileShowsItsPriceAndGrantsItsGoldOnlyWhenPaid()
    {
        StartTests.EnterMainMenu();
        Host.Player.Do("tap m_goldAdd", System.IO.TextWriter.Null);
        StoreBoxConfig tile = UI_Manager.GetPanel<UI_QuataNexStorePanel>(UI_Manager.PanelType.QuataNexStorePanel).goldBtn
            .GetComponent<TabItem>().selectView.GetComponent<ItemView>().boxGrid.transform.GetChild(0).GetComponent<StoreBoxConfig>();
        int gold = DataPool.Player.Money;

        Assert.Equal("Label_2", tile.sixYuan.spriteName);
        Click(tile.buyButton);
        Assert.Equal(gold, (int)DataPool.Player.Money);

        AndroidJavaObject.PayAnswer = "1";
        Click(tile.buyButton);
        Assert.Equal(gold + 1000, (int)DataPool.Player.Money);
    }

    /// <summary>J49: hero 3 costs more diamonds than a new player holds; the hero screen's buy opens the top-up prompt,
    /// unpaid until the phone answers paid, and then the retry buys the hero once.</summary>
    [Fact]
    public void J49_TheTopUpIsUnpaidUntilThePhoneAnswersPaidThenTheRetryRunsOnce()
    {
        StartTests.EnterMainMenu();
        int diamonds = DataPool.Player.RMB, price = SheetManager.AvatarBasic.FindByID(3).BuyPrice;
        foreach (string line in new[] { "tap AvatarIcon3", "wait 1", "tap BottomBtn", "tap buyBtn" }) Do(line);

        Assert.Equal(diamonds, (int)DataPool.Player.RMB);
        Assert.False(DataPool.Instance.m_isRecharging);
        Assert.NotNull(DataPool.m_PointOutScript);

        AndroidJavaObject.PayAnswer = "1";
        Do("tap buyBtn");

        Assert.True(DataPool.Player.ContainAvatar(3));
        Assert.Equal(diamonds + 300 - price, (int)DataPool.Player.RMB);
        Assert.Null(DataPool.OnBuySucess);
        Assert.Null(DataPool.m_PointOutScript);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void J50_AFixedPackAnswersUnpaidThenIsGrantedOnceWhenPaid()
    {
        // The weapon pack's public call for level 104 (nothing in the game calls it yet) shows it on the main menu.
        StartTests.EnterMainMenu();
        int gold = DataPool.Player.Money;
        Assert.True(AutoPopupGifts.PopupWeaponGift(104));
        UI_GiftWeaponPanel pack = UI_Manager.GetPanel<UI_GiftWeaponPanel>(UI_Manager.PanelType.WeaponGiftPanel);

        Click(pack.m_button);
        Assert.False(DataPool.Instance.m_isRecharging);
        Assert.Equal(gold, (int)DataPool.Player.Money);

        AndroidJavaObject.PayAnswer = "1";
        Click(pack.m_button);
        Click(pack.m_button);
        Assert.Equal(gold + 3000, (int)DataPool.Player.Money);
        Assert.Contains(UI_GiftWeaponPanel.m_id, DataPool.Player.ThlbColled);
        // The reward popup shows what came and closes by its button.
        Do("tap CongratulationsCloseBtn");
        Assert.Null(GameObject.Find("CongratulationsToGet(Clone)"));
        // The next pack bought shows the popup again with its effect.
        Assert.True(AutoPopupGifts.PopupDefendGift());
        Click(UI_Manager.GetPanel<UI_GiftDefendePanel>(UI_Manager.PanelType.DefendGiftPanel).getButton);
        Assert.True(GameObject.Find("CongratulationsToGet(Clone)").GetComponent<UI_CongratulationsToGet>().m_mainEffect.activeSelf);
        Assert.Empty(EngineLoop.Errors);
    }

    /// <summary>J50: the one-dime pack (its public call; nothing in the game calls it yet) closes after its buy button,
    /// unpaid with nothing given, paid with its gold.</summary>
    [Fact]
    public void J50_TheOneDimePackClosesAfterItsBuyAndGivesItsGoldOnlyWhenPaid()
    {
        StartTests.EnterMainMenu();
        int gold = DataPool.Player.Money;
        Click(ADimeGiftPanel.Show().buyButton);
        Do("wait 1");
        Assert.Equal(gold, (int)DataPool.Player.Money);
        Assert.Null(Object.FindObjectOfType<ADimeGiftPanel>());

        AndroidJavaObject.PayAnswer = "1";
        Click(ADimeGiftPanel.Show().buyButton);
        Assert.Equal(gold + 2000, (int)DataPool.Player.Money);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void J51_VipIsBoughtThroughBillingAndLosesADayPerCalendarDay()
    {
        // VIP's public call (nothing in src or the host opens a VIP screen) on the host's own global object.
        StartTests.StartGame();
        int diamonds = DataPool.Player.RMB;
        DataPool.Instance.RechargeBegin(9, 1, 30);
        Assert.Equal(0, DataPool.Player.VIPRemainingDay);

        AndroidJavaObject.PayAnswer = "1";
        DataPool.Instance.RechargeBegin(9, 1, 30);
        Assert.Equal(30, DataPool.Player.VIPRemainingDay);
        Assert.Equal(diamonds + 300, (int)DataPool.Player.RMB);
        Assert.Empty(EngineLoop.Errors);

        // Two calendar days later the game opens again.
        DataPool.Player.GlobalLastRefreshTime = DataPool.Instance.GetNowTime() - 2 * 86400;
        DataPool.Player.RefreshTime();
        Assert.Equal(28, DataPool.Player.VIPRemainingDay);
    }

    static void Do(string line) { Host.Player.Do(line, System.IO.TextWriter.Null); }

    // A new player from scene 0 to the main menu, then on to the level map, as the player taps.
    static void EnterLevelMap(System.Action beforeTheMap)
    {
        StartTests.EnterMainMenu();
        beforeTheMap();
        foreach (string line in new[] { "tap StartFightBtn", "wait 2", "tap RecommendStartFight", "wait 3" }) Do(line);
    }

    [Fact]
    public void J50_ArrivingAtTheMainMenuPopsItsGiftPackOnceASession()
    {
        StartTests.StartGame(null, true);
        foreach (string line in new[] { "tap button_GameStart", "wait 6", "tap RandButton", "tap OkButton", "wait 3" }) Do(line);

        Assert.Equal(GIFTPAKEGE.ROLE, Object.FindObjectOfType<VeldaRel.ArmourWarrior.UI.GiftPakegeView>().CurrentGiftPakege);
        Do("tap GiftReturnBtn");
        Do("wait 1");
        Assert.NotNull(GameObject.Find("StartFightBtn"));
        foreach (string line in new[] { "key Escape", "wait 2", "tap button_GameStart", "wait 6" }) Do(line);

        Assert.Null(Object.FindObjectOfType<VeldaRel.ArmourWarrior.UI.GiftPakegeView>());
        Assert.NotNull(GameObject.Find("StartFightBtn"));
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void J50_TheRoleGiftButtonOpensThePackWhichIsGrantedOnlyWhenPaid()
    {
        StartTests.EnterMainMenu();
        int diamonds = DataPool.Player.RMB;

        Do("tap m_roleGiftBtn");
        Assert.Equal(GIFTPAKEGE.ROLE, Object.FindObjectOfType<VeldaRel.ArmourWarrior.UI.GiftPakegeView>().CurrentGiftPakege);
        Do("tap Buy");
        Assert.Equal(diamonds, (int)DataPool.Player.RMB);
        Do("key Escape");
        Assert.Equal(UI_Manager.PanelType.ChoiceAvatarPanel, UI_Manager.CurPanelType);

        Do("tap m_roleGiftBtn");
        AndroidJavaObject.PayAnswer = "1";
        Do("tap Buy");
        AndroidJavaObject.PayAnswer = "0";
        Assert.Equal(diamonds + 1000, (int)DataPool.Player.RMB);
        Assert.Empty(EngineLoop.Errors);
    }

    /// <summary>J50: the wing screen's shortcut opens the wing pack with its turntable of wings; its return goes back,
    /// and the pack, paid, gives each hero its wings.</summary>
    [Fact]
    public void J50_TheWingGiftButtonOpensTheWingPackWhichGivesTheWingsWhenPaid()
    {
        StartTests.EnterMainMenu();
        foreach (string line in new[] { "tap WingsBtn", "wait 1", "tap m_wingGiftBtn", "wait 4" }) Do(line);
        Assert.Equal(GIFTPAKEGE.WING, Object.FindObjectOfType<VeldaRel.ArmourWarrior.UI.GiftPakegeView>().CurrentGiftPakege);
        Do("tap GiftReturnBtn");
        Assert.Equal(UI_Manager.PanelType.ChoiceAvatarPanel, UI_Manager.CurPanelType);

        Do("tap m_wingGiftBtn");
        AndroidJavaObject.PayAnswer = "1";
        Do("tap Buy");
        Assert.Equal(new[] { 1, 1, 1, 1, 1 }, DataPool.Player.m_wingsLevel);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void J52_TheOnlineBoxShowsItsPacksAndGrantsItsGoldOnceTheClockRunsOut()
    {
        EnterLevelMap(() =>
        {
            DataPool.Player.m_lastOnlineRewordId = 0;
            DataPool.Player.m_lastOnlinRewordTime = System.DateTime.Now.AddMinutes(-6).Ticks.ToString();
        });
        int gold = DataPool.Player.Money;
        // The box draws the pack it offers beside the free gold: this seed draws pack 5, the hero with wings.
        Random.seed = 3;
        Do("tap btn_box");
        Do("wait 1");
        Assert.NotNull(GameObject.Find("moneyRewrod"));
        Do("tap freeReword/btn_reword");

        Assert.Equal(gold + 100, (int)DataPool.Player.Money);
        Assert.Equal(1, DataPool.Player.m_lastOnlineRewordId);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void J53_TheRedPacketDrawsGoldOnReturnFromTheGiftItOffers()
    {
        EnterLevelMap(() =>
        {
            DataPool.Player.m_lastOnlineRewordFloatingId = 0;
            DataPool.Player.m_lastOnlinRewordFloatingTime = System.DateTime.Now.AddMinutes(-5).Ticks.ToString();
        });
        int gold = DataPool.Player.Money;
        int packets = DataPool.Player.m_currentRedPacket;

        Do("tap GiftRewordBox");
        Do("tap btn_reword");
        Do("tap GiftReturnBtn");
        Do("wait 10");

        Assert.InRange((int)DataPool.Player.Money - gold, 20, 99);
        Assert.Equal(packets - 1, DataPool.Player.m_currentRedPacket);
        Assert.Equal(1, DataPool.Player.m_lastOnlineRewordFloatingId);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void J53_ARedPacketPoolThatRunsDryWhileShownFillsAgain()
    {
        EnterLevelMap(() =>
        {
            DataPool.Player.m_lastOnlineRewordFloatingId = 1;
            DataPool.Player.m_currentRedPacket = 1;
            DataPool.Player.m_currentRedPacketTime = System.DateTime.Now.AddSeconds(-25).Ticks.ToString();
        });

        // The last packet goes on the panel's first tick, and the next tick fills the pool again.
        Do("tap GiftRewordBox");
        Do("wait 3");

        Assert.True(DataPool.Player.m_currentRedPacket > 1);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void J54_AStarBoxOnTheMapGrantsItsRewardOnce()
    {
        EnterLevelMap(() =>
        {
            LevelData level = new LevelData();
            level.m_id = 101;
            level.m_starsID = new System.Collections.Generic.List<int> { 1011, 1012, 1013 };
            DataPool.Player.m_passedLevels.Add(level);
        });
        int gold = DataPool.Player.Money;

        Do("tap RewordBox(Clone)/Icon");
        Do("tap ButtonReword");

        Assert.Equal(gold + 100, (int)DataPool.Player.Money);
        Assert.Contains(101, DataPool.Player.rewordedLevels);
        Assert.Null(GameObject.Find("StarReword"));
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void J55_TheFreeClaimOfflineGrantsItsAmounts()
    {
        StartTests.StartGame();
        int gold = DataPool.Player.Money;
        int diamonds = DataPool.Player.RMB;

        Do("tap MianFeiLingQuBtn");

        Assert.Equal(diamonds + 20, (int)DataPool.Player.RMB);
        Assert.Equal(gold + 500, (int)DataPool.Player.Money);
        Assert.True(DataPool.Player.m_hadMFLQ);
        Assert.Null(GameObject.Find("MianFeiLingQuObj"));
    }
}
