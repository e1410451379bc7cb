/*
 * Coordinates all nine fielders' defensive reactions to pitches, hits, steals, holds, wild
 * pitches, throws and tags, running on its own clock CurTime that several events reset to zero.
 * Each play step is handed to a sub-manager (hit catch, throw, throw catch, run to base, tag,
 * loose-ball catch, catch idle) whose SetupDone/PlayDone pair marks whether that step is pending.
 * Timed follow-ups are scheduled by name through DInvokeManager, which DUpdate ticks each frame.
 * BaseDefense is the central decision point reached after every catch, base arrival or tag. It
 * picks the next throw, run or tag from TIME_EXPECT_MANAGER's per-base estimates, or from the
 * user's chosen base under player control.
 */
using System;
using UnityEngine;
using GameController = Gong.Mechanism;

namespace Gong.Mechanism
{
	public class DefenseManager {
		/// <summary>
		/// Absolute CurTime at which the scheduled ball release should happen. DUpdate compares it
		/// against CurTime so a still-pending OnThrowBallStart is forced to run once that time has
		/// passed.
		/// </summary>
		public float InvokedThrowStartTIme;
		/// <summary>
		/// Set once a catch, base arrival or received throw completes. IsEnableTurnEnd and
		/// BaseDefense then treat the play as able to end, gating any further throws.
		/// </summary>
		private bool FirstDefenseAfterCatchDone;
		/// <summary>
		/// Lets exactly one further user-chosen throw through BaseDefense after the play could
		/// already end. Cleared by Reset.
		/// </summary>
		private bool EndSituationOneMoreThrow;
		/// <summary>
		/// Last player the ball was attached to. AttachBall falls back to it when given ePP_NONE,
		/// and SetBallHavePlayer clears it when the ball becomes loose.
		/// </summary>
		private E_PLAYER_POSITION CurrentBallAttachPlayer;
		/// <summary>
		/// Indexed by E_PLAYER_POSITION value minus one (see GetDPlayer). Most loops below read
		/// every slot without a null check, so SetupDefensePlayer must have filled all nine before
		/// a pitch starts.
		/// </summary>
		private DPlayer[] DefensePlayer = new DPlayer[9];

		public DefenseManager() { Initialize(); }

		/// <summary>
		/// Builds every sub-manager with this instance as its owner and registers this instance
		/// with DInvokeManager. Calling it again replaces all sub-managers and drops whatever state
		/// they held.
		/// </summary>
		public void Initialize() {
			TIME_EXPECT_MANAGER = new DTimeExpectManager(this);
			ACT_MANAGER = new DActManager(this);
			HIT_CATCH_MANAGER = new DHitCatchManager(this);
			FIELD_FORMATION_MANAGER = new DFieldFormationManager(this);
			THROW_MANAGER = new DThrowManager(this);
			THROW_CATCH_MANAGER = new DThrowCatchManager(this);
			RUN_TO_BASE_MANAGER = new DRunToBaseManager(this);
			USER_CONTROL_MANAGER = new DUserControllManager(this);
			TAG_MANAGER = new DTagManager(this);
			CATCH_IDLE_MANAGER = new DCatchIdleManager(this);
			LOSE_BALL_CATCH_MANAGER = new DLoseBallCatchManager(this);
			DInvokeManager.SetManager(this);
		}

		public DTimeExpectManager TIME_EXPECT_MANAGER { get; private set; }
		public DActManager ACT_MANAGER { get; private set; }
		public DHitCatchManager HIT_CATCH_MANAGER { get; private set; }
		public DFieldFormationManager FIELD_FORMATION_MANAGER { get; private set; }
		public DThrowManager THROW_MANAGER { get; private set; }
		public DThrowCatchManager THROW_CATCH_MANAGER { get; private set; }
		public DTagManager TAG_MANAGER { get; private set; }
		public DRunToBaseManager RUN_TO_BASE_MANAGER { get; private set; }
		public DCatchIdleManager CATCH_IDLE_MANAGER { get; private set; }
		public DUserControllManager USER_CONTROL_MANAGER { get; private set; }
		public DLoseBallCatchManager LOSE_BALL_CATCH_MANAGER { get; private set; }
		/// <summary>
		/// Fetched from the game controller on each access rather than cached, so it follows
		/// whatever ball manager is current.
		/// </summary>
		public BallManager BALL_MANAGER { get { return GameController.Instance.BALL_MANAGER; } }
		
        //AI 수비 FormationShift시 일루,삼루 주자 참조
        private int CurrentFormationID = -1;

		public void Update() {}

		/// <summary>
		/// Per-frame driver that does nothing while Play is false, so the clock freezes between
		/// pitches. Order per frame: advance time, fire due invokes, then update players, the
		/// catch-idle wait, the pending tag and the formation.
		/// </summary>
		public void DUpdate() {
			if (Play == false) {
				return;
			}
			
			// Frame time accumulates here. OnHit, OnSteal, OnHold_Event and OnHitActionStart reset
			// it to zero, so scheduled times are relative to the last such reset.
			CurTime += Time.deltaTime;
			DInvokeManager.Update();

			// A second path to the ball release. If the named invoke is still queued after its
			// stored start time, it is removed before OnThrowBallStart runs directly, so the
			// release cannot fire twice.
			if (DInvokeManager.IsInvoking("OnThrowBallStart")) {
				if (InvokedThrowStartTIme < CurTime) {
					DInvokeManager.RemoveInvoke("OnThrowBallStart");
					OnThrowBallStart();
				}
			}

			// Players receive the same CurTime and ball each frame. Empty slots are skipped here,
			// unlike in most other loops.
			for (int i = 0; i < DefensePlayer.Length; i++) {
				if (null != DefensePlayer[i]) {
					DefensePlayer[i].Update(CurTime, Ball);
				}
			}

			// A holder waiting idle gets re-evaluated when CATCH_IDLE_MANAGER.Update reports true.
			// The idle wait is re-armed only when BaseDefense left some step unfinished.
			if (CATCH_IDLE_MANAGER.SetupDone == true) {
				if (CATCH_IDLE_MANAGER.Update()) {
					BaseDefense();
					if (IsPlayDone() == false) {
						CATCH_IDLE_MANAGER.Reset();
					}
				}
			}

			// A tag that can no longer succeed is cancelled. CancelTag with its default argument
			// then calls BaseDefense again to choose another play.
			if (TAG_MANAGER.SetupDone == true && TAG_MANAGER.PlayDone == false) {
				if (TAG_MANAGER.Update(CurTime) == false) { 
					CancelTag();
				}
			}

			FIELD_FORMATION_MANAGER.Update(CurTime, null);
		}

		/// <summary>
		/// Returns players and sub-managers to their pre-pitch state, clears scheduled invokes and
		/// the steal/hold/wild-pitch flag, and clears both end-situation flags.
		/// </summary>
		public void Reset() {
			for (int i = 0; i < DefensePlayer.Length; i++) {
				if (null != DefensePlayer[i]) {
					DefensePlayer[i].Reset();
				}
			}

			HIT_CATCH_MANAGER.Reset();
			THROW_MANAGER.Reset();
			THROW_CATCH_MANAGER.Reset();
			RUN_TO_BASE_MANAGER.Reset();
			TIME_EXPECT_MANAGER.Reset();
			USER_CONTROL_MANAGER.Reset();
			CATCH_IDLE_MANAGER.Reset();
			FIELD_FORMATION_MANAGER.Reset();
			LOSE_BALL_CATCH_MANAGER.Reset();
			DInvokeManager.Reset();

			InvokedThrowStartTIme = 0f;
			GameController.Instance.INFO_CONTAINER.SetStealOrHoldOrWildPitch(false);
			
			FirstDefenseAfterCatchDone = false;
			EndSituationOneMoreThrow = false; 
		}
		
		/// <summary>
		/// Pulls all nine players from the game controller in index order. Slot i receives
		/// GetDPlayer(i) from the controller.
		/// </summary>
		public void SetupDefensePlayer() {
			for (int i = 0; i < DefensePlayer.Length; i++) {
				SetPlayer(i, GameController.Instance.GetDPlayer(i)); 
			}
		}

		/// <summary>
		/// Out-of-range indices are ignored. player must be non-null, because the next line hands
		/// it BallPos as a delegate so it can query the current ball reference point itself.
		/// </summary>
		public void SetPlayer(int idx, DPlayer player) {
			if (idx >= 0 && idx < DefensePlayer.Length) {
				DefensePlayer[idx] = player; 
				DefensePlayer[idx].ballOrCatcherPos = BallPos;
			}
		}
		
        /// <summary>
        /// Maps a field role to an array slot by subtracting one. Values at or below ePP_NONE, or
        /// above ePP_RF, return null.
        /// </summary>
        public DPlayer GetDPlayer(E_PLAYER_POSITION player) {
            if (player <= E_PLAYER_POSITION.ePP_NONE || player > E_PLAYER_POSITION.ePP_RF) {
                return null;
            }

            return GetDPlayer((int)player - 1);
        }

        public DPlayer GetDPlayer(int idx) {
            if (idx < 0 || idx >= DefensePlayer.Length) {
                return null;
            }

            return DefensePlayer[idx];
        }

		public bool Play { get; private set; }
		public float CurTime { get; private set; }
		public E_PLAYER_POSITION BallHavePlayer { get; private set; }
		/// <summary>
		/// Turning play on clamps a negative clock to zero. Turning it off leaves CurTime
		/// untouched, so resuming continues from the same time.
		/// </summary>
		public void SetPlay(bool bPlay) { 
			Play = bPlay;
			if (Play == true) {
				if (CurTime < 0f) {
					CurTime = 0f;
				}
			} 
		}

		/// <summary>
		/// Marking the ball loose with ePP_NONE also forgets the last attach target. After that,
		/// AttachBall(ePP_NONE, ...) finds no player and attaches nothing.
		/// </summary>
		public void SetBallHavePlayer(E_PLAYER_POSITION role) {
			BallHavePlayer = role;
			if (BallHavePlayer == E_PLAYER_POSITION.ePP_NONE) {
				CurrentBallAttachPlayer = E_PLAYER_POSITION.ePP_NONE;
			}
		}

		/// <summary>
		/// Checks are ordered. Hit catch, tag and loose-ball catch must finish first. If a catch,
		/// arrival or received throw has already happened, the pending throw, throw-catch and
		/// run-to-base steps are ignored. A manager that was never set up counts as finished.
		/// </summary>
		public bool IsEnableTurnEnd() {
			if (HIT_CATCH_MANAGER.SetupDone == true) {
				if (HIT_CATCH_MANAGER.PlayDone == false) {
					return false;
				}
			}

			if (TAG_MANAGER.SetupDone == true) {
				if (TAG_MANAGER.PlayDone == false) {
					return false;
				}
			}

			if (LOSE_BALL_CATCH_MANAGER.SetupDone == true) {
				if (LOSE_BALL_CATCH_MANAGER.PlayDone == false) {
					return false;
				}
			}

			//캐치 직후
			if (FirstDefenseAfterCatchDone == true) {
				return true;
			}

			if (THROW_MANAGER.SetupDone == true) {
				if (THROW_MANAGER.PlayDone == false) {
					return false;
				}
			}

			if (THROW_CATCH_MANAGER.SetupDone == true) {
				if (THROW_CATCH_MANAGER.PlayDone == false) {
					return false;
				}
			}

			if (RUN_TO_BASE_MANAGER.SetupDone == true) {
				if (RUN_TO_BASE_MANAGER.PlayDone == false) {
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Unlike IsEnableTurnEnd, every set-up manager here must be finished, regardless of
		/// FirstDefenseAfterCatchDone. CATCH_IDLE_MANAGER is not consulted.
		/// </summary>
		public bool IsPlayDone() {
			if (HIT_CATCH_MANAGER.SetupDone == true) {
				if (HIT_CATCH_MANAGER.PlayDone == false) {
					return false;
				}
			}

			if (THROW_MANAGER.SetupDone == true) {
				if (THROW_MANAGER.PlayDone == false) {
					return false;
				}
			}

			if (THROW_CATCH_MANAGER.SetupDone == true) {
				if (THROW_CATCH_MANAGER.PlayDone == false) {
					return false;
				}
			}

			if (RUN_TO_BASE_MANAGER.SetupDone == true) {
				if (RUN_TO_BASE_MANAGER.PlayDone == false) {
					return false;
				}
			}

			if (TAG_MANAGER.SetupDone == true) {
				if (TAG_MANAGER.PlayDone == false) {
					return false;
				}
			}

			if (LOSE_BALL_CATCH_MANAGER.SetupDone == true) {
				if (LOSE_BALL_CATCH_MANAGER.PlayDone == false) {
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// While a hit catch with motion data is set up, the camera follows the predicted catch
		/// point flattened to the ground instead of the moving ball.
		/// </summary>
		public Vector3 GetBallPos_For_Camera() {
			Vector3 ballPos = Ball.transform.position;
			if (HIT_CATCH_MANAGER != null && HIT_CATCH_MANAGER.MotionData != null && HIT_CATCH_MANAGER.SetupDone == true) {
				ballPos  = HIT_CATCH_MANAGER.CatchPos;
				ballPos.y = 0f;
			}
			return ballPos;
		}

		//타격 -> 투구 대기 진입시. 
		public void OnEnterThrowWait() {
			//Event_Play_Throw_Wait_Begin 이벤트 처리.
			SetPlay(false);

			//포메이션 샷 대상 선수들 이동
			FIELD_FORMATION_MANAGER.OnEvent(FIELD_FORMATION_EVENT.PitcherThrow_Ready);
			// AttachBall already records the pitcher as the attach target, so BallHavePlayer is
			// assigned directly without going through SetBallHavePlayer.
			AttachBall(E_PLAYER_POSITION.ePP_P, BallAttachType.Hand);
			BallHavePlayer = E_PLAYER_POSITION.ePP_P;
		}

		//투구 시작.
		public void OnEnterThrowStart(Vector3 pitchIndicatorPos) {
			// Every slot is dereferenced without a null check, so all nine players must be
			// present.
			for (int i = 0; i < DefensePlayer.Length; i++) {
				E_PLAYER_POSITION playerRole = DefensePlayer[i].DefenseRole;

				switch (playerRole) {
					// Catcher setup. The catch type comes from the pitch indicator position, but
					// the detail type and the X/Y used for framing come from a second lookup at
					// BALL_MANAGER.splineZeroPos, which overwrites the first call's outputs.
					case E_PLAYER_POSITION.ePP_C: {
						//투구 방향을 적용한 캐치 모션 값 획득.
						int outCatcherCatchType;
						int outCatcherCatchDetailType;
						float outCatcherCatchX;
						float outCatcherCatchY;
						AIFunc.GetCatcherCatchMotion(pitchIndicatorPos,
							out outCatcherCatchType, out outCatcherCatchDetailType, out outCatcherCatchX, out outCatcherCatchY);

						DefensePlayer[i].SetParameter(E_PARAMETER_DEFENDER.CatcherCatchType.ToString(), outCatcherCatchType);
						AIFunc.GetCatcherCatchMotion(BALL_MANAGER.splineZeroPos,
							out outCatcherCatchType, out outCatcherCatchDetailType, out outCatcherCatchX, out outCatcherCatchY);
						DefensePlayer[i].SetParameter(E_PARAMETER_DEFENDER.CatcherCatchDetailType.ToString(), outCatcherCatchDetailType);
						DefensePlayer[i].SetParameterFloat("CatcherCatchX", outCatcherCatchX);
						DefensePlayer[i].SetParameterFloat("CatcherCatchY", outCatcherCatchY);
						float outCatcherFramingX;
						float outCatcherFramingY;
						// Framing rates are derived from the second lookup's catch X/Y, so they
						// follow the ball's spline point, not the indicator.
						AIFunc.GetFramingRate(outCatcherCatchX, outCatcherCatchY, out outCatcherFramingX, out outCatcherFramingY);
						DefensePlayer[i].SetParameterFloat("CatcherFramingX", outCatcherFramingX);
						DefensePlayer[i].SetParameterFloat("CatcherFramingY", outCatcherFramingY);
						DefensePlayer[i].SetParameterFloat("CatcherCatchEndMotionSpeed", 1f);
						DefensePlayer[i].SetParameterBool(E_PARAMETER_DEFENDER.bPitcherThrow.ToString(), true);
						DefensePlayer[i].SetTrigger("CatcherCatchReadyTrigger");
					} break;

					case E_PLAYER_POSITION.ePP_P: {
						DefensePlayer[i].SetParameterBool(E_PARAMETER_DEFENDER.bPitcherThrow.ToString(), true);
					} break;

					// Every fielder other than pitcher and catcher clears any pending Idle trigger
					// and is put into a ready stance with zero direction values.
					default: {
						DefensePlayer[i].ResetTrigger("Idle");
						DefensePlayer[i].SetReady(0f, 0f, -1, true);
					} break;
				}
			}

			// The ball leaves the pitcher's hand, so nobody holds it. The clock restarts at zero
			// and play runs from the start of the pitch motion.
			BallHavePlayer = E_PLAYER_POSITION.ePP_NONE;
			CurTime = 0f;
			SetPlay(true);
			FIELD_FORMATION_MANAGER.OnEvent(FIELD_FORMATION_EVENT.Pitcher_ThrowMotion_Start);

			// A steal scene adds a second formation event on top of the pitch-motion event.
			if (GameController.Instance.OFFENSE_MANAGER.isStealScene) {
				FIELD_FORMATION_MANAGER.OnEvent(FIELD_FORMATION_EVENT.Runner_Steal);
			}
		}
		
		/// <summary>
		/// Handles the moment of contact. Each timeline is re-based with the pre-hit time, and each
		/// position is recorded for OnRewind before the clock restarts from zero.
		/// </summary>
		public void OnHit() {
			FirstDefenseAfterCatchDone = false;
			GameController.Instance.INFO_CONTAINER.SetStealOrHoldOrWildPitch(false);
			SetBallHavePlayer(E_PLAYER_POSITION.ePP_NONE);
			// This must run before CurTime is zeroed, because the formation manager and each
			// player need the elapsed pitch time to shift their own timelines.
			FIELD_FORMATION_MANAGER.ReCalcCurTime(CurTime);
			GetDPlayer(E_PLAYER_POSITION.ePP_C).SetReady(
				GameController.Instance.INFO_CONTAINER.LRValue,
				GameController.Instance.INFO_CONTAINER.LHValue,
				-1, false);

			for (int i = 0; i < DefensePlayer.Length; i++) {
				DefensePlayer[i].ReCalcCurTime(CurTime);
				DefensePlayer[i].RecordPosition(DEFENSE_REWIND_TIMING.Timing_Ball_Hit);
			}
			CurTime = 0f;
		}

		//타격 정보를 보고 수비 셋업
		public void OnHitDefenseSetup() {
			// Fouls, bunt outs and home runs need no fielder catch. Only the catch type and the
			// Batter_Hit formation are set.
			if (GameController.Instance.INFO_CONTAINER.hitResult == HitResult.Foul ||
				GameController.Instance.INFO_CONTAINER.hitResult == HitResult.BuntOut ||
				GameController.Instance.INFO_CONTAINER.hitResult == HitResult.Homerun) {
				if (GameController.Instance.INFO_CONTAINER.hitResult == HitResult.Homerun) {
					GameController.Instance.INFO_CONTAINER.SetHitBallCatchType(HITBALL_CATCH_TYPE.HomeRun);
				}
				else {
					GameController.Instance.INFO_CONTAINER.SetHitBallCatchType(HITBALL_CATCH_TYPE.None);
				}

				FIELD_FORMATION_MANAGER.OnEvent(FIELD_FORMATION_EVENT.Batter_Hit);
				return;
			}

			// Asks the hit-catch manager to pick a catcher and a catch point for the batted ball.
			// The catch type is decided right after and stored in the info container.
			HIT_CATCH_MANAGER.OnHit(Ball);
			GameController.Instance.INFO_CONTAINER.SetHitBallCatchType(AIFunc.Decide_Hit_Catch_Type());

			// With no catch plan or no catching player, fielders still react to the hit through
			// the formation, but no catch is scheduled.
			if (HIT_CATCH_MANAGER.SetupDone == false || null == HIT_CATCH_MANAGER.CatchPlayer) {
				FIELD_FORMATION_MANAGER.OnEvent(FIELD_FORMATION_EVENT.Batter_Hit);
				return;
			}

			//직선타이지만 HIT_CATCH_MANAGER에서 실제 캐치 위치로 체크시 플라이일 경우. 강제로 플라이 아웃. 2023.09.19
			//직선타 -> bGroundDouble = true
			if (GameController.Instance.INFO_CONTAINER.hitResult == HitResult.GroundDouble) {
				// A liner whose planned catch point is on the floor is reclassified as a ground
				// ball and continues as a normal catch. Otherwise the catch plan is discarded.
				if (Utility.IsFloor(HIT_CATCH_MANAGER.CatchPos)) {
					GameController.Instance.INFO_CONTAINER.SetHitResult(HitResult.GroundBall);
				}
				else {
					HIT_CATCH_MANAGER.Reset();
					FIELD_FORMATION_MANAGER.OnEvent(FIELD_FORMATION_EVENT.Batter_Hit);
					return;
				}
			}

			// Passing false schedules only the preview catch (OnBeforeRewindCatch). The real
			// catch, catch-end and move-done events are scheduled after OnRewind replays the play
			// from the hit.
			HIT_CATCH_MANAGER.CatchPlayer.BallHaveTime = HIT_CATCH_MANAGER.Time;
			OnHitActionStart(false);

			//포메이션 샷
			FIELD_FORMATION_MANAGER.OnEvent(FIELD_FORMATION_EVENT.Batter_Hit);

			//다음 동작을 위한 기대 시간 계산
			TIME_EXPECT_MANAGER.ExpectTime_Simple(HIT_CATCH_MANAGER.CatchPlayer);

			//캐치 못해서 결국 플라이 아웃.
			if (HIT_CATCH_MANAGER.GetCatchInfo().IsFly) {
				GameController.Instance.INFO_CONTAINER.SetHitResult(HitResult.FlyOut);
			}

			GameController.Instance.INFO_CONTAINER.SetHitCatchPlayer(HIT_CATCH_MANAGER.CatchPlayerRole);

			//캐치한 선수가 포수일 경우 선제 포구 컨트롤 넘버 1번으로 설정.
			if (GameController.Instance.INFO_CONTAINER.hitCatchPlayer == E_PLAYER_POSITION.ePP_C) {
				//포구 컨트롤 이벤트 처리.
				GameController.Instance.EVENT_MANAGER.OnEvent_Defense(DEFENSE_EVENT_TYPE.Catcher_Camera_Parts_Set, 1);
			}
		}
		
		/// <summary>
		/// Replays the defense from the recorded hit moment. Every sub-manager except the hit catch
		/// is reset. The hit catch keeps its plan but is marked unfinished, so the same catch is
		/// performed again.
		/// </summary>
		public void OnRewind(DEFENSE_REWIND_TIMING timing) {
			if (timing != DEFENSE_REWIND_TIMING.Timing_Ball_Hit) {
				return;
			}

			// DInvokeManager.Reset below clears any preview catch still queued from
			// OnHitDefenseSetup before the real events are scheduled.
			CurTime = 0f;
			THROW_MANAGER.Reset();
			THROW_CATCH_MANAGER.Reset();
			RUN_TO_BASE_MANAGER.Reset();
			TIME_EXPECT_MANAGER.Reset();
			USER_CONTROL_MANAGER.Reset();
			FIELD_FORMATION_MANAGER.Reset();
			LOSE_BALL_CATCH_MANAGER.Reset();
			HIT_CATCH_MANAGER.PlayDone = false;
			DInvokeManager.Reset();

			// Each player is readied with the hit's direction values and put back at the position
			// and rotation recorded in OnHit. Those records must exist, so OnHit must have run
			// first.
			for (int i = 0; i < DefensePlayer.Length; i++) {
				DefensePlayer[i].SetReady(
					GameController.Instance.INFO_CONTAINER.LRValue,
					GameController.Instance.INFO_CONTAINER.LHValue, 
					-1, true);
				DefensePlayer[i].SetPosition(DefensePlayer[i].GetRecordPosition(DEFENSE_REWIND_TIMING.Timing_Ball_Hit));
				DefensePlayer[i].SetRotation(DefensePlayer[i].GetRecordRotation(DEFENSE_REWIND_TIMING.Timing_Ball_Hit));

			}

			FIELD_FORMATION_MANAGER.OnEvent(FIELD_FORMATION_EVENT.Batter_Hit_Rewind);

			// Hit_Ball_Expect_Done reaches the formation one second after the rewind, whether or
			// not a catch follows.
			DInvokeManager.Invoke("OnHitExpectDone", new InvokeFunc(OnHitExpectDone), 1f);

			// GroundDouble still set here means OnHitDefenseSetup found an airborne catch point
			// and reset the catch, so there is nothing to replay.
			if (GameController.Instance.INFO_CONTAINER.hitResult == HitResult.Foul ||
				GameController.Instance.INFO_CONTAINER.hitResult == HitResult.BuntOut ||
				GameController.Instance.INFO_CONTAINER.hitResult == HitResult.Homerun ||
				GameController.Instance.INFO_CONTAINER.hitResult == HitResult.GroundDouble ||
				HIT_CATCH_MANAGER.SetupDone == false || null == HIT_CATCH_MANAGER.CatchPlayer) {
				return;
			}

			OnHitActionStart(true);

			//다음 동작을 위한 기대 시간 계산
			TIME_EXPECT_MANAGER.ExpectTime_Simple(HIT_CATCH_MANAGER.CatchPlayer);
		}

		/// <summary>
		/// Restarts the clock at zero, so each delay below equals the manager's absolute time. For
		/// example, a catch Time of 2.4 fires OnHitCatch 2.4 seconds later, and MoveEndTime comes
		/// from CatchAct.
		/// </summary>
		public void OnHitActionStart(bool InvokeCatchFunction = false) {
			CurTime = 0f;
			HIT_CATCH_MANAGER.MoveEndTime = ACT_MANAGER.CatchAct(HIT_CATCH_MANAGER.CatchPlayer, CurTime, Ball, HIT_CATCH_MANAGER.GetCatchInfo());
			HIT_CATCH_MANAGER.CatchPlayer.State = DEFENSE_STATE_TYPE.HitCatch;

			if (InvokeCatchFunction == true) {
				DInvokeManager.Invoke("OnHitCatch", new InvokeFunc(OnHitCatch), HIT_CATCH_MANAGER.Time - CurTime);
				DInvokeManager.Invoke("OnHitCatchEnd", new InvokeFunc(OnHitCatchEnd), HIT_CATCH_MANAGER.CatchPlayer.CatchDelayEndTime - CurTime);
				DInvokeManager.Invoke("OnCatchMoveDone", new InvokeFunc(OnCatchMoveDone), HIT_CATCH_MANAGER.MoveEndTime - CurTime);
			}
			else {
				// Preview path. The invoke is registered under the name OnTempCatch but calls
				// OnBeforeRewindCatch.
				DInvokeManager.Invoke("OnTempCatch", new InvokeFunc(OnBeforeRewindCatch), HIT_CATCH_MANAGER.Time - CurTime);
			}
		}

		/// <summary>
		/// Decides whether a cast tag will beat the runner. The runner's travel time to the base is
		/// compared with the tag motion delay plus the hand reach time.
		/// </summary>
		public void OnReadyTag() {
			if (TAG_MANAGER.SetupDone == true && TAG_MANAGER.PlayDone == false) {
				RunnerAI target = TAG_MANAGER.TargetRunner;
				if (target != null) {
					float runSpeed = AIFunc.CalcRunnerSpeed(target, true);
					float tagReachTime = Utility.CalcDistance_ReachTime(target.model.GetFootStepPos(), Utility.GetBasePos(TAG_MANAGER.Base), runSpeed);
					// Example: runner needs 1.5 s, motion delay 0.4 and hand reach 0.2 give
					// outTime 0.9, so the tag fires in 0.9 s. A 0.5 s runner gives -0.1, which is
					// not an out, and the tag acts immediately.
					float outTime = tagReachTime - (TAG_MANAGER.Info.motionInfo.DelayTime + DDefine.Tag_Hand_Reach_Time);
					TAG_MANAGER.TagOut = outTime > 0f;
					if (TAG_MANAGER.TagOut == true) {
						TAG_MANAGER.Info.Time = CurTime + outTime;
						DInvokeManager.Invoke("OnTagAction", new InvokeFunc(OnTagAction), outTime);
					}
					else {
						TAG_MANAGER.Info.Time = CurTime;
						OnTagAction();
					}
				}
			}
		}

        //이벤트 처리 - runner
        public void OnRunnerArrive(MBaseType targetBase) {
			FIELD_FORMATION_MANAGER.SetRunnerParameterBase(targetBase);
			FIELD_FORMATION_MANAGER.OnEvent(FIELD_FORMATION_EVENT.Runner_Reach_Base);
		}

		/// <summary>
		/// Forwards a runner's departure to the formation so fielders can react to the target base.
		/// </summary>
		public void OnRunnerRun(MBaseType targetBase) {
			//1루주자가 주루중이고, 다시 돌아가는 상황. run to 3B 이벤트는 발생하지 않아야한다.
			if (MBaseType.Base1 == targetBase) {
				// For a run targeting first base, the event passes only when the runner found
				// ahead of first is returning to first. Runs to other bases pass unconditionally.
				RunnerAI aheadRunner = AIFunc.GetBaseAheadRunner(MBaseType.Base1);
				if (aheadRunner == null || aheadRunner.runState != runDirection.Return1B) {
					return;
				}
			}

			FIELD_FORMATION_MANAGER.SetRunnerParameterBase(targetBase);
			FIELD_FORMATION_MANAGER.OnEvent(FIELD_FORMATION_EVENT.Runner_Start_To_Base);
		}
		//~이벤트 처리 - runner

        public void OnSteal() {
			// Steal start. The pitcher is released from the mound check and the
			// steal/hold/wild-pitch flag is raised, which later forces the pitcher into relay
			// rotations and changes the rounding rule in OnBaseTag.
			GetDPlayer(E_PLAYER_POSITION.ePP_P).SetMoundCheckException(false);
            GameController.Instance.INFO_CONTAINER.SetStealOrHoldOrWildPitch(true);
			//캐쳐에게 공을 바로 건내준다
            FIELD_FORMATION_MANAGER.ReCalcCurTime(CurTime);
			for (int i = 0; i < DefensePlayer.Length; i++) {
				DefensePlayer[i].ReCalcCurTime(CurTime);
			}

			// The clock is zeroed after timelines are re-based, and the ball is placed straight
			// into the catcher's glove without simulating the pitch.
			CurTime = 0f;
			FIELD_FORMATION_MANAGER.OnEvent(FIELD_FORMATION_EVENT.Steal_Defense);
			SetBallHavePlayer(E_PLAYER_POSITION.ePP_C);
			AttachBall(E_PLAYER_POSITION.ePP_C, BallAttachType.Glove);

			DPlayer catcher = GetDPlayer(BallHavePlayer);
			if (null != catcher) {
				// The catcher counts as having just finished catching at time zero, so the
				// catch-end action starts immediately and BaseDefense chooses the throw.
				catcher.CatchDelayEndTime = CurTime;
				catcher.State = DEFENSE_STATE_TYPE.CatcherCatch;
				ACT_MANAGER.CatchEndAct(catcher, CurTime, MBaseType.None);
                BaseDefense();
			}
			SetPlay(true);
		}

        /// <summary>
        /// Turns the pitch into a loose ball launched from the wild-pitch start position with the
        /// stored angles and power.
        /// </summary>
        public void OnWildPitch() {
            GameController.Instance.INFO_CONTAINER.SetStealOrHoldOrWildPitch(true);
            SetBallHavePlayer(E_PLAYER_POSITION.ePP_NONE);
            BALL_MANAGER.OnHit(GameController.Instance.INFO_CONTAINER.wildPitchStartPos);
            BALL_MANAGER.MakeHitBall(GameController.Instance.INFO_CONTAINER.wildPitchStartPos,
                                    GameController.Instance.INFO_CONTAINER.wildPitchLHDegeree,
                                    GameController.Instance.INFO_CONTAINER.wildPitchLRDegeree,
                                    GameController.Instance.INFO_CONTAINER.wildPitchPower,
                                    false);

            // With no normal runners on base, there is nothing to defend. Only the catcher's bHit
            // flag is set and no chase is scheduled.
            if (AIFunc.GetRunnerCount(RunnerCountType.normal) == 0) {
	            GetDPlayer(E_PLAYER_POSITION.ePP_C).SetParameterBool("bHit", true);
                return;
            }

            // The catcher chases the loose ball through the loose-ball-catch manager. The catch
            // fires at that manager's Time measured from the current clock.
            LOSE_BALL_CATCH_MANAGER.Setup(GetDPlayer(E_PLAYER_POSITION.ePP_C), Ball);

            float EndTime = ACT_MANAGER.CatchAct(LOSE_BALL_CATCH_MANAGER.CatchPlayer, CurTime, Ball, LOSE_BALL_CATCH_MANAGER.Info);
            LOSE_BALL_CATCH_MANAGER.CatchPlayer.State = DEFENSE_STATE_TYPE.LoseBallCatch;

            GameController.Instance.INFO_CONTAINER.SetHitBallCatchType(HITBALL_CATCH_TYPE.WildPitch);

            FIELD_FORMATION_MANAGER.OnEvent(FIELD_FORMATION_EVENT.Wild_Pitch);
            TIME_EXPECT_MANAGER.ExpectTime_Simple(GetDPlayer(E_PLAYER_POSITION.ePP_C));

            DInvokeManager.Invoke("OnWildPitchCatch", new InvokeFunc(OnWildPitchCatch), LOSE_BALL_CATCH_MANAGER.Time - CurTime);
        }

        /// <summary>
        /// Completes the wild-pitch chase. The catcher takes the ball into the glove, the step is
        /// marked finished, BaseDefense chooses the next play, and runners are told the ball is
        /// caught.
        /// </summary>
        private void OnWildPitchCatch() {
            FirstDefenseAfterCatchDone = false;

            if (null == LOSE_BALL_CATCH_MANAGER.CatchPlayer || LOSE_BALL_CATCH_MANAGER.CatchPlayer.model == null) {
                return;
            }

            LOSE_BALL_CATCH_MANAGER.CatchPlayer.StopHeadLookAt();
            SetBallHavePlayer(LOSE_BALL_CATCH_MANAGER.CatchPlayer.DefenseRole);
            AttachBall(LOSE_BALL_CATCH_MANAGER.CatchPlayer.DefenseRole, BallAttachType.Glove);
            ACT_MANAGER.HitCatchEndAct(LOSE_BALL_CATCH_MANAGER.CatchPlayer, CurTime);

            LOSE_BALL_CATCH_MANAGER.PlayDone = true;

            BaseDefense();

			//주자 움직임
			GameController.Instance.OFFENSE_MANAGER.OnCatchRunnerState(true);
        }

        /// <summary>
        /// A returnBase of 1 tilts the throw direction to (1,0,1), a returnBase of 3 tilts it to
        /// (-1,0,1), and any other value throws along (0,0,1). It launches from the catcher's
        /// throwing hand with fixed speed arguments and does nothing when the catcher, model or
        /// hand is missing.
        /// </summary>
        public void OnCatcherReturnBall(int returnBase = -1) {
            DPlayer catcher = GetDPlayer(E_PLAYER_POSITION.ePP_C);
            if (null != catcher && catcher.model != null && null != catcher.model.throwHand) {
                Vector3 ballDir = new Vector3(0f, 0f, 1f);
                if (returnBase == 1) {
                    ballDir.x = 1f;
                }
                else if (returnBase == 3) {
                    ballDir.x = -1f;
                }
                BALL_MANAGER.MakeDirectionalThrowBall(catcher.model.throwHand.transform.position, ballDir, 20f, 1.74f);
            }
        }

        /// <summary>
        /// Only the third out triggers the inning-end formation. Other strikeouts leave the defense
        /// as is.
        /// </summary>
        public void OnStrikeOut() {
			if (GameController.Instance.INFO_CONTAINER.outCount >= 3) {
				FIELD_FORMATION_MANAGER.OnEvent(FIELD_FORMATION_EVENT.Inning_End);
			} 
		}

		/// <summary>
		/// Real catch of a batted ball after the rewind. It gives the catcher the ball, reports fly
		/// catches, finishes or chains the catch motion, notifies runners and the formation, and
		/// may start an early throw.
		/// </summary>
		public void OnHitCatch() {
			if (null == HIT_CATCH_MANAGER.CatchPlayer || HIT_CATCH_MANAGER.CatchPlayer.model == null) {
				return;
			}

			HIT_CATCH_MANAGER.CatchPlayer.StopHeadLookAt();
			SetBallHavePlayer(HIT_CATCH_MANAGER.CatchPlayer.DefenseRole);
			AttachBall(HIT_CATCH_MANAGER.CatchPlayerRole, BallAttachType.Glove);

			// Ground-ball catch types need no report. Each of the four fly types sends a fly-catch
			// judge report for the catcher.
			switch (HIT_CATCH_MANAGER.CatchType) {
				case DEFENSE_HIT_CATCH_TYPE.Ground_Easy:
				case DEFENSE_HIT_CATCH_TYPE.Ground_Hard:
				case DEFENSE_HIT_CATCH_TYPE.Ground_Diving:
				case DEFENSE_HIT_CATCH_TYPE.Ground_Linedrive: {
				}
				break;

				case DEFENSE_HIT_CATCH_TYPE.Fly_Easy:
				case DEFENSE_HIT_CATCH_TYPE.Fly_Hard:
				case DEFENSE_HIT_CATCH_TYPE.Fly_Diving:
				case DEFENSE_HIT_CATCH_TYPE.Fly_Linedrive: {
					GameController.Instance.CALLBACK_MANAGER.OnJudgeReport(AI_REPORT.eAR_FLY_CATCH, HIT_CATCH_MANAGER.CatchPlayer.DefenseRole, MBaseType.None);
				}
				break;
			}

			HIT_CATCH_MANAGER.CatchPlayer.SetParameter("CatchEndType", 0);

			// Without an end motion, the normal catch-end action plays unless the inning is
			// already over.
			if (HIT_CATCH_MANAGER.IsToEndMotion == false && GameController.Instance.INFO_CONTAINER.outCount < 3) {
				ACT_MANAGER.HitCatchEndAct(HIT_CATCH_MANAGER.CatchPlayer, CurTime);
			}

			// An end-motion catch finishes the defensive sequence, so only a relay rotation throw
			// is started after the default delay.
			if (HIT_CATCH_MANAGER.IsToEndMotion == true) {
				FirstDefenseAfterCatchDone = true;
				Play_Rounding(HIT_CATCH_MANAGER.CatchPlayer, CurTime + DDefine.Default_Rounding_Start_Delay);
			}

			//주자 움직임
			GameController.Instance.OFFENSE_MANAGER.OnCatchRunnerState(true);

			if (GameController.Instance.INFO_CONTAINER.outCount >= 3) {
				FIELD_FORMATION_MANAGER.OnEvent(FIELD_FORMATION_EVENT.Inning_End);
			}
			else {
				FIELD_FORMATION_MANAGER.OnEvent(FIELD_FORMATION_EVENT.Hit_Ball_Catch);
			}

			// May start a throw before the catch delay elapses. In that case it removes the
			// pending OnHitCatchEnd.
			BaseDefenseBeforeCatchDelay();
		}
		
		/// <summary>
		/// If a throw was already set up, the catch end only marks completion, so BaseDefense does
		/// not pick a second play.
		/// </summary>
		public void OnHitCatchEnd() {
			HIT_CATCH_MANAGER.PlayDone = true;
			if (THROW_MANAGER.SetupDone == true) {
				return;
			}
			BaseDefense();
		}

		/// <summary>
		/// Preview of the catch played before the rewind. It only attaches the ball and starts the
		/// end motion, without ball ownership, reports or runner updates.
		/// </summary>
		public void OnBeforeRewindCatch() {
			AttachBall(HIT_CATCH_MANAGER.CatchPlayerRole, BallAttachType.Glove);
			HIT_CATCH_MANAGER.CatchPlayer.SetParameter("CatchEndType", 0);

			if (HIT_CATCH_MANAGER.IsToEndMotion == false) {
				ACT_MANAGER.HitCatchEndAct(HIT_CATCH_MANAGER.CatchPlayer, CurTime);
			}
		}

		public void OnCatchMoveDone() {
			FIELD_FORMATION_MANAGER.OnEvent(FIELD_FORMATION_EVENT.Hit_Ball_Catcher_Arrive_Position);
		}

		/// <summary>
		/// Releases the ball for a set-up throw, computes when and where the receiver catches it,
		/// schedules OnThrowCatch or OnThrowCatchMiss, and adjusts the throw when the receiver's
		/// catch motion needs an offset target.
		/// </summary>
		public void OnThrowBallStart() {
			if (BALL_MANAGER == null) return;
			if (THROW_MANAGER.SetupDone == false) {
				return;
			}

			bool immediateApply = true;

			//롤링일 경우, 송구 시작 시점에 도착 예정 시간에서 현재 시간을 뺀 값으로 보간을 설정한다.
			//전송구 상황일 경우 값이 계산되어 있는 상태이므로 seting하지 않는다.
			DFieldFormationBehaviour formationBehaviour;
			// Rounding throws, tosses and running catches fly at an even speed. They must arrive
			// at the receiver's ReachTime and at waist height, which is scaled by the same factor
			// of 100 used for Info.Height.
			if (THROW_MANAGER.isRounding == true || THROW_MANAGER.Info.Toss || THROW_CATCH_MANAGER.Info.RunCatch) {
				immediateApply = false;
				THROW_MANAGER.CalcDetailEvenSpeed(THROW_CATCH_MANAGER.Info.ReachTime - CurTime, 
					THROW_MANAGER.Player.ThrowHandPos, 
					THROW_MANAGER.TargetPos, 
					DDefine.Waist_Hight_Catch_Height / 100f);
			}
			else {
				// A base catch aims at the receiver's formation end position while the receiver is
				// approaching or holding the base, rather than at the default target.
				if (THROW_MANAGER.Info.OnBaseCatch) {
					formationBehaviour = FIELD_FORMATION_MANAGER.GetFormationBehaviour(THROW_CATCH_MANAGER.Player);
					if (formationBehaviour != null) {
						switch (formationBehaviour.actionType) {
							case FIELD_FORMATION_BEHAVIOUR.Approching_Base:
							case FIELD_FORMATION_BEHAVIOUR.Base_Ready_Throw:
							case FIELD_FORMATION_BEHAVIOUR.Base_Hold_Ready: {
								THROW_MANAGER.Info.TargetPos = formationBehaviour.endPos;
							} break;
						}
					}
				}
				// Outfielders are identified by role values from ePP_LF upward and passed as a
				// flag to the throw calculation.
				THROW_MANAGER.CalcDetail(THROW_CATCH_MANAGER.Info.ReachTime - CurTime, 
					THROW_MANAGER.Player.ThrowHandPos, 
					THROW_MANAGER.TargetPos, 
					THROW_MANAGER.Player.DefenseRole >= E_PLAYER_POSITION.ePP_LF
					, THROW_CATCH_MANAGER.Base);
			}          

			// Only the horizontal direction is used to aim the spline. Height comes from LH.
			Vector3 realSplineDirection = THROW_MANAGER.TargetPos - THROW_MANAGER.Player.ThrowHandPos;
			realSplineDirection.y = 0;

			//공 출발.
			BALL_MANAGER.MakeThrowBall(THROW_MANAGER.Player.ThrowHandPos,
				Vector3.Normalize(realSplineDirection),
				THROW_MANAGER.LH,
				THROW_MANAGER.SPEED * 0.145f,
				immediateApply
				);

			float armStretchLength = DDefine.ArmStretchLength;
			// The catch is timed for when the ball is one arm stretch short of the target along
			// its path, not when it reaches the target.
			float throwCatchTime = Ball.GetZPosTime(Vector3.Distance(Vector3.zero, realSplineDirection) - armStretchLength);
			DInvokeManager.Invoke("OnThrowCatch", new InvokeFunc(OnThrowCatch), throwCatchTime);

			Vector3 catchPos = Ball.GetPosition(throwCatchTime);

			// Wide throws and planned misses are never caught on the base. A miss swaps the catch
			// event for OnThrowCatchMiss at the same moment.
			THROW_CATCH_MANAGER.Info.throwWide = THROW_MANAGER.throwWide;
			if (THROW_CATCH_MANAGER.Info.throwWide == true) {
				THROW_CATCH_MANAGER.Info.OnBaseCatch = false;
			}
			if (THROW_CATCH_MANAGER.Info.catchMiss == true) {
				THROW_CATCH_MANAGER.Info.OnBaseCatch = false;

				//MISS일 경우 OnThrowCatch를 제거해준다
				DInvokeManager.RemoveInvoke("OnThrowCatch");
				DInvokeManager.Invoke("OnThrowCatchMiss", new InvokeFunc(OnThrowCatchMiss), throwCatchTime);
			}
			// Catch height is stored multiplied by 100, matching the tag height in BaseTagDefense.
			THROW_CATCH_MANAGER.Info.Height = catchPos.y * 100f;

			THROW_CATCH_MANAGER.SelectMotion();
			THROW_CATCH_MANAGER.SetupMotion();
			// The action time is absolute: the flight time plus the current clock.
			THROW_CATCH_MANAGER.SetActionTime(throwCatchTime + CurTime);
			if (THROW_CATCH_MANAGER.SetupDone == true) {
				ACT_MANAGER.ThrowCatchAct(THROW_CATCH_MANAGER.Info, catchPos);

				// Some catch motions need the ball beside the receiver. The target moves sideways
				// by XAdjust, mirrored for left-handers (0.3 becomes -0.3), and the ball is
				// relaunched.
				if (THROW_CATCH_MANAGER.Info.MotionInfo.CatchPosAdjust == true) {
					float actualXAdjust = THROW_CATCH_MANAGER.Player.isLeftHand == false ? THROW_CATCH_MANAGER.Info.MotionInfo.XAdjust :
						-1f * THROW_CATCH_MANAGER.Info.MotionInfo.XAdjust;
					Vector3 calcTarget = CalculateUtility.CalcAdjustXZPosition(
						realSplineDirection, 
						THROW_MANAGER.TargetPos, 
						actualXAdjust, 0f);
					realSplineDirection = calcTarget - THROW_MANAGER.Player.ThrowHandPos;
					realSplineDirection.y = 0f;

					// Adjust types: 1 recomputes the arc with the Y/Z offsets and re-times the
					// catch; 2 only relaunches at even speed toward the shifted target; 3 shifts
					// relative to the receiver's feet instead of the throw target.
					switch (THROW_CATCH_MANAGER.Info.MotionInfo.AdjustCalcType) {
						//z조절
						case 1: {
							THROW_MANAGER.CalcDetail(THROW_CATCH_MANAGER.Info.ReachTime - CurTime,
								THROW_MANAGER.Player.ThrowHandPos,
								calcTarget,
								THROW_MANAGER.Player.DefenseRole >= E_PLAYER_POSITION.ePP_LF, 
								THROW_CATCH_MANAGER.Base,
								THROW_CATCH_MANAGER.Info.MotionInfo.YAdjust,
								THROW_CATCH_MANAGER.Info.MotionInfo.ZAdjust);

							BALL_MANAGER.MakeThrowBall(THROW_MANAGER.Player.ThrowHandPos,
								Vector3.Normalize(realSplineDirection),
								THROW_MANAGER.LH,
								THROW_MANAGER.SPEED * 0.145f,
								immediateApply
							);

							// Here the ZAdjust offset replaces the arm-stretch length. The catch
							// is re-scheduled only if no miss is planned, because a miss already
							// owns its own event.
							throwCatchTime = Ball.GetZPosTime(Vector3.Distance(Vector3.zero, realSplineDirection) - 
								THROW_CATCH_MANAGER.Info.MotionInfo.ZAdjust);
							DInvokeManager.RemoveInvoke("OnThrowCatch");
							if (THROW_CATCH_MANAGER.Info.catchMiss == false) {
								DInvokeManager.Invoke("OnThrowCatch", new InvokeFunc(OnThrowCatch), throwCatchTime);
							}
						} break;

						//spline의 중앙 포즈를 신경쓰지 않고 spline 두개를 무조건 이어지게만 만든다.
						case 2: {
							THROW_MANAGER.CalcDetailEvenSpeed(THROW_CATCH_MANAGER.Info.ReachTime - CurTime,
								THROW_MANAGER.Player.ThrowHandPos,
								calcTarget,
								THROW_CATCH_MANAGER.Info.MotionInfo.YAdjust);
							BALL_MANAGER.MakeThrowBall(THROW_MANAGER.Player.ThrowHandPos,
								Vector3.Normalize(realSplineDirection),
								THROW_MANAGER.LH,
								THROW_MANAGER.SPEED * 0.145f,
								immediateApply
							);
						} break;

						//처음 catch때와 동일하게 1개의 spline으로 바닥으로 내려오는 RUN CATCH
						case 3: {
							// The sideways shift is applied from the receiver's foot position, so
							// the running catch lands beside the player rather than beside the
							// base.
							float footAdjust = THROW_CATCH_MANAGER.Player.isLeftHand == false ? THROW_CATCH_MANAGER.Info.MotionInfo.XAdjust :
								-1f * THROW_CATCH_MANAGER.Info.MotionInfo.XAdjust;
							calcTarget = CalculateUtility.CalcAdjustXZPosition(
								realSplineDirection, 
								THROW_CATCH_MANAGER.Player.FootStepPos, 
								footAdjust, 0f);
							realSplineDirection = calcTarget - THROW_MANAGER.Player.ThrowHandPos;
							realSplineDirection.y = 0f;
							THROW_MANAGER.CalcDetailEvenSpeed(THROW_CATCH_MANAGER.Info.ReachTime - CurTime,
								THROW_MANAGER.Player.ThrowHandPos,
								calcTarget,
								THROW_CATCH_MANAGER.Info.MotionInfo.YAdjust);
							BALL_MANAGER.MakeThrowBall(THROW_MANAGER.Player.ThrowHandPos,
								Vector3.Normalize(realSplineDirection),
								THROW_MANAGER.LH,
								THROW_MANAGER.SPEED * 0.145f,
								immediateApply
							);
						} break;
					}
				}
			}

			// Once the ball is in the air, nobody holds it and runners start their reach motion
			// toward the receiving base.
			THROW_MANAGER.PlayDone = true;
			SetBallHavePlayer(E_PLAYER_POSITION.ePP_NONE);
			AIFunc.SetRunnerReachMotion(THROW_CATCH_MANAGER.Base);
			FIELD_FORMATION_MANAGER.OnEvent(FIELD_FORMATION_EVENT.Throw_Ball_Start);

			//전송구 이전에 송구 후 상태를 실행시키기 위하여, 1초 지연 후 해당 이벤트가 실행되도록 수정
			//송구 완료 직후, 포즈 관련 이벤트가 발생되도록 지연. 
			DInvokeManager.Invoke("OnAfterThrow", new InvokeFunc(OnAfterThrow), 1f);

			GameController.Instance.CALLBACK_MANAGER.OnSetCamTarget(Ball.gameObject);
		}

		/// <summary>
		/// Receiver catches a thrown ball. It reports base catches, decides whether the play is
		/// locked out, plays the catch end, then either starts a rounding throw or calls
		/// BaseDefense with the arrival base.
		/// </summary>
		public void OnThrowCatch() {
			FirstDefenseAfterCatchDone = true;
			if (null == THROW_CATCH_MANAGER.Player) {
				THROW_CATCH_MANAGER.PlayDone = true;
				return;
			}

			SetBallHavePlayer(THROW_CATCH_MANAGER.Player.DefenseRole);
			AttachBall(BallHavePlayer, THROW_CATCH_MANAGER.AttachType);

			if (THROW_CATCH_MANAGER.Info.OnBaseCatch == true) {
				switch (THROW_CATCH_MANAGER.Base) {
					case MBaseType.Base1:
					case MBaseType.Base2:
					case MBaseType.Base3:
					case MBaseType.BaseH: {
						GameController.Instance.CALLBACK_MANAGER.OnJudgeReport(
							AI_REPORT.eAR_DEFENDER_BASE_CATCH,
							THROW_CATCH_MANAGER.Player.DefenseRole,
							THROW_CATCH_MANAGER.Base);
					} break;
				}
			}

			// Lockout means nothing more to defend: no live runners including the batter, or a
			// single one who is forced toward this base and has neither scored nor been put out.
			bool bIsBaseLockOut = false;
			bool bIgnoreRounding = false;
			if (AIFunc.GetRunnerCount(RunnerCountType.alive_include_batter) == 0) {
				bIsBaseLockOut = true;
			}
			else if (AIFunc.GetRunnerCount(RunnerCountType.alive_include_batter) == 1) {
				//안주거나 아웃된 상황.
				RunnerAI aheadRunner = GameController.Instance.OFFENSE_MANAGER.GetRunnerAIAheadToBase(THROW_CATCH_MANAGER.Base);
				if (aheadRunner != null && aheadRunner.isOut == false && aheadRunner.isScore == false && aheadRunner.isForce == true) {
					bIsBaseLockOut = true;
				}
			}

			THROW_CATCH_MANAGER.PlayDone = true;

			THROW_CATCH_MANAGER.Player.SetParameter("CatchEndType", 0);
			// The third out forces lockout, skips rounding and switches to the inning-end
			// formation.
			if (GameController.Instance.INFO_CONTAINER.outCount >= 3) {
				bIsBaseLockOut = true;
				bIgnoreRounding = true;
				FIELD_FORMATION_MANAGER.OnEvent(FIELD_FORMATION_EVENT.Inning_End);
			}
			else if (bIsBaseLockOut == false && THROW_CATCH_MANAGER.Info.MotionInfo != null) {
				// A delayed-original catch motion keeps its end pose for two seconds, using
				// CatchEndType 1 instead of 0.
				if (THROW_CATCH_MANAGER.Info.MotionInfo.OriginalDelayMotion == false) {
					ACT_MANAGER.CatchEndAct(THROW_CATCH_MANAGER.Player, CurTime, THROW_CATCH_MANAGER.Base);
				}
                else {
                    THROW_CATCH_MANAGER.Player.EndMotionTime = CurTime + 2f;
                    THROW_CATCH_MANAGER.Player.SetParameter("CatchEndType", 1);
                    ACT_MANAGER.CatchEndAct(THROW_CATCH_MANAGER.Player, CurTime, THROW_CATCH_MANAGER.Base);
                }
			}
			// The lockout result is written to the animator and read back, so the decision below
			// follows the parameter.
			THROW_CATCH_MANAGER.Player.SetParameterBool("ThrowCatchToEndMotion", bIsBaseLockOut);
			if (THROW_CATCH_MANAGER.Player.GetParameterBool("ThrowCatchToEndMotion") == true) {
				if (bIgnoreRounding == false && AIFunc.IsRunnerOut(E_PLAYER_POSITION.ePP_BATTER) == true) {
					if (AIFunc.IsRunnerTurnEnd() == true) {
						// When the play could end and the user has reserved a base, one extra
						// throw is granted once instead of rounding. Without that, a rounding
						// throw starts and the method returns.
						if (EndSituationOneMoreThrow == false && USER_CONTROL_MANAGER.ReservedBase != MBaseType.None) {
							EndSituationOneMoreThrow = true;
						}
						else {
							Play_Rounding(THROW_CATCH_MANAGER.Player, CurTime + DDefine.Default_Rounding_Start_Delay);
							return;
						}
					}
				}
			}

			// The receiving base is passed as the arrival base so best-defense selection can
			// account for where the ball now is.
			BaseDefense(MBaseType.None, THROW_CATCH_MANAGER.Base);
		}

		/// <summary>
		/// A missed throw becomes a loose ball for the intended receiver. Only the loose-ball setup
		/// and formation event happen here.
		/// </summary>
		public void OnThrowCatchMiss() {
			SetBallHavePlayer(E_PLAYER_POSITION.ePP_NONE);
			THROW_CATCH_MANAGER.PlayDone = true;
			LOSE_BALL_CATCH_MANAGER.Setup(THROW_CATCH_MANAGER.Player, Ball);
			FIELD_FORMATION_MANAGER.OnEvent(FIELD_FORMATION_EVENT.Throw_Ball_Catch_Miss);
		}

		/// <summary>
		/// A fielder carrying the ball reaches the base. It reports the base catch and hands the
		/// decision to BaseDefense. The third out also switches the formation.
		/// </summary>
		public void OnBaseReach() {
			FirstDefenseAfterCatchDone = true;
			switch (RUN_TO_BASE_MANAGER.Base) {
				case MBaseType.Base1:
				case MBaseType.Base2:
				case MBaseType.Base3:
				case MBaseType.BaseH: {
					GameController.Instance.CALLBACK_MANAGER.OnJudgeReport(
						AI_REPORT.eAR_DEFENDER_BASE_CATCH,
						RUN_TO_BASE_MANAGER.Player.DefenseRole,
						RUN_TO_BASE_MANAGER.Base);
					} break;
				}

			RUN_TO_BASE_MANAGER.Player.State = DEFENSE_STATE_TYPE.HaveBall;
			RUN_TO_BASE_MANAGER.PlayDone = true;
			BaseDefense(MBaseType.None, RUN_TO_BASE_MANAGER.Base);

			if (GameController.Instance.INFO_CONTAINER.outCount >= 3) {
				FIELD_FORMATION_MANAGER.OnEvent(FIELD_FORMATION_EVENT.Inning_End);
			}
		}

		/// <summary>
		/// Plays the tag motion. The tag lands after the motion delay, when OnBaseTag reports it.
		/// </summary>
		public void OnTagAction() {
			ACT_MANAGER.TagAct(TAG_MANAGER.Info);
			TAG_MANAGER.PlayDone = true;
			DInvokeManager.Invoke("OnBaseTag", new InvokeFunc(OnBaseTag), TAG_MANAGER.Info.motionInfo.DelayTime);
		}

		/// <summary>
		/// Only the controlling client sends the tag message and judge report. Others return
		/// immediately.
		/// </summary>
		public void OnBaseTag() {
			if (IsMyClientControl() == false) {
				return;
			}

			//태그 액션 처리.
			GameController.Instance.CALLBACK_MANAGER.OnSend_N_MATCH_TAG(TAG_MANAGER.Info, BASE_TAG_TYPE.Base_Tag_Action);

			switch (TAG_MANAGER.Base) {
				case MBaseType.Base1:
				case MBaseType.Base2:
				case MBaseType.Base3:
				case MBaseType.BaseH: {
					GameController.Instance.CALLBACK_MANAGER.OnJudgeReport(
						AI_REPORT.eAR_DEFENDER_BASE_TAG,
						TAG_MANAGER.TargetRunner.playerRole,
						TAG_MANAGER.Base);
					} break;
				}

			// On fewer than three outs the holder gets the ball back for BaseDefense. A rounding
			// throw follows if no runner is alive. During a steal, hold or wild pitch the batter
			// is not counted.
			if (GameController.Instance.INFO_CONTAINER.outCount >= 3) {
				FIELD_FORMATION_MANAGER.OnEvent(FIELD_FORMATION_EVENT.Inning_End);
			} 
			else {
				DPlayer currentBallHavePlayer = GetDPlayer(BallHavePlayer);
				if (null != currentBallHavePlayer) {
					currentBallHavePlayer.State = DEFENSE_STATE_TYPE.HaveBall;
					BaseDefense();
					bool bIgnoreRounding = false;
					if (GameController.Instance.INFO_CONTAINER.StealOrHoldOrWildPitch == true) {
						if (AIFunc.GetRunnerCount(RunnerCountType.alive) == 0) {
							bIgnoreRounding = true;
						}
					}
					else {
						if (AIFunc.GetRunnerCount(RunnerCountType.alive_include_batter) == 0) {
							bIgnoreRounding = true;
						}
					}
					if (bIgnoreRounding == true) {
						Play_Rounding(currentBallHavePlayer, CurTime + DDefine.Default_Rounding_Start_Delay);
					}
				}
			}
		}

		/// <summary>
		/// Moves fielders to the home-run formation from the constants table. It then resets every
		/// player from pitcher through right fielder and sends each to Idle.
		/// </summary>
		public void OnHomeRun() {
			SetFormationShift((int)AIDefenseConstTBL.GetData(AIDefenseConstantsType.HomeRun_Formation_ID), true);

			// Iterates enum values from ePP_P to ePP_RF. GetDPlayer returns null for empty or
			// unmapped slots, which are skipped.
			for (E_PLAYER_POSITION i = E_PLAYER_POSITION.ePP_P; i <= E_PLAYER_POSITION.ePP_RF; i++) {
				DPlayer player = GetDPlayer(i);
				if (player != null) {
					player.Reset();
					player.SetTrigger("Idle");
				}
			}
		}

		public void OnRunnerOut(bool bIsOut) {
		}

		/// <summary>
		/// The user-control manager decides whether the pressed base is accepted. Only then is it
		/// passed to BaseDefense as the user's choice.
		/// </summary>
		public void OnBaseButton(MBaseType Base) {
			if (USER_CONTROL_MANAGER.OnBaseButton(Base)) {
				BaseDefense(Base);
			}
		}
		
		// 홀드 함수
		public void OnHold_Event() {
			GetDPlayer(E_PLAYER_POSITION.ePP_P).SetMoundCheckException(false);
			GameController.Instance.INFO_CONTAINER.SetStealOrHoldOrWildPitch(true);
			CurTime = 0f;
			SetBallHavePlayer(E_PLAYER_POSITION.ePP_P);
			GetDPlayer(BallHavePlayer).State = DEFENSE_STATE_TYPE.PitcherHold;
			FIELD_FORMATION_MANAGER.OnEvent(FIELD_FORMATION_EVENT.Pitcher_Hold);
			SetPlay(true);
		}

		/// <summary>
		/// Throw straight from a pitcher hold to Base. It uses the per-base estimate indexed by the
		/// base's enum value and skips the usual selection in BaseDefense.
		/// </summary>
		public void OnHold_Throw(MBaseType Base) {
			TIME_EXPECT_MANAGER.ExpectTime_Simple(GetDPlayer(BallHavePlayer));
			// TimeExpectPerBase is indexed by (int)Base, so MBaseType values double as array
			// indices here and in BaseDefense.
			DBaseDefenseTimeInfo SelectedBaseDefense = TIME_EXPECT_MANAGER.TimeExpectPerBase[(int)Base];

			// Setup takes the estimate by ref and may replace it. The calls that follow use the
			// updated entry.
			THROW_MANAGER.Setup(ref SelectedBaseDefense, CurTime, true);
			if (THROW_MANAGER.SetupDone == true) {
				SelectedBaseDefense.SetReachTime(THROW_MANAGER.Info.RealReachTime);
				SelectedBaseDefense.ReCalcBallStartTime(THROW_MANAGER.Info.BallStartTime);
				float reachTime = SelectedBaseDefense.GetReachTimeFromNow(CurTime);

				ACT_MANAGER.ThrowAct(THROW_MANAGER.Info);
                DInvokeManager.Invoke("OnThrowBallStart", new InvokeFunc(OnThrowBallStart), THROW_MANAGER.Info.BallStartTime - CurTime);
                InvokedThrowStartTIme = THROW_MANAGER.Info.BallStartTime;

				Debug.LogFormat("송구 모션 시작 시간 {0}, 송구 시작 시간 {1}, 현재 시간 {2}",
					THROW_MANAGER.Time,
					THROW_MANAGER.Info.BallStartTime,
					CurTime);

				// The receiver is prepared with fixed flags for a hold throw, and the throw plus
				// catch info are sent over the match callback.
				THROW_CATCH_MANAGER.Setup(SelectedBaseDefense, CurTime, true, false, true);
				FIELD_FORMATION_MANAGER.OnEvent(FIELD_FORMATION_EVENT.Throw_Decision);

				GameController.Instance.CALLBACK_MANAGER.OnSend_N_MATCH_DEFENDER_THROW(THROW_MANAGER.Info, THROW_CATCH_MANAGER.Info);
			}
		}

		public void OnHitExpectDone() {
			FIELD_FORMATION_MANAGER.OnEvent(FIELD_FORMATION_EVENT.Hit_Ball_Expect_Done);
		}

		public void OnAfterThrow() {
			FIELD_FORMATION_MANAGER.OnEvent(FIELD_FORMATION_EVENT.Throw_Ball_After);
		}
		
		/// <summary>
		/// Starts a tag at the chosen base. It returns false when the tag cannot be set up or this
		/// client does not control the defense, letting BaseDefense fall back to other choices.
		/// </summary>
		private bool BaseTagDefense(DBaseDefenseTimeInfo SelectedBaseDefense) {
			if (TAG_MANAGER.Setup(SelectedBaseDefense, CurTime) == false) {
				return false;
			}

			// Tag height uses the ball's current height scaled by 100.
			TAG_MANAGER.Info.Height = BALL_MANAGER.GetBallPos().y * 100f;
			TAG_MANAGER.SetDetail();
			if (IsMyClientControl() == false) {
				return false;
			}
			//태그 캐스팅 액션 처리.
			GameController.Instance.CALLBACK_MANAGER.OnSend_N_MATCH_TAG(TAG_MANAGER.Info, BASE_TAG_TYPE.Base_Tag_Cast);
			ACT_MANAGER.TagCastAct(TAG_MANAGER.Info);
			// OnReadyTag runs when the cast motion ends and decides whether the runner is tagged
			// in time.
			DInvokeManager.Invoke("OnReadyTag", new InvokeFunc(OnReadyTag), TAG_MANAGER.Info.motionInfo.MotionTime);
			AIFunc.SetRunnerReachMotion(TAG_MANAGER.Base);
			return true;
		}
		
		/// <summary>
		/// Lets a throw cancel the remaining catch delay. It acts only when the best estimate, or
		/// the user's reserved base under player control, is a throw marked CancelDelay.
		/// </summary>
		private void BaseDefenseBeforeCatchDelay() {
			TIME_EXPECT_MANAGER.ExpectTime_Simple(GetDPlayer(BallHavePlayer));
			if (IsMyClientControl() == false) {
				return;
			}

			//선수 홀드중이면 통과.
			if (Utility.IsEnableTurnEnd() == true) {
				if (FirstDefenseAfterCatchDone == true) {
					return;
				}
			}

			if (GameController.Instance.INFO_CONTAINER.outCount >= 3) {
				return;
			}

			if (THROW_MANAGER.SetupDone == true) {
				if (THROW_MANAGER.PlayDone == false) {
					return;
				}
			}

			if (RUN_TO_BASE_MANAGER.SetupDone == true) {
				if (RUN_TO_BASE_MANAGER.PlayDone == false) {
					return;
				}
			}

			// An in-progress rounding owns the next throw, so no other throw is started early.
			if (THROW_CATCH_MANAGER.Info.isRounding == true) {
				return;
			}

			// Under player control the AI choice is discarded. Only a base the user reserved
			// earlier can trigger the early throw.
			DBaseDefenseTimeInfo SelectedBaseDefense = TIME_EXPECT_MANAGER.SelectBestDefense_Situation(IsPlayerControl());
			if (IsPlayerControl()) {
				SelectedBaseDefense = null;
				if (USER_CONTROL_MANAGER.ReservedBase != MBaseType.None) {
					SelectedBaseDefense = TIME_EXPECT_MANAGER.TimeExpectPerBase[(int)USER_CONTROL_MANAGER.ReservedBase];
				}
			}

			if (SelectedBaseDefense != null) {
				if (SelectedBaseDefense.Type == DEFENSE_STATE_TYPE.Throw) {
					// The reservation is consumed and the hit catch marked finished. Removing the
					// OnHitCatchEnd invoke stops BaseDefense from running a second time after this
					// throw.
					if (SelectedBaseDefense.CancelDelay == true) {
						USER_CONTROL_MANAGER.ReservedBase = MBaseType.None;
						HIT_CATCH_MANAGER.PlayDone = true;
						DInvokeManager.RemoveInvoke("OnHitCatchEnd");
						Play_Throw(SelectedBaseDefense);
					}
				}
			}
		}

		/// <summary>
		/// Chooses the holder's next play. UserControl is a base picked by the user, and arriveBase
		/// is where the ball just arrived. Gates run in order: end situation, three outs, pending
		/// throw or run, rounding, extra user throw, then AI or user selection.
		/// </summary>
		private void BaseDefense(MBaseType UserControl = MBaseType.None, MBaseType arriveBase = MBaseType.None) {
			// Estimates are refreshed from the current holder before any gate, even on clients
			// that do not control the defense.
			TIME_EXPECT_MANAGER.ExpectTime_Simple(GetDPlayer(BallHavePlayer));

			if (IsMyClientControl() == false) {
				return;
			}

			//종료 상황 송구일 경우
			//주자 아웃이거나, 공 타자가 갖고 있으면, 선수 홀드중이면 통과.
			if (Utility.IsEnableTurnEnd() == true) {
				if (FirstDefenseAfterCatchDone == true) {
					if (EndSituationOneMoreThrow == false) {
						if (UserControl != MBaseType.None) {
							EndSituationOneMoreThrow = true;
						}
						else {
							return;
						}
					}
				}
			}

			if (GameController.Instance.INFO_CONTAINER.outCount >= 3) {
				return;
			}

			// A throw or run that has not finished owns the ball, so nothing new is started.
			if (THROW_MANAGER.SetupDone == true) {
				if (THROW_MANAGER.PlayDone == false) {
				   return;
				}
			}

			if (RUN_TO_BASE_MANAGER.SetupDone == true) {
				if (RUN_TO_BASE_MANAGER.PlayDone == false) {
					return;
				}
			}

			//롤링일 경우, 우선 예정되어 있는 statement를 취소하고, 릴리즈 시점에 깼을 시 이전에 예약된 송구가 작동하도록 한다.
			if (THROW_CATCH_MANAGER.Info.isRounding == true) {
                // A pending rounding blocks other plays. The exception is the granted extra throw
                // while the rounding ball has not left the hand yet: the release is cancelled and
                // the user's throw replaces it.
                bool bAlreadyThrow = true;
				if (EndSituationOneMoreThrow == true && UserControl != MBaseType.None) {
					if (DInvokeManager.IsInvoking("OnThrowBallStart") == true) {
						Cancel_Rounding();
						bAlreadyThrow = false;
					}
				}
				if (bAlreadyThrow == true) {
					return;
				}
			}

			// For the extra throw, a reserved base wins over the passed one and is consumed. Only
			// a throw-type estimate is played, and the method returns whether or not one was
			// played.
			if (EndSituationOneMoreThrow == true) {
				if (UserControl != MBaseType.None || USER_CONTROL_MANAGER.ReservedBase != MBaseType.None) {
					if (USER_CONTROL_MANAGER.ReservedBase != MBaseType.None) {
						UserControl = USER_CONTROL_MANAGER.ReservedBase;
						USER_CONTROL_MANAGER.ReservedBase = MBaseType.None;
					}

					DBaseDefenseTimeInfo SelectedBaseDefense = TIME_EXPECT_MANAGER.GetExpectDefense(UserControl);
					if (SelectedBaseDefense != null) {
						if (SelectedBaseDefense.Type == DEFENSE_STATE_TYPE.Throw) {
							Play_Throw(SelectedBaseDefense);
						}
					}

					return;
				}
			}

			// An AI-chosen tag is tried first. If it cannot start, the choice is cleared and
			// selection continues.
			DBaseDefenseTimeInfo selectedBaseDefense = TIME_EXPECT_MANAGER.SelectBestDefense_Situation(IsPlayerControl(), arriveBase);
			if (selectedBaseDefense != null) {
				if (selectedBaseDefense.Type == DEFENSE_STATE_TYPE.Tag) {
					if (BaseTagDefense(selectedBaseDefense) == true) {
						return;
					}
					selectedBaseDefense = null;
				}
			}

			// Under player control, AI choices are dropped. The user's pressed or reserved base is
			// used, and with none the holder just keeps the ball and waits.
			if (IsPlayerControl()) {
				selectedBaseDefense = null;
				if (UserControl == MBaseType.None && USER_CONTROL_MANAGER.ReservedBase != MBaseType.None) {
					UserControl = USER_CONTROL_MANAGER.ReservedBase;
					USER_CONTROL_MANAGER.ReservedBase = MBaseType.None;
				}

				if (UserControl == MBaseType.None) {
					GetDPlayer(BallHavePlayer).State = DEFENSE_STATE_TYPE.HaveBall;
					return;
				}
			}

			// An infielder holding the ball ignores a relay request. Otherwise the estimate for
			// the chosen base replaces any earlier pick.
			if (UserControl != MBaseType.None) {
				if (Utility.IsInFielder(BallHavePlayer) == true) {
					if (UserControl == MBaseType.Relay) {
						return;
					}
				}
				selectedBaseDefense = TIME_EXPECT_MANAGER.TimeExpectPerBase[(int)UserControl];
				if (TAG_MANAGER.SetupDone == true) {
					if (TAG_MANAGER.PlayDone == false) {
						// A tag already running at the chosen base continues. A tag at another
						// base is cancelled with bControl true, so CancelTag does not re-enter
						// BaseDefense.
						if (TAG_MANAGER.Base == UserControl) {
							return;
						}
						CancelTag(true);
					}
				}
			}

			// Throws and relay throws go through Play_Throw. Runs schedule OnBaseReach at the
			// estimated reach time. A Tag chosen here starts nothing.
			if (selectedBaseDefense != null) {
				switch (selectedBaseDefense.Type) {
					case DEFENSE_STATE_TYPE.Throw:
					case DEFENSE_STATE_TYPE.ThrowToRelay: {
						Play_Throw(selectedBaseDefense);
					}
					break;

					case DEFENSE_STATE_TYPE.RunToBase: {
						RUN_TO_BASE_MANAGER.Setup(selectedBaseDefense, CurTime);
						ACT_MANAGER.RunToBaseAct(RUN_TO_BASE_MANAGER.Info);
						DInvokeManager.Invoke("OnBaseReach", new InvokeFunc(OnBaseReach), selectedBaseDefense.GetReachTime(CurTime) - CurTime);
						FIELD_FORMATION_MANAGER.OnEvent(FIELD_FORMATION_EVENT.Defender_Run_To_Base);

						if (RUN_TO_BASE_MANAGER.SetupDone == true) {
							GameController.Instance.CALLBACK_MANAGER.OnSend_N_MATCH_DEFENDER_RUN_TO_BASE(RUN_TO_BASE_MANAGER.Info);
						}
					}
					break;
					case DEFENSE_STATE_TYPE.Tag:
						break;
				}
			}
			else {
				// With no play chosen, the holder keeps the ball and the catch-idle wait is armed.
				// DUpdate calls BaseDefense again when that wait reports done.
				GetDPlayer(BallHavePlayer).State = DEFENSE_STATE_TYPE.HaveBall;
				CATCH_IDLE_MANAGER.Setup(GetDPlayer(BallHavePlayer));
			}
		}

		/// <summary>
		/// Sets up and schedules a throw for the chosen estimate, then prepares the receiver and
		/// sends both infos over the match callback.
		/// </summary>
		private void Play_Throw(DBaseDefenseTimeInfo SelectedBaseDefense) {
			bool bIsOutOfBase = false;
			// The flag is true for any base whose enum value is at or below BaseH and is passed to
			// both throw and catch setup.
			if (SelectedBaseDefense.Base <= MBaseType.BaseH) {
				bIsOutOfBase = true;
			}

			// Setup may replace the estimate through ref. Its reach and ball-start times are then
			// overwritten with the throw's real values before scheduling.
			THROW_MANAGER.Setup(ref SelectedBaseDefense, CurTime, bIsOutOfBase);
			if (THROW_MANAGER.SetupDone == true) {
				SelectedBaseDefense.SetReachTime(THROW_MANAGER.Info.RealReachTime);
				SelectedBaseDefense.ReCalcBallStartTime(THROW_MANAGER.Info.BallStartTime);
				float reachTime = SelectedBaseDefense.GetReachTime(CurTime) - CurTime;

				ACT_MANAGER.ThrowAct(THROW_MANAGER.Info);
                InvokedThrowStartTIme = THROW_MANAGER.Info.BallStartTime;
                DInvokeManager.Invoke("OnThrowBallStart", new InvokeFunc(OnThrowBallStart), THROW_MANAGER.Info.BallStartTime - CurTime);

				// Same lockout test as in OnThrowCatch, except a single remaining runner counts
				// even when not forced.
				bool isOutOfBaseThrow = false;
				if (AIFunc.GetRunnerCount(RunnerCountType.alive_include_batter) == 0) {
					isOutOfBaseThrow = true;
				}
				else if (AIFunc.GetRunnerCount(RunnerCountType.alive_include_batter) == 1) {
					//안주거나 아웃된 상황.
					RunnerAI aheadRunner = GameController.Instance.OFFENSE_MANAGER.GetRunnerAIAheadToBase(SelectedBaseDefense.Base);
					if (aheadRunner != null && aheadRunner.isOut == false && aheadRunner.isScore == false) {
						isOutOfBaseThrow = true;
					}
				}
				THROW_CATCH_MANAGER.Setup(SelectedBaseDefense, CurTime,
					bIsOutOfBase,
					SelectedBaseDefense.ThrowWide,
					isOutOfBaseThrow);

				FIELD_FORMATION_MANAGER.OnEvent(FIELD_FORMATION_EVENT.Throw_Decision);
				GameController.Instance.CALLBACK_MANAGER.OnSend_N_MATCH_DEFENDER_THROW(THROW_MANAGER.Info, THROW_CATCH_MANAGER.Info);
			}
		}

		/// <summary>
		/// Cancels the pending ball release on the controlling client. The thrower's motion is left
		/// as is.
		/// </summary>
		private void Cancel_Rounding() {
			if (IsMyClientControl() == false) {
				return;
			}
			DInvokeManager.RemoveInvoke("OnThrowBallStart");
		}

		/// <summary>
		/// Starts a relay rotation throw from roundingPlayer to a nearby teammate chosen by role.
		/// Candidates closer than 10 m are skipped. StartTime is absolute.
		/// </summary>
		private void Play_Rounding(DPlayer roundingPlayer, float StartTime) {
			if (IsMyClientControl() == false) {
				return;
			}
			if (GameController.Instance.INFO_CONTAINER.outCount >= 3) { return; }

            if (null == roundingPlayer) {
                return;
            }
			
			// A start time already stored on the player overrides the passed one.
			if (roundingPlayer.roundingStartTime > 0f) {
				StartTime = roundingPlayer.roundingStartTime;
			}

			//중계수비 로테이션. 전송구 상황일 경우 던진 선수, 공 받을 선수도 빼준다.
			bool bRunCatch = (THROW_CATCH_MANAGER.SetupDone == true 
				&& THROW_CATCH_MANAGER.PlayDone == true
				&& THROW_CATCH_MANAGER.Info.isRounding == true
				);

			// Two candidates per role. When the last completed throw-catch was itself a rounding,
			// the first choice becomes the pitcher, except for a pitcher thrower, who then gets
			// none.
			E_PLAYER_POSITION rolePos1 = E_PLAYER_POSITION.ePP_NONE;
			E_PLAYER_POSITION rolePos2 = E_PLAYER_POSITION.ePP_NONE;

			switch (roundingPlayer.DefenseRole) {
				case E_PLAYER_POSITION.ePP_1B: {
					if (bRunCatch == true) {
						rolePos1 = E_PLAYER_POSITION.ePP_P; 
					}
					else {
						rolePos1 = E_PLAYER_POSITION.ePP_2B; 
					}
					rolePos2 = E_PLAYER_POSITION.ePP_SS;
				} break;

				case E_PLAYER_POSITION.ePP_P: {
					if (bRunCatch == true) {
						rolePos1 = E_PLAYER_POSITION.ePP_NONE;
					}
					else {
						rolePos1 = E_PLAYER_POSITION.ePP_2B;
					}
					rolePos2 = E_PLAYER_POSITION.ePP_SS;
				} break;

				case E_PLAYER_POSITION.ePP_2B: {
					if (bRunCatch == true) {
						rolePos1 = E_PLAYER_POSITION.ePP_P;
					}
					else {
						rolePos1 = E_PLAYER_POSITION.ePP_SS;
					}
					rolePos2 = E_PLAYER_POSITION.ePP_3B;
				} break;

				case E_PLAYER_POSITION.ePP_3B: {
					if (bRunCatch == true) {
						rolePos1 = E_PLAYER_POSITION.ePP_P;
					}
					else {
						rolePos1 = E_PLAYER_POSITION.ePP_SS;
					}
					rolePos2 = E_PLAYER_POSITION.ePP_2B;
				} break;

				case E_PLAYER_POSITION.ePP_SS: {
					if (bRunCatch == true) {
						rolePos1 = E_PLAYER_POSITION.ePP_P;
					}
					else {
						rolePos1 = E_PLAYER_POSITION.ePP_3B;
					}
					rolePos2 = E_PLAYER_POSITION.ePP_2B;
				} break;

				case E_PLAYER_POSITION.ePP_C: {
					rolePos1 = E_PLAYER_POSITION.ePP_P;
					rolePos2 = E_PLAYER_POSITION.ePP_3B;
				} break;

				// Outfielders rotate first to whichever of shortstop or second baseman stands
				// nearer.
				case E_PLAYER_POSITION.ePP_LF:
				case E_PLAYER_POSITION.ePP_CF:
				case E_PLAYER_POSITION.ePP_RF: {
					DPlayer curShortStop = GetDPlayer(E_PLAYER_POSITION.ePP_SS);
					DPlayer curSecondBase = GetDPlayer(E_PLAYER_POSITION.ePP_2B);
					if (Vector3.Distance(roundingPlayer.FootStepPos,curShortStop.FootStepPos) <
						Vector3.Distance(roundingPlayer.FootStepPos, curSecondBase.FootStepPos)) {
						rolePos1 = E_PLAYER_POSITION.ePP_SS;
						rolePos2 = E_PLAYER_POSITION.ePP_2B;
					}
					else {
						rolePos1 = E_PLAYER_POSITION.ePP_2B;
						rolePos2 = E_PLAYER_POSITION.ePP_SS;
					}
				} break;

			}

			// During a steal, hold or wild pitch the pitcher is the first choice. If the pitcher
			// is the one rounding, that equals the thrower and no rotation starts.
			if (GameController.Instance.INFO_CONTAINER.StealOrHoldOrWildPitch == true) {
				rolePos1 = E_PLAYER_POSITION.ePP_P;
			}

			if (rolePos1 == roundingPlayer.DefenseRole) {
				return;
			}

			if (rolePos1 == E_PLAYER_POSITION.ePP_NONE) {
				return;
			}

			// Fallback: if the first candidate is within 10 m, the second is tried. If that one is
			// also within 10 m, or is the thrower or unset, no throw happens. Example: a shortstop
			// rounds, the third baseman stands 8 m away, so the second baseman is tried.
			DPlayer nextPlayer = GetDPlayer(rolePos1);
			//중계수비로테이션 거리가 10미터 이하인 경우
			if (Vector3.Distance(nextPlayer.FootStepPos, roundingPlayer.FootStepPos) < 10f) {
				nextPlayer = null;

				if (rolePos2 != roundingPlayer.DefenseRole && rolePos2 != E_PLAYER_POSITION.ePP_NONE) {
					nextPlayer = GetDPlayer(rolePos2);
					//중계수비로테이션 거리가 10미터 이하인 경우
					if (Vector3.Distance(nextPlayer.FootStepPos, roundingPlayer.FootStepPos) < 10f) {
						nextPlayer = null;
					}
				}
			}

			if (null == nextPlayer) {
				return;
			}

			//옆으로 빠지는 형태의 전송구 시간보정 추가.
			//송구 선수가 조금이라도 옆으로 튀는 캐치를 할 경우, 이전 위치에서 송구가 나가도록 처리한다. 2023.09.21
			if (bRunCatch == true) {
				// After a rounding catch, a receiver whose direction toward the next player reads
				// as Back starts the throw 0.3 s later.
				float outAngle;
				DEFENSE_DIRECTION catchDir = DPlayerFunc.CalcDirection_Narrow_Side(
					roundingPlayer.transform.forward, roundingPlayer.isLeftHand,
					(nextPlayer.FootStepPos - roundingPlayer.FootStepPos), out outAngle);
				if (catchDir == DEFENSE_DIRECTION.Back) {
					StartTime += 0.3f;
				}
			}

			// The throw is scheduled against the absolute ball-start time. The receiver is set up
			// from the same release time so the two stay in step.
			THROW_MANAGER.Setup_Rounding(roundingPlayer, nextPlayer, StartTime, bRunCatch);
			ACT_MANAGER.ThrowAct(THROW_MANAGER.Info);
            InvokedThrowStartTIme = THROW_MANAGER.Info.BallStartTime;
            DInvokeManager.Invoke("OnThrowBallStart", new InvokeFunc(OnThrowBallStart), THROW_MANAGER.Info.BallStartTime - CurTime);

			THROW_CATCH_MANAGER.Setup_Rounding(nextPlayer, roundingPlayer, InvokedThrowStartTIme);
			ACT_MANAGER.RoundingReadyAct(THROW_MANAGER.Time, nextPlayer, roundingPlayer);
			// Both players' reserved formation moves are dropped so the formation does not pull
			// them away mid-throw.
			FIELD_FORMATION_MANAGER.RemoveReserveFormationBehaviour(roundingPlayer, CurTime);
			FIELD_FORMATION_MANAGER.RemoveReserveFormationBehaviour(nextPlayer, CurTime);
		}

		/// <summary>
		/// Cancels a cast tag. With bControl false, BaseDefense then picks a new play; true is used
		/// when the caller is already choosing one.
		/// </summary>
		public void CancelTag(bool bControl = false) {
			// The pending tag action is removed before the control check, so it is cleared on
			// every client.
			DInvokeManager.RemoveInvoke("OnTagAction");
			if (IsMyClientControl() == false) {
				return;
			}

			GameController.Instance.CALLBACK_MANAGER.OnSend_N_MATCH_TAG(TAG_MANAGER.Info, BASE_TAG_TYPE.Base_Tag_Cancel);

			TAG_MANAGER.PlayDone = true;
			DPlayer retoretaTagPlayer = GetDPlayer(BallHavePlayer);
			// The cancel motion, CatchEndType 3, is played only when the ball holder is the
			// tagging player.
			if (retoretaTagPlayer != null && retoretaTagPlayer == TAG_MANAGER.Player) {
				retoretaTagPlayer.State = DEFENSE_STATE_TYPE.HaveBall;
				retoretaTagPlayer.CatchDelayEndTime = CurTime;
				retoretaTagPlayer.SetParameter("CatchEndType", 3);
				ACT_MANAGER.CatchEndAct(retoretaTagPlayer, CurTime, MBaseType.None);
			}

			//전송구 상황일 경우, 
			if (bControl == false) {
				BaseDefense();
			}
		}

        /// <summary>
        /// Applies a formation group for the current stadium. If the lookup finds nothing, the
        /// current formation is kept untouched.
        /// </summary>
        public void SetFormationShift(int formationGroupTID, bool bHomerunFormation = false) {
            int stadiumTID = Utility.GetStadiumTID();
            FormationData data = DefenseFormationTBL.GetFormationData_ByGroupTID(stadiumTID, formationGroupTID);
            
            if (data == null) {
                return;
            }

			// The runners on first and third are passed along, and the formation manager is reset
			// before the shift.
			CurrentFormationID = formationGroupTID;
			
			RunnerAI roleRunner1 = GameController.Instance.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_1B);
            RunnerAI roleRunner3 = GameController.Instance.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_3B);
			FIELD_FORMATION_MANAGER.Reset();
            FIELD_FORMATION_MANAGER.OnFormationShift(data, bHomerunFormation, roleRunner1, roleRunner3);
        }

		/// <summary>
		/// Schedules the catcher's catch trigger so the motion ends as the pitch arrives.
		/// Utility.GetBallSpeed() is used as a time here: 0.6 minus a 0.25 motion time waits 0.35
		/// s.
		/// </summary>
		public void OnCatcherCatchSetup() {
			DPlayer catcher = GetDPlayer(E_PLAYER_POSITION.ePP_C);
			if (null != catcher) {
				int catcherCatchDetailType = catcher.GetParameter(E_PARAMETER_DEFENDER.CatcherCatchDetailType.ToString());
				float motionTime = AIFunc.GetCatcherCatchMotionTime(catcherCatchDetailType);

				float catchWaitTime = Utility.GetBallSpeed() - motionTime;
				DInvokeManager.Invoke("OnCatcherCatch", new InvokeFunc(OnCatcherCatch), catchWaitTime);
			}
		}

		/// <summary>
		/// After the catch trigger, framing runs at normal speed from 0.2 s. At 1.25 s the end
		/// motion is sped up tenfold.
		/// </summary>
		public void OnCatcherCatch() {
			DPlayer catcher = GetDPlayer(E_PLAYER_POSITION.ePP_C);
			if (null != catcher) {
				catcher.SetTrigger("CatcherCatchTrigger");
				DInvokeManager.Invoke("CatcherCatchFramingStart", new InvokeFunc(CatcherCatchFramingStart), 0.2f);
				DInvokeManager.Invoke("CatcherCatchFramingEnd", new InvokeFunc(CatcherCatchFramingEnd), 1.25f);
			}
		}

		public void CatcherCatchFramingStart() {
			DPlayer catcher = GetDPlayer(E_PLAYER_POSITION.ePP_C);
			if (null != catcher) {
				catcher.SetParameterFloat("CatcherCatchEndMotionSpeed", 1f);
			}
		}

		public void CatcherCatchFramingEnd() {
			DPlayer catcher = GetDPlayer(E_PLAYER_POSITION.ePP_C);
			if (null != catcher) {
				catcher.SetParameterFloat("CatcherCatchEndMotionSpeed", 10f);
			}
		}

		//####################################################################################//
		//Alias.
		//####################################################################################//
		public BallPhysics Ball {
			// Null when no ball manager exists, so callers such as BallPos must check it.
			get {
				if (BALL_MANAGER == null) return null;
				return BALL_MANAGER.ballPhysics;
			}
		}

		/// <summary>
		/// Ground point the players track as the ball. Hold and steal events use the mound or the
		/// origin, and everything else uses the ball flattened to y = 0.
		/// </summary>
		public Vector3 BallPos() {
			if (null == Ball) {
				return Vector3.zero;
			}
			FIELD_FORMATION_EVENT curEvent = FIELD_FORMATION_MANAGER.GetCurEvent();
			switch (curEvent) {
				case FIELD_FORMATION_EVENT.Pitcher_Hold:
				case FIELD_FORMATION_EVENT.Runner_Steal: {
					// During a hold or steal, the point is the mound distance down the z axis
					// while the pitcher holds the ball, and the origin otherwise.
					if (BallHavePlayer == E_PLAYER_POSITION.ePP_P) {
						return new Vector3(0f, 0f, DDefine.Mound_Dist);
					}
					return Vector3.zero;
				}

				default: {
					// Later checks override earlier ones: ball position, then the holder's feet,
					// then the hit catcher's feet while the catch is pending, then the receiver's
					// feet while a thrown ball is in flight.
					Vector3 pos = Ball.GetPosition();
					if (BallHavePlayer != E_PLAYER_POSITION.ePP_NONE) {
						DPlayer ballHave = GetDPlayer(BallHavePlayer);
						if (null != ballHave) {
							pos = ballHave.FootStepPos;
						}
					}
					if (HIT_CATCH_MANAGER.SetupDone == true && HIT_CATCH_MANAGER.PlayDone == false) {
						if (null != HIT_CATCH_MANAGER.CatchPlayer) {
							pos = HIT_CATCH_MANAGER.CatchPlayer.FootStepPos;
						}
					}
					if (THROW_MANAGER.SetupDone == true && THROW_MANAGER.PlayDone == true
						&& THROW_CATCH_MANAGER.SetupDone == true && THROW_CATCH_MANAGER.PlayDone == false) {
						if (null != THROW_CATCH_MANAGER.Player) {
							pos = THROW_CATCH_MANAGER.Player.FootStepPos;
						}
					}
					pos.y = 0f;
					return pos;
				}
			}
		}

		//####################################################################################//
		public void AttachBall(E_PLAYER_POSITION playerPosition, BallAttachType type) {
			// ePP_NONE reuses the last attach target. A missing player leaves the ball where it is
			// and does not change that target.
			if (playerPosition == E_PLAYER_POSITION.ePP_NONE) {
				playerPosition = CurrentBallAttachPlayer;
			}

			DPlayer player = GetDPlayer(playerPosition);
			if (null != player) {
				CurrentBallAttachPlayer = playerPosition;

				// Glove and Hand attach to the player's glove or throwing hand. Any other attach
				// type changes only the recorded target.
				switch (type) {
					case BallAttachType.Glove: {
						BALL_MANAGER.CatchTheBall(player.model.glove, player.transform);
					}
					break;
					case BallAttachType.Hand: {
						BALL_MANAGER.CatchTheBall(player.model.throwHand, player.transform);
					}
					break;
				}
			}
		}

		public bool IsAIControl() {
			return GameController.Instance.INFO_CONTAINER.DefenseControlType == MControlType.AI;
		}

		public bool IsPlayerControl() {
			return GameController.Instance.INFO_CONTAINER.DefenseControlType == MControlType.Player;
		}
        
		/// <summary>
		/// Decisions and network sends run only when defense control is AI or Player. Any other
		/// control type makes every guarded method above return early.
		/// </summary>
		public bool IsMyClientControl() {
			return IsAIControl() || IsPlayerControl();
		}
	}
}
