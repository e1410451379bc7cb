/*
 * Runs the league lobby sub-scene. Enter activates the lobby UI and wires its scheduler and reset
 * buttons to this scene. The scheduler button moves to MatchFinish when the match state is Finish
 * and to the next round otherwise. When the load state is Ending it moves to Result instead. The
 * reset button asks for confirmation and then sends a league destroy request.
 */
using UnityEngine;
using System;

using Net;

#region LeagueLobbyScene
public class LeagueLobbyScene : LeagueSubScene
{
	#region variable
	public LeagueLobbySceneUI subSceneUI { get; private set; }
	#endregion // variable
	
	#region constructor destructor
	public LeagueLobbyScene( LeagueScene root, Type type, bool bRootScene, bool bBackScene )
		: base( root, type, bRootScene, bBackScene )
	{
	}
	#endregion // constructor destructor
	
	#region public soon override function
	public override void Enter()
	{
		base.Enter();

		subSceneUI = ( null != sceneUI ) ? sceneUI.ActiveSubSceneUI<LeagueLobbySceneUI>( LeagueSceneUI.UIType.Lobby ) : null;
		if( null != subSceneUI ) {
			// Callbacks are reassigned on every Enter, replacing the ones from the previous visit.
			subSceneUI.onScheduler = OnScheduler;
			subSceneUI.onResetLeague = OnResetLeague;

			subSceneUI.Apply();
		}
	}
	
	public override void Exit()
	{
		if( null != subSceneUI )
			subSceneUI = null;

		if( null != sceneUI )
			sceneUI.InactiveSubSceneUI<LeagueLobbySceneUI>( LeagueSceneUI.UIType.Lobby );
		
		base.Exit();
	}
	
	public override bool Back()
	{
		return base.Back();
	}
	#endregion // public soon override function

	#region private function
	private void OnScheduler()
	{
		// Load states without a case make the button do nothing.
		switch( leagueMgr.loadState ) {
		case League.LoadState.BaseInfo:
		case League.LoadState.TeamInfo:
		case League.LoadState.Record:
		case League.LoadState.Schedule:
		case League.LoadState.Complete:
			{
				LeagueSeason.MatchState matchState = leagueMgr.matchState;
				switch( matchState ) {
				case LeagueSeason.MatchState.Finish:
					{
						scene.ChangeSubScene( Type.MatchFinish );
					} break;

				default:
					{
						scene.OnNextRound( false, true, true );
					} break;
				}
				
			} break;
			
		case League.LoadState.Ending:
			{
				scene.ChangeSubScene( Type.Result );
			} break;
		}
	}
	
	private void OnResetLeague()
	{
		MessageBoxUI.Open( MsgType.OkCancel, ( id )=>{
			// Only Ok sends the destroy request; cancel closes the box with no effect.
			if( id == MsgID.Ok ) {
				sceneProtocol.OnSend_R_LEAGUE_DESTROY();
			}
		}, Manage.Utility.GetString( 940061 ) );
	}
	#endregion // end private function
}
#endregion // LeagueLobbyScene


#region LeagueLobbySceneUI
public class LeagueLobbySceneUI : UIBase
{
	#region var
	[SerializeField] private Unit.UnitStringUI		unit_Strings;
	#endregion // var

	#region variable
	/// <summary>
	/// Both stay null until the lobby scene assigns them, and until then clicks are ignored.
	/// </summary>
	public Action onScheduler;
	public Action onResetLeague;
	#endregion

	#region function
	public LeagueManager leagueMgr { get { return Singleton<LeagueManager>.Inst; } }
	#endregion

	#region public function
	public override void Init()
	{
		base.Init();
	}

	public void OnClickScheduler()
	{
		if( null != onScheduler )
			onScheduler();
	}

	public void OnClickResetLeague()
	{
		if( null != onResetLeague )
			onResetLeague();
	}

	public void Apply()
	{
	}
	#endregion
}
#endregion // LeagueLobbySceneUI
