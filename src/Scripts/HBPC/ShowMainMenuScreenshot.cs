/*
 * On Awake, wraps the stored main-menu screenshot in a full-size, centre-pivot sprite on this
 * object's Image, when it has one.
 */
using UnityEngine;

using UnityEngine.UI;

using PCBS;

public class ShowMainMenuScreenshot : MonoBehaviour {
    private void Awake()
    {
        var screenshotImage = GetComponent<Image>();
        if (screenshotImage != null)
        {
            var texture = Singleton<LevelLoadPersistency>.Instance.MainMenuScreenshot;
            screenshotImage.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        }
    }
}
