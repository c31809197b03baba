// Stand-in for Unity's UnityEngine.AudioSource and AudioClip (no sound is made; a source plays for its clip's length of game time).
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        private AudioClip()
        {
        }

        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }

        public float length
        {
            get { return frequency > 0 ? (float)samples / frequency : 0f; }
        }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.samples = lengthSamples;
            clip.channels = channels;
            clip.frequency = frequency;
            return clip;
        }
    }

    public sealed class AudioSource : Behaviour
    {
        private bool m_playing;
        private bool m_paused;
        private float m_startTime;
        private float m_pausedAt;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }

        // Playing from Play until Stop or until the clip's length has passed in game time (never, when looping).
        public bool isPlaying
        {
            get { return m_playing && !m_paused && clip != null && (loop || Elapsed() < clip.length); }
        }

        public void Play()
        {
            m_playing = true;
            m_paused = false;
            m_startTime = Now();
        }

        public void Stop()
        {
            m_playing = false;
            m_paused = false;
        }

        public void Pause()
        {
            if (m_paused)
                return;
            m_paused = true;
            m_pausedAt = Now();
        }

        private float Elapsed()
        {
            return ((m_paused ? m_pausedAt : Now()) - m_startTime) * Speed();
        }

        private float Speed()
        {
            return System.Math.Abs(pitch);
        }

        private static float Now()
        {
            // Time.time is scaled, so at timeScale 0 a clip never ends here, whereas Unity audio
            // keeps playing regardless of timeScale.
            return Time.time;
        }
    }
}
