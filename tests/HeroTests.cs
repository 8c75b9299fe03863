using System.IO;
using UnityEngine;
using VeldaRel.ArmourWarrior.UI;
using Xunit;

/// <summary>
/// Heroes (J40-J47): the avatar screen as the main menu opens it; levelling and buying heroes,
/// skills, wings and the gold weapon; real-money offers answered by the billing stand-in.
/// </summary>
public class HeroTests
{
	static void Do(string line) { Host.Player.Do(line, TextWriter.Null); }

	/// <summary>From scene 0 through the naming scene to the main menu, where the avatar screen is the panel shown.</summary>
	static UI_AvatarChoicePanel OpenAvatarScreen()
	{
		StartTests.EnterMainMenu();
		return UI_Manager.GetPanel<UI_AvatarChoicePanel>(UI_Manager.PanelType.ChoiceAvatarPanel);
	}

	/// <summary>A tap on the hero's icon (the icons are named by hero id).</summary>
	static void Choose(UI_AvatarChoicePanel panel, int avatarID)
	{
		Do("tap AvatarIcon" + avatarID);
		Do("wait 1");
	}

	/// <summary>A tap on a button of the right-hand menu (ActorBtn, SkillBtn, WingsBtn, WeaponBtn); the sub-screen
	/// opens when the menu's slide ends.</summary>
	static void Open(string button)
	{
		Do("tap " + button);
		Do("wait 1");
		// A screen change pops its gift pack once (PopupGift); its return button goes on to the screen.
		Do("tap GiftReturnBtn");
		Do("wait 1");
	}

	/// <summary>The hero screen's bottom button levels hero 4 up once it has its gold look (before, it sells the gold skin).</summary>
	static UI_AvatarChoicePanel OpenLevelUp()
	{
		var panel = OpenAvatarScreen();
		DataPool.Player.mainMenuAvatarModeIDs[0] = 1009;
		Open("ActorBtn");
		return panel;
	}

	static SheetManager.AvatarUpgradeRow UpgradeRow(int avatarID)
	{
		return SheetManager.AvatarUpgrade.FindByAvatarID_Level(avatarID, DataPool.Player.GetAvatar(avatarID).Level);
	}

	static void SetWallet(int gold, int diamonds)
	{
		DataPool.Player.AddMoney(gold - DataPool.Player.Money, AnalyzeType.Unknow);
		DataPool.Player.AddRMB(diamonds - DataPool.Player.RMB, AnalyzeType.Unknow);
	}

	[Fact]
	public void ChoosingAHero_ShowsItsCombatPowerAndKeepsItForBattle()
	{
		var panel = OpenAvatarScreen();
		DataPool.Player.AddNewAvatar(2);

		Choose(panel, 2);
		Do("wait 2");

		int power = DataPool.Player.GetAvatar(2).GetCombatPower();
		Assert.Equal(2, panel.currentAvatarId);
		Assert.Equal(power, panel.m_currentAvatarCombatPower);
		Assert.Contains(panel.avatarInfoBar.m_combatPowerLabelRoll.GetComponents<UILabel>(), l => l.text == power.ToString());
		Assert.Equal(2, DataPool.Player.ReadyToBattleID);
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void MainMenu_ShowsTheBottomMenuWithTheHeroScreen()
	{
		OpenAvatarScreen();

		UI_BottomMenuPanel menu = UI_Manager.GetPanel<UI_BottomMenuPanel>(UI_Manager.PanelType.BottomMenuPanel);
		Assert.True(menu.gameObject.activeSelf);
		Assert.False(menu.cry.activeSelf);
	}

	/// <summary>J46: the recommend view's bottom button is not on the hero screen on arrival (a tap on it would find no loadout).</summary>
	[Fact]
	public void MainMenu_OnArrival_OffersNoRecommendViewButton()
	{
		OpenAvatarScreen();

		Do("tap m_bottomRecommendBtn");

		Assert.Empty(EngineLoop.Errors);
	}

	/// <summary>J41: the view's back button leaves it as the back key does: the gold look it previews is taken off.</summary>
	[Fact]
	public void LevelUpView_BackReturnsToTheHeroScreen_WithoutTheGoldLookPreview()
	{
		OpenAvatarScreen();
		Open("ActorBtn");
		Assert.Null(GameObject.Find("ActorBtn"));
		Assert.NotNull(GameObject.Find("Avatar1009(Clone)"));

		Do("tap LevelUpBackBtn");
		Do("wait 1");

		Assert.NotNull(GameObject.Find("ActorBtn"));
		Assert.NotNull(GameObject.Find("StartFightBtn"));
		Assert.Null(GameObject.Find("Avatar1009(Clone)"));
		Assert.NotNull(GameObject.Find("Avatar1004(Clone)"));
	}

	/// <summary>J41: each level up to the top pays its AvatarUpgrade row; at the top the screen still finds its row.</summary>
	[Fact]
	public void LevelUp_PaysTheTableCostOfEachLevelUpToTheTop()
	{
		var panel = OpenLevelUp();
		SetWallet(100000, 10000);
		int gold = 100000, diamonds = 10000, max = AvatarData.GetMaxLevel();

		for (int level = DataPool.Player.GetAvatar(4).Level; level < max; level++)
		{
			SheetManager.AvatarUpgradeRow row = UpgradeRow(4);
			if (row.UpgradeCostType == (int)WealthData.Type.Gold) gold -= row.UpgradeCost; else diamonds -= row.UpgradeCost;
			Do("tap BottomBtn");
			Do("wait 1");
			Assert.Equal(level + 1, (int)DataPool.Player.GetAvatar(4).Level);
		}

		Assert.Equal(10, max);
		Assert.Equal(gold, (int)DataPool.Player.Money);
		Assert.Equal(diamonds, (int)DataPool.Player.RMB);
		Assert.Equal(max + "/" + max, panel.m_playerLevelUpView.levelText.text);
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void LevelUp_WithTooLittleMoney_OpensTheTopUpPromptAndKeepsEverything()
	{
		var panel = OpenLevelUp();
		SetWallet(0, 0);
		int level = DataPool.Player.GetAvatar(4).Level;

		Do("tap BottomBtn");
		Do("wait 1");

		Assert.Equal(level, (int)DataPool.Player.GetAvatar(4).Level);
		Assert.Equal(0, (int)DataPool.Player.Money);
		Assert.NotNull(DataPool.OnBuySucess);
		Assert.NotNull(Object.FindObjectOfType<PointOutScript>());
	}

	[Fact]
	public void LevelUp_AtTheMaxLevel_TakesNothing()
	{
		var panel = OpenLevelUp();
		DataPool.Player.GetAvatar(4).Level = AvatarData.GetMaxLevel();
		SetWallet(100000, 10000);

		Do("tap BottomBtn");

		Assert.Equal(AvatarData.GetMaxLevel(), (int)DataPool.Player.GetAvatar(4).Level);
		Assert.Equal(100000, (int)DataPool.Player.Money);
		Assert.Equal(10000, (int)DataPool.Player.RMB);
	}

	[Fact]
	public void BuyingAHeroForGold_AddsItToTheSavedHeroes()
	{
		var panel = OpenAvatarScreen();
		SheetManager.AvatarBasicRow row = SheetManager.AvatarBasic.FindByID(2);
		Assert.Equal(0, row.BuyType);
		SetWallet(row.BuyPrice + 5, 0);
		Open("ActorBtn");
		Choose(panel, 2);

		Do("tap LevelUpCheckBtn");

		Assert.True(DataPool.Player.ContainAvatar(2));
		Assert.Equal(5, (int)DataPool.Player.Money);
	}

	/// <summary>Real-money offers (J43): the wings (10), the gold weapon (5), the hero to the top level (8), the gold skin (5). The billing
	/// stand-in answers unpaid, so the money and the data stay; only the test's own paid answer gives the goods.</summary>
	[Theory]
	[InlineData("WingsBtn", "WingBuyBtn", "0", 0)]
	[InlineData("WingsBtn", "WingBuyBtn", "1", 1)]
	[InlineData("WeaponBtn", "WeaponBuyBtn", "1", 1)]
	[InlineData("ActorBtn", "LevelUpCheckBtn", "1", 10)]
	[InlineData("ActorBtn", "BottomBtn", "1", 1009)]
	public void RealMoneyOffers_GiveTheGoodsOnlyWhenBillingAnswersPaid(string screen, string button, string answer, int level)
	{
		OpenAvatarScreen();
		SetWallet(1000, 100);
		Open(screen);
		AndroidJavaObject.PayAnswer = answer;

		Do("tap " + button);
		Do("wait 1");
		AndroidJavaObject.PayAnswer = "0";

		// The hero screen's bottom button sells the gold skin (previewed there): hero 4's model 1004 becomes 1009.
		int now = screen == "WingsBtn" ? DataPool.GetAvatarWingLevel(4)
			: screen == "WeaponBtn" ? DataPool.Player.GetMoneyWeaponLevel(4)
			: button == "BottomBtn" ? DataPool.Player.mainMenuAvatarModeIDs[0] : (int)DataPool.Player.GetAvatar(4).Level;
		Assert.Equal(level, now);
		// The gold skin is the gold weapon's look: the paid answer gives the weapon too.
		if (button == "BottomBtn") Assert.Equal(1, DataPool.Player.GetMoneyWeaponLevel(4));
		Assert.Equal(1000, (int)DataPool.Player.Money);
		Assert.Equal(100, (int)DataPool.Player.RMB);
	}

	/// <summary>J42: hero 5 is sold for real money (buy type 2): it joins only when billing answers paid.</summary>
	[Theory]
	[InlineData("0", false)]
	[InlineData("1", true)]
	public void BuyingAHeroForRealMoney_JoinsOnlyWhenPaid(string answer, bool joins)
	{
		var panel = OpenAvatarScreen();
		Assert.Equal(2, SheetManager.AvatarBasic.FindByID(5).BuyType);
		SetWallet(1000, 100);
		Open("ActorBtn");
		Choose(panel, 5);
		AndroidJavaObject.PayAnswer = answer;

		Do("tap LevelUpCheckBtn");
		Do("wait 1");
		AndroidJavaObject.PayAnswer = "0";

		Assert.Equal(joins, DataPool.Player.ContainAvatar(5));
		Assert.Equal(1000, (int)DataPool.Player.Money);
		Assert.Equal(100, (int)DataPool.Player.RMB);
	}

	[Fact]
	public void WingLevelUp_PaysTheWingTableCost()
	{
		var panel = OpenAvatarScreen();
		DataPool.Player.m_wingsLevel[3] = 1;
		SheetManager.WingsRow row = SheetManager.Wings.FindByAvatarID_Level(4, 1);
		SetWallet(100000, 10000);
		Open("WingsBtn");

		Do("tap WingLevelUpBtn");

		Assert.Equal(2, DataPool.GetAvatarWingLevel(4));
		Assert.Equal(row.iCostType == 0 ? 100000 - row.iUsingCost : 100000, (int)DataPool.Player.Money);
		Assert.Equal("2/" + DataPool.wingMaxLevel, panel.m_wingPanel.m_levelLabel.text);
	}

	[Fact]
	public void GoldWeaponLevelUp_PaysDiamondsAndRefusesAShortfall()
	{
		var panel = OpenAvatarScreen();
		DataPool.Player.m_moneyWeaponLevel[3] = 1;
		int price = SheetManager.WeaponConfig.FindByroleId_level_weaponType(4, 1, 2).PetalNum;
		SetWallet(0, price - 1);
		Open("WeaponBtn");

		Do("tap WeaponLevelUpBtn");
		Assert.Equal(1, DataPool.Player.GetMoneyWeaponLevel(4));

		SetWallet(0, price);
		Do("tap WeaponLevelUpBtn");
		Assert.Equal(2, DataPool.Player.GetMoneyWeaponLevel(4));
		Assert.Equal(0, (int)DataPool.Player.RMB);
		Assert.Equal("2/" + DataPool.weaponMaxLevel, panel.m_weaponPanel.m_levelLabel.text);
	}

	/// <summary>J40/J45: choosing a skill cell previews that skill on the hero's model (hero 4's fourth skill fires "skill4").</summary>
	[Fact]
	public void ChoosingASkillCell_PreviewsItOnTheModel()
	{
		var panel = OpenAvatarScreen();
		Open("SkillBtn");

		Do("tap SkillCell3/SkillToggle");

		Animator model = panel.m_avatarModes[4].transform.GetChild(0).GetComponent<Animator>();
		var triggers = typeof(Animator).GetField("m_triggers", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		Assert.Contains("skill4", (System.Collections.Generic.HashSet<string>)triggers.GetValue(model));
		Assert.Empty(EngineLoop.Errors);
	}

	/// <summary>J45: hero 4's fourth skill (cell 3) is bought on the skill screen; in battle, with its slots before it open, skill button 3 uses it.</summary>
	[Fact]
	public void FourthSkill_UnlocksOnTheSkillScreen_AndItsBattleButtonSpendsItsMp()
	{
		OpenAvatarScreen();
		// A new player has the first skill; the fourth is bought with its diamonds, its button is the fourth.
		SheetManager.SkillPropRow row = SheetManager.SkillProp.FindByAvatarID(4)[3];
		SetWallet(0, row.buySkillNumber);
		Open("SkillBtn");
		Do("tap SkillUnlock3");
		Assert.True(DataPool.Player.IsSkillUnlock(row.SpellID) && DataPool.Player.RMB == 0);

		BattleManager.Instance.EnterDramaBattle(new System.Collections.Generic.List<int> { 4 }, 101);
		foreach (string line in new[] { "wait 4", "key W", "axis Vertical 1", "wait 0.5", "axis Vertical 0", "wait 0.2", "tap Button_ZhiYinOK", "wait 0.5" }) Do(line);
		CPlayerPropValues hero = PlayerPropertyUpdate.Instance.m_props.m_basicProp;
		int mp = hero.CurMP;
		Do("tap SkillButton3");
		Do("wait 1");
		Assert.Equal(mp - SheetManager.SkillMPCost.FindBySkillID_AvatarLevel(row.SpellID, hero.Level).MPCost, hero.CurMP);
		Assert.Empty(EngineLoop.Errors);
	}

	/// <summary>J45: the skill is upgraded to the top level (SkillMaxLevel), each level paying its SkillUpgrade row.</summary>
	[Fact]
	public void SkillUpgrade_PaysTheUpgradeTableOfEachLevelUpToTheTop()
	{
		var panel = OpenAvatarScreen();
		// Hero 4's first skill (cell 0) is unlocked at level 1.
		int spell = SheetManager.SkillProp.FindByAvatarID(4)[0].SpellID;
		SkillData skill = DataPool.Player.avatarSkills.Find(s => s.skillID == spell);
		int max = SheetManager.Others.FindByName("SkillMaxLevel").BaseValueNum;
		SetWallet(100000, 10000);
		int gold = 100000, diamonds = 10000;
		Open("SkillBtn");

		for (int level = skill.skillLevel; level < max; level++)
		{
			SheetManager.SkillUpgradeRow row = SheetManager.SkillUpgrade.FindByID_Level(spell, level);
			if (row.UpgradeCopperCost > 0) gold -= row.UpgradeCopperCost; else diamonds -= row.UpgradeDiamondCost;
			Do("tap SkillUpgrade0");
			Assert.Equal(level + 1, skill.skillLevel);
		}

		Assert.Equal(5, max);
		Assert.Equal(gold, (int)DataPool.Player.Money);
		Assert.Equal(diamonds, (int)DataPool.Player.RMB);
		Assert.StartsWith(max + "/", panel.m_skillView.GetComponentsInChildren<SkillCellView>()[0].SkillLevel.text);
		Assert.Empty(EngineLoop.Errors);
	}

	/// <summary>J46: before battle the recommend view offers what the hero lacks first: the gold weapon, bought for real money.</summary>
	[Fact]
	public void RecommendedLoadout_OffersTheGoldWeaponToAHeroWithoutIt()
	{
		var panel = OpenAvatarScreen();
		SetWallet(1000, 100);

		Open("StartFightBtn");

		Assert.Equal(NodeType.RecommendMenu, DataPool.Instance.m_currentNode);
		Assert.True(panel.m_recommendView.isWeapon && panel.m_recommendView.isCheckToBuyWeapon);
		int price = SheetManager.WeaponConfig.FindByroleId_level_weaponType(4, DataPool.weaponMaxLevel, 2).RMB;
		Assert.Equal(price + "元", panel.m_recommendView.spendText.text);

		Do("tap RecommendCheckBtn");
		Do("wait 1");
		Assert.Equal(0, DataPool.Player.GetMoneyWeaponLevel(4));
		Assert.Equal(1000, (int)DataPool.Player.Money);

		// Its start-fight button goes on to the level map.
		Do("tap RecommendStartFight");
		Do("wait 1");
		Assert.Equal(UI_Manager.PanelType.LevelChoicePanel, UI_Manager.CurPanelType);
	}

	/// <summary>J46: back from the level map, the hero screen shows its start-fight button again, which opens the loadout again.</summary>
	[Fact]
	public void BackFromTheLevelMap_StartFightOpensTheLoadoutAgain()
	{
		OpenAvatarScreen();
		foreach (string line in new[] { "tap StartFightBtn", "wait 2", "tap RecommendStartFight", "wait 3", "tap ButtonReturn", "wait 2", "tap StartFightBtn", "wait 2" }) Do(line);

		Assert.Equal(NodeType.RecommendMenu, DataPool.Instance.m_currentNode);
		Assert.NotNull(GameObject.Find("RecommendStartFight"));
	}

	/// <summary>J47: picking heroes for a level. The level's detail panel (as the level map opens it) lists the heroes;
	/// a hero's use button puts it in the free team slot, and the team is kept in the player's data.</summary>
	[Fact]
	public void PickingAHeroForALevel_PutsItInTheTeamAndKeepsTheTeam()
	{
		OpenAvatarScreen();
		DataPool.Player.AddNewAvatar(2);
		// The level map's first level opens its detail; hero 2 is the second photo (the avatar order 4, 2, 3, 1, 5).
		foreach (string line in new[] { "tap StartFightBtn", "wait 2", "tap RecommendStartFight", "wait 3", "tap item_1/BG", "wait 1", "tap Avatar1/useBtn" }) Do(line);
		UI_LevelDetailPanel detail = UI_Manager.GetPanel<UI_LevelDetailPanel>(UI_Manager.PanelType.LevelDetailPanel);

		Assert.Equal(new[] { 4, 2 }, new[] { detail.usedAvatars[0].avatarID, detail.usedAvatars[1].avatarID });
		Assert.Equal(new System.Collections.Generic.List<int> { 4, 2 }, DataPool.Player.m_usedAvatar);
	}
}
