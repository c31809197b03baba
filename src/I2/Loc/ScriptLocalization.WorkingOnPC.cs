/*
 * Typed accessors for localization terms: each property fetches its term by its "Category/Key"
 * string on every read rather than caching it. The classes are partial, so further terms can be
 * added to a group in other declarations.
 */
namespace I2.Loc
{
    public static partial class ScriptLocalization
    {
        public static partial class WillItRun
        {
            public static string MISSING_PART => ScriptLocalization.Get("WillItRun/MISSING_PART");
        }

        public static class WorkingOnPC
        {
            public static string APPLY_PASTE => ScriptLocalization.Get("WorkingOnPC/APPLY_PASTE");
            public static string Close => ScriptLocalization.Get("WorkingOnPC/Close");
            public static string Connect => ScriptLocalization.Get("WorkingOnPC/Connect");
            public static string Empty => ScriptLocalization.Get("WorkingOnPC/Empty");
            public static string Fill => ScriptLocalization.Get("WorkingOnPC/Fill");
            public static string Install => ScriptLocalization.Get("WorkingOnPC/Install");
            public static string LOOP_INCOMPLETE => ScriptLocalization.Get("WorkingOnPC/LOOP_INCOMPLETE");
            public static string Open => ScriptLocalization.Get("WorkingOnPC/Open");
            public static string OpenCaseToClean => ScriptLocalization.Get("WorkingOnPC/OpenCaseToClean");
            public static string POWER_OFF_COMPUTER => ScriptLocalization.Get("WorkingOnPC/POWER_OFF_COMPUTER");
            public static string POWER_ON_COMPUTER => ScriptLocalization.Get("WorkingOnPC/POWER_ON_COMPUTER");
            public static string PUMP_NOT_POWERED => ScriptLocalization.Get("WorkingOnPC/PUMP_NOT_POWERED");
            public static string Remove => ScriptLocalization.Get("WorkingOnPC/Remove");
            public static string Unplug => ScriptLocalization.Get("WorkingOnPC/Unplug");
        }
    }
}
