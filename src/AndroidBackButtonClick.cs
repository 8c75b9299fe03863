/*
 * Turns the Android Escape key into CommonFunc.OnBackBtnClick. It ignores the key while activeF is
 * true or while PointOutScript.m_bCanShowGiftBag is set, and applies a 0.3 s cooldown.
 */
using UnityEngine;

public class AndroidBackButtonClick : MonoBehaviour
{

    private float COUNT = 0.3f;

    public static float lastTime = 0;
	public static bool activeF = false;
	
	// Update is called once per frame
	void Update ()
	{
        if (!activeF)
        {
            // lastTime is the time until which presses are ignored, and 0 means no press yet. For
            // example, a press at 5.0 s sets 5.3, and frames up to 5.3 return here.
            if (lastTime != 0 && (lastTime >= Time.time))
            {
                return;
            }

            if (PointOutScript.m_bCanShowGiftBag)
            {
                return;
            }

		    if (Application.platform == RuntimePlatform.Android)
		    {
		        if (Input.GetKeyDown(KeyCode.Escape))
		        {
		            lastTime = Time.time + COUNT;
		            CommonFunc.OnBackBtnClick();
		        }
		    }
        }
	}

}
