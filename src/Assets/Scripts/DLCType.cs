namespace PCBS
{
	// The "isDlc" value of the workshop and career tables: 0 is the base game, 1 a bought DLC whose
	// ownership is checked, 2 story content that comes with a career.
	public enum DLCType
	{
		None = 0,
		StoryContent = 2
	}
}
