// Stand-in for the Unity engine: audio clips, sources and the listener; nothing is heard, the play state is kept.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        [SerializeField] float m_length;
        public float length { get { return m_length; } }
    }

    public class AudioListener : Behaviour { }

    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_clip;
        [SerializeField] bool m_loop;
        [SerializeField] bool m_mute;
        [SerializeField] float m_volume = 1f;
        bool m_playing;
        float m_time;

        public AudioClip clip { get { return m_clip; } set { m_clip = value; } }
        public bool loop { get { return m_loop; } set { m_loop = value; } }
        public bool mute { get { return m_mute; } set { m_mute = value; } }
        public float volume { get { return m_volume; } set { m_volume = Mathf.Clamp01(value); } }
        public bool isPlaying { get { return m_playing; } }

        public void Play()
        {
            m_playing = m_clip != null;
            m_time = 0f;
        }
        public void Stop() { m_playing = false; m_time = 0f; }
        public void Pause() { m_playing = false; }

        void Update()
        {
            if (!m_playing) return;
            // Playback time here follows the scaled frame clock, so a zero time scale holds the
            // clip, while Unity's audio keeps playing regardless of Time.timeScale.
            m_time += Time.deltaTime;
            if (m_time < m_clip.length) return;
            if (m_loop) m_time = 0f; else Stop();
        }
    }
}
