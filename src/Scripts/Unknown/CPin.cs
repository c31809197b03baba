/*
 * Abstract blocker that can also be selected, highlighted, toggled, opened and animated, and that
 * gives a localized name for the UI.
 */
using UnityEngine;

public abstract class CPin : CBlocker, IPin, ISelectable
{
	public PinName m_uiName;

	public abstract void SetSelected(bool selected, bool showBlockingState);
	public abstract void SetHighlighted(bool highlighted);
	public string GetUIName()
	{
		// Invalid means there is no name, so an empty string comes back. Any other value is looked
		// up under "PinName/" plus the enum name, e.g. "PinName/CPUShield".
		if (m_uiName != PinName.Invalid)
		{
			return StringExt.Localized("PinName/" + m_uiName, true);
		}
		else
		{
			return string.Empty;
		}
	}
	
	public abstract void TogglePin();
	
	public abstract bool IsOpen();
	public abstract bool IsAnimating();
	

	public abstract void PopOpen();

	public abstract void ReplaceBlocker(Slot oldSlot, Slot newSlot);
}
