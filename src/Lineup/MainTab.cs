/*
 * Lineup main tabs: Batter = 0 and Pitcher = 1.
 */
namespace Lineup
{
	public enum MainTab
	{
		Batter = 0,
		Pitcher
	}
}
