using I2.Loc;
using UnityEngine;
using UnityEngine.EventSystems;

public class TooltipText : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IEventSystemHandler
{
	public LocalizedString m_tooltip;

	public void OnPointerEnter(PointerEventData eventData)
	{
		if (PCBSInput.m_guiMode == PCBSInput.GUIMode.ConsoleGUI || PCBSInput.m_inputMode == PCBSInput.InputMode.Keyboard)
		{
			ToolTips.Set(m_tooltip, this);
		}
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		ToolTips.Clear(this);
	}
}
