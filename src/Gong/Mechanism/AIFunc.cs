/*
 * Static helpers for a baseball game's runners, batter and catcher, all reading and writing shared
 * game state through Instance and its INFO_CONTAINER, OFFENSE_MANAGER, DEFENSE_MANAGER and related
 * managers. A batted ball enters at OnHitRunnerState, which screens out non-hits and fouls, zeroes
 * steal delays and dispatches by hitBallCatchType to fly, ground, hit or home-run setups;
 * OnCatchRunnerState dispatches again once the fielder's catch succeeds or fails. Both paths
 * decide automatic advances with IsEnableRunAI, which compares a runner's expected run time from
 * CalcExpectedRunTime with the defense's expected time to the target base. IsEnableRun2TargetBase
 * keeps runners from crowding into the same lane. Catcher helpers turn a pitch position in the
 * strike zone into catch-motion numbers and durations.
 */
using System;
using UnityEngine;
using Gong.Mechanism;


namespace Gong.Mechanism
{
    /// <summary>
    /// Holds no state: every member shown is static, and the constructor sets nothing.
    /// </summary>
    public class AIFunc
    {
        public AIFunc()
        { }

        #region Catcher
        /// 캐쳐 블로킹
        public static bool CalcWildPitchCatcherBlock()
        {
            // With no catcher on the field there is nobody to block, so the pitch counts as not
            // blocked.
            DPlayer _catcher = Instance.GetDPlayer(E_PLAYER_POSITION.ePP_C);
            if (null == _catcher) { return false; }

            // The draw is compared with the catcher's block probability; a probability of 0.3
            // blocks about three pitches in ten, and 0 never blocks because the draw can't be
            // below 0.
            float rate = UnityEngine.Random.Range(0f, 1f);
            if (rate < _catcher.Catcher_Block_Probability) { return true; }

            return false;
        }

        /// 내야 타구 여부
        public static bool IsInfieldHit()
        {
            // Only the five outfield catch types listed here give false; every other value,
            // including None, HomeRun and the infield types, falls through to true.
            switch (Instance.INFO_CONTAINER.hitBallCatchType)
            {
                case HITBALL_CATCH_TYPE.EasyOutfieldFly_Short:
                case HITBALL_CATCH_TYPE.EasyOutfieldFly_Long:
                case HITBALL_CATCH_TYPE.HardOutfieldFly:
                case HITBALL_CATCH_TYPE.OutfieldHit_Short:
                case HITBALL_CATCH_TYPE.OutfieldHit_Long:
                    {
                        return false;
                    }
            }
            return true;
        }

        /// 수비 캐치 정보로 타구 캐치 타입 결정
        public static HITBALL_CATCH_TYPE Decide_Hit_Catch_Type()
        {
            // If the catch manager has no prepared catch or no catching player, the ball is taken
            // as uncatchable and reported as a home run.
            if (false == Instance.DEFENSE_MANAGER.HIT_CATCH_MANAGER.SetupDone || null == Instance.DEFENSE_MANAGER.HIT_CATCH_MANAGER.CatchPlayer)
            {
                return HITBALL_CATCH_TYPE.HomeRun;
            }

            // An infielder's catch collapses to the easy infield type whether the catch was easy,
            // hard, diving or a line drive.
            bool isInFielder = Utility.IsInFielder(Instance.DEFENSE_MANAGER.HIT_CATCH_MANAGER.CatchPlayerRole);
            DEFENSE_HIT_CATCH_TYPE catchType = Instance.DEFENSE_MANAGER.HIT_CATCH_MANAGER.CatchType;
            switch (catchType)
            {
                case DEFENSE_HIT_CATCH_TYPE.Ground_Easy:
                case DEFENSE_HIT_CATCH_TYPE.Ground_Hard:
                case DEFENSE_HIT_CATCH_TYPE.Ground_Diving:
                case DEFENSE_HIT_CATCH_TYPE.Ground_Linedrive:
                    {
                        if (isInFielder) { return HITBALL_CATCH_TYPE.EasyInfieldGround; }

                        // An outfielder fielding a ground ball makes it an outfield hit, split
                        // into long and short by the straight-line distance from second base to
                        // the catch point; a distance exactly equal to Long_Hit_Dist_From_Base2
                        // still counts as short.
                        float distance = Vector3.Distance(Utility.GetBasePos(MBaseType.Base2), Instance.DEFENSE_MANAGER.HIT_CATCH_MANAGER.CatchPos);
                        if (distance > DDefine.Long_Hit_Dist_From_Base2) { return HITBALL_CATCH_TYPE.OutfieldHit_Long; }
                        return HITBALL_CATCH_TYPE.OutfieldHit_Short;
                    }
                case DEFENSE_HIT_CATCH_TYPE.Fly_Easy:
                case DEFENSE_HIT_CATCH_TYPE.Fly_Hard:
                case DEFENSE_HIT_CATCH_TYPE.Fly_Diving:
                case DEFENSE_HIT_CATCH_TYPE.Fly_Linedrive:
                    {
                        if (isInFielder) { return HITBALL_CATCH_TYPE.EasyInfieldFly; }

                        // Outfield fly catches use the same distance split from second base and
                        // map only to the two easy outfield fly types; this method never returns
                        // HardOutfieldFly.
                        float distance = Vector3.Distance(Utility.GetBasePos(MBaseType.Base2), Instance.DEFENSE_MANAGER.HIT_CATCH_MANAGER.CatchPos);
                        if (distance > DDefine.Long_Hit_Dist_From_Base2) { return HITBALL_CATCH_TYPE.EasyOutfieldFly_Long; }
                        return HITBALL_CATCH_TYPE.EasyOutfieldFly_Short;
                    }
            }

            // Catch types outside the ground and fly groups give None.
            return HITBALL_CATCH_TYPE.None;
        }

        /// 캐쳐 모션 타입 결정
        public static void GetCatcherCatchMotion(Vector3 Pos, out int nMotion, out int nMotionEx, out float xRate, out float yRate)
        {
            // 볼을 캐치했을 때 캐쳐의 모션을 결정한다.
            // 좌표를 받아와서 구분해서 캐치모션을 결정한다.
            float deviceWidth = Instance.INFO_CONTAINER.StrikeZoneSize.width;
            // The zone's width, height and bottom edge set the scale for both rates computed
            // below.
            float deviceHeight = Instance.INFO_CONTAINER.StrikeZoneSize.height;
            float deviceYMin = Instance.INFO_CONTAINER.StrikeZoneSize.yMin;

            // The horizontal rate maps the zone to 0 at its left edge and 1 at its right edge. For
            // positive x the zone is widened by 0.2, so a pitch must land further right to reach
            // 1. With width 0.4, x = 0.3 gives (0.3 + 0.3) / 0.6 = 1.0, while x = -0.2 uses the
            // plain width and gives (-0.2 + 0.2) / 0.4 = 0.
            if (Pos.x > 0f)
            {
                xRate = (Pos.x + (deviceWidth + 0.2f) * 0.5f) / (deviceWidth + 0.2f);
            }
            else
            {
                xRate = (Pos.x + deviceWidth * 0.5f) / (deviceWidth);
                // Pitches just left of the zone, with a rate between -0.15 and 0, snap to 0 so
                // they stay in the first column and don't count as framing.
                if (xRate < 0f && xRate > -0.15f)
                {
                    xRate = 0f;
                }
            }

            // 스트라이크 존 중심에서 .1 더 위
            float deviceCenterY = deviceYMin + deviceHeight * 0.5f + 0.1f;

            // The vertical rate works like the horizontal one around the raised centre, with the
            // zone 0.25 taller above it and 0.15 taller below. With height 0.6 and yMin 0.5 the
            // centre is 0.9, and y = 1.3 gives (0.4 + 0.425) / 0.85, about 0.97.
            if (Pos.y > deviceCenterY)
            {
                yRate = (Pos.y - deviceCenterY + (deviceHeight + 0.25f) * 0.5f) / (deviceHeight + 0.25f);
            }
            else
            {
                yRate = (Pos.y - deviceCenterY + (deviceHeight + 0.15f) * 0.5f) / (deviceHeight + 0.15f);
                // The same snap applies low: rates between -0.15 and 0 become 0 instead of
                // framing.
                if (yRate < 0f && yRate > -0.15f)
                {
                    yRate = 0f;
                }
            }


            // bFraming marks a pitch whose rate is outside 0..1 on either axis; only then does
            // nMotionEx differ from nMotion.
            bool bFraming = false;

            // The first index of each pair picks the main motion cell and the second the extended
            // motion cell; the two differ only on a framed axis.
            int xIndex = 0, xIndex2 = 0;
            int yIndex = 0, yIndex2 = 0;

            // An out-of-range rate takes the edge cell (0 or 2) for the main motion and a cell
            // past the edge (-1 or 3) for the extended motion, which GetCatcherMotionNo reads from
            // the outer ring of its matrix.
            if (xRate > 1f)
            {
                bFraming = true;
                xIndex = 2;
                xIndex2 = 3;
            }
            else if (xRate < 0f)
            {
                bFraming = true;
                xIndex = 0;
                xIndex2 = -1;
            }
            else
            {
                // In range, the rate splits into three equal columns: 0.5 gives 1, and exactly 1.0
                // would give 3, so it is clamped to 2.
                xIndex = (int)(xRate * 3);
                if (xIndex > 2) { xIndex = 2; }
                if (xIndex < 0) { xIndex = 0; }
                xIndex2 = xIndex;
            }
            if (yRate > 1f)
            {
                bFraming = true;
                yIndex = 2;
                yIndex2 = 3;
            }
            else if (yRate < 0f)
            {
                bFraming = true;
                yIndex = 0;
                yIndex2 = -1;
            }
            else
            {
                yIndex = (int)(yRate * 3);
                if (yIndex > 2) { yIndex = 2; }
                if (yIndex < 0) { yIndex = 0; }
                yIndex2 = yIndex;
            }
            // GetCatchPos returns 1 to 17 unchanged, so nMotion is the matrix cell for the clamped
            // indices.
            nMotion = GetCatchPos(GetCatcherMotionNo(xIndex, yIndex));
            nMotionEx = nMotion;
            if (true == bFraming)
            {
                // For a framed pitch the extended motion comes from the outer ring. For example
                // xRate 1.2 and yRate 0.5 give main indices (2, 1), cell 4, and extended indices
                // (3, 1), cell 13.
                nMotionEx = GetCatchPos(GetCatcherMotionNo(xIndex2, yIndex2));
            }
        }

        /// <summary>
        /// Returns its argument for 1 to 17 and 5 for anything else, so a motion number outside the
        /// table falls back to 5.
        /// </summary>
        public static int GetCatchPos(int nMotion)
        {
            switch (nMotion)
            {
                case 1: { return 1; }
                case 2: { return 2; }
                case 3: { return 3; }
                case 4: { return 4; }
                case 5: { return 5; }
                case 6: { return 6; }
                case 7: { return 7; }
                case 8: { return 8; }
                case 9: { return 9; }
                case 10: { return 10; }
                case 11: { return 11; }
                case 12: { return 12; }
                case 13: { return 13; }
                case 14: { return 14; }
                case 15: { return 15; }
                case 16: { return 16; }
                case 17: { return 17; }
            }
            return (5);
        }
        public static int GetCatcherMotionNo(int xIndex, int yIndex)
        {
            // Each index may run from -1 to 3; anything further out returns motion 1 without
            // reading the matrix.
            if (xIndex < -1 || xIndex > 3 || yIndex < -1 || yIndex > 3) { return 1; }

            // Rows are read by xIndex + 1 and columns by yIndex + 1. The inner 3x3 block holds 1
            // to 9 for in-zone cells and the border holds 10 to 17 for framed cells. For example
            // indices (0, 0) read row 1, column 1 = 9, and (2, 2) read row 3, column 3 = 1.
            int[,] matrix =
            {
                {17, 17, 14, 12, 12},
                {17, 09, 06, 03, 12},
                {16, 08, 05, 02, 11},
                {15, 07, 04, 01, 10},
                {15, 15, 13, 10, 10}
            };

            return matrix[xIndex + 1, yIndex + 1];
        }

        public static float GetCatcherCatchMotionTime(int nMotionEX)
        {
            // Motions 1 to 9 take 17, the border motions 10 to 17 take between 30 and 51, and any
            // other number keeps this default of 30. The result is divided by 60, so motion 5
            // returns about 0.283 and motion 16 returns 0.85.
            float fTime = 30.0f;
            switch (nMotionEX)
            {
                case 1:
                    {
                        fTime = 17.0f;
                        break;
                    }
                case 2:
                    {
                        fTime = 17.0f;
                        break;
                    }
                case 3:
                    {
                        fTime = 17.0f;
                        break;
                    }
                case 4:
                    {
                        fTime = 17.0f;
                        break;
                    }
                case 5:
                    {
                        fTime = 17.0f;
                        break;
                    }
                case 6:
                    {
                        fTime = 17.0f;
                        break;
                    }
                case 7:
                    {
                        fTime = 17.0f;
                        break;
                    }
                case 8:
                    {
                        fTime = 17.0f;
                        break;
                    }
                case 9:
                    {
                        fTime = 17.0f;
                        break;
                    }
                case 10:
                    {
                        fTime = 30.0f;
                        break;
                    }
                case 11:
                    {
                        fTime = 31.0f;
                        break;
                    }
                case 12:
                    {
                        fTime = 34.0f;
                        break;
                    }
                case 13:
                    {
                        fTime = 36.0f;
                        break;
                    }
                case 14:
                    {
                        fTime = 36.0f;
                        break;
                    }
                case 15:
                    {
                        fTime = 48.0f;
                        break;
                    }
                case 16:
                    {
                        fTime = 51.0f;
                        break;
                    }
                case 17:
                    {
                        fTime = 47.0f;
                        break;
                    }
            }
            return (fTime / 60.0f);
        }

        // Framing 확률 계산
        public static void GetFramingRate(float rateX, float rateY, out float framingX, out float framingY)
        {
            // Rates near an edge are moved 0.04 toward the middle: horizontal above 0.7 or below
            // 0.2, vertical above 0.6 or below 0.1. For example rateX 0.75 becomes 0.71, rateY
            // 0.05 becomes 0.09, and values between the bounds pass unchanged.
            framingX = rateX;
            framingY = rateY;
            if (rateX > 0.7f)
            {
                framingX = rateX - 0.04f;
            }
            else if (rateX < 0.2f)
            {
                framingX = rateX + 0.04f;
            }
            if (rateY > 0.6f)
            {
                framingY = rateY - 0.04f;
            }
            else if (rateY < 0.1f)
            {
                framingY = rateY + 0.04f;
            }

        }
        #endregion


        public static float GetRunStartRotateDelay(E_PLAYER_POSITION role)
        {
            // The pitcher uses its own turn delay before running; every other role shares
            // Run_Rotate_Delay.
            if (E_PLAYER_POSITION.ePP_P == role)
            {
                return DDefine.Pitcher_Run_Rotate_Delay;
            }
            return DDefine.Run_Rotate_Delay;
        }

        /// 타자가 뛰는 루에 있는 앞 주자들 중에서 아웃되거나 득점하지 않은 주자가 있는 베이스로 타겟베이스를 지정
        public static MBaseType GetFrontRunnerTargetBase()
        {
            // Scans from home down to first, so the furthest base with a live runner heading to it
            // wins; runners that are out or have scored are skipped, and None means no such runner
            // was found.
            for (MBaseType tbase = MBaseType.BaseH; tbase >= MBaseType.Base1; --tbase)
            {
                RunnerAI runner = Instance.OFFENSE_MANAGER.GetRunnerAIAheadToBase(tbase);
                if (null != runner && false == runner.isOut && false == runner.isScore)
                {
                    return tbase;
                }
            }

            return MBaseType.None;
        }

        // #. 주자 조건 체크
        #region Runner

        #region EnumFunc
        public static BaseRunnerState GetBaseRunnerState()
        {
            // A base counts as occupied whenever its slot holds a runner object, whether or not
            // that runner is out or moving.
            bool isExist1B = (false == (Instance.OFFENSE_MANAGER.GetRunner(runnerIndex.Runner1B) == null));
            bool isExist2B = (false == (Instance.OFFENSE_MANAGER.GetRunner(runnerIndex.Runner2B) == null));
            bool isExist3B = (false == (Instance.OFFENSE_MANAGER.GetRunner(runnerIndex.Runner3B) == null));

            if (false == isExist1B && false == isExist2B && false == isExist3B) { return BaseRunnerState.None; }
            else if (true == isExist1B && false == isExist2B && false == isExist3B) { return BaseRunnerState.Base1B; }
            else if (false == isExist1B && true == isExist2B && false == isExist3B) { return BaseRunnerState.Base2B; }
            else if (false == isExist1B && false == isExist2B && true == isExist3B) { return BaseRunnerState.Base3B; }
            else if (true == isExist1B && true == isExist2B && false == isExist3B) { return BaseRunnerState.Base1B2B; }
            else if (true == isExist1B && false == isExist2B && true == isExist3B) { return BaseRunnerState.Base1B3B; }
            else if (false == isExist1B && true == isExist2B && true == isExist3B) { return BaseRunnerState.Base2B3B; }
            else if (true == isExist1B && true == isExist2B && true == isExist3B) { return BaseRunnerState.BaseFull; }

            // The eight branches above cover every combination of the three flags, so Total is not
            // reached.
            return BaseRunnerState.Total;
        }

        public static int GetRunnerCount(RunnerCountType type)
        {
            int nCount = 0;
            // Counts that can include the batter, score and alive_include_batter, start at the
            // batter slot; the others start at first base, so normal counts only runners on the
            // bases.
            runnerIndex startIndex = (type == RunnerCountType.score || type == RunnerCountType.alive_include_batter) ? runnerIndex.Batter : runnerIndex.Runner1B;

            for (runnerIndex i = startIndex; i < runnerIndex.Total; i++)
            {
                RunnerAI runner = Instance.OFFENSE_MANAGER.GetRunner(i);
                if (null != runner)
                {
                    switch (type)
                    {
                        case RunnerCountType.normal:
                            {
                                nCount++;
                                break;
                            }
                        case RunnerCountType.alive:
                        case RunnerCountType.alive_include_batter:
                            {
                                if (false == runner.isOut && false == runner.isScore)
                                {
                                    nCount++;
                                }
                                break;
                            }
                        case RunnerCountType.dead:
                            {
                                if (true == runner.isOut) { nCount++; }
                                break;
                            }
                        case RunnerCountType.score:
                            {
                                if (true == runner.isScore) { nCount++; }
                                break;
                            }
                        case RunnerCountType.running:
                            {
                                // running counts states from RunTo1B through Return3B inclusive,
                                // so it depends on the declaration order of runDirection.
                                if (runDirection.RunTo1B <= runner.runState && runDirection.Return3B >= runner.runState)
                                {
                                    nCount++;
                                }
                                break;
                            }
                    }
                }
            }

            // A type value not handled by the switch adds nothing, so the result is 0.
            return nCount;
        }

        public static bool IsEmptyRunner()
        {
            // Only the base slots are checked; a batter alone still counts as empty.
            for (runnerIndex i = runnerIndex.Runner1B; i < runnerIndex.Total; i++)
            {
                RunnerAI runner = Instance.OFFENSE_MANAGER.GetRunner(i);
                if (null != runner) { return false; }
            }
            return true;
        }
        #endregion

        #region RunnerEnableCheck
        /// 암묵적 런 체크
        public static bool IsEnableRunAI(EnableRunCheck type, RunnerAI runner, bool isNextRunner = false, bool isHitBall = false)
        {
            // A null runner can never advance.
            if (null == runner) { return false; }

            MBaseType targetBase = MBaseType.None;
            float statAttribute = 0.0f;
            float runTime = 0.0f;
            float runTimeToNextBase = 0.0f;
            float elapsedTime = 0.0f;
            // Each Verify_ helper fills the target base, the runner's time bonus and the run time;
            // a false result ends the check before the timing comparison below.
            switch (type)
            {
                case EnableRunCheck.not_reach_base_default:
                    {
                        if (false == Verify_not_reach_base_default(runner, out targetBase, out statAttribute, out runTime, out runTimeToNextBase))
                        {
                            // A refused overrun is also passed to the offense manager's
                            // ForceBackRun_PrevRunner with the runner's role and current target
                            // base before returning false.
                            Instance.OFFENSE_MANAGER.ForceBackRun_PrevRunner(runner.playerRole, runner.targetBase);
                            return false;
                        }
                        break;
                    }
                case EnableRunCheck.on_reach_base:
                    {
                        if (false == Verify_on_reach_base(runner, out targetBase, out statAttribute, out runTime))
                        {
                            return false;
                        }
                        break;
                    }
                case EnableRunCheck.on_groundball:
                    {
                        // A forced runner must advance, so it passes without any timing check.
                        if (true == runner.isForce) { return (true); }

                        // 스틸 중인 주자는 그대로 진루
                        if (true == runner.isSteal) { return true; }

                        // 1사 이상, 주자 1,3루일 때 3루 주자는 땅볼에 출발한다.
                        if (runner.playerRole == E_PLAYER_POSITION.ePP_RUNNER_3B && 1 <= Instance.INFO_CONTAINER.outCount && GetBaseRunnerState() == BaseRunnerState.Base1B3B)
                        {
                            return true;
                        }

                        if (false == Verify_on_groundball(runner, isHitBall, out targetBase, out statAttribute, out runTime))
                        {
                            return false;
                        }

                        break;
                    }
                case EnableRunCheck.on_flyball:
                    {
                        if (false == Verify_on_flyball(runner, isNextRunner, isHitBall, out targetBase, out statAttribute, out runTime))
                        {
                            return false;
                        }
                        break;
                    }
                case EnableRunCheck.on_throw:
                    {
                        // on_throw never reaches the timing test; Verify_on_throw may retarget the
                        // runner itself and its result is returned as is.
                        return (Verify_on_throw(runner));
                    }
            }

            // The defense's expected time to the chosen base, with the runner's force status
            // passed along.
            float leftTime = Utility.GetDefenseExpectTimeFromNow((int)targetBase, runner.isForce);
            // Elapsed time is the run to the target plus any extra leg, minus the attribute bonus.
            // For example a 3.2 s run, no extra leg and a 0.4 bonus give 2.8, which passes only if
            // the defense needs more than 2.8 s. Only not_reach_base_default fills the extra leg;
            // the others leave it at 0.
            elapsedTime = runTime + runTimeToNextBase - statAttribute;

            return (elapsedTime < leftTime);
        }
        static bool Verify_not_reach_base_default(RunnerAI runner, out MBaseType targetBase, out float statAttribute, out float runTime, out float runTimeToNextBase)
        {
            targetBase = MBaseType.None;
            statAttribute = 0.0f;
            runTime = 0.0f;
            runTimeToNextBase = 0.0f;

            // A runner already aimed at home has no base beyond it, so the overrun is refused.
            if (((int)runner.targetBase + 1) > (int)MBaseType.BaseH) { return false; }

            // 출루조건 확인(앞주자가 준비태세 돌입인지, 뒤에 주자가 만약에 앞주자 다음 주루를하면 겹쳐지는지를 확인)
            bool bEnableRun = IsEnableRun2TargetBase(runner.playerRole, runner.targetBase + 1, true, true);

            // 히트볼 타입이 가능
            // 다중 아웃
            bool bEnableBallType = IsEnableOverrun_HitBallType();

            // Both the lane to the next base and the hit type must allow an overrun.
            if (bEnableRun && bEnableBallType)
            {
                targetBase = runner.targetBase + 1;
                statAttribute = runner.GetAttrib(GetRunType());
                // runTime covers the present position to the current target and runTimeToNextBase
                // the leg beyond it; the second leg uses isNextBase true, so a runner on a curved
                // path takes its stored outfield path time.
                runTime = CalcExpectedRunTime(runner, runner.model.GetPosition(), Utility.GetBasePos(runner.targetBase), false);
                runTimeToNextBase = CalcExpectedRunTime(runner, Utility.GetBasePos(runner.targetBase), Utility.GetBasePos(targetBase), true);
                return true;
            }

            return false;
        }

        static bool Verify_on_reach_base(RunnerAI runner, out MBaseType targetBase, out float statAttribute, out float runTime)
        {
            // Always succeeds: the target is the base after currentBase, timed from the runner's
            // position with basereach true, which keeps expectedIndex at 0 in CalcExpectedRunTime.
            targetBase = runner.currentBase + 1;
            statAttribute = runner.GetAttrib(GetRunType());
            runTime = CalcExpectedRunTime(runner, runner.model.GetPosition(), Utility.GetBasePos(targetBase), true, true);
            return true;
        }

        static bool Verify_on_groundball(RunnerAI runner, bool isHitBall, out MBaseType targetBase, out float statAttribute, out float runTime)
        {
            targetBase = MBaseType.None;
            statAttribute = 0.0f;
            runTime = 0.0f;

            // 암묵적 사용 조건
            bool bEnableUseAI = IsEnableUseAI(isHitBall);
            // Only AI-controlled offense gets automatic ground-ball advances; otherwise the result
            // is false.
            if (bEnableUseAI)
            {
                bool bValidRole = false;
                switch (runner.playerRole)
                {
                    // 1, 3루 주자는 땅볼에 자유롭게 출루
                    // 2루 주자는 3루 상황에 따라 결정
                    case E_PLAYER_POSITION.ePP_RUNNER_1B:
                    case E_PLAYER_POSITION.ePP_RUNNER_3B:
                        {
                            bValidRole = true;
                            break;
                        }
                    case E_PLAYER_POSITION.ePP_RUNNER_2B:
                        {
                            // 주자 1,2루 상황에서 2루주자가 3루주자를 추월할 수 없다
                            if (isHitBall == true)
                            {
                                RunnerAI runnerBase3 = Instance.OFFENSE_MANAGER.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_3B);
                                // On a batted ball a second-base runner may go only if there is no
                                // third-base runner or that runner is already running home.
                                if (null != runnerBase3 && runnerBase3.runState != runDirection.RunToH)
                                { return false; }
                            }
                            bValidRole = true;
                            break;
                        }
                }

                if (bValidRole == true)
                {
                    // The target is one base past where the runner started this play, and the
                    // ground-ball attribute replaces the normal run attribute as the time bonus.
                    targetBase = runner.startBase + 1;
                    statAttribute = runner.GetAttrib(ActorAttributeType.R_AddTime_Groundball);
                    runTime = CalcExpectedRunTime(runner, runner.model.GetPosition(), Utility.GetBasePos(targetBase), false);

                    return true;
                }
            }

            // Roles outside the three base runners, such as the batter, and non-AI control give
            // false.
            return false;
        }

        static bool Verify_on_flyball(RunnerAI runner, bool isNextRunner, bool isHitBall, out MBaseType targetBase, out float statAttribute, out float runTime)
        {
            targetBase = MBaseType.None;
            statAttribute = 0.0f;
            runTime = 0.0f;

            // 암묵적 사용 조건
            bool bEnableUseAI = IsEnableUseAI(isHitBall, (runner.currState == runnerState.halfway));

            // 태그업 상황 조건
            if (true == bEnableUseAI && true == IsTagUpScene(runner, Instance.INFO_CONTAINER.isFoul, isNextRunner, Instance.INFO_CONTAINER.hitBallCatchType))
            {
                // The tag-up target is the base after startBase, with the fly-ball attribute as
                // the time bonus.
                targetBase = runner.startBase + 1;
                statAttribute = runner.GetAttrib(ActorAttributeType.R_AddTime_Flyball);
                runTime = CalcExpectedRunTime(runner, runner.model.GetPosition(), Utility.GetBasePos(targetBase), false);

                // 앞 주자가 진루할 수 없는 경우 베이스 출루 불가
                if (E_PLAYER_POSITION.ePP_RUNNER_1B == runner.playerRole)
                {
                    // A trailing runner may tag up only if the runner ahead can also go. The
                    // recursive call passes isNextRunner true, which lets IsTagUpScene accept that
                    // lead runner before it has reached its base. The chain ends at the third-base
                    // runner, which has no lead check.
                    RunnerAI otherRunner = Instance.OFFENSE_MANAGER.GetRunner(runnerIndex.Runner2B);
                    if (false == (null == otherRunner))
                    {
                        if (false == IsEnableRunAI(EnableRunCheck.on_flyball, otherRunner, true, isHitBall)) { return false; }
                    }
                }
                else if (E_PLAYER_POSITION.ePP_RUNNER_2B == runner.playerRole)
                {
                    RunnerAI otherRunner = Instance.OFFENSE_MANAGER.GetRunner(runnerIndex.Runner3B);
                    if (false == (null == otherRunner))
                    {
                        if (false == IsEnableRunAI(EnableRunCheck.on_flyball, otherRunner, true, isHitBall)) { return false; }
                    }
                }

                return true;
            }
            return false;
        }

        static bool Verify_on_throw(RunnerAI runner)
        {
            // The catch flag is set on the offense manager before any early exit, so it is set
            // whether or not a return is ordered.
            Instance.OFFENSE_MANAGER.SetIsCatch(true);

            // 포스 or 루에 도달한 주자 or AI 주자가 아닐 때는 리턴 불가 or 스틸 주자 or 태그업 상황 또는 2아웃일때 리턴 불가
            if (runner.runState == runDirection.RunTo1B || runner.targetBase == MBaseType.Base1) { return (false); }
            if (runner.isForce || runner.isBaseReach || false == runner.isAI) { return (false); }
            if (runner.isSteal || Instance.OFFENSE_MANAGER.isTagupScene) { return (false); }
            if (2 == Instance.OFFENSE_MANAGER.currOutCount) { return (false); }

            // 주자 1,3루 1사 상황에서 3루주자는 복귀 못한다.
            BaseRunnerState state = GetBaseRunnerState();
            if (E_PLAYER_POSITION.ePP_RUNNER_3B == runner.playerRole && BaseRunnerState.Base1B3B == state && 1 == Instance.OFFENSE_MANAGER.currOutCount) { return (false); }

            // #. 다음 베이스까지 남은 거리가 일정 거리보다 짧으면 이전 베이스로 복귀하지 않는다.
            float fDist = Vector3.Distance(Utility.GetBasePos(runner.currentBase), Utility.GetBasePos(runner.currentBase + 1));
            // fDist is the whole leg between the current and next base and fDistance what is left
            // of it. With a leg of 27.4 and a NotDecisionReturnRunDistPer of 0.3, a runner within
            // 8.22 of the next base keeps going.
            float fDistance = Vector3.Distance(runner.model.GetPosition(), Utility.GetBasePos(runner.currentBase + 1));
            if (fDist * RunnerMotionConstTBL.GetData(RunnerMotionConstType.NotDecisionReturnRunDistPer) > fDistance)
            { return (false); }

            // #. 아웃 상황일 때 포스 아웃 가능 상황이면 리턴 불가
            if (2 == Instance.INFO_CONTAINER.outCount)
            {
                // With two outs, a runner targeting exactly one base past its start does not turn
                // back.
                if (runner.targetBase == runner.startBase + 1) { return (false); }
            }

            MBaseType nextBase = runner.currentBase + 1;
            float expectedDefenseTime = Utility.GetDefenseExpectTimeFromNow((int)nextBase, false);
            float expectedRunningTime = CalcExpectedRunTime(runner, runner.model.GetPosition(), Utility.GetBasePos(nextBase), false);
            // If the defense reaches the next base before the runner could, the runner is
            // retargeted to its current base, the base change is recorded, and the runners behind
            // are sent back through ForceBackRun_PrevRunner.
            if ((expectedDefenseTime - expectedRunningTime) < 0.0f)
            {
                runner.SetTargetBase(runner.currentBase);
                Instance.OFFENSE_MANAGER.SetChangeToBase(runner.playerRole, true, runner.currentBase, MBaseType.None);

                // 1. 리턴하는 주루
                Instance.OFFENSE_MANAGER.ForceBackRun_PrevRunner(runner.playerRole, runner.currentBase);
            }

            // Returns true whether or not a return was ordered; IsEnableRunAI passes this straight
            // to its caller.
            return (true);
        }
        #endregion

        #region Verify_MenualControl
        /// <summary>
        /// Entry point for manual input: the advance and return checks act on the offense manager
        /// directly and return nothing.
        /// </summary>
        public static void IsEnableRunManual(MBaseType targetBase, bool isAdvance)
        {
            if (true == isAdvance)
            {
                Verify_Advance(targetBase);
            }
            else
            {
                Verify_Return(targetBase);
            }
        }

        static void Verify_Return(MBaseType targetBase)
        {
            // The runner to send back is the one heading to the base after targetBase.
            MBaseType nextBase = targetBase + 1;

            E_PLAYER_POSITION prevAheadPlayer = Instance.OFFENSE_MANAGER.GetRunnerAheadToBase(nextBase);
            RunnerAI prevAheadRunner = Instance.OFFENSE_MANAGER.GetRunner(prevAheadPlayer);
            runDirection runState = runDirection.None;

            // runState is the leg a runner on that lane would be running: a return to first means
            // it was running to second, and so on. Any other base leaves None, so the state test
            // below can't match a running runner.
            switch (targetBase)
            {
                case MBaseType.Base1: { runState = runDirection.RunTo2B; break; }
                case MBaseType.Base2: { runState = runDirection.RunTo3B; break; }
                case MBaseType.Base3: { runState = runDirection.RunToH; break; }
            }

            if (null != prevAheadRunner)
            {
                // 앞 주자가 수동 복귀 가능한가
                if (false == IsEnableRunCheckDistance(prevAheadRunner, false)) { return; }

                // 앞 주자가 아웃 상태인가
                if (true == prevAheadRunner.isOut) { return; }

                // 앞 주자가 수동 조작 조건에 충족하는가
                if (prevAheadRunner.runState == runState)
                {
                    // A runner holding at halfway just switches to its halfway-return state, with
                    // no lane check.
                    if (runnerState.halfway == prevAheadRunner.currState)
                    {
                        prevAheadRunner.SetRunnerState(runnerState.halfway_return);
                        return;
                    }
                    else if (runnerState.run == prevAheadRunner.currState || runnerState.movestop == prevAheadRunner.currState)
                    {
                        // 앞 주자가 복귀할 수 있는가
                        if (true == IsEnableRun2TargetBase(prevAheadPlayer, targetBase, false))
                        {
                            // A running or stopped runner is sent back only if
                            // IsEnableRun2TargetBase in return mode allows it.
                            Instance.OFFENSE_MANAGER.SetBaseRun(prevAheadPlayer, targetBase);
                            return;
                        }
                    }
                }
            }

            // 대기 중인 주자 복귀
            prevAheadRunner = Instance.OFFENSE_MANAGER.GetNextBasePlayer(targetBase);
            // Reached when no lead runner was found or its state did not allow a return; the
            // runner waiting at the next base, if present and not out, is pointed back at
            // targetBase.
            if ((null != prevAheadRunner) && (false == prevAheadRunner.isOut))
            {
                prevAheadRunner.SetNextBase(targetBase);
            }
        }

        static void Verify_Advance(MBaseType targetBase)
        {
            // The runner to push is the one heading to the base before targetBase, or if none, the
            // runner standing on it.
            MBaseType prevBase = targetBase - 1;
            E_PLAYER_POSITION aheadPlayer = Instance.OFFENSE_MANAGER.GetRunnerAheadToBase(prevBase);
            if (E_PLAYER_POSITION.ePP_NONE == aheadPlayer) { aheadPlayer = Instance.OFFENSE_MANAGER.GetOnBaseRunner(prevBase); }
            runDirection runState = runDirection.None;
            runDirection onState = runDirection.None;

            // runState is the leg into prevBase and onState means standing on prevBase; for
            // example advancing to third checks RunTo2B and OnBase2B. Other targets leave both as
            // None.
            switch (targetBase)
            {
                case MBaseType.Base2:
                    {
                        runState = runDirection.RunTo1B;
                        onState = runDirection.OnBase1B;
                        break;
                    }
                case MBaseType.Base3:
                    {
                        runState = runDirection.RunTo2B;
                        onState = runDirection.OnBase2B;
                        break;
                    }
                case MBaseType.BaseH:
                    {
                        runState = runDirection.RunTo3B;
                        onState = runDirection.OnBase3B;
                        break;
                    }
            }
            RunnerAI runner = Instance.OFFENSE_MANAGER.GetRunner(aheadPlayer);
            if (null != runner)
            {
                // 주자가 아웃된 상태이면 진루 불가
                if (runner.isOut) { return; }

                // 앞 러너가 수동 출루 가능한가
                if (false == runner.isEnableRun) { return; }

                // 앞 러너가 캐치홀드 상태인지
                if (runner.isCatchHold) { return; }

                // 홈에 도달한 러너인지
                if (runDirection.OnBaseH == runner.runState) { return; }

                bool isRunCheck = false;
                bool isAdvanceRun = false;
                // 주자가 이전 베이스에서 주루 중인 상태
                if (runner.runState == runState && runner.currState == runnerState.run)
                {
                    // A runner still running into prevBase may be sent onward only when close
                    // enough to the base it approaches, per IsEnableRunCheckDistance.
                    isAdvanceRun = true;
                    isRunCheck = IsEnableRunCheckDistance(runner, true);
                }

                // 앞 러너가 베이스에서 대기 중인가
                if (onState == runner.runState)
                {
                    // A runner already standing on prevBase passes the distance test outright.
                    isRunCheck = true;
                }

                if (true == isRunCheck)
                {
                    // 앞 러너가 출루할 수 있는가
                    if (true == IsEnableRun2TargetBase(aheadPlayer, targetBase, true, isAdvanceRun))
                    {
                        // isAdvanceRun turns on the overrun check in IsEnableRun2TargetBase only
                        // for a runner still moving.
                        Instance.OFFENSE_MANAGER.SetBaseRun(aheadPlayer, targetBase);
                    }
                }
            }
        }       
        #endregion

        #region Verify_Action
        /// 주자 리드 위치 설정
        public static void SetAILeadPosition(int nBase)
        {
            // nBase is added to the batter role, so 1 gives the role after the batter;
            // ConvertPositionToRunnerIndex relies on the same layout of batter and runner roles.
            RunnerAI runner = Instance.OFFENSE_MANAGER.GetRunner((E_PLAYER_POSITION)((int)E_PLAYER_POSITION.ePP_BATTER + nBase));
            if (null != runner)
            {
                float baseLeadOffDistance = DefaultRunnerConstTBL.GetData(DefaultRunnerConstType.BaseLeadOffDistance);
                float addAttrib = runner.GetAttrib(ActorAttributeType.R_AddDist_Lead);

                // Lead distance is the table default plus the runner's bonus; for example 3.0 plus
                // 0.5 gives 3.5.
                float nextLeadDistance = baseLeadOffDistance + addAttrib;
                runner.SetLeadPosition(nextLeadDistance);
            }
        }

        /// 스틸 홀드 리턴 체크
        public static bool IsReverseReturnOnHold(RunnerAI runner, bool isSteal)
        {
            // Only a stealing runner is considered; any other runner returns false.
            if (isSteal)
            {
                // The runner's side is its time back to the start base plus a fixed reverse delay
                // and its own return delay.
                float runTime = CalcExpectedRunTime(runner, runner.model.GetPosition(), Utility.GetBasePos(runner.startBase));
                runTime += DefaultRunnerConstTBL.GetData(DefaultRunnerConstType.Steal_ReverseReturn_Delay);
                runTime += runner.GetAttrib(ActorAttributeType.R_AddStat_Steal_Return_Delay);

                float defTime = CalcExpectedDefenseTime(runner.startBase);                // 베이스 복귀시간
                defTime += DThrowFunc.CalcThrowMotionTime();                            // 송구 모션시간
                defTime += DDefine.Default_Tag_Ready_Time;                              // 태그 준비시간

                // When the runner can't beat the tag back, CheckRandomPer100 decides with the
                // table rate plus the runner's bonus.
                if (runTime > defTime)
                {
                    float rate = DefaultRunnerConstTBL.GetData(DefaultRunnerConstType.Steal_ReverseReturn_Protage);
                    float rateAdd = runner.GetAttrib(ActorAttributeType.R_AddStat_Steal_Return_Protage);
                    return Utility.CheckRandomPer100((rate + rateAdd));
                }
            }

            return false;
        }

        /// <summary>
        /// Converts the role to a slot first; ConvertPositionToRunnerIndex returns Destroy for NONE
        /// and IndexError for roles outside batter to third-base runner, and that value is passed
        /// on as is.
        /// </summary>
        public static bool IsEnableRun2TargetBase(E_PLAYER_POSITION position, MBaseType targetBase, bool bFoward = true, bool bOverrunCheck = false)
        {
            return IsEnableRun2TargetBase(ConvertPositionToRunnerIndex(position), targetBase, bFoward, bOverrunCheck);
        }
        public static bool IsEnableRun2TargetBase(runnerIndex index, MBaseType targetBase, bool bAdvance = true, bool bOverrunCheck = false)
        {
            RunnerAI runner = Instance.OFFENSE_MANAGER.GetRunner(index);
            // aheadJudgeRunner is whoever is heading to targetBase or, failing that, the runner
            // standing on it: the runner this one could run into.
            RunnerAI aheadJudgeRunner = Instance.OFFENSE_MANAGER.GetRunner(Instance.OFFENSE_MANAGER.GetRunnerAheadToBase(targetBase));
            if (null == aheadJudgeRunner)
            {
                aheadJudgeRunner = Instance.OFFENSE_MANAGER.GetRunner(Instance.OFFENSE_MANAGER.GetOnBaseRunner(targetBase));
            }

            // With no runner in the slot nothing is checked and the result is true.
            if (null != runner)
            {
                if (true == bAdvance)
                {
                    // 현재 도착한 베이스가 스틸 지연시간 상태이면 다중 출루 불가
                    if (0.0f < runner.stealDelay) { return false; }

                    // 이미 해당 베이스에 도착하였으면 다중 출루 불가
                    if (runner.targetBase == targetBase) { return false; }

                    // 타자 주자가 판정 대기 중이면 홀드
                    if (runnerIndex.Batter == index && runner.isJudgeResultWait) { return false; }

                    // 수비측이 포스 선언에 의한 출루 불가 상태면 다중출루 불가 선언
                    if (false == runner.isEnableRun) { return false; }

                    // 파울 상태이면 무조건 홀드
                    if (true == Instance.INFO_CONTAINER.isFoul) { return false; }

                    // An empty lane allows the advance and clears the must-return flag.
                    if (null == aheadJudgeRunner)
                    {
                        runner.SetMustReturn(false);
                        return true;
                    }
                    else
                    {
                        // 주자들 간의 겹침이 발생하는지 체크
                        E_PLAYER_POSITION aheadTypePlayer = E_PLAYER_POSITION.ePP_NONE;
                        // Once the holds above pass, an advance to home is allowed at this point.
                        if (targetBase < MBaseType.BaseH)
                        {
                            aheadTypePlayer = Instance.OFFENSE_MANAGER.GetRunnerAheadToBase(targetBase);
                        }
                        else 
                        {
                            // 홈은 항상 스코어 가능
                            return true;
                        }

                        // Another runner already targeting the same base blocks this one, unless
                        // overrun checking is on and that runner can itself go one base further.
                        if (E_PLAYER_POSITION.ePP_NONE != aheadTypePlayer && aheadTypePlayer != runner.playerRole)
                        {
                            RunnerAI aheadTypeRunner = Instance.OFFENSE_MANAGER.GetRunner(aheadTypePlayer);
                            if (null != aheadTypeRunner)
                            {
                                // 자신의 목표 베이스가 선두 주자랑 같다면 선두 주자의 다음출루가 가능한지 판정한다
                                if (aheadTypeRunner.targetBase == targetBase)
                                {
                                    if (true == bOverrunCheck)
                                    { return IsEnableRunAI(EnableRunCheck.not_reach_base_default, aheadTypeRunner, false); }
                                    return false;
                                }
                            }
                            else { return false; }
                        }

                        // 선두 주자가 목표 베이스에 있는 경우
                        if (aheadJudgeRunner.runState == (runDirection)((int)runDirection.OnBase1B + (int)targetBase - 1))
                        {
                            // 타자 주자가 1루로 가는 경우만 허용
                            bool bExtraRunner = ((runnerIndex.Batter == index) && (MBaseType.Base1 == targetBase));
                            // The occupied state is OnBase1B offset by targetBase minus 1, so
                            // Base2 gives the state after OnBase1B. When the lead runner stands
                            // there, only the batter going to first may proceed.
                            return bExtraRunner;
                        }

                        if (null != aheadJudgeRunner)
                        {

                            // 진루, 복귀 방향이 서로 엇갈릴 때는 출루 불가
                            if ((runner.runState == runDirection.RunTo2B && aheadJudgeRunner.runState == runDirection.Return2B) ||
                                (runner.runState == runDirection.RunTo3B && aheadJudgeRunner.runState == runDirection.Return3B))
                            {
                                return false;
                            }
                        }
                    }
                }
                else
                {
                    // 강제주자는 리턴 불가 상황 - 리턴 상황 선언시 상위 함수에서 처리
                    { if (true == runner.isForce && false == runner.isMustReturn) { return false; } }
                    // 스틸 상태인 주자의 리턴은 불가능
                    { if (true == runner.isSteal) { return false; } }

                    // 리턴을 시키려는 베이스로 향하는 선두 주자 판정
                    {
                        // A different runner heading to the return base blocks the return; the
                        // batter blocks it only once its judgment is no longer pending.
                        E_PLAYER_POSITION aheadTypePlayer = Instance.OFFENSE_MANAGER.GetRunnerAheadToBase(targetBase);

                        if (aheadTypePlayer == E_PLAYER_POSITION.ePP_BATTER)
                        {
                            RunnerAI pBatter = Instance.OFFENSE_MANAGER.GetRunner(runnerIndex.Batter);
                            if (null != pBatter && false == pBatter.isJudgeResultWait)
                            {
                                return false;
                            }
                        }
                        else if (E_PLAYER_POSITION.ePP_NONE != aheadTypePlayer && aheadTypePlayer != runner.playerRole)
                        { return false; }

                        // Nobody on or heading to the base, or that runner out, allows the return.
                        if (null == aheadJudgeRunner) { return true; }

                        if (aheadJudgeRunner.isOut) return true;

                        // 선두 판정자가 현재 주루 상태가 같으면 리턴 불가
                        if (aheadJudgeRunner.runState == runner.runState) { return false; }

                        // 선두 주자가 리턴하려는 베이스에 도착하는 상황이면 리턴 불가
                        runDirection betweenNextState = (runDirection)((int)runDirection.OnBase1B + (int)runner.currentBase - 1);
                        // An arrived or returning lead runner is compared by its target base, an
                        // advancing one by where it is now; either way, a match with this runner's
                        // current base blocks the return.
                        if (aheadJudgeRunner.currentBase >= aheadJudgeRunner.targetBase)
                        {
                            if (aheadJudgeRunner.targetBase == runner.currentBase) { return false; }
                        }
                        else
                        {
                            if (aheadJudgeRunner.currentBase == runner.currentBase) { return false; }
                        }
                        // betweenNextState is the OnBase state for this runner's current base; a
                        // lead runner standing there also blocks.
                        if (betweenNextState == aheadJudgeRunner.runState) { return false; }

                        // Return XB이고 선두 주자가 Run To XB인 경우 리턴 불가능
                        if ((runner.runState == runDirection.Return2B && aheadJudgeRunner.runState == runDirection.RunTo2B) ||
                            (runner.runState == runDirection.Return3B && aheadJudgeRunner.runState == runDirection.RunTo3B))
                        {
                            return false;
                        }
                    }
                }

                // Only an advance clears the must-return flag; a return leaves it as it was.
                if (bAdvance) { runner.SetMustReturn(false); }
            }

            return true;
        }

        public static bool IsValidBaseReach(RunnerAI runner)
        {
            if (null == runner) { return false; }

            // 타자의 타격에 따른 결과를 체크하여 주자 출루
            if (true == IsValidBaseReach_HitResult(runner, true))
            {
                // 볼 데드로 이미 루에 도달한 주자일 때
                if (true == IsValidBaseReach_HitResult(runner, false)) { return false; }

                // 스코어 판정 하위 조건
                int nOutCount = Instance.INFO_CONTAINER.outCount;
                // With three or more outs no reach or score is processed.
                if (3 <= nOutCount) { return false; }

                switch (runner.playerRole)
                {
                    case E_PLAYER_POSITION.ePP_BATTER:
                        {
                            // 타자 출루 확정 시 판정 대기 중인 득점 주자 처리
                            if (!runner.isJudgeResultWait && runner.isBaseReach)
                            {
                                // Once the batter's reach is confirmed, runners that reached home
                                // while the batter's judgment was pending are credited, from the
                                // third-base slot down. Each is switched to RunToH around the
                                // score and report, then restored to OnBaseH.
                                Instance.CALLBACK_MANAGER.OnJudgeReport(AI_REPORT.eAR_ATTACKER_BASE_REACH, runner.playerRole, MBaseType.None);
                                for (runnerIndex i = runnerIndex.Runner3B; i >= runnerIndex.Runner1B; i--)
                                {
                                    RunnerAI reach_runner = Instance.OFFENSE_MANAGER.GetRunner(Instance.OFFENSE_MANAGER.GetJudgewaitScoreRunner((int)i));
                                    if (null != reach_runner && runDirection.OnBaseH == reach_runner.runState && true == IsValidScore(reach_runner))
                                    {
                                        reach_runner.SetRunDirection(runDirection.RunToH);
                                        reach_runner.SetScore(true);
                                        Instance.OFFENSE_MANAGER.ResetJudgewaitScoreRunner((int)i);
                                        Instance.CALLBACK_MANAGER.OnJudgeReport(AI_REPORT.eAR_ATTACKER_BASE_REACH, reach_runner.playerRole, MBaseType.None);
                                        reach_runner.SetRunDirection(runDirection.OnBaseH);
                                    }
                                }
                            }
                            break;
                        }
                    case E_PLAYER_POSITION.ePP_RUNNER_1B:
                    case E_PLAYER_POSITION.ePP_RUNNER_2B:
                    case E_PLAYER_POSITION.ePP_RUNNER_3B:
                        {
                            // do-while(false) lets a missing batter break out without any report.
                            do
                            {
                                RunnerAI runner_batter = Instance.OFFENSE_MANAGER.GetRunner(runnerIndex.Batter);
                                if (null == runner_batter) { break; }

                                bool bReportResult = false;

                                if (runner_batter.isOut)
                                {
                                    bReportResult = true;
                                    // A currentBase of 4 or more means the runner reached home;
                                    // with the batter out, the score is credited at once if
                                    // IsValidScore holds.
                                    if (4 <= (int)runner.currentBase && IsValidScore(runner)) { runner.SetScore(true); }
                                }
                                // 타자는 볼넷 또는 히트선언만 나온 상황이다
                                else if (runner_batter.isBaseReach)
                                {
                                    if (false == runner_batter.isJudgeResultWait)
                                    {
                                        bReportResult = true;
                                        // 이미 홈에 온 주자는 판정 우선이기 때문에 세이프 선언
                                        if ((4 <= (int)runner.currentBase) && (IsValidScore(runner))) { runner.SetScore(true); }
                                    }
                                }
                                else
                                {
                                    // 타자 판정 전에 홈에 도착한 주자는 득점 판정 대기
                                    if (4 <= (int)runner.currentBase)
                                    {
                                        if (IsValidScore(runner))
                                        {
                                            // A runner home before the batter's judgment has its
                                            // score held and is queued as a judge-wait scorer,
                                            // settled later by the batter branch above or by
                                            // Verify_CompleteRunner.
                                            runner.SetScore(false);
                                            Instance.OFFENSE_MANAGER.SetJudgewaitScoreRunner(runner.playerRole);
                                        }
                                    }
                                    else
                                    {
                                        bReportResult = true;
                                    }
                                }

                                if (true == bReportResult)
                                {
                                    Instance.CALLBACK_MANAGER.OnJudgeReport(AI_REPORT.eAR_ATTACKER_BASE_REACH, runner.playerRole, MBaseType.None);
                                }
                            } while (false);
                            break;
                        }
                }
            }

            // Returns false only for a null runner, a runner already reached on a ball dead, or
            // three outs; otherwise true, even when nothing was reported.
            return (true);
        }

        public static bool IsValidBaseReach_HitResult(RunnerAI runner, bool isBallDead)
        {
            if (null == runner) { return false; }

            HitResult hitResult = Instance.INFO_CONTAINER.hitResult;

            // 타자의 타격에 따른 결과를 체크하여 주자 출루
            if (true == isBallDead)
            {
                // 주자 루 도달 조건에서 벗어난 경우
                {
                    // With isBallDead true this only screens out runners who can't reach normally:
                    // out, Homerun, GroundDouble or HitByPitch; anything else returns true.
                    if (true == runner.isOut) { return false; }
                    if (hitResult == HitResult.Homerun) { return false; }
                    if (hitResult == HitResult.GroundDouble) { return false; }
                    if (hitResult == HitResult.HitByPitch) { return false; }
                }

                return true;
            }
            else
            {
                // 볼넷으로 밀려나는 주자는 출루
                {
                    if (hitResult == HitResult.Balls && true == runner.isForce) { return true; }
                }

                // 공 데드 조건
                if (HitResult.None == hitResult || HitResult.Strike == hitResult || HitResult.Ball == hitResult)
                {

                    // 스틸, 보크, 폭투 연출
                    if (false == Instance.INFO_CONTAINER.StealOrHoldOrWildPitch)
                    {
                        // On a pitch with no batted result and no steal, hold or wild-pitch play,
                        // the runner's reach is reported right away and true is returned.
                        Instance.CALLBACK_MANAGER.OnJudgeReport(AI_REPORT.eAR_ATTACKER_BASE_REACH, runner.playerRole, MBaseType.None);
                        return true;
                    }
                }
            }

            return false;
        }

        public static bool IsValidScore(E_PLAYER_POSITION pos)
        {
            RunnerAI pRunner = Instance.GetRunner(pos);
            return (null != pRunner && IsValidScore(pRunner));
        }
        public static bool IsValidScore(RunnerAI targetRunner)
        {
            if (null == targetRunner) { return false; }

            // Scoring needs fewer than three outs, a current base at or past home, a runner not
            // out, and Utility.IsWorkOff(false) returning false.
            return (3 > Instance.INFO_CONTAINER.outCount && (int)MBaseType.BaseH <= (int)targetRunner.currentBase
                && false == targetRunner.isOut && false == Utility.IsWorkOff(false));
        }

        /// 강제 주자 아웃 일 경우 후속주자의 득점이 불가능해야 하는 체크
        public static void Verify_NotScore_OnRunnerOut(E_PLAYER_POSITION position, bool isForce)
        {
            // On a force out every runner's score flag is cleared, from the batter slot through
            // third base.
            if (isForce)
            {
                for (runnerIndex i = runnerIndex.Batter; i < runnerIndex.Total; i++)
                {
                    RunnerAI runner = Instance.OFFENSE_MANAGER.GetRunner(i);
                    if (null != runner)
                    {
                        runner.SetScore(false);
                    }
                }
            }
        }

        public static void Verify_CompleteRunner()
        {
            for (runnerIndex i = runnerIndex.Runner1B; i < runnerIndex.Total; i++)
            {
                // Each base slot is looked up through the judge-wait list, which gives the role
                // queued in that slot.
                RunnerAI runner = Instance.OFFENSE_MANAGER.GetRunner(Instance.OFFENSE_MANAGER.GetJudgewaitScoreRunner((int)i));
                if (null != runner)
                {
                    // For the report the runner is switched from its OnBase state to the matching
                    // RunTo state and then restored; only a home arrival is credited as a score.
                    runDirection prevDir = runner.runState;
                    runDirection dir = prevDir;
                    switch (runner.runState)
                    {
                        case runDirection.OnBase1B:
                            {
                                dir = runDirection.RunTo1B;
                                break;
                            }
                        case runDirection.OnBase2B:
                            {
                                dir = runDirection.RunTo2B;
                                break;
                            }
                        case runDirection.OnBase3B:
                            {
                                dir = runDirection.RunTo3B;
                                break;
                            }
                        case runDirection.OnBaseH:
                            {
                                dir = runDirection.RunToH;
                                runner.SetScore(true);
                                break;
                            }
                    }
                    runner.SetRunDirection(dir);
                    Instance.OFFENSE_MANAGER.ResetJudgewaitScoreRunner((int)i);
                    Instance.CALLBACK_MANAGER.OnJudgeReport(AI_REPORT.eAR_ATTACKER_BASE_REACH, runner.playerRole, MBaseType.None);
                    runner.SetRunDirection(prevDir);
                }
            }
        }

        /// <summary>
        /// Distance is measured to the base after currentBase. Advancing needs to be closer than
        /// Advance_Input_Length; returning needs to be farther than ReturnInputLength. For example
        /// a return length of 5 with 8 still to go allows the return.
        /// </summary>
        public static bool IsEnableRunCheckDistance(RunnerAI runner, bool isAdvance)
        {
            // 도착한 베이스를 기준으로 진루, 복귀에 대한 경계 거리를 체크한다
            float curDistance = Vector3.Distance(runner.model.GetPosition(), Utility.GetBasePos(runner.currentBase + 1));
            float advReturnDist = (true == isAdvance ? DefaultRunnerConstTBL.GetData(DefaultRunnerConstType.Advance_Input_Length) : DefaultRunnerConstTBL.GetData(DefaultRunnerConstType.ReturnInputLength));

            return (true == isAdvance ? (advReturnDist > curDistance) : (advReturnDist < curDistance));
        }

        /// AI 주루 사용 여부 체크
        public static bool IsEnableUseAI(bool isHitBallState = false, bool isHalfWayState = false)
        {
            // The result is the offense manager's AI-control state and nothing else.
            return (Instance.OFFENSE_MANAGER.IsAIControl());
        }

        /// 히트볼 타입과 상황에 따라 다중아웃 가능한지 확인
        public static bool IsEnableOverrun_HitBallType()
        {
            // 다중 아웃 체크
            if (2 == Instance.INFO_CONTAINER.outCount) { return true; }

            // 히트 타입에 따라서 결정
            HITBALL_CATCH_TYPE catchType = Instance.INFO_CONTAINER.hitBallCatchType;
            // Clean hits always allow an overrun. Hard catch types allow it while the ball is not
            // yet caught or ballPhysics reports it impacted. Every other type denies.
            switch (catchType)
            {
                // 안타 타입
                case HITBALL_CATCH_TYPE.OutfieldHit_Short:
                case HITBALL_CATCH_TYPE.OutfieldHit_Long:
                case HITBALL_CATCH_TYPE.InfieldGroundHit:
                    {
                        return (true);
                    }
                // 타격 캐치에 따라서 결정되는 타입
                case HITBALL_CATCH_TYPE.HardOutfieldFly:
                case HITBALL_CATCH_TYPE.HardInfieldFly:
                case HITBALL_CATCH_TYPE.HardInfieldGround:
                    {
                        return (false == Instance.OFFENSE_MANAGER.isCatch || true == Instance.BALL_MANAGER.ballPhysics.IsImpacted());
                    }
            }

            return false;
        }

        public static void RefreshForcePlayer()
        {
            BaseRunnerState state = GetBaseRunnerState();

            // Indexed by runnerIndex, so every slot from Batter to Total must fit in four entries.
            // The batter and first are always forced, second only with first and second occupied,
            // third only with the bases loaded.
            bool[] Base = new bool[4];
            Array.Clear(Base, 0, 4);
            Base[(int)runnerIndex.Batter] = true;
            Base[(int)runnerIndex.Runner1B] = true;

            if (BaseRunnerState.Base1B2B == state || BaseRunnerState.BaseFull == state)
            {
                Base[(int)runnerIndex.Runner2B] = true;
            }
            if (BaseRunnerState.BaseFull == state)
            {
                Base[(int)runnerIndex.Runner3B] = true;
            }

            for (runnerIndex i = runnerIndex.Batter; i < runnerIndex.Total; i++)
            {
                RunnerAI runner = Instance.OFFENSE_MANAGER.GetRunner(i);
                if (null != runner)
                {
                    runner.SetForce(Base[(int)i]);
                }
            }
        }

        /// 주자 아웃 또는 진행 상황에 따라 포스 상태 갱신
        public static void RefreshForcePlayer_InPlay(E_PLAYER_POSITION targetPosition, bool isOut = false)
        {
            runnerIndex myIndex = ConvertPositionToRunnerIndex(targetPosition);
            RunnerAI runner = Instance.OFFENSE_MANAGER.GetRunner(myIndex);
            if (null == runner) { return; }

            // 라인드라이브 등
            if (true == isOut)
            {
                // 본인 강제주자이면 앞 주자들 포스 상황 해제
                if (true == runner.isForce)
                {
                    // Runners in earlier slots that are already out lose their force flag.
                    for (runnerIndex i = runnerIndex.Batter; i < myIndex; i++)
                    {
                        RunnerAI aheadRunner = Instance.OFFENSE_MANAGER.GetRunner(i);
                        if (null != aheadRunner && true == aheadRunner.isOut) { aheadRunner.SetForce(false); }
                    }
                }

                // 뒷주자들 포스 해제
                for (runnerIndex i = myIndex + 1; i < runnerIndex.Total; i++)
                {
                    // Every runner in a later slot loses force, because the out removes the runner
                    // pushing them.
                    RunnerAI backRunner = Instance.OFFENSE_MANAGER.GetRunner(i);
                    if (null != backRunner) { backRunner.SetForce(false); }
                }
            }
            else
            {
                // 본인 주자 인덱스 앞주자 체크하여 포스 검증
                if (runnerIndex.Batter != myIndex)
                {
                    // A runner stays forced only if every slot before it, from the batter up,
                    // holds a runner who is not out; for example the second-base runner with first
                    // base empty loses force.
                    for (runnerIndex i = runnerIndex.Batter; i < myIndex; i++)
                    {
                        RunnerAI aheadRunner = Instance.OFFENSE_MANAGER.GetRunner(i);
                        if (null == aheadRunner)
                        {
                            // 본인 앞에 주자가 없으면 본인은 포스 발동되지 말아야 한다.
                            runner.SetForce(false);

                            return;
                        }
                        else if (aheadRunner.isOut)
                        {
                            // 바뀐 아웃상태에서는 포스 해제
                            runner.SetForce(false);

                            return;
                        }
                    }
                }

                // A runner not advancing can't be forced; an advancing non-stealer is forced only
                // while targeting exactly one base past its start.
                if (false == runner.isAdvance)
                {
                    runner.SetForce(false);
                }
                else
                {
                    // 스틸로 간 주자가 포스처리가 강제되면 안됨
                    if (false == runner.isSteal)
                    {
                        runner.SetForce((int)runner.targetBase == (int)runner.startBase + 1);
                    }
                    else
                    {
                        runner.SetForce(false);
                    }
                }
            }
        }
        #endregion
        #endregion

        #region Calc
        /// 주자의 예상 주루 시간
        public static float CalcExpectedRunTime(RunnerAI runner, Vector3 startPos, Vector3 endPos, bool isNextBase = false, bool basereach = false)
        {
            if (null != runner)
            {
                int expectedIndex = 0;
                // expectedIndex is 1 only for a next-base leg that is not a base-reach run, and is
                // passed to CalcRunnerSpeed.
                if (true == isNextBase && false == basereach)
                {
                    expectedIndex++;
                }

                float speed = CalcRunnerSpeed(runner, isNextBase, expectedIndex);
                // Runners on a curved path skip distance maths: a next-base leg uses the stored
                // outfield path time from startBase to currentBase, otherwise the remaining move
                // time. If no path is found, the result falls to -1.
                if (runner.curvedMove)
                {
                    if (isNextBase)
                    {
                        RunPathData path = runner.runPath.GetPath(runPathType.OutField, (int)runner.startBase, (int)runner.currentBase);
                        if (null != path) { return path.reachTime; }
                    }
                    else
                    {
                        return runner.moveRemainTime;
                    }
                }
                else
                {
                    float distance = Vector3.Distance(startPos, endPos);
                    // A runner advancing two or more bases past its start is taken as already at
                    // full speed, so time is plain distance over speed.
                    if ((int)runner.targetBase > (int)runner.startBase + 1 && runner.isAdvance)
                    {
                        return distance / speed;
                    }

                    // Otherwise the first accelDist is covered at the mean of the first speed and
                    // full speed. With distance 27, speed 7, accel distance 6 and first speed 3:
                    // 21 / 7 + 12 / 10 = 4.2 s.
                    float accelDist = GetAccelMoveDist(runner);
                    distance -= accelDist;
                    return distance / speed + 2.0f * accelDist / (GetAccelFirstSpeed(runner) + speed);
                }
            }

            // -1 marks a null runner.
            return -1.0f;
        }

        /// 송구 대비 베이스 도달 여유 시간
        public static float CalcExpectedReachTime2Throw(RunnerAI runner)
        {
            if (null == runner) { return 0.0f; }

            float runTime = 0.0f;
            float defenseTime = 0.0f;
            // A runner past its start base is timed to the next base; one still at its start uses
            // its remaining move time against the defense's time at the current base. A positive
            // result means the runner gets there first, for example 3.0 minus 2.4 gives 0.6.
            if (runner.startBase != runner.currentBase)
            {
                runTime = CalcExpectedRunTime(runner, runner.model.GetPosition(), Utility.GetBasePos(runner.currentBase + 1));
                defenseTime = CalcExpectedDefenseTime(runner.currentBase + 1);
            }
            else
            {
                runTime = runner.moveRemainTime;
                defenseTime = CalcExpectedDefenseTime(runner.currentBase);
            }

            return defenseTime - runTime;
        }

        public static float CalcExpectedDefenseTime(MBaseType targetBase)
        {
            // Adds one to the base index before asking the utility; IsEnableRunAI calls the
            // utility directly with the base index as is.
            return Utility.GetDefenseExpectTimeFromNow((int)targetBase + 1, false);
        }

        /// 하프웨이 위치 계산
        public static Vector3 CalcHalfwayPosition(RunnerAI runner)
        {
            // A null runner gives the origin.
            if (null == runner) { return Vector3.zero; }

            Vector3 startPos = Utility.GetBasePos(runner.startBase);
            Vector3 targetPos = Utility.GetBasePos(runner.targetBase);
            Vector3 direction = targetPos - startPos;
            direction.Normalize();

            float baseDistance = DefaultRunnerConstTBL.GetData(DefaultRunnerConstType.BaseAdvCheckDistanceFlyBall);
            float addDistance = runner.GetAttrib(ActorAttributeType.R_AddDist_Halfway);
            // The halfway point lies on the straight line from the start base toward the target
            // base, at the table distance plus the runner's bonus; 8 plus 1.5 puts it 9.5 from the
            // start base. If both bases match, Normalize leaves a zero vector and the point is the
            // start base.
            return startPos + direction * (baseDistance + addDistance);
        }

        public static float CalcRunnerSpeed(RunnerAI runner, bool bRun = true, int expectedIndex = -1)
        {
            if (null == runner) { return 0.0f; }

            // Speed is the runner's default speed plus its normal-run bonus; for example 7.0 plus
            // 0.3 gives 7.3.
            float defaultSpeed = runner.GetAttrib(ActorAttributeType.R_Default_Speed);
            float addSpeed = runner.GetAttrib(GetRunType());
            return (defaultSpeed + addSpeed);
        }

        public static float CalcRunningTime(RunnerAI runner, float distance)
        {
            if (null == runner) { return -1.0f; }

            // Constant-speed time with no acceleration phase, unlike CalcExpectedRunTime.
            float runTime = distance / CalcRunnerSpeed(runner, true);
            return runTime;
        }

        public static float CalcRunningTime2Distance(RunnerAI runner, float time)
        {
            if (null == runner) { return -1.0f; }

            // The inverse of CalcRunningTime: distance covered at constant speed in the given
            // time.
            float speed = CalcRunnerSpeed(runner, true);
            float distance = speed * time;
            return distance;
        }
        #endregion

        public static runnerIndex ConvertPositionToRunnerIndex(E_PLAYER_POSITION ePosition)
        {
            // NONE maps to Destroy and roles outside batter to third-base runner map to
            // IndexError; others subtract the batter's value, so the batter role is slot 0.
            if (E_PLAYER_POSITION.ePP_NONE == ePosition) { return runnerIndex.Destroy; }
            if ((int)ePosition < (int)E_PLAYER_POSITION.ePP_BATTER || (int)ePosition > (int)E_PLAYER_POSITION.ePP_RUNNER_3B) { return runnerIndex.IndexError; }
            return (runnerIndex)((int)ePosition - (int)E_PLAYER_POSITION.ePP_BATTER);
        }

        /// 상대적인 경로로서 벗어나고자 하는 베이스가 현재 자신의 진행단계에 따라 진루, 복귀 되는지 체크한다
        public static bool IsAdvancedRun(RunnerAI runner, MBaseType checkBase, out bool isTurn, out bool isAdvance)
        {
            // isAdvance is true when checkBase lies beyond currentBase. isTurn is set when that
            // direction opposes the current run: a forward runner with a base behind it, or a
            // returning runner with a base ahead. Other states leave isTurn false, and the method
            // always returns true.
            isAdvance = (runner.currentBase < checkBase);
            isTurn = false;

            switch (runner.runState)
            {
                // 다음 베이스로 주루 중인 상태
                case runDirection.RunTo1B:
                case runDirection.RunTo2B:
                case runDirection.RunTo3B:
                case runDirection.RunToH:
                case runDirection.OnBatterBox:
                    {
                        isTurn = !isAdvance;
                        break;
                    }
                // 이전 베이스로 복귀 중인 상태
                case runDirection.Return1B:
                case runDirection.Return2B:
                case runDirection.Return3B:
                    {
                        isTurn = isAdvance;
                        break;
                    }
            }

            return (true);
        }
        public static ActorAttributeType GetRunType()
        { return ActorAttributeType.R_AddRun_Normal; }

        // #. 공격과 수비 위치 계산
        #region HitData
        /// 타격 정보 도출
        public static void GetSwingMotion(bool isBunt, Vector3 hitPos, out batter_swing swingType, out strikezoneArea zoneType)
        {
            RunnerAI battProfile = Instance.GetRunner(E_PLAYER_POSITION.ePP_BATTER);
            // Without a batter the outputs fall back to no swing and the mid-center zone.
            if (battProfile != null)
            {
                battProfile.motion.GetHitSwingMotion(isBunt, hitPos, out swingType, out zoneType);
            }
            else
            {
                swingType = batter_swing.none;
                zoneType = strikezoneArea.mid_center;
            }
        }
        #endregion

        #region Global Ctrl
        /// 타겟 베이스로 향하는 선두 주자를 구한다
        public static RunnerAI GetBaseAheadRunner(MBaseType TargetBase, bool bJudge = false)
        {
            RunnerAI runner = null;

            // First base is special: if nobody is heading there and the play is not a steal, hold
            // or wild pitch, the batter stands in, provided it is not out and is running to first
            // or still in the box.
            if (MBaseType.Base1 == TargetBase)
            {
                E_PLAYER_POSITION role = Instance.OFFENSE_MANAGER.GetRunnerAheadToBase((int)TargetBase);
                runner = Instance.OFFENSE_MANAGER.GetRunner(role);
                if (null == runner)
                {
                    // 1루로 향하는 주자가 없고, 스틸/홀드/폭투 상황이 아니면 타자 주자를 1루 타겟으로 처리
                    if (false == Instance.INFO_CONTAINER.StealOrHoldOrWildPitch)
                    {
                        RunnerAI runner_batter = Instance.OFFENSE_MANAGER.GetRunner(runnerIndex.Batter);
                        if (null != runner_batter && false == runner_batter.isOut)
                        {
                            // 타자 주자가 1루로 들어오는 상황이거나 타석에 있는 상황
                            if (runDirection.RunTo1B == runner_batter.runState || runDirection.OnBatterBox == runner_batter.runState) { runner = runner_batter; }
                        }
                    }
                }
            }
            else if ((int)TargetBase <= (int)MBaseType.Base3)
            {
                E_PLAYER_POSITION role = Instance.OFFENSE_MANAGER.GetRunnerAheadToBase((int)TargetBase);
                runner = Instance.OFFENSE_MANAGER.GetRunner(role);
            }
            else if (MBaseType.BaseH == TargetBase)
            {
                // Home is looked up by current target base instead, with bJudge passed along.
                runner = Instance.OFFENSE_MANAGER.GetRunnerByCurrentTargetBase((int)MBaseType.BaseH, bJudge);
            }

            // Any other base value gives null.
            return (runner);
        }

        /// 해당 베이스로 출루해야 하는 또는 출루 중인 주자 진행도에 따라 남은 시간 구하기
        public static float GetRunnerRemainTime(MBaseType TargetBase)
        {
            RunnerAI runner = GetBaseAheadRunner(TargetBase);
            if (null == runner) { return (-1.0f); }

            // Uses the foot position with y flattened and constant speed; 14 away at speed 7 gives
            // 2 seconds. -1 means nobody is headed to that base.
            float distance = Vector3.Distance(Utility.GetBasePos(TargetBase), runner.model.GetFootStepPos_YZero());
            float runTime = (distance / CalcRunnerSpeed(runner, true));
            return runTime;
        }

        public static void SetRunnerReachMotion(MBaseType TargetBase)
        {
            RunnerAI runner = GetBaseAheadRunner(TargetBase);
            if (null != runner)
            {
                // A runner already in the reach state is left alone, so repeated calls for the
                // same throw do not restart its motion.
                if (runnerState.reach != runner.currState)
                {
                    Instance.OFFENSE_MANAGER.SetEnableRun_Throw(runner.playerRole, TargetBase);
                    runner.motion.SetReachMotion_ThrowBase();
                }
            }
        }
        #endregion

        #region Defense
        /// 다음 주루 상태 구하기
        public static runDirection GetNextRunState(runDirection eState, bool bReturn = false)
        {
            // Forward steps move box to first, first to second and so on; with bReturn, a runner
            // heading to second, third or home turns back, e.g. RunTo3B gives Return2B instead of
            // RunToH. Return states go to RunTo of the base they are returning to, or with bReturn
            // to RunTo of the base after it. Unlisted states come back unchanged.
            switch (eState)
            {
                case runDirection.OnBatterBox: { return (runDirection.RunTo1B); }
                case runDirection.RunTo1B: { return (runDirection.RunTo2B); }
                case runDirection.RunTo2B: { return (bReturn ? runDirection.Return1B : runDirection.RunTo3B); }
                case runDirection.RunTo3B: { return (bReturn ? runDirection.Return2B : runDirection.RunToH); }
                case runDirection.RunToH: { return (bReturn ? runDirection.Return3B : runDirection.OnBaseH); }
                case runDirection.Return1B: { return (bReturn ? runDirection.RunTo2B : runDirection.RunTo1B); }
                case runDirection.Return2B: { return (bReturn ? runDirection.RunTo3B : runDirection.RunTo2B); }
                case runDirection.Return3B: { return (bReturn ? runDirection.RunToH : runDirection.RunTo3B); }
            }

            return eState;
        }
        #endregion

        #region Run

        #region

        public static void SetRunnerRunStep(RunnerAI runner, runner_runstep step)
        {
            // A null runner is ignored.
            if (runner == null) { return; }

            runner.motion.SetRunStepMotion(step, true);
        }

        public static void UpdateBatterHitStep()
        {
            RunnerAI runner = Instance.GetRunner(E_PLAYER_POSITION.ePP_BATTER);
            if (null != runner && null != runner.motion)
            {
                // Reads the hit step back from the batter's animator parameter and replays it
                // without rewind, so no run is scheduled.
                batter_hitstep step = (batter_hitstep)AniParamFunc.GetInt(runner.GetActor(), atk_batter.nHitStep.ToString());
                SetBatterHitStep(step);
            }
        }

        public static void SetBatterHitStep(batter_hitstep hitstep, bool rewind = false)
        {
            RunnerAI runner = Instance.GetRunner(E_PLAYER_POSITION.ePP_BATTER);
            if (null != runner && null != runner.motion)
            {
                runner.motion.OnBatterHitStepMotion(hitstep);
            }

            bool isHR = false;
            float delayTime = 0.0f;
            switch (hitstep)
            {
                case batter_hitstep.hit:
                    {
                        // On contact, OnHit is scheduled after the table's hit-event delay, and
                        // delayTime becomes the summed time of the steps from hit through swing.
                        DInvokeManager.Invoke("offense_OnHit", new InvokeFunc(Instance.OFFENSE_MANAGER.OnHit), RunnerMotionConstTBL.GetData(RunnerMotionConstType.time_hit_event_delay));
                        delayTime = GetHitStepSectionTime(batter_hitstep.hit, batter_hitstep.swing, Instance.INFO_CONTAINER.swingType, Instance.INFO_CONTAINER.isBuntReady, runner.isLeftHand);
                        break;
                    }
                case batter_hitstep.swing:
                    {
                        delayTime = GetHitStepTime(batter_hitstep.swing, Instance.INFO_CONTAINER.swingType, Instance.INFO_CONTAINER.isBuntReady, runner.isLeftHand);
                        // Home-run swing types stop the run from being scheduled below.
                        isHR = (batter_swing.hit_homerun_1 == Instance.INFO_CONTAINER.swingType || batter_swing.hit_homerun_2 == Instance.INFO_CONTAINER.swingType);
                        break;
                    }
            }

            // OnRun is scheduled only when rewinding a fair hit that is not a home run, after the
            // delay worked out above.
            if (true == rewind && Instance.INFO_CONTAINER.isHit && false == Instance.INFO_CONTAINER.isFoul && false == isHR)
            {
                DInvokeManager.Invoke("offense_OnRun", new InvokeFunc(Instance.OFFENSE_MANAGER.OnRun), delayTime);
            }
        }

        public static float GetHitStepTime(batter_hitstep step, batter_swing swingType, bool bBunt, bool isLeft)
        {
            // ready and hit come straight from the table, with bunts using the bunt hit time;
            // swing depends on swing type and handedness; any other step gives 0.
            switch (step)
            {
                case batter_hitstep.ready: { return RunnerMotionConstTBL.GetData(RunnerMotionConstType.time_hit_ready); }
                case batter_hitstep.hit: { return (false == bBunt ? RunnerMotionConstTBL.GetData(RunnerMotionConstType.time_hit) : RunnerMotionConstTBL.GetData(RunnerMotionConstType.time_bunt_hit)); }
                case batter_hitstep.swing: { return GetSwingTime(swingType, isLeft); }
            }

            return (0.0f);
        }
        public static float GetHitStepSectionTime(batter_hitstep start, batter_hitstep end, batter_swing swingType, bool bBunt, bool isLeft)
        {
            float fTime = 0.0f;

            // Sums every step from start through end in enum order, so a start after end gives 0.
            for (batter_hitstep step = start; step <= end; step++)
            {
                fTime += GetHitStepTime(step, swingType, bBunt, isLeft);
            }

            return fTime;
        }

        public static float GetSwingTime(batter_swing swingType, bool isLeft)
        {
            // Normal swings vary by the strike-zone cell held in INFO_CONTAINER, with a separate
            // entry for left-handers; power and bunt swings have one time each. Any other swing
            // type or zone gives 0.
            switch (swingType)
            {
                case batter_swing.hit_normal:
                    {
                        switch (Instance.INFO_CONTAINER.strikezoneType)
                        {
                            case strikezoneArea.top_left: { return (RunnerMotionConstTBL.GetData(false == isLeft ? RunnerMotionConstType.time_hit_normal_top_left : RunnerMotionConstType.time_hit_normal_top_left_left)); }
                            case strikezoneArea.top_center: { return (RunnerMotionConstTBL.GetData(false == isLeft ? RunnerMotionConstType.time_hit_normal_top_center : RunnerMotionConstType.time_hit_normal_top_center_left)); }
                            case strikezoneArea.top_right: { return (RunnerMotionConstTBL.GetData(false == isLeft ? RunnerMotionConstType.time_hit_normal_top_right : RunnerMotionConstType.time_hit_normal_top_right_left)); }
                            case strikezoneArea.mid_left: { return (RunnerMotionConstTBL.GetData(false == isLeft ? RunnerMotionConstType.time_hit_normal_mid_left : RunnerMotionConstType.time_hit_normal_mid_left_left)); }
                            case strikezoneArea.mid_center: { return (RunnerMotionConstTBL.GetData(false == isLeft ? RunnerMotionConstType.time_hit_normal_mid_center : RunnerMotionConstType.time_hit_normal_mid_center_left)); }
                            case strikezoneArea.mid_right: { return (RunnerMotionConstTBL.GetData(false == isLeft ? RunnerMotionConstType.time_hit_normal_mid_right : RunnerMotionConstType.time_hit_normal_mid_right_left)); }
                            case strikezoneArea.bottom_left: { return (RunnerMotionConstTBL.GetData(false == isLeft ? RunnerMotionConstType.time_hit_normal_bottom_left : RunnerMotionConstType.time_hit_normal_bottom_left_left)); }
                            case strikezoneArea.bottom_center: { return (RunnerMotionConstTBL.GetData(false == isLeft ? RunnerMotionConstType.time_hit_normal_bottom_center : RunnerMotionConstType.time_hit_normal_bottom_center_left)); }
                            case strikezoneArea.bottom_right: { return (RunnerMotionConstTBL.GetData(false == isLeft ? RunnerMotionConstType.time_hit_normal_bottom_right : RunnerMotionConstType.time_hit_normal_bottom_right_left)); }
                        }
                        break;
                    }
                case batter_swing.hit_power:
                    {
                        return RunnerMotionConstTBL.GetData(RunnerMotionConstType.time_power_swing);
                    }
                case batter_swing.bunt_swing:
                    {
                        return RunnerMotionConstTBL.GetData(RunnerMotionConstType.time_bunt_swing);
                    }
            }

            return (0.0f);
        }
        #endregion

        #region Move
        public static bool IsRunnerOut(E_PLAYER_POSITION pos)
        {
            RunnerAI pRunner = Instance.GetRunner(pos);
            // A missing runner counts as out.
            return (null == pRunner || pRunner.isOut);
        }

        public static Vector3 CalcAccelDirection(Vector3 _startPos, Vector3 _targetPos, bool isCurve)
        {
            // With isCurve the unit direction is turned 15 degrees about the vertical axis;
            // identical points give a zero vector.
            Quaternion rotation = Quaternion.Euler(0f, 15f, 0f);
            Vector3 normalized = Vector3.Normalize(_targetPos - _startPos);
            if (isCurve) normalized = rotation * normalized;

            return normalized;
        }

        public static Vector3 GetBatterComparePos()
        { return new Vector3(4.3f, 0f, 3.5f); }
        public static float GetAccelMoveDist(RunnerAI runner = null)
        { return 6.0f; }
        public static float GetAccelFirstSpeed(RunnerAI runner = null)
        { return 3.0f; }
        #endregion
        #endregion

        #region SetRunner
        public static void OnCatchRunnerState(bool bSuccess)
        {
            // Common handling always runs first; catch types not listed do nothing more.
            CatchState_Common(bSuccess);

            switch (Instance.INFO_CONTAINER.hitBallCatchType)
            {
                case HITBALL_CATCH_TYPE.EasyInfieldFly:
                case HITBALL_CATCH_TYPE.HardInfieldFly:
                case HITBALL_CATCH_TYPE.EasyOutfieldFly_Short:
                case HITBALL_CATCH_TYPE.EasyOutfieldFly_Long:
                case HITBALL_CATCH_TYPE.HardOutfieldFly:
                    {
                        CatchState_FlyBall(bSuccess);
                        break;
                    }
                case HITBALL_CATCH_TYPE.InfieldLineDrive:
                case HITBALL_CATCH_TYPE.EasyInfieldGround:
                case HITBALL_CATCH_TYPE.HardInfieldGround:
                case HITBALL_CATCH_TYPE.WildPitch:
                    {
                        CatchState_GroundBall(bSuccess);
                        break;
                    }
                case HITBALL_CATCH_TYPE.InfieldGroundHit:
                case HITBALL_CATCH_TYPE.OutfieldHit_Short:
                case HITBALL_CATCH_TYPE.OutfieldHit_Long:
                case HITBALL_CATCH_TYPE.HomeRun:
                    {
                        CatchState_Hit(bSuccess);
                        break;
                    }
            }
        }
        static void CatchState_FlyBall(bool bSuccess)
        {
            // Runners are handled from third down, so lead runners are set before trailing runners
            // check their lanes.
            for (runnerIndex i = runnerIndex.Runner3B; i >= runnerIndex.Runner1B; i--)
            {
                RunnerAI runner = Instance.OFFENSE_MANAGER.GetRunner(i);
                if (null != runner)
                {
                    runner.SetCatchHold(false);
                    // On an infield fly only the first runner found from third down is sent back,
                    // because the method returns right after it.
                    if (true == Instance.INFO_CONTAINER.IsInfieldFly)
                    {
                        Instance.OFFENSE_MANAGER.SetReturnBase(runner);
                        return;
                    }
                    else
                    {
                        if (true == bSuccess)
                        {
                            // 하프웨이에서 캐치된 경우
                            if (runnerState.halfway == runner.currState)
                            {
                                runner.SetRunnerState(runnerState.halfway_return);
                            }
                            else
                            {
                                // On a good catch a runner not at halfway goes only when the
                                // fly-ball timing check passes; otherwise it is left as it was.
                                if (true == IsEnableRunAI(EnableRunCheck.on_flyball, runner))
                                {
                                    Instance.OFFENSE_MANAGER.SetBaseRun(runner, (MBaseType)((int)runner.startBase + 1));
                                }
                            }
                        }
                        else
                        {
                            // 땅볼처리로 주루 판정
                            if (true == IsEnableRunAI(EnableRunCheck.on_groundball, runner))
                            {
                                Instance.OFFENSE_MANAGER.SetBaseRun(runner, (MBaseType)((int)runner.startBase + 1));
                            }
                            else
                            {
                                Instance.OFFENSE_MANAGER.SetReturnBase(runner);
                            }
                        }
                    }
                }
            }
        }

        static void CatchState_GroundBall(bool bSuccess)
        {
            // A good catch changes nothing here; after a miss, forced runners always go and others
            // go when the ground-ball check passes.
            if (true == bSuccess) return;

            for (runnerIndex i = runnerIndex.Runner3B; i >= runnerIndex.Runner1B; i--)
            {
                RunnerAI runner = Instance.OFFENSE_MANAGER.GetRunner(i);
                if (null != runner)
                {
                    bool isRunnerMove = runner.isForce;
                    // 땅볼처리로 주루 가능한지
                    if (false == isRunnerMove)
                    {
                        if (IsEnableRunAI(EnableRunCheck.on_groundball, runner))
                        {
                            isRunnerMove = true;
                        }
                    }

                    if (true == isRunnerMove)
                    {
                        Instance.OFFENSE_MANAGER.SetBaseRun(i, (MBaseType)((int)runner.startBase + 1));
                    }
                }
            }
        }

        static void CatchState_Hit(bool bSuccess)
        {

        }

        public static void CatchState_Common(bool bSuccessCatch)
        {
            // Running is enabled again for everyone first. Only a missed catch goes on to end the
            // tag-up scene, clear the batter's pending judgment, recheck reach and run the two-out
            // batter step, in that order.
            Instance.OFFENSE_MANAGER.SetEnableRun(true, E_PLAYER_POSITION.ePP_NONE);
            if (true == bSuccessCatch) return;

            Instance.OFFENSE_MANAGER.SetTagupScene(false);

            // 캐치 실패 시 주자 상태를 다시 설정한다.
            RunnerAI runner = Instance.OFFENSE_MANAGER.GetRunner(runnerIndex.Batter);
            if (null != runner) { runner.SetJudgeResultWait(false); }

            CheckState_CatchFailed_RunnerValid();
            CheckState_CatchFailed_Batter_Process();
        }

        public static void CheckState_CatchFailed_Batter_Process()
        {
            RunnerAI runnerBatter = Instance.OFFENSE_MANAGER.GetRunner(runnerIndex.Batter);
            // Acts only with two outs on the offense manager's count.
            if ((null != runnerBatter) && (2 == Instance.OFFENSE_MANAGER.currOutCount))
            {
                // 베이스에 도착한 타자라면 베이스 점유처리
                if (true == runnerBatter.isBaseReach)
                {
                    Instance.OFFENSE_MANAGER.SetOnBaseRunner(runnerBatter.startBase, runnerBatter.playerRole, runnerBatter.isJudgeResultWait, false);
                }

                if (true == runnerBatter.isAI && false == runnerBatter.isAdvance && false == Instance.OFFENSE_MANAGER.isTagupScene)
                {
                    // 추가 진루가 가능하면 다음 베이스로 진루를 명령
                    if (true == IsEnableRunAI(EnableRunCheck.not_reach_base_default, runnerBatter))
                    {
                        // When an overrun is allowed, the base change is recorded one past the old
                        // target, the batter is retargeted to the base after its current one, its
                        // reach motion is cleared, and reachmotionDist takes the
                        // AIOverrunCheckFadeTime entry.
                        Instance.OFFENSE_MANAGER.SetChangeToBase(runnerBatter.playerRole, true, (MBaseType)((int)runnerBatter.targetBase + 1), MBaseType.None);
                        runnerBatter.SetTargetBase((MBaseType)((int)runnerBatter.currentBase + 1), false);
                        runnerBatter.motion.SetReachMotion(runner_reach.none, false, false);
                        runnerBatter.motion.reachmotionDist = RunnerMotionConstTBL.GetData(RunnerMotionConstType.AIOverrunCheckFadeTime);
                    }
                }
            }
        }

        public static void CheckState_CatchFailed_RunnerValid()
        {
            // On a fair ball, a batter who is not out gets its pending judgment cleared before
            // IsValidBaseReach, so that call can settle queued scorers.
            if (false == Instance.INFO_CONTAINER.isFoul)
            {
                RunnerAI runnerBatter = Instance.OFFENSE_MANAGER.GetRunner(runnerIndex.Batter);
                if (null != runnerBatter)
                {
                    if (false == runnerBatter.isOut)
                    {
                        runnerBatter.SetJudgeResultWait(false);
                        IsValidBaseReach(runnerBatter);
                    }
                }
            }
        }

        public static void OnEnterPitchAndSteal()
        {
            // Every base runner, but not the batter, is put into the wait run step.
            for (runnerIndex i = runnerIndex.Runner1B; i < runnerIndex.Total; i++)
            {
                RunnerAI runner = Instance.OFFENSE_MANAGER.GetRunner(i);
                if (null != runner) { SetRunnerRunStep(runner, runner_runstep.wait); }
            }
        }

        public static void OnBaseOnBalls(bool bHBP = false)
        {
            // Walks from the third-base slot down to the batter.
            for (runnerIndex i = runnerIndex.Runner3B; i >= runnerIndex.Batter; --i)
            {
                RunnerAI runner = Instance.OFFENSE_MANAGER.GetRunner(i);
                if (null != runner)
                {
                    bool bForce = runner.isForce;
                    // A stealer not marked forced is still pushed if every slot behind it, down to
                    // first, holds a runner; a first-base stealer is always pushed. On a hit by
                    // pitch an unpushed stealer is sent back to its start base.
                    if (false == runner.isForce && runner.isSteal)
                    {
                        bool validAheadRunner = true;
                        for (runnerIndex k = i - 1; k >= runnerIndex.Runner1B; k--)
                        {
                            if (null == Instance.OFFENSE_MANAGER.GetRunner(k))
                            {
                                validAheadRunner = false;
                                break;
                            }
                        }
                        if (false == validAheadRunner)
                        {
                            if (bHBP) { runner.SetTargetBase(runner.startBase); }
                        }
                        bForce = validAheadRunner;
                    }

                    // 밀려나는 주자만 진루
                    if (true == bForce)
                    {
                        // Pushed runners are marked reached and move up one base; only the
                        // third-base slot scores.
                        runner.SetScore((runnerIndex.Runner3B == i));
                        runner.SetBaseReach(true);
                        // The run direction is OnBase1B offset by startBase, paired with a target
                        // of startBase plus one.
                        runner.SetRunDirection((runDirection)((int)runDirection.OnBase1B + (int)runner.startBase));
                        runner.SetTargetBase(runner.startBase + 1);
                    }
                }
            }

            // The batter plays event type 2, or 3 when bHBP is set.
            SetSituation(E_PLAYER_POSITION.ePP_BATTER, (false == bHBP ? 2 : 3));
        }

        public static void OnGroundDouble()
        {
            for (runnerIndex i = runnerIndex.Runner3B; i >= runnerIndex.Batter; --i)
            {
                RunnerAI runner = Instance.OFFENSE_MANAGER.GetRunner(i);
                if (null != runner)
                {
                    // Every runner, batter included, moves exactly two bases, and anyone starting
                    // within two bases of home scores. Non-scorers take OnBase2B offset by their
                    // slot index, so the batter lands on the state for second.
                    runner.SetScore(((int)runner.startBase + 2 >= (int)MBaseType.BaseH) ? true : false);
                    runner.SetRunDirection((false == runner.isScore ? runDirection.OnBase2B + (int)i : runDirection.OnBaseH));
                    runner.SetTargetBase((false == runner.isScore ? runner.startBase + 2 : MBaseType.BaseH), true);
                }
            }
        }

        public static void OnHomerun()
        {
            for (runnerIndex i = runnerIndex.Runner3B; i >= runnerIndex.Batter; --i)
            {
                RunnerAI runner = Instance.OFFENSE_MANAGER.GetRunner(i);
                if (null != runner)
                {
                    // The batter stays visible, waits and plays event type 4; base runners are
                    // hidden. Everyone is marked scored and set on home.
                    if (runnerIndex.Batter == i) { runner.SetTargetBase(MBaseType.BaseH); runner.SetRunnerState(runnerState.wait); SetSituation(runner.playerRole, 4); }
                    else { runner.SetActive(false); runner.SetTargetBase(MBaseType.BaseH); }

                    runner.SetScore(true);
                    runner.SetRunDirection(runDirection.OnBaseH);
                }
            }
        }

        public static void OnChangeInning()
        {
            for (runnerIndex i = runnerIndex.Batter; i <= runnerIndex.Runner3B; i++)
            {
                RunnerAI runner = Instance.OFFENSE_MANAGER.GetRunner(i);
                // Runners already heading to the dugout are skipped so their movement is not
                // restarted.
                if (null != runner && runnerState.moveDugout != runner.currState)
                {
                    runner.SetStopMove();
                    runner.SetRunnerState(runnerState.moveDugout);
                }
            }
        }

        public static void OnTurnEnd()
        {
            for (runnerIndex i = runnerIndex.Runner3B; i >= runnerIndex.Batter; --i)
            {
                RunnerAI runner = Instance.OFFENSE_MANAGER.GetRunner(i);
                if (null == runner) { continue; }

                // With fewer than three outs, runners who are out or aimed at home leave the
                // field, and the rest take the role of batter plus their target base. With three
                // outs no role changes, but every runner still switches parts.
                if (3 > Instance.INFO_CONTAINER.outCount)
                {
                    if (true == runner.isOut || runner.targetBase == MBaseType.BaseH)
                    {
                        runner.SetActive(false);
                        Instance.OFFENSE_MANAGER.RefreshRunnerRole(runner.playerRole, E_PLAYER_POSITION.ePP_NONE, true);
                        continue;
                    }
                    else { Instance.OFFENSE_MANAGER.RefreshRunnerRole(runner.playerRole, (E_PLAYER_POSITION)((int)E_PLAYER_POSITION.ePP_BATTER + (int)runner.targetBase), false); }
                }

                runner.GetActor().SwitchPartsRole();
            }
        }

        public static void OnHold(MBaseType targetBase)
        {
            for (runnerIndex i = runnerIndex.Runner1B; i < runnerIndex.Total; i++)
            {
                RunnerAI runner = Instance.OFFENSE_MANAGER.GetRunner(i);
                if (null != runner)
                {
                    if (false == runner.isSteal)
                    {
                        // Non-stealers whose start base differs from targetBase return; one
                        // starting on targetBase stops where it is. Stealers are left unchanged.
                        runner.SetRunnerState((runner.startBase != targetBase) ? runnerState.returnbase : runnerState.movestop);
                    }
                }
            }
        }

        public static void OnBallDead()
        {
            // The batter slot is excluded. Non-stealers return; stealers are retargeted to their
            // start base and stopped.
            for (runnerIndex i = runnerIndex.Runner3B; i > runnerIndex.Batter; --i)
            {
                RunnerAI runner = Instance.OFFENSE_MANAGER.GetRunner(i);
                if (null != runner)
                {
                    if (false == runner.isSteal)
                    {
                        runner.SetRunnerState(runnerState.returnbase);
                    }
                    else
                    {
                        runner.SetTargetBase(runner.startBase);
                        runner.SetRunnerState(runnerState.movestop);
                    }
                }
            }
        }

        /// 공격 선수 이벤트 애니메이션 설정
        public static void SetSituation(E_PLAYER_POSITION ePosition, int nType, int nDetailType = 0, bool bPlay = true)
        {
            RunnerAI runner = Instance.OFFENSE_MANAGER.GetRunner(ePosition);
            if (null != runner)
            {
                Instance.ResetTrigger_Offense(runner.playerRole);
                // Event type and detail are written before the trigger, so the animation reads the
                // new values when tEvent fires; with bPlay false they are only staged.
                AniParamFunc.SetInt(runner.GetActor(), atk_common.nEventType.ToString(), nType);
                AniParamFunc.SetInt(runner.GetActor(), atk_common.nEventDetailType.ToString(), nDetailType);
                if (bPlay)
                {
                    AniParamFunc.SetTrigger(runner.GetActor(), atk_common.tEvent.ToString());
                }
            }
        }

        public static void SetStealState(runnerIndex index, bool isSteal, float delayTime)
        {
            RunnerAI runner = Instance.OFFENSE_MANAGER.GetRunner(index);
            if (null != runner)
            {
                // Only isSteal true does anything. The stealer loses force and reach status, gets
                // the steal delay that blocks overruns in IsEnableRun2TargetBase, and is
                // registered as heading to the base after its start.
                if (isSteal)
                {
                    Instance.OFFENSE_MANAGER.SetStealScene(true);
                    runner.SetStealDelay(delayTime);
                    runner.SetForce(false);
                    runner.SetBaseReach(false);
                    Instance.OFFENSE_MANAGER.SetAheadBaseRunner(runner.playerRole, (MBaseType)((int)runner.startBase + 1), false);
                    runner.SetRunnerState(runnerState.steal);
                }
            }
        }

        public static bool IsDoublePlay()
        {
            int nCount = 0;
            for (runnerIndex i = runnerIndex.Batter; i < runnerIndex.Total; i++)
            {
                RunnerAI runner = Instance.OFFENSE_MANAGER.GetRunner(i);
                // Counts runners who are both out and forced; two or more mean a double play.
                if (null != runner && runner.isOut && runner.isForce) { nCount++; }
            }
            return (2 <= nCount);
        }

        /// 2아웃 풀카운트에서는 스틸 상황이 아님
        public static bool IsStealScene()
        {
            // Any other count, including two outs with fewer strikes or balls, returns true.
            if (2 == Instance.INFO_CONTAINER.outCount && 2 == Instance.INFO_CONTAINER.strikeCount && 3 == Instance.INFO_CONTAINER.ballCount)
            {
                return false;
            }
            return true;
        }

        public static bool IsRunnerTurnEnd()
        {
            // A foul or bunt out ends the turn at once; otherwise it lasts while any runner not
            // out is running or returning. OnBase states and the batter's box do not keep it open.
            if (HitResult.Foul == Instance.INFO_CONTAINER.hitResult || HitResult.BuntOut == Instance.INFO_CONTAINER.hitResult) { return true; }

            for (runnerIndex i = runnerIndex.Batter; i < runnerIndex.Total; i++)
            {
                RunnerAI runner = Instance.OFFENSE_MANAGER.GetRunner(i);
                if (null != runner && false == runner.isOut)
                {
                    switch (runner.runState)
                    {
                        case runDirection.RunTo1B:
                        case runDirection.RunTo2B:
                        case runDirection.RunTo3B:
                        case runDirection.RunToH:
                        case runDirection.Return1B:
                        case runDirection.Return2B:
                        case runDirection.Return3B:
                            {
                                return false;
                            }
                    }
                }
            }
            return true;
        }

        public static bool IsStealStopState(RunnerAI runner, bool isReturnBase = false)
        {
            // For a stealer, its ahead-base registration is cleared and, with isReturnBase, it is
            // sent back to its current base; false then means a steal was stopped. True means
            // there was no steal.
            if (null != runner && runner.isSteal)
            {
                Instance.OFFENSE_MANAGER.SetAheadBaseRunner(runner.playerRole, MBaseType.None, true);
                if (isReturnBase)
                {
                    Instance.OFFENSE_MANAGER.SetBaseRun(runner, runner.currentBase);
                }
                return false;
            }
            return true;
        }

        public static bool IsTagUpScene(RunnerAI runner, bool isFoul, bool nextRunnerCheck, HITBALL_CATCH_TYPE defType)
        {
            // Tag-up applies only to fair long easy outfield flies or hard outfield flies, for a
            // runner that has reached its base or is checked for a trailing runner.
            if (false == isFoul)
            {
                if (runner.isBaseReach || nextRunnerCheck)
                {
                    if (HITBALL_CATCH_TYPE.EasyOutfieldFly_Long == defType || HITBALL_CATCH_TYPE.HardOutfieldFly == defType)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public static void OnPitcherThrowMotionStart(bool bHold = false)
        {
            RunnerAI runner1B = Instance.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_1B);
            RunnerAI runner2B = Instance.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_2B);
            RunnerAI runner3B = Instance.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_3B);

            // Steal flags for empty bases are cleared first, so the later checks only see real
            // stealers.
            if (null == runner1B) { Instance.INFO_CONTAINER.SetIsSteal(StealType.Base1ToBase2, false); }
            if (null == runner2B) { Instance.INFO_CONTAINER.SetIsSteal(StealType.Base2ToBase3, false); }
            if (null == runner3B) { Instance.INFO_CONTAINER.SetIsSteal(StealType.Base3ToBaseH, false); }

            float holdDelay = RunnerMotionConstTBL.GetData(RunnerMotionConstType.HoldStealDelay);

            // Third is handled first. A second-base steal needs third empty or stealing, and a
            // first-base steal needs second empty or stealing, so a lead runner that stays cancels
            // every steal behind it.
            if (Instance.INFO_CONTAINER.GetIsSteal(StealType.Base3ToBaseH))
            {
                // A hold replaces each runner's own steal delay with the table's HoldStealDelay.
                SetStealState(runnerIndex.Runner3B, true, false == bHold ? Instance.INFO_CONTAINER.GetStealDelayTime(StealType.Base3ToBaseH) : holdDelay);
            }

            if (Instance.INFO_CONTAINER.GetIsSteal(StealType.Base2ToBase3))
            {
                // 3루 주자가 스틸하지 않으면 뒷 주자들도 스틸 불가
                if (null != runner3B && false == Instance.INFO_CONTAINER.GetIsSteal(StealType.Base3ToBaseH))
                {
                    Instance.INFO_CONTAINER.SetIsSteal(StealType.Base1ToBase2, false);
                    Instance.INFO_CONTAINER.SetIsSteal(StealType.Base2ToBase3, false);
                    // Returning here also skips the first-base block, whose flag has just been
                    // cleared.
                    return;
                }
                SetStealState(runnerIndex.Runner2B, true, false == bHold ? Instance.INFO_CONTAINER.GetStealDelayTime(StealType.Base2ToBase3) : holdDelay);
            }

            if (Instance.INFO_CONTAINER.GetIsSteal(StealType.Base1ToBase2))
            {
                // 2루 주자가 스틸하지 않으면 1루 주자도 스틸 불가
                if (null != runner2B && false == Instance.INFO_CONTAINER.GetIsSteal(StealType.Base2ToBase3))
                {
                    Instance.INFO_CONTAINER.SetIsSteal(StealType.Base1ToBase2, false);
                    return;
                }
                SetStealState(runnerIndex.Runner1B, true, false == bHold ? Instance.INFO_CONTAINER.GetStealDelayTime(StealType.Base1ToBase2) : holdDelay);
            }
        }

        public static void OnHitRunnerState(bool bFoul)
        {
            // Non-hits and fouls are handled inside CheckState_Not_HitState and stop here, except
            // a wild pitch, which goes on as a ground ball.
            if (false == CheckState_Not_HitState(Instance.INFO_CONTAINER.hitBallCatchType, bFoul)) { return; }

            // Steal delays are zeroed before dispatch, which lifts the overrun block that
            // IsEnableRun2TargetBase applies while a delay is positive.
            CheckState_Common();

            switch (Instance.INFO_CONTAINER.hitBallCatchType)
            {
                case HITBALL_CATCH_TYPE.EasyInfieldFly:
                case HITBALL_CATCH_TYPE.HardInfieldFly:
                case HITBALL_CATCH_TYPE.InfieldLineDrive:
                case HITBALL_CATCH_TYPE.EasyOutfieldFly_Short:
                case HITBALL_CATCH_TYPE.EasyOutfieldFly_Long:
                case HITBALL_CATCH_TYPE.HardOutfieldFly:
                    {
                        HitState_FlyBall(Instance.INFO_CONTAINER.hitBallCatchType);
                        break;
                    }
                case HITBALL_CATCH_TYPE.EasyInfieldGround:
                case HITBALL_CATCH_TYPE.HardInfieldGround:
                case HITBALL_CATCH_TYPE.WildPitch:
                    {
                        HitState_GroundBall(Instance.INFO_CONTAINER.hitBallCatchType);
                        break;
                    }
                case HITBALL_CATCH_TYPE.InfieldGroundHit:
                case HITBALL_CATCH_TYPE.OutfieldHit_Short:
                case HITBALL_CATCH_TYPE.OutfieldHit_Long:
                    {
                        HitState_Hit(Instance.INFO_CONTAINER.hitBallCatchType);
                        break;
                    }
                case HITBALL_CATCH_TYPE.HomeRun:
                    {
                        HitState_HomeRun(Instance.INFO_CONTAINER.hitBallCatchType);
                        break;
                    }
            }

            // Steal info is reset only for a fair hit or a wild pitch that reached dispatch.
            Instance.INFO_CONTAINER.ResetStealInfo();
        }

        static void HitState_FlyBall(HITBALL_CATCH_TYPE defType)
        {
            // With two outs every runner goes on contact and the batter waits for the catch
            // judgment.
            if (2 == Instance.OFFENSE_MANAGER.currOutCount)
            {
                // 2아웃이면 모든 주자 진루
                Instance.OFFENSE_MANAGER.SetBaseRun(runnerIndex.Runner3B, MBaseType.BaseH);
                Instance.OFFENSE_MANAGER.SetBaseRun(runnerIndex.Runner2B, MBaseType.Base3);
                Instance.OFFENSE_MANAGER.SetBaseRun(runnerIndex.Runner1B, MBaseType.Base2);

                RunnerAI runnerBatter = Instance.OFFENSE_MANAGER.GetRunner(runnerIndex.Batter);
                if (null != runnerBatter) { runnerBatter.SetJudgeResultWait(true); }
            }
            else
            {
                // With fewer outs runners hold for the catch, the tag-up scene is set, and the fly
                // type picks a return or the tag-up moves.
                Instance.OFFENSE_MANAGER.SetRunnerCatchHold(true, runnerIndex.Total);
                CheckState_Tagup(defType);

                switch (defType)
                {
                    case HITBALL_CATCH_TYPE.EasyInfieldFly:
                    case HITBALL_CATCH_TYPE.HardInfieldFly:
                        {
                            Instance.OFFENSE_MANAGER.SetReturnRunner(false);
                            break;
                        }
                    case HITBALL_CATCH_TYPE.InfieldLineDrive:
                        {
                            Instance.OFFENSE_MANAGER.SetReturnRunner(true);
                            break;
                        }
                    case HITBALL_CATCH_TYPE.EasyOutfieldFly_Short:
                    case HITBALL_CATCH_TYPE.EasyOutfieldFly_Long:
                    case HITBALL_CATCH_TYPE.HardOutfieldFly:
                        {
                            OnTagUpMove(defType);
                            break;
                        }
                }
            }
        }

        static void HitState_GroundBall(HITBALL_CATCH_TYPE defType)
        {
            // Without a batter nothing is set. The batter always runs without a pending judgment;
            // two outs send every runner one base, otherwise each runner, third first, advances if
            // the ground-ball check with isHitBall true passes and returns if not.
            RunnerAI runnerBatter = Instance.OFFENSE_MANAGER.GetRunner(runnerIndex.Batter);
            if (null == runnerBatter) { return; }

            runnerBatter.SetJudgeResultWait(false);

            if (2 == Instance.OFFENSE_MANAGER.currOutCount)
            {
                Instance.OFFENSE_MANAGER.SetBaseRun(runnerIndex.Runner3B, MBaseType.BaseH);
                Instance.OFFENSE_MANAGER.SetBaseRun(runnerIndex.Runner2B, MBaseType.Base3);
                Instance.OFFENSE_MANAGER.SetBaseRun(runnerIndex.Runner1B, MBaseType.Base2);
            }
            else
            {
                for (runnerIndex i = runnerIndex.Runner3B; i >= runnerIndex.Runner1B; i--)
                {
                    RunnerAI runner = Instance.OFFENSE_MANAGER.GetRunner(i);
                    if (null != runner)
                    {
                        if (IsEnableRunAI(EnableRunCheck.on_groundball, runner, false, true))
                        {
                            Instance.OFFENSE_MANAGER.SetBaseRun(i, (MBaseType)((int)runner.startBase + 1));
                        }
                        else
                        {
                            runner.SetRunnerState(runnerState.returnbase);
                        }
                    }
                }
            }
        }

        static void HitState_Hit(HITBALL_CATCH_TYPE defType)
        {
            // A clean hit sends every base runner one base and clears the batter's pending
            // judgment.
            Instance.OFFENSE_MANAGER.SetBaseRun(runnerIndex.Runner3B, MBaseType.BaseH);
            Instance.OFFENSE_MANAGER.SetBaseRun(runnerIndex.Runner2B, MBaseType.Base3);
            Instance.OFFENSE_MANAGER.SetBaseRun(runnerIndex.Runner1B, MBaseType.Base2);

            RunnerAI runnerBatter = Instance.OFFENSE_MANAGER.GetRunner(runnerIndex.Batter);
            if (null != runnerBatter) { runnerBatter.SetJudgeResultWait(false); }
        }

        static void HitState_HomeRun(HITBALL_CATCH_TYPE defType)
        {

        }

        static void CheckState_Common()
        {
            for (runnerIndex i = runnerIndex.Runner1B; i < runnerIndex.Total; i++)
            {
                RunnerAI runner = Instance.OFFENSE_MANAGER.GetRunner(i);
                if (null != runner)
                {
                    // Stealers first call RecordRewindStealDelay, then every base runner's steal
                    // delay is zeroed.
                    if (runner.isSteal) { runner.RecordRewindStealDelay(); }
                    runner.SetStealDelay(0.0f);
                }
            }
        }

        static bool CheckState_Not_HitState(HITBALL_CATCH_TYPE defType, bool isFoul)
        {
            // Returns true only for fair hits and wild pitches; other non-hits send runners back,
            // and fouls go to the foul handling.
            if (false == Instance.INFO_CONTAINER.isHit)
            {
                if (HITBALL_CATCH_TYPE.WildPitch == defType) { return true; }

                CheckState_NonHit();
                return false;
            }

            if (isFoul)
            {
                CheckState_Foul(defType);
                return false;
            }

            return true;
        }

        static void CheckState_Tagup(HITBALL_CATCH_TYPE defType)
        {
            // The tag-up scene is cleared, then set again for fly types with fewer than two outs,
            // which also disables running for everyone until CatchState_Common enables it again.
            Instance.OFFENSE_MANAGER.SetTagupScene(false);
            if (2 > Instance.OFFENSE_MANAGER.currOutCount)
            {
                switch (defType)
                {
                    case HITBALL_CATCH_TYPE.EasyInfieldFly:
                    case HITBALL_CATCH_TYPE.HardInfieldFly:
                    case HITBALL_CATCH_TYPE.EasyOutfieldFly_Short:
                    case HITBALL_CATCH_TYPE.EasyOutfieldFly_Long:
                    case HITBALL_CATCH_TYPE.HardOutfieldFly:
                        {
                            Instance.OFFENSE_MANAGER.SetTagupScene(true);
                            Instance.OFFENSE_MANAGER.SetEnableRun(false, E_PLAYER_POSITION.ePP_NONE);
                            break;
                        }
                }
            }
        }

        static void CheckState_NonHit()
        {
            for (runnerIndex i = runnerIndex.Runner1B; i < runnerIndex.Total; i++)
            {
                RunnerAI runner = Instance.OFFENSE_MANAGER.GetRunner(i);
                // On a non-hit every base runner returns to its base.
                if (null != runner) { runner.SetRunnerState(runnerState.returnbase); }
            }
        }

        static void CheckState_Foul(HITBALL_CATCH_TYPE defType)
        {
            // Foul flies leave the batter waiting for the catch judgment; every foul then ends in
            // the ball-dead handling.
            switch (defType)
            {
                case HITBALL_CATCH_TYPE.EasyInfieldFly:
                case HITBALL_CATCH_TYPE.HardInfieldFly:
                case HITBALL_CATCH_TYPE.InfieldLineDrive:
                case HITBALL_CATCH_TYPE.EasyOutfieldFly_Short:
                case HITBALL_CATCH_TYPE.EasyOutfieldFly_Long:
                case HITBALL_CATCH_TYPE.HardOutfieldFly:
                    {
                        RunnerAI runnerBatter = Instance.OFFENSE_MANAGER.GetRunner(runnerIndex.Batter);
                        if (null != runnerBatter) { runnerBatter.SetJudgeResultWait(true); }
                        break;
                    }
            }

            OnBallDead();
        }

        public static void OnTagUpMove(HITBALL_CATCH_TYPE type)
        {
            // The third-base runner always tags up and the first-base runner always goes halfway
            // after any steal is stopped; the second-base runner tags up only if the fly-ball
            // check passes, which can in turn check the third-base runner.
            for (runnerIndex i = runnerIndex.Runner3B; i >= runnerIndex.Runner1B; i--)
            {
                RunnerAI runner = Instance.OFFENSE_MANAGER.GetRunner(i);
                if (null != runner)
                {
                    if (runnerIndex.Runner3B == i)
                    {
                        runner.SetRunnerState(runnerState.tagup);
                    }
                    else if (runnerIndex.Runner1B == i)
                    {
                        IsStealStopState(runner, false);
                        runner.SetRunnerState(runnerState.halfway);
                    }
                    else
                    {
                        if (IsEnableRunAI(EnableRunCheck.on_flyball, runner, false, true))
                        {
                            runner.SetRunnerState(runnerState.tagup);
                        }
                        else
                        {
                            IsStealStopState(runner, false);
                            runner.SetRunnerState(runnerState.halfway);
                        }
                    }
                }
            }
        }

        public static void SwitchBatterToRunnerParts()
        {
            // Does nothing when there is no batter actor.
            Actor actor = Instance.GetActor(E_PLAYER_POSITION.ePP_BATTER);
            if (null != actor)
            {
                actor.SwitchBatter2RunnerParts();
            }
        }

        public static Vector3 GetPThrowHandPos()
        {
            // Falls back to a fixed point when there is no pitcher actor.
            Vector3 handPos = Vector3.zero;
            Actor pitcher = Instance.GetActor(E_PLAYER_POSITION.ePP_P);
            if (null != pitcher)
            {
                handPos = pitcher.GetPitchHandPos();
            }
            else
            {
                handPos = new Vector3(0f, 1.7f, 18.44f);
            }
            return handPos;
        }
        #endregion
    }
}
