/*
 * Seasonal decoration choices, with None as the zero default.
 */
namespace PCBS
{
    public enum DecorationID
    {
        None,
        Christmas,
        Halloween
    }
}
