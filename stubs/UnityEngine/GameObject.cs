// Stand-in for the Unity engine: GameObject, its components, activation and messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal bool m_live;          // awake and active in the running hierarchy
        internal bool m_keepOnLoad;
        internal bool m_prefab;        // an asset: its components do not run
        Transform m_transform;

        /// <summary>
        /// Any string is accepted as a tag in this stub. Unity throws when the tag is not defined
        /// in the project.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components) AddComponent(t);
        }
        internal GameObject(string name, bool asleep)
        {
            this.name = name;
            m_prefab = asleep;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            EngineLoop.Register(this);
            if (!asleep) RefreshActive();
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return m_transform; } }
        public bool activeSelf { get { return m_activeSelf; } }
        public bool activeInHierarchy { get { return !m_destroyed && m_activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        public bool isStatic { get; set; }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            m_activeSelf = value;
            RefreshActive();
        }

        internal bool Asleep
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent) if (t.gameObject.m_prefab) return true;
                return false;
            }
        }

        internal void Activate() { RefreshActive(); }

        /// <summary>Brings this object and its children to the state their activation asks for, calling Awake/OnEnable/OnDisable.</summary>
        internal void RefreshActive()
        {
            if (m_destroyed) return;
            bool live = activeInHierarchy && !Asleep;
            if (live && !m_live)
            {
                m_live = true;
                foreach (Component c in m_components.ToArray()) c.WakeUp();
            }
            else if (!live && m_live)
            {
                m_live = false;
                foreach (Component c in m_components.ToArray()) c.GoToSleep();
            }
            foreach (Transform child in transform.m_children.ToArray()) child.gameObject.RefreshActive();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = AddComponentAsleep(type);
            if (m_live) c.WakeUp();
            return c;
        }
        internal Component AddComponentAsleep(Type type, bool withRequired = true)
        {
            if (type == typeof(Transform)) return transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = this;
            c.name = name;
            m_components.Add(c);
            // A copy brings its own copies of the required components.
            if (!withRequired) return c;
            foreach (CustomAttributeData req in type.GetCustomAttributesData().Where(a => a.AttributeType.Name == "RequireComponent"))
                foreach (CustomAttributeTypedArgument arg in req.ConstructorArguments)
                    if (arg.Value is Type need && GetComponent(need) == null) AddComponentAsleep(need);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components) if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public Component GetComponent(string type)
        {
            foreach (Component c in m_components) if (!c.m_destroyed && c.GetType().Name == type) return c;
            return null;
        }
        public T[] GetComponents<T>() { return m_components.Where(c => !c.m_destroyed).OfType<T>().ToArray(); }
        public Component[] GetComponents(Type type) { return m_components.Where(c => !c.m_destroyed && type.IsInstanceOfType(c)).ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public Component GetComponentInChildren(Type type) { return GetComponentsInChildren(type, false).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var list = new List<Component>();
            Collect(this, type, includeInactive, list);
            return list.ToArray();
        }
        static void Collect(GameObject go, Type type, bool includeInactive, List<Component> list)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            list.AddRange(go.GetComponents(type));
            foreach (Transform child in go.transform.m_children) Collect(child.gameObject, type, includeInactive, list);
        }
        /// <summary>
        /// Inactive objects on the way up are searched as well. Unity's GetComponentInParent
        /// without arguments only returns components on active objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null && !(c is Object o && !o)) return c;
            }
            return default(T);
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string first = slash < 0 ? path : path.Substring(0, slash);
                foreach (GameObject root in EngineLoop.LiveObjects())
                    if (root.transform.parent == null && root.name == first && root.activeInHierarchy)
                    {
                        if (slash < 0) return root;
                        Transform t = root.transform.Find(path.Substring(slash + 1));
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                return null;
            }
            return EngineLoop.LiveObjects().FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        /// <summary>
        /// A tag that is not defined gives an empty array in this stub. Unity throws instead.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return EngineLoop.LiveObjects().Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }
        public bool CompareTag(string tag) { return this.tag == tag; }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in m_components.ToArray())
            {
                if (c.m_destroyed || !(c is MonoBehaviour)) continue;
                if (EngineLoop.Call(c, methodName, value)) received = true;
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
        }
        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
        /// <summary>
        /// Options only travels down to the children and never leads to an error. A broadcast that
        /// no object receives therefore stays silent here, while Unity logs an error under
        /// RequireReceiver.
        /// </summary>
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
            foreach (Transform child in transform.m_children.ToArray()) child.gameObject.BroadcastMessage(methodName, parameter, options);
        }
        /// <summary>
        /// Options is ignored, so no error is logged when no object up the chain has the method.
        /// Unity logs one under RequireReceiver.
        /// </summary>
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            for (Transform t = transform; t != null; t = t.parent) t.gameObject.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>The whole tree hears OnDisable and OnDestroy while it still stands; then it goes.</summary>
        internal override void DestroyNow()
        {
            if (m_destroyed) return;
            var tree = new List<GameObject>();
            CollectTree(this, tree);
            foreach (GameObject go in tree)
                if (go.m_live) { go.m_live = false; foreach (Component c in go.m_components.ToArray()) c.GoToSleep(); }
            foreach (GameObject go in tree)
                foreach (Component c in go.m_components.ToArray()) c.Dispose(false);
            foreach (GameObject go in tree)
            {
                foreach (Component c in go.m_components) c.m_destroyed = true;
                go.m_destroyed = true;
                EngineLoop.Unregister(go);
            }
            if (transform.parent != null) transform.parent.m_children.Remove(transform);
        }
        static void CollectTree(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (Transform child in go.transform.m_children) CollectTree(child.gameObject, tree);
        }
    }
}
