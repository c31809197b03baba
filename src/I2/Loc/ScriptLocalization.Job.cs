/*
 * Exposes a fixed set of localization terms as static read-only string properties of the nested
 * class ScriptLocalization.Job, so callers can write ScriptLocalization.Job.SANTA_2_BODY instead
 * of typing a key string. Every getter passes a hard-coded key, made of the prefix "Job/" followed
 * by the property's own name, to ScriptLocalization.Get and returns that call's result unchanged.
 * The properties come in triples that share a group name and a number, one each for BODY, FROM and
 * SUBJECT. Groups are ordered by name, and numbers within a group are ordered as text rather than
 * by value. No state is kept here and no call order is required, because each read does a fresh
 * lookup.
 */
using I2.Loc;

namespace I2.Loc
{
	public static partial class ScriptLocalization
	{
		public static partial class Job
		{
			/// <summary>
			/// First of the MANAGER triples, numbered 1 to 8. Reading
			/// ScriptLocalization.Job.MANAGER_1_BODY calls
			/// ScriptLocalization.Get("Job/MANAGER_1_BODY") and hands back whatever string that
			/// returns. There is no setter, so callers can only read the property. Job is a static
			/// class, so it cannot be instantiated, and every access goes through the type name.
			/// </summary>
			public static string MANAGER_1_BODY
			{
				// The getter runs on every read and stores nothing in this class. If Get's answer
				// changes between two reads, the second read reflects that change. A caller that
				// needs the same text many times in a loop pays for one Get call per read unless
				// it keeps the value in a local.
				get
				{
					// The key is a string literal and is not derived from the property name at run
					// time. Renaming MANAGER_1_BODY leaves the lookup key as it is. Editing the
					// literal changes which term is fetched, and every caller still compiles, so a
					// typo here surfaces only when the text is shown.
					return ScriptLocalization.Get("Job/MANAGER_1_BODY");
				}
			}

			/// <summary>
			/// Same shape as the BODY entry above with the FROM suffix. The three members of one
			/// numbered triple differ only in the last segment of the key, which here is
			/// "Job/MANAGER_1_FROM".
			/// </summary>
			public static string MANAGER_1_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/MANAGER_1_FROM");
				}
			}

			/// <summary>
			/// SUBJECT is the third member of each triple. Throughout the class, each triple is
			/// ordered BODY, FROM, SUBJECT, which is also the alphabetical order of those suffixes.
			/// </summary>
			public static string MANAGER_1_SUBJECT
			{
				get
				{
					// Because this is a property and not a const,
					// ScriptLocalization.Job.MANAGER_1_SUBJECT is not a compile-time constant. It
					// cannot be used as an attribute argument, a switch case label or a default
					// parameter value, only in ordinary expressions.
					return ScriptLocalization.Get("Job/MANAGER_1_SUBJECT");
				}
			}

			/// <summary>
			/// MANAGER_2 repeats the triple pattern. Numbers 1 to 8 follow each other in plain
			/// order here, because every number in this group has a single digit.
			/// </summary>
			public static string MANAGER_2_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/MANAGER_2_BODY");
				}
			}

			public static string MANAGER_2_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/MANAGER_2_FROM");
				}
			}

			public static string MANAGER_2_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/MANAGER_2_SUBJECT");
				}
			}

			public static string MANAGER_3_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/MANAGER_3_BODY");
				}
			}

			public static string MANAGER_3_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/MANAGER_3_FROM");
				}
			}

			public static string MANAGER_3_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/MANAGER_3_SUBJECT");
				}
			}

			public static string MANAGER_4_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/MANAGER_4_BODY");
				}
			}

			public static string MANAGER_4_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/MANAGER_4_FROM");
				}
			}

			public static string MANAGER_4_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/MANAGER_4_SUBJECT");
				}
			}

			/// <summary>
			/// MANAGER_5_BODY maps to the key "Job/MANAGER_5_BODY". The number in the name and the
			/// number in the literal must stay the same for the property to fetch the term its name
			/// suggests.
			/// </summary>
			public static string MANAGER_5_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/MANAGER_5_BODY");
				}
			}

			public static string MANAGER_5_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/MANAGER_5_FROM");
				}
			}

			public static string MANAGER_5_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/MANAGER_5_SUBJECT");
				}
			}

			public static string MANAGER_6_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/MANAGER_6_BODY");
				}
			}

			public static string MANAGER_6_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/MANAGER_6_FROM");
				}
			}

			public static string MANAGER_6_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/MANAGER_6_SUBJECT");
				}
			}

			public static string MANAGER_7_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/MANAGER_7_BODY");
				}
			}

			public static string MANAGER_7_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/MANAGER_7_FROM");
				}
			}

			public static string MANAGER_7_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/MANAGER_7_SUBJECT");
				}
			}

			/// <summary>
			/// Last MANAGER triple starts here. A new MANAGER_9 would need three properties of the
			/// same shape, each with a literal that repeats its property name after "Job/", placed
			/// after MANAGER_8_SUBJECT to keep the ordering.
			/// </summary>
			public static string MANAGER_8_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/MANAGER_8_BODY");
				}
			}

			public static string MANAGER_8_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/MANAGER_8_FROM");
				}
			}

			public static string MANAGER_8_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/MANAGER_8_SUBJECT");
				}
			}

			/// <summary>
			/// The MINER triples run from 1 to 8. Each getter issues its own Get call, and no
			/// result is shared between properties inside this class.
			/// </summary>
			public static string MINER_1_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/MINER_1_BODY");
				}
			}

			public static string MINER_1_FROM
			{
				get
				{
					// MINER_1_FROM differs from MANAGER_1_FROM only in the group segment of the
					// key. Copying a getter from another group and forgetting to edit the literal
					// would silently return the other group's text.
					return ScriptLocalization.Get("Job/MINER_1_FROM");
				}
			}

			public static string MINER_1_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/MINER_1_SUBJECT");
				}
			}

			public static string MINER_2_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/MINER_2_BODY");
				}
			}

			public static string MINER_2_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/MINER_2_FROM");
				}
			}

			public static string MINER_2_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/MINER_2_SUBJECT");
				}
			}

			public static string MINER_3_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/MINER_3_BODY");
				}
			}

			public static string MINER_3_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/MINER_3_FROM");
				}
			}

			public static string MINER_3_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/MINER_3_SUBJECT");
				}
			}

			public static string MINER_4_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/MINER_4_BODY");
				}
			}

			public static string MINER_4_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/MINER_4_FROM");
				}
			}

			public static string MINER_4_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/MINER_4_SUBJECT");
				}
			}

			/// <summary>
			/// MINER_5_BODY looks up "Job/MINER_5_BODY". Like every getter here, it adds no
			/// fallback, null check or formatting, so any placeholder or markup in the stored text
			/// reaches the caller untouched.
			/// </summary>
			public static string MINER_5_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/MINER_5_BODY");
				}
			}

			public static string MINER_5_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/MINER_5_FROM");
				}
			}

			public static string MINER_5_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/MINER_5_SUBJECT");
				}
			}

			public static string MINER_6_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/MINER_6_BODY");
				}
			}

			public static string MINER_6_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/MINER_6_FROM");
				}
			}

			public static string MINER_6_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/MINER_6_SUBJECT");
				}
			}

			public static string MINER_7_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/MINER_7_BODY");
				}
			}

			public static string MINER_7_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/MINER_7_FROM");
				}
			}

			public static string MINER_7_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/MINER_7_SUBJECT");
				}
			}

			/// <summary>
			/// Last MINER triple. The group ends with MINER_8_SUBJECT, and the PARENT group
			/// follows, keeping the alphabetical order of group names.
			/// </summary>
			public static string MINER_8_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/MINER_8_BODY");
				}
			}

			public static string MINER_8_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/MINER_8_FROM");
				}
			}

			public static string MINER_8_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/MINER_8_SUBJECT");
				}
			}

			/// <summary>
			/// The PARENT triples are numbered 1 to 5. The pattern is unchanged: reading
			/// PARENT_1_BODY performs Get("Job/PARENT_1_BODY").
			/// </summary>
			public static string PARENT_1_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/PARENT_1_BODY");
				}
			}

			public static string PARENT_1_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/PARENT_1_FROM");
				}
			}

			public static string PARENT_1_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/PARENT_1_SUBJECT");
				}
			}

			public static string PARENT_2_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/PARENT_2_BODY");
				}
			}

			public static string PARENT_2_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/PARENT_2_FROM");
				}
			}

			public static string PARENT_2_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/PARENT_2_SUBJECT");
				}
			}

			public static string PARENT_3_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/PARENT_3_BODY");
				}
			}

			public static string PARENT_3_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/PARENT_3_FROM");
				}
			}

			public static string PARENT_3_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/PARENT_3_SUBJECT");
				}
			}

			/// <summary>
			/// PARENT_4_BODY maps to "Job/PARENT_4_BODY". Strings are immutable in C#, so a caller
			/// cannot alter the text held behind this key through the returned value.
			/// </summary>
			public static string PARENT_4_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/PARENT_4_BODY");
				}
			}

			public static string PARENT_4_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/PARENT_4_FROM");
				}
			}

			public static string PARENT_4_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/PARENT_4_SUBJECT");
				}
			}

			/// <summary>
			/// Last PARENT triple, after which the PHYSICIST group starts.
			/// </summary>
			public static string PARENT_5_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/PARENT_5_BODY");
				}
			}

			public static string PARENT_5_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/PARENT_5_FROM");
				}
			}

			public static string PARENT_5_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/PARENT_5_SUBJECT");
				}
			}

			/// <summary>
			/// The PHYSICIST triples use numbers 1 to 10. Since the number has two digits at its
			/// top end, the position of 10 in the listing follows text order and not numeric order,
			/// as the next triple shows.
			/// </summary>
			public static string PHYSICIST_1_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/PHYSICIST_1_BODY");
				}
			}

			public static string PHYSICIST_1_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/PHYSICIST_1_FROM");
				}
			}

			public static string PHYSICIST_1_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/PHYSICIST_1_SUBJECT");
				}
			}

			/// <summary>
			/// PHYSICIST_10 sits between PHYSICIST_1 and PHYSICIST_2 because the numbers are
			/// compared as text. Someone scanning for the highest number should look here, not at
			/// the end of the group, which is PHYSICIST_9.
			/// </summary>
			public static string PHYSICIST_10_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/PHYSICIST_10_BODY");
				}
			}

			public static string PHYSICIST_10_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/PHYSICIST_10_FROM");
				}
			}

			public static string PHYSICIST_10_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/PHYSICIST_10_SUBJECT");
				}
			}

			/// <summary>
			/// PHYSICIST_2 resumes the single-digit run, which continues up to 9. Each entry still
			/// uses its own literal key, such as "Job/PHYSICIST_2_BODY".
			/// </summary>
			public static string PHYSICIST_2_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/PHYSICIST_2_BODY");
				}
			}

			public static string PHYSICIST_2_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/PHYSICIST_2_FROM");
				}
			}

			public static string PHYSICIST_2_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/PHYSICIST_2_SUBJECT");
				}
			}

			public static string PHYSICIST_3_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/PHYSICIST_3_BODY");
				}
			}

			public static string PHYSICIST_3_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/PHYSICIST_3_FROM");
				}
			}

			public static string PHYSICIST_3_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/PHYSICIST_3_SUBJECT");
				}
			}

			public static string PHYSICIST_4_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/PHYSICIST_4_BODY");
				}
			}

			public static string PHYSICIST_4_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/PHYSICIST_4_FROM");
				}
			}

			public static string PHYSICIST_4_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/PHYSICIST_4_SUBJECT");
				}
			}

			public static string PHYSICIST_5_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/PHYSICIST_5_BODY");
				}
			}

			public static string PHYSICIST_5_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/PHYSICIST_5_FROM");
				}
			}

			public static string PHYSICIST_5_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/PHYSICIST_5_SUBJECT");
				}
			}

			public static string PHYSICIST_6_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/PHYSICIST_6_BODY");
				}
			}

			public static string PHYSICIST_6_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/PHYSICIST_6_FROM");
				}
			}

			public static string PHYSICIST_6_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/PHYSICIST_6_SUBJECT");
				}
			}

			public static string PHYSICIST_7_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/PHYSICIST_7_BODY");
				}
			}

			public static string PHYSICIST_7_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/PHYSICIST_7_FROM");
				}
			}

			public static string PHYSICIST_7_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/PHYSICIST_7_SUBJECT");
				}
			}

			public static string PHYSICIST_8_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/PHYSICIST_8_BODY");
				}
			}

			public static string PHYSICIST_8_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/PHYSICIST_8_FROM");
				}
			}

			public static string PHYSICIST_8_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/PHYSICIST_8_SUBJECT");
				}
			}

			/// <summary>
			/// PHYSICIST_9 closes the group even though 10 is the highest number. A new
			/// PHYSICIST_11 would go next to PHYSICIST_10, not here, to keep the text order.
			/// </summary>
			public static string PHYSICIST_9_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/PHYSICIST_9_BODY");
				}
			}

			public static string PHYSICIST_9_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/PHYSICIST_9_FROM");
				}
			}

			public static string PHYSICIST_9_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/PHYSICIST_9_SUBJECT");
				}
			}

			/// <summary>
			/// The PPG triples are numbered 1 to 5 and keep the BODY, FROM, SUBJECT order. Their
			/// keys start "Job/PPG_".
			/// </summary>
			public static string PPG_1_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/PPG_1_BODY");
				}
			}

			public static string PPG_1_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/PPG_1_FROM");
				}
			}

			public static string PPG_1_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/PPG_1_SUBJECT");
				}
			}

			public static string PPG_2_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/PPG_2_BODY");
				}
			}

			public static string PPG_2_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/PPG_2_FROM");
				}
			}

			public static string PPG_2_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/PPG_2_SUBJECT");
				}
			}

			public static string PPG_3_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/PPG_3_BODY");
				}
			}

			public static string PPG_3_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/PPG_3_FROM");
				}
			}

			public static string PPG_3_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/PPG_3_SUBJECT");
				}
			}

			public static string PPG_4_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/PPG_4_BODY");
				}
			}

			public static string PPG_4_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/PPG_4_FROM");
				}
			}

			public static string PPG_4_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/PPG_4_SUBJECT");
				}
			}

			/// <summary>
			/// Last PPG triple. Reading PPG_5_SUBJECT, for example, calls Get("Job/PPG_5_SUBJECT").
			/// </summary>
			public static string PPG_5_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/PPG_5_BODY");
				}
			}

			public static string PPG_5_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/PPG_5_FROM");
				}
			}

			public static string PPG_5_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/PPG_5_SUBJECT");
				}
			}

			/// <summary>
			/// The QUEEN triples are numbered 1 to 6. The getters are identical in form to every
			/// other group, so QUEEN_3_FROM calls Get with "Job/QUEEN_3_FROM".
			/// </summary>
			public static string QUEEN_1_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/QUEEN_1_BODY");
				}
			}

			public static string QUEEN_1_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/QUEEN_1_FROM");
				}
			}

			public static string QUEEN_1_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/QUEEN_1_SUBJECT");
				}
			}

			public static string QUEEN_2_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/QUEEN_2_BODY");
				}
			}

			public static string QUEEN_2_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/QUEEN_2_FROM");
				}
			}

			public static string QUEEN_2_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/QUEEN_2_SUBJECT");
				}
			}

			public static string QUEEN_3_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/QUEEN_3_BODY");
				}
			}

			public static string QUEEN_3_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/QUEEN_3_FROM");
				}
			}

			public static string QUEEN_3_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/QUEEN_3_SUBJECT");
				}
			}

			public static string QUEEN_4_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/QUEEN_4_BODY");
				}
			}

			public static string QUEEN_4_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/QUEEN_4_FROM");
				}
			}

			public static string QUEEN_4_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/QUEEN_4_SUBJECT");
				}
			}

			public static string QUEEN_5_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/QUEEN_5_BODY");
				}
			}

			public static string QUEEN_5_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/QUEEN_5_FROM");
				}
			}

			public static string QUEEN_5_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/QUEEN_5_SUBJECT");
				}
			}

			/// <summary>
			/// Last QUEEN triple. RETRO follows next in alphabetical order.
			/// </summary>
			public static string QUEEN_6_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/QUEEN_6_BODY");
				}
			}

			public static string QUEEN_6_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/QUEEN_6_FROM");
				}
			}

			public static string QUEEN_6_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/QUEEN_6_SUBJECT");
				}
			}

			/// <summary>
			/// The RETRO triples are numbered 1 to 9. All of them are single digits, so listing
			/// order and numeric order agree within this group.
			/// </summary>
			public static string RETRO_1_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/RETRO_1_BODY");
				}
			}

			public static string RETRO_1_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/RETRO_1_FROM");
				}
			}

			public static string RETRO_1_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/RETRO_1_SUBJECT");
				}
			}

			public static string RETRO_2_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/RETRO_2_BODY");
				}
			}

			public static string RETRO_2_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/RETRO_2_FROM");
				}
			}

			public static string RETRO_2_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/RETRO_2_SUBJECT");
				}
			}

			public static string RETRO_3_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/RETRO_3_BODY");
				}
			}

			public static string RETRO_3_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/RETRO_3_FROM");
				}
			}

			public static string RETRO_3_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/RETRO_3_SUBJECT");
				}
			}

			public static string RETRO_4_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/RETRO_4_BODY");
				}
			}

			public static string RETRO_4_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/RETRO_4_FROM");
				}
			}

			public static string RETRO_4_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/RETRO_4_SUBJECT");
				}
			}

			public static string RETRO_5_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/RETRO_5_BODY");
				}
			}

			public static string RETRO_5_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/RETRO_5_FROM");
				}
			}

			public static string RETRO_5_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/RETRO_5_SUBJECT");
				}
			}

			/// <summary>
			/// RETRO_6_BODY maps to "Job/RETRO_6_BODY". Because Job is declared partial, more
			/// members can be declared in other files of the same assembly, and a second property
			/// with this name there would be a compile error.
			/// </summary>
			public static string RETRO_6_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/RETRO_6_BODY");
				}
			}

			public static string RETRO_6_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/RETRO_6_FROM");
				}
			}

			public static string RETRO_6_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/RETRO_6_SUBJECT");
				}
			}

			public static string RETRO_7_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/RETRO_7_BODY");
				}
			}

			public static string RETRO_7_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/RETRO_7_FROM");
				}
			}

			public static string RETRO_7_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/RETRO_7_SUBJECT");
				}
			}

			public static string RETRO_8_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/RETRO_8_BODY");
				}
			}

			public static string RETRO_8_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/RETRO_8_FROM");
				}
			}

			public static string RETRO_8_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/RETRO_8_SUBJECT");
				}
			}

			/// <summary>
			/// Last RETRO triple, ending with RETRO_9_SUBJECT.
			/// </summary>
			public static string RETRO_9_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/RETRO_9_BODY");
				}
			}

			public static string RETRO_9_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/RETRO_9_FROM");
				}
			}

			public static string RETRO_9_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/RETRO_9_SUBJECT");
				}
			}

			/// <summary>
			/// The SANTA triples are numbered 1 to 6. The same literal-key pattern applies, for
			/// example Get("Job/SANTA_1_BODY").
			/// </summary>
			public static string SANTA_1_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/SANTA_1_BODY");
				}
			}

			public static string SANTA_1_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/SANTA_1_FROM");
				}
			}

			public static string SANTA_1_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/SANTA_1_SUBJECT");
				}
			}

			public static string SANTA_2_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/SANTA_2_BODY");
				}
			}

			public static string SANTA_2_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/SANTA_2_FROM");
				}
			}

			public static string SANTA_2_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/SANTA_2_SUBJECT");
				}
			}

			public static string SANTA_3_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/SANTA_3_BODY");
				}
			}

			public static string SANTA_3_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/SANTA_3_FROM");
				}
			}

			public static string SANTA_3_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/SANTA_3_SUBJECT");
				}
			}

			public static string SANTA_4_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/SANTA_4_BODY");
				}
			}

			public static string SANTA_4_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/SANTA_4_FROM");
				}
			}

			public static string SANTA_4_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/SANTA_4_SUBJECT");
				}
			}

			public static string SANTA_5_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/SANTA_5_BODY");
				}
			}

			public static string SANTA_5_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/SANTA_5_FROM");
				}
			}

			public static string SANTA_5_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/SANTA_5_SUBJECT");
				}
			}

			/// <summary>
			/// Last SANTA triple. The SPAM group that follows is the largest in the class.
			/// </summary>
			public static string SANTA_6_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/SANTA_6_BODY");
				}
			}

			public static string SANTA_6_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/SANTA_6_FROM");
				}
			}

			public static string SANTA_6_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/SANTA_6_SUBJECT");
				}
			}

			/// <summary>
			/// The SPAM group mixes one- and two-digit numbers up to 25, so text ordering moves
			/// entries around. SPAM_1 comes first, then 10 to 19, then 2, then 20 to 25.
			/// </summary>
			public static string SPAM_1_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_1_BODY");
				}
			}

			public static string SPAM_1_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_1_FROM");
				}
			}

			public static string SPAM_1_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_1_SUBJECT");
				}
			}

			/// <summary>
			/// SPAM_10 through SPAM_19 appear here, right after SPAM_1, because "10" to "19" sort
			/// after "1" and before "2" when compared as text.
			/// </summary>
			public static string SPAM_10_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_10_BODY");
				}
			}

			public static string SPAM_10_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_10_FROM");
				}
			}

			public static string SPAM_10_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_10_SUBJECT");
				}
			}

			public static string SPAM_11_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_11_BODY");
				}
			}

			public static string SPAM_11_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_11_FROM");
				}
			}

			public static string SPAM_11_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_11_SUBJECT");
				}
			}

			public static string SPAM_12_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_12_BODY");
				}
			}

			public static string SPAM_12_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_12_FROM");
				}
			}

			public static string SPAM_12_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_12_SUBJECT");
				}
			}

			public static string SPAM_13_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_13_BODY");
				}
			}

			public static string SPAM_13_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_13_FROM");
				}
			}

			public static string SPAM_13_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_13_SUBJECT");
				}
			}

			public static string SPAM_14_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_14_BODY");
				}
			}

			public static string SPAM_14_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_14_FROM");
				}
			}

			public static string SPAM_14_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_14_SUBJECT");
				}
			}

			public static string SPAM_15_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_15_BODY");
				}
			}

			public static string SPAM_15_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_15_FROM");
				}
			}

			public static string SPAM_15_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_15_SUBJECT");
				}
			}

			/// <summary>
			/// SPAM_16_BODY maps to "Job/SPAM_16_BODY". When checking whether a given number
			/// exists, search for the name rather than counting positions, because positions do not
			/// follow numeric order.
			/// </summary>
			public static string SPAM_16_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_16_BODY");
				}
			}

			public static string SPAM_16_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_16_FROM");
				}
			}

			public static string SPAM_16_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_16_SUBJECT");
				}
			}

			public static string SPAM_17_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_17_BODY");
				}
			}

			public static string SPAM_17_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_17_FROM");
				}
			}

			public static string SPAM_17_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_17_SUBJECT");
				}
			}

			public static string SPAM_18_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_18_BODY");
				}
			}

			public static string SPAM_18_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_18_FROM");
				}
			}

			public static string SPAM_18_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_18_SUBJECT");
				}
			}

			public static string SPAM_19_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_19_BODY");
				}
			}

			public static string SPAM_19_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_19_FROM");
				}
			}

			public static string SPAM_19_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_19_SUBJECT");
				}
			}

			/// <summary>
			/// SPAM_2 follows SPAM_19 under text ordering. Its key is "Job/SPAM_2_BODY", with no
			/// leading zero, so a lookup written as SPAM_02 would not match.
			/// </summary>
			public static string SPAM_2_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_2_BODY");
				}
			}

			public static string SPAM_2_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_2_FROM");
				}
			}

			public static string SPAM_2_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_2_SUBJECT");
				}
			}

			/// <summary>
			/// SPAM_20 to SPAM_25 come after SPAM_2, since "20" sorts after "2" as text.
			/// </summary>
			public static string SPAM_20_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_20_BODY");
				}
			}

			public static string SPAM_20_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_20_FROM");
				}
			}

			public static string SPAM_20_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_20_SUBJECT");
				}
			}

			public static string SPAM_21_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_21_BODY");
				}
			}

			public static string SPAM_21_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_21_FROM");
				}
			}

			public static string SPAM_21_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_21_SUBJECT");
				}
			}

			public static string SPAM_22_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_22_BODY");
				}
			}

			public static string SPAM_22_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_22_FROM");
				}
			}

			public static string SPAM_22_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_22_SUBJECT");
				}
			}

			public static string SPAM_23_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_23_BODY");
				}
			}

			public static string SPAM_23_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_23_FROM");
				}
			}

			public static string SPAM_23_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_23_SUBJECT");
				}
			}

			public static string SPAM_24_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_24_BODY");
				}
			}

			public static string SPAM_24_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_24_FROM");
				}
			}

			public static string SPAM_24_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_24_SUBJECT");
				}
			}

			/// <summary>
			/// SPAM_25 is the highest SPAM number and the final triple in the class. A new SPAM_26
			/// would go after SPAM_25_SUBJECT, with literals "Job/SPAM_26_BODY", "Job/SPAM_26_FROM"
			/// and "Job/SPAM_26_SUBJECT".
			/// </summary>
			public static string SPAM_25_BODY
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_25_BODY");
				}
			}

			public static string SPAM_25_FROM
			{
				get
				{
					return ScriptLocalization.Get("Job/SPAM_25_FROM");
				}
			}

			public static string SPAM_25_SUBJECT
			{
				get
				{
					// The last getter follows the same rule as all the others: one Get call per
					// read, with its result returned as is.
					return ScriptLocalization.Get("Job/SPAM_25_SUBJECT");
				}
			}
		}
	}
}
