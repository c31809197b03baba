/*
 * Exposes fixed text keys as read-only static string properties, grouped into nested static
 * classes of ScriptLocalization. Each getter passes one "Group/Name" literal to
 * ScriptLocalization.Get and returns its result unchanged. No fields are declared, so nothing is
 * cached or shared between properties, and reads can happen in any order. RandomJob and ShopProp
 * are declared partial while ReviewApp and ShopApp are not, so under C# rules the latter two must
 * keep every member inside their braces here. Names are listed in case-insensitive character
 * order, with '_' placed ahead of letters and digits; the compiler does not require this order.
 */
namespace I2.Loc
{
	public static partial class ScriptLocalization
	{
		public static partial class RandomJob
		{
			/// <summary>
			/// RandomJob holds numbered families of keys, each written as "RandomJob/" plus the
			/// property name. TLD_2 through TLD_9 give eight entries; for example, reading TLD_5
			/// sends "RandomJob/TLD_5" to Get. Because RandomJob is partial, a new member must not
			/// reuse a name declared in any other declaration of RandomJob, or the build fails.
			/// </summary>
			public static string TLD_2
			{
				// There is no backing field, so every read calls Get again. A caller that stores
				// the returned string keeps the value from the moment it read it, and reading the
				// property again makes a new call.
				get
				{
					// The key literal is typed by hand, not derived from the property name.
					// Renaming the property leaves "RandomJob/TLD_2" untouched, and a typo in the
					// literal changes which entry Get is asked for with no compile error.
					return ScriptLocalization.Get("RandomJob/TLD_2");
				}
			}

			public static string TLD_3
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/TLD_3");
				}
			}

			public static string TLD_4
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/TLD_4");
				}
			}

			public static string TLD_5
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/TLD_5");
				}
			}

			public static string TLD_6
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/TLD_6");
				}
			}

			public static string TLD_7
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/TLD_7");
				}
			}

			public static string TLD_8
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/TLD_8");
				}
			}

			public static string TLD_9
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/TLD_9");
				}
			}

			/// <summary>
			/// UPGRADE_PARTBody runs from _1 to _20, twenty entries. The number lives only inside
			/// the literal, so nothing here turns an integer such as 7 into
			/// "RandomJob/UPGRADE_PARTBody_7". Reading an entry by number means naming its property
			/// or building the same key text for Get.
			/// </summary>
			public static string UPGRADE_PARTBody_1
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADE_PARTBody_1");
				}
			}

			/// <summary>
			/// Ordering example: "_10" follows "_1" because both start with '1' and the shorter
			/// name ends first, so _10 through _19 all come before _2.
			/// </summary>
			public static string UPGRADE_PARTBody_10
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADE_PARTBody_10");
				}
			}

			public static string UPGRADE_PARTBody_11
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADE_PARTBody_11");
				}
			}

			public static string UPGRADE_PARTBody_12
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADE_PARTBody_12");
				}
			}

			public static string UPGRADE_PARTBody_13
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADE_PARTBody_13");
				}
			}

			public static string UPGRADE_PARTBody_14
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADE_PARTBody_14");
				}
			}

			public static string UPGRADE_PARTBody_15
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADE_PARTBody_15");
				}
			}

			public static string UPGRADE_PARTBody_16
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADE_PARTBody_16");
				}
			}

			public static string UPGRADE_PARTBody_17
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADE_PARTBody_17");
				}
			}

			public static string UPGRADE_PARTBody_18
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADE_PARTBody_18");
				}
			}

			public static string UPGRADE_PARTBody_19
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADE_PARTBody_19");
				}
			}

			/// <summary>
			/// "_2" comes after "_19" because its first digit, '2', is greater than '1'. That is
			/// why _2 sits between _19 and _20.
			/// </summary>
			public static string UPGRADE_PARTBody_2
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADE_PARTBody_2");
				}
			}

			/// <summary>
			/// _20 is the highest number in this family. Under the same ordering, a new _21 would
			/// go after _20 and before _3.
			/// </summary>
			public static string UPGRADE_PARTBody_20
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADE_PARTBody_20");
				}
			}

			public static string UPGRADE_PARTBody_3
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADE_PARTBody_3");
				}
			}

			public static string UPGRADE_PARTBody_4
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADE_PARTBody_4");
				}
			}

			public static string UPGRADE_PARTBody_5
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADE_PARTBody_5");
				}
			}

			public static string UPGRADE_PARTBody_6
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADE_PARTBody_6");
				}
			}

			public static string UPGRADE_PARTBody_7
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADE_PARTBody_7");
				}
			}

			public static string UPGRADE_PARTBody_8
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADE_PARTBody_8");
				}
			}

			public static string UPGRADE_PARTBody_9
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADE_PARTBody_9");
				}
			}

			/// <summary>
			/// UPGRADE_PARTFailed has five entries, _1 to _5. It follows every UPGRADE_PARTBody
			/// name because "Failed" comes after "Body" alphabetically.
			/// </summary>
			public static string UPGRADE_PARTFailed_1
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADE_PARTFailed_1");
				}
			}

			public static string UPGRADE_PARTFailed_2
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADE_PARTFailed_2");
				}
			}

			public static string UPGRADE_PARTFailed_3
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADE_PARTFailed_3");
				}
			}

			public static string UPGRADE_PARTFailed_4
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADE_PARTFailed_4");
				}
			}

			public static string UPGRADE_PARTFailed_5
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADE_PARTFailed_5");
				}
			}

			/// <summary>
			/// UPGRADE_PARTReview also has five entries, _1 to _5. An index from 1 to 5 therefore
			/// has an entry in both this family and UPGRADE_PARTFailed, while 6 exists in neither.
			/// </summary>
			public static string UPGRADE_PARTReview_1
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADE_PARTReview_1");
				}
			}

			public static string UPGRADE_PARTReview_2
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADE_PARTReview_2");
				}
			}

			public static string UPGRADE_PARTReview_3
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADE_PARTReview_3");
				}
			}

			public static string UPGRADE_PARTReview_4
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADE_PARTReview_4");
				}
			}

			public static string UPGRADE_PARTReview_5
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADE_PARTReview_5");
				}
			}

			/// <summary>
			/// UPGRADEIntro has twenty entries, the same count as UPGRADE_PARTBody. It is listed
			/// after all UPGRADE_PART names because '_' is placed ahead of letters, so "UPGRADE_"
			/// comes before "UPGRADEI".
			/// </summary>
			public static string UPGRADEIntro_1
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADEIntro_1");
				}
			}

			public static string UPGRADEIntro_10
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADEIntro_10");
				}
			}

			public static string UPGRADEIntro_11
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADEIntro_11");
				}
			}

			public static string UPGRADEIntro_12
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADEIntro_12");
				}
			}

			public static string UPGRADEIntro_13
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADEIntro_13");
				}
			}

			public static string UPGRADEIntro_14
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADEIntro_14");
				}
			}

			public static string UPGRADEIntro_15
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADEIntro_15");
				}
			}

			public static string UPGRADEIntro_16
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADEIntro_16");
				}
			}

			public static string UPGRADEIntro_17
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADEIntro_17");
				}
			}

			public static string UPGRADEIntro_18
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADEIntro_18");
				}
			}

			public static string UPGRADEIntro_19
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADEIntro_19");
				}
			}

			public static string UPGRADEIntro_2
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADEIntro_2");
				}
			}

			/// <summary>
			/// _20 sits between _2 and _3, the same position it takes in UPGRADE_PARTBody.
			/// </summary>
			public static string UPGRADEIntro_20
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADEIntro_20");
				}
			}

			public static string UPGRADEIntro_3
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADEIntro_3");
				}
			}

			public static string UPGRADEIntro_4
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADEIntro_4");
				}
			}

			public static string UPGRADEIntro_5
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADEIntro_5");
				}
			}

			public static string UPGRADEIntro_6
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADEIntro_6");
				}
			}

			public static string UPGRADEIntro_7
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADEIntro_7");
				}
			}

			public static string UPGRADEIntro_8
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADEIntro_8");
				}
			}

			public static string UPGRADEIntro_9
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADEIntro_9");
				}
			}

			/// <summary>
			/// UPGRADESubject stops at 16. Indexes 17 to 20 exist in UPGRADEIntro and
			/// UPGRADE_PARTBody but have no entry here. Only 1 to 16 have a key in all three
			/// families.
			/// </summary>
			public static string UPGRADESubject_1
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADESubject_1");
				}
			}

			public static string UPGRADESubject_10
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADESubject_10");
				}
			}

			public static string UPGRADESubject_11
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADESubject_11");
				}
			}

			public static string UPGRADESubject_12
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADESubject_12");
				}
			}

			public static string UPGRADESubject_13
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADESubject_13");
				}
			}

			public static string UPGRADESubject_14
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADESubject_14");
				}
			}

			public static string UPGRADESubject_15
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADESubject_15");
				}
			}

			public static string UPGRADESubject_16
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADESubject_16");
				}
			}

			public static string UPGRADESubject_2
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADESubject_2");
				}
			}

			public static string UPGRADESubject_3
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADESubject_3");
				}
			}

			public static string UPGRADESubject_4
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADESubject_4");
				}
			}

			public static string UPGRADESubject_5
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADESubject_5");
				}
			}

			public static string UPGRADESubject_6
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADESubject_6");
				}
			}

			public static string UPGRADESubject_7
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADESubject_7");
				}
			}

			public static string UPGRADESubject_8
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADESubject_8");
				}
			}

			public static string UPGRADESubject_9
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/UPGRADESubject_9");
				}
			}

			/// <summary>
			/// The USE_BRAND keys form four families of five entries each: Body, Hidden, HiddenFail
			/// and HiddenPass, all numbered _1 to _5.
			/// </summary>
			public static string USE_BRANDBody_1
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/USE_BRANDBody_1");
				}
			}

			public static string USE_BRANDBody_2
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/USE_BRANDBody_2");
				}
			}

			public static string USE_BRANDBody_3
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/USE_BRANDBody_3");
				}
			}

			public static string USE_BRANDBody_4
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/USE_BRANDBody_4");
				}
			}

			public static string USE_BRANDBody_5
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/USE_BRANDBody_5");
				}
			}

			/// <summary>
			/// Hidden_1 to _5 come before HiddenFail and HiddenPass because "Hidden_" meets '_'
			/// where the others meet a letter, and '_' is placed first.
			/// </summary>
			public static string USE_BRANDHidden_1
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/USE_BRANDHidden_1");
				}
			}

			public static string USE_BRANDHidden_2
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/USE_BRANDHidden_2");
				}
			}

			public static string USE_BRANDHidden_3
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/USE_BRANDHidden_3");
				}
			}

			public static string USE_BRANDHidden_4
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/USE_BRANDHidden_4");
				}
			}

			public static string USE_BRANDHidden_5
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/USE_BRANDHidden_5");
				}
			}

			/// <summary>
			/// HiddenFail uses the same five numbers as HiddenPass, so a number picked in one
			/// family has a key with that number in the other. They are still separate literals and
			/// separate calls to Get.
			/// </summary>
			public static string USE_BRANDHiddenFail_1
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/USE_BRANDHiddenFail_1");
				}
			}

			public static string USE_BRANDHiddenFail_2
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/USE_BRANDHiddenFail_2");
				}
			}

			public static string USE_BRANDHiddenFail_3
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/USE_BRANDHiddenFail_3");
				}
			}

			public static string USE_BRANDHiddenFail_4
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/USE_BRANDHiddenFail_4");
				}
			}

			public static string USE_BRANDHiddenFail_5
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/USE_BRANDHiddenFail_5");
				}
			}

			public static string USE_BRANDHiddenPass_1
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/USE_BRANDHiddenPass_1");
				}
			}

			public static string USE_BRANDHiddenPass_2
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/USE_BRANDHiddenPass_2");
				}
			}

			public static string USE_BRANDHiddenPass_3
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/USE_BRANDHiddenPass_3");
				}
			}

			public static string USE_BRANDHiddenPass_4
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/USE_BRANDHiddenPass_4");
				}
			}

			public static string USE_BRANDHiddenPass_5
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/USE_BRANDHiddenPass_5");
				}
			}

			/// <summary>
			/// Username has seven entries, _1 to _7. Ignoring case, "use_" and "user" differ at '_'
			/// versus 'r', so Username is listed after every USE_BRAND name.
			/// </summary>
			public static string Username_1
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/Username_1");
				}
			}

			public static string Username_2
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/Username_2");
				}
			}

			public static string Username_3
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/Username_3");
				}
			}

			public static string Username_4
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/Username_4");
				}
			}

			public static string Username_5
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/Username_5");
				}
			}

			public static string Username_6
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/Username_6");
				}
			}

			public static string Username_7
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/Username_7");
				}
			}

			/// <summary>
			/// WATER_COOLEDBody closes RandomJob with five entries, _1 to _5.
			/// </summary>
			public static string WATER_COOLEDBody_1
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/WATER_COOLEDBody_1");
				}
			}

			public static string WATER_COOLEDBody_2
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/WATER_COOLEDBody_2");
				}
			}

			public static string WATER_COOLEDBody_3
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/WATER_COOLEDBody_3");
				}
			}

			public static string WATER_COOLEDBody_4
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/WATER_COOLEDBody_4");
				}
			}

			public static string WATER_COOLEDBody_5
			{
				get
				{
					return ScriptLocalization.Get("RandomJob/WATER_COOLEDBody_5");
				}
			}
		}

		/// <summary>
		/// ReviewApp is not partial, so every ReviewApp member must be declared in these braces.
		/// All of its keys start with "ReviewApp/".
		/// </summary>
		public static class ReviewApp
		{
			public static string BASED_ON_LAST_N_REVIEWS
			{
				get
				{
					return ScriptLocalization.Get("ReviewApp/BASED_ON_LAST_N_REVIEWS");
				}
			}

			public static string ComputingServices
			{
				get
				{
					return ScriptLocalization.Get("ReviewApp/ComputingServices");
				}
			}

			public static string DEFAULT_COMPANY_NAME
			{
				get
				{
					return ScriptLocalization.Get("ReviewApp/DEFAULT_COMPANY_NAME");
				}
			}

			public static string NEWS
			{
				get
				{
					return ScriptLocalization.Get("ReviewApp/NEWS");
				}
			}

			public static string PATH
			{
				get
				{
					return ScriptLocalization.Get("ReviewApp/PATH");
				}
			}

			public static string PREVIEWS
			{
				get
				{
					return ScriptLocalization.Get("ReviewApp/PREVIEWS");
				}
			}

			/// <summary>
			/// REVIEW_1 to REVIEW_10 give ten numbered entries, listed as _1, then _10, then _2 to
			/// _9 by the digit-by-digit order.
			/// </summary>
			public static string REVIEW_1
			{
				get
				{
					return ScriptLocalization.Get("ReviewApp/REVIEW_1");
				}
			}

			public static string REVIEW_10
			{
				get
				{
					return ScriptLocalization.Get("ReviewApp/REVIEW_10");
				}
			}

			public static string REVIEW_2
			{
				get
				{
					return ScriptLocalization.Get("ReviewApp/REVIEW_2");
				}
			}

			public static string REVIEW_3
			{
				get
				{
					return ScriptLocalization.Get("ReviewApp/REVIEW_3");
				}
			}

			public static string REVIEW_4
			{
				get
				{
					return ScriptLocalization.Get("ReviewApp/REVIEW_4");
				}
			}

			public static string REVIEW_5
			{
				get
				{
					return ScriptLocalization.Get("ReviewApp/REVIEW_5");
				}
			}

			public static string REVIEW_6
			{
				get
				{
					return ScriptLocalization.Get("ReviewApp/REVIEW_6");
				}
			}

			public static string REVIEW_7
			{
				get
				{
					return ScriptLocalization.Get("ReviewApp/REVIEW_7");
				}
			}

			public static string REVIEW_8
			{
				get
				{
					return ScriptLocalization.Get("ReviewApp/REVIEW_8");
				}
			}

			public static string REVIEW_9
			{
				get
				{
					return ScriptLocalization.Get("ReviewApp/REVIEW_9");
				}
			}

			/// <summary>
			/// REVIEWS is a separate key from the numbered REVIEW_ entries and from PREVIEWS. It
			/// sorts after REVIEW_9 because '_' is placed ahead of the letter 'S'.
			/// </summary>
			public static string REVIEWS
			{
				get
				{
					return ScriptLocalization.Get("ReviewApp/REVIEWS");
				}
			}

			public static string TAG_LINE
			{
				get
				{
					return ScriptLocalization.Get("ReviewApp/TAG_LINE");
				}
			}
		}

		/// <summary>
		/// ShopApp is not partial either, so all ShopApp members belong in these braces, each
		/// sending a key that starts with "ShopApp/".
		/// </summary>
		public static class ShopApp
		{
			public static string ADD_TO_CART
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/ADD_TO_CART");
				}
			}

			/// <summary>
			/// Available_Balance and MY_BALANCE are two distinct keys. Get receives
			/// "ShopApp/Available_Balance" or "ShopApp/MY_BALANCE", and nothing here relates one to
			/// the other.
			/// </summary>
			public static string Available_Balance
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/Available_Balance");
				}
			}

			public static string BuyNow
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/BuyNow");
				}
			}

			public static string Cables
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/Cables");
				}
			}

			public static string Case
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/Case");
				}
			}

			public static string CaseCooling
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/CaseCooling");
				}
			}

			public static string CaseParts
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/CaseParts");
				}
			}

			/// <summary>
			/// CAT_ALL_ITEMS is listed after CaseParts because, ignoring case, "cas" comes before
			/// "cat"; its '_' only matters against other "CAT" names.
			/// </summary>
			public static string CAT_ALL_ITEMS
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/CAT_ALL_ITEMS");
				}
			}

			public static string Checkout
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/Checkout");
				}
			}

			/// <summary>
			/// The five CHK_ keys (ITEM, NUMBER, PRICE, TOTAL, TYPE) are separate lookups. A caller
			/// that shows all five reads each property in turn, making one Get call per read.
			/// </summary>
			public static string CHK_ITEM
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/CHK_ITEM");
				}
			}

			public static string CHK_NUMBER
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/CHK_NUMBER");
				}
			}

			public static string CHK_PRICE
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/CHK_PRICE");
				}
			}

			public static string CHK_TOTAL
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/CHK_TOTAL");
				}
			}

			public static string CHK_TYPE
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/CHK_TYPE");
				}
			}

			public static string CompatibleReservoirs
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/CompatibleReservoirs");
				}
			}

			public static string Coolant
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/Coolant");
				}
			}

			public static string Cooling
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/Cooling");
				}
			}

			public static string CPU
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/CPU");
				}
			}

			public static string CPUBlock
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/CPUBlock");
				}
			}

			public static string CWCNotSupported
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/CWCNotSupported");
				}
			}

			/// <summary>
			/// DELIVERY_3_5, DELIVERY_5, DELIVERY_NOW and DELIVERY_TMRW are separate keys from the
			/// four DELIVERY_NAME_ entries. Nothing here links a DELIVERY_ key to a DELIVERY_NAME_
			/// key, so code that needs both reads each property by name.
			/// </summary>
			public static string DELIVERY_3_5
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/DELIVERY_3_5");
				}
			}

			public static string DELIVERY_5
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/DELIVERY_5");
				}
			}

			public static string DELIVERY_NAME_3_5
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/DELIVERY_NAME_3_5");
				}
			}

			public static string DELIVERY_NAME_5
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/DELIVERY_NAME_5");
				}
			}

			public static string DELIVERY_NAME_SAME_DAY
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/DELIVERY_NAME_SAME_DAY");
				}
			}

			public static string DELIVERY_NAME_TOMORROW
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/DELIVERY_NAME_TOMORROW");
				}
			}

			public static string DELIVERY_NOW
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/DELIVERY_NOW");
				}
			}

			public static string DELIVERY_TMRW
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/DELIVERY_TMRW");
				}
			}

			public static string ENTER_TEXT
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/ENTER_TEXT");
				}
			}

			public static string FILTER
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/FILTER");
				}
			}

			public static string GPU
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/GPU");
				}
			}

			public static string Headsets
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/Headsets");
				}
			}

			public static string HOME
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/HOME");
				}
			}

			public static string INSTALLED
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/INSTALLED");
				}
			}

			public static string InventoryCount
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/InventoryCount");
				}
			}

			public static string Keyboards
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/Keyboards");
				}
			}

			public static string Memory
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/Memory");
				}
			}

			public static string Mice
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/Mice");
				}
			}

			public static string Misc
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/Misc");
				}
			}

			public static string Monitors
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/Monitors");
				}
			}

			public static string Motherboard
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/Motherboard");
				}
			}

			public static string MousePads
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/MousePads");
				}
			}

			public static string MY_BALANCE
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/MY_BALANCE");
				}
			}

			public static string NewShop
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/NewShop");
				}
			}

			public static string NOTHING_FOUND
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/NOTHING_FOUND");
				}
			}

			public static string NOTHING_IN_CATEGORY
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/NOTHING_IN_CATEGORY");
				}
			}

			public static string PERIPHERAL_UNLOCKED
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/PERIPHERAL_UNLOCKED");
				}
			}

			public static string PipeConnectors
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/PipeConnectors");
				}
			}

			public static string Pipes
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/Pipes");
				}
			}

			/// <summary>
			/// PRICE_ASCENDING and PRICE_DESCENDING are two plain text lookups. No sorting happens
			/// here; the getters only return what Get gives for each key.
			/// </summary>
			public static string PRICE_ASCENDING
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/PRICE_ASCENDING");
				}
			}

			public static string PRICE_DESCENDING
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/PRICE_DESCENDING");
				}
			}

			public static string PSU
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/PSU");
				}
			}

			public static string PURCHASE_FAILED
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/PURCHASE_FAILED");
				}
			}

			public static string Radiators
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/Radiators");
				}
			}

			public static string RELEVANCE
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/RELEVANCE");
				}
			}

			public static string Reservoir
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/Reservoir");
				}
			}

			public static string ReservoirCompatibility
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/ReservoirCompatibility");
				}
			}

			public static string RESULTS_FOR_STRING
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/RESULTS_FOR_STRING");
				}
			}

			/// <summary>
			/// Search and SEARCH differ only in letter case. C# treats them as two members, and
			/// each passes its own literal, "ShopApp/Search" or "ShopApp/SEARCH", to Get.
			/// </summary>
			public static string Search
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/Search");
				}
			}

			/// <summary>
			/// The two identifiers must stay distinct: renaming either one to match the other gives
			/// a duplicate member error.
			/// </summary>
			public static string SEARCH
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/SEARCH");
				}
			}

			public static string SEARCH_RESULTS
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/SEARCH_RESULTS");
				}
			}

			public static string SEARCH_STORE
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/SEARCH_STORE");
				}
			}

			public static string SelectCase
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/SelectCase");
				}
			}

			public static string SORT_BY
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/SORT_BY");
				}
			}

			public static string Storage
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/Storage");
				}
			}

			public static string Total_Colon
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/Total_Colon");
				}
			}

			public static string UnlockAtLevel
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/UnlockAtLevel");
				}
			}

			public static string UpgradesApplied
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/UpgradesApplied");
				}
			}

			public static string VIEW_CART
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/VIEW_CART");
				}
			}

			public static string WaterCooledGPU
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/WaterCooledGPU");
				}
			}

			public static string WELCOME
			{
				get
				{
					return ScriptLocalization.Get("ShopApp/WELCOME");
				}
			}
		}

		public static partial class ShopProp
		{
			/// <summary>
			/// ShopProp is partial, and its keys start with "ShopProp/". The _Unit entries such as
			/// Air_Flow_Unit come back as plain text and no number is formatted here, so joining a
			/// value to its unit is up to the caller.
			/// </summary>
			public static string Air_Flow_Unit
			{
				get
				{
					return ScriptLocalization.Get("ShopProp/Air_Flow_Unit");
				}
			}

			/// <summary>
			/// Air_Pressure_Unit sits before AirFlow because, ignoring case, "air_" and "airf"
			/// differ at '_', which is placed first.
			/// </summary>
			public static string Air_Pressure_Unit
			{
				get
				{
					return ScriptLocalization.Get("ShopProp/Air_Pressure_Unit");
				}
			}

			public static string AirFlow
			{
				get
				{
					return ScriptLocalization.Get("ShopProp/AirFlow");
				}
			}

			public static string AirPressure
			{
				get
				{
					return ScriptLocalization.Get("ShopProp/AirPressure");
				}
			}

			public static string AutoBuild
			{
				get
				{
					return ScriptLocalization.Get("ShopProp/AutoBuild");
				}
			}

			public static string AutoConnect
			{
				get
				{
					return ScriptLocalization.Get("ShopProp/AutoConnect");
				}
			}

			public static string AutoStandOffs
			{
				get
				{
					return ScriptLocalization.Get("ShopProp/AutoStandOffs");
				}
			}

			public static string BONGLE
			{
				get
				{
					return ScriptLocalization.Get("ShopProp/BONGLE");
				}
			}

			/// <summary>
			/// The six CAS_SIZE_ keys use a prefix different from Case_Size, so
			/// "ShopProp/CAS_SIZE_MID" and "ShopProp/Case_Size" are unrelated strings to Get.
			/// Nothing here chooses among the six; a caller names the one it wants.
			/// </summary>
			public static string CAS_SIZE_CUBE
			{
				get
				{
					return ScriptLocalization.Get("ShopProp/CAS_SIZE_CUBE");
				}
			}

			public static string CAS_SIZE_FULL
			{
				get
				{
					return ScriptLocalization.Get("ShopProp/CAS_SIZE_FULL");
				}
			}

			public static string CAS_SIZE_MICRO
			{
				get
				{
					return ScriptLocalization.Get("ShopProp/CAS_SIZE_MICRO");
				}
			}

			public static string CAS_SIZE_MID
			{
				get
				{
					return ScriptLocalization.Get("ShopProp/CAS_SIZE_MID");
				}
			}

			public static string CAS_SIZE_OPEN
			{
				get
				{
					return ScriptLocalization.Get("ShopProp/CAS_SIZE_OPEN");
				}
			}

			public static string CAS_SIZE_SUPER
			{
				get
				{
					return ScriptLocalization.Get("ShopProp/CAS_SIZE_SUPER");
				}
			}

			public static string Case_Motherboard
			{
				get
				{
					return ScriptLocalization.Get("ShopProp/Case_Motherboard");
				}
			}

			public static string Case_Size
			{
				get
				{
					return ScriptLocalization.Get("ShopProp/Case_Size");
				}
			}

			public static string Celsius_Unit
			{
				get
				{
					return ScriptLocalization.Get("ShopProp/Celsius_Unit");
				}
			}

			public static string Chipset
			{
				get
				{
					return ScriptLocalization.Get("ShopProp/Chipset");
				}
			}

			public static string ChipsetBrand
			{
				get
				{
					return ScriptLocalization.Get("ShopProp/ChipsetBrand");
				}
			}

			public static string ChipsetSeries
			{
				get
				{
					return ScriptLocalization.Get("ShopProp/ChipsetSeries");
				}
			}

			/// <summary>
			/// CPU_Cores through CPU_Socket share the "CPU_" prefix. CpuSeries has no underscore
			/// and sorts after them because '_' is placed before 'S'.
			/// </summary>
			public static string CPU_Cores
			{
				get
				{
					return ScriptLocalization.Get("ShopProp/CPU_Cores");
				}
			}

			public static string CPU_Fan_Height
			{
				get
				{
					return ScriptLocalization.Get("ShopProp/CPU_Fan_Height");
				}
			}

			public static string CPU_Freq
			{
				get
				{
					return ScriptLocalization.Get("ShopProp/CPU_Freq");
				}
			}

			public static string CPU_Socket
			{
				get
				{
					return ScriptLocalization.Get("ShopProp/CPU_Socket");
				}
			}

			public static string CpuSeries
			{
				get
				{
					return ScriptLocalization.Get("ShopProp/CpuSeries");
				}
			}

			/// <summary>
			/// CrossFire and CrossFireSLI are two keys. The longer name sorts second because it
			/// extends the shorter one.
			/// </summary>
			public static string CrossFire
			{
				get
				{
					return ScriptLocalization.Get("ShopProp/CrossFire");
				}
			}

			public static string CrossFireSLI
			{
				get
				{
					return ScriptLocalization.Get("ShopProp/CrossFireSLI");
				}
			}

			public static string EffectiveAirflow
			{
				get
				{
					return ScriptLocalization.Get("ShopProp/EffectiveAirflow");
				}
			}

			public static string Fan_Size
			{
				get
				{
					return ScriptLocalization.Get("ShopProp/Fan_Size");
				}
			}

			public static string Fan_Socket
			{
				get
				{
					return ScriptLocalization.Get("ShopProp/Fan_Socket");
				}
			}

			/// <summary>
			/// Frequency_Unit is the last entry in ShopProp. Like the other _Unit keys, it returns
			/// only the label text Get gives, with no value attached.
			/// </summary>
			public static string Frequency_Unit
			{
				get
				{
					return ScriptLocalization.Get("ShopProp/Frequency_Unit");
				}
			}
		}
	}
}
