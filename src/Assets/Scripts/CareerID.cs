/*
 * Names the two careers, Classic and eSports, as enum values 0 and 1.
 */
namespace PCBS
{
	public enum CareerID
	{
		Classic,
		eSports
	}
}
