/*
 * Gives callers compile-checked, read-only properties for string entries fetched through
 * ScriptLocalization.Get, grouped into nested static classes. Each getter passes one fixed key of
 * the form "Group/Term" to Get and returns whatever Get gives back. Group is always the name of
 * the enclosing nested class. The property name is Term with each space turned into an underscore,
 * plus a leading underscore when Term starts with a digit. No property stores its result or
 * depends on another, so they can be read in any order and each read starts a fresh lookup. A
 * misspelled property fails to compile, but a misspelled key string compiles and only shows up
 * when Get is asked for it.
 */
namespace I2.Loc
{
	public static partial class ScriptLocalization
	{
		public static partial class MarketApp
		{
			public static string COMPONENTS
			{
				// The getter builds no key at run time. The full key is a string literal, so the
				// lookup text is fixed at compile time and the getter reads no field of this
				// class.
				get
				{
					// Nothing caches the returned string. Reading COMPONENTS twice calls Get
					// twice, so if Get's answer changes between reads, the second read sees the
					// new text.
					return ScriptLocalization.Get("MarketApp/COMPONENTS");
				}
			}

			/// <summary>
			/// SelectAll sits between COMPONENTS and WHOLE_PC because entries in each group follow
			/// their keys' alphabetical order, ignoring case ("components" &lt; "selectall" &lt;
			/// "whole_pc"). Keeping that order makes duplicate keys easy to spot when adding
			/// entries.
			/// </summary>
			public static string SelectAll
			{
				get
				{
					return ScriptLocalization.Get("MarketApp/SelectAll");
				}
			}

			/// <summary>
			/// The key already contains an underscore, so the property name copies it character for
			/// character. Only spaces in a key make the property name differ from it.
			/// </summary>
			public static string WHOLE_PC
			{
				get
				{
					return ScriptLocalization.Get("MarketApp/WHOLE_PC");
				}
			}
		}

		/// <summary>
		/// Unlike MarketApp, this class is not partial, so every Menu property is declared in this
		/// block, each with a key beginning "Menu/".
		/// </summary>
		public static class Menu
		{
			public static string AutoSave
			{
				get
				{
					return ScriptLocalization.Get("Menu/AutoSave");
				}
			}

			public static string Cancel
			{
				get
				{
					return ScriptLocalization.Get("Menu/Cancel");
				}
			}

			public static string Career
			{
				get
				{
					return ScriptLocalization.Get("Menu/Career");
				}
			}

			public static string Continue
			{
				get
				{
					return ScriptLocalization.Get("Menu/Continue");
				}
			}

			public static string Copyright
			{
				get
				{
					return ScriptLocalization.Get("Menu/Copyright");
				}
			}

			/// <summary>
			/// CorruptedSavesPopup and CorruptedSavesPopupTitle are separate keys, as are the other
			/// body/Title pairs in this group. Code that shows both texts has to read both
			/// properties, because neither getter returns the other's text.
			/// </summary>
			public static string CorruptedSavesPopup
			{
				get
				{
					return ScriptLocalization.Get("Menu/CorruptedSavesPopup");
				}
			}

			public static string CorruptedSavesPopupTitle
			{
				get
				{
					return ScriptLocalization.Get("Menu/CorruptedSavesPopupTitle");
				}
			}

			public static string CreatingSaveFailed
			{
				get
				{
					return ScriptLocalization.Get("Menu/CreatingSaveFailed");
				}
			}

			public static string CreatingSaveFailedTitle
			{
				get
				{
					return ScriptLocalization.Get("Menu/CreatingSaveFailedTitle");
				}
			}

			public static string DeleteSave
			{
				get
				{
					return ScriptLocalization.Get("Menu/DeleteSave");
				}
			}

			public static string DiscardChangesBody
			{
				get
				{
					return ScriptLocalization.Get("Menu/DiscardChangesBody");
				}
			}

			public static string DiscardChangesTitle
			{
				get
				{
					return ScriptLocalization.Get("Menu/DiscardChangesTitle");
				}
			}

			/// <summary>
			/// The ESPORTS entries are independent keys. "ESPORTS_DLC1_COMING_SOON" sorts before
			/// "ESPORTS_DLC_BUTTON" because '1' (49) comes before '_' (95) in the case-insensitive
			/// order.
			/// </summary>
			public static string ESPORTS_DLC1_COMING_SOON
			{
				get
				{
					return ScriptLocalization.Get("Menu/ESPORTS_DLC1_COMING_SOON");
				}
			}

			/// <summary>
			/// The LINKED and UNLINKED variants are two keys with no shared logic. This class holds
			/// no state to choose between them, so the caller decides which property to read.
			/// </summary>
			public static string ESPORTS_DLC1_COMING_SOON_POPUP_LINKED
			{
				get
				{
					return ScriptLocalization.Get("Menu/ESPORTS_DLC1_COMING_SOON_POPUP_LINKED");
				}
			}

			public static string ESPORTS_DLC1_COMING_SOON_POPUP_UNLINKED
			{
				get
				{
					return ScriptLocalization.Get("Menu/ESPORTS_DLC1_COMING_SOON_POPUP_UNLINKED");
				}
			}

			public static string ESPORTS_DLC_BUTTON
			{
				get
				{
					return ScriptLocalization.Get("Menu/ESPORTS_DLC_BUTTON");
				}
			}

			public static string ESPORTS_DLC_POPUP_BUTTON
			{
				get
				{
					return ScriptLocalization.Get("Menu/ESPORTS_DLC_POPUP_BUTTON");
				}
			}

			public static string ESPORTS_DLC_POPUP_DESCRIPTION
			{
				get
				{
					return ScriptLocalization.Get("Menu/ESPORTS_DLC_POPUP_DESCRIPTION");
				}
			}

			public static string ESPORTS_DLC_POPUP_LINKED
			{
				get
				{
					return ScriptLocalization.Get("Menu/ESPORTS_DLC_POPUP_LINKED");
				}
			}

			public static string ESPORTS_DLC_POPUP_UNLINKED
			{
				get
				{
					return ScriptLocalization.Get("Menu/ESPORTS_DLC_POPUP_UNLINKED");
				}
			}

			public static string Exit
			{
				get
				{
					return ScriptLocalization.Get("Menu/Exit");
				}
			}

			public static string ExitGame
			{
				get
				{
					return ScriptLocalization.Get("Menu/ExitGame");
				}
			}

			public static string FreeBuild
			{
				get
				{
					return ScriptLocalization.Get("Menu/FreeBuild");
				}
			}

			public static string Hard
			{
				get
				{
					return ScriptLocalization.Get("Menu/Hard");
				}
			}

			public static string HardModeWarning
			{
				get
				{
					return ScriptLocalization.Get("Menu/HardModeWarning");
				}
			}

			public static string HowToBuildAPC
			{
				get
				{
					return ScriptLocalization.Get("Menu/HowToBuildAPC");
				}
			}

			public static string InvalidSavesPopup
			{
				get
				{
					return ScriptLocalization.Get("Menu/InvalidSavesPopup");
				}
			}

			public static string InvalidSavesPopupTitle
			{
				get
				{
					return ScriptLocalization.Get("Menu/InvalidSavesPopupTitle");
				}
			}

			public static string LicenseInfo
			{
				get
				{
					return ScriptLocalization.Get("Menu/LicenseInfo");
				}
			}

			public static string LicenseText
			{
				get
				{
					return ScriptLocalization.Get("Menu/LicenseText");
				}
			}

			public static string LoadErrorBody
			{
				get
				{
					return ScriptLocalization.Get("Menu/LoadErrorBody");
				}
			}

			public static string LoadErrorTitle
			{
				get
				{
					return ScriptLocalization.Get("Menu/LoadErrorTitle");
				}
			}

			public static string LoadSavedGame
			{
				get
				{
					return ScriptLocalization.Get("Menu/LoadSavedGame");
				}
			}

			public static string MainMenu
			{
				get
				{
					return ScriptLocalization.Get("Menu/MainMenu");
				}
			}

			public static string NewGame
			{
				get
				{
					return ScriptLocalization.Get("Menu/NewGame");
				}
			}

			public static string NewGameHard
			{
				get
				{
					return ScriptLocalization.Get("Menu/NewGameHard");
				}
			}

			public static string NewGameWarning
			{
				get
				{
					return ScriptLocalization.Get("Menu/NewGameWarning");
				}
			}

			public static string NewSaveGame
			{
				get
				{
					return ScriptLocalization.Get("Menu/NewSaveGame");
				}
			}

			public static string OK
			{
				get
				{
					return ScriptLocalization.Get("Menu/OK");
				}
			}

			public static string Options
			{
				get
				{
					return ScriptLocalization.Get("Menu/Options");
				}
			}

			public static string Order
			{
				get
				{
					return ScriptLocalization.Get("Menu/Order");
				}
			}

			public static string OverwriteSaveGame
			{
				get
				{
					return ScriptLocalization.Get("Menu/OverwriteSaveGame");
				}
			}

			public static string PAUSE_SWAP_WORKSHOP_BUTTON
			{
				get
				{
					return ScriptLocalization.Get("Menu/PAUSE_SWAP_WORKSHOP_BUTTON");
				}
			}

			public static string RenameCompany
			{
				get
				{
					return ScriptLocalization.Get("Menu/RenameCompany");
				}
			}

			public static string Resume
			{
				get
				{
					return ScriptLocalization.Get("Menu/Resume");
				}
			}

			public static string SaveDataTitle
			{
				get
				{
					return ScriptLocalization.Get("Menu/SaveDataTitle");
				}
			}

			public static string SaveGame
			{
				get
				{
					return ScriptLocalization.Get("Menu/SaveGame");
				}
			}

			/// <summary>
			/// The three SAVESLOT_WORKSHOP_NAME entries differ only in their suffix, and no member
			/// takes the suffix as a parameter. Supporting another suffix means adding another
			/// property with its own literal key.
			/// </summary>
			public static string SAVESLOT_WORKSHOP_NAME_PCBS
			{
				get
				{
					return ScriptLocalization.Get("Menu/SAVESLOT_WORKSHOP_NAME_PCBS");
				}
			}

			public static string SAVESLOT_WORKSHOP_NAME_RAZER
			{
				get
				{
					return ScriptLocalization.Get("Menu/SAVESLOT_WORKSHOP_NAME_RAZER");
				}
			}

			public static string SAVESLOT_WORKSHOP_NAME_ROG
			{
				get
				{
					return ScriptLocalization.Get("Menu/SAVESLOT_WORKSHOP_NAME_ROG");
				}
			}

			public static string SAVING
			{
				get
				{
					return ScriptLocalization.Get("Menu/SAVING");
				}
			}

			/// <summary>
			/// As with the LINKED/UNLINKED pair above, SCENE_BLOCKED_LINK and SCENE_BLOCKED_NOLINK
			/// run the same lookup with different literals. Which one is shown is decided outside
			/// this class.
			/// </summary>
			public static string SCENE_BLOCKED_LINK
			{
				get
				{
					return ScriptLocalization.Get("Menu/SCENE_BLOCKED_LINK");
				}
			}

			public static string SCENE_BLOCKED_NOLINK
			{
				get
				{
					return ScriptLocalization.Get("Menu/SCENE_BLOCKED_NOLINK");
				}
			}

			public static string SCENE_SEL_TITLE
			{
				get
				{
					return ScriptLocalization.Get("Menu/SCENE_SEL_TITLE");
				}
			}

			/// <summary>
			/// SignedOut comes before SignIn in the case-insensitive order because "signe" sorts
			/// before "signi".
			/// </summary>
			public static string SignedOut
			{
				get
				{
					return ScriptLocalization.Get("Menu/SignedOut");
				}
			}

			public static string SignIn
			{
				get
				{
					return ScriptLocalization.Get("Menu/SignIn");
				}
			}

			public static string SignInProgressLost
			{
				get
				{
					return ScriptLocalization.Get("Menu/SignInProgressLost");
				}
			}

			public static string SignInQuestion
			{
				get
				{
					return ScriptLocalization.Get("Menu/SignInQuestion");
				}
			}

			public static string SignInSave
			{
				get
				{
					return ScriptLocalization.Get("Menu/SignInSave");
				}
			}

			public static string SWAP_WORKSHOP_CONFIRMATION_BUTTON
			{
				get
				{
					return ScriptLocalization.Get("Menu/SWAP_WORKSHOP_CONFIRMATION_BUTTON");
				}
			}

			public static string UnsavedProgressLost
			{
				get
				{
					return ScriptLocalization.Get("Menu/UnsavedProgressLost");
				}
			}

			public static string WhatsNew
			{
				get
				{
					return ScriptLocalization.Get("Menu/WhatsNew");
				}
			}
		}

		/// <summary>
		/// Keys in this group may contain spaces, which a C# identifier cannot. The property name
		/// replaces each space with an underscore, so Chill_Out_FINAL_MASTERArtist reads
		/// "MusicPlayerApp/Chill Out FINAL MASTERArtist".
		/// </summary>
		public static class MusicPlayerApp
		{
			/// <summary>
			/// Each track has two keys built from the same track text, with "Artist" or "Title"
			/// appended directly and no separator. A new track needs both properties, or one of the
			/// two entries cannot be reached by name.
			/// </summary>
			public static string Chill_Out_FINAL_MASTERArtist
			{
				get
				{
					return ScriptLocalization.Get("MusicPlayerApp/Chill Out FINAL MASTERArtist");
				}
			}

			public static string Chill_Out_FINAL_MASTERTitle
			{
				get
				{
					return ScriptLocalization.Get("MusicPlayerApp/Chill Out FINAL MASTERTitle");
				}
			}

			public static string Dance_Track_FINAL_MASTERArtist
			{
				get
				{
					return ScriptLocalization.Get("MusicPlayerApp/Dance Track FINAL MASTERArtist");
				}
			}

			public static string Dance_Track_FINAL_MASTERTitle
			{
				get
				{
					return ScriptLocalization.Get("MusicPlayerApp/Dance Track FINAL MASTERTitle");
				}
			}

			/// <summary>
			/// A second key style, with no spaces, sits beside the spaced one. "dance_track_final"
			/// and "Dance Track FINAL MASTER" are different keys, and each getter asks only for its
			/// own. The spaced key sorts first because a space (32) comes before '_' (95).
			/// </summary>
			public static string dance_track_finalArtist
			{
				get
				{
					return ScriptLocalization.Get("MusicPlayerApp/dance_track_finalArtist");
				}
			}

			public static string dance_track_finalTitle
			{
				get
				{
					return ScriptLocalization.Get("MusicPlayerApp/dance_track_finalTitle");
				}
			}

			public static string Drum_and_Bass_Track_FINAL_MASTERArtist
			{
				get
				{
					return ScriptLocalization.Get("MusicPlayerApp/Drum and Bass Track FINAL MASTERArtist");
				}
			}

			public static string Drum_and_Bass_Track_FINAL_MASTERTitle
			{
				get
				{
					return ScriptLocalization.Get("MusicPlayerApp/Drum and Bass Track FINAL MASTERTitle");
				}
			}

			public static string Dubstep_Track_FINAL_MASTERArtist
			{
				get
				{
					return ScriptLocalization.Get("MusicPlayerApp/Dubstep Track FINAL MASTERArtist");
				}
			}

			public static string Dubstep_Track_FINAL_MASTERTitle
			{
				get
				{
					return ScriptLocalization.Get("MusicPlayerApp/Dubstep Track FINAL MASTERTitle");
				}
			}

			public static string electronicTrackFinalArtist
			{
				get
				{
					return ScriptLocalization.Get("MusicPlayerApp/electronicTrackFinalArtist");
				}
			}

			public static string electronicTrackFinalTitle
			{
				get
				{
					return ScriptLocalization.Get("MusicPlayerApp/electronicTrackFinalTitle");
				}
			}

			public static string Halloween_MoodArtist
			{
				get
				{
					return ScriptLocalization.Get("MusicPlayerApp/Halloween MoodArtist");
				}
			}

			public static string Halloween_MoodTitle
			{
				get
				{
					return ScriptLocalization.Get("MusicPlayerApp/Halloween MoodTitle");
				}
			}

			public static string Indie_Track_FINAL_MASTERArtist
			{
				get
				{
					return ScriptLocalization.Get("MusicPlayerApp/Indie Track FINAL MASTERArtist");
				}
			}

			public static string Indie_Track_FINAL_MASTERTitle
			{
				get
				{
					return ScriptLocalization.Get("MusicPlayerApp/Indie Track FINAL MASTERTitle");
				}
			}

			public static string indieTrackFinalArtist
			{
				get
				{
					return ScriptLocalization.Get("MusicPlayerApp/indieTrackFinalArtist");
				}
			}

			public static string indieTrackFinalTitle
			{
				get
				{
					return ScriptLocalization.Get("MusicPlayerApp/indieTrackFinalTitle");
				}
			}

			/// <summary>
			/// INTERNET carries no Artist or Title suffix. It sorts after indieTrackFinalTitle
			/// because "int" follows "ind".
			/// </summary>
			public static string INTERNET
			{
				get
				{
					return ScriptLocalization.Get("MusicPlayerApp/INTERNET");
				}
			}

			public static string K_Pop_Track_FINAL_MASTERArtist
			{
				get
				{
					return ScriptLocalization.Get("MusicPlayerApp/K Pop Track FINAL MASTERArtist");
				}
			}

			public static string K_Pop_Track_FINAL_MASTERTitle
			{
				get
				{
					return ScriptLocalization.Get("MusicPlayerApp/K Pop Track FINAL MASTERTitle");
				}
			}

			public static string MUSIC
			{
				get
				{
					return ScriptLocalization.Get("MusicPlayerApp/MUSIC");
				}
			}

			public static string New_Year_Jazz_TrioArtist
			{
				get
				{
					return ScriptLocalization.Get("MusicPlayerApp/New Year Jazz TrioArtist");
				}
			}

			public static string New_Year_Jazz_TrioTitle
			{
				get
				{
					return ScriptLocalization.Get("MusicPlayerApp/New Year Jazz TrioTitle");
				}
			}

			public static string Pop_Track_FINAL_MASTERArtist
			{
				get
				{
					return ScriptLocalization.Get("MusicPlayerApp/Pop Track FINAL MASTERArtist");
				}
			}

			public static string Pop_Track_FINAL_MASTERTitle
			{
				get
				{
					return ScriptLocalization.Get("MusicPlayerApp/Pop Track FINAL MASTERTitle");
				}
			}

			public static string Power_Metal_Track_FINAL_MASTERArtist
			{
				get
				{
					return ScriptLocalization.Get("MusicPlayerApp/Power Metal Track FINAL MASTERArtist");
				}
			}

			public static string Power_Metal_Track_FINAL_MASTERTitle
			{
				get
				{
					return ScriptLocalization.Get("MusicPlayerApp/Power Metal Track FINAL MASTERTitle");
				}
			}

			public static string Rock_Track_FINAL_MASTERArtist
			{
				get
				{
					return ScriptLocalization.Get("MusicPlayerApp/Rock Track FINAL MASTERArtist");
				}
			}

			public static string Rock_Track_FINAL_MASTERTitle
			{
				get
				{
					return ScriptLocalization.Get("MusicPlayerApp/Rock Track FINAL MASTERTitle");
				}
			}

			public static string rockTrackFinalArtist
			{
				get
				{
					return ScriptLocalization.Get("MusicPlayerApp/rockTrackFinalArtist");
				}
			}

			public static string rockTrackFinalTitle
			{
				get
				{
					return ScriptLocalization.Get("MusicPlayerApp/rockTrackFinalTitle");
				}
			}

			public static string SOUNDTRACK
			{
				get
				{
					return ScriptLocalization.Get("MusicPlayerApp/SOUNDTRACK");
				}
			}

			/// <summary>
			/// SOUNDTRACK_NAME is its own key and is not derived from SOUNDTRACK. SOUNDTRACK sorts
			/// first because it is a prefix of the longer key.
			/// </summary>
			public static string SOUNDTRACK_NAME
			{
				get
				{
					return ScriptLocalization.Get("MusicPlayerApp/SOUNDTRACK_NAME");
				}
			}

			public static string The_Ultimate_PC_FINAL_MASTERArtist
			{
				get
				{
					return ScriptLocalization.Get("MusicPlayerApp/The Ultimate PC FINAL MASTERArtist");
				}
			}

			public static string The_Ultimate_PC_FINAL_MASTERTitle
			{
				get
				{
					return ScriptLocalization.Get("MusicPlayerApp/The Ultimate PC FINAL MASTERTitle");
				}
			}

			/// <summary>
			/// TRACK_FORMAT and TRACK_FORMAT_NAME are returned exactly as Get gives them. This
			/// getter applies no formatting and takes no arguments to insert.
			/// </summary>
			public static string TRACK_FORMAT
			{
				get
				{
					return ScriptLocalization.Get("MusicPlayerApp/TRACK_FORMAT");
				}
			}

			public static string TRACK_FORMAT_NAME
			{
				get
				{
					return ScriptLocalization.Get("MusicPlayerApp/TRACK_FORMAT_NAME");
				}
			}
		}

		/// <summary>
		/// NotesApp keys start with "NotesApp/". DefaultNoteText and DefaultNoteTitle are separate
		/// lookups, so filling both needs two reads.
		/// </summary>
		public static class NotesApp
		{
			public static string DefaultNoteText
			{
				get
				{
					return ScriptLocalization.Get("NotesApp/DefaultNoteText");
				}
			}

			public static string DefaultNoteTitle
			{
				get
				{
					return ScriptLocalization.Get("NotesApp/DefaultNoteTitle");
				}
			}

			public static string DeleteNoteConfirmation_Body
			{
				get
				{
					return ScriptLocalization.Get("NotesApp/DeleteNoteConfirmation_Body");
				}
			}
		}

		/// <summary>
		/// Objectives keys start with "Objectives/". N_DAYS placed before NO_THERMAL_THROTTLE shows
		/// that the order ignores case: compared in lowercase, '_' (95) comes before 'o' (111). A
		/// plain ordinal compare would put 'O' (79) first.
		/// </summary>
		public static class Objectives
		{
			public static string AIO_WATER_COOLED
			{
				get
				{
					return ScriptLocalization.Get("Objectives/AIO_WATER_COOLED");
				}
			}

			public static string ALL_NEW_PARTS
			{
				get
				{
					return ScriptLocalization.Get("Objectives/ALL_NEW_PARTS");
				}
			}

			public static string APPLY_THERMAL_PASTE
			{
				get
				{
					return ScriptLocalization.Get("Objectives/APPLY_THERMAL_PASTE");
				}
			}

			public static string BENCHMARK_SCORE
			{
				get
				{
					return ScriptLocalization.Get("Objectives/BENCHMARK_SCORE");
				}
			}

			public static string BOOT_TO_OS
			{
				get
				{
					return ScriptLocalization.Get("Objectives/BOOT_TO_OS");
				}
			}

			public static string CABLES
			{
				get
				{
					return ScriptLocalization.Get("Objectives/CABLES");
				}
			}

			public static string CAN_PLAY
			{
				get
				{
					return ScriptLocalization.Get("Objectives/CAN_PLAY");
				}
			}

			public static string CAN_RUN
			{
				get
				{
					return ScriptLocalization.Get("Objectives/CAN_RUN");
				}
			}

			public static string CASE_TEMP
			{
				get
				{
					return ScriptLocalization.Get("Objectives/CASE_TEMP");
				}
			}

			public static string CLEAN
			{
				get
				{
					return ScriptLocalization.Get("Objectives/CLEAN");
				}
			}

			/// <summary>
			/// CWC_CPU precedes CWC_CPU_AND_GPU because a key that is a prefix of another sorts
			/// first. Both precede CWC_GPU because 'c' &lt; 'g' after the shared "CWC_".
			/// </summary>
			public static string CWC_CPU
			{
				get
				{
					return ScriptLocalization.Get("Objectives/CWC_CPU");
				}
			}

			public static string CWC_CPU_AND_GPU
			{
				get
				{
					return ScriptLocalization.Get("Objectives/CWC_CPU_AND_GPU");
				}
			}

			public static string CWC_GPU
			{
				get
				{
					return ScriptLocalization.Get("Objectives/CWC_GPU");
				}
			}

			public static string DIAGNOSE
			{
				get
				{
					return ScriptLocalization.Get("Objectives/DIAGNOSE");
				}
			}

			public static string DONT_CHANGE
			{
				get
				{
					return ScriptLocalization.Get("Objectives/DONT_CHANGE");
				}
			}

			public static string DOUBLE_GPU
			{
				get
				{
					return ScriptLocalization.Get("Objectives/DOUBLE_GPU");
				}
			}

			public static string INSTALL_LIGHTS
			{
				get
				{
					return ScriptLocalization.Get("Objectives/INSTALL_LIGHTS");
				}
			}

			public static string INSTALL_PART
			{
				get
				{
					return ScriptLocalization.Get("Objectives/INSTALL_PART");
				}
			}

			public static string LOOP_COLOUR
			{
				get
				{
					return ScriptLocalization.Get("Objectives/LOOP_COLOUR");
				}
			}

			public static string MEET_BUDGET
			{
				get
				{
					return ScriptLocalization.Get("Objectives/MEET_BUDGET");
				}
			}

			public static string MISSED_DEADLINE
			{
				get
				{
					return ScriptLocalization.Get("Objectives/MISSED_DEADLINE");
				}
			}

			/// <summary>
			/// The getter has no parameter, so it takes no count. It returns the stored text for
			/// "Objectives/N_DAYS" unchanged.
			/// </summary>
			public static string N_DAYS
			{
				get
				{
					return ScriptLocalization.Get("Objectives/N_DAYS");
				}
			}

			public static string NO_THERMAL_THROTTLE
			{
				get
				{
					return ScriptLocalization.Get("Objectives/NO_THERMAL_THROTTLE");
				}
			}

			public static string OPEN_CASE
			{
				get
				{
					return ScriptLocalization.Get("Objectives/OPEN_CASE");
				}
			}

			public static string OVERCLOCK_CPU
			{
				get
				{
					return ScriptLocalization.Get("Objectives/OVERCLOCK_CPU");
				}
			}

			public static string OVERCLOCK_GPU
			{
				get
				{
					return ScriptLocalization.Get("Objectives/OVERCLOCK_GPU");
				}
			}

			public static string RAM
			{
				get
				{
					return ScriptLocalization.Get("Objectives/RAM");
				}
			}

			public static string REPLACE_COOLANT
			{
				get
				{
					return ScriptLocalization.Get("Objectives/REPLACE_COOLANT");
				}
			}

			public static string REPLACE_PART
			{
				get
				{
					return ScriptLocalization.Get("Objectives/REPLACE_PART");
				}
			}

			/// <summary>
			/// REPLACE_PART_BLIND is a distinct key from REPLACE_PART, not a flag on it. Since
			/// getters take no arguments, each variant needs its own property.
			/// </summary>
			public static string REPLACE_PART_BLIND
			{
				get
				{
					return ScriptLocalization.Get("Objectives/REPLACE_PART_BLIND");
				}
			}

			public static string RETURN_PC
			{
				get
				{
					return ScriptLocalization.Get("Objectives/RETURN_PC");
				}
			}

			public static string RUN_BENCHMARK
			{
				get
				{
					return ScriptLocalization.Get("Objectives/RUN_BENCHMARK");
				}
			}

			public static string RUN_SCAN
			{
				get
				{
					return ScriptLocalization.Get("Objectives/RUN_SCAN");
				}
			}

			public static string SPEND_LESS_THAN
			{
				get
				{
					return ScriptLocalization.Get("Objectives/SPEND_LESS_THAN");
				}
			}

			public static string STABLE
			{
				get
				{
					return ScriptLocalization.Get("Objectives/STABLE");
				}
			}

			public static string STORAGE
			{
				get
				{
					return ScriptLocalization.Get("Objectives/STORAGE");
				}
			}

			public static string TIME_LIMIT
			{
				get
				{
					return ScriptLocalization.Get("Objectives/TIME_LIMIT");
				}
			}

			/// <summary>
			/// TODAY and TOMORROW are separate keys. Nothing here works out which one applies; the
			/// caller reads the property it needs.
			/// </summary>
			public static string TODAY
			{
				get
				{
					return ScriptLocalization.Get("Objectives/TODAY");
				}
			}

			public static string TOMORROW
			{
				get
				{
					return ScriptLocalization.Get("Objectives/TOMORROW");
				}
			}

			public static string UPGRADE_PART
			{
				get
				{
					return ScriptLocalization.Get("Objectives/UPGRADE_PART");
				}
			}

			public static string USE_BRAND
			{
				get
				{
					return ScriptLocalization.Get("Objectives/USE_BRAND");
				}
			}

			public static string WATER_COOLED
			{
				get
				{
					return ScriptLocalization.Get("Objectives/WATER_COOLED");
				}
			}

			public static string WITH_COLOUR
			{
				get
				{
					return ScriptLocalization.Get("Objectives/WITH_COLOUR");
				}
			}
		}

		/// <summary>
		/// Keys start with "OCCT/", which is the class name exactly as it stands.
		/// </summary>
		public static class OCCT
		{
			public static string Automatic
			{
				get
				{
					return ScriptLocalization.Get("OCCT/Automatic");
				}
			}

			public static string Bus
			{
				get
				{
					return ScriptLocalization.Get("OCCT/Bus");
				}
			}

			public static string Cancelled
			{
				get
				{
					return ScriptLocalization.Get("OCCT/Cancelled");
				}
			}

			public static string CPU
			{
				get
				{
					return ScriptLocalization.Get("OCCT/CPU");
				}
			}

			public static string CPUName
			{
				get
				{
					return ScriptLocalization.Get("OCCT/CPUName");
				}
			}

			public static string CPUTemp
			{
				get
				{
					return ScriptLocalization.Get("OCCT/CPUTemp");
				}
			}

			/// <summary>
			/// Cancelled sorts before CPU ("ca" &lt; "cp"), and CPUThrottled sorts before Current
			/// ("cp" &lt; "cu"). The same case-insensitive order holds here as in the other groups.
			/// </summary>
			public static string CPUThrottled
			{
				get
				{
					return ScriptLocalization.Get("OCCT/CPUThrottled");
				}
			}

			public static string Current
			{
				get
				{
					return ScriptLocalization.Get("OCCT/Current");
				}
			}

			public static string Done
			{
				get
				{
					return ScriptLocalization.Get("OCCT/Done");
				}
			}

			public static string Finished
			{
				get
				{
					return ScriptLocalization.Get("OCCT/Finished");
				}
			}

			public static string GPU
			{
				get
				{
					return ScriptLocalization.Get("OCCT/GPU");
				}
			}

			public static string GPUClock
			{
				get
				{
					return ScriptLocalization.Get("OCCT/GPUClock");
				}
			}

			public static string GPUMemClock
			{
				get
				{
					return ScriptLocalization.Get("OCCT/GPUMemClock");
				}
			}

			public static string GPUName
			{
				get
				{
					return ScriptLocalization.Get("OCCT/GPUName");
				}
			}

			public static string GPUTemp
			{
				get
				{
					return ScriptLocalization.Get("OCCT/GPUTemp");
				}
			}

			public static string Infinite
			{
				get
				{
					return ScriptLocalization.Get("OCCT/Infinite");
				}
			}

			public static string Max
			{
				get
				{
					return ScriptLocalization.Get("OCCT/Max");
				}
			}

			public static string Min
			{
				get
				{
					return ScriptLocalization.Get("OCCT/Min");
				}
			}

			public static string Motherboard
			{
				get
				{
					return ScriptLocalization.Get("OCCT/Motherboard");
				}
			}

			public static string Original
			{
				get
				{
					return ScriptLocalization.Get("OCCT/Original");
				}
			}

			public static string Overclock
			{
				get
				{
					return ScriptLocalization.Get("OCCT/Overclock");
				}
			}

			public static string PowerDraw
			{
				get
				{
					return ScriptLocalization.Get("OCCT/PowerDraw");
				}
			}

			public static string SensorName
			{
				get
				{
					return ScriptLocalization.Get("OCCT/SensorName");
				}
			}

			public static string Started
			{
				get
				{
					return ScriptLocalization.Get("OCCT/Started");
				}
			}

			public static string SystemInformation
			{
				get
				{
					return ScriptLocalization.Get("OCCT/SystemInformation");
				}
			}

			/// <summary>
			/// The key "OCCT/Test Type" contains a space, so the property is Test_Type. It sorts
			/// before Testing because a space (32) precedes 'i' (105).
			/// </summary>
			public static string Test_Type
			{
				get
				{
					return ScriptLocalization.Get("OCCT/Test Type");
				}
			}

			public static string Testing
			{
				get
				{
					return ScriptLocalization.Get("OCCT/Testing");
				}
			}

			public static string Value
			{
				get
				{
					return ScriptLocalization.Get("OCCT/Value");
				}
			}
		}

		/// <summary>
		/// OptionsMenu keys start with "OptionsMenu/". Several contain spaces, which become
		/// underscores in the property names as in MusicPlayerApp.
		/// </summary>
		public static class OptionsMenu
		{
			public static string Anisotropic_Filtering
			{
				get
				{
					return ScriptLocalization.Get("OptionsMenu/Anisotropic Filtering");
				}
			}

			public static string AntiAliasing
			{
				get
				{
					return ScriptLocalization.Get("OptionsMenu/AntiAliasing");
				}
			}

			public static string Apply
			{
				get
				{
					return ScriptLocalization.Get("OptionsMenu/Apply");
				}
			}

			public static string Back
			{
				get
				{
					return ScriptLocalization.Get("OptionsMenu/Back");
				}
			}

			public static string Credits_BTN
			{
				get
				{
					return ScriptLocalization.Get("OptionsMenu/Credits_BTN");
				}
			}

			public static string EnableAura
			{
				get
				{
					return ScriptLocalization.Get("OptionsMenu/EnableAura");
				}
			}

			public static string EnableChroma
			{
				get
				{
					return ScriptLocalization.Get("OptionsMenu/EnableChroma");
				}
			}

			/// <summary>
			/// Each language name is its own key. No member here maps a language to its entry, so a
			/// caller listing languages reads each property one by one.
			/// </summary>
			public static string English
			{
				get
				{
					return ScriptLocalization.Get("OptionsMenu/English");
				}
			}

			public static string Fantastic
			{
				get
				{
					return ScriptLocalization.Get("OptionsMenu/Fantastic");
				}
			}

			public static string FreebuildOptions
			{
				get
				{
					return ScriptLocalization.Get("OptionsMenu/FreebuildOptions");
				}
			}

			public static string French
			{
				get
				{
					return ScriptLocalization.Get("OptionsMenu/French");
				}
			}

			public static string Fullscreen
			{
				get
				{
					return ScriptLocalization.Get("OptionsMenu/Fullscreen");
				}
			}

			public static string German
			{
				get
				{
					return ScriptLocalization.Get("OptionsMenu/German");
				}
			}

			public static string High
			{
				get
				{
					return ScriptLocalization.Get("OptionsMenu/High");
				}
			}

			public static string InvertY
			{
				get
				{
					return ScriptLocalization.Get("OptionsMenu/InvertY");
				}
			}

			public static string Japanese
			{
				get
				{
					return ScriptLocalization.Get("OptionsMenu/Japanese");
				}
			}

			/// <summary>
			/// The key "OptionsMenu/Key bindings" becomes Key_bindings. Because spaces and
			/// underscores both end up as underscores, a key spelled "Key_bindings" in this group
			/// would need the same property name and could not be added beside it without a
			/// different name.
			/// </summary>
			public static string Key_bindings
			{
				get
				{
					return ScriptLocalization.Get("OptionsMenu/Key bindings");
				}
			}

			/// <summary>
			/// "Key bindings_2" mixes a space and an underscore, and both map to underscores,
			/// giving Key_bindings_2. It sorts right after "Key bindings" because it extends that
			/// key.
			/// </summary>
			public static string Key_bindings_2
			{
				get
				{
					return ScriptLocalization.Get("OptionsMenu/Key bindings_2");
				}
			}

			public static string Korean
			{
				get
				{
					return ScriptLocalization.Get("OptionsMenu/Korean");
				}
			}

			public static string Language
			{
				get
				{
					return ScriptLocalization.Get("OptionsMenu/Language");
				}
			}

			public static string Low
			{
				get
				{
					return ScriptLocalization.Get("OptionsMenu/Low");
				}
			}

			public static string Medium
			{
				get
				{
					return ScriptLocalization.Get("OptionsMenu/Medium");
				}
			}

			public static string Mouse_Sensitivity
			{
				get
				{
					return ScriptLocalization.Get("OptionsMenu/Mouse Sensitivity");
				}
			}

			public static string Music_Volume
			{
				get
				{
					return ScriptLocalization.Get("OptionsMenu/Music Volume");
				}
			}

			public static string NoAA
			{
				get
				{
					return ScriptLocalization.Get("OptionsMenu/NoAA");
				}
			}

			public static string NoTools
			{
				get
				{
					return ScriptLocalization.Get("OptionsMenu/NoTools");
				}
			}

			public static string Polish
			{
				get
				{
					return ScriptLocalization.Get("OptionsMenu/Polish");
				}
			}

			public static string Portuguese
			{
				get
				{
					return ScriptLocalization.Get("OptionsMenu/Portuguese");
				}
			}

			public static string PushScroll
			{
				get
				{
					return ScriptLocalization.Get("OptionsMenu/PushScroll");
				}
			}

			public static string Quality
			{
				get
				{
					return ScriptLocalization.Get("OptionsMenu/Quality");
				}
			}

			public static string Refresh_Rate
			{
				get
				{
					return ScriptLocalization.Get("OptionsMenu/Refresh Rate");
				}
			}

			public static string ResetWorkshop
			{
				get
				{
					return ScriptLocalization.Get("OptionsMenu/ResetWorkshop");
				}
			}

			public static string ResetWorkshopWarning
			{
				get
				{
					return ScriptLocalization.Get("OptionsMenu/ResetWorkshopWarning");
				}
			}

			public static string Resolution
			{
				get
				{
					return ScriptLocalization.Get("OptionsMenu/Resolution");
				}
			}

			public static string Russian
			{
				get
				{
					return ScriptLocalization.Get("OptionsMenu/Russian");
				}
			}

			/// <summary>
			/// SChinese sorts before SFX_Volume and ShowTooltips because the comparison ignores
			/// case: "sc" &lt; "sf" &lt; "sh".
			/// </summary>
			public static string SChinese
			{
				get
				{
					return ScriptLocalization.Get("OptionsMenu/SChinese");
				}
			}

			public static string SFX_Volume
			{
				get
				{
					return ScriptLocalization.Get("OptionsMenu/SFX Volume");
				}
			}

			public static string ShowTooltips
			{
				get
				{
					return ScriptLocalization.Get("OptionsMenu/ShowTooltips");
				}
			}

			public static string Spanish
			{
				get
				{
					return ScriptLocalization.Get("OptionsMenu/Spanish");
				}
			}

			public static string SteamLanguage
			{
				get
				{
					return ScriptLocalization.Get("OptionsMenu/SteamLanguage");
				}
			}

			public static string ToolOptions
			{
				get
				{
					return ScriptLocalization.Get("OptionsMenu/ToolOptions");
				}
			}

			public static string Triple_Buffering
			{
				get
				{
					return ScriptLocalization.Get("OptionsMenu/Triple Buffering");
				}
			}

			public static string Ultra
			{
				get
				{
					return ScriptLocalization.Get("OptionsMenu/Ultra");
				}
			}

			public static string VeryLow
			{
				get
				{
					return ScriptLocalization.Get("OptionsMenu/VeryLow");
				}
			}

			public static string VSync
			{
				get
				{
					// VSync follows VeryLow because "ve" < "vs". It is the last entry in this
					// group.
					return ScriptLocalization.Get("OptionsMenu/VSync");
				}
			}
		}

		/// <summary>
		/// Holds seven numbered keys, INSTALL_1 to INSTALL_7, each with its own property and no
		/// indexer. Choosing step n at run time falls to the caller; for example, step 3 reads
		/// INSTALL_3, which asks Get for "OSInstall/INSTALL_3".
		/// </summary>
		public static class OSInstall
		{
			public static string INSTALL_1
			{
				get
				{
					return ScriptLocalization.Get("OSInstall/INSTALL_1");
				}
			}

			public static string INSTALL_2
			{
				get
				{
					return ScriptLocalization.Get("OSInstall/INSTALL_2");
				}
			}

			public static string INSTALL_3
			{
				get
				{
					return ScriptLocalization.Get("OSInstall/INSTALL_3");
				}
			}

			public static string INSTALL_4
			{
				get
				{
					return ScriptLocalization.Get("OSInstall/INSTALL_4");
				}
			}

			public static string INSTALL_5
			{
				get
				{
					return ScriptLocalization.Get("OSInstall/INSTALL_5");
				}
			}

			public static string INSTALL_6
			{
				get
				{
					return ScriptLocalization.Get("OSInstall/INSTALL_6");
				}
			}

			public static string INSTALL_7
			{
				get
				{
					return ScriptLocalization.Get("OSInstall/INSTALL_7");
				}
			}
		}

		public static partial class OSProgramName
		{
			/// <summary>
			/// The term in this key begins with a digit, which a C# identifier cannot, so the
			/// property name adds a leading underscore while the key string has none. The enclosing
			/// class is partial, so this name must stay unique across all of its declarations.
			/// </summary>
			public static string _3DMARK
			{
				get
				{
					// The underscore exists only in the C# name. Adding it to the literal would
					// make Get look up a different term. Renaming a property changes only how
					// callers refer to it, while editing the literal changes which entry is
					// fetched.
					return ScriptLocalization.Get("OSProgramName/3DMARK");
				}
			}
		}
	}
}
