namespace PCBS
{
	// The "isDlc" value of the workshop and career tables: None is the base game, StoryContent story content that
	// comes with a career; any other value is an add-on whose ownership is checked.
	public enum DLCType
	{
		None = 0,
		StoryContent = 2
	}
}
