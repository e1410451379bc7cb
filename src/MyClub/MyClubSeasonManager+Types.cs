/*
 * Supplies the season code with its setup state, schedule builders, point lookups and reward
 * bookkeeping. Scheduler turns table rows from Utility into MatchInfo entries: ApplyPRSchedule
 * builds the regular season in one pass, ApplyPSSeries creates one PostSeasonSchedule per series
 * row, and ApplyPSSchedules then resolves each series' seeded teams and fills its match list
 * through MakeUpSchedule, which RefreshPSSchedules calls again when drawn games need extra
 * matches. ExpectedRewardInfo recomputes the user team's ranking and award points from a
 * ScheduleManager, keeping the previous and current value of each entry so two totals can be
 * compared. ProvidedRewardInfo records the reward amounts and items handed out.
 */
using System.Collections.Generic;

namespace MyClub
{
    public class SetInfo
    {
        public int seasonLevel { get; private set; }
        public int seasonTeamTID { get; private set; }

        /// <summary>
        /// True only when both the level and the team TID are positive, so (2, 0) gives false and
        /// Clear() always makes it false.
        /// </summary>
        public bool isCreateLeague { get { return (0 < seasonLevel && 0 < seasonTeamTID) ? true : false; } }

        public SetInfo(int _level, int _teamTID)
        {
            this.seasonLevel = _level;
            this.seasonTeamTID = _teamTID;
        }

        public void Clear()
        {
            seasonLevel = 0;
            seasonTeamTID = 0;
        }

        public void SetSeasonLevel(int _level)
        {
            seasonLevel = _level;
        }

        public void SetSeasonTeam(int _teamTID)
        {
            seasonTeamTID = _teamTID;
        }

        /// <summary>
        /// Builds a new instance with the given level and the current team TID; the passed instance
        /// is left unchanged, and a null current throws on the field access.
        /// </summary>
        public static SetInfo UpdateSeasonLevel(SetInfo current, int level)
        {
            var ret = new SetInfo(level, current.seasonTeamTID);
            return ret;
        }
    }

    public class Scheduler : LeagueSeason.IScheduler
    {
        /// <summary>
        /// Both all-star TIDs are read from LeagueAllStarDefine on every access rather than stored
        /// here.
        /// </summary>
        public int aAllstarTeamTID { get { return LeagueAllStarDefine.aTeamTID; } }
        public int bAllstarTeamTID { get { return LeagueAllStarDefine.bTeamTID; } }

        /// <summary>
        /// Returns false when the table has no list for this level or matchSchedule is null; in
        /// that case bHomerunDerby is left as the caller passed it. Otherwise the schedule is sized
        /// to the row count first and bHomerunDerby ends true if any row has hrDerby above zero.
        /// </summary>
        public bool ApplyPRSchedule(LeagueSeason.ScheduleManager sMgr, LeagueSeason.MatchSchedule matchSchedule, ref bool bHomerunDerby)
        {
            var lstData = Utility.GetScheduleList(sMgr.level);
            if (null == lstData)
                return false;

            if (null == matchSchedule)
                return false;

            matchSchedule.Set(lstData.Count);
            bHomerunDerby = false;

            // The -1 start makes the first row always open a new round, and matchRount numbers
            // matches inside a round from 1. This assumes rows of one round are adjacent: rounds
            // 1,1,2 give match numbers 1,2,1, while 1,2,1 would restart the count at the third
            // row.
            int dataRound = -1;
            int matchRount = 1;

            foreach (SeasonScheduleData data in lstData)
            {
                if (data.round != dataRound)
                {
                    dataRound = data.round;
                    matchRount = 1;
                }

                // The match is flagged as the user's when either the away or the home team is a
                // user team.
                matchSchedule.Add(new LeagueSeason.MatchInfo(data.round, matchRount++, data.awayTeamID, data.homeTeamID, (sMgr.IsUserTeam(data.awayTeamID) || sMgr.IsUserTeam(data.homeTeamID)), data.hrDerby, data.allStar, data.stadiumID));

                if (data.hrDerby > 0) bHomerunDerby = true;
            }
            return true;
        }

        /// <summary>
        /// Returns false only when the post-season case has no table list; null rows are skipped
        /// and each remaining row becomes one series appended to schedules in table order.
        /// </summary>
        public bool ApplyPSSeries(LeagueSeason.ScheduleManager sMgr, List<LeagueSeason.PostSeasonSchedule> schedules)
        {
            var lstData = Utility.GetPostSeasonMatchList(sMgr.scheduleInfo.postSeasonCase);
            if (null == lstData)
                return false;

            if (null == schedules)
                schedules = new List<LeagueSeason.PostSeasonSchedule>();

            for (int i = 0; i < lstData.Count; ++i)
            {
                var data = lstData[i];
                if (null == data)
                    continue;

                var psSchedule = new LeagueSeason.PostSeasonSchedule();
                psSchedule.Initialize(
                    (LeagueSeason.SeriesType)data.seriesType,
                    data.seriesMatchNo,
                    data.nextSeriesMatchNo, data.nextSeriesSeedNo,
                    data.victoryPoint,
                    data.firstSeedNo, data.secondSeedNo,
                    data.bonusPoint);
                schedules.Add(psSchedule);
            }
            return true;
        }

        /// <summary>
        /// Sizes the match schedule before resolving teams, so a failed seed lookup returns false
        /// with the schedule already set but still empty. A seed number of zero or less leaves that
        /// side unresolved instead of failing.
        /// </summary>
        public bool ApplyPSSchedules(LeagueSeason.ScheduleManager sMgr, LeagueSeason.PostSeasonSchedule psSchedule, LeagueSeason.MatchSchedule matchSchedule)
        {
            var lstData = Utility.GetPostSeasonScheduleList(psSchedule.seriesType);
            if (null == lstData)
                return false;

            if (null == matchSchedule)
                return false;

            matchSchedule.Set(lstData.Count);

            if (0 < psSchedule.firstTeamSeedNo)
            {
                psSchedule.firstTeam.SetTeam(sMgr.teamMgr.FindTeamBySeedNo(psSchedule.firstTeamSeedNo));
                if (!psSchedule.firstTeam.isValid)
                {
                    Debug.LogErrorFormat("[MyClub::Season::Scheduler] {0} First.Team(seed.{1}) find is failed!", psSchedule.seriesType.ToString(), psSchedule.firstTeamSeedNo);
                    return false;
                }
            }

            if (0 < psSchedule.secondTeamSeedNo)
            {
                psSchedule.secondTeam.SetTeam(sMgr.teamMgr.FindTeamBySeedNo(psSchedule.secondTeamSeedNo));
                if (!psSchedule.secondTeam.isValid)
                {
                    Debug.LogErrorFormat("[MyClub::Season::Scheduler] {0} Second.Team(seed.{1}) find is failed!", psSchedule.seriesType.ToString(), psSchedule.secondTeamSeedNo);
                    return false;
                }
            }

            // Each MakeUpSchedule call adds one entry per non-null row, numbered from matchCount +
            // 1, so the count grows in whole table blocks. Example: minMatchCount 4 with a two-row
            // table adds rounds 1-2, then 3-4; with minMatchCount 3 the second block still adds
            // two, ending at 4.
            while (matchSchedule.matchCount < psSchedule.minMatchCount)
                MakeUpSchedule(psSchedule, matchSchedule, matchSchedule.matchCount + 1, lstData);

            return true;
        }

        /// <summary>
        /// Each drawn game raises the required count by one. Unlike ApplyPSSchedules this adds at
        /// most one table block per call and always returns true; for example, minMatchCount 4 and
        /// one draw gives 5, so a schedule holding 4 gets a block starting at round 5.
        /// </summary>
        public bool RefreshPSSchedules(LeagueSeason.PostSeasonSchedule psSchedule, LeagueSeason.MatchSchedule matchSchedule, int drawCount)
        {
            var minCount = drawCount + psSchedule.minMatchCount;
            if(matchSchedule.matchCount < minCount)
            {
                MakeUpSchedule(psSchedule, matchSchedule, matchSchedule.matchCount + 1, Utility.GetPostSeasonScheduleList(psSchedule.seriesType));
            }

            return true;
        }

        /// <summary>
        /// Rounds increase by one per row from the given start, and every entry shares the series
        /// match number. A row side equal to firstTeamKey maps to the first team and any other
        /// value to the second; when that TEAM is null the raw table value is used as the team ID.
        /// Home run derby, all-star and stadium are always 0 here.
        /// </summary>
        private void MakeUpSchedule(LeagueSeason.PostSeasonSchedule psSchedule, LeagueSeason.MatchSchedule matchSchedule, int round, List<SeasonPostSeasonScheduleData> lstData)
        {
            for (int j = 0; j < lstData.Count; ++j)
            {
                SeasonPostSeasonScheduleData data = lstData[j];
                if (null == data)
                    continue;

                LeagueSeason.PostSeasonSchedule.TEAM team0 = LeagueSeason.PostSeasonSchedule.firstTeamKey != data.awayTeam ? psSchedule.secondTeam : psSchedule.firstTeam;
                LeagueSeason.PostSeasonSchedule.TEAM team1 = LeagueSeason.PostSeasonSchedule.firstTeamKey != data.homeTeam ? psSchedule.secondTeam : psSchedule.firstTeam;

                matchSchedule.Add(new LeagueSeason.MatchInfo(round++, psSchedule.seriesMatchNo, team0 != null ? team0.teamID : data.awayTeam, team1 != null ? team1.teamID : data.homeTeam, psSchedule.isUserMatch, 0, 0, 0));

            }
        }
    }

    /// <summary>
    /// Each method hands the record straight to a static point table and returns its result without
    /// further adjustment.
    /// </summary>
    public class PosPointCalculator : LeagueSeason.IPosPointCalculator
    {
        public int GetFielderAwardPoint(IRecord record)
        {
            return SeasonAwardPointFielderTBL.GetPoint(record);
        }
        public int GetStarterAwardPoint(IRecord record)
        {
            return SeasonAwardPointStarterTBL.GetPoint(record);
        }
        public int GetRelieferAwardPoint(IRecord record)
        {
            return SeasonAwardPointRelieferTBL.GetPoint(record);
        }

        public int GetGamePlayPoint(BatterRecord record)
        {
            return SeasonGameMvpPointTBL.GetGamePlayPoint(record);
        }
        public int GetGamePlayPoint(PitcherRecord record)
        {
            return SeasonGameMvpPointTBL.GetGamePlayPoint(record);
        }
    }

    /// <summary>
    /// Both parts are created in the constructor and never replaced, so Clear() resets their
    /// contents and existing references stay valid.
    /// </summary>
    public class RewardInfo
    {
        public ExpectedRewardInfo expectedRewardInfo { get; private set; }
        public ProvidedRewardInfo providedRewardInfo { get; private set; }

        public RewardInfo()
        {
            expectedRewardInfo = new ExpectedRewardInfo();
            providedRewardInfo = new ProvidedRewardInfo();
        }

        public void Clear()
        {
            expectedRewardInfo.Clear();
            providedRewardInfo.Clear();
        }
    }

    public class ProvidedRewardInfo
    {
        public enum Count
        {
            MaxItem = 3,
        }

        public int seasonMVP;
        public int seasonRank;
        public int goldenGlove;
        public int playerRecord;
        public int seriesMVP;
        public int seriesRank;
        /// <summary>
        /// The MaxItem value only sets the list's starting capacity; Add can still grow it past
        /// three.
        /// </summary>
        public List<ItemUnitEx> rewardItems = new List<ItemUnitEx>((int)Count.MaxItem);

        public ProvidedRewardInfo()
        {
        }

        public void Clear()
        {
            seasonMVP = 0;
            seasonRank = 0;
            goldenGlove = 0;
            playerRecord = 0;
            seriesMVP = 0;
            seriesRank = 0;
            rewardItems.Clear();
        }
        public string ToString()
        {
            return string.Format("PR(MVP.{0},R.{1},GG.{2},PR.{3}), PS(MVP.{4},R.{5}), (I.{6})", seasonMVP, seasonRank, goldenGlove, playerRecord, seriesMVP, seriesRank, rewardItems.Count);
        }
    }

    public class ExpectedRewardInfo
    {
        public BaseInfo teamRanking { get; private set; }
        public AwardInfo goldenGlove { get; private set; }
        public AwardInfo[] awardBatters { get; private set; }
        public AwardInfo[] awardPitchers { get; private set; }
        /// <summary>
        /// Fixed at 3; it sizes both award arrays, and slot i is scored as ranking i + 1.
        /// </summary>
        public int rankingCount { get { return 3; } }

        public ExpectedRewardInfo()
        {
            teamRanking = new BaseInfo();
            goldenGlove = new AwardInfo();

            awardBatters = new AwardInfo[rankingCount];
            for (int i = 0; i < awardBatters.Length; ++i)
                awardBatters[i] = new AwardInfo();

            awardPitchers = new AwardInfo[rankingCount];
            for (int i = 0; i < awardPitchers.Length; ++i)
                awardPitchers[i] = new AwardInfo();
        }

        /// <summary>
        /// Sums eight entries: team ranking, golden glove, three batter slots and three pitcher
        /// slots. isPrevious reads the values from before the latest Apply, so after two refreshes
        /// with team points 100 then 150 (others 0) the totals are 100 and 150.
        /// </summary>
        public int GetTotalPoint(bool isPrevious = false)
        {
            var rewardPoint = 0;

            if (isPrevious)
            {
                rewardPoint += teamRanking.prevPoint;
                rewardPoint += goldenGlove.prevPoint;
                for (int i = 0; i < awardBatters.Length; ++i)
                    rewardPoint += awardBatters[i].prevPoint;
                for (int i = 0; i < awardPitchers.Length; ++i)
                    rewardPoint += awardPitchers[i].prevPoint;
            }
            else
            {
                rewardPoint += teamRanking.currPoint;
                rewardPoint += goldenGlove.currPoint;
                for (int i = 0; i < awardBatters.Length; ++i)
                    rewardPoint += awardBatters[i].currPoint;
                for (int i = 0; i < awardPitchers.Length; ++i)
                    rewardPoint += awardPitchers[i].currPoint;
            }
            return rewardPoint;
        }

        public void Clear()
        {
            teamRanking.Reset();
            goldenGlove.Reset();

            for (int i = 0; i < awardBatters.Length; ++i)
                awardBatters[i].Reset();
            for (int i = 0; i < awardPitchers.Length; ++i)
                awardPitchers[i].Reset();
        }

        /// <summary>
        /// Every Apply moves the current pair into the previous pair, so each call to this method
        /// yields one before/after step; calling it twice with no change makes previous equal
        /// current.
        /// </summary>
        public void RefreshRewardInfo(LeagueSeason.ScheduleManager sMgr)
        {
            ApplyTeamRanking(sMgr.teamMgr, sMgr.userTeam);
            ApplyGoldenGlove(sMgr.playerAwardMgr, sMgr.userTeamTID);
            ApplyAwardBatters(sMgr.playerAwardMgr, sMgr.userTeamTID);
            ApplyAwardPitchers(sMgr.playerAwardMgr, sMgr.userTeamTID);
        }

        private void ApplyTeamRanking(LeagueSeason.TeamManager teamMgr, LeagueSeason.Team userTeam)
        {
            // A missing manager or team, or a ranking of zero or less, still applies 0 and 0,
            // which shifts the old values into the previous pair.
            int value = 0;
            int point = 0;
            if (null != teamMgr && null != userTeam)
            {
                value = userTeam.ranking;
                if (0 < value)
                {
                    point = League.Utility.GetTeamRankRewardPoint(value);
                }
            }
            teamRanking.Apply(value, point);
        }

        private void ApplyGoldenGlove(LeagueSeason.PlayerAwardManager aMgr, int teamID)
        {
            List<LeagueSeason.PlayerAwardInfo> list = null;
            // Golden gloves are gathered with 0 as the last argument but scored as ranking 1.
            aMgr.GatherGoldenGloveOfTeam(teamID, out list, 0);
            goldenGlove.Apply(list, 1);
        }

        private void ApplyAwardBatters(LeagueSeason.PlayerAwardManager aMgr, int teamID)
        {
            for (int i = 0; i < awardBatters.Length; ++i)
            {
                List<LeagueSeason.PlayerAwardInfo> list = null;
                // Slot 0 gathers and scores ranking 1, slot 1 ranking 2, and so on.
                aMgr.GatherAwardBattersOfTeam(teamID, out list, i + 1);
                awardBatters[i].Apply(list, i + 1);
            }
        }

        private void ApplyAwardPitchers(LeagueSeason.PlayerAwardManager aMgr, int teamID)
        {
            for (int i = 0; i < awardPitchers.Length; ++i)
            {
                List<LeagueSeason.PlayerAwardInfo> list = null;
                aMgr.GatherAwardPitchersOfTeam(teamID, out list, i + 1);
                awardPitchers[i].Apply(list, i + 1);
            }
        }

        /// <summary>
        /// One value and point pair with a single step of history; Reset zeroes both steps, while
        /// Apply keeps the last step as previous.
        /// </summary>
        public class BaseInfo
        {
            public int prevValue { get; private set; }
            public int prevPoint { get; private set; }
            public int currValue { get; private set; }
            public int currPoint { get; private set; }

            public BaseInfo() { }

            public void Reset()
            {
                this.prevValue = this.currValue = 0;
                this.prevPoint = this.currPoint = 0;
            }
            public void Apply(int value, int point)
            {
                this.prevValue = this.currValue;
                this.prevPoint = this.currPoint;
                this.currValue = value;
                this.currPoint = point;
            }
        }

        public class AwardInfo : BaseInfo
        {
            public List<LeagueSeason.PlayerAwardInfo> players { get; private set; }

            public AwardInfo()
            {
            }

            /// <summary>
            /// Declared with new, so it runs only through an AwardInfo-typed reference;
            /// ExpectedRewardInfo.Clear calls it that way, which also drops the player list.
            /// </summary>
            public new void Reset()
            {
                base.Reset();
                players = null;
            }
            /// <summary>
            /// The value is the number of players and the point is the sum of each player's reward
            /// for its type at this ranking; a null list gives 0 and 0 and leaves players null. The
            /// list itself is kept, not copied.
            /// </summary>
            public void Apply(List<LeagueSeason.PlayerAwardInfo> list, int ranking)
            {
                int value = 0;
                int point = 0;
                if (null != list)
                {
                    value = list.Count;
                    for (int i = 0; i < list.Count; ++i)
                        point += Utility.GetPlayerRewardPoint(list[i].type, ranking);
                }
                base.Apply(value, point);
                players = list;
            }
        }
    }
}
