/*
 * Holds the inspector references for a workshop upload form: the layout, the save and cancel
 * buttons, the state texts, the title, description and visibility inputs and a preview image, plus
 * private path strings and a FileExplorer field. It defines no methods of its own.
 */
using PCBS.FileExplorer;
using UnityEngine;
using UnityEngine.UI;

public class UploadToSteamWorkshop : MonoBehaviour
{
	[Header("Layout")]
	[SerializeField]
	private GameObject m_uploadWorkshopLayout;

	[Header("Buttons")]
	[SerializeField]
	private Button m_saveAndUploadButton;
	[SerializeField]
	private GameObject m_saveAndUploadText;
	[SerializeField]
	private GameObject m_uploadingText;
	[SerializeField]
	private Text m_animationText;
	[SerializeField]
	private Button m_cancelWorkshopUploadButton;

	[Header("Input Fields")]
	[SerializeField]
	private InputField m_title;
	[SerializeField]
	private InputField m_description;
	[SerializeField]
	private Dropdown m_visibility;
	[SerializeField]
	private Image m_preview;

	private string contentPath;
	private string previewPath;

	private FileExplorer m_fileExplorer;
}
