/// <summary>
/// The bridge between BattleManager and the battle scene: the scene (or the 2D battle
/// simulator) calls these, and each hands on to the BattleManager method of that purpose.
/// </summary>
public static class BattleBGInterface
{
	/// <summary>
	/// Asked by the loading screen once the battle's resources are ready: true when the battle is
	/// played in the 3D battle scene, which is then loaded from here (the loading screen waits for
	/// it); false when the 2D battle simulator is in place, and the loading screen loads the scene
	/// itself.
	/// </summary>
	public static bool BG_EnterBattleScene()
	{
		if (SingletonBehaviour<BattleSim>.Instance != null)
		{
			return false;
		}
		PreloadSceneData sceneData = SingletonBehaviour<SceneSwitch>.Instance.preloadSceneData;
		UnityEngine.Application.LoadLevel(sceneData != null ? sceneData.SceneUIID : 5);
		return true;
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
