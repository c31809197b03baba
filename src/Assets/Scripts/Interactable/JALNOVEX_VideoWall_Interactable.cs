/*
 * Cycles the video wall between its video and still wallpapers. The chosen index is stored on the
 * WorkshopController, so Start restores it and each use advances it. Index -1 shows the video
 * player, 0 the user wallpaper, and 1 upward the built-in sprites.
 */
using UnityEngine;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine.Video;

public class JALNOVEX_VideoWall_Interactable : MonoInteractable
{
    public List<Sprite> wallPapers = new List<Sprite>();
    public VideoPlayer videoPlayer;

    int m_steamWallpaperCount;
    int m_totalWallpaperCount;

    public const int DefaultWallpaperIndex = -1;

    public void Start()
    {
        m_steamWallpaperCount = 0;
        // One slot for the user wallpaper plus the built-in list; for example, three sprites give
        // 4, so indices run from -1 to 3.
        m_totalWallpaperCount = 1 + m_steamWallpaperCount + wallPapers.Count;

        PresentWallpaper(WorkshopController.Get().VideoWallWallpaperIndex);
    }

    public override List<WorldInteraction> GetInteractions()
    {
        List<WorldInteraction> interactions = new List<WorldInteraction>();

        if (videoPlayer)
        {
            interactions.Add(new WorldInteraction(ScriptLocalization.InWorldActions.JALNOVEX_VIDEO_WALL,
                WorldInteraction.Control.DEFAULT,
                () =>
                {
                    int tIndex = WorkshopController.Get().VideoWallWallpaperIndex;
                    tIndex += 1;
                    // Wraps past the last wallpaper back to the video: with 4 in total, index 3
                    // advances to 4 and becomes -1.
                    if (tIndex >= m_totalWallpaperCount)
                    {
                        tIndex = DefaultWallpaperIndex;
                    }
                    WorkshopController.Get().VideoWallWallpaperIndex = tIndex;
                    PresentWallpaper(tIndex);
                }));
        }

        return interactions;
    }

    public void PresentWallpaper(int desiredIndex)
    {
        //Clamp input to correct range
        desiredIndex = Mathf.Clamp(desiredIndex, DefaultWallpaperIndex, m_totalWallpaperCount - 1);

        // A stored value outside the range is clamped first; for example, 9 with a total of 4
        // shows wallpaper 3.
        if (desiredIndex == DefaultWallpaperIndex)
        {// Use default video render texture.
            videoPlayer.gameObject.SetActive(true);
        }
        else
        {// Use animated wallpaper render texture.

            videoPlayer.gameObject.SetActive(false);

            // A new ARGB32 texture sized to the video target receives the converted image, which
            // is then copied into the target.
            var tReadableCopyTexture = new Texture2D(videoPlayer.targetTexture.width, videoPlayer.targetTexture.height, TextureFormat.ARGB32, false);
            if (desiredIndex == 0)
            {// User wallpaper.
                Graphics.ConvertTexture(UserWallPaper.Get(), tReadableCopyTexture);
            }
            else
            {// Built-in wallpapers.

                // Built-in wallpapers start after the user slot, so index 1 reads wallPapers[0]
                // while m_steamWallpaperCount is zero.
                Graphics.ConvertTexture(wallPapers[desiredIndex - (m_steamWallpaperCount + 1)].texture, tReadableCopyTexture);
            }
            Graphics.CopyTexture(tReadableCopyTexture, 0, 0, videoPlayer.targetTexture, 0, 0);
        }
    }
}
