/*
 * Builds league match schedules from table data for a season's ScheduleManager. The regular season
 * reads one row per match for the league level and numbers matches within each round. The
 * post-season reads one row per series, and per series a template of games that is repeated until
 * the series minimum is reached. Template sides are resolved through the series' first and second
 * teams, which are looked up by seed number before any game is added. ApplyPRSchedule,
 * ApplyPSSeries and ApplyPSSchedules return false when their table data is missing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace League
{
    using LeagueSeason;

    public class Scheduler : LeagueSeason.IScheduler
    {
        public Scheduler() { }

        #region [implementation IScheduler function]
        public int aAllstarTeamTID { get { return LeagueAllStarDefine.aTeamTID; } }
        public int bAllstarTeamTID { get { return LeagueAllStarDefine.bTeamTID; } }
        /// <summary>
        /// 정규시즌 스케줄 요청.
        /// </summary>
        public bool ApplyPRSchedule(ScheduleManager sMgr, MatchSchedule matchSchedule, ref bool bHomerunDerby)
        {
            List<LeagueScheduleData> list = Utility.GetLeagueSchedulList(sMgr.level);
            if (null == list)
                return false;

            if (null == matchSchedule)
                return false;

            matchSchedule.Set(list.Count);

            // Reset only after both null checks pass, so on a false return the caller's value is
            // left unchanged.
            bHomerunDerby = false;
            // -1 marks that no round has been seen yet. Rows in rounds 1, 1, 1, 2 get series match
            // numbers 1, 2, 3, then 1.
            int curRound = -1;
            int cntSeriesMatchNo = 1;
            foreach (var data in list)
            {
                if (data.round != curRound)
                {
                    curRound = data.round;
                    cntSeriesMatchNo = 1;
                }

                matchSchedule.Add(new MatchInfo(
                    data.round,
                    cntSeriesMatchNo++,
                    data.awayTeamID,
                    data.homeTeamID,
                    (sMgr.IsUserTeam(data.awayTeamID) || sMgr.IsUserTeam(data.homeTeamID)) ? true : false,
                    data.hrDerby, data.allStar, data.stadiumID));

                // A single row with a positive hrDerby value sets the flag for the whole schedule.
                if (0 < data.hrDerby)
                {
                    bHomerunDerby = true;
                }
            }

            return true;
        }

        /// <summary>
        /// 포스트시즌 시리즈 스케줄 요청.
        /// </summary>
        public bool ApplyPSSeries(ScheduleManager sMgr, List<PostSeasonSchedule> schedules)
        {
            // Series rows are chosen by the post-season case stored on the schedule info.
            List<PostSeasonMatchData> lstData = Utility.GetPostSeasonMatchList(sMgr.scheduleInfo.postSeasonCase);
            if (null == lstData)
                return false;

            if (null == schedules)
                schedules = new List<PostSeasonSchedule>();

            for (int i = 0; i < lstData.Count; i++)
            {
                var data = lstData[i];
                if (null == data)
                    continue;

                var schedule = new PostSeasonSchedule();
                // The table's seriesType integer is cast straight to SeriesType, so table values
                // must line up with the enum.
                schedule.Initialize(
                    (SeriesType)data.seriesType, data.seriesMatchNo, data.nextSeriesMatchNo, data.nextSeriesSeedNo,
                    data.victoryPoint, data.firstSeedNo, data.secondSeedNo, data.bonusPoint);

                schedules.Add(schedule);
            }

            return true;
        }

        public bool ApplyPSSchedules(ScheduleManager sMgr, PostSeasonSchedule psSchedule, MatchSchedule matchSchedule)
        {
            List<PostSeasonScheduleData> lstData = Utility.GetPostSeasonScheduleList(psSchedule.seriesType);
            if (null == lstData)
                return false;

            if (null == matchSchedule)
                return false;

            matchSchedule.Set(lstData.Count);

            // A seed of 0 or less leaves that slot unresolved without failing. A positive seed
            // that matches no team logs an error and returns before any games are added.
            if (0 < psSchedule.firstTeamSeedNo)
            {
                psSchedule.firstTeam.SetTeam(sMgr.teamMgr.FindTeamBySeedNo(psSchedule.firstTeamSeedNo));
                if (false == psSchedule.firstTeam.isValid)
                {
                    Debug.LogErrorFormat("[League::Scheduler] {0} First.Team(seed.{1}) find is failed!", psSchedule.seriesType.ToString(), psSchedule.firstTeamSeedNo);
                    return false;
                }
            }

            if (0 < psSchedule.secondTeamSeedNo)
            {
                psSchedule.secondTeam.SetTeam(sMgr.teamMgr.FindTeamBySeedNo(psSchedule.secondTeamSeedNo));
                if (false == psSchedule.secondTeam.isValid)
                {
                    Debug.LogErrorFormat("[League::Scheduler] {0} Second.Team(seed.{1}) find is failed!", psSchedule.seriesType.ToString(), psSchedule.secondTeamSeedNo);
                    return false;
                }
            }

            // Each pass appends the whole template, with rounds continuing from matchCount + 1, so
            // the total can exceed the minimum by up to one template length less one.
            while (matchSchedule.matchCount < psSchedule.minMatchCount)
            {
                MakeUpSchedule(psSchedule, matchSchedule, matchSchedule.matchCount + 1, lstData);
            }

            return true;
        }

        public bool RefreshPSSchedules(PostSeasonSchedule psSchedule, MatchSchedule matchSchedule, int drawCount)
        {
            // Draws lengthen the required series. With minMatchCount 4 and 1 draw, a 4-game
            // schedule gets one more template pass, starting at round 5.
            int minCount = drawCount + psSchedule.minMatchCount;
            if (matchSchedule.matchCount < minCount)
            {
                MakeUpSchedule(psSchedule, matchSchedule, matchSchedule.matchCount + 1, Utility.GetPostSeasonScheduleList(psSchedule.seriesType));
            }

            return false;
        }
        #endregion

        #region [private function]
        /// <summary>
        /// Appends one pass of the template; ApplyPSSchedules repeats it up to minMatchCount, so
        /// with two rows and a minimum of 3 it makes 4 matches.
        /// </summary>
        private void MakeUpSchedule(PostSeasonSchedule psSchedule, MatchSchedule matchSchedule, int round, List<PostSeasonScheduleData> lstData)
        {
            {
                for (int i = 0; i < lstData.Count; ++i)
                {
                    PostSeasonScheduleData data = lstData[i];
                    if (null != data)
                    {
                        // Template rows name sides by key: firstTeamKey maps to the first team,
                        // and any other value maps to the second team.
                        PostSeasonSchedule.TEAM awayTeam = PostSeasonSchedule.firstTeamKey == data.awayTeam ? psSchedule.firstTeam : psSchedule.secondTeam;
                        PostSeasonSchedule.TEAM homeTeam = PostSeasonSchedule.firstTeamKey == data.homeTeam ? psSchedule.firstTeam : psSchedule.secondTeam;

                        // round increases per game, so later passes keep counting upward. A null
                        // TEAM falls back to the raw template value as the team id, and every game
                        // shares the series match number and the user-match flag.
                        matchSchedule.Add(new MatchInfo(round++, psSchedule.seriesMatchNo,
                            null != awayTeam ? awayTeam.teamID : data.awayTeam,
                            null != homeTeam ? homeTeam.teamID : data.homeTeam,
                            psSchedule.isUserMatch,
                            0, 0, 0));
                    }
                }
            }
        }
        #endregion
    }
}
