/*
 * Draws the post-season bracket. Apply first collects the losing team of each of four post-season
 * series, then fills five team slots by rank and the four series items, colouring eliminated teams
 * differently. Each series item gets win counts and per-team pass flags only when the selected
 * series comes later in SeriesType order than that item's series; otherwise the scores stay 0.
 * Clicks on any series item go through OnItemClick to onItemSelect, and SetSelectItem highlights
 * the item matching a series type. CalcLoseTeam must run before the other steps, because they read
 * loseTeams.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LeagueSeason;

public class LeagueSeasonTournamentUI : UIBase
{
    [SerializeField]
    private TeamUI[] uiTeams;
    [SerializeField]
    private LeagueSeasonTournamentItemUI uiWildCard;
    [SerializeField]
    private LeagueSeasonTournamentItemUI uiSemiPlayoff;
    [SerializeField]
    private LeagueSeasonTournamentItemUI uiPlayoff;
    [SerializeField]
    private LeagueSeasonTournamentItemUI uiKoreanSeries;
    public Action<LeagueSeason.SeriesType> onItemSelect = null;
    /// <summary>
    /// Holds the IDs of teams that lost a post-season series, rebuilt on each Apply. It drives both
    /// the slot colours and each series' pass flags.
    /// </summary>
    List<int> loseTeams = new List<int>(4); // 130814 : 같은 팀들 색 다르게 보이게 처리.

    public void Apply(LeagueSeason.ScheduleManager scheduleMgr)
    {
        LeagueSeason.SeriesType selectType = scheduleMgr.seriesType;

        CalcLoseTeam(scheduleMgr);

        ApplyTeam(scheduleMgr);

        ApplyWildCard(scheduleMgr);

        ApplySemiPlayoff(scheduleMgr);

        ApplyPlayoff(scheduleMgr);

        ApplyKoreanSeries(scheduleMgr);
    }

    /// <summary>
    /// Exactly one item is highlighted when seriesType is one of the four post-season types; any
    /// other value clears all four.
    /// </summary>
    public void SetSelectItem(LeagueSeason.SeriesType seriesType)
    {
        uiWildCard.SetSelect(LeagueSeason.SeriesType.PostSeason_C == seriesType);
        uiSemiPlayoff.SetSelect(LeagueSeason.SeriesType.PostSeason_B == seriesType);
        uiPlayoff.SetSelect(LeagueSeason.SeriesType.PostSeason_A == seriesType);
        uiKoreanSeries.SetSelect(LeagueSeason.SeriesType.PostSeason_S == seriesType);
    }

    [Serializable]
    public class TeamUI
    {
        public Unit.UnitTeamUI unit_Team;
        public GameObject go_MyTeam;
        public ColorSetter colorSetter;
    }

    private void CalcLoseTeam(LeagueSeason.ScheduleManager scheduleMgr)
    {
        loseTeams.Clear();
        for (int i = 0; i < 4; ++i)
        {
            // Relies on the four series types being consecutive enum values starting at
            // PostSeason_C.
            var schduleID = LeagueSeason.SeriesType.PostSeason_C + i;
            // A non-positive ID means no loser is recorded, so series without a result add
            // nothing.
            int loseTID = scheduleMgr.postSeason.GetTeamIDByResult(schduleID, 1, false);
            if (0 < loseTID)
                loseTeams.Add(loseTID);
        }
    }

    void ApplyTeam(LeagueSeason.ScheduleManager scheduleMgr)
    {
        // uiTeams is read in reverse rank order: slot 0 shows rank 5 and slot 4 shows rank 1, so
        // the array needs at least five entries.
        for (int i = 0; i < 5; ++i)
        {
            int rank = 5 - i;
            var teambase = scheduleMgr.teamMgr.FindTeamByRank(rank);

            // 131022 : 유틸 사용하기 때문에 null 체크.
            if (null != uiTeams[i].unit_Team)
                uiTeams[i].unit_Team.Apply(teambase.teamTID);

            UIUtil.SetActive(uiTeams[i].go_MyTeam, teambase.isUserTeam);
            // Teams in loseTeams get Custom1 and all others get Custom0.
            if (loseTeams.Contains(teambase.teamTID)) // 같은 팀들 색 다르게 보이게 처리.
            {
                uiTeams[i].colorSetter.SetColor(ColorSetter.State.Custom1); // 130814 : 같은팀은 라이트.
            }
            else
            {
                uiTeams[i].colorSetter.SetColor(ColorSetter.State.Custom0);  // 130814 : 같은팀은 라이트.
            }
        }
    }

    void ApplyWildCard(LeagueSeason.ScheduleManager scheduleMgr)
    {
        // 131022 : 유틸 사용하기 때문에 null 체크.
        if (null == uiWildCard)
            return;

        // Only match 1 of the series is read, and its win counts serve as the series score.
        LeagueSeason.SeriesType seriesType = LeagueSeason.SeriesType.PostSeason_C;
        LeagueSeason.SeriesType selectSeriesType = scheduleMgr.seriesType;

        LeagueSeason.PostSeasonSchedule schedule = scheduleMgr.postSeason.FindScheduleByMatchNo(seriesType, 1);

        int firstScore = 0;
        int secondScore = 0;

        // Before any result is applied, both teams count as passing only when this is the selected
        // series itself. For any other series without a shown result, both flags are false.
        bool isFirstPass = (selectSeriesType == seriesType);
        bool isSecondPass = (selectSeriesType == seriesType);

        // For example, with the selection past this series and a 3–1 result, the scores become 3
        // and 1, and only the team absent from loseTeams is marked as passing.
        if (schedule != null && seriesType < selectSeriesType)
        {
            firstScore = schedule.GetTeamWinCount(schedule.firstTeam.teamID);
            secondScore = schedule.GetTeamWinCount(schedule.secondTeam.teamID);

            isFirstPass = !loseTeams.Contains(schedule.firstTeam.teamID); // 130814 : 같은팀이면 true.
            isSecondPass = !loseTeams.Contains(schedule.secondTeam.teamID); // 130814 : 같은팀이면 true.
        }

        // Reassigned on every Apply, so the item always forwards clicks to this UI's handler.
        uiWildCard.onItemClick = OnItemClick;
        uiWildCard.Apply(seriesType, selectSeriesType, secondScore, firstScore, isSecondPass, isFirstPass);
    }

    void ApplySemiPlayoff(LeagueSeason.ScheduleManager scheduleMgr)
    {
        // 131022 : 유틸 사용하기 때문에 null 체크.
        if (null == uiSemiPlayoff)
            return;

        // Same steps as the wild card item, for PostSeason_B.
        LeagueSeason.SeriesType seriesType = LeagueSeason.SeriesType.PostSeason_B;
        LeagueSeason.SeriesType selectSeriesType = scheduleMgr.seriesType;

        LeagueSeason.PostSeasonSchedule schedule = scheduleMgr.postSeason.FindScheduleByMatchNo(seriesType, 1);

        int firstScore = 0;
        int secondScore = 0;

        bool isFirstPass = (selectSeriesType == seriesType);
        bool isSecondPass = (selectSeriesType == seriesType);

        if (schedule != null && seriesType < selectSeriesType)
        {
            firstScore = schedule.GetTeamWinCount(schedule.firstTeam.teamID);
            secondScore = schedule.GetTeamWinCount(schedule.secondTeam.teamID);

            isFirstPass = !loseTeams.Contains(schedule.firstTeam.teamID); // 130814 : 같은팀이면 true.
            isSecondPass = !loseTeams.Contains(schedule.secondTeam.teamID); // 130814 : 같은팀이면 true.
        }

        uiSemiPlayoff.onItemClick = OnItemClick;
        uiSemiPlayoff.Apply(seriesType, selectSeriesType, secondScore, firstScore, isSecondPass, isFirstPass);
    }

    void ApplyPlayoff(LeagueSeason.ScheduleManager scheduleMgr)
    {
        // 131022 : 유틸 사용하기 때문에 null 체크.
        if (null == uiPlayoff)
            return;

        // Same steps as the wild card item, for PostSeason_A.
        LeagueSeason.SeriesType seriesType = LeagueSeason.SeriesType.PostSeason_A;
        LeagueSeason.SeriesType selectSeriesType = scheduleMgr.seriesType;

        LeagueSeason.PostSeasonSchedule schedule = scheduleMgr.postSeason.FindScheduleByMatchNo(seriesType, 1);

        int firstScore = 0;
        int secondScore = 0;

        bool isFirstPass = (selectSeriesType == seriesType);
        bool isSecondPass = (selectSeriesType == seriesType);

        if (schedule != null && seriesType < selectSeriesType)
        {
            firstScore = schedule.GetTeamWinCount(schedule.firstTeam.teamID);
            secondScore = schedule.GetTeamWinCount(schedule.secondTeam.teamID);

            isFirstPass = !loseTeams.Contains(schedule.firstTeam.teamID); // 130814 : 같은팀이면 true.
            isSecondPass = !loseTeams.Contains(schedule.secondTeam.teamID); // 130814 : 같은팀이면 true.
        }

        uiPlayoff.onItemClick = OnItemClick;
        uiPlayoff.Apply(seriesType, selectSeriesType, secondScore, firstScore, isSecondPass, isFirstPass);
    }

    void ApplyKoreanSeries(LeagueSeason.ScheduleManager scheduleMgr)
    {
        // 131022 : 유틸 사용하기 때문에 null 체크.
        if (null == uiKoreanSeries)
            return;

        // Same steps as the wild card item, for PostSeason_S.
        LeagueSeason.SeriesType seriesType = LeagueSeason.SeriesType.PostSeason_S;
        LeagueSeason.SeriesType selectSeriesType = scheduleMgr.seriesType;

        LeagueSeason.PostSeasonSchedule schedule = scheduleMgr.postSeason.FindScheduleByMatchNo(seriesType, 1);

        int firstScore = 0;
        int secondScore = 0;

        bool isFirstPass = (selectSeriesType == seriesType);
        bool isSecondPass = (selectSeriesType == seriesType);

        if (schedule != null && seriesType < selectSeriesType)
        {
            firstScore = schedule.GetTeamWinCount(schedule.firstTeam.teamID);
            secondScore = schedule.GetTeamWinCount(schedule.secondTeam.teamID);

            isFirstPass = !loseTeams.Contains(schedule.firstTeam.teamID); // 130814 : 같은팀이면 true.
            isSecondPass = !loseTeams.Contains(schedule.secondTeam.teamID); // 130814 : 같은팀이면 true.
        }

        uiKoreanSeries.onItemClick = OnItemClick;
        uiKoreanSeries.Apply(seriesType, selectSeriesType, secondScore, firstScore, isSecondPass, isFirstPass);
    }

    void OnItemClick(LeagueSeason.SeriesType seriesType)
    {
        // Clicks are dropped when no listener is set.
        if (null != onItemSelect)
        {
            onItemSelect(seriesType);
        }
    }
}
