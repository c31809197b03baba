/*
 * Shows a clear button inside an input field only while the field has text, and empties the field
 * when the button is clicked. While the pointer is over the button, the field's end-edit listeners
 * are set aside so they do not fire, then put back.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ClearTextField : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IEventSystemHandler
{
	private InputField m_inputField;

	private Button m_button;

	private InputField.SubmitEvent m_restoreEvent;

	private void Awake()
	{
		m_inputField = GetComponentInParent<InputField>();
		m_inputField.onValueChanged.AddListener(ShowOrHide);
		m_button = GetComponent<Button>();
		m_button.onClick.AddListener(ClearField);
		m_button.gameObject.SetActive(false);
	}

	private void ShowOrHide(string text)
	{
		// Runs on every text change, including the one made by ClearField.
		m_button.gameObject.SetActive(text != string.Empty);
	}

	private void ClearField()
	{
		m_inputField.text = string.Empty;
		// Clearing the text has just hidden the button, so the set-aside listeners are put back
		// here.
		if (m_restoreEvent != null)
		{
			OnPointerExit(null);
		}
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		// The live listeners are saved and replaced with an empty event for as long as the pointer
		// stays on the button.
		m_restoreEvent = m_inputField.onEndEdit;
		m_inputField.onEndEdit = new InputField.SubmitEvent();
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		m_inputField.onEndEdit = m_restoreEvent;
		m_restoreEvent = null;
	}
}
