using System.Reflection;
using UnityEngine;
using VeldaRel.ArmourWarrior;
using Xunit;

/// <summary>Issue 9: store, top-up prompt and billing, gift packs, online box, red packet and star boxes.</summary>
public class StoreTests
{
    static void Call(object target, string method, params object[] args)
    {
        target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(target, args);
    }

    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).SetValue(target, value);
    }

    static void Click(UIButton button)
    {
        EventDelegate.Execute(button.onClick);
    }

    // The global object with the screens these jobs open, the Java interface object the phone answers, a new player.
    static UI_Manager Start(int diamonds, int gold)
    {
        TestEngine.Fresh();
        TestEngine.LoadTables();
        GameObject global = EngineLoop.SceneObject("GlobalObject", typeof(DataPool), typeof(RPCRet), typeof(AudioManager), typeof(PlayerGuideControler), typeof(UI_Manager), typeof(PopupGiftPakegeManage));
        EngineLoop.SceneObject("JavaInterface", typeof(JavaInterfaceData));
        UI_Manager manager = global.GetComponent<UI_Manager>();
        manager.m_UIRootPrefab = EngineLoop.Prefab("UIRoot", typeof(UIRoot));
        manager.m_BaseUIRootPrefab = EngineLoop.Prefab("BaseUIRoot", typeof(UIRoot));
        manager.HintPrefab = EngineLoop.Prefab("Hint", typeof(UI_Hint));
        manager.m_bottomWealthPanelPrefab = EngineLoop.Prefab("BottomWealth", typeof(UI_BottomWealthPanel));
        manager.levelUpPrefab = EngineLoop.Prefab("LevelUp", typeof(LevelUpEffShow));
        EngineLoop.Child(manager.levelUpPrefab, "Effect");
        // The prompt as the asset holds it: its tween group shows and hides it with one tween.
        GameObject point = EngineLoop.Prefab("PointOut", typeof(PointOutScript), typeof(UI_TweenGroup), typeof(TweenScale));
        Set(point.GetComponent<UI_TweenGroup>(), "m_tweeners", new UITweener[] { point.GetComponent<TweenScale>() });
        Set(point.GetComponent<PointOutScript>(), "m_tweenGroup", point.GetComponent<UI_TweenGroup>());
        manager.PointOutPrefab = point;
        manager.m_congratulationToGetSource = EngineLoop.Prefab("CongratulationsToGet", typeof(UI_CongratulationsToGet));
        manager.m_congratulationToGetSource.GetComponent<UI_CongratulationsToGet>().m_itemIconPrefab = EngineLoop.Prefab("ItemIcon", typeof(UI_ItemIcon));
        DataPool.Instance.playerUnit = new PlayerUnit();
        DataPool.Player.RMB = diamonds;
        DataPool.Player.Money = gold;
        DataPool.m_PointOutScript = null;
        DataPool.OnBuySucess = null;
        AndroidJavaObject.PayAnswer = "0";
        EngineLoop.Frame();
        return manager;
    }

    [Fact]
    public void J43_ARealMoneyWingAnswersUnpaidThenTheTestsPaidAnswerGrantsIt()
    {
        Start(0, 0);
        RecommendViewScript offer = EngineLoop.Prefab("RecommendView", typeof(RecommendViewScript)).GetComponent<RecommendViewScript>();
        Set(offer, "avatarNumber", 1);

        Call(offer, "BuyWing");
        Assert.Equal(0, DataPool.Player.m_wingsLevel[0]);
        Assert.False(DataPool.Instance.m_isRecharging);

        AndroidJavaObject.PayAnswer = "1";
        Call(offer, "BuyWing");
        Assert.Equal(1, DataPool.Player.m_wingsLevel[0]);
    }

    /// <summary>J48: the currency bar's +gold opens the store; its first gold tile (Store row 1) shows its price and goes
    /// to billing, which grants the gold only when it answers paid.</summary>
    [Fact]
    public void J48_AGoldTileShowsItsPriceAndGrantsItsGoldOnlyWhenPaid()
    {
        TestEngine.MainMenu();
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

    [Fact]
    public void J49_TheTopUpIsUnpaidUntilThePhoneAnswersPaidThenTheRetryRunsOnce()
    {
        Start(0, 0);
        int retries = 0;
        PointOutScript.ShowHint(WealthData.Type.Diamond, -50);

        PointOutScript.onStaticBuyClick();

        Assert.Equal(0, (int)DataPool.Player.RMB);
        Assert.False(DataPool.Instance.m_isRecharging);
        Assert.NotNull(DataPool.m_PointOutScript);

        DataPool.OnBuySucess = () => retries++;
        AndroidJavaObject.PayAnswer = "1";
        PointOutScript.onStaticBuyClick();

        Assert.Equal(300, (int)DataPool.Player.RMB);
        Assert.Equal(1, retries);
        Assert.Null(DataPool.OnBuySucess);
        Assert.Null(DataPool.m_PointOutScript);
    }

    [Fact]
    public void J50_AFixedPackAnswersUnpaidThenIsGrantedOnceWhenPaid()
    {
        UI_Manager manager = Start(0, 0);
        manager.m_weaponGiftPanelPrefab = EngineLoop.Prefab("WeaponGiftPanel", typeof(UI_GiftWeaponPanel));
        UI_Manager.ChangePanel(UI_Manager.PanelType.WeaponGiftPanel);
        UI_GiftWeaponPanel pack = UI_Manager.GetPanel<UI_GiftWeaponPanel>(UI_Manager.PanelType.WeaponGiftPanel);

        Click(pack.m_button);
        Assert.False(DataPool.Instance.m_isRecharging);
        Assert.Equal(0, (int)DataPool.Player.Money);

        AndroidJavaObject.PayAnswer = "1";
        Click(pack.m_button);
        Click(pack.m_button);
        Assert.Equal(3000, (int)DataPool.Player.Money);
        Assert.Contains(UI_GiftWeaponPanel.m_id, DataPool.Player.ThlbColled);
    }

    [Fact]
    public void J51_VipIsBoughtThroughBillingAndLosesADayPerCalendarDay()
    {
        Start(0, 0);
        DataPool.Instance.RechargeBegin(9, 1, 30);
        Assert.Equal(0, DataPool.Player.VIPRemainingDay);

        AndroidJavaObject.PayAnswer = "1";
        DataPool.Instance.RechargeBegin(9, 1, 30);
        Assert.Equal(30, DataPool.Player.VIPRemainingDay);
        Assert.Equal(300, (int)DataPool.Player.RMB);

        // Two calendar days later the game opens again.
        DataPool.Player.GlobalLastRefreshTime = DataPool.Instance.GetNowTime() - 2 * 86400;
        DataPool.Player.RefreshTime();
        Assert.Equal(28, DataPool.Player.VIPRemainingDay);
    }

    [Fact]
    public void J52_TheOnlineBoxGrantsItsGoldOnceWhenTheClockRunsOut()
    {
        Start(0, 0);
        DataPool.Player.m_lastOnlineRewordId = 0;
        DataPool.Player.m_lastOnlinRewordTime = System.DateTime.Now.AddMinutes(-6).Ticks.ToString();
        // No paid pack beside the free one (the remote switch off), as on a channel without gifts.
        SingletonEx<PopupGiftPakegeManage>.Instance.EnableOnlineGift = 0;
        OnlineReword box = Object.Instantiate(EngineLoop.Prefab("OnlineReword", typeof(OnlineReword))).GetComponent<OnlineReword>();
        box.btn_box = EngineLoop.Child(box.gameObject, "Box", typeof(UISprite), typeof(UIButton)).GetComponent<UIButton>();
        box.Init(id => { });

        box.ClickBox();
        Click(box.freeReword.btn_reword);
        Click(box.freeReword.btn_reword);

        Assert.Equal(100, (int)DataPool.Player.Money);
        Assert.Equal(1, DataPool.Player.m_lastOnlineRewordId);
        Assert.NotEqual(string.Empty, box.freeReword.lab_time.text);
    }

    [Fact]
    public void J53_AGrabTakesAPacketAndAddsGoldInItsRange()
    {
        Start(0, 0);
        DataPool.Player.m_lastOnlineRewordFloatingId = 0;
        DataPool.Player.m_lastOnlinRewordFloatingTime = System.DateTime.Now.AddMinutes(-5).Ticks.ToString();
        GameObject prefab = EngineLoop.Prefab("RedPacket", typeof(RedPacketHander));
        RedPacketHander packet = Object.Instantiate(prefab).GetComponent<RedPacketHander>();
        // The flying coin the effect clones, as the asset holds it.
        packet.rewordEffectHander.pre_gold = EngineLoop.Child(packet.rewordEffectHander.gameObject, "Gold", typeof(RewordEffectItem));
        packet.giftFloatingReword.Init();
        packet.Show();
        int packets = DataPool.Player.m_currentRedPacket;

        Call(packet, "ShowReword");
        Call(packet, "ClicReturn");

        int gold = DataPool.Player.Money;
        Assert.InRange(gold, 20, 99);
        Assert.Equal(packets - 1, DataPool.Player.m_currentRedPacket);
        Assert.Equal(1, DataPool.Player.m_lastOnlineRewordFloatingId);
    }

    [Fact]
    public void J54_AStarBoxOpensAtItsStarCountAndGrantsOnce()
    {
        Start(0, 0);
        DataPool.Player.m_passedLevels.Add(new LevelData());
        DataPool.Player.m_passedLevels[0].m_starsID = new System.Collections.Generic.List<int> { 1 };
        SheetManager.LevelRewordBoxRow row = SheetManager.LevelRewordBox.FindByID(1);
        GameObject prefab = EngineLoop.Prefab("Box");
        EngineLoop.Child(prefab, "Icon", typeof(UISprite), typeof(UIButton));
        EngineLoop.Child(prefab, "Count", typeof(UILabel));
        EngineLoop.Child(prefab, "IconEffect");
        LevelRewordBox box = Object.Instantiate(prefab).AddComponent<LevelRewordBox>();
        GameObject panelPrefab = EngineLoop.Prefab("StarReword", typeof(LevelStarReword));
        GameObject buttons = EngineLoop.Child(panelPrefab, "Button");
        EngineLoop.Child(buttons, "ButtonClose", typeof(UIButton));
        EngineLoop.Child(buttons, "ButtonReword", typeof(UIButton));
        EngineLoop.Child(panelPrefab, "CountInfo", typeof(UILabel));
        LevelStarReword panel = Object.Instantiate(panelPrefab).GetComponent<LevelStarReword>();
        box.Init(row, DataPool.Player.GetHonorNum(), new GameObject("Level"), b => panel.Show(b));

        Click(box.transform.FindChild("Icon").GetComponent<UIButton>());
        Click(panel.transform.FindChild("Button/ButtonReword").GetComponent<UIButton>());
        // The map builds the box again: a claimed box stays hidden, so it cannot be opened twice.
        box.Init(row, DataPool.Player.GetHonorNum(), new GameObject("Level"), b => panel.Show(b));

        Assert.Equal(100, (int)DataPool.Player.Money);
        Assert.Contains(1, DataPool.Player.rewordedLevels);
        Assert.False(box.gameObject.activeSelf);
        Assert.False(panel.gameObject.activeSelf);
    }

    [Fact]
    public void J55_TheFreeClaimOfflineShowsItsAmountsAndGrantsOnce()
    {
        Start(0, 0);
        UI_Welcome welcome = EngineLoop.Prefab("Welcome", typeof(UI_Welcome)).GetComponent<UI_Welcome>();
        MianFeiLingQuNode node = EngineLoop.Child(welcome.gameObject, "MianFeiLingQu", typeof(MianFeiLingQuNode)).GetComponent<MianFeiLingQuNode>();
        welcome.MianFeiLingQuObj = node.gameObject;
        node.Init();

        welcome.OnMianFeiLingQuBtnClick();
        welcome.OnMianFeiLingQuBtnClick();

        Assert.Equal("20", node.m_diamondLabel.text);
        Assert.Equal("500", node.m_goldLabel.text);
        Assert.Equal(20, (int)DataPool.Player.RMB);
        Assert.Equal(500, (int)DataPool.Player.Money);
        Assert.False(node.gameObject.activeSelf);
    }

    [Fact]
    public void J50_TheGiftPackPopsUpOnItsScreenChangeOnceAndIsGrantedOnlyWhenPaid()
    {
        UI_Manager manager = Start(0, 0);
        // The gift screen as the asset holds it: packs role, wing, kapo, one-dime are activities 3 to 6.
        GameObject gift = EngineLoop.Prefab("HaoHuaLiBao", typeof(VeldaRel.ArmourWarrior.UI.GiftPakegeViewModel));
        VeldaRel.ArmourWarrior.UI.GiftPakegeViewModel asset = gift.GetComponent<VeldaRel.ArmourWarrior.UI.GiftPakegeViewModel>();
        asset.Model.pakegeIds = new int[] { 3, 4, 5, 6 };
        asset.View.soundIds = new int[] { 801, 801, 801 };
        asset.View.Buy.gameObject.AddComponent<UISprite>();
        asset.View.Buy.gameObject.AddComponent<BoxCollider>();
        manager.m_haoHuaLiBaoPanePrefab = gift;
        // Passing level 5 on the way to the map offers pack 3 once, always (its shipped PopupGift row).
        SingletonEx<PopupGiftPakegeManage>.Instance.Init();

        bool shown = UI_Manager.PopupGiftPakege((int)eGiftShowConditionType.PASS_LEVEL_5, 8, UI_Manager.PanelType.LevelChoicePanel);
        bool again = UI_Manager.PopupGiftPakege((int)eGiftShowConditionType.PASS_LEVEL_5, 8, UI_Manager.PanelType.LevelChoicePanel);
        VeldaRel.ArmourWarrior.UI.GiftPakegeViewModel panel = UI_Manager.GetPanel<VeldaRel.ArmourWarrior.UI.GiftPakegeViewModel>(UI_Manager.PanelType.HaoHuaLiBaoPanel);

        Assert.True(shown);
        Assert.False(again);
        Assert.Equal(GIFTPAKEGE.ROLE, panel.View.CurrentGiftPakege);
        Assert.Equal("20元", panel.View.Currency.text);

        Click(panel.View.Buy);
        Assert.Equal(0, (int)DataPool.Player.RMB);

        AndroidJavaObject.PayAnswer = "1";
        Click(panel.View.Buy);
        Assert.Equal(1000, (int)DataPool.Player.RMB);
        Assert.True(DataPool.Player.QuataNexStoreItemsData.Find(d => d.id == 3).isEmpty);
    }
}
