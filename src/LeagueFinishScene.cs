/*
 * Ends a league season when entered. It chooses an elimination or championship message from the
 * schedule's current series type. Except when the postseason was never reached, it then plays out
 * the remaining postseason series in bracket order C, B, A, S with simulated rounds. Finally it
 * picks the final-series MVP, resets the schedule to SeriesResult and requests the postseason
 * reward. Missing the postseason instead closes the result box and moves to the Result or
 * MatchSimulate sub-scene.
 */
using UnityEngine;
using System;



#region LeagueFinishScene
public class LeagueFinishScene : LeagueSubScene
{
	#region constructor destructor
	public LeagueFinishScene( LeagueScene root, Type type, bool bRootScene, bool bBackScene )
		: base( root, type, bRootScene, bBackScene )
	{
	}
	#endregion // constructor destructor

	#region public soon override function
	public override void Enter()
	{
		base.Enter();

		// Series types without a case do nothing beyond the base Enter.
		switch( leagueMgr.scheduleMgr.seriesType ) {
		case LeagueSeason.SeriesType.SeasonResult:	OnFailedPostSeason();	break;
		case LeagueSeason.SeriesType.PostSeason_C:	OnFailedWildCard();		break;
		case LeagueSeason.SeriesType.PostSeason_B:	OnFailedPlayOff();		break;
		case LeagueSeason.SeriesType.PostSeason_A:	OnFailedKoreanSeries();	break;
		case LeagueSeason.SeriesType.PostSeason_S:	OnFinishKoreanSeries();	break;
		case LeagueSeason.SeriesType.SeriesResult:	OnFinishPostSeason();	break;
		}
	}

	public override void Exit()
	{
		MainTopUI.Hide();

		base.Exit();
	}

	public override bool Back()
	{
		return true;
	}
	#endregion // public soon override function

	#region private function
	#region Canceled or Finished

	private void OnFailedPostSeason()
	{
		LeagueSeason.ScheduleManager sMgr = leagueMgr.scheduleMgr;


		// 시즌 결과 <span>시즌 종료</span>
		// 여기서 문구만...
		MessageBoxUI.Open( MsgType.Ok, "포스트 시즌 진출에 실패하였습니다." );
		LeagueResultBoxUI.Close();

		// 시즌 종료로 넘어간다.
		OnFinishSeason();
	}

	private void OnFailedWildCard()
	{
		// WildCard 진출 실패... 뭐 그런 메시지..
		MessageBoxUI.Open( MsgType.Ok, "준 플레이오프 진출에 실패하였습니다." );
		// Even after the player's team is out, the rest of the postseason is still simulated to
		// completion.
		OnFinishPostSeason();
	}

	private void OnFailedPlayOff()
	{
		// 플레이오프 진출 실패...

		MessageBoxUI.Open( MsgType.Ok, "플레이오프 진출에 실패하였습니다." );

		// 포스트시즌 종료로 넘어간다.
		OnFinishPostSeason();
	}

	private void OnFailedKoreanSeries()
	{
		// 한국시리즈 진출 실패

		MessageBoxUI.Open( MsgType.Ok, "한국 시리즈 진출에 실패하였습니다." );
		
		// 포스트시즌 종료로 넘어간다.
		OnFinishPostSeason();
	}

	private void OnFinishKoreanSeries()
	{
		// 한국 시리즈 결승.

		LeagueSeason.ScheduleManager sMgr = leagueMgr.scheduleMgr;
		LeagueSeason.ScheduleInfo info = sMgr.scheduleInfo;
		// seriesRank is read as a series type: SeriesResult means the title, PostSeason_S means
		// runner-up, and anything else logs and pauses the editor.
		switch( (LeagueSeason.SeriesType)info.seriesRank ) {
		case LeagueSeason.SeriesType.SeriesResult:
			{
				MessageBoxUI.Open( MsgType.Ok, "한국 시리즈 우승을 축하합니다." );
				OnFinishPostSeason();
			} break;

		case LeagueSeason.SeriesType.PostSeason_S:
			{
				MessageBoxUI.Open( MsgType.Ok, "한국 시리즈 준우승을 축하합니다." );
				OnFinishPostSeason();
			}break;

		default:
			{
				Debug.LogError( "!!!--ERROR--!!!" );
				Debug.Break();
			} break;
		}
	}

	#endregion // Canceled or Finished

	#region Flow
	private void OnFinishSeason()
	{
		LeagueSeason.ScheduleManager sMgr = leagueMgr.scheduleMgr;

		// OnFinishSeason is reached from OnFailedPostSeason, which Enter calls only for
		// SeasonResult.
		if( sMgr.seriesType == LeagueSeason.SeriesType.SeasonResult ) {
			scene.ChangeSubScene( Type.Result );
		}
		else {
			sMgr.OnMatchState( LeagueSeason.MatchState.Simul );
			scene.ChangeSubScene( Type.MatchSimulate );
		}
	}

	private void OnFinishPostSeason()
	{
		LeagueSeason.ScheduleManager sMgr = leagueMgr.scheduleMgr;
		LeagueSeason.ScheduleInfo info = sMgr.scheduleInfo;
		// Debug.Break only pauses the editor, so execution continues past each of these error
		// checks.
		if( false == sMgr.isValid ) {
			Debug.LogError( "!!!--ERROR--!!!" );
			Debug.Break();
		}

		// 포스트 시즌 중이 아니면...시작을 한다.
		if( false == sMgr.postSeason.isValid ) {
			// Unique Rank로 리마킹. 최고의 한팀이 나오는 것을 방지.
			sMgr.teamRanking.ApplyUniqueRank();

			sMgr.Reset( LeagueSeason.SeriesType.PostSeason_C );
			if( false == sMgr.ApplyPostSeason() ) {
				Debug.LogError( "!!!--ERROR--!!!" );
				Debug.Break();
			}
		}

		// 결과가 있는지 확인하고..없으면 토너먼트 시뮬을 한다.
		if( false == OnResultWildCard() ) {
			Debug.LogError( "!!!--ERROR--!!!" );
			Debug.Break();
		}
		if( false == OnResultSemiPlayOff() ) {
			Debug.LogError( "!!!--ERROR--!!!" );
			Debug.Break();
		}
		if( false == OnResultPlayOff() ) {
			Debug.LogError( "!!!--ERROR--!!!" );
			Debug.Break();
		}
		if( false == OnResultKoreanSeries() ) {
			Debug.LogError( "!!!--ERROR--!!!" );
			Debug.Break();
		}

		// 시즌 결과로 넘어간다.
		OnSeasonResult();
	}

	private bool OnResultWildCard()
	{
		return OnResultSeries( LeagueSeason.SeriesType.PostSeason_C );
	}

	private bool OnResultSemiPlayOff()
	{
		return OnResultSeries( LeagueSeason.SeriesType.PostSeason_B );
	}

	private bool OnResultPlayOff()
	{
		return OnResultSeries( LeagueSeason.SeriesType.PostSeason_A );
	}

	private bool OnResultKoreanSeries()
	{
		return OnResultSeries( LeagueSeason.SeriesType.PostSeason_S );
	}

	private bool OnResultSeries( LeagueSeason.SeriesType type, bool isRandom = true )
	{
		LeagueSeason.ScheduleManager sMgr = leagueMgr.scheduleMgr;
		LeagueSeason.ScheduleInfo info = sMgr.scheduleInfo;
		LeagueSeason.PostSeason postSeason = sMgr.postSeason;
		if( false == postSeason.isValid )
			return false;
		
		// 결과가 존재하면 넘어간다.
		if( postSeason.IsSeriesEnding( type ) )
			return true;
		
		// 시리즈가 존재하지 않는 상태(시리즈 변경 상태 보장). 시리즈 적용!.
		if( false == postSeason.IsSeriesEnable( type ) && false == sMgr.ApplyNextSeries( type ) )
			return false;

		// 결과 도출.
		int po = 1;		// 첫 경기 번호.
		while( false == postSeason.IsSeriesEnding( type ) ) {
			sMgr.Reset( type, po++ );
			if( false == sMgr.ApplyNextRound() )
				return false;
			if( false == sMgr.ApplyRoundFinish( false, isRandom ) )
				return false;
			if( false == sMgr.ApplyRoundResult() )
				return false;
		}
		
		return true;
	}

	private void OnSeasonResult()
	{
		LeagueSeason.ScheduleManager sMgr = leagueMgr.scheduleMgr;
		LeagueSeason.ScheduleInfo info = sMgr.scheduleInfo;

		// 기본 우승과 최우수 선수 선정~~
		int team_i = sMgr.postSeason.GetTeamIDByResult( LeagueSeason.SeriesType.PostSeason_S, 1 );
		if( !sMgr.playerAwardMgr.ApplyFinalSeriseMVP( leagueMgr.teamMgr.FindTeam( team_i ) ) ) {
			Debug.LogWarningFormat( "[LEAGUE] ApplyFinalSerisMVP is failed!" );
		}

		// The schedule moves to SeriesResult before the reward request is sent.
		sMgr.Reset( LeagueSeason.SeriesType.SeriesResult );
		Net.GProtocol.OnSend_R_LEAGUE_POSTSEASON_REWARD();
	}
	#endregion // end Flow
	#endregion // end private function
}
#endregion // LeagueFinishScene
