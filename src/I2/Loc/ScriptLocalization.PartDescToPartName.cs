/*
 * Exposes localized part descriptions and part names as static string properties. None of them
 * computes text: each hands a fixed key to ScriptLocalization.Get and returns whatever that call
 * gives back. Every key has the shape 'Category/Identifier', where the category is the nested
 * class (PartDesc or PartName) and the identifier is the property name. For example,
 * ScriptLocalization.PartDesc.WC_PIPE_RIGID_RED reads the term 'PartDesc/WC_PIPE_RIGID_RED'.
 * Nothing is stored here, so property reads need no particular order and share no state.
 */
namespace I2.Loc
{
    public static partial class ScriptLocalization
    {
        public static partial class PartDesc
        {
            /// <summary>
            /// The getter is expression-bodied, so each read calls Get again and nothing is cached.
            /// A caller that keeps the returned string holds the text from that read, while reading
            /// the property again picks up whatever Get returns then. The literal must stay equal
            /// to 'PartDesc/' plus the property name; editing only one side makes the property
            /// fetch a different term than its name says.
            /// </summary>
            public static string RAZER_HEADSET_8 => ScriptLocalization.Get("PartDesc/RAZER_HEADSET_8");

            /// <summary>
            /// Keyboard entries are sorted as text, not by number, which is why KEYBOARD_1 is
            /// followed by KEYBOARD_10, 11 and 12 before KEYBOARD_2. Declaration order has no
            /// runtime effect, so keeping the text order only helps spot gaps. A second property
            /// with the same name would not compile.
            /// </summary>
            public static string RAZER_KEYBOARD_1 => ScriptLocalization.Get("PartDesc/RAZER_KEYBOARD_1");

            /// <summary>
            /// Worked example of the key shape: RAZER_KEYBOARD_10 yields
            /// 'PartDesc/RAZER_KEYBOARD_10'. The trailing number is just characters in the
            /// identifier and is never parsed or used as an index anywhere in this code.
            /// </summary>
            public static string RAZER_KEYBOARD_10 => ScriptLocalization.Get("PartDesc/RAZER_KEYBOARD_10");

            public static string RAZER_KEYBOARD_11 => ScriptLocalization.Get("PartDesc/RAZER_KEYBOARD_11");

            public static string RAZER_KEYBOARD_12 => ScriptLocalization.Get("PartDesc/RAZER_KEYBOARD_12");

            public static string RAZER_KEYBOARD_2 => ScriptLocalization.Get("PartDesc/RAZER_KEYBOARD_2");

            public static string RAZER_KEYBOARD_3 => ScriptLocalization.Get("PartDesc/RAZER_KEYBOARD_3");

            public static string RAZER_KEYBOARD_4 => ScriptLocalization.Get("PartDesc/RAZER_KEYBOARD_4");

            public static string RAZER_KEYBOARD_7 => ScriptLocalization.Get("PartDesc/RAZER_KEYBOARD_7");

            public static string RAZER_KEYBOARD_8 => ScriptLocalization.Get("PartDesc/RAZER_KEYBOARD_8");

            public static string RAZER_KEYBOARD_9 => ScriptLocalization.Get("PartDesc/RAZER_KEYBOARD_9");

            /// <summary>
            /// The mouse entries repeat the same pattern, one getter per term. RAZER_MOUSE_2 and
            /// RAZER_MOUSE_12 map to two unrelated keys, not to positions in a list, so no entry
            /// can be reached by computing its number.
            /// </summary>
            public static string RAZER_MOUSE_1 => ScriptLocalization.Get("PartDesc/RAZER_MOUSE_1");

            public static string RAZER_MOUSE_10 => ScriptLocalization.Get("PartDesc/RAZER_MOUSE_10");

            public static string RAZER_MOUSE_11 => ScriptLocalization.Get("PartDesc/RAZER_MOUSE_11");

            public static string RAZER_MOUSE_12 => ScriptLocalization.Get("PartDesc/RAZER_MOUSE_12");

            public static string RAZER_MOUSE_2 => ScriptLocalization.Get("PartDesc/RAZER_MOUSE_2");

            public static string RAZER_MOUSE_3 => ScriptLocalization.Get("PartDesc/RAZER_MOUSE_3");

            public static string RAZER_MOUSE_4 => ScriptLocalization.Get("PartDesc/RAZER_MOUSE_4");

            public static string RAZER_MOUSE_5 => ScriptLocalization.Get("PartDesc/RAZER_MOUSE_5");

            public static string RAZER_MOUSE_6 => ScriptLocalization.Get("PartDesc/RAZER_MOUSE_6");

            public static string RAZER_MOUSE_7 => ScriptLocalization.Get("PartDesc/RAZER_MOUSE_7");

            public static string RAZER_MOUSE_8 => ScriptLocalization.Get("PartDesc/RAZER_MOUSE_8");

            public static string RAZER_MOUSE_9 => ScriptLocalization.Get("PartDesc/RAZER_MOUSE_9");

            /// <summary>
            /// Mousepad properties differ from the mouse ones only by the MOUSEPAD segment. Because
            /// RAZER_MOUSE is a shared prefix, a text search for it also matches these keys, so
            /// renames or searches should use the full identifier.
            /// </summary>
            public static string RAZER_MOUSEPAD_1 => ScriptLocalization.Get("PartDesc/RAZER_MOUSEPAD_1");

            public static string RAZER_MOUSEPAD_10 => ScriptLocalization.Get("PartDesc/RAZER_MOUSEPAD_10");

            public static string RAZER_MOUSEPAD_11 => ScriptLocalization.Get("PartDesc/RAZER_MOUSEPAD_11");

            public static string RAZER_MOUSEPAD_12 => ScriptLocalization.Get("PartDesc/RAZER_MOUSEPAD_12");

            public static string RAZER_MOUSEPAD_3 => ScriptLocalization.Get("PartDesc/RAZER_MOUSEPAD_3");

            public static string RAZER_MOUSEPAD_4 => ScriptLocalization.Get("PartDesc/RAZER_MOUSEPAD_4");

            public static string RAZER_MOUSEPAD_5 => ScriptLocalization.Get("PartDesc/RAZER_MOUSEPAD_5");

            public static string RAZER_MOUSEPAD_6 => ScriptLocalization.Get("PartDesc/RAZER_MOUSEPAD_6");

            public static string RAZER_MOUSEPAD_8 => ScriptLocalization.Get("PartDesc/RAZER_MOUSEPAD_8");

            public static string RAZER_MOUSEPAD_9 => ScriptLocalization.Get("PartDesc/RAZER_MOUSEPAD_9");

            /// <summary>
            /// The SSD_ descriptions are grouped by the segment between the prefix and the trailing
            /// number, and numbering restarts at 1 in each group. Two properties ending in _3 in
            /// different groups are therefore separate terms that only share a suffix.
            /// </summary>
            public static string SSD_ADATA_1 => ScriptLocalization.Get("PartDesc/SSD_ADATA_1");

            public static string SSD_ADATA_2 => ScriptLocalization.Get("PartDesc/SSD_ADATA_2");

            public static string SSD_ADATA_3 => ScriptLocalization.Get("PartDesc/SSD_ADATA_3");

            public static string SSD_ADATA_4 => ScriptLocalization.Get("PartDesc/SSD_ADATA_4");

            public static string SSD_ADATA_5 => ScriptLocalization.Get("PartDesc/SSD_ADATA_5");

            public static string SSD_ADATA_6 => ScriptLocalization.Get("PartDesc/SSD_ADATA_6");

            public static string SSD_ADATA_7 => ScriptLocalization.Get("PartDesc/SSD_ADATA_7");

            public static string SSD_ADATA_8 => ScriptLocalization.Get("PartDesc/SSD_ADATA_8");

            public static string SSD_CORSAIR_1 => ScriptLocalization.Get("PartDesc/SSD_CORSAIR_1");

            public static string SSD_CORSAIR_2 => ScriptLocalization.Get("PartDesc/SSD_CORSAIR_2");

            public static string SSD_CORSAIR_3 => ScriptLocalization.Get("PartDesc/SSD_CORSAIR_3");

            public static string SSD_CORSAIR_4 => ScriptLocalization.Get("PartDesc/SSD_CORSAIR_4");

            /// <summary>
            /// This group's middle segment is mixed case while the other SSD_ entries are upper
            /// case. The key literal copies that casing exactly, so the property name and the term
            /// identifier stay identical character for character.
            /// </summary>
            public static string SSD_Patriot_1 => ScriptLocalization.Get("PartDesc/SSD_Patriot_1");

            public static string SSD_Patriot_2 => ScriptLocalization.Get("PartDesc/SSD_Patriot_2");

            public static string SSD_Patriot_3 => ScriptLocalization.Get("PartDesc/SSD_Patriot_3");

            public static string SSD_TIC_1 => ScriptLocalization.Get("PartDesc/SSD_TIC_1");

            public static string SSD_TIC_2 => ScriptLocalization.Get("PartDesc/SSD_TIC_2");

            public static string SSD_TIC_3 => ScriptLocalization.Get("PartDesc/SSD_TIC_3");

            /// <summary>
            /// WC_COOLANT has no colour or finish suffix and reads its own term,
            /// 'PartDesc/WC_COOLANT'. That term is distinct from every suffixed coolant key below,
            /// and also from PartName.Coolant, because the category prefix differs.
            /// </summary>
            public static string WC_COOLANT => ScriptLocalization.Get("PartDesc/WC_COOLANT");

            /// <summary>
            /// Coolant variants here follow WC_COOLANT_&lt;colour&gt;_&lt;finish&gt;, with the
            /// finish being CLEAR, FLECKED or OPAQUE and optionally followed by _UV. Each
            /// combination is a separate property and term, and nothing here builds a key from
            /// colour and finish at runtime.
            /// </summary>
            public static string WC_COOLANT_BLACK_CLEAR => ScriptLocalization.Get("PartDesc/WC_COOLANT_BLACK_CLEAR");

            public static string WC_COOLANT_BLACK_FLECKED => ScriptLocalization.Get("PartDesc/WC_COOLANT_BLACK_FLECKED");

            public static string WC_COOLANT_BLACK_OPAQUE => ScriptLocalization.Get("PartDesc/WC_COOLANT_BLACK_OPAQUE");

            public static string WC_COOLANT_BLUE_CLEAR => ScriptLocalization.Get("PartDesc/WC_COOLANT_BLUE_CLEAR");

            /// <summary>
            /// Worked example of a _UV key: WC_COOLANT_BLUE_CLEAR_UV reads
            /// 'PartDesc/WC_COOLANT_BLUE_CLEAR_UV', a term separate from WC_COOLANT_BLUE_CLEAR just
            /// above. The getter does no suffix handling, so the UV and non-UV texts can differ
            /// freely.
            /// </summary>
            public static string WC_COOLANT_BLUE_CLEAR_UV => ScriptLocalization.Get("PartDesc/WC_COOLANT_BLUE_CLEAR_UV");

            public static string WC_COOLANT_BLUE_FLECKED => ScriptLocalization.Get("PartDesc/WC_COOLANT_BLUE_FLECKED");

            public static string WC_COOLANT_BLUE_OPAQUE => ScriptLocalization.Get("PartDesc/WC_COOLANT_BLUE_OPAQUE");

            public static string WC_COOLANT_BLUE_OPAQUE_UV => ScriptLocalization.Get("PartDesc/WC_COOLANT_BLUE_OPAQUE_UV");

            public static string WC_COOLANT_CYAN_CLEAR => ScriptLocalization.Get("PartDesc/WC_COOLANT_CYAN_CLEAR");

            public static string WC_COOLANT_CYAN_FLECKED => ScriptLocalization.Get("PartDesc/WC_COOLANT_CYAN_FLECKED");

            public static string WC_COOLANT_CYAN_OPAQUE => ScriptLocalization.Get("PartDesc/WC_COOLANT_CYAN_OPAQUE");

            public static string WC_COOLANT_GREEN_CLEAR => ScriptLocalization.Get("PartDesc/WC_COOLANT_GREEN_CLEAR");

            public static string WC_COOLANT_GREEN_CLEAR_UV => ScriptLocalization.Get("PartDesc/WC_COOLANT_GREEN_CLEAR_UV");

            public static string WC_COOLANT_GREEN_FLECKED => ScriptLocalization.Get("PartDesc/WC_COOLANT_GREEN_FLECKED");

            public static string WC_COOLANT_GREEN_OPAQUE => ScriptLocalization.Get("PartDesc/WC_COOLANT_GREEN_OPAQUE");

            public static string WC_COOLANT_GREEN_OPAQUE_UV => ScriptLocalization.Get("PartDesc/WC_COOLANT_GREEN_OPAQUE_UV");

            public static string WC_COOLANT_LIME_CLEAR => ScriptLocalization.Get("PartDesc/WC_COOLANT_LIME_CLEAR");

            public static string WC_COOLANT_LIME_FLECKED => ScriptLocalization.Get("PartDesc/WC_COOLANT_LIME_FLECKED");

            public static string WC_COOLANT_LIME_OPAQUE => ScriptLocalization.Get("PartDesc/WC_COOLANT_LIME_OPAQUE");

            public static string WC_COOLANT_ORANGE_CLEAR_UV => ScriptLocalization.Get("PartDesc/WC_COOLANT_ORANGE_CLEAR_UV");

            public static string WC_COOLANT_ORANGE_OPAQUE_UV => ScriptLocalization.Get("PartDesc/WC_COOLANT_ORANGE_OPAQUE_UV");

            public static string WC_COOLANT_PINK_CLEAR => ScriptLocalization.Get("PartDesc/WC_COOLANT_PINK_CLEAR");

            public static string WC_COOLANT_PINK_FLECKED => ScriptLocalization.Get("PartDesc/WC_COOLANT_PINK_FLECKED");

            public static string WC_COOLANT_PINK_OPAQUE => ScriptLocalization.Get("PartDesc/WC_COOLANT_PINK_OPAQUE");

            public static string WC_COOLANT_PURPLE_CLEAR => ScriptLocalization.Get("PartDesc/WC_COOLANT_PURPLE_CLEAR");

            public static string WC_COOLANT_PURPLE_CLEAR_UV => ScriptLocalization.Get("PartDesc/WC_COOLANT_PURPLE_CLEAR_UV");

            public static string WC_COOLANT_PURPLE_FLECKED => ScriptLocalization.Get("PartDesc/WC_COOLANT_PURPLE_FLECKED");

            public static string WC_COOLANT_PURPLE_OPAQUE => ScriptLocalization.Get("PartDesc/WC_COOLANT_PURPLE_OPAQUE");

            public static string WC_COOLANT_PURPLE_OPAQUE_UV => ScriptLocalization.Get("PartDesc/WC_COOLANT_PURPLE_OPAQUE_UV");

            public static string WC_COOLANT_RED_CLEAR => ScriptLocalization.Get("PartDesc/WC_COOLANT_RED_CLEAR");

            public static string WC_COOLANT_RED_CLEAR_UV => ScriptLocalization.Get("PartDesc/WC_COOLANT_RED_CLEAR_UV");

            public static string WC_COOLANT_RED_FLECKED => ScriptLocalization.Get("PartDesc/WC_COOLANT_RED_FLECKED");

            public static string WC_COOLANT_RED_OPAQUE => ScriptLocalization.Get("PartDesc/WC_COOLANT_RED_OPAQUE");

            public static string WC_COOLANT_RED_OPAQUE_UV => ScriptLocalization.Get("PartDesc/WC_COOLANT_RED_OPAQUE_UV");

            /// <summary>
            /// WHITE and YELLOW continue the colour-then-finish text order: CLEAR precedes
            /// CLEAR_UV, then FLECKED, then OPAQUE. A new combination slotted into that order keeps
            /// the list easy to scan, though the order itself changes nothing at runtime.
            /// </summary>
            public static string WC_COOLANT_WHITE_CLEAR => ScriptLocalization.Get("PartDesc/WC_COOLANT_WHITE_CLEAR");

            public static string WC_COOLANT_WHITE_FLECKED => ScriptLocalization.Get("PartDesc/WC_COOLANT_WHITE_FLECKED");

            public static string WC_COOLANT_WHITE_OPAQUE => ScriptLocalization.Get("PartDesc/WC_COOLANT_WHITE_OPAQUE");

            public static string WC_COOLANT_YELLOW_CLEAR => ScriptLocalization.Get("PartDesc/WC_COOLANT_YELLOW_CLEAR");

            public static string WC_COOLANT_YELLOW_CLEAR_UV => ScriptLocalization.Get("PartDesc/WC_COOLANT_YELLOW_CLEAR_UV");

            public static string WC_COOLANT_YELLOW_FLECKED => ScriptLocalization.Get("PartDesc/WC_COOLANT_YELLOW_FLECKED");

            public static string WC_COOLANT_YELLOW_OPAQUE => ScriptLocalization.Get("PartDesc/WC_COOLANT_YELLOW_OPAQUE");

            public static string WC_COOLANT_YELLOW_OPAQUE_UV => ScriptLocalization.Get("PartDesc/WC_COOLANT_YELLOW_OPAQUE_UV");

            /// <summary>
            /// Pipe descriptions use WC_PIPE_&lt;kind&gt;_&lt;colour&gt;, and the kind segment
            /// (FLEXIBLE or RIGID) is part of the identifier. A flexible and a rigid pipe of the
            /// same colour, such as WC_PIPE_FLEXIBLE_RED and WC_PIPE_RIGID_RED, therefore read two
            /// different terms.
            /// </summary>
            public static string WC_PIPE_FLEXIBLE_BLACK => ScriptLocalization.Get("PartDesc/WC_PIPE_FLEXIBLE_BLACK");

            public static string WC_PIPE_FLEXIBLE_BLUE => ScriptLocalization.Get("PartDesc/WC_PIPE_FLEXIBLE_BLUE");

            public static string WC_PIPE_FLEXIBLE_CLEAR => ScriptLocalization.Get("PartDesc/WC_PIPE_FLEXIBLE_CLEAR");

            public static string WC_PIPE_FLEXIBLE_GREEN => ScriptLocalization.Get("PartDesc/WC_PIPE_FLEXIBLE_GREEN");

            public static string WC_PIPE_FLEXIBLE_PURPLE => ScriptLocalization.Get("PartDesc/WC_PIPE_FLEXIBLE_PURPLE");

            public static string WC_PIPE_FLEXIBLE_RED => ScriptLocalization.Get("PartDesc/WC_PIPE_FLEXIBLE_RED");

            public static string WC_PIPE_FLEXIBLE_WHITE => ScriptLocalization.Get("PartDesc/WC_PIPE_FLEXIBLE_WHITE");

            public static string WC_PIPE_FLEXIBLE_YELLOW => ScriptLocalization.Get("PartDesc/WC_PIPE_FLEXIBLE_YELLOW");

            /// <summary>
            /// Besides colours, the rigid set carries identifiers such as COPPER and NICKEL. They
            /// are ordinary terms resolved the same way, with no special handling in the getter.
            /// </summary>
            public static string WC_PIPE_RIGID_BLACK => ScriptLocalization.Get("PartDesc/WC_PIPE_RIGID_BLACK");

            public static string WC_PIPE_RIGID_BLUE => ScriptLocalization.Get("PartDesc/WC_PIPE_RIGID_BLUE");

            public static string WC_PIPE_RIGID_CLEAR => ScriptLocalization.Get("PartDesc/WC_PIPE_RIGID_CLEAR");

            public static string WC_PIPE_RIGID_COPPER => ScriptLocalization.Get("PartDesc/WC_PIPE_RIGID_COPPER");

            public static string WC_PIPE_RIGID_GREEN => ScriptLocalization.Get("PartDesc/WC_PIPE_RIGID_GREEN");

            public static string WC_PIPE_RIGID_NICKEL => ScriptLocalization.Get("PartDesc/WC_PIPE_RIGID_NICKEL");

            public static string WC_PIPE_RIGID_PURPLE => ScriptLocalization.Get("PartDesc/WC_PIPE_RIGID_PURPLE");

            public static string WC_PIPE_RIGID_RED => ScriptLocalization.Get("PartDesc/WC_PIPE_RIGID_RED");

            public static string WC_PIPE_RIGID_WHITE => ScriptLocalization.Get("PartDesc/WC_PIPE_RIGID_WHITE");

            public static string WC_PIPE_RIGID_YELLOW => ScriptLocalization.Get("PartDesc/WC_PIPE_RIGID_YELLOW");
        }

        public static partial class PartName
        {
            /// <summary>
            /// PartName mirrors PartDesc with the 'PartName/' prefix, so the two classes can never
            /// share a key even if an identifier matched. Names ending in _HTBAPC keep that suffix
            /// verbatim: Air_Cooler_HTBAPC reads 'PartName/Air_Cooler_HTBAPC', and nothing here
            /// splits or interprets it.
            /// </summary>
            public static string Air_Cooler_HTBAPC => ScriptLocalization.Get("PartName/Air_Cooler_HTBAPC");

            /// <summary>
            /// AutoBuild and its neighbours use single-word CamelCase identifiers with no type
            /// suffix. The key is still 'PartName/' plus the exact property name, so AutoStandOffs
            /// reads 'PartName/AutoStandOffs' with its capital O kept.
            /// </summary>
            public static string AutoBuild => ScriptLocalization.Get("PartName/AutoBuild");

            public static string AutoConnect => ScriptLocalization.Get("PartName/AutoConnect");

            public static string AutoStandOffs => ScriptLocalization.Get("PartName/AutoStandOffs");

            public static string Case_Fan_HTBAPC => ScriptLocalization.Get("PartName/Case_Fan_HTBAPC");

            public static string Case_HTBAPC => ScriptLocalization.Get("PartName/Case_HTBAPC");

            /// <summary>
            /// Ordering in this class ignores case: Coolant comes before CPU_HTBAPC because 'o'
            /// sorts before 'p' once case is folded. An ordinal sort would put the upper-case CPU
            /// first, since 'P' precedes 'o'.
            /// </summary>
            public static string Coolant => ScriptLocalization.Get("PartName/Coolant");

            public static string CPU_HTBAPC => ScriptLocalization.Get("PartName/CPU_HTBAPC");

            public static string GPU_HTBAPC => ScriptLocalization.Get("PartName/GPU_HTBAPC");

            public static string HDD_HTBAPC => ScriptLocalization.Get("PartName/HDD_HTBAPC");

            public static string InstallSpeedUpgrade => ScriptLocalization.Get("PartName/InstallSpeedUpgrade");

            public static string InternalAutoConnect => ScriptLocalization.Get("PartName/InternalAutoConnect");

            /// <summary>
            /// Loose_Plastic_ entries carry only a colour, and multi-word colours keep their
            /// underscore. The key for Light_Grey is therefore 'PartName/Loose_Plastic_Light_Grey',
            /// not a spaced or joined form.
            /// </summary>
            public static string Loose_Plastic_Black => ScriptLocalization.Get("PartName/Loose_Plastic_Black");

            public static string Loose_Plastic_Light_Grey => ScriptLocalization.Get("PartName/Loose_Plastic_Light_Grey");

            public static string Loose_Plastic_White => ScriptLocalization.Get("PartName/Loose_Plastic_White");

            public static string Motherboard_HTBAPC => ScriptLocalization.Get("PartName/Motherboard_HTBAPC");

            /// <summary>
            /// Pipe and Coolant are generic names without a colour segment. They look up
            /// 'PartName/Pipe' and 'PartName/Coolant', never any of the WC_PIPE_ or WC_COOLANT_
            /// description terms.
            /// </summary>
            public static string Pipe => ScriptLocalization.Get("PartName/Pipe");

            public static string PSU_HTBAPC => ScriptLocalization.Get("PartName/PSU_HTBAPC");

            public static string QuickCable => ScriptLocalization.Get("PartName/QuickCable");

            public static string RAM_HTBAPC => ScriptLocalization.Get("PartName/RAM_HTBAPC");

            /// <summary>
            /// Braided ribbons have one term per colour plus a Rainbow entry. Adding a colour means
            /// adding a property whose name and literal match, since no key is assembled from
            /// parts.
            /// </summary>
            public static string Ribbon_Braided_Black => ScriptLocalization.Get("PartName/Ribbon_Braided_Black");

            public static string Ribbon_Braided_Blue => ScriptLocalization.Get("PartName/Ribbon_Braided_Blue");

            public static string Ribbon_Braided_Cyan => ScriptLocalization.Get("PartName/Ribbon_Braided_Cyan");

            public static string Ribbon_Braided_Dark_Grey => ScriptLocalization.Get("PartName/Ribbon_Braided_Dark_Grey");

            public static string Ribbon_Braided_Green => ScriptLocalization.Get("PartName/Ribbon_Braided_Green");

            public static string Ribbon_Braided_Light_Grey => ScriptLocalization.Get("PartName/Ribbon_Braided_Light_Grey");

            public static string Ribbon_Braided_Lime => ScriptLocalization.Get("PartName/Ribbon_Braided_Lime");

            public static string Ribbon_Braided_Orange => ScriptLocalization.Get("PartName/Ribbon_Braided_Orange");

            public static string Ribbon_Braided_Pink => ScriptLocalization.Get("PartName/Ribbon_Braided_Pink");

            public static string Ribbon_Braided_Purple => ScriptLocalization.Get("PartName/Ribbon_Braided_Purple");

            public static string Ribbon_Braided_Rainbow => ScriptLocalization.Get("PartName/Ribbon_Braided_Rainbow");

            public static string Ribbon_Braided_Red => ScriptLocalization.Get("PartName/Ribbon_Braided_Red");

            public static string Ribbon_Braided_White => ScriptLocalization.Get("PartName/Ribbon_Braided_White");

            public static string Ribbon_Braided_Yellow => ScriptLocalization.Get("PartName/Ribbon_Braided_Yellow");

            public static string Ribbon_Plastic_Black => ScriptLocalization.Get("PartName/Ribbon_Plastic_Black");

            public static string Ribbon_Plastic_Blue => ScriptLocalization.Get("PartName/Ribbon_Plastic_Blue");

            public static string Ribbon_Plastic_Cyan => ScriptLocalization.Get("PartName/Ribbon_Plastic_Cyan");

            public static string Ribbon_Plastic_Dark_Grey => ScriptLocalization.Get("PartName/Ribbon_Plastic_Dark_Grey");

            /// <summary>
            /// Duo names put Black first, then the second colour: Ribbon_Plastic_Duo_Black_Blue
            /// gives 'PartName/Ribbon_Plastic_Duo_Black_Blue'. The colour order is part of the
            /// identifier, so Black_Blue and Blue_Black would be different terms.
            /// </summary>
            public static string Ribbon_Plastic_Duo_Black_Blue => ScriptLocalization.Get("PartName/Ribbon_Plastic_Duo_Black_Blue");

            public static string Ribbon_Plastic_Duo_Black_Cyan => ScriptLocalization.Get("PartName/Ribbon_Plastic_Duo_Black_Cyan");

            public static string Ribbon_Plastic_Duo_Black_Green => ScriptLocalization.Get("PartName/Ribbon_Plastic_Duo_Black_Green");

            public static string Ribbon_Plastic_Duo_Black_Light_Grey => ScriptLocalization.Get("PartName/Ribbon_Plastic_Duo_Black_Light_Grey");

            public static string Ribbon_Plastic_Duo_Black_Lime => ScriptLocalization.Get("PartName/Ribbon_Plastic_Duo_Black_Lime");

            public static string Ribbon_Plastic_Duo_Black_Orange => ScriptLocalization.Get("PartName/Ribbon_Plastic_Duo_Black_Orange");

            public static string Ribbon_Plastic_Duo_Black_Pink => ScriptLocalization.Get("PartName/Ribbon_Plastic_Duo_Black_Pink");

            public static string Ribbon_Plastic_Duo_Black_Purple => ScriptLocalization.Get("PartName/Ribbon_Plastic_Duo_Black_Purple");

            public static string Ribbon_Plastic_Duo_Black_Red => ScriptLocalization.Get("PartName/Ribbon_Plastic_Duo_Black_Red");

            public static string Ribbon_Plastic_Duo_Black_White => ScriptLocalization.Get("PartName/Ribbon_Plastic_Duo_Black_White");

            public static string Ribbon_Plastic_Duo_Black_Yellow => ScriptLocalization.Get("PartName/Ribbon_Plastic_Duo_Black_Yellow");

            /// <summary>
            /// Text ordering splits the single-colour plastic ribbons around the Duo_ block.
            /// Dark_Grey comes before Duo_, and Green comes after it, because 'Da' &lt; 'Du' &lt;
            /// 'G'.
            /// </summary>
            public static string Ribbon_Plastic_Green => ScriptLocalization.Get("PartName/Ribbon_Plastic_Green");

            public static string Ribbon_Plastic_Light_Grey => ScriptLocalization.Get("PartName/Ribbon_Plastic_Light_Grey");

            public static string Ribbon_Plastic_Lime => ScriptLocalization.Get("PartName/Ribbon_Plastic_Lime");

            public static string Ribbon_Plastic_Orange => ScriptLocalization.Get("PartName/Ribbon_Plastic_Orange");

            /// <summary>
            /// Patterned names list two to four colours in a fixed sequence.
            /// Ribbon_Plastic_Patterned_Red_Green_White_Black is one term, not four, and its key
            /// repeats the whole name after 'PartName/'.
            /// </summary>
            public static string Ribbon_Plastic_Patterned_Blue_White => ScriptLocalization.Get("PartName/Ribbon_Plastic_Patterned_Blue_White");

            public static string Ribbon_Plastic_Patterned_Blue_Yellow => ScriptLocalization.Get("PartName/Ribbon_Plastic_Patterned_Blue_Yellow");

            public static string Ribbon_Plastic_Patterned_Blue_Yellow_Green => ScriptLocalization.Get("PartName/Ribbon_Plastic_Patterned_Blue_Yellow_Green");

            public static string Ribbon_Plastic_Patterned_Blue_Yellow_Red => ScriptLocalization.Get("PartName/Ribbon_Plastic_Patterned_Blue_Yellow_Red");

            public static string Ribbon_Plastic_Patterned_Cyan_White => ScriptLocalization.Get("PartName/Ribbon_Plastic_Patterned_Cyan_White");

            public static string Ribbon_Plastic_Patterned_Green_Red => ScriptLocalization.Get("PartName/Ribbon_Plastic_Patterned_Green_Red");

            public static string Ribbon_Plastic_Patterned_Green_White => ScriptLocalization.Get("PartName/Ribbon_Plastic_Patterned_Green_White");

            public static string Ribbon_Plastic_Patterned_Green_White_Red => ScriptLocalization.Get("PartName/Ribbon_Plastic_Patterned_Green_White_Red");

            public static string Ribbon_Plastic_Patterned_Lime_Black_Grey => ScriptLocalization.Get("PartName/Ribbon_Plastic_Patterned_Lime_Black_Grey");

            public static string Ribbon_Plastic_Patterned_Orange_White => ScriptLocalization.Get("PartName/Ribbon_Plastic_Patterned_Orange_White");

            public static string Ribbon_Plastic_Patterned_Orange_White_Green => ScriptLocalization.Get("PartName/Ribbon_Plastic_Patterned_Orange_White_Green");

            public static string Ribbon_Plastic_Patterned_Purple_Black => ScriptLocalization.Get("PartName/Ribbon_Plastic_Patterned_Purple_Black");

            public static string Ribbon_Plastic_Patterned_Purple_White => ScriptLocalization.Get("PartName/Ribbon_Plastic_Patterned_Purple_White");

            public static string Ribbon_Plastic_Patterned_Red_Green_White_Black => ScriptLocalization.Get("PartName/Ribbon_Plastic_Patterned_Red_Green_White_Black");

            public static string Ribbon_Plastic_Patterned_Red_White_Blue => ScriptLocalization.Get("PartName/Ribbon_Plastic_Patterned_Red_White_Blue");

            public static string Ribbon_Plastic_Patterned_Red_Yellow => ScriptLocalization.Get("PartName/Ribbon_Plastic_Patterned_Red_Yellow");

            public static string Ribbon_Plastic_Patterned_Red_Yellow_Black => ScriptLocalization.Get("PartName/Ribbon_Plastic_Patterned_Red_Yellow_Black");

            public static string Ribbon_Plastic_Patterned_White_Pink => ScriptLocalization.Get("PartName/Ribbon_Plastic_Patterned_White_Pink");

            public static string Ribbon_Plastic_Patterned_White_Red => ScriptLocalization.Get("PartName/Ribbon_Plastic_Patterned_White_Red");

            public static string Ribbon_Plastic_Patterned_White_Red_Blue_Black => ScriptLocalization.Get("PartName/Ribbon_Plastic_Patterned_White_Red_Blue_Black");

            /// <summary>
            /// Ribbon_Plastic_Pink comes after the Patterned block by the same text ordering, since
            /// 'Pa' &lt; 'Pi'. Like every property here, it returns Get's result for its key with
            /// no fallback or formatting of its own.
            /// </summary>
            public static string Ribbon_Plastic_Pink => ScriptLocalization.Get("PartName/Ribbon_Plastic_Pink");
        }
    }
}
