/*
 * Small data holders for match state: a runner paired with a pitcher id, a per-inning score, and a
 * team's in-match totals and record lists.
 */
using System.Collections.Generic;

namespace Match
{
    public struct xRunnerData
    {
        public int cardTID;
        public int pitcherTID;

        public xRunnerData(int cardTID, int pitcherTID)
        {
            this.cardTID = cardTID;
            this.pitcherTID = pitcherTID;
        }

        public string ToString()
        {
            return string.Format("{0}/{1}", cardTID, pitcherTID);
        }
    }

    public struct xInningScore
    {
        public ushort inning;
        public ushort score;

        /// <summary>
        /// Both values are narrowed to ushort, so anything outside 0 to 65535 wraps; -1 becomes
        /// 65535.
        /// </summary>
        public xInningScore(int inning, int score)
        {
            this.inning = (ushort)inning;
            this.score = (ushort)score;
        }
    }

    public class xTeamLoadInfo
    {
        public int userID;
        public int teamTID;
        /// <summary>
        /// Summed from inningScore on every read and never stored, so it is 0 for an empty list.
        /// </summary>
        public int score
        {
            get {
                int totalScore = 0;
                foreach (var iScore in this.inningScore)
                    totalScore += iScore.score;

                return totalScore;
            }
        }
        public int errorCount;
        public int hitCount;
        public int ballCount;
        public int runCount;
        public int pitchCount;
        
        public int batterIndex;

        public int holdCondition;

        public List<xInningScore> inningScore = new List<xInningScore>(12);
        /// <summary>
        /// These lists start null and must be assigned before use; only inningScore is created,
        /// with initial room for 12 entries.
        /// </summary>
        public List<xPlayerData> players;
        public List<xPlayerRecord> batterRecords;
        public List<xPlayerRecord> pitcherRecords;
        public List<xStreakRecord> streakRecords;
        public List<xChangeData> changeDatas;
        public List<IRecord> seasonRecords;
    }
}
