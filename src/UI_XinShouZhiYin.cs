using UnityEngine;
using System.Collections;

public class UI_XinShouZhiYin : MonoBehaviour
{
    public AudioClip mClip;

    // Use this for initialization
    void Start () {
	}

    // Update is called once per frame
    void Update()
    {
    }

    public void OnSurClick()
    {
       // Destroy is deferred to the end of the frame, so the lines below still run.
       Destroy(gameObject);
       // This resumes the game from pause.
       Time.timeScale = 1;
       GameGlobalInfo.mnFirst = 1;

	   NGUITools.PlaySound(mClip);
    }
	
    IEnumerator ClosePanel()
    {
        yield return new WaitForSeconds(1.0f);

        Destroy(gameObject);
    }
}
