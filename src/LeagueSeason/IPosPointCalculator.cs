/*
 * Computes award points from a record and game-play points, overloaded for batter and pitcher
 * records.
 */
namespace LeagueSeason
{
	public interface IPosPointCalculator
	{
		int GetFielderAwardPoint(IRecord record);
		int GetStarterAwardPoint(IRecord record);
		int GetRelieferAwardPoint(IRecord record);
		int GetGamePlayPoint(BatterRecord record);
		int GetGamePlayPoint(PitcherRecord record);
	}
}
