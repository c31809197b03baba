/// <summary>
/// Returns true only for the optional and required case-part, PCI cover and USB slot types.
/// </summary>
internal static class SlotTypeExt
{
	public static bool CanChangeWhileRunning(this Slot.SlotType type)
	{
		switch (type)
		{
		case Slot.SlotType.CASE_PART_OPTIONAL:
		case Slot.SlotType.CASE_PART_REQUIRED:
		case Slot.SlotType.PCI_COVER:
		case Slot.SlotType.USB:
			return true;
		default:
			return false;
		}
	}
}
