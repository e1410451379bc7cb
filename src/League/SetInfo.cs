/*
 * Holds the league type, level and team id chosen for a league. isCreateLeague is true only when
 * the type is not None and both numbers are positive.
 */
namespace League
{
    public class SetInfo
    {
        public SetInfo(LeagueType _type, int _level, int _teamTID)
        {
            leagueType = _type;
            leagueLevel = _level;
            leagueTeamTID = _teamTID;
        }

        public LeagueType leagueType { get; private set; }
        public int leagueLevel { get; private set; }
        public int leagueTeamTID { get; private set; }
        public bool isCreateLeague
        {
            get { return LeagueType.None != leagueType && 0 < leagueLevel && 0 < leagueTeamTID; }
        }

        /// <summary>
        /// Sets the type to Normal rather than None, but isCreateLeague still turns false because
        /// the level and team become 0.
        /// </summary>
        public void Clear()
        {
            leagueType = LeagueType.Normal;
            leagueLevel = 0;
            leagueTeamTID = 0;
        }

        public void SetLeagueType(LeagueType _type)
        {
            leagueType = _type;
        }

        public void SetLeagueLevel(int _level)
        {
            leagueLevel = _level;
        }

        public void SetLeagueTeam(int _teamTID)
        {
            leagueTeamTID = _teamTID;
        }

        /// <summary>
        /// Returns a new instance with only the level changed; current itself is not modified.
        /// </summary>
        public static SetInfo UpdateSeasonLevel(SetInfo current, int level)
        {
            return new SetInfo(current.leagueType, level, current.leagueTeamTID);
        }
    }
}
