/// <summary>
/// Memory generation of a part; NONE, being 0, is the unset default.
/// </summary>
public enum RAMType
{
    NONE,
    DDR3,
    DDR4
}
