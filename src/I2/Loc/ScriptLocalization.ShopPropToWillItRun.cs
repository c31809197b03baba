/*
 * Exposes localized text as static string properties grouped into nested classes. Each property
 * passes a fixed "Group/Term" key to ScriptLocalization.Get and returns whatever that call yields.
 * In every key, the part before the slash equals the name of the nested class holding the
 * property, and the part after it copies the property name with its exact casing, so
 * ShopProp.Price reads "ShopProp/Price". Nothing is cached, so each read is a fresh Get call and a
 * caller reading the same term in a loop pays for a lookup each time. The nested classes share no
 * state here and need no call order among themselves.
 */
namespace I2.Loc
{
    public static partial class ScriptLocalization
    {
        public static partial class ShopProp
        {
            /// <summary>
            /// This is an expression-bodied getter, so the body runs on every access rather than
            /// once when the type loads, and the result reflects whatever Get returns at the moment
            /// of the read. The key is a string literal, not something derived from the property
            /// name. Renaming the property leaves the key unchanged, while editing the literal
            /// changes which term is looked up, with no compiler check that such a term exists.
            /// </summary>
            public static string Gigabytes_Second_Unit => ScriptLocalization.Get("ShopProp/Gigabytes_Second_Unit");
            /// <summary>
            /// Each unit label is a term of its own. Gigabytes_Unit and Gigabytes_Second_Unit send
            /// different literals, so they are looked up and translated independently even though
            /// one name contains the other; the same holds for Terabytes_Unit, Length_Unit,
            /// Voltage_Unit and Wattage_Unit further down.
            /// </summary>
            public static string Gigabytes_Unit => ScriptLocalization.Get("ShopProp/Gigabytes_Unit");
            /// <summary>
            /// Members are sorted alphabetically without regard to case, which is why the Gigabytes
            /// entries come before the GPU entries and HDD_Size comes before Height. The order has
            /// no effect at run time, but keeping it makes a term easy to find and an accidental
            /// duplicate easy to spot.
            /// </summary>
            public static string GPU_CoreFreq => ScriptLocalization.Get("ShopProp/GPU_CoreFreq");
            public static string GPU_Length => ScriptLocalization.Get("ShopProp/GPU_Length");
            public static string GPU_MemFreq => ScriptLocalization.Get("ShopProp/GPU_MemFreq");
            public static string GPU_Power => ScriptLocalization.Get("ShopProp/GPU_Power");
            public static string GPU_SlotSize => ScriptLocalization.Get("ShopProp/GPU_SlotSize");
            public static string GPU_VRAM => ScriptLocalization.Get("ShopProp/GPU_VRAM");
            /// <summary>
            /// Upper-case names such as GPUTUNER, MARKET, PCBAY and WATERSHOP sit among mixed-case
            /// ones. The key repeats the name's casing character for character, so GPUTUNER sends
            /// "ShopProp/GPUTUNER"; changing the case of only the identifier or only the literal
            /// breaks that one-to-one match between name and key.
            /// </summary>
            public static string GPUTUNER => ScriptLocalization.Get("ShopProp/GPUTUNER");
            public static string HDD_Size => ScriptLocalization.Get("ShopProp/HDD_Size");
            public static string HDD_Speed => ScriptLocalization.Get("ShopProp/HDD_Speed");
            public static string HDD_Speed_Unit => ScriptLocalization.Get("ShopProp/HDD_Speed_Unit");
            public static string Height => ScriptLocalization.Get("ShopProp/Height");
            public static string HWINFO => ScriptLocalization.Get("ShopProp/HWINFO");
            public static string InstallSpeedUpgrade => ScriptLocalization.Get("ShopProp/InstallSpeedUpgrade");
            public static string InternalAutoConnect => ScriptLocalization.Get("ShopProp/InternalAutoConnect");
            public static string Length => ScriptLocalization.Get("ShopProp/Length");
            public static string Length_Unit => ScriptLocalization.Get("ShopProp/Length_Unit");
            public static string Lighting => ScriptLocalization.Get("ShopProp/Lighting");
            /// <summary>
            /// This property and Lighting on the line above are distinct members only because C#
            /// identifiers are case-sensitive. Their literals also differ only in case, so which
            /// text each returns is decided by how Get matches keys, not by anything in this class.
            /// Renaming either to match the other would be a compile error.
            /// </summary>
            public static string LIGHTING => ScriptLocalization.Get("ShopProp/LIGHTING");
            public static string Manufacturer => ScriptLocalization.Get("ShopProp/Manufacturer");
            public static string MARKET => ScriptLocalization.Get("ShopProp/MARKET");
            /// <summary>
            /// Max and Min are bare terms, separate from the compound Max_ entries that follow.
            /// Max_GPU_Length, for example, is one key of its own and is not assembled from Max
            /// plus GPU_Length, so translating Max does not change the text of any compound entry.
            /// </summary>
            public static string Max => ScriptLocalization.Get("ShopProp/Max");
            public static string Max_CPU_Fan_Height => ScriptLocalization.Get("ShopProp/Max_CPU_Fan_Height");
            public static string Max_GPU_Length => ScriptLocalization.Get("ShopProp/Max_GPU_Length");
            public static string Max_PSU_Length => ScriptLocalization.Get("ShopProp/Max_PSU_Length");
            public static string Max_Radiator_Fans => ScriptLocalization.Get("ShopProp/Max_Radiator_Fans");
            public static string Max_RAM_Speed => ScriptLocalization.Get("ShopProp/Max_RAM_Speed");
            public static string MB_Size => ScriptLocalization.Get("ShopProp/MB_Size");
            public static string MB_Socket => ScriptLocalization.Get("ShopProp/MB_Socket");
            public static string Min => ScriptLocalization.Get("ShopProp/Min");
            public static string MultiGPU => ScriptLocalization.Get("ShopProp/MultiGPU");
            public static string N_A => ScriptLocalization.Get("ShopProp/N_A");
            public static string OCCT => ScriptLocalization.Get("ShopProp/OCCT");
            public static string PCBAY => ScriptLocalization.Get("ShopProp/PCBAY");
            public static string PERIPHERALSHOP => ScriptLocalization.Get("ShopProp/PERIPHERALSHOP");
            public static string Price => ScriptLocalization.Get("ShopProp/Price");
            public static string PSU_Length => ScriptLocalization.Get("ShopProp/PSU_Length");
            /// <summary>
            /// The three PSU_TYPE_ terms share a prefix but are independent keys. Nothing here
            /// enumerates them at run time, so adding another kind means adding both a property and
            /// a matching term in the localization source.
            /// </summary>
            public static string PSU_TYPE_MODULAR => ScriptLocalization.Get("ShopProp/PSU_TYPE_MODULAR");
            public static string PSU_TYPE_NON => ScriptLocalization.Get("ShopProp/PSU_TYPE_NON");
            public static string PSU_TYPE_SEMI => ScriptLocalization.Get("ShopProp/PSU_TYPE_SEMI");
            public static string PSUSize => ScriptLocalization.Get("ShopProp/PSUSize");
            public static string QuickCable => ScriptLocalization.Get("ShopProp/QuickCable");
            public static string RAM_Freq => ScriptLocalization.Get("ShopProp/RAM_Freq");
            public static string RAM_Info => ScriptLocalization.Get("ShopProp/RAM_Info");
            public static string RAM_Size => ScriptLocalization.Get("ShopProp/RAM_Size");
            public static string RAM_Type => ScriptLocalization.Get("ShopProp/RAM_Type");
            public static string RANK => ScriptLocalization.Get("ShopProp/RANK");
            public static string ScrewUpgrade => ScriptLocalization.Get("ShopProp/ScrewUpgrade");
            public static string Size => ScriptLocalization.Get("ShopProp/Size");
            public static string SLI => ScriptLocalization.Get("ShopProp/SLI");
            public static string SSD_Speed => ScriptLocalization.Get("ShopProp/SSD_Speed");
            public static string Terabytes_Unit => ScriptLocalization.Get("ShopProp/Terabytes_Unit");
            public static string ThermalPaste => ScriptLocalization.Get("ShopProp/ThermalPaste");
            public static string Type => ScriptLocalization.Get("ShopProp/Type");
            public static string Upgrade => ScriptLocalization.Get("ShopProp/Upgrade");
            /// <summary>
            /// USBDrive, USBDrive2 and USBDrive3 are three unrelated keys. The digit is a literal
            /// part of each string rather than an index, and nothing in this class maps a number to
            /// one of them, so a caller wanting "drive n" must do its own mapping.
            /// </summary>
            public static string USBDrive => ScriptLocalization.Get("ShopProp/USBDrive");
            public static string USBDrive2 => ScriptLocalization.Get("ShopProp/USBDrive2");
            public static string USBDrive3 => ScriptLocalization.Get("ShopProp/USBDrive3");
            public static string Use => ScriptLocalization.Get("ShopProp/Use");
            public static string Vacuum => ScriptLocalization.Get("ShopProp/Vacuum");
            public static string Voltage_Unit => ScriptLocalization.Get("ShopProp/Voltage_Unit");
            public static string WATERSHOP => ScriptLocalization.Get("ShopProp/WATERSHOP");
            public static string Wattage => ScriptLocalization.Get("ShopProp/Wattage");
            public static string Wattage_Unit => ScriptLocalization.Get("ShopProp/Wattage_Unit");
            /// <summary>
            /// Although it shares a name with the WillItRun class below, this term's key starts
            /// with "ShopProp/". It belongs to the ShopProp group and is looked up independently of
            /// every "WillItRun/" key, so editing one group's entries never alters this text.
            /// </summary>
            public static string WILL_IT_RUN => ScriptLocalization.Get("ShopProp/WILL_IT_RUN");
        }

        /// <summary>
        /// Storage, Tutorial, VirusScan and WallpaperApp are declared without partial, so each must
        /// keep all its members in this one declaration, and a second declaration of any of them
        /// would fail to compile. ShopProp and WillItRun are partial, so the compiler merges them
        /// with any other partial declaration of the same name.
        /// </summary>
        public static class Storage
        {
            public static string InStorage => ScriptLocalization.Get("Storage/InStorage");
            public static string Nothing => ScriptLocalization.Get("Storage/Nothing");
            /// <summary>
            /// Nothing and NothingInstalled send distinct literals even though one name begins with
            /// the other. Each therefore needs its own entry in the term source; adding text for
            /// one gives the other nothing.
            /// </summary>
            public static string NothingInstalled => ScriptLocalization.Get("Storage/NothingInstalled");
        }

        public static class Tutorial
        {
            /// <summary>
            /// Many steps here come as a body term and a heading term with a _TITLE suffix, such as
            /// ACCEPT_JOB and ACCEPT_JOB_TITLE. The two are separate lookups, so showing a full
            /// step costs two Get calls, and each half can be translated without touching the
            /// other.
            /// </summary>
            public static string ACCEPT_JOB => ScriptLocalization.Get("Tutorial/ACCEPT_JOB");
            public static string ACCEPT_JOB_TITLE => ScriptLocalization.Get("Tutorial/ACCEPT_JOB_TITLE");
            public static string ACCEPT_WILL_IT_RUN => ScriptLocalization.Get("Tutorial/ACCEPT_WILL_IT_RUN");
            public static string ACCEPT_WILL_IT_RUN_TITLE => ScriptLocalization.Get("Tutorial/ACCEPT_WILL_IT_RUN_TITLE");
            public static string BUILD_ACCEPT => ScriptLocalization.Get("Tutorial/BUILD_ACCEPT");
            public static string BUILD_ACCEPT_TITLE => ScriptLocalization.Get("Tutorial/BUILD_ACCEPT_TITLE");
            public static string BUILD_ASSIGN => ScriptLocalization.Get("Tutorial/BUILD_ASSIGN");
            public static string BUILD_ASSIGN_TITLE => ScriptLocalization.Get("Tutorial/BUILD_ASSIGN_TITLE");
            public static string BUY_COMPONENTS => ScriptLocalization.Get("Tutorial/BUY_COMPONENTS");
            public static string BUY_COMPONENTS_TITLE => ScriptLocalization.Get("Tutorial/BUY_COMPONENTS_TITLE");
            public static string CHRISTMAS_POPUP => ScriptLocalization.Get("Tutorial/CHRISTMAS_POPUP");
            public static string CHRISTMAS_POPUP_TITLE => ScriptLocalization.Get("Tutorial/CHRISTMAS_POPUP_TITLE");
            public static string CLEAN => ScriptLocalization.Get("Tutorial/CLEAN");
            /// <summary>
            /// There is no CLEAN_2_TITLE. The only title term with the CLEAN prefix is CLEAN_TITLE,
            /// so the CLEAN group is three keys: CLEAN, CLEAN_2 and CLEAN_TITLE. The same body,
            /// second-page and single-title shape recurs for FREEBUILD_INTRO, PARTS_ARRIVED,
            /// PC_ARRIVED, PLUG_IN, POWER_ON and RETURN_PC.
            /// </summary>
            public static string CLEAN_2 => ScriptLocalization.Get("Tutorial/CLEAN_2");
            public static string CLEAN_TITLE => ScriptLocalization.Get("Tutorial/CLEAN_TITLE");
            public static string COLLECT_REWARD => ScriptLocalization.Get("Tutorial/COLLECT_REWARD");
            public static string COLLECT_REWARD_TITLE => ScriptLocalization.Get("Tutorial/COLLECT_REWARD_TITLE");
            public static string CPU_OVERCLOCK_JOB_START => ScriptLocalization.Get("Tutorial/CPU_OVERCLOCK_JOB_START");
            public static string CPU_OVERCLOCK_JOB_START_TITLE => ScriptLocalization.Get("Tutorial/CPU_OVERCLOCK_JOB_START_TITLE");
            public static string CPU_OVERCLOCKING => ScriptLocalization.Get("Tutorial/CPU_OVERCLOCKING");
            public static string CPU_OVERCLOCKING_TITLE => ScriptLocalization.Get("Tutorial/CPU_OVERCLOCKING_TITLE");
            public static string CWC_EDIT_MODE => ScriptLocalization.Get("Tutorial/CWC_EDIT_MODE");
            public static string CWC_EDIT_MODE_TITLE => ScriptLocalization.Get("Tutorial/CWC_EDIT_MODE_TITLE");
            public static string CWC_INVENTORY => ScriptLocalization.Get("Tutorial/CWC_INVENTORY");
            public static string CWC_INVENTORY_TITLE => ScriptLocalization.Get("Tutorial/CWC_INVENTORY_TITLE");
            public static string CWC_RIGID_TUBING => ScriptLocalization.Get("Tutorial/CWC_RIGID_TUBING");
            public static string CWC_RIGID_TUBING_TITLE => ScriptLocalization.Get("Tutorial/CWC_RIGID_TUBING_TITLE");
            public static string CWC_UNLOCK => ScriptLocalization.Get("Tutorial/CWC_UNLOCK");
            public static string CWC_UNLOCK_TITLE => ScriptLocalization.Get("Tutorial/CWC_UNLOCK_TITLE");
            public static string DECORATIONS_POPUP => ScriptLocalization.Get("Tutorial/DECORATIONS_POPUP");
            public static string DECORATIONS_POPUP_TITLE => ScriptLocalization.Get("Tutorial/DECORATIONS_POPUP_TITLE");
            public static string DIAGNOSTIC_ACCEPT => ScriptLocalization.Get("Tutorial/DIAGNOSTIC_ACCEPT");
            public static string DIAGNOSTIC_ACCEPT_TITLE => ScriptLocalization.Get("Tutorial/DIAGNOSTIC_ACCEPT_TITLE");
            public static string DIAGNOSTIC_STATE => ScriptLocalization.Get("Tutorial/DIAGNOSTIC_STATE");
            public static string DIAGNOSTIC_STATE_TITLE => ScriptLocalization.Get("Tutorial/DIAGNOSTIC_STATE_TITLE");
            public static string END_DAY => ScriptLocalization.Get("Tutorial/END_DAY");
            /// <summary>
            /// Sorting puts END_DAY_CHECK and its title between END_DAY and END_DAY_TITLE. A body
            /// and its title are therefore not always adjacent, so pair them by name rather than by
            /// position when adding or removing steps.
            /// </summary>
            public static string END_DAY_CHECK => ScriptLocalization.Get("Tutorial/END_DAY_CHECK");
            public static string END_DAY_CHECK_TITLE => ScriptLocalization.Get("Tutorial/END_DAY_CHECK_TITLE");
            public static string END_DAY_TITLE => ScriptLocalization.Get("Tutorial/END_DAY_TITLE");
            public static string FIRST_AUCTION => ScriptLocalization.Get("Tutorial/FIRST_AUCTION");
            public static string FIRST_AUCTION_COMPLETE => ScriptLocalization.Get("Tutorial/FIRST_AUCTION_COMPLETE");
            public static string FIRST_AUCTION_COMPLETE_TITLE => ScriptLocalization.Get("Tutorial/FIRST_AUCTION_COMPLETE_TITLE");
            public static string FIRST_AUCTION_TITLE => ScriptLocalization.Get("Tutorial/FIRST_AUCTION_TITLE");
            public static string FREEBUILD_INTRO => ScriptLocalization.Get("Tutorial/FREEBUILD_INTRO");
            public static string FREEBUILD_INTRO_2 => ScriptLocalization.Get("Tutorial/FREEBUILD_INTRO_2");
            public static string FREEBUILD_INTRO_TITLE => ScriptLocalization.Get("Tutorial/FREEBUILD_INTRO_TITLE");
            /// <summary>
            /// GOT_IT has no _TITLE partner and no numbered page, unlike the step entries around
            /// it. It is a single standalone key.
            /// </summary>
            public static string GOT_IT => ScriptLocalization.Get("Tutorial/GOT_IT");
            public static string GPU_OVERCLOCK_JOB_START => ScriptLocalization.Get("Tutorial/GPU_OVERCLOCK_JOB_START");
            public static string GPU_OVERCLOCK_JOB_START_TITLE => ScriptLocalization.Get("Tutorial/GPU_OVERCLOCK_JOB_START_TITLE");
            public static string GPU_OVERCLOCKING => ScriptLocalization.Get("Tutorial/GPU_OVERCLOCKING");
            public static string GPU_OVERCLOCKING_TITLE => ScriptLocalization.Get("Tutorial/GPU_OVERCLOCKING_TITLE");
            public static string HIDDEN_TASKS => ScriptLocalization.Get("Tutorial/HIDDEN_TASKS");
            public static string HIDDEN_TASKS_TITLE => ScriptLocalization.Get("Tutorial/HIDDEN_TASKS_TITLE");
            /// <summary>
            /// The INSERT_USB prefix covers five keys: a base body, its second page, its title, and
            /// a variant with its own body and title. Because sorting places INSERT_USB_TITLE last,
            /// the base title is separated from its body by three lines.
            /// </summary>
            public static string INSERT_USB => ScriptLocalization.Get("Tutorial/INSERT_USB");
            public static string INSERT_USB_2 => ScriptLocalization.Get("Tutorial/INSERT_USB_2");
            public static string INSERT_USB_OCCT => ScriptLocalization.Get("Tutorial/INSERT_USB_OCCT");
            public static string INSERT_USB_OCCT_TITLE => ScriptLocalization.Get("Tutorial/INSERT_USB_OCCT_TITLE");
            public static string INSERT_USB_TITLE => ScriptLocalization.Get("Tutorial/INSERT_USB_TITLE");
            public static string INSTALL_VIRUS_SCAN => ScriptLocalization.Get("Tutorial/INSTALL_VIRUS_SCAN");
            public static string INSTALL_VIRUS_SCAN_TITLE => ScriptLocalization.Get("Tutorial/INSTALL_VIRUS_SCAN_TITLE");
            public static string INTRO => ScriptLocalization.Get("Tutorial/INTRO");
            public static string INTRO_TITLE => ScriptLocalization.Get("Tutorial/INTRO_TITLE");
            public static string JOB_COMPLETE => ScriptLocalization.Get("Tutorial/JOB_COMPLETE");
            public static string JOB_COMPLETE_TITLE => ScriptLocalization.Get("Tutorial/JOB_COMPLETE_TITLE");
            public static string MARKET_APP => ScriptLocalization.Get("Tutorial/MARKET_APP");
            public static string MARKET_APP_TITLE => ScriptLocalization.Get("Tutorial/MARKET_APP_TITLE");
            public static string PARTS_ARRIVED => ScriptLocalization.Get("Tutorial/PARTS_ARRIVED");
            public static string PARTS_ARRIVED_2 => ScriptLocalization.Get("Tutorial/PARTS_ARRIVED_2");
            public static string PARTS_ARRIVED_TITLE => ScriptLocalization.Get("Tutorial/PARTS_ARRIVED_TITLE");
            public static string PC_ARRIVED => ScriptLocalization.Get("Tutorial/PC_ARRIVED");
            public static string PC_ARRIVED_2 => ScriptLocalization.Get("Tutorial/PC_ARRIVED_2");
            public static string PC_ARRIVED_TITLE => ScriptLocalization.Get("Tutorial/PC_ARRIVED_TITLE");
            public static string PC_BAY_OPEN => ScriptLocalization.Get("Tutorial/PC_BAY_OPEN");
            public static string PC_BAY_OPEN_TITLE => ScriptLocalization.Get("Tutorial/PC_BAY_OPEN_TITLE");
            public static string PC_BAY_UNLOCK => ScriptLocalization.Get("Tutorial/PC_BAY_UNLOCK");
            public static string PC_BAY_UNLOCK_TITLE => ScriptLocalization.Get("Tutorial/PC_BAY_UNLOCK_TITLE");
            public static string PERIPHERALS_INVENTORY => ScriptLocalization.Get("Tutorial/PERIPHERALS_INVENTORY");
            public static string PERIPHERALS_INVENTORY_TITLE => ScriptLocalization.Get("Tutorial/PERIPHERALS_INVENTORY_TITLE");
            public static string PERIPHERALS_UNLOCK => ScriptLocalization.Get("Tutorial/PERIPHERALS_UNLOCK");
            public static string PERIPHERALS_UNLOCK_TITLE => ScriptLocalization.Get("Tutorial/PERIPHERALS_UNLOCK_TITLE");
            public static string PLUG_IN => ScriptLocalization.Get("Tutorial/PLUG_IN");
            public static string PLUG_IN_2 => ScriptLocalization.Get("Tutorial/PLUG_IN_2");
            public static string PLUG_IN_TITLE => ScriptLocalization.Get("Tutorial/PLUG_IN_TITLE");
            public static string POWER_ON => ScriptLocalization.Get("Tutorial/POWER_ON");
            public static string POWER_ON_2 => ScriptLocalization.Get("Tutorial/POWER_ON_2");
            public static string POWER_ON_TITLE => ScriptLocalization.Get("Tutorial/POWER_ON_TITLE");
            public static string RAZER_LOGIN_POPUP => ScriptLocalization.Get("Tutorial/RAZER_LOGIN_POPUP");
            public static string RAZER_LOGIN_POPUP_TITLE => ScriptLocalization.Get("Tutorial/RAZER_LOGIN_POPUP_TITLE");
            /// <summary>
            /// The promo button and the four PROMO_TEXT entries, numbered 1 to 4, have no _TITLE
            /// keys. In this prefix group only the LOGIN_POPUP entry has a title partner, so the
            /// numbered texts and the button are looked up without any heading term.
            /// </summary>
            public static string RAZER_PROMO_BUTTON => ScriptLocalization.Get("Tutorial/RAZER_PROMO_BUTTON");
            public static string RAZER_PROMO_TEXT_1 => ScriptLocalization.Get("Tutorial/RAZER_PROMO_TEXT_1");
            public static string RAZER_PROMO_TEXT_2 => ScriptLocalization.Get("Tutorial/RAZER_PROMO_TEXT_2");
            public static string RAZER_PROMO_TEXT_3 => ScriptLocalization.Get("Tutorial/RAZER_PROMO_TEXT_3");
            public static string RAZER_PROMO_TEXT_4 => ScriptLocalization.Get("Tutorial/RAZER_PROMO_TEXT_4");
            public static string REPLACE_PC_PARTS => ScriptLocalization.Get("Tutorial/REPLACE_PC_PARTS");
            public static string REPLACE_PC_PARTS_TITLE => ScriptLocalization.Get("Tutorial/REPLACE_PC_PARTS_TITLE");
            public static string RETURN_PC => ScriptLocalization.Get("Tutorial/RETURN_PC");
            public static string RETURN_PC_2 => ScriptLocalization.Get("Tutorial/RETURN_PC_2");
            public static string RETURN_PC_TITLE => ScriptLocalization.Get("Tutorial/RETURN_PC_TITLE");
            public static string REVIEWS => ScriptLocalization.Get("Tutorial/REVIEWS");
            public static string REVIEWS_TITLE => ScriptLocalization.Get("Tutorial/REVIEWS_TITLE");
            /// <summary>
            /// There is one _TITLE key for the four DURATION_CONTROL body variants, which differ
            /// only by suffix: 1H, 3H, HALF_PROGRESS and NO_PROGRESS. Nothing here chooses among
            /// them; the caller decides which property to read.
            /// </summary>
            public static string STEAM_DURATION_CONTROL_1H => ScriptLocalization.Get("Tutorial/STEAM_DURATION_CONTROL_1H");
            public static string STEAM_DURATION_CONTROL_3H => ScriptLocalization.Get("Tutorial/STEAM_DURATION_CONTROL_3H");
            public static string STEAM_DURATION_CONTROL_HALF_PROGRESS => ScriptLocalization.Get("Tutorial/STEAM_DURATION_CONTROL_HALF_PROGRESS");
            public static string STEAM_DURATION_CONTROL_NO_PROGRESS => ScriptLocalization.Get("Tutorial/STEAM_DURATION_CONTROL_NO_PROGRESS");
            public static string STEAM_DURATION_CONTROL_TITLE => ScriptLocalization.Get("Tutorial/STEAM_DURATION_CONTROL_TITLE");
            public static string TIME_DELIVERY => ScriptLocalization.Get("Tutorial/TIME_DELIVERY");
            public static string TIME_DELIVERY_TITLE => ScriptLocalization.Get("Tutorial/TIME_DELIVERY_TITLE");
            public static string WORKSHOPS_INGAME_TIP => ScriptLocalization.Get("Tutorial/WORKSHOPS_INGAME_TIP");
            public static string WORKSHOPS_INGAME_TIP_TITLE => ScriptLocalization.Get("Tutorial/WORKSHOPS_INGAME_TIP_TITLE");
        }

        /// <summary>
        /// Four message variants, CLEAN, DIRTY, IN_PROGRESS and STANDARD, each have a _TITLE and a
        /// _BODY term. Only DIRTY and STANDARD add a _BUTTON term, giving ten keys in all.
        /// CLEAN_TITLE also exists under Tutorial, but the two properties live in different nested
        /// classes and their literals carry different prefixes, so they never clash.
        /// </summary>
        public static class VirusScan
        {
            public static string CLEAN_BODY => ScriptLocalization.Get("VirusScan/CLEAN_BODY");
            public static string CLEAN_TITLE => ScriptLocalization.Get("VirusScan/CLEAN_TITLE");
            public static string DIRTY_BODY => ScriptLocalization.Get("VirusScan/DIRTY_BODY");
            public static string DIRTY_BUTTON => ScriptLocalization.Get("VirusScan/DIRTY_BUTTON");
            public static string DIRTY_TITLE => ScriptLocalization.Get("VirusScan/DIRTY_TITLE");
            public static string IN_PROGRESS_BODY => ScriptLocalization.Get("VirusScan/IN_PROGRESS_BODY");
            public static string IN_PROGRESS_TITLE => ScriptLocalization.Get("VirusScan/IN_PROGRESS_TITLE");
            public static string STANDARD_BODY => ScriptLocalization.Get("VirusScan/STANDARD_BODY");
            public static string STANDARD_BUTTON => ScriptLocalization.Get("VirusScan/STANDARD_BUTTON");
            public static string STANDARD_TITLE => ScriptLocalization.Get("VirusScan/STANDARD_TITLE");
        }

        /// <summary>
        /// The property names here already carry a WP_ prefix, and each key keeps it after the
        /// group name, as in "WallpaperApp/WP_TITLE". Dropping WP_ from a literal while leaving the
        /// name would silently point the property at a different term.
        /// </summary>
        public static class WallpaperApp
        {
            public static string WP_ASPECT_PRESERVE => ScriptLocalization.Get("WallpaperApp/WP_ASPECT_PRESERVE");
            public static string WP_CANCEL => ScriptLocalization.Get("WallpaperApp/WP_CANCEL");
            public static string WP_CHANGES_WARNING => ScriptLocalization.Get("WallpaperApp/WP_CHANGES_WARNING");
            public static string WP_DESCRIPTION => ScriptLocalization.Get("WallpaperApp/WP_DESCRIPTION");
            public static string WP_ENTER_TEXT => ScriptLocalization.Get("WallpaperApp/WP_ENTER_TEXT");
            public static string WP_FRIENDS_ONLY => ScriptLocalization.Get("WallpaperApp/WP_FRIENDS_ONLY");
            public static string WP_OPEN_WORKSHOP => ScriptLocalization.Get("WallpaperApp/WP_OPEN_WORKSHOP");
            public static string WP_PRIVATE => ScriptLocalization.Get("WallpaperApp/WP_PRIVATE");
            public static string WP_PUBLIC => ScriptLocalization.Get("WallpaperApp/WP_PUBLIC");
            public static string WP_SAVE_AND_UPLOAD => ScriptLocalization.Get("WallpaperApp/WP_SAVE_AND_UPLOAD");
            public static string WP_SELECT_WALLPAPER => ScriptLocalization.Get("WallpaperApp/WP_SELECT_WALLPAPER");
            /// <summary>
            /// WP_TAB_CUSTOM, WP_TAB_DEFAULT and WP_TAB_WORKSHOP are linked only by their common
            /// prefix. Each is a separate key with its own entry, and this class holds no list or
            /// index that ties them together.
            /// </summary>
            public static string WP_TAB_CUSTOM => ScriptLocalization.Get("WallpaperApp/WP_TAB_CUSTOM");
            public static string WP_TAB_DEFAULT => ScriptLocalization.Get("WallpaperApp/WP_TAB_DEFAULT");
            public static string WP_TAB_WORKSHOP => ScriptLocalization.Get("WallpaperApp/WP_TAB_WORKSHOP");
            public static string WP_TITLE => ScriptLocalization.Get("WallpaperApp/WP_TITLE");
            public static string WP_UPLOAD_WORKSHOP => ScriptLocalization.Get("WallpaperApp/WP_UPLOAD_WORKSHOP");
            public static string WP_UPLOADING => ScriptLocalization.Get("WallpaperApp/WP_UPLOADING");
            public static string WP_VISIBILITY => ScriptLocalization.Get("WallpaperApp/WP_VISIBILITY");
        }

        public static partial class WillItRun
        {
            /// <summary>
            /// Unlike the other groups, every name here except CPU is lower case with underscores,
            /// and each literal copies that spelling exactly. The class therefore mixes lower-case
            /// keys with the upper-case "WillItRun/CPU". As elsewhere, it is the literal, not the
            /// identifier, that decides the key.
            /// </summary>
            public static string adobe_photoshop => ScriptLocalization.Get("WillItRun/adobe_photoshop");
            public static string adobe_premiere => ScriptLocalization.Get("WillItRun/adobe_premiere");
            public static string battlefield => ScriptLocalization.Get("WillItRun/battlefield");
            public static string civ_six => ScriptLocalization.Get("WillItRun/civ_six");
            public static string counter_strike => ScriptLocalization.Get("WillItRun/counter_strike");
            /// <summary>
            /// CPU sits between counter_strike and deadstick because the list is sorted without
            /// regard to case. It is the only upper-case key in this group.
            /// </summary>
            public static string CPU => ScriptLocalization.Get("WillItRun/CPU");
            public static string deadstick => ScriptLocalization.Get("WillItRun/deadstick");
            public static string deerhuntingsim => ScriptLocalization.Get("WillItRun/deerhuntingsim");
            public static string doom => ScriptLocalization.Get("WillItRun/doom");
            /// <summary>
            /// Because WillItRun is partial, the compiler merges these members with any other
            /// partial declaration of WillItRun inside ScriptLocalization in this namespace.
            /// Repeating a property name across such declarations would be a compile error.
            /// </summary>
            public static string dota2 => ScriptLocalization.Get("WillItRun/dota2");
        }
    }
}
