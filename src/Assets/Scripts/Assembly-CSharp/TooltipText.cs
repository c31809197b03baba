/*
 * Shows a localised tooltip while the pointer is over this object, but only in direct GUI mode or
 * keyboard-and-mouse input.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.EventSystems;

public class TooltipText : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IEventSystemHandler
{
	public LocalizedString m_tooltip;

	public void OnPointerEnter(PointerEventData eventData)
	{
		if (PCBSInput.m_guiMode == PCBSInput.GuiControllerMode.DIRECT || PCBSInput.m_inputMode == PCBSInput.Mode.KEYBOARD_AND_MOUSE)
		{
			ToolTips.Set(m_tooltip, this);
		}
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		// Clears for every input mode, passing this as the tooltip's owner.
		ToolTips.Clear(this);
	}
}
