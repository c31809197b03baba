/*
 * Provides strings looked up by term under the PartDesc category, as static read-only properties,
 * so callers write ScriptLocalization.PartDesc.GPU_MSI_3 instead of passing a term string. Every
 * property here is a getter that calls ScriptLocalization.Get with a term made of "PartDesc/" plus
 * the property's own name, and returns that result unchanged. This code holds no fields, caching
 * or shared state, so properties can be read at any time and in any order, and each read asks Get
 * again. Members fall into prefix groups such as CPU_AMD, CPU_Intel, DEFAULT, EKWB_WC, GIGABYTE_WC
 * and GPU_*, and each group is ordered as text.
 */
namespace I2.Loc
{
	public static partial class ScriptLocalization
	{
		public static partial class PartDesc
		{
			/// <summary>
			/// First member of the CPU_AMD group. The number after the last underscore is part of
			/// the term name, not an index, and nothing here computes it. The numbers also skip
			/// values, so a new entry must be written out with its exact term rather than derived
			/// from a neighbour.
			/// </summary>
			public static string CPU_AMD_12
			{
				// The getter has no backing field, so the string is fetched on every read. Code
				// that wants one fixed value over a span of time must keep the returned string
				// itself.
				get
				{
					// The term is the literal "PartDesc/CPU_AMD_12": the category, a slash, then
					// the same text as the property name. The compiler only checks that callers
					// name an existing property, not that this literal matches an entry, so a typo
					// here still builds and shows up only in what Get returns.
					return ScriptLocalization.Get("PartDesc/CPU_AMD_12");
				}
			}

			/// <summary>
			/// Members are ordered as text within the group, which is why CPU_AMD_2 follows
			/// CPU_AMD_12. When "12" is compared with "2", the first characters '1' and '2' decide.
			/// Keep this order when adding entries so a term stays easy to find.
			/// </summary>
			public static string CPU_AMD_2
			{
				// The properties are get-only with no setter, so callers cannot replace a
				// description through this class. They can only read whatever Get produces for the
				// term.
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_AMD_2");
				}
			}

			public static string CPU_AMD_3
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_AMD_3");
				}
			}

			public static string CPU_AMD_37
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_AMD_37");
				}
			}

			public static string CPU_AMD_38
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_AMD_38");
				}
			}

			public static string CPU_AMD_39
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_AMD_39");
				}
			}

			/// <summary>
			/// CPU_AMD_4 comes after CPU_AMD_39 under the same text ordering. '3' sorts before '4'
			/// at the first digit, so the second digit is never compared.
			/// </summary>
			public static string CPU_AMD_4
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_AMD_4");
				}
			}

			public static string CPU_AMD_40
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_AMD_40");
				}
			}

			public static string CPU_AMD_41
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_AMD_41");
				}
			}

			public static string CPU_AMD_42
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_AMD_42");
				}
			}

			public static string CPU_AMD_43
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_AMD_43");
				}
			}

			public static string CPU_AMD_44
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_AMD_44");
				}
			}

			/// <summary>
			/// CPU_AMD_5 through CPU_AMD_9 close the group. A two-digit number starting with one of
			/// these digits would sort right after its one-digit form, as CPU_AMD_40 follows
			/// CPU_AMD_4 above.
			/// </summary>
			public static string CPU_AMD_5
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_AMD_5");
				}
			}

			public static string CPU_AMD_6
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_AMD_6");
				}
			}

			public static string CPU_AMD_7
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_AMD_7");
				}
			}

			public static string CPU_AMD_8
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_AMD_8");
				}
			}

			public static string CPU_AMD_9
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_AMD_9");
				}
			}

			/// <summary>
			/// The CPU_Intel group starts here. Its getters match the CPU_AMD group exactly and
			/// only the term text differs, so when a member is renamed the prefix in the property
			/// name and the prefix in the literal must change together.
			/// </summary>
			public static string CPU_Intel_1
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_1");
				}
			}

			/// <summary>
			/// Renaming this property alone leaves its lookup unchanged, because the term is a
			/// separate literal. Changing the literal alone changes which entry is read while
			/// callers keep compiling. Both edits are needed for the two to stay in step.
			/// </summary>
			public static string CPU_Intel_10
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_10");
				}
			}

			public static string CPU_Intel_11
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_11");
				}
			}

			/// <summary>
			/// The listing goes from CPU_Intel_11 straight to CPU_Intel_15. The numbers only label
			/// terms, so a jump like this needs no handling anywhere in this class.
			/// </summary>
			public static string CPU_Intel_15
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_15");
				}
			}

			public static string CPU_Intel_16
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_16");
				}
			}

			public static string CPU_Intel_17
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_17");
				}
			}

			public static string CPU_Intel_18
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_18");
				}
			}

			public static string CPU_Intel_19
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_19");
				}
			}

			/// <summary>
			/// CPU_Intel_2 sits after CPU_Intel_19 and before CPU_Intel_20 under text ordering. "2"
			/// is a prefix of "20", and the shorter string sorts first.
			/// </summary>
			public static string CPU_Intel_2
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_2");
				}
			}

			public static string CPU_Intel_20
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_20");
				}
			}

			public static string CPU_Intel_21
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_21");
				}
			}

			public static string CPU_Intel_22
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_22");
				}
			}

			public static string CPU_Intel_23
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_23");
				}
			}

			public static string CPU_Intel_24
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_24");
				}
			}

			public static string CPU_Intel_25
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_25");
				}
			}

			public static string CPU_Intel_26
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_26");
				}
			}

			public static string CPU_Intel_27
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_27");
				}
			}

			public static string CPU_Intel_28
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_28");
				}
			}

			public static string CPU_Intel_29
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_29");
				}
			}

			/// <summary>
			/// CPU_Intel_3 likewise comes before CPU_Intel_30 through CPU_Intel_39. CPU_Intel_4
			/// follows that run and comes before the forties.
			/// </summary>
			public static string CPU_Intel_3
			{
				get
				{
					// Each return passes the Get result straight through. No trimming, formatting
					// or fallback happens in this class, so what callers see depends entirely on
					// Get and the term.
					return ScriptLocalization.Get("PartDesc/CPU_Intel_3");
				}
			}

			public static string CPU_Intel_30
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_30");
				}
			}

			public static string CPU_Intel_31
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_31");
				}
			}

			public static string CPU_Intel_32
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_32");
				}
			}

			public static string CPU_Intel_33
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_33");
				}
			}

			public static string CPU_Intel_34
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_34");
				}
			}

			public static string CPU_Intel_35
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_35");
				}
			}

			public static string CPU_Intel_36
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_36");
				}
			}

			public static string CPU_Intel_37
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_37");
				}
			}

			public static string CPU_Intel_38
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_38");
				}
			}

			public static string CPU_Intel_39
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_39");
				}
			}

			public static string CPU_Intel_4
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_4");
				}
			}

			public static string CPU_Intel_40
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_40");
				}
			}

			public static string CPU_Intel_41
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_41");
				}
			}

			public static string CPU_Intel_42
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_42");
				}
			}

			public static string CPU_Intel_43
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_43");
				}
			}

			public static string CPU_Intel_44
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_44");
				}
			}

			public static string CPU_Intel_45
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_45");
				}
			}

			public static string CPU_Intel_46
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_46");
				}
			}

			public static string CPU_Intel_47
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_47");
				}
			}

			public static string CPU_Intel_48
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_48");
				}
			}

			public static string CPU_Intel_49
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_49");
				}
			}

			public static string CPU_Intel_5
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_5");
				}
			}

			public static string CPU_Intel_50
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_50");
				}
			}

			public static string CPU_Intel_51
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_51");
				}
			}

			public static string CPU_Intel_52
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_52");
				}
			}

			public static string CPU_Intel_53
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_53");
				}
			}

			public static string CPU_Intel_54
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_54");
				}
			}

			public static string CPU_Intel_55
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_55");
				}
			}

			public static string CPU_Intel_56
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_56");
				}
			}

			public static string CPU_Intel_57
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_57");
				}
			}

			public static string CPU_Intel_58
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_58");
				}
			}

			/// <summary>
			/// The last entries, CPU_Intel_6 to CPU_Intel_9, have no two-digit followers in this
			/// group, so each one sits directly after the previous single digit.
			/// </summary>
			public static string CPU_Intel_6
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_6");
				}
			}

			public static string CPU_Intel_7
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_7");
				}
			}

			public static string CPU_Intel_8
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_8");
				}
			}

			public static string CPU_Intel_9
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/CPU_Intel_9");
				}
			}

			/// <summary>
			/// DEFAULT group names put a word and a number after the DEFAULT_ prefix. The getter
			/// pattern is the same, and the term is again "PartDesc/" plus the property name.
			/// </summary>
			public static string DEFAULT_HEADSET_1
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/DEFAULT_HEADSET_1");
				}
			}

			public static string DEFAULT_KEYBOARD_1
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/DEFAULT_KEYBOARD_1");
				}
			}

			/// <summary>
			/// Names such as DEFAULT_KEYBOARD_SPECIAL_ED_1 carry extra underscores. The whole name,
			/// underscores included, goes into the term unchanged, so Get receives
			/// "PartDesc/DEFAULT_KEYBOARD_SPECIAL_ED_1".
			/// </summary>
			public static string DEFAULT_KEYBOARD_SPECIAL_ED_1
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/DEFAULT_KEYBOARD_SPECIAL_ED_1");
				}
			}

			/// <summary>
			/// DEFAULT_MONITOR_1 to DEFAULT_MONITOR_6 are six separate terms. These properties
			/// offer no lookup by number; each one is reached only by its own name.
			/// </summary>
			public static string DEFAULT_MONITOR_1
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/DEFAULT_MONITOR_1");
				}
			}

			public static string DEFAULT_MONITOR_2
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/DEFAULT_MONITOR_2");
				}
			}

			public static string DEFAULT_MONITOR_3
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/DEFAULT_MONITOR_3");
				}
			}

			public static string DEFAULT_MONITOR_4
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/DEFAULT_MONITOR_4");
				}
			}

			public static string DEFAULT_MONITOR_5
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/DEFAULT_MONITOR_5");
				}
			}

			public static string DEFAULT_MONITOR_6
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/DEFAULT_MONITOR_6");
				}
			}

			public static string DEFAULT_MOUSE_1
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/DEFAULT_MOUSE_1");
				}
			}

			public static string DEFAULT_MOUSE_SPECIAL_ED_1
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/DEFAULT_MOUSE_SPECIAL_ED_1");
				}
			}

			/// <summary>
			/// DEFAULT_MOUSEPAD_1 comes after DEFAULT_MOUSE_SPECIAL_ED_1. In this listing, an
			/// underscore is therefore placed before a letter where "MOUSE_" and "MOUSEP" first
			/// differ.
			/// </summary>
			public static string DEFAULT_MOUSEPAD_1
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/DEFAULT_MOUSEPAD_1");
				}
			}

			public static string DEFAULT_MOUSEPAD_2
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/DEFAULT_MOUSEPAD_2");
				}
			}

			/// <summary>
			/// EKWB_WC names have a kind part before the number, such as CONNECTOR, CPU, GPU, PUMP
			/// or RADIATOR. These subgroups follow one another in text order of that kind.
			/// </summary>
			public static string EKWB_WC_CONNECTOR_1
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_CONNECTOR_1");
				}
			}

			/// <summary>
			/// EKWB_WC_CONNECTOR_10 follows CONNECTOR_1 and comes before CONNECTOR_17, and
			/// CONNECTOR_2 comes after CONNECTOR_19. This is the same text ordering the CPU groups
			/// use.
			/// </summary>
			public static string EKWB_WC_CONNECTOR_10
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_CONNECTOR_10");
				}
			}

			public static string EKWB_WC_CONNECTOR_17
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_CONNECTOR_17");
				}
			}

			public static string EKWB_WC_CONNECTOR_18
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_CONNECTOR_18");
				}
			}

			public static string EKWB_WC_CONNECTOR_19
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_CONNECTOR_19");
				}
			}

			public static string EKWB_WC_CONNECTOR_2
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_CONNECTOR_2");
				}
			}

			public static string EKWB_WC_CONNECTOR_3
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_CONNECTOR_3");
				}
			}

			public static string EKWB_WC_CONNECTOR_4
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_CONNECTOR_4");
				}
			}

			public static string EKWB_WC_CONNECTOR_5
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_CONNECTOR_5");
				}
			}

			public static string EKWB_WC_CONNECTOR_6
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_CONNECTOR_6");
				}
			}

			public static string EKWB_WC_CONNECTOR_7
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_CONNECTOR_7");
				}
			}

			public static string EKWB_WC_CONNECTOR_8
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_CONNECTOR_8");
				}
			}

			public static string EKWB_WC_CONNECTOR_9
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_CONNECTOR_9");
				}
			}

			/// <summary>
			/// The EKWB_WC_CPU subgroup begins at 10 because text ordering puts 10 to 14 before 7,
			/// 8 and 9.
			/// </summary>
			public static string EKWB_WC_CPU_10
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_CPU_10");
				}
			}

			public static string EKWB_WC_CPU_11
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_CPU_11");
				}
			}

			public static string EKWB_WC_CPU_12
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_CPU_12");
				}
			}

			public static string EKWB_WC_CPU_13
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_CPU_13");
				}
			}

			public static string EKWB_WC_CPU_14
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_CPU_14");
				}
			}

			public static string EKWB_WC_CPU_7
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_CPU_7");
				}
			}

			public static string EKWB_WC_CPU_8
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_CPU_8");
				}
			}

			public static string EKWB_WC_CPU_9
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_CPU_9");
				}
			}

			/// <summary>
			/// EKWB_WC_GPU runs 1, 10 to 19, 2, 20, 21, then 3 to 9. It is a worked case of text
			/// ordering where one-digit and two-digit values share a first digit.
			/// </summary>
			public static string EKWB_WC_GPU_1
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_GPU_1");
				}
			}

			public static string EKWB_WC_GPU_10
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_GPU_10");
				}
			}

			public static string EKWB_WC_GPU_11
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_GPU_11");
				}
			}

			public static string EKWB_WC_GPU_12
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_GPU_12");
				}
			}

			public static string EKWB_WC_GPU_13
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_GPU_13");
				}
			}

			public static string EKWB_WC_GPU_14
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_GPU_14");
				}
			}

			public static string EKWB_WC_GPU_15
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_GPU_15");
				}
			}

			public static string EKWB_WC_GPU_16
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_GPU_16");
				}
			}

			public static string EKWB_WC_GPU_17
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_GPU_17");
				}
			}

			public static string EKWB_WC_GPU_18
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_GPU_18");
				}
			}

			public static string EKWB_WC_GPU_19
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_GPU_19");
				}
			}

			public static string EKWB_WC_GPU_2
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_GPU_2");
				}
			}

			public static string EKWB_WC_GPU_20
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_GPU_20");
				}
			}

			public static string EKWB_WC_GPU_21
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_GPU_21");
				}
			}

			public static string EKWB_WC_GPU_3
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_GPU_3");
				}
			}

			public static string EKWB_WC_GPU_4
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_GPU_4");
				}
			}

			public static string EKWB_WC_GPU_5
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_GPU_5");
				}
			}

			public static string EKWB_WC_GPU_6
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_GPU_6");
				}
			}

			public static string EKWB_WC_GPU_7
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_GPU_7");
				}
			}

			public static string EKWB_WC_GPU_8
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_GPU_8");
				}
			}

			public static string EKWB_WC_GPU_9
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_GPU_9");
				}
			}

			/// <summary>
			/// The PUMP and RADIATOR subgroups have only single-digit numbers, so text order and
			/// numeric order agree there: PUMP_1 to PUMP_4, then RADIATOR_1 to RADIATOR_8.
			/// </summary>
			public static string EKWB_WC_PUMP_1
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_PUMP_1");
				}
			}

			public static string EKWB_WC_PUMP_2
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_PUMP_2");
				}
			}

			public static string EKWB_WC_PUMP_3
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_PUMP_3");
				}
			}

			public static string EKWB_WC_PUMP_4
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_PUMP_4");
				}
			}

			public static string EKWB_WC_RADIATOR_1
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_RADIATOR_1");
				}
			}

			public static string EKWB_WC_RADIATOR_2
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_RADIATOR_2");
				}
			}

			public static string EKWB_WC_RADIATOR_3
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_RADIATOR_3");
				}
			}

			public static string EKWB_WC_RADIATOR_4
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_RADIATOR_4");
				}
			}

			public static string EKWB_WC_RADIATOR_5
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_RADIATOR_5");
				}
			}

			public static string EKWB_WC_RADIATOR_6
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_RADIATOR_6");
				}
			}

			public static string EKWB_WC_RADIATOR_7
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_RADIATOR_7");
				}
			}

			public static string EKWB_WC_RADIATOR_8
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/EKWB_WC_RADIATOR_8");
				}
			}

			/// <summary>
			/// GIGABYTE_WC_GPU_1 has its own term, separate from the GPU_GIGABYTE_ terms further
			/// down, even though both names contain GIGABYTE and GPU. The two are not
			/// interchangeable, because Get receives different strings.
			/// </summary>
			public static string GIGABYTE_WC_GPU_1
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GIGABYTE_WC_GPU_1");
				}
			}

			/// <summary>
			/// GPU group names put GPU first and the second part after it, the reverse of the
			/// GIGABYTE_WC_GPU form just above. Searching for a term by its second part alone finds
			/// both forms.
			/// </summary>
			public static string GPU_AMD_1
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_AMD_1");
				}
			}

			public static string GPU_AMD_2
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_AMD_2");
				}
			}

			public static string GPU_AMD_3
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_AMD_3");
				}
			}

			/// <summary>
			/// GPU_ASUS runs 1, 10 to 13, then 2 to 9 in text order, with 13 as the highest number
			/// in this subgroup.
			/// </summary>
			public static string GPU_ASUS_1
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_ASUS_1");
				}
			}

			public static string GPU_ASUS_10
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_ASUS_10");
				}
			}

			public static string GPU_ASUS_11
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_ASUS_11");
				}
			}

			public static string GPU_ASUS_12
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_ASUS_12");
				}
			}

			public static string GPU_ASUS_13
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_ASUS_13");
				}
			}

			public static string GPU_ASUS_2
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_ASUS_2");
				}
			}

			public static string GPU_ASUS_3
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_ASUS_3");
				}
			}

			public static string GPU_ASUS_4
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_ASUS_4");
				}
			}

			public static string GPU_ASUS_5
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_ASUS_5");
				}
			}

			public static string GPU_ASUS_6
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_ASUS_6");
				}
			}

			public static string GPU_ASUS_7
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_ASUS_7");
				}
			}

			public static string GPU_ASUS_8
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_ASUS_8");
				}
			}

			public static string GPU_ASUS_9
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_ASUS_9");
				}
			}

			/// <summary>
			/// In this stretch the subgroup order is JALNOVEX then GIGABYTE. Locate a member by its
			/// name rather than by where alphabetical order would put it; within each subgroup the
			/// text ordering of numbers still holds.
			/// </summary>
			public static string GPU_JALNOVEX_1
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_JALNOVEX_1");
				}
			}

			public static string GPU_JALNOVEX_10
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_JALNOVEX_10");
				}
			}

			/// <summary>
			/// GPU_JALNOVEX_12 directly follows GPU_JALNOVEX_10, and the run goes from 2 to 4. As
			/// elsewhere, the numbers only label terms.
			/// </summary>
			public static string GPU_JALNOVEX_12
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_JALNOVEX_12");
				}
			}

			public static string GPU_JALNOVEX_13
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_JALNOVEX_13");
				}
			}

			public static string GPU_JALNOVEX_14
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_JALNOVEX_14");
				}
			}

			public static string GPU_JALNOVEX_15
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_JALNOVEX_15");
				}
			}

			public static string GPU_JALNOVEX_16
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_JALNOVEX_16");
				}
			}

			public static string GPU_JALNOVEX_17
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_JALNOVEX_17");
				}
			}

			public static string GPU_JALNOVEX_2
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_JALNOVEX_2");
				}
			}

			public static string GPU_JALNOVEX_4
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_JALNOVEX_4");
				}
			}

			public static string GPU_JALNOVEX_5
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_JALNOVEX_5");
				}
			}

			public static string GPU_JALNOVEX_6
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_JALNOVEX_6");
				}
			}

			public static string GPU_JALNOVEX_7
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_JALNOVEX_7");
				}
			}

			/// <summary>
			/// GPU_GIGABYTE runs from 1 to 18 in text order, so 10 to 18 sit between 1 and 2. The
			/// GIGABYTE name that includes WC is the separate GIGABYTE_WC_GPU_1 member above.
			/// </summary>
			public static string GPU_GIGABYTE_1
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_GIGABYTE_1");
				}
			}

			public static string GPU_GIGABYTE_10
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_GIGABYTE_10");
				}
			}

			public static string GPU_GIGABYTE_11
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_GIGABYTE_11");
				}
			}

			public static string GPU_GIGABYTE_12
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_GIGABYTE_12");
				}
			}

			public static string GPU_GIGABYTE_13
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_GIGABYTE_13");
				}
			}

			public static string GPU_GIGABYTE_14
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_GIGABYTE_14");
				}
			}

			public static string GPU_GIGABYTE_15
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_GIGABYTE_15");
				}
			}

			public static string GPU_GIGABYTE_16
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_GIGABYTE_16");
				}
			}

			public static string GPU_GIGABYTE_17
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_GIGABYTE_17");
				}
			}

			public static string GPU_GIGABYTE_18
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_GIGABYTE_18");
				}
			}

			public static string GPU_GIGABYTE_2
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_GIGABYTE_2");
				}
			}

			public static string GPU_GIGABYTE_3
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_GIGABYTE_3");
				}
			}

			public static string GPU_GIGABYTE_4
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_GIGABYTE_4");
				}
			}

			public static string GPU_GIGABYTE_5
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_GIGABYTE_5");
				}
			}

			public static string GPU_GIGABYTE_6
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_GIGABYTE_6");
				}
			}

			public static string GPU_GIGABYTE_7
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_GIGABYTE_7");
				}
			}

			public static string GPU_GIGABYTE_8
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_GIGABYTE_8");
				}
			}

			public static string GPU_GIGABYTE_9
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_GIGABYTE_9");
				}
			}

			/// <summary>
			/// GPU_MSI numbers here are 1, 10 to 19, 2, 20 to 29, 3 and 30, in that text order.
			/// </summary>
			public static string GPU_MSI_1
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_MSI_1");
				}
			}

			public static string GPU_MSI_10
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_MSI_10");
				}
			}

			public static string GPU_MSI_11
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_MSI_11");
				}
			}

			public static string GPU_MSI_12
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_MSI_12");
				}
			}

			public static string GPU_MSI_13
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_MSI_13");
				}
			}

			public static string GPU_MSI_14
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_MSI_14");
				}
			}

			public static string GPU_MSI_15
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_MSI_15");
				}
			}

			public static string GPU_MSI_16
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_MSI_16");
				}
			}

			public static string GPU_MSI_17
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_MSI_17");
				}
			}

			public static string GPU_MSI_18
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_MSI_18");
				}
			}

			public static string GPU_MSI_19
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_MSI_19");
				}
			}

			public static string GPU_MSI_2
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_MSI_2");
				}
			}

			public static string GPU_MSI_20
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_MSI_20");
				}
			}

			public static string GPU_MSI_21
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_MSI_21");
				}
			}

			public static string GPU_MSI_22
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_MSI_22");
				}
			}

			public static string GPU_MSI_23
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_MSI_23");
				}
			}

			public static string GPU_MSI_24
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_MSI_24");
				}
			}

			public static string GPU_MSI_25
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_MSI_25");
				}
			}

			public static string GPU_MSI_26
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_MSI_26");
				}
			}

			public static string GPU_MSI_27
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_MSI_27");
				}
			}

			public static string GPU_MSI_28
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_MSI_28");
				}
			}

			public static string GPU_MSI_29
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_MSI_29");
				}
			}

			public static string GPU_MSI_3
			{
				get
				{
					return ScriptLocalization.Get("PartDesc/GPU_MSI_3");
				}
			}

			/// <summary>
			/// GPU_MSI_30 is the last member of PartDesc in this class body. A new entry goes at
			/// its text-ordered place within its prefix group, with the getter copied exactly and
			/// the literal set to "PartDesc/" plus the new property name.
			/// </summary>
			public static string GPU_MSI_30
			{
				get
				{
					// Like every other return here, this one only passes a fixed literal to Get.
					// Any exception, or any result for a term without an entry, comes from Get and
					// not from this class.
					return ScriptLocalization.Get("PartDesc/GPU_MSI_30");
				}
			}
		}
	}
}
