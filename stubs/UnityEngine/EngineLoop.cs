// Stand-in for the Unity engine: the frame loop, the scene table and the asset links that the host (the engine's part) drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal sealed class Invocation
        {
            public readonly string Method; public float At; public readonly float Repeat;
            public Invocation(string method, float at, float repeat) { Method = method; At = at; Repeat = repeat; }
        }
        internal enum Phase { Start, Frame, EndOfFrame, Fixed }

        static readonly List<GameObject> s_objects = new List<GameObject>();
        static readonly List<Component> s_tracked = new List<Component>();
        static readonly HashSet<Component> s_trackedSet = new HashSet<Component>();
        static readonly List<Object> s_destroyQueue = new List<Object>();
        static readonly List<KeyValuePair<Object, float>> s_destroyLater = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string, int), MethodInfo> s_methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly Dictionary<string, Object> s_assets = new Dictionary<string, Object>();
        static List<GameObject> s_sceneBuild;

        /// <summary>The scenes of the build: index, name and the code that makes the scene's root objects.</summary>
        public static readonly Dictionary<int, KeyValuePair<string, Action>> Scenes = new Dictionary<int, KeyValuePair<string, Action>>();
        /// <summary>Every exception a script threw (the engine logs it and goes on).</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        public static bool QuitRequested { get; internal set; }
        public static float FrameTime = 1f / 30f;

        internal static int s_pendingLevel = -1;
        internal static AsyncOperation s_pendingOp;

        internal static void Register(GameObject go) { s_objects.Add(go); }
        internal static void Unregister(GameObject go) { s_objects.Remove(go); }
        internal static IEnumerable<GameObject> LiveObjects() { return s_objects.Where(g => !g.m_destroyed && !g.Asleep).ToArray(); }
        internal static void Track(Component c) { if (s_trackedSet.Add(c)) s_tracked.Add(c); }
        internal static void QueueDestroy(Object o) { if (!s_destroyQueue.Contains(o)) s_destroyQueue.Add(o); }
        internal static void DestroyLater(Object o, float t) { s_destroyLater.Add(new KeyValuePair<Object, float>(o, Time.time + t)); }

        /// <summary>Forgets every object, scene and asset link: a new start of the engine (tests use it).</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_objects.ToArray()) if (!go.m_destroyed && go.transform.parent == null) go.DestroyNow();
            s_objects.Clear(); s_tracked.Clear(); s_trackedSet.Clear(); s_destroyQueue.Clear(); s_destroyLater.Clear();
            s_assets.Clear(); Scenes.Clear(); Errors.Clear();
            QuitRequested = false; s_pendingLevel = -1; s_pendingOp = null;
            Application.loadedLevel = 0;
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Reload();
        }

        /// <summary>An asset that Resources.Load(path) answers (the project's prefabs, as the editor's asset database would).</summary>
        public static void SetAsset(string path, Object asset) { s_assets[path] = asset; }
        internal static Object GetAsset(string path) { return s_assets.TryGetValue(path, out Object o) && o ? o : null; }

        /// <summary>A prefab (an asset: its scripts do not run) with these components; null links are filled with blank objects.</summary>
        public static GameObject Prefab(string name, params Type[] components)
        {
            var go = new GameObject(name, true);
            foreach (Type t in components) go.AddComponentAsleep(t);
            FillLinks(go, 0);
            return go;
        }
        /// <summary>A root object of the scene being built; it wakes when the whole scene is made.</summary>
        public static GameObject SceneObject(string name, params Type[] components)
        {
            GameObject go = Prefab(name, components);
            if (s_sceneBuild != null) s_sceneBuild.Add(go);
            else { go.m_prefab = false; go.RefreshActive(); }
            return go;
        }
        /// <summary>A child object with these components under a prefab or scene object.</summary>
        public static GameObject Child(GameObject parent, string name, params Type[] components)
        {
            var go = new GameObject(name, true);
            foreach (Type t in components) go.AddComponentAsleep(t);
            FillLinks(go, 0);
            go.transform.SetParent(parent.transform, false);
            go.m_prefab = false;
            go.RefreshActive();
            return go;
        }

        static void FillLinks(GameObject go, int depth)
        {
            foreach (Component c in go.m_components.ToArray())
            {
                if (c is Transform) continue;
                foreach (FieldInfo f in Cloner.SerializedFields(c.GetType()))
                {
                    if (f.GetValue(c) != null) continue;
                    Type ft = f.FieldType;
                    if (ft == typeof(string)) f.SetValue(c, "");
                    else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
                    else if ((ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft)) && depth < 3 && !ft.IsAbstract)
                    {
                        var blank = new GameObject(f.Name, true);
                        blank.transform.SetParent(go.transform, false);
                        blank.m_prefab = false;
                        if (ft != typeof(GameObject) && ft != typeof(Transform)) blank.AddComponentAsleep(ft);
                        FillLinks(blank, depth + 1);
                        f.SetValue(c, ft == typeof(GameObject) ? (object)blank : blank.GetComponent(ft));
                    }
                    else if (!ft.IsValueType && !ft.IsAbstract && ft.IsSerializable && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft) && !typeof(IEnumerable).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
                        f.SetValue(c, Activator.CreateInstance(ft));
                }
            }
        }

        /// <summary>Loads a scene as the engine does: every object not kept is destroyed, then the scene's objects are made and woken.</summary>
        internal static void LoadScene(int index)
        {
            if (!Scenes.TryGetValue(index, out var scene)) { Debug.LogError("Level " + index + " is not in the build"); return; }
            foreach (GameObject go in s_objects.ToArray())
                if (!go.m_destroyed && go.transform.parent == null && !go.m_keepOnLoad && !go.Asleep) go.DestroyNow();
            Application.loadedLevel = index;
            Application.loadedLevelName = scene.Key;
            Time.s_levelStart = Time.time;
            s_sceneBuild = new List<GameObject>();
            try { scene.Value(); }
            finally
            {
                List<GameObject> made = s_sceneBuild;
                s_sceneBuild = null;
                foreach (GameObject go in made) go.m_prefab = false;
                foreach (GameObject go in made) go.RefreshActive();
            }
            foreach (Component c in RunningComponents()) Call(c, "OnLevelWasLoaded", index);
        }

        internal static int SceneIndex(string name)
        {
            foreach (var pair in Scenes) if (pair.Value.Key == name) return pair.Key;
            Debug.LogError("Level '" + name + "' is not in the build");
            return -1;
        }

        static Component[] RunningComponents() { return s_tracked.Where(c => c.Running && c.gameObject.m_live).ToArray(); }

        /// <summary>Runs one frame: FixedUpdate, Start, Update, Invoke, coroutines, LateUpdate, OnPostRender, end of frame, destruction, level loads.</summary>
        public static void Frame() { Frame(FrameTime); }
        public static void Frame(float dt)
        {
            Time.Advance(dt);
            s_tracked.RemoveAll(c => c.m_destroyed && s_trackedSet.Remove(c));
            // FixedUpdate runs exactly once per frame whatever dt is, and it also reaches
            // components whose Start has not run yet. Unity instead calls Start first, then steps
            // FixedUpdate zero or more times per frame on a fixed timestep.
            foreach (Component c in RunningComponents()) if (c.Running) Call(c, "FixedUpdate", null);
            ResumeCoroutines(Phase.Fixed);
            foreach (Component c in RunningComponents())
                if (!c.m_started && c.Running) { c.m_started = true; Call(c, "Start", null); }
            foreach (Component c in RunningComponents()) if (c.m_started && c.Running) Call(c, "Update", null);
            RunInvokes();
            ResumeCoroutines(Phase.Frame);
            foreach (Component c in RunningComponents()) if (c.m_started && c.Running) Call(c, "LateUpdate", null);
            // The cameras render: the scripts on a camera's object hear OnPostRender.
            foreach (Component c in RunningComponents()) if (c.m_started && c.Running && c.GetComponent<Camera>() is Camera cam && cam.enabled) Call(c, "OnPostRender", null);
            ResumeCoroutines(Phase.EndOfFrame);
            foreach (var pair in s_destroyLater.ToArray())
                if (Time.time >= pair.Value) { s_destroyLater.Remove(pair); QueueDestroy(pair.Key); }
            // Objects are destroyed only here, after LateUpdate, OnPostRender and the end-of-frame
            // coroutines. Unity finishes destruction after the Update loop and before rendering,
            // so OnPostRender and end-of-frame code can still see objects that Unity would already
            // have removed.
            foreach (Object o in s_destroyQueue.ToArray()) if (o) o.DestroyNow();
            s_destroyQueue.Clear();
            Input.EndFrame();
            if (s_pendingOp != null) s_pendingOp.Advance();
            if (s_pendingLevel >= 0) { int level = s_pendingLevel; s_pendingLevel = -1; LoadScene(level); }
        }

        /// <summary>Runs frames for this many seconds of the frame clock.</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / FrameTime));
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        public static void Quit()
        {
            foreach (Component c in RunningComponents()) Call(c, "OnApplicationQuit", null);
            QuitRequested = true;
        }

        static void RunInvokes()
        {
            foreach (Component c in s_tracked.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.m_destroyed || mb.m_invokes.Count == 0) continue;
                foreach (Invocation inv in mb.m_invokes.ToArray())
                {
                    if (Time.time < inv.At || !mb.m_invokes.Contains(inv)) continue;
                    if (inv.Repeat > 0f) inv.At += inv.Repeat; else mb.m_invokes.Remove(inv);
                    if (mb.gameObject.m_live) Call(mb, inv.Method, null);
                }
            }
        }

        static void ResumeCoroutines(Phase phase)
        {
            foreach (Component c in s_tracked.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.m_coroutines.Count == 0) continue;
                foreach (Coroutine co in mb.m_coroutines.ToArray())
                    if (!co.m_done && Ready(co, phase)) Step(co, phase);
            }
        }

        static bool Ready(Coroutine co, Phase phase)
        {
            object w = co.m_waitFor;
            if (co.m_lastFrame == Time.frameCount && !(w is WaitForEndOfFrame)) return false;
            if (w is WaitForEndOfFrame) return phase == Phase.EndOfFrame;
            if (w is WaitForFixedUpdate) return phase == Phase.Fixed;
            if (phase != Phase.Frame) return false;
            if (w is WaitForSeconds) return Time.time >= co.m_resumeAt;
            if (w is Coroutine other) return other.m_done;
            if (w is AsyncOperation op) return op.isDone;
            if (w != null)
            {
                PropertyInfo done = w.GetType().GetProperty("isDone");
                if (done != null && done.PropertyType == typeof(bool)) return (bool)done.GetValue(w);
            }
            return true;
        }

        internal static void Step(Coroutine co, Phase phase)
        {
            co.m_lastFrame = Time.frameCount;
            co.m_waitFor = null;
            while (co.m_stack.Count > 0 && !co.m_done)
            {
                IEnumerator top = co.m_stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Report(e); moved = false; co.m_stack.Clear(); break; }
                if (co.m_done) return;
                if (!moved) { co.m_stack.Pop(); continue; }
                object cur = top.Current;
                if (cur is IEnumerator nested) { co.m_stack.Push(nested); continue; }
                co.m_waitFor = cur;
                if (cur is WaitForSeconds wait) co.m_resumeAt = Time.time + wait.m_seconds;
                return;
            }
            co.m_done = true;
            co.m_owner.m_coroutines.Remove(co);
        }

        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            var key = (type, name, args);
            if (s_methods.TryGetValue(key, out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args && !x.IsGenericMethodDefinition);
            s_methods[key] = m;
            return m;
        }

        /// <summary>Calls a script's method by name, as the engine's messages do; false when the object has none.</summary>
        internal static bool Call(Component target, string method, object arg)
        {
            Type type = target.GetType();
            MethodInfo m;
            object[] args;
            if (arg != null && (m = FindMethod(type, method, 1)) != null) args = new[] { arg };
            else if ((m = FindMethod(type, method, 0)) != null) args = null;
            else if ((m = FindMethod(type, method, 1)) != null) args = new object[] { m.GetParameters()[0].ParameterType.IsValueType ? Activator.CreateInstance(m.GetParameters()[0].ParameterType) : null };
            else return false;
            try
            {
                object result = m.Invoke(target, args);
                if (result is IEnumerator routine && target is MonoBehaviour mb && mb.gameObject.activeInHierarchy) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            catch (ArgumentException e) { Report(e); }
            return true;
        }

        internal static void Report(Exception e)
        {
            Errors.Add(e);
            Debug.LogException(e);
        }
    }

}
