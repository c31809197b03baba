/*
 * Returns localized text for emails, furniture, a GPU tuning panel, the HBPC screens and headlines
 * through static read-only properties. Each property passes one fixed key to
 * ScriptLocalization.Get and returns its result unchanged. Keys follow the pattern
 * "Category/Term", and the category always matches the nested class that holds the property, so
 * Email.QUIT asks for "Email/QUIT". Nothing is cached: every read makes a new Get call, so two
 * reads can differ if Get's result changes between them. No property takes input or keeps state,
 * so they can be read in any order and from any caller.
 */
namespace I2.Loc
{
	public static partial class ScriptLocalization
	{
		public static partial class Email
		{
			/// <summary>
			/// The string literal, not the property name, decides what is looked up. Renaming this
			/// property keeps the same lookup. Editing the literal makes Get search for a different
			/// term even though every caller still compiles.
			/// </summary>
			public static string PC_SUMMARY_BROKEN
			{
				get
				{
					// The full path, including the "Email/" prefix, is written into the literal.
					// Enclosing the property in the Email class adds nothing to the key, so moving
					// the property to another nested class would not change what it fetches.
					return ScriptLocalization.Get("Email/PC_SUMMARY_BROKEN");
				}
			}

			/// <summary>
			/// Penalty charges use two separate keys, one for the body and one for the subject, so
			/// showing both costs two Get calls. Nothing here ties the pair together except the
			/// shared name stem.
			/// </summary>
			public static string PENALTY_CHARGES_BODY
			{
				get
				{
					return ScriptLocalization.Get("Email/PENALTY_CHARGES_BODY");
				}
			}

			/// <summary>
			/// This is the subject half of the pair above. A change to one key's literal leaves the
			/// other untouched, so the two can drift apart silently.
			/// </summary>
			public static string PENALTY_CHARGES_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Email/PENALTY_CHARGES_SUBJECT");
				}
			}

			/// <summary>
			/// The literal is exactly "Email/PICK_UP_PC". No body or subject suffix is added,
			/// unlike the paired entries around it.
			/// </summary>
			public static string PICK_UP_PC
			{
				get
				{
					return ScriptLocalization.Get("Email/PICK_UP_PC");
				}
			}

			/// <summary>
			/// The prerequisite texts come in two independent keys, one for level and one for
			/// rating. Each is fetched on its own and neither depends on the other.
			/// </summary>
			public static string PREREQ_LEVEL
			{
				get
				{
					return ScriptLocalization.Get("Email/PREREQ_LEVEL");
				}
			}

			public static string PREREQ_RATING
			{
				get
				{
					return ScriptLocalization.Get("Email/PREREQ_RATING");
				}
			}

			/// <summary>
			/// This is read with the literal "Email/QUIT" and nothing is appended. It is therefore
			/// a separate lookup from the QUIT_JOB_ entries below, even though their names begin
			/// with the same word.
			/// </summary>
			public static string QUIT
			{
				get
				{
					return ScriptLocalization.Get("Email/QUIT");
				}
			}

			/// <summary>
			/// The QUIT_JOB_ group has four sibling keys: OVER, REFUSED, TITLE and UNDER. Each
			/// property hard-codes its own suffix, so choosing between them is left to whoever
			/// reads the property.
			/// </summary>
			public static string QUIT_JOB_OVER
			{
				get
				{
					return ScriptLocalization.Get("Email/QUIT_JOB_OVER");
				}
			}

			public static string QUIT_JOB_REFUSED
			{
				get
				{
					return ScriptLocalization.Get("Email/QUIT_JOB_REFUSED");
				}
			}

			public static string QUIT_JOB_TITLE
			{
				get
				{
					return ScriptLocalization.Get("Email/QUIT_JOB_TITLE");
				}
			}

			/// <summary>
			/// This is the last of the four QUIT_JOB_ keys. Declaration order has no effect on
			/// lookup, because each getter carries its complete key.
			/// </summary>
			public static string QUIT_JOB_UNDER
			{
				get
				{
					return ScriptLocalization.Get("Email/QUIT_JOB_UNDER");
				}
			}

			/// <summary>
			/// The key is the single term "Email/REJECT", with no subject or body variant.
			/// </summary>
			public static string REJECT
			{
				get
				{
					return ScriptLocalization.Get("Email/REJECT");
				}
			}

			/// <summary>
			/// The rent texts form three subject/body pairs: DUE, FAIL and TAKEN. Each of the six
			/// properties reads its own key.
			/// </summary>
			public static string RENT_DUE_BODY
			{
				get
				{
					return ScriptLocalization.Get("Email/RENT_DUE_BODY");
				}
			}

			public static string RENT_DUE_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Email/RENT_DUE_SUBJECT");
				}
			}

			/// <summary>
			/// This is the body of the FAIL pair. Its subject is read separately from
			/// "Email/RENT_FAIL_SUBJECT".
			/// </summary>
			public static string RENT_FAIL_BODY
			{
				get
				{
					return ScriptLocalization.Get("Email/RENT_FAIL_BODY");
				}
			}

			public static string RENT_FAIL_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Email/RENT_FAIL_SUBJECT");
				}
			}

			/// <summary>
			/// This is the body of the TAKEN pair. It is fetched independently of its subject.
			/// </summary>
			public static string RENT_TAKEN_BODY
			{
				get
				{
					return ScriptLocalization.Get("Email/RENT_TAKEN_BODY");
				}
			}

			public static string RENT_TAKEN_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Email/RENT_TAKEN_SUBJECT");
				}
			}

			/// <summary>
			/// The share offers come in six numbered variants, 1 through 6, for both body and
			/// subject. The number is part of the property name and the key, and this class has no
			/// indexed accessor. Code that wants variant 3 must name SHARE_OFFER_BODY_3 and
			/// SHARE_OFFER_SUBJECT_3 itself, which read "Email/SHARE_OFFER_BODY_3" and
			/// "Email/SHARE_OFFER_SUBJECT_3".
			/// </summary>
			public static string SHARE_OFFER_BODY_1
			{
				get
				{
					return ScriptLocalization.Get("Email/SHARE_OFFER_BODY_1");
				}
			}

			/// <summary>
			/// Only the trailing digit differs from the neighbouring body keys. A typo in that
			/// digit would quietly return another variant's text rather than fail to compile.
			/// </summary>
			public static string SHARE_OFFER_BODY_2
			{
				get
				{
					return ScriptLocalization.Get("Email/SHARE_OFFER_BODY_2");
				}
			}

			public static string SHARE_OFFER_BODY_3
			{
				get
				{
					return ScriptLocalization.Get("Email/SHARE_OFFER_BODY_3");
				}
			}

			public static string SHARE_OFFER_BODY_4
			{
				get
				{
					return ScriptLocalization.Get("Email/SHARE_OFFER_BODY_4");
				}
			}

			/// <summary>
			/// Variant 5 of the body. Its subject is SHARE_OFFER_SUBJECT_5 further down.
			/// </summary>
			public static string SHARE_OFFER_BODY_5
			{
				get
				{
					return ScriptLocalization.Get("Email/SHARE_OFFER_BODY_5");
				}
			}

			/// <summary>
			/// This is the highest numbered body. No variant 0 or 7 is declared, so valid suffixes
			/// run from 1 to 6.
			/// </summary>
			public static string SHARE_OFFER_BODY_6
			{
				get
				{
					return ScriptLocalization.Get("Email/SHARE_OFFER_BODY_6");
				}
			}

			/// <summary>
			/// The subjects are declared after all six bodies. Only the matching digit, checked
			/// case by case, links subject n to body n.
			/// </summary>
			public static string SHARE_OFFER_SUBJECT_1
			{
				get
				{
					return ScriptLocalization.Get("Email/SHARE_OFFER_SUBJECT_1");
				}
			}

			public static string SHARE_OFFER_SUBJECT_2
			{
				get
				{
					return ScriptLocalization.Get("Email/SHARE_OFFER_SUBJECT_2");
				}
			}

			public static string SHARE_OFFER_SUBJECT_3
			{
				get
				{
					return ScriptLocalization.Get("Email/SHARE_OFFER_SUBJECT_3");
				}
			}

			public static string SHARE_OFFER_SUBJECT_4
			{
				get
				{
					return ScriptLocalization.Get("Email/SHARE_OFFER_SUBJECT_4");
				}
			}

			public static string SHARE_OFFER_SUBJECT_5
			{
				get
				{
					return ScriptLocalization.Get("Email/SHARE_OFFER_SUBJECT_5");
				}
			}

			/// <summary>
			/// This is the sixth and last subject, the partner of SHARE_OFFER_BODY_6.
			/// </summary>
			public static string SHARE_OFFER_SUBJECT_6
			{
				get
				{
					return ScriptLocalization.Get("Email/SHARE_OFFER_SUBJECT_6");
				}
			}

			/// <summary>
			/// The stem is "SHARES_OWNED", with a plural word, which differs from the singular
			/// "SHARE_OFFER" stem above. Each literal must be spelled exactly as written here.
			/// </summary>
			public static string SHARES_OWNED_BODY
			{
				get
				{
					return ScriptLocalization.Get("Email/SHARES_OWNED_BODY");
				}
			}

			public static string SHARES_OWNED_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Email/SHARES_OWNED_SUBJECT");
				}
			}

			/// <summary>
			/// The hard-mode unlock message is another body/subject pair, read with two separate
			/// Get calls.
			/// </summary>
			public static string UNLOCK_HARDMODE_BODY
			{
				get
				{
					return ScriptLocalization.Get("Email/UNLOCK_HARDMODE_BODY");
				}
			}

			public static string UNLOCK_HARDMODE_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Email/UNLOCK_HARDMODE_SUBJECT");
				}
			}

			/// <summary>
			/// The welcome message is a body/subject pair under the "Email/" category, like the
			/// others.
			/// </summary>
			public static string WELCOME_BODY
			{
				get
				{
					return ScriptLocalization.Get("Email/WELCOME_BODY");
				}
			}

			public static string WELCOME_SUBJECT
			{
				get
				{
					return ScriptLocalization.Get("Email/WELCOME_SUBJECT");
				}
			}
		}

		/// <summary>
		/// Three furniture names are all read from the "Furniture/" category. WORKBENCH_1 and
		/// WORKBENCH_2 are distinct keys, so each can carry different text.
		/// </summary>
		public static class Furniture
		{
			public static string CUPBOARD
			{
				get
				{
					return ScriptLocalization.Get("Furniture/CUPBOARD");
				}
			}

			/// <summary>
			/// The numeric suffix is part of the key: this reads "Furniture/WORKBENCH_1", not a
			/// shared workbench entry.
			/// </summary>
			public static string WORKBENCH_1
			{
				get
				{
					return ScriptLocalization.Get("Furniture/WORKBENCH_1");
				}
			}

			public static string WORKBENCH_2
			{
				get
				{
					return ScriptLocalization.Get("Furniture/WORKBENCH_2");
				}
			}
		}

		/// <summary>
		/// The GPU tuning panel labels use mixed-case terms such as CoreClock. The mixed case is
		/// copied into the key exactly, as "GPUTuner/CoreClock".
		/// </summary>
		public static class GPUTuner
		{
			/// <summary>
			/// This reads "GPUTuner/Apply". The name only labels the text and performs no action.
			/// </summary>
			public static string Apply
			{
				get
				{
					return ScriptLocalization.Get("GPUTuner/Apply");
				}
			}

			public static string CoreClock
			{
				get
				{
					return ScriptLocalization.Get("GPUTuner/CoreClock");
				}
			}

			public static string CoreVoltage
			{
				get
				{
					return ScriptLocalization.Get("GPUTuner/CoreVoltage");
				}
			}

			/// <summary>
			/// The term is MemClock. Its key is "GPUTuner/MemClock", spelled with the same short
			/// form as the property name.
			/// </summary>
			public static string MemClock
			{
				get
				{
					return ScriptLocalization.Get("GPUTuner/MemClock");
				}
			}

			/// <summary>
			/// This is the last label in this group. It is read from "GPUTuner/ResetDefault" and,
			/// like every getter here, changes nothing.
			/// </summary>
			public static string ResetDefault
			{
				get
				{
					return ScriptLocalization.Get("GPUTuner/ResetDefault");
				}
			}
		}

		/// <summary>
		/// This is the largest group, and every key in it sits under "HBPC/". Many terms come in
		/// pairs with a "_Title" twin; for example, CPU_Pins and CPU_Pins_Title read
		/// "HBPC/CPU_Pins" and "HBPC/CPU_Pins_Title". Others have a "_2" twin. Capitalization
		/// varies from term to term, and each key keeps the exact capitalization of its property
		/// name.
		/// </summary>
		public static class HBPC
		{
			/// <summary>
			/// This is the first of the upper-case step texts with a matching _TITLE key just after
			/// it. The body and title are separate lookups.
			/// </summary>
			public static string APPLY_THERMAL_PASTE
			{
				get
				{
					return ScriptLocalization.Get("HBPC/APPLY_THERMAL_PASTE");
				}
			}

			public static string APPLY_THERMAL_PASTE_TITLE
			{
				get
				{
					return ScriptLocalization.Get("HBPC/APPLY_THERMAL_PASTE_TITLE");
				}
			}

			/// <summary>
			/// Case fan texts are split into fins and motor, each with its own _Title key, which
			/// gives four keys in all.
			/// </summary>
			public static string Case_Fan_Fins
			{
				get
				{
					return ScriptLocalization.Get("HBPC/Case_Fan_Fins");
				}
			}

			public static string Case_Fan_Fins_Title
			{
				get
				{
					return ScriptLocalization.Get("HBPC/Case_Fan_Fins_Title");
				}
			}

			public static string Case_Fan_Motor
			{
				get
				{
					return ScriptLocalization.Get("HBPC/Case_Fan_Motor");
				}
			}

			public static string Case_Fan_Motor_Title
			{
				get
				{
					return ScriptLocalization.Get("HBPC/Case_Fan_Motor_Title");
				}
			}

			/// <summary>
			/// ClosePin has a "_2" twin, and so do Connect, Install, OpenPin, Screw, StandOff,
			/// ThermalPaste, Uninstall and UnScrew. The twin is a separate key, "HBPC/ClosePin_2",
			/// and is never derived from the base term.
			/// </summary>
			public static string ClosePin
			{
				get
				{
					return ScriptLocalization.Get("HBPC/ClosePin");
				}
			}

			public static string ClosePin_2
			{
				get
				{
					return ScriptLocalization.Get("HBPC/ClosePin_2");
				}
			}

			/// <summary>
			/// Default component names are given for eight kinds: Case, Cooler, CPU, GPU, HDD,
			/// Motherboard, PSU and RAM. Each has one key with no title twin.
			/// </summary>
			public static string Component_Default_Name_Case
			{
				get
				{
					return ScriptLocalization.Get("HBPC/Component_Default_Name_Case");
				}
			}

			public static string Component_Default_Name_Cooler
			{
				get
				{
					return ScriptLocalization.Get("HBPC/Component_Default_Name_Cooler");
				}
			}

			public static string Component_Default_Name_CPU
			{
				get
				{
					return ScriptLocalization.Get("HBPC/Component_Default_Name_CPU");
				}
			}

			public static string Component_Default_Name_GPU
			{
				get
				{
					return ScriptLocalization.Get("HBPC/Component_Default_Name_GPU");
				}
			}

			public static string Component_Default_Name_HDD
			{
				get
				{
					return ScriptLocalization.Get("HBPC/Component_Default_Name_HDD");
				}
			}

			public static string Component_Default_Name_Motherboard
			{
				get
				{
					return ScriptLocalization.Get("HBPC/Component_Default_Name_Motherboard");
				}
			}

			public static string Component_Default_Name_PSU
			{
				get
				{
					return ScriptLocalization.Get("HBPC/Component_Default_Name_PSU");
				}
			}

			public static string Component_Default_Name_RAM
			{
				get
				{
					return ScriptLocalization.Get("HBPC/Component_Default_Name_RAM");
				}
			}

			/// <summary>
			/// This is the base term. Its twin below reads "HBPC/Connect_2".
			/// </summary>
			public static string Connect
			{
				get
				{
					return ScriptLocalization.Get("HBPC/Connect");
				}
			}

			public static string Connect_2
			{
				get
				{
					return ScriptLocalization.Get("HBPC/Connect_2");
				}
			}

			/// <summary>
			/// The cooler part texts cover Cable, Coolerplate, Fan, Fins and Screws. Each has a
			/// body key and a _Title key, which gives ten properties.
			/// </summary>
			public static string COOLER_Cable
			{
				get
				{
					return ScriptLocalization.Get("HBPC/COOLER_Cable");
				}
			}

			public static string COOLER_Cable_Title
			{
				get
				{
					return ScriptLocalization.Get("HBPC/COOLER_Cable_Title");
				}
			}

			public static string COOLER_Coolerplate
			{
				get
				{
					return ScriptLocalization.Get("HBPC/COOLER_Coolerplate");
				}
			}

			public static string COOLER_Coolerplate_Title
			{
				get
				{
					return ScriptLocalization.Get("HBPC/COOLER_Coolerplate_Title");
				}
			}

			public static string COOLER_Fan
			{
				get
				{
					return ScriptLocalization.Get("HBPC/COOLER_Fan");
				}
			}

			public static string COOLER_Fan_Title
			{
				get
				{
					return ScriptLocalization.Get("HBPC/COOLER_Fan_Title");
				}
			}

			public static string COOLER_Fins
			{
				get
				{
					return ScriptLocalization.Get("HBPC/COOLER_Fins");
				}
			}

			public static string COOLER_Fins_Title
			{
				get
				{
					return ScriptLocalization.Get("HBPC/COOLER_Fins_Title");
				}
			}

			public static string COOLER_Screws
			{
				get
				{
					return ScriptLocalization.Get("HBPC/COOLER_Screws");
				}
			}

			public static string COOLER_Screws_Title
			{
				get
				{
					return ScriptLocalization.Get("HBPC/COOLER_Screws_Title");
				}
			}

			/// <summary>
			/// The CPU part texts cover Heatplate, Pins and Processor, each paired with a _Title
			/// key.
			/// </summary>
			public static string CPU_Heatplate
			{
				get
				{
					return ScriptLocalization.Get("HBPC/CPU_Heatplate");
				}
			}

			public static string CPU_Heatplate_Title
			{
				get
				{
					return ScriptLocalization.Get("HBPC/CPU_Heatplate_Title");
				}
			}

			public static string CPU_Pins
			{
				get
				{
					return ScriptLocalization.Get("HBPC/CPU_Pins");
				}
			}

			public static string CPU_Pins_Title
			{
				get
				{
					return ScriptLocalization.Get("HBPC/CPU_Pins_Title");
				}
			}

			public static string CPU_Processor
			{
				get
				{
					return ScriptLocalization.Get("HBPC/CPU_Processor");
				}
			}

			public static string CPU_Processor_Title
			{
				get
				{
					return ScriptLocalization.Get("HBPC/CPU_Processor_Title");
				}
			}

			/// <summary>
			/// The GPU part texts cover Backplate, DualGPU, FanHeatsink, PCIConnector and
			/// Processor, each paired with a _Title key.
			/// </summary>
			public static string GPU_Backplate
			{
				get
				{
					return ScriptLocalization.Get("HBPC/GPU_Backplate");
				}
			}

			public static string GPU_Backplate_Title
			{
				get
				{
					return ScriptLocalization.Get("HBPC/GPU_Backplate_Title");
				}
			}

			public static string GPU_DualGPU
			{
				get
				{
					return ScriptLocalization.Get("HBPC/GPU_DualGPU");
				}
			}

			public static string GPU_DualGPU_Title
			{
				get
				{
					return ScriptLocalization.Get("HBPC/GPU_DualGPU_Title");
				}
			}

			public static string GPU_FanHeatsink
			{
				get
				{
					return ScriptLocalization.Get("HBPC/GPU_FanHeatsink");
				}
			}

			public static string GPU_FanHeatsink_Title
			{
				get
				{
					return ScriptLocalization.Get("HBPC/GPU_FanHeatsink_Title");
				}
			}

			public static string GPU_PCIConnector
			{
				get
				{
					return ScriptLocalization.Get("HBPC/GPU_PCIConnector");
				}
			}

			public static string GPU_PCIConnector_Title
			{
				get
				{
					return ScriptLocalization.Get("HBPC/GPU_PCIConnector_Title");
				}
			}

			public static string GPU_Processor
			{
				get
				{
					return ScriptLocalization.Get("HBPC/GPU_Processor");
				}
			}

			public static string GPU_Processor_Title
			{
				get
				{
					return ScriptLocalization.Get("HBPC/GPU_Processor_Title");
				}
			}

			/// <summary>
			/// The HDD part texts cover Connectors and Disc, each with a _Title key.
			/// </summary>
			public static string HDD_Connectors
			{
				get
				{
					return ScriptLocalization.Get("HBPC/HDD_Connectors");
				}
			}

			public static string HDD_Connectors_Title
			{
				get
				{
					return ScriptLocalization.Get("HBPC/HDD_Connectors_Title");
				}
			}

			public static string HDD_Disc
			{
				get
				{
					return ScriptLocalization.Get("HBPC/HDD_Disc");
				}
			}

			public static string HDD_Disc_Title
			{
				get
				{
					return ScriptLocalization.Get("HBPC/HDD_Disc_Title");
				}
			}

			/// <summary>
			/// Install and Install_2 are plain terms, separate from the upper-case INSTALL_ step
			/// keys that follow. The two sets differ in case and suffix and never share a key.
			/// </summary>
			public static string Install
			{
				get
				{
					return ScriptLocalization.Get("HBPC/Install");
				}
			}

			public static string Install_2
			{
				get
				{
					return ScriptLocalization.Get("HBPC/Install_2");
				}
			}

			/// <summary>
			/// The INSTALL_ step texts cover case fans, CPU, CPU cooler, GPU, HDD, MB, PSU and RAM.
			/// Each has a matching _TITLE key.
			/// </summary>
			public static string INSTALL_CASE_FANS
			{
				get
				{
					return ScriptLocalization.Get("HBPC/INSTALL_CASE_FANS");
				}
			}

			public static string INSTALL_CASE_FANS_TITLE
			{
				get
				{
					return ScriptLocalization.Get("HBPC/INSTALL_CASE_FANS_TITLE");
				}
			}

			public static string INSTALL_CPU
			{
				get
				{
					return ScriptLocalization.Get("HBPC/INSTALL_CPU");
				}
			}

			/// <summary>
			/// INSTALL_CPU_COOLER is declared between INSTALL_CPU and INSTALL_CPU_TITLE. All three
			/// are distinct literals; none is built by adding a suffix to another.
			/// </summary>
			public static string INSTALL_CPU_COOLER
			{
				get
				{
					return ScriptLocalization.Get("HBPC/INSTALL_CPU_COOLER");
				}
			}

			public static string INSTALL_CPU_COOLER_TITLE
			{
				get
				{
					return ScriptLocalization.Get("HBPC/INSTALL_CPU_COOLER_TITLE");
				}
			}

			public static string INSTALL_CPU_TITLE
			{
				get
				{
					return ScriptLocalization.Get("HBPC/INSTALL_CPU_TITLE");
				}
			}

			public static string INSTALL_GPU
			{
				get
				{
					return ScriptLocalization.Get("HBPC/INSTALL_GPU");
				}
			}

			public static string INSTALL_GPU_TITLE
			{
				get
				{
					return ScriptLocalization.Get("HBPC/INSTALL_GPU_TITLE");
				}
			}

			public static string INSTALL_HDD
			{
				get
				{
					return ScriptLocalization.Get("HBPC/INSTALL_HDD");
				}
			}

			public static string INSTALL_HDD_TITLE
			{
				get
				{
					return ScriptLocalization.Get("HBPC/INSTALL_HDD_TITLE");
				}
			}

			public static string INSTALL_MB
			{
				get
				{
					return ScriptLocalization.Get("HBPC/INSTALL_MB");
				}
			}

			public static string INSTALL_MB_TITLE
			{
				get
				{
					return ScriptLocalization.Get("HBPC/INSTALL_MB_TITLE");
				}
			}

			public static string INSTALL_PSU
			{
				get
				{
					return ScriptLocalization.Get("HBPC/INSTALL_PSU");
				}
			}

			public static string INSTALL_PSU_TITLE
			{
				get
				{
					return ScriptLocalization.Get("HBPC/INSTALL_PSU_TITLE");
				}
			}

			public static string INSTALL_RAM
			{
				get
				{
					return ScriptLocalization.Get("HBPC/INSTALL_RAM");
				}
			}

			public static string INSTALL_RAM_TITLE
			{
				get
				{
					return ScriptLocalization.Get("HBPC/INSTALL_RAM_TITLE");
				}
			}

			/// <summary>
			/// The intro text is paired with INTRO_TITLE just below.
			/// </summary>
			public static string INTRO
			{
				get
				{
					return ScriptLocalization.Get("HBPC/INTRO");
				}
			}

			public static string INTRO_TITLE
			{
				get
				{
					return ScriptLocalization.Get("HBPC/INTRO_TITLE");
				}
			}

			/// <summary>
			/// Inventory has neither a title twin nor a "_2" twin. It reads only "HBPC/Inventory".
			/// </summary>
			public static string Inventory
			{
				get
				{
					return ScriptLocalization.Get("HBPC/Inventory");
				}
			}

			/// <summary>
			/// The motherboard part texts cover ten parts: Battery, Chipset, CPUSocket, FPanel, IO,
			/// PCI, Power, RamSlots, Sata and Screws. Each has a body key and a _Title key, which
			/// gives twenty properties.
			/// </summary>
			public static string MOTHERBOARD_Battery
			{
				get
				{
					return ScriptLocalization.Get("HBPC/MOTHERBOARD_Battery");
				}
			}

			public static string MOTHERBOARD_Battery_Title
			{
				get
				{
					return ScriptLocalization.Get("HBPC/MOTHERBOARD_Battery_Title");
				}
			}

			public static string MOTHERBOARD_Chipset
			{
				get
				{
					return ScriptLocalization.Get("HBPC/MOTHERBOARD_Chipset");
				}
			}

			public static string MOTHERBOARD_Chipset_Title
			{
				get
				{
					return ScriptLocalization.Get("HBPC/MOTHERBOARD_Chipset_Title");
				}
			}

			public static string MOTHERBOARD_CPUSocket
			{
				get
				{
					return ScriptLocalization.Get("HBPC/MOTHERBOARD_CPUSocket");
				}
			}

			public static string MOTHERBOARD_CPUSocket_Title
			{
				get
				{
					return ScriptLocalization.Get("HBPC/MOTHERBOARD_CPUSocket_Title");
				}
			}

			public static string MOTHERBOARD_FPanel
			{
				get
				{
					return ScriptLocalization.Get("HBPC/MOTHERBOARD_FPanel");
				}
			}

			public static string MOTHERBOARD_FPanel_Title
			{
				get
				{
					return ScriptLocalization.Get("HBPC/MOTHERBOARD_FPanel_Title");
				}
			}

			public static string MOTHERBOARD_IO
			{
				get
				{
					return ScriptLocalization.Get("HBPC/MOTHERBOARD_IO");
				}
			}

			public static string MOTHERBOARD_IO_Title
			{
				get
				{
					return ScriptLocalization.Get("HBPC/MOTHERBOARD_IO_Title");
				}
			}

			public static string MOTHERBOARD_PCI
			{
				get
				{
					return ScriptLocalization.Get("HBPC/MOTHERBOARD_PCI");
				}
			}

			public static string MOTHERBOARD_PCI_Title
			{
				get
				{
					return ScriptLocalization.Get("HBPC/MOTHERBOARD_PCI_Title");
				}
			}

			/// <summary>
			/// This reads "HBPC/MOTHERBOARD_Power". It is a different key from the plain
			/// "HBPC/Power" declared further down.
			/// </summary>
			public static string MOTHERBOARD_Power
			{
				get
				{
					return ScriptLocalization.Get("HBPC/MOTHERBOARD_Power");
				}
			}

			public static string MOTHERBOARD_Power_Title
			{
				get
				{
					return ScriptLocalization.Get("HBPC/MOTHERBOARD_Power_Title");
				}
			}

			public static string MOTHERBOARD_RamSlots
			{
				get
				{
					return ScriptLocalization.Get("HBPC/MOTHERBOARD_RamSlots");
				}
			}

			public static string MOTHERBOARD_RamSlots_Title
			{
				get
				{
					return ScriptLocalization.Get("HBPC/MOTHERBOARD_RamSlots_Title");
				}
			}

			public static string MOTHERBOARD_Sata
			{
				get
				{
					return ScriptLocalization.Get("HBPC/MOTHERBOARD_Sata");
				}
			}

			public static string MOTHERBOARD_Sata_Title
			{
				get
				{
					return ScriptLocalization.Get("HBPC/MOTHERBOARD_Sata_Title");
				}
			}

			public static string MOTHERBOARD_Screws
			{
				get
				{
					return ScriptLocalization.Get("HBPC/MOTHERBOARD_Screws");
				}
			}

			public static string MOTHERBOARD_Screws_Title
			{
				get
				{
					return ScriptLocalization.Get("HBPC/MOTHERBOARD_Screws_Title");
				}
			}

			public static string OpenPin
			{
				get
				{
					return ScriptLocalization.Get("HBPC/OpenPin");
				}
			}

			public static string OpenPin_2
			{
				get
				{
					return ScriptLocalization.Get("HBPC/OpenPin_2");
				}
			}

			/// <summary>
			/// Three PART_OVERRIDE_ keys cover the two case sides and the PSU mount. None has a
			/// title twin.
			/// </summary>
			public static string PART_OVERRIDE_Case_Side_Back
			{
				get
				{
					return ScriptLocalization.Get("HBPC/PART_OVERRIDE_Case_Side_Back");
				}
			}

			public static string PART_OVERRIDE_Case_Side_Front
			{
				get
				{
					return ScriptLocalization.Get("HBPC/PART_OVERRIDE_Case_Side_Front");
				}
			}

			public static string PART_OVERRIDE_PSU_Mount
			{
				get
				{
					return ScriptLocalization.Get("HBPC/PART_OVERRIDE_PSU_Mount");
				}
			}

			/// <summary>
			/// The key is the bare "HBPC/Power", which is distinct from MOTHERBOARD_Power above.
			/// </summary>
			public static string Power
			{
				get
				{
					return ScriptLocalization.Get("HBPC/Power");
				}
			}

			/// <summary>
			/// The PSU part texts cover Fan, Mains and Ports, each paired with a _Title key.
			/// </summary>
			public static string PSU_Fan
			{
				get
				{
					return ScriptLocalization.Get("HBPC/PSU_Fan");
				}
			}

			public static string PSU_Fan_Title
			{
				get
				{
					return ScriptLocalization.Get("HBPC/PSU_Fan_Title");
				}
			}

			public static string PSU_Mains
			{
				get
				{
					return ScriptLocalization.Get("HBPC/PSU_Mains");
				}
			}

			public static string PSU_Mains_Title
			{
				get
				{
					return ScriptLocalization.Get("HBPC/PSU_Mains_Title");
				}
			}

			public static string PSU_Ports
			{
				get
				{
					return ScriptLocalization.Get("HBPC/PSU_Ports");
				}
			}

			public static string PSU_Ports_Title
			{
				get
				{
					return ScriptLocalization.Get("HBPC/PSU_Ports_Title");
				}
			}

			/// <summary>
			/// The RAM part texts cover Connector, Locks and MemoryChips, each paired with a _Title
			/// key.
			/// </summary>
			public static string RAM_Connector
			{
				get
				{
					return ScriptLocalization.Get("HBPC/RAM_Connector");
				}
			}

			public static string RAM_Connector_Title
			{
				get
				{
					return ScriptLocalization.Get("HBPC/RAM_Connector_Title");
				}
			}

			public static string RAM_Locks
			{
				get
				{
					return ScriptLocalization.Get("HBPC/RAM_Locks");
				}
			}

			public static string RAM_Locks_Title
			{
				get
				{
					return ScriptLocalization.Get("HBPC/RAM_Locks_Title");
				}
			}

			public static string RAM_MemoryChips
			{
				get
				{
					return ScriptLocalization.Get("HBPC/RAM_MemoryChips");
				}
			}

			public static string RAM_MemoryChips_Title
			{
				get
				{
					return ScriptLocalization.Get("HBPC/RAM_MemoryChips_Title");
				}
			}

			/// <summary>
			/// REMOVE_SIDE, REPLACE_COVER and TURN_ON_PC are step texts, each followed by its
			/// _TITLE key.
			/// </summary>
			public static string REMOVE_SIDE
			{
				get
				{
					return ScriptLocalization.Get("HBPC/REMOVE_SIDE");
				}
			}

			public static string REMOVE_SIDE_TITLE
			{
				get
				{
					return ScriptLocalization.Get("HBPC/REMOVE_SIDE_TITLE");
				}
			}

			/// <summary>
			/// RemoveStandOff has no "_2" twin, unlike StandOff below. It reads only
			/// "HBPC/RemoveStandOff".
			/// </summary>
			public static string RemoveStandOff
			{
				get
				{
					return ScriptLocalization.Get("HBPC/RemoveStandOff");
				}
			}

			public static string REPLACE_COVER
			{
				get
				{
					return ScriptLocalization.Get("HBPC/REPLACE_COVER");
				}
			}

			public static string REPLACE_COVER_TITLE
			{
				get
				{
					return ScriptLocalization.Get("HBPC/REPLACE_COVER_TITLE");
				}
			}

			/// <summary>
			/// Screw and Screw_2 are two keys. UnScrew and UnScrew_2 at the end of the class are
			/// separate keys, not variants of these.
			/// </summary>
			public static string Screw
			{
				get
				{
					return ScriptLocalization.Get("HBPC/Screw");
				}
			}

			public static string Screw_2
			{
				get
				{
					return ScriptLocalization.Get("HBPC/Screw_2");
				}
			}

			public static string StandOff
			{
				get
				{
					return ScriptLocalization.Get("HBPC/StandOff");
				}
			}

			public static string StandOff_2
			{
				get
				{
					return ScriptLocalization.Get("HBPC/StandOff_2");
				}
			}

			/// <summary>
			/// ThermalPaste is distinct from the upper-case APPLY_THERMAL_PASTE step key at the top
			/// of this class.
			/// </summary>
			public static string ThermalPaste
			{
				get
				{
					return ScriptLocalization.Get("HBPC/ThermalPaste");
				}
			}

			public static string ThermalPaste_2
			{
				get
				{
					return ScriptLocalization.Get("HBPC/ThermalPaste_2");
				}
			}

			public static string TURN_ON_PC
			{
				get
				{
					return ScriptLocalization.Get("HBPC/TURN_ON_PC");
				}
			}

			public static string TURN_ON_PC_TITLE
			{
				get
				{
					return ScriptLocalization.Get("HBPC/TURN_ON_PC_TITLE");
				}
			}

			public static string Uninstall
			{
				get
				{
					return ScriptLocalization.Get("HBPC/Uninstall");
				}
			}

			public static string Uninstall_2
			{
				get
				{
					return ScriptLocalization.Get("HBPC/Uninstall_2");
				}
			}

			/// <summary>
			/// This is the last base/twin pair in the class, and its twin reads "HBPC/UnScrew_2".
			/// </summary>
			public static string UnScrew
			{
				get
				{
					return ScriptLocalization.Get("HBPC/UnScrew");
				}
			}

			public static string UnScrew_2
			{
				get
				{
					return ScriptLocalization.Get("HBPC/UnScrew_2");
				}
			}
		}

		public static partial class Headline
		{
			/// <summary>
			/// Headline keys hold spaces, dots and hyphens, which C# identifiers cannot contain.
			/// Each of those characters becomes an underscore in the property name. A leading
			/// underscore is added when the key begins with a digit, because an identifier may not
			/// start with one. That is how the key here, which starts with "1.5 ", becomes a name
			/// starting with "_1_5_".
			/// </summary>
			public static string _1_5_Gen_Ryzen_Processors
			{
				get
				{
					return ScriptLocalization.Get("Headline/1.5 Gen Ryzen Processors");
				}
			}

			/// <summary>
			/// The key is "Headline/2666MHz RAM". The leading underscore exists only because of the
			/// digit, and the underscore before RAM stands for a space.
			/// </summary>
			public static string _2666MHz_RAM
			{
				get
				{
					return ScriptLocalization.Get("Headline/2666MHz RAM");
				}
			}

			public static string _2800MHz_RAM
			{
				get
				{
					return ScriptLocalization.Get("Headline/2800MHz RAM");
				}
			}

			public static string _2nd_Gen_Ryzen_Processors
			{
				get
				{
					return ScriptLocalization.Get("Headline/2nd Gen Ryzen Processors");
				}
			}

			public static string _3000MHz_RAM
			{
				get
				{
					return ScriptLocalization.Get("Headline/3000MHz RAM");
				}
			}

			public static string _3200MHz_RAM
			{
				get
				{
					return ScriptLocalization.Get("Headline/3200MHz RAM");
				}
			}

			public static string _3400MHz_RAM
			{
				get
				{
					return ScriptLocalization.Get("Headline/3400MHz RAM");
				}
			}

			public static string _3600MHz_RAM
			{
				get
				{
					return ScriptLocalization.Get("Headline/3600MHz RAM");
				}
			}

			public static string _3733MHz_RAM
			{
				get
				{
					return ScriptLocalization.Get("Headline/3733MHz RAM");
				}
			}

			public static string _3866MHz_RAM
			{
				get
				{
					return ScriptLocalization.Get("Headline/3866MHz RAM");
				}
			}

			public static string _3rd_Gen_Ryzen_Processors
			{
				get
				{
					return ScriptLocalization.Get("Headline/3rd Gen Ryzen Processors");
				}
			}

			/// <summary>
			/// The RAM speed headlines each carry their own literal. A new speed needs both a new
			/// property and its exact key string; nothing builds the key from a number.
			/// </summary>
			public static string _4000MHz_RAM
			{
				get
				{
					return ScriptLocalization.Get("Headline/4000MHz RAM");
				}
			}

			public static string _4133MHz_RAM
			{
				get
				{
					return ScriptLocalization.Get("Headline/4133MHz RAM");
				}
			}

			public static string _4200MHz_RAM
			{
				get
				{
					return ScriptLocalization.Get("Headline/4200MHz RAM");
				}
			}

			public static string _4400MHz_RAM
			{
				get
				{
					return ScriptLocalization.Get("Headline/4400MHz RAM");
				}
			}

			public static string _4500MHz_RAM
			{
				get
				{
					return ScriptLocalization.Get("Headline/4500MHz RAM");
				}
			}

			public static string _4600MHz_RAM
			{
				get
				{
					return ScriptLocalization.Get("Headline/4600MHz RAM");
				}
			}

			public static string _4700MHz_RAM
			{
				get
				{
					return ScriptLocalization.Get("Headline/4700MHz RAM");
				}
			}

			public static string _4800MHz_RAM
			{
				get
				{
					return ScriptLocalization.Get("Headline/4800MHz RAM");
				}
			}

			public static string _5th_Gen_Ryzen_Processors
			{
				get
				{
					return ScriptLocalization.Get("Headline/5th Gen Ryzen Processors");
				}
			}

			/// <summary>
			/// The key begins with "6th", so the property name gains a leading underscore, and
			/// every space becomes an underscore.
			/// </summary>
			public static string _6th_Gen_Intel_Core_Processors
			{
				get
				{
					return ScriptLocalization.Get("Headline/6th Gen Intel Core Processors");
				}
			}

			public static string _7th_Gen_Intel_Core_Processors
			{
				get
				{
					return ScriptLocalization.Get("Headline/7th Gen Intel Core Processors");
				}
			}

			public static string _8th_Gen_Intel_Core_Processors
			{
				get
				{
					return ScriptLocalization.Get("Headline/8th Gen Intel Core Processors");
				}
			}

			public static string _9th_Gen_Intel_Core_Processors
			{
				get
				{
					return ScriptLocalization.Get("Headline/9th Gen Intel Core Processors");
				}
			}

			/// <summary>
			/// No leading digit appears here, so no underscore is prefixed. The spaces in "A320
			/// Chipset Motherboards" become underscores.
			/// </summary>
			public static string A320_Chipset_Motherboards
			{
				get
				{
					return ScriptLocalization.Get("Headline/A320 Chipset Motherboards");
				}
			}

			public static string AIO_CPU_Water_Coolers
			{
				get
				{
					return ScriptLocalization.Get("Headline/AIO CPU Water Coolers");
				}
			}

			public static string AMD_AM4_Processors
			{
				get
				{
					return ScriptLocalization.Get("Headline/AMD AM4 Processors");
				}
			}

			public static string AMD_Radeon_RX_480
			{
				get
				{
					return ScriptLocalization.Get("Headline/AMD Radeon RX 480");
				}
			}

			public static string AMD_Radeon_RX_5700
			{
				get
				{
					return ScriptLocalization.Get("Headline/AMD Radeon RX 5700");
				}
			}

			public static string AMD_Radeon_RX_VEGA_56
			{
				get
				{
					return ScriptLocalization.Get("Headline/AMD Radeon RX VEGA 56");
				}
			}

			public static string AMD_Radeon_RX_VEGA_64
			{
				get
				{
					return ScriptLocalization.Get("Headline/AMD Radeon RX VEGA 64");
				}
			}

			/// <summary>
			/// Unlike some similar entries above, this key has no space between the letters and the
			/// number, so the name has no underscore there. The identifier alone never shows where
			/// the key had spaces, so read the literal.
			/// </summary>
			public static string AMD_Radeon_RX470
			{
				get
				{
					return ScriptLocalization.Get("Headline/AMD Radeon RX470");
				}
			}

			public static string AMD_Radeon_RX570
			{
				get
				{
					return ScriptLocalization.Get("Headline/AMD Radeon RX570");
				}
			}

			public static string AMD_Radeon_RX580
			{
				get
				{
					return ScriptLocalization.Get("Headline/AMD Radeon RX580");
				}
			}

			public static string AMD_Radeon_VII
			{
				get
				{
					return ScriptLocalization.Get("Headline/AMD Radeon VII");
				}
			}

			public static string AMD_Threadripper_Processors
			{
				get
				{
					return ScriptLocalization.Get("Headline/AMD Threadripper Processors");
				}
			}

			public static string ARCTIC_BioniX_Case_Fans
			{
				get
				{
					return ScriptLocalization.Get("Headline/ARCTIC BioniX Case Fans");
				}
			}

			public static string ARCTIC_CPU_Coolers
			{
				get
				{
					return ScriptLocalization.Get("Headline/ARCTIC CPU Coolers");
				}
			}

			public static string ASUS_GPUs
			{
				get
				{
					return ScriptLocalization.Get("Headline/ASUS GPUs");
				}
			}

			/// <summary>
			/// The key has a hyphen, "Auto-Cable Tool", which also becomes an underscore. A key
			/// spelled with a space instead would map to the same identifier. Two such properties
			/// in one class cannot compile, because member names must be unique.
			/// </summary>
			public static string Auto_Cable_Tool
			{
				get
				{
					return ScriptLocalization.Get("Headline/Auto-Cable Tool");
				}
			}

			public static string Auto_Connect_Tool
			{
				get
				{
					return ScriptLocalization.Get("Headline/Auto-Connect Tool");
				}
			}

			public static string Auto_Install_Tool
			{
				get
				{
					return ScriptLocalization.Get("Headline/Auto-Install Tool");
				}
			}

			public static string Auto_Screw_Tool
			{
				get
				{
					return ScriptLocalization.Get("Headline/Auto-Screw Tool");
				}
			}

			public static string Auto_Standoff_Tool
			{
				get
				{
					return ScriptLocalization.Get("Headline/Auto-Standoff Tool");
				}
			}

			/// <summary>
			/// The chipset headlines follow the same rule. "B250 Chipset Motherboards" maps to
			/// B250_Chipset_Motherboards.
			/// </summary>
			public static string B250_Chipset_Motherboards
			{
				get
				{
					return ScriptLocalization.Get("Headline/B250 Chipset Motherboards");
				}
			}

			public static string B350_Chipset_Motherboards
			{
				get
				{
					return ScriptLocalization.Get("Headline/B350 Chipset Motherboards");
				}
			}

			public static string B450_Chipset_Motherboards
			{
				get
				{
					return ScriptLocalization.Get("Headline/B450 Chipset Motherboards");
				}
			}

			/// <summary>
			/// This is a plain two-word key with no digits or punctuation: "Headline/Braided
			/// Cables".
			/// </summary>
			public static string Braided_Cables
			{
				get
				{
					return ScriptLocalization.Get("Headline/Braided Cables");
				}
			}

			public static string Colored_Cables
			{
				get
				{
					return ScriptLocalization.Get("Headline/Colored Cables");
				}
			}

			/// <summary>
			/// The digit sits inside the key, in "5T", not at its start, so no leading underscore
			/// is needed.
			/// </summary>
			public static string Cooler_Master_Maker_5T_Case
			{
				get
				{
					return ScriptLocalization.Get("Headline/Cooler Master Maker 5T Case");
				}
			}

			/// <summary>
			/// This is the last headline here. Like every other property, it forwards its fixed key
			/// to Get on each read and stores nothing.
			/// </summary>
			public static string Cooler_Master_MasterWatt
			{
				get
				{
					return ScriptLocalization.Get("Headline/Cooler Master MasterWatt");
				}
			}
		}
	}
}
