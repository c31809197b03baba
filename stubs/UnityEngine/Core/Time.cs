// Stand-in for Unity's UnityEngine.Time (advanced by Host.Frame; realtime is the loop's unscaled time).
namespace UnityEngine
{
    public static class Time
    {
        static float s_deltaTime;
        static float s_levelLoadTime;
        static float s_unscaledTime;
        internal static bool s_inFixedStep;
        internal const float maximumDeltaTime = 1f / 3f;

        public static float time { get; private set; }

        public static float deltaTime
        {
            get { return s_inFixedStep ? fixedDeltaTime : s_deltaTime; }
        }

        public static float unscaledDeltaTime { get; private set; }

        public static float smoothDeltaTime { get; private set; }

        public static float timeScale { get; set; } = 1f;

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static int frameCount { get; private set; }

        public static float realtimeSinceStartup
        {
            get { return s_unscaledTime; }
        }

        public static float timeSinceLevelLoad
        {
            get { return time - s_levelLoadTime; }
        }

        internal static void BeginFrame(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            s_unscaledTime += dt;
            // Time.deltaTime here is the raw dt scaled by timeScale with no cap; Unity limits
            // deltaTime to maximumDeltaTime, which this stub only declares as a constant.
            s_deltaTime = dt * timeScale;
            time += s_deltaTime;
            smoothDeltaTime = frameCount == 1 ? s_deltaTime : smoothDeltaTime + (s_deltaTime - smoothDeltaTime) * 0.2f;
        }

        internal static void LevelLoaded()
        {
            s_levelLoadTime = time;
        }

        internal static void Reset()
        {
            time = s_unscaledTime = unscaledDeltaTime = smoothDeltaTime = s_deltaTime = s_levelLoadTime = 0f;
            frameCount = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
            s_inFixedStep = false;
        }
    }
}
