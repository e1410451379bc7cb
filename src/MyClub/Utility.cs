/*
 * Static helpers for the MyClub mode that read game tables, season state and the MyClubManager
 * singleton. Season helpers build teams and copy streak and season records into a match's
 * GameLoader, creating that loader if the match has none yet. Other groups turn table rows into UI
 * text and icons, skill and training costs, auction prices and trade probabilities. Match-time
 * helpers write bonus stats from training, attributes, head coach and equipment into
 * Match.xPlayerData. Season, schedule and team data are always reached through the myClubMgr
 * chain, so the manager must hold a season before those helpers run.
 */
namespace MyClub
{
    using Manage;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.U2D;
    using UnityEngine.UI;

    /// <summary>
    /// 마이클럽 유틸리티 클래스
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// 시즌 데이터 매니저
        /// </summary>
        private static Season seasonMgr
        {
            // Each access walks myClubMgr.season again, so it always reflects the season the
            // manager holds at that moment.
            get { return myClubMgr.season; }
        }

        // 시즌 스케쥴 매니저
        private static LeagueSeason.ScheduleManager scheduleMgr
        {
            // Every season helper goes through this schedule manager. It holds the user team, the
            // user roster, the pennant-race flag and the record rankings.
            get { return seasonMgr.scheduleMgr; }
        }

        /// <summary>
        /// 팀 데이터 매니저
        /// </summary>
        private static LeagueSeason.TeamManager teamMgr
        {
            // Reached through scheduleMgr. BuildSeasonTeam registers new teams here, and the
            // record builders look teams and players up here.
            get { return scheduleMgr.teamMgr; }
        }

        /// <summary>
        /// 시즌의 유저팀 로스터 가져오기
        /// </summary>
        public static Roster GetUserTeamRoster()
        {
            // Comes from the schedule manager. It is not necessarily the same object as
            // myClubMgr.roster, which BuildSeasonTeam uses for the user's team.
            return scheduleMgr.userRoster;
        }

        /// <summary>
        /// 시즌팀 생성하기
        /// </summary>
        public static LeagueSeason.Team BuildSeasonTeam(int seasonLevel, int teamTID, bool bMyTeam = false)
        {
            // A missing TeamList row stops team creation before any roster is built, and no team
            // is registered.
            TeamListData data = TeamListTBL.GetData(teamTID);
            if (data == null)
            {
                Debug.LogErrorFormat("[MyClub::Season] Create league team failed. {0}", teamTID);
                return null;
            }

            // AI teams get a roster generated for the given season level. The user's team reuses
            // the club's own roster object.
            var roster = !bMyTeam ? RosterFactory.BuildRoster_MyClubSeasonAITeam(seasonLevel, teamTID) : myClubMgr.roster;
            // The second argument is 0 for the user's team and 1 for AI teams. The division comes
            // from the team's group row in the TeamList table.
            var team = new LeagueSeason.Team(teamTID, (bMyTeam ? 0 : 1), roster, 1, data.teamGroupData.teamDivision, bMyTeam);
            if (team != null)
            {
                // Registering the team with the team manager makes it reachable through FindTeam
                // and FindPlayerInTeam when records are built later.
                teamMgr.AddTeam(team);
            }

            return team;
        }

        /// <summary>
        /// 팀 리그 데이터 가져오기
        /// </summary>
        public static TeamGroupData GetTeamGroupData(int teamTID)
        {
            // Resolves in two steps: the team TID gives its group TID, and that group TID gives
            // the group row.
            return Manage.Utility.GetTeamGroupData(Manage.Utility.GetTeamGroupTIDFromTeamTID(teamTID));
        }

        /// <summary>
        /// 시즌 스펙 정보 가져오기
        /// </summary>
        public static SeasonSpecData GetSeasonSpecData(int level)
        {
            // Thin wrapper over the table lookup, keyed by season level.
            return SeasonSpecTBL.GetData(level);
        }

        /// <summary>
        /// 시즌 스케쥴 리스트 가져오기
        /// </summary>
        public static List<SeasonScheduleData> GetScheduleList(int level)
        {
            // Returns the season's schedule rows for the given level, straight from the table.
            return SeasonScheduleTBL.GetSchedule(level);
        }

        /// <summary>
        /// 포스트시즌 리소스 리스트 가져오기
        /// </summary>
        public static List<SeasonPostSeasonMatchData> GetPostSeasonMatchList(int seriesCase)
        {
            // The seriesCase value is passed to the table unchanged.
            return SeasonPostSeasonTBL.GetMatchDataList(seriesCase);
        }

        /// <summary>
        /// 포스트 시즌 스케쥴 리스트 가져오기
        /// </summary>
        public static List<SeasonPostSeasonScheduleData> GetPostSeasonScheduleList(LeagueSeason.SeriesType seriesType)
        {
            // The series type enum is cast to its integer value to key the post-season schedule
            // table.
            return SeasonPostSeasonTBL.GetScheduleDataList((int)seriesType);
        }

        /// <summary>
        /// 홈런 토너먼트 리스트 가져오기
        /// </summary>
        public static List<SeasonHomerunTournament> GetHomerunTournamentList()
        {
            // Returns the whole homerun tournament table list with no filtering.
            return SeasonHomerunTournamentTBL.GetDataList();
        }

        /// <summary>
        /// 포스트시즌 결과 TBL 인덱스 확인
        /// </summary>
        public static int CheckPostSeasonResultTBLIndex(int seriesRank)
        {
            // The int argument is cast directly to SeriesType, so its numeric value must match
            // that enum. For example, passing (int)SeriesType.PostSeason_A yields 3.
            switch ((LeagueSeason.SeriesType)seriesRank)
            {
                case LeagueSeason.SeriesType.SeriesResult: return 1;        // 키즈컵 결과
                case LeagueSeason.SeriesType.PostSeason_S: return 2;        // S 시리즈
                case LeagueSeason.SeriesType.PostSeason_A: return 3;        // A 시리즈
                case LeagueSeason.SeriesType.PostSeason_B: return 4;        // B 시리즈
                case LeagueSeason.SeriesType.PostSeason_C: return 5;        // C 시리즈
                // Any other series type, such as PennantRace, maps to 0.
                default: return 0;
            }
        }

        /// <summary>
        /// 포스트시즌 개인타이틀 순위 보상 포인트
        /// </summary>
        public static int GetPlayerRewardPoint(LeagueSeason.PlayerAwardType type, int ranking)
        {
            // Returns 0 for every award type and ranking.
            return 0;
        }

        /// <summary>
        /// 시리즈 명 가져오기
        /// </summary>
        public static string GetSeriesName(LeagueSeason.SeriesType seriesType)
        {
            // Series types not listed below leave the ID at 0, and that 0 is still passed to the
            // string lookup.
            int stringID = 0;

            switch (seriesType)
            {
                // PennantRace and PennantResult share one display name.
                case LeagueSeason.SeriesType.PennantRace:
                case LeagueSeason.SeriesType.PennantResult:
                    stringID = 900901;      // 페넌트레이스
                    break;

                case LeagueSeason.SeriesType.PostSeason_C:
                    stringID = 900903;      // C 시리즈
                    break;

                case LeagueSeason.SeriesType.PostSeason_B:
                    stringID = 900904;      // B 시리즈
                    break;

                case LeagueSeason.SeriesType.PostSeason_A:
                    stringID = 900905;      // A 시리즈
                    break;

                case LeagueSeason.SeriesType.PostSeason_S:
                    stringID = 900906;      // S 시리즈
                    break;

                case LeagueSeason.SeriesType.SeriesResult:
                    stringID = 900902;      // 키즈컵
                    break;
            }

            // The chosen ID is resolved through the shared string table.
            return Manage.Utility.GetString(stringID);
        }

        /// <summary>
        /// 팀 TID 로 팀 그룹 테이블의 팀 디비전 팀 TID 가져오기
        /// </summary>
        private static int GetAllStarTeamTID(int teamTID)
        {
            // Walks TeamList, then TeamGroup, then TeamDivision. A missing row at any step returns
            // 0 instead of a team TID.
            TeamListData teamData = TeamListTBL.GetData(teamTID);
            if (teamData == null)
                return 0;

            TeamGroupData teamGroupData = TeamGroupTBL.GetData(teamData.teamGroupTID);
            if (teamGroupData == null)
                return 0;

            TeamDivisionData divisionData = TeamDivisionTBL.GetData(teamGroupData.teamDivision);
            if (divisionData == null)
                return 0;

            return divisionData.teamTID;
        }

        /// <summary>
        /// 플레이 타입에 따른 플레이어 모드 형태 가져오기
        /// </summary>
        public static Match.PlayModuleType GetModuleType(Match.PlayType type)
        {
            // Play and Highlight map to single-player modules, and Quick maps to None. Every other
            // play type falls through to SingleView.
            switch (type)
            {
                case Match.PlayType.Play:
                    return Match.PlayModuleType.SinglePlay;

                case Match.PlayType.Highlight:
                    return Match.PlayModuleType.SingleHighlight;

                case Match.PlayType.Quick:
                    return Match.PlayModuleType.None;
            }

            return Match.PlayModuleType.SingleView;
        }

        /// <summary>
        /// 선수 연속 기록 정보 만들기 (게임 시작시)
        /// </summary>
        public static bool BuildUserStreakRecords(Match.DataManager matchMgr)
        {
            // 리그 시즌의 페넌트 레이스가 아닐때
            if (!scheduleMgr.isPennantRace)
                return false;

            // The season's own user team holds the streak records. The match-side team info
            // supplies the players actually taking part in this game.
            LeagueSeason.Team userTeam = scheduleMgr.userTeam;
            if (userTeam == null)
                return false;

            Match.TeamInfo userTeamInfo = matchMgr.teamMgr.GetUserTeam();
            if (userTeamInfo == null)
                return false;

            LeagueSeason.TeamRecordInfo teamRecordInfo = userTeam.recordInfo;
            // A null streak list means no record info to read and returns false. An empty list is
            // a success with nothing to copy, so the loader is left untouched.
            if (teamRecordInfo.streakRecords == null)
                return false;

            if (teamRecordInfo.streakRecords.Count <= 0)
                return true;

            // 매치데이터 GameLoader
            Match.GameLoader loader = matchMgr.gameLoader;
            // A match without a loader gets a new one. It copies the match's play types and is
            // attached through ApplyGameLoader before records are written to it.
            if (loader == null)
            {
                loader = new Match.GameLoader();
                loader.playTypeBegin = matchMgr.playTypeBegin;
                loader.playType = matchMgr.playType;

                matchMgr.ApplyGameLoader(loader);
            }

            if (loader == null)
                return false;

            // The capacity reserves eight entries per streak record as a starting size. The list
            // still grows if more ongoing streaks are found.
            List<Match.xStreakRecord> streakRecords = new List<Match.xStreakRecord>(teamRecordInfo.streakRecords.Count * 8);
            // Only players in the match team info are included. A season streak record for a
            // player not fielded in this game is skipped.
            foreach (PlayerBase player in userTeamInfo.players)
            {
                StreakRecord record = teamRecordInfo.FindStreakRecord(player.cardUID);
                if(record != null)
                {
                    // Each streak record is read at slots 0 to 9. Every slot with an ongoing count
                    // above zero becomes one xStreakRecord carrying that slot index.
                    for(int nIndex = 0; nIndex < 10; ++nIndex)
                    {
                        StreakRecord.Value value = record[nIndex];
                        if(0 < value.ongoing)
                        {
                            streakRecords.Add(new Match.xStreakRecord(record.cardTID, nIndex, (int)value.ongoing));
                        }
                    }
                }
            }

            // GameLoader 에 연속 기록 설정
            switch (userTeamInfo.fieldType)
            {
                // 홈팀
                case FieldType.Home:
                    // The list goes to whichever side the user team plays on. A field type that is
                    // neither Home nor Away writes nothing but still returns true.
                    loader.homeTeamInfo.streakRecords = streakRecords;
                    break;

                // 어웨이팀
                case FieldType.Away:
                    loader.awayTeamInfo.streakRecords = streakRecords;
                    break;
            }

            return true;
        }

        /// <summary>
        /// 개인 기록 랭크 정보 업데이트
        /// </summary>
        public static bool BuildPlayerRecRankInfo(Match.DataManager matchMgr, FieldType fieldType, int limitRanking = 5)
        {
            // Returns false only when the match has no team for the given field; otherwise it
            // returns true.
            Match.TeamInfo teamInfo = matchMgr.teamMgr.GetTeam(fieldType);
            if (teamInfo == null)
                return false;
            
            // 자신의 리그 찾기
            int league = scheduleMgr.userTeamLeague;

            TeamGroupData groupData = Manage.Utility.GetTeamGroupData(teamInfo.teamGroupTID);
            if (groupData != null)
            {
                league = 1;
            }

            return true;
        }

        /// <summary>
        /// 개인 랭킹 정보 가져오기 (16비트 정보로 구성)
        /// </summary>
        public static long GetPlayerRecRankInfo(int league, int uniqueId, int limitRanking = 5)
        {
            // The limit is clamped to the range 0 to 15. A request of 20 becomes 15, and a
            // negative request becomes 0, which no ranking can meet.
            limitRanking = Mathf.Clamp(limitRanking, 0, 15);

            // 리그에 랭킹 정보 가져오기
            LeagueSeason.PlayerRecRanking ranking = scheduleMgr.playerRecRankingEx.GetRecRanking(league);
            // A league with no ranking data yields 0, the same value as a player with no
            // qualifying ranks.
            if (ranking == null)
                return 0;

            // Pitcher and batter rankings are both written into this one PlayerRecRank. Its value
            // is returned as the long result.
            LeagueSeason.PlayerRecRank rank = new LeagueSeason.PlayerRecRank();

            // 투수 TOP 5 순위
            List<LeagueSeason.TopRankerInfo> pitcherTopRankers = ranking.recTopRankers.GetTopRankInfoOfPitcher(uniqueId);
            // A ranking counts when it is at or below the limit. With the default limit 5, ranks 1
            // through 5 are set and rank 6 is ignored.
            if (0 < pitcherTopRankers.Count)
            {
                foreach (LeagueSeason.TopRankerInfo info in pitcherTopRankers)
                {
                    // TOP 5 이내에 포함
                    if (info.ranking <= limitRanking)
                        rank.SetRanking(info.recType, info.ranking);
                }
            }

            // 타자 TOP 5 순위
            {
                // Batter ranks are written after pitcher ranks, into the same rank object and
                // under the same limit.
                List<LeagueSeason.TopRankerInfo> batterTopRankers = ranking.recTopRankers.GetTopRankInfoOfBatter(uniqueId);
                if (0 < batterTopRankers.Count)
                {
                    foreach (LeagueSeason.TopRankerInfo info in batterTopRankers)
                    {
                        // TOP 5 이내에 포함
                        if (info.ranking <= limitRanking)
                            rank.SetRanking(info.recType, info.ranking);
                    }
                }
            }

            // The returned value is whatever SetRanking has packed into the rank object. Zero
            // means no ranks were set.
            return rank.value;
        }

        /// <summary>
        /// 시즌 데이터 (스트링 타입) 정보 만들기
        /// </summary>
        public static bool BuildSeasonPlayerRecords(Match.DataManager matchMgr, FieldType fieldType)
        {
            // Returns false when the match has no team on that field.
            Match.TeamInfo teamInfo = matchMgr.teamMgr.GetTeam(fieldType);
            if (teamInfo == null)
                return false;

            // Outside an All-Star game the team must exist in the season team manager. In an
            // All-Star game a missing team is allowed, because each player's own team is looked up
            // below.
            LeagueSeason.Team seasonTeam = teamMgr.FindTeam(teamInfo.teamTID);
            if (seasonTeam == null)
            {
                // 올스타는 다른 팀의 선수들도 포함한다.
                if (!matchMgr.isAllStar)
                    return false;
            }

            // 매치데이터 GameLoader
            Match.GameLoader loader = matchMgr.gameLoader;
            // Same loader rule as the streak builder: if the match has none, one is created with
            // the match's play types and applied before records are stored in it.
            if (loader == null)
            {
                loader = new Match.GameLoader();
                loader.playTypeBegin = matchMgr.playTypeBegin;
                loader.playType = matchMgr.playType;

                matchMgr.ApplyGameLoader(loader);
            }

            if (loader == null)
                return false;

            // 36 is only the starting capacity. Each player can add up to two records, one batter
            // and one pitcher.
            List<IRecord> records = new List<IRecord>(36);

            IRecord rec = null;
            Roster userRoster = scheduleMgr.userRoster;

            // 게임에 투입된 선수들의 정보
            foreach (PlayerBase player in teamInfo.players)
            {
                // Null entries in the match team list are skipped.
                if (player == null)
                    continue;

                // 올스타 시 팀이 다른 선수 기록 정보 따로 찾기
                if (matchMgr.isAllStar)
                {
                    // In an All-Star game seasonTeam is replaced for each player by the team that
                    // owns that card. Players with no owning team are left out.
                    teamMgr.FindPlayerInTeam(player.cardUID, out seasonTeam);
                    if (seasonTeam == null)
                        continue;
                }

                // 타자 기록
                rec = seasonTeam.recordInfo.FindBatterRecord(player.cardUID);
                // A player can have a batter record, a pitcher record or both. Each one found is
                // added separately.
                if (rec != null)
                    records.Add(rec);

                // 투수 기록
                rec = seasonTeam.recordInfo.FindPitcherRecord(player.cardUID);
                if (rec != null)
                    records.Add(rec);
            }

            // 필드팀에 따른 정보 설정하기
            switch (teamInfo.fieldType)
            {
                // 홈팀
                case FieldType.Home:
                    // The records go to the side the team plays on. Any other field type stores
                    // nothing but still returns true.
                    loader.homeTeamInfo.seasonRecords = records;
                    break;

                // 어웨이팀
                case FieldType.Away:
                    loader.awayTeamInfo.seasonRecords = records;
                    break;
            }

            return true;
        }

        /// <summary>
        /// 시즌부에 개인 타이틀 타입을 기록 (플레이어 기록) 타입으로 변경하기
        /// </summary>
        public static UnitEnum.PlayerRecord ConvertToRecord(LeagueSeason.PlayerAwardType awardType)
        {
            // Maps award categories one to one onto player record types.
            switch (awardType)
            {
                case LeagueSeason.PlayerAwardType.Batter_AVG:           // 타자 - 타율
                    return UnitEnum.PlayerRecord.B_AVG;

                case LeagueSeason.PlayerAwardType.Batter_Hits:          // 타자 - 안타
                    return UnitEnum.PlayerRecord.B_HIT;

                case LeagueSeason.PlayerAwardType.Batter_Homerun:       // 타자 - 홈런
                    return UnitEnum.PlayerRecord.B_Homerun;

                case LeagueSeason.PlayerAwardType.Batter_Steal:         // 타자 - 도루
                    return UnitEnum.PlayerRecord.B_SB;

                case LeagueSeason.PlayerAwardType.Batter_RBI:           // 타자 - 타점
                    return UnitEnum.PlayerRecord.B_RBI;

                case LeagueSeason.PlayerAwardType.Batter_Runs:          // 타자 - 득점
                    return UnitEnum.PlayerRecord.B_Runs;

                case LeagueSeason.PlayerAwardType.Batter_OBP:           // 타자 - 출루율
                    return UnitEnum.PlayerRecord.B_OBP;

                case LeagueSeason.PlayerAwardType.Batter_SLG:           // 타자 - 장타율
                    return UnitEnum.PlayerRecord.B_SLG;

                case LeagueSeason.PlayerAwardType.Pitcher_Win:          // 투수 - 승
                    return UnitEnum.PlayerRecord.P_Win;

                case LeagueSeason.PlayerAwardType.Pitcher_Save:         // 투수 - 세이브
                    return UnitEnum.PlayerRecord.P_Save;

                case LeagueSeason.PlayerAwardType.Pitcher_WHIP:         // 투수 - WHIP
                    return UnitEnum.PlayerRecord.P_WHIP;

                case LeagueSeason.PlayerAwardType.Pitcher_Innings:      // 투수 - 이닝
                    return UnitEnum.PlayerRecord.P_Inning;

                case LeagueSeason.PlayerAwardType.Pitcher_SO:           // 투수 - 탈삼진
                    return UnitEnum.PlayerRecord.P_PStrikeOut;

                case LeagueSeason.PlayerAwardType.Pitcher_ERA:          // 투수 - 평균자책점
                    return UnitEnum.PlayerRecord.P_ERA;

                case LeagueSeason.PlayerAwardType.Pitcher_Hold:         // 투수 - 홀드
                    return UnitEnum.PlayerRecord.P_Hold;
            }

            // Award types not listed above, including any added to the enum later, map to None.
            return UnitEnum.PlayerRecord.None;
        }

        /// <summary>
        /// MyClubManager 유틸
        /// </summary>
        public static MyClubManager myClubMgr
        {
            // Every manager access in this class starts from this singleton.
            get { return Singleton<MyClubManager>.Inst; }
        }

        /// <summary>
        /// MyClub 아틀라스
        /// </summary>
        public static SpriteAtlas GetMyClubAtlas()
        {
            // Loads the MyClub sprite atlas from the UI resources. The grade-icon setters below
            // take their sprites from it.
            return Singleton<AssetManager>.Inst.LoadAssetRes<SpriteAtlas>(RESOURCE_TYPE.UI, "UIAtlas", string.Empty, "MyClub");
        }

        /// <summary>
        /// Returns null when the card kind has no define row or no resource row. Otherwise it
        /// returns the shared PlayerCardIcon atlas, whatever the card kind.
        /// </summary>
        public static SpriteAtlas GetCardKindAtlas(int cardKindTID) 
        {
            SpriteAtlas atlas = null;

            PlayerDefineKindData data = PlayerDefineKindTBL.GetData(cardKindTID);
            if (data == null) return null;

            PlayerCardResouceData res = PlayerCardResouceTBL.GetData(data.tID);
            if (res == null) return null;

            //마이클럽은 MyClubAtlas를 못쓰게 됨...
            atlas = Singleton<AssetManager>.Inst.LoadAssetRes<SpriteAtlas>(RESOURCE_TYPE.UI, "UIAtlas", string.Empty, "PlayerCardIcon");

            return atlas;
        }

        /// <summary>
        /// Returns the icon sprite name from the card kind's resource row. It returns an empty
        /// string when either the define row or the resource row is missing.
        /// </summary>
        public static string GetCardKindRescName(int cardKindTID)
        {
            string name = string.Empty;

            PlayerDefineKindData data = PlayerDefineKindTBL.GetData(cardKindTID);
            if (data == null) return string.Empty;

            PlayerCardResouceData res = PlayerCardResouceTBL.GetData(data.tID);
            if (res == null) return string.Empty;

            name = res.cardKindIcon;

            return name;
        }

        /// <summary>
        /// Combines the two lookups above in one pass. On any missing row both outputs stay at null
        /// and empty.
        /// </summary>
        public static void GetCardKindImage(int cardKindTID, out SpriteAtlas atlas, out string rescName) 
        {
            atlas = null;
            rescName = string.Empty;

            PlayerDefineKindData data = PlayerDefineKindTBL.GetData(cardKindTID);
            if (data == null) return;

            PlayerCardResouceData res = PlayerCardResouceTBL.GetData(data.tID);
            if (res == null) return;

            atlas = Singleton<AssetManager>.Inst.LoadAssetRes<SpriteAtlas>(RESOURCE_TYPE.UI, "UIAtlas", string.Empty, "PlayerCardIcon");
            rescName = res.cardKindIcon;
        }

        public static CoachCard CreateCoachCard(int coachTID, GameObject parents = null)
        {
            // Instantiates the coach card prefab from AppResc.
            CoachCard card = UnityEngine.Object.Instantiate<CoachCard>(AppResc.coachCard);

            // Without a parent the card stays at the scene root.
            if (parents != null)
            {
                (card.rectTransform as Transform).SetParent(parents.transform);
            }

            (card.rectTransform as Transform).localScale = Vector3.one;
            // SetParent keeps the world transform by default, which can change the local scale and
            // position. Resetting the scale and the anchored position places the card at the
            // parent's anchor at its natural size.
            card.rectTransform.anchoredPosition = Vector2.zero;

            // Coach data is applied after placement, so the card is already parented and
            // positioned when it is filled in.
            card.SetCoach(coachTID);

            return card;
        }

        /// <summary>
        /// VersusInfo 랭크 정보로 계급 이미지 셋팅
        /// </summary>
        public static bool SetVersusGradeIcon(VersusInfo versusInfo, Image image)
        {
            // Uses the versus type and the current rank's grade as the key.
            return SetVersusGradeIcon((int)versusInfo.type, versusInfo.curRank.grade, image);
        }

        /// <summary>
        /// 계급 이미지 셋팅
        /// </summary>
        public static bool SetVersusGradeIcon(int type, int grade, Image image)
        {
            // The grade table is keyed by versus type and grade together. It returns false without
            // changing the image when the row is missing or the image is null.
            MyClubVersusGradePointData data = MyClubVersusGradePointTBL.GetData(type, grade);
            if (data != null && null != image)
            {
                UIUtil.SetImage(image, GetMyClubAtlas(), data.icon, false);
                return true;
            }

            return false;
        }

        /// <summary>
        /// VersusInfo 계급 이름에 셋팅
        /// </summary>
        public static bool SetVersusGradeName(VersusInfo versusInfo, Text text)
        {
            // Forwards the versus type and the current grade to the integer overload.
            return SetVersusGradeName((int)versusInfo.type, versusInfo.curRank.grade, text);
        }

        /// <summary>
        /// 계급 이름에 셋팅
        /// </summary>
        public static bool SetVersusGradeName(int type, int grade, Text text)
        {
            // Goes through GetVersusGradeName, so the label comes from the string table through
            // the row's stringID. A missing row or an empty string returns false and leaves the
            // text unchanged.
            string gradeName = GetVersusGradeName(type, grade);
            if (string.IsNullOrEmpty(gradeName))
                return false;

            UIUtil.SetText(text, gradeName);
            return true;
        }

        /// <summary>
        /// VersusInfo 계급 정보로 계급 이미지, 이름 셋팅
        /// </summary>
        public static bool SetVersusGrade(VersusInfo versusInfo, Image image, Text text)
        {
            // Forwards the versus type and the current grade to the integer overload.
            return SetVersusGrade((int)versusInfo.type, versusInfo.curRank.grade, image, text); 
        }

        /// <summary>
        /// 계급 정보로 계급 이미지, 이름 셋팅
        /// </summary>
        public static bool SetVersusGrade(int type, int grade, Image image, Text text)
        {
            // Only the image is null-checked. The text is set from the row's name field, while
            // GetVersusGradeName resolves the row's stringID through the string table.
            MyClubVersusGradePointData data = MyClubVersusGradePointTBL.GetData(type, grade);
            if (data != null && null != image)
            {
                UIUtil.SetImage(image, GetMyClubAtlas(), data.icon, false);
                UIUtil.SetText(text, data.name);
                return true;
            }

            return false;
        }

        /// <summary>
        /// VersusInfo 에서 계급이미지 얻기(텍스트 형식)
        /// </summary>
        public static string GetVersusGradeIcon(VersusInfo versusInfo)
        {
            // Returns the icon sprite name rather than a sprite, for callers that build rich text
            // or load the sprite themselves.
            return GetVersusGradeIcon((int)versusInfo.type, versusInfo.curRank.grade);
        }

        /// <summary>
        /// 계급 이미지 얻기
        /// </summary>
        public static string GetVersusGradeIcon(int type, int grade)
        {
            // Returns an empty string when the type and grade have no row.
            MyClubVersusGradePointData data = MyClubVersusGradePointTBL.GetData(type, grade);
            if (data != null)
            {
                return data.icon;
            }

            return string.Empty;
        }

        /// <summary>
        /// VersusInfo 에서 계급이름 얻기
        /// </summary>
        public static string GetVersusGradeName(VersusInfo versusInfo)
        {
            // Forwards the versus type and the current grade to the integer overload.
            return GetVersusGradeName((int)versusInfo.type, versusInfo.curRank.grade);
        }

        /// <summary>
        /// 계급 이름 얻기
        /// </summary>
        public static string GetVersusGradeName(int type, int grade)
        {
            // Resolves the row's stringID through the string table. A missing row returns an empty
            // string.
            MyClubVersusGradePointData data = MyClubVersusGradePointTBL.GetData(type, grade);
            if (data != null)
            {
                return Manage.Utility.GetString(data.stringID);
            }

            return string.Empty;
        }

        /// <summary>
        /// 다음 스킬 데이터 가져오기
        /// </summary>
        public static MyClubTutoringData GetNextSkill(int cardKindTID, Attribute data)
        {
            // A null, invalid or empty attribute slot has no next skill level. Each of these cases
            // returns null.
            if (data == null)
            {
                return null;
            }

            if (!data.isVaild)
            {
                return null;
            }

            if (data.isEmpty)
            {
                return null;
            }

            // The next row is the current level plus one. A skill at level 2 looks up the tutoring
            // row for level 3. A missing row, such as past the last level, returns null.
            int nextLevel = data.level + 1;

            return MyClubTutoringTBL.GetData(cardKindTID, nextLevel);
        }

        /// <summary>
        /// 소모 TP
        /// </summary>
        public static int GetUseTP(PlayerBase pBase, MyClubEXPIncreaseData data)
        {
            // Any missing input counts as zero TP.
            if (pBase == null || pBase.myClubInfo == null || data == null)
            {
                return 0;
            }

            // The TP cost is a percentage of the player's training max EXP. With maxExp 1200 and a
            // value of 25, the cost is 1200 × 0.25 = 300.
            int trainigExp = pBase.myClubInfo.training.maxExp;
            double addPlusValue = data.value * 0.01;
            // A non-positive max EXP or percentage gives 0. Math.Round uses round-half-to-even, so
            // 2.5 becomes 2 and 3.5 becomes 4 before the cast to int.
            double result = trainigExp <= 0 || addPlusValue <= 0 ? 0d : Math.Round(trainigExp * addPlusValue);
            return (int)result;
        }

        /// <summary>
        /// 스킬 습득 요구 포인트 가져오기
        /// </summary>
        public static int GetSkillLevelUpNeedPoint(int cardKindTID, Attribute data)
        {
            // Same guards as GetNextSkill. A null, invalid or empty slot costs 0 points.
            if (data == null)
            {
                return 0;
            }

            if (!data.isVaild)
            {
                return 0;
            }

            if (data.isEmpty)
            {
                return 0;
            }

            int nextLevel = data.level + 1;

            // Reads the tutoring row for the next level. A missing row, as at max level, also
            // gives 0.
            MyClubTutoringData cdata = MyClubTutoringTBL.GetData(cardKindTID, nextLevel);

            if (cdata == null)
            {
                return 0;
            }

            return cdata.needPoint;
        }

        /// <summary>
        /// 스킬 습득 성공 확률 가져오기
        /// </summary>
        public static int GetSkillLevelUpProb(int cardKindTID, Attribute data)
        {
            // Same guards and next-level lookup as the point cost. Any miss gives a 0 success
            // value.
            if (data == null)
            {
                return 0;
            }

            if (!data.isVaild)
            {
                return 0;
            }

            if (data.isEmpty)
            {
                return 0;
            }

            int nextLevel = data.level + 1;

            MyClubTutoringData cdata = MyClubTutoringTBL.GetData(cardKindTID, nextLevel);

            if (cdata == null)
            {
                return 0;
            }

            // Returns the row's success value as stored, with no scaling.
            return cdata.succeess;
        }

        /// <summary>
        /// 다음 경험치 갱신(프로그래스) 수치 값 가져오기
        /// </summary>
        public static float GetNextExpRate(PlayerBase pBase, MyClubEXPIncreaseData data)
        {
            // Only pBase and data are checked here. The training info is read directly below.
            if (pBase == null || data == null)
            {
                return 0f;
            }

            //소모되는 TP 추가 

            int currentExp = pBase.myClubInfo.training.exp + GetUseTP(pBase, data);

            // The progress bar previews the rate the player would reach after spending the TP from
            // GetUseTP, not the current rate.
            return pBase.myClubInfo.training.GetExpRate(currentExp);
        }

        /// <summary>
        /// 최대 강화 불가능 판단
        /// </summary>
        public static bool IsMaxLevel(int skillTID)
        {
            // Non-positive skill TIDs and unknown skills both report not max.
            if (skillTID < 1)
            {
                return false;
            }

            MyClubPlayerSkillListData data = MyClubPlayerSkillListTBL.GetData(skillTID);
            if (data == null)
            {
                return false;
            }

            // A skill is at max level when its row has no positive next-level TID to upgrade into.
            return (data.nextLevelTID > 0) ? false : true;
        }

        /// <summary>
        /// 스킬 레벨 업 가능 여부
        /// </summary>
        public static bool IsAbleSkillLevelUp(int cardKindTID, Attribute data)
        {

            // A failed lookup gives 0 needed points, so the check then passes with any SP in hand.
            int needPoint = GetSkillLevelUpNeedPoint(cardKindTID, data);

            // The result depends only on the point cost and the user's current MyClub SP.
            return IsAbleSkillLevelUp(needPoint);
        }

        /// <summary>
        /// 스킬 레벨 업 가능 여부
        /// </summary>
        public static bool IsAbleSkillLevelUp(int needPoint)
        {
            // Reads the user's current MyClub SP balance.
            long current = Singleton<UserInfo>.Inst.GetMoney(MoneyType.MyClubSP);

            // Holding exactly the needed amount is enough. With 100 SP and a cost of 100 the answer
            // is true.
            return (current - needPoint >= 0) ? true : false;
        }

        /// <summary>
        /// TP 증가량 계산
        /// </summary>
        /// <param name="players"></param>
        public static void CalcAddTrainingPoint(List<PlayerBase> players, out long minTP, out long maxTP)
        {
            // Both outputs start at 0 and stay there for a null list.
            minTP = 0;
            maxTP = 0;

            if (players == null)
            {
                return;
            }

            for (int i = 0; i < players.Count; ++i)
            {
                // Each player's trainer row is keyed by card kind. Kinds without a row add
                // nothing.
                MyClubTrainerData tdata = MyClubTrainerTBL.GetData(players[i].cardKindTID);
                if (tdata == null)
                {
                    continue;
                }

                // The totals give a range. Two players with ranges 10–20 and 5–15 yield minTP 15
                // and maxTP 35.
                minTP += tdata.valueMin;
                maxTP += tdata.valueMax;
            }
        }

        /// <summary>
        /// TP,머니 증가량 계산
        /// </summary>
        public static void CalcAddTrainingPoint(List<PlayerBase> players, out long minTP, out long maxTP, out long money)
        {
            // Same accumulation as the two-output overload, with each kind's money value added as
            // well.
            minTP = 0;
            maxTP = 0;
            money = 0;

            if (players == null)
            {
                return;
            }

            for (int i = 0; i < players.Count; ++i)
            {
                MyClubTrainerData tdata = MyClubTrainerTBL.GetData(players[i].cardKindTID);
                if (tdata == null)
                {
                    continue;
                }

                minTP += tdata.valueMin;
                maxTP += tdata.valueMax;
                // Money is summed per player with the same row-skipping as the TP totals.
                money += tdata.moneyValue;
            }
        }

        /// <summary>
        /// 스킬 포인트 증가량 계산
        /// </summary>
        public static void CalcAddSkillPoint(List<PlayerBase> players, out long addSP)
        {
            // Starts at 0 and stays there for a null list.
            addSP = 0;

            if (players == null)
            {
                return;
            }

            for (int i = 0; i < players.Count; ++i)
            {
                // The mentoring row is keyed by the player's card kind and by how many times their
                // attribute has been used. The point gain can therefore change with repeated use.
                MyClubMentoringData mdata = MyClubMentoringTBL.GetData(players[i].cardKindTID, players[i].myClubInfo.attribute.useCount);
                if (mdata == null)
                {
                    continue;
                }

                // Each player adds the kind value plus the count value from their row.
                addSP += mdata.kindValue + mdata.countValue;
            }

            //코치 마스터리 체크
            int masteryValue = Singleton<UserInfo>.Inst.masteryMgr.GetIncrease(Mastery.EffectType.AdviceOfInstructor);

            // The coach mastery bonus is a percentage of the summed SP. With 150 SP and a 20
            // bonus, 150 × 0.2 = 30 is added, giving 180. The int cast drops any fraction of the
            // bonus.
            addSP += (int)((addSP) * ((double)masteryValue * 0.01));
        }

        /// <summary>
        /// 투수 타입에 대한 기록 순위 리스트 반환
        /// </summary>
        public static List<PitcherRecord> GetPitcherRecordRank(VersusInfo info, UnitEnum.PlayerRecord type)
        {
            // Returns null when there are no season records or no pitcher records at all, and an
            // empty list when none qualify.
            if (info.record.playerSeasonRecord == null)
                return null;

            if (info.record.playerSeasonRecord.pitcherRecords.Count < 1)
                return null;

            List<PitcherRecord> result = new List<PitcherRecord>();

            // The list is sorted in place. The caller's VersusInfo keeps the new order after this
            // method returns.
            switch (type)
            {
                case UnitEnum.PlayerRecord.P_ERA:       // 평균자책점
                    info.record.playerSeasonRecord.pitcherRecords.Sort(PitcherRecord.CompareByERA);
                    break;

                case UnitEnum.PlayerRecord.P_WHIP:
                    info.record.playerSeasonRecord.pitcherRecords.Sort(PitcherRecord.CompareByWHIP);
                    break;

                case UnitEnum.PlayerRecord.P_Win:       // 승
                    info.record.playerSeasonRecord.pitcherRecords.Sort(PitcherRecord.CompareByWin);
                    break;

                case UnitEnum.PlayerRecord.P_Save:      // 세이브
                    info.record.playerSeasonRecord.pitcherRecords.Sort(PitcherRecord.CompareBySave);
                    break;

                case UnitEnum.PlayerRecord.P_Hold:      // 홀드
                    info.record.playerSeasonRecord.pitcherRecords.Sort(PitcherRecord.CompareByHold);
                    break;

                case UnitEnum.PlayerRecord.P_PStrikeOut:// 탈삼진
                    info.record.playerSeasonRecord.pitcherRecords.Sort(PitcherRecord.CompareByPStrikeOut);
                    break;
            }

            // Only the first five entries of the sorted list are checked, so the result holds at
            // most five pitchers.
            for (int i = 0; i < 5; i++)
            {
                if (info.record.playerSeasonRecord.pitcherRecords.Count <= i)
                    break;

                switch (type)
                {
                    // ERA entries are taken as sorted with no positivity filter. The other
                    // categories drop entries whose stat is zero.
                    case UnitEnum.PlayerRecord.P_ERA:       // 평균자책점
                        result.Add(info.record.playerSeasonRecord.pitcherRecords[i]);
                        break;

                    case UnitEnum.PlayerRecord.P_WHIP:
                        if (0f < info.record.playerSeasonRecord.pitcherRecords[i].WHIP)
                            result.Add(info.record.playerSeasonRecord.pitcherRecords[i]);
                        break;

                    case UnitEnum.PlayerRecord.P_Win:       // 승
                        if (0 < info.record.playerSeasonRecord.pitcherRecords[i].GetRecord(PitcherRecord.Type.Win))
                            result.Add(info.record.playerSeasonRecord.pitcherRecords[i]);
                        break;

                    case UnitEnum.PlayerRecord.P_Save:      // 세이브
                        if (0 < info.record.playerSeasonRecord.pitcherRecords[i].GetRecord(PitcherRecord.Type.Save))
                            result.Add(info.record.playerSeasonRecord.pitcherRecords[i]);
                        break;

                    case UnitEnum.PlayerRecord.P_Hold:      // 홀드
                        if (0 < info.record.playerSeasonRecord.pitcherRecords[i].GetRecord(PitcherRecord.Type.Hold))
                            result.Add(info.record.playerSeasonRecord.pitcherRecords[i]);
                        break;

                    case UnitEnum.PlayerRecord.P_PStrikeOut:// 탈삼진
                        if (0 < info.record.playerSeasonRecord.pitcherRecords[i].GetRecord(PitcherRecord.Type.PStrikeOut))
                            result.Add(info.record.playerSeasonRecord.pitcherRecords[i]);
                        // Record types not handled in either switch leave the list unsorted and
                        // add nothing, so they return an empty list.
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// 타자 타입에 대한 기록 순위 리스트 반환
        /// </summary>
        public static List<BatterRecord> GetBatterRecordRank(VersusInfo info, UnitEnum.PlayerRecord type)
        {
            // Returns null when there are no season records or no batter records, and an empty
            // list when none qualify.
            if (info.record.playerSeasonRecord == null)
                return null;

            if (info.record.playerSeasonRecord.batterRecords.Count < 1)
                return null;

            List<BatterRecord> result = new List<BatterRecord>();

            // Sorts the batter list in place, so it stays reordered on the VersusInfo afterward.
            switch (type)
            {
                case UnitEnum.PlayerRecord.B_AVG:       // 타율
                    info.record.playerSeasonRecord.batterRecords.Sort(BatterRecord.CompareByAVG);
                    break;

                // B_AB and B_OBP have no comparer here and no filter case below, so requesting
                // them returns an empty list.
                case UnitEnum.PlayerRecord.B_AB:
                    break;

                case UnitEnum.PlayerRecord.B_SB:        // 도루 성공
                    info.record.playerSeasonRecord.batterRecords.Sort(BatterRecord.CompareByStealSuccess);
                    break;

                case UnitEnum.PlayerRecord.B_HIT:       // 히트
                    info.record.playerSeasonRecord.batterRecords.Sort(BatterRecord.CompareByHIT);
                    break;

                case UnitEnum.PlayerRecord.B_Homerun:   // 홈런
                    info.record.playerSeasonRecord.batterRecords.Sort(BatterRecord.CompareByHomerun);
                    break;

                case UnitEnum.PlayerRecord.B_RBI:       // 타점
                    info.record.playerSeasonRecord.batterRecords.Sort(BatterRecord.CompareByRBI);
                    break;

                case UnitEnum.PlayerRecord.B_Runs:      // 득점
                    info.record.playerSeasonRecord.batterRecords.Sort(BatterRecord.CompareByRuns);
                    break;

                case UnitEnum.PlayerRecord.B_OBP:
                    break;

                case UnitEnum.PlayerRecord.B_SLG:       // 장타율
                    info.record.playerSeasonRecord.batterRecords.Sort(BatterRecord.CompareBySLG);
                    break;

                case UnitEnum.PlayerRecord.B_OPS:       // OPS
                    info.record.playerSeasonRecord.batterRecords.Sort(BatterRecord.CompareByOPS);
                    break;
            }

            // At most the top five sorted batters are considered. Each one must have a positive
            // value in the requested stat.
            for (int i = 0; i < 5; i++)
            {
                if (info.record.playerSeasonRecord.batterRecords.Count <= i)
                    break;

                switch (type)
                {
                    case UnitEnum.PlayerRecord.B_AVG:       // 타율
                        if (0f < info.record.playerSeasonRecord.batterRecords[i].AVG)
                            result.Add(info.record.playerSeasonRecord.batterRecords[i]);
                        break;

                    case UnitEnum.PlayerRecord.B_AB:
                        break;

                    case UnitEnum.PlayerRecord.B_SB:        // 도루 성공
                        if (0 < info.record.playerSeasonRecord.batterRecords[i].GetRecord(BatterRecord.Type.StealSuccess))
                            result.Add(info.record.playerSeasonRecord.batterRecords[i]);
                        break;

                    case UnitEnum.PlayerRecord.B_HIT:       // 히트
                        if (0 < info.record.playerSeasonRecord.batterRecords[i].HIT)
                            result.Add(info.record.playerSeasonRecord.batterRecords[i]);
                        break;

                    case UnitEnum.PlayerRecord.B_Homerun:   // 홈런
                        if (0 < info.record.playerSeasonRecord.batterRecords[i].GetRecord(BatterRecord.Type.Homerun))
                            result.Add(info.record.playerSeasonRecord.batterRecords[i]);
                        break;

                    case UnitEnum.PlayerRecord.B_RBI:       // 타점
                        if (0 < info.record.playerSeasonRecord.batterRecords[i].GetRecord(BatterRecord.Type.RBI))
                            result.Add(info.record.playerSeasonRecord.batterRecords[i]);
                        break;

                    case UnitEnum.PlayerRecord.B_Runs:      // 득점
                        if (0 < info.record.playerSeasonRecord.batterRecords[i].GetRecord(BatterRecord.Type.Runs))
                            result.Add(info.record.playerSeasonRecord.batterRecords[i]);
                        break;

                    case UnitEnum.PlayerRecord.B_OBP:
                        break;

                    case UnitEnum.PlayerRecord.B_SLG:       // 장타율
                        if (0f < info.record.playerSeasonRecord.batterRecords[i].SLG)
                            result.Add(info.record.playerSeasonRecord.batterRecords[i]);
                        break;

                    case UnitEnum.PlayerRecord.B_OPS:       // OPS
                        if (0f < info.record.playerSeasonRecord.batterRecords[i].OPS)
                            result.Add(info.record.playerSeasonRecord.batterRecords[i]);
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// 경매 등록 가능한 리스트 필터겹
        /// </summary>
        public static List<PlayerBase> GetAuctionRegistable(List<PlayerBase> lst)
        {
            // Returns a new list and leaves the input list unchanged. A null input gives null.
            if(lst == null)
            {
                return null;
            }

            List<PlayerBase> newList = new List<PlayerBase>();

            for(int i = 0; i < lst.Count; ++i)
            {
                // A player is kept only when their card kind is active in the auction kind search
                // table.
                if(MyClubAuctionKindSearchTBL.IsActive(lst[i].cardKindTID))
                {
                    newList.Add(lst[i]);
                }
            }

            return newList;
        }

        /// <summary>
        /// 경매 등록 최소 가격 가져오기
        /// </summary>
        public static long GetAuctionRegistMinPrice(PlayerBase pBase)
        {
            if (pBase == null)
            {
                return 0L;
            }

            long result = 0L;

            // The tendency flag chooses between two price rows for the same card kind.
            bool isBest = PlayerDefineTendencyTBL.IsTendency(pBase.playerData.tendency);

            MyClubAuctionBasicPriceData smData = MyClubAuctionBasicPriceTBL.GetData(pBase.cardKindTID, isBest);
            if (smData != null)
            {
                // The overall rating is multiplied in only when the row's multiple type is 1. For
                // a base price of 10 and an overall of 80 that gives 800, and the attribute price
                // is then added in either case.
                if(smData.multipleType == 1)
                {
                    result = smData.basePrice * pBase.overall;
                }

                result += smData.attributePrice;
            }

            //어트리뷰트
            if(pBase.myClubInfo != null)
            {
                // Each filled attribute slot adds a price looked up by its skill grade. With two
                // filled slots, 850 + price(grade A) + price(grade B).
                for(int i = 0; i < pBase.myClubInfo.attribute.maxCount; ++i)
                {
                    if(!pBase.myClubInfo.attribute[i].isEmpty)
                    {
                        result += MyClubAuctionSkillBasicPriceTBL.GetPrice(pBase.myClubInfo.attribute[i].data.grade);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 경매 등록 수수료 가져오기
        /// </summary>
        public static long GetAuctionRegistCommission(int selTID, long bid)
        {
            // Stays 0 when the seller TID has no commission row.
            double result = 0d;

            MyClubAuctionRegisterCommissionData sData = MyClubAuctionRegisterCommissionTBL.GetData(selTID);
            if(sData != null)
            {
                // The bid times the commission rate is cast back to long, which drops any
                // fraction. A 0.05 rate on a 1999 bid gives 99, not 100.
                result = bid * sData.commission;
            }
            
            return (long)result;
        }

        /// <summary>
        /// 관심선수 처리
        /// </summary>
        /// <param name="pBase"></param>
        /// <param name="onRemove"></param>
        /// <param name="onAdd"></param>
        public static void OnInterestCheck(PlayerBase pBase, System.Action<int> onRemove, System.Action<int> onAdd)
        {
            // The same entry point toggles interest: a player already in the list is removed after
            // confirmation, and any other player is added directly.
            bool isInterest = IsInterest(pBase.cardTID);
            if (isInterest)
            {
                //제거
                MessageBoxUI.Open(
                        MsgType.OkCancel,
                        (MsgID msgID) =>
                        {
                            // Removal happens only when the user presses OK. Cancel leaves the
                            // interest list unchanged.
                            if (MsgID.Ok == msgID)
                            {
                                //예
                                if (onRemove != null)
                                {
                                    onRemove(pBase.cardTID);
                                }
                            }
                        },
                        Manage.Utility.GetStringFormat(930424, pBase.name),
                        Manage.Utility.GetString(930423)
                    );
            }
            else
            {
                //추가

                int maxCount = myClubMgr.auctionMgr.interest.maxCount;
                // Checks the count the list would reach after adding. With a maximum of 20 and 20
                // already in the list, 21 exceeds the limit and shows the limit message; with 19,
                // the add goes ahead.
                int currCount = myClubMgr.auctionMgr.interest.currCount + 1;
                if (maxCount < currCount)
                {
                    //최대치 도달
                    MessageBoxUI.Open(
                            MsgType.Ok,
                            null,
                            Manage.Utility.GetStringFormat(930426, maxCount),
                            Manage.Utility.GetString(930425)
                        );

                    return;
                }

                // No confirmation is asked before adding. The callback receives the card TID.
                if (onAdd != null)
                {
                    onAdd(pBase.cardTID);
                }
            }
        }

        /// <summary>
        /// 관심선수 유무
        /// </summary>
        /// <param name="cardTID"></param>
        /// <returns></returns>
        public static bool IsInterest(int cardTID)
        {
            // Asks the auction manager's interest list whether the card TID is in it.
            return myClubMgr.auctionMgr.interest.IsInterest(cardTID);
        }

        /// <summary>
        /// 통계들어온 date 만 가져오기
        /// </summary>
        public static void GetYYMMDDFromDate(int date, out int yy, out int mm, out int dd)
        {
            // The date is read as the decimal digits yyyymmdd. A value with fewer than eight
            // digits sets all three outputs to 0.
            string digits = date.ToString();
            if (digits.Length < 8)
            {
                yy = mm = dd = 0;
                return;
            }

            // Only the first eight digits are read: four for the year, then two each for the month
            // and day.
            yy = int.Parse(digits.Substring(0, 4));
            mm = int.Parse(digits.Substring(4, 2));
            dd = int.Parse(digits.Substring(6, 2));
        }

        /// <summary>
        /// 이전 주차의 날짜를 모두 찾아 옴
        /// </summary>
        public static int[] GetPreviousWeekFromStatDates(int startDate, int range)
        {
            // Each slot holds the start date moved back by a whole number of weeks. With a range
            // of 3 the offsets are 7, 14 and 21 days. A range of 0 returns an empty array.
            int[] dates = new int[range];

            for (int i = 0; i < range; ++i )
            {
                int yy, mm, dd;
                GetYYMMDDFromDate(startDate, out yy, out mm, out dd);
                // The start date is parsed again in every pass of the loop. Each result is
                // measured from the start date, not from the previous entry.
                System.DateTime dt = new System.DateTime(yy, mm, dd);

                dt = dt.AddDays(-(i + 1) * 7);
                // The date is rebuilt as a yyyymmdd integer. The month and day are zero-padded to
                // two digits so the result has the same shape as the input.
                dates[i] = int.Parse(dt.Year.ToString() + dt.Month.ToString("D2") + dt.Day.ToString("D2"));
            }

            return dates;
        }

        /// <summary>
        /// 이후 주차의 날짜를 모두 찾아옴
        /// </summary>
        public static int[] GetNextWeekFromStatDates(int startDate, int range)
        {
            // Mirrors the previous-week method, moving forward 7, 14, 21 … days from the start
            // date.
            int[] dates = new int[range];
            for (int i = 0; i < range; ++i)
            {
                int yy, mm, dd;
                GetYYMMDDFromDate(startDate, out yy, out mm, out dd);
                System.DateTime dt = new System.DateTime(yy, mm, dd);

                dt = dt.AddDays((i + 1) * 7);
                dates[i] = int.Parse(dt.Year.ToString() + dt.Month.ToString("D2") + dt.Day.ToString("D2"));
            }

            return dates;
        }

        /// <summary>
        /// 합성 포인트 계산
        /// </summary>
        /// <param name="players"></param>
        public static int CalcTradePoint(List<PlayerBase> players)
        {
            int result = 0;

            // A null or empty list scores 0.
            if (players == null || players.Count <= 0)
            {
                return 0;
            }

            int totalSel = 0;
            int totalAbility = 0;
            int totalTrainind = 0;

            // Every stat read below uses this flag set, with the Table and Divine statuses active.
            Bit32Flag use = new Bit32Flag();
            use.Active(PlayerBase.Status.Table);
            use.Active(PlayerBase.Status.Divine);

            for (int i = 0; i < players.Count; ++i)
            {
                //카드 종류 포인트
                int selTemp = 0;
                int abilityTemp = 0;
                int trainingTemp = 0;

                //종류 포인트
                MyClubPlayerKindCombinatePointData spData = MyClubPlayerKindCombinatePointTBL.GetData(players[i].cardKindTID);
                // Kind points come from the combine-point table for the card kind. A kind without
                // a row contributes 0.
                selTemp += (spData == null ? 0 : spData.point);

                //종류부 총합
                totalSel += selTemp;

                //선수 어빌리티 포인트
                int pitcherStatSum = 0;
                int batterStatSum = 0;
                int defenceStatSum = 0;
                
                // The three loops walk inclusive enum ranges. They depend on the pitching, batting
                // and defence detail stats each being declared contiguously in PlayerDetailStat.
                for(PlayerDetailStat type = PlayerDetailStat.P_Command_Normal; type <= PlayerDetailStat.P_PitchControl; ++type)
                {
                    pitcherStatSum += players[i].GetStat(type, use);
                }

                for(PlayerDetailStat type = PlayerDetailStat.B_ContactHit; type <= PlayerDetailStat.B_Acuity; ++type)
                    {
                        batterStatSum += players[i].GetStat(type, use);
                    }

                for(PlayerDetailStat type = PlayerDetailStat.D_STABILITY; type <= PlayerDetailStat.D_THROW_BALANCE; ++type)
                    {
                        defenceStatSum += players[i].GetStat(type, use);
                    }

                abilityTemp += (pitcherStatSum + batterStatSum + defenceStatSum); //선수 상세 스텟
                totalAbility += abilityTemp; //능력부 총합
                Debug.LogFormat("[MyClub::Trade] CardTID:{0} Total:{1}(C:{2} P:{3} B:{4})", players[i].cardTID, abilityTemp, defenceStatSum, pitcherStatSum, batterStatSum);

                //선수 트레이닝 포인트
                MyClubTrainingCombinatePointData trainPoint = MyClubTrainingCombinatePointTBL.GetData(players[i].myClubInfo.training.count);
                int train = 0;
                train += players[i].myClubInfo.training.count;
                train += (trainPoint == null ? 0 : trainPoint.point);

                trainingTemp += train;
                totalTrainind += trainingTemp;
            }

            // The trade point is kind points plus ability points plus training points over all
            // players. For example, 30 + 500 + 14 gives 544 for one player.
            result = totalSel + totalAbility + totalTrainind;
            Debug.LogFormat("[MyClub::Trade] TradePoint:{0} (K:{1} S:{2} T:{3})", result, totalSel, totalAbility, totalTrainind);
            return result;
        }

        /// <summary>
        /// 클래스 찾기
        /// </summary>
        public static Dictionary<int, int> GetNormalTradeClassProb(int tradePoint)
        {
            if (tradePoint <= 0)
            {
                return null;
            }

            // Returns null for a non-positive trade point or when the table has no list for it.
            List<MyClubCombinatePlayerKindProbData> probList = MyClubCombinatePlayerKindProbTBL.GetProbList(tradePoint);
            if (probList == null)
            {
                return null;
            }

            Dictionary<int, int> tempDic = new Dictionary<int, int>();
            for (int i = 0; i < probList.Count; ++i)
            {
                // Rows with zero or negative probability are skipped.
                if (probList[i].prob <= 0)
                {
                    continue;
                }

                //클래스 리스트 체크후 territory 추가
                if (!tempDic.ContainsKey(probList[i].cardClassTID))
                {
                    tempDic.Add(probList[i].cardClassTID, 0);
                }

                // Probabilities are summed per card class. Rows of class 5 with 30 and 20 give the
                // entry 5 → 50.
                tempDic[probList[i].cardClassTID] += probList[i].prob;
            }

            // Returns null when no row had a positive probability.
            return tempDic.Count <= 0 ? null : tempDic;
        }

        /// <summary>
        /// 종류 확률 가져오기
        /// </summary>
        public static Dictionary<int, int> GetNormalTradeKindProb(int tradePoint, int cardClassTID)
        {
            if (tradePoint <= 0)
            {
                return null;
            }

            List<MyClubCombinatePlayerKindProbData> probList = MyClubCombinatePlayerKindProbTBL.GetProbList(tradePoint);
            if (probList == null)
            {
                return null;
            }

            Dictionary<int, int> tempDic = new Dictionary<int, int>();

            for (int i = 0; i < probList.Count; ++i)
            {
                if (probList[i].prob <= 0)
                {
                    continue;
                }

                // Works like the class version, but only rows of the requested class count, and
                // the sums are keyed by card kind.
                if (probList[i].cardClassTID != cardClassTID)
                {
                    continue;
                }

                if (!tempDic.ContainsKey(probList[i].cardKindTID))
                {
                    tempDic.Add(probList[i].cardKindTID, 0);
                }

                tempDic[probList[i].cardKindTID] += probList[i].prob;
            }

            return tempDic.Count <= 0 ? null : tempDic;
        }

        /// <summary>
        /// 특별 클래스 확률 가져오기
        /// 3개가 아니면 null
        /// </summary>
        public static Dictionary<int, int> GetSpecialTradeClassProb(List<PlayerBase> players)
        {
            // Returns null for a null or empty list.
            if (players == null || players.Count <= 0)
            {
                return null;
            }

            //3개 체크, 같은 unique 확인
            for (int i = 1; i < players.Count; ++i)
            {
                // Every card must share the first card's TID. The count itself is not checked, so
                // a single card also passes.
                if (players[0].cardTID != players[i].cardTID)
                {
                    return null;
                }
            }

            int cardKindTID = players[0].cardKindTID;
            int playerTID = players[0].playerTID;

            // A non-positive card kind or player TID on the first card returns null.
            if (cardKindTID <= 0 || playerTID <= 0)
            {
                return null;
            }

            //3개의 카드 선수 TID가 다 같다는 조건 충족시 
            //클래스 찾기
            Dictionary<int, MyClubSpecialCombinateProbData> probList = MyClubSpecialCombinateProbTBL.GetProbList(cardKindTID);
            // The special probability rows are keyed by the first card's kind.
            if (probList == null)
            {
                return null;
            }

            //클래스 리스트 체크
            Dictionary<int, int> optimizedProb = OptimizeSpecialProbs(probList, playerTID);
            if (optimizedProb == null)
            {
                return null;
            }

            //클래스 리스트 찾기
            Dictionary<int, int> removeOverlapClassList = MyClubSpecialCombinateProbTBL.GetClassList();
            Dictionary<int, int> resultDic = new Dictionary<int, int>();

            //클래스 kind 별 분리
            foreach (KeyValuePair<int, int> pair in optimizedProb)
            {
                int classTID = 0;
                if (!removeOverlapClassList.TryGetValue(pair.Key, out classTID))
                {
                    return null;
                }

                //클래스 리스트 체크후 territory 추가
                if (!resultDic.ContainsKey(classTID))
                {
                    resultDic.Add(classTID, 0);
                }

                // Probabilities of kinds in the same class are summed into one class entry.
                resultDic[classTID] += pair.Value;
            }

            return resultDic.Count <= 0 ? null : resultDic;
        }

        /// <summary>
        /// 특별 종류 확률 가져오기
        /// 3개가 아니면 null
        /// </summary>
        public static Dictionary<int, int> GetSpecialTradeKindProb(List<PlayerBase> players, int cardClassTID)
        {
            // Uses the same input checks and probability folding as the class version. It then
            // keeps only the kinds whose class matches cardClassTID.
            if (players == null || players.Count <= 0)
            {
                return null;
            }

            //3개 체크, 같은 unique 확인
            for (int i = 1; i < players.Count; ++i)
            {
                if (players[0].cardTID != players[i].cardTID)
                {
                    return null;
                }
            }

            int cardKindTID = players[0].cardKindTID;
            int playerTID = players[0].playerTID;

            if (cardKindTID <= 0 || playerTID <= 0)
            {
                return null;
            }

            //3개의 카드 선수 TID가 다 같다는 조건 충족시 
            //종류 찾기
            Dictionary<int, MyClubSpecialCombinateProbData> probList = MyClubSpecialCombinateProbTBL.GetProbList(cardKindTID);
            if (probList == null)
            {
                return null;
            }

            //클래스 리스트 체크
            Dictionary<int, int> optimizedProb = OptimizeSpecialProbs(probList, playerTID);
            if (optimizedProb == null)
            {
                return null;
            }

            //클래스 리스트 찾기
            Dictionary<int, int> removeOverlapClassList = MyClubSpecialCombinateProbTBL.GetClassList();
            Dictionary<int, int> resultDic = new Dictionary<int, int>();

            //클래스 kind 별 분리
            foreach (KeyValuePair<int, int> pair in optimizedProb)
            {
                int classTID = 0;
                // Any kind missing from the class map still aborts with null, even when it belongs
                // to another class.
                if (!removeOverlapClassList.TryGetValue(pair.Key, out classTID))
                {
                    return null;
                }

                if (classTID != cardClassTID)
                {
                    continue;
                }

                // Keys come from a dictionary, so each kind is added at most once.
                resultDic.Add(pair.Key, pair.Value);
            }

            return resultDic.Count <= 0 ? null : resultDic;
        }

        /// <summary>
        /// 특별 등장 확률 가져오기
        /// </summary>
        public static Dictionary<int, int> OptimizeSpecialProbs(Dictionary<int, MyClubSpecialCombinateProbData> probList, int playerTID)
        {
            // Collects every player data row that shares this unique player TID. Their card kinds
            // are the kinds this player actually exists in.
            List<PlayerData> dataList = PlayerTBL.FindUniqueTID(playerTID);
            Dictionary<int, int> resultList = new Dictionary<int, int>();

            //경우에 따라 특별 등장 확률 보정
            //probList 는 종류별로 묶여있으므로, 해당하는 셀에 포함시키거나
            //그 바로 윗단계 종류에 포함시킨다.
            foreach (KeyValuePair<int, MyClubSpecialCombinateProbData> pair in probList)
            {
                //종류 리스트에 포함 되어 있는가?
                bool isExist = false;
                for (int j = 0; j < dataList.Count; ++j)
                {
                    if (pair.Key == dataList[j].cardKindTID)
                    {
                        isExist = true;
                        break;
                    }
                }

                //존재 하는가? 종류 불포함 or 포함
                if (isExist)
                {
                    // A kind the player exists in keeps its own probability.
                    resultList.Add(pair.Key, pair.Value.prob);
                }
                else
                {
                    // A kind the player lacks follows noneKindTID links upward until it reaches a
                    // kind already in the result, or a link that is not in probList. Its
                    // probability is then added there. If kind B lacks a version and links to A,
                    // which exists, A ends with pA + pB.
                    int noneKindTID = pair.Value.noneKindTID;

                    while(true)
                    {
                        if(resultList.ContainsKey(noneKindTID))
                        {
                            break;
                        }

                        MyClubSpecialCombinateProbData noneData = null;
                        if(!probList.TryGetValue(noneKindTID, out noneData))
                        {
                            break;
                        }

                        noneKindTID = noneData.noneKindTID;
                    }

                    // Folding only reaches kinds already in resultList, so a kind that exists must
                    // be visited before the kinds that fold into it.
                    resultList[noneKindTID] += pair.Value.prob;
                }
            }

            // Returns null when no kind could be placed.
            return resultList.Count <= 0 ? null : resultList;
        }

        /// <summary>
        /// 스태프 - 등급 이름 가져오기
        /// </summary>
        /// <param name="grade"></param>
        /// <returns></returns>
        public static string GetStaffGradeName(MyClubStaffConstData.Grade grade)
        {
            // Low, Middle and High each have their own display string. Any other grade shows "-".
            switch (grade)
            {
                case MyClubStaffConstData.Grade.Low:
                    return Manage.Utility.GetString(930109);

                case MyClubStaffConstData.Grade.Middle:
                    return Manage.Utility.GetString(930110);

                case MyClubStaffConstData.Grade.High:
                    return Manage.Utility.GetString(930111);
            }

            return "-";
        }

        /// <summary>
        /// 장비 효과 가져오기
        /// </summary>
        /// <param name="effectTID"></param>
        /// <returns></returns>
        public static string GetTeamEquipEff(int effectTID)
        {
            string str = string.Empty;

            MyClubUniformPatchEffectData effectData = MyClubUniformPatchEffectTBL.GetData(effectTID);
            if (effectData == null)
            {
                // Here str is still empty, so a missing effect row always yields the default
                // string 930535.
                return !string.IsNullOrEmpty(str) ? str : Manage.Utility.GetString(930535); 
            }

            // Builds one segment per effect whose target row exists: the target name, then " : "
            // and the stat name when a stat row exists.
            for (int i = 0; i < effectData.effects.Length; ++i)
            {
                MyClubLineupDefineData define = MyClubLineupDefineTBL.GetData(effectData.effects[i].targetTID);
                if (define == null)
                {
                    continue;
                }

                // A line break comes before a later target only when that effect has a positive
                // stat TID. Two full effects render as "TargetA : StatA\nTargetB : StatB".
                if (i > 0 && effectData.effects[i].addStatTID > 0)
                {
                    str = string.Format("{0}\n{1}", str, Manage.Utility.GetString(define.stringID));
                }
                else
                {
                    str = string.Format("{0}{1}", str, Manage.Utility.GetString(define.stringID));
                }

                MyClubUniformPatchStatData statData = MyClubUniformPatchStatTBL.GetData(effectData.effects[i].addStatTID);
                if (statData == null)
                {
                    continue;
                }

                // Effects without a stat row keep only their target name.
                str = string.Format("{0} : {1}", str, Manage.Utility.GetString(statData.stringID));
            }

            // Falls back to the default string when no effect produced any text.
            return !string.IsNullOrEmpty(str) ? str : Manage.Utility.GetString(930535);
        }

        /// <summary>
        /// 컨디션 상승이 필요한 선수 리스트 가져오기
        /// </summary>
        /// <param name="lst"></param>
        /// <returns></returns>
        public static List<PlayerBase> GetNeedConditionUpPlayers(List<PlayerBase> lst)
        {
            // Returns null for a null list, and a new, possibly empty list otherwise.
            if (null == lst)
                return null;

            List<PlayerBase> needUpPlayers = new List<PlayerBase>();
            for (int i = 0; i < lst.Count; ++i)
            {
                // Players with no condition object are never counted as needing a condition raise.
                if (lst[i].condition == null)
                    continue;

                if (lst[i].condition.isNeedUp == true)
                    needUpPlayers.Add(lst[i]);
            }

            return needUpPlayers;
        }

        /// <summary>
        /// 컨디션 image
        /// </summary>
        public static void SetCondition(Image image, ConditionState state)
        {
            // Max is treated as no state, so the image is left as it was.
            if (null == image || ConditionState.Max == state)
                return;

            PlayerCardConditionResourceData resd = PlayerCardConditionResourceTBL.GetData((int)state);

            if (resd == null)
            {
                return;
            }

            // The condition icons come from the PlayerCardIcon atlas, using the resource ID from
            // the condition's row.
            SpriteAtlas atlas = Singleton<AssetManager>.Inst.LoadAssetRes<SpriteAtlas>(RESOURCE_TYPE.UI, "UIAtlas", string.Empty, "PlayerCardIcon");
            string resc = resd.rescID;
            if (image != null)
                UIUtil.SetImageWithAtlas(image, atlas, resc);
        }

        /// <summary>
        /// 구단사무실 서브화면 리스트 틀정 타입에 따라 가져오기
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static List<MyClubSubScene.Type> GetSubSceneTypeList(MyClubSubScene.Type type)
        {
            List<MyClubSubScene.Type> result = new List<MyClubSubScene.Type>();

            // Returns the sibling tabs of the group the given sub-scene belongs to. The FA and
            // trade recruit screens and any unlisted type get an empty list.
            switch (type)
            {
                case MyClubSubScene.Type.TeamManageLineup:              // 팀관리 - 라인업
                case MyClubSubScene.Type.TeamManageStorageManage:       // 팀관리 - 보관실 관리
                case MyClubSubScene.Type.TeamManageOption:              // 팀관리 - 필승 조합
                case MyClubSubScene.Type.TeamManageStaff:               // 팀관리 - 스태프 고용
                    result.Add(MyClubSubScene.Type.TeamManageLineup);
                    result.Add(MyClubSubScene.Type.TeamManageStorageManage);
                    result.Add(MyClubSubScene.Type.TeamManageOption);
                    result.Add(MyClubSubScene.Type.TeamManageStaff);
                    break;

                case MyClubSubScene.Type.RecruitFAPlayer:               // 영입 - FA 선수
                    break;

                case MyClubSubScene.Type.AuctionRecruit:                // 옥션 - 선수 영입
                case MyClubSubScene.Type.AuctionInterest:               // 옥션 - 관심 선수
                case MyClubSubScene.Type.AuctionBid:                    // 옥션 - 응찰 선수
                case MyClubSubScene.Type.AuctionHotIssue:               // 옥션 - 핫 이슈
                case MyClubSubScene.Type.AuctionRegist:                 // 옥션 - 선수 등록
                    // The auction tabs are listed in this order: recruit, bid, register, interest,
                    // hot issue. It differs from the order of the case labels above.
                    result.Add(MyClubSubScene.Type.AuctionRecruit);
                    result.Add(MyClubSubScene.Type.AuctionBid);
                    result.Add(MyClubSubScene.Type.AuctionRegist);
                    result.Add(MyClubSubScene.Type.AuctionInterest);
                    result.Add(MyClubSubScene.Type.AuctionHotIssue);
                    break;

                case MyClubSubScene.Type.RecruitTrade:                  // 영입 - 트레이드
                    break;

                case MyClubSubScene.Type.PromoteTraining:               // 육성 - 트레이닝
                case MyClubSubScene.Type.PromoteTPChange:               // 육성 - TP과정변경
                case MyClubSubScene.Type.PromoteSkill:                  // 육성 - 스킬육성
                case MyClubSubScene.Type.PromoteSPChange:               // 육성 - SP과정변경
                    result.Add(MyClubSubScene.Type.PromoteTraining);
                    result.Add(MyClubSubScene.Type.PromoteTPChange);
                    result.Add(MyClubSubScene.Type.PromoteSkill);
                    result.Add(MyClubSubScene.Type.PromoteSPChange);
                    break;
            }

            return result;
        }

        public static void OnActiveTraining(int statCategory, int statValue, ref Match.xPlayerData pd)
        {
            if (pd == null)
            {
                return;
            }

            // Writes the single training stat into the player's Training bonus slot, keyed by stat
            // category.
            pd.SetAddStat((int)PlayerStatus.Training, statCategory, statValue);
        }

        /// <summary>
        /// 속성에 의한 선수 스텟 상승
        /// </summary>
        public static void OnActiveAttribute(List<Attribute> skills, ref Match.xPlayerData pd)
        {
            if (pd == null)
            {
                return;
            }

            // A temporary PlayerBase is built from the match data so the attribute set can work
            // out the combined stat. That player is used only for the calculation.
            PlayerBase newPlayer = pd.BuildPlayer();
            if (newPlayer == null)
            {
                return;
            }

            // The club info is initialized first so the attribute set exists before each skill is
            // built into it.
            newPlayer.MyClubInfoInit();
            for (int i = 0; i < skills.Count; ++i)
            {
                newPlayer.myClubInfo.attribute.Build(skills[i]);
            }

            // The summed attribute stat is written into the Attribute bonus slot of the match
            // data.
            SetAddStat(PlayerStatus.Attribute, newPlayer.myClubInfo.attribute.GetStat(), ref pd);
        }

        public static void OnActiveHeadCoach(int tID, ref List<Match.xPlayerData> lst)
        {
            // The head coach is set up once from its TID, with 0 as the second argument, and then
            // checked against every player.
            TeamHeadCoach coach = new TeamHeadCoach();
            coach.ApplyCoach(tID, 0);

            for (int i = 0; i < lst.Count; ++i)
            {
                Match.xPlayerData pd = lst[i];
                PlayerBase pBase = lst[i].BuildPlayer();
                if (pBase == null)
                {
                    continue;
                }

                // Players in the coach's preferred team get the preferred effect's stat if they
                // match its kind or class rule. Other players are checked against the dispreferred
                // effect instead.
                if (coach.IsPreferTeam(pBase))//진영에 포함 되어 있는가?
                {
                    if (coach.IsPreferPlayer(pBase, coach.preferEff))//종류/클래스에 포함되어 있는가?
                    {
                        MyClubHeadCoachStatData statData = MyClubHeadCoachStatTBL.GetData(coach.preferEff.addStatID);
                        if (statData != null)
                        {
                            SetAddStat(PlayerStatus.HeadCoach, statData.addStat, ref pd);
                        }
                    }
                }
                else//진영에 포함되어 있지 않은가?
                {
                    if (coach.IsPreferPlayer(pBase, coach.dispreferEff))//종류/클래스에 포함되어 있는가?
                    {
                        MyClubHeadCoachStatData statData = MyClubHeadCoachStatTBL.GetData(coach.dispreferEff.addStatID);
                        if (statData != null)
                        {
                            SetAddStat(PlayerStatus.HeadCoach, statData.addStat, ref pd);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 장비에 의한 선수 스텟 상승
        /// </summary>
        public static void OnActiveEquip(int effectTID, ref List<Match.xPlayerData> lst)
        {
            // Returns without changes for a non-positive effect TID, a null list or a missing
            // effect row.
            if (effectTID < 1)
            {
                return;
            }

            if (lst == null)
            {
                return;
            }

            MyClubUniformPatchEffectData effectData = MyClubUniformPatchEffectTBL.GetData(effectTID);
            if (effectData == null)
            {
                return;
            }

            for (int i = 0; i < lst.Count; ++i)
            {
                Match.xPlayerData pd = lst[i];
                PlayerBase pBase = pd.BuildPlayer();
                if (pBase == null)
                {
                    continue;
                }

                // Each player starts from a fresh StatUnit. Only a matching equipment effect adds
                // to it.
                StatUnit stat = StatUnit.Build();
                StatUnit adjustStat;
                if (IsAdjustEquip(pBase, effectData, out adjustStat))
                {
                    AddStatUnit(ref stat, adjustStat);
                }

                // SetAddStat is called for every built player, including those with no match,
                // whose StatUnit then has no added values.
                SetAddStat(PlayerStatus.Equip, stat, ref pd);
            }
        }

        public static int GetPlayerTIDByUIDAtInGameData(int uID, List<Match.xPlayerData> lst)
        {
            for (int i = 0; i < lst.Count; ++i)
            {
                // Returns the card TID of the first entry with that unique ID, or 0 when none
                // matches.
                if (uID == lst[i].uniqueID)
                {
                    return lst[i].cardTID;
                }
            }

            return 0;
        }

        /// <summary>
        /// 장비 효과에 의해 조정 대상인가?
        /// </summary>
        /// <param name="pBase"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static bool IsAdjustEquip(PlayerBase pBase, MyClubUniformPatchEffectData data, out StatUnit addStat)
        {
            // addStat stays null when the method returns false.
            addStat = null;
            if (pBase == null || data == null)
            {
                return false;
            }

            for (int i = 0; i < data.effects.Length; ++i)
            {
                MyClubLineupDefineData define = MyClubLineupDefineTBL.GetData(data.effects[i].targetTID);
                if (define == null)
                {
                    continue;
                }

                //보유 체크
                if (define.IsAdjust(pBase))
                {
                    MyClubUniformPatchStatData statData = MyClubUniformPatchStatTBL.GetData(data.effects[i].addStatTID);
                    if (statData == null)
                    {
                        continue;
                    }

                    addStat = statData.addStat;
                    return true;
                }
            }

            return false;
        }

        public static void AddStatUnit(ref StatUnit total, StatUnit addStat)
        {
            // Copies index by index, stopping at the shorter of PlayerDetailStat.Max and the
            // source array's length.
            for (int i = 0; i < (int)PlayerDetailStat.Max; ++i)
            {
                if (addStat.detailStats.Length <= i)
                {
                    break;
                }

                // Adds into the running total, so repeated calls accumulate.
                total.Add((PlayerDetailStat)i, addStat.detailStats[i]);
            }
        }

        /// <summary>
        /// 유니트가 속성 스텟 넣어줌~!
        /// </summary>
        /// <param name="type"></param>
        /// <param name="addStat"></param>
        private static void SetAddStat(PlayerStatus type, StatUnit addStat, ref Match.xPlayerData data)
        {
            // Each array index is used as the detail stat index under the given status slot.
            for (int i = 0; i < addStat.detailStats.Length; ++i)
            {
                data.AddAddStat((int)type, i, addStat.detailStats[i]);
            }
        }

        /// <summary>
        /// 속성 스텟 가져오기
        /// </summary>
        public static bool GetAttributeStat(int attributeTID, ref StatUnit stat)
        {
            // A null stat is replaced with a new one through the ref parameter. The caller gets a
            // StatUnit back even when the method returns false.
            if (stat == null)
                stat = StatUnit.Build();

            // A non-positive TID or an unknown skill returns false without adding anything.
            if(attributeTID <= 0)
            {
                return false;
            }

            MyClubPlayerSkillListData skillData = MyClubPlayerSkillListTBL.GetData(attributeTID);

            if(skillData == null)
            {
                return false;
            }

            for (int i = 0; i < skillData.addStat.Length; ++i)
            {
                MyClubPlayerSkillListData.AddStat addStat = skillData.addStat[i];
                if (addStat == null)
                {
                    continue;
                }

                if(addStat.addStatData == null)
                {
                    continue;
                }

                // Entries with a negative stat type or value are skipped. The remaining values are
                // added on top of whatever stat already holds.
                if(addStat.addStatData.statType < 0 || addStat.addStatData.statValue < 0)
                {
                    continue;
                }

                stat.Add(addStat.addStatData.statType, addStat.addStatData.statValue);
                    
            }

            return true;
        }
    }
}
