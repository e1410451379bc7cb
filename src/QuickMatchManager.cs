/*
 * Holds the quick-match session state as a singleton: match options, both teams, bookmarks,
 * per-mode records, statistics and play patterns. Initialize builds a fresh Match.DataManager and
 * QuickMatchData, and most setters resolve a table TID and then write both a local field and
 * matchDataMgr.setInfo or its team manager, so Initialize must run before them. Team TIDs and
 * starters flow through SetTeam and SetStartingPitcher into both the QuickMatch.Team objects and
 * the DataManager's team entries for each field side. Record and pattern arrays inside data are
 * indexed by (int)QuickMatchMode, and team-select lists are built lazily from the team tables and
 * cached.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Match;
using AsyncOperation = UnityEngine.AsyncOperation;

/// <summary>
/// Members that dereference data or matchDataMgr need Initialize to have run first; isValid reports
/// whether it has.
/// </summary>
public class QuickMatchManager  : Singleton<QuickMatchManager>
{
    public QuickMatch.FriendVersusInfo friendVersusInfo;		// 친선경기 정보
    public QuickMatch.MainMenuInfo mainMenuInfo;              // 메인화면에 표시될 정보
    /// <summary>
    /// Start inning of the last play type applied by SetPlayType; it changes only when
    /// PlayTypeSettingTBL has a row for the chosen rule.
    /// </summary>
    public int prevInning;			// 이전 이닝_tid
    /// <summary>
    /// TID of the stadium SetStadium resolved, after any swap of a disabled stadium for the first
    /// used one.
    /// </summary>
    public int prevStadiumID;		// 이전 경기장_tid
    public bool	isRematch = false;			// 다시하기

    private TeamSelect.SetInfo	teamSelectSetInfo;	// 팀 선택 정보
    private TeamSelect.SetInfo	eventTeamSelectSetInfo;	// 이벤트 팀 선택 정보

    /// <summary>
    /// Written through OnStatus, which logs each transition; Initialize and Clear reset it to None.
    /// </summary>
    public QuickMatchScene.Status status { get; private set; }		// 퀵매치 진행 상황
    public Match.DataManager		matchDataMgr { get; private set; }		// 경기 정보

    /// <summary>
    /// Initialize and Clear both reset this to QuickMatchState.Max.
    /// </summary>
    public QuickMatch.QuickMatchState state; // 현재 경기 상황

    public int bookmarkTeamCount;    //즐겨찾기
    public bool isOpponentReady;
    public bool isMyReady;

    public int opGameIndex;
    public string opPlayerName;
	public Match.MatchStatus matchStatus { get; set; } // 경기 상황
    /// <summary>
    /// A game number held until SetupReserveGameNum copies it into matchDataMgr.setInfo.gameNo;
    /// isReserveGameNum marks that one is pending and is cleared once it is applied.
    /// </summary>
    public int reserveGameNum;
    public bool isReserveGameNum;
    public QuickMatchData data { get; set; }        // 설정값 (서버 전송용)
    /// <summary>
    /// True once Initialize has created matchDataMgr; Clear does not undo it.
    /// </summary>
    public bool isValid {
        get { return (matchDataMgr != null); }
    }

    #region 경기 옵션 : 경기모드, 경기장, 날씨

    /// <summary>
    /// Setting the mode also applies that mode's default play type, see SetPlayMode.
    /// </summary>
    public QuickMatchMode PlayMode {
        get { return data.playMode; }
        set { this.SetPlayMode (value); }
    }

    /// <summary>
    /// The setter goes through SetStadium, which may substitute another stadium, so the value read
    /// back need not equal the one assigned.
    /// </summary>
    public int StadiumTID {
        get { return matchDataMgr.setInfo.stadiumTID; }
        set { this.SetStadium(value); }
    }

    /// <summary>
    /// Option-row TIDs from the quick-match option tables, distinct from the weather and time TIDs
    /// kept in matchDataMgr.setInfo; each Set...Type method updates the pair together.
    /// </summary>
    public int playTypeOptionTID { get; private set; }
    public int weatherOptionTID { get; private set; }
    public int timeOptionTID { get; private set; }

    public PlayRuleType PlayRuleType {
        get { return data.playRuleType; }
    }
    public int WeatherTID {
        get { return matchDataMgr.setInfo.weatherTID; }
    }
    public int TimeTID {
        get { return matchDataMgr.setInfo.timeTID; }
    }
    #endregion


    #region 팀 정보 ( 팀, TID, 유니폼, 필드포지션 )

    public QuickMatch.Team myTeam { get; private set; }
    public QuickMatch.Team opTeam { get; private set; }

    /// <summary>
    /// The side is chosen from myTeam.isAway and opTeam takes the other side, so AwayTeam and
    /// HomeTeam are never the same object.
    /// </summary>
    public QuickMatch.Team AwayTeam {
        get { return this.myTeam.isAway ? this.myTeam : this.opTeam; }
    }
    public QuickMatch.Team HomeTeam {
        get { return this.myTeam.isAway ? this.opTeam : this.myTeam; }
    }

    /// <summary>
    /// Each TID setter delegates to SetTeam, which also updates the DataManager team entry for that
    /// team's field side; a TID of zero or less empties the team.
    /// </summary>
    public int MyTeamTID {
        get { return this.myTeam.teamTID; }
        set { this.SetTeam(value, this.myTeam); }
    }
    public int OpponentTeamTID {
        get { return this.opTeam.teamTID; }
        set { this.SetTeam (value, this.opTeam); }
    }
    public int AwayTeamTID {
        get { return this.AwayTeam.teamTID; }
        set { this.SetTeam(value, this.AwayTeam); }
    }
    public int HomeTeamTID {
        get { return this.HomeTeam.teamTID; }
        set { this.SetTeam(value, this.HomeTeam); }
    }

    /// <summary>
    /// Reads return 0 and writes are ignored while the team object is missing, as before
    /// Initialize.
    /// </summary>
    public int myTeamEmblem
    {
        get { return myTeam == null ? 0 : myTeam.emblemTID; }
        set { if (myTeam != null)myTeam.emblemTID = value; }
    }

    public int opPlayerEmblem
    {
        get { return opTeam == null ? 0 : opTeam.emblemTID; }
        set { if (opTeam != null)opTeam.emblemTID = value; }
    }

    /// <summary>
    /// Setting my side also moves the opponent to the opposite side; see SetMyTeamField.
    /// </summary>
    public FieldType MyTeamField {
        get { return myTeam.fieldType; }
        set { this.SetMyTeamField (value); }
    }
    public FieldType OpponentTeamField {
        get { return opTeam.fieldType; }
    }

    #endregion

    #region 전적

    /// <summary>
    /// These read straight through to data, so replacing data changes what they return.
    /// </summary>
    public QuickMatch.Record[] matchRecord { get{ return data.@record; } }                                                              // 대전 기록
	public Dictionary<UnitEnum.PlayerRecord, List<QuickMatch.TopPlayerData>> matchTopPlayer { get { return data.topPlayer; } }   // 대전 내 T.O.P. 정보
	public UserPlayPattern[] userPlayPattern { get{ return data.userPlayPattern; } }                                                    // 대전 유저 패턴
	public PitcherRecord[] userPitcherRecord { get{ return data.userPitcherRecord; } }                                                    // 유저 통합 투수 기록
	public BatterRecord[] userBatterRecord { get{ return data.userBatterRecord; } }                                                        // 유저 통합 타자 기록
    #endregion

    /// <summary>
    /// Set only through SetRosterUpdateTime.
    /// </summary>
    public System.DateTime rosterUpdateTime { get; private set; }		// 모든 팀의 로스터 업데이트 시키는 시간

	/// <summary>
	/// Builds a fresh session: resets progress flags, creates a new DataManager in QuickMatch mode
	/// and both teams, and replaces data with empty bookmark slots, three match records and an
	/// empty T.O.P. cache. isReserveGameNum is not reset here, so a game number reserved beforehand
	/// is applied to the new DataManager by the final SetupReserveGameNum call.
	/// </summary>
	public void Initialize() {
        state = QuickMatch.QuickMatchState.Max;
        bookmarkTeamCount = QuickMatchCommonDefineTBL.GetData(QuickMatchCommonDefineData.FAVORITE_TEAM_MAX);
        isOpponentReady = false;
        isMyReady = false;
        this.status = QuickMatchScene.Status.None;
        this.matchStatus = MatchStatus.Init;
        // These are option-row TIDs; setInfo.weatherTID and setInfo.timeTID are not touched here.
        this.weatherOptionTID = 1;
        this.timeOptionTID = 1;
        this.matchDataMgr = new DataManager(Match.GameMode.QuickMatch);
        this.matchDataMgr.Initialize();
        myTeam = new QuickMatch.Team(FieldType.Home, true);
        opTeam = new QuickMatch.Team(FieldType.Away, false);


        data = new QuickMatchData();
        // One slot per allowed bookmark; 0 marks an empty slot, which the bookmark methods rely
        // on.
        data.bookmarkTeamTID = new int[bookmarkTeamCount];
        // Three records, one per QuickMatchMode value cast to int; SetMatchRecord and
        // AddMatchHistory index this array directly.
        data.record = new QuickMatch.Record[3];
        for (int i = 0; i < matchRecord.Length; i++) {
            matchRecord[i] = new QuickMatch.Record();
        }
        data.topPlayer = new Dictionary<UnitEnum.PlayerRecord, List<QuickMatch.TopPlayerData>>();
        this.friendVersusInfo = new QuickMatch.FriendVersusInfo();
        this.mainMenuInfo = new QuickMatch.MainMenuInfo();
        this.mainMenuInfo.Initialize();
        SetupReserveGameNum();
    }

    /// <summary>
    /// Resets only progress flags and status; teams, options, records, bookmarks and the
    /// DataManager are kept.
    /// </summary>
    public void Clear() {
        state = QuickMatch.QuickMatchState.Max;
        isOpponentReady = false;
        isMyReady = false;
        this.status = QuickMatchScene.Status.None;
        this.matchStatus = MatchStatus.Init;
    }

    public void SetRosterUpdateTime(System.DateTime date) {
        this.rosterUpdateTime = date;
    }

    /// <summary>
    /// Stores the mode first, then applies its default play type from QuickMatchDefaultOptionTBL;
    /// if the mode has no default row the mode is still stored but the play type and innings stay
    /// as they were.
    /// </summary>
    private void SetPlayMode(QuickMatchMode mode)
    {
        data.playMode = mode;
        QuickMatchDefaultOptionData defulatData = QuickMatchDefaultOptionTBL.GetData(mode);
        if (defulatData == null ) return;
        SetPlayType(defulatData.playTypeOptionTID);        
    }

    /// <summary>
    /// Resolves the option row and copies its play rule and, when PlayTypeSettingTBL has a matching
    /// row, the start and end innings into setInfo. An unknown optionTID changes nothing.
    /// </summary>
    public void SetPlayType( int optionTID ) {
        QuickMatchPlayTypeOptionData playTypeOptionData = QuickMatchPlayTypeOptionTBL.GetData( optionTID );
        if ( playTypeOptionData != null ) {                        
            this.playTypeOptionTID = playTypeOptionData.tID;
            data.playRuleType = playTypeOptionData.playRuleType;

            PlayTypeSettingData playInningData = null;
            playInningData = PlayTypeSettingTBL.GetData( playTypeOptionData.playRuleType );
            if ( playInningData != null ) {
                matchDataMgr.setInfo.startInning = playInningData.startInning;
                matchDataMgr.setInfo.endInning = playInningData.endInning;
            }

            if ( playInningData != null && matchDataMgr.gameLoader != null ) {
                // This step and the next apply only when PlayTypeSettingTBL has a row for the play
                // rule.
                matchDataMgr.gameLoader.playInning = playInningData.startInning;
            }
            
            if ( playInningData != null ) this.prevInning = playInningData.startInning;
        }
    }

    /// <summary>
    /// Maps a weather TID to its option row, falling back to the row for weather TID 0 when there
    /// is none, then applies it by option TID through SetWeatherType. If neither row exists nothing
    /// changes.
    /// </summary>
    public void SetWeatherTypeByWeatherTID(int weatherTID)
    {
        var weatherOptionData = QuickMatchWeatherOptionTBL.GetDataByWeatherTID(weatherTID);
        if ( weatherOptionData == null) {
            weatherOptionData = QuickMatchWeatherOptionTBL.GetDataByWeatherTID(0);
        }

        if ( weatherOptionData != null )
        {
            SetWeatherType(weatherOptionData.tID);
        }
    }
    /// <summary>
    /// Keeps the two TIDs in step: weatherOptionTID gets the row's tID and setInfo.weatherTID the
    /// row's weatherTID; an unknown optionTID changes neither.
    /// </summary>
    public void SetWeatherType( int optionTID ) {
        QuickMatchWeatherOptionData weatherOptionData = QuickMatchWeatherOptionTBL.GetData( optionTID );
        if ( weatherOptionData != null ) {
            this.weatherOptionTID = weatherOptionData.tID;            
            matchDataMgr.setInfo.weatherTID = weatherOptionData.weatherTID;
        }
    }

    /// <summary>
    /// Same fallback pattern as SetWeatherTypeByWeatherTID. The local named data hides the data
    /// property for the rest of this method.
    /// </summary>
    public void SetTimeTypeByTimeTID( int timeTID )
    {
        var data = QuickMatchTimeOptionTBL.GetDataByTimeTID(timeTID);
        // Both lookups are by time TID, like the weather version, which looks up both by
        // weather TID.
        if ( data == null) {
            data = QuickMatchTimeOptionTBL.GetDataByTimeTID( 0 );
        }

        if ( data != null ) {
            SetTimeType(data.tID);
        }
    }

    /// <summary>
    /// Here too the local data hides the data property; the row's tID goes to timeOptionTID and its
    /// timeTID to setInfo.
    /// </summary>
    public void SetTimeType( int optionTID ) {
        QuickMatchTimeOptionData data = QuickMatchTimeOptionTBL.GetData( optionTID );
        if ( data != null ) {
            this.timeOptionTID = data.tID;
            matchDataMgr.setInfo.timeTID = data.timeTID;
        }
    }

    /// <summary>
    /// Logs the old and new status before overwriting, so the log line shows the transition.
    /// </summary>
    public void OnStatus( QuickMatchScene.Status _status ) {
        Debug.LogFormat( "[QuickMatch] change status ({0} > {1})", this.status.ToString(), _status.ToString() );
        this.status = _status;
    }

    #region 팀 선택

    /// <summary>
    /// 즐겨찾기 팀 선택
    /// </summary>
    public bool SetMyTeamByBookmark( int index ) {
        // Only the upper bound is checked, so index must not be negative; an empty slot (0 or
        // less) returns false without touching myTeam.
        if ( index < data.bookmarkTeamTID.Length ) {
            if ( data.bookmarkTeamTID[index] <= 0 ) {
                return false;
            }
            return this.SetTeam( data.bookmarkTeamTID[index], this.myTeam );
        }
        return false;
    }

    #endregion

    #region 통계

    /// <summary>
    /// isTotal picks the overall statistics, otherwise the user's own; index is passed to Get
    /// unchanged.
    /// </summary>
    public QuickMatch.QuickMatchStatistic GetStatisticData( bool isTotal, int index ) {
        if ( isTotal ) {
            return data.statistic_Total.Get( index );
        }
        return data.statistic_My.Get( index );
    }

    /// <summary>
    /// Only the four Most_ types listed are integer values; any other index, including unknown
    /// ones, reports true.
    /// </summary>
    public bool IsFloat( int index )
    {
        switch ((QuickMatch.QuickMatchStatisticType)index){
            case QuickMatch.QuickMatchStatisticType.Most_Pick :
            case QuickMatch.QuickMatchStatisticType.Most_Hit :
            case QuickMatch.QuickMatchStatisticType.Most_Homerun :
            case QuickMatch.QuickMatchStatisticType.Most_K :
                return false;
        }
        return true;
    }

    /// <summary>
    /// Both outputs start at 0 and stay 0 for a null statistic set or an index outside the four
    /// handled types.
    /// </summary>
    public void GetStatisticsTypeInt( bool isTotal, int index, out int value, out int team ) {
        QuickMatch.QuickMatchStatisticEx statisticData = isTotal ? data.statistic_Total : data.statistic_My;

        value = 0;
        team = 0;

        if ( statisticData != null ) {
            QuickMatch.QuickMatchStatisticType type = (QuickMatch.QuickMatchStatisticType)index;
            switch ( type ) {
                case QuickMatch.QuickMatchStatisticType.Most_Pick: {
                    team = statisticData.GetMostTeam( out value );
                    break;
                }

                case QuickMatch.QuickMatchStatisticType.Most_Hit: {
                    float fValue = 0f;
                    team = statisticData.GetBestRecordTeam( UnitEnum.PlayerRecord.B_HIT, out fValue );
                    // The float record is truncated by the cast, e.g. 12.9 becomes 12.
                    value = (int)fValue;
                    break;
                }

                case QuickMatch.QuickMatchStatisticType.Most_Homerun: {
                    float fValue = 0f;
                    team = statisticData.GetBestRecordTeam( UnitEnum.PlayerRecord.B_Homerun, out fValue );
                    value = (int)fValue;
                    break;
                }

                case QuickMatch.QuickMatchStatisticType.Most_K: {
                    float fValue = 0f;
                    team = statisticData.GetBestRecordTeam( UnitEnum.PlayerRecord.P_PStrikeOut, out fValue );
                    value = (int)fValue;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Handles only Most_Win_Rate and Least_ERA; any other index, or a null statistic set, leaves
    /// value 0 and team 0.
    /// </summary>
    public void GetStatisticsTypeFloat( bool isTotal, int index, out float value, out int team ) {
        QuickMatch.QuickMatchStatisticEx statisticData = isTotal ? data.statistic_Total : data.statistic_My;

        value = 0f;
        team = 0;

        if ( statisticData != null ) {
            QuickMatch.QuickMatchStatisticType type = (QuickMatch.QuickMatchStatisticType)index;
            switch ( type ) {
                case QuickMatch.QuickMatchStatisticType.Most_Win_Rate: {
                    team = statisticData.GetBestWinRateTeam( out value );
                    break;
                }

                case QuickMatch.QuickMatchStatisticType.Least_ERA: {
                    team = statisticData.GetBestRecordTeam( UnitEnum.PlayerRecord.P_ERA, out value );
                    break;
                }
            }
        }
    }

    #endregion

    /// <summary>
    /// Applies a pending reserved game number once and clears the flag, so a second call does
    /// nothing until SetReserveGameNum runs again. matchDataMgr must exist.
    /// </summary>
    public void SetupReserveGameNum()
    {
        if ( isReserveGameNum )
        {
            isReserveGameNum = false;
            matchDataMgr.setInfo.gameNo = reserveGameNum;
        }
    }

    /// <summary>
    /// Only records the number; it reaches setInfo.gameNo at the next SetupReserveGameNum, which
    /// Initialize also calls.
    /// </summary>
    public void SetReserveGameNum( int gameNum )
    {
        isReserveGameNum = true;
        reserveGameNum = gameNum;
    }

    #region 즐겨찾기

    /// <summary>
    /// TIDs of 0 or less are never reported as bookmarked, so empty slots never count as matches.
    /// </summary>
    public bool IsBookmarkID( int teamTID ) {
        if ( teamTID <= 0 ) return false;

        for ( int i = 0; i < data.bookmarkTeamTID.Length; ++i ) {
            if ( data.bookmarkTeamTID[i] == teamTID ) {
                return true;
            }
        }
        return false;
    }

    #endregion

    #region 팀 선택

    /// <summary>
    /// Updates the DataManager team entry for the team's current field side before validating
    /// teamTID, and in OB mode also resets that entry's starter. A teamTID of 0 or less empties the
    /// Team, cleans its roster and returns true; a TID with no TeamListTBL row returns false and
    /// leaves the Team's own fields unchanged; otherwise the Team gets the TID, its uniform,
    /// starter 0 and a rebuilt roster.
    /// </summary>
    public bool SetTeam( int teamTID, QuickMatch.Team team ) {
        if ( team == null ) return false;

        var teamInfo = matchDataMgr.teamMgr.GetTeam( team.fieldType );

        if(teamInfo != null)
        {
            teamInfo.teamTID = teamTID;
            if (PlayMode == QuickMatchMode.OB) teamInfo.starter = 0;
        }
        if ( teamTID <= 0 ) {
            team.teamTID = 0;
            if ( team.roster != null ) {
                team.roster.Cleanup();
            }
            return true;
        }

        TeamListData teamListData = TeamListTBL.GetData( teamTID );
        if ( teamListData == null ) return false;

        team.teamTID = teamTID;
		team.uniformTID = teamListData.teamUniform;
		team.starter = 0;
        team.MakeRoster();
        return true;
    }

    /// <summary>
    /// 시작투수 변경
    /// </summary>
    public void SetStartingPitcher( QuickMatch.Team team, int starter) {
        // team must not be null; the starter is written to the DataManager entry for the team's
        // field side, when one exists, and to the Team itself.
        var teamInfo = matchDataMgr.teamMgr.GetTeam(team.fieldType);
        if (teamInfo != null) {
            teamInfo.starter = starter;
        }
        team.starter = starter;
    }

    /// <summary>
    /// Any TID not equal to myTeam's, including unknown ones, yields opTeam.
    /// </summary>
    public QuickMatch.Team GetTeam( int teamTID ) {
        if ( myTeam.teamTID == teamTID ) return myTeam;
        
        return opTeam;
    }

    /// <summary>
    /// Any field type other than Away resolves to HomeTeam.
    /// </summary>
    public QuickMatch.Team GetTeam( FieldType fieldType ) {
        if ( fieldType == FieldType.Away ) return this.AwayTeam;
        return this.HomeTeam;
    }

    /// <summary>
    /// 내팀 필드 설정
    /// </summary>
    public void SetMyTeamField( FieldType fieldType ) {
        // Does nothing before Initialize; otherwise opTeam gets Away when fieldType is Home and
        // Home for any other value, e.g. Away for mine gives Home for the opponent.
        if ( myTeam == null || opTeam == null ) return;
        myTeam.fieldType = fieldType;
        opTeam.fieldType = (fieldType == FieldType.Home ? FieldType.Away : FieldType.Home);
    }

    /// <summary>
    /// Same side selection as AwayTeam and HomeTeam, but returns 0 instead of throwing when either
    /// team is missing.
    /// </summary>
    private int GetTeamTID( FieldType fieldType ) {
        if ( myTeam == null || opTeam == null ) return 0;

        if ( fieldType == FieldType.Away ) {
            return (myTeam.isAway ? myTeam.teamTID : opTeam.teamTID);
        }

        return (myTeam.isAway ? opTeam.teamTID : myTeam.teamTID);
    }


    #endregion

    #region 경기장 관련 설정

    /// <summary>
    /// An unknown stadium TID leaves everything unchanged; a disabled one is swapped for the first
    /// used stadium before prevStadiumID is recorded.
    /// </summary>
    public void SetStadium( int stadiumTID ) {
        StadiumData stadiumData = StadiumTBL.GetData( stadiumTID );
        if ( stadiumData == null ) return;

        if ( !stadiumData.isUsed ) {
            // 클라이언트에서 사용중지된 경기장일때
            // 처음으로 노출되는 경기장으로 보일 수 있도록 작업한다.
            stadiumData = StadiumTBL.GetFirstUsedData();
        }

        matchDataMgr.setInfo.stadiumTID = stadiumData.TID;
		matchDataMgr.setInfo.stadiumTID = StadiumManager.jBuildStadiumTID;

        this.prevStadiumID = stadiumData.TID;
    }

    #endregion

    #region 경기 기록 관련
    /// <summary>
    /// type indexes the three-entry record array Initialize creates, so it must map to 0, 1 or 2.
    /// </summary>
    public void SetMatchRecord( QuickMatchMode type, int win, int lose, int draw) {
        matchRecord[(int)type].win = win;
        matchRecord[(int)type].lose = lose;
        matchRecord[(int)type].draw = draw;
    }

    /// <summary>
    /// Empties each mode's history list but keeps its win, lose and draw counts.
    /// </summary>
    public void ClearMatchHistory() {
        for ( int i = 0; i < matchRecord.Length; i++ ) {
            matchRecord[i].lstHistory.Clear();
        }
    }

    public void AddMatchHistory( QuickMatchMode type, QuickMatch.RecordData data ) {
        matchRecord[(int)type].lstHistory.Add( data );
    }

    /// <summary>
    /// Manager에 있는 모든 경기 선수 기록 삭제
    /// </summary>
    public void ClearPlayerRecord() {
        // Only the per-card lists are cleared; lists already cached in matchTopPlayer are left as
        // they are.
        data.pitcherRecord.Clear();
        data.batterRecord.Clear();
    }

	/// <summary>
	/// Manager에 있는 유저 패턴 데이터 초기화
	/// </summary>
	public void ClearUserPlayPattern()
	{
		// Each loop resets exactly three entries, one per mode, matching the 0 to 2 range checked
		// by the user record setters.
		for ( int i = 0; i < 3; ++i )
		{
			data.userPlayPattern[ i ].Reset();
		}
		for ( int i = 0; i < 3; ++i )
		{
			data.userPitcherRecord[ i ].Reset();
		}

		for ( int i = 0; i < 3; ++i )
		{
			data.userBatterRecord[ i ].Reset();
		}
	}

    /// <summary>
    /// 투수 기록을 추가 (한경기 종료시)
    /// </summary>
    /// <param name="cardTID">카드 TID</param>
    /// <param name="values">경기 데이터</param>
    public void AddPlayerPitcherRecord( int cardTID, int[] values ) {
        // Copies values in order up to the record's length; extra values are dropped and missing
        // ones keep the constructor's defaults, e.g. 5 values into a 3-slot record copy only the
        // first 3.
        var pitcherRecord = new PitcherRecord( 0, cardTID, 0 );
        for ( int i = 0; i < values.Length; ++i ) {
            if ( pitcherRecord.record.Length <= i ) break;
            pitcherRecord[i] = values[i];
        }
        data.pitcherRecord.Add( pitcherRecord );
    }

    /// <summary>
    /// 타자 기록을 추가 (한경기 종료시)
    /// </summary>
    /// <param name="cardTID">카드 TID</param>
    /// <param name="values">경기 데이터</param>
    public void AddPlayerBatterRecord( int cardTID, int[] values ) {
        // Same copy rule as AddPlayerPitcherRecord, applied to a batter record.
        var recordInfo = new BatterRecord( 0, cardTID, 0 );
        for ( int i = 0; i < values.Length; ++i ) {
            if ( recordInfo.record.Length <= i ) break;
            recordInfo[i] = values[i];
        }
        data.batterRecord.Add( recordInfo );
    }

    /// <summary>
    /// T.O.P. 데이터 가져오기
    /// </summary>
    public List<QuickMatch.TopPlayerData> GetTopPlayerData( UnitEnum.PlayerRecord type ) {
		// Serves the cached list from matchTopPlayer when present, otherwise builds one from the
		// current player records. The built list is returned but not stored in matchTopPlayer, so
		// a missing type is rebuilt on every call.
		List<QuickMatch.TopPlayerData> list;
		if ( !matchTopPlayer.TryGetValue( type, out list ) )
		{
			if ( !MakeTopPlayerData( type, out list ) )
			{
				Debug.LogErrorFormat( "[QuickMatch] T.O.P. 데이터 오류 : {0} ", type );
			}
		}
		return list;
    }

    /// <summary>
    /// Sorts the shared batterRecord or pitcherRecord list in place, which also reorders it for any
    /// other reader, then takes at most the first 10 entries. Manage.Record.Utility.IsBatterRecord
    /// decides which branch runs.
    /// </summary>
    private bool MakeTopPlayerData( UnitEnum.PlayerRecord type, out List<QuickMatch.TopPlayerData> list ) {
        list = new List<QuickMatch.TopPlayerData>();

        // 타자
        if ( Manage.Record.Utility.IsBatterRecord( type ) ) {
            switch ( type ) {
                case UnitEnum.PlayerRecord.B_AVG: data.batterRecord.Sort( BatterRecord.CompareByAVG ); break;
                case UnitEnum.PlayerRecord.B_HIT: data.batterRecord.Sort( BatterRecord.CompareByHIT ); break;
                case UnitEnum.PlayerRecord.B_Homerun: data.batterRecord.Sort( BatterRecord.CompareByHomerun ); break;
                case UnitEnum.PlayerRecord.B_RBI: data.batterRecord.Sort( BatterRecord.CompareByRBI ); break;
                case UnitEnum.PlayerRecord.B_SB: data.batterRecord.Sort( BatterRecord.CompareByStealSuccess ); break;
                case UnitEnum.PlayerRecord.B_OPS: data.batterRecord.Sort( BatterRecord.CompareByOPS ); break;
            }

            // value carries over between iterations but every handled type overwrites it; an
            // unhandled type leaves it 0, which ends the loop at once and yields an empty list.
            float value = 0f;
            for ( int index = 0; index < 10; ++index ) {
                if ( data.batterRecord.Count <= index ) break;
                switch ( type ) {
                    case UnitEnum.PlayerRecord.B_AVG: value = data.batterRecord[index].AVG; break;
                    case UnitEnum.PlayerRecord.B_HIT: value = data.batterRecord[index].HIT; break;
                    case UnitEnum.PlayerRecord.B_Homerun: value = data.batterRecord[index].GetRecord( BatterRecord.Type.Homerun ); break;
                    case UnitEnum.PlayerRecord.B_RBI: value = data.batterRecord[index].GetRecord( BatterRecord.Type.RBI ); break;
                    case UnitEnum.PlayerRecord.B_SB: value = data.batterRecord[index].GetRecord( BatterRecord.Type.StealSuccess ); break;
                    case UnitEnum.PlayerRecord.B_OPS: value = data.batterRecord[index].OPS; break;
                }
                // For count stats the first zero ends the list, e.g. home run values 5, 3, 0, 0
                // after sorting give two entries; AVG and OPS entries are kept even at zero.
                if ( type != UnitEnum.PlayerRecord.B_OPS && type != UnitEnum.PlayerRecord.B_AVG && value == 0 ) break;
                list.Add( new QuickMatch.TopPlayerData( data.batterRecord[index].cardTID, value ) );
            }
        }
        // 투수
        else {
            switch ( type ) {
                case UnitEnum.PlayerRecord.P_ERA: data.pitcherRecord.Sort( PitcherRecord.CompareByERA ); break;
                case UnitEnum.PlayerRecord.P_PStrikeOut: data.pitcherRecord.Sort( PitcherRecord.CompareByPStrikeOut ); break;
                case UnitEnum.PlayerRecord.P_Save: data.pitcherRecord.Sort( PitcherRecord.CompareBySave ); break;
                case UnitEnum.PlayerRecord.P_WHIP: data.pitcherRecord.Sort( PitcherRecord.CompareByWHIP ); break;
                case UnitEnum.PlayerRecord.P_Win: data.pitcherRecord.Sort( PitcherRecord.CompareByWin ); break;
            }

            float value = 0f;
            for ( int index = 0; index < 10; ++index ) {
                if ( data.pitcherRecord.Count <= index ) break;
                switch ( type ) {
                    case UnitEnum.PlayerRecord.P_ERA: value = data.pitcherRecord[index].ERA; break;
                    case UnitEnum.PlayerRecord.P_PStrikeOut: value = data.pitcherRecord[index].GetRecord( PitcherRecord.Type.PStrikeOut ); break;
                    case UnitEnum.PlayerRecord.P_Save: value = data.pitcherRecord[index].GetRecord( PitcherRecord.Type.Save ); break;
                    case UnitEnum.PlayerRecord.P_WHIP: value = data.pitcherRecord[index].WHIP; break;
                    case UnitEnum.PlayerRecord.P_Win: value = data.pitcherRecord[index].GetRecord( PitcherRecord.Type.Win ); break;
                }
                // Likewise ERA and WHIP entries are kept at zero, while other pitcher counts stop
                // at the first zero.
                if ( type != UnitEnum.PlayerRecord.P_ERA && type != UnitEnum.PlayerRecord.P_WHIP && value == 0f ) break;
                list.Add( new QuickMatch.TopPlayerData( data.pitcherRecord[index].cardTID, value ) );
            }
        }
        return true;
    }

    /// <summary>
    /// 유저 투수 기록 추가
    /// </summary>
    public void AddUserPitcherRecord( QuickMatchMode mode, int[] values ) {
        // Modes outside 0 to 2 are ignored. Values overwrite the stored slots in order rather than
        // adding to them, and any beyond the record's length are dropped.
        if ( !(0 <= ((int)mode) && ((int)mode) < 3) ) return;
        for ( int i = 0; i < values.Length; ++i ) {
            if ( data.userPitcherRecord[(int)mode].record.Length <= i ) break;
            data.userPitcherRecord[(int)mode][i] = values[i];
        }
    }

    /// <summary>
    /// 유저 타자 기록 추가
    /// </summary>
    public void AddUserBatterRecord( QuickMatchMode mode, int[] values ) {
        // Same range check and overwrite rule as AddUserPitcherRecord.
        if ( !(0 <= ((int)mode) && ((int)mode) < 3) ) return;
        for ( int i = 0; i < values.Length; ++i ) {
            if ( data.userBatterRecord[(int)mode].record.Length <= i ) break;
            data.userBatterRecord[(int)mode][i] = values[i];
        }
    }

    /// <summary>
    /// 유저 타격 방향 비율 수집 값 설정
    /// </summary>
    public void SetDirectionHitBall( QuickMatchMode mode, bool isPitcher, int direction, int value ) {
        // isPitcher picks slot 1, otherwise slot 0; neither mode nor direction is range-checked
        // here.
        data.userPlayPattern[(int)mode].directionHitBall[isPitcher ? 1 : 0].direction[direction] = value;
    }

    /// <summary>
    /// 유저 타격 방향 비율(%) 가져오기
    /// </summary>
    public float GetDirectionHitBall( QuickMatchMode mode, bool isPitcher, int direction ) {
        // direction 0, 1 and 2 map to Left, Center and Right; any other value gives 0.
        if ( direction == 0 ) return data.userPlayPattern[(int)mode].directionHitBall[isPitcher ? 1 : 0].Left;
        if ( direction == 1 ) return data.userPlayPattern[(int)mode].directionHitBall[isPitcher ? 1 : 0].Center;
        if ( direction == 2 ) return data.userPlayPattern[(int)mode].directionHitBall[isPitcher ? 1 : 0].Right;
        return 0f;
    }

    /// <summary>
    /// 유저 핫앤콜드 회수 추가
    /// </summary>
    /// <param name="mode">게임모드</param>
    /// <param name="isPitcher">투수 여부</param>
    /// <param name="isLeft">좌우 여부 */true : 좌 */false : 우</param>
    /// <param name="hotColdTotal">핫앤 콜드 기회</param>
    /// <param name="hotColdCount">핫앤 콜드로 결과를 만들어낸 수</param>
    public void SetHotColdCount( QuickMatchMode mode, bool isPitcher, bool isLeft, int[] hotColdTotal, int[] hotColdCount ) {
        // Forwards to the mode's pattern entry; mode is not range-checked here.
        data.userPlayPattern[(int)mode].SetHotColdCount( isPitcher, isLeft, hotColdTotal, hotColdCount );
    }

    /// <summary>
    /// 유저 핫앤콜드 비율(%) 가져오기
    /// </summary>
    /// <param name="mode">게임모드</param>
    /// <param name="isPitcher">투수 여부</param>
    /// <param name="isLeft">좌우 여부 */true : 좌 */false : 우</param>
    /// <param name="ratio">핫콜드 비율 - 0: HOT, 1: Normal, 2: COLD</param>
    public bool GetHotColdRatio( QuickMatchMode mode, bool isPitcher, bool isLeft, ref float[] ratio ) {
        return data.userPlayPattern[(int)mode].GetHotColdRatio( isPitcher, isLeft, ref ratio );
    }

    /// <summary>
    /// OB월드에서 팀 매칭시에 설정값 세팅
    /// </summary>
    public void RefreshMatchRoomInfo( int playTypeTID, int stadiumTID, int weatherOptionTID, int timeOptionTID ) {
        // Applies the room settings in a fixed order: play type, stadium through the StadiumTID
        // setter, then weather and time option rows; any TID with no table row leaves that setting
        // as it was.
        SetPlayType(playTypeTID);
        StadiumTID = stadiumTID;
        SetWeatherType(weatherOptionTID);
        SetTimeType(timeOptionTID);
    }

    /// <summary>
    /// 유저 핫앤콜드 비율(%) 가져오기
    /// </summary>
    /// <param name="mode">게임모드</param>
    /// <param name="isPitcher">투수 여부</param>
    /// <param name="ratio">핫콜드 비율 - 0: HOT, 1: Normal, 2: COLD</param>
    public bool GetHotColdRatio( QuickMatchMode mode, bool isPitcher, ref float[] ratio ) {
        // Overload without the left/right split; the mode's pattern entry computes the ratio.
        return data.userPlayPattern[(int)mode].GetHotColdRatio( isPitcher, ref ratio );
    }

    #endregion

    #region 팀 선택

    /// <summary>
    /// 팀 선택 이미지 정보 구조체 만들기
    /// </summary>
    /// <param name="eventTeam">이벤트팀 정보? */true : 이벤트팀 정보 */false : 일반 팀 정보</param>
    private void MakeTeamSelectSetInfo(ref TeamSelect.SetInfo setInfo, bool eventTeam) {
        // Replaces whatever setInfo referred to with a new, reset instance before filling it.
        setInfo = new TeamSelect.SetInfo();
        setInfo.Reset();

        // 팀 리스트의 로스터 정보 가져오기
		MakeRosterForTeamSelect( ref setInfo, eventTeam );
    }

    /// <summary>
    /// 데이터 테이블에 있는 팀들의 데이터를 가져와 setInfo에 저장한다.
    /// </summary>
    /// <param name="eventTeam">이벤트팀 정보? */true : 이벤트팀 정보 */false : 일반 팀 정보</param>
	private void MakeRosterForTeamSelect( ref TeamSelect.SetInfo setInfo, bool eventTeam ) {
        // The list is built in table order, one TeamBase per row carrying only the team and group
        // TIDs. The foreach variable data hides the data property inside the loop.
        if ( setInfo == null ) return;

        List<QuickMatchTeamData> dataList;
        if ( !eventTeam ) {
            dataList = QuickMatchTeamTBL.GetDataList();
        }
        else {
            dataList = QuickMatchEventTeamTBL.GetDataList();
        }

        foreach ( QuickMatchTeamData data in dataList ) {
            TeamSelect.TeamBase team = new TeamSelect.TeamBase();
            team.teamTID = data.teamTID;
            team.teamGroupTID = data.teamGroupTID;
            setInfo.lstTeams.Add( team );
        }
    }

	/// <summary>
	/// TeamSelect.SetInfo를 만드는 함수 - 분리하면 안됨
	/// </summary>
	public TeamSelect.SetInfo TeamSelectSetInfo
	{
		// Built on first read and then cached; Initialize does not clear this cache.
		get {
			if ( teamSelectSetInfo == null )
			{
				MakeTeamSelectSetInfo( ref teamSelectSetInfo, false );
			}
			return teamSelectSetInfo;
		}
	}

    /// <summary>
    /// TeamSelect.SetInfo를 만드는 함수 - 분리하면 안됨
    /// </summary>
    public TeamSelect.SetInfo EventTeamSelectSetInfo {
        // Same lazy build from the event team table, cached separately.
        get {
            if ( eventTeamSelectSetInfo == null ) {
                MakeTeamSelectSetInfo(ref eventTeamSelectSetInfo, true);
            }
            return eventTeamSelectSetInfo;
        }
    }

    /// <summary>
    /// 즐겨찾기 팀정보를 모두 삭제한다.
    /// </summary>
    public void ClearBookmarkTeam() {
        // Loops to bookmarkTeamCount, the size Initialize gave the array.
        for ( int i = 0; i < bookmarkTeamCount; ++i ) {
            data.bookmarkTeamTID[i] = 0;
        }
    }

    /// <summary>
    /// 즐겨찾기 팀 ID 설정
    /// </summary>
    public void SetBookmarkTeamTID( int index, int teamTID ) {
        // Only the upper bound is checked, and the slot is overwritten without the duplicate check
        // AddBookmarkID makes.
        if ( index < bookmarkTeamCount ) {
            Debug.LogWarning( string.Format( "Bookmark: {0}, ID: {1}", index, teamTID ) );
            data.bookmarkTeamTID[index] = teamTID;
        }
    }

    /// <summary>
    /// 즐겨찾기 팀 ID 가져오기
    /// </summary>
    public int GetBookmarkTeamTID( int index ) {
        // Returns 0, the empty-slot value, for an index at or past bookmarkTeamCount.
        if ( index < bookmarkTeamCount ) {
            return data.bookmarkTeamTID[index];
        }
        return 0;
    }

    /// <summary>
    /// 즐겨찾기 팀 ID 설정
    /// </summary>
    public bool AddBookmarkID( int teamTID ) {
        // Refuses a TID that is already bookmarked, then fills the first empty slot; returns false
        // when every slot is taken.
        if ( IsBookmarkID( teamTID ) ) return false;

        for ( int i = 0; i < bookmarkTeamCount; ++i ) {
            if ( data.bookmarkTeamTID[i] == 0 ) {
                data.bookmarkTeamTID[i] = teamTID;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 즐겨찾기 팀 ID 제거
    /// </summary>
    public void DelBookmarkID( int teamTID ) {
        // Clears only the first slot holding teamTID.
        for ( int i = 0; i < bookmarkTeamCount; ++i ) {
            if ( data.bookmarkTeamTID[i] == teamTID ) {
                data.bookmarkTeamTID[i] = 0;
                return;
            }
        }
    }

    #endregion

    #region 친선대전데이터
    public void SetMatchQType( byte qType ) {
        // Ignored while friendVersusInfo is null.
        if(friendVersusInfo != null)
        friendVersusInfo.matchQType = qType;
    } 

    /// <summary>
    /// Each recognised friendly-match type selects a fixed play-type option TID through
    /// SetPlayType; an unrecognised value leaves the play type unchanged. friendVersusInfo must not
    /// be null here.
    /// </summary>
    public void SetMatchDataByQType() {
        switch ( friendVersusInfo.matchQType )
        {
            case (int)MatchJson_VS.FriendsMatchQType.ALL: 
                SetPlayType( 1 );
                break;

            case (int)MatchJson_VS.FriendsMatchQType.Quick:
                SetPlayType( 2 );
                break;

            case (int)MatchJson_VS.FriendsMatchQType.Normal:
                SetPlayType( 3 );
                break;

            case (int)MatchJson_VS.FriendsMatchQType.Heavy:
                SetPlayType( 4 );
                break; 
        }
    }
    #endregion

}
