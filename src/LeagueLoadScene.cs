/*
 * Loads league data in steps driven by the manager's load state. Enter shows the load UI, then
 * either requests the league end when the state is Ending or starts loading from the current
 * state. OnLoad refreshes the status text and sends the request for the current step, or completes
 * and switches to the Lobby. NextLoad runs OnLoad at once, or, for a newly created league, after
 * an ExpireTimer that Execute polls. The status text comes from LeagueLoadSceneUI.
 */
using UnityEngine;
using System;

using Net;

#region LeagueLoadScene
public class LeagueLoadScene : LeagueSubScene
{
	#region variable
	public LeagueLoadSceneUI subSceneUI { get; private set; }
	#endregion
	#region private variable
	/// <summary>
	/// Set while a delayed load is pending, and cleared before OnLoad so each delay fires only
	/// once.
	/// </summary>
	private bool isTimerActive;
	/// <summary>
	/// Assigned only when the load UI exists; it becomes true only for a league in the NowCreate
	/// state.
	/// </summary>
	private bool isUseTimer;
	private ExpireTimer exTimer = new ExpireTimer();
	#endregion

	#region constructor destructor
	public LeagueLoadScene( LeagueScene root, Type type, bool bRootScene, bool bBackScene )
		: base( root, type, bRootScene, bBackScene )
	{
	}
	#endregion // constructor destructor
	
	#region public soon override function
	public override void Enter()
	{
		base.Enter();
		
		Initialize();
	}

	public override void Execute()
	{
		base.Execute();

		if( isTimerActive && exTimer.isExpire ) {
			isTimerActive = false;
			OnLoad();
		}
	}

	public override void Exit()
	{
		if( null != subSceneUI )
			subSceneUI = null;
		
		if( null != sceneUI )
			sceneUI.InactiveSubSceneUI<LeagueLoadSceneUI>( LeagueSceneUI.UIType.Load );
		
		base.Exit();
	}
	
	public override bool Back()
	{
		return true;
	}
	#endregion // public soon override function

	#region private function
	private bool Initialize()
	{
		subSceneUI = ( null != sceneUI ) ? sceneUI.ActiveSubSceneUI<LeagueLoadSceneUI>( LeagueSceneUI.UIType.Load ) : null;
		if( null != subSceneUI )
			isUseTimer = ( leagueMgr.createState == League.CreateState.NowCreate ) ? true : false;

		MainTopUI.Hide();

		League.LoadState state = leagueMgr.loadState;
		if( state == League.LoadState.Ending ) {
			sceneProtocol.OnSend_R_LEAGUE_END();
		} else {
			// When the manager already reports loading complete, the state jumps to Complete so
			// that OnLoad goes straight to the Lobby.
			if( leagueMgr.isLoadComplete )
				state = League.LoadState.Complete;

			leagueMgr.OnLoadState( state );
			OnLoad();
		}

		return true;
	}

	public void OnLoad()
	{
		// 로드 상태에 따라 로드 진행.
		League.LoadState state = leagueMgr.loadState;

		// Refresh is called without a null check, so OnLoad needs the load UI to be active.
		subSceneUI.Refresh();
		
		switch( state ) {
		case League.LoadState.BaseInfo: LoadBaseInfo();		break;
		case League.LoadState.TeamInfo: LoadTeamInfo();		break;
		case League.LoadState.Record:	LoadRecordInfo();	break;
		case League.LoadState.Schedule: LoadSchedule();		break;
		case League.LoadState.Complete: LoadComplete();		break;
		}
	}

	public void NextLoad()
	{
		if( isUseTimer ) {
			isTimerActive = true;
			// Arms the timer with 1f; Execute calls OnLoad once it expires.
			exTimer.Active( 1f );
		} else {
			OnLoad();
		}
	}
	#endregion // end private function

	#region load function
	private void LoadBaseInfo()
	{
		// 기본 데이터를 보낸다.
		sceneProtocol.OnSend_R_LEAGUE_INFO();
	}

	private void LoadTeamInfo()
	{
		// 팀 정보.
		sceneProtocol.OnSend_R_LEAGUE_INFO_TEAM();
	}

	private void LoadRecordInfo()
	{
		// 기록 정보
		sceneProtocol.OnSend_R_LEAGUE_INFO_RECORD();
	}

	private void LoadSchedule()
	{
		// Pennant stages need no request. The next round is prepared locally, the state is set to
		// Complete, and NextLoad finishes loading. Postseason stages request postseason info,
		// while SeasonEnd and unknown types log and pause the editor.
		switch( leagueMgr.scheduleMgr.seriesType ) {
		case LeagueSeason.SeriesType.PennantRace:
		case LeagueSeason.SeriesType.PennantResult:
			{
				scene.OnNextRound( false, true, false );
				leagueMgr.OnLoadState( League.LoadState.Complete );
				NextLoad();
			} break;

		case LeagueSeason.SeriesType.PostSeason_C:
		case LeagueSeason.SeriesType.PostSeason_B:
		case LeagueSeason.SeriesType.PostSeason_A:
		case LeagueSeason.SeriesType.PostSeason_S:
		case LeagueSeason.SeriesType.SeriesResult:
			{
				// 포스트 시즌 정보를 요청
				sceneProtocol.OnSend_R_LEAGUE_POSTSEASON_INFO();
			} break;

		case LeagueSeason.SeriesType.SeasonEnd:
		default:
			{
				Debug.LogErrorFormat( "!!!--ERROR--!!! : {0}", scheduleMgr.seriesType );
				// 종료!
				Debug.Break();
			} break;
		}
	}

	private void LoadComplete()
	{
		// 로드 끝!
		leagueMgr.SetLoadComplete( true );
		scene.ChangeSubScene( Type.Lobby, false );
	}
	#endregion // end load function
}
#endregion // LeagueLoadScene


#region LeagueLoadSceneUI
public class LeagueLoadSceneUI : UIBase
{
	#region var
	[SerializeField] private UnityEngine.UI.Text text_State;
	#endregion // var

	#region public function
	public void Refresh()
	{
		// Each text reports the previous step as done. Schedule has no case, so the text stays
		// unchanged during that step.
		switch( Singleton<LeagueManager>.Inst.loadState ) {
		case League.LoadState.BaseInfo:		UIUtil.SetText( text_State, "로드 시작..." );						break;
		case League.LoadState.TeamInfo:		UIUtil.SetText( text_State, "기본 리그 정보 로드 완료..." );		break;
		case League.LoadState.Record:		UIUtil.SetText( text_State, "팀 정보 로드 완료..." );				break;
		case League.LoadState.Complete:		UIUtil.SetText( text_State, "리그 로드 완료..." );					break;
		}
	}
	#endregion
}
#endregion // LeagueLoadSceneUI
