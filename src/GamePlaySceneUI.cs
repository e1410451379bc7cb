/*
 * Manages the gameplay scene's in-game panels as UIManager slots indexed by UI_OLD. Init sizes the
 * slot table, hides the main top and broadcast UI, and creates a GameStateUI. Each Active method
 * loads a panel prefab into its slot and adds it to that GameStateUI. OnEnter, OnUpdate and OnExit
 * from the game state machine are passed on to it. Pitcher panels and pitcher lookups depend on
 * the PB_ControlType setting, so activation and lookup must see the same value. Clear drops the
 * GameStateUI and shows the broadcast UI again.
 */
using UnityEngine;


// DTO에서 제거하지 못한 참조들 입니다.
using Match;

#region GamePlaySceneUI
public class GamePlaySceneUI : UIManager, IGameStateUI
{
	/// <summary>
	/// Enum values are also slot indices, and Max is the slot count handed to NewBases, so any new
	/// panel must be declared before Max.
	/// </summary>
	public enum UI_OLD
	{
		//UI
		GamePlay,
		ActionPlay,

		BatterControl,
		BatterControl_v2,

		RunnerControl,

		PitcherControl,
		PitcherControl_v2,

		DefenderControl,

		//Stadium
		StadiumDisplay,
		StadiumTime,
		StadiumHR,
		Max,
	}
	
	public GameStateUI gameStateUI { get; private set; }
	
	//== property region ==
	public DataManager dataMgr { get { return Match.Instance.dataMgr; } }
	public GameInterface gameInterface { get { return Match.Instance.gameInterface; } }
	public Team defenseTeam { get { return Match.Instance.defenseTeam; } }
	public Team attackTeam { get { return Match.Instance.attackTeam; } }
	
	/// <summary>
	/// Casts the current app scene when it is the gameplay scene; otherwise it falls back to
	/// FindObjectOfType, which can yield null.
	/// </summary>
	public GamePlayScene gamePlayScene { get { return ( AppScene.sceneType == SceneType.GamePlayScene ) ? AppScene.scene as GamePlayScene : FindObjectOfType<GamePlayScene>(); } }
	/// <summary>
	/// Null when no gameplay scene can be found.
	/// </summary>
	public GamePlaySceneProtocol sceneProtocol { get { return ( null == gamePlayScene ) ? null : this.gamePlayScene.sceneProtocol; } }

	/// <summary>
	/// Each accessor reads its slot directly, so it returns whatever the slot holds before the
	/// matching Active call has run.
	/// </summary>
	public MatchGamePlayUI uiGamePlay { get { return At<MatchGamePlayUI>( (int)UI_OLD.GamePlay ); } }
	public MatchActionPlayUI uiActionPlay { get { return At<MatchActionPlayUI>( (int)UI_OLD.ActionPlay ); } }
	public MatchPitcherUI	uiPitcherCtrl { get { return At<MatchPitcherUI>( (int)UI_OLD.PitcherControl ); } }
	public MatchPitcherUI_v2	uiPitcherCtrl_v2 { get { return At<MatchPitcherUI_v2>( (int)UI_OLD.PitcherControl_v2 ); } }

	public MatchBatterUI	uiBatterCtrl { get { return At<MatchBatterUI>( (int)UI_OLD.BatterControl ); } }
	public MatchBatterUI_v2 uiBatterCtrl_v2 { get { return At<MatchBatterUI_v2>( (int)UI_OLD.BatterControl_v2 ); } }
	
	public MatchDefenderUI uiDefenderCtrl { get { return At<MatchDefenderUI>( (int)UI_OLD.DefenderControl ); } }
	
	public MatchRunnerUI uiRunnerCtrl { get { return At<MatchRunnerUI>( (int)UI_OLD.RunnerControl ); } }
	// == property region ==

	public override void Init()
	{
		// Sized to UI_OLD.Max so that every slot from GamePlay to StadiumHR can be addressed.
		NewBases( (int)UI_OLD.Max );
		
		base.Init();
		
		MainTopUI.Hide();
		BroadcastUI.Active( false );

		// Every Active method calls gameStateUI.Add, so those methods need Init to have run first.
		gameStateUI = new GameStateUI();
	}
	
	public override void Clear()
	{
		// The null check lets Clear run before Init or a second time.
		if( null != gameStateUI )
		{
			gameStateUI.Clear();
			gameStateUI = null;
		}
		
		base.Clear();
		BroadcastUI.Active( true );
	}

	#region ModuleUI mamanger
	public ModuleUI CreateModuleUI( PlayModuleType type )
	{
		ModuleUI instance = null;
		// A module type with no case here returns null.
		switch( type ) {
			case PlayModuleType.SinglePlay:			instance = new SinglePlayModuleUI( this );			break;
			case PlayModuleType.SingleView:			instance = new SingleViewModuleUI( this );			break;
			case PlayModuleType.SingleHighlight:	instance = new SingleHighlightModuleUI( this );		break;

			case PlayModuleType.NetPlay:			instance = new NetPlayModuleUI( this );		break;
			case PlayModuleType.NetView:			instance = new NetViewModuleUI( this );		break;
			case PlayModuleType.NetHighlight:		instance = new NetHighlightModuleUI( this );		break;
			case PlayModuleType.SingleDailyExInning: instance = new SingleDailyExInningModuleUI( this ); break;
		}
		return instance;
	}
	#endregion

	#region Prev GamePlay UI
	public void ActiveGamePlayUI()
	{
		MatchGamePlayUI ui = Active<MatchGamePlayUI>( (int)UI_OLD.GamePlay, new UIResc( "GamePlay", string.Empty, "GamePlayUI" ) );
		if( null != ui ) {
			gameStateUI.Add( ui );
		}
	}

	public void ActiveActionPlayUI()
	{
		MatchActionPlayUI ui = Active<MatchActionPlayUI>( (int)UI_OLD.ActionPlay, new UIResc( "GamePlay", string.Empty, "ActionPlayUI" ) );
		if( null != ui ) {
			gameStateUI.Add( ui );
			uiBases[(int)UI_OLD.ActionPlay] = ui;
		}
	}

	public void ActiveBatterControl()
	{
		// Setting values 0 and 1 both use the normal batter panel; any other value activates
		// nothing.
		int type_ = GameSetting.GetSetting_Int(SettingType.PB_ControlType);
		switch (type_)
		{
		case 0:
		case 1:
			{	// normal
				MatchBatterUI ui_ = Active<MatchBatterUI>((int)UI_OLD.BatterControl, new UIResc("GamePlay", string.Empty, "BatterUI"));
					if (null != ui_)
					{
						gameStateUI.Add(ui_);
						uiBases[(int)UI_OLD.BatterControl] = ui_;
						// Registers OnCamChange under OnResizeStrikeZone so that the strike zone
						// is refit when the camera changes.
						gameInterface.AttachDelegate("OnResizeStrikeZone", ui_.OnCamChange);
					}
			} break;
		}
	}

	public void ActiveRunnerControl()
	{
		MatchRunnerUI ui = Active<MatchRunnerUI>( (int)UI_OLD.RunnerControl, new UIResc( "GamePlay", string.Empty, "RunnerUI" ) );
		if( null != ui ) {
			gameStateUI.Add( ui );
			uiBases[(int)UI_OLD.RunnerControl] = ui;
		}
	}

	public void ActivePitcherControl()
	{
		int type_ = GameSetting.GetSetting_Int(SettingType.PB_ControlType);
		// A value of 0 fills the PitcherControl slot. A value of 1 fills PitcherControl_v2, which
		// also subscribes to OnPitchRelease. Other values activate no pitcher panel.
		switch (type_)
		{
		case 0:
			{	// normal
				MatchPitcherUI ui_ = Active<MatchPitcherUI>((int)UI_OLD.PitcherControl, new UIResc("GamePlay", string.Empty, "PitcherUI"));
				if (null != ui_)
				{
					gameStateUI.Add(ui_);
					uiBases[(int)UI_OLD.PitcherControl] = ui_;
					gameInterface.AttachDelegate("OnPitch", ui_.OnPitch);
					gameInterface.AttachDelegate("OnResizeStrikeZone", ui_.OnCamChange);

				}
			} break;
		case 1:
			{	// need follow camera
				MatchPitcherUI_v2 ui_ = Active<MatchPitcherUI_v2>((int)UI_OLD.PitcherControl_v2, new UIResc("GamePlay", string.Empty, "PitcherUI_v2"));
				if (null != ui_)
				{
					gameStateUI.Add(ui_);
					uiBases[(int)UI_OLD.PitcherControl_v2] = ui_;
					gameInterface.AttachDelegate("OnPitch", ui_.OnPitch);
					gameInterface.AttachDelegate("OnPitchRelease", ui_.OnPitchRelease);
					gameInterface.AttachDelegate("OnResizeStrikeZone", ui_.OnCamChange);

				}
			} break;
		}
	}

	public void ActiveDefenderControl()
	{
		MatchDefenderUI ui = Active<MatchDefenderUI>( (int)UI_OLD.DefenderControl, new UIResc( "GamePlay", string.Empty, "DefenderUI" ) );
		if( null != ui ) {
			gameStateUI.Add( ui );
			uiBases[(int)UI_OLD.DefenderControl] = ui;
		}
	}

	public void ActiveDisplayUI()
	{
		StadiumData stadiumData = Match.Instance.gameMgr.stadiumMgr.stadiumData;
		// Returns without a display when the stadium data or the stadium object is not loaded yet.
		if( null == stadiumData ) { return; }

		GameObject obj = Match.Instance.gameMgr.stadiumMgr.stadiumObject;
		if( null == obj ) { return; }

		// The prefab path comes from the stadium data, and the stadium object is passed along with
		// it.
		StadiumDisplay ui = Active<StadiumDisplay>( (int)UI_OLD.StadiumDisplay,
			new UIResc( "Stadium", string.Empty, stadiumData.display.displayPath ),
			Match.Instance.gameMgr.stadiumMgr.stadiumObject );

		if( null != ui ) {
			gameStateUI.Add( ui );
		}
	}

	public void Set_PitcherControlUI_Player( Match.Player p )
	{
		// The setting must still hold the value used at activation: with 1, uiPitcherCtrl_v2 must
		// exist. Values other than 0 and 1 do nothing here.
		int type_ = GameSetting.GetSetting_Int(SettingType.PB_ControlType);
		switch (type_)
		{
		case 0:
			{
				uiPitcherCtrl.pitcherControlUI.Set( p );
			} break;
		case 1:
			{
				uiPitcherCtrl_v2.pitcherControlUI.Set( p );
			} break;
		}
	}

	public StrikeZoneUI GetPitcherStrikeZoneUI()
	{
		int type_ = GameSetting.GetSetting_Int(SettingType.PB_ControlType);
		// Any value other than 1 falls back to the normal pitcher panel, unlike
		// Set_PitcherControlUI_Player, which ignores such values.
		switch (type_)
		{
		case 1: return uiPitcherCtrl_v2.strikeZoneUI;
		default: return uiPitcherCtrl.strikeZoneUI;
		}
	}

	public Vector3 GetPitcherPointPickerPos()
	{
		int type_ = GameSetting.GetSetting_Int(SettingType.PB_ControlType);
		switch (type_)
		{
		case 1: return uiPitcherCtrl_v2.pitchPointUI.pickerPos;
		default: return uiPitcherCtrl.pitchPointUI.pickerPos;
		}
	}

	public StrikeZoneUI GetBatterStrikeZoneUI()
	{
		int type_ = GameSetting.GetSetting_Int(SettingType.PB_ControlType);
		// The batter has one panel variant, so the normal panel's strike zone is returned whatever
		// the setting is.
		return uiBatterCtrl.strikeZoneUI;
	}

	public Vector3 GetBatterPointPickerPos()
	{
		int type_ = GameSetting.GetSetting_Int(SettingType.PB_ControlType);
		return uiBatterCtrl.pitchPointUI.pickerPos;
	}
	#endregion // Prev GamePlay UI

	#region Interface
	public void OnEnter( GameStateType state )
	{
		// Calls are forwarded only between Init and Clear, while gameStateUI exists.
		if( null != gameStateUI ) {
			gameStateUI.OnEnter( state );
		}
	}

	public void OnUpdate( GameStateType state )
	{
		if( null != gameStateUI )
			gameStateUI.OnUpdate( state );
	}

	public void OnExit( GameStateType state )
	{
		if( null != gameStateUI ) {
			gameStateUI.OnExit( state );
		}
	}

	public void OnModuleChange( PlayModuleType module )
	{
	}

	#endregion
}
#endregion // end GamePlaySceneUI
