/*
 * When a ball is hit, this code works out which defensive player fields it and how. OnHit clears
 * the previous result and turns the ball's bounces into catchable time windows in
 * CatchableBoundBallList. It then asks each fielder for a best reach through
 * DHitCatchFunc.Calc_Best_Reach_Time, picks one with Decide_Catch, and may swap that pick for a
 * safe-speed catch in SafeCatchCheck. Setup_By_Network builds the same single Info from received
 * values instead of computing it. The read-only properties expose Info and return defaults while
 * it is null. DLoseBallCatchManager keeps its own always-allocated Info for a player walking
 * toward a loose ball.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Gong.Mechanism
{
    public class DHitCatchManager
    {
        #region
        /// <summary>
        /// Owning defense manager, used for player lookup, the current time (CurTime) and the live
        /// ball.
        /// </summary>
        private DefenseManager dManager;
        /// <summary>
        /// The chosen catch. Null means no catch has been decided, and every property below checks
        /// for that first.
        /// </summary>
        private DHitCatchInfo Info;

        /// <summary>
        /// Rebuilt on each hit by Parse_Ball_Catchable_Range with up to two windows per bounce.
        /// OnHit and SafeCatchCheck pass it to Calc_Best_Reach_Time.
        /// </summary>
        public List<DHitCatchParseBoundBall> CatchableBoundBallList = new List<DHitCatchParseBoundBall>();

        /// <summary>
        /// Set to the catch time at the end of OnHit or Setup_By_Network. Reset does not clear it,
        /// so it keeps the last value when no catch is found.
        /// </summary>
        public float MoveEndTime;

        public DHitCatchManager(DefenseManager cm)
        {
            dManager = cm;

            // Starts with no catch: both flags false and Info null.
            Reset();
        }

        /// <summary>
        /// True only after OnHit found a catch or Setup_By_Network received one. Reset clears it.
        /// </summary>
        public bool SetupDone { get; set; }
        public bool PlayDone { get; set; }

        public DPlayer CatchPlayer
        {
            get
            {
                if (Info == null)
                {
                    return null;
                }

                return Info.Player;
            }
        }

        /// <summary>
        /// Returns ePP_NONE when either Info or its player is missing.
        /// </summary>
        public E_PLAYER_POSITION CatchPlayerRole
        {
            get
            {
                if (Info == null)
                {
                    return E_PLAYER_POSITION.ePP_NONE;
                }else
                {
                    if (Info.Player == null)
                    {
                        return E_PLAYER_POSITION.ePP_NONE;
                    }
                }

                return Info.Player.DefenseRole;
            }
        }

        /// <summary>
        /// The outfield roles LF, CF and RF give false. Every other role, including P and C, counts
        /// as an infield catch.
        /// </summary>
        public bool InfieldCatch
        {
            get
            {
                if (Info == null)
                {
                    return false;
                }

                if (Info.Player.DefenseRole == E_PLAYER_POSITION.ePP_LF || Info.Player.DefenseRole == E_PLAYER_POSITION.ePP_CF || Info.Player.DefenseRole == E_PLAYER_POSITION.ePP_RF)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Returns float.MaxValue without a catch, so any comparison against a current time reads
        /// it as not yet reached.
        /// </summary>
        public float Time
        {
            get
            {
                if (Info == null)
                {
                    return float.MaxValue;
                }

                return Info.Time;
            }
        }

        public DEFENSE_HIT_CATCH_TYPE CatchType
        {
            get
            {
                if (Info == null)
                {
                    return DEFENSE_HIT_CATCH_TYPE.None;
                }

                return Info.Type;
            }
        }
        public Vector3 CatchPos
        {
            get
            {
                if (Info == null)
                {
                    return Vector3.zero;
                }

                return Info.Position;
            }
        }

        public Vector3 StartPos
        {
            get
            {
                if (Info == null)
                {
                    return Vector3.zero;
                }

                return Info.StartPos;
            }
        }

        public DHitCatchMotionInfo MotionData
        {
            get
            {
                if (Info == null)
                {
                    return null;
                }

                return Info.MotionInfo;
            }
        }

        /// <summary>
        /// Without Info this falls back to AT_BALL_REACH_TIME, the same fallback Setup_By_Network
        /// uses when the motion lookup fails.
        /// </summary>
        public HIT_CATCH_MOVE_TYPE MoveType
        {
            get
            {
                if (Info == null)
                {
                    return HIT_CATCH_MOVE_TYPE.AT_BALL_REACH_TIME;
                }

                return Info.MoveType;
            }
        }

        public bool IsToEndMotion
        {
            get
            {
                if (Info == null)
                {
                    return false;
                }

                return Info.IsToEndMotion;
            }
        }

        /// <summary>
        /// Clears only the flags and Info. CatchableBoundBallList and MoveEndTime keep their
        /// previous contents.
        /// </summary>
        public void Reset()
        {
            SetupDone = false;
            PlayDone = false;
            Info = null;
        }

        /// <summary>
        /// True while a running-catch motion (RunMotion equal to 1) is still inside its delay
        /// window. For example, with a catch Time of 2.0 and a Running_Catch_Delay of 0.3, this
        /// stays true until CurTime reaches 2.3.
        /// </summary>
        public bool IsOnRunningCatch()
        {
            if (!SetupDone)
            {
                return false;
            }

            if (MotionData == null)
            {
                return false;
            }

            if (MotionData.RunMotion != 1)
            {
                return false;
            }

            if (Time + DDefine.Running_Catch_Delay > dManager.CurTime)
            {
                return true;
            }


            return false;
        }

        /// <summary>
        /// Gives the unit direction from the start position to the catch point. Unity's
        /// Vector3.Normalize returns zero when both points coincide, and before setup the method
        /// returns zero as well.
        /// </summary>
        public Vector3 GetMoveVector()
        {
            if (!SetupDone)
            {
                return Vector3.zero;
            }

            return Vector3.Normalize(CatchPos - StartPos);
        }

        /// <summary>
        /// For every bounce slot, GetCatchableRange yields two windows: reachTime to tempLeaveTime,
        /// and tempReachtime to leaveTime. Those times are relative to the bounce, so each is
        /// shifted by GetStartTime() to make it absolute, and the positions are sampled with
        /// CalcPosition.
        /// </summary>
        public void Parse_Ball_Catchable_Range(BallPhysics ball)
        {
            CatchableBoundBallList.Clear();

            for (int i = 0; i < BallPhysicsUtil.cfBallImpactCount; i++)
            {
                bool add = true;

                float reachTime;
                float tempReachtime;
                float leaveTime;
                float tempLeaveTime;

                BallBounceItem item = ball.GetBallBounceItem(i);

                // A null slot or a NaN start height means the bounce has no usable trajectory, so
                // it contributes no windows.
                if (item == null || float.IsNaN(item.m_v3StartPos.y))
                {
                    continue;
                }

                if (!item.IsUsed)
                {
                    continue;
                }

                // Bounces for which GetCatchableRange returns false add nothing to the list.
                if (!item.GetCatchableRange(1.95f, out reachTime, out tempLeaveTime, out tempReachtime, out leaveTime))
                {
                    continue;
                }

                // The first window is kept only if it starts strictly before the second. For
                // example, reachTime 0.8 with tempReachtime 0.8 keeps only the second window.
                if (reachTime >= tempReachtime)
                {
                    add = false;
                }

                DHitCatchParseBoundBall catchable;

                if (add)
                {
                    // The first window runs from the reach time to the temporary leave time,
                    // converted to absolute time by adding the bounce start.
                    catchable = new DHitCatchParseBoundBall(reachTime + item.GetStartTime(), tempLeaveTime + item.GetStartTime(), item.CalcPosition(reachTime), item.CalcPosition(tempLeaveTime), i);

                    CatchableBoundBallList.Add(catchable);
                }

                // Whenever a range exists, the second window is added regardless of the first.
                DHitCatchParseBoundBall catchable2 = new DHitCatchParseBoundBall(tempReachtime + item.GetStartTime(), leaveTime + item.GetStartTime(), item.CalcPosition(tempReachtime), item.CalcPosition(leaveTime), i);

                CatchableBoundBallList.Add(catchable2);
            }
        }

        /// <summary>
        /// Must run in this order. Parse fills the windows that both Calc_Best_Reach_Time and
        /// SafeCatchCheck read, and Info is only set up once a candidate survives both Decide_Catch
        /// and SafeCatchCheck.
        /// </summary>
        public void OnHit(BallPhysics ball)
        {
            Reset();

            Parse_Ball_Catchable_Range(ball);

            List<DHitCatchInfo> catchDetailList = new List<DHitCatchInfo>();
            // Walks the roles from ePP_P to ePP_RF in enum order and skips roles that have no
            // player.
            for (E_PLAYER_POSITION i = E_PLAYER_POSITION.ePP_P; i <= E_PLAYER_POSITION.ePP_RF; ++i)
            {
                DPlayer player = dManager.GetDPlayer(i);
                if (null == player)
                    continue;

                // Refreshes the player's dynamic and tough catch flags before they choose the
                // speed type below.
                player.SetToughDynamicCatchChance();

                // DynamicCatch takes precedence over ToughCatch. With neither flag set, the player
                // runs at SafeSpeed.
                HIT_CATCH_SPEED_TYPE catchSpeedType = HIT_CATCH_SPEED_TYPE.SafeSpeed;
                if (player.DynamicCatch)
                {
                    catchSpeedType = HIT_CATCH_SPEED_TYPE.DynamicSpeed;
                }
                else if (player.ToughCatch)
                {
                    catchSpeedType = HIT_CATCH_SPEED_TYPE.ToughSpeed;
                }

                DHitCatchInfo catchDetail;
                DHitCatchFunc.Calc_Best_Reach_Time(ball, player, CatchableBoundBallList, catchSpeedType, out catchDetail);

                if (catchDetail != null)
                {
                    catchDetailList.Add(catchDetail);
                }

            }
            // Decide_Catch can return null, and SafeCatchCheck passes null straight through, so
            // Info may remain null.
            Info = Decide_Catch(catchDetailList);

            Info = SafeCatchCheck(Info, ball);
            if (Info != null)
            {
                Debug.LogFormat("{0} 선수의 {1} 캐치 발동", Info.Player.DefenseRole, Info.CatchSpeedType);

                // Details are set up before SetupDone turns true, so readers of SetupDone see a
                // complete Info.
                Info.SetupDetail(ball);

                SetupDone = true;


                // For reach-time moves that are not fence plays and land more than 90 units from
                // the origin, a ray is cast at height 0.2 from the player's foot toward the catch
                // point, 3 units longer than the gap. Any VisCollision hit sets IsPlayerFenceHit.
                // For example, with the catch 20 units from the player, the ray is 23 units long.
                if (Info.MoveType == HIT_CATCH_MOVE_TYPE.AT_BALL_REACH_TIME ||
                    Info.MoveType == HIT_CATCH_MOVE_TYPE.AT_BALL_REACH_TIME_2STEP)
                {
                    if (!Info.IsFencePlay)
                    {
                        if (Info.Position.magnitude > 90.0f)
                        {
                            RaycastHit hitInfo;
                            Vector3 startPos = Info.Position;
                            Vector3 endPos = Info.Player.FootStepPos;

                            endPos.y = startPos.y = 0.2f;

                            int mask = CalculateUtility.MakeLayer(GameObjectLayer.VisCollision);

                            if (Physics.Raycast(endPos, startPos - endPos, out hitInfo, Vector3.Distance(endPos, startPos) + 3.0f, mask))
                            {
                                Info.IsPlayerFenceHit = true;
                            }
                        }
                    }
                }


                // Reached only when a catch exists, so MoveEndTime otherwise keeps its earlier
                // value.
                MoveEndTime = Time;
            }


        }

        /// <summary>
        /// Rebuilds Info from values received over the network instead of searching for a catch.
        /// The catch point arrives as a ground position (y = 0) with the height given separately.
        /// If the role has no player, the method returns with Info null and SetupDone false.
        /// </summary>
        public void Setup_By_Network(byte hitBallCatchType,
                                     byte defenseRole,
                                     byte catchType,
                                     byte catchSpeedType,
                                     byte Dir,
                                     byte MoveType,
                                     bool IsFly,
                                     bool IsFencePlay,
                                     float posX,
                                     float posZ,
                                     float Height,
                                     float Time,
                                     float CatchAngle,
                                     float BallSpeed,
                                     float AverageSpeedOfPlayer,
                                     float RemainTimeWithBestSpeed,
                                     int MotionParameter)
        {
            Reset();

            DPlayer player = dManager.GetDPlayer((E_PLAYER_POSITION)defenseRole);
            if (null == player)
            {
                return;
            }

            // Stores the received hit-ball catch type in the shared info container.
            Instance.INFO_CONTAINER.SetHitBallCatchType((HITBALL_CATCH_TYPE)hitBallCatchType);
            
            Info = new DHitCatchInfo();
            Info.Setup(player, IsFly, new Vector3(posX, 0, posZ), Time, Height);
            Info.Type = (DEFENSE_HIT_CATCH_TYPE)catchType;
            Info.CatchSpeedType = (HIT_CATCH_SPEED_TYPE)catchSpeedType;
            Info.Dir = (DEFENSE_DIRECTION)Dir;
            Info.MoveType = (HIT_CATCH_MOVE_TYPE)MoveType;
            Info.IsFencePlay = IsFencePlay;
            Info.CatchAngle = CatchAngle;
            Info.BallSpeed = BallSpeed;
            Info.AverageSpeedOfPlayer = AverageSpeedOfPlayer;
            Info.RemainTimeWithBestSpeed = RemainTimeWithBestSpeed;

            // Looks up the motion by the received id. If that id is not found, the method forces
            // AT_BALL_REACH_TIME and falls back to id 1.
            Info.MotionInfo = DHitCatchMotionInfoTBL.GetData(MotionParameter);

            if (Info.MotionInfo == null)
            {
                Info.MoveType = HIT_CATCH_MOVE_TYPE.AT_BALL_REACH_TIME;
                Info.MotionInfo = DHitCatchMotionInfoTBL.GetData(1);       //Normal
            }

            // Unlike OnHit, this path sets the player's state and motion timing directly. For
            // example, a catch Time of 3.0 with a DelayTime of 0.5 gives a CatchDelayEndTime of
            // 3.5.
            Info.Player.State = DEFENSE_STATE_TYPE.HitCatch;
            // Checked again because the fallback lookup of id 1 can also return null.
            if (Info.MotionInfo != null)
            {
                Info.Player.CatchDelayEndTime = Info.Time + Info.MotionInfo.DelayTime;
                Info.Player.EndMotionTime = Info.Time + Info.MotionInfo.CommonEndMotionTime;
            }

            // Same fence raycast as in OnHit, applied to the received catch point.
            if (Info.MoveType == HIT_CATCH_MOVE_TYPE.AT_BALL_REACH_TIME ||
                Info.MoveType == HIT_CATCH_MOVE_TYPE.AT_BALL_REACH_TIME_2STEP)
            {
                if (!Info.IsFencePlay)
                {
                    if (Info.Position.magnitude > 90.0f)
                    {
                        RaycastHit hitInfo;
                        Vector3 startPos = Info.Position;
                        Vector3 endPos = Info.Player.FootStepPos;

                        endPos.y = startPos.y = 0.2f;

                        int mask = CalculateUtility.MakeLayer(GameObjectLayer.VisCollision);

                        if (Physics.Raycast(endPos, startPos - endPos, out hitInfo, Vector3.Distance(endPos, startPos) + 3.0f, mask))
                        {
                            Info.IsPlayerFenceHit = true;
                        }
                    }
                }
            }
            // Here Time is the method parameter, which shadows the property, so this stores the
            // received catch time.
            MoveEndTime = Time;

            // Set last, so the early return for a missing player leaves it false.
            SetupDone = true;
        }

        /// <summary>
        /// 모든 선수들이 도달할 수 있는 시간을 계산후 가장 빨리 도달할수 있는 선수를 반환
        /// </summary>
        /// <param name="catchDetailList">계산에 참여할 선수들의 캐치 정보 리스트</param>
        DHitCatchInfo Decide_Catch(List<DHitCatchInfo> catchDetailList)
        {
            // bestIdx tracks the earliest candidate of any kind. Fly catches are also compared
            // here, while infielder ground catches beyond Infielder_Catch_Max_Dist are dropped.
            float minTime = float.MaxValue;
            int bestIdx = -1;

            // An index into flyBallCatchList, not into catchDetailList.
            int flyBallTargetIndex = -1;
            List<DHitCatchInfo> flyBallCatchList = new List<DHitCatchInfo>();
            for (int i = 0; i < catchDetailList.Count; i++)
            {
                if (catchDetailList[i] == null)
                {
                    continue;
                }

                if (null == catchDetailList[i].Player)
                {
                    continue;
                }

                // A fly candidate is collected and then still falls through to the earliest-time
                // comparison below.
                if (catchDetailList[i].IsFly)
                {
                    flyBallCatchList.Add(catchDetailList[i]);
                }
                else
                {
                    if (catchDetailList[i].Player.isInfielder)
                    {
                        Vector3 p = catchDetailList[i].Position;
                        // An infielder's ground catch beyond the maximum distance is skipped
                        // before the time comparison.
                        if (p.magnitude > DDefine.Infielder_Catch_Max_Dist)
                        {
                            continue;
                        }
                    }
                }
                if (catchDetailList[i].Time < minTime)
                {
                    minTime = catchDetailList[i].Time;
                    bestIdx = i;
                }
            }

            // 뜬공일 경우 선수들이 확실히 캐치한다고 가정
            // 선수들의 캐치 결과가 뜬공이고 가장 가까운 선수를 선택
            if (flyBallCatchList.Count > 0)
            {
                // From here on, minTime holds a distance rather than a time.
                minTime = float.MaxValue;

                for (int i = 0; i < flyBallCatchList.Count; i++)
                {
                    if (flyBallCatchList[i] == null || null == flyBallCatchList[i].Player)
                        continue;

                    // The distance from the fielder's current foot position to the catch point, so
                    // the closest fielder wins.
                    float dist = Vector3.Distance(flyBallCatchList[i].Position, flyBallCatchList[i].Player.FootStepPos);
                    bool minProcess = false;

                    // 뜬공에서 캐치할 수 있는 선수들이 내야수, 외야수 동시 존재시 내야수 우선 체크. 조건은 땅위의 충돌이 생김
                    if (flyBallTargetIndex >= 0)
                    {
                        // If the current pick is an infielder whose catch point lies beyond
                        // Infielder_Catch_Max_Dist, an outfielder candidate replaces it regardless
                        // of distance. For example, with a limit of 35 and the infielder's point
                        // at 40, an outfielder 20 units away replaces an infielder only 5 away.
                        if (flyBallCatchList[flyBallTargetIndex] != null
                            && null != flyBallCatchList[flyBallTargetIndex].Player
                            && flyBallCatchList[flyBallTargetIndex].Player.isInfielder
                            && !flyBallCatchList[i].Player.isInfielder)
                        {
                            if (DDefine.Infielder_Catch_Max_Dist < flyBallCatchList[flyBallTargetIndex].Position.magnitude)
                            {
                                minProcess = true;
                            }
                        }
                    }

                    // The comparison is strict, so ties keep the earlier entry in role order.
                    if (dist < minTime || minProcess)
                    {
                        minTime = dist;
                        flyBallTargetIndex = i;
                    }
                }

                // When a fly pick is found it is returned here, and the ground-ball yield rules
                // below are skipped.
                if (flyBallTargetIndex >= 0 &&
                    flyBallTargetIndex < flyBallCatchList.Count)
                {
                    return flyBallCatchList[flyBallTargetIndex];
                }
            }
            
            // 주자가 있다고 가정하고, 1B 땅볼이 왔을때, 종료 시각을 기준으로, 병살 체크
            if (bestIdx >= 0 &&
                bestIdx < catchDetailList.Count)
            {
                // 1루수가 최단 거리에 존재할때
                if (catchDetailList[bestIdx].Player.DefenseRole == E_PLAYER_POSITION.ePP_1B)
                {
                    // 2루로 던질 수 있는지
                    bool canThrowTo2B = false;

                    // Out가 2개 발생한 상황
                    if (Instance.INFO_CONTAINER.outCount == 2)
                    {
                        // Any single condition among two outs, no live runners, or an LRValue
                        // magnitude under 30 enables the yield. For example, an LRValue of -12 is
                        // enough on its own.
                        canThrowTo2B = true;
                    }

                    // 현재 살아 남은 주자가 있는지
                    if (AIFunc.GetRunnerCount(RunnerCountType.alive) == 0)
                    {
                        canThrowTo2B = true;
                    }

                    // 페어존에 들어갔는지 체크
                    if (Mathf.Abs(Instance.INFO_CONTAINER.LRValue) < 30.0f)
                    {
                        canThrowTo2B = true;
                    }

                    // 2루 or 2루 없을 경우 P한테 체크
                    if (canThrowTo2B)
                    {
                        // 2루 커버가 가능한지 체크
                        for (int i = 0; i < catchDetailList.Count; ++i)
                        {
                            // The second baseman takes the ball from the first baseman if his time
                            // is below Yield1BTo2BTime. Otherwise the pitcher is checked against
                            // Yield1BToPTime.
                            E_PLAYER_POSITION position = catchDetailList[i].Player.DefenseRole;

                            if (position != E_PLAYER_POSITION.ePP_2B)
                                continue;

                            if (catchDetailList[i].Time < DDefine.Yield1BTo2BTime)
                            {
                                return catchDetailList[i];
                            }
                        }

                        // p의 커버가 가능한지 체크
                        for (int i = 0; i < catchDetailList.Count; ++i)
                        {
                            E_PLAYER_POSITION position = catchDetailList[i].Player.DefenseRole;

                            if (position != E_PLAYER_POSITION.ePP_P)
                                continue;

                            if (catchDetailList[i].Time < DDefine.Yield1BToPTime)
                            {
                                return catchDetailList[i];
                            }
                        }
                    }
                }


                // 3루수가 최단 거리에 존재할때
                if (catchDetailList[bestIdx].Player.DefenseRole == E_PLAYER_POSITION.ePP_3B)
                {
                    // 2루 혹은 3루에 주자가 존재할 때, 유격수가 커버 갈 수 있을 경우
                    bool bCoverRange = false;

                    // A runner on second or on third enables the shortstop check.
                    if (Instance.OFFENSE_MANAGER.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_2B) != null)
                    {
                        bCoverRange = true;
                    }
                    if (Instance.OFFENSE_MANAGER.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_3B) != null)
                    {
                        bCoverRange = true;
                    }

                    if (bCoverRange)
                    {
                        for (int i = 0; i < catchDetailList.Count; ++i)
                        {
                            E_PLAYER_POSITION position = catchDetailList[i].Player.DefenseRole;

                            if (position != E_PLAYER_POSITION.ePP_SS)
                                continue;

                            // 유격수가 3루수보다 0.5초 이내로 늦다면 유격수 활용
                            if (catchDetailList[i].Time < catchDetailList[bestIdx].Time + 0.5f)
                            {
                                // For example, if the third baseman needs 1.8 and the shortstop
                                // 2.2, the shortstop is chosen because 2.2 is less than 2.3.
                                return catchDetailList[i];
                            }
                        }
                    }
                }
                // When no yield applies, the earliest candidate is used.
                return catchDetailList[bestIdx];
            }            

            // Returns null only when no candidate passed the filters.
            return null;
        }

        public void Update()
        {
        }

        /// <summary>
        /// Applies only to a non-safe catch that is neither a line drive nor a fence play. It
        /// recomputes the same player's catch at SafeSpeed and keeps that result only if the catch
        /// kind is the same, a fly catch is at least height 1, and an infielder's point lies
        /// between Mound_Dist and 50. The safe point must also be within the distance limit, and it
        /// must not be later than the time limit allows. Otherwise the original Info is returned.
        /// </summary>
        DHitCatchInfo SafeCatchCheck(DHitCatchInfo Info, BallPhysics Ball)
        {
            if(Info == null || null == Info.Player)
            {
                return Info;
            }

            if(Info.IsLinedrive || Info.IsFencePlay)
            {
                return Info;
            }

            if (Info.CatchSpeedType == HIT_CATCH_SPEED_TYPE.SafeSpeed)
            {
                return Info;
            }

            DHitCatchInfo Temp;

            // Reads the windows built for this hit, so it has to run after
            // Parse_Ball_Catchable_Range.
            DHitCatchFunc.Calc_Best_Reach_Time(Ball, Info.Player, CatchableBoundBallList, HIT_CATCH_SPEED_TYPE.SafeSpeed, out Temp);

            if (Temp == null)
            {
                return Info;
            }

            if (Info.IsFly != Temp.IsFly)
            {
                return Info;
            }

            if (Info.IsFly && Temp.IsFly)
            {
                if(Temp.Height < 1f)
                {
                    return Info;
                }
            }

            if (Temp.Player.isInfielder)
            {
                Vector3 pos = Temp.Position;
                if (pos.magnitude > 50.0f)
                {
                    return Info;
                }
                if (Temp.Position.magnitude < DDefine.Mound_Dist)
                {
                    return Info;
                }
            }


            if (DDefine.Safe_Catch_Distance_Diff < Vector3.Distance(Info.Position, Temp.Position))
            {
                return Info;
            }

            // Only later safe times are limited. For example, with a limit of 0.2, an original
            // time of 2.0 and a safe time of 2.1, the difference of 0.1 passes. An earlier safe
            // time always passes this check.
            if (DDefine.Safe_Catch_Time_Diff < Temp.Time - Info.Time)
            {
                return Info;
            }

            return Temp;
        }
        /// <summary>
        /// For infield ground balls (the catcher excluded), this can turn the catch into waiting
        /// for the ball. It finds when the ball reaches the player's distance from the origin, and
        /// converts the catch only if that time is within the wait limit, later than the planned
        /// catch, below height 1, and reachable at DynamicSpeed with 0.4 seconds to spare.
        /// </summary>
        DHitCatchInfo WaitCatchCheck(DHitCatchInfo Info, BallPhysics Ball)
        {
            if (Info == null || null == Info.Player)
            {
                return Info;
            }

            if (Info.IsLinedrive || Info.IsFencePlay || Info.IsFly)
            {
                return Info;
            }


            bool checkOk = false;
            float maxWaitTime = DDefine.WaitCatchCheckMaxTime;

            if (Utility.IsInFielder(Info.Player.DefenseRole) && Info.Player.DefenseRole != E_PLAYER_POSITION.ePP_C)
            {
                if (Instance.INFO_CONTAINER.outCount >= 2)
                {
                    checkOk = true;
                }

                // With no live runners the check is enabled. Otherwise a runner on first enables
                // it and switches to the double-play wait limit, and two outs alone also enable
                // it.
                if (AIFunc.GetRunnerCount(RunnerCountType.alive) == 0)
                {
                    checkOk = true;
                }
                else
                {
                    if (Instance.OFFENSE_MANAGER.GetRunner(runnerIndex.Runner1B) != null)
                    {
                        checkOk = true;
                        maxWaitTime = DDefine.WaitCatchCheckMaxTime_DoublePlay;
                    }
                }
            }


            if (checkOk)
            {
                float Zt = Ball.GetZPosTime(Info.Player.FootStepPos.magnitude);
                if (Zt <= maxWaitTime)
                {
                    Vector3 LPos = Ball.GetPosition(Zt);
                    if (Zt > Info.Time && LPos.y < 1f)
                    {
                        Vector3 Temp = new Vector3(LPos.x, 0, LPos.z);
                        float Ft = Info.Player.Catch_Reach_Time(Temp, HIT_CATCH_SPEED_TYPE.DynamicSpeed);
                        // For example, Ft 1.5 plus 0.4 gives 1.9, which is below a Zt of 2.0, so
                        // the player arrives and waits.
                        if (Ft + 0.4f < Zt)
                        {
                            Info.CatchSpeedType = HIT_CATCH_SPEED_TYPE.SafeSpeed;
                            // Reinitializes Info at the ball's position at that time, passing the
                            // height multiplied by 100 to Setup.
                            Info.Setup(Info.Player, Info.IsFly, LPos, Zt, LPos.y * 100);
                            Info.BallSpeed = 0f;
                            Info.CalcBallSpeed(Ball.GetPosition(0f), LPos, Zt);
                            Info.MoveType = HIT_CATCH_MOVE_TYPE.GROUND_ARRIVE_AND_WAIT;
                            Info.MotionInfo = DHitCatchMotionInfoTBL.GetData(10101);
                            return Info;
                        }
                    }
                }
            }

            return Info;
        }


        /// <summary>
        /// Returns the current Info, which may be null.
        /// </summary>
        public DHitCatchInfo GetCatchInfo()
        {
            return Info;
        }

        #endregion
    }

    /// <summary>
    /// One catchable window, with absolute start and end times, the ground positions at both ends,
    /// and the bounce index it came from.
    /// </summary>
    public class DHitCatchParseBoundBall
    {
        public float Start;

        public float End;

        public Vector3 vStart;

        public Vector3 vEnd;

        public int BoundIdx;


        public DHitCatchParseBoundBall(float start, float end, Vector3 vecStart, Vector3 vecEnd, int boundIdx)
        {
            Start = start;
            End = end;
            BoundIdx = boundIdx;

            vStart = vecStart;
            // The height is zeroed so both ends are ground positions.
            vStart.y = 0.0f;

            vEnd = vecEnd;
            vEnd.y = 0.0f;
        }
    }


    /// <summary>
    /// Plans a walk toward a loose ball. Info is allocated once and reinitialized by Reset through
    /// Init, so the properties read it without null checks.
    /// </summary>
    public class DLoseBallCatchManager
    {
        #region
        private DefenseManager dManager;

        public DHitCatchInfo Info = new DHitCatchInfo();

        public DLoseBallCatchManager(DefenseManager cm)
        {
            dManager = cm;

            Reset();
        }

        public bool SetupDone { get; set; }
        public bool PlayDone { get; set; }

        public float Time
        {
            get
            {
                return Info.Time;
            }
        }
        public DPlayer CatchPlayer
        {
            get
            {
                return Info.Player;
            }
        }
        public Vector3 CatchPos
        {
            get
            {
                return Info.Position;
            }
        }
        public DHitCatchMotionInfo MotionData
        {
            get
            {
                return Info.MotionInfo;
            }
        }

        public HIT_CATCH_MOVE_TYPE MoveType
        {
            get
            {
                if (Info == null)
                {
                    return HIT_CATCH_MOVE_TYPE.AT_BALL_REACH_TIME;
                }

                return Info.MoveType;
            }
        }

        public void Reset()
        {
            SetupDone = false;
            PlayDone = false;
            Info.Init();
        }

        /// <summary>
        /// SetupDone is set first. The loop tries times from 2.9 down to 1.1 in 0.1 steps and
        /// accepts a time when Pitcher_Delay plus the walking time to the ball's position at that
        /// moment is shorter than the time itself. Because the loop descends, the smallest accepted
        /// time wins, and if none pass, fTime stays 3.
        /// </summary>
        public void Setup(DPlayer player, BallPhysics ball)
        {
            SetupDone = true;

            Info.MotionInfo = DHitCatchMotionInfoTBL.GetData(10105); //게임 1루 견제    

            float fTime = 3f;
            int i;
            Vector3 BallPos;
            float xTime;

            for (i = 29; i > 10; i--)
            {
                xTime = (float)i / 10f;
                BallPos = ball.GetPosition(xTime);
                // For example, if times from 2.9 down to 1.6 pass and 1.5 fails, fTime ends at 1.6
                // unless a lower step passes again.
                if (DDefine.Pitcher_Delay + Vector3.Distance(player.FootStepPos, BallPos) / DDefine.Base_Cover_Speed_Walk < xTime)
                {
                    fTime = xTime;
                }
            }

            // The final position comes from the manager's Ball rather than from the ball
            // parameter, flattened to the ground.
            Vector3 pos = dManager.Ball.GetPosition(fTime);
            pos.y = 0;

            // Converts the relative time to an absolute time by adding the manager's current time.
            fTime += dManager.CurTime;
            Info.Setup(player, false, pos, fTime, 0.0f);
        }

        public void Update()
        {

        }
        
        #endregion
    }
}
