/*
 * Exposes localization terms as typed static properties, so callers write a member such as
 * ScriptLocalization.Headline.GPU_Overclocking instead of a raw key string. Each nested static
 * class groups the terms of one category, and every property passes a fixed "Category/Term"
 * literal to ScriptLocalization.Get and returns whatever Get yields. No value is cached here, so
 * the lookup runs again on every property read. ScriptLocalization, Headline and InWorldActions
 * are declared partial, so more properties for those categories can live in other source files of
 * the same assembly. HUD, HWInfo, Input and Inventory are not partial, so every member of those
 * four classes is declared here.
 */
namespace I2.Loc
{
	public static partial class ScriptLocalization
	{
		public static partial class Headline
		{
			/// <summary>
			/// Every property is expression-bodied, so Get runs on each read. A caller that stores
			/// the returned string keeps what Get gave at that moment and does not follow later
			/// changes in what Get would return.
			/// </summary>
			public static string Corsair_Dominator_Series_RAM => ScriptLocalization.Get("Headline/Corsair Dominator Series RAM");

			/// <summary>
			/// The property name is built from the term by replacing characters C# forbids in
			/// identifiers with underscores, while Get still receives the untouched key. For
			/// example, "CPU Overclocking" becomes CPU_Overclocking and the key stays "Headline/CPU
			/// Overclocking".
			/// </summary>
			public static string CPU_Overclocking => ScriptLocalization.Get("Headline/CPU Overclocking");

			public static string CRYORIG_Case_Fans => ScriptLocalization.Get("Headline/CRYORIG Case Fans");

			public static string Cryorig_R1_Series_Air_Cooling => ScriptLocalization.Get("Headline/Cryorig R1 Series Air Cooling");

			public static string Custom_Watercooling => ScriptLocalization.Get("Headline/Custom Watercooling");

			public static string JALNOVEX_DG_Series_Cases => ScriptLocalization.Get("Headline/JALNOVEX DG Series Cases");

			/// <summary>
			/// An apostrophe is also flattened to an underscore, so "PSU's" in the key becomes
			/// PSU_s in the name. To find the exact term, search for the string literal rather than
			/// the property name.
			/// </summary>
			public static string JALNOVEX_SuperNOVA_Series_PSU_s => ScriptLocalization.Get("Headline/JALNOVEX SuperNOVA Series PSU's");

			public static string Faster_Installation_Upgrade => ScriptLocalization.Get("Headline/Faster Installation Upgrade");

			public static string Flecked_Coolant => ScriptLocalization.Get("Headline/Flecked Coolant");

			public static string Fractal_Design_Define_R6_Series => ScriptLocalization.Get("Headline/Fractal Design Define R6 Series");

			public static string Fractal_Design_Meshify_C_Series => ScriptLocalization.Get("Headline/Fractal Design Meshify C Series");

			public static string Gigabyte_SELTEVIA_Series_Motherboards => ScriptLocalization.Get("Headline/Gigabyte SELTEVIA Series Motherboards");

			public static string Gigabyte_Designare_Motherboard => ScriptLocalization.Get("Headline/Gigabyte Designare Motherboard");

			public static string GPU_Overclocking => ScriptLocalization.Get("Headline/GPU Overclocking");

			public static string Intel_Basin_Falls_Skylake_X_Processors => ScriptLocalization.Get("Headline/Intel Basin Falls Skylake-X Processors");

			public static string Intel_Cascade_Lake_X_Processors => ScriptLocalization.Get("Headline/Intel Cascade Lake-X Processors");

			public static string Intel_Coffee_Lake_Processors => ScriptLocalization.Get("Headline/Intel Coffee Lake Processors");

			public static string Intel_Comet_Lake_Processors => ScriptLocalization.Get("Headline/Intel Comet Lake Processors");

			public static string Intel_Kaby_Lake_Processors => ScriptLocalization.Get("Headline/Intel Kaby Lake Processors");

			public static string Intel_Kaby_Lake_X_Processors => ScriptLocalization.Get("Headline/Intel Kaby Lake-X Processors");

			public static string Intel_Skylake_X_Processors => ScriptLocalization.Get("Headline/Intel Skylake-X Processors");

			public static string LED_RAM => ScriptLocalization.Get("Headline/LED RAM");

			/// <summary>
			/// The dot in "M.2" becomes an underscore, giving M_2_NVME_Drives, because a dot cannot
			/// appear inside a C# identifier.
			/// </summary>
			public static string M_2_NVME_Drives => ScriptLocalization.Get("Headline/M.2 NVME Drives");

			public static string Market_Tracking_Tool => ScriptLocalization.Get("Headline/Market Tracking Tool");

			public static string MSI_Limited_Edition_Cases => ScriptLocalization.Get("Headline/MSI Limited Edition Cases");

			public static string Multicolor_Cables => ScriptLocalization.Get("Headline/Multicolor Cables");

			public static string NVIDIA_GeForce_GTX_1060 => ScriptLocalization.Get("Headline/NVIDIA GeForce GTX 1060");

			public static string NVIDIA_GeForce_GTX_1070 => ScriptLocalization.Get("Headline/NVIDIA GeForce GTX 1070");

			public static string NVIDIA_GeForce_GTX_1070_Ti => ScriptLocalization.Get("Headline/NVIDIA GeForce GTX 1070 Ti");

			public static string NVIDIA_GeForce_GTX_1080 => ScriptLocalization.Get("Headline/NVIDIA GeForce GTX 1080");

			public static string NVIDIA_GeForce_GTX_1080_Ti => ScriptLocalization.Get("Headline/NVIDIA GeForce GTX 1080 Ti");

			public static string NVIDIA_GeForce_GTX_1660_Ti => ScriptLocalization.Get("Headline/NVIDIA GeForce GTX 1660 Ti");

			public static string NVIDIA_GeForce_GTX_SUPER_Series => ScriptLocalization.Get("Headline/NVIDIA GeForce GTX SUPER Series");

			public static string NVIDIA_GeForce_RTX_2060 => ScriptLocalization.Get("Headline/NVIDIA GeForce RTX 2060");

			public static string NVIDIA_GeForce_RTX_2070 => ScriptLocalization.Get("Headline/NVIDIA GeForce RTX 2070");

			public static string NVIDIA_GeForce_RTX_2080 => ScriptLocalization.Get("Headline/NVIDIA GeForce RTX 2080");

			public static string NVIDIA_GeForce_RTX_2080_Ti => ScriptLocalization.Get("Headline/NVIDIA GeForce RTX 2080 Ti");

			public static string NVIDIA_GeForce_RTX_3090 => ScriptLocalization.Get("Headline/NVIDIA GeForce RTX 3090");

			public static string NZXT_H440_Series_Cases => ScriptLocalization.Get("Headline/NZXT H440 Series Cases");

			public static string NZXT_Kraken_Series_Water_Cooling => ScriptLocalization.Get("Headline/NZXT Kraken Series Water Cooling");

			public static string NZXT_S340_Series_Cases => ScriptLocalization.Get("Headline/NZXT S340 Series Cases");

			public static string Opaque_Coolant => ScriptLocalization.Get("Headline/Opaque Coolant");

			public static string Open_Benchtable_Case => ScriptLocalization.Get("Headline/Open Benchtable Case");

			public static string PC_Bay_Auction_Site => ScriptLocalization.Get("Headline/PC Bay Auction Site");

			public static string Peripheral_Shop => ScriptLocalization.Get("Headline/Peripheral Shop");

			/// <summary>
			/// The hyphen in "Quick-Cable" becomes an underscore. A second term "Quick Cable Tool"
			/// would map to the same Quick_Cable_Tool name and would not compile as a duplicate
			/// member, so such a term needs a different property name.
			/// </summary>
			public static string Quick_Cable_Tool => ScriptLocalization.Get("Headline/Quick-Cable Tool");

			/// <summary>
			/// Follows the same hyphen-to-underscore rule as Quick_Cable_Tool above. Each tool has
			/// its own key, so the two can be translated separately.
			/// </summary>
			public static string Quick_Screw_Tool => ScriptLocalization.Get("Headline/Quick-Screw Tool");

			public static string Raijintek_Paean_Case => ScriptLocalization.Get("Headline/Raijintek Paean Case");

			public static string Rainbow_Cables => ScriptLocalization.Get("Headline/Rainbow Cables");

			public static string RGB_Case_Fans => ScriptLocalization.Get("Headline/RGB Case Fans");

			public static string RGB_RAM => ScriptLocalization.Get("Headline/RGB RAM");

			public static string RGB_Watercooling_Components => ScriptLocalization.Get("Headline/RGB Watercooling Components");

			public static string Rigid_Watercooling_Pipes => ScriptLocalization.Get("Headline/Rigid Watercooling Pipes");

			public static string Ryzen_2nd_Gen_Threadripper => ScriptLocalization.Get("Headline/Ryzen 2nd Gen Threadripper");

			public static string Ryzen_3rd_Gen_Threadripper => ScriptLocalization.Get("Headline/Ryzen 3rd Gen Threadripper");

			public static string Ryzen_6_and_8_Core_Processors => ScriptLocalization.Get("Headline/Ryzen 6 and 8 Core Processors");

			public static string Ryzen_Quad_Core_Processors => ScriptLocalization.Get("Headline/Ryzen Quad Core Processors");

			public static string Ryzen_Threadripper_1920X => ScriptLocalization.Get("Headline/Ryzen Threadripper 1920X");

			public static string Ryzen_Threadripper_1950X => ScriptLocalization.Get("Headline/Ryzen Threadripper 1950X");

			public static string Ryzen_Threadripper_Processors => ScriptLocalization.Get("Headline/Ryzen Threadripper Processors");

			public static string Seagate_BarraCuda_Series_HDD_s => ScriptLocalization.Get("Headline/Seagate BarraCuda Series HDD's");

			public static string Silverstone_Argon_Series => ScriptLocalization.Get("Headline/Silverstone Argon Series");

			public static string TRX40_Chipset_Motherboards => ScriptLocalization.Get("Headline/TRX40 Chipset Motherboards");

			/// <summary>
			/// The three coolant headlines (Flecked, Opaque and UV) are separate terms with
			/// separate keys. None is derived from another at run time.
			/// </summary>
			public static string UV_Coolant => ScriptLocalization.Get("Headline/UV Coolant");

			/// <summary>
			/// Inventory declares a property with the same name. That is legal because the two sit
			/// in different nested classes, and their keys differ by the "Headline/" versus
			/// "Inventory/" prefix, so each resolves to its own term.
			/// </summary>
			public static string Water_Cooling => ScriptLocalization.Get("Headline/Water Cooling");

			public static string X299_Chipset_Motherboards => ScriptLocalization.Get("Headline/X299 Chipset Motherboards");

			public static string X370_Chipset_Motherboards => ScriptLocalization.Get("Headline/X370 Chipset Motherboards");

			public static string X399_Chipset_Motherboards => ScriptLocalization.Get("Headline/X399 Chipset Motherboards");

			public static string X470_Chipset_Motherboards => ScriptLocalization.Get("Headline/X470 Chipset Motherboards");

			public static string X570_Chipset_Motherboards => ScriptLocalization.Get("Headline/X570 Chipset Motherboards");

			public static string Z270_Chipset_Motherboards => ScriptLocalization.Get("Headline/Z270 Chipset Motherboards");

			public static string Z370_Chipset_Motherboards => ScriptLocalization.Get("Headline/Z370 Chipset Motherboards");

			/// <summary>
			/// Headline is partial, so a new property name must be unique across every declaration
			/// of Headline, not only within this block.
			/// </summary>
			public static string Z390_Chipset_Motherboards => ScriptLocalization.Get("Headline/Z390 Chipset Motherboards");
		}

		/// <summary>
		/// Holds one term and is not partial, so a new HUD term has to be added here.
		/// </summary>
		public static class HUD
		{
			/// <summary>
			/// The term is already a valid identifier, so the property name repeats it exactly with
			/// no conversion.
			/// </summary>
			public static string LEVEL => ScriptLocalization.Get("HUD/LEVEL");
		}

		/// <summary>
		/// Labels for hardware information. The terms contain no spaces, so each property name
		/// matches its term text directly.
		/// </summary>
		public static class HWInfo
		{
			/// <summary>
			/// Because names match the keys exactly here, renaming a property does not change the
			/// key. Both the name and the literal must be edited together if the term itself
			/// changes.
			/// </summary>
			public static string CaseTemp => ScriptLocalization.Get("HWInfo/CaseTemp");

			public static string Clock => ScriptLocalization.Get("HWInfo/Clock");

			public static string Core => ScriptLocalization.Get("HWInfo/Core");

			public static string CPU => ScriptLocalization.Get("HWInfo/CPU");

			public static string Drives => ScriptLocalization.Get("HWInfo/Drives");

			public static string Frequency => ScriptLocalization.Get("HWInfo/Frequency");

			public static string GPU => ScriptLocalization.Get("HWInfo/GPU");

			public static string GPUTemp => ScriptLocalization.Get("HWInfo/GPUTemp");

			public static string MaxWattage => ScriptLocalization.Get("HWInfo/MaxWattage");

			public static string Memory => ScriptLocalization.Get("HWInfo/Memory");

			public static string MemoryClock => ScriptLocalization.Get("HWInfo/MemoryClock");

			public static string MemoryModules => ScriptLocalization.Get("HWInfo/MemoryModules");

			public static string Motherboard => ScriptLocalization.Get("HWInfo/Motherboard");

			public static string OperatingSystem => ScriptLocalization.Get("HWInfo/OperatingSystem");

			public static string PhysicalMemoryAvailable => ScriptLocalization.Get("HWInfo/PhysicalMemoryAvailable");

			public static string PhysicalMemoryLoad => ScriptLocalization.Get("HWInfo/PhysicalMemoryLoad");

			public static string PhysicalMemoryUsed => ScriptLocalization.Get("HWInfo/PhysicalMemoryUsed");

			public static string SensorStatus => ScriptLocalization.Get("HWInfo/SensorStatus");

			public static string Size => ScriptLocalization.Get("HWInfo/Size");

			public static string SystemSummary => ScriptLocalization.Get("HWInfo/SystemSummary");

			/// <summary>
			/// Inside HWInfo, the simple name Type binds to this property rather than to
			/// System.Type. Any code added to this class that needs the reflection type must write
			/// System.Type in full.
			/// </summary>
			public static string Type => ScriptLocalization.Get("HWInfo/Type");

			public static string VirtualMemoryCommited => ScriptLocalization.Get("HWInfo/VirtualMemoryCommited");

			public static string Wattage => ScriptLocalization.Get("HWInfo/Wattage");
		}

		/// <summary>
		/// Names for input actions, bindings and prompts. The class is not partial, so all Input
		/// terms are declared here.
		/// </summary>
		public static class Input
		{
			public static string Action => ScriptLocalization.Get("Input/Action");

			public static string Assembly_Mode => ScriptLocalization.Get("Input/Assembly Mode");

			public static string Back => ScriptLocalization.Get("Input/Back");

			public static string Cabling_Mode => ScriptLocalization.Get("Input/Cabling Mode");

			public static string Camera_Pan => ScriptLocalization.Get("Input/Camera Pan");

			public static string Camera_Rotate => ScriptLocalization.Get("Input/Camera Rotate");

			/// <summary>
			/// The two disconnect terms differ only by their platform suffix. This class does not
			/// choose between them, so the caller must read the matching one.
			/// </summary>
			public static string Controller_Disconnected_Ps4 => ScriptLocalization.Get("Input/Controller Disconnected Ps4");

			public static string Controller_Disconnected_Xbox => ScriptLocalization.Get("Input/Controller Disconnected Xbox");

			public static string Cursor_Down => ScriptLocalization.Get("Input/Cursor Down");

			public static string Cursor_Left => ScriptLocalization.Get("Input/Cursor Left");

			public static string Cursor_Right => ScriptLocalization.Get("Input/Cursor Right");

			public static string Cursor_Sensitivity => ScriptLocalization.Get("Input/Cursor Sensitivity");

			/// <summary>
			/// The key mixes a space and an underscore ("Cursor Sensitivity_Console"), yet both
			/// become underscores in the name. The property name alone cannot show which separator
			/// the key uses, so check the literal.
			/// </summary>
			public static string Cursor_Sensitivity_Console => ScriptLocalization.Get("Input/Cursor Sensitivity_Console");

			public static string Cursor_Up => ScriptLocalization.Get("Input/Cursor Up");

			public static string Cursor_X => ScriptLocalization.Get("Input/Cursor X");

			public static string Cursor_Y => ScriptLocalization.Get("Input/Cursor Y");

			public static string Decrease_Bios_Setting => ScriptLocalization.Get("Input/Decrease Bios Setting");

			public static string Disassembly_Mode => ScriptLocalization.Get("Input/Disassembly Mode");

			/// <summary>
			/// The underscore is already part of the key "Input/DLC_EndPhase", so here the name and
			/// the term are identical.
			/// </summary>
			public static string DLC_EndPhase => ScriptLocalization.Get("Input/DLC_EndPhase");

			public static string DLC_UsePhone => ScriptLocalization.Get("Input/DLC_UsePhone");

			public static string Enter_Bios => ScriptLocalization.Get("Input/Enter Bios");

			public static string Enter_Bios_Alt => ScriptLocalization.Get("Input/Enter Bios Alt");

			public static string Exit_Interaction => ScriptLocalization.Get("Input/Exit Interaction");

			public static string Exit_Mode => ScriptLocalization.Get("Input/Exit Mode");

			public static string HideUI => ScriptLocalization.Get("Input/HideUI");

			public static string Increase_Bios_Setting => ScriptLocalization.Get("Input/Increase Bios Setting");

			public static string Inventory => ScriptLocalization.Get("Input/Inventory");

			/// <summary>
			/// Left and Right are terms of their own, apart from Move_Left, Look_Left and the
			/// cursor directions. Each has a separate key and can carry different text.
			/// </summary>
			public static string Left => ScriptLocalization.Get("Input/Left");

			public static string LeftShoulder => ScriptLocalization.Get("Input/LeftShoulder");

			public static string LeftTrigger => ScriptLocalization.Get("Input/LeftTrigger");

			public static string Look_Down => ScriptLocalization.Get("Input/Look Down");

			public static string Look_Left => ScriptLocalization.Get("Input/Look Left");

			public static string Look_Right => ScriptLocalization.Get("Input/Look Right");

			public static string Look_Sensitivity => ScriptLocalization.Get("Input/Look Sensitivity");

			public static string Look_Up => ScriptLocalization.Get("Input/Look Up");

			public static string Look_X => ScriptLocalization.Get("Input/Look X");

			public static string Look_Y => ScriptLocalization.Get("Input/Look Y");

			public static string Menu => ScriptLocalization.Get("Input/Menu");

			/// <summary>
			/// Each modeless camera action has six terms: four directions plus an X and a Y axis.
			/// Rotate below repeats the same pattern.
			/// </summary>
			public static string Modeless_Camera_Pan_Down => ScriptLocalization.Get("Input/Modeless Camera Pan Down");

			public static string Modeless_Camera_Pan_Left => ScriptLocalization.Get("Input/Modeless Camera Pan Left");

			public static string Modeless_Camera_Pan_Right => ScriptLocalization.Get("Input/Modeless Camera Pan Right");

			public static string Modeless_Camera_Pan_Up => ScriptLocalization.Get("Input/Modeless Camera Pan Up");

			public static string Modeless_Camera_Pan_X => ScriptLocalization.Get("Input/Modeless Camera Pan X");

			public static string Modeless_Camera_Pan_Y => ScriptLocalization.Get("Input/Modeless Camera Pan Y");

			public static string Modeless_Camera_Rotate_Down => ScriptLocalization.Get("Input/Modeless Camera Rotate Down");

			public static string Modeless_Camera_Rotate_Left => ScriptLocalization.Get("Input/Modeless Camera Rotate Left");

			public static string Modeless_Camera_Rotate_Right => ScriptLocalization.Get("Input/Modeless Camera Rotate Right");

			public static string Modeless_Camera_Rotate_Up => ScriptLocalization.Get("Input/Modeless Camera Rotate Up");

			public static string Modeless_Camera_Rotate_X => ScriptLocalization.Get("Input/Modeless Camera Rotate X");

			public static string Modeless_Camera_Rotate_Y => ScriptLocalization.Get("Input/Modeless Camera Rotate Y");

			/// <summary>
			/// The name encodes an axis index and a sign. Axes 0 and 1 each have a Neg and a Pos
			/// term, four in all, and the wheel adds its own Neg and Pos pair.
			/// </summary>
			public static string MouseAxis0Neg => ScriptLocalization.Get("Input/MouseAxis0Neg");

			public static string MouseAxis0Pos => ScriptLocalization.Get("Input/MouseAxis0Pos");

			public static string MouseAxis1Neg => ScriptLocalization.Get("Input/MouseAxis1Neg");

			public static string MouseAxis1Pos => ScriptLocalization.Get("Input/MouseAxis1Pos");

			public static string MouseButton => ScriptLocalization.Get("Input/MouseButton");

			public static string MouseWheelNeg => ScriptLocalization.Get("Input/MouseWheelNeg");

			public static string MouseWheelPos => ScriptLocalization.Get("Input/MouseWheelPos");

			public static string Move_Back => ScriptLocalization.Get("Input/Move Back");

			public static string Move_Forwards => ScriptLocalization.Get("Input/Move Forwards");

			public static string Move_Left => ScriptLocalization.Get("Input/Move Left");

			public static string Move_Right => ScriptLocalization.Get("Input/Move Right");

			public static string Move_X => ScriptLocalization.Get("Input/Move X");

			public static string Move_Y => ScriptLocalization.Get("Input/Move Y");

			public static string PC_Power => ScriptLocalization.Get("Input/PC Power");

			public static string Piping_Mode => ScriptLocalization.Get("Input/Piping Mode");

			public static string PressNew => ScriptLocalization.Get("Input/PressNew");

			/// <summary>
			/// The title and body of the rebind prompt are separate terms, so each can be changed
			/// on its own.
			/// </summary>
			public static string Rebind_Body => ScriptLocalization.Get("Input/Rebind_Body");

			public static string Rebind_Title => ScriptLocalization.Get("Input/Rebind_Title");

			/// <summary>
			/// Pairs with the two disconnect terms above, using the same platform suffixes. The
			/// caller picks the suffix.
			/// </summary>
			public static string Reconnect_Controller_Ps4 => ScriptLocalization.Get("Input/Reconnect Controller Ps4");

			public static string Reconnect_Controller_Xbox => ScriptLocalization.Get("Input/Reconnect Controller Xbox");

			public static string Reset => ScriptLocalization.Get("Input/Reset");

			public static string Right => ScriptLocalization.Get("Input/Right");

			public static string RightShoulder => ScriptLocalization.Get("Input/RightShoulder");

			public static string RightTrigger => ScriptLocalization.Get("Input/RightTrigger");

			public static string Run => ScriptLocalization.Get("Input/Run");

			public static string Scroll => ScriptLocalization.Get("Input/Scroll");

			public static string Scroll_Down => ScriptLocalization.Get("Input/Scroll Down");

			public static string Scroll_Up => ScriptLocalization.Get("Input/Scroll Up");

			public static string Secondary_Action => ScriptLocalization.Get("Input/Secondary Action");

			public static string Start => ScriptLocalization.Get("Input/Start");

			public static string Toggle_Job_Status => ScriptLocalization.Get("Input/Toggle Job Status");

			/// <summary>
			/// Zoom, Zoom_In, Zoom_Out and Zoom_Sensitivity are four separate keys. None is built
			/// by adding text to another.
			/// </summary>
			public static string Zoom => ScriptLocalization.Get("Input/Zoom");

			public static string Zoom_In => ScriptLocalization.Get("Input/Zoom In");

			public static string Zoom_Out => ScriptLocalization.Get("Input/Zoom Out");

			public static string Zoom_Sensitivity => ScriptLocalization.Get("Input/Zoom Sensitivity");
		}

		/// <summary>
		/// Inventory messages and labels. The class is not partial, so every Inventory term is
		/// here.
		/// </summary>
		public static class Inventory
		{
			public static string Broken => ScriptLocalization.Get("Inventory/Broken");

			/// <summary>
			/// The capitalized form has its own key next to Broken. It comes from Get like any
			/// other text instead of being produced by changing a string's case in code.
			/// </summary>
			public static string Broken_FirstLetterUppercase => ScriptLocalization.Get("Inventory/Broken_FirstLetterUppercase");

			public static string Cant_Use => ScriptLocalization.Get("Inventory/Cant_Use");

			public static string Case_Parts => ScriptLocalization.Get("Inventory/Case_Parts");

			public static string Condition => ScriptLocalization.Get("Inventory/Condition");

			public static string Fits_this_PC => ScriptLocalization.Get("Inventory/Fits_this_PC");

			public static string ForAnotherJob => ScriptLocalization.Get("Inventory/ForAnotherJob");

			public static string Incompatible => ScriptLocalization.Get("Inventory/Incompatible");

			public static string Incompatible_ChipSets => ScriptLocalization.Get("Inventory/Incompatible_ChipSets");

			public static string Incompatible_Memory => ScriptLocalization.Get("Inventory/Incompatible_Memory");

			/// <summary>
			/// One Incompatible term exists for each reason, with extra variants for memory and
			/// socket. Choosing which reason to show is left to the caller.
			/// </summary>
			public static string Incompatible_Memory_ManufacturerSizeSpeed => ScriptLocalization.Get("Inventory/Incompatible_Memory_ManufacturerSizeSpeed");

			public static string Incompatible_Size => ScriptLocalization.Get("Inventory/Incompatible_Size");

			public static string Incompatible_Socket => ScriptLocalization.Get("Inventory/Incompatible_Socket");

			public static string Incompatible_Socket_2_Options => ScriptLocalization.Get("Inventory/Incompatible_Socket_2_Options");

			public static string Incompatible_Socket_Fan => ScriptLocalization.Get("Inventory/Incompatible_Socket_Fan");

			public static string Incompatible_VRAM => ScriptLocalization.Get("Inventory/Incompatible_VRAM");

			/// <summary>
			/// C# forbids a member with the same name as its enclosing type. Identifiers are
			/// case-sensitive, so INVENTORY compiles inside Inventory, while a property spelled
			/// Inventory would not.
			/// </summary>
			public static string INVENTORY => ScriptLocalization.Get("Inventory/INVENTORY");

			public static string Manifest => ScriptLocalization.Get("Inventory/Manifest");

			public static string MoreInfo => ScriptLocalization.Get("Inventory/MoreInfo");

			public static string MultiGPU_Not_Supported => ScriptLocalization.Get("Inventory/MultiGPU_Not_Supported");

			public static string MustDropItem => ScriptLocalization.Get("Inventory/MustDropItem");

			public static string New_FirstLetterUppercase => ScriptLocalization.Get("Inventory/New_FirstLetterUppercase");

			public static string No_Items => ScriptLocalization.Get("Inventory/No_Items");

			public static string No_Items_Fit => ScriptLocalization.Get("Inventory/No_Items_Fit");

			public static string No_Items_Search => ScriptLocalization.Get("Inventory/No_Items_Search");

			public static string No_Motherboard_Support_Crossfire => ScriptLocalization.Get("Inventory/No_Motherboard_Support_Crossfire");

			public static string No_Motherboard_Support_SLI => ScriptLocalization.Get("Inventory/No_Motherboard_Support_SLI");

			public static string No_Slot => ScriptLocalization.Get("Inventory/No_Slot");

			public static string No_Space_For_Heatsink => ScriptLocalization.Get("Inventory/No_Space_For_Heatsink");

			public static string No_Water_Cooling => ScriptLocalization.Get("Inventory/No_Water_Cooling");

			public static string NotCustomersPart => ScriptLocalization.Get("Inventory/NotCustomersPart");

			public static string Parts => ScriptLocalization.Get("Inventory/Parts");

			public static string PERIPHERALS_TAB => ScriptLocalization.Get("Inventory/PERIPHERALS_TAB");

			public static string Property_Of => ScriptLocalization.Get("Inventory/Property_Of");

			public static string PSU_Wont_Fit => ScriptLocalization.Get("Inventory/PSU_Wont_Fit");

			public static string Search => ScriptLocalization.Get("Inventory/Search");

			public static string Sell => ScriptLocalization.Get("Inventory/Sell");

			/// <summary>
			/// Title and body of the sell prompt are separate keys, like the rebind pair in Input.
			/// </summary>
			public static string SellBody => ScriptLocalization.Get("Inventory/SellBody");

			public static string SellTitle => ScriptLocalization.Get("Inventory/SellTitle");

			public static string Too_Large => ScriptLocalization.Get("Inventory/Too_Large");

			public static string Used => ScriptLocalization.Get("Inventory/Used");

			public static string Used_FirstLetterUppercase => ScriptLocalization.Get("Inventory/Used_FirstLetterUppercase");

			/// <summary>
			/// The key contains a space ("Inventory/Water Cooling"), which the name turns into an
			/// underscore. Its prefix keeps it apart from Headline.Water_Cooling.
			/// </summary>
			public static string Water_Cooling => ScriptLocalization.Get("Inventory/Water Cooling");

			public static string WontFit => ScriptLocalization.Get("Inventory/WontFit");

			public static string WrongCase => ScriptLocalization.Get("Inventory/WrongCase");
		}

		public static partial class InWorldActions
		{
			/// <summary>
			/// The terms are upper-case words joined by underscores and are already valid
			/// identifiers, so each property name equals the part of its key after
			/// "InWorldActions/".
			/// </summary>
			public static string APPLY_THERMAL_PASTE => ScriptLocalization.Get("InWorldActions/APPLY_THERMAL_PASTE");

			public static string BENCH_EMPTY => ScriptLocalization.Get("InWorldActions/BENCH_EMPTY");

			public static string BEND_PIPE => ScriptLocalization.Get("InWorldActions/BEND_PIPE");

			public static string BUILD_FURNITURE => ScriptLocalization.Get("InWorldActions/BUILD_FURNITURE");

			public static string CALENDAR => ScriptLocalization.Get("InWorldActions/CALENDAR");

			/// <summary>
			/// The CANT_ terms are separate keys, not text built from BUILD_FURNITURE or any other
			/// term.
			/// </summary>
			public static string CANT_BUILD_FURNITURE => ScriptLocalization.Get("InWorldActions/CANT_BUILD_FURNITURE");

			public static string CANT_RENAME_COMPANY => ScriptLocalization.Get("InWorldActions/CANT_RENAME_COMPANY");
		}
	}
}
