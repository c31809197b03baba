/*
 * Moves keyboard focus to Target when Tab is pressed while this input field has focus.
 */
using UnityEngine;
using UnityEngine.UI;

public class TabHandler : MonoBehaviour
{
	[SerializeField]
	private InputField Target;

	private InputField ThisField;

	private void Awake()
	{
		ThisField = GetComponent<InputField>();
	}

	private void Update()
	{
		if (ThisField.isFocused && Input.GetKeyDown(KeyCode.Tab))
		{
			Target.ActivateInputField();
		}
	}
}
