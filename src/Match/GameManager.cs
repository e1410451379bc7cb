/*
 * Runs one match session. The constructor registers the instance as the shared game manager.
 * Initialize then builds game info, both teams and the subsystems in a fixed order, and skips the
 * camera, sound, UI, resource cache, direction and stadium parts when simulator is true. The last
 * part of Initialize hooks the judge, ball and camera callbacks and routes mechanism send events
 * to the match protocol. After that, Update and FixedUpdate drive the subsystems each frame unless
 * a local game is paused. SetGameState is the gate for state changes, and Destroy tears subsystems
 * down and nulls their references.
 */
using UnityEngine;
using Gong.Mechanism;
using Mechanism = Gong.Mechanism;
using Action = System.Action;

namespace Match
{
	public class GameManager
	{
		public float						stickMoveRate_P		= 0.8f;
		public float						stickMoveRate_B		= 1.0f;
		public bool							isAutoPredict		= false;


		/// <summary>
		/// Cached engine shadow distance. -1 means it has not been captured yet; see
		/// SetShadowDistance.
		/// </summary>
		private float defShaderDistance = -1f;

		/// <summary>
		/// Update accumulates time into this timer only while it is Active. OnReset stops the timer
		/// but does not zero its Time.
		/// </summary>
		public CustomTimer FromPitcherThrowTimer{ get; set; }

		public GameManager()
		{
			//静的変数
			IUtility.SetGameManager(this);
			
			IUtility.SetGameManager(this);
			ResourceCacheManager.gameMgr = this;

			FromPitcherThrowTimer = new CustomTimer();
		}

		/// <summary>
		/// Read through Instance on every access, so the protocol must exist by the time Initialize
		/// assigns its send callbacks.
		/// </summary>
		MatchProtocol		matchProtocol		{get { return Instance.matchProtocol; }}

		public GameInfo		gameInfo			{get; private set;}

		GameState gameState { get; set; }

		public GameModule			gameModule			{get; private set;}
		public GameModuleUI			gameModuleUI		{get; private set;}
		public GameInterface		gameInterface		{get; private set;}
		public GameAct				gameAct				{get; private set;}					//演出管理クラス
		public GameSound			gameSound			{get; private set;}					//ゲーム効果音管理クラス
		public GameCamera			gameCamera			{get { return GameCamera.Inst; } }	//カメラ管理クラス
		public GameRecorder			gameRecorder		{get; private set;}					//記録管理クラス
		public GameSituation		gameSituation		{get; private set;}					//状況翻訳クラス
		public GameSituation		sendSituation		{get; private set;}					//参照用状況翻訳クラス
		public GameKeeper			gameKeeper			{get; private set;}					//ゲームデータ連携クラス
		public GameForceSystem		gameForce			{get; private set;}					//ゲーム補正管理クラス	
		public GameJumper			gameJumper			{get; private set;}					//ゲームステート解決クラス
		public GameMission			gameMission			{get; private set;}
		public UserPlayPattern		userPlayPattern		{get; private set;}

		public BallManager			ballMgr				{get; private set;}					//ボールコントロールクラス
		public PlayerManager		playerMgr			{get; private set;}					//選手管理クラス
		public CoachManager			coachMgr			{get; private set;}					//コーチ管理クラス
		public JudgeManager			judgeMgr			{get; private set;}					//ジャッジ管理クラス
		public AIPlayerFunction		aiPlayerFunc		{get; private set;}					//AI用関数管理クラス
		public ResourceCacheManager	resourceCacheMgr	{get; private set;}
		public StadiumManager		stadiumMgr			{get; private set;}					//スタジアム管理クラス
		public GameDirection		gameDirection		{get; private set;}					//演出管理クラス

		public Team					awayTeam			{get; private set;}	//先攻チーム
		public Team					homeTeam			{get; private set;}	//後攻チーム

		//現在の攻撃チーム
		public Team attackTeam
		{	
			// In the top half, away bats and home fields; in the bottom half they swap. Both
			// properties follow gameInfo.inningType, so they flip as soon as it changes.
			get{ return gameInfo.inningType == InningType.Top ? awayTeam : homeTeam; }
		}
		//現在の守備チーム
		public Team defenseTeam
		{
			get{ return gameInfo.inningType == InningType.Top ? homeTeam : awayTeam; }
		}

		public PlayModuleType		curModuleType		{get { return gameModule.moduleType; }}			//再生モード
		public bool					isNetworkGame		{	//mark - 네트워크 게임 여부
			get { return (curModuleType == PlayModuleType.NetPlay || curModuleType == PlayModuleType.NetView); }
		}			
		public bool					isLocalGame			{get { return !isNetworkGame; }}				//mark - 로컬 게임 여부
		public bool					isManualGame		{	//mark - 조작 게임 여부
			get { return curModuleType == PlayModuleType.SinglePlay || curModuleType == PlayModuleType.NetPlay ||
				curModuleType == PlayModuleType.SingleDailyExInning; }
		}			
		public bool					isViewGame			{	//mark - 시청 게임 여부
			get { return (curModuleType == PlayModuleType.SingleView || curModuleType == PlayModuleType.NetView); }
		}			
		public bool					isHighlightGame		{	//mark - 하이라이트 게임 여부
			get { return (curModuleType == PlayModuleType.SingleHighlight || curModuleType == PlayModuleType.NetHighlight); }
		}	
		public bool					isWithDH			{get { return gameInfo.isWithDH; }}				//mark - DH 있는 여부
		public bool					isTieBreaking		{get { return gameInfo.isTieBreaking; }}
		public bool					isAllStar			{get { return gameInfo.isAllStar; }}
		public bool	isCatcherLead		{get { return GameSetting.GetSetting_Bool(SettingType.PlayOptionCatcherLead); }}
		public bool	isAutoTracking		{	//mark - 자동 트래킹 여부
			get { return GameSetting.GetSetting_Bool(SettingType.PlayOptionAutoTracking); }
		}			
		public bool	isAutoDefense		{	//mark - 자동 수비 여부
			get { return isLocalGame && GameSetting.GetSetting_Bool(SettingType.PlayOptionAutoDefense); }
		}			
		public bool	isAutoRunning		{	//mark - 자동 질주 여부
			get { return isLocalGame && GameSetting.GetSetting_Bool(SettingType.PlayOptionAutoRunning); }
		}		

		/// <summary>
		/// Pause only applies to local games. In network games the pause flag in gameInfo is
		/// ignored, and Update and FixedUpdate keep running.
		/// </summary>
		public bool					pause				{get { return isLocalGame && gameInfo.pause; }}

		public float				hitTime				{get; set;}
		// 플레이 타입 얻기
		public PlayType playType
		{
			get
			{
				// View is checked before Highlight. Every other module, manual play included, maps
				// to Play.
				if(isViewGame) return PlayType.View;
				if(isHighlightGame) return PlayType.Highlight;
				return PlayType.Play;
			}
		}

		/// <summary>
		/// Builds everything in the order shown and always returns true. StadiumManager receives
		/// resourceCacheMgr, so it is only created in the non-simulator branch, after the cache
		/// exists.
		/// </summary>
		public bool Initialize(DataManager dataMgr, bool simulator)
		{	
			Mechanism.Instance.Initialize();
			gameInfo = new GameInfo();
			
			//データーの受け取りとデーター初期化
			gameInfo.Reset(dataMgr.setInfo);
			gameInfo.isAllStar = dataMgr.isAllStar;
			gameInfo.ResetHoldCount();

			gameState = new GameState(this);

			aiPlayerFunc = new AIPlayerFunction(this);

			awayTeam = new Team(this);
			homeTeam = new Team(this);

			awayTeam.Initialize(dataMgr.teamMgr.awayTeam);
			homeTeam.Initialize(dataMgr.teamMgr.homeTeam);

			gameAct = new GameAct(this);
			gameModule = new GameModule(this);

			// Presentation-only parts are created only outside the simulator; in simulator runs
			// they stay null. The ballMgr property is also only assigned in this branch.
			if(simulator == false)
			{
				gameModuleUI	= new GameModuleUI();
				gameForce		= new GameForceSystem();

				gameSound		= new GameSound();
				gameSound.Initialize();
				
				// The camera reports shadow changes through SetShadowDistance, and Destroy unhooks
				// this callback.
				GameCamera.onShadowDistance = SetShadowDistance;
				gameCamera.Initialize();

				resourceCacheMgr = new ResourceCacheManager();	
				resourceCacheMgr.Initialize(false);

				userPlayPattern = new UserPlayPattern ();
							this.ballMgr 	= Mechanism.Instance.BALL_MANAGER;

				gameDirection = new GameDirection();
				gameDirection.Initialize();
			}

			playerMgr = new PlayerManager(this);
			playerMgr.Initialize(simulator);

			gameRecorder = new GameRecorder(this);
			gameRecorder.Initialize();

			gameInterface = new GameInterface(this);
			gameInterface.Initialize();

			gameSituation = new GameSituation();
			gameSituation.Initialize();
			// A second, independent GameSituation built the same way as gameSituation. Destroy
			// tears down both.
			sendSituation = new GameSituation();
			sendSituation.Initialize();


			gameJumper = new GameJumper();
			gameJumper.Initialize();
			
			judgeMgr = new JudgeManager(this);
			judgeMgr.Initialize(simulator);

			coachMgr = new CoachManager();
							gameMission = dataMgr.gameMission;

			if(simulator == false)
			{
				stadiumMgr = new StadiumManager(resourceCacheMgr);
			}

			//타격 히트 존 계산
			MatchUtility.CalcStrikeZone();

			// gameKeeper exists only in MyClub and League modes and is null otherwise, so callers
			// must check it, as Destroy does.
			if(dataMgr.gameMode == GameMode.MyClub || dataMgr.gameMode == GameMode.League)
				gameKeeper = new GameKeeper(this);

			// The ?? assignment creates each report delegate once and stores it in a static field.
			// Later Initialize calls therefore register the same delegate instance again.
			Mechanism.Instance.CALLBACK_MANAGER.SetDelegateJudgeReport(ti = ti ?? new Mechanism.JudgeReport(ActState.OnJudgeReport));
			Mechanism.Instance.CALLBACK_MANAGER.SetDelegateCamTarget(gameCamera.SetTarget);
			Mechanism.Instance.CALLBACK_MANAGER.delegate_OnSend_N_MATCH_ATTACKER_CHANGE_TOBASE	= matchProtocol.OnSend_N_MATCH_ATTACKER_CHANGE_TOBASE;
			Mechanism.Instance.CALLBACK_MANAGER.delegate_OnSend_N_MATCH_DEFENDER_RUN_TO_BASE	= matchProtocol.OnSend_N_MATCH_DEFENDER_RUN_TO_BASE;
			Mechanism.Instance.CALLBACK_MANAGER.delegate_OnSend_N_MATCH_DEFENDER_THROW			= matchProtocol.OnSend_N_MATCH_DEFENDER_THROW;
			Mechanism.Instance.CALLBACK_MANAGER.delegate_OnSend_N_MATCH_FORMATION_BEHAV			= matchProtocol.OnSend_N_MATCH_FORMATION_BEHAV;
			Mechanism.Instance.CALLBACK_MANAGER.delegate_OnSend_N_MATCH_TAG						= matchProtocol.OnSend_N_MATCH_TAG;
			// This local shadows the ballMgr property and reads the manager directly, so the ball
			// report callback is set in simulator runs too.
			BallManager ballMgr	= Mechanism.Instance.BALL_MANAGER;
			ballMgr.SetReportCallBack(tj = tj ?? new BallReportCallBack(ActState.OnBallReport));

			return true;
		}

		/// <summary>
		/// Each part is torn down only if present, so this also works after a simulator Initialize
		/// that left presentation parts null. gameCamera comes from GameCamera.Inst and is not
		/// nulled here; only its shadow hook is removed.
		/// </summary>
		public void Destroy()
		{
			if(gameKeeper != null) { gameKeeper.Clear(); gameKeeper = null; }
			if(gameSituation != null) { gameSituation.Destroy(); gameSituation = null; }
			if(sendSituation != null) { sendSituation.Destroy(); sendSituation = null; }
			if(gameRecorder != null) { gameRecorder.Destroy(); gameRecorder = null; }
			if(gameCamera != null) { gameCamera.Destroy(); GameCamera.onShadowDistance = null; }
			if(gameSound != null) { gameSound.Destroy(); }
			if(resourceCacheMgr != null) { resourceCacheMgr.Destroy(); }
			if(playerMgr != null) { playerMgr.Destoy(); }

			stadiumMgr = null;
			gameSound = null;
			resourceCacheMgr = null;
			gameAct = null;
		}

		/// <summary>
		/// Per-frame order: mechanism events and actors, ball, state machine, both teams,
		/// direction, camera, sound, the throw timer, and finally the jumper.
		/// </summary>
		public void Update()
		{
			if(pause)
				return;
			
			Mechanism.Instance.EVENT_MANAGER.OnEvent_Defense(DEFENSE_EVENT_TYPE.Update);
			Mechanism.Instance.EVENT_MANAGER.OnEvent_Offense(OFFENSE_EVENT_TYPE.Update);
			Mechanism.Instance.UpdateActor();

			ballMgr.Update();

			gameState.Update();

			awayTeam.Update();
			homeTeam.Update();
			gameDirection.Update();
			gameCamera.Update();

			gameSound.Update();

			// The timer advances by frame time only while Active.
			if ( FromPitcherThrowTimer.Active ) FromPitcherThrowTimer.Time += Time.deltaTime;

			gameJumper.Update();
		}

		/// <summary>
		/// Physics step. The ball advances by the fixed delta first, then players and judge update,
		/// then the state machine and camera.
		/// </summary>
		public void FixedUpdate()
		{
			if(pause)
				return;

			ballMgr.FixedUpdate(Time.fixedDeltaTime);
			playerMgr.Update();
			judgeMgr.Update();

			gameState.FixedUpdate();
			gameCamera.FixedUpdate();
		}

		public void OnDrawGizmos()
		{
			if(ballMgr != null)
				ballMgr.OnDrawGizmos();
		}

		/// <summary>
		/// Leaving ChangeInning always passes through ChangeInningEnd. Any other target first
		/// forces ChangeInningEnd and then sets the requested state, so a request for Ready2Hit
		/// during ChangeInning goes ChangeInning, ChangeInningEnd, Ready2Hit.
		/// </summary>
		public void SetGameState(GameStateType type, bool force = false)
		{
			var	curState	= gameState.state;

			if(curState == GameStateType.ChangeInning)
			{
				if(type != GameStateType.ChangeInningEnd)
					gameState.SetState(GameStateType.ChangeInningEnd, true);
			}

			switch(type)
			{
			case GameStateType.Ready2Hit:
			case GameStateType.ThrowStart:
				// Before the batter waits for a pitch, the AI situation is reset for the current
				// batter and the batter-wait offense event fires. This is skipped when there is no
				// current batter.
				if(attackTeam != null && attackTeam.curBatter != null)
				{
					Mechanism.AIFunc.SetSituation(attackTeam.curBatter.actorPosition, 0, 0);
					Mechanism.Instance.EVENT_MANAGER.OnEvent_Offense(OFFENSE_EVENT_TYPE.BatterWait);
				}
				break;
			case GameStateType.PreviousInfo:
				if(Instance.MatchInfo.gameMode == GameMode.QuickMatch ||
					Instance.MatchInfo.gameMode == GameMode.EventMatch)
					type = GameStateType.DefenseLineupInfo;	// 로테이션 생략
				break;
			}

			// Every call clears the jumper's skip flag after the state is set, including calls
			// that the switch redirected.
			gameState.SetState(type, force);
			gameJumper.SetSkipState(false);
		}

		public GameStateType GetGameState()
		{
			return gameState.state;
		}

		public GameStateType GetNextGameState()
		{
			return gameState.nextState;
		}

		/// <summary>
		/// Called between plays. It stops the throw timer and clears per-play results before
		/// resetting the ball and the judge.
		/// </summary>
		public void OnReset()
		{
			FromPitcherThrowTimer.Active = false;

			hitTime = 0f;
			gameInfo.ResetResult();
			Mechanism.Instance.EVENT_MANAGER.OnEvent_Defense(DEFENSE_EVENT_TYPE.Reset);
			Mechanism.Instance.EVENT_MANAGER.OnEvent_Offense(OFFENSE_EVENT_TYPE.Reset);
			ballMgr.Reset();
			judgeMgr.Reset();

			//번트 준비중에 수비 이벤트에서 종료할 경우 수비 진영을 초기화 한다.
			gameAct.shift.OnDefenseFormation();

		}

		/// <summary>
		/// Refreshes attributes for every batter and pitcher on both teams. Empty slots and players
		/// without attributes are skipped.
		/// </summary>
		public void RefreshPlayerStatus()
		{
			Player player = null;

			for(int i = 0; i < attackTeam.batters.Length; ++i)
			{
				player = attackTeam.batters[i];
				if(player != null && player.playerAttribute != null)
					player.playerAttribute.RefreshAttributes();
			}
			for(int i = 0; i < attackTeam.pitchers.Length; ++i)
			{
				player = attackTeam.pitchers[i];
				if(player != null && player.playerAttribute != null)
					player.playerAttribute.RefreshAttributes();
			}
			for(int i = 0; i < defenseTeam.batters.Length; ++i)
			{
				player = defenseTeam.batters[i];
				if(player != null && player.playerAttribute != null)
					player.playerAttribute.RefreshAttributes();
			}
			for(int i = 0; i < defenseTeam.pitchers.Length; ++i)
			{
				player = defenseTeam.pitchers[i];
				if(player != null && player.playerAttribute != null)
					player.playerAttribute.RefreshAttributes();
			}
		}

		/// <summary>
		/// Same sweep as RefreshPlayerStatus but for total records. Only the player is null-checked
		/// here, so each non-null player needs a recorder.
		/// </summary>
		public void RefreshPlayerRecord()
		{
			Player	player	= null;
			
			for(int i = 0; i < attackTeam.batters.Length; ++i)
			{
				player = attackTeam.batters[i];
				if(player != null) player.recorder.RefreshTotalReocrd();
			}
			for(int i = 0; i < attackTeam.pitchers.Length; ++i)
			{
				player = attackTeam.pitchers[i];
				if(player != null) player.recorder.RefreshTotalReocrd();
			}
			for(int i = 0; i < defenseTeam.batters.Length; ++i)
			{
				player = defenseTeam.batters[i];
				if(player != null) player.recorder.RefreshTotalReocrd();
			}
			for(int i = 0; i < defenseTeam.pitchers.Length; ++i)
			{
				player = defenseTeam.pitchers[i];
				if(player != null) player.recorder.RefreshTotalReocrd();
			}
		}

		//再生モードの切り替え
		public void ChangeModule(PlayModuleType type, bool force = false)
		{
			// Switches the logic module and its UI to the same mode and passes the current state
			// to both. gameModuleUI is null in simulator runs.
			gameModule.Change(type, force, GetGameState());
			gameModuleUI.Change(type, force, GetGameState());
		}

		public void ChangeInning(InningType type, bool bSimulator = false, bool bEnvChangeForce = false)
		{
			// Both sides lose their pitcher-change flag at every half-inning change.
			attackTeam.isPitcherChange	= false;
			defenseTeam.isPitcherChange	= false;

			if(!bSimulator)
			{
				// One environment slot per half inning, counting from 0: top of the 1st gives (1 -
				// 1) * 2 + 0 = 0, and bottom of the 3rd gives (3 - 1) * 2 + 1 = 5.
				int nIndex = (gameInfo.inning - 1) * 2 + (type == InningType.Bottom ? 1 : 0);
				Gong.Models.Graphics.Change(nIndex, -1f, bEnvChangeForce);
				Mechanism.Instance.ApplyInningShadow();
			}
		}

		/// <summary>
		/// Re-syncs the match from the current state. For several states it resends that state's
		/// status message only when gameInfo.matchStatus shows the step already completed; a few
		/// states act without that check.
		/// </summary>
		public void OnSynchMatchState()
		{
			var	curState	= GetGameState();

			switch(curState)
			{
				case GameStateType.BatterAdmission:
					if(gameInfo.matchStatus == MatchStatus.BatterAdmissionComplete)
						matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.BatterAdmissionComplete);
					break;

				case GameStateType.Ready2Hit:
					// Re-requests Ready2Hit with force set. This also repeats the AI situation
					// reset and the batter-wait step inside SetGameState.
					SetGameState(GameStateType.Ready2Hit, true);
					break;

				case GameStateType.ThrowWait:
					// Repeats the catcher lead and pitch info, then resends both the pitcher and
					// the batter prepare-to-throw completion.
					gameAct.pitching.CatcherLead();
					gameAct.pitching.OnPitchInfo();
					matchProtocol.OnSend_N_MATCH_PREPARE2THROW_PITCHER_COMPLETE();
					matchProtocol.OnSend_N_MATCH_PREPARE2THROW_BATTER_COMPLETE();
					break;

				case GameStateType.Throw:
					gameInfo.isAttackThrowEnd = true;
					break;

			    case GameStateType.ThrowEnd:
			    case GameStateType.ControlEnd:
				case GameStateType.HomeRun:
			        if (gameInfo.matchStatus == MatchStatus.InPlayEnd) {
				        matchProtocol.OnSend_N_MATCH_STATUS (MatchStatus.InPlayEnd);
			        }
			        break;

				case GameStateType.TurnEnd:
					if(gameInfo.matchStatus == MatchStatus.TurnEndComplete)
						matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.TurnEndComplete);
					break;

				case GameStateType.Score:
					if(gameInfo.matchStatus == MatchStatus.ScoreComplete)
						matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.ScoreComplete);
					break;

				case GameStateType.ChangeInningEnd:
					// ChangeInningEnd, like Wait below, sends its status without checking
					// matchStatus.
					matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.ChangeInningComplete);
					break;

				case GameStateType.ChangePlayer:
					if(gameInfo.matchStatus == MatchStatus.ChangePlayerComplete)
						matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.ChangePlayerComplete);
					break;

				case GameStateType.Pause:
					// Only a pause this client started is lifted here: the flag is cleared and an
					// unpause is sent.
					if(gameInfo.isMyPause == true)
					{
						gameInfo.isMyPause = false;
						matchProtocol.OnSend_N_MATCH_PAUSE(false, awayTeam.isMyTeam);
					}
					break;
				
				case GameStateType.None:
					// Reports InPlayEnd if either team has reached MatchEnd, then forces the state
					// to Wait.
					if(homeTeam.matchPlayerState == MatchPlayerStatus.MatchEnd || awayTeam.matchPlayerState == MatchPlayerStatus.MatchEnd)
						matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.InPlayEnd);
					SetGameState(GameStateType.Wait, true);
					break;
					
				case GameStateType.Wait:
					matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.InPlayEnd);
					break;
					
				case GameStateType.DefenseLineupInfo:
					if(gameInfo.matchStatus == MatchStatus.IntroComplete)
						matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.IntroComplete);
					break;
			}
		}

		public void SetShadowDistance( float dist )
		{
			// Shadows change only at high quality. The first call captures the engine's current
			// distance as the default, and a dist of 0 or less restores that default. For example,
			// with a default of 150, a call with 40 sets 40, and a later call with 0 sets 150
			// again.
			if ( GameSetting.quality == GameSetting.QUALITY.HIGH )
			{
				if ( defShaderDistance <= 0 ) defShaderDistance = QualitySettings.shadowDistance;
				if ( dist <= 0 ) dist = defShaderDistance;
				QualitySettings.shadowDistance = dist;
				Debug.LogErrorFormat( "QualitySettings.shadowDistance : {0}", dist );
			}
		}

		private static Gong.Mechanism.JudgeReport ti;

		private static BallReportCallBack tj;
	}
}
