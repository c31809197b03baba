// Stand-in for Unity's UnityEngine.Video.VideoPlayer and VideoClip (no picture is decoded; playback time follows game time).
namespace UnityEngine.Video
{
    public sealed class VideoClip : Object
    {
        public double length { get; set; }
        public double frameRate { get; set; } = 30.0;
    }

    public sealed class VideoPlayer : Behaviour
    {
        private bool m_playing;
        private double m_baseTime;
        private float m_startTime;
        private float m_playbackSpeed = 1f;

        public VideoClip clip { get; set; }
        public string url { get; set; } = "";
        public bool isLooping { get; set; }
        public RenderTexture targetTexture { get; set; }
        public bool isPrepared { get; private set; }

        public float playbackSpeed
        {
            get { return m_playbackSpeed; }
            set
            {
                m_baseTime = time;
                m_startTime = Time.time;
                m_playbackSpeed = value;
            }
        }

        // Seconds into the clip; it runs at playbackSpeed while playing and stops at the clip's end unless looping.
        public double time
        {
            get
            {
                double t = m_baseTime + (m_playing ? (Time.time - m_startTime) * (double)m_playbackSpeed : 0.0);
                if (clip == null || clip.length <= 0.0)
                    return t;
                return isLooping ? t % clip.length : System.Math.Min(t, clip.length);
            }
            set
            {
                m_baseTime = value;
                m_startTime = Time.time;
            }
        }

        public long frame
        {
            get { return (long)System.Math.Floor(time * (clip != null ? clip.frameRate : 30.0)); }
            set { time = value / (clip != null ? clip.frameRate : 30.0); }
        }

        public bool isPlaying
        {
            get { return m_playing && (clip == null || isLooping || time < clip.length); }
        }

        /// <summary>
        /// Preparation here succeeds at once when a clip or url is set, with nothing read, whereas
        /// in Unity it runs asynchronously and isPrepared turns true later.
        /// </summary>
        public void Prepare()
        {
            isPrepared = clip != null || !string.IsNullOrEmpty(url);
        }

        public void Play()
        {
            if (!isPrepared)
                Prepare();
            if (!isPrepared || m_playing)
                return;
            m_startTime = Time.time;
            m_playing = true;
        }

        public void Stop()
        {
            m_playing = false;
            m_baseTime = 0.0;
            isPrepared = false;
        }
    }
}
