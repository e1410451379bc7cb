/*
 * Versus record fields from rank point to previous season rank; Max gives seven.
 */
namespace Lineup
{
	public enum MyClubVersusRec
	{
		RankPoint = 0,
		Win,
		Lose,
		Draw,
		WinRate,
		MaxWinningStreak,
		PrevSeasonRank,

		Max
	}
}
