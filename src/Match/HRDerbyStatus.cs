/*
 * Homerun derby progress: Waiting = 0, Playing, Ending.
 */
namespace Match
{
	public enum HRDerbyStatus
	{
		Waiting = 0,
		Playing,
		Ending
	}
}
