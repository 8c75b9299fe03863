// The battle rules (issue 6). BattleManager.cs and the panels it opens are still left out of the
// build (see README), so these tests are compiled only once they are in: remove this guard then.
#if BATTLE_RULES_IN_BUILD
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BattleRulesTests
{
	// A player with heroes 1 and 2, the tables loaded, the battle's panels and a level-1 battle
	// entered as the level screen enters it.
	static BattleManager StartLevel1()
	{
		TestEngine.Fresh();
		SheetManager.Instance.ReadAll();
		new GameObject("global").AddComponent<DataPool>();
		DataPool.Player.AddNewAvatar(1);
		BattleManager bm = BattleManager.Instance;
		bm.EnterDramaBattle(new List<int> { 1 }, 1);
		BattleBGInterface.BG_Call_EnterBattleSceneDone();
		return bm;
	}

	static CDataOut_Update Strike(NPCPropertyUpdate foe, bool foeStrikes)
	{
		foe.CallIn.m_Type = CDataIn_Update.CallType.Atack;
		foe.CallIn.ShifterHneck = foeStrikes;
		foe.CallOnce();
		return foe.CallOut;
	}

	static NPCPropertyUpdate Foe(int id)
	{
		NPCPropertyUpdate foe = new NPCPropertyUpdate();
		CDataOut_Init outInit;
		foe.Init(new CDataIn_Init { NPCID = id }, out outInit);
		return foe;
	}

	[Fact]
	public void LevelIsWonWhenItsLastFoeDies_StarsAndPassSaved()
	{
		BattleManager bm = StartLevel1();
		foreach (SheetManager.FoeRushRow row in SheetManager.FoeRush.FindByID_Diff(1, 1))
		{
			for (int n = 0; n < row.conveyV; n++)
			{
				NPCPropertyUpdate foe = Foe(row.foeID);
				PlayerPropertyUpdate.Instance.m_props.m_basicProp.Hit = 1;
				while (foe.m_props.HP > 0)
				{
					Strike(foe, false);
				}
			}
		}
		Assert.True(bm.Result);
		EngineLoop.RunFrames(120);
		Assert.True(DataPool.Player.CheckLevelIsPassed(1));
		LevelData ld = DataPool.Player.GetLevelData(1);
		Assert.Contains(11, ld.m_starsID); // the pass-level star
		Assert.True(UI_Manager.IsPanelActive(UI_Manager.PanelType.LevelSuccessPanel));
	}

	[Fact]
	public void HeroFallsDeathDialogOpens_NoLeadsToFailPath()
	{
		BattleManager bm = StartLevel1();
		CPlayerPropValues hero = PlayerPropertyUpdate.Instance.m_props.m_basicProp;
		hero.Dodge = 0;
		hero.CurHP = 1;
		NPCPropertyUpdate foe = Foe(1003);
		foe.m_props.Hit = 1;
		Strike(foe, true);
		Assert.Equal(0, hero.CurHP);
		Assert.True(UI_Manager.IsPanelActive(UI_Manager.PanelType.DeadDialogPanel));

		UI_Manager.GetPanel<UI_DeadDialogPanel>(UI_Manager.PanelType.DeadDialogPanel).m_noButton.SendMessage("OnClick");
		Assert.False(bm.Result);
		Assert.True(DataPool.Player.m_isLastLevelFailed);
		Assert.True(UI_Manager.IsPanelActive(UI_Manager.PanelType.LevelFailPanel));
	}

	[Fact]
	public void ReviveRestoresHpAndCountsTheFreeRevive()
	{
		BattleManager bm = StartLevel1();
		DataPool.Player.VIPLevel = 1;
		CPlayerPropValues hero = PlayerPropertyUpdate.Instance.m_props.m_basicProp;
		hero.CurHP = 0;
		int free = DataPool.Player.ReliveFreeCount;

		UI_Manager.GetPanel<UI_DeadDialogPanel>(UI_Manager.PanelType.DeadDialogPanel).m_yesButton.SendMessage("OnClick");

		Assert.Equal(hero.FinalMaxHP, hero.CurHP);
		Assert.Equal(free + 1, DataPool.Player.ReliveFreeCount);
		Assert.Equal(1, bm.m_reviveNum);
	}

	[Fact]
	public void CallAtack_CritAndMissUnderASeededRoll()
	{
		StartLevel1();
		CPlayerPropValues hero = PlayerPropertyUpdate.Instance.m_props.m_basicProp;
		hero.FinalAttack = 120; hero.Hit = 1; hero.Crit = 0.5f; hero.CritHurt = 1.5f; hero.BonusDamage = 0;
		NPCPropertyUpdate foe = Foe(1001);
		foe.m_props.Defence = 10; foe.m_props.Dodge = 0; foe.m_props.HP = foe.m_props.MaxHP = 100000;

		// The rolls: the foe's dodge, the hero's miss, the hero's crit.
		Random.seed = 7;
		Random.value.ToString(); Random.value.ToString();
		bool crit = Random.value < 0.5f;
		Random.seed = 7;
		CDataOut_Update result = Strike(foe, false);
		float plain = 120f * 120f / 130f; // CombatFormula row 1: Base 1, Coff1 1, Coff2 0
		Assert.Equal(crit, result.IsOngoing);
		Assert.Equal((int)System.Math.Round(crit ? plain * 1.5f : plain), result.Damage);
		Assert.Equal(100000 - result.Damage, foe.m_props.HP);

		hero.Hit = 0;
		result = Strike(foe, false);
		Assert.True(result.IsMiss);
		Assert.Equal(0, result.Damage);
	}

	[Fact]
	public void Potion_UsedWhenHeld_BuyPromptWhenNoneLeft()
	{
		BattleManager bm = StartLevel1();
		CPlayerPropValues hero = PlayerPropertyUpdate.Instance.m_props.m_basicProp;
		DataPool.Player.AddHPItem(1, AnalyzeType.RMBBuy);
		hero.CurHP = 1;
		Assert.True(bm.UseHPItem());
		Assert.Equal(hero.FinalMaxHP, hero.CurHP);

		hero.CurHP = 1;
		Assert.False(bm.UseHPItem());
		Assert.True(bm._IsGamePause);
		Assert.NotNull(UI_DialogComplex.Me);
		Assert.Equal(1, hero.CurHP);
	}

	[Fact]
	public void EndlessBatchesAreCounted()
	{
		BattleManager bm = StartLevel1();
		BattleBGInterface.BG_CALL_EndlessBattleFinishOneBatch(1200, 1);
		BattleBGInterface.BG_CALL_EndlessBattleFinishOneBatch(2500, 2);
		Assert.Equal(2, bm.EndlessStageRound);
		Assert.Equal(2500, bm.m_nowTotalDmg);
	}
}
#endif
