/*
 * Holds one menu theme's colour, logo, buttons and fade images, and shows or hides the theme by
 * toggling its listed objects and cross-fading its images.
 */
using PCBS;
using UnityEngine;
using UnityEngine.UI;

public class MenuContext : MonoBehaviour
{
	public CareerID m_id;

	public Color m_colorTheme;

	public GameObject m_logo;

	public Button options;

	public Button exit;

	public Text copyrightVersion;

	public float m_fadeTime;

	[Header("Items to hide in a fade transition")]
	[SerializeField]
	public Image[] m_imagesToFade;

	[SerializeField]
	private GameObject[] m_objectsToHide;

	private void Start()
	{
		// Four-byte pointers label the build x86, others x64, ahead of the application version.
		copyrightVersion.text = string.Format(I2.Loc.ScriptLocalization.Menu.Copyright, ((System.IntPtr.Size != 4) ? "x64 " : "x86 ") + Application.version);
	}

	public void SetActive(bool enabled)
	{
		// Only ever activates the GameObject; disabling hides the listed objects and fades out but
		// leaves it active.
		if (enabled && !base.gameObject.activeSelf)
		{
			base.gameObject.SetActive(enabled);
		}
		HideOrShowObjects(enabled);
		StartBkgFade(enabled);
	}

	public void StartBkgFade(bool fadeIn)
	{
		if (m_imagesToFade.Length > 0 && m_fadeTime > 0f)
		{
			int i = 0;
			// Fading stops at the first null entry, so images after it are not faded; nothing runs
			// with an empty array or a fade time of zero or less.
			while (i < m_imagesToFade.Length && !(m_imagesToFade[i] == null))
			{
				UIUtils.CrossFadeAlphaFixed(m_imagesToFade[i], fadeIn, m_fadeTime);
				i++;
			}
		}
	}

	private void HideOrShowObjects(bool status)
	{
		for (int i = 0; i < m_objectsToHide.Length; i++)
		{
			m_objectsToHide[i].SetActive(status);
		}
	}
}
