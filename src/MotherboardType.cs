/// <summary>
/// Motherboard form factors, with NONE first as the default value zero.
/// </summary>
public enum MotherboardType
{
	NONE,
	MINI_ITX,
	MICRO_ATX,
	S_ATX,
	E_ATX,
	XL_ATX,
	MINI_DTX,
	SSI_EEB,
	SSI_CEB,
	INTEL_NUC,
	INTEL_MINI_STX
}
