/*
 * Keeps a table of expected defense timings, one entry per base plus a relay slot, and picks which
 * base the defense should play. ExpectTime_Simple rebuilds the whole table for one player,
 * deciding for each base whether that player tags, runs, tosses, throws or throws through the
 * relay. SelectBestDefense_Situation and SelectBestDefense_General read those entries and compare
 * each one's expected reach time with AIFunc's remaining time for the runner heading to the same
 * base. They return the chosen entry, or null when three outs are recorded or the defense should
 * hold the ball. SetupDouble and SetupDoubleThrower carry a planned double play from one selection
 * call to the next, and Reset clears them together with the table.
 */
using UnityEngine;

namespace Gong.Mechanism
{
    public class DTimeExpectManager
    {
        /// <summary>
        /// Source of CurTime, the ball holder and the hit-catch, throw-catch and field-formation
        /// managers that every timing calculation here reads.
        /// </summary>
        private DefenseManager dManager;
        /// <summary>
        /// Only indices 1 through 6 of the seven-slot table get entries, so index 0 stays null;
        /// StartTime begins at float.MaxValue.
        /// </summary>
        public DTimeExpectManager(DefenseManager cm)
        {
            dManager = cm;
            for (int i = 1; i < 7; i++)
            {
                TimeExpectPerBase[i] = new DBaseDefenseTimeInfo();
            }
            StartTime = float.MaxValue;
        }

        /// <summary>
        /// Set when a selection call commits to a force throw that should leave time for a second
        /// throw to first; the next selection call reads it, and ExpectTime_Simple passes it to
        /// CalcPlayerDefenseStartTime.
        /// </summary>
        public bool SetupDouble { get; private set; }
        /// <summary>
        /// Holds the Target of the entry chosen for the first throw of a planned double play; a
        /// later selection compares it with the Base1 entry's Player to tell when the throw to
        /// first is being set up.
        /// </summary>
        public DPlayer SetupDoubleThrower { get; private set; }

        /// <summary>
        /// Re-initialises entries 1 through 6 in place and clears the selection state, so a new
        /// play starts with no best base and no pending double play.
        /// </summary>
        public void Reset()
        {
            for (int i = 1; i < 7; i++)
            {
                TimeExpectPerBase[i].Init();
            }
            StartTime = float.MaxValue;
            BestDefense = MBaseType.None;
            SetupDouble = false;
            SetupDoubleThrower = null;
        }

        /// <summary>
        /// Indexes the table directly by the enum value, with no range check.
        /// </summary>
        public DBaseDefenseTimeInfo GetExpectDefense(MBaseType baseType)
        {
            return TimeExpectPerBase[(int)baseType];
        }

        public void Update(float CurTime)
        {

        }

        /// <summary>
        /// Sets the BestDefense field itself when the defense beats the runner, and in that case
        /// returns prevTarget unchanged; the return value only changes to targetBase for a late but
        /// tight arrival. Because each call receives the previous result, the last tight base
        /// checked is the one that survives. For example, with 2.0 s remaining, 2.1 s expected and
        /// a margin of 0.3, 2.1 - 0.3 = 1.8 &lt; 2.0, so the base is returned as a fallback
        /// candidate.
        /// </summary>
        private MBaseType CheckBestDefenseBase(MBaseType targetBase, MBaseType prevTarget, bool runnerForce)
        {
            MBaseType outBase = prevTarget;

            // Remaining time is looked up by the base the runner is heading to, not by runner, so
            // it lines up with the same table slot.
            float remainTime_1 = AIFunc.GetRunnerRemainTime(targetBase);
            float exp_1 = TimeExpectPerBase[(int)targetBase].GetReachTimeFromNow(dManager.CurTime, runnerForce);
            if (exp_1 < remainTime_1)
                BestDefense = targetBase;
            else
            {
                if (exp_1 - DDefine.Defense_Tight_Margin < remainTime_1)
                    outBase = targetBase;
            }

            return outBase;
        }

        /// <summary>
        /// Tries special cases in a fixed order of precedence and returns at the first that
        /// applies. The order is: three outs; a user-controlled tag at arriveBase; the two-out play
        /// at first; the second throw of a pending double play; a new double-play setup; waiting
        /// while runners are out in the open; a lone-runner throw; a lone-runner tag. If none
        /// applies it falls back to SelectBestDefense_General. A null return means no defensive
        /// play.
        /// </summary>
        public DBaseDefenseTimeInfo SelectBestDefense_Situation(bool userControl, MBaseType arriveBase = MBaseType.None)
        {
            // Cleared on entry, and only SelectBestDefense_General assigns it again, so any early
            // return leaves BestDefense as None.
            BestDefense = MBaseType.None;

            int nOutCount = Instance.INFO_CONTAINER.outCount;

            // With three outs the play is over, so there is nothing to defend.
            if (nOutCount >= 3)
            {
                return null;
            }

            if (userControl)
            {
                // The range test relies on Base1 through BaseH being consecutive in the enum, so
                // Relay and None are rejected here.
                if (arriveBase >= MBaseType.Base1 && arriveBase <= MBaseType.BaseH)
                {
                    RunnerAI BaseRunner = AIFunc.GetBaseAheadRunner(arriveBase);
                    if (BaseRunner != null)
                    {
                        // Only a live runner still off the base and not forced is a tag target;
                        // forced runners are handled by the throw checks further down.
                        if (!BaseRunner.isOut && !BaseRunner.isScore && !BaseRunner.isBaseReach && !BaseRunner.isForce)
                        {
                            // The user shortcut applies only when the entry for that base was
                            // already built as a Tag play by ExpectTime_Simple.
                            if (TimeExpectPerBase[(int)arriveBase].Type == DEFENSE_STATE_TYPE.Tag)
                            {
                                float remainTime_2 = AIFunc.GetRunnerRemainTime(arriveBase);
                                float exp_1 = TimeExpectPerBase[(int)arriveBase].GetReachTimeFromNow(dManager.CurTime, BaseRunner.isForce);
                                // Both comparisons return the same entry, so a late arrival within
                                // Defense_Tight_Margin is accepted too. For example, 1.5 s
                                // remaining, 1.6 s expected and a margin of 0.2 gives 1.4 < 1.5,
                                // so the tag is still chosen.
                                if (exp_1 < remainTime_2)
                                {
                                    return TimeExpectPerBase[(int)arriveBase];
                                }
                                else
                                {
                                    if (exp_1 - DDefine.Defense_Tight_Margin < remainTime_2)
                                    {
                                        return TimeExpectPerBase[(int)arriveBase];
                                    }
                                }
                            }
                        }
                    }
                }
            }



            // The four runners are fetched once here and shared by every check below, including
            // the helper methods.
            RunnerAI RunnerToH = AIFunc.GetBaseAheadRunner(MBaseType.BaseH);
            RunnerAI RunnerTo3 = AIFunc.GetBaseAheadRunner(MBaseType.Base3);
            RunnerAI RunnerTo2 = AIFunc.GetBaseAheadRunner(MBaseType.Base2);
            RunnerAI RunnerTo1 = AIFunc.GetBaseAheadRunner(MBaseType.Base1);

            // During a steal, hold or wild pitch, the two-out, double-play and waiting shortcuts
            // are all skipped, and selection goes straight to the lone-runner checks.
            if(!Instance.INFO_CONTAINER.StealOrHoldOrWildPitch)
            {
                if (RunnerTo1 != null)
                {
                    if (!RunnerTo1.isOut)
                    {
                        // With two outs, an out at first recorded by an infielder is chosen ahead
                        // of any other base.
                        if (nOutCount == 2)
                        {
                            if (null != TimeExpectPerBase[(int)MBaseType.Base1].Player)
                            {
                                if (Utility.IsInFielder(TimeExpectPerBase[(int)MBaseType.Base1].Player.DefenseRole))
                                {
                                    if (!RunnerTo1.isScore)
                                    {
                                        // A batter-runner still in the batter's box counts as not
                                        // yet at first, even when isBaseReach is set.
                                        if (!RunnerTo1.isBaseReach || RunnerTo1.runState == runDirection.OnBatterBox)
                                        {
                                            float RemainTo1 = AIFunc.GetRunnerRemainTime(MBaseType.Base1);
                                            float exp_1 = TimeExpectPerBase[(int)MBaseType.Base1].GetReachTimeFromNow(dManager.CurTime, RunnerTo1.isForce);
                                            // Unlike CheckBestDefenseBase, no tight margin is
                                            // allowed here; the fielder must strictly beat the
                                            // runner.
                                            if (exp_1 < RemainTo1)
                                            {
                                                return TimeExpectPerBase[(int)MBaseType.Base1];
                                            }
                                        }
                                    }
                                }
                            }

                        }
                    }
                }

                // This is the second half of a double play set up by an earlier call. It fires
                // when the player now building the Base1 entry is the one recorded as receiving
                // the first throw.
                if (SetupDouble)
                {
                    if (SetupDoubleThrower == TimeExpectPerBase[(int)MBaseType.Base1].Player)
                    {
                        // The plan is consumed before the runner checks, so it is used at most
                        // once whether or not first base is chosen.
                        SetupDouble = false;
                        SetupDoubleThrower = null;
                        if (RunnerTo1 != null)
                        {
                            if (!RunnerTo1.isScore)
                            {
                                if (!RunnerTo1.isBaseReach || RunnerTo1.runState == runDirection.OnBatterBox)
                                {
                                    float RemainTo1 = AIFunc.GetRunnerRemainTime(MBaseType.Base1);
                                    float exp_1 = TimeExpectPerBase[(int)MBaseType.Base1].GetReachTimeFromNow(dManager.CurTime, RunnerTo1.isForce);
                                    if (exp_1 < RemainTo1)
                                    {
                                        return TimeExpectPerBase[(int)MBaseType.Base1];
                                    }
                                }
                            }
                        }
                    }
                }

                {
                    // Evaluates two double-play plans: a force at second then a throw to first,
                    // which sets isSetup_thirdThrow, and a force at home then a throw to first,
                    // which sets isSetup_secondThrow. Each needs both the lead runner and the
                    // runner to first to be forced and still running.
                    bool isSetup_secondThrow = false;
                    bool isSetup_thirdThrow = false;
                    float exp_second = 0f;
                    float exp_third = 0f;
                    if (RunnerTo2 != null)
                    {
                        if (!RunnerTo2.isOut)
                        {
                            if (!RunnerTo2.isScore)
                            {
                                if (!RunnerTo2.isBaseReach)
                                {
                                    if (RunnerTo2.isForce)
                                    {
                                        if (RunnerTo1 != null)
                                        {
                                            if (!RunnerTo1.isOut)
                                            {
                                                if (!RunnerTo1.isScore)
                                                {
                                                    if (!RunnerTo1.isBaseReach || RunnerTo1.runState == runDirection.OnBatterBox)
                                                    {
                                                        if (RunnerTo1.isForce)
                                                        {
                                                            // The plan needs the lead force to be beaten
                                                            // outright; only then is the follow-up throw from
                                                            // second to first timed.
                                                            float RemainTo2 = AIFunc.GetRunnerRemainTime(MBaseType.Base2);
                                                            float exp_2 = TimeExpectPerBase[(int)MBaseType.Base2].GetReachTimeFromNow(dManager.CurTime, RunnerTo2.isForce);
                                                            float RemainTo1 = AIFunc.GetRunnerRemainTime(MBaseType.Base1);

                                                            if (exp_2 < RemainTo2)
                                                            {
                                                                Vector3 fromPos = Utility.GetBasePos(MBaseType.Base2);
                                                                Vector3 TargetPos = Utility.GetBasePos(MBaseType.Base1);

                                                                // The relay throw is timed from base position to
                                                                // base position, with the Base2 entry's Target, who
                                                                // receives the first throw, as the thrower.
                                                                float motionTime = DThrowFunc.CalcThrowMotionTime(TimeExpectPerBase[(int)MBaseType.Base2].Target, fromPos, TargetPos);
                                                                float throwTime;
                                                                DThrowFunc.CalcThrowTime(TimeExpectPerBase[(int)MBaseType.Base2].Target, fromPos, TargetPos, (int)MBaseType.Base1, out throwTime, true);
                                                                // The ball's arrival at first is the time to reach
                                                                // second, plus a fixed 0.25, plus the throwing
                                                                // motion, plus the flight time. For example, 1.2 +
                                                                // 0.25 + 0.4 + 0.6 = 2.45 s, and the plan counts
                                                                // only if the runner to first has more than 2.45 s
                                                                // left.
                                                                float myExp = exp_2 + 0.25f + motionTime + throwTime;
                                                                if (myExp < RemainTo1)
                                                                {
                                                                    isSetup_thirdThrow = true;
                                                                    exp_third = myExp;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (RunnerToH != null)
                    {
                        if (!RunnerToH.isOut)
                        {
                            if (!RunnerToH.isScore)
                            {
                                if (!RunnerToH.isBaseReach)
                                {
                                    if (RunnerToH.isForce)
                                    {
                                        if (RunnerTo1 != null)
                                        {
                                            if (!RunnerTo1.isOut)
                                            {
                                                if (!RunnerTo1.isScore)
                                                {
                                                    if (!RunnerTo1.isBaseReach || RunnerTo1.runState == runDirection.OnBatterBox)
                                                    {
                                                        if (RunnerTo1.isForce)
                                                        {
                                                            // Same plan as the second-base branch, but with the
                                                            // first force made at home.
                                                            float RemainToH = AIFunc.GetRunnerRemainTime(MBaseType.BaseH);
                                                            float exp_2 = TimeExpectPerBase[(int)MBaseType.BaseH].GetReachTimeFromNow(dManager.CurTime, RunnerToH.isForce);
                                                            float RemainTo1 = AIFunc.GetRunnerRemainTime(MBaseType.Base1);

                                                            if (exp_2 < RemainToH)
                                                            {
                                                                Vector3 fromPos = Utility.GetBasePos(MBaseType.BaseH);
                                                                Vector3 TargetPos = Utility.GetBasePos(MBaseType.Base1);

                                                                float motionTime = DThrowFunc.CalcThrowMotionTime(TimeExpectPerBase[(int)MBaseType.BaseH].Target, fromPos, TargetPos);
                                                                float throwTime;
                                                                // This passes Base1 as the target-base argument,
                                                                // as the second-base branch does.
                                                                DThrowFunc.CalcThrowTime(TimeExpectPerBase[(int)MBaseType.BaseH].Target, fromPos, TargetPos, (int)MBaseType.Base1, out throwTime, true);
                                                                float myExp = exp_2 + 0.25f + motionTime + throwTime;
                                                                if (myExp < RemainTo1)
                                                                {
                                                                    isSetup_secondThrow = true;
                                                                    exp_second = myExp;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // With no outs, the home plan wins only when both plans exist and it is
                    // faster; otherwise the second-base plan is preferred. If only the home plan
                    // is feasible, it fails the comparison against exp_third, which is still 0,
                    // and is picked by the last check below.
                    if (isSetup_secondThrow || isSetup_thirdThrow)
                    {
                        if (Instance.INFO_CONTAINER.outCount == 0)
                        {
                            if (isSetup_secondThrow && exp_second < exp_third)
                            {
                                SetupDouble = true;
                                // Records the receiver of the first throw so the next selection
                                // call can recognise him as the thrower to first.
                                SetupDoubleThrower = TimeExpectPerBase[(int)MBaseType.BaseH].Target;
                                return TimeExpectPerBase[(int)MBaseType.BaseH];
                            }
                            else
                            {
                                if (isSetup_thirdThrow)
                                {
                                    SetupDouble = true;
                                    SetupDoubleThrower = TimeExpectPerBase[(int)MBaseType.Base2].Target;
                                    return TimeExpectPerBase[(int)MBaseType.Base2];
                                }
                            }
                        }

                        if (isSetup_thirdThrow)
                        {
                            SetupDouble = true;
                            SetupDoubleThrower = TimeExpectPerBase[(int)MBaseType.Base2].Target;
                            return TimeExpectPerBase[(int)MBaseType.Base2];
                        }
                        if (isSetup_secondThrow)
                        {
                            SetupDouble = true;
                            SetupDoubleThrower = TimeExpectPerBase[(int)MBaseType.BaseH].Target;
                            return TimeExpectPerBase[(int)MBaseType.BaseH];
                        }
                    }
                }

                // A null return here tells the caller to hold the ball instead of throwing.
                if (CheckWaitForFakeRunning(RunnerTo1, RunnerTo2, RunnerTo3, RunnerToH))
                {
                    return null;
                }
            }

            // The lone-runner throw check runs before the tag check, so a Throw entry wins over a
            // Tag entry when both could apply.
            MBaseType eTarget = MBaseType.None;
            if (CheckOnlyRunnerThrow(RunnerTo1, RunnerTo2, RunnerTo3, RunnerToH, out eTarget))
            {
                return TimeExpectPerBase[(int)eTarget];
            }
            if (CheckOnlyRunnerTag(RunnerTo1, RunnerTo2, RunnerTo3, RunnerToH, out eTarget))
            {
                return TimeExpectPerBase[(int)eTarget];
            }

            // When no special case applies, the base is chosen purely on timing.
            return SelectBestDefense_General();
        }

        /// <summary>
        /// Counts the runners still in play and returns a target only when exactly one is counted.
        /// A base becomes a candidate when its entry is a Tag, has a player, the player is in
        /// ThrowCatch and the runner is not forced; such a runner counts even while standing on the
        /// base. Base1 is never a candidate. When several bases qualify, the last one checked,
        /// which is furthest ahead, is kept.
        /// </summary>
        private bool CheckOnlyRunnerTag(RunnerAI RunnerTo1, RunnerAI RunnerTo2, RunnerAI RunnerTo3, RunnerAI RunnerToH, out MBaseType target)
        {
            target = MBaseType.None;


            int nRunnerCount = 0;
            MBaseType eMaybeThrowTarget = MBaseType.None;

            // The runner to first counts only while off the base, and it can only block a result,
            // never be one.
            if (RunnerTo1 != null && !RunnerTo1.isOut && !RunnerTo1.isScore && !RunnerTo1.isBaseReach)
            {
                nRunnerCount++;
            }
            if (RunnerTo2 != null && !RunnerTo2.isOut && !RunnerTo2.isScore)
            {
                bool b_OnBaseMotion = false;
                if (TimeExpectPerBase[(int)MBaseType.Base2].Type == DEFENSE_STATE_TYPE.Tag)
                {
                    if (null != TimeExpectPerBase[(int)MBaseType.Base2].Player)
                    {
                        if(!RunnerTo2.isForce)
                        {
                            if (TimeExpectPerBase[(int)MBaseType.Base2].Player.State == DEFENSE_STATE_TYPE.ThrowCatch)
                            {
                                eMaybeThrowTarget = MBaseType.Base2;                                
                                b_OnBaseMotion = true;
                            }
                        }
                    }
                }
                // A runner still off the base always counts, whether or not the base is a tag
                // candidate.
                if (!RunnerTo2.isBaseReach)
                {
                    b_OnBaseMotion = true;
                }
                    
                if (b_OnBaseMotion)
                    nRunnerCount++;
            }
            if (RunnerTo3 != null && !RunnerTo3.isOut && !RunnerTo3.isScore)
            {
                bool b_OnBaseMotion = false;
                if (TimeExpectPerBase[(int)MBaseType.Base3].Type == DEFENSE_STATE_TYPE.Tag)
                {
                    if (null != TimeExpectPerBase[(int)MBaseType.Base3].Player)
                    {
                        if (!RunnerTo3.isForce)
                        {
                            if (TimeExpectPerBase[(int)MBaseType.Base3].Player.State == DEFENSE_STATE_TYPE.ThrowCatch)
                            {
                                eMaybeThrowTarget = MBaseType.Base3;                                
                                b_OnBaseMotion = true;
                            }
                        }
                    }
                }
                if (!RunnerTo3.isBaseReach)
                {
                    b_OnBaseMotion = true;
                }
                if (b_OnBaseMotion)
                    nRunnerCount++;
            }
            if (RunnerToH != null && !RunnerToH.isOut && !RunnerToH.isScore)
            {
                bool b_OnBaseMotion = false;
                if (TimeExpectPerBase[(int)MBaseType.BaseH].Type == DEFENSE_STATE_TYPE.Tag)
                {
                    if (null != TimeExpectPerBase[(int)MBaseType.BaseH].Player)
                    {
                        if (!RunnerToH.isForce)
                        {
                            if (TimeExpectPerBase[(int)MBaseType.BaseH].Player.State == DEFENSE_STATE_TYPE.ThrowCatch)
                            {
                                eMaybeThrowTarget = MBaseType.BaseH;                               
                                b_OnBaseMotion = true;
                            }
                        }
                    }
                }
                if (!RunnerToH.isBaseReach)
                {
                    b_OnBaseMotion = true;
                }
                if (b_OnBaseMotion)
                    nRunnerCount++;
            }

            // For example: the runner to first is already safe, the runner to third is running
            // unforced, and the Base3 entry is a Tag whose player is in ThrowCatch. The count is
            // 1, so Base3 is returned.
            if (nRunnerCount == 1)
            {
                if (eMaybeThrowTarget == MBaseType.None)
                {
                    return false;
                }
                else
                {
                    target = eMaybeThrowTarget;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns a target only when exactly one runner is off his base and that runner's base
        /// entry is a Throw play with a player, against an unforced runner. eMaybeTougher records
        /// the furthest-ahead live runner, even one standing on his base. If that runner is ahead
        /// of the candidate, the throw is refused and later checks decide.
        /// </summary>
        private bool CheckOnlyRunnerThrow(RunnerAI RunnerTo1, RunnerAI RunnerTo2, RunnerAI RunnerTo3, RunnerAI RunnerToH, out MBaseType target)
        {
            target = MBaseType.None;

            int nRunnerCount = 0;
            MBaseType eMaybeThrowTarget = MBaseType.None;
            MBaseType eMaybeTougher = MBaseType.None; //방해꾼


            if (RunnerTo1 != null && !RunnerTo1.isOut && !RunnerTo1.isScore && !RunnerTo1.isBaseReach)
            {
                nRunnerCount++;
            }
            // eMaybeTougher is set for any live runner here, before the isBaseReach test, so
            // runners already standing on a base also count.
            if (RunnerTo2 != null && !RunnerTo2.isOut && !RunnerTo2.isScore)
            {
                eMaybeTougher = MBaseType.Base2;

                if (!RunnerTo2.isBaseReach)
                {
                    nRunnerCount++;
                    if (TimeExpectPerBase[(int)MBaseType.Base2].Type == DEFENSE_STATE_TYPE.Throw)
                    {
                        if (null != TimeExpectPerBase[(int)MBaseType.Base2].Player)
                        {
                            if (!RunnerTo2.isForce)
                            {
                                eMaybeThrowTarget = MBaseType.Base2;
                            }
                        }
                    }
                }
            }
            if (RunnerTo3 != null && !RunnerTo3.isOut && !RunnerTo3.isScore)
            {
                eMaybeTougher = MBaseType.Base3;

                if (!RunnerTo3.isBaseReach)
                {
                    nRunnerCount++;
                    if (TimeExpectPerBase[(int)MBaseType.Base3].Type == DEFENSE_STATE_TYPE.Throw)
                    {
                        if (null != TimeExpectPerBase[(int)MBaseType.Base3].Player)
                        {
                            if (!RunnerTo3.isForce)
                            {
                                eMaybeThrowTarget = MBaseType.Base3;
                            }
                        }
                    }
                }
            }
            if (RunnerToH != null && !RunnerToH.isOut && !RunnerToH.isScore)
            {
                eMaybeTougher = MBaseType.BaseH;

                if (!RunnerToH.isBaseReach)
                {
                    nRunnerCount++;
                    if (TimeExpectPerBase[(int)MBaseType.BaseH].Type == DEFENSE_STATE_TYPE.Throw)
                    {
                        if (null != TimeExpectPerBase[(int)MBaseType.BaseH].Player)
                        {
                            if (!RunnerToH.isForce)
                            {
                                eMaybeThrowTarget = MBaseType.BaseH;
                            }
                        }
                    }
                }
            }

            // Base1 is never a throw candidate, so a lone runner heading to first always gives
            // false here.
            if (nRunnerCount == 1)
            {
                if (eMaybeThrowTarget == MBaseType.None)
                {
                    return false;
                }
                else
                {
                    // This relies on Base2 < Base3 < BaseH in enum order. For example, if a live
                    // runner stands at third while the runner to second is the only one moving,
                    // Base3 > Base2, so no throw to second is forced from this check.
                    if (eMaybeTougher > eMaybeThrowTarget)
                        return false;

                    target = eMaybeThrowTarget;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Checks Base1, then Base2 through BaseH in order. BestDefense ends as the last base where
        /// the defense beats its runner, and PrevBase as the last base that was only tight. When no
        /// base is beaten, an outfielder holding the ball throws to Relay, while an infielder takes
        /// the tight base if there is one.
        /// </summary>
        public DBaseDefenseTimeInfo SelectBestDefense_General()
        {
            BestDefense = MBaseType.None;

            // Repeated here because this method is also public and can be called directly.
            if (Instance.INFO_CONTAINER.outCount >= 3)
            {
                return null;
            }

            RunnerAI RunnerToH = AIFunc.GetBaseAheadRunner(MBaseType.BaseH);
            RunnerAI RunnerTo3 = AIFunc.GetBaseAheadRunner(MBaseType.Base3);
            RunnerAI RunnerTo2 = AIFunc.GetBaseAheadRunner(MBaseType.Base2);
            RunnerAI RunnerTo1 = AIFunc.GetBaseAheadRunner(MBaseType.Base1);


            MBaseType PrevBase = MBaseType.None;

            if (RunnerTo1 != null)
            {
                if (!RunnerTo1.isOut)
                {
                    if (!RunnerTo1.isScore)
                    {
                        if (!RunnerTo1.isBaseReach || RunnerTo1.runState == runDirection.OnBatterBox)
                        {
                            bool bSkip = false;
                            // A batter still in the box during a steal, hold or wild pitch is not
                            // running to first, so first base is left out.
                            if (RunnerTo1.runState == runDirection.OnBatterBox && Instance.INFO_CONTAINER.StealOrHoldOrWildPitch)
                            {
                                bSkip = true;
                            }

                            // First base is considered only when the player building the Base1
                            // entry is an infielder.
                            if(null == TimeExpectPerBase[(int)MBaseType.Base1].Player || !Utility.IsInFielder(TimeExpectPerBase[(int)MBaseType.Base1].Player.DefenseRole))
                            {
                                bSkip = true;
                            }
                            
                            if (!bSkip)
                            {
                                PrevBase = CheckBestDefenseBase(MBaseType.Base1, PrevBase, RunnerTo1.isForce);
                            }
                        }
                    }
                }
            }

            // The loop relies on Base2 through BaseH being consecutive in the enum. Each runner's
            // own force flag is passed through so the reach time matches his situation.
            for (MBaseType i = MBaseType.Base2; i <= MBaseType.BaseH; i++)
            {
                RunnerAI otherRunner = AIFunc.GetBaseAheadRunner(i);
                if (otherRunner != null && !otherRunner.isOut && !otherRunner.isScore)
                {
                    // Runners already on their base are skipped, so they cannot become a target.
                    if (!otherRunner.isBaseReach)
                        PrevBase = CheckBestDefenseBase(i, PrevBase, otherRunner.isForce);
                }
            }


            if (BestDefense == MBaseType.None)
            {
                // When an outfielder holds the ball and no base can be beaten, the relay is chosen
                // instead of leaving the result empty.
                if (!Utility.IsInFielder(dManager.BallHavePlayer))
                {
                    if (dManager.HIT_CATCH_MANAGER.IsToEndMotion)
                    {
                        //아웃됬지만 캐치중인경우
                        return null;
                    }
                    BestDefense = MBaseType.Relay;
                }
                else
                {
                    // An infielder with no beatable base falls back to the last tight base, if
                    // any; otherwise BestDefense stays None.
                    if (PrevBase != MBaseType.None)
                    {
                        BestDefense = PrevBase;
                    }
                }
            }

            if(!Utility.IsInFielder(dManager.BallHavePlayer))
            {
                if(BestDefense == MBaseType.Base1)
                {
                    BestDefense = MBaseType.Base1;
                }
            }

            return TimeExpectPerBase[(int)BestDefense];
        }

        /// <summary>
        /// Returns true when an unforced runner heading home or to third can be beaten even with
        /// 0.25 s added, yet is still more than 10 units from that base, and a trailing runner can
        /// also be beaten. For the home case the trailing runner is the one to first or to second;
        /// for the third case it is only the runner to first. A true result makes
        /// SelectBestDefense_Situation return null.
        /// </summary>
        private bool CheckWaitForFakeRunning(RunnerAI RunnerTo1, RunnerAI RunnerTo2, RunnerAI RunnerTo3, RunnerAI RunnerToH)
        {
            if (RunnerToH != null)
            {
                if (!RunnerToH.isOut)
                {
                    if (!RunnerToH.isScore)
                    {
                        if (!RunnerToH.isBaseReach)
                        {
                            if (!RunnerToH.isForce)
                            {
                                float ToRemain = AIFunc.GetRunnerRemainTime(MBaseType.BaseH);
                                // The extra 0.25 means the lead runner must be beaten by more than
                                // that before waiting is considered.
                                float ToExp = TimeExpectPerBase[(int)MBaseType.BaseH].GetReachTimeFromNow(dManager.CurTime, RunnerToH.isForce) + 0.25f;
                                // Distance is measured from the runner's footstep position to the
                                // base.
                                float dist = Vector3.Distance(RunnerToH.model.GetFootStepPos_YZero(), Utility.GetBasePos(MBaseType.BaseH));

                                if (ToExp < ToRemain)
                                {
                                    if (dist > 10)
                                    {
                                        if (RunnerTo1 != null)
                                        {
                                            if (!RunnerTo1.isOut)
                                            {
                                                if (!RunnerTo1.isScore)
                                                {
                                                    if (!RunnerTo1.isBaseReach)
                                                    {
                                                        float ToRemain_1 = AIFunc.GetRunnerRemainTime(MBaseType.Base1);
                                                        float ToExp_1 = TimeExpectPerBase[(int)MBaseType.Base1].GetReachTimeFromNow(dManager.CurTime, RunnerTo1.isForce);
                                                        if (ToExp_1 < ToRemain_1)
                                                        {
                                                            return true;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        if (RunnerTo2 != null)
                                        {
                                            if (!RunnerTo2.isOut)
                                            {
                                                if (!RunnerTo2.isScore)
                                                {
                                                    if (!RunnerTo2.isBaseReach)
                                                    {
                                                        float ToRemain_1 = AIFunc.GetRunnerRemainTime(MBaseType.Base2);
                                                        float ToExp_1 = TimeExpectPerBase[(int)MBaseType.Base2].GetReachTimeFromNow(dManager.CurTime, RunnerTo2.isForce);
                                                        if (ToExp_1 < ToRemain_1)
                                                        {
                                                            return true;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (RunnerTo3 != null)
            {
                if (!RunnerTo3.isOut)
                {
                    if (!RunnerTo3.isScore)
                    {
                        if (!RunnerTo3.isBaseReach)
                        {
                            if (!RunnerTo3.isForce)
                            {
                                float ToRemain = AIFunc.GetRunnerRemainTime(MBaseType.Base3);
                                float ToExp = TimeExpectPerBase[(int)MBaseType.Base3].GetReachTimeFromNow(dManager.CurTime, RunnerTo3.isForce) + 0.25f;
                                float dist = Vector3.Distance(RunnerTo3.model.GetFootStepPos_YZero(), Utility.GetBasePos(MBaseType.Base3));
                                if (ToExp < ToRemain)
                                {
                                    if (dist > 10)
                                    {
                                        if (RunnerTo1 != null)
                                        {
                                            if (!RunnerTo1.isOut)
                                            {
                                                if (!RunnerTo1.isScore)
                                                {
                                                    if (!RunnerTo1.isBaseReach)
                                                    {
                                                        float ToRemain_1 = AIFunc.GetRunnerRemainTime(MBaseType.Base1);
                                                        float ToExp_1 = TimeExpectPerBase[(int)MBaseType.Base1].GetReachTimeFromNow(dManager.CurTime, RunnerTo1.isForce);
                                                        if (ToExp_1 < ToRemain_1)
                                                        {
                                                            return true;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the absolute time the entry reaches its base, or float.MaxValue when the index
        /// is outside the array.
        /// </summary>
        public float GetExpectTime(int Base)
        {
            if (Base < 0 || Base >= this.TimeExpectPerBase.Length)
            {
                return float.MaxValue;
            }
            return this.TimeExpectPerBase[Base].GetReachTime(dManager.CurTime);
        }

        /// <summary>
        /// Returns the time from now until the entry reaches its base. While a fly-ball catch is
        /// set up but not finished, the time is measured from the hit-catch manager's Time instead
        /// of CurTime, and relay entries use their relay expect time.
        /// </summary>
        public float GetExpectTimeFromNow(int Base, bool bRunnerForce = false)
        {
            if (Base < 0 || Base >= this.TimeExpectPerBase.Length)
            {
                return float.MaxValue;
            }
            float ret = this.TimeExpectPerBase[Base].GetReachTimeFromNow(dManager.CurTime, bRunnerForce, true);
            if (dManager.HIT_CATCH_MANAGER.SetupDone && !dManager.HIT_CATCH_MANAGER.PlayDone && dManager.HIT_CATCH_MANAGER.GetCatchInfo().IsFly)
            {
                if (this.TimeExpectPerBase[Base].Type == DEFENSE_STATE_TYPE.ThrowToRelay)
                {
                    ret = this.TimeExpectPerBase[Base].GetRelayExpectTimeFromNow(dManager.HIT_CATCH_MANAGER.Time, bRunnerForce, true);
                }
                else
                {
                    ret = this.TimeExpectPerBase[Base].GetReachTimeFromNow(dManager.HIT_CATCH_MANAGER.Time, bRunnerForce, true);
                }
            }

            return ret;
        }

        /// <summary>
        /// Handles the case where the player being timed owns this base. A true result means the
        /// entry is final and the caller moves on. A ThrowCatch player becomes a ready Tag only for
        /// an on-base catch at a real base. A RunToBase player returns true with the entry left as
        /// the caller filled it. A player holding the ball either runs to the base or is ready to
        /// tag. Every other state returns false, so the caller falls through to the general toss,
        /// throw or run logic.
        /// </summary>
        private bool ExpectTime_BaseOwner(ref DBaseDefenseTimeInfo info, MBaseType baseType, float ActionStartTime)
        {
            bool bValid = false;
            switch (info.Player.State)
            {
                case DEFENSE_STATE_TYPE.ThrowCatch:
                    {
                        // The range test excludes None and Relay, so a catch for the relay slot
                        // never becomes a tag here.
                        if (dManager.THROW_CATCH_MANAGER.Base >= MBaseType.Base1 && dManager.THROW_CATCH_MANAGER.Base <= MBaseType.BaseH)
                        {
                            if(dManager.THROW_CATCH_MANAGER.Info.OnBaseCatch)
                            {
                                info.Base = baseType;
                                info.StartTime = ActionStartTime;
                                info.ActionStartTime = ActionStartTime;
                                info.SetReachTime(DDefine.Default_Tag_Ready_Time);
                                info.Type = DEFENSE_STATE_TYPE.Tag;
                                bValid = true;
                            }
                        }
                        
                    }
                    break;
                case DEFENSE_STATE_TYPE.RunToBase:
                    {
                        // Only the fields the caller set before this call are kept in the entry.
                        bValid = true;
                    }
                    break;
                default:
                    {
                        switch (info.Player.State)
                        {
                            case DEFENSE_STATE_TYPE.CatcherCatch:
                            case DEFENSE_STATE_TYPE.HaveBall:
                                {
                                    Vector3 BasePos = Utility.GetBasePos(baseType);
                                    if (info.tagNeed)
                                    {
                                        // A tag is needed but the player is farther than
                                        // Default_Tag_Dist from the base, so he must walk to it
                                        // first; RunForTag marks that the run is for a tag.
                                        if (Vector3.Distance(info.Player.FootStepPos, BasePos) > DDefine.Default_Tag_Dist)
                                        {
                                            info.Target = info.Player;
                                            info.Base = baseType;
                                            info.StartTime = ActionStartTime;
                                            info.ActionStartTime = ActionStartTime;
                                            info.SetReachTime(DFieldFormationFunction.Calc_WalkBaseCover(info.Player.FootStepPos, BasePos));
                                            info.RunForTag = true;
                                            info.Type = DEFENSE_STATE_TYPE.RunToBase;
                                            bValid = true;
                                        }
                                        else
                                        {
                                            info.Base = baseType;
                                            info.StartTime = ActionStartTime;
                                            info.ActionStartTime = ActionStartTime;
                                            info.SetReachTime(DDefine.Default_Tag_Ready_Time);
                                            info.Type = DEFENSE_STATE_TYPE.Tag;
                                            bValid = true;
                                        }
                                    }
                                    else
                                    {
                                        // With no tag needed, as when the runner is forced, the
                                        // player on the base is treated as ready after
                                        // Default_Tag_Ready_Time.
                                        info.Base = baseType;
                                        info.StartTime = ActionStartTime;
                                        info.ActionStartTime = ActionStartTime;
                                        info.SetReachTime(DDefine.Default_Tag_Ready_Time);
                                        info.Type = DEFENSE_STATE_TYPE.Tag;
                                        bValid = true;
                                    }
                                }
                                break;
                        }
                    }
                    break;
            }

            return bValid;
        }


        /// <summary>
        /// The toss flight time is interpolated from Toss_ThrowTime_Min to Toss_ThrowTime_Max as
        /// the distance goes from Min_Throw_Dist to Toss_Distance; Mathf.Lerp clamps the fraction
        /// to 0..1. For example, a distance halfway between the two gives the midpoint time.
        /// </summary>
        private void Setup_ExpectTime_Toss(ref DBaseDefenseTimeInfo info, float StartTime, float Dist, float BasePlayerTime)
        {
            float tossDist_exp = Mathf.Lerp(DDefine.Toss_ThrowTime_Min, DDefine.Toss_ThrowTime_Max, (Dist - DDefine.Min_Throw_Dist) / (DDefine.Toss_Distance - DDefine.Min_Throw_Dist));
            float tossMotion_exp = DDefine.Toss_Motion_Time;
            float tossExpTime = StartTime + tossMotion_exp + tossDist_exp;

            // If the toss lands later than the receiver can reach the base and finish the catch
            // motion, the toss time governs. Otherwise the receiver's arrival time governs and
            // ThrowTargetRunCatch is set. The reach time is stored relative to StartTime in both
            // branches.
            if (tossExpTime > BasePlayerTime + DDefine.Throw_Catch_Motion_Time)
            {
                info.StartTime = StartTime;
                info.ActionStartTime = StartTime + tossMotion_exp;
                info.SetReachTime(tossExpTime - StartTime);
                info.Type = DEFENSE_STATE_TYPE.Throw;
                info.Toss = true;
                info.CancelDelay = true;
            }
            else
            {
                info.StartTime = StartTime;
                info.ActionStartTime = StartTime + tossMotion_exp;
                info.SetReachTime(BasePlayerTime - info.StartTime);
                info.Type = DEFENSE_STATE_TYPE.Throw;
                info.Toss = true;
                info.CancelDelay = true;
                info.ThrowTargetRunCatch = true;
            }
        }

        /// <summary>
        /// Computes a throw's timing and returns false when DThrowFunc cannot compute a flight
        /// time. StartTime is the normal start and StartTime_RemoveDelay is the shortened start
        /// used when the catch delay is cancelled. The reach time is stored relative to StartTime,
        /// even when the throw starts earlier.
        /// </summary>
        private bool Setup_ExpectTime_Throw(ref DBaseDefenseTimeInfo info, Vector3 StartPos, Vector3 TargetPos, float StartTime, float StartTime_RemoveDelay, float BasePlayerTime)
        {
            float throwDist_exp = float.MaxValue;

            if (false == DThrowFunc.CalcThrowTime(info.Player, StartPos, TargetPos, (int)info.Base, out throwDist_exp))
            {
                return false;
            }

            float throwExpTime;
            float delayValue = StartTime_RemoveDelay + DDefine.Minimum_Catch_Delay;

            // During a running catch, a running throw that DThrowFunc allows cancels the catch
            // delay.
            if (info.PlayerOnRunningCatch)
            {
                if (DThrowFunc.RunningThrowPossible(info.Player, info.RunCatchMoveVector, StartPos, TargetPos))
                {
                    info.CancelDelay = true;
                }
            }


            float throwStartTime;
            // With the delay cancelled, the throw starts at StartTime_RemoveDelay +
            // Minimum_Catch_Delay, but never later than StartTime. For example, a start of 1.0
            // with a shortened start of 0.6 and a minimum delay of 0.2 begins the throw at 0.8.
            if (info.CancelDelay)
            {
                throwStartTime = delayValue;
                if (throwStartTime > StartTime)
                {
                    throwStartTime = StartTime;
                }
            }
            else
            {
                throwStartTime = StartTime;
            }

            float throwMotion_exp = DDefine.General_Throw_Time;
            throwExpTime = throwStartTime + throwMotion_exp + throwDist_exp;


            float throwDist = Vector3.Distance(StartPos, TargetPos);

            // Throws longer than Throw_Tough_Dist may bounce once. The chance, in percent, rises
            // from OneBound_Probability to OneBound_Max_Probability up to Throw_Tough_Max_Dist,
            // and is tested against an integer from 0 to 99.
            if (throwDist > DDefine.Throw_Tough_Dist)
            {
                float probability = Mathf.Lerp(DDefine.OneBound_Probability, DDefine.OneBound_Max_Probability, (throwDist - DDefine.Throw_Tough_Dist) / (DDefine.Throw_Tough_Max_Dist - DDefine.Throw_Tough_Dist));
                if (Random.Range(0, 100) < probability)
                {
                    info.ThrowBound = true;
                }
            }

            float finalExp = throwExpTime;
            // If the ball would arrive before the receiver reaches the base and finishes the catch
            // motion, the receiver's time is used instead. There is no point throwing early, so
            // the delay cancel and the earlier start are both undone.
            if (throwExpTime < BasePlayerTime + DDefine.Throw_Catch_Motion_Time)
            {
                throwStartTime = StartTime;
                info.CancelDelay = false;
                finalExp = BasePlayerTime;

                info.ThrowTargetRunCatch = true;
            }

            info.StartTime = throwStartTime;
            info.ActionStartTime = throwStartTime + throwMotion_exp;
            info.SetReachTime(finalExp - StartTime);
            info.Type = DEFENSE_STATE_TYPE.Throw;

            return true;
        }

        /// <summary>
        /// Routes an outfielder's throw through the relay fielder. It refuses infielders, a missing
        /// relay entry or relay target, and an entry already aimed at Relay. The entry copies the
        /// relay entry's timing and target. RelayExpectTime adds the relay player's throw from his
        /// footstep position to the base, General_Throw_Time and Throw_Catch_Delay. It is
        /// float.MaxValue when that throw cannot be computed, although the method still returns
        /// true.
        /// </summary>
        private bool Setup_ExpectTime_Throw_ToRelay(ref DBaseDefenseTimeInfo info, DBaseDefenseTimeInfo relayDefenseInfo, MBaseType tagetBase, Vector3 TargetPos)
        {
            if(Utility.IsInFielder(info.Player.DefenseRole))
            {
                return false;
            }

            if (relayDefenseInfo == null)
            {
                return false;
            }
            if (null == relayDefenseInfo.Target)
            {
                return false;
            }

            if(info.Base == MBaseType.Relay)
            {
                return false;
            }
            

            info.Base = MBaseType.Relay;
            info.Type = DEFENSE_STATE_TYPE.ThrowToRelay;

            info.StartTime = relayDefenseInfo.StartTime;
            info.ActionStartTime = relayDefenseInfo.ActionStartTime;
            info.TimeDiff = relayDefenseInfo.TimeDiff;
            info.Target = relayDefenseInfo.Target;

            info.SetReachTime(TimeExpectPerBase[(int)MBaseType.Relay].GetReachTime());

            float throwRelayMotion_exp = DDefine.General_Throw_Time;
            info.Target = TimeExpectPerBase[(int)MBaseType.Relay].Target;

            float throwDist_exp = 0f;
            if (false == DThrowFunc.CalcThrowTime(info.Target, info.Target.FootStepPos, TargetPos, (int)tagetBase, out throwDist_exp))
            {
                info.RelayExpectTime = float.MaxValue;
            }
            else
            {
                // For example, a start of 1.0, a reach time of 2.0, a flight of 0.8, a motion of
                // 0.3 and a delay of 0.2 give a relay arrival at 4.3.
                info.RelayExpectTime = info.StartTime + info.GetReachTime() + throwDist_exp + throwRelayMotion_exp + DDefine.Throw_Catch_Delay;
            }

            return true;
        }

        /// <summary>
        /// Times the player carrying the ball to the base himself. SelfRunTime is absolute, so
        /// subtracting StartTime stores a relative reach time. For example, a start of 0.5 and a
        /// run ending at 2.5 store 2.0.
        /// </summary>
        public void Setup_ExpectTime_RuntoBase(ref DBaseDefenseTimeInfo info, float SelfRunTime)
        {
            info.Target = info.Player;
            info.ActionStartTime = info.StartTime;
            info.SetReachTime(SelfRunTime - info.StartTime);
            info.Type = DEFENSE_STATE_TYPE.RunToBase;
        }

        public float StartTime;
        /// <summary>
        /// Indexed by (int)MBaseType, and holds the per-base entries that both selection methods
        /// and the relay routing read.
        /// </summary>
        public DBaseDefenseTimeInfo[] TimeExpectPerBase = new DBaseDefenseTimeInfo[7];

        /// <summary>
        /// Written by SelectBestDefense_General and by CheckBestDefenseBase; cleared at the start
        /// of each selection call.
        /// </summary>
        public MBaseType BestDefense;

        /// <summary>
        /// Rebuilds the table for player p. Each base is first re-initialised. A base without an
        /// owner is left that way. For a base with an owner, p is timed to tag, run, toss or throw
        /// there, or the throw is routed through the relay. A null p leaves the table untouched.
        /// </summary>
        public void ExpectTime_Simple(DPlayer p)
        {
            if (null == p)
                return;

            float firstStartTime = float.MaxValue;
            float secondStartTime = float.MaxValue;
            // firstStartTime is the normal start used for running and throwing. secondStartTime is
            // where a toss starts, and it is also the shortened start a cancelled catch delay can
            // use; SetupDouble can influence both.
            DTimeExpectFunc.CalcPlayerDefenseStartTime(p, dManager.CurTime, SetupDouble, out firstStartTime, out secondStartTime);
            Vector3 srcPos = DTimeExpectFunc.CalcPlayerDefenseStartPos(p);

            // The loop runs downward from Relay, so the relay entry is built before any base entry
            // that Setup_ExpectTime_Throw_ToRelay routes through it.
            for (int i = (int)MBaseType.Relay; i >= (int)MBaseType.Base1; --i)
            {
                DBaseDefenseTimeInfo defenseInfo = TimeExpectPerBase[i];
                MBaseType baseType = (MBaseType)i;
                if (null != defenseInfo)
                {
                    defenseInfo.Init();
                }

                DPlayer ownerPlayer = dManager.FIELD_FORMATION_MANAGER.GetBaseOwner(baseType);
                if (null == ownerPlayer)
                    continue;

                bool needTag = true;
                var runnerAi = AIFunc.GetBaseAheadRunner((MBaseType)i);
                // A tag is needed only for a live, unforced runner who has not yet reached the
                // base.
                if (runnerAi == null || runnerAi.isForce || runnerAi.isOut || runnerAi.isScore || runnerAi.isBaseReach)
                {
                    needTag = false;
                }

                defenseInfo.Player = p;
                // These flags describe p's current situation and are set on every entry, whichever
                // play is chosen below.
                defenseInfo.Hold = p.State == DEFENSE_STATE_TYPE.PitcherHold;
                defenseInfo.CatcherStealThrow = p.State == DEFENSE_STATE_TYPE.CatcherCatch;
                defenseInfo.PlayerOnRunningCatch = dManager.HIT_CATCH_MANAGER.IsOnRunningCatch();
                defenseInfo.RunCatchMoveVector = dManager.HIT_CATCH_MANAGER.GetMoveVector();
                defenseInfo.tagNeed = needTag;

                //플레이어가 수비하고 있는 포지션의 최대한 태그할수 잇는 베이스를 정해줌
                if (p == ownerPlayer)
                {
                    // If the owner case is not settled, p is the owner, and the check below sends
                    // him to run to the base.
                    if (ExpectTime_BaseOwner(ref defenseInfo, baseType, firstStartTime))
                        continue;
                }



                Vector3 dstPos = DTimeExpectFunc.GetDefenseTargetPos(ownerPlayer, baseType);
                defenseInfo.Player = p;
                defenseInfo.Base = baseType;
                defenseInfo.StartTime = firstStartTime;


                // selfRunTime is absolute, the start time plus p's run to the base; playerTime is
                // when the owner can cover the base.
                float selfRunTime = DFieldFormationFunction.Calc_SafeZoneSpeed(srcPos, dstPos, defenseInfo.Player) + firstStartTime;
                float playerTime = DTimeExpectFunc.GetBaseCoverTime(baseType, dManager.CurTime, ownerPlayer.FootStepPos, dstPos);
                bool isRuntoBase = false;

                float dirDist = Vector3.Distance(srcPos, dstPos);
                // p runs the ball himself when the base is closer than Min_Throw_Dist, when he
                // owns it, or when he gets there before the owner. Shorter distances under
                // Toss_Distance become a toss, and longer ones a throw. For example, with
                // selfRunTime 2.4 and playerTime 2.1 over a long distance, a throw is timed.
                if (dirDist < DDefine.Min_Throw_Dist || defenseInfo.Player == ownerPlayer || selfRunTime < playerTime)
                {
                    isRuntoBase = true;
                }
                else if (dirDist < DDefine.Toss_Distance)
                {
                    defenseInfo.Target = ownerPlayer;
                    Setup_ExpectTime_Toss(ref defenseInfo, secondStartTime, dirDist, playerTime);
                }
                else
                {
                    defenseInfo.Target = ownerPlayer;

                    // If no throw time can be computed, the relay is tried, and if that is refused
                    // too, p runs to the base.
                    if (!Setup_ExpectTime_Throw(ref defenseInfo, srcPos, dstPos, firstStartTime, secondStartTime, playerTime))
                    {
                        if(!Setup_ExpectTime_Throw_ToRelay(ref defenseInfo, TimeExpectPerBase[(int)MBaseType.Relay], defenseInfo.Base, dstPos))
                        {
                            isRuntoBase = true;
                        }
                    }
                }

                if (isRuntoBase)
                {
                    Setup_ExpectTime_RuntoBase(ref defenseInfo, selfRunTime);
                }
            }

            return;
        }


    }
}
