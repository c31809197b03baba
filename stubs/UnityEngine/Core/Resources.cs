// Stand-in for Unity's UnityEngine.Resources (text files under Host.DataDirectory/Resources, plus assets a test registers).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_registered = new Dictionary<string, Object>();
        static readonly Dictionary<string, TextAsset> s_texts = new Dictionary<string, TextAsset>();
        static readonly string[] s_notText = { ".meta", ".png", ".jpg", ".jpeg", ".tga", ".psd", ".bmp", ".gif", ".tif", ".exr", ".hdr",
            ".wav", ".mp3", ".ogg", ".aif", ".mp4", ".webm", ".fbx", ".obj", ".blend", ".prefab", ".mat", ".asset", ".anim", ".controller", ".ttf", ".otf" };

        // Makes `asset` what Load(path) returns; a GameObject becomes a prefab asset (out of the scene, no lifecycle).
        public static void Register(string path, Object asset)
        {
            s_registered[Normalize(path)] = asset;
            if (asset is GameObject go && !go.m_isAsset)
            {
                PlayerLoop.DisableHierarchy(go);
                go.m_isAsset = true;
            }
        }

        static string Normalize(string path)
        {
            return path.Replace('\\', '/').Trim('/');
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path))
                return null;
            path = Normalize(path);
            if (s_registered.TryGetValue(path, out Object asset))
                return asset != null && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
            if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
                return null;
            return LoadText(path);
        }

        static TextAsset LoadText(string path)
        {
            if (s_texts.TryGetValue(path, out TextAsset cached))
                return cached;
            string full = Path.Combine(Host.DataDirectory, "Resources", path);
            string dir = Path.GetDirectoryName(full);
            string stem = Path.GetFileName(full);
            if (!Directory.Exists(dir))
                return null;
            // Any extension not in s_notText loads as a TextAsset here, while Unity loads as
            // TextAsset only the file types it imports as text.
            string file = Directory.GetFiles(dir, stem + ".*")
                .Where(f => Path.GetFileNameWithoutExtension(f) == stem && !s_notText.Contains(Path.GetExtension(f).ToLowerInvariant()))
                .OrderBy(f => f, StringComparer.Ordinal)
                .FirstOrDefault();
            if (file == null)
                return null;
            var text = new TextAsset(stem, File.ReadAllBytes(file));
            s_texts[path] = text;
            return text;
        }

        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            return GameObject.FindAll(typeof(T), true, true).Cast<T>().ToArray();
        }

        /// <summary>
        /// The body is empty here, while Unity unloads the asset from memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload)
        {
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // The operation is already complete when it is returned, while Unity unloads in the
            // background and sets isDone later.
            var op = new AsyncOperation();
            op.Complete();
            return op;
        }

        internal static void Reset()
        {
            s_registered.Clear();
            s_texts.Clear();
        }
    }
}
