/// <summary>
/// 场景编号: the index of each scene in the build list, as SceneSwitch loads it.
/// </summary>
public enum GameScene
{
	CREATE_PLAYER = 2,
	MAIN_CITY = 4,
}
