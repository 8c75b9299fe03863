using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The battle rules, through BattleManager as a battle drives them.</summary>
public class BattleRulesTests
{
	static void Do(string line) { Host.Player.Do(line, TextWriter.Null); }

	static void Click(UIButton button) { EventDelegate.Execute(button.onClick); }

	static CPlayerPropValues Hero { get { return PlayerPropertyUpdate.Instance.m_props.m_basicProp; } }

	// A new player started from scene 0 (host/) at the main menu, entering a battle with hero 4 as
	// the level screen's Start enters it, up to the battle scene; the hero at full HP.
	static BattleManager Enter(System.Action<List<int>> enter)
	{
		StartTests.StartGame();
		Do("tap button_GameStart");
		Do("wait 6");
		enter(new List<int> { 4 });
		Do("wait 4");
		Assert.Equal(5, Application.loadedLevel);
		Hero.CurHP = Hero.FinalMaxHP;
		return BattleManager.Instance;
	}

	static BattleManager StartLevel1()
	{
		return Enter(team => BattleManager.Instance.EnterDramaBattle(team, 101, BattleManager.CombatFoePointDiff.Easy));
	}

	// Each foe of the list dies to one sure hit of the hero.
	static void KillFoes(params int[] ids)
	{
		Hero.Hit = 1;
		Hero.FinalAttack = 100000;
		foreach (int id in ids)
		{
			NPCPropertyUpdate foe = Foe(id);
			foe.m_props.Dodge = 0;
			Strike(foe, false);
			Assert.Equal(0, foe.m_props.HP);
		}
	}

	// An enemy of the level as the scene registers it (its EnemyProp row).
	static NPCPropertyUpdate Foe(int id)
	{
		NPCPropertyUpdate foe = new NPCPropertyUpdate();
		CDataOut_Init outInit;
		foe.Init(new CDataIn_Init { NPCID = id }, out outInit);
		return foe;
	}

	// One attack between the hero and the foe, as EnemyMgr (hero strikes) and the hero's hit
	// reaction (foe strikes) call it.
	static CDataOut_Update Strike(NPCPropertyUpdate foe, bool foeStrikes)
	{
		foe.CallIn.m_Type = CDataIn_Update.CallType.Atack;
		foe.CallIn.ShifterHneck = foeStrikes;
		foe.CallIn.SkillID = 0;
		foe.CallOnce();
		return foe.CallOut;
	}

	// The hero falls to a sure hit of the level's general.
	static void HeroFalls()
	{
		Hero.Dodge = 0;
		Hero.CurHP = 1;
		NPCPropertyUpdate general = Foe(1003);
		general.m_props.Hit = 1;
		Strike(general, true);
	}

	static UI_DeadDialogPanel DeadDialog { get { return UI_Manager.GetPanel<UI_DeadDialogPanel>(UI_Manager.PanelType.DeadDialogPanel); } }

	[Fact]
	public void AWin_ShowsTheOffersButton_AndAPaidTapBuysTheItem()
	{
		StartLevel1();
		foreach (SheetManager.FoeRushRow row in SheetManager.FoeRush.FindByID_Diff(101, 1))
			for (int n = 0; n < row.foeCount; n++)
				KillFoes(row.foeID);
		Random.seed = 7;
		Do("wait 11");
		ShowItemPanel offer = UI_Manager.GetPanel<UI_LevelSuccessPanel>(UI_Manager.PanelType.LevelSuccessPanel).panel;
		UIButton shown = System.Array.Find(new[] { offer.buyAvatarBtn, offer.buyWingBtn, offer.buyWeaponBtn, offer.oneKeyLevelupBtn, offer.oneKeyStrengthenBtn }, b => b.gameObject.activeInHierarchy);
		ShowItemPanel.ShowItemType offered = offer.ItemStruck.showType;
		int models = 0;
		foreach (GameObject[] slots in new[] { offer.avatars, offer.wings, offer.weapons })
			models += System.Array.FindAll(slots, g => g.activeInHierarchy).Length;
		Assert.Equal(1, models);
		// Each offer button's name, tapped as the player types it, reaches the win screen's offer alone; unpaid, it stays.
		foreach (string name in new[] { "buyAvatarBtn", "buyWingBtn", "buyWeaponBtn", "oneKeyLevelupBtn", "oneKeyStrengthenBtn" }) Do("tap " + name);
		Assert.Equal(offered, offer.ItemStruck.showType);

		AndroidJavaObject.PayAnswer = "1";
		Do("tap " + shown.name);
		AndroidJavaObject.PayAnswer = "0";

		Assert.True(offer.gameObject.activeInHierarchy);
		Assert.NotEqual(offered, offer.ItemStruck.showType);
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void AWinWithAHeroLeftFallen_MissesTheNoneFallenStar()
	{
		BattleManager bm = Enter(team =>
		{
			DataPool.Player.AddNewAvatar(1);
			BattleManager.Instance.EnterDramaBattle(new List<int> { 1, 4 }, 101, BattleManager.CombatFoePointDiff.Easy);
		});
		HeroFalls();
		bm.ChangeBattleAvatar(1);
		Hero.CurHP = Hero.FinalMaxHP;
		foreach (SheetManager.FoeRushRow row in SheetManager.FoeRush.FindByID_Diff(101, 1))
			for (int n = 0; n < row.foeCount; n++)
				KillFoes(row.foeID);
		Do("wait 5");
		Assert.Equal(new List<int> { 1011, 1012 }, DataPool.Player.GetLevelData(101).m_starsID);
	}

	[Fact]
	public void HeroFalls_OpensTheDeathDialog_AndGivingUpOpensTheFailPanel()
	{
		BattleManager bm = StartLevel1();
		HeroFalls();

		Assert.Equal(0, Hero.CurHP);
		Assert.True(bm._IsGamePause);
		Assert.True(DeadDialog.gameObject.activeSelf);
		Assert.Equal("Your hero has fallen. Revive to fight on?", DeadDialog.m_tishi.text);
		Assert.False(DeadDialog.m_vipReliveTime.gameObject.activeInHierarchy);

		Click(DeadDialog.m_noButton);
		Assert.False(bm.Result);
		Assert.True(DataPool.Instance.m_isLastLevelFailed);
		Assert.True(UI_Manager.IsPanelActive(UI_Manager.PanelType.LevelFailPanel));
		Assert.False(DataPool.Player.CheckLevelIsPassed(101));
	}

	// A new player who passed and unlocked the levels before this one enters it from the level map (its tap sets the
	// level's guide), falls, gives up, and takes the fail screen's free try with the given tap.
	static void LoseFromTheMapAndTryFree(int level, string tryTap)
	{
		StartTests.StartGame();
		foreach (string line in new[] { "tap button_GameStart", "wait 6", "tap RandButton", "tap OkButton", "wait 6" }) Do(line);
		for (int id = 101; id < level; id++)
		{
			DataPool.Player.m_passedLevels.Add(new LevelData { m_id = id, m_starsID = new List<int> { id * 10 + 1, id * 10 + 2, id * 10 + 3 } });
			DataPool.Player.EndlessLevelDatas.Add(new EndlessLevelData { m_id = id, m_unlocked = true });
		}
		foreach (string line in new[] { "tap StartFightBtn", "wait 2", "tap RecommendStartFight", "wait 3", "tap item_" + (level - 100) + "/BG", "wait 1",
			"tap startBtn", "wait 1", "tap m_yesButton", "wait 8" }) Do(line);
		HeroFalls();
		foreach (string line in new[] { "wait 1", "tap m_noButton", "wait 2", "tap " + tryTap, "wait 8" }) Do(line);
	}

	[Fact]
	public void LostBossLevelFromTheMap_DuringTheWingGuide_ItsFreeTryFightsWithTheTrialHero()
	{
		LoseFromTheMapAndTryFree(103, "freeTryBtn");

		Assert.Equal(103, BattleManager.Instance.m_curLevelID);
		Assert.Equal(new List<int> { 2 }, DataPool.Player.ChoicePlayAvatarIDs);
		Assert.True(DataPool.Player.GetAvatar(2).isTryAvatar);
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void LostLevel104FromTheMap_TheGuideForcesItsFreeTry_WithItsTrialHero()
	{
		LoseFromTheMapAndTryFree(104, "GuideTrigger");

		Assert.Equal(104, BattleManager.Instance.m_curLevelID);
		Assert.Equal(new List<int> { SheetManager.FoePoint.FindByID(104).flySmokeLocalY }, DataPool.Player.ChoicePlayAvatarIDs);
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void Revive_RestoresHp_AndCountsTheFreeRevive_UpToTheVipLimit()
	{
		BattleManager bm = StartLevel1();
		DataPool.Player.VIPRemainingDay = 1;
		HeroFalls();

		Click(DeadDialog.m_yesButton);
		Assert.Equal(Hero.FinalMaxHP, Hero.CurHP);
		Assert.Equal(1, DataPool.Player.ReliveFreeCount);
		Assert.Equal(1, bm.m_reviveNum);
		Assert.False(bm._IsGamePause);

		// The table's VIPRebornAddCount is 1: a second fall gets no free revive.
		HeroFalls();
		Click(DeadDialog.m_yesButton);
		Assert.Equal(0, Hero.CurHP);
		Assert.Equal(1, bm.m_reviveNum);
	}

	[Fact]
	public void CallAtack_CritAndMiss_FollowTheSeededRolls()
	{
		StartLevel1();
		Hero.FinalAttack = 120; Hero.Hit = 1; Hero.CritHurt = 1.5f; Hero.BonusDamage = 0;
		NPCPropertyUpdate foe = Foe(1001);
		foe.m_props.Defence = 10; foe.m_props.Dodge = 0; foe.m_props.HP = foe.m_props.MaxHP = 100000;

		// The rolls in order: the foe's dodge, the hero's miss, the hero's crit.
		Random.seed = 7;
		float dodgeRoll = Random.value, hitRoll = Random.value, critRoll = Random.value;

		Hero.Crit = critRoll + 0.001f;
		Random.seed = 7;
		CDataOut_Update result = Strike(foe, false);
		// CombatFormula row 1 (Base 1, Coff1 1, Coff2 0): 120 * 120 / (120 + 10) = 110.77, crit x1.5.
		Assert.True(result.IsOngoing);
		Assert.Equal(166, result.Damage);
		Assert.Equal(100000 - 166, foe.m_props.HP);

		Hero.Crit = critRoll;
		Random.seed = 7;
		result = Strike(foe, false);
		Assert.False(result.IsOngoing);
		Assert.Equal(111, result.Damage);

		Hero.Hit = hitRoll;
		Random.seed = 7;
		result = Strike(foe, false);
		Assert.True(result.IsMiss);
		Assert.Equal(0, result.Damage);
		Assert.Equal(100000 - 166 - 111, foe.m_props.HP);
	}

	/// <summary>J29: with no potion left the button's buy prompt pauses the battle; short of diamonds its yes keeps it
	/// open and paused (its no resumes), else it sells five for diamonds and resumes.</summary>
	[Fact]
	public void NoPotion_TheBuyPromptSellsFiveForDiamonds_AndStaysOpenWhenShort()
	{
		BattleManager bm = StartLevel1();
		DataPool.Player.AddHPItem(-(int)DataPool.Player.HPItem, AnalyzeType.RMBBuy);
		DataPool.Player.AddMPItem(-(int)DataPool.Player.MPItem, AnalyzeType.RMBBuy);
		DataPool.Player.AddRMB(-(int)DataPool.Player.RMB, AnalyzeType.Unknow);

		Do("tap HPItemButton");
		Do("tap m_yesButton");
		Assert.NotNull(UI_DialogComplex.Me);
		Assert.True(bm._IsGamePause);
		Do("tap m_noButton");
		Assert.Null(UI_DialogComplex.Me);
		Assert.False(bm._IsGamePause);

		Do("wait 1");
		Do("tap MPItemButton");
		Do("tap m_yesButton");
		Assert.NotNull(UI_DialogComplex.Me);
		DataPool.Player.AddRMB(bm.GetBuyMPItemTake(), AnalyzeType.Unknow);
		Do("tap m_yesButton");
		Assert.Equal(5, (int)DataPool.Player.MPItem);
		Assert.Equal(0, (int)DataPool.Player.RMB);
		Assert.False(bm._IsGamePause);
	}

	[Fact]
	public void KillsGrantExp_AndLevelTheHeroUpInBattle_AndRefillIt()
	{
		StartLevel1();
		AvatarData avatar = DataPool.Player.GetAvatar(4);
		Assert.Equal(1, (int)avatar.Level);

		// A soldier's drop (EnemyProp 1001's Aword row) gives 50 exp; AvatarLevelExp: level 1 needs 100.
		KillFoes(1001);
		Assert.Equal(50, (int)avatar.Exp);
		Hero.CurHP = 1;
		KillFoes(1001);

		// AvatarLevelProp: hero 4 has 1200 HP at level 1, 1400 at 2.
		Assert.Equal(2, (int)avatar.Level);
		Assert.Equal(1400, Hero.FinalMaxHP);
		Assert.Equal(1400, Hero.CurHP);
	}

	[Fact]
	public void TrialHero_FightsAtItsBest_AndIsTakenBackAfter()
	{
		BattleManager bm = Enter(team =>
		{
			BattleManager.Instance.AddTryAvatar(1, true);
			BattleManager.Instance.EnterDramaBattle(new List<int> { 1 }, 101, BattleManager.CombatFoePointDiff.Easy);
		});
		AvatarData trial = DataPool.Player.GetAvatar(1);
		Assert.True(trial.isTryAvatar);
		Assert.Equal(AvatarData.GetMaxLevel(), (int)trial.Level);
		Assert.Equal(DataPool.wingMaxLevel, DataPool.Player.m_wingsLevel[0]);
		Assert.Equal(1, Hero.ID);
		Assert.True(bm.CheckHaveTryAvatar());

		bm.RemoveTryAvatar();
		Assert.Null(DataPool.Player.GetAvatar(1));
		Assert.Equal(0, DataPool.Player.m_wingsLevel[0]);
		Assert.False(bm.CheckHaveTryAvatar());
	}

	[Fact]
	public void PostBattleDrama_TellsItsLines_ThenTheResultShows()
	{
		BattleManager bm = Enter(team => BattleManager.Instance.EnterDramaBattle(team, 102, BattleManager.CombatFoePointDiff.Easy));
		foreach (SheetManager.FoeRushRow row in SheetManager.FoeRush.FindByID_Diff(102, 1))
			for (int n = 0; n < row.foeCount; n++)
				KillFoes(row.foeID);
		Do("wait 6");

		// Level 102 (Easy) has a drama after the win: Drama rows 1 and 2.
		Assert.Equal(1, bm.m_dramaShowState);
		Assert.False(UI_Manager.IsPanelActive(UI_Manager.PanelType.LevelSuccessPanel));
		Assert.Equal("Hold the pass!", GameObject.Find("LblChatContentDes").GetComponent<UILabel>().text);
		Do("tap BtnNextDialog");
		Do("wait 1");
		Assert.Equal("They are fleeing.", GameObject.Find("LblChatContentDes").GetComponent<UILabel>().text);
		Do("tap BtnNextDialog");
		Do("wait 2");
		Assert.True(UI_Manager.IsPanelActive(UI_Manager.PanelType.LevelSuccessPanel));
		Assert.True(DataPool.Player.CheckLevelIsPassed(102));
	}

	[Fact]
	public void SwapHero_PutsTheOtherHeroInPlay_ButNotAFallenOne()
	{
		BattleManager bm = Enter(team =>
		{
			DataPool.Player.AddNewAvatar(1);
			BattleManager.Instance.EnterDramaBattle(new List<int> { 4, 1 }, 101, BattleManager.CombatFoePointDiff.Easy);
		});
		Assert.Equal(4, Hero.ID);
		bm.ChangeBattleAvatar(1);
		Assert.Equal(1, Hero.ID);
		Assert.Equal(1, bm.m_curPlayAvatarID);

		HeroFalls();
		bm.ChangeBattleAvatar(0);
		bm.ChangeBattleAvatar(1);
		Assert.Equal(4, Hero.ID);
	}

	[Fact]
	public void Sim1000_FightsTenThousandTimes_WithoutTellingTheBattle()
	{
		BattleManager bm = StartLevel1();
		BattleSim sim = Object.Instantiate(EngineLoop.Prefab("BattleSim", typeof(BattleSim))).GetComponent<BattleSim>();
		sim.Sim1000One(1001, true);
		Assert.False(bm.GetIsSimCombat1000Time());
		Assert.False(bm.Result);
		Assert.Equal(Hero.FinalMaxHP, Hero.CurHP);
		Assert.Contains("player hit foe", sim.m_log.text);
	}
}
