/*
 * Shows a badge only while the program's panel reports that it needs one, and deactivates itself
 * when the panel has no IBadgedApp.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgramBadge : MonoBehaviour
{
	private Image m_image;
	private IBadgedApp m_badgedApp;

	///<summary> Call after cloning </summary>
	public void Init(OSProgramDesc desc)
	{
		m_image = GetComponent<Image>();
		m_badgedApp = desc.m_panel.GetComponentInChildren<IBadgedApp>();
		if (m_badgedApp == null)
		{
			gameObject.SetActive(false);
		}
	}

	private void Update()
	{
		if (m_badgedApp != null)
		{
			// Checked every frame, so the badge follows the app's state without events.
			m_image.enabled = m_badgedApp.NeedsBadge();
		}
	}
}
