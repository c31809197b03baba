// Stand-in for Unity's UnityEngine.Application (paths under one run directory, version, quit, URLs).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        internal static string s_runDirectory;
        internal static bool s_quitRequested;

        // One fresh folder under the system temp dir per process, unless a program start has fixed one (Host.RunDirectory);
        // the paths below are made inside it on first use.
        static string Folder(string name)
        {
            if (s_runDirectory == null)
                s_runDirectory = Path.Combine(Path.GetTempPath(), "unity-standin", Environment.ProcessId + "-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            string path = Path.Combine(s_runDirectory, name);
            Directory.CreateDirectory(path);
            return path;
        }

        public static string persistentDataPath
        {
            get { return Folder("persistent"); }
        }

        public static string temporaryCachePath
        {
            get { return Folder("cache"); }
        }

        public static string streamingAssetsPath
        {
            get { return Folder("StreamingAssets"); }
        }

        public static string version
        {
            get { return "1.15.3"; }
        }

        public static int targetFrameRate { get; set; } = -1;

        // The player's window always has the focus here.
        public static bool isFocused
        {
            get { return true; }
        }

        public static string lastOpenedURL { get; private set; }

        public static void OpenURL(string url)
        {
            lastOpenedURL = url;
        }

        public static void Quit()
        {
            s_quitRequested = true;
        }

        internal static void Reset()
        {
            s_quitRequested = false;
            lastOpenedURL = null;
        }
    }
}
