/*
 * Exposes translated interface text as static string properties, grouped into nested static
 * classes by the prefix of their term keys. Every property getter passes one fixed key, written as
 * prefix, slash, name, to the one-argument Get. That overload forwards to
 * LocalizationManager.GetTermTranslation with the manager's current right-to-left flag, a line
 * length of 0 and ignoreNumbers set to false. Nothing here stores a translated value or any other
 * state, so each read makes a new call. A caller that keeps a returned string keeps it as it was
 * at the moment of reading. The four Get overloads differ only in how many of the translation
 * arguments the caller supplies instead of the defaults.
 */
namespace I2.Loc
{
    public static partial class ScriptLocalization
    {
        /// <summary>
        /// Default lookup used by every property below. The right-to-left flag is read from
        /// LocalizationManager.IsRight2Left on each call rather than captured once, so a change to
        /// that flag affects the next read. 0 is passed for the line length and false for
        /// ignoreNumbers. Worked example: reading Bios.RAM calls Get("Bios/RAM"), which becomes
        /// GetTermTranslation("Bios/RAM", LocalizationManager.IsRight2Left, 0, false).
        /// </summary>
        public static string Get(string Term)
        {
            return LocalizationManager.GetTermTranslation(Term, LocalizationManager.IsRight2Left, 0, false);
        }
        /// <summary>
        /// Lets the caller force the right-to-left handling on or off instead of taking it from
        /// LocalizationManager.IsRight2Left. The last two arguments keep the same 0 and false as
        /// the one-argument overload. Get(t, LocalizationManager.IsRight2Left) therefore makes
        /// exactly the same GetTermTranslation call as Get(t).
        /// </summary>
        public static string Get(string Term, bool FixForRTL)
        {
            return LocalizationManager.GetTermTranslation(Term, FixForRTL, 0, false);
        }
        /// <summary>
        /// Adds a caller-chosen maxLineLengthForRTL while still leaving ignoreNumbers false.
        /// Passing 0 here makes the call identical to Get(Term, FixForRTL), because that overload
        /// forwards 0 in the same position. Any other value, negative ones included, is passed on
        /// without a range check.
        /// </summary>
        public static string Get(string Term, bool FixForRTL, int maxLineLengthForRTL)
        {
            return LocalizationManager.GetTermTranslation(Term, FixForRTL, maxLineLengthForRTL, false);
        }
        /// <summary>
        /// Full form, with every argument passed straight through. Each shorter overload is this
        /// call with fixed values filled in. For example, Get(t, f, 0, false) produces the same
        /// GetTermTranslation call as Get(t, f), and Get(t, LocalizationManager.IsRight2Left, 0,
        /// false) the same as Get(t).
        /// </summary>
        public static string Get(string Term, bool FixForRTL, int maxLineLengthForRTL, bool ignoreNumbers)
        {
            // No argument is checked or altered on the way through. A null or empty Term reaches
            // GetTermTranslation unchanged, and whatever it returns or throws reaches the caller
            // unchanged too.
            return LocalizationManager.GetTermTranslation(Term, FixForRTL, maxLineLengthForRTL, ignoreNumbers);
        }
        /// <summary>
        /// Holds the terms whose keys start with a digit-led prefix. The leading underscore in the
        /// class name is needed because a C# identifier cannot begin with a digit. The key strings
        /// keep the digit, so the underscore never reaches the lookup.
        /// </summary>
        public static class _3DMark
        {
            /// <summary>
            /// Shares its property name with the CPU property in the Bios class, but the key
            /// prefixes differ, so the two read separate terms. From outside, each must be reached
            /// through its own nested class name, and editing one key leaves the other untouched.
            /// </summary>
            public static string CPU
            {
                get
                {
                    // A getter with no backing field: the literal key is its only input. Two reads
                    // in a row make two calls to Get. They can return differently fixed text if
                    // LocalizationManager.IsRight2Left changed between them, since Get reads that
                    // flag on every call.
                    return ScriptLocalization.Get("3DMark/CPU");
                }
            }
            /// <summary>
            /// Here the text after the slash matches the property name exactly, CPU_SCORE to
            /// "3DMark/CPU_SCORE". That match is kept by hand only; a typo in the literal still
            /// compiles and simply asks for a different key.
            /// </summary>
            public static string CPU_SCORE
            {
                get
                {
                    return ScriptLocalization.Get("3DMark/CPU_SCORE");
                }
            }
            public static string CPU_TEST
            {
                get
                {
                    return ScriptLocalization.Get("3DMark/CPU_TEST");
                }
            }
            public static string DESCRIPTION
            {
                get
                {
                    return ScriptLocalization.Get("3DMark/DESCRIPTION");
                }
            }
            /// <summary>
            /// The _Colon suffix is part of the key itself, so FPS_Colon and Frame_Colon are terms
            /// of their own rather than a plain label with punctuation added. This code appends
            /// nothing to the returned string, so any colon or spacing the screen shows has to come
            /// from the translated text.
            /// </summary>
            public static string FPS_Colon
            {
                get
                {
                    return ScriptLocalization.Get("3DMark/FPS_Colon");
                }
            }
            public static string Frame_Colon
            {
                get
                {
                    return ScriptLocalization.Get("3DMark/Frame_Colon");
                }
            }
            public static string GPU
            {
                get
                {
                    return ScriptLocalization.Get("3DMark/GPU");
                }
            }
            public static string GRAPHICS_SCORE
            {
                get
                {
                    return ScriptLocalization.Get("3DMark/GRAPHICS_SCORE");
                }
            }
            /// <summary>
            /// The trailing digit belongs to the key literal and is not a parameter. The two test
            /// labels are reached only through their separate properties, and no index can pick
            /// between them. Adding a third would mean a new key and a new property.
            /// </summary>
            public static string GRAPHICS_TEST1
            {
                get
                {
                    return ScriptLocalization.Get("3DMark/GRAPHICS_TEST1");
                }
            }
            public static string GRAPHICS_TEST2
            {
                get
                {
                    return ScriptLocalization.Get("3DMark/GRAPHICS_TEST2");
                }
            }
            public static string GUI
            {
                get
                {
                    return ScriptLocalization.Get("3DMark/GUI");
                }
            }
            public static string HALL_OF_FAME
            {
                get
                {
                    return ScriptLocalization.Get("3DMark/HALL_OF_FAME");
                }
            }
            public static string RUN
            {
                get
                {
                    return ScriptLocalization.Get("3DMark/RUN");
                }
            }
            /// <summary>
            /// SYSTEM_INFO and SYSTEM_INFORMATION are two different literals, "3DMark/SYSTEM_INFO"
            /// and "3DMark/SYSTEM_INFORMATION". Each is looked up on its own, so swapping one for
            /// the other at a call site changes which term is read even if both currently show
            /// similar text.
            /// </summary>
            public static string SYSTEM_INFO
            {
                get
                {
                    return ScriptLocalization.Get("3DMark/SYSTEM_INFO");
                }
            }
            public static string SYSTEM_INFORMATION
            {
                get
                {
                    return ScriptLocalization.Get("3DMark/SYSTEM_INFORMATION");
                }
            }
            public static string TECH_GUIDE
            {
                get
                {
                    return ScriptLocalization.Get("3DMark/TECH_GUIDE");
                }
            }
            /// <summary>
            /// TIME and the Time_Colon property two entries below use keys that differ both in
            /// letter case and in suffix. Each literal is passed unchanged, so changing the case of
            /// either one changes the key that is looked up.
            /// </summary>
            public static string TIME
            {
                get
                {
                    return ScriptLocalization.Get("3DMark/TIME");
                }
            }
            public static string Time_Colon
            {
                get
                {
                    return ScriptLocalization.Get("3DMark/Time_Colon");
                }
            }
            public static string TIMESPY_NAME
            {
                get
                {
                    return ScriptLocalization.Get("3DMark/TIMESPY_NAME");
                }
            }
            /// <summary>
            /// A separate key from the name term just above it, not a composition of that term with
            /// anything. This code inserts no version value or other data into the result.
            /// </summary>
            public static string TIMESPY_NAME_VERSION
            {
                get
                {
                    return ScriptLocalization.Get("3DMark/TIMESPY_NAME_VERSION");
                }
            }
            public static string TIMESPY_TITLE
            {
                get
                {
                    return ScriptLocalization.Get("3DMark/TIMESPY_TITLE");
                }
            }
            /// <summary>
            /// Returns label text only; reading it starts no uninstall and has no side effect
            /// beyond the translation call.
            /// </summary>
            public static string UNINSTALL
            {
                get
                {
                    return ScriptLocalization.Get("3DMark/UNINSTALL");
                }
            }
        }
        /// <summary>
        /// Terms under the AddPrograms prefix. Like every nested class here it has no fields and no
        /// static constructor, only getters, so it needs no initialisation before its properties
        /// are read.
        /// </summary>
        public static class AddPrograms
        {
            public static string ADD_PROGRAMS
            {
                get
                {
                    return ScriptLocalization.Get("AddPrograms/ADD_PROGRAMS");
                }
            }
            public static string ALL_INSTALLED
            {
                get
                {
                    return ScriptLocalization.Get("AddPrograms/ALL_INSTALLED");
                }
            }
            public static string INSERT_USB
            {
                get
                {
                    return ScriptLocalization.Get("AddPrograms/INSERT_USB");
                }
            }
            /// <summary>
            /// Returns the same translated string on every read while the language and direction
            /// stay unchanged. Any progress count or animation must be added by the caller, since
            /// no formatting is done here. The same holds for REMOVING.
            /// </summary>
            public static string INSTALLING
            {
                get
                {
                    return ScriptLocalization.Get("AddPrograms/INSTALLING");
                }
            }
            /// <summary>
            /// NO and YES are separate keys read at the time of access. A prompt that shows both
            /// buttons therefore makes two independent translation calls, one per property.
            /// </summary>
            public static string NO
            {
                get
                {
                    return ScriptLocalization.Get("AddPrograms/NO");
                }
            }
            public static string NONE_INSTALLED
            {
                get
                {
                    return ScriptLocalization.Get("AddPrograms/NONE_INSTALLED");
                }
            }
            public static string REMOVE_PROGRAMS
            {
                get
                {
                    return ScriptLocalization.Get("AddPrograms/REMOVE_PROGRAMS");
                }
            }
            public static string REMOVING
            {
                get
                {
                    return ScriptLocalization.Get("AddPrograms/REMOVING");
                }
            }
            /// <summary>
            /// Label text only; reading it triggers no restart of anything, it just performs the
            /// lookup for "AddPrograms/RESTART".
            /// </summary>
            public static string RESTART
            {
                get
                {
                    return ScriptLocalization.Get("AddPrograms/RESTART");
                }
            }
            public static string YES
            {
                get
                {
                    return ScriptLocalization.Get("AddPrograms/YES");
                }
            }
        }
        /// <summary>
        /// The largest group in the class. Many settings come as a pair X and X_Help, for example
        /// "Bios/Base_Clock" and "Bios/Base_Clock_Help". The pairing exists only in the naming:
        /// nothing in this code links the two, so a caller that shows a setting and its help text
        /// reads two properties.
        /// </summary>
        public static class Bios
        {
            public static string Apply_Changes_And_Restart
            {
                get
                {
                    return ScriptLocalization.Get("Bios/Apply_Changes_And_Restart");
                }
            }
            /// <summary>
            /// Help counterpart of the entry above. It goes through the same default Get path, so
            /// long help text gets the default line length of 0. A caller that wants a different
            /// maxLineLengthForRTL has to call the four-argument Get with this key directly rather
            /// than use the property.
            /// </summary>
            public static string Apply_Changes_And_Restart_Help
            {
                get
                {
                    return ScriptLocalization.Get("Bios/Apply_Changes_And_Restart_Help");
                }
            }
            public static string ASUSBiosTitle
            {
                get
                {
                    return ScriptLocalization.Get("Bios/ASUSBiosTitle");
                }
            }
            public static string ASUSHardwareMonitor
            {
                get
                {
                    return ScriptLocalization.Get("Bios/ASUSHardwareMonitor");
                }
            }
            public static string Base_Clock
            {
                get
                {
                    return ScriptLocalization.Get("Bios/Base_Clock");
                }
            }
            public static string Base_Clock_Help
            {
                get
                {
                    return ScriptLocalization.Get("Bios/Base_Clock_Help");
                }
            }
            /// <summary>
            /// Several keys in this class, such as BLUE_SCREEN, CPU_HEAT and the _UNDER_VOLTAGE
            /// ones, are written all in upper case, while the settings keys are mixed case. Each
            /// literal is passed to the lookup unchanged, so the casing shown is the key exactly as
            /// requested.
            /// </summary>
            public static string BLUE_SCREEN
            {
                get
                {
                    return ScriptLocalization.Get("Bios/BLUE_SCREEN");
                }
            }
            public static string Boot_Device
            {
                get
                {
                    return ScriptLocalization.Get("Bios/Boot_Device");
                }
            }
            /// <summary>
            /// Qualified from outside as Bios.CPU. It reads "Bios/CPU", which is a different key
            /// from the CPU property in the digit-prefixed class above.
            /// </summary>
            public static string CPU
            {
                get
                {
                    return ScriptLocalization.Get("Bios/CPU");
                }
            }
            public static string CPU_Chipset
            {
                get
                {
                    return ScriptLocalization.Get("Bios/CPU_Chipset");
                }
            }
            public static string CPU_Chipset_Help
            {
                get
                {
                    return ScriptLocalization.Get("Bios/CPU_Chipset_Help");
                }
            }
            public static string CPU_HEAT
            {
                get
                {
                    return ScriptLocalization.Get("Bios/CPU_HEAT");
                }
            }
            /// <summary>
            /// Three CPU speed keys follow, ending in _CPU_OC, _Standalone and _SYSTEM, each with
            /// its own _Help partner. Choosing among them is up to the caller; this class offers no
            /// method that maps a mode to one of the keys.
            /// </summary>
            public static string CPU_Speed_CPU_OC
            {
                get
                {
                    return ScriptLocalization.Get("Bios/CPU_Speed_CPU_OC");
                }
            }
            public static string CPU_Speed_CPU_OC_Help
            {
                get
                {
                    return ScriptLocalization.Get("Bios/CPU_Speed_CPU_OC_Help");
                }
            }
            public static string CPU_Speed_Standalone
            {
                get
                {
                    return ScriptLocalization.Get("Bios/CPU_Speed_Standalone");
                }
            }
            public static string CPU_Speed_Standalone_Help
            {
                get
                {
                    return ScriptLocalization.Get("Bios/CPU_Speed_Standalone_Help");
                }
            }
            public static string CPU_Speed_SYSTEM
            {
                get
                {
                    return ScriptLocalization.Get("Bios/CPU_Speed_SYSTEM");
                }
            }
            public static string CPU_Speed_SYSTEM_Help
            {
                get
                {
                    return ScriptLocalization.Get("Bios/CPU_Speed_SYSTEM_Help");
                }
            }
            public static string CPU_Temp_Idle
            {
                get
                {
                    return ScriptLocalization.Get("Bios/CPU_Temp_Idle");
                }
            }
            public static string CPU_Temp_Idle_Help
            {
                get
                {
                    return ScriptLocalization.Get("Bios/CPU_Temp_Idle_Help");
                }
            }
            public static string CPU_UNDER_VOLTAGE
            {
                get
                {
                    return ScriptLocalization.Get("Bios/CPU_UNDER_VOLTAGE");
                }
            }
            /// <summary>
            /// Label key only. No date value is read, stored or formatted here.
            /// </summary>
            public static string Date
            {
                get
                {
                    return ScriptLocalization.Get("Bios/Date");
                }
            }
            public static string Date_Help
            {
                get
                {
                    return ScriptLocalization.Get("Bios/Date_Help");
                }
            }
            /// <summary>
            /// Discard_Changes_And_Restart and DiscardConfirm are separate terms. A confirmation
            /// flow that shows the menu entry and then the prompt reads both properties in turn.
            /// </summary>
            public static string Discard_Changes_And_Restart
            {
                get
                {
                    return ScriptLocalization.Get("Bios/Discard_Changes_And_Restart");
                }
            }
            public static string Discard_Changes_And_Restart_Help
            {
                get
                {
                    return ScriptLocalization.Get("Bios/Discard_Changes_And_Restart_Help");
                }
            }
            public static string DiscardConfirm
            {
                get
                {
                    return ScriptLocalization.Get("Bios/DiscardConfirm");
                }
            }
            /// <summary>
            /// Reading this only returns text, and nothing is reset by the getter. Its partner
            /// Factory_Reset_Help follows the usual X and X_Help naming, while the related prompt
            /// uses the separate ResetConfirm key.
            /// </summary>
            public static string Factory_Reset
            {
                get
                {
                    return ScriptLocalization.Get("Bios/Factory_Reset");
                }
            }
            public static string Factory_Reset_Help
            {
                get
                {
                    return ScriptLocalization.Get("Bios/Factory_Reset_Help");
                }
            }
            public static string GPU
            {
                get
                {
                    return ScriptLocalization.Get("Bios/GPU");
                }
            }
            public static string GPU_HEAT
            {
                get
                {
                    return ScriptLocalization.Get("Bios/GPU_HEAT");
                }
            }
            public static string GPU_Help
            {
                get
                {
                    return ScriptLocalization.Get("Bios/GPU_Help");
                }
            }
            public static string GPU_UNDER_VOLTAGE
            {
                get
                {
                    return ScriptLocalization.Get("Bios/GPU_UNDER_VOLTAGE");
                }
            }
            /// <summary>
            /// HoldXToEnterBios_New below is a second, independent key, not an override of this
            /// one. Both properties stay readable, and each returns whatever its own term yields.
            /// </summary>
            public static string HoldXToEnterBios
            {
                get
                {
                    return ScriptLocalization.Get("Bios/HoldXToEnterBios");
                }
            }
            public static string HoldXToEnterBios_New
            {
                get
                {
                    return ScriptLocalization.Get("Bios/HoldXToEnterBios_New");
                }
            }
            /// <summary>
            /// Reads the translated label for the "Bios/Language" key. It neither reports nor
            /// changes the active language, and it reads no setting apart from
            /// LocalizationManager.IsRight2Left inside Get.
            /// </summary>
            public static string Language
            {
                get
                {
                    return ScriptLocalization.Get("Bios/Language");
                }
            }
            public static string MSIInfo
            {
                get
                {
                    return ScriptLocalization.Get("Bios/MSIInfo");
                }
            }
            /// <summary>
            /// No_Boot_Device is mixed case, unlike the upper-case NO_CPU, NO_HARD_DISK,
            /// NO_KEYBOARD, NO_OS and NO_RAM that follow, and it is a different key from
            /// Boot_Device above. Callers must pick the exact property, since no lookup by hardware
            /// type exists here.
            /// </summary>
            public static string No_Boot_Device
            {
                get
                {
                    return ScriptLocalization.Get("Bios/No_Boot_Device");
                }
            }
            public static string NO_CPU
            {
                get
                {
                    return ScriptLocalization.Get("Bios/NO_CPU");
                }
            }
            public static string NO_HARD_DISK
            {
                get
                {
                    return ScriptLocalization.Get("Bios/NO_HARD_DISK");
                }
            }
            public static string NO_KEYBOARD
            {
                get
                {
                    return ScriptLocalization.Get("Bios/NO_KEYBOARD");
                }
            }
            public static string NO_OS
            {
                get
                {
                    return ScriptLocalization.Get("Bios/NO_OS");
                }
            }
            public static string NO_RAM
            {
                get
                {
                    return ScriptLocalization.Get("Bios/NO_RAM");
                }
            }
            /// <summary>
            /// RAM opens a run of RAM_ keys: Capacity, Channels, Speed in three variants and
            /// Voltage, most with a _Help partner. As elsewhere in this class, each pair is read as
            /// two separate terms.
            /// </summary>
            public static string RAM
            {
                get
                {
                    return ScriptLocalization.Get("Bios/RAM");
                }
            }
            public static string RAM_Capacity
            {
                get
                {
                    return ScriptLocalization.Get("Bios/RAM_Capacity");
                }
            }
            public static string RAM_Capacity_Help
            {
                get
                {
                    return ScriptLocalization.Get("Bios/RAM_Capacity_Help");
                }
            }
            public static string RAM_Channels
            {
                get
                {
                    return ScriptLocalization.Get("Bios/RAM_Channels");
                }
            }
            public static string RAM_Channels_Help
            {
                get
                {
                    return ScriptLocalization.Get("Bios/RAM_Channels_Help");
                }
            }
            /// <summary>
            /// RAM_OVER_SPEED and RAM_UNDER_VOLTAGE are upper-case terms like the other all-caps
            /// entries in this class. Their casing, like every key here, is sent to the lookup
            /// exactly as written.
            /// </summary>
            public static string RAM_OVER_SPEED
            {
                get
                {
                    return ScriptLocalization.Get("Bios/RAM_OVER_SPEED");
                }
            }
            public static string RAM_Speed
            {
                get
                {
                    return ScriptLocalization.Get("Bios/RAM_Speed");
                }
            }
            public static string RAM_Speed_RAM_OC
            {
                get
                {
                    return ScriptLocalization.Get("Bios/RAM_Speed_RAM_OC");
                }
            }
            public static string RAM_Speed_RAM_OC_Help
            {
                get
                {
                    return ScriptLocalization.Get("Bios/RAM_Speed_RAM_OC_Help");
                }
            }
            public static string RAM_Speed_Standalone
            {
                get
                {
                    return ScriptLocalization.Get("Bios/RAM_Speed_Standalone");
                }
            }
            public static string RAM_Speed_Standalone_Help
            {
                get
                {
                    return ScriptLocalization.Get("Bios/RAM_Speed_Standalone_Help");
                }
            }
            public static string RAM_Speed_SYSTEM
            {
                get
                {
                    return ScriptLocalization.Get("Bios/RAM_Speed_SYSTEM");
                }
            }
            public static string RAM_Speed_SYSTEM_Help
            {
                get
                {
                    return ScriptLocalization.Get("Bios/RAM_Speed_SYSTEM_Help");
                }
            }
            public static string RAM_UNDER_VOLTAGE
            {
                get
                {
                    return ScriptLocalization.Get("Bios/RAM_UNDER_VOLTAGE");
                }
            }
            /// <summary>
            /// RAM_Voltage and the plain Voltage property further down are distinct keys,
            /// "Bios/RAM_Voltage" and "Bios/Voltage". Each also has its own _Help term.
            /// </summary>
            public static string RAM_Voltage
            {
                get
                {
                    return ScriptLocalization.Get("Bios/RAM_Voltage");
                }
            }
            public static string RAM_Voltage_Help
            {
                get
                {
                    return ScriptLocalization.Get("Bios/RAM_Voltage_Help");
                }
            }
            /// <summary>
            /// Ratio and Ratio_Help form another setting-and-help pair that is linked only by name.
            /// </summary>
            public static string Ratio
            {
                get
                {
                    return ScriptLocalization.Get("Bios/Ratio");
                }
            }
            public static string Ratio_Help
            {
                get
                {
                    return ScriptLocalization.Get("Bios/Ratio_Help");
                }
            }
            /// <summary>
            /// ResetConfirm and RestartConfirm differ by two letters but are separate keys, so
            /// mixing them up at a call site still compiles and shows the wrong prompt.
            /// </summary>
            public static string ResetConfirm
            {
                get
                {
                    return ScriptLocalization.Get("Bios/ResetConfirm");
                }
            }
            public static string RestartConfirm
            {
                get
                {
                    return ScriptLocalization.Get("Bios/RestartConfirm");
                }
            }
            public static string Settings
            {
                get
                {
                    return ScriptLocalization.Get("Bios/Settings");
                }
            }
            /// <summary>
            /// The translated text is returned whole. If it contains placeholders, filling them in
            /// is left to the caller, because this code does no formatting or substitution.
            /// </summary>
            public static string STARTUP_MESSAGE
            {
                get
                {
                    return ScriptLocalization.Get("Bios/STARTUP_MESSAGE");
                }
            }
            public static string Storage
            {
                get
                {
                    return ScriptLocalization.Get("Bios/Storage");
                }
            }
            public static string Storage_Help
            {
                get
                {
                    return ScriptLocalization.Get("Bios/Storage_Help");
                }
            }
            /// <summary>
            /// Because this property is named System, inside the Bios class a simple reference to
            /// System resolves to this string property rather than the System namespace. Code added
            /// inside this class would need global::System to reach the framework types.
            /// </summary>
            public static string System
            {
                get
                {
                    return ScriptLocalization.Get("Bios/System");
                }
            }
            public static string Voltage
            {
                get
                {
                    return ScriptLocalization.Get("Bios/Voltage");
                }
            }
            public static string Voltage_Help
            {
                get
                {
                    return ScriptLocalization.Get("Bios/Voltage_Help");
                }
            }
            public static string WATTAGE
            {
                get
                {
                    return ScriptLocalization.Get("Bios/WATTAGE");
                }
            }
            /// <summary>
            /// XMP, XMPOff and XMPOn are three separate keys. A caller showing the on or off state
            /// picks the property itself, since no boolean parameter selects between them.
            /// </summary>
            public static string XMP
            {
                get
                {
                    return ScriptLocalization.Get("Bios/XMP");
                }
            }
            public static string XMP_Help
            {
                get
                {
                    return ScriptLocalization.Get("Bios/XMP_Help");
                }
            }
            public static string XMPOff
            {
                get
                {
                    return ScriptLocalization.Get("Bios/XMPOff");
                }
            }
            public static string XMPOn
            {
                get
                {
                    return ScriptLocalization.Get("Bios/XMPOn");
                }
            }
        }
        /// <summary>
        /// Two keys in this class, "Cables/Dark Grey" and "Cables/Light Grey", contain a space,
        /// which a C# property name cannot. Those properties use an underscore instead, and the key
        /// literal, not the property name, is what the lookup uses.
        /// </summary>
        public static class Cables
        {
            public static string Black
            {
                get
                {
                    return ScriptLocalization.Get("Cables/Black");
                }
            }
            public static string Blue
            {
                get
                {
                    return ScriptLocalization.Get("Cables/Blue");
                }
            }
            public static string Braided
            {
                get
                {
                    return ScriptLocalization.Get("Cables/Braided");
                }
            }
            /// <summary>
            /// Clear is a term key here, not a method: reading it returns text and clears nothing.
            /// The same applies to other verb-like or adjective names in this class, such as Loose,
            /// Tight and Rigid.
            /// </summary>
            public static string Clear
            {
                get
                {
                    return ScriptLocalization.Get("Cables/Clear");
                }
            }
            public static string Copper
            {
                get
                {
                    return ScriptLocalization.Get("Cables/Copper");
                }
            }
            public static string Cyan
            {
                get
                {
                    return ScriptLocalization.Get("Cables/Cyan");
                }
            }
            /// <summary>
            /// The property name has an underscore but the key "Cables/Dark Grey" has a space.
            /// Deriving keys from property names by reflection would produce "Cables/Dark_Grey", a
            /// different key from the one this getter requests.
            /// </summary>
            public static string Dark_Grey
            {
                get
                {
                    return ScriptLocalization.Get("Cables/Dark Grey");
                }
            }
            public static string Duo
            {
                get
                {
                    return ScriptLocalization.Get("Cables/Duo");
                }
            }
            public static string Flecked
            {
                get
                {
                    return ScriptLocalization.Get("Cables/Flecked");
                }
            }
            public static string Flexible
            {
                get
                {
                    return ScriptLocalization.Get("Cables/Flexible");
                }
            }
            public static string Green
            {
                get
                {
                    return ScriptLocalization.Get("Cables/Green");
                }
            }
            /// <summary>
            /// Same space-versus-underscore mapping as Dark_Grey: the property Light_Grey reads
            /// "Cables/Light Grey".
            /// </summary>
            public static string Light_Grey
            {
                get
                {
                    return ScriptLocalization.Get("Cables/Light Grey");
                }
            }
            public static string Lime
            {
                get
                {
                    return ScriptLocalization.Get("Cables/Lime");
                }
            }
            public static string Loose
            {
                get
                {
                    return ScriptLocalization.Get("Cables/Loose");
                }
            }
            public static string Nickel
            {
                get
                {
                    return ScriptLocalization.Get("Cables/Nickel");
                }
            }
            public static string Opaque
            {
                get
                {
                    return ScriptLocalization.Get("Cables/Opaque");
                }
            }
            public static string Orange
            {
                get
                {
                    return ScriptLocalization.Get("Cables/Orange");
                }
            }
            public static string Patterned
            {
                get
                {
                    return ScriptLocalization.Get("Cables/Patterned");
                }
            }
            public static string Pink
            {
                get
                {
                    return ScriptLocalization.Get("Cables/Pink");
                }
            }
            public static string Plain
            {
                get
                {
                    return ScriptLocalization.Get("Cables/Plain");
                }
            }
            public static string Plastic
            {
                get
                {
                    return ScriptLocalization.Get("Cables/Plastic");
                }
            }
            public static string Purple
            {
                get
                {
                    return ScriptLocalization.Get("Cables/Purple");
                }
            }
            public static string Rainbow
            {
                get
                {
                    return ScriptLocalization.Get("Cables/Rainbow");
                }
            }
            public static string Red
            {
                get
                {
                    return ScriptLocalization.Get("Cables/Red");
                }
            }
            public static string Ribbon
            {
                get
                {
                    return ScriptLocalization.Get("Cables/Ribbon");
                }
            }
            public static string Rigid
            {
                get
                {
                    return ScriptLocalization.Get("Cables/Rigid");
                }
            }
            public static string Sleeved
            {
                get
                {
                    return ScriptLocalization.Get("Cables/Sleeved");
                }
            }
            public static string Striped
            {
                get
                {
                    return ScriptLocalization.Get("Cables/Striped");
                }
            }
            public static string Tight
            {
                get
                {
                    return ScriptLocalization.Get("Cables/Tight");
                }
            }
            /// <summary>
            /// The key "Cables/UV" is passed as written, and no key in this file is upper- or
            /// lower-cased before the call.
            /// </summary>
            public static string UV
            {
                get
                {
                    return ScriptLocalization.Get("Cables/UV");
                }
            }
            public static string White
            {
                get
                {
                    return ScriptLocalization.Get("Cables/White");
                }
            }
            public static string Yellow
            {
                get
                {
                    return ScriptLocalization.Get("Cables/Yellow");
                }
            }
        }
        /// <summary>
        /// A nested class named Calendar. Inside ScriptLocalization a simple reference to Calendar
        /// finds this class before any imported type of the same name, so other code in the class
        /// would have to qualify such a type fully.
        /// </summary>
        public static class Calendar
        {
            public static string BACK_TO_OFFICE
            {
                get
                {
                    return ScriptLocalization.Get("Calendar/BACK_TO_OFFICE");
                }
            }
            public static string BANK_CHARGE
            {
                get
                {
                    return ScriptLocalization.Get("Calendar/BANK_CHARGE");
                }
            }
            public static string DELIVERY
            {
                get
                {
                    return ScriptLocalization.Get("Calendar/DELIVERY");
                }
            }
            public static string END_DAY
            {
                get
                {
                    return ScriptLocalization.Get("Calendar/END_DAY");
                }
            }
            public static string GO_TO_WORK
            {
                get
                {
                    return ScriptLocalization.Get("Calendar/GO_TO_WORK");
                }
            }
            public static string JOB_DELIVERY
            {
                get
                {
                    return ScriptLocalization.Get("Calendar/JOB_DELIVERY");
                }
            }
            public static string JOB_DUE
            {
                get
                {
                    return ScriptLocalization.Get("Calendar/JOB_DUE");
                }
            }
            /// <summary>
            /// Returned like any other translated string. This code neither parses the result nor
            /// applies it as a culture; any use of it as a locale setting happens in the caller.
            /// </summary>
            public static string LOCALE
            {
                get
                {
                    return ScriptLocalization.Get("Calendar/LOCALE");
                }
            }
            /// <summary>
            /// RENT and UTILITY, further down, are label terms only. No amounts are attached to or
            /// formatted into the result.
            /// </summary>
            public static string RENT
            {
                get
                {
                    return ScriptLocalization.Get("Calendar/RENT");
                }
            }
            /// <summary>
            /// Returns the label for "Calendar/SKIP_DAY" and performs no calendar action when read.
            /// </summary>
            public static string SKIP_DAY
            {
                get
                {
                    return ScriptLocalization.Get("Calendar/SKIP_DAY");
                }
            }
            public static string UTILITY
            {
                get
                {
                    return ScriptLocalization.Get("Calendar/UTILITY");
                }
            }
        }
        /// <summary>
        /// Keys under the CasePartName prefix. In this class every key after the slash is written
        /// exactly as the property name, with no spaces or underscores to map.
        /// </summary>
        public static class CasePartName
        {
            public static string BackPanel
            {
                get
                {
                    return ScriptLocalization.Get("CasePartName/BackPanel");
                }
            }
            public static string BayCover
            {
                get
                {
                    return ScriptLocalization.Get("CasePartName/BayCover");
                }
            }
            public static string BeautyPanel
            {
                get
                {
                    return ScriptLocalization.Get("CasePartName/BeautyPanel");
                }
            }
            public static string ControlPanel
            {
                get
                {
                    return ScriptLocalization.Get("CasePartName/ControlPanel");
                }
            }
            public static string DriveBay
            {
                get
                {
                    return ScriptLocalization.Get("CasePartName/DriveBay");
                }
            }
            public static string DustFilter
            {
                get
                {
                    return ScriptLocalization.Get("CasePartName/DustFilter");
                }
            }
            public static string FanCover
            {
                get
                {
                    return ScriptLocalization.Get("CasePartName/FanCover");
                }
            }
            public static string FanHub
            {
                get
                {
                    return ScriptLocalization.Get("CasePartName/FanHub");
                }
            }
            public static string FrontPanel
            {
                get
                {
                    return ScriptLocalization.Get("CasePartName/FrontPanel");
                }
            }
            public static string GPUSupport
            {
                get
                {
                    return ScriptLocalization.Get("CasePartName/GPUSupport");
                }
            }
            public static string Grid
            {
                get
                {
                    return ScriptLocalization.Get("CasePartName/Grid");
                }
            }
            public static string Handle
            {
                get
                {
                    return ScriptLocalization.Get("CasePartName/Handle");
                }
            }
            public static string Panel
            {
                get
                {
                    return ScriptLocalization.Get("CasePartName/Panel");
                }
            }
            /// <summary>
            /// PCICover and PCILock differ only in their last word. Each is read separately, so a
            /// part list that shows both makes two translation calls.
            /// </summary>
            public static string PCICover
            {
                get
                {
                    return ScriptLocalization.Get("CasePartName/PCICover");
                }
            }
            public static string PCILock
            {
                get
                {
                    return ScriptLocalization.Get("CasePartName/PCILock");
                }
            }
            public static string PSUCradle
            {
                get
                {
                    return ScriptLocalization.Get("CasePartName/PSUCradle");
                }
            }
            public static string PSUMount
            {
                get
                {
                    return ScriptLocalization.Get("CasePartName/PSUMount");
                }
            }
            public static string PSUShroud
            {
                get
                {
                    return ScriptLocalization.Get("CasePartName/PSUShroud");
                }
            }
            public static string SidePanel
            {
                get
                {
                    return ScriptLocalization.Get("CasePartName/SidePanel");
                }
            }
            public static string TopPanel
            {
                get
                {
                    return ScriptLocalization.Get("CasePartName/TopPanel");
                }
            }
        }
        /// <summary>
        /// Credit titles and names are numbered keys with the number fixed in each literal. Going
        /// through them in order means listing the properties one by one, since no indexed accessor
        /// exists in this class.
        /// </summary>
        public static class Credits
        {
            public static string NAMES_2
            {
                get
                {
                    return ScriptLocalization.Get("Credits/NAMES_2");
                }
            }
            public static string NAMES_3
            {
                get
                {
                    return ScriptLocalization.Get("Credits/NAMES_3");
                }
            }
            public static string NAMES_4
            {
                get
                {
                    return ScriptLocalization.Get("Credits/NAMES_4");
                }
            }
            public static string NAMES_5
            {
                get
                {
                    return ScriptLocalization.Get("Credits/NAMES_5");
                }
            }
            public static string NAMES_6
            {
                get
                {
                    return ScriptLocalization.Get("Credits/NAMES_6");
                }
            }
            public static string NAMES_7
            {
                get
                {
                    return ScriptLocalization.Get("Credits/NAMES_7");
                }
            }
            public static string NAMES_8
            {
                get
                {
                    return ScriptLocalization.Get("Credits/NAMES_8");
                }
            }
            /// <summary>
            /// TITLE_1 through TITLE_8 follow in sequence. Each title and name is read through its
            /// own property, and nothing here ties a title number to the names key with the same
            /// number.
            /// </summary>
            public static string TITLE_1
            {
                get
                {
                    return ScriptLocalization.Get("Credits/TITLE_1");
                }
            }
            public static string TITLE_2
            {
                get
                {
                    return ScriptLocalization.Get("Credits/TITLE_2");
                }
            }
            public static string TITLE_3
            {
                get
                {
                    return ScriptLocalization.Get("Credits/TITLE_3");
                }
            }
            public static string TITLE_4
            {
                get
                {
                    return ScriptLocalization.Get("Credits/TITLE_4");
                }
            }
            public static string TITLE_5
            {
                get
                {
                    return ScriptLocalization.Get("Credits/TITLE_5");
                }
            }
            public static string TITLE_6
            {
                get
                {
                    return ScriptLocalization.Get("Credits/TITLE_6");
                }
            }
            public static string TITLE_7
            {
                get
                {
                    return ScriptLocalization.Get("Credits/TITLE_7");
                }
            }
            public static string TITLE_8
            {
                get
                {
                    return ScriptLocalization.Get("Credits/TITLE_8");
                }
            }
        }
        public static partial class Email
        {
            /// <summary>
            /// The Email class is declared partial, and its properties follow the same pattern as
            /// every other group here. Many terms come in _SUBJECT and _BODY pairs, and there are
            /// single labels such as ACCEPT, PAY and DISCARD.
            /// </summary>
            public static string ACCEPT
            {
                get
                {
                    return ScriptLocalization.Get("Email/ACCEPT");
                }
            }
            /// <summary>
            /// Body and subject pairs like this one are separate keys, for example
            /// "Email/ACCOUNT_FREE_OVERDRAWN_BODY" and "Email/ACCOUNT_FREE_OVERDRAWN_SUBJECT". A
            /// message needs two reads, and any amounts or names in it must be substituted by the
            /// caller.
            /// </summary>
            public static string ACCOUNT_FREE_OVERDRAWN_BODY
            {
                get
                {
                    return ScriptLocalization.Get("Email/ACCOUNT_FREE_OVERDRAWN_BODY");
                }
            }
            public static string ACCOUNT_FREE_OVERDRAWN_SUBJECT
            {
                get
                {
                    return ScriptLocalization.Get("Email/ACCOUNT_FREE_OVERDRAWN_SUBJECT");
                }
            }
            public static string ACCOUNT_FROZEN_BODY
            {
                get
                {
                    return ScriptLocalization.Get("Email/ACCOUNT_FROZEN_BODY");
                }
            }
            public static string ACCOUNT_FROZEN_SUBJECT
            {
                get
                {
                    return ScriptLocalization.Get("Email/ACCOUNT_FROZEN_SUBJECT");
                }
            }
            public static string ACCOUNT_OVERDRAWN_BODY
            {
                get
                {
                    return ScriptLocalization.Get("Email/ACCOUNT_OVERDRAWN_BODY");
                }
            }
            public static string ACCOUNT_OVERDRAWN_SUBJECT
            {
                get
                {
                    return ScriptLocalization.Get("Email/ACCOUNT_OVERDRAWN_SUBJECT");
                }
            }
            public static string ACCOUNT_UNFROZEN_BODY
            {
                get
                {
                    return ScriptLocalization.Get("Email/ACCOUNT_UNFROZEN_BODY");
                }
            }
            public static string ACCOUNT_UNFROZEN_SUBJECT
            {
                get
                {
                    return ScriptLocalization.Get("Email/ACCOUNT_UNFROZEN_SUBJECT");
                }
            }
            public static string BONGLE_BODY
            {
                get
                {
                    return ScriptLocalization.Get("Email/BONGLE_BODY");
                }
            }
            public static string BONGLE_SUBJECT
            {
                get
                {
                    return ScriptLocalization.Get("Email/BONGLE_SUBJECT");
                }
            }
            /// <summary>
            /// BUDGET, CASH and LABOUR return label text only. The related figures are not part of
            /// this lookup and are not formatted here.
            /// </summary>
            public static string BUDGET
            {
                get
                {
                    return ScriptLocalization.Get("Email/BUDGET");
                }
            }
            /// <summary>
            /// CANT_ACCEPT and ACCEPT are separate keys. Choosing between them is up to the caller,
            /// since the getter takes no state into account.
            /// </summary>
            public static string CANT_ACCEPT
            {
                get
                {
                    return ScriptLocalization.Get("Email/CANT_ACCEPT");
                }
            }
            public static string CASH
            {
                get
                {
                    return ScriptLocalization.Get("Email/CASH");
                }
            }
            public static string COLLECT
            {
                get
                {
                    return ScriptLocalization.Get("Email/COLLECT");
                }
            }
            public static string DISCARD
            {
                get
                {
                    return ScriptLocalization.Get("Email/DISCARD");
                }
            }
            public static string ELECTRIC_FAIL_BODY
            {
                get
                {
                    return ScriptLocalization.Get("Email/ELECTRIC_FAIL_BODY");
                }
            }
            public static string ELECTRIC_FAIL_SUBJECT
            {
                get
                {
                    return ScriptLocalization.Get("Email/ELECTRIC_FAIL_SUBJECT");
                }
            }
            public static string ELECTRIC_TAKEN_BODY
            {
                get
                {
                    return ScriptLocalization.Get("Email/ELECTRIC_TAKEN_BODY");
                }
            }
            public static string ELECTRIC_TAKEN_SUBJECT
            {
                get
                {
                    return ScriptLocalization.Get("Email/ELECTRIC_TAKEN_SUBJECT");
                }
            }
            public static string ELECTRICITY_DUE_BODY
            {
                get
                {
                    return ScriptLocalization.Get("Email/ELECTRICITY_DUE_BODY");
                }
            }
            public static string ELECTRICITY_DUE_SUBJECT
            {
                get
                {
                    return ScriptLocalization.Get("Email/ELECTRICITY_DUE_SUBJECT");
                }
            }
            public static string ESPORTS_BODY
            {
                get
                {
                    return ScriptLocalization.Get("Email/ESPORTS_BODY");
                }
            }
            public static string ESPORTS_SUBJECT
            {
                get
                {
                    return ScriptLocalization.Get("Email/ESPORTS_SUBJECT");
                }
            }
            /// <summary>
            /// EXPIRED and IN_TRANSIT further down are status labels read like the others. Nothing
            /// in this code decides which status applies.
            /// </summary>
            public static string EXPIRED
            {
                get
                {
                    return ScriptLocalization.Get("Email/EXPIRED");
                }
            }
            /// <summary>
            /// The FROM_ keys give sender labels, each read separately. No sender identity is
            /// looked up here; only the term text for the fixed key is returned.
            /// </summary>
            public static string FROM_BANK
            {
                get
                {
                    return ScriptLocalization.Get("Email/FROM_BANK");
                }
            }
            public static string FROM_ELECTRICITY
            {
                get
                {
                    return ScriptLocalization.Get("Email/FROM_ELECTRICITY");
                }
            }
            public static string FROM_LANDLORD
            {
                get
                {
                    return ScriptLocalization.Get("Email/FROM_LANDLORD");
                }
            }
            public static string FROM_PCBS
            {
                get
                {
                    return ScriptLocalization.Get("Email/FROM_PCBS");
                }
            }
            public static string FROM_POST
            {
                get
                {
                    return ScriptLocalization.Get("Email/FROM_POST");
                }
            }
            public static string FROM_SHOP
            {
                get
                {
                    return ScriptLocalization.Get("Email/FROM_SHOP");
                }
            }
            public static string FROM_WELLWISHER
            {
                get
                {
                    return ScriptLocalization.Get("Email/FROM_WELLWISHER");
                }
            }
            /// <summary>
            /// GO_TO_WHITEBOARD and GO_TO_WORKBENCH return button or link text only. Reading them
            /// performs no navigation.
            /// </summary>
            public static string GO_TO_WHITEBOARD
            {
                get
                {
                    return ScriptLocalization.Get("Email/GO_TO_WHITEBOARD");
                }
            }
            public static string GO_TO_WORKBENCH
            {
                get
                {
                    return ScriptLocalization.Get("Email/GO_TO_WORKBENCH");
                }
            }
            public static string IN_TRANSIT
            {
                get
                {
                    return ScriptLocalization.Get("Email/IN_TRANSIT");
                }
            }
            public static string INBOX
            {
                get
                {
                    return ScriptLocalization.Get("Email/INBOX");
                }
            }
            public static string JOB_DETAILS
            {
                get
                {
                    return ScriptLocalization.Get("Email/JOB_DETAILS");
                }
            }
            public static string LABOUR
            {
                get
                {
                    return ScriptLocalization.Get("Email/LABOUR");
                }
            }
            public static string MISSED_DELIVERY_BODY
            {
                get
                {
                    return ScriptLocalization.Get("Email/MISSED_DELIVERY_BODY");
                }
            }
            public static string MISSED_DELIVERY_SUBJECT
            {
                get
                {
                    return ScriptLocalization.Get("Email/MISSED_DELIVERY_SUBJECT");
                }
            }
            /// <summary>
            /// NEW_LEVEL_BODY and the numbered NEW_LEVEL_BODY_1 to _3 are four independent keys.
            /// The digits are part of the literals, so a caller choosing one by number has to map
            /// the number to a property itself.
            /// </summary>
            public static string NEW_LEVEL_BODY
            {
                get
                {
                    return ScriptLocalization.Get("Email/NEW_LEVEL_BODY");
                }
            }
            public static string NEW_LEVEL_BODY_1
            {
                get
                {
                    return ScriptLocalization.Get("Email/NEW_LEVEL_BODY_1");
                }
            }
            public static string NEW_LEVEL_BODY_2
            {
                get
                {
                    return ScriptLocalization.Get("Email/NEW_LEVEL_BODY_2");
                }
            }
            public static string NEW_LEVEL_BODY_3
            {
                get
                {
                    return ScriptLocalization.Get("Email/NEW_LEVEL_BODY_3");
                }
            }
            public static string NEW_LEVEL_SUBJECT
            {
                get
                {
                    return ScriptLocalization.Get("Email/NEW_LEVEL_SUBJECT");
                }
            }
            /// <summary>
            /// The teaser is a separate term from the level subject and bodies, so a message that
            /// uses it reads one more property.
            /// </summary>
            public static string NEW_LEVEL_TEASER
            {
                get
                {
                    return ScriptLocalization.Get("Email/NEW_LEVEL_TEASER");
                }
            }
            public static string NEW_PARTS_BODY
            {
                get
                {
                    return ScriptLocalization.Get("Email/NEW_PARTS_BODY");
                }
            }
            public static string NEW_PARTS_SUBJECT
            {
                get
                {
                    return ScriptLocalization.Get("Email/NEW_PARTS_SUBJECT");
                }
            }
            /// <summary>
            /// An error-style label read like any other term. It does not check or report how much
            /// space is actually available.
            /// </summary>
            public static string NO_SPACE_FOR_POST_IT
            {
                get
                {
                    return ScriptLocalization.Get("Email/NO_SPACE_FOR_POST_IT");
                }
            }
            public static string NOTESAPP_BODY
            {
                get
                {
                    return ScriptLocalization.Get("Email/NOTESAPP_BODY");
                }
            }
            public static string NOTESAPP_SUBJECT
            {
                get
                {
                    return ScriptLocalization.Get("Email/NOTESAPP_SUBJECT");
                }
            }
            public static string PAY
            {
                get
                {
                    return ScriptLocalization.Get("Email/PAY");
                }
            }
            /// <summary>
            /// The key "Email/PC Stats" contains a space, so the property uses an underscore
            /// instead. This is the same mapping as the two grey cable colours, and the key, not
            /// the property name, decides the term.
            /// </summary>
            public static string PC_Stats
            {
                get
                {
                    return ScriptLocalization.Get("Email/PC Stats");
                }
            }
            /// <summary>
            /// PC_SUMMARY uses the key "Email/PC_SUMMARY" with an underscore, while PC_Stats above
            /// maps to a key with a space. The two property names look alike, but their keys follow
            /// different spellings.
            /// </summary>
            public static string PC_SUMMARY
            {
                get
                {
                    return ScriptLocalization.Get("Email/PC_SUMMARY");
                }
            }
        }
    }
}
