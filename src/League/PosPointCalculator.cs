/*
 * Implements IPosPointCalculator by passing each call to a static table. Award points come from
 * separate fielder, starter and reliever tables. Game-play points come from one MVP table, with
 * the overload chosen by batter or pitcher record.
 */
namespace League
{
    using LeagueSeason;

    public class PosPointCalculator : IPosPointCalculator
    {
        public PosPointCalculator()
        {
        }

        #region [implementation IPosPointCalculator functioj]
        public int GetFielderAwardPoint(IRecord record) { return LeagueAwardPointFielderTBL.GetPoint(record); }
        public int GetStarterAwardPoint(IRecord record) { return LeagueAwardPointStarterTBL.GetPoint(record); }
        public int GetRelieferAwardPoint(IRecord record) { return LeagueAwardPointRelieferTBL.GetPoint(record); }

        public int GetGamePlayPoint(BatterRecord record) { return LeagueGameMvpPointTBL.GetGamePlayPoint(record); }
        public int GetGamePlayPoint(PitcherRecord record) { return LeagueGameMvpPointTBL.GetGamePlayPoint(record); }
        #endregion
    }
}
