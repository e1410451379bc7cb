/*
 * Builds league standings from per-team records. TeamRankInfo holds one team's wins, losses,
 * draws, streak, win rate, current and previous rank and games behind, and its static comparers
 * define the sort orders. TeamRanking owns a list of those entries, sorts it in place, and assigns
 * ranks and games behind against whichever entry sorts first. TeamRankingEx splits teams into
 * groups by league, or by league and division, each with its own TeamRanking, and runs the same
 * passes over every group. A ranking pass reads only the stored counts and win rate, so records
 * must be updated through ApplyTeamRecord or ApplyGameResult before it runs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LeagueSeason
{
    /// <summary>
    /// One team's standing; its values change only through the Apply methods, which also keep
    /// winRate in step with the counts.
    /// </summary>
    public class TeamRankInfo
    {
        public TeamRankInfo(int tID, int sID, int league, int division)
        {
            teamID = tID;
            sortID = sID;
            this.league = league;
            this.division = division;

            // A new entry starts at rank 1, with every count, prevRanking and gameBehind at zero.
            this.ranking = 1;
        }
        public int teamID { get; private set; }
        public int sortID { get; private set; }
        public int league { get; private set; }
        public int division { get; private set; }
        public int winCount { get; private set; }
        public int loseCount { get; private set; }
        public int drawCount { get; private set; }
        /// <summary>
        /// Signed streak: a positive value is consecutive wins, a negative value is consecutive
        /// losses, and a draw sets it to zero.
        /// </summary>
        public int winContinue { get; private set; }
        public float winRate { get; private set; }
        public int ranking { get; private set; }
        public int prevRanking { get; private set; }
        public float gameBehind { get; private set; }

        public int gameCount { get { return (winCount + loseCount + drawCount); } }
        public int rateCount { get { return (winCount + loseCount); } }

        /// <summary>
        /// Returns a separate instance carrying every stored value, so later Apply calls on one
        /// object do not change the other.
        /// </summary>
        public TeamRankInfo Clone()
        {
            TeamRankInfo temp = new TeamRankInfo(teamID, sortID, league, division);
            temp.winCount = winCount;
            temp.loseCount = loseCount;
            temp.drawCount = drawCount;
            temp.winContinue = winContinue;
            temp.winRate = winRate;
            temp.ranking = ranking;
            temp.prevRanking = prevRanking;
            temp.gameBehind = gameBehind;
            return temp;
        }

        public void ApplyTeamRecord(int win, int lose, int draw, int successive)
        {
            winCount = win;
            loseCount = lose;
            drawCount = draw;
            winContinue = successive;
            // Draws are left out of the win rate, so 6 wins, 4 losses and 2 draws give 6 / 10 =
            // 0.6. With no decided games the rate is 0 instead of a division by zero.
            winRate = (rateCount <= 0) ? 0.0f : ((float)winCount / (float)rateCount);
        }

        public void ApplyGameResult(int deltaScore)
        {
            if (0 < deltaScore)
            {
                // A win after a losing streak first clears it, so a streak of -3 becomes 0 and
                // then 1.
                if (winContinue < 0)
                {
                    winContinue = 0;
                }

                winCount += 1;
                winContinue += 1;
            }
            else if (deltaScore < 0)
            {
                // A loss after a winning streak first clears it, so a streak of 4 becomes 0 and
                // then -1.
                if (0 < winContinue)
                {
                    winContinue = 0;
                }

                loseCount += 1;
                winContinue -= 1;
            }
            else
            {
                drawCount += 1;
                winContinue = 0;
            }

            winRate = (rateCount <= 0) ? 0.0f : ((float)winCount / (float)rateCount);
        }

        // 순위튜닝 (이전 순위)
        public void ApplyPrevRanking(int rank)
        {
            prevRanking = rank;
        }
        // 순위 , 승률, 상위권 팀과의 승차
        public void ApplyTeamRanking(int rank)
        {
            ranking = rank;
        }
        public void ApplyTeamRanking(int rank, float gBehind)
        {
            ranking = rank;
            gameBehind = gBehind;
        }
        public void ApplyTeamRanking(TeamRankInfo topRankTeam, int rank)
        {
            // The current rank moves into prevRanking before it is replaced, so after each ranking
            // pass prevRanking holds the rank from the pass before.
            prevRanking = ranking;
            ranking = rank;

            ApplyGameBehind(topRankTeam);
        }

        public void ApplyGameBehind(TeamRankInfo topRankTeam)
        {
            // Games behind averages the win gap and the loss gap. A leader at 10-5 and this team
            // at 8-7 give ((10 - 8) + (7 - 5)) * 0.5 = 2.0. Draws do not count, and the leader
            // itself gets 0.
            gameBehind = ((topRankTeam.winCount - winCount) + (loseCount - topRankTeam.loseCount)) * 0.5f;
        }

        /// <summary>
        /// Sorts standings in descending order: higher win rate first, then more wins, then fewer
        /// losses. A negative result puts left ahead of right.
        /// </summary>
        public static int CompareByGameRecords(TeamRankInfo left, TeamRankInfo right)
        {
            if (left.winRate < right.winRate) return 1;
            if (left.winRate > right.winRate) return -1;

            if (left.winCount < right.winCount) return 1;
            if (left.winCount > right.winCount) return -1;

            if (left.loseCount > right.loseCount) return 1;
            if (left.loseCount < right.loseCount) return -1;

            return 0;
        }

        /// <summary>
        /// Breaks any remaining tie by lower sortID first and then higher teamID first, so entries
        /// with different team IDs never compare equal and the result does not depend on the list's
        /// starting order.
        /// </summary>
        public static int CompareByGameRecordsEx(TeamRankInfo left, TeamRankInfo right)
        {
            int ret = CompareByGameRecords(left, right);
            if (0 != ret) return ret;

            if (left.sortID > right.sortID) return 1;
            if (left.sortID < right.sortID) return -1;

            if (left.teamID < right.teamID) return 1;
            if (left.teamID > right.teamID) return -1;
            return 0;
        }

        /// <summary>
        /// Sorts in ascending order, so rank 1 comes first; CompareByPrevRanking does the same for
        /// prevRanking.
        /// </summary>
        public static int CompareByTeamRanking(TeamRankInfo left, TeamRankInfo right)
        {
            if (left.ranking > right.ranking) return 1;
            if (left.ranking < right.ranking) return -1;
            return 0;
        }

        public static int CompareByPrevRanking(TeamRankInfo left, TeamRankInfo right)
        {
            if (left.prevRanking > right.prevRanking) return 1;
            if (left.prevRanking < right.prevRanking) return -1;
            return 0;
        }
    }

    public class TeamRanking
    {
        //=====================================================================================
        public TeamRanking(int capacity = 0)
        {
            // The starting capacity is at least 5, whatever value is passed in.
            teamRanks = new List<TeamRankInfo>(Mathf.Max(5, capacity));
        }

        //=====================================================================================
        public List<TeamRankInfo> teamRanks { get; private set; }
        public int teamCount { get { return teamRanks.Count; } }

        //=====================================================================================
        public void Clear()
        {
            teamRanks.Clear();
        }

        public void Add(TeamRankInfo team)
        {
            teamRanks.Add(team);
        }

        public void Remove(TeamRankInfo team)
        {
            teamRanks.Remove(team);
        }

        /// <summary>
        /// Searches the list in order and returns the first entry with the given team ID, or null
        /// when none matches.
        /// </summary>
        public TeamRankInfo Find(int tID)
        {
            foreach (TeamRankInfo teamRank in teamRanks)
            {
                if (tID == teamRank.teamID)
                {
                    return teamRank;
                }
            }
            return null;
        }

        public bool ApplyRanking()
        {
            // An empty list returns false and changes nothing, which tells the caller that no pass
            // ran.
            if (teamRanks.Count <= 0)
                return false;

            teamRanks.Sort(TeamRankInfo.CompareByGameRecordsEx);

            int rankCount = 0;
            int rank = 0;
            float lastWinRate = -1.0f;
            int lastWinCount = 0;
            int lastLoseCount = 0;

            int gameCount = 0;
            // The entry that sorts first is the reference for games behind for every team,
            // including teams that have not played.
            TeamRankInfo topRankTeam = teamRanks[0];
            foreach (TeamRankInfo teamRank in teamRanks)
            {
                gameCount = teamRank.winCount + teamRank.loseCount + teamRank.drawCount;
                // Teams that have not played get rank -1 and do not advance the position counter,
                // but their games behind is still set.
                if (gameCount <= 0)
                {
                    teamRank.ApplyTeamRanking(topRankTeam, -1);
                    continue;
                }

                rankCount++;

                // Tied teams share a rank, and the next distinct record takes its position number:
                // records 6-4, 6-4 and 5-5 get ranks 1, 1 and 3. lastWinRate starts at -1, so the
                // first team that has played always opens rank 1.
                if (lastWinRate != teamRank.winRate || lastWinCount != teamRank.winCount || lastLoseCount != teamRank.loseCount)
                {
                    rank = rankCount;
                    lastWinRate = teamRank.winRate;
                    lastWinCount = teamRank.winCount;
                    lastLoseCount = teamRank.loseCount;
                }

                teamRank.ApplyTeamRanking(topRankTeam, rank);
            }
            return true;
        }

        /// <summary>
        /// Uses the same order as ApplyRanking but gives every entry its own position 1, 2, 3 and
        /// so on, with no shared ranks and no -1 for teams that have not played.
        /// </summary>
        public bool ApplyUniqueRank()
        {
            if (teamRanks.Count <= 0)
                return false;

            teamRanks.Sort(TeamRankInfo.CompareByGameRecordsEx);

            int rankCount = 0;
            TeamRankInfo topRankTeam = teamRanks[0];
            foreach (TeamRankInfo teamRank in teamRanks)
            {
                teamRank.ApplyTeamRanking(topRankTeam, ++rankCount);
            }
            return true;

        }

        /// <summary>
        /// Recomputes only games behind, taking the entry with the smallest stored rank as the
        /// leader; the ranks themselves are not changed.
        /// </summary>
        public bool ApplyGameBehind()
        {
            if (teamRanks.Count <= 0)
                return false;

            teamRanks.Sort(TeamRankInfo.CompareByTeamRanking);

            TeamRankInfo topRankTeam = teamRanks[0];
            foreach (TeamRankInfo teamRank in teamRanks)
            {
                teamRank.ApplyGameBehind(topRankTeam);
            }
            return true;
        }

        /// <summary>
        /// Renumbers previous and current ranks into the 1-based skip-tie form. Every team of a
        /// distinct value receives the same renumbered value.
        /// </summary>
        public bool Adjust()
        {
            if (teamRanks.Count <= 0)
                return false;

            // 이전 순위 재정렬
            teamRanks.Sort(TeamRankInfo.CompareByPrevRanking);

            // lastPrevRank starts at 0, so entries at the head of the order whose prevRanking is 0
            // keep 0. Values 0, 0, 3, 3, 7 become 0, 0, 3, 3, 5, and the rank loop below follows
            // the same rule.
            int rankCount = 0;
            int prevRank = 0;
            int lastPrevRank = 0;
            foreach (TeamRankInfo teamRank in teamRanks)
            {
                rankCount++;
                if (lastPrevRank != teamRank.prevRanking)
                {
                    prevRank = rankCount;
                    lastPrevRank = teamRank.prevRanking;
                }

                teamRank.ApplyPrevRanking(prevRank);
            }

            // 팀 순위 재정렬
            teamRanks.Sort(TeamRankInfo.CompareByTeamRanking);

            rankCount = 0;
            int rank = 0;
            int lastRank = 0;
            // After the sort by rank, the first entry is the leader for games behind.
            TeamRankInfo topRankTeam = teamRanks[0];
            foreach (TeamRankInfo teamRank in teamRanks)
            {
                rankCount++;
                if (lastRank != teamRank.ranking)
                {
                    rank = rankCount;
                    lastRank = teamRank.ranking;
                }

                // Sets ranking and games behind without touching the previous rank renumbered
                // above.
                teamRank.ApplyTeamRanking(rank);
                teamRank.ApplyGameBehind(topRankTeam);
            }

            return true;
        }
    }

    /// <summary>
    /// Groups teams by league, or by league and division, and gives each group its own TeamRanking,
    /// so ranks and games behind are computed only within a group.
    /// </summary>
    public class TeamRankingEx
    {
        //=====================================================================================
        // RankGroup
        //=====================================================================================
        public class RankGroup
        {
            public RankGroup(int league, int division, int capacity = 0)
            {
                this.league = league;
                this.division = division;

                this.teamRanking = new TeamRanking(Mathf.Max(5, capacity));
            }

            /// <summary>
            /// A division of 0 makes the group cover its whole league when Find looks it up.
            /// </summary>
            public int league { get; private set; }
            public int division { get; private set; }

            public TeamRanking teamRanking { get; private set; }
        }

        //=====================================================================================
        public TeamRankingEx(int capacity = 0)
        {
            // The group list's starting capacity is at least 1.
            groupList = new List<RankGroup>(Mathf.Max(1, capacity));
        }

        //=====================================================================================
        public List<RankGroup> groupList { get; private set; }

        //=====================================================================================
        public void Clear()
        {
            groupList.Clear();
        }

        public void Add(TeamRankInfo team, int capacity = 0, bool isDivisionRank = false)
        {
            // The lookup uses the team's division. A new group takes division 0 unless
            // isDivisionRank is true, in which case it is keyed on the team's division. The
            // capacity value only sizes a newly created group.
            RankGroup rankTeam = Find(team.league, team.division);
            if (rankTeam == null)
            {
                int league = team.league;
                int division = (false == isDivisionRank) ? 0 : team.division;

                rankTeam = new RankGroup(league, division, capacity);
                this.groupList.Add(rankTeam);
            }

            if (rankTeam != null)
            {
                rankTeam.teamRanking.Add(team);
            }
        }

        public void Remove(TeamRankInfo team)
        {
            // Uses the same lookup as Add, so the team is removed from whichever group Find
            // returns for its league and division.
            RankGroup rankTeam = Find(team.league, team.division);
            if (rankTeam != null)
            {
                rankTeam.teamRanking.Remove(team);
            }
        }

        public RankGroup Find(int league, int division = 0)
        {
            for (int index = 0; index < groupList.Count; index++)
            {
                RankGroup rankTeam = groupList[index];
                // Groups are checked in list order and the first match is returned. A group with
                // division 0 matches every division of its league.
                if (rankTeam.league == league)
                {
                    // 디비전이 기준이 아니면 리그만 맞으면 OK, 기준이면 디비젼까지 상관해야 된다.
                    if (0 == rankTeam.division || rankTeam.division == division)
                    {
                        return rankTeam;
                    }
                }
            }
            return null;
        }

        public TeamRanking GetRanking(int league, int division = 0)
        {
            RankGroup rankTeam = Find(league, division);
            // Returns null when no group matches, and GetTeamRankInfo passes that null on instead
            // of searching.
            return (rankTeam == null) ? null : rankTeam.teamRanking;
        }

        public TeamRankInfo GetTeamRankInfo(int teamTID, int league, int division = 0)
        {
            TeamRanking temaRanking = GetRanking(league, division);
            return (null == temaRanking) ? null : temaRanking.Find(teamTID);
        }

        //=====================================================================================
        public void ApplyRanking()
        {
            // Runs the pass on each group separately and ignores the false result from an empty
            // group.
            for (int index = 0; index < this.groupList.Count; ++index)
            {
                this.groupList[index].teamRanking.ApplyRanking();
            }
        }

        public void ApplyUniqueRank()
        {
            for (int index = 0; index < this.groupList.Count; ++index)

            {
                this.groupList[index].teamRanking.ApplyUniqueRank();
            }
        }

        /// <summary>
        /// Recomputes games behind inside each group, measured against the entry in that group with
        /// the smallest rank number.
        /// </summary>
        public void ApplyGameBehind()
        {
            for (int index = 0; index < this.groupList.Count; ++index)

            {
                this.groupList[index].teamRanking.ApplyGameBehind();
            }
        }
    }
}
