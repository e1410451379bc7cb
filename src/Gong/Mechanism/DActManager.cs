/*
 * Turns defensive decisions into timed acts on a DPlayer. These acts are moves, rotations,
 * animations with parameter values, and head-look weights, all keyed to absolute times. Each
 * public entry point covers one situation: catching a hit, throwing, tagging, receiving a throw,
 * running to a base, or a field-formation behaviour. Most entry points first clear the player's
 * not-yet-started acts or movement, then queue a new sequence. CatchAct hands the movement part to
 * SetupCatchMove, which can re-enter itself once to fall back to the simplest approach. CatchAct
 * and ThrowCatchAct store CatchDelayEndTime and EndMotionTime on the player, and CatchEndAct and
 * HitCatchEndAct read them back, so those follow-ups only make sense after a catch has been set
 * up. The DefenseManager given at construction supplies the current time and the hit-catch, throw
 * and throw-catch state.
 */
using UnityEngine;

namespace Gong.Mechanism
{
    /// <summary>
    /// 수비자 상호작용을 처리합니다. 
    /// </summary>
    public class DActManager
    {
        /// <summary>
        /// Shared DefenseManager, assigned only in the constructor. ThrowAct, ThrowCatchAct and
        /// FieldFormationAct read CurTime, Ball, BallHavePlayer and the sub-managers through it, so
        /// it must be non-null before those methods run.
        /// </summary>
        DefenseManager dManager;
        /// <summary>
        /// Keeps the manager reference only; no acts are scheduled here.
        /// </summary>
        public DActManager(DefenseManager cm)
        {
            dManager = cm;
        }

        #region Catch 관련

        /// <summary>
        /// 캐치 수비 모션
        /// </summary>
        /// <param name="player"></param>
        /// <param name="CurTime"></param>
        /// <param name="ball"></param>
        /// <param name="catchInfo"></param>
        /// <returns>
        /// 캐치 이동이 끝나는 시간 반환
        /// </returns>
        public float CatchAct(DPlayer player, float CurTime, BallPhysics ball, DHitCatchInfo catchInfo)
        {
            // Reset runs before the null check, so even a null catchInfo leaves the player reset
            // with no catch sequence queued.
            player.Reset();

            // A missing catch description yields 0 as the move end time instead of a real
            // schedule.
            if (catchInfo == null)
            {
                return 0f;
            }

            Vector3 catchPosIn = catchInfo.Position;
            DHitCatchMotionInfo motionInfo = catchInfo.MotionInfo;
            float fTime = catchInfo.Time;
            bool toEndMotion = catchInfo.IsToEndMotion;
            bool isPlayerFenceHit = catchInfo.IsPlayerFenceHit;
            // vTargetPos is a Vector3 copy of the catch position; SetupCatchMove adjusts its own
            // copy, so the shifted catch point never flows back into catchInfo.
            Vector3 vTargetPos = catchInfo.Position;
            HIT_CATCH_MOVE_TYPE forceMoveType = catchInfo.MoveType;

            // 모션을 실행시키기 전에 미리 들어가서 준비해야 하는 시간
            int motionParameter = 0;
            // Lead time by which the HitCatch animation starts before the catch time. It is
            // DDefine.CatchReactionTime unless motion data supplies its own MotionTime. For
            // example, fTime 2.5 with MotionTime 0.6 queues HitCatch at 1.9.
            float reachTimeOffsetInMotion = DDefine.CatchReactionTime;
            if (motionInfo != null)
            {
                motionParameter = motionInfo.ParameterValue;
                reachTimeOffsetInMotion = motionInfo.MotionTime;

                // These three values are stored on the player for the later end acts. CatchEndAct
                // rotates at CatchDelayEndTime, and both end acts play CatchEnd at EndMotionTime.
                // For example, fTime 3.0 with DelayTime 0.5 gives CatchDelayEndTime 3.5.
                player.StateParameter = motionParameter;
                player.CatchDelayEndTime = fTime + motionInfo.DelayTime;
                player.EndMotionTime = fTime + motionInfo.CommonEndMotionTime;

                // Delay-rotate type 1 adds a turn from the catch point toward (0, 0, Mound_Dist),
                // starting 0.2 s after the catch. The turn is skipped when the catch is flagged to
                // go straight to the end motion.
                if (motionInfo.DelayRotateType == 1 && toEndMotion == false)
                {
                    player.AddActRotation(fTime + 0.2f, motionInfo.DelayTime, vTargetPos, new Vector3(0, 0, DDefine.Mound_Dist), false, false);
                }

            }

            // catchTargetTime is the moment the approach may start. It is now, unless the player
            // is on delay.
            float catchTargetTime = CurTime;

            // 투수가 지연 중인 경우에는 타겟 시간을 넉넉하게 잡아줌
            if (player.OnDelay)
            {
                // A delayed player starts the approach Pitcher_Delay seconds later, which can push
                // the start past the motion start and trigger SetupCatchMove's direct-move branch.
                catchTargetTime = CurTime + DDefine.Pitcher_Delay;
            }

            // Both animator parameters are set immediately, not as timed acts, so they are already
            // in place when the queued HitCatch animation begins.
            player.SetParameterBool("HitCatchToEndMotion", toEndMotion);
            player.SetParameter("HitCatchType", motionParameter);

            // The whole approach (run, turns, head look, stop) is planned here. Its return value,
            // the time the approach ends, becomes CatchAct's result.
            float returnTime = SetupCatchMove(player, ball, catchTargetTime, fTime, vTargetPos, motionInfo, reachTimeOffsetInMotion, forceMoveType);

            // Pending animation acts are cleared against the HitCatch start time, and HitCatch is
            // then queued at that same time, fTime − reachTimeOffsetInMotion.
            player.ClearNotStartAct(D_ACT_TYPE.Animation, fTime - reachTimeOffsetInMotion);
            player.AddActAnimation(fTime - reachTimeOffsetInMotion, "HitCatch");

            return returnTime;
        }

        private float SetupCatchMove(DPlayer player, BallPhysics ball, float fStartTime, float fTime, Vector3 vPos, DHitCatchMotionInfo data, float CatchReactionTime, HIT_CATCH_MOVE_TYPE forceMoveType = HIT_CATCH_MOVE_TYPE.None)
        {
            // 현재시간에서 볼이 도착하기까지 시간이 몇초 남아있나.
            if (fStartTime > (fTime - CatchReactionTime))
            {
                // This branch runs when the start time is already past the moment the catch motion
                // must begin (fStartTime > fTime − CatchReactionTime). There is no time to run, so
                // the player just turns and moves straight to the catch point and the method
                // returns fTime. For example, fTime 2.0 with reaction 0.6 gives a threshold of
                // 1.4; a start of 1.5 lands here.
                player.AddActRotation(fStartTime, fStartTime + 0.01f, player.FootStepPos, vPos);
                player.AddActRotation(fStartTime + 0.01f, fTime, vPos, Vector3.zero, false, true);

                // The X offset is mirrored for left-handed players by negating CatchPosAdjustX;
                // with no data the offset is 0. No Z offset is applied in this early branch.
                vPos = CalculateUtility.CalcAdjustXZPosition(vPos, (data == null ? 0f : (!player.isLeftHand ? data.CatchPosAdjustX : -data.CatchPosAdjustX)), 0f);
                player.AddActMove(fStartTime, fTime, player.FootStepPos, vPos);

                return fTime;
            }
            // The move type has three levels of precedence: the AT_BALL_REACH_TIME default, then
            // the data's MoveType, then any non-None forceMoveType. Recursive calls force
            // AT_BALL_REACH_TIME, and that case never recurses, so the recursion goes at most one
            // level deep.
            HIT_CATCH_MOVE_TYPE type = HIT_CATCH_MOVE_TYPE.AT_BALL_REACH_TIME;
            if (data != null)
                type = (HIT_CATCH_MOVE_TYPE)data.MoveType;

            if (forceMoveType != HIT_CATCH_MOVE_TYPE.None)
                type = forceMoveType;

            // Types without a case here, including None coming from data, skip every act and fall
            // through to return fTime.
            switch (type)
            {
                case HIT_CATCH_MOVE_TYPE.NO_MOVE:
                    {
                        // NO_MOVE queues only a ready pose, at time 0 with parameter 201. It
                        // leaves position unchanged and returns fTime at the end of the method.
                        player.AddActAnimation(0, "DefenseReady", "DefenseReadyType", 201, string.Empty);
                    }
                    break;
                case HIT_CATCH_MOVE_TYPE.AT_BALL_REACH_TIME_2STEP:
                    {
                        // In the two-step plan the player first reaches a waypoint by
                        // fMotionStartTime, then covers the last leg while the catch motion plays.
                        float fMotionStartTime = (fTime - CatchReactionTime);

                        if (fMotionStartTime < fStartTime)
                        {
                            return SetupCatchMove(player, ball, fStartTime, fTime, vPos, data, CatchReactionTime, HIT_CATCH_MOVE_TYPE.AT_BALL_REACH_TIME);
                        }

                        // The catch point gets the handedness-mirrored CatchPosAdjustX first. The
                        // waypoint below is then offset from this adjusted point.
                        vPos = CalculateUtility.CalcAdjustXZPosition(vPos, (!player.isLeftHand ? data.CatchPosAdjustX : -data.CatchPosAdjustX), 0f);

                        // The waypoint is offset from the catch point by ActStartPosAdjustX
                        // (mirrored for handedness) and ActStartPosAdjustZ.
                        var firstTargetPos = CalculateUtility.CalcAdjustXZPosition(vPos, (!player.isLeftHand ? data.ActStartPosAdjustX : -data.ActStartPosAdjustX), data.ActStartPosAdjustZ);

                        // A nonzero ActStartAdjustDist recomputes the waypoint with
                        // Utility.ExtendVector along the line from the current foot position.
                        if (data.ActStartAdjustDist != 0f)
                        {
                            firstTargetPos = Utility.ExtendVector(player.FootStepPos, firstTargetPos, data.ActStartAdjustDist);
                        }

                        // A nonzero CatchPosAdjustZ reshapes the catch point the same way, along
                        // the line from the foot position.
                        if (data.CatchPosAdjustZ != 0f)
                        {
                            vPos = Utility.ExtendVector(player.FootStepPos, vPos, data.CatchPosAdjustZ);
                        }

                        // If the waypoint is farther from the catch point than the player already
                        // is, the two-step route would be a detour, so the plan falls back to a
                        // single accelerated move. For example, the player 3 m from the catch
                        // point with a waypoint 4 m away falls back.
                        if (Vector3.Distance(firstTargetPos, vPos) > Vector3.Distance(player.FootStepPos, vPos))
                        {
                            return SetupCatchMove(player, ball, fStartTime, fTime, vPos, data, CatchReactionTime, HIT_CATCH_MOVE_TYPE.AT_BALL_REACH_TIME);
                        }
                        // Two legs: the first runs from fStartTime to fMotionStartTime to the
                        // waypoint, the second runs from fMotionStartTime to fTime to the catch
                        // point.
                        player.AddActMove(fStartTime, fMotionStartTime, player.FootStepPos, firstTargetPos);
                        player.AddActMove(fMotionStartTime, fTime, firstTargetPos, vPos);

                        // 달리기
                        int runId = DPlayerFunc.GetDirectionalRunType(player, DEFENSE_RUN_TYPE.Fast, vPos, Vector3.Normalize(Vector3.zero - player.FootStepPos));
                        // The run animation's RunType comes from GetDirectionalRunType. That call
                        // uses the catch point and the unit vector from the player toward the
                        // world origin.
                        player.AddActAnimation(fStartTime, "Run", "RunType", runId);

                        // The body turn target depends on the run type, so a directional run faces
                        // a run-type-specific point instead of the waypoint itself.
                        Vector3 rotateTarget = DPlayerFunc.GetRotateTarget_ByRunType(runId, player.FootStepPos, firstTargetPos, player.isLeftHand);
                        // The run turn begins after a role-specific delay from
                        // AIFunc.GetRunStartRotateDelay rather than at the run's start.
                        player.AddActRotation(fStartTime + AIFunc.GetRunStartRotateDelay(player.DefenseRole), DDefine.Run_Rotate_Duration, player.FootStepPos, rotateTarget);

                        // The catcher ignores RotateType and always turns from the waypoint toward
                        // the catch point once the catch motion starts.
                        if (player.DefenseRole == E_PLAYER_POSITION.ePP_C)
                        {
                            player.AddActRotation(fMotionStartTime, CatchReactionTime, firstTargetPos, vPos);
                        }
                        else
                        {
                            // Other fielders choose their turn during the catch motion from
                            // RotateType. TO_ZERO turns quickly toward the origin.
                            // TO_ZERO_DURING_CATCH_MOTION makes the same turn spread over
                            // CatchReactionTime. The ±90° types rotate the approach direction. Any
                            // other value turns toward the catch point.
                            switch ((HIT_CATCH_ROTATE_TYPE)data.RotateType)
                            {
                                case HIT_CATCH_ROTATE_TYPE.None:
                                    break;
                                case HIT_CATCH_ROTATE_TYPE.TO_ZERO:
                                    player.AddActRotation(fMotionStartTime, DDefine.Fast_Rotation_Time, vPos, Vector3.zero);
                                    break;
                                case HIT_CATCH_ROTATE_TYPE.TO_ZERO_DURING_CATCH_MOTION:
                                    player.AddActRotation(fMotionStartTime, CatchReactionTime, vPos, Vector3.zero);
                                    break;
                                case HIT_CATCH_ROTATE_TYPE.TO_TARGET_90DEGREE:
                                    // With no model the 90° turn is skipped entirely, leaving
                                    // whatever rotation the run queued.
                                    if (player.model != null)
                                    {
                                        // The approach direction (waypoint to catch point) is
                                        // rotated by ±90°, with the sign flipped for left-handed
                                        // players. Adding vPos turns that direction into a world
                                        // point to face.
                                        var targetForward = vPos - firstTargetPos;
                                        Vector3 targetVector;
                                        if (player.isLeftHand)
                                            targetVector = CalculateUtility.RotateVectorToAngle(targetForward, -90f);
                                        else
                                            targetVector = CalculateUtility.RotateVectorToAngle(targetForward, 90f);

                                        player.AddActRotation(fMotionStartTime, DDefine.Fast_Rotation_Time, vPos, targetVector + vPos);
                                    }
                                    break;
                                case HIT_CATCH_ROTATE_TYPE.TO_TARGET_MINUS90DEGREE:
                                    if (player.model != null)
                                    {
                                        var targetForward = vPos - firstTargetPos;
                                        Vector3 targetVector;
                                        if (player.isLeftHand == true)
                                            targetVector = CalculateUtility.RotateVectorToAngle(targetForward, 90f);
                                        else
                                            targetVector = CalculateUtility.RotateVectorToAngle(targetForward, -90f);

                                        player.AddActRotation(fMotionStartTime, DDefine.Fast_Rotation_Time, vPos, targetVector + vPos);
                                    }
                                    break;
                                default:
                                    player.AddActRotation(fMotionStartTime, CatchReactionTime, firstTargetPos, vPos);
                                    break;
                            }
                        }

                        // Head look runs from a run-type-dependent start until the catch motion
                        // begins, with Catch_LookAt_Weight.
                        player.AddHeadLook(DPlayerFunc.GetHeadLookStartTimeByRunType(runId, fStartTime), fMotionStartTime, DDefine.Catch_LookAt_Weight);

                        // Returns the motion start, not fTime, so CatchAct reports the end of the
                        // approach before the ball arrives.
                        return fMotionStartTime;
                    }
                case HIT_CATCH_MOVE_TYPE.AT_BALL_REACH_TIME:
                    {
                        // Single accelerated approach: the catch point is shifted by the mirrored
                        // CatchPosAdjustX and by CatchPosAdjustZ. Null data means no shift.
                        vPos = CalculateUtility.CalcAdjustXZPosition(vPos, (data == null ? 0f : (!player.isLeftHand ? data.CatchPosAdjustX : -data.CatchPosAdjustX)), (data == null ? 0f : data.CatchPosAdjustZ));

                        // The Z value is also applied along the foot-to-catch line through
                        // Utility.ExtendVector.
                        if (data != null && data.CatchPosAdjustZ != 0f)
                        {
                            vPos = Utility.ExtendVector(player.FootStepPos, vPos, data.CatchPosAdjustZ);
                        }

                        // The accelerated move ends exactly at fTime, so the player reaches the
                        // adjusted catch point at the catch time.
                        player.AddActMoveAccel(fStartTime, fTime, player.FootStepPos, vPos);

                        // 달리기
                        int runId = DPlayerFunc.GetDirectionalRunType(player, DEFENSE_RUN_TYPE.Fast, vPos, Vector3.Normalize(Vector3.zero - player.FootStepPos));
                        // The run animation starts at fStartTime whatever the distance; this case
                        // has no short-distance check.
                        player.AddActAnimation(fStartTime, "Run", "RunType", runId);

                        Vector3 rotateTarget = DPlayerFunc.GetRotateTarget_ByRunType(runId, player.FootStepPos, vPos, player.isLeftHand);
                        player.AddActRotation(fStartTime + AIFunc.GetRunStartRotateDelay(player.DefenseRole), DDefine.Run_Rotate_Duration, player.FootStepPos, rotateTarget);

                        // Only non-catchers with data RotateType 1 turn toward the origin during
                        // the final CatchReactionTime seconds. Null data maps to 0 and adds no
                        // turn.
                        if (player.DefenseRole != E_PLAYER_POSITION.ePP_C)
                        {
                            switch (data != null ? data.RotateType : 0)
                            {
                                case 1:
                                    player.AddActRotation(fTime - CatchReactionTime, CatchReactionTime, vPos, Vector3.zero);
                                    break;
                            }
                        }

                        // Head look stops when the catch motion begins, fTime − CatchReactionTime.
                        player.AddHeadLook(DPlayerFunc.GetHeadLookStartTimeByRunType(runId, fStartTime), fTime - CatchReactionTime, DDefine.Catch_LookAt_Weight);

                        return fTime;
                    }
                // Ground ball where the player arrives early and waits. Arrival uses the
                // DynamicSpeed reach time. If the player cannot arrive before the catch motion
                // must start, the plan falls back to the accelerated approach.
                case HIT_CATCH_MOVE_TYPE.GROUND_ARRIVE_AND_WAIT:
                    {
                        // Example: start 1.0 with reach time 0.8 gives arrival 1.8. With fTime 3.0
                        // and reaction 0.6 the motion starts at 2.4, so the player waits about 0.6
                        // s.
                        float fStartMotionTime = player.Catch_Reach_Time(vPos, HIT_CATCH_SPEED_TYPE.DynamicSpeed) + fStartTime;

                        if (fStartMotionTime > (fTime - CatchReactionTime))
                        {
                            return SetupCatchMove(player, ball, fStartTime, fTime, vPos, data, CatchReactionTime, HIT_CATCH_MOVE_TYPE.AT_BALL_REACH_TIME);
                        }

                        // 달리기
                        int runId = DPlayerFunc.GetDirectionalRunType(player, DEFENSE_RUN_TYPE.Fast, vPos, Vector3.Normalize(Vector3.zero - player.FootStepPos));

                        // Unlike the other cases, head look here lasts until fTime, covering the
                        // waiting period too.
                        player.AddHeadLook(DPlayerFunc.GetHeadLookStartTimeByRunType(runId, fStartTime), fTime, DDefine.Catch_LookAt_Weight);

                        // Stop pose and turn are queued only when the start is strictly before the
                        // motion start.
                        if (fStartTime < (fTime - CatchReactionTime))
                        {
                            // The run animation is added only when arrival is more than 0.25 s
                            // after the start. Very short moves slide into the ready pose without
                            // a run.
                            if ((fStartMotionTime - 0.25f) > fStartTime)
                            {
                                player.AddActAnimation(fStartTime, "Run", "RunType", runId);

                                Vector3 rotateTarget = DPlayerFunc.GetRotateTarget_ByRunType(runId, player.FootStepPos, vPos, player.isLeftHand);
                                player.AddActRotation(fStartTime + AIFunc.GetRunStartRotateDelay(player.DefenseRole), DDefine.Run_Rotate_Duration, player.FootStepPos, rotateTarget);
                            }
                            // The ready pose (parameter 201) and a quick turn toward the origin
                            // begin Ground_Arrive_Stop_Time before arrival.
                            player.AddActAnimation(fStartMotionTime - DDefine.Ground_Arrive_Stop_Time, "DefenseReady", "DefenseReadyType", 201, string.Empty);
                            player.AddActRotation(fStartMotionTime - DDefine.Ground_Arrive_Stop_Time, DDefine.Fast_Rotation_Time, vPos, Vector3.zero);
                        }
                        // The move ends at arrival, not fTime, which leaves the player standing
                        // still until the catch.
                        player.AddActMoveAccel(fStartTime, fStartMotionTime, player.FootStepPos, vPos);

                        if (player.DefenseRole != E_PLAYER_POSITION.ePP_C)
                        {
                            // Non-catchers turn again toward the origin on arrival, over
                            // Default_Rotation_Time.
                            player.AddActRotation(fStartMotionTime, DDefine.Default_Rotation_Time, vPos, Vector3.zero);
                        }

                        // The returned time is arrival, which is earlier than the catch time when
                        // the player waits.
                        return fStartMotionTime;
                    }
                case HIT_CATCH_MOVE_TYPE.FLY_ARRIVE_AND_WAIT:
                    {

                        // For fly balls vPos is first moved by the action-start offsets, and
                        // travel distance is measured to this point. The final spot then adds the
                        // mirrored CatchPosAdjustX.
                        vPos = CalculateUtility.CalcAdjustXZPosition(vPos, (!player.isLeftHand ? data.ActStartPosAdjustX : -data.ActStartPosAdjustX), data.ActStartPosAdjustZ);

                        float fArriveDist = Vector3.Distance(player.FootStepPos, vPos);

                        var finalTargetPos = CalculateUtility.CalcAdjustXZPosition(vPos, (!player.isLeftHand ? data.CatchPosAdjustX : -data.CatchPosAdjustX), 0.0f);

                        float rotAngle;
                        // Stop direction compares the direction from the final spot toward the
                        // origin with the travel vector. CalcDirection also reports the turn angle
                        // used below to split a Back result.
                        var stopType = DPlayerFunc.CalcDirection(Vector3.Normalize(-finalTargetPos), player.isLeftHand, finalTargetPos - player.FootStepPos, out rotAngle);

                        // CallPlay is allowed only when arrival leaves room before this limit, one
                        // second before the catch.
                        float callPlayLimitTime = fTime - 1f;
                        float arrivalTime;
                        // Moves under 1 m use the SafeSpeed reach time. Longer moves use distance
                        // / Tough_Speed_By_Dist(distance − 1). For example, 11 m at a speed of 5
                        // gives 2.2 s after the start.
                        if (fArriveDist < 1.0f)
                        {
                            arrivalTime = player.Catch_Reach_Time(finalTargetPos, HIT_CATCH_SPEED_TYPE.SafeSpeed) + fStartTime;
                            player.AddActMove(fStartTime, arrivalTime, player.FootStepPos, finalTargetPos);
                        }
                        else
                        {
                            float arrivalTimeFly = (fArriveDist / player.Tough_Speed_By_Dist(fArriveDist - 1f));
                            float arrivalTimeDeccel = 0f;
                            arrivalTime = arrivalTimeFly + arrivalTimeDeccel + fStartTime;
                            player.AddActMove(fStartTime, arrivalTime, player.FootStepPos, finalTargetPos);
                        }

                        // 달리기
                        int runId = DPlayerFunc.GetDirectionalRunType(player, DEFENSE_RUN_TYPE.Fast, finalTargetPos, Vector3.Normalize(Vector3.zero - player.FootStepPos));

                        // The run animation is skipped when arrival is within 0.75 s of the start,
                        // the same lead used for the RunStop animation.
                        if ((arrivalTime - 0.75f) > fStartTime)
                        {
                            player.AddActAnimation(fStartTime, "Run", "RunType", runId);

                            Vector3 rotateTarget = DPlayerFunc.GetRotateTarget_ByRunType(runId, player.FootStepPos, vPos, player.isLeftHand);
                            player.AddActRotation(fStartTime + AIFunc.GetRunStartRotateDelay(player.DefenseRole), DDefine.Run_Rotate_Duration, player.FootStepPos, rotateTarget);
                        }

                        // A Back result is split by the sign of rotAngle and by handedness. With
                        // rotAngle ≤ 0 it becomes ForeHand for right-handed players and BackHand
                        // for left-handed ones; a positive angle gives the reverse.
                        if (stopType == DEFENSE_DIRECTION.Back)
                        {
                            if (rotAngle <= 0f)
                                stopType = player.isLeftHand ? DEFENSE_DIRECTION.BackHand : DEFENSE_DIRECTION.ForeHand;
                            else
                                stopType = player.isLeftHand ? DEFENSE_DIRECTION.ForeHand : DEFENSE_DIRECTION.BackHand;
                        }

                        // RunStop starts 0.75 s before arrival, and its parameter follows the
                        // resolved direction. Directions other than Front, ForeHand and BackHand
                        // queue no stop animation.
                        switch (stopType)
                        {
                            case DEFENSE_DIRECTION.Front:
                                player.AddActAnimation(arrivalTime - 0.75f, "RunStop", "RunStopType", 1002);
                                break;
                            case DEFENSE_DIRECTION.ForeHand:
                                player.AddActAnimation(arrivalTime - 0.75f, "RunStop", "RunStopType", 1003);
                                break;
                            case DEFENSE_DIRECTION.BackHand:
                                player.AddActAnimation(arrivalTime - 0.75f, "RunStop", "RunStopType", 1004);
                                break;
                        }

                        // A fast turn toward the origin starts 0.15 s before arrival.
                        player.AddActRotation(arrivalTime - 0.15f, DDefine.Fast_Rotation_Time, finalTargetPos, Vector3.zero);

                        // Only infielders call for the ball, and only when arrival + 1 is still
                        // before fTime − 1. For example, arrival 3.0 and fTime 5.5 give 4.5 > 4.0,
                        // so CallPlay plays with a random integer parameter 0 to 3.
                        if (player.isInfielder && (callPlayLimitTime > (arrivalTime + 1f)))
                        {
                            player.AddActAnimation(arrivalTime, "CallPlay", "CallPlayType", Random.Range(0, 4));
                        }

                        // Head look ends at arrival; the player then simply waits facing the
                        // origin.
                        player.AddHeadLook(DPlayerFunc.GetHeadLookStartTimeByRunType(runId, fStartTime), arrivalTime, DDefine.Catch_LookAt_Weight);

                        return arrivalTime;
                    }
                case HIT_CATCH_MOVE_TYPE.FENCE_PLAY_MOVE:
                    {
                        // Fence play: FencePlay_Reach_Time uses the ball's fence impact time,
                        // impact force and position at impact, together with the catch point. It
                        // returns where the player should be at impact (returnLocate), the arrival
                        // time, and arrivalTimePure, which is added to the impact time below.
                        float ballImactFenceTime = ball.GetFenceImpactTime();
                        // 현재 시간에서 충돌 지점에 있을거라 예상하는 지점
                        Vector3 returnLocate;
                        float arrivalTime, arrivalTimePure;
                        player.FencePlay_Reach_Time(
                            ballImactFenceTime,
                            ball.GetFenceImpactForce(),
                            ball.GetPosition(ballImactFenceTime),
                            vPos,
                            out returnLocate,
                            out arrivalTime,
                            out arrivalTimePure
                            );
                        player.AddActRotation(fStartTime + AIFunc.GetRunStartRotateDelay(player.DefenseRole), DDefine.Run_Rotate_Duration, player.FootStepPos, returnLocate);
                        // First leg: accelerate from the foot position to returnLocate, finishing
                        // at arrivalTime.
                        player.AddActMoveAccel(fStartTime, arrivalTime, player.FootStepPos, returnLocate);

                        // 목표 도착 지점
                        // 플레이 중 안전권에서 달리기를 멈추는 타이밍은 도달 지점 - 0.5 
                        float walkTime = arrivalTime - 0.5f;

                        // 달리기
                        int runId = DPlayerFunc.GetDirectionalRunType(player, DEFENSE_RUN_TYPE.Fast, vPos, Vector3.Normalize(Vector3.zero - player.FootStepPos));

                        // Run only when the stop time, 0.5 s before arrival, is still after the
                        // start; otherwise only the stop animation is queued.
                        if (walkTime > fStartTime)
                        {
                            player.AddActAnimation(fStartTime, "Run", "RunType", runId);

                            Vector3 rotateTarget = DPlayerFunc.GetRotateTarget_ByRunType(runId, player.FootStepPos, returnLocate, player.isLeftHand);
                            player.AddActRotation(fStartTime + AIFunc.GetRunStartRotateDelay(player.DefenseRole), DDefine.Run_Rotate_Duration, player.FootStepPos, rotateTarget);
                        }
                        // 멈추는 시점의 방향
                        var stopType = DPlayerFunc.CalcDirection_WideSide(Vector3.Normalize(returnLocate - player.FootStepPos), player.isLeftHand, vPos - returnLocate, out float rotAngle);
                        // ForeHand maps to stop parameter 11, and every other wide-side result
                        // maps to 12.
                        var stopDirection = stopType == DEFENSE_DIRECTION.ForeHand ? 11 : 12;
                        // 예상 도달 시간 0.5초 전
                        player.AddActAnimation(walkTime, "RunStop", "RunStopType", stopDirection);

                        // 펜스에 부딪치고부터 회전
                        float bounceTime = ballImactFenceTime + arrivalTimePure;
                        // Second leg: from the bounce moment, impact time + arrivalTimePure, the
                        // player turns and accelerates from returnLocate to the catch point by
                        // fTime. For example, impact 2.0 and pure 0.4 start this leg at 2.4.
                        player.AddActRotation(bounceTime + AIFunc.GetRunStartRotateDelay(player.DefenseRole), DDefine.Run_Rotate_Duration, returnLocate, vPos);
                        player.AddActMoveAccel(bounceTime, fTime, returnLocate, vPos);

                        // 타겟 위치로 도달 할때 달리기.
                        player.AddActAnimation(ballImactFenceTime + arrivalTimePure, "Run", "RunType", 33);

                        // Head look covers only the run to returnLocate, ending at arrivalTime.
                        player.AddHeadLook(DPlayerFunc.GetHeadLookStartTimeByRunType(runId, fStartTime), arrivalTime, DDefine.Catch_LookAt_Weight);

                        // Returns the stop time, not fTime, even though the second move continues
                        // until fTime.
                        return walkTime;

                    }

            }

            // Reached by NO_MOVE and by any move type without a case; the catch time is returned
            // unchanged.
            return fTime;
        }

        public void HitCatchEndAct(DPlayer player, float fTime)
        {
            // Plays CatchEnd at the EndMotionTime that CatchAct or ThrowCatchAct stored, so it
            // must be called after one of them.
            player.AddActAnimation(player.EndMotionTime, "CatchEnd");
        }

        /// <summary>
        /// 볼을 잡고 뭐 할때 모션입니다.
        /// </summary>
        /// <param name="player"></param>
        /// <param name="fTime"></param>
        public void CatchEndAct(DPlayer player, float fTime, MBaseType catchBase = MBaseType.None)
        {
            // Same CatchEnd timing as HitCatchEndAct; in addition, the player turns toward where
            // the ball should go next.
            player.AddActAnimation(player.EndMotionTime, "CatchEnd");

            // The default facing point is (0, 0, Mound_Dist).
            Vector3 returnPos = new Vector3(0f, 0f, DDefine.Mound_Dist);

            // Relay catches keep the default facing point. Otherwise, when a front runner has a
            // target base (value nonzero) that differs from the caught base, the player faces that
            // base instead.
            if (catchBase != MBaseType.Relay)
            {
                MBaseType frontRunnerTargetBase = AIFunc.GetFrontRunnerTargetBase();
                if ((int)frontRunnerTargetBase != 0 && catchBase != frontRunnerTargetBase)
                {
                    returnPos = Utility.GetBasePos(frontRunnerTargetBase);
                }
            }


            // The turn waits until CatchDelayEndTime, so it follows the catch delay that CatchAct
            // set.
            player.AddActRotation(player.CatchDelayEndTime, DDefine.Default_Rotation_Time, player.FootStepPos, returnPos, true);
        }
        #endregion

        #region Throw 관련
        /// <summary>
        /// 수비수 볼 던지기 모션
        /// </summary>
        /// <param name="Info"></param>
        public void ThrowAct(DThrowInfo Info)
        {
            // A null info or player leaves the schedule untouched.
            if (Info == null || null == Info.Player)
            {
                return;
            }
            // The player is reset and switched to the Throw state before any throw acts are
            // queued.
            Info.Player.Reset();
            Info.Player.State = DEFENSE_STATE_TYPE.Throw;

            // 모션을 실행시키기 전에 미리 들어가서 준비해야 하는 시간
            int throwParameter = 0;
            // Defaults for when motion data is missing: parameter 0, General_Throw_Time for
            // rotation lengths, and no extra rotation.
            float throwUseTime = DDefine.General_Throw_Time;
            THROW_ROTATE_TYPE rotateType = THROW_ROTATE_TYPE.None;

            if (Info.MotionInfo != null)
            {
                throwParameter = Info.MotionInfo.ParameterValue;
                throwUseTime = Info.MotionInfo.MotionTime;
                rotateType = (THROW_ROTATE_TYPE)(Info.MotionInfo.RotateType);
            }

            // 투척이 끝까지 진행될 수 있도록 투구 애니메이션 조정.
            Info.Player.ClearNotStartAct(D_ACT_TYPE.Animation, Info.Time);
            // Pending rotations and moves are cleared from the throw time as well, so earlier
            // plans cannot pull the player during the throw.
            Info.Player.ClearNotStartAct(D_ACT_TYPE.Rotation, Info.Time);
            Info.Player.ClearNotStartAct(D_ACT_TYPE.Move, Info.Time);

            Info.Player.RemoveStandAndTurn();

            // ThrowType is set immediately so the throw animation reads the motion's parameter.
            Info.Player.SetParameter("ThrowType", throwParameter);

            // A non-holding throw with a positive wait starts a wait animation and a turn toward
            // the target WaitTime seconds early. For example, Time 4.0 with WaitTime 0.5 starts
            // both at 3.5.
            if (Info.WaitTime > 0.0f && Info.Hold == false)
            {
                Info.Player.AddActAnimation(Info.Time - Info.WaitTime, "WaitForThrow");
                // 대기를 위한 회전.
                Info.Player.AddActRotation(Info.Time - Info.WaitTime, DDefine.Fast_Rotation_Time, Info.Player.FootStepPos, Info.TargetPos, true);
            }
            // 계산상 넘어간 경우 빠르게 처리.
            if (Info.Time < dManager.CurTime && Info.MotionInfo != null)
            {
                // When the computed throw time is already past, the animation cross-fades directly
                // into the named throw state. It uses a 0.1 s fade and an offset equal to the
                // lateness. For example, CurTime 4.3 and Time 4.0 give an offset of 0.3 s. Without
                // motion data the normal timed Throw act is used even when late.
                Info.Player.CrossFadeInFixedTime("DEFENDER.DEFENSE.NEW_THROW." + Info.MotionInfo.MotionName, 0.1f, 0, dManager.CurTime - Info.Time);
            }
            else
            {

                // 진짜배기 던지기.
                Info.Player.AddActAnimation(Info.Time, "Throw");
            }

            // Extra rotation during the throw. TO_TARGET faces the target for the full
            // throwUseTime. The angled types face the target direction rotated by the given angle,
            // mirrored for left-handed players, over throwUseTime − 0.2 s. Types without a case
            // add no rotation.
            switch (rotateType)
            {
                case THROW_ROTATE_TYPE.None: // 추가 회전 액션 없음
                    break;
                case THROW_ROTATE_TYPE.TO_TARGET:// 던지기 종료 시간 동안 대상을 쳐다봄
                    Info.Player.AddActRotation(Info.Time, throwUseTime, Info.Player.FootStepPos, Info.TargetPos, true);
                    break;
                case THROW_ROTATE_TYPE.TO_TARGET_90DEGREE:
                    if (Info.Player.model != null)
                    {
                        // The foot-to-target direction is rotated and then added back to the foot
                        // position to give a world point to face.
                        var targetForward = Info.TargetPos - Info.Player.FootStepPos;
                        Vector3 targetVector;
                        if (Info.Player.isLeftHand)
                            targetVector = CalculateUtility.RotateVectorToAngle(targetForward, -90f);
                        else
                            targetVector = CalculateUtility.RotateVectorToAngle(targetForward, 90f);

                        Info.Player.AddActRotation(Info.Time, throwUseTime - 0.2f, Info.Player.FootStepPos, targetVector + Info.Player.FootStepPos);
                    }
                    break;
                case THROW_ROTATE_TYPE.TO_TARGET_MINUS90DEGREE:
                    if (Info.Player.model != null)
                    {
                        var targetForward = Info.TargetPos - Info.Player.FootStepPos;
                        Vector3 targetVector;
                        if (Info.Player.isLeftHand == true)
                            targetVector = CalculateUtility.RotateVectorToAngle(targetForward, 90f);
                        else
                            targetVector = CalculateUtility.RotateVectorToAngle(targetForward, -90f);

                        Info.Player.AddActRotation(Info.Time, throwUseTime - 0.2f, Info.Player.FootStepPos, targetVector + Info.Player.FootStepPos);
                    }
                    break;
                case THROW_ROTATE_TYPE.TO_TARGET_180DEGREE:
                    // 2·foot − target reflects the target through the player, so the player faces
                    // directly away. For example, foot (1,0,1) and target (3,0,1) give (−1,0,1).
                    Info.Player.AddActRotation(Info.Time, throwUseTime - 0.2f, Info.Player.FootStepPos, 2 * Info.Player.FootStepPos - Info.TargetPos, true);
                    break;
                case THROW_ROTATE_TYPE.TO_TARGET_45DEGREE:

                    if (Info.Player.model != null)
                    {
                        var targetForward = Info.TargetPos - Info.Player.FootStepPos;
                        Vector3 targetVector;
                        if (Info.Player.isLeftHand == true)
                            targetVector = CalculateUtility.RotateVectorToAngle(targetForward, -45f);
                        else
                            targetVector = CalculateUtility.RotateVectorToAngle(targetForward, 45f);

                        Info.Player.AddActRotation(Info.Time, throwUseTime - 0.2f, Info.Player.FootStepPos, targetVector + Info.Player.FootStepPos);
                    }
                    break;
                case THROW_ROTATE_TYPE.TO_TARGET_MINUS45DEGREE:

                    if (Info.Player.model != null)
                    {
                        var targetForward = Info.TargetPos - Info.Player.FootStepPos;
                        Vector3 targetVector;
                        if (Info.Player.isLeftHand == true)
                            targetVector = CalculateUtility.RotateVectorToAngle(targetForward, 45f);
                        else
                            targetVector = CalculateUtility.RotateVectorToAngle(targetForward, -45f);

                        Info.Player.AddActRotation(Info.Time, throwUseTime - 0.2f, Info.Player.FootStepPos, targetVector + Info.Player.FootStepPos);
                    }
                    break;
            }
        }
        #endregion

        #region Tag 관련
        /// <summary>
        /// 태그 시도시 수비수 모션
        /// </summary>
        /// <param name="Info"></param>
        public void TagCastAct(DTagInfo Info)
        {
            // A tag attempt needs the fielder, the runner and both of their models; if any is
            // missing nothing is scheduled.
            if (Info == null || null == Info.Player || Info.TargetRunner == null ||
                Info.Player.model == null || Info.TargetRunner.model == null)
            {
                return;
            }
            // State changes to Tag, and pending acts from StartTime on are cleared so the tag plan
            // replaces them.
            Info.Player.State = DEFENSE_STATE_TYPE.Tag;

            Info.Player.ClearNotStartAct(D_ACT_TYPE.Animation, Info.StartTime);
            Info.Player.ClearNotStartAct(D_ACT_TYPE.Rotation, Info.StartTime);
            Info.Player.ClearNotStartAct(D_ACT_TYPE.Move, Info.StartTime);

            // The player steps to the base position over Default_Rotation_Time while TagReady
            // plays with the motion's parameter.
            Info.Player.AddActMove(Info.StartTime, Info.StartTime + DDefine.Default_Rotation_Time,
                Info.Player.FootStepPos, Utility.GetBasePos(Info.Base), true);
            Info.Player.AddActAnimation(Info.StartTime, "TagReady", "TagType", Info.motionInfo.ParameterValue);

            // The hundreds digit of ParameterValue selects the side: 1 is backhand, 2 is front, 3
            // is forehand. Any other digit adds no turn.
            switch (Info.motionInfo.ParameterValue / 100)
            {
                case 1://backhand
                    // Backhand turns 90° off the line to the runner, or 120° when the ones digit
                    // is 1. For example, 101 gives 120° and 100 gives 90°. A right-handed player
                    // rotates by +angle, a left-handed one by −angle.
                    float usedRotate = 90f;
                    if (Info.motionInfo.ParameterValue % 100 == 1)
                        usedRotate = 120f;

                    var targetForward = Info.TargetRunner.model.GetFootStepPos() - Info.Player.FootStepPos;
                    Vector3 targetVector;
                    if (Info.Player.isLeftHand == true)
                        targetVector = CalculateUtility.RotateVectorToAngle(targetForward, -1f * usedRotate);
                    else
                        targetVector = CalculateUtility.RotateVectorToAngle(targetForward, usedRotate);

                    Info.Player.AddActRotation(Info.StartTime, DDefine.Fast_Rotation_Time,
                        Info.Player.FootStepPos, targetVector + Info.Player.FootStepPos);
                    break;
                // Front simply faces the runner's foot position at normal rotation speed.
                case 2://front
                    Info.Player.AddActRotation(Info.StartTime, DDefine.Default_Rotation_Time,
                        Info.Player.FootStepPos, Info.TargetRunner.model.GetFootStepPos());
                    break;
                case 3://foreHand
                    // Forehand uses 100° (120° when the ones digit is 1), with the signs opposite
                    // to backhand: a right-handed player rotates by −angle.
                    usedRotate = 100f;
                    if (Info.motionInfo.ParameterValue % 100 == 1)
                        usedRotate = 120f;

                    targetForward = Info.TargetRunner.model.GetFootStepPos() - Info.Player.FootStepPos;
                    if (Info.Player.isLeftHand == true)
                        targetVector = CalculateUtility.RotateVectorToAngle(targetForward, usedRotate);
                    else
                        targetVector = CalculateUtility.RotateVectorToAngle(targetForward, -1f * usedRotate);

                    Info.Player.AddActRotation(Info.StartTime, DDefine.Fast_Rotation_Time,
                        Info.Player.FootStepPos, targetVector + Info.Player.FootStepPos);
                    break;
            }
        }

        /// <summary>
        /// 태그 성공 이후의 모션
        /// </summary>
        /// <param name="Info"></param>
        public void TagAct(DTagInfo Info)
        {
            if (Info == null || null == Info.Player)
            {
                return;
            }
            // Clears current rotations so the post-tag turn below is not mixed with earlier ones.
            Info.Player.ClearRotation(false);

            // Result pattern: 200 means no follow-up turn, 100 means turn toward a remaining
            // runner, 300 means the inning is over. returnPos starts at a fixed point and is
            // replaced below.
            int result = 200;
            Vector3 returnPos = new Vector3(0, 0, 19f);

            // Outs already recorded plus this tag's out decide inning end. For example, 2 outs
            // plus a successful tag reach 3, so the player faces the dugout.
            if (Instance.INFO_CONTAINER.outCount + (Info.TagOut ? 1 : 0) >= 3)
            {
                // 이닝 최종 종료, 덕아웃
                result = 300;
                returnPos = Utility.GetDugOutPos(Info.Player.isHomeTeam);
            }
            else
            {
                // 3아웃이 아닌 상황
                // 아직 플레이 중인 주자 숫자를 확인한다.
                int runnerCount = AIFunc.GetRunnerCount(RunnerCountType.alive_include_batter);
                // With only one live runner (batter included) the result stays 200 and no turn is
                // added.
                if (runnerCount > 1)
                {
                    bool bExistFrontPreRunner = false;
                    bool bExistFrontPreUnreachRunner = false;
                    bool bExistRearRunner = false;
                    // The tagged runner's position is the fallback facing point when no other live
                    // runner qualifies.
                    returnPos = Info.TargetRunner.model.GetFootStepPos_YZero();
                    // 이번에 아웃시킨 주자 보다 앞 베이스를 향하는 주자
                    MBaseType targetBase = Info.TargetRunner.targetBase;
                    // Bases above the tagged runner's target, up to index 4, are scanned in
                    // ascending order. Every live runner (not scored, not out) sets the front flag
                    // and overwrites returnPos, so the runner heading to the highest such base
                    // wins.
                    for (MBaseType base_idx = targetBase + 1; (int)base_idx <= 4; base_idx++)
                    {
                        // 해당 베이스를 향해 달리고 있는 주자
                        RunnerAI runnerAIAheadToBase = Instance.OFFENSE_MANAGER.GetRunnerAIAheadToBase(base_idx);
                        if (runnerAIAheadToBase != null && runnerAIAheadToBase.isScore == false && runnerAIAheadToBase.isOut == false)
                        {
                            bExistFrontPreRunner = true;
                            if (runnerAIAheadToBase.isBaseReach == false)
                            {
                                bExistFrontPreUnreachRunner = true;
                            }
                            returnPos = runnerAIAheadToBase.model.GetFootStepPos_YZero();
                        }
                    }
                    // 이번에 아웃시킨 주자 보다 뒤 베이스를 향하는 주자
                    for (MBaseType base_idx = MBaseType.Base1; (int)base_idx <= (int)(targetBase - 1); base_idx++)
                    {
                        // 해당 베이스를 향해 달리고 있는 주자
                        RunnerAI runnerAIAheadToBase = Instance.OFFENSE_MANAGER.GetRunnerAIAheadToBase(base_idx);
                        // Bases below the target are scanned upward next. Only live runners that
                        // have not reached their base mark a rear runner. Any live rear runner
                        // replaces returnPos when no front runner is still short of its base, so
                        // the highest such rear base wins.
                        if (runnerAIAheadToBase != null && runnerAIAheadToBase.isScore == false && runnerAIAheadToBase.isOut == false)
                        {
                            if (runnerAIAheadToBase.isBaseReach == false)
                            {
                                bExistRearRunner = true;
                            }
                            if (bExistFrontPreUnreachRunner == false)
                            {
                                returnPos = runnerAIAheadToBase.model.GetFootStepPos_YZero();
                            }
                        }
                    }
                    // 남은 주자의 진로를 막는 모션으로 설정한다.
                    if (bExistFrontPreRunner == true || bExistRearRunner == true)
                    {
                        // Pattern 100 applies when any live front runner exists, even one already
                        // standing on a base, or when a rear runner is still running.
                        result = 100;
                    }
                }
            }

            // 태그 패턴 설정
            result += Info.Player.GetParameter("TagType") / 100;
            // TagType/100 is added to the pattern, and the result is then passed to TagAction. For
            // example, 100 + 300/100 = 103. For TagType below 10000 the hundreds digit of result
            // stays unchanged. TagReady is removed so it cannot play after the tag.
            Info.Player.RemoveActAnimation("TagReady");
            Info.Player.AddActAnimation(Info.Time, "TagAction", "TagEndAct", result);

            // Turns start 1 s after the tag toward the remaining runner, or 1.5 s after it toward
            // the dugout using InningEnd_Rotation_Time. Pattern 2 keeps the player's facing.
            switch (result / 100)
            {
                case 1:
                    // 남은 주자 방향으로 회전
                    Info.Player.AddActRotation(Info.Time + 1f, DDefine.Default_Rotation_Time, Info.Player.FootStepPos, returnPos);
                    break;
                case 3:
                    // 덕아웃 방향으로 회전
                    Info.Player.AddActRotation(Info.Time + 1.5f, DDefine.InningEnd_Rotation_Time, Info.Player.FootStepPos, returnPos);
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region ThrowCatch 관련
        /// <summary>
        /// 수비수 볼 던지기 후 수비수가 받는 모션
        /// </summary>
        /// <param name="Info"></param>
        public void ThrowCatchAct(DThrowCatchInfo Info, Vector3 catchPos)
        {
            // A receiving catch needs the receiver and the thrower; otherwise nothing changes.
            if (Info == null || null == Info.Player || null == Info.ThrowPlayer)
            {
                return;
            }
            // Starting point for the final turn. It becomes catchPos when the receiver first has
            // to run to a wide throw.
            Vector3 moveFootStepTargetPos = Info.Player.FootStepPos;
            Info.Player.State = DEFENSE_STATE_TYPE.ThrowCatch;

            // 모션을 실행시키기 전에 미리 들어가서 준비해야 하는 시간
            int motionParameter = 0;
            // Without motion data the catch animation starts DDefine.CatchReactionTime before
            // ActionTime with parameter 0, and the end times on the player keep their previous
            // values.
            float reachTimeOffsetInMotion = DDefine.CatchReactionTime;
            if (Info.MotionInfo != null)
            {
                motionParameter = Info.MotionInfo.ParameterValue;
                reachTimeOffsetInMotion = Info.MotionInfo.MotionTime;
                Info.Player.StateParameter = motionParameter;
                Info.Player.CatchDelayEndTime = Info.ActionTime + Info.MotionInfo.DelayTime;
                // EndMotionTime equals CatchDelayEndTime here, whereas CatchAct sets it from
                // CommonEndMotionTime.
                Info.Player.EndMotionTime = Info.Player.CatchDelayEndTime;
            }

            Info.Player.RemoveStandAndTurn();

            // CatchAnimationStartTime is written back onto Info, and it serves as the cut-off for
            // clearing acts and for RunActFunction's RunStop.
            Info.CatchAnimationStartTime = Info.ActionTime - reachTimeOffsetInMotion;

            // 볼 받기가 끝날 때까지 대기
            Info.Player.ClearNotStartAct(D_ACT_TYPE.Animation, Info.CatchAnimationStartTime);

            // Any running head look is stopped immediately.
            Info.Player.StopHeadLookAt();

            // 송구 빗나감.
            if (Info.throwWide && !Info.catchMiss)
            {
                // 볼 받을 위치로 달리기
                RunActFunction(Info.Player, catchPos, dManager.CurTime, Info.ActionTime, Info.CatchAnimationStartTime, Info.ThrowPlayer.FootStepPos);
                // After a run to a wide throw, the non-running branch turns from catchPos instead
                // of the original foot position.
                moveFootStepTargetPos = catchPos;
            }

            // The clear is repeated after the wide-throw run is planned, with the same cut-off.
            Info.Player.ClearNotStartAct(D_ACT_TYPE.Animation, Info.CatchAnimationStartTime);

            // A running catch targets the base itself. For parameters 101 to 104 the base point is
            // pulled in along the foot-to-base line and a matching turn is queued. Other
            // parameters use the base unchanged with no turn.
            if (Info.RunCatch)
            {
                // 캐치하는 대상 도착 지점
                Vector3 baseTargetPos = Utility.GetBasePos(Info.TargetBase);

                switch (motionParameter)
                {
                    // 101 faces along the throw line continued past the base, base + (base −
                    // thrower), which means facing away from the thrower.
                    case 101:
                        {
                            baseTargetPos = Utility.ExtendVector(Info.Player.FootStepPos, baseTargetPos, -0.7f);
                            Info.Player.AddActRotation(Info.CatchAnimationStartTime, reachTimeOffsetInMotion,
                               baseTargetPos, baseTargetPos + (baseTargetPos - Info.ThrowPlayer.FootStepPos));
                        }
                        break;
                    // 102 faces the thrower, then shifts the target 0.2 sideways: −0.2 for
                    // right-handed players, +0.2 for left-handed ones.
                    case 102:
                        {
                            baseTargetPos = Utility.ExtendVector(Info.Player.FootStepPos, baseTargetPos, -0.7f);
                            Info.Player.AddActRotation(Info.CatchAnimationStartTime, reachTimeOffsetInMotion,
                                baseTargetPos, Info.ThrowPlayer.FootStepPos);
                            baseTargetPos = CalculateUtility.CalcAdjustXZPosition(baseTargetPos, (!Info.Player.isLeftHand ? -0.2f : 0.2f), 0f);
                        }
                        break;
                    case 103:
                        // 103 pulls the base point in by 0.3 and faces the thrower-to-base
                        // direction rotated −90° for right-handed or +90° for left-handed players.
                        baseTargetPos = Utility.ExtendVector(Info.Player.FootStepPos, baseTargetPos, -0.3f);
                        Vector3 directionToHit = baseTargetPos - Info.ThrowPlayer.FootStepPos;
                        Vector3 rotatedDirection;
                        if (!Info.Player.isLeftHand)
                        {
                            rotatedDirection = CalculateUtility.RotateVectorToAngle(directionToHit, -90f);
                        }
                        else
                        {
                            rotatedDirection = CalculateUtility.RotateVectorToAngle(directionToHit, 90f);
                        }
                        Info.Player.AddActRotation(Info.CatchAnimationStartTime, reachTimeOffsetInMotion, baseTargetPos, rotatedDirection + baseTargetPos);
                        break;
                    case 104:
                        {
                            // 104 pulls the base point in by 0.7 and uses the opposite rotation
                            // signs from 103.
                            baseTargetPos = Utility.ExtendVector(Info.Player.FootStepPos, baseTargetPos, -0.7f);
                            Vector3 directionToHit2 = baseTargetPos - Info.ThrowPlayer.FootStepPos;
                            Vector3 rotatedDirection2;
                            if (!Info.Player.isLeftHand)
                            {
                                rotatedDirection2 = CalculateUtility.RotateVectorToAngle(directionToHit2, 90f);
                            }
                            else
                            {


                                rotatedDirection2 = CalculateUtility.RotateVectorToAngle(directionToHit2, -90f);
                            }


                            Info.Player.AddActRotation(Info.CatchAnimationStartTime, reachTimeOffsetInMotion,
                               baseTargetPos, rotatedDirection2 + baseTargetPos);
                        }
                        break;
                }

                // The move runs from the current manager time to ActionTime, so the receiver
                // reaches the base point when the ball arrives.
                Info.Player.AddActMove(dManager.CurTime, Info.ActionTime, Info.Player.FootStepPos, baseTargetPos);
            }
            else
            {
                // A standing catch only turns toward the thrower during the catch motion lead
                // time.
                Info.Player.AddActRotation(Info.CatchAnimationStartTime, reachTimeOffsetInMotion,
                    moveFootStepTargetPos, Info.ThrowPlayer.FootStepPos, true);
            }

            // ThrowCatch is queued last, at the computed start with the motion parameter.
            Info.Player.AddActAnimation(Info.CatchAnimationStartTime, "ThrowCatch", "ThrowCatchType", motionParameter);
        }

        public void RunActFunction(DPlayer player, Vector3 targetPos, float startTime, float finalTargetTime, float waitMotionLimitTime, Vector3 rotateTargetPos)
        {
            // Height is flattened so distance and moves work in the ground plane.
            targetPos.y = 0f;

            float _1B0DistanceWithPitcher = Vector3.Distance(player.FootStepPos, targetPos);

            // Arrival uses the slow base-cover speed, and only an earlier arrival replaces
            // finalTargetTime, so the run never ends later than requested. For example, 6 m at
            // speed 4 from start 2.0 gives 3.5, which beats 4.0.
            float estimatedArrivalTime = (_1B0DistanceWithPitcher / DDefine.Base_Cover_Speed_Slow) + startTime;
            if (estimatedArrivalTime < finalTargetTime)
            {
                finalTargetTime = estimatedArrivalTime;
            }

            // The stop animation starts Base_Reach_Stop_Time before arrival. The run animation is
            // skipped when that moment is not after the start.
            float arrivalStopActionStartTime = finalTargetTime - DDefine.Base_Reach_Stop_Time;
            if (arrivalStopActionStartTime > startTime)
            {
                player.AddActAnimation(startTime, "Run", "RunType", 30);
            }
            player.AddActRotation(startTime, DDefine.Fast_Rotation_Time, player.FootStepPos, targetPos);
            player.AddActMove(startTime, finalTargetTime, player.FootStepPos, targetPos);


            // RunStop is added only when it begins before the catch animation start
            // (waitMotionLimitTime), so it cannot overlap the catch.
            if (arrivalStopActionStartTime < waitMotionLimitTime)
            {
                player.AddActAnimation(arrivalStopActionStartTime, "RunStop", "RunStopType", 2);
            }
            // On arrival the player turns from the target point toward rotateTargetPos, the
            // thrower in ThrowCatchAct.
            player.AddActRotation(finalTargetTime, DDefine.Fast_Rotation_Time, targetPos, rotateTargetPos);
        }

        #endregion

        #region Diagonal 관련
        /// <summary>
        /// 루상수비
        /// </summary>
        /// <param name="Info"></param>
        public void RunToBaseAct(DRunToBaseInfo Info)
        {
            // A null info or player is ignored.
            if (Info == null || null == Info.Player)
            {
                return;
            }
            Info.Player.State = DEFENSE_STATE_TYPE.RunToBase;

            // Rotations are cleared with no time argument, unlike the animation and move clears,
            // which use StartTime.
            Info.Player.ClearNotStartAct(D_ACT_TYPE.Animation, Info.StartTime);
            Info.Player.ClearNotStartAct(D_ACT_TYPE.Rotation);
            Info.Player.ClearNotStartAct(D_ACT_TYPE.Move, Info.StartTime);

            Info.Player.RemoveStandAndTurn();
            // 일반적인 커버
            if (Info.MoveType == 0)
            {
                // For normal cover (MoveType 0) the base-step style is random by distance. Over 2
                // m it is 1 to 3, over 1 m it is 2 or 3, otherwise it is 3 (Random.Range excludes
                // its int maximum).
                int runnerMoveType = 1;

                Vector3 moveStepEndPos = Info.End_Pos;

                float baseDistance = Vector3.Distance(Info.Start_Pos, moveStepEndPos);
                if (baseDistance > 2.0f)
                    runnerMoveType = Random.Range(1, 4);
                else if (baseDistance > 1f)
                    runnerMoveType = Random.Range(2, 4);
                else
                    runnerMoveType = 3;

                // The end point is shortened along the start-to-end line by 1.5, 1.3 or 0.9
                // depending on the chosen style.
                switch (runnerMoveType)
                {
                    case 1:
                        moveStepEndPos = Utility.ExtendVector(Info.Start_Pos, moveStepEndPos, -1.5f);
                        break;
                    case 2:
                        moveStepEndPos = Utility.ExtendVector(Info.Start_Pos, moveStepEndPos, -1.3f);
                        break;
                    case 3:
                        moveStepEndPos = Utility.ExtendVector(Info.Start_Pos, moveStepEndPos, -0.9f);
                        break;
                }

                // Movement begins 0.2 s after StartTime, while the turn toward the base starts
                // immediately.
                Info.Player.AddActMove(Info.StartTime + 0.2f, Info.Time, Info.Start_Pos, moveStepEndPos, true);
                Info.Player.AddActRotation(Info.StartTime, DDefine.Fast_Rotation_Time, Info.Start_Pos, Info.End_Pos, true);

                // 멀어서 뛰어가야함
                if (Info.Time - DDefine.Base_Step_Action_Time > Info.StartTime)
                {
                    // Run plays only when the base-step animation, which starts
                    // Base_Step_Action_Time before Time, leaves room after StartTime.
                    Info.Player.AddActAnimation(Info.StartTime, "Run", "RunType", 33);
                }

                // 베이스 찍기
                Info.Player.AddActAnimation(Info.Time - DDefine.Base_Step_Action_Time, "BaseStep", "BaseStepType", runnerMoveType);
            }
            else
            {
                // Other move types go all the way to End_Pos running. After Base_Step_Delay_Time
                // they turn toward (0, 0, Mound_Dist) and then idle at Time.
                Info.Player.AddActMove(Info.StartTime + 0.2f, Info.Time, Info.Start_Pos, Info.End_Pos, true);
                Info.Player.AddActRotation(Info.StartTime, DDefine.Fast_Rotation_Time, Info.Start_Pos, Info.End_Pos, true);
                Info.Player.AddActAnimation(Info.StartTime, "Run", "RunType", 33);

                Info.Player.AddActRotation(Info.Time + DDefine.Base_Step_Delay_Time, DDefine.Default_Rotation_Time, Info.End_Pos, new Vector3(0f, 0f, DDefine.Mound_Dist), false);

                Info.Player.AddActAnimation(Info.Time, "Idle");
            }
        }

        /// <summary>
        /// 라운딩 대기 모션
        /// </summary>
        /// <param name="fTime"></param>
        /// <param name="p"></param>
        /// <param name="target"></param>
        public void RoundingReadyAct(float fTime, DPlayer p, DPlayer target)
        {
            // Only p is checked; target's position is read for the turn.
            if (null == p)
            {
                return;
            }

            // Pending rotations and animations and all movement are cleared, so the player stops
            // and turns toward the target at fTime.
            p.ClearNotStartAct(D_ACT_TYPE.Rotation);
            p.ClearNotStartAct(D_ACT_TYPE.Animation);
            p.ClearMovemet();
            p.AddActRotation(fTime, DDefine.Default_Rotation_Time, p.FootStepPos, target.FootStepPos);
            p.AddActAnimation(fTime, "RoundingReady");
        }
        #endregion

        #region Field Formation EtA 관련
        public void FieldFormationAct(DFieldFormationBehaviour behav)
        {
            // Both a null behaviour and a null player skip scheduling.
            if (behav == null)
            {
                return;
            }

            if (null == behav.Player)
            {
                return;
            }

            FIELD_FORMATION_BEHAVIOUR actionType = behav.actionType;

            // Each behaviour type maps to its own sequence; Base_Ready and types without a case
            // leave the player's acts untouched.
            switch (actionType)
            {
                // Full-speed cover uses a constant-rate move (not the accelerated one) with run
                // parameter 30, and removes any RunStop that was pending.
                case FIELD_FORMATION_BEHAVIOUR.Cover_To_Base_Full_Speed:
                    behav.Player.ClearMovemet();

                    // 달리기 멈춘 후 애니메이션 리셋
                    behav.Player.RemoveStandAndTurn();

                    behav.Player.ClearNotStartAct(D_ACT_TYPE.Rotation);
                    behav.Player.RemoveActAnimation("RunStop");
                    behav.Player.AddActMove(behav.startTime, behav.endTime, behav.Player.FootStepPos, behav.endPos);
                    behav.Player.AddActRotation(behav.startTime, DDefine.Fast_Rotation_Time, behav.Player.FootStepPos, behav.endPos, true);
                    behav.Player.AddActAnimation(behav.startTime, "Run", "RunType", 30);
                    break;
                // Ordinary cover clears movement and pending rotations, but queues the accelerated
                // run only when startTime < endTime. Otherwise the player is left with no new
                // move.
                case FIELD_FORMATION_BEHAVIOUR.Cover_To_Base:
                    behav.Player.ClearMovemet();
                    // 달리기 멈춘 후 애니메이션 리셋 
                    behav.Player.RemoveStandAndTurn();
                    behav.Player.ClearNotStartAct(D_ACT_TYPE.Rotation);

                    if (behav.startTime < behav.endTime)
                    {
                        behav.Player.AddActMoveAccel(behav.startTime, behav.endTime, behav.Player.FootStepPos, behav.endPos);

                        // Non-pitchers run with parameter 33 and face endPos directly.
                        int runId = 33;
                        Vector3 rotateTargetPos = behav.endPos;

                        // 투수만 진행 방향으로 뛴다.
                        if (behav.Player.DefenseRole == E_PLAYER_POSITION.ePP_P)
                        {
                            // The pitcher uses a directional run type and its matching turn
                            // target, like a catch approach.
                            runId = DPlayerFunc.GetDirectionalRunType(behav.Player, DEFENSE_RUN_TYPE.Fast, behav.endPos, Vector3.Normalize(Vector3.zero - behav.Player.FootStepPos));
                            rotateTargetPos = DPlayerFunc.GetRotateTarget_ByRunType(runId, behav.Player.FootStepPos, behav.endPos, behav.Player.isLeftHand);
                        }
                        behav.Player.AddActRotation(behav.startTime, DDefine.Fast_Rotation_Time, behav.Player.FootStepPos, rotateTargetPos, true); behav.Player.AddActAnimation(behav.startTime, "Run", "RunType", runId);
                    }
                    break;
                // Approach to the base: choose the ball reference, compute a foot spot on the base
                // when a force play is on, then stop, move and face the ball.
                case FIELD_FORMATION_BEHAVIOUR.Approching_Base:
                    behav.Player.ClearMovemet();

                    Vector3 ballPos = behav.Player.ballOrCatcherPos();

                    // 볼 받는 경우나 송구 받는 경우는 볼 위치로 베이스 스텝 지점을 계산한다.
                    if (dManager.HIT_CATCH_MANAGER.SetupDone && !dManager.HIT_CATCH_MANAGER.PlayDone)
                    {
                        // The reference point is chosen in priority order: a pending hit catch's
                        // point; else, during a pending throw-catch, the thrower's foot if this
                        // player is the receiver; else the ball holder's foot. A non-receiver
                        // during a pending throw-catch keeps ballOrCatcherPos and skips the holder
                        // check.
                        ballPos = dManager.HIT_CATCH_MANAGER.CatchPos;
                    }
                    else if (dManager.THROW_CATCH_MANAGER.SetupDone && !dManager.THROW_CATCH_MANAGER.PlayDone)
                    {
                        if (dManager.THROW_CATCH_MANAGER.Player != null &&
                            dManager.THROW_MANAGER.Player != null && dManager.THROW_CATCH_MANAGER.Player == behav.Player)
                        {
                            ballPos = dManager.THROW_MANAGER.Player.FootStepPos;
                        }
                    }
                    else if ((int)dManager.BallHavePlayer != 0)
                    {
                        DPlayer BallHavePlayer = dManager.GetDPlayer(dManager.BallHavePlayer);
                        if (BallHavePlayer != null)
                        {
                            ballPos = BallHavePlayer.FootStepPos;
                        }
                    }

                    // 베이스 스텝 지점을 계산한다.
                    var newEndPos = behav.endPos;
                    // The force flag comes from the runner heading to the base this player covers.
                    MBaseType ownBase = dManager.FIELD_FORMATION_MANAGER.GetOwnBase(behav.Player);

                    bool isForceOut = false;

                    var forceRunner = Instance.OFFENSE_MANAGER.GetRunnerAIAheadToBase(ownBase);
                    if (forceRunner != null)
                    {
                        isForceOut = forceRunner.isForce;
                    }

                    // Base index below 5 with a forced runner: the foot spot is computed relative
                    // to the ball reference, and forceStep is stored on the player.
                    if ((int)ownBase < 5 && isForceOut == true)
                    {
                        bool forceStep = false;
                        newEndPos = CalculateUtility.CalcFeetAdjustBaseCoverPos(ownBase, ballPos, behav.Player.isLeftHand, out forceStep);
                        // 새로 계산한 베이스 타기 계산 (기본으로 밟아야 하는 것이 아니면.. forced = false, 
                        behav.Player.SetOriginalFeetBaseCover(forceStep);
                    }

                    // endPos is written back onto the behaviour object, so later readers see the
                    // adjusted spot.
                    behav.endPos = newEndPos;

                    // The ball reference is flattened before it is used for direction and facing.
                    ballPos.y = 0f;
                    float fRotAngle;


                    // The stop style compares the travel vector with the direction to the ball.
                    // Front, Back, ForeHand and BackHand map to 101 to 104, and all are queued at
                    // startTime.
                    var resultDirection = DPlayerFunc.CalcDirection_Narrow_Side((behav.endPos - behav.Player.FootStepPos), behav.Player.isLeftHand, ballPos - behav.Player.FootStepPos, out fRotAngle);
                    switch (resultDirection)
                    {
                        case DEFENSE_DIRECTION.Front:
                            behav.Player.AddActAnimation(behav.startTime, "RunStop", "RunStopType", 101);
                            break;
                        case DEFENSE_DIRECTION.Back:
                            behav.Player.AddActAnimation(behav.startTime, "RunStop", "RunStopType", 102);
                            break;
                        case DEFENSE_DIRECTION.ForeHand:
                            behav.Player.AddActAnimation(behav.startTime, "RunStop", "RunStopType", 103);
                            break;
                        case DEFENSE_DIRECTION.BackHand:
                            behav.Player.AddActAnimation(behav.startTime, "RunStop", "RunStopType", 104);
                            break;
                    }

                    behav.Player.AddActMove(behav.startTime, behav.endTime, behav.Player.FootStepPos, behav.endPos);
                    // On reaching the spot the player turns toward the ball reference.
                    behav.Player.AddActRotation(behav.endTime, DDefine.Fast_Rotation_Time, behav.endPos, ballPos);



                    break;
                // Both behaviours run an accelerated move to endPos with run parameter 33 and face
                // the destination.
                case FIELD_FORMATION_BEHAVIOUR.Cover_Near_Base: // 2루 또는 홈플레이트에서 타구가 날아왔을 내야수
                case FIELD_FORMATION_BEHAVIOUR.Move_To_Relay:
                    behav.Player.ClearMovemet();
                    // 달리기 멈춘 후 애니메이션 리셋 
                    behav.Player.RemoveStandAndTurn();
                    behav.Player.ClearNotStartAct(D_ACT_TYPE.Rotation);
                    behav.Player.AddActMoveAccel(behav.startTime, behav.endTime, behav.Player.FootStepPos, behav.endPos);
                    behav.Player.AddActRotation(behav.startTime, DDefine.Fast_Rotation_Time, behav.Player.FootStepPos, behav.endPos, true);
                    behav.Player.AddActAnimation(behav.startTime, "Run", "RunType", 33);
                    break;
                case FIELD_FORMATION_BEHAVIOUR.Base_Ready:
                    break;
                // Ready at a nearby base or relay spot: stop, idle, and face the ball reference,
                // chosen with the same priority as Approching_Base.
                case FIELD_FORMATION_BEHAVIOUR.Near_Base_Ready:
                case FIELD_FORMATION_BEHAVIOUR.Relay_Ready:
                    behav.Player.ClearMovemet();
                    behav.Player.RemoveActAnimation("Run");
                    behav.Player.AddActAnimation(behav.startTime, "Idle");

                    Vector3 callBall = behav.Player.ballOrCatcherPos();

                    if (dManager.HIT_CATCH_MANAGER.SetupDone && !dManager.HIT_CATCH_MANAGER.PlayDone)
                    {
                        callBall = dManager.HIT_CATCH_MANAGER.CatchPos;
                    }
                    else if (dManager.THROW_CATCH_MANAGER.SetupDone && !dManager.THROW_CATCH_MANAGER.PlayDone)
                    {
                        if (dManager.THROW_CATCH_MANAGER.Player != null &&
                            dManager.THROW_MANAGER.Player != null && dManager.THROW_CATCH_MANAGER.Player == behav.Player)
                        {
                            callBall = dManager.THROW_MANAGER.Player.FootStepPos;
                        }
                    }
                    else if ((int)dManager.BallHavePlayer != 0)
                    {
                        DPlayer BallHavePlayer = dManager.GetDPlayer(dManager.BallHavePlayer);
                        if (BallHavePlayer != null)
                        {
                            callBall = BallHavePlayer.FootStepPos;
                        }
                    }

                    callBall.y = 0f;
                    behav.Player.AddActRotation(behav.startTime, DDefine.Fast_Rotation_Time, behav.Player.FootStepPos, callBall, true);
                    break;
                // Waiting at a base for a throw: TagNeed is always copied from the throw-catch
                // info, and TagType is set only for the receiver when a tag is needed.
                case FIELD_FORMATION_BEHAVIOUR.Base_Ready_Throw:
                    behav.Player.ClearMovemet();
                    behav.Player.RemoveActAnimation("Run");

                    behav.Player.SetParameterBool("TagNeed", dManager.THROW_CATCH_MANAGER.Info.tagNeed);

                    if (dManager.THROW_CATCH_MANAGER.Player != null &&
                        behav.Player == dManager.THROW_CATCH_MANAGER.Player &&
                        dManager.THROW_CATCH_MANAGER.Info.tagNeed)
                    {
                        // TagType 100 for ForeHand, 300 for BackHand and 200 otherwise. TagAct
                        // later adds TagType/100, so these become 1, 3 or 2.
                        int tagType = 200;
                        switch (dManager.THROW_CATCH_MANAGER.Info.Dir)
                        {
                            case DEFENSE_DIRECTION.ForeHand:
                                tagType = 100;
                                break;
                            case DEFENSE_DIRECTION.BackHand:
                                tagType = 300;
                                break;
                        }

                        behav.Player.SetParameter("TagType", tagType);
                    }

                    behav.Player.AddActAnimation(behav.startTime, "CatchWait");
                    // Defaults are the ball-or-catcher position and the current foot position.
                    // They are replaced only while a throw-catch is pending.
                    Vector3 catchPosition = behav.Player.ballOrCatcherPos();
                    Vector3 feetStep = behav.Player.FootStepPos;

                    if (dManager.THROW_CATCH_MANAGER.SetupDone && !dManager.THROW_CATCH_MANAGER.PlayDone)
                    {
                        if (dManager.THROW_CATCH_MANAGER.Player != null &&
                            dManager.THROW_MANAGER.Player != null && dManager.THROW_CATCH_MANAGER.Player == behav.Player)
                        {
                            catchPosition = dManager.THROW_MANAGER.Player.FootStepPos;
                        }

                        MBaseType Base = dManager.THROW_CATCH_MANAGER.Base;

                        // Without a tag and with a base index below 5, the foot spot on the base
                        // is computed from the catch position, and forceStep is recorded.
                        if ((int)Base < 5 && dManager.THROW_CATCH_MANAGER.Info.tagNeed == false)
                        {
                            bool forceStep = false;
                            feetStep = CalculateUtility.CalcFeetAdjustBaseCoverPos(Base, catchPosition,
                                behav.Player.isLeftHand, out forceStep);
                            // 새로 계산한 베이스 타기 계산 (기본으로 밟아야 하는 것이 아니면.. forced = false, 
                            behav.Player.SetOriginalFeetBaseCover(forceStep);
                        }
                    }

                    // endPos is overwritten with the step spot even when it stayed at the current
                    // foot position.
                    behav.endPos = feetStep;
                    catchPosition.y = 0f;

                    // A 0.2 s step to the spot is followed by facing the catch position from
                    // there.
                    behav.Player.AddActMove(behav.startTime, behav.startTime + 0.2f,
                        behav.Player.FootStepPos,
                        feetStep);

                    behav.Player.AddActRotation(behav.startTime, DDefine.Fast_Rotation_Time, feetStep, catchPosition, true);
                    break;
                case FIELD_FORMATION_BEHAVIOUR.Base_Hold_Ready:
                    // Unlike the other cases, LookAt and SetReady act immediately instead of
                    // queuing timed acts.
                    behav.Player.model.LookAt(new Vector3(0f, 0f, DDefine.Mound_Dist));
                    behav.Player.SetReady(0f, 0f, 100, false);
                    break;
                case FIELD_FORMATION_BEHAVIOUR.Look_Hit_Ball:
                    behav.Player.ClearMovemet();
                    // The player faces the ball's impact position 0, flattened to the ground, then
                    // gets a stand-and-turn after Default_Rotation_Time.
                    Vector3 toPos = dManager.Ball.GetImpactPosition(0);
                    toPos.y = 0f;
                    behav.Player.AddActAnimation(behav.startTime, "StandUp");
                    behav.Player.AddActRotation(behav.startTime, behav.startTime + DDefine.Default_Rotation_Time, behav.Player.FootStepPos, toPos);
                    behav.Player.AddActStandAndTurn(true, behav.startTime + DDefine.Default_Rotation_Time);
                    break;
                // Jogging uses run parameter 10 and a move ending at endTime.
                case FIELD_FORMATION_BEHAVIOUR.Jog_Near_Base:
                    behav.Player.ClearMovemet();
                    behav.Player.AddActMove(behav.startTime, behav.endTime, behav.Player.FootStepPos, behav.endPos);
                    behav.Player.AddActRotation(behav.startTime, DDefine.Default_Rotation_Time, behav.Player.FootStepPos, behav.endPos, false);
                    behav.Player.AddActAnimation(behav.startTime, "Run", "RunType", 10);
                    break;
                case FIELD_FORMATION_BEHAVIOUR.Walk_Near_Base:
                    behav.Player.ClearMovemet();
                    behav.Player.AddActMove(behav.startTime, behav.endTime, behav.Player.FootStepPos, behav.endPos);
                    behav.Player.AddActRotation(behav.startTime, DDefine.Default_Rotation_Time, behav.Player.FootStepPos, behav.endPos, false);
                    // Walking stops 1 s before endTime. If the trip is shorter than that, StopWalk
                    // starts at once and StartWalk is skipped. For example, start 2 and end 5 give
                    // a stop at 4; start 2 and end 2.5 give a stop at 2. Stand-and-turn follows 1
                    // s after the stop.
                    float stopStartTime = behav.endTime - 1;
                    if (stopStartTime < behav.startTime)
                    {
                        stopStartTime = behav.startTime;
                        behav.Player.AddActAnimation(stopStartTime, "StopWalk");
                    }
                    else
                    {
                        behav.Player.AddActAnimation(behav.startTime, "StartWalk");
                        behav.Player.AddActAnimation(stopStartTime, "StopWalk");
                    }
                    behav.Player.AddActStandAndTurn(true, stopStartTime + 1);
                    break;
                case FIELD_FORMATION_BEHAVIOUR.Dash_To_Ball:
                    behav.Player.ClearMovemet();

                    // Dash uses an accelerated move with a directional run and a delayed,
                    // run-type-specific turn, the same pattern as a catch approach.
                    behav.Player.AddActMoveAccel(behav.startTime, behav.endTime, behav.Player.FootStepPos, behav.endPos);

                    int dashRun = DPlayerFunc.GetDirectionalRunType(behav.Player, DEFENSE_RUN_TYPE.Fast, behav.endPos, Vector3.Normalize(Vector3.zero - behav.Player.FootStepPos));
                    behav.Player.AddActAnimation(behav.startTime, "Run", "RunType", dashRun);

                    Vector3 dashTargetPos = DPlayerFunc.GetRotateTarget_ByRunType(dashRun, behav.Player.FootStepPos, behav.endPos, behav.Player.isLeftHand);
                    behav.Player.AddActRotation(behav.startTime + AIFunc.GetRunStartRotateDelay(behav.Player.DefenseRole), DDefine.Run_Rotate_Duration,
                        behav.Player.FootStepPos, dashTargetPos, true);

                    break;

                // 가까운 곳 수비수가 허슬...
                case FIELD_FORMATION_BEHAVIOUR.Hustle_To_Ball:
                    // Hustle repeats the Dash sequence exactly.
                    behav.Player.ClearMovemet();

                    behav.Player.AddActMoveAccel(behav.startTime, behav.endTime, behav.Player.FootStepPos, behav.endPos);

                    int hustleRun = DPlayerFunc.GetDirectionalRunType(behav.Player, DEFENSE_RUN_TYPE.Fast, behav.endPos, Vector3.Normalize(Vector3.zero - behav.Player.FootStepPos));
                    behav.Player.AddActAnimation(behav.startTime, "Run", "RunType", hustleRun);

                    Vector3 hustlTargetPos = DPlayerFunc.GetRotateTarget_ByRunType(hustleRun, behav.Player.FootStepPos, behav.endPos, behav.Player.isLeftHand);
                    behav.Player.AddActRotation(behav.startTime + AIFunc.GetRunStartRotateDelay(behav.Player.DefenseRole), DDefine.Run_Rotate_Duration,
                        behav.Player.FootStepPos, hustlTargetPos, true);
                    break;
                // 캐치 동작 및 준비 자세 추가.
                case FIELD_FORMATION_BEHAVIOUR.Hustle_To_Ball_Action:
                    // The player faces endPos, then either stops or plays a hustle catch. In both
                    // cases, 1.1 s after startTime, a 0.4 s turn toward the hit-catch point
                    // follows.
                    behav.Player.ClearMovemet();

                    behav.Player.AddActRotation(behav.startTime, DDefine.Fast_Rotation_Time, behav.Player.FootStepPos, behav.endPos, true);

                    // Without a ball the catch position stays at the origin, so the distance check
                    // compares the foot position's distance from the origin.
                    Vector3 _catchPosition = Vector3.zero;
                    if (dManager != null && null != dManager.Ball)
                    {
                        BallPhysics ball = dManager.Ball;
                        Vector3 footStepPos = behav.Player.FootStepPos;
                        // The ball is sampled at the time GetZPosTime returns for the player's
                        // distance from the origin.
                        float zPosTime = ball.GetZPosTime(footStepPos.magnitude);
                        _catchPosition = dManager.Ball.GetPosition(zPosTime);
                    }
                    bool expiredCatch = false;
                    // 캐치 가능한 Y 높이가 있다.
                    if (_catchPosition.y > DDefine.Hustle_Ball_Height_Max)
                    {
                        // A catch point higher than Hustle_Ball_Height_Max, or horizontally
                        // farther than Hustle_Ball_Distance_Max, counts as out of reach.
                        expiredCatch = true;
                    }
                    // 캐치 가능한 거리가 있다.
                    if (Vector3.Distance(behav.Player.FootStepPos, new Vector3(_catchPosition.x, 0f, _catchPosition.z)) >
                        DDefine.Hustle_Ball_Distance_Max)
                    {
                        expiredCatch = true;
                    }

                    if (expiredCatch)
                    {
                        // Out of reach: stop with RunStop parameter 0, no catch.
                        behav.Player.AddActAnimation(behav.startTime, "RunStop", "RunStopType", 0);
                    }
                    else
                    {
                        // Height is scaled by 100 and combined with the current RunType to pick
                        // the motion. For example, a height of 0.85 gives 85.
                        float YMoundRatio = _catchPosition.y * 100f;
                        int RunType = behav.Player.GetParameter("RunType");
                        int motionId = 0;

                        motionId = DActFunc.GetHustleCatchParameter(YMoundRatio, RunType);

                        // The table row's ParameterValue sets HitCatchType, and the catch goes
                        // straight to its end motion.
                        DHitCatchMotionInfo data = DHitCatchMotionInfoTBL.GetData(motionId);
                        behav.Player.SetParameterBool("HitCatchToEndMotion", true);
                        behav.Player.SetParameter("HitCatchType", data.ParameterValue);
                        behav.Player.AddActAnimation(behav.startTime, "HitCatch");
                    }


                    // 볼을 잡은 후 캐치 위치 방향으로 회전
                    behav.Player.AddActRotation(behav.startTime + 1.1f, 0.4f, behav.Player.FootStepPos, dManager.HIT_CATCH_MANAGER.CatchPos);
                    break;

                case FIELD_FORMATION_BEHAVIOUR.Look_Hit_Ball_Pitcher:
                case FIELD_FORMATION_BEHAVIOUR.Hustle_LineDrive_Pitcher:
                    // Pending animations and rotations from startTime are cleared along with
                    // movement.
                    behav.Player.ClearNotStartAct(D_ACT_TYPE.Animation, behav.startTime);
                    behav.Player.ClearNotStartAct(D_ACT_TYPE.Rotation, behav.startTime);
                    behav.Player.ClearMovemet();

                    switch ((DEFENSE_READY_TYPE)behav.parameter)
                    {
                        case DEFENSE_READY_TYPE.Pitcher_WatchHitBall_L1:
                        case DEFENSE_READY_TYPE.Pitcher_WatchHitBall_L2:
                            if (behav.Player.model != null)
                            {
                                // L1/L2 face the direction to endPos rotated 135°: −135° for
                                // right-handed pitchers, +135° for left-handed ones.
                                var fTargetForwardL2 = behav.endPos - behav.Player.FootStepPos;
                                Vector3 fTargetForwardL1;
                                if (behav.Player.isLeftHand == true)
                                    fTargetForwardL1 = CalculateUtility.RotateVectorToAngle(fTargetForwardL2, 135f);
                                else
                                    fTargetForwardL1 = CalculateUtility.RotateVectorToAngle(fTargetForwardL2, -135f);


                                behav.Player.AddActRotation(behav.startTime, DDefine.Default_Rotation_Time,
                                    behav.Player.FootStepPos, fTargetForwardL1 + behav.Player.FootStepPos);
                            }
                            break;
                        case DEFENSE_READY_TYPE.Pitcher_WatchHitBall_R1:
                        case DEFENSE_READY_TYPE.Pitcher_WatchHitBall_R2:
                            // R1/R2 face the point reflected through the pitcher, which means
                            // directly away from endPos.
                            if (behav.Player.model != null)
                            {
                                // 180 - Rotate
                                behav.Player.AddActRotation(behav.startTime, DDefine.Default_Rotation_Time,
                                    behav.Player.FootStepPos, 2 * behav.Player.FootStepPos - behav.endPos, true);
                            }
                            break;
                    }


                    // The ready pose uses the behaviour's parameter for every ready type, even
                    // those without a rotation case.
                    behav.Player.AddActAnimation(behav.startTime, "DefenseReady", "DefenseReadyType", behav.parameter);
                    break;
                case FIELD_FORMATION_BEHAVIOUR.Stop_Dash_To_Ball:
                    behav.Player.ClearMovemet();
                    behav.Player.AddActAnimation(behav.startTime, "RunStop", "RunStopType", 0);
                    break;


                // 필드 진형 대기
                case FIELD_FORMATION_BEHAVIOUR.Move_To_Defense_Position:
                    // Moving to a defensive position jogs (parameter 10) to endPos after clearing
                    // pending animations and rotations.
                    behav.Player.ClearNotStartAct(D_ACT_TYPE.Animation, behav.startTime);
                    behav.Player.ClearNotStartAct(D_ACT_TYPE.Rotation, behav.startTime);

                    behav.Player.ClearMovemet();
                    behav.Player.AddActMove(behav.startTime, behav.endTime, behav.Player.FootStepPos, behav.endPos);
                    behav.Player.AddActRotation(behav.startTime, DDefine.Default_Rotation_Time, behav.Player.FootStepPos, behav.endPos, false);
                    behav.Player.AddActAnimation(behav.startTime, "Run", "RunType", 10);
                    break;
                // First-base positioning plays ready parameter 101 in place with no move or turn.
                case FIELD_FORMATION_BEHAVIOUR.To_Defense_Position_1B:
                    behav.Player.ClearNotStartAct(D_ACT_TYPE.Animation, behav.startTime);
                    behav.Player.ClearNotStartAct(D_ACT_TYPE.Rotation, behav.startTime);
                    behav.Player.ClearMovemet();
                    behav.Player.AddActAnimation(behav.startTime, "DefenseReady", "DefenseReadyType", 101);
                    break;
                // Ready in position faces the origin.
                case FIELD_FORMATION_BEHAVIOUR.Ready_Defense_Position:
                    behav.Player.ClearMovemet();
                    behav.Player.AddActAnimation(behav.startTime, "DefenseReady");
                    behav.Player.AddActRotation(behav.startTime,
                        DDefine.Default_Rotation_Time,
                        behav.Player.FootStepPos, Vector3.zero, true);
                    break;
                // Standing idle plays StopWalk, then a stand-and-turn 1 s later.
                case FIELD_FORMATION_BEHAVIOUR.Idle_Stand:
                    behav.Player.ClearMovemet();
                    behav.Player.AddActAnimation(behav.startTime, "StopWalk");
                    behav.Player.AddActStandAndTurn(true, behav.startTime + 1f);
                    break;
                case FIELD_FORMATION_BEHAVIOUR.Go_Dugout:
                    {
                        // 달리기 멈춘 후 애니메이션 리셋
                        behav.Player.RemoveStandAndTurn();
                        behav.Player.ClearNotStartAct(D_ACT_TYPE.Animation, behav.startTime);
                        behav.Player.ClearNotStartAct(D_ACT_TYPE.Rotation, behav.startTime);

                        behav.Player.ClearMovemet();

                        // A negative goDugoutType means no preset. Back-facing players get type 4,
                        // and others get 0 or 1 at random.
                        int dugouttype = behav.Player.goDugoutType;
                        float dugoutRotAngle;
                        // Direction compares the current forward vector with the direction to the
                        // dugout target endPos.
                        var dugoutDirection = DPlayerFunc.CalcDirection_Narrow_Side(
                            behav.Player.transform.forward,
                            behav.Player.isLeftHand,
                            behav.endPos - behav.Player.FootStepPos, out dugoutRotAngle);

                        if (dugouttype < 0)
                        {
                            if (dugoutDirection == DEFENSE_DIRECTION.Back)
                            {
                                dugouttype = 4;
                            }
                            else
                            {
                                dugouttype = Random.Range(0, 2);
                            }
                        }

                        // 이곳에서 지속적으로 Startime은 실행시간.
                        float rotateTime = behav.startTime;
                        // The turn toward the dugout is delayed by type: Fast_Rotation_Time for 0,
                        // 1 and 3, 1.0 s for 2, 1.5 s for 4, and none for other values.
                        switch (dugouttype)
                        {
                            case 0: rotateTime = behav.startTime + DDefine.Fast_Rotation_Time; break;
                            case 1: rotateTime = behav.startTime + DDefine.Fast_Rotation_Time; break;
                            case 2: rotateTime = behav.startTime + 1.0f; break;
                            case 3: rotateTime = behav.startTime + DDefine.Fast_Rotation_Time; break;
                            case 4: rotateTime = behav.startTime + 1.5f; break;
                        }
                        // Mound checking is switched off before the walk-off animation and turn
                        // are queued.
                        behav.Player.SetMoundCheckException(false);
                        behav.Player.AddActAnimation(behav.startTime, "GoDugOut", "GoDugOutType", dugouttype);
                        behav.Player.AddActRotation(rotateTime, DDefine.InningEnd_Rotation_Time, behav.Player.FootStepPos, behav.endPos, true);
                    }
                    break;
            }
        }
        #endregion
    }

}
