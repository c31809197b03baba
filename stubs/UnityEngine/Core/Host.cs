// Stand-in for Unity's engine host: the static driver that tests and the program start use to run frames (not a Unity type).
using System;
using System.Collections.Generic;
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

        // The folder that Application's paths (and so PlayerPrefs) are under; set before first use to keep them from one run to the next.
        public static string RunDirectory
        {
            get { return Application.s_runDirectory; }
            set { Application.s_runDirectory = value; }
        }

        // The keys and mouse buttons held, by Rewired element name ("Escape", "Tab", "I", "Left Mouse Button"): the input
        // actions bound to them fire (Rewired's GetButton/GetAxis, Input.GetKey*).
        internal static readonly HashSet<string> s_keysHeld = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        // Raised when a key goes down (a listening input mapper takes it).
        internal static event Action<string> KeyPressed;

        public static void PressKey(string name)
        {
            if (s_keysHeld.Add(name))
                KeyPressed?.Invoke(name);
        }

        public static void ReleaseKeys()
        {
            s_keysHeld.Clear();
        }

        // What the crosshair is on: the collider that rays (Physics.Raycast*) hit, when its layer is in their mask.
        public static Collider LookedAt { get; set; }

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
            s_keysHeld.Clear();
            LookedAt = null;
            KeyPressed = null;
            PlayerLoop.Reset();
        }
    }
}
