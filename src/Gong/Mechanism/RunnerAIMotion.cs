/*
 * Picks and plays a runner's or batter's animator motions by writing values through AniParamFunc.
 * For running, a selector (SetReachMotion_Default, SetReachMotion_Distance,
 * SetReachMotion_ThrowBase or SetReachmotion_BaseReach) chooses a runner_reach type for the base
 * being approached. SetReachMotion then writes that type as nEndType, stores a per-type distance
 * in reachmotionDist and, when forced, fires the end run step. For batting, OnBatterHitStepMotion
 * writes hit-step, zone and swing parameters before firing the batter trigger. GetHitSwingMotion
 * turns a hit position into signed blend values, a 3x3 strike-zone cell and a swing type.
 * Trigger-firing paths call Instance.ResetTrigger_Offense before setting the new trigger.
 */
using UnityEngine;

namespace Gong.Mechanism
{
    public class RunnerAIMotion : runner_ref
    {
        public RunnerAIMotion(RunnerAI run) : base(run)
        {

        }
        /// <summary>
        /// Written only by SetReachMotion and Reset, and zero unless the chosen reach type has a
        /// distance in the switch below. SetReachmotion_BaseReach reads it back through
        /// runner.motion and treats zero as a reason to aim at the next base instead of the target.
        /// </summary>
        public float reachmotionDist { get; set; }
        /// <summary>
        /// Set by PlayReachMotion and cleared by Reset. Nothing else here changes it.
        /// </summary>
        public bool onEndMotion { get; set; }
        /// <summary>
        /// Passing none without isForce writes nEndType as none and leaves the distance at zero,
        /// because none has no case in the switch. No motion is played.
        /// </summary>
        public void Reset()
        {
            reachmotionDist = 0;
            onEndMotion = false;
            SetReachMotion(runner_reach.none);
        }
        /// <summary>
        /// Leaves nEndType untouched, so the reach animation that plays is whatever SetReachMotion
        /// or SetRunEndMotion last wrote. It only switches the run step to end and fires tRun.
        /// </summary>
        public void PlayReachMotion(bool applyEndMotion = false)
        {
            onEndMotion = applyEndMotion;
            SetRunStepMotion(runner_runstep.end, true);
        }
        /// <summary>
        /// The end type is written first and the distance is cleared before any new value is set,
        /// so a type without a case (none, base4_moonwalk, base4_over_return) leaves the distance
        /// at zero. For example, (base23_break) gives a distance of 0.3 and plays nothing.
        /// (base1_normal, true) gives a distance of 0 and plays at once.
        /// </summary>
        public void SetReachMotion(runner_reach type, bool isForce = false, bool isIncludeDist = false)
        {
            SetRunEndMotion(type);
            reachmotionDist = 0;
            bool applySpecialSetting = true;
            // A forced call skips the distance lookup unless isIncludeDist asks for it.
            if (isForce && !isIncludeDist)
            {
                applySpecialSetting = false;
            }
            if (applySpecialSetting)
            {
                switch (type)
                {
                    case runner_reach.base1_normal:
                    case runner_reach.base1_out:
                    case runner_reach.base1_break:
                    case runner_reach.base4_normal:
                        reachmotionDist = 0.3f;
                        break;
                    case runner_reach.base1_compete_1:
                    case runner_reach.base1_compete_2:
                        reachmotionDist = RunnerMotionConstTBL.GetData(RunnerMotionConstType.finish_safeDist);
                        break;
                    case runner_reach.base1_over_return_1:
                        reachmotionDist = RunnerMotionConstTBL.GetData(RunnerMotionConstType.overrun_return1Dist);
                        break;
                    case runner_reach.base1_over_return_2:
                        reachmotionDist = RunnerMotionConstTBL.GetData(RunnerMotionConstType.breakRunDist);
                        break;
                    case runner_reach.base23_normal:
                        reachmotionDist = RunnerMotionConstTBL.GetData(RunnerMotionConstType.overrun_return2Dist);
                        break;
                    case runner_reach.base23_break:
                        reachmotionDist = 0.3f;
                        break;
                    case runner_reach.base23_head_first:
                        reachmotionDist = RunnerMotionConstTBL.GetData(RunnerMotionConstType.sld_head_firstDist);
                        break;
                    case runner_reach.base23_leg:
                        reachmotionDist = RunnerMotionConstTBL.GetData(RunnerMotionConstType.sld_bent_legDist);
                        break;
                    case runner_reach.base23_over_return:
                        reachmotionDist = RunnerMotionConstTBL.GetData(RunnerMotionConstType.overrun_return1Dist);
                        break;
                    case runner_reach.base4_touch:
                        reachmotionDist = RunnerMotionConstTBL.GetData(RunnerMotionConstType.sld_base_touchHBDist);
                        break;
                    case runner_reach.base4_leg:
                        reachmotionDist = RunnerMotionConstTBL.GetData(RunnerMotionConstType.sld_bent_legHB_1BDist);
                        break;
                    case runner_reach.base4_head_first:
                        reachmotionDist = RunnerMotionConstTBL.GetData(RunnerMotionConstType.sld_head_firstHBDist);
                        break;
                }
            }

            // Playing comes after the distance is set, so anything reacting to the end step sees
            // the new reachmotionDist.
            if (isForce)
            {
                PlayReachMotion();
            }
        }
        /// <summary>
        /// Steals are left unchanged, and so is a batter still advancing to first. Any other runner
        /// gets base4_normal when heading home and base23_normal otherwise, first base included.
        /// The call is not forced, so only nEndType and the distance change.
        /// </summary>
        public void SetReachMotion_ThrowBase()
        {
            if (runner.isSteal)
            {
                return;
            }
            if ((runner.playerRole == E_PLAYER_POSITION.ePP_BATTER) && (runner.targetBase == MBaseType.Base1) && runner.isAdvance)
            {
                return;
            }
            SetReachMotion(runner.targetBase != MBaseType.BaseH ? runner_reach.base23_normal : runner_reach.base4_normal);
        }
        /// <summary>
        /// The base-driven default applies only when isDefault is set and the runner is advancing.
        /// Every other case uses the timing-based chooser. The result is never forced to play.
        /// </summary>
        public void SetReachMotion_Distance(bool isDefault = false)
        {
            runner_reach type = runner_reach.none;
            if (isDefault && runner.isAdvance)
            {
                type = SetReachMotion_Default();
            }
            else
            {
                type = SetReachMotion_Distance();
            }
            SetReachMotion(type);
        }
        /// <summary>
        /// For first base without a steal, fly and outfield-hit catch types compare the defense's
        /// expected time to the base with the runner's expected run time. The over-run return is
        /// chosen only when the defense is more than two seconds slower and the runner moves on a
        /// curve. For example, a fieldTime of 6.5 against an estimateTime of 4.0 passes, since 6.5
        /// &gt; 6.0. A positive LRValue always gives base1_break.
        /// </summary>
        runner_reach SetReachMotion_Default()
        {
            switch (runner.targetBase)
            {
                case MBaseType.Base1:
                    if (!runner.isSteal)
                    {

                        // Every branch for the listed catch types returns, so the curve check
                        // below runs only for other catch types.
                        switch (Instance.INFO_CONTAINER.hitBallCatchType)
                        {
                            case HITBALL_CATCH_TYPE.EasyOutfieldFly_Long:
                            case HITBALL_CATCH_TYPE.HardOutfieldFly:
                            case HITBALL_CATCH_TYPE.OutfieldHit_Short:
                            case HITBALL_CATCH_TYPE.OutfieldHit_Long:
                                if (Instance.INFO_CONTAINER.LRValue > 0)
                                {
                                    return runner_reach.base1_break;
                                }
                                else
                                {
                                    float fieldTime = Utility.GetDefenseExpectTimeFromNow((int)MBaseType.Base1, runner.isForce);
                                    float estimateTime = AIFunc.CalcExpectedRunTime(runner, runner.model.GetPosition(), Utility.GetBasePos(MBaseType.Base1), false, false);
                                    if (fieldTime > estimateTime + 2.0f && runner.runnerMove.curveMove)
                                    { 
                                        return Utility.CheckRandomPer100(50) ? runner_reach.base1_over_return_2 : runner_reach.base1_over_return_1;
                                    }
                                    else
                                    {
                                        return runner_reach.base1_break;
                                    }
                                }                            
                        }
                        if (runner.runnerMove.curveMove)
                        {
                            if (Instance.INFO_CONTAINER.LRValue > 0)
                            {
                                return runner_reach.base1_break;
                            }
                            return Utility.CheckRandomPer100(50) ? runner_reach.base1_over_return_1 : runner_reach.base1_over_return_2;
                        }
                    }
                    return runner_reach.base1_normal;
                case MBaseType.Base2:
                case MBaseType.Base3:
                    // Second and third base differ only by whether the runner is stealing.
                    return (runner.isSteal) ? runner_reach.base23_break : runner_reach.base23_normal;
                case MBaseType.BaseH:
                    return (runner.isSteal) ? runner_reach.base4_touch : runner_reach.base4_normal;
            }
            // Reached for any targetBase not listed above, such as None.
            return runner_reach.base1_normal;
        }
        /// <summary>
        /// A batter advancing to first always gets the plain motion. Otherwise the expected time
        /// from AIFunc.CalcExpectedReachTime2Throw is checked against headfirstTime, then
        /// bentLegTime, then bentLegRandomTime, in that order, and the first threshold it falls
        /// under decides the family of the motion.
        /// </summary>
        runner_reach SetReachMotion_Distance()
        {
            float distExpectedTime = 0;
            if (runner.isAdvance && (runner.targetBase == MBaseType.Base1))
            {
                return runner_reach.base1_normal;
            }

            distExpectedTime = AIFunc.CalcExpectedReachTime2Throw(runner);

            if (distExpectedTime < RunnerMotionConstTBL.GetData(RunnerMotionConstType.headfirstTime))
            {
                if (runner.targetBase == MBaseType.BaseH)
                {
                    return Utility.CheckRandomPer100(50) ? runner_reach.base4_head_first : runner_reach.base4_moonwalk;
                }
                // With fewer than two outs, a close play at second or third is always a head-first
                // slide.
                if (Instance.OFFENSE_MANAGER.currOutCount < 2)
                {
                    return runner_reach.base23_head_first;
                }
                if (Instance.INFO_CONTAINER.hitBallCatchType == HITBALL_CATCH_TYPE.OutfieldHit_Short ||
                    Instance.INFO_CONTAINER.hitBallCatchType == HITBALL_CATCH_TYPE.OutfieldHit_Long ||
                    (runner.targetBase != (runner.startBase + 1)) || !runner.isAdvance)
                {
                    return runner_reach.base23_head_first;
                }
                return runner_reach.base23_normal;
            }
            if (distExpectedTime < RunnerMotionConstTBL.GetData(RunnerMotionConstType.bentLegTime))
            {
                if (runner.targetBase == MBaseType.BaseH)
                {
                    return runner_reach.base4_leg;
                }
                if (Instance.INFO_CONTAINER.hitBallCatchType == HITBALL_CATCH_TYPE.OutfieldHit_Short ||
                    Instance.INFO_CONTAINER.hitBallCatchType == HITBALL_CATCH_TYPE.OutfieldHit_Long ||
                    (runner.targetBase != (runner.startBase + 1)) || !runner.isAdvance)
                {
                    return runner_reach.base23_leg;
                }
                return runner_reach.base23_normal;
            }
            // Past both slide thresholds, an advancing runner takes the over-run return, and home
            // gets its own variant.
            if (runner.isAdvance)
            {
                return (runner.targetBase != MBaseType.BaseH) ? runner_reach.base23_over_return : runner_reach.base4_over_return;
            }
            if (runner.targetBase == MBaseType.BaseH)
            {
                return runner_reach.base4_normal;
            }
            if (distExpectedTime < RunnerMotionConstTBL.GetData(RunnerMotionConstType.bentLegRandomTime))
            {
                // Only a non-advancing runner bound for second or third reaches this, and it takes
                // a 50% roll between break and leg.
                return Utility.CheckRandomPer100(50) ? runner_reach.base23_break : runner_reach.base23_leg;
            }
            return runner_reach.base23_normal;
        }


        /// <summary>
        /// Runs only when targetBase equals reserveBase and the runner is not out. It stops if a
        /// runner event value or an end type is already set, so an earlier choice is kept. The
        /// normal motion for the chosen base is forced without isIncludeDist, so the distance stays
        /// zero and the end step plays at once. A base with no case forces none.
        /// </summary>
        public void SetReachmotion_BaseReach()
        {
            if ((runner.targetBase == runner.reserveBase) && !runner.isOut)
            {
                if (AniParamFunc.GetInt(runner.GetActor(), atk_runner.nRunnerEventValue.ToString()) != 0)
                {
                    return;
                }
                if (AniParamFunc.GetInt(runner.GetActor(), atk_runner.nEndType.ToString()) != 0)
                {
                    return;
                }
                MBaseType baseType = MBaseType.None;
                baseType = runner.targetBase;
                // The distance is read before the forced call below clears it. When it is zero, an
                // advancing runner maps by currentBase + 1 instead of the target.
                if (runner.isAdvance && (runner.motion.reachmotionDist == 0))
                {
                    baseType = runner.currentBase + 1;
                }
                runner_reach reachType = runner_reach.none;
                switch (baseType)
                {
                    case MBaseType.Base1:
                        reachType = runner_reach.base1_normal;
                        break;
                    case MBaseType.Base2:
                        reachType = runner_reach.base23_normal;
                        break;
                    case MBaseType.Base3:
                        reachType = runner_reach.base23_normal;
                        break;
                    case MBaseType.BaseH:
                        reachType = runner_reach.base4_normal;
                        break;
                }
                runner.motion.SetReachMotion(reachType, true);
            }
        }

        /// <summary>
        /// Hit step, zone, swing type and bunt flag are written before the step's bools, and
        /// SetHitStepParameter fires the trigger last so the animator sees them all. Hit and swing
        /// set the same flags, with bHit taken from INFO_CONTAINER.isHit.
        /// </summary>
        public void OnBatterHitStepMotion(batter_hitstep hitstep)
        {
            AniParamFunc.SetInt(runner.GetActor(), atk_batter.nHitStep.ToString(), (int)hitstep);
            AniParamFunc.SetInt(runner.GetActor(), atk_batter.nStrikeZone.ToString(), (int)Instance.INFO_CONTAINER.strikezoneType);
            AniParamFunc.SetInt(runner.GetActor(), atk_batter.nSwing.ToString(), (int)Instance.INFO_CONTAINER.swingType);
            AniParamFunc.SetBool(runner.GetActor(), atk_batter.bBunt.ToString(), Instance.INFO_CONTAINER.isBuntReady);
            switch (hitstep)
            {
                case batter_hitstep.wait:
                    SetHitStepParameter(false, false, false);
                    break;
                case batter_hitstep.ready:
                    SetHitStepParameter(true, false, false);
                    break;
                case batter_hitstep.hit:
                    SetHitStepParameter(true, Instance.INFO_CONTAINER.isHit, true);
                    break;
                case batter_hitstep.swing:
                    SetHitStepParameter(true, Instance.INFO_CONTAINER.isHit, true);
                    break;
                case batter_hitstep.cancel:
                    var strikeCenterPos = Instance.INFO_CONTAINER.StrikeZoneCenter;
                    var strikeSize = Instance.INFO_CONTAINER.StrikeZoneSize;
                    var pitcherPos = Instance.BALL_MANAGER.splineZeroPos;

                    int batterVal = 0;
                    // batterVal is 1 when the whole strike zone lies on one side of
                    // splineZeroPos.x: wholly left of it for a left-hander, wholly right of it
                    // otherwise. For example, a center x of 0.2 and width of 0.4 put the right
                    // edge at 0.4, so with splineZeroPos.x = 0.5 a left-hander gets 1.
                    if (runner.isLeftHand && (strikeCenterPos.x + strikeSize.width / 2f < pitcherPos.x))
                    {
                        batterVal = 1;
                    }
                    if (!runner.isLeftHand && (strikeCenterPos.x - strikeSize.width / 2f > pitcherPos.x))
                    {
                        batterVal = 1;
                    }

                    AniParamFunc.SetInt(runner.GetActor(), atk_batter.nBatterValue.ToString(), batterVal);
                    SetHitStepParameter(true, false, false);
                    break;
            }
        }
        /// <summary>
        /// The bools are set before the offense triggers are reset and tCurrBatter is fired, so the
        /// triggered transition reads the new values.
        /// </summary>
        void SetHitStepParameter(bool ready, bool hit, bool swing)
        {
            AniParamFunc.SetBool(runner.GetActor(), atk_batter.bReady.ToString(), ready);
            AniParamFunc.SetBool(runner.GetActor(), atk_batter.bHit.ToString(), hit);
            AniParamFunc.SetBool(runner.GetActor(), atk_batter.bSwing.ToString(), swing);
            Instance.ResetTrigger_Offense(runner.playerRole);
            AniParamFunc.SetTrigger(runner.GetActor(), atk_common.tCurrBatter.ToString());
        }
        /// <summary>
        /// X picks the column and Y picks the row against configured dead zones. Values below minus
        /// the dead zone go to left or bottom, values at or above plus the dead zone go to right or
        /// top, and values in between go to the center column or mid row. For example, with both
        /// dead zones at 0.2, blendX 0.5 and blendY -0.1 give top_right, then mid_right.
        /// </summary>
        public strikezoneArea GetHitBlendXYIndex(float blendX, float blendY, bool bLeft)
        {
            strikezoneArea strikeZone = strikezoneArea.mid_center;
            float fBlendDeadZoneX = GameConfigTBL.GetData(GameConfigType.HitBlendDeadZone_X);
            if (blendX < -fBlendDeadZoneX)
            {
                strikeZone = strikezoneArea.top_left;
            }
            else if (blendX >= fBlendDeadZoneX)
            {
                strikeZone = strikezoneArea.top_right;
            }
            else
            {
                strikeZone = strikezoneArea.top_center;
            }

            float fBlendDeadZonyY = GameConfigTBL.GetData(GameConfigType.HitBlendDeadZone_Y);
            if (blendY < -fBlendDeadZonyY)
            {

                switch (strikeZone)
                {
                    case strikezoneArea.top_left:
                        strikeZone = strikezoneArea.bottom_left;
                        break;
                    case strikezoneArea.top_center:
                        strikeZone = strikezoneArea.bottom_center;
                        break;
                    case strikezoneArea.top_right:
                        strikeZone = strikezoneArea.bottom_right;
                        break;
                    default:
                        break;
                }
            }
            else if (blendY >= fBlendDeadZonyY)
            {
                // A top-row cell found from X is kept as it is.
                switch (strikeZone)
                {
                    case strikezoneArea.top_left:
                        strikeZone = strikezoneArea.top_left;
                        break;
                    case strikezoneArea.top_center:
                        strikeZone = strikezoneArea.top_center;
                        break;
                    case strikezoneArea.top_right:
                        strikeZone = strikezoneArea.top_right;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                switch (strikeZone)
                {
                    case strikezoneArea.top_left:
                        strikeZone = strikezoneArea.mid_left;
                        break;
                    case strikezoneArea.top_center:
                        strikeZone = strikezoneArea.mid_center;
                        break;
                    case strikezoneArea.top_right:
                        strikeZone = strikezoneArea.mid_right;
                        break;
                    default:
                        break;
                }
            }
            return strikeZone;
        }
        /// <summary>
        /// Each blend is a Utility.Ratio of the hit position between the zone center and the zone
        /// edge on that side, negated for left or lower positions. A hit exactly at the center
        /// leaves 0. The zone stays mid_center unless at least one axis lies outside its inclusive
        /// dead zone, so values exactly at a dead-zone bound count as inside here.
        /// </summary>
        public void GetHitSwingMotion(bool isBunt, Vector3 hitPos, out batter_swing swingType, out strikezoneArea zoneType)
        {
            float blendX = 0;
            float blendY = 0;
            var strikeSize = Instance.INFO_CONTAINER.StrikeZoneSize;
            var strikeCenterPos = Instance.INFO_CONTAINER.StrikeZoneCenter;
            if (hitPos.x > strikeCenterPos.x)
            {
                blendX = Utility.Ratio(strikeCenterPos.x, strikeCenterPos.x + strikeSize.width / 2f, hitPos.x);
            }
            else if (hitPos.x < strikeCenterPos.x)
            {
                blendX = -Utility.Ratio(strikeCenterPos.x, strikeCenterPos.x - strikeSize.width / 2f, hitPos.x);
            }

            if (hitPos.y > strikeCenterPos.y)
            {
                blendY = Utility.Ratio(strikeCenterPos.y, strikeCenterPos.y + strikeSize.height / 2f, hitPos.y);
            }
            else if (hitPos.y < strikeCenterPos.y)
            {
                blendY = -Utility.Ratio(strikeCenterPos.y, strikeCenterPos.y - strikeSize.height / 2f, hitPos.y);
            }

            AniParamFunc.SetFloat(runner.GetActor(), runner_blend.fHitBlendX.ToString(), blendX);
            AniParamFunc.SetFloat(runner.GetActor(), runner_blend.fHitBlendY.ToString(), blendY);

            zoneType = strikezoneArea.mid_center;
            if (!(((-GameConfigTBL.GetData(GameConfigType.HitBlendDeadZone_X) <= blendX) && (blendX <= GameConfigTBL.GetData(GameConfigType.HitBlendDeadZone_X))) && ((-GameConfigTBL.GetData(GameConfigType.HitBlendDeadZone_Y) <= blendY) && (blendY <= GameConfigTBL.GetData(GameConfigType.HitBlendDeadZone_Y)))))
            {
                zoneType = GetHitBlendXYIndex(blendX, blendY, runner.isLeftHand);
            }
            // A hit uses the miss/foul chooser when foul and the hit chooser otherwise, and either
            // homerun swing resets the zone to the center. Without a hit, a hit-by-pitch returns
            // hit_normal early, with the zone already set.
            if (Instance.INFO_CONTAINER.isHit)
            {
                swingType = (Instance.INFO_CONTAINER.isFoul) ? GetHutSwingType(isBunt) : GetHitSwingType(runner, zoneType, isBunt);
                if ((swingType == batter_swing.hit_homerun_1) || (swingType == batter_swing.hit_homerun_2))
                {
                    zoneType = strikezoneArea.mid_center;
                }
            }
            else
            {
                if (Instance.INFO_CONTAINER.isHitByPitch)
                {
                    swingType = batter_swing.hit_normal;
                    return;
                }
                swingType = GetHutSwingType(isBunt);
            }
        }
        /// <summary>
        /// Bunt wins first. A homerun whose impactDistance reaches bigHomerunDistance takes a 50%
        /// roll between the two homerun swings. Any other hit reaching bigHitDistance is a power
        /// swing, and everything else is normal.
        /// </summary>
        public batter_swing GetHitSwingType(RunnerAI runner, strikezoneArea index, bool isBunt = false)
        {
            if (isBunt)
            {
                return batter_swing.bunt_swing;
            }
            float distance = mInfo.impactDistance;
            if (((Singleton<GameGlobal>.Inst.bigHomerunDistance <= distance) && (mInfo.hitResult == HitResult.Homerun)))
            {
                return Utility.CheckRandomPer100(50) ? batter_swing.hit_homerun_1 : batter_swing.hit_homerun_2;
            }
            if (Singleton<GameGlobal>.Inst.bigHitDistance <= distance)
            {
                return batter_swing.hit_power;
            }
            return batter_swing.hit_normal;
        }

        public batter_swing GetFoulSwingType(bool isBunt = false)
        {
            return (isBunt) ? batter_swing.foul_bunt : batter_swing.foul;
        }

        /// <summary>
        /// With two or more strikes, a bunt gives miss_bunt1 on a hit and miss_bunt2 otherwise, and
        /// a non-bunt non-foul gives miss_out. A two-strike non-bunt foul falls through to miss.
        /// Under two strikes, a bunt gives miss_bunt1 on a foul and miss_bunt otherwise.
        /// </summary>
        public batter_swing GetHutSwingType(bool isBunt = false)
        {
            if (mInfo.strikeCount >= 2)
            {
                if (isBunt)
                {
                    return (Instance.INFO_CONTAINER.isHit) ? batter_swing.miss_bunt1 : batter_swing.miss_bunt2;
                }
                if (!mInfo.isFoul)
                {
                    return batter_swing.miss_out;
                }
            }
            if (isBunt)
            {
                return (mInfo.isFoul) ? batter_swing.miss_bunt1 : batter_swing.miss_bunt;
            }
            return batter_swing.miss;
        }
        public void SetRunBlend(float accel, float direction)
        {
            AniParamFunc.SetFloat(runner.GetActor(), runner_blend.fAccelBlend.ToString(), accel);
            AniParamFunc.SetFloat(runner.GetActor(), runner_blend.fDirectionBlend.ToString(), direction);
        }
        /// <summary>
        /// Every call also resets the run blend to full acceleration with a direction of 0.5. The
        /// offense triggers are cleared and tRun fired only when forcePlay is set.
        /// </summary>
        public void SetRunStepMotion(runner_runstep runstep, bool forcePlay = false)
        {
            SetRunBlend(1, 0.5f);
            AniParamFunc.SetInt(runner.GetActor(), atk_runner.nRunStep.ToString(), (int)runstep);
            if (forcePlay)
            {
                Instance.ResetTrigger_Offense(runner.playerRole);
                AniParamFunc.SetTrigger(runner.GetActor(), atk_common.tRun.ToString());
            }
        }
        /// <summary>
        /// Forced play gives the same animator result as PlayReachMotion but leaves onEndMotion
        /// unchanged.
        /// </summary>
        public void SetRunEndMotion(runner_reach reach, bool forcePlay = false)
        {
            AniParamFunc.SetInt(runner.GetActor(), atk_runner.nEndType.ToString(), (int)reach);
            if (forcePlay)
            {
                SetRunStepMotion(runner_runstep.end, true);
            }
        }
        /// <summary>
        /// A nonzero event type left in nRunnerEventValue makes SetReachmotion_BaseReach return
        /// without choosing a motion.
        /// </summary>
        public void SetRunEventAction(runner_event action, int value = 0)
        {
            AniParamFunc.SetInt(runner.GetActor(), atk_runner.nRunnerEventValue.ToString(), (int)action);
            AniParamFunc.SetInt(runner.GetActor(), atk_runner.nRunnerValue.ToString(), value);
            AniParamFunc.SetTrigger(runner.GetActor(), atk_runner.tRunnerEvent.ToString());
        }
    }
}
