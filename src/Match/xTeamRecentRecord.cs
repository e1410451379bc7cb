/*
 * Holds one past match between two teams, with scores, a state value and a numeric date, plus a
 * comparison for sorting records by date.
 */
namespace Match
{
    public class xTeamRecentRecord
    {
        public int awayTeamTID;

        public int homeTeamTID;

        public int awayScore;

        public int homeScore;

        public int state;

        /// <summary>
        /// 경기일자 - 시간제공 안함
        /// </summary>
        public double date;

        public xTeamRecentRecord()
        {
            awayTeamTID = 0;
            homeTeamTID = 0;
            awayScore = 0;
            homeScore = 0;
            state = 0;
            date = 0;
        }

        /// <summary>
        /// 경기일자로 소팅하기 위한 콤페어
        /// </summary>
        public static int CompareByDate(xTeamRecentRecord left, xTeamRecentRecord right)
        {
            if (left == null || right == null) { return -1; }

            // Sorts newest first: a larger date comes earlier, so left.date 5 against right.date 3
            // returns -1.
            if (left.date < right.date) { return 1; }
            if (left.date > right.date) { return -1; }
            return 0;
        }
    }
}
