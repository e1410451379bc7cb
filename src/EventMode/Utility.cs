/*
 * Static helpers for championship mode. GetRoundof turns a round index into a bracket size, and
 * the string helpers fetch text by id through Manage.Utility.
 */
namespace EventMode
{
    using Championship;
    using UnityEngine;

    public static class Utility
    {
        private static EventModeManager eventModeMgr { get { return Singleton<EventModeManager>.Inst; } }
        private static ChampionshipManager champMgr { get { return eventModeMgr.champMgr; } }

        /// <summary>
        /// Computes 2 to the power of (maxRound - curRound + 1). With maxRound 4, round 1 gives 16
        /// and round 4 gives 2.
        /// </summary>
        public static int   GetRoundof(int curRound, int maxRound) { return (int)Mathf.Pow(2, maxRound - curRound + 1); }
        public static string GetChampionshipRoundOfName(int roundOf)
        {
            // Values of 2 or less get one fixed string id. Larger values are formatted into a
            // second string id.
            if(roundOf <= 2)
            {
                return Manage.Utility.GetString(950055);
            }

            return Manage.Utility.GetStringFormat(950054, roundOf);
        }

        /// <summary>
        /// Only MyClub has text; any other ModeType returns string.Empty.
        /// </summary>
        public static string GetModeString(ModeType modeType)
        {
            switch(modeType)
            {
                case ModeType.MyClub: { return Manage.Utility.GetString(930172); }
            }

            return string.Empty;
        }

        public static Match.PlayModuleType GetChampMatchModuleType()
        {
            Match.PlayModuleType playModuleType = Match.PlayModuleType.Max;

            return playModuleType;
        }
    }
}
