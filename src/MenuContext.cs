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
		copyrightVersion.text = string.Format(I2.Loc.ScriptLocalization.Menu.Copyright, ((System.IntPtr.Size != 4) ? "x64 " : "x86 ") + Application.version);
	}

	public void SetActive(bool enabled)
	{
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
			int num = 0;
			while (num < m_imagesToFade.Length && !(m_imagesToFade[num] == null))
			{
				UIUtils.CrossFadeAlphaFixed(m_imagesToFade[num], fadeIn, m_fadeTime);
				num++;
			}
		}
	}

	private void HideOrShowObjects(bool status)
	{
		for (int num = 0; num < m_objectsToHide.Length; num++)
		{
			m_objectsToHide[num].SetActive(status);
		}
	}
}
