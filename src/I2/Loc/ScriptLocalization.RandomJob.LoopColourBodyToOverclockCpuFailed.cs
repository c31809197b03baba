/*
 * Serves translated text through read-only static string properties, each of which returns the
 * result of Get for one fixed key made of "RandomJob/" followed by the property's own name. No
 * field or cache is kept here, so every read calls Get again and no property depends on another or
 * on the order of reads. The properties fall into families that share a key prefix and differ only
 * by a numeric suffix, such as LOOP_COLOURBody_1 to LOOP_COLOURBody_5. ScriptLocalization and
 * RandomJob are both static partial classes, so these members merge at compile time with any other
 * part of the same classes, and a name declared in two parts fails to compile.
 */
namespace I2.Loc
{
	public static partial class ScriptLocalization
	{
		public static partial class RandomJob
		{
			/// <summary>
			/// LOOP_COLOURBody_1 opens the first family. Reading LOOP_COLOURBody_3, for example,
			/// passes the literal "RandomJob/LOOP_COLOURBody_3" to Get. The property name and the
			/// key literal are written separately, so renaming a property leaves its key unchanged.
			/// Editing the literal instead changes which entry Get looks up, while every caller
			/// keeps compiling.
			/// </summary>
			public static string LOOP_COLOURBody_1
			{
				// There is only a getter and no setter, so callers can read the value but never
				// assign it. The value is produced on each access rather than held in a backing
				// field, so two reads can differ if Get returns different results.
				get
				{
					// Get is called without qualification. C# resolves it from another part of
					// RandomJob or, failing that, from a static member of the enclosing
					// ScriptLocalization, because a nested class can reach its outer class's
					// static members by simple name. Whatever Get returns, including null or an
					// empty string, comes back to the caller untouched.
					return Get("RandomJob/LOOP_COLOURBody_1");
				}
			}

		public static string LOOP_COLOURBody_2
		{
			get
			{
				return Get("RandomJob/LOOP_COLOURBody_2");
			}
		}

		public static string LOOP_COLOURBody_3
		{
			get
			{
				return Get("RandomJob/LOOP_COLOURBody_3");
			}
		}

		public static string LOOP_COLOURBody_4
		{
			get
			{
				return Get("RandomJob/LOOP_COLOURBody_4");
			}
		}

		public static string LOOP_COLOURBody_5
		{
			get
			{
				return Get("RandomJob/LOOP_COLOURBody_5");
			}
		}

		/// <summary>
		/// The Failed family uses the same suffixes, 1 to 5, as the Body family above it. Suffix 2
		/// gives "RandomJob/LOOP_COLOURBody_2" in one family and "RandomJob/LOOP_COLOURFailed_2" in
		/// the other. The keys differ only in the word between the prefix and the number.
		/// </summary>
		public static string LOOP_COLOURFailed_1
		{
			get
			{
				return Get("RandomJob/LOOP_COLOURFailed_1");
			}
		}

		public static string LOOP_COLOURFailed_2
		{
			get
			{
				return Get("RandomJob/LOOP_COLOURFailed_2");
			}
		}

		public static string LOOP_COLOURFailed_3
		{
			get
			{
				return Get("RandomJob/LOOP_COLOURFailed_3");
			}
		}

		public static string LOOP_COLOURFailed_4
		{
			get
			{
				return Get("RandomJob/LOOP_COLOURFailed_4");
			}
		}

		public static string LOOP_COLOURFailed_5
		{
			get
			{
				return Get("RandomJob/LOOP_COLOURFailed_5");
			}
		}

		/// <summary>
		/// The Review entries complete three parallel five-entry LOOP_COLOUR families, Body, Failed
		/// and Review, all numbered 1 to 5. An index from 1 to 5 names an existing property in each
		/// of the three. An index of 6 names none of them here.
		/// </summary>
		public static string LOOP_COLOURReview_1
		{
			get
			{
				return Get("RandomJob/LOOP_COLOURReview_1");
			}
		}

		public static string LOOP_COLOURReview_2
		{
			get
			{
				return Get("RandomJob/LOOP_COLOURReview_2");
			}
		}

		public static string LOOP_COLOURReview_3
		{
			get
			{
				return Get("RandomJob/LOOP_COLOURReview_3");
			}
		}

		public static string LOOP_COLOURReview_4
		{
			get
			{
				return Get("RandomJob/LOOP_COLOURReview_4");
			}
		}

		public static string LOOP_COLOURReview_5
		{
			get
			{
				return Get("RandomJob/LOOP_COLOURReview_5");
			}
		}

		/// <summary>
		/// MEET_BUDGET starts a new prefix. Its key is built the same way: "RandomJob/", then
		/// MEET_BUDGET, then the family word Body, then the suffix, with no separator between the
		/// prefix and the family word. Reading MEET_BUDGETBody_4, for instance, looks up
		/// "RandomJob/MEET_BUDGETBody_4".
		/// </summary>
		public static string MEET_BUDGETBody_1
		{
			get
			{
				return Get("RandomJob/MEET_BUDGETBody_1");
			}
		}

		public static string MEET_BUDGETBody_2
		{
			get
			{
				return Get("RandomJob/MEET_BUDGETBody_2");
			}
		}

		public static string MEET_BUDGETBody_3
		{
			get
			{
				return Get("RandomJob/MEET_BUDGETBody_3");
			}
		}

		public static string MEET_BUDGETBody_4
		{
			get
			{
				return Get("RandomJob/MEET_BUDGETBody_4");
			}
		}

		public static string MEET_BUDGETBody_5
		{
			get
			{
				return Get("RandomJob/MEET_BUDGETBody_5");
			}
		}

		/// <summary>
		/// MEET_BUDGET pairs its Body family with a HiddenFail family rather than a Failed family,
		/// again with suffixes 1 to 5. Code that builds these names by joining a prefix, a family
		/// word and an index cannot assume every prefix has the same family words. LOOP_COLOUR has
		/// Failed and Review, while MEET_BUDGET has HiddenFail.
		/// </summary>
		public static string MEET_BUDGETHiddenFail_1
		{
			get
			{
				return Get("RandomJob/MEET_BUDGETHiddenFail_1");
			}
		}

		public static string MEET_BUDGETHiddenFail_2
		{
			get
			{
				return Get("RandomJob/MEET_BUDGETHiddenFail_2");
			}
		}

		public static string MEET_BUDGETHiddenFail_3
		{
			get
			{
				return Get("RandomJob/MEET_BUDGETHiddenFail_3");
			}
		}

		public static string MEET_BUDGETHiddenFail_4
		{
			get
			{
				return Get("RandomJob/MEET_BUDGETHiddenFail_4");
			}
		}

		public static string MEET_BUDGETHiddenFail_5
		{
			get
			{
				return Get("RandomJob/MEET_BUDGETHiddenFail_5");
			}
		}

		/// <summary>
		/// The MESSAGE prefix has only suffix 1 for each of its two family words, Intro here and
		/// Subject below. Each is a single entry rather than a numbered range.
		/// </summary>
		public static string MESSAGEIntro_1
		{
			get
			{
				return Get("RandomJob/MESSAGEIntro_1");
			}
		}

		/// <summary>
		/// Like every other property here, this one adds no formatting or substitution of its own.
		/// Any placeholders inside the text come back from Get as they are, and filling them in is
		/// left to the caller.
		/// </summary>
		public static string MESSAGESubject_1
		{
			get
			{
				return Get("RandomJob/MESSAGESubject_1");
			}
		}

		/// <summary>
		/// The MOTHERBOARD family puts an underscore before its family word, giving
		/// MOTHERBOARD_Accident_1, unlike the joined forms such as MEET_BUDGETBody_1. The literal
		/// has to copy that underscore exactly: dropping it would pass
		/// "RandomJob/MOTHERBOARDAccident_1" to Get, a different key.
		/// </summary>
		public static string MOTHERBOARD_Accident_1
		{
			get
			{
				return Get("RandomJob/MOTHERBOARD_Accident_1");
			}
		}

		public static string MOTHERBOARD_Accident_2
		{
			get
			{
				return Get("RandomJob/MOTHERBOARD_Accident_2");
			}
		}

		public static string MOTHERBOARD_Accident_3
		{
			get
			{
				return Get("RandomJob/MOTHERBOARD_Accident_3");
			}
		}

		public static string MOTHERBOARD_Accident_4
		{
			get
			{
				return Get("RandomJob/MOTHERBOARD_Accident_4");
			}
		}

		public static string MOTHERBOARD_Accident_5
		{
			get
			{
				return Get("RandomJob/MOTHERBOARD_Accident_5");
			}
		}

		public static string MOTHERBOARD_Accident_6
		{
			get
			{
				return Get("RandomJob/MOTHERBOARD_Accident_6");
			}
		}

		public static string MOTHERBOARD_Accident_7
		{
			get
			{
				return Get("RandomJob/MOTHERBOARD_Accident_7");
			}
		}

		public static string MOTHERBOARD_Accident_8
		{
			get
			{
				return Get("RandomJob/MOTHERBOARD_Accident_8");
			}
		}

		public static string MOTHERBOARD_Accident_9
		{
			get
			{
				return Get("RandomJob/MOTHERBOARD_Accident_9");
			}
		}

		/// <summary>
		/// This is the only two-digit suffix in the MOTHERBOARD family, which runs from 1 to 10.
		/// Sorting these keys as plain strings places "MOTHERBOARD_Accident_10" between _1 and _2,
		/// because the character '1' sorts before '2'. Any code that orders entries by key text
		/// rather than by number would see that order.
		/// </summary>
		public static string MOTHERBOARD_Accident_10
		{
			get
			{
				return Get("RandomJob/MOTHERBOARD_Accident_10");
			}
		}

		/// <summary>
		/// NO_THERMAL_THROTTLE has the same shape as MEET_BUDGET: a Body family and a HiddenFail
		/// family, each numbered 1 to 5. The underscores inside the prefix are part of the key, so
		/// reading NO_THERMAL_THROTTLEBody_1 passes "RandomJob/NO_THERMAL_THROTTLEBody_1" to Get.
		/// </summary>
		public static string NO_THERMAL_THROTTLEBody_1
		{
			get
			{
				return Get("RandomJob/NO_THERMAL_THROTTLEBody_1");
			}
		}

		public static string NO_THERMAL_THROTTLEBody_2
		{
			get
			{
				return Get("RandomJob/NO_THERMAL_THROTTLEBody_2");
			}
		}

		public static string NO_THERMAL_THROTTLEBody_3
		{
			get
			{
				return Get("RandomJob/NO_THERMAL_THROTTLEBody_3");
			}
		}

		public static string NO_THERMAL_THROTTLEBody_4
		{
			get
			{
				return Get("RandomJob/NO_THERMAL_THROTTLEBody_4");
			}
		}

		public static string NO_THERMAL_THROTTLEBody_5
		{
			get
			{
				return Get("RandomJob/NO_THERMAL_THROTTLEBody_5");
			}
		}

		/// <summary>
		/// The HiddenFail suffixes match the Body suffixes of the same prefix one for one. Suffix 5
		/// exists in both, giving "RandomJob/NO_THERMAL_THROTTLEBody_5" and
		/// "RandomJob/NO_THERMAL_THROTTLEHiddenFail_5".
		/// </summary>
		public static string NO_THERMAL_THROTTLEHiddenFail_1
		{
			get
			{
				return Get("RandomJob/NO_THERMAL_THROTTLEHiddenFail_1");
			}
		}

		public static string NO_THERMAL_THROTTLEHiddenFail_2
		{
			get
			{
				return Get("RandomJob/NO_THERMAL_THROTTLEHiddenFail_2");
			}
		}

		public static string NO_THERMAL_THROTTLEHiddenFail_3
		{
			get
			{
				return Get("RandomJob/NO_THERMAL_THROTTLEHiddenFail_3");
			}
		}

		public static string NO_THERMAL_THROTTLEHiddenFail_4
		{
			get
			{
				return Get("RandomJob/NO_THERMAL_THROTTLEHiddenFail_4");
			}
		}

		public static string NO_THERMAL_THROTTLEHiddenFail_5
		{
			get
			{
				return Get("RandomJob/NO_THERMAL_THROTTLEHiddenFail_5");
			}
		}

		/// <summary>
		/// The Noun family has no prefix before its family word, so its key is simply
		/// "RandomJob/Noun_" plus the number. Noun_1 and Noun_2 are declared ahead of the LastName
		/// block, and Noun_3 picks up again after LastName_99. Where a property is declared has no
		/// effect on how it behaves, since each property is independent.
		/// </summary>
		public static string Noun_1
		{
			get
			{
				return Get("RandomJob/Noun_1");
			}
		}

		public static string Noun_2
		{
			get
			{
				return Get("RandomJob/Noun_2");
			}
		}

		/// <summary>
		/// LastName keys follow the pattern "RandomJob/LastName_" plus the number. In this part of
		/// the class, the first LastName suffix is 2.
		/// </summary>
		public static string LastName_2
		{
			get
			{
				return Get("RandomJob/LastName_2");
			}
		}

		public static string LastName_3
		{
			get
			{
				return Get("RandomJob/LastName_3");
			}
		}

		public static string LastName_4
		{
			get
			{
				return Get("RandomJob/LastName_4");
			}
		}

		public static string LastName_5
		{
			get
			{
				return Get("RandomJob/LastName_5");
			}
		}

		public static string LastName_6
		{
			get
			{
				return Get("RandomJob/LastName_6");
			}
		}

		public static string LastName_7
		{
			get
			{
				return Get("RandomJob/LastName_7");
			}
		}

		public static string LastName_8
		{
			get
			{
				return Get("RandomJob/LastName_8");
			}
		}

		public static string LastName_9
		{
			get
			{
				return Get("RandomJob/LastName_9");
			}
		}

		/// <summary>
		/// From suffix 19 the LastName properties run without a break up to 99. Reading LastName_19
		/// looks up "RandomJob/LastName_19". A caller choosing an index inside that run, such as
		/// 45, reaches LastName_45 and the key "RandomJob/LastName_45".
		/// </summary>
		public static string LastName_19
		{
			get
			{
				return Get("RandomJob/LastName_19");
			}
		}

		public static string LastName_20
		{
			get
			{
				return Get("RandomJob/LastName_20");
			}
		}

		public static string LastName_21
		{
			get
			{
				return Get("RandomJob/LastName_21");
			}
		}

		public static string LastName_22
		{
			get
			{
				return Get("RandomJob/LastName_22");
			}
		}

		public static string LastName_23
		{
			get
			{
				return Get("RandomJob/LastName_23");
			}
		}

		public static string LastName_24
		{
			get
			{
				return Get("RandomJob/LastName_24");
			}
		}

		public static string LastName_25
		{
			get
			{
				return Get("RandomJob/LastName_25");
			}
		}

		public static string LastName_26
		{
			get
			{
				return Get("RandomJob/LastName_26");
			}
		}

		public static string LastName_27
		{
			get
			{
				return Get("RandomJob/LastName_27");
			}
		}

		public static string LastName_28
		{
			get
			{
				return Get("RandomJob/LastName_28");
			}
		}

		public static string LastName_29
		{
			get
			{
				return Get("RandomJob/LastName_29");
			}
		}

		public static string LastName_30
		{
			get
			{
				return Get("RandomJob/LastName_30");
			}
		}

		public static string LastName_31
		{
			get
			{
				return Get("RandomJob/LastName_31");
			}
		}

		public static string LastName_32
		{
			get
			{
				return Get("RandomJob/LastName_32");
			}
		}

		public static string LastName_33
		{
			get
			{
				return Get("RandomJob/LastName_33");
			}
		}

		public static string LastName_34
		{
			get
			{
				return Get("RandomJob/LastName_34");
			}
		}

		public static string LastName_35
		{
			get
			{
				return Get("RandomJob/LastName_35");
			}
		}

		public static string LastName_36
		{
			get
			{
				return Get("RandomJob/LastName_36");
			}
		}

		public static string LastName_37
		{
			get
			{
				return Get("RandomJob/LastName_37");
			}
		}

		public static string LastName_38
		{
			get
			{
				return Get("RandomJob/LastName_38");
			}
		}

		public static string LastName_39
		{
			get
			{
				return Get("RandomJob/LastName_39");
			}
		}

		public static string LastName_40
		{
			get
			{
				return Get("RandomJob/LastName_40");
			}
		}

		public static string LastName_41
		{
			get
			{
				return Get("RandomJob/LastName_41");
			}
		}

		public static string LastName_42
		{
			get
			{
				return Get("RandomJob/LastName_42");
			}
		}

		public static string LastName_43
		{
			get
			{
				return Get("RandomJob/LastName_43");
			}
		}

		public static string LastName_44
		{
			get
			{
				return Get("RandomJob/LastName_44");
			}
		}

		public static string LastName_45
		{
			get
			{
				return Get("RandomJob/LastName_45");
			}
		}

		public static string LastName_46
		{
			get
			{
				return Get("RandomJob/LastName_46");
			}
		}

		public static string LastName_47
		{
			get
			{
				return Get("RandomJob/LastName_47");
			}
		}

		public static string LastName_48
		{
			get
			{
				return Get("RandomJob/LastName_48");
			}
		}

		public static string LastName_49
		{
			get
			{
				return Get("RandomJob/LastName_49");
			}
		}

		/// <summary>
		/// Every getter has the same body, differing only in the key literal. Copying a
		/// neighbouring property to add a new one therefore means changing both the name and the
		/// number inside the string; changing only the name would leave two properties reading the
		/// same key.
		/// </summary>
		public static string LastName_50
		{
			get
			{
				return Get("RandomJob/LastName_50");
			}
		}

		public static string LastName_51
		{
			get
			{
				return Get("RandomJob/LastName_51");
			}
		}

		public static string LastName_52
		{
			get
			{
				return Get("RandomJob/LastName_52");
			}
		}

		public static string LastName_53
		{
			get
			{
				return Get("RandomJob/LastName_53");
			}
		}

		public static string LastName_54
		{
			get
			{
				return Get("RandomJob/LastName_54");
			}
		}

		public static string LastName_55
		{
			get
			{
				return Get("RandomJob/LastName_55");
			}
		}

		public static string LastName_56
		{
			get
			{
				return Get("RandomJob/LastName_56");
			}
		}

		public static string LastName_57
		{
			get
			{
				return Get("RandomJob/LastName_57");
			}
		}

		public static string LastName_58
		{
			get
			{
				return Get("RandomJob/LastName_58");
			}
		}

		public static string LastName_59
		{
			get
			{
				return Get("RandomJob/LastName_59");
			}
		}

		public static string LastName_60
		{
			get
			{
				return Get("RandomJob/LastName_60");
			}
		}

		public static string LastName_61
		{
			get
			{
				return Get("RandomJob/LastName_61");
			}
		}

		public static string LastName_62
		{
			get
			{
				return Get("RandomJob/LastName_62");
			}
		}

		public static string LastName_63
		{
			get
			{
				return Get("RandomJob/LastName_63");
			}
		}

		public static string LastName_64
		{
			get
			{
				return Get("RandomJob/LastName_64");
			}
		}

		public static string LastName_65
		{
			get
			{
				return Get("RandomJob/LastName_65");
			}
		}

		public static string LastName_66
		{
			get
			{
				return Get("RandomJob/LastName_66");
			}
		}

		public static string LastName_67
		{
			get
			{
				return Get("RandomJob/LastName_67");
			}
		}

		public static string LastName_68
		{
			get
			{
				return Get("RandomJob/LastName_68");
			}
		}

		public static string LastName_69
		{
			get
			{
				return Get("RandomJob/LastName_69");
			}
		}

		public static string LastName_70
		{
			get
			{
				return Get("RandomJob/LastName_70");
			}
		}

		public static string LastName_71
		{
			get
			{
				return Get("RandomJob/LastName_71");
			}
		}

		public static string LastName_72
		{
			get
			{
				return Get("RandomJob/LastName_72");
			}
		}

		public static string LastName_73
		{
			get
			{
				return Get("RandomJob/LastName_73");
			}
		}

		public static string LastName_74
		{
			get
			{
				return Get("RandomJob/LastName_74");
			}
		}

		public static string LastName_75
		{
			get
			{
				return Get("RandomJob/LastName_75");
			}
		}

		public static string LastName_76
		{
			get
			{
				return Get("RandomJob/LastName_76");
			}
		}

		public static string LastName_77
		{
			get
			{
				return Get("RandomJob/LastName_77");
			}
		}

		public static string LastName_78
		{
			get
			{
				return Get("RandomJob/LastName_78");
			}
		}

		public static string LastName_79
		{
			get
			{
				return Get("RandomJob/LastName_79");
			}
		}

		public static string LastName_80
		{
			get
			{
				return Get("RandomJob/LastName_80");
			}
		}

		public static string LastName_81
		{
			get
			{
				return Get("RandomJob/LastName_81");
			}
		}

		public static string LastName_82
		{
			get
			{
				return Get("RandomJob/LastName_82");
			}
		}

		public static string LastName_83
		{
			get
			{
				return Get("RandomJob/LastName_83");
			}
		}

		public static string LastName_84
		{
			get
			{
				return Get("RandomJob/LastName_84");
			}
		}

		public static string LastName_85
		{
			get
			{
				return Get("RandomJob/LastName_85");
			}
		}

		public static string LastName_86
		{
			get
			{
				return Get("RandomJob/LastName_86");
			}
		}

		public static string LastName_87
		{
			get
			{
				return Get("RandomJob/LastName_87");
			}
		}

		public static string LastName_88
		{
			get
			{
				return Get("RandomJob/LastName_88");
			}
		}

		public static string LastName_89
		{
			get
			{
				return Get("RandomJob/LastName_89");
			}
		}

		public static string LastName_90
		{
			get
			{
				return Get("RandomJob/LastName_90");
			}
		}

		public static string LastName_91
		{
			get
			{
				return Get("RandomJob/LastName_91");
			}
		}

		public static string LastName_92
		{
			get
			{
				return Get("RandomJob/LastName_92");
			}
		}

		public static string LastName_93
		{
			get
			{
				return Get("RandomJob/LastName_93");
			}
		}

		public static string LastName_94
		{
			get
			{
				return Get("RandomJob/LastName_94");
			}
		}

		public static string LastName_95
		{
			get
			{
				return Get("RandomJob/LastName_95");
			}
		}

		public static string LastName_96
		{
			get
			{
				return Get("RandomJob/LastName_96");
			}
		}

		public static string LastName_97
		{
			get
			{
				return Get("RandomJob/LastName_97");
			}
		}

		public static string LastName_98
		{
			get
			{
				return Get("RandomJob/LastName_98");
			}
		}

		/// <summary>
		/// LastName_99 is the last LastName property here and, like every suffix from 19 upward,
		/// has two digits. A LastName_100 would need its own declaration and its own literal,
		/// because nothing builds these keys from a number at run time.
		/// </summary>
		public static string LastName_99
		{
			get
			{
				return Get("RandomJob/LastName_99");
			}
		}

		/// <summary>
		/// The Noun family continues here from suffix 3 and runs up to 99. Together with Noun_1 and
		/// Noun_2 above, that gives Noun_1 to Noun_99 across this part of the class.
		/// </summary>
		public static string Noun_3
		{
			get
			{
				return Get("RandomJob/Noun_3");
			}
		}

		public static string Noun_4
		{
			get
			{
				return Get("RandomJob/Noun_4");
			}
		}

		public static string Noun_5
		{
			get
			{
				return Get("RandomJob/Noun_5");
			}
		}

		public static string Noun_6
		{
			get
			{
				return Get("RandomJob/Noun_6");
			}
		}

		public static string Noun_7
		{
			get
			{
				return Get("RandomJob/Noun_7");
			}
		}

		public static string Noun_8
		{
			get
			{
				return Get("RandomJob/Noun_8");
			}
		}

		public static string Noun_9
		{
			get
			{
				return Get("RandomJob/Noun_9");
			}
		}

		public static string Noun_10
		{
			get
			{
				return Get("RandomJob/Noun_10");
			}
		}

		public static string Noun_11
		{
			get
			{
				return Get("RandomJob/Noun_11");
			}
		}

		public static string Noun_12
		{
			get
			{
				return Get("RandomJob/Noun_12");
			}
		}

		public static string Noun_13
		{
			get
			{
				return Get("RandomJob/Noun_13");
			}
		}

		public static string Noun_14
		{
			get
			{
				return Get("RandomJob/Noun_14");
			}
		}

		public static string Noun_15
		{
			get
			{
				return Get("RandomJob/Noun_15");
			}
		}

		public static string Noun_16
		{
			get
			{
				return Get("RandomJob/Noun_16");
			}
		}

		public static string Noun_17
		{
			get
			{
				return Get("RandomJob/Noun_17");
			}
		}

		public static string Noun_18
		{
			get
			{
				return Get("RandomJob/Noun_18");
			}
		}

		public static string Noun_19
		{
			get
			{
				return Get("RandomJob/Noun_19");
			}
		}

		public static string Noun_20
		{
			get
			{
				return Get("RandomJob/Noun_20");
			}
		}

		public static string Noun_21
		{
			get
			{
				return Get("RandomJob/Noun_21");
			}
		}

		public static string Noun_22
		{
			get
			{
				return Get("RandomJob/Noun_22");
			}
		}

		public static string Noun_23
		{
			get
			{
				return Get("RandomJob/Noun_23");
			}
		}

		public static string Noun_24
		{
			get
			{
				return Get("RandomJob/Noun_24");
			}
		}

		public static string Noun_25
		{
			get
			{
				return Get("RandomJob/Noun_25");
			}
		}

		public static string Noun_26
		{
			get
			{
				return Get("RandomJob/Noun_26");
			}
		}

		public static string Noun_27
		{
			get
			{
				return Get("RandomJob/Noun_27");
			}
		}

		public static string Noun_28
		{
			get
			{
				return Get("RandomJob/Noun_28");
			}
		}

		public static string Noun_29
		{
			get
			{
				return Get("RandomJob/Noun_29");
			}
		}

		public static string Noun_30
		{
			get
			{
				return Get("RandomJob/Noun_30");
			}
		}

		public static string Noun_31
		{
			get
			{
				return Get("RandomJob/Noun_31");
			}
		}

		public static string Noun_32
		{
			get
			{
				return Get("RandomJob/Noun_32");
			}
		}

		public static string Noun_33
		{
			get
			{
				return Get("RandomJob/Noun_33");
			}
		}

		public static string Noun_34
		{
			get
			{
				return Get("RandomJob/Noun_34");
			}
		}

		public static string Noun_35
		{
			get
			{
				return Get("RandomJob/Noun_35");
			}
		}

		public static string Noun_36
		{
			get
			{
				return Get("RandomJob/Noun_36");
			}
		}

		public static string Noun_37
		{
			get
			{
				return Get("RandomJob/Noun_37");
			}
		}

		public static string Noun_38
		{
			get
			{
				return Get("RandomJob/Noun_38");
			}
		}

		public static string Noun_39
		{
			get
			{
				return Get("RandomJob/Noun_39");
			}
		}

		public static string Noun_40
		{
			get
			{
				return Get("RandomJob/Noun_40");
			}
		}

		public static string Noun_41
		{
			get
			{
				return Get("RandomJob/Noun_41");
			}
		}

		public static string Noun_42
		{
			get
			{
				return Get("RandomJob/Noun_42");
			}
		}

		public static string Noun_43
		{
			get
			{
				return Get("RandomJob/Noun_43");
			}
		}

		public static string Noun_44
		{
			get
			{
				return Get("RandomJob/Noun_44");
			}
		}

		public static string Noun_45
		{
			get
			{
				return Get("RandomJob/Noun_45");
			}
		}

		public static string Noun_46
		{
			get
			{
				return Get("RandomJob/Noun_46");
			}
		}

		public static string Noun_47
		{
			get
			{
				return Get("RandomJob/Noun_47");
			}
		}

		public static string Noun_48
		{
			get
			{
				return Get("RandomJob/Noun_48");
			}
		}

		public static string Noun_49
		{
			get
			{
				return Get("RandomJob/Noun_49");
			}
		}

		public static string Noun_50
		{
			get
			{
				return Get("RandomJob/Noun_50");
			}
		}

		/// <summary>
		/// Reading Noun_51, for example, calls Get once with "RandomJob/Noun_51" and returns its
		/// result directly. Nothing is stored, so a second read makes a second call.
		/// </summary>
		public static string Noun_51
		{
			get
			{
				return Get("RandomJob/Noun_51");
			}
		}

		public static string Noun_52
		{
			get
			{
				return Get("RandomJob/Noun_52");
			}
		}

		public static string Noun_53
		{
			get
			{
				return Get("RandomJob/Noun_53");
			}
		}

		public static string Noun_54
		{
			get
			{
				return Get("RandomJob/Noun_54");
			}
		}

		public static string Noun_55
		{
			get
			{
				return Get("RandomJob/Noun_55");
			}
		}

		public static string Noun_56
		{
			get
			{
				return Get("RandomJob/Noun_56");
			}
		}

		public static string Noun_57
		{
			get
			{
				return Get("RandomJob/Noun_57");
			}
		}

		public static string Noun_58
		{
			get
			{
				return Get("RandomJob/Noun_58");
			}
		}

		public static string Noun_59
		{
			get
			{
				return Get("RandomJob/Noun_59");
			}
		}

		public static string Noun_60
		{
			get
			{
				return Get("RandomJob/Noun_60");
			}
		}

		public static string Noun_61
		{
			get
			{
				return Get("RandomJob/Noun_61");
			}
		}

		public static string Noun_62
		{
			get
			{
				return Get("RandomJob/Noun_62");
			}
		}

		public static string Noun_63
		{
			get
			{
				return Get("RandomJob/Noun_63");
			}
		}

		public static string Noun_64
		{
			get
			{
				return Get("RandomJob/Noun_64");
			}
		}

		public static string Noun_65
		{
			get
			{
				return Get("RandomJob/Noun_65");
			}
		}

		public static string Noun_66
		{
			get
			{
				return Get("RandomJob/Noun_66");
			}
		}

		public static string Noun_67
		{
			get
			{
				return Get("RandomJob/Noun_67");
			}
		}

		public static string Noun_68
		{
			get
			{
				return Get("RandomJob/Noun_68");
			}
		}

		public static string Noun_69
		{
			get
			{
				return Get("RandomJob/Noun_69");
			}
		}

		public static string Noun_70
		{
			get
			{
				return Get("RandomJob/Noun_70");
			}
		}

		public static string Noun_71
		{
			get
			{
				return Get("RandomJob/Noun_71");
			}
		}

		public static string Noun_72
		{
			get
			{
				return Get("RandomJob/Noun_72");
			}
		}

		public static string Noun_73
		{
			get
			{
				return Get("RandomJob/Noun_73");
			}
		}

		public static string Noun_74
		{
			get
			{
				return Get("RandomJob/Noun_74");
			}
		}

		public static string Noun_75
		{
			get
			{
				return Get("RandomJob/Noun_75");
			}
		}

		public static string Noun_76
		{
			get
			{
				return Get("RandomJob/Noun_76");
			}
		}

		public static string Noun_77
		{
			get
			{
				return Get("RandomJob/Noun_77");
			}
		}

		public static string Noun_78
		{
			get
			{
				return Get("RandomJob/Noun_78");
			}
		}

		public static string Noun_79
		{
			get
			{
				return Get("RandomJob/Noun_79");
			}
		}

		public static string Noun_80
		{
			get
			{
				return Get("RandomJob/Noun_80");
			}
		}

		public static string Noun_81
		{
			get
			{
				return Get("RandomJob/Noun_81");
			}
		}

		public static string Noun_82
		{
			get
			{
				return Get("RandomJob/Noun_82");
			}
		}

		public static string Noun_83
		{
			get
			{
				return Get("RandomJob/Noun_83");
			}
		}

		public static string Noun_84
		{
			get
			{
				return Get("RandomJob/Noun_84");
			}
		}

		public static string Noun_85
		{
			get
			{
				return Get("RandomJob/Noun_85");
			}
		}

		public static string Noun_86
		{
			get
			{
				return Get("RandomJob/Noun_86");
			}
		}

		public static string Noun_87
		{
			get
			{
				return Get("RandomJob/Noun_87");
			}
		}

		public static string Noun_88
		{
			get
			{
				return Get("RandomJob/Noun_88");
			}
		}

		public static string Noun_89
		{
			get
			{
				return Get("RandomJob/Noun_89");
			}
		}

		public static string Noun_90
		{
			get
			{
				return Get("RandomJob/Noun_90");
			}
		}

		public static string Noun_91
		{
			get
			{
				return Get("RandomJob/Noun_91");
			}
		}

		public static string Noun_92
		{
			get
			{
				return Get("RandomJob/Noun_92");
			}
		}

		public static string Noun_93
		{
			get
			{
				return Get("RandomJob/Noun_93");
			}
		}

		public static string Noun_94
		{
			get
			{
				return Get("RandomJob/Noun_94");
			}
		}

		public static string Noun_95
		{
			get
			{
				return Get("RandomJob/Noun_95");
			}
		}

		public static string Noun_96
		{
			get
			{
				return Get("RandomJob/Noun_96");
			}
		}

		public static string Noun_97
		{
			get
			{
				return Get("RandomJob/Noun_97");
			}
		}

		public static string Noun_98
		{
			get
			{
				return Get("RandomJob/Noun_98");
			}
		}

		/// <summary>
		/// Noun_99 is the highest Noun suffix here. As with LastName_99, a higher index has no
		/// matching property unless one is declared.
		/// </summary>
		public static string Noun_99
		{
			get
			{
				return Get("RandomJob/Noun_99");
			}
		}

		/// <summary>
		/// OVERCLOCK_CPU follows the joined-word pattern, with no underscore between the prefix and
		/// Body. Its Body family is numbered 1 to 5, so OVERCLOCK_CPUBody_5 looks up
		/// "RandomJob/OVERCLOCK_CPUBody_5".
		/// </summary>
		public static string OVERCLOCK_CPUBody_1
		{
			get
			{
				return Get("RandomJob/OVERCLOCK_CPUBody_1");
			}
		}

		public static string OVERCLOCK_CPUBody_2
		{
			get
			{
				return Get("RandomJob/OVERCLOCK_CPUBody_2");
			}
		}

		public static string OVERCLOCK_CPUBody_3
		{
			get
			{
				return Get("RandomJob/OVERCLOCK_CPUBody_3");
			}
		}

		public static string OVERCLOCK_CPUBody_4
		{
			get
			{
				return Get("RandomJob/OVERCLOCK_CPUBody_4");
			}
		}

		public static string OVERCLOCK_CPUBody_5
		{
			get
			{
				return Get("RandomJob/OVERCLOCK_CPUBody_5");
			}
		}

		/// <summary>
		/// The OVERCLOCK_CPU Failed family here has only suffixes 1 and 2, fewer than the five of
		/// its Body family. An index of 3 to 5 that is valid for Body names no Failed property in
		/// this part of the class.
		/// </summary>
		public static string OVERCLOCK_CPUFailed_1
		{
			get
			{
				return Get("RandomJob/OVERCLOCK_CPUFailed_1");
			}
		}

		public static string OVERCLOCK_CPUFailed_2
		{
			get
			{
				// This last getter ends the partial RandomJob part, and the two closing braces
				// after it end RandomJob and then ScriptLocalization. Any further key in this
				// group is added as another property inside RandomJob, keeping the "RandomJob/"
				// prefix in its literal.
				return Get("RandomJob/OVERCLOCK_CPUFailed_2");
			}
		}
	}
	}
}
