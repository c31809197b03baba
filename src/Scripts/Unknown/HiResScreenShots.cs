/*
 * Copies the current screen into a new RGB texture without mipmaps, reading from whichever render
 * target is active.
 */
using UnityEngine;

public class HiResScreenShots : MonoBehaviour
{
	public static Texture2D CaptureScreenshotToTexture2D ()
	{
		int width = Screen.width;
		int height = Screen.height;
		Texture2D screenShot = new Texture2D (width, height, TextureFormat.RGB24, false);
		screenShot.ReadPixels (new Rect (0, 0, width, height), 0, 0);
		screenShot.Apply ();
		
		return screenShot;
	}
}
