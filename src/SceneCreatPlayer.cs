using UnityEngine;

public class SceneCreatPlayer : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		// Fades the scene in as soon as it starts.
		SingletonBehaviour<ScreenFadeController>.Instance.FadeScene(false);	//LoadingFadeOut
		// A new player names the hero here before the main menu.
		UI_Manager.ChangePanel(UI_Manager.PanelType.InputPlayerNamePanel);
	}
}
