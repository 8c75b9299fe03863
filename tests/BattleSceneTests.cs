using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The 3D battle: scene 5 as host/ builds it, entered from the main menu through
/// BattleManager.EnterDramaBattle (level 101 with hero 4), run by the frame loop and the player's lines.
/// </summary>
public class BattleSceneTests
{
	static void Do(string line) { Host.Player.Do(line, TextWriter.Null); }

	static void StartBattle(int level = 101, params int[] moreHeroes)
	{
		GameGlobalInfo.mnFirst = 0;
		StartTests.StartGame();
		Random.seed = 7;
		Do("tap button_GameStart");
		Do("wait 6");
		var team = new List<int> { 4 };
		foreach (int hero in moreHeroes)
		{
			DataPool.Player.AddNewAvatar(hero);
			team.Add(hero);
		}
		BattleManager.Instance.EnterDramaBattle(team, level);
		Do("wait 4");
	}

	/// <summary>Level 101's first group waits in front of the start: walking in (W, then forward) meets it.</summary>
	static void EnterBattleAndWalkIn()
	{
		StartBattle();
		Do("key W");
		Do("axis Vertical 1");
		Do("wait 0.5");
		Do("axis Vertical 0");
		Do("wait 0.2");
	}

	/// <summary>Into the battle, past the first-battle tip.</summary>
	static void EnterBattle()
	{
		EnterBattleAndWalkIn();
		Do("tap Button_ZhiYinOK");
		Do("wait 0.5");
	}

	static List<EnemyData> Enemies()
	{
		var list = new List<EnemyData>();
		foreach (EnemyData e in GameGlobalInfo.m_EnemyMgrFunc.m_EnemysArray) list.Add(e);
		return list;
	}

	static int HeroHP { get { return PlayerPropertyUpdate.Instance.m_props.m_basicProp.CurHP; } }

	/// <summary>Sends every other living enemy away and puts this one a step in front of the hero.</summary>
	static void Face(EnemyData target)
	{
		foreach (EnemyData e in Enemies())
			if (e != target && e.GetHPValue() > 0) e.m_Transform.position = new Vector3(60, 0, 60);
		Transform hero = GameGlobalInfo.character_topos;
		target.m_Transform.position = hero.position + hero.forward * 1.5f;
	}

	/// <summary>Attacks the enemy until it falls, with the pad's attack button (J03) as the player does.</summary>
	static void Kill(EnemyData target)
	{
		for (int i = 0; i < 10 && target.GetHPValue() > 0; i++)
		{
			Face(target);
			Do("key J03");
			Do("wait 1.2");
		}
	}

	[Fact]
	public void EnterBattle_LoadsTheBattleSceneWithTheTeam()
	{
		EnterBattle();

		Assert.Equal(5, Application.loadedLevel);
		Assert.NotNull(Object.FindObjectOfType<StartInit>());
		Assert.Same(GameGlobalInfo.character_script, GameObject.Find("PlayerControl").GetComponent<PlayerMoveController_Actions>());
		Assert.Equal(4, GameGlobalInfo.m_UIpanel_Fighting.AvatarIDs[0]);
		Assert.Equal(HeroHP + "/" + HeroHP, GameGlobalInfo.m_UIpanel_Fighting.m_HPLabel.text);
	}

	[Fact]
	public void Wave_TheTableFirstGroupSpawnsWhenTheHeroWalksIn()
	{
		StartBattle();
		Do("wait 1");
		Assert.Empty(Enemies());

		EnterBattle();
		List<EnemyData> enemies = Enemies();
		Assert.Equal(4, enemies.Count);
		Assert.All(enemies, e => Assert.Equal("bubing", e.m_Object.name));
		Assert.All(enemies, e => Assert.Equal(e.m_npcPropertyUpdate.m_props.MaxHP, e.GetHPValue()));
		Assert.Equal(SheetManager.EnemyProp.FindByID(1001).BaseHP, enemies[0].GetHPValue());
	}

	[Fact]
	public void FirstBattleTip_PausesTheBattleUntilTapped()
	{
		EnterBattleAndWalkIn();
		Assert.NotNull(GameObject.Find("Panel_xinshouzhiyin"));
		Assert.True(Time.timeScale < 0.01f);

		Do("tap Button_ZhiYinOK");
		Do("wait 0.5");

		Assert.Null(GameObject.Find("Panel_xinshouzhiyin"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1, GameGlobalInfo.mnFirst);
	}

	[Fact]
	public void Axis_MovesTheHeroAndTheCameraFollows()
	{
		EnterBattle();
		Vector3 start = GameGlobalInfo.character_topos.position;
		Vector3 camera = GameObject.Find("MainCamera").transform.position;

		Do("axis Horizontal 1");
		Do("wait 1");
		Do("axis Horizontal 0");

		Vector3 moved = GameGlobalInfo.character_topos.position - start;
		Assert.True(moved.x > 3f);
		Assert.Equal(camera.x + moved.x, GameObject.Find("MainCamera").transform.position.x, 1);
	}

	[Fact]
	public void AttackButton_HitsTheEnemyInFront_AndItsHeadBarShowsItsHP()
	{
		EnterBattle();
		EnemyData target = Enemies()[0];
		EnemyData other = Enemies()[1];
		Face(target);
		int full = target.GetHPValue();

		Do("tap AttackButton");
		Do("wait 0.6");

		Assert.True(target.GetHPValue() < full);
		Assert.Equal(target.GetHPValue(), (int)target.m_UI_ProgressBar.view_length);
		Assert.Equal(full, other.GetHPValue());
		Assert.True(GameGlobalInfo.m_UIpanel_Fighting.HitCount > 0);
	}

	/// <summary>J23: the skill keys (J04, J05, J02, J06) enter AttackSkill01 to 04, whose rows in the hero's event table
	/// hit the enemy in front; the first skill's hit also stops the hero's animation a moment (hit-stop).</summary>
	[Fact]
	public void SkillKeys_HitTheEnemyInFront_AndTheFirstSkillsHitStopsTheHero()
	{
		EnterBattle();
		Animator hero = GameGlobalInfo.character_topos.GetComponent<Animator>();
		bool stopped = false;
		foreach (string key in new[] { "J04", "J05", "J02", "J06" })
		{
			EnemyData target = Enemies().Find(e => e.GetHPValue() > 0);
			Face(target);
			int hp = target.GetHPValue();
			Do("key " + key);
			for (int i = 0; i < 40; i++)
			{
				EngineLoop.Frame();
				stopped |= key == "J04" && hero.speed == 0;
			}
			Assert.True(target.GetHPValue() < hp, key);
		}
		Assert.True(stopped);
	}

	[Fact]
	public void HeroHead_SwapsToThatHeroOfTheTeam()
	{
		StartBattle(101, 1);

		Do("tap HeroHead1");
		Do("wait 0.5");

		Assert.Equal(1, GameGlobalInfo.g_PlayerSelectIndex);
		Assert.Equal(1, PlayerPropertyUpdate.Instance.m_props.m_basicProp.ID);
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void HPItemButton_UsesAPotionAndFillsTheHerosHP()
	{
		EnterBattle();
		DataPool.Player.AddHPItem(1, AnalyzeType.Unknow);
		CPlayerPropValues hero = PlayerPropertyUpdate.Instance.m_props.m_basicProp;
		hero.CurHP = 1;

		Do("tap HPItemButton");

		Assert.Equal(hero.FinalMaxHP, hero.CurHP);
		Assert.Equal(0, (int)DataPool.Player.HPItem);
	}

	[Fact]
	public void SkillButton_SpendsMpAndRunsTheSkill()
	{
		EnterBattle();
		Face(Enemies()[0]);
		CPlayerPropValues hero = PlayerPropertyUpdate.Instance.m_props.m_basicProp;
		int mp = hero.CurMP, hp = Enemies()[0].GetHPValue();

		Do("tap SkillButton0");
		Do("wait 1");

		// The MP is spent as the hero's skill state begins; its hits come from the hero's event table.
		Assert.Equal(mp - SheetManager.SkillMPCost.FindBySkillID_AvatarLevel(13, hero.Level).MPCost, hero.CurMP);
		Assert.True(Enemies()[0].GetHPValue() < hp);
	}

	[Fact]
	public void SkillThenAttacks_KillTheFirstGroup_AndTheNextComes()
	{
		// The skill's hit-stop freezes the hero on its event's time; the event must not fire again each frame.
		EnterBattle();
		Do("tap SkillButton0");
		for (int i = 0; i < 20; i++) { Do("tap AttackButton"); Do("wait 0.4"); }

		Assert.Equal(6, Enemies().Count);
	}

	[Fact]
	public void DamageNumber_IsDrawnAfterTheHit_AndGoneSecondsLater()
	{
		EnterBattle();
		Face(Enemies()[0]);
		Do("tap AttackButton");
		Do("wait 0.6");
		var shown = new StringWriter();
		Host.Player.Do("screen", shown);
		Do("wait 3");
		var later = new StringWriter();
		Host.Player.Do("screen", later);

		Assert.Contains("Main Camera {", shown.ToString());
		Assert.DoesNotContain("Main Camera {", later.ToString());
	}

	[Fact]
	public void CriticalHitText_HasAGlyphForEachCharacterInTheFont()
	{
		EnterBattle();
		var glyphs = (MYGUIImageNode[])typeof(MyGUIGL).GetField("m_MYCharArray", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(GameGlobalInfo.m_MyGUIGL);
		foreach (int damage in new[] { -75, 0 })
			Assert.All(GameGlobalInfo.m_MyGUIGL.AddCriText(damage, Vector3.zero, 1, 1, 1, 3).m_String, c => Assert.NotNull(glyphs[c]));
	}

	[Fact]
	public void EnemyNearTheHero_ChasesAndAttacksHim_AlsoBackFromOutOfSight()
	{
		EnterBattle();
		int hp = HeroHP;
		EnemyData enemy = Enemies()[0];
		Face(enemy);
		Transform hero = GameGlobalInfo.character_topos;
		enemy.m_Transform.position = hero.position + hero.forward * 600f;
		Do("wait 1");
		Assert.False(enemy.m_Object.activeSelf);
		enemy.m_Transform.position = hero.position + hero.forward * 6f;

		Do("wait 5");

		Assert.True(Vector3.Distance(enemy.m_Transform.position, hero.position) < 3f);
		Assert.True(HeroHP < hp);
		Assert.Equal(HeroHP + "/" + hp, GameGlobalInfo.m_UIpanel_Fighting.m_HPLabel.text);
	}

	[Fact]
	public void KilledEnemy_DropFliesToTheHeroAndIsGranted()
	{
		EnterBattle();
		int wealth = (int)DataPool.Player.RMB + (int)DataPool.Player.Money;
		EnemyData target = Enemies()[0];
		Kill(target);
		int landed = wealth;
		for (int i = 0; i < 3; i++)
		{
			Do("wait 1");
			landed = (int)DataPool.Player.RMB + (int)DataPool.Player.Money;
		}

		Assert.True(landed > wealth);
		Assert.Contains("+", GameGlobalInfo.m_UIpanel_Fighting.m_RewardTipLabel.text);
	}

	[Fact]
	public void KillingTheLastFoe_WinsTheLevel_WithItsStars_AndSavesItAsPassed()
	{
		EnterBattle();
		int diamonds = (int)DataPool.Player.RMB;
		int gold = (int)DataPool.Player.Money;
		for (int round = 0; round < 2; round++)
		{
			Assert.False(BattleManager.Instance.Result);
			foreach (EnemyData e in Enemies()) Kill(e);
			Do("wait 1");
		}

		Assert.All(Enemies(), e => Assert.Equal(0, e.GetHPValue()));
		Assert.True(BattleManager.Instance.Result);
		// The result follows a second (of the finishing slow motion) later.
		Do("wait 5");
		Assert.True(UI_Manager.IsPanelActive(UI_Manager.PanelType.LevelSuccessPanel));
		// Level 101's rules: passed (1011), within 300 s (1012), no hero fallen (1013).
		Assert.Equal(new List<int> { 1011, 1012, 1013 }, DataPool.Player.GetLevelData(101).m_starsID);
		// The first clear's drop (FirstDropItems: Aword 1, 100 diamonds).
		Assert.True((int)DataPool.Player.RMB >= diamonds + 100);
		string saved = PlayerPrefs.GetString("Player").Replace('|', '"').Replace('@', ':');
		Assert.True(LitJson.JsonMapper.ToObject<PlayerUnit>(saved).CheckLevelIsPassed(101));

		// The stars and rewards are revealed, then the way on: next level or the main menu.
		Do("wait 6");
		UI_LevelSuccessPanel success = UI_Manager.GetPanel<UI_LevelSuccessPanel>(UI_Manager.PanelType.LevelSuccessPanel);
		Assert.True(success.stars[2].isUnlocked);
		Assert.True(success.nextLevelBtn.gameObject.activeSelf);
		// The level's reward as its detail shows it (FoePoint 101: 100 gold).
		Assert.True((int)DataPool.Player.Money >= gold + 100);
		Do("tap mainMenuBtn");
		Do("wait 6");
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void DeadEnemy_IsReportedToTheRefreshTableOnce()
	{
		EnterBattle();
		StartInit scene = Object.FindObjectOfType<StartInit>();
		EnemyData target = Enemies()[0];
		Kill(target);
		Do("wait 1");

		Assert.Equal(0f, target.m_Animator.speed);
		Assert.Equal(3, scene.m_BattleSceneNPCRefreshTable.GetRefreshedNpcGroup(0).m_count);
		Assert.True(target.m_DestroyTimer1 > 0);
	}

	[Fact]
	public void Boss_AtHalfHP_EntersItsRagePhase()
	{
		// The boss level 103 plays its wave table (changjing02_1b): manjiangkui, the level's general (1003), from the start.
		StartBattle(103);
		EnemyData boss = Enemies()[0];
		Assert.Equal("manjiangkui", boss.m_Object.name);
		Assert.Equal(101, boss.m_npcAI.out_npc.NpcId);

		// The hero's strikes, as EnemyMgr deals them, until half its HP is gone.
		NPCPropertyUpdate props = boss.m_npcPropertyUpdate;
		for (int i = 0; i < 500 && props.m_props.HP * 2 > props.m_props.MaxHP; i++)
		{
			props.CallIn.m_Type = CDataIn_Update.CallType.Atack;
			props.CallIn.ShifterHneck = false;
			props.CallOnce();
		}
		bool rage = false;
		for (int i = 0; i < 30 && !rage; i++)
		{
			EngineLoop.Frame();
			rage = boss.m_npcAI.out_aiStatus.npcState == NPCAIState.PlayAction;
		}

		Assert.True(props.m_props.HP > 0);
		Assert.True(rage);
		Assert.True(boss.m_Animator.GetCurrentAnimatorStateInfo(0).IsName("RageAction01"));
	}

	[Fact]
	public void AnimationEvent_FiresOnceWhenItsStatePassesItsTime_AndAgainOnTheNextLoop()
	{
		var mgr = new AnimatorEventMgr();
		var hit = new AnimatorEventData();
		hit.m_StateName = "Attack01";
		hit.m_FrameSec = 0.3f;
		hit.m_id = 1000001;
		mgr.AddEvent(hit);
		mgr.SortEvent();
		int state = Animator.StringToHash("Base Layer.Attack01");
		var current = new AnimatorEventState(0, 0.0f);
		var next = new AnimatorEventState(0, 0.0f);

		Assert.Equal(0, mgr.EventUpdate(state, 0.2f, 0, 0, current, next));
		Assert.Equal(1, mgr.EventUpdate(state, 0.4f, 0, 0, current, next));
		Assert.Equal(1000001, mgr.m_OutEventValues[0].m_id);
		Assert.Equal(0, mgr.EventUpdate(state, 0.9f, 0, 0, current, next));
		Assert.Equal(1, mgr.EventUpdate(state, 1.35f, 0, 0, current, next));
	}
}
