/*
 * Estimates the reward points the user's team stands to earn from one team-ranking entry, one
 * golden-glove entry, and three batter and three pitcher award entries. Each entry holds a current
 * and a previous value and point. RefreshRewardInfo pulls the team's ranking and award lists from
 * a ScheduleManager and applies them. Each Apply moves the current figures into the previous slot
 * before storing new ones, so one refresh keeps the last two snapshots side by side. GetTotalPoint
 * sums either the current or the previous points over all eight entries, and Clear zeroes
 * everything.
 */
using System.Collections.Generic;

using LeagueSeason;

namespace League
{
    public class ExpectedRewardInfo
    {
        public BaseInfo teamRanking { get; private set; }
        public AwardInfo goldenGlove { get; private set; }
        public AwardInfo[] awardBatters { get; private set; }
        public AwardInfo[] awardPitchers { get; private set; }

        /// <summary>
        /// Fixed at 3, this sizes both award arrays in the constructor, so batter and pitcher award
        /// rankings 1 to 3 each get exactly one entry.
        /// </summary>
        public int rankingCount { get { return ( 3 ); } }

        /// <summary>
        /// Every entry is created here and is never replaced afterwards, so the other methods index
        /// into the arrays and call Apply or Reset without null checks.
        /// </summary>
        public ExpectedRewardInfo()
        {
            teamRanking = new BaseInfo();
            goldenGlove = new AwardInfo();
            awardBatters = new AwardInfo[rankingCount];
            for (int i = 0; i < awardBatters.Length; i++) {
                awardBatters[i] = new AwardInfo();
            }
            awardPitchers = new AwardInfo[rankingCount];
            for (int i = 0; i < awardPitchers.Length; i++) {
                awardPitchers[i] = new AwardInfo();
            }
        }

        /// <summary>
        /// With the default false the sum uses current points; true sums the points stored before
        /// the last refresh. Example: a team rank worth 500 plus two batter awards worth 100 each
        /// gives 700.
        /// </summary>
        public int GetTotalPoint(bool isPrevious = false)
        {
            int point = 0;
            if (isPrevious) {
                point += teamRanking.prevPoint;
                point += goldenGlove.prevPoint;
                for (int i = 0; i < awardBatters.Length; i++) {
                    point += awardBatters[i].prevPoint;
                }
                for (int i = 0; i < awardPitchers.Length; i++) {
                    point += awardPitchers[i].prevPoint;
                }
            }
            else {
                point += teamRanking.currPoint;
                point += goldenGlove.currPoint;
                for (int i = 0; i < awardBatters.Length; i++) {
                    point += awardBatters[i].currPoint;
                }
                for (int i = 0; i < awardPitchers.Length; i++) {
                    point += awardPitchers[i].currPoint;
                }
            }
            return( point );
        }

        /// <summary>
        /// The award entries are declared as AwardInfo, so their Reset runs and also drops the
        /// stored player lists.
        /// </summary>
        public void Clear()
        {
            teamRanking.Reset();
            goldenGlove.Reset();
            for (int i = 0; i < awardBatters.Length; i++) {
                awardBatters[i].Reset();
            }
            for (int i = 0; i < awardPitchers.Length; i++) {
                awardPitchers[i].Reset();
            }
        }

        /// <summary>
        /// Each call shifts every entry exactly once, so calling it twice with no change in
        /// standings leaves previous equal to current.
        /// </summary>
        public void RefreshRewardInfo( ScheduleManager sMgr )
        {
            ApplyTeamRanking( sMgr.teamMgr, sMgr.userTeam );
            ApplyGoldenGlove( sMgr.playerAwardMgr, sMgr.userTeamTID );
            ApplyAwardBatters( sMgr.playerAwardMgr, sMgr.userTeamTID );
            ApplyAwardPitchers( sMgr.playerAwardMgr, sMgr.userTeamTID );
        }

        private void ApplyTeamRanking(TeamManager teamMgr, Team userTeam)
        {
            int _ranking = 0;
            int _point = 0;

            // If the manager or team is missing, the entry is still applied as rank 0 with 0
            // points rather than skipped, so the previous slot still shifts.
            if(teamMgr != null && userTeam != null)
            {
                _ranking = userTeam.ranking;
                // A rank of 0 or below earns no points and is not looked up in the reward table.
                if (0 < _ranking) {
                    _point = Utility.GetTeamRankRewardPoint(_ranking);
                }
            }

            teamRanking.Apply(_ranking, _point);
        }

        private void ApplyGoldenGlove(PlayerAwardManager aMgr, int teamID)
        {
            List<PlayerAwardInfo> _list = null;

            aMgr.GatherGoldenGloveOfTeam(teamID, out _list, 0);
            // The gather call is passed 0, but the points are looked up with award ranking 1.
            goldenGlove.Apply(_list, 1);
        }
        private void ApplyAwardBatters(PlayerAwardManager aMgr, int teamID)
        {
            for(int i = 0; i < awardBatters.Length; i++)
            {
                List<PlayerAwardInfo> _list = null;

                // Index i maps to award ranking i+1, so awardBatters[0] holds first-place awards.
                aMgr.GatherAwardBattersOfTeam(teamID, out _list, i+1);
                awardBatters[i].Apply(_list, i+1);
            }
        }
        private void ApplyAwardPitchers(PlayerAwardManager aMgr, int teamID)
        {
            for (int i = 0; i < awardPitchers.Length; i++)
            {
                List<PlayerAwardInfo> _list = null;

                aMgr.GatherAwardPitchersOfTeam(teamID, out _list, i+1);
                awardPitchers[i].Apply(_list, i+1);
            }
        }

        /// <summary>
        /// Holds a value and a point for the latest refresh and for the one before it.
        /// </summary>
        public class BaseInfo
        {
            public BaseInfo() { return; }

            public int prevValue { get; private set; }
            public int prevPoint { get; private set; }
            public int currValue { get; private set; }
            public int currPoint { get; private set; }

            public void Reset()
            {
                currValue = prevValue = currPoint = prevPoint = 0;
            }
            /// <summary>
            /// The current pair must be copied to previous before it is overwritten; swapping the
            /// order would lose the old figures.
            /// </summary>
            public void Apply(int value, int point)
            {
                prevValue = currValue;
                prevPoint = currPoint;
                currValue = value;
                currPoint = point;
            }
        }
        public class AwardInfo : BaseInfo
        {
            public List<PlayerAwardInfo> players { get; private set; }

            public AwardInfo() : base() { }

            public void Reset()
            {
                base.Reset();
                players = null;
            }

            /// <summary>
            /// The value becomes the number of players in the list, and the point becomes the sum
            /// of each player's reward for this ranking. A null list stores 0 and 0. The list
            /// itself is stored by reference.
            /// </summary>
            public void Apply(List<PlayerAwardInfo> list, int ranking)
            {
                int _value = 0;
                int _point = 0;

                if (list != null)
                {
                    _value = list.Count;

                    for (int i = 0; i < list.Count; i++)
                    {
                        _point += Utility.GetPlayerRewardPoint(list[i].type, ranking);
                    }
                }

                base.Apply(_value, _point);
                players = list;
            }
        }
    }
}
