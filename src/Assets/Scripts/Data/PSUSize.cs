/// <summary>
/// Power supply form factor; NONE, being 0, is the unset default.
/// </summary>
public enum PSUSize
{
    NONE,
    ATX,
    SFX
}
