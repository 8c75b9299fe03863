using UnityEngine;

public class PreloadSceneData
{
    /// <summary>
    /// Delay defaults to 0 when not given.
    /// </summary>
    public PreloadSceneData(int sceneUIID,string[] waitLoadPath ,bool isBlackWindow ,int Delay = 0)
    {
        SceneUIID = sceneUIID;
        WaitLoadPath = waitLoadPath;
        IsBlackWindow = isBlackWindow;
        this.Delay = Delay;
    }


    public int Delay;
    public int SceneUIID;
    public string[] WaitLoadPath;
    public bool IsBlackWindow;
}
