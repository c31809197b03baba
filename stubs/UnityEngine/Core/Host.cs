// Stand-in for Unity's engine host: the static driver that tests and the program start use to run frames (not a Unity type).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Host
    {
        static string s_dataDirectory;

        // The repo's data/ folder: <base>/data, or the first folder up from the base directory that holds data/Resources.
        public static string DataDirectory
        {
            get
            {
                if (s_dataDirectory != null)
                    return s_dataDirectory;
                string baseDir = AppContext.BaseDirectory;
                s_dataDirectory = Path.Combine(baseDir, "data");
                if (Directory.Exists(s_dataDirectory))
                    return s_dataDirectory;
                for (DirectoryInfo d = new DirectoryInfo(baseDir); d != null; d = d.Parent)
                {
                    if (Directory.Exists(Path.Combine(d.FullName, "data", "Resources")))
                        return s_dataDirectory = Path.Combine(d.FullName, "data");
                }
                return s_dataDirectory;
            }
        }

        // True once Application.Quit has been called (a main loop stops on it).
        public static bool QuitRequested
        {
            get { return Application.s_quitRequested; }
        }

        public static void Frame(float deltaTime = 1f / 60f)
        {
            PlayerLoop.Frame(deltaTime);
        }

        public static void Frames(int n, float deltaTime = 1f / 60f)
        {
            for (int i = 0; i < n; i++)
                PlayerLoop.Frame(deltaTime);
        }

        public static void Reset()
        {
            PlayerLoop.Reset();
        }
    }
}
