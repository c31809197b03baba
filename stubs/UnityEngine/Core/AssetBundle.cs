// Stand-in for Unity's UnityEngine.AssetBundle (there are no bundles here: a missing file gives null, a bundle holds nothing).
using System.IO;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path))
                return null;
            return new AssetBundle { name = Path.GetFileName(path) };
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return null;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            m_destroyed = true;
        }
    }
}
