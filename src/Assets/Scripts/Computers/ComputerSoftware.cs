/*
 * Serializable software settings for one computer: a scan flag, wallpapers, the program list and
 * an LED driver configuration.
 */
using UnityEngine;

[System.Serializable]
public class ComputerSoftware
{
    public bool m_needsScan = false;
    public string m_wallpaper = string.Empty;
    public string m_userWallpaper = string.Empty;
    public bool m_preserveWallpaperAspect = false;
    public string[] m_programs = new string[0];
    public LEDDriverConfig m_LEDConfig = new LEDDriverConfig();
}
