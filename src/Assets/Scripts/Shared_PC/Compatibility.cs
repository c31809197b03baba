/// <summary>
/// Result of a part check; COMPATIBLE, being 0, is the default.
/// </summary>
public enum Compatibility
{
	COMPATIBLE,
	INCOMPATIBLE,
	WONT_FIT
}
