/*
 * Series values: pennant race and result, PostSeason_C to PostSeason_S, then series result, season
 * result and end.
 */
namespace LeagueSeason
{
	public enum SeriesType
	{
		None = 0,
		PennantRace,
		PennantResult,
		PostSeason_C,
		PostSeason_B,
		PostSeason_A,
		PostSeason_S,
		SeriesResult,
		SeasonResult,
		SeasonEnd
	}
}
