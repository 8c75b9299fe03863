// Stand-in for the Unity engine: Time, Application, scene loading, Resources, PlayerPrefs, Debug, Screen and Input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        /// <summary>
        /// This is the sum of the steps fed to Advance; Unity's is wall-clock time since startup.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        /// <summary>
        /// No fixed steps run here, so this equals time; Unity's is the time of the latest fixed
        /// step.
        /// </summary>
        public static float fixedTime { get { return time; } }
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount { get; private set; }
        public static float timeSinceLevelLoad { get { return time - s_levelStart; } }
        internal static float s_levelStart;

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            unscaledTime += dt;
            time += deltaTime;
        }
        internal static void Reset()
        {
            timeScale = 1f; deltaTime = unscaledDeltaTime = time = unscaledTime = s_levelStart = 0f; frameCount = 0;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int m_level;
        int m_frames;
        public bool allowSceneActivation = true;
        public bool isDone { get; private set; }
        public float progress { get; private set; }
        public int priority { get; set; }

        internal void Advance()
        {
            // Progress follows a fixed pattern, 0.5 after the first Advance and then 0.9, and the
            // scene loads on the second or a later Advance once activation is allowed; Unity
            // reports real loading progress.
            if (++m_frames < 2) { progress = 0.5f; return; }
            progress = 0.9f;
            if (!allowSceneActivation) return;
            EngineLoop.s_pendingOp = null;
            EngineLoop.LoadScene(m_level);
            progress = 1f;
            isDone = true;
        }
    }

    public static class Application
    {
        static string s_persistent;
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; } = "";
        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get { return false; } }
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static NetworkReachability internetReachability = NetworkReachability.NotReachable;
        public static int targetFrameRate { get; set; }
        public static bool runInBackground { get; set; }
        /// <summary>The game's resources folder: the data that Resources.Load reads.</summary>
        public static string resourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
        /// <summary>
        /// Unity's is read-only; here it comes from GAME_DATA_DIR or a save folder in the working
        /// directory, and setting it makes PlayerPrefs reread its file.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                if (s_persistent == null)
                {
                    s_persistent = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                    if (string.IsNullOrEmpty(s_persistent)) s_persistent = Path.Combine(Directory.GetCurrentDirectory(), "save");
                }
                Directory.CreateDirectory(s_persistent);
                return s_persistent;
            }
            set { s_persistent = value; PlayerPrefs.Reload(); }
        }

        public static void LoadLevel(int index) { EngineLoop.s_pendingLevel = index; }
        /// <summary>
        /// An unknown name is ignored silently; Unity logs an error instead.
        /// </summary>
        public static void LoadLevel(string name) { int i = EngineLoop.SceneIndex(name); if (i >= 0) LoadLevel(i); }
        public static AsyncOperation LoadLevelAsync(int index)
        {
            var op = new AsyncOperation { m_level = index };
            EngineLoop.s_pendingOp = op;
            return op;
        }
        public static AsyncOperation LoadLevelAsync(string name) { return LoadLevelAsync(EngineLoop.SceneIndex(name)); }
        public static void Quit() { EngineLoop.Quit(); }
        /// <summary>
        /// Only logs the address; Unity opens it in a browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    public class TextAsset : Object
    {
        readonly byte[] m_bytes;
        public TextAsset() : this(new byte[0]) { }
        public TextAsset(byte[] bytes) { m_bytes = bytes; }
        public string text { get { return System.Text.Encoding.UTF8.GetString(m_bytes).TrimStart('\uFEFF'); } }
        public byte[] bytes { get { return m_bytes; } }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        /// <summary>A text asset is read from the resources folder; any other asset is a blank placeholder named after the path.</summary>
        public static Object Load(string path, Type type)
        {
            // Unity gives null when nothing is at the path; here null comes for a missing file
            // loaded as TextAsset or for a type with no parameterless constructor, and other
            // misses still give an object cached by type and path.
            Object linked = EngineLoop.GetAsset(path);
            if (linked != null && type.IsInstanceOfType(linked)) return linked;
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                string file = FindFile(path);
                if (file != null) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(path) };
                if (type == typeof(TextAsset)) return null;
            }
            string key = type.FullName + ":" + path;
            if (s_loaded.TryGetValue(key, out Object cached) && cached) return cached;
            Object asset;
            if (type == typeof(Object) || type == typeof(GameObject)) asset = EngineLoop.Prefab(Path.GetFileName(path));
            else if (typeof(Component).IsAssignableFrom(type)) asset = EngineLoop.Prefab(Path.GetFileName(path), type).GetComponent(type);
            else
            {
                try { asset = (Object)Activator.CreateInstance(type, true); }
                catch (MissingMethodException) { return null; }
                asset.name = Path.GetFileName(path);
            }
            s_loaded[key] = asset;
            return asset;
        }
        static string FindFile(string path)
        {
            string full = Path.Combine(Application.resourcesPath, path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            string stem = Path.GetFileName(full);
            return Directory.GetFiles(dir).Where(f => Path.GetFileNameWithoutExtension(f) == stem || Path.GetFileName(f) == stem).OrderBy(f => f).FirstOrDefault();
        }
        public static void UnloadUnusedAssets() { }
        public static void UnloadAsset(Object asset) { }
    }

    /// <summary>Kept in a file under persistentDataPath, so what is saved survives a restart.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_values;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (s_values != null) return s_values;
                s_values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) s_values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                    }
                return s_values;
            }
        }
        internal static void Reload() { s_values = null; }
        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Each change rewrites the whole file; Unity keeps changes in memory until Save or
        /// quitting writes them.
        /// </summary>
        public static void SetString(string key, string value) { Values[key] = value ?? ""; Save(); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
        public static int GetInt(string key, int defaultValue = 0) { return int.TryParse(GetString(key, null), out int v) ? v : defaultValue; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void Save()
        {
            File.WriteAllLines(FilePath, Values.Select(p => Escape(p.Key) + "\t" + Escape(p.Value)));
        }
    }

    public static class Debug
    {
        /// <summary>Where the log goes; the host points it at the console, tests may silence it.</summary>
        public static TextWriter Output = Console.Error;
        public static void Log(object message) { Output?.WriteLine(message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Output?.WriteLine("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Output?.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception) { Output?.WriteLine("Exception: " + exception); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void Break() { }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static bool showCursor { get; set; } = true;
        public static int sleepTimeout { get; set; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306,
        Mouse0 = 323, Mouse1, Mouse2
    }

    /// <summary>What the host feeds: axes, keys and buttons pressed this frame or held, touches and the mouse.</summary>
    public static class Input
    {
        static readonly Dictionary<string, float> s_axes = new Dictionary<string, float>();
        static readonly HashSet<string> s_down = new HashSet<string>();
        static readonly HashSet<string> s_held = new HashSet<string>();
        static readonly HashSet<string> s_up = new HashSet<string>();
        static readonly HashSet<string> s_release = new HashSet<string>();
        static readonly List<Touch> s_touches = new List<Touch>();

        public static Vector3 mousePosition { get; set; }
        public static int touchCount { get { return s_touches.Count; } }
        public static bool anyKey { get { return s_held.Count > 0; } }
        public static bool anyKeyDown { get { return s_down.Count > 0; } }
        public static Touch GetTouch(int index) { return s_touches[index]; }
        public static Touch[] touches { get { return s_touches.ToArray(); } }
        public static bool multiTouchEnabled { get; set; }

        /// <summary>
        /// An axis that was never set reads 0; Unity throws for an axis missing from its input
        /// settings.
        /// </summary>
        public static float GetAxis(string axisName) { return s_axes.TryGetValue(axisName, out float v) ? v : 0f; }
        /// <summary>
        /// This is unsmoothed like GetAxis here; in Unity only GetAxisRaw skips smoothing.
        /// </summary>
        public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
        public static bool GetKey(KeyCode key) { return s_held.Contains(key.ToString()); }
        /// <summary>
        /// Matches the exact text given to Press or Hold, so "Space" works where Unity expects
        /// "space".
        /// </summary>
        public static bool GetKey(string name) { return s_held.Contains(name); }
        public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key.ToString()); }
        public static bool GetKeyDown(string name) { return s_down.Contains(name); }
        public static bool GetKeyUp(KeyCode key) { return s_up.Contains(key.ToString()); }
        /// <summary>
        /// An unknown button gives false; Unity throws for one missing from its input settings.
        /// </summary>
        public static bool GetButton(string buttonName) { return s_held.Contains(buttonName); }
        public static bool GetButtonDown(string buttonName) { return s_down.Contains(buttonName); }
        public static bool GetButtonUp(string buttonName) { return s_up.Contains(buttonName); }
        public static bool GetMouseButton(int button) { return s_held.Contains("Mouse" + button); }
        public static bool GetMouseButtonDown(int button) { return s_down.Contains("Mouse" + button); }
        public static bool GetMouseButtonUp(int button) { return s_up.Contains("Mouse" + button); }

        /// <summary>The host sets an axis (it stays until set again).</summary>
        public static void SetAxis(string axisName, float value) { s_axes[axisName] = value; }
        /// <summary>The host presses a key or button (a KeyCode name, or a button name such as Fire1) for one frame.</summary>
        public static void Press(string name) { s_down.Add(name); s_held.Add(name); s_release.Add(name); }
        /// <summary>The host holds or lets go of a key or button.</summary>
        public static void Hold(string name, bool held)
        {
            if (held) { if (s_held.Add(name)) s_down.Add(name); }
            else if (s_held.Remove(name)) s_up.Add(name);
        }
        public static void SetTouches(params Touch[] touches) { s_touches.Clear(); s_touches.AddRange(touches); }

        internal static void EndFrame()
        {
            s_down.Clear();
            s_up.Clear();
            foreach (string name in s_release) if (s_held.Remove(name)) s_up.Add(name);
            s_release.Clear();
        }
        internal static void Reset() { s_axes.Clear(); s_down.Clear(); s_held.Clear(); s_up.Clear(); s_release.Clear(); s_touches.Clear(); }
    }
}
