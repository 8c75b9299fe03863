// Stand-in for the Unity engine: the legacy Animation component, which keeps its state and draws nothing.
namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

    public class Animation : Behaviour
    {
        [SerializeField] WrapMode m_wrapMode;
        bool m_playing;

        public WrapMode wrapMode { get { return m_wrapMode; } set { m_wrapMode = value; } }

        public bool Play()
        {
            m_playing = true;
            return true;
        }
    }
}
