using UnityEngine;

public class PreloadSceneData
{
    /// <summary>
    /// Delay defaults to 0 when not given; so do the resources (none) and the black window (off).
    /// </summary>
    public PreloadSceneData(int sceneUIID,string[] waitLoadPath = null,bool isBlackWindow = false,int Delay = 0)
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

    /// <summary>
    /// Scene 5 is the battle scene.
    /// </summary>
    public bool isBattleScene { get { return SceneUIID == 5; } }
}
