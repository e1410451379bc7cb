/*
 * Static helpers for league mode. They build league teams and AI rosters from the data tables and
 * register them with the league's team manager. They also wrap lookups into the schedule,
 * post-season, tournament and reward tables, map play and series types, and copy the user's streak
 * and season records into the match's game loader. The private properties resolve the managers
 * through singletons on every access, so these helpers need LeagueManager to hold a schedule
 * manager. Reward lookups return 0 when a table row is missing, which keeps ExpectedRewardInfo's
 * totals defined.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Manage;

using LeagueSeason;
using Match;

using Random = System.Random;
using League;
using Team = LeagueSeason.Team;
using TeamManager = LeagueSeason.TeamManager;

namespace League
{
    public static class Utility
    {
        static private MyClubManager myClubMgr { get { return ( Singleton<MyClubManager>.Inst ); } }
        static private LeagueManager leagueMgr { get { return ( Singleton<LeagueManager>.Inst ); } }
        static private ScheduleManager scheduleMgr { get { return ( leagueMgr.scheduleMgr ); } }
        static private TeamManager teamMgr { get { return ( leagueMgr.teamMgr ); } }

        //리그 팀 생성
        static public Team BuildKBOLeagueTeam(int teamTID, bool bMyTeam = false)
        {
            // Logs and returns null when the team id has no table row. Otherwise the new team is
            // created as MyClub or AI and added to the team manager before it is returned.
            TeamListData teamData = TeamListTBL.GetData(teamTID);

            if (teamData == null) {
                LogError("Create league team failed. {0}", teamTID);
                return ( null );
            }

            // The team starts with an empty Roster; BuildKBOLeagueAITeam sets the real roster
            // right after building.
            Team _team = new Team(teamTID, (int)(bMyTeam ? Team.State.MyClub : Team.State.AI), new Roster(), (int)Division.KBO, teamData.teamGroupData.teamDivision, bMyTeam);
            if (_team != null) {
                teamMgr.AddTeam(_team);
            }

            return ( _team );
        }

        static public Roster BuildLeagueRoster(int teamTID)
        {
            return (RosterFactory.BuildRoster_LeagueTeam(teamTID));
        }

        //리그 참가 팀 모두 생성
        static public bool BuildKBOLeagueAITeam(int myTeamTID)
        {
            //리그 참가 중인 AI 팀들 생성
            List<LeagueTeamListData> list = LeagueTeamListTBL.GetDataList();

            // A missing or empty league team list counts as a failure.
            if (list == null || 0 >= list.Count) {
                return (false);
            }

            // Stops at the first team that fails to build and returns false, leaving the teams
            // built so far registered in the team manager.
            foreach (LeagueTeamListData data in list)
            {
                if (data.teamTID == myTeamTID) {
                    continue;       // note: 유저 팀은 생성 안함
                }

                Team _team = BuildKBOLeagueTeam(data.teamTID);
                if (_team == null) {
                    return (false);
                }

                _team.SetTeamRoster(BuildLeagueRoster(data.teamTID));
            }

            return (true);
        }

        static public LeagueSpecData GetLeagueSpecData(int level)
        {
            return (LeagueSpecTBL.GetData(level));
        }

        static public List<LeagueScheduleData> GetLeagueSchedulList(int level)
        {
            return (LeagueScheduleTBL.GetSchedule(level));
        }

        static public List<PostSeasonMatchData> GetPostSeasonMatchList(int seriesCase)
        {
            return (LeaguePostSeasonTBL.GetMatchDataList(seriesCase));
        }

        static public List<PostSeasonScheduleData> GetPostSeasonScheduleList(SeriesType seriesType)
        {
            return (LeaguePostSeasonTBL.GetScheduleDataList((int)seriesType));
        }

        static public List<LeagueHomerunTournament> GetHomerunTournamentList()
        {
            return (LeagueHomerunTournamentTBL.GetDataList());
        }

        /// <summary>
        /// Example: a rank with no row in the pennant race reward table yields 0 points instead of
        /// an error; GetPlayerRewardPoint treats a missing row the same way.
        /// </summary>
        static public int GetTeamRankRewardPoint(int teamRank)
        {
            LeaguePennantRaceRewardData _data;

            _data = LeaguePennantRaceRewardTBL.GetData(teamRank);
            return ( _data != null ? _data.rewardMoney : 0 );
        }

        static public int GetPlayerRewardPoint(PlayerAwardType type, int ranking)
        {
            LeaguePlayerRewardData _data;

            _data = LeaguePlayerRewardTBL.GetData(type, ranking);
            return ( _data == null ? 0 : _data.gold );
        }

        /// <summary>
        /// Follows team list to team group to team division and returns the division's team id, or
        /// returns 0 as soon as any link is missing.
        /// </summary>
        static private int GetAllStarTeamTID(int teamTID)
        {
            TeamListData _tlData = TeamListTBL.GetData(teamTID);
            if (_tlData == null) { return ( 0 ); }

            TeamGroupData _tgData = TeamGroupTBL.GetData(_tlData.teamGroupTID);
            if (_tgData == null) { return ( 0 ); }

            TeamDivisionData _tdData = TeamDivisionTBL.GetData(_tgData.teamDivision);
            if (_tdData == null) { return ( 0 ); }

            return ( _tdData.teamTID );
        }

        /// <summary>
        /// Quick play maps to no module, and any type not listed here, including View, falls back
        /// to SingleView.
        /// </summary>
        static public PlayModuleType GetModuleType(PlayType type)
        {
            switch( type ) {
            case Match.PlayType.Play:      return ( PlayModuleType.SinglePlay );
            case Match.PlayType.Highlight: return ( PlayModuleType.SingleHighlight );
            case Match.PlayType.Quick:     return ( PlayModuleType.None);
            }
            return ( PlayModuleType.SingleView );
        }

        /// <summary>
        /// Pennant race and its result share one string. A series type not listed keeps id 0, which
        /// is still passed to the string lookup.
        /// </summary>
        static public string GetSeriesName(SeriesType seriesType)
        {
            int _stringID = 0;

            switch(seriesType)
            {
                case SeriesType.PennantRace:
                case SeriesType.PennantResult:
                    _stringID = 900901;
                    break;
                case SeriesType.PostSeason_C:
                    _stringID = 900903;
                    break;
                case SeriesType.PostSeason_B:
                    _stringID = 900904;
                    break;
                case SeriesType.PostSeason_A:
                    _stringID = 900905;
                    break;
                case SeriesType.PostSeason_S:
                    _stringID = 900906;
                    break;
            }

            return ( Manage.Utility.GetString(_stringID ) );
        }

        /// <summary>
        /// Runs only during the pennant race. For each player on the user's match team who has a
        /// streak record, it collects every one of the first ten streak slots that is still
        /// ongoing. The list is then handed to the loader's home or away side according to the user
        /// team's field type.
        /// </summary>
        static public bool BuildUserStreakRecords(DataManager matchMgr)
        {
            if (leagueMgr.scheduleMgr.isPennantRace != true) { return ( false ); }

            Team _team = leagueMgr.userTeam;
            if (_team == null) { return ( false ); }

            TeamInfo _tInfo = matchMgr.teamMgr.GetUserTeam();
            if (_tInfo == null) { return ( false ); }

            TeamRecordInfo _tri = _team.recordInfo;
            // A null record list counts as failure, while an empty one is a success that leaves
            // the loader untouched.
            if (_tri.streakRecords == null) {
                return ( false );
            }
            else if (_tri.streakRecords.Count <= 0) {
                return ( true );
            }

            // When the match has no loader yet, one is created with the match's play types and
            // attached, so later calls reuse it.
            GameLoader _loader = matchMgr.gameLoader;
            if (_loader == null) {
                _loader = new GameLoader();
                _loader.playTypeBegin = matchMgr.playTypeBegin;
                _loader.playType = matchMgr.playType;

                matchMgr.ApplyGameLoader(_loader);
            }

            if (_loader == null) { return ( false ); }

            // The capacity is only a size hint, derived from the number of streak records.
            List<xStreakRecord> _list = new List<xStreakRecord>(_tri.streakRecords.Count * 8);

            foreach (PlayerBase _pb in _tInfo.players)
            {
                StreakRecord _sr = _tri.FindStreakRecord(_pb.cardUID, 0);
                if (_sr != null)
                {
                    for (int i = 0; i < 10; ++i)
                    {
                        StreakRecord.Value _val;
                        _val = _sr[i];
                        if (0 < _val.ongoing) {     // note: 연속 기록이 진행 중인 것만 해당
                            _list.Add(new xStreakRecord(_sr.cardTID, i, (int)_val.ongoing));
                        }
                    }
                }
            }

            // A field type other than Home or Away assigns the list to neither side but still
            // returns true.
            switch (_tInfo.fieldType)
            {
            case FieldType.Home:
                _loader.homeTeamInfo.streakRecords = _list;
                break;
            case FieldType.Away:
                _loader.awayTeamInfo.streakRecords = _list;
                break;
            }

            return (true);
        }

        /// <summary>
        /// Gathers the batter and pitcher season records of every player on the match team at the
        /// given side and assigns them to that side of the loader. A player with both kinds of
        /// record contributes both.
        /// </summary>
        static public bool BuildLeaguePlayerRecords(DataManager matchMgr, FieldType fieldType)
        {
            TeamInfo _keepTeam = matchMgr.teamMgr.GetTeam(fieldType);
            if (_keepTeam == null) { return ( false ); }

            Team _team = teamMgr.FindTeam(_keepTeam.teamTID);
            // Outside all-star games, a match team with no matching league team is a failure.
            if (_team == null && !matchMgr.isAllStar) { return ( false ); }

            GameLoader _loader = matchMgr.gameLoader;
            if (_loader == null) {
                _loader = new GameLoader();
                _loader.playTypeBegin = matchMgr.playTypeBegin;
                _loader.playType = matchMgr.playType;

                matchMgr.ApplyGameLoader(_loader);
            }

            if (_loader == null) { return ( false ); }

            List<IRecord> _list = new List<IRecord>(36);

            IRecord _record = null;
            Roster _roster = leagueMgr.userRoster;

            foreach (PlayerBase _pb in _keepTeam.players)
            {
                if (_pb != null)
                {
                    if (matchMgr.isAllStar) {
                        // In an all-star game the match team need not be a league team, so _team
                        // is replaced by each player's own league team. Players found in no league
                        // team are skipped.
                        teamMgr.FindPlayerInTeam( _pb.cardUID, out _team );
                        if ( _team == null ) {
                            continue;
                        }
                    }

                    _record = _team.recordInfo.FindBatterRecord(_pb.cardUID, 0);
                    if (_record != null) {
                        _list.Add(_record);
                    }

                    _record = _team.recordInfo.FindPitcherRecord(_pb.cardUID, 0);
                    if (_record != null) {
                        _list.Add(_record);
                    }
                }
            }

            switch (_keepTeam.fieldType)
            {
            case FieldType.Home:
                _loader.homeTeamInfo.seasonRecords = _list;
                break;
            case FieldType.Away:
                _loader.awayTeamInfo.seasonRecords = _list;
                break;
            }

            return (true);
        }

        /// <summary>
        /// The message is formatted with string.Format first and then wrapped behind the class tag;
        /// the warning and error variants work the same way.
        /// </summary>
        static private void Log(string logMsg, params object[] args)
        {
            Debug.LogFormat("[League::Utility] {0}", string.Format(logMsg, args));
        }
        static private void LogWarning(string logMsg, params object[] args)
        {
            Debug.LogWarningFormat("[League::Utility] {0}", string.Format(logMsg, args));
        }
        static private void LogError(string logMsg, params object[] args)
        {
            Debug.LogErrorFormat("[League::Utility] {0}", string.Format(logMsg, args));
        }
    }
}
