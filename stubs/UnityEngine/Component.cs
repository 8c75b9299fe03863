// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour with the lifecycle, coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_gameObject;
        internal bool m_awake;
        bool m_enabledCalled;

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject?.transform; } }
        public override string name { get { return m_gameObject != null ? m_gameObject.name : base.name; } set { if (m_gameObject != null) m_gameObject.name = value; else base.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public bool active { get { return gameObject.active; } set { gameObject.active = value; } }
        public bool CompareTag(string tag) { return gameObject.tag == tag; }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public Component GetComponent(string type) { return gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return gameObject.GetComponentsInChildren(type, includeInactive); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }

        public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject.SendMessage(methodName, value, options); }
        public void BroadcastMessage(string methodName) { gameObject.BroadcastMessage(methodName); }
        public void BroadcastMessage(string methodName, object parameter) { gameObject.BroadcastMessage(methodName, parameter); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { gameObject.BroadcastMessage(methodName, parameter, options); }

        internal virtual bool IsEnabled { get { return true; } }

        /// <summary>The object became live: Awake once, then OnEnable.</summary>
        internal void WakeUp()
        {
            if (m_destroyed) return;
            if (!m_awake)
            {
                m_awake = true;
                EngineLoop.Call(this, "Awake", null);
                if (m_destroyed || !gameObject.m_live) return;
            }
            if (IsEnabled) Enable();
        }
        internal void GoToSleep()
        {
            if (m_enabledCalled) Disable();
            if (this is MonoBehaviour mb) mb.StopAllCoroutines();
        }
        internal void Enable()
        {
            if (m_enabledCalled) return;
            m_enabledCalled = true;
            EngineLoop.Track(this);
            EngineLoop.Call(this, "OnEnable", null);
        }
        internal void Disable()
        {
            if (!m_enabledCalled) return;
            m_enabledCalled = false;
            EngineLoop.Call(this, "OnDisable", null);
        }
        internal bool Running { get { return m_enabledCalled && !m_destroyed; } }
        internal bool m_started;

        internal void Dispose(bool gone = true)
        {
            if (m_destroyed) return;
            if (m_enabledCalled) Disable();
            if (m_awake) EngineLoop.Call(this, "OnDestroy", null);
            if (this is MonoBehaviour mb) { mb.StopAllCoroutines(); mb.CancelInvoke(); }
            m_destroyed = gone;
        }

        internal override void DestroyNow()
        {
            // Destroying a Transform here destroys its whole game object, while Unity refuses that
            // call, logs an error and leaves both in place.
            if (this is Transform) { gameObject.DestroyNow(); return; }
            Dispose();
            gameObject?.m_components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;
        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (gameObject == null || !gameObject.m_live || !m_awake) return;
                if (value) Enable(); else Disable();
            }
        }
        public bool isActiveAndEnabled { get { return m_enabled && gameObject.activeInHierarchy; } }
        internal override bool IsEnabled { get { return m_enabled; } }
    }

    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;
        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal readonly MonoBehaviour m_owner;
        internal object m_waitFor;
        internal float m_resumeAt;
        internal int m_lastFrame = -1;
        internal bool m_done;
        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { m_owner = owner; m_stack.Push(routine); }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> m_coroutines = new List<Coroutine>();
        internal readonly List<EngineLoop.Invocation> m_invokes = new List<EngineLoop.Invocation>();

        public bool useGUILayout { get; set; }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            m_coroutines.Add(co);
            EngineLoop.Step(co, EngineLoop.Phase.Start);
            return co;
        }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = EngineLoop.FindMethod(GetType(), methodName, value == null ? 0 : 1);
            if (m == null) return null;
            var routine = (IEnumerator)m.Invoke(this, value == null ? null : new[] { value });
            Coroutine co = StartCoroutine(routine);
            if (co != null) co.m_owner.m_named[co] = methodName;
            return co;
        }
        internal readonly Dictionary<Coroutine, string> m_named = new Dictionary<Coroutine, string>();

        public void StopCoroutine(Coroutine routine) { if (routine != null) { routine.m_done = true; m_coroutines.Remove(routine); } }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in m_coroutines.ToArray())
                if (co.m_stack.Contains(routine)) StopCoroutine(co);
        }
        public void StopCoroutine(string methodName)
        {
            foreach (var pair in m_named.ToArray())
                if (pair.Value == methodName) { StopCoroutine(pair.Key); m_named.Remove(pair.Key); }
        }
        public void StopAllCoroutines()
        {
            foreach (Coroutine co in m_coroutines) co.m_done = true;
            m_coroutines.Clear();
            m_named.Clear();
        }

        public void Invoke(string methodName, float time) { m_invokes.Add(new EngineLoop.Invocation(methodName, Time.time + time, -1f)); EngineLoop.Track(this); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { m_invokes.Add(new EngineLoop.Invocation(methodName, Time.time + time, repeatRate)); EngineLoop.Track(this); }
        public void CancelInvoke() { m_invokes.Clear(); }
        public void CancelInvoke(string methodName) { m_invokes.RemoveAll(i => i.Method == methodName); }
        public bool IsInvoking(string methodName) { return m_invokes.Any(i => i.Method == methodName); }
        public bool IsInvoking() { return m_invokes.Count > 0; }

        public static void print(object message) { Debug.Log(message); }
    }
}
