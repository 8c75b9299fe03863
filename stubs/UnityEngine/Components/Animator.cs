// Stand-in for the Unity engine: the Animator, which keeps its state, parameters and clock and draws nothing.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    public class Avatar : Object { }

    public struct AnimatorStateInfo
    {
        readonly int m_nameHash;
        readonly float m_normalizedTime;
        internal AnimatorStateInfo(int nameHash, float normalizedTime) { m_nameHash = nameHash; m_normalizedTime = normalizedTime; }
        public int nameHash { get { return m_nameHash; } }
        public float normalizedTime { get { return m_normalizedTime; } }
        public bool IsName(string name)
        {
            return m_nameHash != 0 && (m_nameHash == Animator.StringToHash(name) || m_nameHash == Animator.StringToHash(Animator.BaseLayer + name));
        }
    }

    /// <summary>The part of a controller asset that runs here: an int parameter's value enters a state, and a state whose
    /// clip ends goes on to the next. The host fills it, as the editor would give the asset.</summary>
    public sealed class AnimatorController
    {
        internal readonly Dictionary<(string, int), string> m_enter = new Dictionary<(string, int), string>();
        internal readonly Dictionary<int, string> m_exit = new Dictionary<int, string>();
        internal string m_entry;
        internal string m_rootMotionParam;
        internal float m_rootMotionSpeed;
    }

    /// <summary>A state is entered by Play/CrossFade or by the controller's transitions; its clip is taken as one second long.</summary>
    public class Animator : Behaviour
    {
        internal const string BaseLayer = "Base Layer.";
        const float ClipLength = 1f;

        [SerializeField] float m_speed = 1f;
        [SerializeField] AnimatorUpdateMode m_updateMode;
        [SerializeField] Avatar m_avatar;
        [SerializeField] AnimatorController m_controller;
        readonly Dictionary<string, float> m_floats = new Dictionary<string, float>();
        readonly Dictionary<string, int> m_integers = new Dictionary<string, int>();
        readonly HashSet<string> m_triggers = new HashSet<string>();
        int m_state;
        float m_time;

        public float speed { get { return m_speed; } set { m_speed = value; } }
        public AnimatorUpdateMode updateMode { get { return m_updateMode; } set { m_updateMode = value; } }
        public Avatar avatar { get { return m_avatar; } set { m_avatar = value; } }

        /// <summary>CRC-32 of the UTF-8 name, as the engine hashes state and parameter names.</summary>
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in Encoding.UTF8.GetBytes(name ?? ""))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return (int)~crc;
        }

        static int StateHash(string stateName)
        {
            return StringToHash(stateName.Contains(".") ? stateName : BaseLayer + stateName);
        }

        void Enter(int stateHash, float normalizedTime)
        {
            m_state = stateHash;
            m_time = normalizedTime;
        }

        public void Play(string stateName) { Enter(StateHash(stateName), 0f); }
        public void CrossFade(string stateName, float transitionDuration) { Enter(StateHash(stateName), 0f); }
        public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime) { Enter(StateHash(stateName), normalizedTime); }
        public void CrossFade(int stateNameHash, float transitionDuration) { Enter(stateNameHash, 0f); }
        public void StopPlayback() { }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(m_state, m_time); }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(0, 0f); }

        public void SetFloat(string name, float value) { m_floats[name] = value; }
        public void SetInteger(string name, int value)
        {
            m_integers[name] = value;
            if (m_controller != null && m_controller.m_enter.TryGetValue((name, value), out string state) && StateHash(state) != m_state) Play(state);
        }
        /// <summary>The host's part: SetInteger(intParam, value) enters stateName.</summary>
        public void AddTransition(string intParam, int value, string stateName) { Controller.m_enter[(intParam, value)] = stateName; }
        /// <summary>The host's part: when stateName's clip ends, nextState is entered.</summary>
        public void AddExit(string stateName, string nextState) { Controller.m_exit[StateHash(stateName)] = nextState; }
        /// <summary>The host's part: the clips' root motion moves the body forward by the float parameter times this speed.</summary>
        public void AddRootMotion(string floatParam, float unitsPerSecond) { Controller.m_rootMotionParam = floatParam; Controller.m_rootMotionSpeed = unitsPerSecond; }
        float GetFloat(string name) { return m_floats.TryGetValue(name, out float value) ? value : 0f; }
        /// <summary>The host's part: the state a fresh Animator enters, as the asset's default state.</summary>
        public void SetEntry(string stateName) { Controller.m_entry = stateName; }
        AnimatorController Controller { get { return m_controller ?? (m_controller = new AnimatorController()); } }
        public int GetInteger(string name) { return m_integers.TryGetValue(name, out int value) ? value : 0; }
        public void SetTrigger(string name) { m_triggers.Add(name); }

        void Update()
        {
            if (m_state == 0 && m_controller != null && m_controller.m_entry != null) Play(m_controller.m_entry);
            float dt = m_updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
            if (m_state != 0) m_time += dt * m_speed / ClipLength;
            if (m_controller != null && m_controller.m_rootMotionParam != null)
                transform.position += transform.forward * (GetFloat(m_controller.m_rootMotionParam) * m_controller.m_rootMotionSpeed * dt * m_speed);
            if (m_time >= 1f && m_controller != null && m_controller.m_exit.TryGetValue(m_state, out string next)) Play(next);
        }
    }
}
