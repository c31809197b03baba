/*
 * Loads workshop wallpapers from the first file in an item's folder. It also makes scaled PNG
 * previews and temporary copies of wallpaper files in the temporary cache folder.
 */
using UnityEngine;
using System.IO;

public static class SteamWorkshopWallpaper 
{
	const int MAX_PREVIEW_SIZE = 800;

	public static Texture2D Get(string workshopContent)
	{
		try
		{
			// Any failure, including an empty folder or an unreadable image, is logged and gives
			// null.
			var content = GetWorkshopWallpaper(workshopContent);

			if (string.IsNullOrEmpty(content))
			{
				Debug.LogWarning("Failed to get workshop wallpaper path");
				return null;
			}

			// A 2x2 placeholder; LoadImage resizes it to the image's size.
			var tex = new Texture2D(2, 2, TextureFormat.RGB24, false);
			tex.wrapMode = TextureWrapMode.Clamp;
			byte[] fileData = File.ReadAllBytes(content);
			tex.LoadImage(fileData);

			return tex;

		}
		catch(System.Exception ex)
		{
			Debug.LogWarning("Failed to get workshop wallpaper: " + ex);
		}

		return null;
	}

	static string GetWorkshopWallpaper(string workshopContent)
	{
		var info = new DirectoryInfo(workshopContent);
		var files = info.GetFiles();
		//workshop item should have only one file with preview
		return files[0].FullName;
		
	}

	/// <summary>
	/// Remembers the last copy made by CopyFileToTemp so DeleteTempFiles can remove it.
	/// </summary>
	static string copyPath;
    public static string GenerateTempWallpaperPreview(Sprite filePreview,PCBS.FileExplorer.File file)
    {
		Texture2D moddedTexture = filePreview.texture;
		// Scales so the longest side becomes 800, up or down. For example, 1920x1080 gives 800x450
		// and 400x200 gives 800x400.
		var longestSide = Mathf.Max(moddedTexture.width, moddedTexture.height);
		var newWidth = SetNewSizeForSide(moddedTexture.width, longestSide, MAX_PREVIEW_SIZE);
		var newHeight = SetNewSizeForSide(moddedTexture.height, longestSide, MAX_PREVIEW_SIZE);

		Texture2D tex = new Texture2D(newWidth, newHeight);

		RenderTexture rt = RenderTexture.GetTemporary(newWidth, newHeight);
		rt.filterMode = FilterMode.Point;
		RenderTexture.active = rt;
		Graphics.Blit(moddedTexture, rt);
		tex.ReadPixels(new Rect(0, 0, newWidth, newHeight), 0, 0);

		tex.Apply();
		RenderTexture.active = null;

		// The preview always uses the same file name, so each call overwrites the last one.
		var tempLocalFilePath = Application.temporaryCachePath + "\\" + "preview"  + ".png";
		UnityExt.SavePNG(tex, tempLocalFilePath);
		return tempLocalFilePath;
	}

	public static string CopyFileToTemp(string path)
	{
		copyPath = Application.temporaryCachePath + "\\" + "wallpaper"+ Path.GetExtension(path);
		// Overwrites any earlier copy with the same extension.
		System.IO.File.Copy(path, copyPath, true);
		return copyPath;
	}

	static int SetNewSizeForSide(int side, int maxSide, int maxNewSize)
	{
		var procent = (float)side / maxSide;
		var newSideSize = (int)(maxNewSize * procent);
		return newSideSize;
    }

	public static void DeleteTempFiles()
	{
		File.Delete(Application.temporaryCachePath + "\\" + "preview" + ".png");
		File.Delete(copyPath);
	}
}
