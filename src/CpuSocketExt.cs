/*
 * Maps CPU socket enum values to display names by integer value, and records which sockets are
 * marked used so that list strings include only those. It also decides whether a CPU fits a
 * motherboard socket and can write a localized reason when it does not.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using I2.Loc;

public static class CpuSocketExt
{
	public static string[] s_names = new string[]
	{
		string.Empty,
		"AM3+",
		"AM4",
		"FM2",
		"FM2+",
		"LGA 1151 (Coffee Lake)",
		"LGA 1151 (Kaby Lake)",
		"LGA 1151 (Skylake)",
		"LGA 2011-V3",
		"LGA 2066",
		"TR4",
		"sTRX4",
		"LGA 1200",
		string.Empty
	};

	/// <summary>
	/// Flags are indexed by socket value. SetUsed sets them and BuildListString filters on them.
	/// </summary>
	private static bool[] s_used = new bool[13];

	public static string GetUIName(this CpuSocket type)
	{
		return CpuSocketExt.s_names[(int)type];
	}

	public static string BuildListString(List<CpuSocket> list)
	{
		// When all three LGA 1151 variants are present, Coffee and Kaby are dropped and Sky is
		// shown as "LGA 1151", but only if Sky is marked used.
		if (list.Contains(CpuSocket.LGA_1151_COFFEE) && list.Contains(CpuSocket.LGA_1151_KABY) && list.Contains(CpuSocket.LGA_1151_SKY))
		{
			return string.Join(", ", (from x in list
			where x != CpuSocket.LGA_1151_COFFEE && x != CpuSocket.LGA_1151_KABY
			where CpuSocketExt.s_used[(int)x]
			select (x != CpuSocket.LGA_1151_SKY) ? x.GetUIName() : "LGA 1151").ToArray<string>());
		}
		return string.Join(", ", (from x in list
		where CpuSocketExt.s_used[(int)x]
		select x.GetUIName()).ToArray<string>());
	}

	/// <summary>
	/// The reason is written only when the caller passes a non-null string, so passing null skips
	/// building the message.
	/// </summary>
	public static bool IsCompatible(this CpuSocket cpuSocket, CpuSocket mbSocket, string uiName, ref string reason)
	{
		if (cpuSocket == mbSocket)
		{
			return true;
		}
		// Kaby Lake and Skylake accept each other, while Coffee Lake matches only itself.
		if (cpuSocket == CpuSocket.LGA_1151_KABY || cpuSocket == CpuSocket.LGA_1151_SKY)
		{
			if (mbSocket == CpuSocket.LGA_1151_KABY || mbSocket == CpuSocket.LGA_1151_SKY)
			{
				return true;
			}
			if (reason != null)
			{
				reason = string.Format(ScriptLocalization.Inventory.Incompatible_Socket_2_Options, uiName, CpuSocket.LGA_1151_KABY.GetUIName(), CpuSocket.LGA_1151_SKY.GetUIName());
			}
		}
		else if (reason != null)
		{
			reason = string.Format(ScriptLocalization.Inventory.Incompatible_Socket, uiName, cpuSocket.GetUIName());
		}
		return false;
	}

	public static void SetUsed(CpuSocket type)
	{
		CpuSocketExt.s_used[(int)type] = true;
	}
}
