/*
 * Exposes localized part-description texts as named static string properties nested under
 * ScriptLocalization.PartDesc, so callers write a member access instead of building key strings.
 * Every property has the same shape: a getter with no backing field passes the fixed key
 * "PartDesc/" plus its own name to ScriptLocalization.Get and returns that call's result
 * unchanged. No state is kept here, so the properties can be read in any order and as often as
 * needed. Which text comes back, and for which language, is decided entirely inside Get.
 */
namespace I2.Loc
{
	public static partial class ScriptLocalization
	{
		public static partial class PartDesc
		{
			/// <summary>
			/// The property is read-only, with no setter, so its text can change only through
			/// whatever Get consults, never by assignment here. The getter runs again on every
			/// read, so code that copies the returned string into a field or label keeps the text
			/// as it was at that read.
			/// </summary>
			public static string Case_Deepcool_7
			{
				get
				{
					// The key is a string literal and is not derived from the property name at run
					// time. Renaming the property leaves the "PartDesc/Case_..." literal
					// untouched, so a rename must edit both, or the property will keep asking for
					// the old term.
					return ScriptLocalization.Get("PartDesc/Case_Deepcool_7");
				}
			}

			/// <summary>
			/// This property sits directly after its neighbour with suffix 7. The trailing number
			/// is only characters in the key and is never parsed or compared numerically, so 8 has
			/// no arithmetic link to 7.
			/// </summary>
			public static string Case_Deepcool_8
			{
				get
				{
					// Qualifying the call as ScriptLocalization.Get makes it bind to the outer
					// class's static method. An unqualified Get would resolve first to any member
					// named Get that PartDesc itself declared, because members of the nested class
					// are found before those of the enclosing class.
					return ScriptLocalization.Get("PartDesc/Case_Deepcool_8");
				}
			}

			/// <summary>
			/// Start of an eleven-member family whose suffixes are laid out in text order rather
			/// than numeric order: 1, 10, 11, then 2 through 9. The character '1' sorts before '2'
			/// no matter what follows it.
			/// </summary>
			public static string Case_JALNOVEX_1
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_JALNOVEX_1");
				}
			}

			public static string Case_JALNOVEX_10
			{
				get
				{
					// The keys ending in _1 and _10 differ by one trailing character. Dropping the
					// 0 while editing still compiles, but the property would then request the
					// family's first term instead of its tenth.
					return ScriptLocalization.Get("PartDesc/Case_JALNOVEX_10");
				}
			}

			public static string Case_JALNOVEX_11
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_JALNOVEX_11");
				}
			}

			/// <summary>
			/// This property is placed after the _11 accessor, following the text ordering of this
			/// family. A new suffix such as 12 would go between 11 and this one to keep that
			/// layout.
			/// </summary>
			public static string Case_JALNOVEX_2
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_JALNOVEX_2");
				}
			}

			public static string Case_JALNOVEX_3
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_JALNOVEX_3");
				}
			}

			public static string Case_JALNOVEX_4
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_JALNOVEX_4");
				}
			}

			public static string Case_JALNOVEX_5
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_JALNOVEX_5");
				}
			}

			public static string Case_JALNOVEX_6
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_JALNOVEX_6");
				}
			}

			public static string Case_JALNOVEX_7
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_JALNOVEX_7");
				}
			}

			public static string Case_JALNOVEX_8
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_JALNOVEX_8");
				}
			}

			public static string Case_JALNOVEX_9
			{
				get
				{
					// Last of its family: in character order "9" comes after "8" and after every
					// suffix starting with 1, so the single digit 9 closes the run.
					return ScriptLocalization.Get("PartDesc/Case_JALNOVEX_9");
				}
			}

			/// <summary>
			/// A family with a single member follows the same pattern. The "Fan_" segment after
			/// "Case_" is carried into the key exactly as it appears in the property name.
			/// </summary>
			public static string Case_Fan_Antec_1
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_Antec_1");
				}
			}

			/// <summary>
			/// Fourteen accessors follow under this segment. By the same text ordering, suffixes 10
			/// to 14 are placed between 1 and 2.
			/// </summary>
			public static string Case_Fan_ARCTIC_1
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_ARCTIC_1");
				}
			}

			public static string Case_Fan_ARCTIC_10
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_ARCTIC_10");
				}
			}

			public static string Case_Fan_ARCTIC_11
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_ARCTIC_11");
				}
			}

			public static string Case_Fan_ARCTIC_12
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_ARCTIC_12");
				}
			}

			public static string Case_Fan_ARCTIC_13
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_ARCTIC_13");
				}
			}

			public static string Case_Fan_ARCTIC_14
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_ARCTIC_14");
				}
			}

			public static string Case_Fan_ARCTIC_2
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_ARCTIC_2");
				}
			}

			public static string Case_Fan_ARCTIC_3
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_ARCTIC_3");
				}
			}

			public static string Case_Fan_ARCTIC_4
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_ARCTIC_4");
				}
			}

			public static string Case_Fan_ARCTIC_5
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_ARCTIC_5");
				}
			}

			public static string Case_Fan_ARCTIC_6
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_ARCTIC_6");
				}
			}

			public static string Case_Fan_ARCTIC_7
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_ARCTIC_7");
				}
			}

			public static string Case_Fan_ARCTIC_8
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_ARCTIC_8");
				}
			}

			public static string Case_Fan_ARCTIC_9
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_ARCTIC_9");
				}
			}

			/// <summary>
			/// Unlike its all-capital neighbours, this segment is lower case, and the key literal
			/// keeps that casing character for character. Nothing here normalizes case, so the
			/// literal reaches Get exactly as typed, and changing its casing changes the key.
			/// </summary>
			public static string Case_Fan_bequiet_1
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_bequiet_1");
				}
			}

			public static string Case_Fan_bequiet_2
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_bequiet_2");
				}
			}

			public static string Case_Fan_bequiet_3
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_bequiet_3");
				}
			}

			public static string Case_Fan_bequiet_4
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_bequiet_4");
				}
			}

			public static string Case_Fan_bequiet_5
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_bequiet_5");
				}
			}

			public static string Case_Fan_bequiet_6
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_bequiet_6");
				}
			}

			/// <summary>
			/// Suffix numbering restarts at 1 for each family. This _1 and the _1 under the
			/// previous family are unrelated terms that only the full key string tells apart.
			/// </summary>
			public static string Case_Fan_CORSAIR_1
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_CORSAIR_1");
				}
			}

			public static string Case_Fan_CORSAIR_2
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_CORSAIR_2");
				}
			}

			public static string Case_Fan_CORSAIR_3
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_CORSAIR_3");
				}
			}

			public static string Case_Fan_CORSAIR_4
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_CORSAIR_4");
				}
			}

			public static string Case_Fan_CORSAIR_5
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_CORSAIR_5");
				}
			}

			public static string Case_Fan_CORSAIR_6
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_CORSAIR_6");
				}
			}

			/// <summary>
			/// Four accessors with suffixes 1 to 4 follow. All are below 10, so text order and
			/// numeric order agree for this family.
			/// </summary>
			public static string Case_Fan_Cryorig_1
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_Cryorig_1");
				}
			}

			public static string Case_Fan_Cryorig_2
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_Cryorig_2");
				}
			}

			public static string Case_Fan_Cryorig_3
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_Cryorig_3");
				}
			}

			public static string Case_Fan_Cryorig_4
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_Cryorig_4");
				}
			}

			/// <summary>
			/// The segment after "Fan_" repeats the segment used by the first two properties here,
			/// which have no "Fan_". The two families therefore produce different keys and name
			/// separate terms, so they must not be merged.
			/// </summary>
			public static string Case_Fan_Deepcool_1
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_Deepcool_1");
				}
			}

			public static string Case_Fan_Deepcool_2
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_Deepcool_2");
				}
			}

			public static string Case_Fan_Deepcool_3
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_Deepcool_3");
				}
			}

			/// <summary>
			/// Three short accessors follow. The key is a compile-time literal, so no string
			/// concatenation happens on a read, only the Get call itself.
			/// </summary>
			public static string Case_Fan_EKWB_1
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_EKWB_1");
				}
			}

			public static string Case_Fan_EKWB_2
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_EKWB_2");
				}
			}

			public static string Case_Fan_EKWB_3
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_EKWB_3");
				}
			}

			/// <summary>
			/// Eight accessors follow, ordered 1 to 8. A later case family begins with the same
			/// letters but spells its segment differently in the key, so the two resolve
			/// independently.
			/// </summary>
			public static string Case_Fan_Fractal_1
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_Fractal_1");
				}
			}

			public static string Case_Fan_Fractal_2
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_Fractal_2");
				}
			}

			public static string Case_Fan_Fractal_3
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_Fractal_3");
				}
			}

			public static string Case_Fan_Fractal_4
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_Fractal_4");
				}
			}

			public static string Case_Fan_Fractal_5
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_Fractal_5");
				}
			}

			public static string Case_Fan_Fractal_6
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_Fractal_6");
				}
			}

			public static string Case_Fan_Fractal_7
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_Fractal_7");
				}
			}

			public static string Case_Fan_Fractal_8
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_Fractal_8");
				}
			}

			/// <summary>
			/// This two-member fan family shares its middle segment with a three-member case family
			/// further down. The "Fan_" part keeps their keys apart even where suffixes coincide,
			/// so each _1 asks for a different term.
			/// </summary>
			public static string Case_Fan_FSP_1
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_FSP_1");
				}
			}

			public static string Case_Fan_FSP_2
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_FSP_2");
				}
			}

			/// <summary>
			/// Worked example of key building: the property name Case_Fan_Generic_1 has 18
			/// characters, and the literal is "PartDesc/" (9 characters) followed by those 18, 27
			/// characters in all. The text before the slash equals the nested class name PartDesc.
			/// </summary>
			public static string Case_Fan_Generic_1
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_Generic_1");
				}
			}

			public static string Case_Fan_Generic_2
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_Generic_2");
				}
			}

			/// <summary>
			/// Third and last of its family. Suffixes 1 to 3 need no special ordering because each
			/// is a single digit.
			/// </summary>
			public static string Case_Fan_Generic_3
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_Generic_3");
				}
			}

			/// <summary>
			/// Nine accessors follow, with suffixes 1 through 9. All are single digits, so this run
			/// reads in plain numeric order.
			/// </summary>
			public static string Case_Fan_InWin_1
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_InWin_1");
				}
			}

			public static string Case_Fan_InWin_2
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_InWin_2");
				}
			}

			public static string Case_Fan_InWin_3
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_InWin_3");
				}
			}

			public static string Case_Fan_InWin_4
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_InWin_4");
				}
			}

			public static string Case_Fan_InWin_5
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_InWin_5");
				}
			}

			public static string Case_Fan_InWin_6
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_InWin_6");
				}
			}

			public static string Case_Fan_InWin_7
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_InWin_7");
				}
			}

			public static string Case_Fan_InWin_8
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_InWin_8");
				}
			}

			public static string Case_Fan_InWin_9
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_InWin_9");
				}
			}

			/// <summary>
			/// Eight accessors follow under this segment. The same segment also heads a much larger
			/// case family later on, and only the presence of "Fan_" distinguishes the two sets of
			/// keys.
			/// </summary>
			public static string Case_Fan_NZXT_1
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_NZXT_1");
				}
			}

			public static string Case_Fan_NZXT_2
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_NZXT_2");
				}
			}

			public static string Case_Fan_NZXT_3
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_NZXT_3");
				}
			}

			public static string Case_Fan_NZXT_4
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_NZXT_4");
				}
			}

			public static string Case_Fan_NZXT_5
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_NZXT_5");
				}
			}

			public static string Case_Fan_NZXT_6
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_NZXT_6");
				}
			}

			public static string Case_Fan_NZXT_7
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_NZXT_7");
				}
			}

			public static string Case_Fan_NZXT_8
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_NZXT_8");
				}
			}

			/// <summary>
			/// Four accessors follow. Adding a fifth means writing a new property and a matching
			/// literal, because nothing here enumerates or generates members from a list.
			/// </summary>
			public static string Case_Fan_Raijintek_1
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_Raijintek_1");
				}
			}

			public static string Case_Fan_Raijintek_2
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_Raijintek_2");
				}
			}

			public static string Case_Fan_Raijintek_3
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_Raijintek_3");
				}
			}

			public static string Case_Fan_Raijintek_4
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_Raijintek_4");
				}
			}

			/// <summary>
			/// Two accessors follow. Each property is static, so it is reached through the type
			/// path without any instance of the outer or nested class.
			/// </summary>
			public static string Case_Fan_SilverStone_1
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_SilverStone_1");
				}
			}

			public static string Case_Fan_SilverStone_2
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_SilverStone_2");
				}
			}

			/// <summary>
			/// Three accessors close the fan families. The properties that follow drop the "Fan_"
			/// segment from both name and key.
			/// </summary>
			public static string Case_Fan_Thermaltake_1
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_Thermaltake_1");
				}
			}

			public static string Case_Fan_Thermaltake_2
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_Thermaltake_2");
				}
			}

			public static string Case_Fan_Thermaltake_3
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Fan_Thermaltake_3");
				}
			}

			/// <summary>
			/// The largest text-ordered run so far has 27 members: 1, then 10 to 19, then 2, then
			/// 20 to 27, then 3 to 9. To find suffix 3, look after 27, not after 2.
			/// </summary>
			public static string Case_FractalDesign_1
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_FractalDesign_1");
				}
			}

			public static string Case_FractalDesign_10
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_FractalDesign_10");
				}
			}

			public static string Case_FractalDesign_11
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_FractalDesign_11");
				}
			}

			public static string Case_FractalDesign_12
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_FractalDesign_12");
				}
			}

			public static string Case_FractalDesign_13
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_FractalDesign_13");
				}
			}

			public static string Case_FractalDesign_14
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_FractalDesign_14");
				}
			}

			public static string Case_FractalDesign_15
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_FractalDesign_15");
				}
			}

			public static string Case_FractalDesign_16
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_FractalDesign_16");
				}
			}

			public static string Case_FractalDesign_17
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_FractalDesign_17");
				}
			}

			public static string Case_FractalDesign_18
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_FractalDesign_18");
				}
			}

			public static string Case_FractalDesign_19
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_FractalDesign_19");
				}
			}

			public static string Case_FractalDesign_2
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_FractalDesign_2");
				}
			}

			/// <summary>
			/// Suffix 20 follows 2 because the strings "2" and "20" share their first character,
			/// and the shorter one sorts first.
			/// </summary>
			public static string Case_FractalDesign_20
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_FractalDesign_20");
				}
			}

			public static string Case_FractalDesign_21
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_FractalDesign_21");
				}
			}

			public static string Case_FractalDesign_22
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_FractalDesign_22");
				}
			}

			public static string Case_FractalDesign_23
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_FractalDesign_23");
				}
			}

			public static string Case_FractalDesign_24
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_FractalDesign_24");
				}
			}

			public static string Case_FractalDesign_25
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_FractalDesign_25");
				}
			}

			public static string Case_FractalDesign_26
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_FractalDesign_26");
				}
			}

			public static string Case_FractalDesign_27
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_FractalDesign_27");
				}
			}

			/// <summary>
			/// The run returns to single digits here: 3 comes after "27" because '3' is greater
			/// than '2' as a character.
			/// </summary>
			public static string Case_FractalDesign_3
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_FractalDesign_3");
				}
			}

			public static string Case_FractalDesign_4
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_FractalDesign_4");
				}
			}

			public static string Case_FractalDesign_5
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_FractalDesign_5");
				}
			}

			public static string Case_FractalDesign_6
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_FractalDesign_6");
				}
			}

			public static string Case_FractalDesign_7
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_FractalDesign_7");
				}
			}

			public static string Case_FractalDesign_8
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_FractalDesign_8");
				}
			}

			public static string Case_FractalDesign_9
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_FractalDesign_9");
				}
			}

			public static string Case_FSP_1
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_FSP_1");
				}
			}

			public static string Case_FSP_2
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_FSP_2");
				}
			}

			public static string Case_FSP_3
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_FSP_3");
				}
			}

			public static string Case_InWin_1
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_InWin_1");
				}
			}

			public static string Case_InWin_2
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_InWin_2");
				}
			}

			public static string Case_InWin_3
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_InWin_3");
				}
			}

			/// <summary>
			/// The underscore inside the segment before the number is part of the term. Splitting
			/// this name on underscores does not yield a clean segment-and-number pair, unlike most
			/// neighbours.
			/// </summary>
			public static string Case_Lian_Li_1
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Lian_Li_1");
				}
			}

			public static string Case_Lian_Li_2
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Lian_Li_2");
				}
			}

			public static string Case_Lian_Li_3
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Lian_Li_3");
				}
			}

			/// <summary>
			/// A family with one member. A lone property still returns Get's result directly,
			/// because no fallback or default value is supplied here.
			/// </summary>
			public static string Case_MSI_1
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_MSI_1");
				}
			}

			/// <summary>
			/// Start of the largest family here. Text ordering places 2 after 19, 3 after 29 and 4
			/// after 39, and each later ten-range follows the single digit that starts it.
			/// </summary>
			public static string Case_NZXT_1
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_NZXT_1");
				}
			}

			public static string Case_NZXT_10
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_NZXT_10");
				}
			}

			public static string Case_NZXT_11
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_NZXT_11");
				}
			}

			public static string Case_NZXT_12
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_NZXT_12");
				}
			}

			public static string Case_NZXT_13
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_NZXT_13");
				}
			}

			public static string Case_NZXT_14
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_NZXT_14");
				}
			}

			public static string Case_NZXT_15
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_NZXT_15");
				}
			}

			public static string Case_NZXT_16
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_NZXT_16");
				}
			}

			public static string Case_NZXT_17
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_NZXT_17");
				}
			}

			public static string Case_NZXT_18
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_NZXT_18");
				}
			}

			public static string Case_NZXT_19
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_NZXT_19");
				}
			}

			public static string Case_NZXT_2
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_NZXT_2");
				}
			}

			public static string Case_NZXT_20
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_NZXT_20");
				}
			}

			public static string Case_NZXT_21
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_NZXT_21");
				}
			}

			public static string Case_NZXT_22
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_NZXT_22");
				}
			}

			public static string Case_NZXT_23
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_NZXT_23");
				}
			}

			public static string Case_NZXT_24
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_NZXT_24");
				}
			}

			public static string Case_NZXT_25
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_NZXT_25");
				}
			}

			public static string Case_NZXT_26
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_NZXT_26");
				}
			}

			public static string Case_NZXT_27
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_NZXT_27");
				}
			}

			public static string Case_NZXT_28
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_NZXT_28");
				}
			}

			public static string Case_NZXT_29
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_NZXT_29");
				}
			}

			public static string Case_NZXT_3
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_NZXT_3");
				}
			}

			public static string Case_NZXT_30
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_NZXT_30");
				}
			}

			public static string Case_NZXT_31
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_NZXT_31");
				}
			}

			public static string Case_NZXT_32
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_NZXT_32");
				}
			}

			public static string Case_NZXT_33
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_NZXT_33");
				}
			}

			public static string Case_NZXT_34
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_NZXT_34");
				}
			}

			public static string Case_NZXT_35
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_NZXT_35");
				}
			}

			public static string Case_NZXT_36
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_NZXT_36");
				}
			}

			public static string Case_NZXT_37
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_NZXT_37");
				}
			}

			/// <summary>
			/// Suffix 39 directly follows 37 in this layout. A new accessor for any suffix should
			/// be inserted at its text-ordered position so the block stays searchable by that rule.
			/// </summary>
			public static string Case_NZXT_39
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_NZXT_39");
				}
			}

			public static string Case_NZXT_4
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_NZXT_4");
				}
			}

			public static string Case_NZXT_40
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_NZXT_40");
				}
			}

			public static string Case_NZXT_41
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_NZXT_41");
				}
			}

			public static string Case_NZXT_42
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_NZXT_42");
				}
			}

			public static string Case_NZXT_43
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_NZXT_43");
				}
			}

			public static string Case_NZXT_44
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_NZXT_44");
				}
			}

			public static string Case_NZXT_45
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_NZXT_45");
				}
			}

			/// <summary>
			/// After the forties come the single digits 5 to 9, which end the family, because no
			/// suffix here starts with 5 through 9 and has a second digit.
			/// </summary>
			public static string Case_NZXT_5
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_NZXT_5");
				}
			}

			public static string Case_NZXT_6
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_NZXT_6");
				}
			}

			public static string Case_NZXT_7
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_NZXT_7");
				}
			}

			public static string Case_NZXT_8
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_NZXT_8");
				}
			}

			public static string Case_NZXT_9
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_NZXT_9");
				}
			}

			/// <summary>
			/// Start of a 24-member family with the same layout rule: 1, 10 to 19, 2, 20 to 24,
			/// then 3 to 9.
			/// </summary>
			public static string Case_Raijintek_1
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Raijintek_1");
				}
			}

			public static string Case_Raijintek_10
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Raijintek_10");
				}
			}

			public static string Case_Raijintek_11
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Raijintek_11");
				}
			}

			public static string Case_Raijintek_12
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Raijintek_12");
				}
			}

			public static string Case_Raijintek_13
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Raijintek_13");
				}
			}

			public static string Case_Raijintek_14
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Raijintek_14");
				}
			}

			public static string Case_Raijintek_15
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Raijintek_15");
				}
			}

			public static string Case_Raijintek_16
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Raijintek_16");
				}
			}

			public static string Case_Raijintek_17
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Raijintek_17");
				}
			}

			public static string Case_Raijintek_18
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Raijintek_18");
				}
			}

			public static string Case_Raijintek_19
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Raijintek_19");
				}
			}

			public static string Case_Raijintek_2
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Raijintek_2");
				}
			}

			public static string Case_Raijintek_20
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Raijintek_20");
				}
			}

			public static string Case_Raijintek_21
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Raijintek_21");
				}
			}

			public static string Case_Raijintek_22
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Raijintek_22");
				}
			}

			public static string Case_Raijintek_23
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Raijintek_23");
				}
			}

			public static string Case_Raijintek_24
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Raijintek_24");
				}
			}

			public static string Case_Raijintek_3
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Raijintek_3");
				}
			}

			public static string Case_Raijintek_4
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Raijintek_4");
				}
			}

			public static string Case_Raijintek_5
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Raijintek_5");
				}
			}

			public static string Case_Raijintek_6
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Raijintek_6");
				}
			}

			public static string Case_Raijintek_7
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Raijintek_7");
				}
			}

			public static string Case_Raijintek_8
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Raijintek_8");
				}
			}

			public static string Case_Raijintek_9
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Raijintek_9");
				}
			}

			/// <summary>
			/// Suffixes in this family are sparse, so the text order is easiest to follow by first
			/// digit: 27, 31, 38, 44, 47, 48, 49, 57, 62, 63, 64, then 9 last, since '9' follows
			/// '6'.
			/// </summary>
			public static string Case_SilverStone_27
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_SilverStone_27");
				}
			}

			public static string Case_SilverStone_31
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_SilverStone_31");
				}
			}

			public static string Case_SilverStone_38
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_SilverStone_38");
				}
			}

			public static string Case_SilverStone_44
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_SilverStone_44");
				}
			}

			public static string Case_SilverStone_47
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_SilverStone_47");
				}
			}

			public static string Case_SilverStone_48
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_SilverStone_48");
				}
			}

			public static string Case_SilverStone_49
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_SilverStone_49");
				}
			}

			public static string Case_SilverStone_57
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_SilverStone_57");
				}
			}

			public static string Case_SilverStone_62
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_SilverStone_62");
				}
			}

			public static string Case_SilverStone_63
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_SilverStone_63");
				}
			}

			public static string Case_SilverStone_64
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_SilverStone_64");
				}
			}

			public static string Case_SilverStone_9
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_SilverStone_9");
				}
			}

			/// <summary>
			/// Four accessors with single-digit suffixes form the final case family before the CPU
			/// entries.
			/// </summary>
			public static string Case_Thermaltake_1
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Thermaltake_1");
				}
			}

			public static string Case_Thermaltake_2
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Thermaltake_2");
				}
			}

			public static string Case_Thermaltake_3
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Thermaltake_3");
				}
			}

			public static string Case_Thermaltake_4
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/Case_Thermaltake_4");
				}
			}

			/// <summary>
			/// Keys for the CPU entries still start with "PartDesc/", so every kind of part in this
			/// class shares one category segment. The part kind appears only in the term name after
			/// the slash.
			/// </summary>
			public static string CPU_AMD_1
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_AMD_1");
				}
			}

			public static string CPU_AMD_10
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_AMD_10");
				}
			}

			/// <summary>
			/// PartDesc is declared partial, so its members may be spread over several
			/// declarations. Any two declarations that reuse one property name fail to compile as a
			/// duplicate member.
			/// </summary>
			public static string CPU_AMD_11
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_AMD_11");
				}
			}
		}
	}
}
