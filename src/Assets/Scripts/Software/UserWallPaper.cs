/*
 * Loads the Windows user's own desktop wallpaper into a texture. It reads the path from the
 * Wallpaper value under HKEY_CURRENT_USER\Control Panel\Desktop and returns null when that value
 * is missing or loading fails.
 */
using UnityEngine;
using System.IO;
using Microsoft.Win32;

public static class UserWallPaper
{
    public static Texture2D Get()
    {
        try
        {
            string path = GetUserWallpaperPath();
            if (string.IsNullOrEmpty(path))
            {
                Debug.LogWarning("Failed to get user wallpaper path");
                return null;
            }

            var tex = new Texture2D(2, 2, TextureFormat.RGB24, false);
            tex.wrapMode = TextureWrapMode.Clamp;
            byte[] fileData = File.ReadAllBytes(path);
            tex.LoadImage(fileData);

            return tex;

        }
        catch(System.Exception ex)
        {
            Debug.LogWarning("Failed to get user wallpaper: " + ex);
        }

        return null;
    }

    static string GetUserWallpaperPath()
    {
        string path = null;
        // Registry.GetValue returns the given default, null, when the value does not exist.
        path = (string) Registry.GetValue("HKEY_CURRENT_USER\\Control Panel\\Desktop", "Wallpaper", null);

        return path;
    }
}
