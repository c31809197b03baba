/// <summary>
/// Maps motherboard form-factor enum values to display names, indexing the name table by the
/// value's integer.
/// </summary>
public static class MotherboardTypeExt
{
	public static string[] s_names = new string[]
	{
		string.Empty,
		"Mini-ITX",
		"Micro-ATX",
		"S-ATX",
		"E-ATX",
		"XL-ATX",
		"Mini-DTX",
		"SSI-EEB",
		"SSI-CEB",
		"Intel NUC",
		"Intel Mini-STX"
	};

	public static string GetUIName(this MotherboardType type)
	{
		return MotherboardTypeExt.s_names[(int)type];
	}
}
