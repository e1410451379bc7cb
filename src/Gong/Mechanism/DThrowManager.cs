/*
 * Builds and holds the description of one defensive throw: thrower, receiver, target, motion and
 * ball timeline, and the ball's launch speed, angle and direction. Setup computes everything from
 * a DBaseDefenseTimeInfo by chaining the private CalcSpeed (reach time), CalcDetail (speed and
 * angle) and DThrowFunc.SelectMotion, then lays out the timeline from the motion's durations.
 * Setup_By_Network stores values passed in, and Setup_Rounding picks a rounding motion at random
 * without any ball physics. Every path starts with Reset and sets SetupDone only when it runs to
 * the end, so an early return leaves SetupDone false.
 */
using System;
using Gong.Mechanism;
using UnityEngine;

namespace Gong.Mechanism
{
    public class DThrowManager
    {
        /// <summary>
        /// Used only to resolve roles to players in Setup_By_Network.
        /// </summary>
        private DefenseManager dManager;

        /// <summary>
        /// The single throw record. Reset reinitializes it through Init rather than assigning a new
        /// object, and the read-only properties below forward to it.
        /// </summary>
        public DThrowInfo Info = new DThrowInfo();

        public bool SetupDone { get; set; } // 세팅이 끝났다.
        public bool PlayDone { get; set; } // 모션이 끝났다.
        /// <summary>
        /// Time is the throw start time, not the flight time. LH is the launch angle in degrees.
        /// </summary>
        public float Time { get { return Info.Time; } }
        public DPlayer Player { get { return Info.Player; } }

        public Vector3 TargetPos { get { return Info.TargetPos; } }
        public float LH { get { return Info.LHAngle; } }
        public float SPEED { get { return Info.Speed; } }
        public bool throwWide { get { return Info.throwWide; } }
        public bool isRounding { get { return Info.isRounding; } }

        public DThrowManager(DefenseManager cm)
        {
            dManager = cm;

            Reset();
        }

        public void Reset()
        {
            SetupDone = false;
            PlayDone = false;

            Info.Init();
        }

        public void Setup(ref DBaseDefenseTimeInfo DefenseInfo, float CurTime, bool bOnBaseCatch)
        {
            Reset();
            if (DefenseInfo == null)
                return;

            if (null == DefenseInfo.Player || null == DefenseInfo.Target)
                return;

            Vector3 TargetPos = DefenseInfo.Target.FootStepPos;

            Info.OnBaseCatch = bOnBaseCatch;
            if (Info.OnBaseCatch == true)
            {
                // For a catch on the base, the ball aims at the base position instead of the
                // receiver, but only for bases at or below BaseH in enum order.
                if ((int)DefenseInfo.Base <= (int)MBaseType.BaseH)
                    TargetPos = Utility.GetBasePos(DefenseInfo.Base);
            }

            Info.TargetBase = DefenseInfo.Base;

            Info.Player = DefenseInfo.Player;
            Info.TargetPlayer = DefenseInfo.Target;

            Info.TargetPos = TargetPos;
            Info.Toss = DefenseInfo.Toss;
            Info.Hold = DefenseInfo.Hold;
            Info.CatcherStealThrow = DefenseInfo.CatcherStealThrow;
            Info.CancelDelay = DefenseInfo.CancelDelay;
            Info.RunCatch = DefenseInfo.PlayerOnRunningCatch;

            Vector3 moveVector = DefenseInfo.Player.transform.forward;
            // A running catch that cancels the delay measures direction along the run's move
            // vector rather than the thrower's facing.
            if(Info.CancelDelay == true && Info.RunCatch == true)
            {
                moveVector = DefenseInfo.RunCatchMoveVector;
            }

            Info.Dir = DPlayerFunc.CalcDirection_WideForeHand(moveVector, DefenseInfo.Player.isLeftHand, TargetPos - DefenseInfo.Player.FootStepPos);
            // A positive TimeDiff forces ForeHand, is passed to SelectMotion as the waiting flag,
            // and is stored as WaitTime.
            if(DefenseInfo.TimeDiff > 0)
            {
                Info.Dir = DEFENSE_DIRECTION.ForeHand;
            }

            // The motion offset is ActionStartTime − StartTime. CalcSpeed writes
            // Info.RealReachTime, which CalcDetail reads, so this order must hold.
            CalcSpeed(DefenseInfo.Player, Info.Dir, CurTime, DefenseInfo.GetReachTime(), DefenseInfo.ActionStartTime - DefenseInfo.StartTime, Vector3.Distance(TargetPos, DefenseInfo.Player.FootStepPos));
            CalcDetail(Info.RealReachTime, DefenseInfo.Player.FootStepPos, TargetPos, (int)DefenseInfo.Player.DefenseRole >= (int)E_PLAYER_POSITION.ePP_OUTFIELDER, DefenseInfo.Base);

            Info.MotionInfo = DThrowFunc.SelectMotion(Info, CurTime, DefenseInfo.TimeDiff > 0);
            float playTime = DDefine.General_Throw_Time;
            float DelayTime = DDefine.General_Throw_Delay_Time;

            float BeforeDelay = 0.0f;
            if (Info.MotionInfo != null)
            {
                int motionParam = Info.MotionInfo.ParameterValue;
                playTime = Info.MotionInfo.MotionTime;
                DelayTime = Info.MotionInfo.DelayTime;

                BeforeDelay = Info.MotionInfo.BeforeDelay;
            }

            // Timeline example: StartTime 1.0, BeforeDelay 0.2, MotionTime 0.5 and DelayTime 0.3
            // give Time 1.2, BallStartTime 1.7 and DelayEndTime 2.0. Without a motion, the general
            // throw and delay times apply and BeforeDelay is zero.
            Info.Time = DefenseInfo.StartTime + BeforeDelay;
            Info.WaitTime = DefenseInfo.TimeDiff;
            Info.BallStartTime = Info.Time + playTime;
            Info.DelayEndTime = Info.BallStartTime + DelayTime;
            Info.throwWide = DefenseInfo.ThrowWide;
            Info.throwBound = DefenseInfo.ThrowBound;

            SetupDone = true;
        }

        /// <summary>
        /// Rebuilds a throw from the arguments. Players come from roles through dManager, and
        /// speed, angle and times are stored as given, with no recomputation. An unknown motion id
        /// falls back to motion 1.
        /// </summary>
        public void Setup_By_Network(E_PLAYER_POSITION throwPlayerRole, E_PLAYER_POSITION throwTargetRole, MBaseType targetBase, Vector3 targetPosition, 
            float fThrowStartTime, float fBallStartTime, float fBallReachTime, float WaitTime, float fThrowAngle, float fThrowSpeed, bool bThrowWide, bool bThrowBound, bool bOnBaseCatch, int motionParameter)
        {
            Reset();

            DPlayer throwPlayer = dManager.GetDPlayer(throwPlayerRole);
            DPlayer targetPlayer = dManager.GetDPlayer(throwTargetRole);

            if (null == throwPlayer || null == targetPlayer)
                return;

            Info.OnBaseCatch = bOnBaseCatch;

            Info.Player = throwPlayer;
            Info.TargetPlayer = targetPlayer;

            Info.TargetPos = targetPosition;
            Info.TargetBase = targetBase;

            Info.Time = fThrowStartTime;
            Info.BallStartTime = fBallStartTime;
            Info.RealReachTime = fBallReachTime;
            Info.WaitTime = WaitTime;
            Info.LHAngle = fThrowAngle;
            Info.Speed = fThrowSpeed;
            Info.throwWide = bThrowWide;
            Info.throwBound = bThrowBound;
            

            Info.MotionInfo = DThrowMotionInfoTBL.GetData(motionParameter);
            if (Info.MotionInfo == null)
            {
                Info.MotionInfo = DThrowMotionInfoTBL.GetData(1);
            }

            SetupDone = true;
        }
                

        /// <summary>
        /// Sets up a rounding throw with no speed or angle computed. The motion comes from the
        /// player's RoundingType and a random draw. SetupDone and PlayDone are both set at the end.
        /// </summary>
        public void Setup_Rounding(DPlayer player, DPlayer targetPlayer, float StartTime, bool alreadyRounding)
        {
            Reset();

            if (null == player || null == targetPlayer)
                return;

            Vector3 TargetPos = targetPlayer.FootStepPos;
                       
            Info.Player = player;
            Info.TargetPlayer = targetPlayer;

            Info.TargetPos = TargetPos;
            Info.Toss = false;
            Info.Hold = false;
            Info.CatcherStealThrow = false;
            Info.CancelDelay = false;
            Info.RunCatch = false;

            // The direction uses the receiver's facing as the move vector.
            Vector3 moveVector = targetPlayer.transform.forward;
            Info.Dir = DPlayerFunc.CalcDirection_WideForeHand(moveVector, Info.Player.isLeftHand, TargetPos - Info.Player.FootStepPos);

            ROUNDING_THROW_MOTION eMotion = ROUNDING_THROW_MOTION.NORMAL_ROUNDING1;
            ROUNDING_TYPE eRoundingType = Info.Player.RoundingType;

            // For None and Normal, an alreadyRounding player always re-rounds. Otherwise a draw in
            // [0, 3) picks RE_ROUNDING, NORMAL_ROUNDING2 or NORMAL_ROUNDING1, about a third each.
            // Types not listed keep NORMAL_ROUNDING1.
            switch (eRoundingType)
            {
                case ROUNDING_TYPE.None:
                case ROUNDING_TYPE.Normal:
                    {
                        float fRate = UnityEngine.Random.Range(0.0f, 3.0f);

                        if(alreadyRounding == true)
                        {
                            eMotion = ROUNDING_THROW_MOTION.RE_ROUNDING;
                        }
                        else if (fRate < 1.0f)
                        {
                            eMotion = ROUNDING_THROW_MOTION.RE_ROUNDING;
                        }
                        else if (fRate < 2.0f)
                        {
                            eMotion = ROUNDING_THROW_MOTION.NORMAL_ROUNDING2;
                        }
                        else
                        {
                            eMotion = ROUNDING_THROW_MOTION.NORMAL_ROUNDING1;
                        }
                    }
                    break;
                case ROUNDING_TYPE.Base1_Leg_hard:
                    {
						// For backhand throws, the [0, 4) draw splits into quarters over
						// ROUNDING1, 3, 4 and 5. Other directions take ROUNDING3 or ROUNDING4,
						// half each.
						float fRate = UnityEngine.Random.Range(0f, 4f);

                        if (Info.Dir == DEFENSE_DIRECTION.BackHand)
                        {
                            if (fRate < 1.0f)
                            {
                                eMotion = ROUNDING_THROW_MOTION.BASE1_ROUNDING1;
                            }
                            else if (fRate < 2.0f)
                            {
                                eMotion = ROUNDING_THROW_MOTION.BASE1_ROUNDING3;
                            }
                            else if(fRate < 3.0f)
                            {
                                eMotion = ROUNDING_THROW_MOTION.BASE1_ROUNDING4;
                            }
                            else
                            {
                                eMotion = ROUNDING_THROW_MOTION.BASE1_ROUNDING5;
                            }
                        }
                        else
                        {
                            if (fRate < 2.0f)
                            {
                                eMotion = ROUNDING_THROW_MOTION.BASE1_ROUNDING3;
                            }
                            else
                            {
                                eMotion = ROUNDING_THROW_MOTION.BASE1_ROUNDING4;
                            }
                        }                           
                    }
                    break;
                case ROUNDING_TYPE.Base1_Leg_easy:
                    {
                        // For backhand throws, [0, 3) splits into thirds over ROUNDING2, 3 and 4.
                        // Other directions split at 1.5 between ROUNDING3 and ROUNDING4.
                        float fRate = UnityEngine.Random.Range(0.0f, 3.0f);

                        if (Info.Dir == DEFENSE_DIRECTION.BackHand)
                        {
                            if (fRate < 1.0f)
                            {
                                eMotion = ROUNDING_THROW_MOTION.BASE1_ROUNDING2;
                            }
                            else if(fRate < 2.0f)
                            {
                                eMotion = ROUNDING_THROW_MOTION.BASE1_ROUNDING3;
                            }
                            else
                            {
                                eMotion = ROUNDING_THROW_MOTION.BASE1_ROUNDING4;
                            }
                        }
                        else
                        {
                            if (fRate < 1.5f)
                            {
                                eMotion = ROUNDING_THROW_MOTION.BASE1_ROUNDING3;
                            }
                            else
                            {
                                eMotion = ROUNDING_THROW_MOTION.BASE1_ROUNDING4;
                            }
                        }
                    }
                    break;
                case ROUNDING_TYPE.After_Fly_Catch:
                    {
                        eMotion = ROUNDING_THROW_MOTION.FLY_CATCH_ROUNDING_TEMP;
                    }
                    break;
            }

            // The enum value is the motion table id. There is no fallback id here, so a missing
            // row leaves MotionInfo null and the general times are used.
            Info.MotionInfo = DThrowMotionInfoTBL.GetData((int)eMotion);

            float playTime = DDefine.General_Throw_Time;
            float DelayTime = DDefine.General_Throw_Delay_Time;

            if (Info.MotionInfo != null)
            {
                int motionParam = Info.MotionInfo.ParameterValue;
                playTime = Info.MotionInfo.MotionTime;
                DelayTime = Info.MotionInfo.DelayTime;
            }

            Info.Time = StartTime;
            Info.WaitTime = 0.0f;
            Info.BallStartTime = Info.Time + playTime;
            Info.DelayEndTime = Info.BallStartTime + DelayTime;
            Info.throwWide = false;
            Info.throwBound = false;
            Info.isRounding = true;
            SetupDone = true;
            PlayDone = true;
        }
        
        /// <summary>
        /// RealReachTime = max(Dist / speed + motionStartTime, expectReachTime). Example: 30 at
        /// speed 30 is 1.0 s. With expectReachTime 2.5 and motionStartTime 0.4 the window is 2.1,
        /// so the result is 2.5; expectReachTime 1.2 keeps 1.0 and gives 1.4.
        /// </summary>
        private void CalcSpeed(DPlayer player, DEFENSE_DIRECTION dir, float CurTime, float expectReachTime, float motionStartTime, float Dist)
        {
            float curSpeed = DThrowFunc.CalcSpeed(player, dir, Dist);

            float decideTime = Dist / curSpeed;

            if (decideTime < (expectReachTime - motionStartTime))
            {
                decideTime = expectReachTime - motionStartTime;
            }

            Info.RealReachTime = decideTime + motionStartTime;
        }

        /// <summary>
        /// Derives the launch direction, speed and angle for a flight of ReachTime seconds from
        /// StartPos to Info.TargetPos. It reads Info.TargetBase, TargetPlayer, throwWide, Hold and
        /// throwBound as they stand, so those must be set first. The vertical speed comes from the
        /// last matching override: the default, Hold, one bounce, then a target height between zero
        /// and the release height.
        /// </summary>
        public void CalcDetail(float ReachTime, Vector3 StartPos, Vector3 EndPos, Boolean Outfielder, MBaseType toBase, float fTargetY = -1.0f, float catchDist = -1.0f)
        {
            if (Info.TargetBase == MBaseType.Relay && Info.TargetPlayer != null)
            {
                // Relay throws aim at where the receiver stands now.
                Info.TargetPos = Info.TargetPlayer.FootStepPos;
            }

            //어라운드 체크.
            if(Info.throwWide == true)
            {
                Info.TargetPos = CalculateUtility.CalcAdjustXZPosition(Info.TargetPos - new Vector3(StartPos.x, 0.0f, StartPos.z), Info.TargetPos, 1.0f, 0.0f);
            }
            
            Vector3 tarPos = Info.TargetPos;
            float fTime = ReachTime;
            
            Vector3 Start = StartPos;
            // Heights are zeroed so that speeds use ground distance; StartPos.y stays the release
            // height for the Y-speed helpers.
            Start.y = 0;

            tarPos.y = 0;
            float BallDecrease = BallPhysicsConstantsTBL.GetData(BallPhysicsConstantsType.ThrowBallSpeedDecrease);
            float BallDecrease2 = fTime * BallDecrease;
            // From d = v·t − 0.5·decrease·t², the launch speed is v = d/t + decrease·t/2. Example:
            // d 40, t 2 and decrease 10 give 20 + 10 = 30, matching CalcThrowTime's root.
            float xSpeed = Vector3.Distance(Start, tarPos) / fTime + BallDecrease2 / 2;

            Vector3 diff2 = Vector3.Normalize(tarPos - Start);
            Info.vDir = diff2;
          
            // The vertical speed that returns the ball to release height after fTime; t = 2 gives
            // 4.905.
            float ySpeed = 2.4525f * fTime;

            if (Info.Hold)
                ySpeed = UnityEngine.Random.Range(0.5f, 0.8f);

            // The one-bounce and target-height helpers get the average ground speed d/t, without
            // the deceleration term.
            if (Info.throwBound == true)
                ySpeed = DThrowFunc.CalcOneBoundYSpeed(Vector3.Distance(Start, tarPos) / fTime, Start, tarPos, StartPos.y);
            if (fTargetY > 0 && fTargetY < StartPos.y)
            {
                ySpeed = DThrowFunc.CalcToTargetYSpeed(Vector3.Distance(Start, tarPos) / fTime, Start, tarPos, StartPos.y, fTargetY, catchDist);
            }

            // Example: xSpeed 30 and ySpeed 4.905 give Speed ≈ 30.40 and LHAngle ≈ 9.3 degrees.
            Info.Speed = Mathf.Sqrt(Mathf.Pow(xSpeed, 2) + Mathf.Pow(ySpeed, 2));

            Info.LHAngle = Mathf.Atan2(ySpeed, xSpeed) * Mathf.Rad2Deg;
        }

        /// <summary>
        /// Uses constant horizontal speed, distance / ReachTime, and a ySpeed that lands the ball
        /// at Height. Only StartPos is flattened, so EndPos.y enters the distance. It writes vDir,
        /// LHAngle and Speed and leaves TargetPos untouched.
        /// </summary>
        public void CalcDetailEvenSpeed(float ReachTime, Vector3 StartPos, Vector3 EndPos, float Height)
        {
            float fTime = ReachTime;

            Vector3 Start = StartPos;
            Start.y = 0;

            float xSpeed = Vector3.Distance(Start, EndPos) / fTime;
            
            Vector3 diff2 = Vector3.Normalize(EndPos - Start);
            Info.vDir = diff2;

            float ySpeed = DThrowFunc.CalcYSpeed_WithHandHeight(fTime, StartPos.y, Height);
            
            Info.LHAngle = Mathf.Atan2(ySpeed, xSpeed) * Mathf.Rad2Deg;
            Info.Speed = Mathf.Sqrt(Mathf.Pow(xSpeed, 2) + Mathf.Pow(ySpeed, 2));
        }

        public void Update()
        {
        }
    }
}
