using UnityEngine;
using Gong.Mechanism;

namespace Match
{
	/// <summary>
	/// Common flow of the play modules. Each state entered resets the state timer and sets the
	/// game speed; the states are passed on to OnEnterX/OnUpdateX/OnExitX, whose base forms play
	/// the default flow: the intro screens one after another by their display times, the batter's
	/// entry, the pitch and its end, inning changes and the game's end. The subclasses change the
	/// steps that differ in their mode.
	/// </summary>
	public class BasePlayModule : Module
	{
		/// <summary>Time spent in the current state; a state's step stops counting by clearing Active.</summary>
		protected CustomTimer timer { get; private set; }
		/// <summary>Whether the steal camera may follow a stealing runner in this mode.</summary>
		protected bool enableStealCam { get; set; }

		protected GameInfo gameInfo { get { return Module.gameMgr.gameInfo; } }
		protected GameCamera gameCamera { get { return Module.gameMgr.gameCamera; } }
		protected GameAct gameAct { get { return Module.gameMgr.gameAct; } }
		protected GameSound gameSound { get { return Module.gameMgr.gameSound; } }
		protected GameInterface gameInterface { get { return Module.gameMgr.gameInterface; } }
		protected PlayerManager playerMgr { get { return Module.gameMgr.playerMgr; } }
		protected BallManager ballMgr { get { return Module.gameMgr.ballMgr; } }
		protected Team attackTeam { get { return Module.gameMgr.attackTeam; } }
		protected Team defenseTeam { get { return Module.gameMgr.defenseTeam; } }
		protected Player batter { get { return attackTeam.curBatter; } }
		protected Player pitcher { get { return defenseTeam.pitcher; } }

		public BasePlayModule()
		{
			timer = new CustomTimer();
		}

		public override bool Initialize(GameManager gm)
		{
			base.Initialize(gm);
			enableStealCam = false;
			return true;
		}

		/// <summary>
		/// Display time of a state, from the direction table for the intro and the timed scenes; 0
		/// for the states that wait on play instead. A ball over the fence is played until its ball
		/// is dead (a homer goes on to its HomeRun state there, a ground-rule double sends its
		/// runners on as its ball ends), not ended at once as the runners' check lets it.
		/// </summary>
		protected virtual float GetPlayTime(GameStateType state)
		{
			switch (state)
			{
				case GameStateType.Control: return gameInfo.hitResult == HitResult.Homerun || gameInfo.hitResult == HitResult.GroundDouble ? ballMgr.ballPhysics.GetLiveTime() : 0f;
				case GameStateType.MatchInfo: return IngameDirectionInfoTBL.GetPlayTime(IngameDirectionInfo.DirectionMatchInfoTime);
				case GameStateType.StadiumInfo: return IngameDirectionInfoTBL.GetPlayTime(IngameDirectionInfo.DirectionStadiumInfoTime);
				case GameStateType.CasterInfo: return IngameDirectionInfoTBL.GetPlayTime(IngameDirectionInfo.DirectionCasterInfoTime);
				case GameStateType.WeatherInfo: return IngameDirectionInfoTBL.GetPlayTime(IngameDirectionInfo.DirectionWeatherInfoTime);
				case GameStateType.PreviousInfo: return IngameDirectionInfoTBL.GetPlayTime(IngameDirectionInfo.DirectionPreviousInfoTime);
				case GameStateType.DefenseLineupInfo: return IngameDirectionInfoTBL.GetPlayTime(IngameDirectionInfo.DirectionDefenseLineupInfoTime);
				case GameStateType.PitcherAdmission: return IngameDirectionInfoTBL.GetPlayTime(IngameDirectionInfo.DirectionPitcherAdmissionTime);
				case GameStateType.AttackLineupInfo:
				case GameStateType.MissionGamePlayInfo:
				case GameStateType.HighlightAwayLineup:
				case GameStateType.HighlightHomeLineup:
					return IngameDirectionInfoTBL.GetPlayTime(IngameDirectionInfo.DirectionAttackLineupInfoTime);
				case GameStateType.HighlightAwayPitcher:
				case GameStateType.HighlightHomePitcher:
					return IngameDirectionInfoTBL.GetPlayTime(IngameDirectionInfo.DirectionPitcherAdmissionTime);
				case GameStateType.BatterAdmission: return IngameDirectionInfoTBL.GetPlayTime(IngameDirectionInfo.DirectionBatterAdmissionTime);
				case GameStateType.HomeRun: return IngameDirectionInfoTBL.GetPlayTime(IngameDirectionInfo.DirectionHomerunTime);
				case GameStateType.Score: return IngameDirectionInfoTBL.GetPlayTime(IngameDirectionInfo.DirectionScoreTime);
				case GameStateType.ChangeInning: return IngameDirectionInfoTBL.GetPlayTime(IngameDirectionInfo.DirectionChangeInningTime);
				case GameStateType.ChangePlayer: return IngameDirectionInfoTBL.GetPlayTime(IngameDirectionInfo.DirectionChangePlayerTime);
				case GameStateType.Pause: return IngameDirectionInfoTBL.GetPlayTime(IngameDirectionInfo.DirectionPauseTime);
				case GameStateType.GameEnd: return IngameDirectionInfoTBL.GetPlayTime(IngameDirectionInfo.DirectionGameEndTime);
				case GameStateType.GameExit: return IngameDirectionInfoTBL.GetPlayTime(IngameDirectionInfo.DirectionGameExitTime);
			}
			return 0f;
		}

		/// <summary>
		/// The play of a pitch may end once the runners stand on their bases and, where this client
		/// fields, the defense's catches, tags and throws are done (the engine's turn-end check).
		/// </summary>
		protected bool IsEnabledTurnEnd()
		{
			return Gong.Mechanism.Utility.IsEnableTurnEnd();
		}

		public override void OnEnter(GameStateType state)
		{
			timer.Time = 0f;
			timer.Active = true;
			Time.timeScale = CalcTimeScale(state);

			switch (state)
			{
				case GameStateType.MatchInfo: OnEnterMatchInfo(); break;
				case GameStateType.WeatherInfo: OnEnterWeatherInfo(); break;
				case GameStateType.MissionGamePlayInfo: OnEnterMissionGamePlayInfo(); break;
				case GameStateType.BatterAdmission: OnEnterBatterAdmission(); break;
				case GameStateType.Ready2Hit:
					// The fielding and running AIs act only for a side this client drives: they are
					// told who plays each side before any module's own Ready2Hit (a highlight's
					// passes no base one); the player's side under the auto defense or auto running
					// option is the AI's there.
					Gong.Mechanism.Instance.INFO_CONTAINER.SetOffenseControlType(ControlTypeOf(attackTeam, attackTeam.autoBaseRun));
					Gong.Mechanism.Instance.INFO_CONTAINER.SetDefenseControlType(ControlTypeOf(defenseTeam, defenseTeam.autoDefThrow));
					OnEnterReady2Hit();
					break;
				case GameStateType.ThrowRelease: OnEnterThrowRelease(); break;
				case GameStateType.ThrowWait: OnEnterThrowWait(); break;
				case GameStateType.ThrowStart: OnEnterThrowStart(); break;
				case GameStateType.Throw: OnEnterThrow(); break;
				case GameStateType.Hit: OnEnterHit(); break;
				case GameStateType.ThrowEnd: OnEnterThrowEnd(); break;
				case GameStateType.TurnEnd: OnEnterTurnEnd(); break;
				case GameStateType.Score: OnEnterScore(); break;
				case GameStateType.ChangeInning: OnEnterChangeInning(); break;
				case GameStateType.ChangeInningEnd: OnEnterChangeInningEnd(); break;
				case GameStateType.ChangePlayer: OnEnterChangePlayer(); break;
				case GameStateType.Pause: OnEnterPause(); break;
				case GameStateType.GameEnd: OnEnterGameEnd(); break;
				case GameStateType.GameExit: OnEnterGameExit(); break;
			}
		}

		public override void OnUpdate(GameStateType state)
		{
			if (timer.Active)
				timer.AddDeltaTime();

			switch (state)
			{
				case GameStateType.MatchInfo: OnUpdateMatchInfo(); break;
				case GameStateType.WeatherInfo: OnUpdateWeatherInfo(); break;
				case GameStateType.DefenseLineupInfo: OnUpdateDefenseLineupInfo(); break;
				case GameStateType.AttackLineupInfo: OnUpdateAttackLineupInfo(); break;
				case GameStateType.MissionGamePlayInfo: OnUpdateMissionGamePlayInfo(); break;
				case GameStateType.BatterAdmission: OnUpdateBatterAdmission(); break;
				case GameStateType.Ready2Hit: OnUpdateReady2Hit(); break;
				case GameStateType.ThrowRelease: OnUpdateThrowRelease(); break;
				case GameStateType.ThrowWait: OnUpdateThrowWait(); break;
				case GameStateType.Throw: OnUpdateThrow(); break;
				case GameStateType.Hit: OnUpdateHit(); break;
				case GameStateType.ThrowEnd: OnUpdateThrowEnd(); break;
				case GameStateType.Control: OnUpdateControl(); break;
				case GameStateType.TurnEnd: OnUpdateTurnEnd(); break;
				case GameStateType.HomeRun: OnUpdateHomeRun(); break;
				case GameStateType.Score: OnUpdateScore(); break;
				case GameStateType.ChangeInning: OnUpdateChangeInning(); break;
				case GameStateType.ChangeInningEnd: OnUpdateChangeInningEnd(); break;
				case GameStateType.ChangePlayer: OnUpdateChangePlayer(); break;
				case GameStateType.Pause: OnUpdatePause(); break;
				case GameStateType.GameEnd: OnUpdateGameEnd(); break;
				default: NextByTime(state); break;
			}
		}

		public override void OnExit(GameStateType state)
		{
			switch (state)
			{
				case GameStateType.WeatherInfo: OnExitWeatherInfo(); break;
				case GameStateType.TurnEnd: OnExitTurnEnd(); break;
				case GameStateType.ChangeInning: OnExitChangeInning(); break;
			}
		}

		/// <summary>The state that follows an intro screen once its display time is over (None: no timed follower).</summary>
		private static GameStateType NextIntro(GameStateType state)
		{
			switch (state)
			{
				case GameStateType.MatchInfo: return GameStateType.StadiumInfo;
				case GameStateType.StadiumInfo: return GameStateType.CasterInfo;
				case GameStateType.CasterInfo: return GameStateType.WeatherInfo;
				case GameStateType.WeatherInfo: return GameStateType.PreviousInfo;
				case GameStateType.PreviousInfo: return GameStateType.DefenseLineupInfo;
				case GameStateType.DefenseLineupInfo: return GameStateType.PitcherAdmission;
				case GameStateType.PitcherAdmission: return GameStateType.AttackLineupInfo;
				case GameStateType.AttackLineupInfo: return GameStateType.MissionGamePlayInfo;
				case GameStateType.MissionGamePlayInfo: return GameStateType.BatterAdmission;
				case GameStateType.HighlightAwayLineup: return GameStateType.HighlightAwayPitcher;
				case GameStateType.HighlightAwayPitcher: return GameStateType.HighlightHomeLineup;
				case GameStateType.HighlightHomeLineup: return GameStateType.HighlightHomePitcher;
				case GameStateType.HighlightHomePitcher: return GameStateType.BatterAdmission;
			}
			return GameStateType.None;
		}

		/// <summary>Moves a timed intro screen on to the next one once its display time is over.</summary>
		private void NextByTime(GameStateType state)
		{
			GameStateType next = NextIntro(state);
			if (next == GameStateType.None || false == timer.Active || timer.Time <= GetPlayTime(state))
				return;
			timer.Active = false;
			Module.gameMgr.SetGameState(next);
		}

		protected virtual void OnEnterMatchInfo() { }
		protected virtual void OnUpdateMatchInfo() { NextByTime(GameStateType.MatchInfo); }
		protected virtual void OnEnterWeatherInfo() { }
		protected virtual void OnUpdateWeatherInfo() { NextByTime(GameStateType.WeatherInfo); }
		protected virtual void OnExitWeatherInfo() { }
		protected virtual void OnUpdateDefenseLineupInfo() { NextByTime(GameStateType.DefenseLineupInfo); }
		protected virtual void OnUpdateAttackLineupInfo() { NextByTime(GameStateType.AttackLineupInfo); }

		/// <summary>Without in-game missions the mission screen is passed at once.</summary>
		protected virtual void OnEnterMissionGamePlayInfo()
		{
			if (Instance.dataMgr.gameMission.isUseMission == false)
			{
				timer.Active = false;
				Module.gameMgr.SetGameState(GameStateType.BatterAdmission);
			}
		}
		protected virtual void OnUpdateMissionGamePlayInfo() { NextByTime(GameStateType.MissionGamePlayInfo); }

		/// <summary>
		/// The next batter walks up: the pitch data is cleared, the batter made and his at-bat
		/// recorded; in a local game an AI side then makes its changes (pitcher, defender, pinch
		/// hitter or runner, one at a time), as the simulator does before each at-bat.
		/// </summary>
		protected virtual void OnEnterBatterAdmission()
		{
			gameInfo.ClearPitchingData();
			playerMgr.CreateBatter();
			GameRecorder.OnEnterAtBat(attackTeam.curBatter, defenseTeam.pitcher);

			Module.gameMgr.OnReset();
			Module.gameMgr.RefreshPlayerRecord();

			gameAct.shift.Reset();
			gameAct.shift.OnDefenseFormation();
			if (Module.gameMgr.isLocalGame)
				gameAct.change.CheckChangeAIPlayer();
		}
		protected virtual void OnUpdateBatterAdmission()
		{
			if (GetPlayTime(GameStateType.BatterAdmission) < timer.Time)
			{
				timer.Active = false;
				Module.gameMgr.SetGameState(GameStateType.Ready2Hit);
			}
		}

		/// <summary>Who plays a side: the AI (or the player's side under its auto option), this player, or the other client.</summary>
		static MControlType ControlTypeOf(Team team, bool isAuto)
		{
			return team.isAI || isAuto ? MControlType.AI : team.isControl ? MControlType.Player : MControlType.Server;
		}

		/// <summary>
		/// The catcher leads the pitch (its kind and spot, which an AI pitcher throws; the option
		/// change redoes it while the batter waits); an AI offense decides its runners' steals on
		/// the leads just taken.
		/// </summary>
		protected virtual void OnEnterReady2Hit()
		{
			Module.gameMgr.OnReset();
			ActState.PlayCheer();
			gameAct.pitching.CatcherLead();

			gameAct.steal.OnLeadRunner();
			if (attackTeam.isAI)
				gameAct.steal.CheckStealBaseByAI();
			Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Offense(OFFENSE_EVENT_TYPE.EnterPitchAndSteal);

			defenseTeam.RefreshPitchAnalysisZone();
			gameAct.batting.ResetPrediction();
			gameAct.batting.CalcPredictionSize();

			Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Defense(DEFENSE_EVENT_TYPE.Ready2Hit);
		}
		/// <summary>An AI defense throws the pitch led; a player's pitch comes through the interface.</summary>
		protected virtual void OnUpdateReady2Hit()
		{
			if (defenseTeam.isAI && 100000 > gameInfo.pitchTID)
				gameAct.pitching.OnPitchInfo();
		}

		protected virtual void OnEnterThrowRelease() { }
		protected virtual void OnUpdateThrowRelease() { }
		protected virtual void OnEnterThrowWait() { }
		protected virtual void OnUpdateThrowWait() { }

		/// <summary>
		/// The pitcher starts his motion: the ball's path is laid from the release point (the
		/// motion's, from its table) to the chosen spot, bent by the pitch's movement; the batter's
		/// eye follows where it will cross the plate and an AI batter makes up his mind (a
		/// highlight then forces its replayed swing or take on this pitch's crossing).
		/// </summary>
		protected virtual void OnEnterThrowStart()
		{
			ActState.OnPitchingStart();
			BallData ballData = BallDataTBL.GetBallData(gameInfo.pitchTID, true);
			Vector2 target = gameInfo.pitchPos;
			ballMgr.BuildSplinePoint(ballData, gameInfo.ballMovement, AIFunc.GetPThrowHandPos(), new Vector3(target.x, target.y, 0f), defenseTeam.isAI);
			gameAct.batting.CalcAutoTrackingPos(ballMgr.splineZeroPos);
			if (attackTeam.isAI)
				gameAct.batting.SetupBattingAI(ballMgr);
			Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Defense(DEFENSE_EVENT_TYPE.PitcherThrowMotionStart);
			Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Offense(OFFENSE_EVENT_TYPE.PitcherThrowMotionStart);
		}
		/// <summary>
		/// The ball leaves the pitcher's hand on its path. A local game counts the pitch (a network
		/// game's count comes from its server, a highlight's from its simulation).
		/// </summary>
		protected virtual void OnEnterThrow()
		{
			if (Module.gameMgr.isLocalGame && !Module.gameMgr.isHighlightGame)
				pitcher.IncPitchCount();
			Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Defense(DEFENSE_EVENT_TYPE.PitcherThrowBall);
			Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Offense(OFFENSE_EVENT_TYPE.EnterThrow);
		}
		/// <summary>
		/// The ball flies for its reach time (an AI batter may swing on the way); a ball not hit
		/// ends in the catcher's glove and is judged where it crossed the plate.
		/// </summary>
		protected virtual void OnUpdateThrow()
		{
			ballMgr.UpdateBallLocation(timer.Time, gameInfo.ballReachTime);
			if (attackTeam.isAI)
				gameAct.batting.CheckBattingAI(ballMgr);
			if (gameInfo.isHit || ballMgr.pitchRatio < 1f)
				return;
			gameInfo.SetHitResult(GameAct.CalcNonHitResult(gameInfo, ballMgr.splineZeroPos));
			Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Defense(DEFENSE_EVENT_TYPE.PitcherThrowEnd);
			Module.gameMgr.SetGameState(GameStateType.ThrowEnd);
		}
		/// <summary>
		/// The ball is met: both AIs replay the play planned at the swing from the moment of
		/// contact (the rewind: catch, throws and the batter's run are scheduled from here).
		/// </summary>
		protected virtual void OnEnterHit()
		{
			Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Defense(DEFENSE_EVENT_TYPE.Hit);
			ActState.OnHitRewindStart();
		}
		/// <summary>A ball in play is fielded in the Control state.</summary>
		protected virtual void OnUpdateHit()
		{
			timer.Active = false;
			Module.gameMgr.SetGameState(GameStateType.Control);
		}
		/// <summary>
		/// A pitch not hit into play: strike, ball, walk or hit by pitch is judged; in a local game
		/// the defense then plays on a steal (a network game's module does it for its own).
		/// </summary>
		protected virtual void OnEnterThrowEnd()
		{
			ActState.OnThrowEnd();
			if (gameInfo.isSteal && Module.gameMgr.isLocalGame)
				Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Defense(DEFENSE_EVENT_TYPE.RunnerSteal);
		}
		protected virtual void OnUpdateThrowEnd() { }
		protected virtual void OnUpdateControl() { }

		/// <summary>
		/// A foul is a strike up to the second (it never strikes a batter out); a network game's
		/// counts come from its server. A local game records the at-bat that ended, a highlight's
		/// too (the simulator records only the half-innings it skips; a highlight's plays are
		/// replayed here). The in-game missions are checked against the play, before the turn is
		/// reported (as it is left).
		/// </summary>
		protected virtual void OnEnterTurnEnd()
		{
			if (gameInfo.hitResult == HitResult.Foul && gameInfo.strikeCount < 2 && !Module.gameMgr.isNetworkGame)
				gameInfo.IncStrikeCount();
			if (Module.gameMgr.isLocalGame)
				RecordAtBat();
			Instance.dataMgr.UpdateInGameMission(Module.gameMgr);
		}

		/// <summary>
		/// An at-bat that ended goes to the batter's and pitcher's records and to the game's situations
		/// (the result screen's hits, homeruns and strikeouts), as the simulator records its own; a ball
		/// in play by the base the batter reached (the turn ends once the runners stand on their bases;
		/// home: a homerun), or an out when
		/// the field put him out (a fly caught on which a runner scored: a sacrifice fly, no at-bat, as
		/// the simulator's); a batter safe while another runner is put out (a fielder's choice)
		/// has an at-bat and no hit.
		/// </summary>
		void RecordAtBat()
		{
			RunnerAI runner = Gong.Mechanism.Instance.GetRunner(batter.actorPosition);
			switch (gameInfo.hitResult)
			{
				case HitResult.StrikeOut: GameRecorder.OnStrikeOut(batter); GameRecorder.OnSituation(GameSituationType.SO, batter); break;
				case HitResult.Balls: GameRecorder.OnBaseOnBalls(batter); GameRecorder.OnSituation(GameSituationType.BB, batter); break;
				case HitResult.HitByPitch: GameRecorder.OnHitByPitchedBall(batter); GameRecorder.OnSituation(GameSituationType.HBP, batter); break;
				case HitResult.Homerun: GameRecorder.OnHomeRun(batter); GameRecorder.OnSituation(GameSituationType.HR, batter, AIFunc.GetRunnerCount(RunnerCountType.score)); break;
				case HitResult.GroundDouble: GameRecorder.OnDoubleHit(batter); GameRecorder.OnSituation(GameSituationType.HIT_2B, batter); break;
				case HitResult.SacrificeFly: GameRecorder.OnSacrificeHit(batter); GameRecorder.OnSituation(GameSituationType.SF, batter); break;
				case HitResult.SacrificeBunt: GameRecorder.OnSacrificeHit(batter); GameRecorder.OnSituation(GameSituationType.SAC, batter); break;
				case HitResult.FlyOut:
				case HitResult.BuntOut:
				case HitResult.GroundBall:
					if (gameInfo.hitResult == HitResult.FlyOut && (runner == null || runner.isOut) && AIFunc.GetRunnerCount(RunnerCountType.score) > 0)
						goto case HitResult.SacrificeFly;
					if (runner == null || runner.isOut)
					{
						GameRecorder.OnHitOut(batter);
						GameRecorder.OnSituation(gameInfo.hitResult == HitResult.GroundBall ? GameSituationType.GO : GameSituationType.AO, batter);
					}
					else if (AIFunc.GetRunnerCount(RunnerCountType.dead) > 0) { GameRecorder.OnAtBat(batter); GameRecorder.OnSituation(GameSituationType.GO, batter); }
					else if (runner.isScore || runner.currentBase == MBaseType.BaseH) { GameRecorder.OnHomeRun(batter); GameRecorder.OnSituation(GameSituationType.HR, batter, AIFunc.GetRunnerCount(RunnerCountType.score)); }
					else if (runner.currentBase == MBaseType.Base3) { GameRecorder.OnTripleHit(batter); GameRecorder.OnSituation(GameSituationType.HIT_3B, batter); }
					else if (runner.currentBase == MBaseType.Base2) { GameRecorder.OnDoubleHit(batter); GameRecorder.OnSituation(GameSituationType.HIT_2B, batter); }
					else { GameRecorder.OnSingleHit(batter); GameRecorder.OnSituation(GameSituationType.HIT, batter); }
					break;
			}
			// A runner put out on the play (forced, doubled off, caught stealing) is an out in the
			// pitcher's innings, as the simulator records its own.
			for (int i = AIFunc.GetRunnerCount(RunnerCountType.dead); i > 0; i--)
				GameRecorder.OnRunnerOut(pitcher);
			// A runner who ran on a pitch not put in play has his steal, stolen or caught (the result
			// screen's steals), as the simulator records its own.
			if (gameInfo.hitResult == HitResult.Strike || gameInfo.hitResult == HitResult.Ball || gameInfo.hitResult == HitResult.StrikeOut)
				for (int b = 0; b < 3; b++)
					if (Gong.Mechanism.Instance.INFO_CONTAINER.GetIsSteal(StealType.Base1ToBase2 + b))
					{
						Player stealer = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B + b);
						bool stolen = !Gong.Mechanism.Instance.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_1B + b).isOut;
						GameRecorder.OnStolenBase(stealer, stolen);
						GameRecorder.OnSituation(stolen ? GameSituationType.SB : GameSituationType.CS, stealer);
					}
		}
		protected virtual void OnUpdateTurnEnd() { }
		/// <summary>
		/// An at-bat that ended leaves the next batter a fresh count; the turn is then reported as it
		/// leaves the game (the batter to come, his count), which a continued game goes on from.
		/// </summary>
		protected virtual void OnExitTurnEnd()
		{
			gameInfo.ProcessTurnEnd();
			GameKeeper.OnSend_INGAME_TURNEND();
		}

		protected virtual void OnUpdateHomeRun() { }
		protected virtual void OnEnterScore() { }
		protected virtual void OnUpdateScore() { }

		/// <summary>
		/// Three outs: the runners leave and the sides change. In a network game the server's
		/// inning packets change the sides instead (MatchProtocol).
		/// </summary>
		protected virtual void OnEnterChangeInning()
		{
			gameInfo.ClearPitchingData();
			if (Module.gameMgr.isNetworkGame)
				return;
			Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Offense(OFFENSE_EVENT_TYPE.ClearRunner);
			gameInfo.ChangeInning();
		}
		protected virtual void OnUpdateChangeInning()
		{
			if (GetPlayTime(GameStateType.ChangeInning) < timer.Time)
			{
				timer.Active = false;
				Module.gameMgr.SetGameState(GameStateType.ChangeInningEnd);
			}
		}
		/// <summary>The new defense takes the field, a tie-break's half with its runners (in a local game; see OnEnterChangeInning).</summary>
		protected virtual void OnExitChangeInning()
		{
			if (Module.gameMgr.isNetworkGame)
				return;
			Module.gameMgr.ChangeInning(gameInfo.inningType);

			ballMgr.Reset();
			Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Defense(DEFENSE_EVENT_TYPE.Clear);
			Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Offense(OFFENSE_EVENT_TYPE.ClearRunner);

			playerMgr.CreatePitcher();
			playerMgr.CreateDefender();

			Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Defense(DEFENSE_EVENT_TYPE.Reset);
			Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Offense(OFFENSE_EVENT_TYPE.Reset);
			Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Defense(DEFENSE_EVENT_TYPE.Setup);
			if (Module.gameMgr.isTieBreaking)
				ActState.SetTieBreakingRunner();
		}
		protected virtual void OnEnterChangeInningEnd() { }
		protected virtual void OnUpdateChangeInningEnd() { }

		/// <summary>A local game's changed players take the field (a network game's protocol makes them on its resume), the batter up facing the pitcher who now throws to him.</summary>
		protected virtual void OnEnterChangePlayer()
		{
			if (Module.gameMgr.isNetworkGame)
				return;
			playerMgr.CreatePitcher();
			playerMgr.CreateBatter();
			GameRecorder.OnEnterAtBat(attackTeam.curBatter, defenseTeam.pitcher);
			playerMgr.CreateDefender();
			Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Defense(DEFENSE_EVENT_TYPE.Setup);
		}
		/// <summary>After the change is shown, play goes on with the same batter.</summary>
		protected virtual void OnUpdateChangePlayer()
		{
			if (GetPlayTime(GameStateType.ChangePlayer) < timer.Time)
			{
				timer.Active = false;
				Module.gameMgr.SetGameState(GameStateType.Ready2Hit);
			}
		}

		/// <summary>This player's pause for a change: his team's lineup is taken for the change screen.</summary>
		protected virtual void OnEnterPause()
		{
			if (gameInfo.isMyPause)
				gameAct.change.manager.Start(attackTeam.isMyTeam);
		}
		protected virtual void OnUpdatePause() { }

		/// <summary>
		/// The last out: the records are closed and the result gathered, as the match simulator
		/// does at its finish; then the end is reported and the screens told.
		/// </summary>
		protected virtual void OnEnterGameEnd()
		{
			GameRecorder.OnGameEnd();
			Instance.dataMgr.gameResult.GatherBy(Module.gameMgr);
			GameKeeper.OnSend_INGAME_GAMEEND();
			gameInterface.OnGameEnd(Instance.MatchInfo.gameMode, Instance.MatchInfo.gameSubMode, Module.gameMgr.curModuleType);
		}
		protected virtual void OnUpdateGameEnd()
		{
			if (GetPlayTime(GameStateType.GameEnd) < timer.Time)
			{
				timer.Active = false;
				Module.gameMgr.SetGameState(GameStateType.GameExit);
			}
		}
		protected virtual void OnEnterGameExit() { gameInterface.OnGameExit(); }
	}
}
