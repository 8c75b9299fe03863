/*
 * Fills a progress slider over a fixed time, then starts an asynchronous load of the scene named
 * in the static LoadLevelName, which other code sets before this scene runs.
 */
using UnityEngine;

public class LoadScene : MonoBehaviour
{
    private static string loadLevelName = string.Empty;
    public static string LoadLevelName
    {
        get { return loadLevelName; }
        set { loadLevelName = value; }
    }
    public GameObject jindutiao;
    private float progress;
    private float curWork;
    private AsyncOperation asyncLevelLoad;

    private bool bLoaded;
    void Start()
    {
        progress = 0;
        curWork = 0;
        bLoaded = false;
        if (jindutiao == null)
            jindutiao = GameObject.Find("jindutiao");
    }

    void Update()
    {
        if (!bLoaded)
        {
            curWork += Time.deltaTime;
            // At 0.25 per second the bar passes 1 after four seconds; bLoaded makes the load start
            // only once.
            progress = curWork * 0.25f;
            jindutiao.GetComponent<UISlider>().sliderValue = progress;
            if (progress > 1)
            {
                Application.LoadLevelAsync(loadLevelName);
                Debug.Log("LoadLevelName is " + loadLevelName);
                bLoaded = true;
            }
        }
    }
}
