using UnityEngine;

public class SceneCreatPlayer : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		// Fades the scene in as soon as it starts.
		SingletonBehaviour<ScreenFadeController>.Instance.FadeScene(false);	//LoadingFadeOut
	}
}
