/*
 * Exposes part description text as static string properties, one per entry, each passing a fixed
 * key made of "PartDesc/" plus the property's own name to Get and returning whatever Get yields.
 * Nothing is cached or stored, so every read calls Get again and callers get the current result of
 * that call each time. The nested PartDesc class is static and partial, so further parts can add
 * properties to the same class, and a name repeated across parts fails to compile. Properties are
 * listed in ordinal name order, which has no effect at runtime.
 */
namespace I2.Loc
{
	public static partial class ScriptLocalization
	{
		public static partial class PartDesc
		{
			/// <summary>
			/// Expression-bodied getter with no backing field. The key literal is the prefix
			/// "PartDesc/" followed by the exact property name, and every entry below keeps that
			/// pattern, so a new entry needs both the property and a matching literal. Renaming
			/// only the property leaves the lookup unchanged, while editing only the literal
			/// changes which entry is read.
			/// </summary>
			public static string PSU_Corsair_1 => Get("PartDesc/PSU_Corsair_1");

			public static string PSU_Corsair_2 => Get("PartDesc/PSU_Corsair_2");

			public static string PSU_Corsair_3 => Get("PartDesc/PSU_Corsair_3");

			public static string PSU_Corsair_4 => Get("PartDesc/PSU_Corsair_4");

			/// <summary>
			/// Every entry in this group differs only in its numeric suffix. Each one is a separate
			/// member with its own literal, so changing one key never affects its neighbours.
			/// </summary>
			public static string PSU_Corsair_5 => Get("PartDesc/PSU_Corsair_5");

			public static string PSU_Corsair_6 => Get("PartDesc/PSU_Corsair_6");

			public static string PSU_Corsair_7 => Get("PartDesc/PSU_Corsair_7");

			public static string PSU_Corsair_8 => Get("PartDesc/PSU_Corsair_8");

			public static string PSU_Deepcool_1 => Get("PartDesc/PSU_Deepcool_1");

			public static string PSU_Deepcool_2 => Get("PartDesc/PSU_Deepcool_2");

			public static string PSU_Deepcool_3 => Get("PartDesc/PSU_Deepcool_3");

			/// <summary>
			/// Names compare character by character rather than numerically, so suffix 10 appears
			/// before 2: "1" sorts before "2". Each property does its own lookup, so the order is
			/// only for reading.
			/// </summary>
			public static string PSU_JALNOVEX_10 => Get("PartDesc/PSU_JALNOVEX_10");

			public static string PSU_JALNOVEX_11 => Get("PartDesc/PSU_JALNOVEX_11");

			public static string PSU_JALNOVEX_12 => Get("PartDesc/PSU_JALNOVEX_12");

			public static string PSU_JALNOVEX_13 => Get("PartDesc/PSU_JALNOVEX_13");

			public static string PSU_JALNOVEX_14 => Get("PartDesc/PSU_JALNOVEX_14");

			/// <summary>
			/// The suffixes in this group are not contiguous (2, then 6 through 14), so a suffix
			/// cannot be used to compute or loop over keys. Each description is reached only
			/// through its own named property.
			/// </summary>
			public static string PSU_JALNOVEX_2 => Get("PartDesc/PSU_JALNOVEX_2");

			public static string PSU_JALNOVEX_6 => Get("PartDesc/PSU_JALNOVEX_6");

			public static string PSU_JALNOVEX_7 => Get("PartDesc/PSU_JALNOVEX_7");

			public static string PSU_JALNOVEX_8 => Get("PartDesc/PSU_JALNOVEX_8");

			public static string PSU_JALNOVEX_9 => Get("PartDesc/PSU_JALNOVEX_9");

			/// <summary>
			/// These suffixes run 1, 4, 7 and on in steps of three up to 19, then 20. Ordinal
			/// sorting puts 10 through 20 ahead of 4 and 7.
			/// </summary>
			public static string PSU_FSP_1 => Get("PartDesc/PSU_FSP_1");

			public static string PSU_FSP_10 => Get("PartDesc/PSU_FSP_10");

			public static string PSU_FSP_13 => Get("PartDesc/PSU_FSP_13");

			public static string PSU_FSP_16 => Get("PartDesc/PSU_FSP_16");

			public static string PSU_FSP_19 => Get("PartDesc/PSU_FSP_19");

			public static string PSU_FSP_20 => Get("PartDesc/PSU_FSP_20");

			public static string PSU_FSP_4 => Get("PartDesc/PSU_FSP_4");

			public static string PSU_FSP_7 => Get("PartDesc/PSU_FSP_7");

			public static string PSU_Gigabyte_1 => Get("PartDesc/PSU_Gigabyte_1");

			public static string PSU_Gigabyte_2 => Get("PartDesc/PSU_Gigabyte_2");

			/// <summary>
			/// This group opens at suffix 10 and closes with 2, 3, 8 and 9 for the same ordinal
			/// reason. When checking whether an index already exists, scan the whole group rather
			/// than the spot where numeric order would place it.
			/// </summary>
			public static string PSU_SilverStone_10 => Get("PartDesc/PSU_SilverStone_10");

			public static string PSU_SilverStone_11 => Get("PartDesc/PSU_SilverStone_11");

			public static string PSU_SilverStone_12 => Get("PartDesc/PSU_SilverStone_12");

			public static string PSU_SilverStone_13 => Get("PartDesc/PSU_SilverStone_13");

			public static string PSU_SilverStone_15 => Get("PartDesc/PSU_SilverStone_15");

			public static string PSU_SilverStone_16 => Get("PartDesc/PSU_SilverStone_16");

			public static string PSU_SilverStone_17 => Get("PartDesc/PSU_SilverStone_17");

			public static string PSU_SilverStone_18 => Get("PartDesc/PSU_SilverStone_18");

			public static string PSU_SilverStone_2 => Get("PartDesc/PSU_SilverStone_2");

			public static string PSU_SilverStone_20 => Get("PartDesc/PSU_SilverStone_20");

			public static string PSU_SilverStone_21 => Get("PartDesc/PSU_SilverStone_21");

			public static string PSU_SilverStone_22 => Get("PartDesc/PSU_SilverStone_22");

			public static string PSU_SilverStone_23 => Get("PartDesc/PSU_SilverStone_23");

			public static string PSU_SilverStone_24 => Get("PartDesc/PSU_SilverStone_24");

			public static string PSU_SilverStone_25 => Get("PartDesc/PSU_SilverStone_25");

			public static string PSU_SilverStone_26 => Get("PartDesc/PSU_SilverStone_26");

			public static string PSU_SilverStone_27 => Get("PartDesc/PSU_SilverStone_27");

			public static string PSU_SilverStone_3 => Get("PartDesc/PSU_SilverStone_3");

			public static string PSU_SilverStone_8 => Get("PartDesc/PSU_SilverStone_8");

			public static string PSU_SilverStone_9 => Get("PartDesc/PSU_SilverStone_9");

			public static string PSU_Thermaltake_1 => Get("PartDesc/PSU_Thermaltake_1");

			public static string PSU_Thermaltake_2 => Get("PartDesc/PSU_Thermaltake_2");

			/// <summary>
			/// The suffixes here are the single digits 1 to 5, so ordinal and numeric order
			/// coincide.
			/// </summary>
			public static string PSU_TIC_1 => Get("PartDesc/PSU_TIC_1");

			public static string PSU_TIC_2 => Get("PartDesc/PSU_TIC_2");

			public static string PSU_TIC_3 => Get("PartDesc/PSU_TIC_3");

			public static string PSU_TIC_4 => Get("PartDesc/PSU_TIC_4");

			public static string PSU_TIC_5 => Get("PartDesc/PSU_TIC_5");

			/// <summary>
			/// Entries without the PSU_ or RAM_ prefix still sit under the same "PartDesc/" key
			/// prefix. That shared prefix, not the shape of the property name, is what groups them
			/// with the rest.
			/// </summary>
			public static string RAIJINTEK_WC_CONNECTOR_1 => Get("PartDesc/RAIJINTEK_WC_CONNECTOR_1");

			public static string RAIJINTEK_WC_CPU_1 => Get("PartDesc/RAIJINTEK_WC_CPU_1");

			public static string RAIJINTEK_WC_CPU_2 => Get("PartDesc/RAIJINTEK_WC_CPU_2");

			public static string RAIJINTEK_WC_PUMP_1 => Get("PartDesc/RAIJINTEK_WC_PUMP_1");

			public static string RAIJINTEK_WC_RADIATOR_1 => Get("PartDesc/RAIJINTEK_WC_RADIATOR_1");

			public static string RAIJINTEK_WC_RADIATOR_2 => Get("PartDesc/RAIJINTEK_WC_RADIATOR_2");

			/// <summary>
			/// In a group with suffixes 1 to 29 like this one, ordinal order gives 1, then 10 to
			/// 19, then 2, then 20 to 29, then 3 to 9.
			/// </summary>
			public static string RAM_ADATA_1 => Get("PartDesc/RAM_ADATA_1");

			public static string RAM_ADATA_10 => Get("PartDesc/RAM_ADATA_10");

			public static string RAM_ADATA_11 => Get("PartDesc/RAM_ADATA_11");

			public static string RAM_ADATA_12 => Get("PartDesc/RAM_ADATA_12");

			public static string RAM_ADATA_13 => Get("PartDesc/RAM_ADATA_13");

			public static string RAM_ADATA_14 => Get("PartDesc/RAM_ADATA_14");

			public static string RAM_ADATA_15 => Get("PartDesc/RAM_ADATA_15");

			public static string RAM_ADATA_16 => Get("PartDesc/RAM_ADATA_16");

			public static string RAM_ADATA_17 => Get("PartDesc/RAM_ADATA_17");

			public static string RAM_ADATA_18 => Get("PartDesc/RAM_ADATA_18");

			public static string RAM_ADATA_19 => Get("PartDesc/RAM_ADATA_19");

			/// <summary>
			/// Suffix 2 lands after 19 for the same reason. A repeated property name in the class
			/// is a compile error, but two different names carrying the same key literal would
			/// compile and read the same entry.
			/// </summary>
			public static string RAM_ADATA_2 => Get("PartDesc/RAM_ADATA_2");

			public static string RAM_ADATA_20 => Get("PartDesc/RAM_ADATA_20");

			public static string RAM_ADATA_21 => Get("PartDesc/RAM_ADATA_21");

			public static string RAM_ADATA_22 => Get("PartDesc/RAM_ADATA_22");

			public static string RAM_ADATA_23 => Get("PartDesc/RAM_ADATA_23");

			public static string RAM_ADATA_24 => Get("PartDesc/RAM_ADATA_24");

			public static string RAM_ADATA_25 => Get("PartDesc/RAM_ADATA_25");

			public static string RAM_ADATA_26 => Get("PartDesc/RAM_ADATA_26");

			public static string RAM_ADATA_27 => Get("PartDesc/RAM_ADATA_27");

			public static string RAM_ADATA_28 => Get("PartDesc/RAM_ADATA_28");

			public static string RAM_ADATA_29 => Get("PartDesc/RAM_ADATA_29");

			public static string RAM_ADATA_3 => Get("PartDesc/RAM_ADATA_3");

			public static string RAM_ADATA_4 => Get("PartDesc/RAM_ADATA_4");

			public static string RAM_ADATA_5 => Get("PartDesc/RAM_ADATA_5");

			public static string RAM_ADATA_6 => Get("PartDesc/RAM_ADATA_6");

			public static string RAM_ADATA_7 => Get("PartDesc/RAM_ADATA_7");

			public static string RAM_ADATA_8 => Get("PartDesc/RAM_ADATA_8");

			public static string RAM_ADATA_9 => Get("PartDesc/RAM_ADATA_9");

			/// <summary>
			/// This group skips values such as 4 and 7 to 12, so its highest suffix, 42, does not
			/// give its size: it holds 25 entries.
			/// </summary>
			public static string RAM_Corsair_1 => Get("PartDesc/RAM_Corsair_1");

			public static string RAM_Corsair_13 => Get("PartDesc/RAM_Corsair_13");

			public static string RAM_Corsair_15 => Get("PartDesc/RAM_Corsair_15");

			public static string RAM_Corsair_16 => Get("PartDesc/RAM_Corsair_16");

			public static string RAM_Corsair_17 => Get("PartDesc/RAM_Corsair_17");

			public static string RAM_Corsair_18 => Get("PartDesc/RAM_Corsair_18");

			public static string RAM_Corsair_19 => Get("PartDesc/RAM_Corsair_19");

			public static string RAM_Corsair_2 => Get("PartDesc/RAM_Corsair_2");

			public static string RAM_Corsair_23 => Get("PartDesc/RAM_Corsair_23");

			public static string RAM_Corsair_25 => Get("PartDesc/RAM_Corsair_25");

			public static string RAM_Corsair_27 => Get("PartDesc/RAM_Corsair_27");

			public static string RAM_Corsair_28 => Get("PartDesc/RAM_Corsair_28");

			public static string RAM_Corsair_3 => Get("PartDesc/RAM_Corsair_3");

			public static string RAM_Corsair_31 => Get("PartDesc/RAM_Corsair_31");

			public static string RAM_Corsair_34 => Get("PartDesc/RAM_Corsair_34");

			public static string RAM_Corsair_35 => Get("PartDesc/RAM_Corsair_35");

			public static string RAM_Corsair_36 => Get("PartDesc/RAM_Corsair_36");

			public static string RAM_Corsair_37 => Get("PartDesc/RAM_Corsair_37");

			public static string RAM_Corsair_38 => Get("PartDesc/RAM_Corsair_38");

			public static string RAM_Corsair_39 => Get("PartDesc/RAM_Corsair_39");

			public static string RAM_Corsair_40 => Get("PartDesc/RAM_Corsair_40");

			public static string RAM_Corsair_41 => Get("PartDesc/RAM_Corsair_41");

			public static string RAM_Corsair_42 => Get("PartDesc/RAM_Corsair_42");

			public static string RAM_Corsair_5 => Get("PartDesc/RAM_Corsair_5");

			public static string RAM_Corsair_6 => Get("PartDesc/RAM_Corsair_6");

			/// <summary>
			/// A group can hold a single entry. Its key still carries the _1 suffix, so the literal
			/// must include it.
			/// </summary>
			public static string RAM_Gigabyte_1 => Get("PartDesc/RAM_Gigabyte_1");

			/// <summary>
			/// Thirty-two entries with unbroken suffixes 1 to 32, listed in ordinal order.
			/// </summary>
			public static string RAM_Gskill_1 => Get("PartDesc/RAM_Gskill_1");

			public static string RAM_Gskill_10 => Get("PartDesc/RAM_Gskill_10");

			public static string RAM_Gskill_11 => Get("PartDesc/RAM_Gskill_11");

			public static string RAM_Gskill_12 => Get("PartDesc/RAM_Gskill_12");

			public static string RAM_Gskill_13 => Get("PartDesc/RAM_Gskill_13");

			public static string RAM_Gskill_14 => Get("PartDesc/RAM_Gskill_14");

			public static string RAM_Gskill_15 => Get("PartDesc/RAM_Gskill_15");

			public static string RAM_Gskill_16 => Get("PartDesc/RAM_Gskill_16");

			public static string RAM_Gskill_17 => Get("PartDesc/RAM_Gskill_17");

			public static string RAM_Gskill_18 => Get("PartDesc/RAM_Gskill_18");

			public static string RAM_Gskill_19 => Get("PartDesc/RAM_Gskill_19");

			public static string RAM_Gskill_2 => Get("PartDesc/RAM_Gskill_2");

			public static string RAM_Gskill_20 => Get("PartDesc/RAM_Gskill_20");

			public static string RAM_Gskill_21 => Get("PartDesc/RAM_Gskill_21");

			public static string RAM_Gskill_22 => Get("PartDesc/RAM_Gskill_22");

			public static string RAM_Gskill_23 => Get("PartDesc/RAM_Gskill_23");

			public static string RAM_Gskill_24 => Get("PartDesc/RAM_Gskill_24");

			public static string RAM_Gskill_25 => Get("PartDesc/RAM_Gskill_25");

			public static string RAM_Gskill_26 => Get("PartDesc/RAM_Gskill_26");

			public static string RAM_Gskill_27 => Get("PartDesc/RAM_Gskill_27");

			public static string RAM_Gskill_28 => Get("PartDesc/RAM_Gskill_28");

			public static string RAM_Gskill_29 => Get("PartDesc/RAM_Gskill_29");

			/// <summary>
			/// Suffix 3 comes after 29 here, and 4 to 9 follow 32, for the same
			/// character-by-character ordering.
			/// </summary>
			public static string RAM_Gskill_3 => Get("PartDesc/RAM_Gskill_3");

			public static string RAM_Gskill_30 => Get("PartDesc/RAM_Gskill_30");

			public static string RAM_Gskill_31 => Get("PartDesc/RAM_Gskill_31");

			public static string RAM_Gskill_32 => Get("PartDesc/RAM_Gskill_32");

			public static string RAM_Gskill_4 => Get("PartDesc/RAM_Gskill_4");

			public static string RAM_Gskill_5 => Get("PartDesc/RAM_Gskill_5");

			public static string RAM_Gskill_6 => Get("PartDesc/RAM_Gskill_6");

			public static string RAM_Gskill_7 => Get("PartDesc/RAM_Gskill_7");

			public static string RAM_Gskill_8 => Get("PartDesc/RAM_Gskill_8");

			public static string RAM_Gskill_9 => Get("PartDesc/RAM_Gskill_9");

			/// <summary>
			/// Fifteen entries with suffixes 1 to 15. Ordinal order puts 10 to 15 directly after 1.
			/// </summary>
			public static string RAM_Patriot_1 => Get("PartDesc/RAM_Patriot_1");

			public static string RAM_Patriot_10 => Get("PartDesc/RAM_Patriot_10");

			public static string RAM_Patriot_11 => Get("PartDesc/RAM_Patriot_11");

			public static string RAM_Patriot_12 => Get("PartDesc/RAM_Patriot_12");

			public static string RAM_Patriot_13 => Get("PartDesc/RAM_Patriot_13");

			public static string RAM_Patriot_14 => Get("PartDesc/RAM_Patriot_14");

			public static string RAM_Patriot_15 => Get("PartDesc/RAM_Patriot_15");

			public static string RAM_Patriot_2 => Get("PartDesc/RAM_Patriot_2");

			public static string RAM_Patriot_3 => Get("PartDesc/RAM_Patriot_3");

			public static string RAM_Patriot_4 => Get("PartDesc/RAM_Patriot_4");

			public static string RAM_Patriot_5 => Get("PartDesc/RAM_Patriot_5");

			public static string RAM_Patriot_6 => Get("PartDesc/RAM_Patriot_6");

			public static string RAM_Patriot_7 => Get("PartDesc/RAM_Patriot_7");

			public static string RAM_Patriot_8 => Get("PartDesc/RAM_Patriot_8");

			public static string RAM_Patriot_9 => Get("PartDesc/RAM_Patriot_9");

			/// <summary>
			/// The largest group in this part: thirty-eight entries with suffixes 1 to 38 and no
			/// gaps.
			/// </summary>
			public static string RAM_TeamGroup_1 => Get("PartDesc/RAM_TeamGroup_1");

			public static string RAM_TeamGroup_10 => Get("PartDesc/RAM_TeamGroup_10");

			public static string RAM_TeamGroup_11 => Get("PartDesc/RAM_TeamGroup_11");

			public static string RAM_TeamGroup_12 => Get("PartDesc/RAM_TeamGroup_12");

			public static string RAM_TeamGroup_13 => Get("PartDesc/RAM_TeamGroup_13");

			public static string RAM_TeamGroup_14 => Get("PartDesc/RAM_TeamGroup_14");

			public static string RAM_TeamGroup_15 => Get("PartDesc/RAM_TeamGroup_15");

			public static string RAM_TeamGroup_16 => Get("PartDesc/RAM_TeamGroup_16");

			public static string RAM_TeamGroup_17 => Get("PartDesc/RAM_TeamGroup_17");

			public static string RAM_TeamGroup_18 => Get("PartDesc/RAM_TeamGroup_18");

			public static string RAM_TeamGroup_19 => Get("PartDesc/RAM_TeamGroup_19");

			public static string RAM_TeamGroup_2 => Get("PartDesc/RAM_TeamGroup_2");

			public static string RAM_TeamGroup_20 => Get("PartDesc/RAM_TeamGroup_20");

			public static string RAM_TeamGroup_21 => Get("PartDesc/RAM_TeamGroup_21");

			public static string RAM_TeamGroup_22 => Get("PartDesc/RAM_TeamGroup_22");

			public static string RAM_TeamGroup_23 => Get("PartDesc/RAM_TeamGroup_23");

			public static string RAM_TeamGroup_24 => Get("PartDesc/RAM_TeamGroup_24");

			public static string RAM_TeamGroup_25 => Get("PartDesc/RAM_TeamGroup_25");

			public static string RAM_TeamGroup_26 => Get("PartDesc/RAM_TeamGroup_26");

			public static string RAM_TeamGroup_27 => Get("PartDesc/RAM_TeamGroup_27");

			public static string RAM_TeamGroup_28 => Get("PartDesc/RAM_TeamGroup_28");

			public static string RAM_TeamGroup_29 => Get("PartDesc/RAM_TeamGroup_29");

			/// <summary>
			/// Suffix 3 follows 29, and 30 to 38 come right after it, before 4 to 9.
			/// </summary>
			public static string RAM_TeamGroup_3 => Get("PartDesc/RAM_TeamGroup_3");

			public static string RAM_TeamGroup_30 => Get("PartDesc/RAM_TeamGroup_30");

			public static string RAM_TeamGroup_31 => Get("PartDesc/RAM_TeamGroup_31");

			public static string RAM_TeamGroup_32 => Get("PartDesc/RAM_TeamGroup_32");

			public static string RAM_TeamGroup_33 => Get("PartDesc/RAM_TeamGroup_33");

			public static string RAM_TeamGroup_34 => Get("PartDesc/RAM_TeamGroup_34");

			public static string RAM_TeamGroup_35 => Get("PartDesc/RAM_TeamGroup_35");

			public static string RAM_TeamGroup_36 => Get("PartDesc/RAM_TeamGroup_36");

			public static string RAM_TeamGroup_37 => Get("PartDesc/RAM_TeamGroup_37");

			public static string RAM_TeamGroup_38 => Get("PartDesc/RAM_TeamGroup_38");

			public static string RAM_TeamGroup_4 => Get("PartDesc/RAM_TeamGroup_4");

			public static string RAM_TeamGroup_5 => Get("PartDesc/RAM_TeamGroup_5");

			public static string RAM_TeamGroup_6 => Get("PartDesc/RAM_TeamGroup_6");

			public static string RAM_TeamGroup_7 => Get("PartDesc/RAM_TeamGroup_7");

			public static string RAM_TeamGroup_8 => Get("PartDesc/RAM_TeamGroup_8");

			public static string RAM_TeamGroup_9 => Get("PartDesc/RAM_TeamGroup_9");

			/// <summary>
			/// Seven entries with suffixes 1, 3, 7, 8, 9, 11 and 12. In ordinal order 11 and 12 sit
			/// between 1 and 3.
			/// </summary>
			public static string RAM_TIC_1 => Get("PartDesc/RAM_TIC_1");

			public static string RAM_TIC_11 => Get("PartDesc/RAM_TIC_11");

			public static string RAM_TIC_12 => Get("PartDesc/RAM_TIC_12");

			public static string RAM_TIC_3 => Get("PartDesc/RAM_TIC_3");

			public static string RAM_TIC_7 => Get("PartDesc/RAM_TIC_7");

			public static string RAM_TIC_8 => Get("PartDesc/RAM_TIC_8");

			public static string RAM_TIC_9 => Get("PartDesc/RAM_TIC_9");

			/// <summary>
			/// The last group exposes suffixes 2, 3, 4 and 7 only, so this part defines no _1
			/// property for it.
			/// </summary>
			public static string RAZER_HEADSET_2 => Get("PartDesc/RAZER_HEADSET_2");

			public static string RAZER_HEADSET_3 => Get("PartDesc/RAZER_HEADSET_3");

			public static string RAZER_HEADSET_4 => Get("PartDesc/RAZER_HEADSET_4");

			/// <summary>
			/// Like every other member here, this property holds no state and adds no fallback.
			/// Each read returns exactly what Get produces for its key at that moment.
			/// </summary>
			public static string RAZER_HEADSET_7 => Get("PartDesc/RAZER_HEADSET_7");
		}
	}
}
