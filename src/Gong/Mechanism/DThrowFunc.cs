/*
 * Static helpers that turn a fielder's stats and positions into throw numbers: a per-direction
 * ball speed, a flight time with a reach and launch-angle check, vertical launch speeds for
 * direct, one-bounce and fixed-height arrivals, and a motion pick from the throw-condition table.
 * CalcSpeed feeds CalcThrowTime, which solves a decelerating-distance quadratic for the flight
 * time. The Y-speed helpers all solve y0 + v·t − 2.4525·t² = target height for v, given a flight
 * time. SelectMotion filters table rows against a DThrowInfo and maps the first surviving row to a
 * motion record. The class keeps no state, and only its UnityEngine.Random calls make results vary
 * between calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gong.Mechanism
{
    public class DThrowFunc
    {
        /// <summary>
        /// Returns a ball speed for the given throw direction, built from the player's
        /// Base_Throw_Speed and either a random percent deviation or a per-direction rate percent.
        /// </summary>
        public static float CalcSpeed(DPlayer player, DEFENSE_DIRECTION dir, float Dist)
        {
            // Scales the base speed by 100 plus a deviation drawn from ±Throw_Speed_Deviation, as
            // a percent. Example: base 30 with a draw of +5 gives 30 × 105 / 100 = 31.5.
            float curSpeed = player.Base_Throw_Speed * ((100 + UnityEngine.Random.Range(-player.Throw_Speed_Deviation, player.Throw_Speed_Deviation)) / 100.0f);

            // The four named directions overwrite the randomized value with base × rate / 100 and
            // no deviation. Any other direction keeps the value above, such as the None that
            // CalcThrowTime uses when direction checks are off. Example: base 30 with a BackHand
            // rate of 80 gives 24.
            switch (dir)
            {
                case DEFENSE_DIRECTION.Front: curSpeed = (player.Base_Throw_Speed * player.Throw_Front_Speed_Rate) / 100.0f; break;
                case DEFENSE_DIRECTION.ForeHand: curSpeed = (player.Base_Throw_Speed * player.Throw_ForeHand_Speed_Rate) / 100.0f; break;
                case DEFENSE_DIRECTION.BackHand: curSpeed = (player.Base_Throw_Speed * player.Throw_BackHand_Speed_Rate) / 100.0f; break;
                case DEFENSE_DIRECTION.Back: curSpeed = (player.Base_Throw_Speed * player.Throw_Back_Speed_Rate) / 100.0f; break;
            }

            return curSpeed;
        }

        /// <summary>
        /// Returns false, with fTime at float.MaxValue, when the ball cannot reach Pos or when a
        /// non-infielder would need too steep a throw. Otherwise it returns true, with fTime
        /// holding the flight seconds. A Base value of 5 lifts the angle limit, and dontCheckDir
        /// forces direction None so that CalcSpeed's randomized speed is used.
        /// </summary>
        public static bool CalcThrowTime(DPlayer Player, Vector3 startPos, Vector3 Pos, int Base, out float fTime, bool dontCheckDir = false)
        {
            // Preset so that a false return leaves the out value at float.MaxValue.
            fTime = float.MaxValue;

            float fDistance = Vector3.Distance(startPos, Pos);
            if (fDistance < 0) return false;

            // The direction is measured from the player's facing to the target, and it picks which
            // rate CalcSpeed applies.
            DEFENSE_DIRECTION dir = DPlayerFunc.CalcDirection_WideForeHand(Player.transform.forward, Player.isLeftHand, Pos - startPos);
            if(dontCheckDir == true)
                dir = DEFENSE_DIRECTION.None;

            float curSpeed = CalcSpeed(Player, dir, fDistance);
            fTime = fDistance / curSpeed;
            #region 풀어헤친 수식
            //y = at^2 + Bt + C -- 이동거리,
            //a = 0.5a,
            //y = (-0.5gt^2 + Uyt + S)
            //t = 도달시간
            //g : 중력
            //Uy = 초기속도,
            //S = 초기높이,

            float BallDecrease = BallPhysicsConstantsTBL.GetData(BallPhysicsConstantsType.ThrowBallSpeedDecrease);

            // The ball covers distance = speed·t − 0.5·decrease·t². These coefficients put that in
            // a·t² + b·t + c = 0 form, with a and c negative.
            float a = (-1.0f * BallDecrease) * 0.5f;
            float b = curSpeed;
            float c = ((-1.0f) * fDistance);

            // With a and c negative, this root is the earlier, positive crossing time. Example:
            // speed 30, decrease 10 and distance 40 give a = −5, b = 30, c = −40, a discriminant
            // of 900 − 800 = 100, and t = (−30 + 10) / −10 = 2. When speed² < 2·decrease·distance
            // the ball stops short, Sqrt returns NaN, and the check below rejects the throw.
            float res = (-b + Mathf.Sqrt(b * b - 4 * a * c)) / (2 * a);

            fTime = res;

            bool dontThrow = false;

            // An unreachable target (NaN) is rejected for every player, infielders included.
            if (float.IsNaN(fTime))
            {
                fTime = float.MaxValue;
                dontThrow = true;
            }

            if (dontThrow == false)
            {
                // fUp is the vertical launch speed that brings the ball back to its release height
                // after fTime, the same 2.4525·t that CalcDetail uses; fForward is the horizontal
                // speed.
                float fUp = 2.4525f * fTime; //fUp이 음수면 바운드가 된다는 뜻이다.
                float fForward = curSpeed; // velocity * cos(x);

                // Example: t = 2 and speed 30 give fUp 4.905 and an angle of about 9.3 degrees.
                // Because fUp grows with time, the angle passes 20 degrees once fUp > 0.364·speed.
                // At speed 30 that means a flight longer than about 4.45 seconds.
                float angle = Mathf.Atan2(fUp, fForward) * Mathf.Rad2Deg;

                //던질 수 있는 최소 각 처리
                if (!Utility.IsInFielder(Player.DefenseRole) && angle > 20.0f && Base != 5)
                {
                    fTime = float.MaxValue;
                    dontThrow = true;
                }
            }

            if (dontThrow == true)
            {
                return false;
            }
            #endregion

            return true;
        }
        /// <summary>
        /// Both overloads return the fixed General_Throw_Time, and the second ignores its player
        /// and position arguments.
        /// </summary>
        public static float CalcThrowMotionTime()
        {
            return DDefine.General_Throw_Time;
        }
        public static float CalcThrowMotionTime(DPlayer Player, Vector3 startPos, Vector3 Pos)
        {
            float time = DDefine.General_Throw_Time;

            return time;
        }



        /// <summary>
        /// Solves StartHeight + v·t − 2.4525·t² = TargetHeight for v, where t is the time to cover
        /// the distance minus CatchDist at fXSpeed. Example: heights 2 and 1, distance 30,
        /// CatchDist 0 and speed 15 give t = 2, 1 − 9.81 = −8.81 and v = 4.405. A negative
        /// CatchDist lengthens the covered distance.
        /// </summary>
        public static float CalcToTargetYSpeed(float fXSpeed, Vector3 startPos, Vector3 targetPos, float StartHeight, float TargetHeight, float CatchDist)
        {
            float Height = StartHeight - TargetHeight;
            float fDistance = Vector3.Distance(startPos, targetPos);

            //동일한 스피드로 dist 이동한 시간.
            float time = (fDistance - CatchDist) / fXSpeed;

            float YSpeed = Height - 2.4525f * time * time;

            float res = -1.0f * (YSpeed / time);

            return res;
        }

        /// <summary>
        /// Aims the first landing short of the target. The bounce point lies a random fraction of
        /// the distance before targetPos, between Throw_OneBound_BoundPos and
        /// Throw_OneBound_BoundPos2, and v solves Height + v·t − 2.4525·t² = 0 at that point.
        /// Example: distance 40, a draw giving a 10 shortfall, speed 15 and Height 1.5 give t = 2,
        /// 1.5 − 9.81 = −8.31 and v = 4.155.
        /// </summary>
        public static float CalcOneBoundYSpeed(float fXSpeed, Vector3 startPos, Vector3 targetPos, float Height)
        {
            float fDistance = Vector3.Distance(startPos, targetPos);
            float TravelDist = fDistance - UnityEngine.Random.Range(fDistance * DDefine.Throw_OneBound_BoundPos, fDistance * DDefine.Throw_OneBound_BoundPos2);
            float time = TravelDist / fXSpeed;

            float YSpeed = Height - 2.4525f * time * time;
            float res = -1.0f * (YSpeed / time);

            return res;
        }

        /// <summary>
        /// Solves StartHeight + v·BallTime − 2.4525·BallTime² = TargetHeight for v, the same model
        /// as CalcToTargetYSpeed but with the flight time given directly. Example: heights 1.8 to
        /// 1.0 over 1 second give (−0.8 + 2.4525) / 1 = 1.6525.
        /// </summary>
        public static float CalcYSpeed_WithHandHeight(float BallTime, float StartHeight, float TargetHeight)
        {
            float YSpeed = ((TargetHeight - StartHeight) + (2.4525f * BallTime * BallTime)) / (BallTime);

            return YSpeed;
        }

        /// <summary>
        /// Returns null for a null info or player. Otherwise it scans DThrowMotionConditionTBL rows
        /// in order and keeps each row none of whose conditions fail. The motion comes from the
        /// first kept row, and motion id 1 is the fallback when nothing is kept or the lookup
        /// misses.
        /// </summary>
        public static DThrowMotionInfo SelectMotion(DThrowInfo throwInfo, float CurTime, bool bWaitToThrow = false)
        {
            if(throwInfo == null)
            {
                return null;
            }

            if(null == throwInfo.Player)
            {
                return null;
            }
                        
            // Drawn once per call and shared by every row's Random condition; the int overload
            // yields 0 to 99.
            float prob = UnityEngine.Random.Range(0, 100);

            // Measured from the thrower's footstep to the target position. DistMin, DistMax and
            // the two-step choice below all use it.
            float distToBase = Vector3.Distance(throwInfo.Player.FootStepPos, throwInfo.TargetPos);

            List<DThrowCondition> resList = new List<DThrowCondition>();
            List<DThrowCondition> data = DThrowMotionConditionTBL.GetData();
            for (int i = 0; i < data.Count; ++i)
            {
                // True means one of this row's conditions failed and the row is dropped. A row
                // with no conditions is always kept.
                bool bMailConditionMet = false;
                for (int j = 0; j < data[i].Count; ++j)
                {
                    THROW_CONDITION_TYPE eType = data[i].ConditionType[j];

                    switch (eType)
                    {
                        case THROW_CONDITION_TYPE.ThrowType:
                            {
                                // Each parameter value names a required combination. Value 0 needs
                                // Toss, CancelDelay, Hold and CatcherStealThrow all false; 1 needs
                                // CancelDelay true and Toss false; 2 needs Toss true. Value 3
                                // needs Hold with a right-handed thrower, 4 needs Hold with a
                                // left-handed one, and 5 needs CatcherStealThrow true. Other
                                // values reject nothing.
                                switch (data[i].ConditionParam[j])
                                {
                                    case 0: // None
                                        {
                                            if (throwInfo.Toss == true)
                                            {
                                                bMailConditionMet = true;
                                            }
                                            if(throwInfo.CancelDelay == true)
                                            {
                                                bMailConditionMet = true;
                                            }
                                            if (throwInfo.Hold == true)
                                            {
                                                bMailConditionMet = true;
                                            }
                                            if (throwInfo.CatcherStealThrow == true)
                                            {
                                                bMailConditionMet = true;
                                            }
                                        }
                                        break;
                                    case 1: // Normal
                                        {
                                            if (throwInfo.CancelDelay == false)
                                            {
                                                bMailConditionMet = true;
                                            }
                                            if (throwInfo.Toss == true)
                                            {
                                                bMailConditionMet = true;
                                            }
                                        }
                                        break;
                                    case 2: // Blind
                                        {
                                            if (throwInfo.Toss == false)
                                            {
                                                bMailConditionMet = true;
                                            }
                                        }
                                        break;
                                    case 3: // Hold_Right_Start
                                        {
                                            if (throwInfo.Hold == false)
                                            {
                                                bMailConditionMet = true;
                                            }
                                            if (throwInfo.Player.isLeftHand == true)
                                            {
                                                bMailConditionMet = true;
                                            }
                                        }
                                        break;
                                    case 4: // Hold_Left_Start
                                        {
                                            if (throwInfo.Hold == false)
                                            {
                                                bMailConditionMet = true;
                                            }
                                            if (throwInfo.Player.isLeftHand == false)
                                            {
                                                bMailConditionMet = true;
                                            }
                                        }
                                        break;
                                    case 5: // NetworkCatcherStealThrow
                                        {
                                            if (throwInfo.CatcherStealThrow == false)
                                            {
                                                bMailConditionMet = true;
                                            }
                                        }
                                        break;
                                }
                            }
                            break;

                        case THROW_CONDITION_TYPE.CatchRun:
                            {
                                // Parameter 1 requires RunCatch, and any other value requires it
                                // to be false. The Front, Back, ForeHand, BackHand and InFielder
                                // checks below follow the same pattern.
                                if (data[i].ConditionParam[j] == 1)
                                {
                                    if (throwInfo.RunCatch == false)
                                        bMailConditionMet = true;
                                }
                                else
                                {
                                    if (throwInfo.RunCatch == true)
                                        bMailConditionMet = true;
                                }
                            }
                            break;

                        case THROW_CONDITION_TYPE.Front:
                            {
                                if (data[i].ConditionParam[j] == 1)
                                {
                                    if (throwInfo.Dir != DEFENSE_DIRECTION.Front)
                                        bMailConditionMet = true;
                                }
                                else
                                {
                                    if (throwInfo.Dir == DEFENSE_DIRECTION.Front)
                                        bMailConditionMet = true;
                                }
                            }
                            break;

                        case THROW_CONDITION_TYPE.Back:
                            {
                                if (data[i].ConditionParam[j] == 1)
                                {
                                    if (throwInfo.Dir != DEFENSE_DIRECTION.Back)
                                        bMailConditionMet = true;
                                }
                                else
                                {
                                    if (throwInfo.Dir == DEFENSE_DIRECTION.Back)
                                        bMailConditionMet = true;
                                }
                            }
                            break;

                        case THROW_CONDITION_TYPE.ForeHand:
                            {
                                if (data[i].ConditionParam[j] == 1)
                                {
                                    if (throwInfo.Dir != DEFENSE_DIRECTION.ForeHand)
                                        bMailConditionMet = true;
                                }
                                else
                                {
                                    if (throwInfo.Dir == DEFENSE_DIRECTION.ForeHand)
                                        bMailConditionMet = true;
                                }
                            }
                            break;

                        case THROW_CONDITION_TYPE.BackHand:
                            {
                                if (data[i].ConditionParam[j] == 1)
                                {
                                    if (throwInfo.Dir != DEFENSE_DIRECTION.BackHand)
                                        bMailConditionMet = true;
                                }
                                else
                                {
                                    if (throwInfo.Dir == DEFENSE_DIRECTION.BackHand)
                                        bMailConditionMet = true;
                                }
                            }
                            break;

                        case THROW_CONDITION_TYPE.InFielder:
                            {
                                Boolean bInFielder = Utility.IsInFielder(throwInfo.Player.DefenseRole);

                                if (data[i].ConditionParam[j] == 1)
                                {
                                    if (bInFielder == false)
                                        bMailConditionMet = true;
                                }
                                else
                                {
                                    if (bInFielder == true)
                                        bMailConditionMet = true;
                                }
                            }
                            break;

                        // Both stat bounds pass without any test.
                        case THROW_CONDITION_TYPE.DefenseStatMin:
                            break;

                        case THROW_CONDITION_TYPE.DefenseStatMax:
                            break;

                        // DistMin keeps the row only when distToBase ≥ the parameter, and DistMax
                        // only when it is ≤ the parameter. A row with both brackets a distance
                        // range.
                        case THROW_CONDITION_TYPE.DistMin:
                            {
                                if (data[i].ConditionParam[j] > distToBase)
                                    bMailConditionMet = true;
                            }
                            break;

                        case THROW_CONDITION_TYPE.DistMax:
                            {
                                if (data[i].ConditionParam[j] < distToBase)
                                    bMailConditionMet = true;
                            }
                            break;

                        // Parameter 1 requires this exact target base; any other value sets no
                        // limit, unlike the two-sided flags above.
                        case THROW_CONDITION_TYPE.Base1:
                            {
                                if (data[i].ConditionParam[j] == 1)
                                {
                                    if (throwInfo.TargetBase != MBaseType.Base1)
                                        bMailConditionMet = true;
                                }
                            }
                            break;

                        case THROW_CONDITION_TYPE.Base2:
                            {
                                if (data[i].ConditionParam[j] == 1)
                                {
                                    if (throwInfo.TargetBase != MBaseType.Base2)
                                        bMailConditionMet = true;
                                }
                            }
                            break;

                        case THROW_CONDITION_TYPE.Base3:
                            {
                                if (data[i].ConditionParam[j] == 1)
                                {
                                    if (throwInfo.TargetBase != MBaseType.Base3)
                                        bMailConditionMet = true;
                                }
                            }
                            break;

                        case THROW_CONDITION_TYPE.BaseH:
                            {
                                if (data[i].ConditionParam[j] == 1)
                                {
                                    if (throwInfo.TargetBase != MBaseType.BaseH)
                                        bMailConditionMet = true;
                                }
                            }
                            break;

                        // The row is kept when the shared draw is at most the parameter, so
                        // parameter 30 keeps the row on 31 of the 100 possible draws.
                        case THROW_CONDITION_TYPE.Random:
                            {
                                if (prob > data[i].ConditionParam[j])
                                    bMailConditionMet = true;
                            }
                            break;
                        // Kept only while the player is in the throw-catch state with
                        // StateParameter equal to the parameter. HitCatchType below does the same
                        // for the hit-catch state.
                        case THROW_CONDITION_TYPE.ThrowCatchType:
                            {
                                if (throwInfo.Player.IsThrowCatchState == false)
                                {
                                    bMailConditionMet = true;
                                }
                                else
                                {
                                    if (throwInfo.Player.StateParameter != data[i].ConditionParam[j])
                                    {
                                        bMailConditionMet = true;
                                    }
                                }
                            }
                            break;
                        case THROW_CONDITION_TYPE.HitCatchType:
                            {
                                if (throwInfo.Player.IsHitCatchState == false)
                                {
                                    bMailConditionMet = true;
                                }
                                else
                                {
                                    if (throwInfo.Player.StateParameter != data[i].ConditionParam[j])
                                    {
                                        bMailConditionMet = true;
                                    }
                                }
                            }
                            break;
                    }
                }
                if (bMailConditionMet == false)
                    resList.Add(data[i]);
            }

            // Only the first kept row matters, so table order sets priority.
            if (resList.Count > 0)
            {
                int result = resList[0].Result;
                
                // A player not in PitcherHold or CatcherCatch, and not waiting, switches to the
                // row's two-step motion with a Throw_TwoStep_Motion_Probability percent chance; a
                // value of 30 gives 30% over draws of 0 to 99. Otherwise the two-step motion is
                // forced only when the target is more than 50 units away.
                if(throwInfo.Player.State != DEFENSE_STATE_TYPE.PitcherHold
                    && throwInfo.Player.State != DEFENSE_STATE_TYPE.CatcherCatch
                    && bWaitToThrow == false
                    )
                {
                    if (UnityEngine.Random.Range(0, 100) < throwInfo.Player.Throw_TwoStep_Motion_Probability)
                    {
                        result = resList[0].DoubleStepID;
                    }
                }
                else if(distToBase > 50.0f)
                {
                    result = resList[0].DoubleStepID;
                }

                // A result id missing from the motion table falls through to the default id 1.
                DThrowMotionInfo info = DThrowMotionInfoTBL.GetData(result);
                if (info != null)
                    return info;
            }

            //Just Use Only 1
            return DThrowMotionInfoTBL.GetData(1);
        }

        /// <summary>
        /// Allows a throw on the run only for infielders other than the pitcher and catcher, judged
        /// by the movement direction relative to the target. Front, Back and BackHand always pass,
        /// and ForeHand and Front_ForeHand pass only when the returned angle's magnitude is in [60,
        /// 90). Every other direction fails.
        /// </summary>
        public static bool RunningThrowPossible(DPlayer player, Vector3 moveVector, Vector3 StartPos, Vector3 TargetPos)
        {
            if (null == player)
                return false;

            if (!Utility.IsInFielder(player.DefenseRole))
                return false;

            if (player.DefenseRole == E_PLAYER_POSITION.ePP_P || player.DefenseRole == E_PLAYER_POSITION.ePP_C)
            {
                return false;
            }

            float fDegree;
            switch(DPlayerFunc.CalcDirection2(moveVector, player.isLeftHand, TargetPos - StartPos, out fDegree))
            {
                case DEFENSE_DIRECTION.Front:       return true;
                case DEFENSE_DIRECTION.Back:        return true;
                case DEFENSE_DIRECTION.BackHand:    return true;
                        
                case DEFENSE_DIRECTION.ForeHand:
                case DEFENSE_DIRECTION.Front_ForeHand:
                    {
                        if (fDegree >= 60.0f && fDegree < 90.0f)
                            return true;
                        if (fDegree <= -60.0f && fDegree > -90.0f)
                            return true;
                    }
                    break;
            }
            return false;
        }
    }
}
