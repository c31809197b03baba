/*
 * Wallpaper choice that resolves its name to a sprite through the enclosing OS and applies that
 * name when clicked.
 */
using UnityEngine;

public class DefaultWallpaperAppItem : SelectWallpaperAppItem
{
    private string m_wallpaper;
    private OS m_os;

    public void Init(string wallpaper, Transform parent)
    {
        // This caches the OS before any click, so OnClick has it ready.
        GetComponents();
        m_wallpaper = wallpaper;
        // If the OS returns no sprite for the name, SetSprite hides this item.
        m_sprite = (parent.GetComponentInParent<OS>().GetWallPaperSprite(wallpaper));
        
        SetSprite();
    }

    public override void OnClick()
    {
        m_os.SetWallpaper(m_wallpaper, false);
    }

    protected override void GetComponents()
    {
        m_os = GetComponentInParent<OS>();
    }
}
