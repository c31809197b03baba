using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LogoSplash : MonoBehaviour
{

	public Image m_logo;

	public float m_duration;
	public float m_fadeDuration;

	void Awake()
	{
		// Apply Vsync settings
		GameController.ApplyVSync();

		UnityEngine.Debug.LogFormat(@"PCBS version: " + (IntPtr.Size == 4 ? "x86 " : "x64 ") + Application.version);
		UnityEngine.Debug.LogFormat(@"Time: " + DateTime.Now.ToString());
		StartCoroutine(DoLogo());
	}

	private IEnumerator DoLogo()
	{
		//logo intro animation
		this.m_logo.color = this.m_logo.color.WithAlpha(0);

		//Wait for a frame to allow the UI time to init (without delay the logo can show very briefly for one or two frames at the wrong time)
		yield return new WaitForEndOfFrame();

		// The step scales with frame time, so the fade lasts about m_fadeDuration seconds at any
		// frame rate. For example, a 0.5 s fade at 60 fps adds about 0.033 per frame, which takes
		// roughly 30 frames. A zero m_fadeDuration gives an infinite step, so the loop ends after
		// one frame.
		for (float alpha = 0; alpha < 1; alpha += Time.deltaTime / m_fadeDuration)
		{
			this.m_logo.color = this.m_logo.color.WithAlpha(alpha);
			yield return new WaitForEndOfFrame();
		}
		// The loop stops at an alpha just below or above 1, so full opacity is set exactly.
		this.m_logo.color = this.m_logo.color.WithAlpha(1);

		yield return new WaitForSeconds(m_duration);

		// The logo stays up until GogGalaxyManager reports initialized, so the splash can last
		// longer than m_duration.
		while (!GogGalaxyManager.Initialized)
		{
			yield return new WaitForEndOfFrame();
		}

		for (float alpha = 1; alpha > 0; alpha -= Time.deltaTime / m_fadeDuration)
		{
			this.m_logo.color = this.m_logo.color.WithAlpha(alpha);
			yield return new WaitForEndOfFrame();
		}
		this.m_logo.color = this.m_logo.color.WithAlpha(0);

		//Wait for a frame to let the character fade finish rendering before loading scene so it doesn't pop (without delay it can cut off a single frame of the fade)
		yield return new WaitForEndOfFrame();

		// This name must match a scene added to the build, or LoadScene fails.
		SceneManager.LoadScene(@"Menu_V2");
	}

}
