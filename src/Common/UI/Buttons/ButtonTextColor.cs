/*
 * A UI button that also recolors its child Text for each selection state, alongside the base
 * transition. The normal color is read from the text when Awake runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonTextColor : Button
{
	private Color m_textNormalColor;
	public Color m_textHighlightedColor;
	public Color m_textPressedColor;
	public Color m_textDisabledColor;

	private Text m_text;

	protected override void Awake()
	{
		base.Awake();

		m_text = GetComponentInChildren<Text>();
		// The normal color is taken from the text as authored, since that field isn't exposed.
		m_textNormalColor = m_text.color;
	}

	protected override void DoStateTransition(SelectionState state, bool instant)
	{
		base.DoStateTransition(state, instant);

		switch (state)
		{
		case SelectionState.Disabled:
			m_text.color = m_textDisabledColor;
			break;
		case SelectionState.Highlighted:
			m_text.color = m_textHighlightedColor;
			break;
		case SelectionState.Normal:
			m_text.color = m_textNormalColor;
			break;
		case SelectionState.Pressed:
			m_text.color = m_textPressedColor;
			break;
		// Other states, such as Selected, leave the text color unchanged.
		default:
			break;
		}
	}
}
