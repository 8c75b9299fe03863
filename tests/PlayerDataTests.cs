using UnityEngine;
using Xunit;

/// <summary>
/// J3 the player's progress: made or read back at start (RPCCall.rpcEnterGame), kept by DataPool's
/// repeating save and the save on quit; stamina growing back (DataPool.Update); a hero's level (AvatarData.AddExp).
/// </summary>
public class PlayerDataTests
{
	[Fact]
	public void ProgressSavedInOneRunIsReadBackInTheNext()
	{
		StartTests.StartGame();
		int gold = DataPool.Player.Money;
		int diamonds = DataPool.Player.RMB;
		DataPool.Player.AddMoney(500, AnalyzeType.Unknow);
		DataPool.Player.AddRMB(30, AnalyzeType.Unknow);
		DataPool.Player.AddNewAvatar(4);
		DataPool.Player.AddNewAvatar(2);
		// Saved as an older version with the guide under way: each upgrade step after it runs on it.
		DataPool.Player.DataVersion = 2;
		DataPool.Player.GuideGroupStep = 5;
		EngineLoop.Run(7f);

		// The next run of the game: the same save folder, nothing else kept.
		StartTests.StartGame(Application.persistentDataPath);
		Assert.Equal(gold + 500, (int)DataPool.Player.Money);
		Assert.Equal(diamonds + 30, (int)DataPool.Player.RMB);
		Assert.True(DataPool.Player.ContainAvatar(2));
		Assert.Equal(4, DataPool.Player.MajorAvatarID);
		Assert.Equal(10, DataPool.Player.GuideGroupStep);
		Assert.Empty(EngineLoop.Errors);
	}

	/// <summary>J3: entering the game checks the save once more (PlayerUnit.EnterGameDone): a hero saved with fewer
	/// skills than SkillProp names gets the table's list; a player past the shipped guide groups (CheckSkip moves a
	/// player of group 1 who owns hero 2 on to group 2) enters, and group 2's row ends the guide.</summary>
	[Fact]
	public void EnteringTheGame_RebuildsASavedHerosSkillsFromTheTable()
	{
		StartTests.StartGame();
		DataPool.Player.AddNewAvatar(4);
		DataPool.Player.GetAvatar(4).SkillDatas.AddRange(new[] { new SkillData(13), new SkillData(14), new SkillData(15) });
		DataPool.Player.m_passedLevels.Add(new LevelData { m_id = 101 });
		DataPool.Player.GuideGroupStep = 2;
		EngineLoop.Quit();

		StartTests.StartGame(Application.persistentDataPath);
		Host.Player.Do("tap button_GameStart", System.IO.TextWriter.Null);
		Host.Player.Do("wait 6", System.IO.TextWriter.Null);

		Assert.Equal(SheetManager.SkillProp.FindByAvatarID(4).Count, DataPool.Player.GetAvatar(4).SkillDatas.Count);
		Assert.False(GuideManager.isGuideOn);
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void TheSaveOnQuitKeepsWhatTheRepeatingSaveHasNotYetWritten()
	{
		StartTests.StartGame();
		int gold = DataPool.Player.Money;
		EngineLoop.Run(0.5f);
		DataPool.Player.AddMoney(123, AnalyzeType.Unknow);
		EngineLoop.Quit();

		// The next run of the game: the same save folder, nothing else kept.
		StartTests.StartGame(Application.persistentDataPath);
		Assert.Equal(gold + 123, (int)DataPool.Player.Money);
	}

	[Fact]
	public void SpendingMoreGoldThanThePlayerHasIsRefused()
	{
		StartTests.StartGame();
		int gold = DataPool.Player.Money;

		bool spent = DataPool.Player.AddWealth(new WealthData(WealthData.Type.Gold, -(gold + 1), 0), AnalyzeType.BuyItem);

		Assert.False(spent);
		Assert.Equal(gold, (int)DataPool.Player.Money);
		Assert.True(DataPool.Player.AddWealth(new WealthData(WealthData.Type.Gold, -gold, 0), AnalyzeType.BuyItem));
		Assert.Equal(0, (int)DataPool.Player.Money);
	}

	[Fact]
	public void StaminaStopsGrowingAtItsMaximum()
	{
		StartTests.StartGame();
		DataPool pool = DataPool.Instance;
		DataPool.Player.AddPower(-1, AnalyzeType.Unknow);
		DataPool.Player.LastAutoAddPowerTime = pool.GetNowTime() - 10 * pool.PowerAutoAddEspSecond;
		EngineLoop.Run(3f);
		Assert.Equal(pool.PowerMax, (int)DataPool.Player.Power);
	}

	[Fact]
	public void ExperienceStopsAtTheLastLevelOfTheTable()
	{
		StartTests.StartGame();
		DataPool.Player.AddNewAvatar(4);
		AvatarData hero = DataPool.Player.GetAvatar(4);

		Assert.True(hero.AddExp(1000000, AnalyzeType.RMBBuy));
		Assert.Equal(AvatarData.GetMaxLevel(), (int)hero.Level);
		Assert.Equal(0, (int)hero.Exp);
		Assert.False(hero.AddExp(100, AnalyzeType.RMBBuy));
	}
}
