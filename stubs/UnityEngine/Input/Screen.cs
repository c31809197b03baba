// Stand-in for Unity's UnityEngine.Screen (a 1920x1080 display that holds the mode set on it).
namespace UnityEngine
{
    public static class Screen
    {
        private static int s_width = 1920;
        private static int s_height = 1080;
        private static int s_refreshRate = 60;

        public static int width
        {
            get { return s_width; }
        }

        public static int height
        {
            get { return s_height; }
        }

        public static bool fullScreen { get; set; } = true;

        public static Resolution currentResolution
        {
            get { return Make(s_width, s_height, s_refreshRate); }
        }

        public static Resolution[] resolutions
        {
            get
            {
                return new Resolution[]
                {
                    Make(1280, 720, 60),
                    Make(1366, 768, 60),
                    Make(1600, 900, 60),
                    Make(1920, 1080, 60),
                    Make(2560, 1440, 60),
                    Make(3840, 2160, 60)
                };
            }
        }

        /// <summary>
        /// Width and height change at once in this stub; Unity applies a resolution switch only
        /// after the current frame has ended.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate = 0)
        {
            s_width = width;
            s_height = height;
            if (preferredRefreshRate > 0)
            {
                s_refreshRate = preferredRefreshRate;
            }
            fullScreen = fullscreen;
        }

        private static Resolution Make(int width, int height, int refreshRate)
        {
            Resolution r = new Resolution();
            r.width = width;
            r.height = height;
            r.refreshRate = refreshRate;
            return r;
        }
    }
}
