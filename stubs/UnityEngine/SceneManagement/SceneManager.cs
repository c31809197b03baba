// Stand-in for Unity's UnityEngine.SceneManagement (a scene is a name; a test or the program start may register a builder for it).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        readonly int m_handle;

        internal Scene(int handle)
        {
            m_handle = handle;
        }

        public string name
        {
            get { return SceneManager.NameOf(m_handle); }
        }
    }

    public static class SceneManager
    {
        internal const int DontDestroyOnLoadHandle = -1;
        static readonly Dictionary<int, string> s_scenes = new Dictionary<int, string>();
        static readonly Dictionary<string, Action> s_builders = new Dictionary<string, Action>();
        static int s_nextHandle;
        static int s_active;
        static int? s_building;

        static SceneManager()
        {
            Reset();
        }

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        internal static string NameOf(int handle)
        {
            return s_scenes.TryGetValue(handle, out string name) ? name : null;
        }

        // The scene a new GameObject goes to: the one being built, else the active one.
        internal static int CreationHandle
        {
            get { return s_building ?? s_active; }
        }

        // Not Unity's: runs `build` each time the scene `name` loads (there is no scene content here).
        public static void RegisterScene(string name, Action build)
        {
            s_builders[name] = build;
        }

        public static Scene GetActiveScene()
        {
            return new Scene(s_active);
        }

        // Inside a frame the load happens at the end of that frame (as Unity loads on the next one); outside, at once.
        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            PlayerLoop.AtEndOfFrame(() => LoadNow(sceneName, mode));
        }

        // Done at the start of the second frame after the call.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            int frames = 0;
            op.m_step = () =>
            {
                if (++frames < 2)
                    return false;
                LoadNow(sceneName, LoadSceneMode.Single);
                return true;
            };
            PlayerLoop.AddOperation(op);
            return op;
        }

        // Single: every root object outside DontDestroyOnLoad goes, the new scene becomes active; then its builder runs and sceneLoaded is raised.
        static void LoadNow(string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (int handle in s_scenes.Keys.Where(h => h != DontDestroyOnLoadHandle).ToList())
                {
                    foreach (Transform root in PlayerLoop.Roots(handle))
                        PlayerLoop.DestroyNow(root.gameObject);
                    s_scenes.Remove(handle);
                }
            }
            int created = ++s_nextHandle;
            s_scenes[created] = name;
            if (mode == LoadSceneMode.Single)
            {
                s_active = created;
                Time.LevelLoaded();
            }
            if (s_builders.TryGetValue(name, out Action build) && build != null)
            {
                int? outer = s_building;
                s_building = created;
                try
                {
                    build();
                }
                finally
                {
                    s_building = outer;
                }
            }
            sceneLoaded?.Invoke(new Scene(created), mode);
        }

        internal static void Reset()
        {
            s_scenes.Clear();
            s_scenes[DontDestroyOnLoadHandle] = "DontDestroyOnLoad";
            s_active = ++s_nextHandle;
            s_scenes[s_active] = "";
            s_building = null;
        }
    }
}
