/*
 * Starts the scene fade through ScreenFadeController. Within Start itself it shows the animation
 * object, then hides it again and activates the input object.
 */
using UnityEngine;
using System.Collections;

public class SceneBeginAnimation : MonoBehaviour {

	public GameObject m_goAni;
	public GameObject m_goInput;

	// Use this for initialization
	void Start () {
		m_goAni.SetActive(true);
		m_goInput.SetActive(false);
		SingletonBehaviour<ScreenFadeController>.Instance.FadeScene(false);

		FirstEnterGameDone();
	}

	IEnumerator FirstEnterGame()
	{
		yield return new WaitForSeconds(9.2f);
		FirstEnterGameDone();
	}

	void FirstEnterGameDone()
	{
		m_goAni.SetActive(false);
		m_goInput.SetActive(true);
	}
}
