// Stand-in for Crosstales Bad Word Filter's Crosstales.BWF.Model.ManagerMask (which filters ReplaceAll applies).
using System;

namespace Crosstales.BWF.Model
{
    [Flags]
    public enum ManagerMask
    {
        None = 0,
        BadWord = 1,
        DomainWord = 2,
        Capitalization = 4,
        Punctuation = 8,
        All = BadWord | DomainWord | Capitalization | Punctuation
    }
}
