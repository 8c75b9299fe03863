// Stand-in for the Unity engine: the ParticleSystem, which keeps its play state and clock and draws nothing.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        [SerializeField] float m_duration = 5f;
        [SerializeField] bool m_loop = true;
        bool m_playing;
        bool m_paused;
        float m_time;

        public float duration { get { return m_duration; } }
        public bool loop { get { return m_loop; } set { m_loop = value; } }
        public bool isPlaying { get { return m_playing; } }
        public bool isPaused { get { return m_paused; } }

        public void Play()
        {
            if (!m_paused) m_time = 0f;
            m_playing = true;
            m_paused = false;
        }
        public void Stop()
        {
            m_playing = false;
            m_paused = false;
            m_time = 0f;
        }
        public void Pause()
        {
            if (!m_playing) return;
            m_playing = false;
            m_paused = true;
        }

        /// <summary>Moves the clock on by t seconds, from the start when restart is set; the system ends up paused, as the engine leaves it.</summary>
        public void Simulate(float t, bool withChildren, bool restart)
        {
            if (restart) m_time = 0f;
            m_playing = false;
            m_paused = true;
            Advance(t);
        }

        void Advance(float dt)
        {
            m_time += dt;
            if (m_time < m_duration) return;
            if (m_loop) m_time %= m_duration;
            else if (m_playing) Stop();
        }

        void Update()
        {
            if (m_playing) Advance(Time.deltaTime);
        }
    }
}
