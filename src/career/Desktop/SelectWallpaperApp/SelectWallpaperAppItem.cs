/*
 * Base for wallpaper picker items, with no-op click and component hooks for subclasses and a
 * helper that shows the sprite or hides the item.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectWallpaperAppItem : MonoBehaviour
{
    [SerializeField]
    protected Image m_image;

    protected Sprite m_sprite;

    public virtual void OnClick()
    {

    }

    protected virtual void GetComponents()
    {

    }

    protected void SetSprite()
    {
        // An item with no sprite deactivates itself rather than showing an empty image.
        if(m_sprite != null)
        {
            m_image.sprite = m_sprite;
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
