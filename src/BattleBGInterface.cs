/// <summary>
/// The bridge between BattleManager and the battle scene: the scene (or the 2D battle
/// simulator) calls these, and each hands on to the BattleManager method of that purpose.
/// </summary>
public static class BattleBGInterface
{
	/// <summary>
	/// Asks whether the battle is played in the 3D battle scene (true) or in the 2D battle
	/// simulator (false). The 3D scene is used whenever its root (StartInit) is present.
	/// </summary>
	public static bool BG_EnterBattleScene()
	{
		return UnityEngine.Object.FindObjectOfType<StartInit>() != null || SingletonBehaviour<BattleSim>.Instance == null;
	}

	/// <summary>
	/// The scene has finished loading: the battle clock starts from here.
	/// </summary>
	public static void BG_Call_EnterBattleSceneDone()
	{
		BattleManager.Instance.GetEspTimeLastCall();
	}

	public static bool BG_CALL_CheckHaveTryAvatar()
	{
		return BattleManager.Instance.CheckHaveTryAvatar();
	}

	public static void BG_CALL_UnlockSkillPopup(CPlayerPropValues propValue, int skillIndex)
	{
		BattleManager.Instance.BuySkillPopup(propValue, skillIndex);
	}

	public static void BG_CALL_UnlockAvatarPopup()
	{
		BattleManager.Instance.BuyAvatarPopup();
	}

	/// <summary>
	/// One endless batch is cleared: dmg is the running total the scene counts (the time or
	/// the points of the batch), round the number of the batch just finished.
	/// </summary>
	public static void BG_CALL_EndlessBattleFinishOneBatch(int dmg, int round)
	{
		BattleManager.Instance.EndlessStageRound = round;
		BattleManager.Instance.EndlessBattleFinishOneBatch(dmg);
	}

	public static void BG_CALL_EndlessBattleFinishAllBatch()
	{
		BattleManager.Instance.EndlessBattleFinishAllBatch();
	}

	public static void BG_CALL_EndlessBattleTimesUp()
	{
		BattleManager.Instance.EndlessBattleTimesUp();
	}
}
