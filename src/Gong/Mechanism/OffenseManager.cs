/*
 * Tracks the batting side of a play in a four-slot table of RunnerAI objects indexed by
 * runnerIndex, batter first and then the base runners. Three parallel position tables record who
 * holds each base, who is furthest ahead toward each base, and who awaits a scoring judgement.
 * Game events (hit, catch, bunt, run, out, safe, rewind) enter through the On* methods, update
 * these tables and the runners, and pass rule checks to AIFunc. Base-running requests go through
 * the SetBaseRun overloads, which drop duplicate and backward requests before starting a plain run
 * or a broadcast turn. Initialize must run before any method that touches the tables, because they
 * are allocated there.
 */
using System;
using UnityEngine;

namespace Gong.Mechanism
{
    public class OffenseManager
    {
        #region Implementation

        /// <summary>
        /// Runner slots indexed by (int)runnerIndex. A null slot means no runner is on the field
        /// for that slot, and every lookup here treats null as "skip".
        /// </summary>
        private RunnerAI[] runnerAI;

        /// <summary>
        /// Positions reserved while a scoring judgement is pending, stored at the slot of the
        /// runner's own index. ePP_NONE marks a free slot.
        /// </summary>
        private E_PLAYER_POSITION[] JudgewaitScoreRunner;

        /// <summary>
        /// Which position holds each base, indexed by (int)MBaseType. SetRunner casts a runner slot
        /// index straight to MBaseType, so slot k registers base k.
        /// </summary>
        private E_PLAYER_POSITION[] onBaseRunner;

        /// <summary>
        /// For each base index, the position currently furthest ahead toward that base.
        /// SetAheadBaseRunner keeps each position in at most one entry.
        /// </summary>
        private E_PLAYER_POSITION[] aheadBaseRunner;

        public OffenseManager() { }

        public void Destroy() { }

        /// <summary>
        /// Each table is allocated only when it is still null, so a second call keeps the existing
        /// runners and arrays and only resets their contents.
        /// </summary>
        public void Initialize()
        {
            if (this.runnerAI == null)
                this.runnerAI = new RunnerAI[4];

            if (this.JudgewaitScoreRunner == null)
                this.JudgewaitScoreRunner = new E_PLAYER_POSITION[4];

            if (this.onBaseRunner == null)
                this.onBaseRunner = new E_PLAYER_POSITION[4];

            if (this.aheadBaseRunner == null)
                this.aheadBaseRunner = new E_PLAYER_POSITION[4];

            this.Reset();
        }

        public void OUpdate()
        {
        }

        /// <summary>
        /// With the default bTurnEnd = true the runners stay in their slots and are only reset.
        /// With false, every slot is also emptied, after the runners have been reset. The play
        /// flags and all three position tables are rebuilt on each call.
        /// </summary>
        public void Reset(bool bTurnEnd = true)
        {
            this.isCatch = false;
            this.isStealScene = false;
            this.isTagupScene = false;

            for (runnerIndex r = runnerIndex.Batter; r < runnerIndex.Total; ++r)
            {
                RunnerAI pRunner = this.GetRunner(r);

                if (null != pRunner)
                {
                    pRunner.SetRunnerState(runnerState.wait);

                    // This runs before the animator is reinitialized and bLeft is set again, so
                    // the actor's handedness parameter is applied after the animator reset.
                    Utility.ResetPosition(pRunner.GetActor());

                    if (pRunner.playerAnim != null)
                        pRunner.playerAnim.Initialize();

                    AniParamFunc.SetBool(pRunner.GetActor(), "bLeft", pRunner.isLeftHand);
                }

                // 스코어 관련하여 초기화에서 리셋해 주지 않으면 꼬일 수 있음
                this.onBaseRunner[(int)r] = pRunner != null ? pRunner.playerRole : E_PLAYER_POSITION.ePP_NONE;
                // onBaseRunner is filled from the runners' current roles in the first loop. For
                // bTurnEnd = false the slots are nulled only afterwards, so this table still holds
                // the roles the runners had when it was filled.
                this.aheadBaseRunner[(int)r] = E_PLAYER_POSITION.ePP_NONE;
                this.JudgewaitScoreRunner[(int)r] = E_PLAYER_POSITION.ePP_NONE;
            }

            if (false == bTurnEnd)
            {
                for (runnerIndex r = runnerIndex.Batter; r < runnerIndex.Total; ++r)
                {
                    runnerAI[(int)r] = null;
                }
            }

            // Force-play status is recomputed last, after the runner table has its final contents.
            AIFunc.RefreshForcePlayer();
        }

        /// <summary>
        /// Out count copied from INFO_CONTAINER when OnHitRunnerState runs. OnOut compares it with
        /// the live INFO_CONTAINER.outCount to tell the outs at contact from the outs at this
        /// moment.
        /// </summary>
        public int currOutCount { get; private set; }

        public bool isCatch { get; private set; }

        public bool isStealScene { get; private set; }

        public bool isTagupScene { get; private set; }

        public void SetStealScene(bool bScene)
        {
            this.isStealScene = bScene;
        }

        public void SetTagupScene(bool bScene)
        {
            this.isTagupScene = bScene;
        }

        public void SetIsCatch(bool bCatch)
        {
            this.isCatch = bCatch;
        }

        /// <summary>
        /// Returns the batter to the default batter spot for his handedness. It then moves each
        /// base runner back along his run, and finally replays the hit-state handling with the
        /// stored foul flag.
        /// </summary>
        public void OnRewind()
        {
            RunnerAI pBatter = this.GetRunner(runnerIndex.Batter);

            if (null != pBatter)
            {
                // 돌려번트 되돌리기
                pBatter.model.SetPosition(Utility.GetDefaultPosition(E_PLAYER_POSITION.ePP_BATTER, pBatter.isLeftHand));
            }

            // 주자들 rewind 하기 전 위치에 정지시키기위함.
            for (runnerIndex r = runnerIndex.Runner1B; r < runnerIndex.Total; ++r)
            {
                RunnerAI runner = this.GetRunner(r);

                if (null != runner)
                {
                    if (runner.isSteal)
                    {
                        // A stealing runner is put back to the point in his run that matches the
                        // hit. For example, hitTime 2.0, rewindStealDelay 0.5 and totalRunTime 1.0
                        // give SetTime(0.5).
                        float setTime = Instance.INFO_CONTAINER.hitTime
                            - runner.rewindStealDelay - runner.totalRunTime;

                        runner.SetTime(setTime);
                    }
                    else
                    {
                        // A runner who was not stealing restarts from the beginning of his run and
                        // goes back to waiting.
                        runner.SetTime(0.0f);
                        runner.SetRunnerState(runnerState.wait);
                    }
                }
            }

            AIFunc.SetBatterHitStep(batter_hitstep.swing, true);
            this.OnHitRunnerState(Instance.INFO_CONTAINER.isFoul);
        }

        /// <summary>
        /// Called on every hit, and again from OnRewind. It snapshots the out count that OnOut
        /// later uses as the outs at contact, and it ends any steal scene.
        /// </summary>
        public void OnHitRunnerState(bool bFoul)
        {
            AIFunc.RefreshForcePlayer();

            this.currOutCount = Instance.INFO_CONTAINER.outCount;
            this.isStealScene = false;

            AIFunc.OnHitRunnerState(bFoul);
        }

        public void OnCatchRunnerState(bool bSuccessCatch)
        {
            this.isCatch = bSuccessCatch;

            AIFunc.OnCatchRunnerState(bSuccessCatch);
        }

        /// <summary>
        /// Sets the animator bool named by atk_batter.bBunt on the batter's actor. Nothing happens
        /// if there is no batter or the batter has no motion.
        /// </summary>
        public void OnBunt(bool bBunt)
        {
            RunnerAI pBatter = this.GetRunner(runnerIndex.Batter);

            if (null != pBatter
                && null != pBatter.motion)
            {
                AniParamFunc.SetBool(pBatter.GetActor(), atk_batter.bBunt.ToString(), bBunt);
            }
        }

        public void OnHit()
        {
            PlayerAnimation.AnimEvent.OnEvent(AnimatorEvent.Type.Hit);

            // When a bunt was readied, the batter's hit step goes back to swing with the false
            // flag. OnRewind passes true for the same step.
            if (Instance.INFO_CONTAINER.isBuntReady)
            {
                AIFunc.SetBatterHitStep(batter_hitstep.swing, false);
            }
        }

        /// <summary>
        /// An out batter plays the first-base-out run-end motion and does not run. Otherwise he is
        /// sent to first base through SetBaseRun.
        /// </summary>
        public void OnRun()
        {
            RunnerAI pBatter = this.GetRunner(runnerIndex.Batter);

            if (null != pBatter)
            {
                PlayerAnimation.AnimEvent.OnEvent(AnimatorEvent.Type.RunToFirstBase);

                //타자 주루처리
                if (pBatter.isOut)
                {
                    pBatter.motion.SetRunEndMotion(runner_reach.base1_out, true);
                }
                else
                {
                    this.SetBaseRun(runnerIndex.Batter, MBaseType.Base1);
                }
            }
        }

        //! 주자 아웃 처리
        public void OnOut(RunnerAI runner)
        {
            if (null == runner)
                return;

            if (runner.isOut)
            {
                // Only logs; the runner is still set out again and the checks below still run.
                Debug.LogError("주자가 이미 아웃처리가 되어있어서 잘못된 동작을 할 수도 있다.");
            }
            runner.SetOut(true);

            //아웃수가 2개 일 경우
            if (Instance.INFO_CONTAINER.outCount == 2
                && runner.isForce == true)
            {
                AIFunc.Verify_NotScore_OnRunnerOut(runner.playerRole, runner.isForce);
            }

            //일반 주자 아웃 처리
            if (runner.isForce == false)
            {
                AIFunc.Verify_CompleteRunner();
            }
            else
            {
                bool scoreok = true;
                bool retrunok = true;

                // currOutCount holds the outs at contact, so case 2 means this force out is the
                // third. For 0 or 1 outs, having any runner at the role one below in enum order
                // turns off the completion checks. A live count of 2 in a double play then blocks
                // the return. For any other currOutCount both flags stay true.
                switch (this.currOutCount)
                {
                    case 2:
                        {
                            retrunok = false;
                        }
                        break;
                    case 1:
                    case 0:
                        {
                            RunnerAI prevRunner
                                = this.GetRunner(runner.playerRole - 1);

                            if (null != prevRunner)
                            {
                                scoreok = false;
                            }

                            if (Instance.INFO_CONTAINER.outCount == 2 && AIFunc.IsDoublePlay() == true)
                            {
                                retrunok = false;
                            }
                        }
                        break;
                }

                //다중 처리로 리턴 판단 및 낮은 베이스 판단 검증을 동시에 하지 않는다.
                if (true == scoreok)
                {
                    //주루자 Out.
                    if (retrunok == true)
                    {
                        AIFunc.Verify_CompleteRunner();
                    }
                    else
                    {
                        // This clears every reserved entry, not only this runner's.
                        this.ResetJudgewaitScoreRunner();
                    }
                }
            }

            //타자 주자 처리
            if (runner.playerRole == E_PLAYER_POSITION.ePP_BATTER && runner.currentBase == MBaseType.None)
            {
                // A batter put out by strikeout or bunt out, or by a caught foul fly, gets no
                // running motion here.
                switch (Instance.INFO_CONTAINER.hitResult)
                {
                    case HitResult.StrikeOut:
                    case HitResult.BuntOut:
                        return;

                    case HitResult.FlyOut:
                        {
                            if (Instance.INFO_CONTAINER.isFoul == true)
                                return;
                        }
                        break;
                }

                // Distance from the batter to first base. It is compared with the table constant
                // so that a batter already close to first keeps running unless he has reached the
                // base.
                float outRunDist = runner.CalcDistance_Runner2Base(MBaseType.Base1);

                // The batter is frozen and plays the first-base-out reach motion when he is not
                // closer than Base1OutForceMotionDist, or when he has already reached the base.
                if (false == (outRunDist < RunnerMotionConstTBL.GetData(RunnerMotionConstType.Base1OutForceMotionDist))
                    || runner.isBaseReach == true)
                {
                    runner.isUpdateState = false;
                    runner.SetStopMove();
                    runner.motion.SetReachMotion(runner_reach.base1_out,/* bSync =*/true,/* bActiveMgr =*/false);
                }
            }
        }

        /// <summary>
        /// Clears only the runner's out flag. No tables or AIFunc checks are touched.
        /// </summary>
        public void OnSafe(RunnerAI runner)
        {
            if (null == runner)
                return;

            runner.SetOut(false);
        }

        /// <summary>
        /// Stores the runner in the slot for his role and registers him on the matching base. A
        /// role that converts to a negative index is ignored. The assignment inside the condition
        /// always yields a non-null value here, because runner was checked first.
        /// </summary>
        public void SetRunner(RunnerAI runner)
        {
            if (runner != null)
            {
                runnerIndex index = AIFunc.ConvertPositionToRunnerIndex(runner.playerRole);

                if (0 <= index
                    && null != (this.runnerAI[(int)index] = runner))
                {
                    this.SetOnBaseRunner((MBaseType)index, runner.playerRole, false);
                    AIFunc.RefreshForcePlayer();
                }
            }
        }

        /// <summary>
        /// Any index outside Batter..Runner3B returns null instead of indexing the array, so error
        /// and sentinel indexes are safe to pass.
        /// </summary>
        public RunnerAI GetRunner(runnerIndex index)
        {
            return index >= runnerIndex.Batter && index <= runnerIndex.Runner3B ? this.runnerAI[(int)index] : null;
        }

        public RunnerAI GetRunner(E_PLAYER_POSITION position)
        {
            return this.GetRunner(AIFunc.ConvertPositionToRunnerIndex(position));
        }

        /// <summary>
        /// Removes the three base runners; the batter's slot is kept.
        /// </summary>
        public void ClearRunner()
        {
            DestroyRunner(E_PLAYER_POSITION.ePP_RUNNER_1B);
            DestroyRunner(E_PLAYER_POSITION.ePP_RUNNER_2B);
            DestroyRunner(E_PLAYER_POSITION.ePP_RUNNER_3B);
        }

        /// <summary>
        /// Hides the runner's object before dropping the reference. Positions that convert to
        /// IndexError, or empty slots, are ignored.
        /// </summary>
        public void DestroyRunner(E_PLAYER_POSITION position)
        {
            runnerIndex pIndex = AIFunc.ConvertPositionToRunnerIndex(position);

            if (pIndex != runnerIndex.IndexError && null != this.runnerAI[(int)pIndex])
            {
                this.runnerAI[(int)pIndex].SetActive(false);
                this.runnerAI[(int)pIndex] = null;
            }

        }

        /// <summary>
        /// Moves the runner at src to the dst slot and renames his role and GameObject to dst.
        /// Whatever was in the dst slot is overwritten, and only the dst entry of onBaseRunner is
        /// written. Equal src and dst is a no-op.
        /// </summary>
        public void RefreshRunnerRole(E_PLAYER_POSITION src, E_PLAYER_POSITION dst, bool isOut = false)
        {
            if (src == dst)
                return;

            var srcIndex = AIFunc.ConvertPositionToRunnerIndex(src);
            var dstIndex = AIFunc.ConvertPositionToRunnerIndex(dst);

            // A Destroy destination removes the source runner instead of moving him: DestroyRunner
            // deactivates him before his slot is nulled.
            if (dstIndex == runnerIndex.Destroy)
            {
                this.DestroyRunner(src);
                this.runnerAI[(int)srcIndex] = null;

                return;
            }

            this.runnerAI[(int)dstIndex] = this.runnerAI[(int)srcIndex];
            this.runnerAI[(int)srcIndex] = null;

            RunnerAI pRunner = this.runnerAI[(int)dstIndex];

            if (null != pRunner)
            {
                pRunner.playerRole = dst;

                if (null != pRunner.model)
                {
                    pRunner.model.gameObject.name = dst.ToString();
                }
                this.onBaseRunner[(int)dstIndex] = dst;
            }
        }

        /// <summary>
        /// Looks up the runner for the position and forwards to the RunnerAI overload, which
        /// ignores a missing runner.
        /// </summary>
        public void SetBaseRun(
            E_PLAYER_POSITION position
            , MBaseType targetBase
            , runner_reach motion = runner_reach.none)
        {
            this.SetBaseRun(AIFunc.ConvertPositionToRunnerIndex(position), targetBase, motion);
        }

        public void SetBaseRun(runnerIndex index, MBaseType targetBase, runner_reach motion = runner_reach.none)
        {
            this.SetBaseRun(this.GetRunner(index), targetBase, motion);
        }

        /// <summary>
        /// Filters the request, then either starts a plain run, or marks the runner as ahead toward
        /// the base and broadcasts a turn. For example, SetReturnBase sends a runner to his own
        /// startBase, which passes the backward check because the bases are equal.
        /// </summary>
        public void SetBaseRun(RunnerAI runner, MBaseType targetBase, runner_reach motion = runner_reach.none)
        {
            if (null != runner)
            {
                //좌표 계산 전에 아래 코드 수행.
                {
                    //같은 루에 두번 발송이 되어도 처리 하지않는다.
                    if (runner.targetBase == targetBase
                        && runner.currState != runnerState.halfway)
                        return;

                    //뒤로 돌아가는 패킷이 들어와도 캔슬한다.
                    if (runner.startBase > targetBase)
                        return;

                    bool isAhead; bool isTurn;

                    // AIFunc decides whether the run is allowed and reports whether it makes the
                    // runner the lead toward the base and whether it counts as a forward turn.
                    if (!AIFunc.IsAdvancedRun(runner, targetBase, out isAhead, out isTurn))
                        return;

                    // A runner already returning from halfway is never treated as turning forward,
                    // whatever AIFunc reported.
                    if (runner.currState == runnerState.halfway_return)
                        isTurn = false;

                    runner.SetAdvanceRun(isTurn);
                    runner.SetTargetBase(targetBase);

                    //바로 이루로 출발하는 애가 있으면 넘김.
                    if (isAhead == false)
                    {
                        runner.SetRunnerState(runnerState.run);

                        if (motion != runner_reach.none)
                        {
                            runner.motion.SetReachMotion(motion, /*bSync =*/false, /*bActiveMgr =*/false);
                        }
                    }
                    //노 마진으로 달려갈 제이가 있을 경우 넘김.
                    else
                    {
                        // The ahead table is updated before the change-to-base message is sent and
                        // before the turn state starts.
                        this.SetAheadBaseRunner(runner.playerRole, targetBase, false);
                        this.SetChangeToBase(runner.playerRole, isTurn, targetBase, MBaseType.None);
                        runner.SetRunnerState(runnerState.turn);
                    }
                }
            }
        }

        /// <summary>
        /// Network variant: there is no same-target or backward guard beyond AIFunc.IsAdvancedRun.
        /// Direction is recomputed from the runner's current base, so a target past the current
        /// base counts as forward and anything else as backward.
        /// </summary>
        public void SetBaseRun_Network(E_PLAYER_POSITION eType, MBaseType targetBase)
        {
            RunnerAI pRunner = this.GetRunner(eType);

            if (null != pRunner)
            {
                bool isAhead = false;
                bool isTurn = true;

                //같은 루에 두번 발송이 되어도 처리 하지않는다.
                if (!AIFunc.IsAdvancedRun(pRunner, targetBase, out isAhead, out isTurn))
                    return;

                isTurn = pRunner.currentBase < targetBase;
                pRunner.SetAdvanceRun(isTurn);
                pRunner.SetTargetBase(targetBase);

                if (isAhead)
                {
                    this.SetAheadBaseRunner(eType, pRunner.targetBase, false);
                    this.SetChangeToBase(pRunner.playerRole, isTurn, pRunner.targetBase, MBaseType.None);
                    pRunner.SetRunnerState(runnerState.turn);
                }
                else
                {
                    pRunner.SetRunnerState(runnerState.run);
                }
            }
        }

        /// <summary>
        /// Maps the target base and direction to a runDirection and sends it with the actor's
        /// current position. BaseH and any unmapped base give RunToH even when isFoward is false.
        /// No message is sent if the actor, its model or its aiRunner is missing.
        /// </summary>
        public void SetChangeToBase(
            E_PLAYER_POSITION position
            , bool isFoward
            , MBaseType targetBase
            , MBaseType pathStartBase = MBaseType.None)
        {
            runDirection eBaseTurn = runDirection.None;

            switch (targetBase)
            {
                case MBaseType.Base1:
                    eBaseTurn = isFoward ? runDirection.RunTo1B : runDirection.Base2_To_Base1;
                    break;
                case MBaseType.Base2:
                    eBaseTurn = isFoward ? runDirection.RunTo2B : runDirection.Base3_To_Base2;
                    break;
                case MBaseType.Base3:
                    eBaseTurn = isFoward ? runDirection.RunTo3B : runDirection.BaseH_To_Base3;
                    break;
                default:
                    eBaseTurn = runDirection.RunToH;
                    break;
            }

            Actor pActor = Instance.GetActor(position);

            if (null != pActor
                && null != pActor.model
                && null != pActor.aiRunner)
            {
                Instance.CALLBACK_MANAGER.OnSend_N_MATCH_ATTACKER_CHANGE_TOBASE(
                    position,
                    pActor.model.GetPosition(),
                    eBaseTurn,
                    pathStartBase);
            }
        }

        /// <summary>
        /// Every runner is flagged to return, but only those in the state that
        /// AIFunc.IsStealStopState accepts (tag-up check on) switch to returnbase at once.
        /// </summary>
        public void SetReturnRunner(RunnerAI runner, bool isTagup = false)
        {
            if (null != runner)
            {
                runner.SetMustReturn(true);

                if (AIFunc.IsStealStopState(runner, true))
                {
                    runner.SetRunnerState(runnerState.returnbase);
                }
            }
        }

        /// <summary>
        /// Applies the single-runner overload to the three base slots; the batter is not included.
        /// </summary>
        public void SetReturnRunner(bool isTagup = false)
        {
            for (runnerIndex r = runnerIndex.Runner1B; r < runnerIndex.Total; ++r)
            {
                this.SetReturnRunner(this.GetRunner(r), isTagup);
            }
        }

        /// <summary>
        /// Sends a runner back to his starting base unless the out count is 2 or
        /// AIFunc.IsStealStopState accepts him with the tag-up check. A halfway runner only
        /// switches to halfway_return; any other runner is re-run to startBase through SetBaseRun.
        /// </summary>
        public void SetReturnBase(RunnerAI runner)
        {
            if (null == runner)
                return;

            //3개도 복귀 처리안함,
            if (Instance.INFO_CONTAINER.outCount == 2)
                return;

            if (true == AIFunc.IsStealStopState(runner, /*tagupChk =*/true))
                return;


            if (runner.currState == runnerState.halfway)
            {
                runner.SetRunnerState(runnerState.halfway_return);
            }
            else
            {
                SetBaseRun(runner, runner.startBase, runner_reach.none);
            }
        }

        /// <summary>
        /// Recursive. If the runner one role below is also heading to targetBase, the runner one
        /// further below is first handled against targetBase - 1, and then the first one is sent
        /// back to his current base. For example, a call with Base3 whose runner one role below
        /// targets Base3 first checks the next lower role against Base2. Recursion stops at an
        /// empty slot, a different target, a first-base run or a force runner.
        /// </summary>
        public bool ForceBackRun_PrevRunner(E_PLAYER_POSITION position, MBaseType targetBase)
        {
            RunnerAI pRunner = this.GetRunner(position);
            RunnerAI prevRunner = this.GetRunner(position - 1);

            if (null == pRunner || null == prevRunner)
                return false;

            if (prevRunner.targetBase == targetBase)
            {
                // 도루 못했으면 돌아갈필요가 없다
                if (prevRunner.runState == runDirection.RunTo1B || prevRunner.targetBase == MBaseType.Base1)
                {
                    return false;
                }

                //강제 주자 였을 경우
                if (true == prevRunner.isForce)
                    return false;

                this.ForceBackRun_PrevRunner(position - 1, targetBase - 1);
                this.SetBaseRun(prevRunner, prevRunner.currentBase);
                return true;
            }

            return false;
        }

        //! 주루 판정중인 주자 포지션 예약
        public void SetJudgewaitScoreRunner(E_PLAYER_POSITION addPosition)
        {
            if (E_PLAYER_POSITION.ePP_NONE == addPosition)
                return;

            // A position already reserved in any slot is not added again; only a role with a
            // non-negative index is stored, at its own slot.
            if (Array.IndexOf(this.JudgewaitScoreRunner, addPosition) == -1)
            {
                runnerIndex index = AIFunc.ConvertPositionToRunnerIndex(addPosition);

                if (0 <= index)
                {
                    this.JudgewaitScoreRunner[(int)index] = addPosition;
                }
            }
        }

        //! 주루 판정중인 주자 포지션 예약 초기화
        public void ResetJudgewaitScoreRunner(int index = -1)
        {
            // The default -1 clears every reservation; any other value clears that one slot.
            if (index == -1)
            {
                for (int i = 0; i < this.JudgewaitScoreRunner.Length; ++i)
                {
                    this.JudgewaitScoreRunner[i] = E_PLAYER_POSITION.ePP_NONE;
                }
            }
            else
            {
                this.JudgewaitScoreRunner[index] = E_PLAYER_POSITION.ePP_NONE;
            }
        }

        /// <summary>
        /// With isReg, the position is moved to targetBase only when that base is empty: its
        /// previous entry is overwritten and the new one is set. An occupied base leaves the table
        /// unchanged. With isReg false, the position is removed from whichever base it holds.
        /// isIgnore skips everything.
        /// </summary>
        public void SetOnBaseRunner(MBaseType targetBase, E_PLAYER_POSITION position, bool isIgnore, bool isReg = true)
        {
            if (true == isIgnore)
                return;


            int findPosition_i = Array.IndexOf(this.onBaseRunner, position);

            if (isReg == true)
            {
                if ((int)targetBase < 0 || (int)targetBase >= this.onBaseRunner.Length)
                    return;

                if (E_PLAYER_POSITION.ePP_NONE == this.onBaseRunner[(int)targetBase])
                {
                    if (findPosition_i != -1)
                    {
                        this.onBaseRunner[findPosition_i] = 0;
                    }
                    this.onBaseRunner[(int)targetBase] = position;
                }
            }
            //베이스 점유 자리에서 해제
            else if (findPosition_i != -1)
            {
                this.onBaseRunner[findPosition_i] = E_PLAYER_POSITION.ePP_NONE;
            }
        }

        public void SetAheadBaseRunner(E_PLAYER_POSITION position, MBaseType targetBase = MBaseType.Base1, bool isInit = false)
        {
            // First removes the position from every base, so a runner is never listed as ahead
            // toward two bases at once.
            for (int i = 0; i < this.aheadBaseRunner.Length; ++i)
            {
                if (this.aheadBaseRunner[i] == position)
                {
                    this.aheadBaseRunner[i] = E_PLAYER_POSITION.ePP_NONE;
                }
            }

            // isInit makes this a pure removal: no new entry and no defense event.
            if (true == isInit)
                return;

            {
                //1, 2, 3 루에 대해 누가 가장 앞에 있는지 갱신
                if (targetBase >= MBaseType.Base1 && (int)targetBase < this.aheadBaseRunner.Length)
                {
                    // A target outside Base1..table end is stored at index 0. The defense event
                    // below still reports the original targetBase.
                    this.aheadBaseRunner[(int)targetBase] = position;
                }
                else
                {
                    this.aheadBaseRunner[0] = position;
                }

                Instance.EVENT_MANAGER.OnEvent_Defense(DEFENSE_EVENT_TYPE.RunnerRun, (int)targetBase);
            }
        }

        /// <summary>
        /// ePP_NONE applies the flag to every present runner; any other position limits it to the
        /// runner with that role.
        /// </summary>
        public void SetEnableRun(bool isEnable, E_PLAYER_POSITION position = E_PLAYER_POSITION.ePP_NONE)
        {
            for (runnerIndex i = runnerIndex.Batter; i < runnerIndex.Total; ++i)
            {
                RunnerAI pRunner = this.GetRunner(i);

                if (null != pRunner)
                {
                    if (E_PLAYER_POSITION.ePP_NONE != position
                        && position != pRunner.playerRole)
                    {
                        continue;
                    }
                    pRunner.SetEnableRun(isEnable);
                }
            }
        }

        /// <summary>
        /// The runner with the given role is stopped and all other present runners are allowed to
        /// run. That runner also gets targetBase as his target when his stealDelay is 0.
        /// </summary>
        public void SetEnableRun_Throw(E_PLAYER_POSITION playerRole, MBaseType targetBase)
        {
            runnerIndex catchedrunner = AIFunc.ConvertPositionToRunnerIndex(playerRole);

            for (int findex = 0; findex < this.runnerAI.Length; ++findex)
            {
                if (null != this.runnerAI[findex]) // 보이는 래너에게만 한정
                {
                    if ((int)catchedrunner == findex)
                    {
                        //0초 도루일때 , 오류체크 확인
                        if (this.runnerAI[findex].stealDelay == 0)
                            this.runnerAI[findex].SetTargetBase(targetBase);

                        this.runnerAI[findex].SetEnableRun(false);

                    }
                    else
                    {
                        this.runnerAI[findex].SetEnableRun(true);
                    }
                }
            }
        }

        public void SetRunnerCatchHold(bool bActive, runnerIndex index)
        {
            // runnerIndex.Total is used as "all base runners" (the batter excluded); any other
            // index affects only that slot.
            if (index == runnerIndex.Total)
            {
                for (runnerIndex r = runnerIndex.Runner1B; r <= runnerIndex.Runner3B; ++r)
                {
                    RunnerAI pRunner = this.GetRunner(r);

                    if (null != pRunner)
                    {
                        pRunner.SetCatchHold(bActive);
                    }
                }
            }
            else
            {
                RunnerAI pRunner = this.GetRunner(index);

                if (null != pRunner)
                {
                    pRunner.SetCatchHold(bActive);
                }
            }
        }

        /// <summary>
        /// Reads the slot directly, with no range check on index.
        /// </summary>
        public E_PLAYER_POSITION GetJudgewaitScoreRunner(int index)
        {
            return this.JudgewaitScoreRunner[index];
        }

        /// <summary>
        /// Only the upper bound is checked; a base past the table end yields ePP_NONE.
        /// </summary>
        public E_PLAYER_POSITION GetOnBaseRunner(MBaseType targetBase)
        {
            return ((int)targetBase < this.onBaseRunner.Length) ?
                this.onBaseRunner[(int)targetBase] : E_PLAYER_POSITION.ePP_NONE;
        }

        /// <summary>
        /// Returns the base index where the position is listed as ahead, or -1 when it is not
        /// listed.
        /// </summary>
        public int GetRunnerAheadToBase(E_PLAYER_POSITION position)
        {
            for (int i = 0; i < this.aheadBaseRunner.Length; ++i)
            {
                if (this.aheadBaseRunner[i] == position)
                {
                    return i;
                }
            }

            return -1;
        }

        public E_PLAYER_POSITION GetRunnerAheadToBase(int targetBase)
        {
            return GetRunnerAheadToBase((MBaseType)targetBase);
        }

        /// <summary>
        /// For first base with no listed lead during a hit, the batter is returned when he is not
        /// out and in the batter's box, or when he is running to first. Because &amp;&amp; binds
        /// tighter than ||, a batter whose runState is RunTo1B is returned even when out. A base
        /// past the table end returns entry 0.
        /// </summary>
        public E_PLAYER_POSITION GetRunnerAheadToBase(MBaseType targetBase)
        {
            if ((int)targetBase < this.aheadBaseRunner.Length)
            {
                // 타자의 Aheadbase는 Swing 되는 순간 완성되는데 이 시점이 주자 Runner/out 이벤트가 호출되는 시점보다 먼저 이기 때문에
                // 타자의 경기 중 현재상태를 확인 하여 해당 상태일때는 다음루로 루를 진행하도록 타자의 ahead base를 반환하도록함.
                if ((targetBase == MBaseType.Base1)
                    && (E_PLAYER_POSITION.ePP_NONE == this.aheadBaseRunner[(int)targetBase])
                    && Instance.INFO_CONTAINER.isHit)
                {
                    RunnerAI pBatter = this.GetRunner(runnerIndex.Batter);

                    if (null != pBatter
                        && (false == pBatter.isOut
                        && runDirection.OnBatterBox == pBatter.runState
                        || runDirection.RunTo1B == pBatter.runState))
                    {
                        return E_PLAYER_POSITION.ePP_BATTER;
                    }
                }

                return this.aheadBaseRunner[(int)targetBase];
            }

            return aheadBaseRunner[0];
        }

        /// <summary>
        /// Same lookup as GetRunnerAheadToBase(MBaseType) but returns the RunnerAI. A base past the
        /// table end gives null here, not entry 0.
        /// </summary>
        public RunnerAI GetRunnerAIAheadToBase(MBaseType targetBase)
        {
            if ((int)targetBase < this.aheadBaseRunner.Length)
            {
                // 타자의 Aheadbase는 Swing 되는 순간 완성되는데 이 시점이 주자 Runner/out 이벤트가 호출되는 시점보다 먼저 이기 때문에
                // 타자의 경기 중 현재상태를 확인 하여 해당 상태일때는 다음루로 루를 진행하도록 타자의 ahead base를 반환하도록함.
                if ((targetBase == MBaseType.Base1)
                    && (E_PLAYER_POSITION.ePP_NONE == this.aheadBaseRunner[(int)targetBase])
                    && Instance.INFO_CONTAINER.isHit)
                {
                    RunnerAI pBatter = this.GetRunner(runnerIndex.Batter);

                    if (null != pBatter
                        && (false == pBatter.isOut
                        && runDirection.OnBatterBox == pBatter.runState
                        || runDirection.RunTo1B == pBatter.runState))
                    {
                        return pBatter;
                    }
                }

                return this.GetRunner(aheadBaseRunner[(int)targetBase]);
            }

            return null;
        }

        public RunnerAI GetRunnerByCurrentTargetBase(int currBase, bool isJudge = false)
        {
            return this.GetRunnerByCurrentTargetBase((MBaseType)currBase, isJudge);
        }

        /// <summary>
        /// For BaseH, scans from the third-base slot down to the batter for a runner who is not out
        /// and is on or heading to home. Scored runners are skipped unless isJudge is set. If none
        /// matches, a stealing third-base runner is returned. For other bases, runState numbers are
        /// matched against currBase, currBase + 4 and currBase + 8; for example, currBase 2 matches
        /// 2, 6 or 10. The first match in batter-first order wins.
        /// </summary>
        public RunnerAI GetRunnerByCurrentTargetBase(MBaseType currBase, bool isJudge = false)
        {
            int pCurrentBaseName = ((int)currBase) - 1;

            switch (currBase)
            {
                case MBaseType.BaseH:
                {
                    for (runnerIndex r = runnerIndex.Runner3B; r >= runnerIndex.Batter; --r)
                    {
                        RunnerAI pRunner = this.GetRunner(r);

                        if (null != pRunner
                            && false == pRunner.isOut)
                        {
                            // 홈에 들어왔어도, 스코어는 순서를 타지 않으므로 예외처리
                            if (isJudge || (!isJudge && !pRunner.isScore))
                            {
                                if (pRunner.runState == runDirection.OnBaseH || pRunner.runState == runDirection.RunToH)
                                    return pRunner;
                            }
                        }
                    }

                    RunnerAI pRunnerStealing_3B = this.GetRunner(runnerIndex.Runner3B);

                    // This fallback does not check isOut.
                    if (null != pRunnerStealing_3B
                        && pRunnerStealing_3B.isSteal == true)
                    {
                        return pRunnerStealing_3B;
                    }
                }
                break;
                default:
                {
                    for (runnerIndex r = runnerIndex.Batter; r < runnerIndex.Total; ++r)
                    {
                        RunnerAI pRunner = this.GetRunner(r);

                        if (null != pRunner)
                        {
                            int targetBaseRunner = (int)pRunner.runState;
                            if (targetBaseRunner == 1 + pCurrentBaseName
                                || targetBaseRunner == 5 + pCurrentBaseName
                                || targetBaseRunner == 9 + pCurrentBaseName)
                            {
                                return pRunner;
                            }
                        }
                    }
                }
                break;
            }

            return null;
        }

        //! 주루 판정전에 사용해야함 -> 블로킹
        public RunnerAI GetNextBasePlayer(MBaseType nextBase)
        {
            for (runnerIndex r = runnerIndex.Batter; r <= runnerIndex.Runner3B; ++r)
            {
                RunnerAI pRunner = this.GetRunner(r);

                if (null != pRunner && nextBase == pRunner.reserveBase)
                {
                    return pRunner;
                }
            }

            return null;
        }

        public bool IsAIControl()
        {
            return (Instance.INFO_CONTAINER.OffenseControlType == MControlType.AI);
        }

        public bool IsPlayerControl()
        {
            return (Instance.INFO_CONTAINER.OffenseControlType == MControlType.Player);
        }

        /// <summary>
        /// True when offense is controlled by either AI or Player; any other control type gives
        /// false.
        /// </summary>
        public bool IsMyClientControl()
        {
            return (this.IsAIControl() || this.IsPlayerControl());
        }
        #endregion
    }

    /// <summary>
    /// Pairs a RunnerAI with the global info container. mInfo reads Instance.INFO_CONTAINER on
    /// every access rather than storing it.
    /// </summary>
    public class runner_ref
    {
        public runner_ref(RunnerAI ru)
        {
            runner = ru;
        }

        public Gong.Mechanism.InfoContainer mInfo
        {
            get { return Gong.Mechanism.Instance.INFO_CONTAINER; }
        }

        public RunnerAI runner { get; set; }
    }
}
