/*
 * Holds the match's current state and a pending next state, and drives gameModule and gameModuleUI
 * through the GameManager. SetState only records the request unless force is set; otherwise the
 * change is applied in FixedUpdate, after the module's update for that tick.
 */
namespace Match
{
	using UnityEngine;

	public class GameState
	{
		GameManager gameMgr { get; set; }

		public GameStateType state		{ get; private set; }
		public GameStateType nextState	{ get; private set; }

		private const string log = "[GameState]";

		public GameState(GameManager gm)
		{
			gameMgr		= gm;
			state		= GameStateType.None;
			nextState	= GameStateType.None;
		}

		public void SetState(GameStateType type, bool force = false)
		{
			// A second request made before the pending one is applied overwrites it, and only a
			// warning is logged.
			if( nextState != GameStateType.None ) {
				Gong.Log.Warning( log, "Already Change GameState : {0}", nextState );
			}

			nextState = type;

			if( force )
			{
				OnNextState();
			}
		}

		private void OnNextState()
		{
			if( nextState == GameStateType.None ){
				return;
			}

			// The old state is exited first. A move to ChangeInning runs the inning hook, and
			// leaving TurnEnd switches the UI to the module's nextModuleType.
			if( state != nextState )
			{		
				//念の為
				gameMgr.gameModule.Exit( state );
				gameMgr.gameModuleUI.Exit( state );

				//攻守交代
				if( nextState == GameStateType.ChangeInning )
				{
					gameMgr.gameModule.OnChangeInning();
				}

				if( state == GameStateType.TurnEnd )
				{
					gameMgr.gameModule.OnChange();
					gameMgr.gameModuleUI.Change( gameMgr.gameModule.nextModuleType, true, nextState );
				}

				//ステート変更
				this.state = nextState;
			}
			else {
				// Requesting the current state again skips Exit but still runs Enter below.
				Gong.Log.Warning( log, "Same GameState : {0}", state );
			}

			nextState = GameStateType.None;

			//念の為
			gameMgr.gameModule.Enter( state );
			gameMgr.gameModuleUI.Enter( state );
		}

		//GameManagerから呼ばれるadBallViewer.Updateより後呼ばれるUpdate
		public void Update()
		{
			gameMgr.gameModuleUI.Update( state );
		}

		//GameManagerから呼ばれるadBallViewer.Updateより前呼ばれるUpdate
		public void FixedUpdate()
		{
			gameMgr.gameModule.Update( state );
			OnNextState();
		}
	}
}
