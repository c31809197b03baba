/*
 * Exposes localized text for the "RandomJob" group of keys as read-only static string properties,
 * so calling code can write RandomJob.Adjective_20 instead of passing a key string by hand. Every
 * getter here works the same way: it passes a fixed literal of the form "RandomJob/<property
 * name>" to ScriptLocalization.Get and returns whatever that call yields. No member stores
 * anything, so each read does a fresh lookup and reflects what Get returns at that moment. The
 * properties share no state, depend on one another in no way, and need no particular call order.
 */
namespace I2.Loc
{
public static partial class ScriptLocalization
{
	public static partial class RandomJob
	{
		/// <summary>
		/// Every member follows one rule: the property name and the text after "RandomJob/" in the
		/// literal are identical. Only convention holds them together. Renaming the property leaves
		/// the key unchanged, and editing only the literal changes which entry is read while
		/// callers still see the old name.
		/// </summary>
		public static string Adjective_20
		{
			// A getter with no backing field and no setter, so no translated value is kept on the
			// class and callers cannot assign one through the property.
			get
			{
				// The key is a compile-time string constant, so the compiler cannot catch a typo
				// in it. A typo only shows up at run time, when Get finds no matching entry.
				return ScriptLocalization.Get("RandomJob/Adjective_20");
			}
		}

		public static string Adjective_21
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_21");
			}
		}

		public static string Adjective_22
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_22");
			}
		}

		public static string Adjective_23
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_23");
			}
		}

		public static string Adjective_24
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_24");
			}
		}

		public static string Adjective_25
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_25");
			}
		}

		public static string Adjective_26
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_26");
			}
		}

		public static string Adjective_27
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_27");
			}
		}

		public static string Adjective_28
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_28");
			}
		}

		public static string Adjective_29
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_29");
			}
		}

		/// <summary>
		/// Adjective_3 sits between Adjective_29 and Adjective_30 because members are ordered by
		/// comparing names character by character, not by numeric value. "Adjective_29" and
		/// "Adjective_3" first differ at '2' versus '3', and "Adjective_3" is a prefix of
		/// "Adjective_30", so it comes first. The order has no effect on behavior, since each
		/// property is reached by its name.
		/// </summary>
		public static string Adjective_3
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_3");
			}
		}

		/// <summary>
		/// The numeric suffix is only part of the key text and is never parsed or computed. Code
		/// that wants to choose among these adjectives by number has to map that number to a
		/// property, or build the matching key string itself.
		/// </summary>
		public static string Adjective_30
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_30");
			}
		}

		public static string Adjective_31
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_31");
			}
		}

		public static string Adjective_32
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_32");
			}
		}

		public static string Adjective_33
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_33");
			}
		}

		public static string Adjective_34
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_34");
			}
		}

		public static string Adjective_35
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_35");
			}
		}

		public static string Adjective_36
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_36");
			}
		}

		public static string Adjective_37
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_37");
			}
		}

		public static string Adjective_38
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_38");
			}
		}

		public static string Adjective_39
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_39");
			}
		}

		/// <summary>
		/// Adjective_4 follows Adjective_39 for the same character-wise reason as Adjective_3: the
		/// two names first differ at '3' versus '4'.
		/// </summary>
		public static string Adjective_4
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_4");
			}
		}

		public static string Adjective_40
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_40");
			}
		}

		public static string Adjective_41
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_41");
			}
		}

		public static string Adjective_42
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_42");
			}
		}

		public static string Adjective_43
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_43");
			}
		}

		public static string Adjective_44
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_44");
			}
		}

		public static string Adjective_45
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_45");
			}
		}

		public static string Adjective_46
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_46");
			}
		}

		public static string Adjective_47
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_47");
			}
		}

		public static string Adjective_48
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_48");
			}
		}

		public static string Adjective_49
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_49");
			}
		}

		/// <summary>
		/// The same placement rule puts Adjective_5 after Adjective_49. The order is cosmetic, so a
		/// new member inserted anywhere else compiles and behaves the same.
		/// </summary>
		public static string Adjective_5
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_5");
			}
		}

		public static string Adjective_50
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_50");
			}
		}

		public static string Adjective_51
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_51");
			}
		}

		public static string Adjective_52
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_52");
			}
		}

		public static string Adjective_53
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_53");
			}
		}

		public static string Adjective_54
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_54");
			}
		}

		public static string Adjective_55
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_55");
			}
		}

		public static string Adjective_56
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_56");
			}
		}

		public static string Adjective_57
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_57");
			}
		}

		public static string Adjective_58
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_58");
			}
		}

		public static string Adjective_59
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_59");
			}
		}

		/// <summary>
		/// Adjective_6 follows Adjective_59 under the same ordering.
		/// </summary>
		public static string Adjective_6
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_6");
			}
		}

		public static string Adjective_60
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_60");
			}
		}

		public static string Adjective_61
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_61");
			}
		}

		public static string Adjective_62
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_62");
			}
		}

		public static string Adjective_63
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_63");
			}
		}

		public static string Adjective_64
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_64");
			}
		}

		public static string Adjective_65
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_65");
			}
		}

		public static string Adjective_66
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_66");
			}
		}

		public static string Adjective_67
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_67");
			}
		}

		public static string Adjective_68
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_68");
			}
		}

		public static string Adjective_69
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_69");
			}
		}

		/// <summary>
		/// Adjective_7 follows Adjective_69 under the same ordering.
		/// </summary>
		public static string Adjective_7
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_7");
			}
		}

		public static string Adjective_70
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_70");
			}
		}

		public static string Adjective_71
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_71");
			}
		}

		public static string Adjective_72
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_72");
			}
		}

		public static string Adjective_73
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_73");
			}
		}

		public static string Adjective_74
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_74");
			}
		}

		public static string Adjective_75
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_75");
			}
		}

		public static string Adjective_76
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_76");
			}
		}

		public static string Adjective_77
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_77");
			}
		}

		public static string Adjective_78
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_78");
			}
		}

		public static string Adjective_79
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_79");
			}
		}

		/// <summary>
		/// Adjective_8 follows Adjective_79 under the same ordering.
		/// </summary>
		public static string Adjective_8
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_8");
			}
		}

		public static string Adjective_80
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_80");
			}
		}

		public static string Adjective_81
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_81");
			}
		}

		public static string Adjective_82
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_82");
			}
		}

		public static string Adjective_83
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_83");
			}
		}

		public static string Adjective_84
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_84");
			}
		}

		public static string Adjective_85
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_85");
			}
		}

		public static string Adjective_86
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_86");
			}
		}

		public static string Adjective_87
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_87");
			}
		}

		public static string Adjective_88
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_88");
			}
		}

		public static string Adjective_89
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_89");
			}
		}

		/// <summary>
		/// Adjective_9 follows Adjective_89. Together the Adjective getters here cover suffixes 3
		/// through 9 and 20 through 99, which is 7 + 80 = 87 keys, each mapped to exactly one
		/// property.
		/// </summary>
		public static string Adjective_9
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_9");
			}
		}

		public static string Adjective_90
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_90");
			}
		}

		public static string Adjective_91
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_91");
			}
		}

		public static string Adjective_92
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_92");
			}
		}

		public static string Adjective_93
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_93");
			}
		}

		public static string Adjective_94
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_94");
			}
		}

		public static string Adjective_95
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_95");
			}
		}

		public static string Adjective_96
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_96");
			}
		}

		public static string Adjective_97
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_97");
			}
		}

		public static string Adjective_98
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_98");
			}
		}

		/// <summary>
		/// Last adjective key. The getters after it switch from plain numbered entries to keys that
		/// join an upper-case job name, a role suffix and a number.
		/// </summary>
		public static string Adjective_99
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Adjective_99");
			}
		}

		/// <summary>
		/// AIO_WATER_COOLED keys come in three parallel sets, Body, Failed and Review, each
		/// numbered 1 through 5. The sets are independent properties and nothing here pairs Body_2
		/// with Failed_2, so any such pairing is up to the caller.
		/// </summary>
		public static string AIO_WATER_COOLEDBody_1
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/AIO_WATER_COOLEDBody_1");
			}
		}

		public static string AIO_WATER_COOLEDBody_2
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/AIO_WATER_COOLEDBody_2");
			}
		}

		public static string AIO_WATER_COOLEDBody_3
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/AIO_WATER_COOLEDBody_3");
			}
		}

		public static string AIO_WATER_COOLEDBody_4
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/AIO_WATER_COOLEDBody_4");
			}
		}

		public static string AIO_WATER_COOLEDBody_5
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/AIO_WATER_COOLEDBody_5");
			}
		}

		/// <summary>
		/// The literal joins the job name and the role suffix with no separator, as in
		/// "RandomJob/AIO_WATER_COOLEDFailed_3". New siblings must keep this exact casing and
		/// run-together spelling.
		/// </summary>
		public static string AIO_WATER_COOLEDFailed_1
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/AIO_WATER_COOLEDFailed_1");
			}
		}

		public static string AIO_WATER_COOLEDFailed_2
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/AIO_WATER_COOLEDFailed_2");
			}
		}

		public static string AIO_WATER_COOLEDFailed_3
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/AIO_WATER_COOLEDFailed_3");
			}
		}

		public static string AIO_WATER_COOLEDFailed_4
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/AIO_WATER_COOLEDFailed_4");
			}
		}

		public static string AIO_WATER_COOLEDFailed_5
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/AIO_WATER_COOLEDFailed_5");
			}
		}

		/// <summary>
		/// Review variants, numbered 1 through 5, close the AIO_WATER_COOLED group at 15 keys.
		/// </summary>
		public static string AIO_WATER_COOLEDReview_1
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/AIO_WATER_COOLEDReview_1");
			}
		}

		public static string AIO_WATER_COOLEDReview_2
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/AIO_WATER_COOLEDReview_2");
			}
		}

		public static string AIO_WATER_COOLEDReview_3
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/AIO_WATER_COOLEDReview_3");
			}
		}

		public static string AIO_WATER_COOLEDReview_4
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/AIO_WATER_COOLEDReview_4");
			}
		}

		public static string AIO_WATER_COOLEDReview_5
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/AIO_WATER_COOLEDReview_5");
			}
		}

		/// <summary>
		/// ALL_NEW_PARTS has Body 1 through 6 but Hidden, HiddenFail and HiddenPass only 1 through
		/// 5. The sets differ in size, so an index that works for Body, such as 6, has no
		/// counterpart in the Hidden sets.
		/// </summary>
		public static string ALL_NEW_PARTSBody_1
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/ALL_NEW_PARTSBody_1");
			}
		}

		public static string ALL_NEW_PARTSBody_2
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/ALL_NEW_PARTSBody_2");
			}
		}

		public static string ALL_NEW_PARTSBody_3
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/ALL_NEW_PARTSBody_3");
			}
		}

		public static string ALL_NEW_PARTSBody_4
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/ALL_NEW_PARTSBody_4");
			}
		}

		public static string ALL_NEW_PARTSBody_5
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/ALL_NEW_PARTSBody_5");
			}
		}

		public static string ALL_NEW_PARTSBody_6
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/ALL_NEW_PARTSBody_6");
			}
		}

		/// <summary>
		/// Hidden is a different role suffix from the Body/Failed/Review triple used by
		/// AIO_WATER_COOLED and BENCHMARK_SCORE. Both shapes exist side by side, and each job name
		/// here uses only one of them.
		/// </summary>
		public static string ALL_NEW_PARTSHidden_1
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/ALL_NEW_PARTSHidden_1");
			}
		}

		public static string ALL_NEW_PARTSHidden_2
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/ALL_NEW_PARTSHidden_2");
			}
		}

		public static string ALL_NEW_PARTSHidden_3
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/ALL_NEW_PARTSHidden_3");
			}
		}

		public static string ALL_NEW_PARTSHidden_4
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/ALL_NEW_PARTSHidden_4");
			}
		}

		public static string ALL_NEW_PARTSHidden_5
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/ALL_NEW_PARTSHidden_5");
			}
		}

		/// <summary>
		/// The HiddenFail set runs 1 through 5. Its keys start with the same text as the Hidden
		/// keys, so a stray or missing "Fail" in a literal points the getter at a different entry
		/// without any compile error.
		/// </summary>
		public static string ALL_NEW_PARTSHiddenFail_1
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/ALL_NEW_PARTSHiddenFail_1");
			}
		}

		public static string ALL_NEW_PARTSHiddenFail_2
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/ALL_NEW_PARTSHiddenFail_2");
			}
		}

		public static string ALL_NEW_PARTSHiddenFail_3
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/ALL_NEW_PARTSHiddenFail_3");
			}
		}

		public static string ALL_NEW_PARTSHiddenFail_4
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/ALL_NEW_PARTSHiddenFail_4");
			}
		}

		public static string ALL_NEW_PARTSHiddenFail_5
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/ALL_NEW_PARTSHiddenFail_5");
			}
		}

		/// <summary>
		/// The HiddenPass set runs 1 through 5 and completes ALL_NEW_PARTS, whose four sets total 6
		/// + 5 + 5 + 5 = 21 keys.
		/// </summary>
		public static string ALL_NEW_PARTSHiddenPass_1
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/ALL_NEW_PARTSHiddenPass_1");
			}
		}

		public static string ALL_NEW_PARTSHiddenPass_2
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/ALL_NEW_PARTSHiddenPass_2");
			}
		}

		public static string ALL_NEW_PARTSHiddenPass_3
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/ALL_NEW_PARTSHiddenPass_3");
			}
		}

		public static string ALL_NEW_PARTSHiddenPass_4
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/ALL_NEW_PARTSHiddenPass_4");
			}
		}

		public static string ALL_NEW_PARTSHiddenPass_5
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/ALL_NEW_PARTSHiddenPass_5");
			}
		}

		/// <summary>
		/// APPLY_THERMAL_PASTE has the same four-set shape as ALL_NEW_PARTS, but every set, Body
		/// included, runs 1 through 5, for 20 keys in all.
		/// </summary>
		public static string APPLY_THERMAL_PASTEBody_1
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/APPLY_THERMAL_PASTEBody_1");
			}
		}

		public static string APPLY_THERMAL_PASTEBody_2
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/APPLY_THERMAL_PASTEBody_2");
			}
		}

		public static string APPLY_THERMAL_PASTEBody_3
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/APPLY_THERMAL_PASTEBody_3");
			}
		}

		public static string APPLY_THERMAL_PASTEBody_4
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/APPLY_THERMAL_PASTEBody_4");
			}
		}

		public static string APPLY_THERMAL_PASTEBody_5
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/APPLY_THERMAL_PASTEBody_5");
			}
		}

		/// <summary>
		/// The Hidden entries for APPLY_THERMAL_PASTE use the same numbering as the Body set above,
		/// though nothing in this class links a Body index to a Hidden index.
		/// </summary>
		public static string APPLY_THERMAL_PASTEHidden_1
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/APPLY_THERMAL_PASTEHidden_1");
			}
		}

		public static string APPLY_THERMAL_PASTEHidden_2
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/APPLY_THERMAL_PASTEHidden_2");
			}
		}

		public static string APPLY_THERMAL_PASTEHidden_3
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/APPLY_THERMAL_PASTEHidden_3");
			}
		}

		public static string APPLY_THERMAL_PASTEHidden_4
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/APPLY_THERMAL_PASTEHidden_4");
			}
		}

		public static string APPLY_THERMAL_PASTEHidden_5
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/APPLY_THERMAL_PASTEHidden_5");
			}
		}

		/// <summary>
		/// These literals are the longest kind here, for example
		/// "RandomJob/APPLY_THERMAL_PASTEHiddenFail_1". Any edit to one must be matched by an entry
		/// with exactly that text wherever Get looks keys up.
		/// </summary>
		public static string APPLY_THERMAL_PASTEHiddenFail_1
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/APPLY_THERMAL_PASTEHiddenFail_1");
			}
		}

		public static string APPLY_THERMAL_PASTEHiddenFail_2
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/APPLY_THERMAL_PASTEHiddenFail_2");
			}
		}

		public static string APPLY_THERMAL_PASTEHiddenFail_3
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/APPLY_THERMAL_PASTEHiddenFail_3");
			}
		}

		public static string APPLY_THERMAL_PASTEHiddenFail_4
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/APPLY_THERMAL_PASTEHiddenFail_4");
			}
		}

		public static string APPLY_THERMAL_PASTEHiddenFail_5
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/APPLY_THERMAL_PASTEHiddenFail_5");
			}
		}

		/// <summary>
		/// HiddenPass 1 through 5 close the APPLY_THERMAL_PASTE group.
		/// </summary>
		public static string APPLY_THERMAL_PASTEHiddenPass_1
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/APPLY_THERMAL_PASTEHiddenPass_1");
			}
		}

		public static string APPLY_THERMAL_PASTEHiddenPass_2
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/APPLY_THERMAL_PASTEHiddenPass_2");
			}
		}

		public static string APPLY_THERMAL_PASTEHiddenPass_3
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/APPLY_THERMAL_PASTEHiddenPass_3");
			}
		}

		public static string APPLY_THERMAL_PASTEHiddenPass_4
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/APPLY_THERMAL_PASTEHiddenPass_4");
			}
		}

		public static string APPLY_THERMAL_PASTEHiddenPass_5
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/APPLY_THERMAL_PASTEHiddenPass_5");
			}
		}

		/// <summary>
		/// BENCHMARK_SCORE returns to the Body/Failed/Review shape, but with 20 Body entries
		/// against 5 Failed and 5 Review, so its sets are uneven in size.
		/// </summary>
		public static string BENCHMARK_SCOREBody_1
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BENCHMARK_SCOREBody_1");
			}
		}

		/// <summary>
		/// Body_10 through Body_19 come right after Body_1 and before Body_2, following the same
		/// character-wise name order as the adjectives.
		/// </summary>
		public static string BENCHMARK_SCOREBody_10
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BENCHMARK_SCOREBody_10");
			}
		}

		public static string BENCHMARK_SCOREBody_11
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BENCHMARK_SCOREBody_11");
			}
		}

		public static string BENCHMARK_SCOREBody_12
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BENCHMARK_SCOREBody_12");
			}
		}

		public static string BENCHMARK_SCOREBody_13
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BENCHMARK_SCOREBody_13");
			}
		}

		public static string BENCHMARK_SCOREBody_14
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BENCHMARK_SCOREBody_14");
			}
		}

		public static string BENCHMARK_SCOREBody_15
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BENCHMARK_SCOREBody_15");
			}
		}

		public static string BENCHMARK_SCOREBody_16
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BENCHMARK_SCOREBody_16");
			}
		}

		public static string BENCHMARK_SCOREBody_17
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BENCHMARK_SCOREBody_17");
			}
		}

		public static string BENCHMARK_SCOREBody_18
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BENCHMARK_SCOREBody_18");
			}
		}

		public static string BENCHMARK_SCOREBody_19
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BENCHMARK_SCOREBody_19");
			}
		}

		/// <summary>
		/// Body_20 follows Body_2 because "Body_2" is a prefix of "Body_20".
		/// </summary>
		public static string BENCHMARK_SCOREBody_2
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BENCHMARK_SCOREBody_2");
			}
		}

		public static string BENCHMARK_SCOREBody_20
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BENCHMARK_SCOREBody_20");
			}
		}

		public static string BENCHMARK_SCOREBody_3
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BENCHMARK_SCOREBody_3");
			}
		}

		public static string BENCHMARK_SCOREBody_4
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BENCHMARK_SCOREBody_4");
			}
		}

		public static string BENCHMARK_SCOREBody_5
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BENCHMARK_SCOREBody_5");
			}
		}

		public static string BENCHMARK_SCOREBody_6
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BENCHMARK_SCOREBody_6");
			}
		}

		public static string BENCHMARK_SCOREBody_7
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BENCHMARK_SCOREBody_7");
			}
		}

		public static string BENCHMARK_SCOREBody_8
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BENCHMARK_SCOREBody_8");
			}
		}

		public static string BENCHMARK_SCOREBody_9
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BENCHMARK_SCOREBody_9");
			}
		}

		/// <summary>
		/// Failed set for BENCHMARK_SCORE, numbered 1 through 5.
		/// </summary>
		public static string BENCHMARK_SCOREFailed_1
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BENCHMARK_SCOREFailed_1");
			}
		}

		public static string BENCHMARK_SCOREFailed_2
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BENCHMARK_SCOREFailed_2");
			}
		}

		public static string BENCHMARK_SCOREFailed_3
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BENCHMARK_SCOREFailed_3");
			}
		}

		public static string BENCHMARK_SCOREFailed_4
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BENCHMARK_SCOREFailed_4");
			}
		}

		public static string BENCHMARK_SCOREFailed_5
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BENCHMARK_SCOREFailed_5");
			}
		}

		/// <summary>
		/// Review set, numbered 1 through 5. With the 20 Body and 5 Failed entries, BENCHMARK_SCORE
		/// has 30 keys.
		/// </summary>
		public static string BENCHMARK_SCOREReview_1
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BENCHMARK_SCOREReview_1");
			}
		}

		public static string BENCHMARK_SCOREReview_2
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BENCHMARK_SCOREReview_2");
			}
		}

		public static string BENCHMARK_SCOREReview_3
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BENCHMARK_SCOREReview_3");
			}
		}

		public static string BENCHMARK_SCOREReview_4
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BENCHMARK_SCOREReview_4");
			}
		}

		public static string BENCHMARK_SCOREReview_5
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BENCHMARK_SCOREReview_5");
			}
		}

		/// <summary>
		/// Body_1 stands alone with no job-name prefix, so its key is just "RandomJob/Body_1". It
		/// is a different key from every job-specific Body_1 above, even though the suffix text
		/// matches.
		/// </summary>
		public static string Body_1
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/Body_1");
			}
		}

		/// <summary>
		/// BUILD keys use a different naming style: an underscore and a lower-case role (fail,
		/// review) after the job name, instead of the run-together Failed/Review suffixes used
		/// elsewhere. The literal must be copied in exactly this form, since
		/// "RandomJob/BUILDFailed_1" would be a different key.
		/// </summary>
		public static string BUILD_fail_1
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BUILD_fail_1");
			}
		}

		/// <summary>
		/// BUILD_fail_10 sorts before BUILD_fail_2 by character order. The fail set covers 1
		/// through 10.
		/// </summary>
		public static string BUILD_fail_10
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BUILD_fail_10");
			}
		}

		public static string BUILD_fail_2
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BUILD_fail_2");
			}
		}

		public static string BUILD_fail_3
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BUILD_fail_3");
			}
		}

		public static string BUILD_fail_4
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BUILD_fail_4");
			}
		}

		public static string BUILD_fail_5
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BUILD_fail_5");
			}
		}

		public static string BUILD_fail_6
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BUILD_fail_6");
			}
		}

		public static string BUILD_fail_7
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BUILD_fail_7");
			}
		}

		public static string BUILD_fail_8
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BUILD_fail_8");
			}
		}

		public static string BUILD_fail_9
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BUILD_fail_9");
			}
		}

		/// <summary>
		/// BUILD_review runs 1 through 20, twice the size of the fail set. Nothing in this class
		/// maps an index in one set to the other.
		/// </summary>
		public static string BUILD_review_1
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BUILD_review_1");
			}
		}

		/// <summary>
		/// BUILD_review_10 through BUILD_review_19 come before BUILD_review_2, and BUILD_review_20
		/// follows it, by the same character-wise ordering.
		/// </summary>
		public static string BUILD_review_10
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BUILD_review_10");
			}
		}

		public static string BUILD_review_11
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BUILD_review_11");
			}
		}

		public static string BUILD_review_12
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BUILD_review_12");
			}
		}

		public static string BUILD_review_13
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BUILD_review_13");
			}
		}

		public static string BUILD_review_14
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BUILD_review_14");
			}
		}

		public static string BUILD_review_15
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BUILD_review_15");
			}
		}

		public static string BUILD_review_16
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BUILD_review_16");
			}
		}

		public static string BUILD_review_17
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BUILD_review_17");
			}
		}

		public static string BUILD_review_18
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BUILD_review_18");
			}
		}

		public static string BUILD_review_19
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BUILD_review_19");
			}
		}

		public static string BUILD_review_2
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BUILD_review_2");
			}
		}

		public static string BUILD_review_20
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BUILD_review_20");
			}
		}

		public static string BUILD_review_3
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BUILD_review_3");
			}
		}

		public static string BUILD_review_4
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BUILD_review_4");
			}
		}

		public static string BUILD_review_5
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BUILD_review_5");
			}
		}

		public static string BUILD_review_6
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BUILD_review_6");
			}
		}

		public static string BUILD_review_7
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BUILD_review_7");
			}
		}

		public static string BUILD_review_8
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BUILD_review_8");
			}
		}

		public static string BUILD_review_9
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BUILD_review_9");
			}
		}

		/// <summary>
		/// BUILDIntro drops the underscore and joins Intro directly to BUILD, so three spellings
		/// exist within the BUILD group. Each property must keep its literal exactly as its name
		/// shows.
		/// </summary>
		public static string BUILDIntro_1
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BUILDIntro_1");
			}
		}

		/// <summary>
		/// BUILDIntro_10 through BUILDIntro_15 sit between BUILDIntro_1 and the end because there
		/// is no BUILDIntro_2 through BUILDIntro_9 here to interleave.
		/// </summary>
		public static string BUILDIntro_10
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BUILDIntro_10");
			}
		}

		public static string BUILDIntro_11
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BUILDIntro_11");
			}
		}

		public static string BUILDIntro_12
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BUILDIntro_12");
			}
		}

		public static string BUILDIntro_13
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BUILDIntro_13");
			}
		}

		public static string BUILDIntro_14
		{
			get
			{
				return ScriptLocalization.Get("RandomJob/BUILDIntro_14");
			}
		}

		public static string BUILDIntro_15
		{
			get
			{
				// BUILDIntro_15 is the last member. The intro set covers 1, 10, 11, 12, 13, 14 and
				// 15, which brings the BUILD group to 10 + 20 + 7 = 37 keys.
				return ScriptLocalization.Get("RandomJob/BUILDIntro_15");
			}
		}
	}

}
}
