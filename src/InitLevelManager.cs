/*
 * Shows a splash image centred on a black screen while the next scene in build order loads. The
 * object survives that load, and the load callback then stops the drawing.
 */
using UnityEngine;

public class InitLevelManager : MonoBehaviour {
    public Texture2D splash;
    Texture2D tex=null;
    bool bFirstLevel = true;
	// Use this for initialization
	void Start () {
   tex = new Texture2D(2, 2);
   tex.SetPixels(new Color[] { Color.black, Color.black, Color.black, Color.black });
   tex.Apply();
        
        DontDestroyOnLoad(gameObject);
        Application.LoadLevel(Application.loadedLevel + 1);
	}
	 void OnLevelWasLoaded(int level)
    {
        bFirstLevel = false;
    }
    void OnGUI()
    {
        if (!bFirstLevel)
            return;
        float splashWidth=splash.width;
        float splashHeight=splash.height;

        // Only the width is fitted: a 1600×900 splash on an 800-wide screen scales by 0.5 to
        // 800×450, and a tall image is never shrunk.
        if(splashWidth>Screen.width)
        {
            float scale=Screen.width/(float)splashWidth;
            splashWidth*=scale;
            splashHeight*=scale;		
        }
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), tex);
        GUI.DrawTexture(new Rect((Screen.width - splashWidth) * 0.5f, (Screen.height - splashHeight) * 0.5f, splashWidth, splashHeight), splash);
    }
}
