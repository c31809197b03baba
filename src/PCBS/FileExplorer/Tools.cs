/*
 * Static helpers for the file explorer: existence checks that reject null or empty paths, and
 * loading an image file into a sprite.
 */
using System.IO;
using UnityEngine;

namespace PCBS.FileExplorer
{
    public static class Tools
    {
        public static Sprite LoadSpriteFromFilePath(string path)
        {
            // The 2x2 size is a placeholder; LoadImage resizes the texture to the decoded image,
            // and a false result (undecodable data) returns null.
            Texture2D tex = new Texture2D(2, 2, TextureFormat.RGB24, false);
            tex.wrapMode = TextureWrapMode.Clamp;
            if (tex.LoadImage(System.IO.File.ReadAllBytes(path)))
            {
                return Sprite.Create(tex, new Rect(0.0f, 0.0f, tex.width, tex.height), Vector2.zero);
            }
            return null;
        }

        public static bool FileExists(string path)
        {
            return !string.IsNullOrEmpty(path) && System.IO.File.Exists(path);
        }

        public static bool DirectoryExists(string path)
        {
            return !string.IsNullOrEmpty(path) && System.IO.Directory.Exists(path);
        }
    }
}
