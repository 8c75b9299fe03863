/*
 * Exercises Xft's colour and vortex affectors, the asset-bundle text loader, ResourceManager's
 * prefab and download queues, DelayTween, the floating wealth icon's tween group, EffectManager
 * and TypeEntityID numbering. Tests start from TestEngine.Fresh or StartTests.StartGame and
 * advance time by frames of 0.25 s or by "wait" script lines, then assert on positions, colours,
 * counts and saved values. DelayedTween and EnableCounter together build a tweened object whose
 * child effect counts each time it is enabled. File-based tests restore the platform and delete
 * the bundle files they write in finally blocks.
 */
using System.IO;
using System.Reflection;
using UnityEngine;
using Xft;
using Xunit;

/// <summary>The remaining classes: Xft's affectors (J60), the asset-bundle loader (J62), the tween helpers.</summary>
public class RemainingTests
{
    // The effect DelayTween restarts: counts its restarts.
    public class EnableCounter : MonoBehaviour
    {
        /// <summary>
        /// Raised on every OnEnable, so each disable-then-enable of the effect adds one.
        /// </summary>
        public int count;
        void OnEnable() { count++; }
    }

    // A tween moving x from 0 to 10 in one second, and a DelayTween on the same object.
    static DelayTween DelayedTween(UITweener.Style style, float delay, float delayTime)
    {
        // The object is deactivated before DelayTween is added and wired to the tween and effect,
        // and activated again once every field is set.
        GameObject go = EngineLoop.SceneObject("Tweened", typeof(TweenPosition));
        TweenPosition tp = go.GetComponent<TweenPosition>();
        tp.to = new Vector3(10f, 0f, 0f);
        tp.style = style;
        tp.delay = delay;
        go.SetActive(false);
        DelayTween d = go.AddComponent<DelayTween>();
        d.Target = tp;
        d.DelayTime = delayTime;
        d.Effect = EngineLoop.Child(go, "Effect", typeof(EnableCounter));
        go.SetActive(true);
        return d;
    }

    static void Do(string line) { Host.Player.Do(line, TextWriter.Null); }

    /// <summary>
    /// Each frame advances 0.25 s. For example, Frames(11) is 2.75 s.
    /// </summary>
    static void Frames(int n) { for (int i = 0; i < n; i++) EngineLoop.Frame(0.25f); }

    [Fact]
    public void J60_AffectorsColourAndMoveAnEffectNode()
    {
        TestEngine.Fresh();
        EffectLayer layer = new EffectLayer { ClientTransform = new GameObject("Client").transform };
        EffectNode node = new EffectNode(layer, 2f);
        node.Position = new Vector3(1f, 0f, 0f);
        // White to red over one second. Halfway, green drops from 1 to 0.5 and red stays at 1.
        ColorAffector colour = new ColorAffector(new[] { Color.white, Color.red }, 1f, COLOR_GRADUAL_TYPE.LOOP, node);
        VortexAffector vortex = new VortexAffector(new GameObject("Vortex").transform, MAGTYPE.Fix, 2f, null, Vector3.up, false, node);

        colour.Update(0.5f);
        vortex.Update(0.5f);
        // The node starts at (1,0,0). With a z velocity of -1, half a second moves it to
        // (1,0,-0.5).
        node.Update(0.5f);

        Assert.Equal(0.5f, node.color.g, 3);
        Assert.Equal(1f, node.color.r, 3);
        // The vortex pushes the node round the up axis: from +x towards -z.
        Assert.Equal(-1f, node.bornVelocity.z, 3);
        Assert.Equal(new Vector3(1f, 0f, -0.5f), node.Position);
    }

    [Fact]
    public void J60_PingPongColoursRunBackAfterTheChangeTime()
    {
        TestEngine.Fresh();
        EffectNode node = new EffectNode(new EffectLayer(), 2f);
        ColorAffector colour = new ColorAffector(new[] { Color.white, Color.red }, 1f, COLOR_GRADUAL_TYPE.PINGPONG, node);

        // Three quarters of the way from white to red leaves green at 0.25.
        colour.Update(0.75f);
        Assert.Equal(0.25f, node.color.g, 3);
        // This brings the total to 1.25 s, past the one-second change time.
        colour.Update(0.5f);
        colour.Update(0f);
        // 0.25 s into the way back: a quarter from red to white.
        Assert.Equal(0.25f, node.color.g, 3);
    }

    [Fact]
    public void J62_GameTextComesFromTheResourcesWhenTheBundleIsAbsent()
    {
        TestEngine.Fresh();
        SGLoadAssetBundle loader = SGLoadAssetBundle.Instance;
        // Text is read after DownLoadResource. A path with no text gives an empty string, not
        // null.
        loader.DownLoadResource();

        Assert.Contains("Wings of Zhao Yun", loader.GetGameTextData("UI/sheetdata/Wings"));
        Assert.Equal(string.Empty, loader.GetGameTextData("UserData/NoSuchText"));
        loader.ReleaseResource();
    }

    [Fact]
    public void DelayTween_RestartsTheLoopWithItsDelayAfterDelayTimeLoops()
    {
        TestEngine.Fresh();
        // A looping tween with a 0.5 s start delay, restarted by DelayTween after two seconds of
        // loops.
        DelayTween d = DelayedTween(UITweener.Style.Loop, 0.5f, 2f);
        TweenPosition tp = (TweenPosition)d.Target;

        // 0.5 s delay, then two loops of a second: the second loop's end restarts the tween.
        Frames(11);
        // The assertions place the restart by 2.75 s: the ping count and the factor are back to
        // zero.
        Assert.Equal(0, tp.m_ping);
        Assert.Equal(0f, tp.tweenFactor);
        Frames(1);
        Assert.Equal(0f, d.transform.localPosition.x);
        Frames(2);
        // Two frames later, 0.25 s after the fresh delay ends, x is 2.5 at 10 units per second.
        Assert.Equal(2.5f, d.transform.localPosition.x, 3);
    }

    [Fact]
    public void DelayTween_ReplaysTheEffectOnEachTurnBack()
    {
        TestEngine.Fresh();
        DelayTween d = DelayedTween(UITweener.Style.PingPong, 0f, 5f);
        EnableCounter effect = d.Effect.GetComponent<EnableCounter>();

        // Five frames are 1.25 s, past the first turn back at 1 s.
        Frames(5);
        Assert.Equal(2, effect.count);
        // The turn forward at the start does not replay it; it counts a loop.
        Frames(4);
        Assert.Equal(2, effect.count);
        Assert.Equal(1, d.Target.m_ping);
    }

    [Fact]
    public void TweenGroup_SetAllDelayHoldsEveryTweenBackAlike()
    {
        // The flying currency icon's public call (nothing in src calls it) on the host's global object.
        StartTests.StartGame();
        // Gold icon with a 0.5 s delay, moving from the origin to x = 10.
        UI_Manager.CreateFloatingWealthIcon("Gold", 0.5f, Vector3.zero, new Vector3(10f, 0f, 0f));
        GameObject icon = GameObject.Find("FloatingWealth(Clone)");

        Do("wait 0.4");
        // At 0.4 s it is still held by the delay. At 1.0 s it is about halfway, and the position
        // and scale tweens share the same factor. By 2.0 s the icon is gone.
        Assert.Equal(0f, icon.transform.localPosition.x);
        Do("wait 0.6");
        Assert.Equal(5f, icon.transform.localPosition.x, 0);
        Assert.Equal(icon.GetComponent<TweenPosition>().tweenFactor, icon.GetComponent<TweenScale>().tweenFactor, 3);
        Do("wait 1");
        Assert.Null(GameObject.Find("FloatingWealth(Clone)"));
    }

    [Fact]
    public void EffectManager_ShowsTheTableEffectUnderTheParentForItsDuration()
    {
        // Effect 1 of EffectProp names Effects/hit; its art carries a particle system of 5 s. Nothing in src shows it yet.
        StartTests.StartGame();
        EffectManager manager = EffectManager.Instance;
        Transform parent = new GameObject("Hero").transform;

        // Two coroutines show effect 1 twice, giving two children. Both are removed once 5.1 s
        // have passed.
        manager.StartCoroutine(manager.ShowEffect(1, parent));
        manager.StartCoroutine(manager.ShowEffect(1, parent));
        EngineLoop.Frame();
        Assert.Equal(2, parent.childCount);
        Assert.Equal(Vector3.zero, parent.GetChild(0).localPosition);
        Do("wait 5.1");
        Assert.Equal(0, parent.childCount);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void TypeEntityID_NumbersGoOnFromThePlayersSavedLastID()
    {
        StartTests.StartGame();
        // Setting the saved ID to "41" and the static counter to -1 makes the next call read the
        // counter from the player. The calls then give 42 and 43, and "43" is written back.
        DataPool.Instance.playerUnit.TypeEntityIDLastID = "41";
        // A new start of the program: the counter is read again from the player.
        typeof(TypeEntityID).GetField("LastID", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, -1);

        Assert.Equal(42, (int)TypeEntityID.CreateInstance());
        Assert.Equal(43, (int)TypeEntityID.CreateInstance());
        Assert.Equal("43", DataPool.Instance.playerUnit.TypeEntityIDLastID);
    }

    [Fact]
    public void J62_QueuedPrefabsLoadFromTheirBundlesOneByOne()
    {
        StartTests.StartGame();
        RuntimePlatform platform = Application.platform;
        Directory.CreateDirectory(Application.streamingAssetsPath);
        string bundle = Path.Combine(Application.streamingAssetsPath, "UI_ShopPanel.assetbundle");
        // An empty bundle file is written, and the platform is forced to LinuxPlayer. Both are
        // undone in finally.
        File.WriteAllText(bundle, "");
        try
        {
            Application.platform = RuntimePlatform.LinuxPlayer;
            ResourceManager manager = GameObject.Find("GlobalObject").GetComponent<ResourceManager>();
            int called = 0;
            manager.LoadPrefab("UI_ShopPanel", () => called++);
            manager.LoadPrefab("UI_ShopPanel", () => called++);
            // Asking twice for the same prefab queues it once. After loading, only one callback
            // has run.
            Assert.Equal(1, manager.loadingPrefabQueueCount);

            Do("wait 0.2");

            Assert.Equal(0, manager.loadingPrefabQueueCount);
            Assert.Equal(1, called);
            Assert.True(manager.CheckHavePrefab("UI_ShopPanel"));
            Assert.Empty(EngineLoop.Errors);
        }
        finally
        {
            Application.platform = platform;
            File.Delete(bundle);
        }
    }

    [Fact]
    public void J62_TheDownloadQueueFetchesEachBundleOnce()
    {
        StartTests.StartGame();
        Directory.CreateDirectory(Application.streamingAssetsPath);
        string bundle = Path.Combine(Application.streamingAssetsPath, "Battle01.assetbundle");
        File.WriteAllText(bundle, "");
        try
        {
            ResourceManager manager = GameObject.Find("GlobalObject").GetComponent<ResourceManager>();
            manager.DownloadAssetBundle("Battle01");
            manager.DownloadAssetBundle("Battle01");
            Assert.Equal(1, manager.downloadQueueCount);
            // The second request for the same bundle is not queued again, and CheckHaveAssetBundle
            // is already true while it waits.
            Assert.True(manager.CheckHaveAssetBundle("Battle01"));

            Do("wait 0.2");

            Assert.Equal(0, manager.downloadQueueCount);
            Assert.Empty(EngineLoop.Errors);
        }
        finally
        {
            File.Delete(bundle);
        }
    }
}
