/// <summary>
/// The scene a screen change comes from, as UI_Manager.ConvertSceneType reads it (scene index).
/// NONE is the welcome scene, where no screen of the menu is open yet.
/// </summary>
public enum SceneType
{
	NONE = 0,
}
