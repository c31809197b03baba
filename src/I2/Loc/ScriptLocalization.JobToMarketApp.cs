/*
 * Exposes translated text as static string properties grouped into nested classes by category, so
 * callers write ScriptLocalization.JobType.FIX instead of passing raw term keys around. Every
 * property is an expression-bodied getter that passes one fixed key of the form "Category/Term" to
 * ScriptLocalization.Get and returns whatever that call yields. Nothing is stored or shared
 * between properties: each read does a fresh lookup, and no property depends on another being read
 * first. In every key here the text before the slash matches the nested class name, so a term is
 * easy to find from its accessor.
 */
namespace I2.Loc
{
    public static partial class ScriptLocalization
	{
		/// <summary>
		/// Terms under the Lighting category. Each property name is the term text after the slash,
		/// unchanged. Renaming a property in code leaves its key untouched, so the looked-up text
		/// stays the same; only editing the string literal points it at a different term.
		/// </summary>
		public static class Lighting
		{
			/// <summary>
			/// STATIC calls Get on every access rather than caching the result, so a caller that
			/// needs the same label many times can keep it in a local variable.
			/// </summary>
			public static string STATIC => ScriptLocalization.Get("Lighting/STATIC");

            public static string OFFSET => ScriptLocalization.Get("Lighting/OFFSET");

            /// <summary>
            /// SELECT and SELECTALL are separate terms; SELECTALL is not built from SELECT, and
            /// each has its own key.
            /// </summary>
            public static string SELECT => ScriptLocalization.Get("Lighting/SELECT");

            public static string SELECTALL => ScriptLocalization.Get("Lighting/SELECTALL");

            public static string RESET => ScriptLocalization.Get("Lighting/RESET");

			/// <summary>
			/// EFFECT, COLOUR and SPEED follow the same pattern. The British spelling in COLOUR is
			/// part of the key, so a lookup under "Lighting/COLOR" would name a different term.
			/// </summary>
			public static string EFFECT => ScriptLocalization.Get("Lighting/EFFECT");

			public static string COLOUR => ScriptLocalization.Get("Lighting/COLOUR");

			public static string SPEED => ScriptLocalization.Get("Lighting/SPEED");

			/// <summary>
			/// BREATHE, RAINBOW, RAMP and FLASH are separate keys. Nothing here ties them to any
			/// effect enum or list, so adding an effect label means adding both a term and a
			/// property of this shape.
			/// </summary>
			public static string BREATHE => ScriptLocalization.Get("Lighting/BREATHE");

			public static string RAINBOW => ScriptLocalization.Get("Lighting/RAINBOW");

			public static string RAMP => ScriptLocalization.Get("Lighting/RAMP");

			/// <summary>
			/// NEW and CURRENT are two distinct terms. As with the rest, the getter returns the
			/// string from Get unchanged; no formatting is applied and no placeholders are filled
			/// in here.
			/// </summary>
			public static string NEW => ScriptLocalization.Get("Lighting/NEW");

			public static string CURRENT => ScriptLocalization.Get("Lighting/CURRENT");

			public static string FLASH => ScriptLocalization.Get("Lighting/FLASH");

			/// <summary>
			/// LOCATION ends the Lighting group, which has fifteen properties, all of the same
			/// one-line shape.
			/// </summary>
			public static string LOCATION => ScriptLocalization.Get("Lighting/LOCATION");
		}

		/// <summary>
		/// Terms under JobComplete. Unlike Lighting, some of these terms contain spaces, which C#
		/// identifiers cannot. The property therefore swaps each space for an underscore, while the
		/// key keeps the space.
		/// </summary>
		public static class JobComplete
		{
			/// <summary>
			/// Invoice, Labour and Total are single-word terms whose key text equals the property
			/// name.
			/// </summary>
			public static string Invoice => ScriptLocalization.Get("JobComplete/Invoice");

			public static string Labour => ScriptLocalization.Get("JobComplete/Labour");

			public static string Total => ScriptLocalization.Get("JobComplete/Total");

			/// <summary>
			/// The mapping works like this: property Customer_Satisfaction reads key
			/// "JobComplete/Customer Satisfaction". Writing the key with an underscore would look
			/// up a different term.
			/// </summary>
			public static string Customer_Satisfaction => ScriptLocalization.Get("JobComplete/Customer Satisfaction");

			public static string Bongle_Review => ScriptLocalization.Get("JobComplete/Bongle Review");

			/// <summary>
			/// New_Parts and Used_Parts are separate terms, each resolved by its own call to Get.
			/// </summary>
			public static string New_Parts => ScriptLocalization.Get("JobComplete/New Parts");

			public static string Used_Parts => ScriptLocalization.Get("JobComplete/Used Parts");
		}

		/// <summary>
		/// Terms under JobStatus. There are seven properties, and each key is a single word
		/// identical to its property name.
		/// </summary>
		public static class JobStatus
		{
			/// <summary>
			/// ResaleValue and RetailValue are different keys whose names differ by only a few
			/// letters. Picking the wrong property gives the other term's text without any error.
			/// </summary>
			public static string ResaleValue => ScriptLocalization.Get("JobStatus/ResaleValue");

			public static string RetailValue => ScriptLocalization.Get("JobStatus/RetailValue");

			public static string PartTab => ScriptLocalization.Get("JobStatus/PartTab");

			public static string ObjectiveTab => ScriptLocalization.Get("JobStatus/ObjectiveTab");

			/// <summary>
			/// ObjectiveTabNoInfo is its own key, not ObjectiveTab with a suffix added at run time.
			/// Choosing between the two is left to the caller.
			/// </summary>
			public static string ObjectiveTabNoInfo => ScriptLocalization.Get("JobStatus/ObjectiveTabNoInfo");

            /// <summary>
            /// BudgetOver and BudgetRemaining each return only the looked-up string. No amount is
            /// inserted here, so any number shown beside them is composed by the caller.
            /// </summary>
            public static string BudgetOver => ScriptLocalization.Get("JobStatus/BudgetOver");

			public static string BudgetRemaining => ScriptLocalization.Get("JobStatus/BudgetRemaining");
		}

		public static partial class Job
		{
			/// <summary>
			/// Job holds message text in sets named PREFIX_FROM, PREFIX_SUBJECT and PREFIX_BODY,
			/// and each key is "Job/" followed by the property name exactly. The class is declared
			/// partial, so the compiler merges it with any other partial declaration of Job in the
			/// assembly. A property name repeated across those declarations would fail to compile.
			/// </summary>
			public static string SPAMMER_1_FROM => ScriptLocalization.Get("Job/SPAMMER_1_FROM");

			public static string SPAMMER_1_SUBJECT => ScriptLocalization.Get("Job/SPAMMER_1_SUBJECT");

			public static string SPAMMER_1_BODY => ScriptLocalization.Get("Job/SPAMMER_1_BODY");

			public static string SPAMMER_2_FROM => ScriptLocalization.Get("Job/SPAMMER_2_FROM");

			public static string SPAMMER_2_SUBJECT => ScriptLocalization.Get("Job/SPAMMER_2_SUBJECT");

			public static string SPAMMER_2_BODY => ScriptLocalization.Get("Job/SPAMMER_2_BODY");

			public static string SPAMMER_3_FROM => ScriptLocalization.Get("Job/SPAMMER_3_FROM");

			public static string SPAMMER_3_SUBJECT => ScriptLocalization.Get("Job/SPAMMER_3_SUBJECT");

			public static string SPAMMER_3_BODY => ScriptLocalization.Get("Job/SPAMMER_3_BODY");

			/// <summary>
			/// The SPAM_ series is separate from SPAMMER_. SPAMMER_1 to 3 and SPAM_3 to 9 are
			/// different keys, so SPAMMER_3_BODY and SPAM_3_BODY can hold different text.
			/// </summary>
			public static string SPAM_3_FROM => ScriptLocalization.Get("Job/SPAM_3_FROM");

			public static string SPAM_3_SUBJECT => ScriptLocalization.Get("Job/SPAM_3_SUBJECT");

			public static string SPAM_3_BODY => ScriptLocalization.Get("Job/SPAM_3_BODY");

			public static string SPAM_4_FROM => ScriptLocalization.Get("Job/SPAM_4_FROM");

			public static string SPAM_4_SUBJECT => ScriptLocalization.Get("Job/SPAM_4_SUBJECT");

			public static string SPAM_4_BODY => ScriptLocalization.Get("Job/SPAM_4_BODY");

			public static string SPAM_5_FROM => ScriptLocalization.Get("Job/SPAM_5_FROM");

			public static string SPAM_5_SUBJECT => ScriptLocalization.Get("Job/SPAM_5_SUBJECT");

			public static string SPAM_5_BODY => ScriptLocalization.Get("Job/SPAM_5_BODY");

			public static string SPAM_6_FROM => ScriptLocalization.Get("Job/SPAM_6_FROM");

			public static string SPAM_6_SUBJECT => ScriptLocalization.Get("Job/SPAM_6_SUBJECT");

			public static string SPAM_6_BODY => ScriptLocalization.Get("Job/SPAM_6_BODY");

			public static string SPAM_7_FROM => ScriptLocalization.Get("Job/SPAM_7_FROM");

			public static string SPAM_7_SUBJECT => ScriptLocalization.Get("Job/SPAM_7_SUBJECT");

			public static string SPAM_7_BODY => ScriptLocalization.Get("Job/SPAM_7_BODY");

			public static string SPAM_8_FROM => ScriptLocalization.Get("Job/SPAM_8_FROM");

			public static string SPAM_8_SUBJECT => ScriptLocalization.Get("Job/SPAM_8_SUBJECT");

			public static string SPAM_8_BODY => ScriptLocalization.Get("Job/SPAM_8_BODY");

			public static string SPAM_9_FROM => ScriptLocalization.Get("Job/SPAM_9_FROM");

			public static string SPAM_9_SUBJECT => ScriptLocalization.Get("Job/SPAM_9_SUBJECT");

			public static string SPAM_9_BODY => ScriptLocalization.Get("Job/SPAM_9_BODY");

			/// <summary>
			/// Each numbered set of three below is its own group of keys. The number appears only
			/// in the key text and is never computed, because each property hard-codes its own key
			/// and nothing here turns a number into a key.
			/// </summary>
			public static string STUART_1_FROM => ScriptLocalization.Get("Job/STUART_1_FROM");

			public static string STUART_1_SUBJECT => ScriptLocalization.Get("Job/STUART_1_SUBJECT");

			public static string STUART_1_BODY => ScriptLocalization.Get("Job/STUART_1_BODY");

			public static string STUART_2_FROM => ScriptLocalization.Get("Job/STUART_2_FROM");

			public static string STUART_2_SUBJECT => ScriptLocalization.Get("Job/STUART_2_SUBJECT");

			public static string STUART_2_BODY => ScriptLocalization.Get("Job/STUART_2_BODY");

			public static string STUART_3_FROM => ScriptLocalization.Get("Job/STUART_3_FROM");

			public static string STUART_3_SUBJECT => ScriptLocalization.Get("Job/STUART_3_SUBJECT");

			public static string STUART_3_BODY => ScriptLocalization.Get("Job/STUART_3_BODY");

			public static string WRITER_1_FROM => ScriptLocalization.Get("Job/WRITER_1_FROM");

			public static string WRITER_1_SUBJECT => ScriptLocalization.Get("Job/WRITER_1_SUBJECT");

			public static string WRITER_1_BODY => ScriptLocalization.Get("Job/WRITER_1_BODY");

			public static string WRITER_2_FROM => ScriptLocalization.Get("Job/WRITER_2_FROM");

			public static string WRITER_2_SUBJECT => ScriptLocalization.Get("Job/WRITER_2_SUBJECT");

			public static string WRITER_2_BODY => ScriptLocalization.Get("Job/WRITER_2_BODY");

			public static string WRITER_3_FROM => ScriptLocalization.Get("Job/WRITER_3_FROM");

			public static string WRITER_3_SUBJECT => ScriptLocalization.Get("Job/WRITER_3_SUBJECT");

			public static string WRITER_3_BODY => ScriptLocalization.Get("Job/WRITER_3_BODY");

			public static string WRITER_4_FROM => ScriptLocalization.Get("Job/WRITER_4_FROM");

			public static string WRITER_4_SUBJECT => ScriptLocalization.Get("Job/WRITER_4_SUBJECT");

			public static string WRITER_4_BODY => ScriptLocalization.Get("Job/WRITER_4_BODY");

			public static string WRITER_5_FROM => ScriptLocalization.Get("Job/WRITER_5_FROM");

			public static string WRITER_5_SUBJECT => ScriptLocalization.Get("Job/WRITER_5_SUBJECT");

			public static string WRITER_5_BODY => ScriptLocalization.Get("Job/WRITER_5_BODY");

			public static string WRITER_6_FROM => ScriptLocalization.Get("Job/WRITER_6_FROM");

			public static string WRITER_6_SUBJECT => ScriptLocalization.Get("Job/WRITER_6_SUBJECT");

			public static string WRITER_6_BODY => ScriptLocalization.Get("Job/WRITER_6_BODY");

			public static string WRITER_7_FROM => ScriptLocalization.Get("Job/WRITER_7_FROM");

			public static string WRITER_7_SUBJECT => ScriptLocalization.Get("Job/WRITER_7_SUBJECT");

			public static string WRITER_7_BODY => ScriptLocalization.Get("Job/WRITER_7_BODY");

			/// <summary>
			/// The SUBMARINER_ series runs from 1 to 10, thirty properties in all, each keyed
			/// exactly by its own name.
			/// </summary>
			public static string SUBMARINER_1_FROM => ScriptLocalization.Get("Job/SUBMARINER_1_FROM");

			public static string SUBMARINER_1_SUBJECT => ScriptLocalization.Get("Job/SUBMARINER_1_SUBJECT");

			public static string SUBMARINER_1_BODY => ScriptLocalization.Get("Job/SUBMARINER_1_BODY");

			public static string SUBMARINER_2_FROM => ScriptLocalization.Get("Job/SUBMARINER_2_FROM");

			public static string SUBMARINER_2_SUBJECT => ScriptLocalization.Get("Job/SUBMARINER_2_SUBJECT");

			public static string SUBMARINER_2_BODY => ScriptLocalization.Get("Job/SUBMARINER_2_BODY");

			public static string SUBMARINER_3_FROM => ScriptLocalization.Get("Job/SUBMARINER_3_FROM");

			public static string SUBMARINER_3_SUBJECT => ScriptLocalization.Get("Job/SUBMARINER_3_SUBJECT");

			public static string SUBMARINER_3_BODY => ScriptLocalization.Get("Job/SUBMARINER_3_BODY");

			public static string SUBMARINER_4_FROM => ScriptLocalization.Get("Job/SUBMARINER_4_FROM");

			public static string SUBMARINER_4_SUBJECT => ScriptLocalization.Get("Job/SUBMARINER_4_SUBJECT");

			public static string SUBMARINER_4_BODY => ScriptLocalization.Get("Job/SUBMARINER_4_BODY");

			public static string SUBMARINER_5_FROM => ScriptLocalization.Get("Job/SUBMARINER_5_FROM");

			public static string SUBMARINER_5_SUBJECT => ScriptLocalization.Get("Job/SUBMARINER_5_SUBJECT");

			public static string SUBMARINER_5_BODY => ScriptLocalization.Get("Job/SUBMARINER_5_BODY");

			public static string SUBMARINER_6_FROM => ScriptLocalization.Get("Job/SUBMARINER_6_FROM");

			public static string SUBMARINER_6_SUBJECT => ScriptLocalization.Get("Job/SUBMARINER_6_SUBJECT");

			public static string SUBMARINER_6_BODY => ScriptLocalization.Get("Job/SUBMARINER_6_BODY");

			public static string SUBMARINER_7_FROM => ScriptLocalization.Get("Job/SUBMARINER_7_FROM");

			public static string SUBMARINER_7_SUBJECT => ScriptLocalization.Get("Job/SUBMARINER_7_SUBJECT");

			public static string SUBMARINER_7_BODY => ScriptLocalization.Get("Job/SUBMARINER_7_BODY");

			public static string SUBMARINER_8_FROM => ScriptLocalization.Get("Job/SUBMARINER_8_FROM");

			public static string SUBMARINER_8_SUBJECT => ScriptLocalization.Get("Job/SUBMARINER_8_SUBJECT");

			public static string SUBMARINER_8_BODY => ScriptLocalization.Get("Job/SUBMARINER_8_BODY");

			public static string SUBMARINER_9_FROM => ScriptLocalization.Get("Job/SUBMARINER_9_FROM");

			public static string SUBMARINER_9_SUBJECT => ScriptLocalization.Get("Job/SUBMARINER_9_SUBJECT");

			public static string SUBMARINER_9_BODY => ScriptLocalization.Get("Job/SUBMARINER_9_BODY");

			/// <summary>
			/// Two-digit numbers sit in the key as written, so "Job/SUBMARINER_10_FROM" is its own
			/// term. It shares nothing with SUBMARINER_1_FROM despite the common prefix.
			/// </summary>
			public static string SUBMARINER_10_FROM => ScriptLocalization.Get("Job/SUBMARINER_10_FROM");

			public static string SUBMARINER_10_SUBJECT => ScriptLocalization.Get("Job/SUBMARINER_10_SUBJECT");

			public static string SUBMARINER_10_BODY => ScriptLocalization.Get("Job/SUBMARINER_10_BODY");

			/// <summary>
			/// The THERMAL_PASTE_ sets are lettered A to C instead of numbered, and the letter is
			/// part of the key.
			/// </summary>
			public static string THERMAL_PASTE_A_FROM => ScriptLocalization.Get("Job/THERMAL_PASTE_A_FROM");

			public static string THERMAL_PASTE_A_SUBJECT => ScriptLocalization.Get("Job/THERMAL_PASTE_A_SUBJECT");

			public static string THERMAL_PASTE_A_BODY => ScriptLocalization.Get("Job/THERMAL_PASTE_A_BODY");

			public static string THERMAL_PASTE_B_FROM => ScriptLocalization.Get("Job/THERMAL_PASTE_B_FROM");

			public static string THERMAL_PASTE_B_SUBJECT => ScriptLocalization.Get("Job/THERMAL_PASTE_B_SUBJECT");

			public static string THERMAL_PASTE_B_BODY => ScriptLocalization.Get("Job/THERMAL_PASTE_B_BODY");

			public static string THERMAL_PASTE_C_FROM => ScriptLocalization.Get("Job/THERMAL_PASTE_C_FROM");

			public static string THERMAL_PASTE_C_SUBJECT => ScriptLocalization.Get("Job/THERMAL_PASTE_C_SUBJECT");

			public static string THERMAL_PASTE_C_BODY => ScriptLocalization.Get("Job/THERMAL_PASTE_C_BODY");

			/// <summary>
			/// START_A has more than a FROM, SUBJECT and BODY set: a REVIEW term and a REPLY set
			/// also share its prefix.
			/// </summary>
			public static string START_A_FROM => ScriptLocalization.Get("Job/START_A_FROM");

			public static string START_A_SUBJECT => ScriptLocalization.Get("Job/START_A_SUBJECT");

			public static string START_A_BODY => ScriptLocalization.Get("Job/START_A_BODY");

			/// <summary>
			/// START_A_REVIEW is a single key with no FROM or SUBJECT partner.
			/// </summary>
			public static string START_A_REVIEW => ScriptLocalization.Get("Job/START_A_REVIEW");

			/// <summary>
			/// The reply set puts REPLY before the field name, giving keys such as
			/// "Job/START_A_REPLY_SUBJECT".
			/// </summary>
			public static string START_A_REPLY_FROM => ScriptLocalization.Get("Job/START_A_REPLY_FROM");

			public static string START_A_REPLY_SUBJECT => ScriptLocalization.Get("Job/START_A_REPLY_SUBJECT");

			public static string START_A_REPLY_BODY => ScriptLocalization.Get("Job/START_A_REPLY_BODY");

			/// <summary>
			/// START_B to START_D combine a letter and a number, as in START_B_1_FROM. Each of
			/// these letter groups has numbers 1 to 3.
			/// </summary>
			public static string START_B_1_FROM => ScriptLocalization.Get("Job/START_B_1_FROM");

			public static string START_B_1_SUBJECT => ScriptLocalization.Get("Job/START_B_1_SUBJECT");

			public static string START_B_1_BODY => ScriptLocalization.Get("Job/START_B_1_BODY");

			public static string START_B_2_FROM => ScriptLocalization.Get("Job/START_B_2_FROM");

			public static string START_B_2_SUBJECT => ScriptLocalization.Get("Job/START_B_2_SUBJECT");

			public static string START_B_2_BODY => ScriptLocalization.Get("Job/START_B_2_BODY");

			public static string START_B_3_FROM => ScriptLocalization.Get("Job/START_B_3_FROM");

			public static string START_B_3_SUBJECT => ScriptLocalization.Get("Job/START_B_3_SUBJECT");

			public static string START_B_3_BODY => ScriptLocalization.Get("Job/START_B_3_BODY");

			public static string START_C_1_FROM => ScriptLocalization.Get("Job/START_C_1_FROM");

			public static string START_C_1_SUBJECT => ScriptLocalization.Get("Job/START_C_1_SUBJECT");

			public static string START_C_1_BODY => ScriptLocalization.Get("Job/START_C_1_BODY");

			public static string START_C_2_FROM => ScriptLocalization.Get("Job/START_C_2_FROM");

			public static string START_C_2_SUBJECT => ScriptLocalization.Get("Job/START_C_2_SUBJECT");

			public static string START_C_2_BODY => ScriptLocalization.Get("Job/START_C_2_BODY");

			public static string START_C_3_FROM => ScriptLocalization.Get("Job/START_C_3_FROM");

			public static string START_C_3_SUBJECT => ScriptLocalization.Get("Job/START_C_3_SUBJECT");

			public static string START_C_3_BODY => ScriptLocalization.Get("Job/START_C_3_BODY");

			public static string START_D_1_FROM => ScriptLocalization.Get("Job/START_D_1_FROM");

			public static string START_D_1_SUBJECT => ScriptLocalization.Get("Job/START_D_1_SUBJECT");

			public static string START_D_1_BODY => ScriptLocalization.Get("Job/START_D_1_BODY");

			public static string START_D_2_FROM => ScriptLocalization.Get("Job/START_D_2_FROM");

			public static string START_D_2_SUBJECT => ScriptLocalization.Get("Job/START_D_2_SUBJECT");

			public static string START_D_2_BODY => ScriptLocalization.Get("Job/START_D_2_BODY");

			public static string START_D_3_FROM => ScriptLocalization.Get("Job/START_D_3_FROM");

			public static string START_D_3_SUBJECT => ScriptLocalization.Get("Job/START_D_3_SUBJECT");

			public static string START_D_3_BODY => ScriptLocalization.Get("Job/START_D_3_BODY");

			/// <summary>
			/// Of the START_D sets, only number 3 has a REPLY set, keyed START_D_3_REPLY_FROM,
			/// START_D_3_REPLY_SUBJECT and START_D_3_REPLY_BODY.
			/// </summary>
			public static string START_D_3_REPLY_FROM => ScriptLocalization.Get("Job/START_D_3_REPLY_FROM");

			public static string START_D_3_REPLY_SUBJECT => ScriptLocalization.Get("Job/START_D_3_REPLY_SUBJECT");

			public static string START_D_3_REPLY_BODY => ScriptLocalization.Get("Job/START_D_3_REPLY_BODY");

			/// <summary>
			/// The STREAMER_ properties are listed by field rather than by message: all eight FROM
			/// terms, then eight SUBJECT terms, then eight BODY terms. Declaration order has no
			/// effect on lookup, so message n is the three properties that share number n.
			/// </summary>
			public static string STREAMER_1_FROM => ScriptLocalization.Get("Job/STREAMER_1_FROM");

			public static string STREAMER_2_FROM => ScriptLocalization.Get("Job/STREAMER_2_FROM");

			public static string STREAMER_3_FROM => ScriptLocalization.Get("Job/STREAMER_3_FROM");

			public static string STREAMER_4_FROM => ScriptLocalization.Get("Job/STREAMER_4_FROM");

			public static string STREAMER_5_FROM => ScriptLocalization.Get("Job/STREAMER_5_FROM");

			public static string STREAMER_6_FROM => ScriptLocalization.Get("Job/STREAMER_6_FROM");

			public static string STREAMER_7_FROM => ScriptLocalization.Get("Job/STREAMER_7_FROM");

			public static string STREAMER_8_FROM => ScriptLocalization.Get("Job/STREAMER_8_FROM");

			/// <summary>
			/// The SUBJECT terms for STREAMER_1 to 8 follow. STREAMER_1_SUBJECT pairs with
			/// STREAMER_1_FROM only through the shared number in their names.
			/// </summary>
			public static string STREAMER_1_SUBJECT => ScriptLocalization.Get("Job/STREAMER_1_SUBJECT");

			public static string STREAMER_2_SUBJECT => ScriptLocalization.Get("Job/STREAMER_2_SUBJECT");

			public static string STREAMER_3_SUBJECT => ScriptLocalization.Get("Job/STREAMER_3_SUBJECT");

			public static string STREAMER_4_SUBJECT => ScriptLocalization.Get("Job/STREAMER_4_SUBJECT");

			public static string STREAMER_5_SUBJECT => ScriptLocalization.Get("Job/STREAMER_5_SUBJECT");

			public static string STREAMER_6_SUBJECT => ScriptLocalization.Get("Job/STREAMER_6_SUBJECT");

			public static string STREAMER_7_SUBJECT => ScriptLocalization.Get("Job/STREAMER_7_SUBJECT");

			public static string STREAMER_8_SUBJECT => ScriptLocalization.Get("Job/STREAMER_8_SUBJECT");

			/// <summary>
			/// The BODY terms for STREAMER_1 to 8 complete the series; this is the last set of
			/// properties in Job.
			/// </summary>
			public static string STREAMER_1_BODY => ScriptLocalization.Get("Job/STREAMER_1_BODY");

			public static string STREAMER_2_BODY => ScriptLocalization.Get("Job/STREAMER_2_BODY");

			public static string STREAMER_3_BODY => ScriptLocalization.Get("Job/STREAMER_3_BODY");

			public static string STREAMER_4_BODY => ScriptLocalization.Get("Job/STREAMER_4_BODY");

			public static string STREAMER_5_BODY => ScriptLocalization.Get("Job/STREAMER_5_BODY");

			public static string STREAMER_6_BODY => ScriptLocalization.Get("Job/STREAMER_6_BODY");

			public static string STREAMER_7_BODY => ScriptLocalization.Get("Job/STREAMER_7_BODY");

			public static string STREAMER_8_BODY => ScriptLocalization.Get("Job/STREAMER_8_BODY");
		}

		/// <summary>
		/// Terms under JobType, eight properties. Each returns only text, and nothing here links a
		/// term to a job kind value, so a caller that maps a job kind to a label does that mapping
		/// itself.
		/// </summary>
		public static class JobType
		{
			/// <summary>
			/// MESSAGE through FIX use upper-case keys that match their property names exactly.
			/// </summary>
			public static string MESSAGE => ScriptLocalization.Get("JobType/MESSAGE");

			public static string BUILD => ScriptLocalization.Get("JobType/BUILD");

			public static string CLEAN => ScriptLocalization.Get("JobType/CLEAN");

			public static string DIAGNOSE => ScriptLocalization.Get("JobType/DIAGNOSE");

			public static string SCAN => ScriptLocalization.Get("JobType/SCAN");

			public static string UPGRADE => ScriptLocalization.Get("JobType/UPGRADE");

			public static string OVERCLOCK => ScriptLocalization.Get("JobType/OVERCLOCK");

			public static string FIX => ScriptLocalization.Get("JobType/FIX");
		}

		/// <summary>
		/// Terms under LevelUpName. Every key is a phrase with spaces, and the property name
		/// replaces each space with an underscore while keeping the case, so "Red and Blue Cables"
		/// becomes Red_and_Blue_Cables.
		/// </summary>
		public static class LevelUpName
		{
			/// <summary>
			/// Pack numbers stay at the end of both the key and the name: Striped_Cable_Pack_1
			/// reads "LevelUpName/Striped Cable Pack 1".
			/// </summary>
			public static string Striped_Cable_Pack_1 => ScriptLocalization.Get("LevelUpName/Striped Cable Pack 1");

			public static string Striped_Cable_Pack_2 => ScriptLocalization.Get("LevelUpName/Striped Cable Pack 2");

			public static string Striped_Cable_Pack_3 => ScriptLocalization.Get("LevelUpName/Striped Cable Pack 3");

			public static string Red_and_Blue_Cables => ScriptLocalization.Get("LevelUpName/Red and Blue Cables");

			public static string Pink_and_Purple_Cables => ScriptLocalization.Get("LevelUpName/Pink and Purple Cables");

			public static string Green_and_Orange_Cables => ScriptLocalization.Get("LevelUpName/Green and Orange Cables");

			/// <summary>
			/// The Braided_ terms are separate keys, not the plain colour terms with a word added
			/// in front at run time.
			/// </summary>
			public static string Braided_Red_and_Blue_Cables => ScriptLocalization.Get("LevelUpName/Braided Red and Blue Cables");

			public static string Braided_Pink_and_Purple_Cables => ScriptLocalization.Get("LevelUpName/Braided Pink and Purple Cables");

			public static string Braided_Green_and_Orange_Cables => ScriptLocalization.Get("LevelUpName/Braided Green and Orange Cables");

			public static string Braided_Black_and_White_Cables => ScriptLocalization.Get("LevelUpName/Braided Black and White Cables");

			public static string Patterned_Cable_Pack_1 => ScriptLocalization.Get("LevelUpName/Patterned Cable Pack 1");

			public static string Patterned_Cable_Pack_2 => ScriptLocalization.Get("LevelUpName/Patterned Cable Pack 2");

			public static string Patterned_Cable_Pack_3 => ScriptLocalization.Get("LevelUpName/Patterned Cable Pack 3");

			public static string Patterned_Cable_Pack_4 => ScriptLocalization.Get("LevelUpName/Patterned Cable Pack 4");

			public static string Duo_Cable_Pack_1 => ScriptLocalization.Get("LevelUpName/Duo Cable Pack 1");

			public static string Duo_Cable_Pack_2 => ScriptLocalization.Get("LevelUpName/Duo Cable Pack 2");

			public static string Duo_Cable_Pack_3 => ScriptLocalization.Get("LevelUpName/Duo Cable Pack 3");

			/// <summary>
			/// Plastic_Ribbon_Cable_Pack and Braided_Ribbon_Cable_Pack end the class, which has
			/// nineteen properties in all.
			/// </summary>
			public static string Plastic_Ribbon_Cable_Pack => ScriptLocalization.Get("LevelUpName/Plastic Ribbon Cable Pack");

			public static string Braided_Ribbon_Cable_Pack => ScriptLocalization.Get("LevelUpName/Braided Ribbon Cable Pack");
		}

		/// <summary>
		/// Terms under LightingType, eight properties, each a single call to Get with its own key.
		/// </summary>
		public static class LightingType
		{
			public static string Blue => ScriptLocalization.Get("LightingType/Blue");

			public static string Green => ScriptLocalization.Get("LightingType/Green");

			public static string Mixed => ScriptLocalization.Get("LightingType/Mixed");

			public static string PurpleBlue => ScriptLocalization.Get("LightingType/PurpleBlue");

			/// <summary>
			/// This key contains a space, so the property uses an underscore in its place while the
			/// key keeps the space.
			/// </summary>
			public static string Razer_Chroma => ScriptLocalization.Get("LightingType/Razer Chroma");

			public static string Red => ScriptLocalization.Get("LightingType/Red");

			/// <summary>
			/// RGB uses the key's capital letters unchanged as its property name.
			/// </summary>
			public static string RGB => ScriptLocalization.Get("LightingType/RGB");

			public static string White => ScriptLocalization.Get("LightingType/White");
		}

		public static partial class MarketApp
		{
			/// <summary>
			/// Terms under MarketApp, also declared partial. BRANDS and ClearAll use different
			/// casing styles, and each property keeps exactly the casing of its key.
			/// </summary>
			public static string BRANDS => ScriptLocalization.Get("MarketApp/BRANDS");

			/// <summary>
			/// ClearAll, like every property in this file, returns the result of Get directly with
			/// no fallback or null check of its own, so callers receive whatever Get returns for
			/// this key.
			/// </summary>
			public static string ClearAll => ScriptLocalization.Get("MarketApp/ClearAll");
		}
	}
}
