/// <summary>
/// Pin names; Invalid is 0, so an unset value reads as Invalid.
/// </summary>
public enum PinName
{
	Invalid,
	Panel,
	CPUHandle,
	CPUShield,
	MemoryClip,
	DriveBay,
	DriveBayLock,
	CableCover,
	AirFlow
}
