/*
 * Shows one selectable note colour. Setting the named colour also tints the image, the checkmark
 * property shows or hides the tick, and OnClick exposes the click event of the button found in
 * Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotesAppColourSample : MonoBehaviour
{
	public Image						m_colourImage;
	public RectTransform				m_checkmark;
	public Button						m_button;


	public NotesAppCloud.NamedColour NamedColour
	{
		get { return m_namedColour;	}
		set
		{
			m_namedColour				= value;
			m_colourImage.color			= value.colour;
		}
	}
	public bool CheckmarkVisible
	{
		get { return m_checkmark.gameObject.activeSelf; }
		set { m_checkmark.gameObject.SetActive(value); }
	}
	public Button.ButtonClickedEvent OnClick
	{
		get { return m_button.onClick; }
		set	{ m_button.onClick = value; }
	}


	private NotesAppCloud.NamedColour	m_namedColour;


	public void Awake()
	{
		m_button = GetComponent<Button>();
	}
}
