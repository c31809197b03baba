/// <summary>
/// Lets an app report whether it currently needs a badge.
/// </summary>
public interface IBadgedApp
{
	bool NeedsBadge();
}
