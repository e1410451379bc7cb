/*
 * Runs one batter or base runner as a state machine. SetRunnerState calls the old state's exit
 * handler, stores the new state and calls its enter handler. Update calls the current state's
 * update handler, then advances a private timer while it is active. Enter handlers install one of
 * three move objects that share that timer. Update handlers step the move and, when it ends,
 * either chain an accelerated lead-in to a further leg or enter reach. Base progress is kept in
 * currentBase, targetBase and reserveBase. Initialize, given an actor that has a model, must run
 * before Reset or any state change.
 */
using System;
using UnityEngine;

namespace Gong.Mechanism
{
    /// <summary>
    /// Reads the runner's identity (model, animation, hand, team, role) from the Actor given to
    /// Initialize. Most getters fall back to null, false or ePP_NONE when no actor is set.
    /// GetAttrib and SetRunnerState, however, use the actor without a null check.
    /// </summary>
    public class RunnerAI
    {
        /// <summary>
        /// Set only by Initialize. Stays null until then, which is the case every null-guarded
        /// getter below handles.
        /// </summary>
        private Actor actor;

        /// <summary>
        /// One clock shared by all three move objects, since Initialize hands each of them this
        /// same instance. Setting its Time or Active flag here affects whichever move is current.
        /// Update advances it only while Active.
        /// </summary>
        private CustomTimer timer;

        /// <summary>
        /// Created once in Initialize with this runner as its owner. SetRunnerState does nothing
        /// while it is null.
        /// </summary>
        public RunnerAIMotion motion;

        public RunnerAIRunPath runPath;

        /// <summary>
        /// The move object in use: linear_move, curve_move or accel_move. It is null before the
        /// first move, and SetMove briefly clears it while looking up a curve path.
        /// </summary>
        public RunnerAIMove runnerMove;
        /// <summary>
        /// Each of these three is created on the first Initialize call that finds a model, and is
        /// reused by later calls because of the null checks there.
        /// </summary>
        private RunnerAIMove_Linear linear_move;
        private RunnerAIMove_Curve curve_move;
        private RunnerAIMove_Accel accel_move;

        public PlayerObject model
        {
            get
            {
                return ((!(actor == null)) ? actor.model : null);
            }
        }

        public PlayerAnimation playerAnim
        {
            get
            {
                return ((!(actor == null)) ? actor.playerAnim : null);
            }
        }

        private Animator animator
        {
            get
            {
                return ((!(playerAnim == null)) ? playerAnim.animator : null);
            }
        }

        public bool isLeftHand
        {
            get
            {
                return actor != null && actor.isLeftHand;
            }
        }

        public bool isHomeTeam
        {
            get
            {
                return actor != null && actor.isHomeTeam;
            }
        }

        /// <summary>
        /// Without an actor the getter reports ePP_NONE and the setter does nothing. With an actor,
        /// setting goes through actor.SetPlayerPosition, not a stored field.
        /// </summary>
        public E_PLAYER_POSITION playerRole
        {
            get
            {
                if (actor != null)
                {
                    return actor.playerRole;
                }

                return E_PLAYER_POSITION.ePP_NONE;
            }
            set
            {
                if (actor != null)
                {
                    actor.SetPlayerPosition(value);
                }
            }
        }

        // each state
        public runnerState currState { get; private set; }

        // positions (MBaseType)
        public MBaseType startBase           // to return
        {
            // Subtracts 10 from the role's integer value, so the result is valid only for roles
            // whose number lies exactly 10 above the matching MBaseType. Reset, OnEnterHold and
            // OnEnterMovestop all send the runner back to this base.
            get { return (MBaseType)((int)playerRole - 10); }
        }

        public MBaseType currentBase { get; private set; }   // on base

        public MBaseType targetBase { get; private set; }    // destination

        /// <summary>
        /// When OnEnterReach finds this beyond targetBase, the runner runs on to it instead of
        /// stopping. The reach-motion checks in the run and reach code play only while reserveBase
        /// &lt;= targetBase.
        /// </summary>
        public MBaseType reserveBase { get; private set; }   // next targetBase

        /// <summary>
        /// Moves from an OnBase value to the matching RunTo or Return_RunTo value in the run,
        /// halfway and turn enter handlers, and back to an OnBase value when returning.
        /// </summary>
        public runDirection runState { get; private set; }

        // for force out
        public bool isForce { get; private set; }            // runner not safe

        /// <summary>
        /// Written only by SetOut and Reset. CheckVaildBaseReach refuses base reach while it is
        /// true, and OnEnterReach skips the arrival event.
        /// </summary>
        public bool isOut { get; private set; }

        /// <summary>
        /// True while standing on a base. Run, halfway and turn clear it; reach, return and tag-up
        /// set it.
        /// </summary>
        public bool isBaseReach { get; private set; }

        public bool isScore { get; private set; }

        /// <summary>
        /// Passed into SetOnBaseRunner when a base is taken or freed. SetOut(true) clears it. While
        /// it is set, OnEnterReach keeps isForce when the runner runs on.
        /// </summary>
        public bool isJudgeResultWait { get; private set; }  // at playhasresult

        public bool isMustReturn { get; private set; }

        public bool isAdvance { get; private set; }

        public bool isSteal { get; private set; }

        public bool isEnableRun { get; private set; }

        /// <summary>
        /// Set true on every state change, just before the enter handler runs. OnUpdateRun uses it
        /// as a once-per-run gate for the AI advance check, and OnEnterHold may clear it straight
        /// away.
        /// </summary>
        public bool isUpdateState { get; set; }

        /// <summary>
        /// Timer seconds that OnUpdateSteal waits before sending the runner to the next base. A
        /// local of the same name in CheckDelayedSteal hides this property there.
        /// </summary>
        public float stealDelay { get; private set; }

        /// <summary>
        /// Holds the stealDelay value copied by RecordRewindStealDelay. Reset zeroes it.
        /// </summary>
        public float rewindStealDelay { get; private set; }

        /// <summary>
        /// Distance from the start base toward the next base, set by SetLeadPosition. OnEnterHold
        /// compares it with the sliding-return distance to decide whether the runner needs to move
        /// back at all.
        /// </summary>
        public float leadEndPosition { get; private set; }

        public bool isCatchHold { get; private set; }

        /// <summary>
        /// accelEnd marks the current move as the accelerated lead-in, which OnUpdateRun follows
        /// with OnAccelMoveEnd. reach means the end of the move is arrival at the target.
        /// </summary>
        public MoveEndType moveEndType { get; private set; }

        /// <summary>
        /// The kind of leg that follows an accelerated lead-in: linear or curve, chosen in SetMove.
        /// Every other kind of move sets it to total.
        /// </summary>
        public runnerMoveType nextRunType { get; private set; }

        /// <summary>
        /// Each run segment that ends in the run state adds its reach time here. For example, a 1.2
        /// s accel lead-in followed by a 2.5 s leg sums to 3.7. Reset zeroes it.
        /// </summary>
        public float totalRunTime { get; private set; }

        public float moveRemainTime
        {
            // Passes -1 as the time when there is no timer. runnerMove must already be set,
            // because it is read without a null check.
            get { return runnerMove.GetRemainTime(timer == null ? -1f : timer.Time); }
        }

        public bool isAI
        {
            // Reads the offense manager, so every runner reports the same value.
            get { return Instance.OFFENSE_MANAGER.IsAIControl(); }
        }

        public bool isBaseCatchOutState
        {
            // True when the runner is forced or must return to a base.
            get { return isForce || isMustReturn; }
        }

        public bool curvedMove
        {
            get { return runnerMove != null && runnerMove.curveMove; }
        }

        public RunnerAI() { }

        /// <summary>
        /// Creates the timer first, so it exists even when the actor has no model. Everything else
        /// is created only when a model exists.
        /// </summary>
        public void Initialize(Actor _actor)
        {
            actor = _actor;

            if (timer == null)
            {
                timer = new CustomTimer();
            }

            // Without a model this returns before the moves, motion and path data exist. Reset and
            // later state handlers dereference them and would fail.
            if (this.model == null)
            {
                return;
            }

            if (linear_move == null)
            {
                // Each move gets the model's SetPosition as its delegate, so stepping a move
                // writes the runner's position through the model.
                linear_move = new RunnerAIMove_Linear(model.gameObject, timer, new RunnerAIMove.SetPositionDelegate(model.SetPosition));
            }

            if (curve_move == null)
            {
                curve_move = new RunnerAIMove_Curve(model.gameObject, timer, new RunnerAIMove.SetPositionDelegate(model.SetPosition));
            }

            if (accel_move == null)
            {
                accel_move = new RunnerAIMove_Accel(model.gameObject, timer, new RunnerAIMove.SetPositionDelegate(model.SetPosition));
            }

            if (motion == null)
            {
                motion = new RunnerAIMotion(this);
            }

            if (runPath == null)
            {
                runPath = new RunnerAIRunPath();
            }

            // Unlike the creations above, this runs on every call, so the path data picks up the
            // actor's current curved-move ratio and running speed.
            runPath.Initialize(GetAttrib(ActorAttributeType.R_AddRatio_CurvedMove), RunnerMotionConstTBL.GetData(RunnerMotionConstType.defaultLinearPathBlend), AIFunc.CalcRunnerSpeed(this));
        }

        /// <summary>
        /// Puts the runner back at rest on his start base with default flags. Entering the wait
        /// state calls it.
        /// </summary>
        public void Reset()
        {
            // All three base fields are set to the value startBase computes, so the runner has no
            // pending destination.
            targetBase = reserveBase = currentBase = (MBaseType)((int)playerRole - 10);
            motion.Reset();

            // For the batter and any other role, none of these cases match, so runState keeps its
            // previous value.
            switch (playerRole)
            {
                case E_PLAYER_POSITION.ePP_RUNNER_1B:
                    SetRunDirection(runDirection.OnBase1B);
                    break;
                case E_PLAYER_POSITION.ePP_RUNNER_2B:
                    SetRunDirection(runDirection.OnBase2B);
                    break;
                case E_PLAYER_POSITION.ePP_RUNNER_3B:
                    SetRunDirection(runDirection.OnBase3B);
                    break;
            }

            isBaseReach = true;
            isOut = false;
            isAdvance = true;
            isSteal = false;
            isScore = false;
            isJudgeResultWait = false;
            isMustReturn = false;
            isEnableRun = true;
            isUpdateState = true;
            moveEndType = MoveEndType.reach;
            nextRunType = runnerMoveType.total;
            stealDelay = 0f;
            rewindStealDelay = 0f;
            // Stops any current move and turns the timer off, but only if a move object already
            // exists. moveEndType returns to reach either way.
            SetStopMove();
            totalRunTime = 0f;
        }

        // update per frame
        public void Update()
        {
            // The state handler runs before the timer advances, so handlers see time only up to
            // the previous frame.
            OnUpdateState();

            if (timer.Active)
            {
                // The timer runs only while some enter handler or SetMove has turned it on. Exit
                // handlers and SetStopMove turn it off.
                timer.Time += Time.deltaTime;
            }
        }

        public void SetActive(bool active)
        {
            if (actor != null)
            {
                actor.SetActive(active);
            }
        }

        public Actor GetActor()
        {
            return actor;
        }

        /// <summary>
        /// Uses actor with no null check, so calling this before Initialize throws.
        /// </summary>
        public float GetAttrib(ActorAttributeType type)
        {
            return actor.actorAttrib.GetAttrib(type);
        }

        public void SetForce(bool bForce)
        {
            isForce = bForce;
            Log_RunnerAI(string.Format("SetForce : {0} / {1}", playerRole, isForce));
        }

        public void SetScore(bool bScore)
        {
            isScore = bScore;
            Log_RunnerAI(string.Format("SetScore : {0} / {1}", playerRole, isScore));
        }

        public void SetJudgeResultWait(bool bJudgeResultWait)
        {
            isJudgeResultWait = bJudgeResultWait;
            Log_RunnerAI(string.Format("SetJudgeResultWait : {0} / {1}", playerRole, isJudgeResultWait));
        }

        public void SetMustReturn(bool bMustReturn)
        {
            isMustReturn = bMustReturn;
            Log_RunnerAI(string.Format("SetMustReturn : {0} / {1}", playerRole, isMustReturn));
        }

        public void SetBaseReach(bool bBaseReach)
        {
            isBaseReach = bBaseReach;
            Log_RunnerAI(string.Format("SetBaseReach : {0} / {1}", playerRole, isBaseReach));
        }

        public void SetEnableRun(bool bEnableRun)
        {
            isEnableRun = bEnableRun;
            Log_RunnerAI(string.Format("SetEnableRun : {0} / {1}", playerRole, isEnableRun));
        }

        public void SetStealDelay(float delay)
        {
            stealDelay = delay;
            Log_RunnerAI(string.Format("SetStealDelay : {0} / {1}", playerRole, stealDelay));
        }

        public void SetCatchHold(bool bActive)
        {
            isCatchHold = bActive;
            Log_RunnerAI(string.Format("SetCatchHold : {0} / {1}", playerRole, isCatchHold));
        }

        public void Log_RunnerAI(string log)
        {
        }

        /// <summary>
        /// Does nothing without a timer. OnAccelMoveEnd uses it to start the next leg from the time
        /// carried over from the last one.
        /// </summary>
        public void SetTime(float fTime)
        {
            if (timer != null)
            {
                timer.Time = fTime;
            }
        }

        /// <summary>
        /// The timer is turned off only when a move exists. With no move, Active keeps its value
        /// and only moveEndType is reset.
        /// </summary>
        public void SetStopMove()
        {
            if (runnerMove != null)
            {
                runnerMove.StopMove();
                
                timer.Active = false;
            }

            moveEndType = MoveEndType.reach;
        }
        
        // prev to base ( achieve forecast )
        public void SetMove(Vector3 startPos, Vector3 endPos, runnerMoveType moveType = runnerMoveType.total, bool isLookat = true)
        {
            // Picks a move from moveType. Accel uses accel_move, and CheckMoveType decides the leg
            // after it. linear uses a straight Infield leg, and curve uses an OutField path. Any
            // other value, the default total, lets CheckMoveType choose linear or curve.
            runPathType runType;
            bool isLinearMove;
            bool isAccelMove;

            switch (moveType)
            {
                case runnerMoveType.Accel:
                    {
                        isAccelMove = true;
                        CheckMoveType(out runType, out isLinearMove);
                        break;
                    }
                case runnerMoveType.linear:
                    {
                        isLinearMove = true;
                        isAccelMove = false;
                        runType = runPathType.Infield;
                        break;
                    }
                case runnerMoveType.curve:
                    {
                        isLinearMove = false;
                        isAccelMove = false;
                        runType = runPathType.OutField;
                        break;
                    }
                default:
                    {
                        // default move direct
                        CheckMoveType(out runType, out isLinearMove);
                        isAccelMove = false;
                        break;
                    }
            }

            // The speed is given to runPath before any curve path is fetched, and the same value
            // sets the linear reach time below.
            float runSpeed = AIFunc.CalcRunnerSpeed(this);
            runPath.SetRunSpeed(runSpeed);

            if (isAccelMove)
            {
                // The leg after acceleration is linear when CheckMoveType chose linear or the
                // runner is returning. Otherwise it is a curve, which also tells SetAccelMove that
                // a curve follows.
                nextRunType = (isLinearMove || !isAdvance) ? runnerMoveType.linear : runnerMoveType.curve;
                // True only for the batter while advancing.
                bool isBatter = playerRole == E_PLAYER_POSITION.ePP_BATTER && isAdvance;
                // AccelRunData is filled with the start speed, the top speed from CalcRunnerSpeed,
                // and the distance over which the runner accelerates.
                AccelRunData accelRunData = new AccelRunData(AIFunc.GetAccelFirstSpeed(this), AIFunc.CalcRunnerSpeed(this), AIFunc.GetAccelMoveDist(this));
                SetAccelMove(startPos, endPos, accelRunData, !isLinearMove, isBatter);
            }
            else if (isLinearMove)
            {
                // The reach time comes from the two points and runSpeed through
                // Utility.CalcDistance_ReachTime. The force flag is always true here.
                SetLinearMove(startPos, endPos, Utility.CalcDistance_ReachTime(startPos, endPos, runSpeed), true, isLookat);
            }
            else
            {
                // The curve path is looked up by start base and current base. If there is no path
                // data, runnerMove is cleared, so the linear fallback below takes the move.
                curve_move.SetForecastPath(runPath.GetPathList(runType, (int)startBase));
                RunPathData pathData = runPath.GetPath(runType, (int)startBase, (int)currentBase);
                runnerMove = null;
                if (pathData != null)
                {
                    curve_move.SetPath(pathData);
                    moveEndType = MoveEndType.reach;
                    nextRunType = runnerMoveType.total;
                    runnerMove = curve_move;
                    // Unlike the other moves, only this branch marks the move as curved.
                    // CheckMoveType reads that mark to keep a runner on a curved path.
                    runnerMove.curveMove = true;
                }
            }

            // The linear fallback applies when no move object is set: a curve with no path data.
            if (runnerMove == null)
            {
                SetLinearMove(startPos, endPos, Utility.CalcDistance_ReachTime(startPos, endPos, runSpeed), true, isLookat);
            }

            // Turned on in every branch, including the linear fallback. SetMove does not itself
            // reset the timer's time.
            timer.Active = true;
        }

        /// <summary>
        /// Hands the whole accelerated path to accel_move, then decides whether reaching its end is
        /// arrival or only the end of the lead-in.
        /// </summary>
        public void SetAccelMove(Vector3 _start, Vector3 _end, AccelRunData _accelRunData, bool _nextIsCurve = false, bool _isBatter = false)
        {
            accel_move.SetPath(_start, _end, _accelRunData, _nextIsCurve, _isBatter);

            // 자기 위치가 지정된 가속도를 활용할 수 없는 depth의 경우 선형 이동으로 변경
            if (Vector3.Distance(_start, _end) < _accelRunData.AccelDistance)
            {
                // Example: points 5 apart with an AccelDistance of 8 give reach, so this move
                // alone finishes the trip. At 10 apart they give accelEnd, and OnUpdateRun then
                // calls OnAccelMoveEnd.
                moveEndType = MoveEndType.reach;
            }
            else
            {
                moveEndType = MoveEndType.accelEnd;
            }

            runnerMove = accel_move;

            // Marked not curved even when _nextIsCurve is true, since the curve only starts with
            // the leg OnAccelMoveEnd installs.
            runnerMove.curveMove = false;
        }

        /// <summary>
        /// The isForce parameter hides the runner's isForce property. It only reaches
        /// linear_move.SetPath and never changes the runner's force state.
        /// </summary>
        public void SetLinearMove(Vector3 startPos, Vector3 endPos, float reachTime, bool isForce = true, bool isLookat = true)
        {
            linear_move.SetPath(startPos, endPos, reachTime, isForce, isLookat);
            moveEndType = MoveEndType.reach;
            // A plain linear leg has nothing to chain, so the next run type resets to total and
            // arrival means reach.
            nextRunType = runnerMoveType.total;
            runnerMove = linear_move;
            runnerMove.curveMove = false;
        }

        public void SetCurrentBase(MBaseType eBase)
        {
            currentBase = eBase;
        }

        // next base target
        public void SetTargetBase(MBaseType eBase, bool bForce = false)
        {
            // A forced call overwrites targetBase and reserveBase unconditionally.
            if (bForce)
            {
                targetBase = eBase;
                SetNextBase(eBase);
            }
            else
            {
                // While the target still lies ahead of currentBase, the runner is mid-run.
                // Advancing then only queues eBase in reserveBase, leaving targetBase alone, while
                // returning replaces the target outright.
                if (currentBase < targetBase)
                {
                    // running
                    if (isAdvance == true)
                    {
                        // next next base..
                        SetNextBase(eBase);
                    }
                    else
                    {
                        // prev target prev base
                        targetBase = eBase;
                        SetNextBase(targetBase);
                    }
                }
                else
                {
                    // On a base, or heading back, the target is clamped below at startBase. For
                    // example, a runner whose startBase is Base2 asked to target Base1 gets Base2,
                    // by MBaseType order. reserveBase is set to the same value.
                    targetBase = (eBase >= startBase) ? eBase : startBase;
                    SetNextBase(targetBase);
                }
            }
        }

        // next next base target
        public void SetNextBase(MBaseType eBase)
        {
            reserveBase = eBase;
        }

        public void SetRunnerState(runnerState newState, bool isForceState = false)
        {
            // Actors that are neither batter nor runner never change state. The same state is
            // re-entered only when isForceState is true.
            if (!actor.isBatter && !actor.isRunner)
            {
                return;
            }

            if (currState == newState && !isForceState)
            {
                return;
            }

            if (motion == null)
            {
                return;
            }

            // Exit runs while currState still holds the old state and enter runs after the swap.
            // An enter handler may itself call SetRunnerState, as OnEnterReach does, which nests a
            // second exit and enter.
            OnExitState();

            currState = newState;
            // Set before the enter handler, so a handler such as OnEnterHold can clear it again on
            // entry.
            isUpdateState = true;

            OnEnterState();
        }

        public void SetOut(bool _isOut)
        {
            isOut = _isOut;
            // Mirrors the flag into the animator bool named by atk_common.bOut.
            AniParamFunc.SetBool(actor, atk_common.bOut.ToString(), isOut);

            if (isOut == true)
            {
                // An out ends any wait for a judgement, so the runner is no longer treated as
                // pending when the base table is updated.
                isJudgeResultWait = false;
            }

            // Tells AIFunc that this role's out state changed, so forced runners are recomputed.
            AIFunc.RefreshForcePlayer_InPlay(playerRole, isOut);
        }

        // start base offset
        public void SetLeadPosition(float position)
        {
            // Places the model on the line from startBase toward the next base, position units
            // from startBase. For example, 3 puts him 3 units toward the next base. The value is
            // kept for OnEnterHold.
            leadEndPosition = position;
            Vector3 startPos = Utility.GetBasePos(startBase);
            Vector3 endPos = Utility.GetBasePos(startBase + 1);

            Vector3 direction = Vector3.Normalize(endPos - startPos);
            Vector3 endpos = startPos + ((direction) * leadEndPosition);
            model.SetPosition(endpos);

            // The path data's start is moved to the lead point, with startBase given as both base
            // indices.
            runPath.SetStartPos(endpos, (int)startBase, (int)startBase);

            // Raises the animator's bLead bool. OnEnterRun lowers it.
            AniParamFunc.SetBool(actor, atk_runner.bLead.ToString(), true);
        }

        public void SetAdvanceRun(bool foward)
        {
            isAdvance = foward;
        }

        public void SetRunDirection(runDirection newState)
        {
            runState = newState;
        }

        public void SetBaseWait()
        {
            // Forces the run-wait animation state directly, whatever the animator was playing.
            playerAnim.ForcePlayAnimation("ATTACKER.RUNNER.RUN_ACTION.RUN_WAIT", 0);
        }

        /// <summary>
        /// Chooses the path type and whether the leg is straight. A target of home, or a runner
        /// returning, always runs straight on the infield. Otherwise the current hit's catch type
        /// decides.
        /// </summary>
        public void CheckMoveType(out runPathType type, out bool isLinearMove)
        {
            type = runPathType.total;
            isLinearMove = false;

            // GO 베이스
            if (targetBase == MBaseType.BaseH || isAdvance == false)
            {
                type = runPathType.Infield;
                isLinearMove = true;
                return;
            }

            // Catch types without a case leave type total and isLinearMove false, so SetMove takes
            // its curve branch and looks up a total path.
            switch (Instance.INFO_CONTAINER.hitBallCatchType)
            {
                case HITBALL_CATCH_TYPE.None:
                case HITBALL_CATCH_TYPE.EasyInfieldFly:
                case HITBALL_CATCH_TYPE.HardInfieldFly:
                case HITBALL_CATCH_TYPE.InfieldLineDrive:
                case HITBALL_CATCH_TYPE.EasyOutfieldFly_Short:
                case HITBALL_CATCH_TYPE.EasyOutfieldFly_Long:
                case HITBALL_CATCH_TYPE.EasyInfieldGround:
                case HITBALL_CATCH_TYPE.HardInfieldGround:
                    isLinearMove = true;
                    type = runPathType.Infield;
                    break;

                case HITBALL_CATCH_TYPE.WildPitch:
                    isLinearMove = true;
                    type = runPathType.Infield;
                    break;

                case HITBALL_CATCH_TYPE.InfieldGroundHit:
                    isLinearMove = true;
                    type = runPathType.Infield2OutField;
                    break;

                case HITBALL_CATCH_TYPE.HardOutfieldFly:
                case HITBALL_CATCH_TYPE.OutfieldHit_Short:
                case HITBALL_CATCH_TYPE.OutfieldHit_Long:
                    {
                        // 다음 타겟base에 공이 들어갈때까지의 시간
                        float durationTime = AIFunc.CalcExpectedDefenseTime(targetBase < MBaseType.BaseH ? targetBase + 1 : targetBase);
                        // 다음 타겟base까지 가는데 걸리는 시간
                        float runTime = AIFunc.CalcExpectedRunTime(this,
                                                                        model.GetPosition(),
                                                                        Utility.GetBasePos(targetBase),
                                                                        false,
                                                                        false);
                        // 다음 타겟 base에서 그 다음 base까지 가는데 걸리는 시간
                        float runTime2 = runTime + AIFunc.CalcExpectedRunTime(this,
                                                                                Utility.GetBasePos(targetBase),
                                                                                Utility.GetBasePos(targetBase + 1),
                                                                                false,
                                                                                false);

                        // A runner already on a curved path stays on an OutField curve, whatever
                        // the timing says.
                        if (runnerMove != null && runnerMove.curveMove == true)
                        {
                            isLinearMove = false;
                            type = runPathType.OutField;
                        }
                        else
                        {
                            // benefitTime is the midpoint between arriving at the target and
                            // arriving at the base after it. Example: runTime 4 and runTime2 8
                            // give 6. A defense time of 5 beats that, so the leg is a straight
                            // Infield one. A defense time of 7 gives an OutField curve.
                            float benefitTime = runTime + ((runTime2 - runTime) / 2f);

                            if (durationTime < benefitTime)
                            {
                                isLinearMove = true;
                                type = runPathType.Infield;
                            }
                            else
                            {
                                isLinearMove = false;
                                type = runPathType.OutField;
                            }
                        }
                    }
                    break;

                case HITBALL_CATCH_TYPE.HomeRun:
                    isLinearMove = false;
                    type = runPathType.OutField;
                    break;

                default:
                    break;
            }
        }
        
        /// <summary>
        /// Decides whether arrival counts as taking the base. OnEnterReach stops before updating
        /// bases when this is false.
        /// </summary>
        public bool CheckVaildBaseReach()
        {
            switch (Instance.INFO_CONTAINER.hitResult)
            {
                case HitResult.Balls:
                    // A forced runner on a Balls result gets the ball_dead run event and does not
                    // take the base. A runner who is not forced falls through to the checks below.
                    if (isForce == true)
                    {
                        motion.SetRunEventAction(runner_event.ball_dead);
                        return false;
                    }
                    break;

                case HitResult.HitByPitch:
                case HitResult.GroundDouble:
                    return false;
            }

            // 인필드 플라이
            if (Instance.INFO_CONTAINER.IsInfieldFly)
            {
                return false;
            }

            if (isOut)
            {
                return false;
            }

            return true;
        }

        public void CheckDelayedSteal()
        {
            // Only a runner advancing during a steal scene is re-flagged. When the target is the
            // base right after startBase, he becomes a stealer and loses force. Any other target
            // leaves isSteal as it was.
            bool isForceSteal = isSteal;

            // This local hides the stealDelay property. It only marks the case where the target is
            // not the next base, so the steal flags are left unchanged.
            bool stealDelay = false;
            
            if(isAdvance && Instance.OFFENSE_MANAGER.isStealScene)
            {
                int prevBase = (int)targetBase - 1;
                isForceSteal = (int)targetBase == (int)startBase + 1;
                RunnerAI runnerPrev = Instance.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_1B + prevBase);

                if(isForceSteal == true)
                {
                    isSteal = true;
                }
                else
                {
                    stealDelay = true;
                }

                if (!stealDelay)
                {
                    isForce = false;
                    isSteal = true;
                }
            }

            // Any stealer, whether newly flagged or already flagged, has his base change reported
            // to the offense manager with MBaseType.None as the last argument.
            if (isSteal == true)
            {
                Instance.OFFENSE_MANAGER.SetChangeToBase(playerRole, isAdvance, targetBase, MBaseType.None);
            }
        }

        /// <summary>
        /// True only when the offense is AI-controlled and no tag-up scene is running. OnUpdateRun
        /// checks it before extending a run.
        /// </summary>
        public bool IsEnableAIRunCheck()
        {
            // => AI Control
            if(isAI == true && Instance.OFFENSE_MANAGER.isTagupScene == false)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Either of two checks cancels running on past the reached base. One is that AI is usable
        /// and its on-reach check says not to run. The other is that the runner the offense manager
        /// finds ahead of reserveBase exists and is returning. The second check runs whatever the
        /// first found.
        /// </summary>
        public bool IsOverrunCancel()
        {
            bool result = false;
            
            if(AIFunc.IsEnableUseAI(false, false) == true)
            {
                if(AIFunc.IsEnableRunAI(EnableRunCheck.on_reach_base, this, false, false) == false)
                {
                    result = true;
                }
            }
            
            RunnerAI runnerAI = Instance.OFFENSE_MANAGER.GetRunner(Instance.OFFENSE_MANAGER.GetRunnerAheadToBase(reserveBase));
            if(runnerAI != null && runnerAI.isAdvance == false)
            {
                result = true;
            }

            return result;
        }

        public void OnAccelMoveEnd()
        {
            // The time past this leg's reach time carries into the next leg. Example: a reach time
            // of 1.2 s and a timer at 1.25 s start the new leg at 0.05 s, so the frame's overshoot
            // is not lost.
            Vector3 curr_pos = runnerMove.GetEndPos();
            float currTime = timer.Time - runnerMove.GetReachTime();
            
            float accelEndBlend = AIFunc.GetAccelMoveDist(this);
            // The path data is shifted by the acceleration distance from the lead-in's end point.
            // The last argument says whether a curve follows.
            runPath.ApplyAccelDist(curr_pos, accelEndBlend, (int)startBase, (int)startBase, nextRunType == runnerMoveType.curve);

            // The next leg runs to the target's run position (GetBaseRunPos), using the type
            // SetMove stored when the lead-in was chosen.
            SetMove(curr_pos, Utility.GetBaseRunPos(targetBase), nextRunType);
            // Comes after SetMove, so the new leg starts from the carried-over time.
            SetTime(currTime);

            // 1 frame 보정
            runnerMove.Update();

            // Calls SetReachMotion_Distance(true) to refresh the reach-motion distance for the new
            // leg.
            motion.SetReachMotion_Distance(true);
        }

        public void OnMoveEndReach()
        {
            // The reach motion plays only once and only when the runner stops here, not when
            // reserveBase lies beyond the target.
            if (!motion.onEndMotion && reserveBase <= targetBase)
            {
                motion.PlayReachMotion();
            }

            SetRunnerState(runnerState.reach);
        }

        public float CalcDistance_Runner2Base(MBaseType _target)
        {
            // Returns 0 when there is no model, the same as standing on the base.
            return model == null ? 0f : Vector3.Distance(model.GetPosition(), Utility.GetBasePos(_target));
        }

        public void RecordRewindStealDelay()
        {
            rewindStealDelay = stealDelay;
        }
        
        public void OnEnterState()
        {
            // Each dispatcher maps a state to its own handler. A state without a case gets no
            // handler.
            switch (currState)
            {
                case runnerState.wait: OnEnterWait(); break;
                case runnerState.lead: OnEnterLead(); break;
                case runnerState.steal: OnEnterSteal(); break;
                case runnerState.returnbase: OnEnterReturnbase(); break;
                case runnerState.hold: OnEnterHold(); break;
                case runnerState.stealcancel_return: OnEnterstealcancel_return(); break;
                case runnerState.run: OnEnterRun(); break;
                case runnerState.tagup: OnEnterTagup(); break;
                case runnerState.halfway: OnEnterHalfway(); break;
                case runnerState.halfway_return: OnEnterHalfway_Return(); break;
                case runnerState.reach: OnEnterReach(); break;
                case runnerState.turn: OnEnterTurn(); break;
                case runnerState.movestop: OnEnterMovestop(); break;
                case runnerState.moveDugout: OnEnterMoveDugOut(); break;
            }
        }

        public void OnUpdateState()
        {
            switch (currState)
            {
                case runnerState.wait: OnUpdateWait(); break;
                case runnerState.lead: OnUpdateLead(); break;
                case runnerState.steal: OnUpdateSteal(); break;
                case runnerState.returnbase: OnUpdateReturnbase(); break;
                case runnerState.hold: OnUpdateHold(); break;
                case runnerState.stealcancel_return: OnUpdatestealcancel_return(); break;
                case runnerState.run: OnUpdateRun(); break;
                case runnerState.tagup: OnUpdateTagup(); break;
                case runnerState.halfway: OnUpdateHalfway(); break;
                case runnerState.halfway_return: OnUpdateHalfway_Return(); break;
                case runnerState.reach: OnUpdateReach(); break;
                case runnerState.turn: OnUpdateTurn(); break;
                case runnerState.movestop: OnUpdateLinearMovestop(); break;
                case runnerState.moveDugout: OnUpdateMoveDugOut(); break;
            }
        }

        public void OnExitState()
        {
            switch (currState)
            {
                case runnerState.wait: OnExitWait(); break;
                case runnerState.lead: OnExitLead(); break;
                case runnerState.steal: OnExitSteal(); break;
                case runnerState.returnbase: OnExitReturnbase(); break;
                case runnerState.hold: OnExitHold(); break;
                case runnerState.stealcancel_return: OnExitstealcancel_return(); break;
                case runnerState.run: OnExitRun(); break;
                case runnerState.tagup: OnExitTagup(); break;
                case runnerState.halfway: OnExitHalfway(); break;
                case runnerState.halfway_return: OnExitHalfway_Return(); break;
                case runnerState.reach: OnExitReach(); break;
                case runnerState.turn: OnExitTurn(); break;
                case runnerState.movestop: OnExitMovestop(); break;
                case runnerState.moveDugout: OnExitMoveDugOut(); break;
            }
        }

        private void OnEnterWait()
        {
            // Entering wait fully resets the runner onto his start base.
            Reset();
        }

        private void OnUpdateWait()
        {

        }

        private void OnExitWait()
        {
            
        }
        
        private void OnEnterLead()
        {
            
        }
        private void OnUpdateLead()
        {
            
        }

        private void OnExitLead()
        {

        }

        private void OnEnterSteal()
        {
            // The timer is stopped while the steal decision is made, then turned on again, so the
            // steal's delay counts from 0.
            timer.Active = false;

            // Only the steal flag's value comes from AIFunc.IsStealScene.
            isSteal = AIFunc.IsStealScene();

            timer.Active = true;

            Debug.LogWarningFormat("[{0}] 도루 딜레이 체크 : 시작", playerRole);
        }

        private void OnUpdateSteal()
        {
            // 도루 출발 딜레이
            if (timer.Active == true && stealDelay < timer.Time)
            {
                Debug.LogWarningFormat("[{0}] 도루 딜레이 체크 : 종료 ({1}) / Delay {2}", playerRole, timer.Time, stealDelay);
                timer.Active = false;

                // The offense manager is asked to run this runner to the base after startBase. The
                // reach motion is base_steal_success_to1to2 when that base comes before home,
                // otherwise base_steal_success_to3to4.
                Instance.OFFENSE_MANAGER.SetBaseRun(AIFunc.ConvertPositionToRunnerIndex(playerRole), startBase + 1);
                motion.SetReachMotion((int)(startBase + 1) < (int)MBaseType.BaseH ? runner_reach.base_steal_success_to1to2 : runner_reach.base_steal_success_to3to4, false, false);
            }
        }

        private void OnExitSteal()
        {

        }
        
        private void OnEnterReturnbase()
        {
            // Returning means not advancing, and the runner counts as on base throughout the
            // return.
            isAdvance = false;
            isBaseReach = true;

            // The offense manager records currentBase as the base this runner is heading for.
            Instance.OFFENSE_MANAGER.SetAheadBaseRunner(playerRole, currentBase, false);

            // A non-forced call. With the runner not running ahead, the target becomes
            // currentBase, clamped at startBase.
            SetTargetBase(currentBase);

            switch (currentBase)
            {
                case MBaseType.Base1:
                    SetRunDirection(runDirection.OnBase1B);
                    break;
                case MBaseType.Base2:
                    SetRunDirection(runDirection.OnBase2B);
                    break;
                case MBaseType.Base3:
                    SetRunDirection(runDirection.OnBase3B);
                    break;
            }

            // goto startpos
            SetLinearMove(model.GetPosition(),
                      Utility.GetBasePos(startBase),
                        RunnerMotionConstTBL.GetData(RunnerMotionConstType.LeadReturn_Stand_Time), false, false);
            
            timer.Active = true;

            motion.SetRunEventAction(runner_event.lead_return);
        }
        private void OnUpdateReturnbase()
        {
            // runnerMove is used without a null check; OnEnterReturnbase always installs one. Once
            // within reachmotionDist of the target, the reach motion plays once, guarded by
            // onEndMotion. Reach is entered when the move ends.
            if (!runnerMove.moveEnd)
            {
                runnerMove.Update();

                if (!motion.onEndMotion)
                {                    
                    float targetDiff = Vector3.Distance(Utility.GetBasePos(targetBase), model.GetPosition());

                    if (targetDiff <= motion.reachmotionDist)
                    {
                        motion.PlayReachMotion();
                    }
                }
            }
            else
            {
                SetRunnerState(runnerState.reach);
            }
        }

        private void OnExitReturnbase()
        {
            
        }
        
        private void OnEnterHold()
        {
            // Holding sends the runner back to startBase, not forced, not advancing and off the
            // base until he arrives.
            SetForce(false);
            isBaseReach = false;
            SetAdvanceRun(false);
            SetTargetBase(startBase);
            
            // Example: a lead of 2 with a sliding distance of 3 is short enough to count as on
            // base. The hold event plays with no move, and the AI advance gate closes. A lead of 4
            // runs back along a linear path.
            if(leadEndPosition < RunnerMotionConstTBL.GetData(RunnerMotionConstType.fLeadReturnSlidingDist))
            {
                switch (currentBase)
                {
                    case MBaseType.Base1:
                        SetRunDirection(runDirection.OnBase1B);
                        break;
                    case MBaseType.Base2:
                        SetRunDirection(runDirection.OnBase2B);
                        break;
                    case MBaseType.Base3:
                        SetRunDirection(runDirection.OnBase3B);
                        break;
                }
                
                isBaseReach = true;
                
                motion.SetRunEventAction(runner_event.hold);
                isUpdateState = false;
            }
            else
            {
                SetMove(model.GetPosition(),
                Utility.GetBasePos(startBase),
                runnerMoveType.linear);
                
                motion.SetRunStepMotion(runner_runstep.run, true);
            }
        }
        /// <summary>
        /// With no move installed the hold stays as it is.
        /// </summary>
        private void OnUpdateHold()
        {
            if (runnerMove == null)
            {
                return;
            }

            if (!runnerMove.moveEnd)
            {
                runnerMove.Update();

                if (!motion.onEndMotion)
                {
                    // Example: a reachTime of 1.0 and a time_hold_sliding of 0.3 fire the hold
                    // event's second variant once the timer reaches 0.7. onEndMotion keeps it to
                    // one firing. The cast assumes a linear move is current.
                    if (((RunnerAIMove_Linear)runnerMove).reachTime - timer.Time <= RunnerMotionConstTBL.GetData(RunnerMotionConstType.time_hold_sliding))
                    {
                        motion.onEndMotion = true;
                        motion.SetRunEventAction(runner_event.hold, 1);
                    }
                }
            }
            else
            {
                SetRunnerState(runnerState.reach);
            }
        }

        private void OnExitHold()
        {
            
        }

        private void OnEnterstealcancel_return()
        {
            
        }

        private void OnUpdatestealcancel_return()
        {
            
        }

        private void OnExitstealcancel_return()
        {
            
        }

        private void OnEnterRun()
        {
            // Leaving the base clears the reach flag, and AIFunc recomputes forced runners with
            // this role not out.
            isBaseReach = false;
            AIFunc.RefreshForcePlayer_InPlay(playerRole, false);

            // Unless a judgement is pending, the runner's slot in the offense's base table is freed:
            // SetOnBaseRunner finds it by role and reads no base when freeing, so the base he leaves
            // (his start base or one he reached and runs on from) is free until he reaches the next.
            Instance.OFFENSE_MANAGER.SetOnBaseRunner(startBase, playerRole, isJudgeResultWait, false);
            // Records targetBase as the base this runner is heading for.
            Instance.OFFENSE_MANAGER.SetAheadBaseRunner(playerRole, targetBase, false);

            // Turns the standing direction into a running one: toward the next base when
            // advancing, back to the same base when returning. From the batter's box the only
            // choice is first base.
            switch (runState)
            {
                case runDirection.OnBatterBox:
                    SetRunDirection(runDirection.RunTo1B);
                    break;
                case runDirection.OnBase1B:
                    SetRunDirection((isAdvance == true) ? runDirection.RunTo2B : runDirection.Return_RunTo1B);
                    break;
                case runDirection.OnBase2B:
                    SetRunDirection((isAdvance == true) ? runDirection.RunTo3B : runDirection.Return_RunTo2B);
                    break;
                case runDirection.OnBase3B:
                    SetRunDirection((isAdvance == true) ? runDirection.RunToH : runDirection.Return_RunTo3B);
                    break;
            }

            // Runs before the move is chosen, so a stealer's force and steal flags are already
            // updated.
            CheckDelayedSteal();

            AniParamFunc.SetBool(actor, atk_runner.bLead.ToString(), false);

            // Only a leg that goes more than one base past startBase skips the accelerated
            // lead-in. Example: startBase Base1 with target Base3 uses total when advancing, or
            // linear when returning. A target of Base2 uses Accel, so running on from a reached
            // base never accelerates again.
            if((int)startBase + 1 < (int)targetBase)
            {
                SetMove(model.GetPosition(), Utility.GetBasePos(targetBase), isAdvance == true ? runnerMoveType.total : runnerMoveType.linear);
            }
            else
            {
                SetMove(model.GetPosition(), Utility.GetBasePos(targetBase), runnerMoveType.Accel);                
            }

            // A new run must be able to play its reach motion again, so the end-motion flag is
            // cleared.
            motion.onEndMotion = false;
            motion.SetReachMotion_Distance(true);            
            motion.SetRunStepMotion(runner_runstep.run, true);
        }
        private void OnUpdateRun()
        {
            if (!runnerMove.moveEnd)
            {
                runnerMove.Update();

                // This runs once per run, once the timer passes BaseAdvCheckTime. With AI allowed
                // and advancing, a positive run check queues the next base in reserveBase and
                // silences the reach motion. reachmotionDist is set from the
                // AIOverrunCheckFadeTime entry.
                if (isUpdateState == true &&
                    timer.Time > DefaultRunnerConstTBL.GetData(DefaultRunnerConstType.BaseAdvCheckTime))
                {
                    isUpdateState = false;

                    // AI function..
                    if (isAdvance == true && IsEnableAIRunCheck() == true)
                    {
                        if (AIFunc.IsEnableRunAI(EnableRunCheck.not_reach_base_default, this) == true)
                        {
                            SetNextBase(targetBase + 1);

                            motion.SetReachMotion(runner_reach.none, false, false);

                            motion.reachmotionDist = RunnerMotionConstTBL.GetData(RunnerMotionConstType.AIOverrunCheckFadeTime);
                        }
                    }
                }

                // The reach motion plays within reachmotionDist of the target, once, and only when
                // the runner will stop there.
                float targetDiff = Vector3.Distance(Utility.GetBasePos(targetBase), model.GetPosition());
                if (!motion.onEndMotion && targetDiff <= motion.reachmotionDist &&
                    reserveBase <= targetBase)
                {
                    motion.PlayReachMotion();
                }
            }
            else
            {
                // The segment's reach time is added before branching, so both an accel lead-in and
                // a final leg count toward totalRunTime.
                totalRunTime += runnerMove.GetReachTime();

                switch (moveEndType)
                {
                    case MoveEndType.accelEnd:
                        OnAccelMoveEnd();
                        break;

                    case MoveEndType.reach:
                        if (!motion.onEndMotion && reserveBase <= targetBase)
                        {
                            motion.PlayReachMotion();
                        }
                        SetRunnerState(runnerState.reach);
                        break;
                }
            }
        }

        private void OnExitRun()
        {
            // Turns off the clock the run used. The turn, or SetMove on the next run, turns it on
            // again.
            timer.Active = false;
        }

        private void OnEnterTagup()
        {
            // Tag-up sends the runner back to his base, not advancing and counted as on base.
            isAdvance = false;
            isBaseReach = true;

            Instance.OFFENSE_MANAGER.SetAheadBaseRunner(playerRole, currentBase, false);

            SetTargetBase(currentBase);

            switch (currentBase)
            {
                case MBaseType.Base1:
                    SetRunDirection(runDirection.OnBase1B);
                    break;
                case MBaseType.Base2:
                    SetRunDirection(runDirection.OnBase2B);
                    break;
                case MBaseType.Base3:
                    SetRunDirection(runDirection.OnBase3B);
                    break;
            }

            // goto startpos
            motion.reachmotionDist = 2f;

            // A fixed 1-second linear move back to startBase's position, facing the path.
            SetLinearMove(model.GetPosition(),
                            Utility.GetBasePos(startBase), 
                            1f, false, true);

            timer.Active = true;
            
            motion.SetRunStepMotion(runner_runstep.run, true);
        }
        private void OnUpdateTagup()
        {
            // Reaching within reachmotionDist ends the move early and plays the tag-up event:
            // StdR_3B from third base, otherwise LongR_1B_2B. This handler never changes state
            // itself.
            if (!runnerMove.moveEnd)
            {
                runnerMove.Update();

                if (!motion.onEndMotion)
                {
                    float targetDiff = Vector3.Distance(Utility.GetBasePos(targetBase), model.GetPosition());
                    if (targetDiff <= motion.reachmotionDist)
                    {
                        runnerMove.moveEnd = true;
                        motion.onEndMotion = true;
                        motion.SetRunEventAction(runner_event.tag_up, currentBase == MBaseType.Base3 ? (int)tagupAniType.StdR_3B : (int)tagupAniType.LongR_1B_2B);
                    }
                }
            }
        }

        private void OnExitTagup()
        {
            
        }

        private void OnEnterHalfway()
        {
            // The runner leaves the base and may play his end motion again.
            isBaseReach = false;
            motion.onEndMotion = false;

            switch (runState)
            {
                case runDirection.OnBase1B:
                    SetRunDirection(runDirection.RunTo2B);
                    break;
                case runDirection.OnBase2B:
                    SetRunDirection(runDirection.RunTo3B);
                    break;
                case runDirection.OnBase3B:
                    SetRunDirection(runDirection.RunToH);
                    break;
            }

            // A non-forced call made while on base. For example, currentBase Base1 gives a target
            // of Base2, clamped at startBase, and reserveBase the same.
            SetTargetBase(currentBase + 1);
            Instance.OFFENSE_MANAGER.SetAheadBaseRunner(playerRole, targetBase, false);

            Vector3 halfwayPos = AIFunc.CalcHalfwayPosition(this);
            if(isSteal == true)
            {
                float baseDiff = Vector3.Distance(Utility.GetBasePos(currentBase), model.GetPosition());
                float reachDiff = Vector3.Distance(halfwayPos, Utility.GetBasePos(currentBase));
                
                // A stealer already as far from the base as the halfway point plays the half_way
                // event at once, without moving. Example: halfway 4 units out with the runner 5
                // out.
                if(baseDiff >= reachDiff)
                {
                    motion.SetRunEventAction(runner_event.half_way);
                    return;
                }
            }
            SetMove(model.GetPosition(), halfwayPos, runnerMoveType.linear);
            motion.SetRunStepMotion(runner_runstep.run, true);
        }

        private void OnUpdateHalfway()
        {
            // The half_way event plays once, after the move to the halfway point has ended, and
            // the state stays unchanged.
            if (!runnerMove.moveEnd)
            {
                runnerMove.Update();
            }
            else
            {
                if(!motion.onEndMotion)
                {
                    motion.onEndMotion = true;
                    motion.SetRunEventAction(runner_event.half_way);
                }
            }
        }

        private void OnExitHalfway()
        {

        }

        private void OnEnterHalfway_Return()
        {
            motion.onEndMotion = false;

            // Set in this order so the non-forced SetTargetBase sees a returning runner whose
            // target still lies ahead. It then sets both targetBase and reserveBase to
            // currentBase.
            SetAdvanceRun(false);
            SetNextBase(currentBase);
            SetTargetBase(currentBase);

            Instance.OFFENSE_MANAGER.SetAheadBaseRunner(playerRole, targetBase, false);

            SetMove(model.GetPosition(),
                Utility.GetBasePos(targetBase),
                runnerMoveType.linear);

            // Calls SetReachMotion_Distance(false), the counterpart of the true call made when a
            // run starts.
            motion.SetReachMotion_Distance(false);
            motion.SetRunStepMotion(runner_runstep.run, true);
        }
        private void OnUpdateHalfway_Return()
        {
            if (!runnerMove.moveEnd)
            {
                runnerMove.Update();

                // The distance check runs only while reachmotionDist is positive. When the move
                // ends, a reach motion that has not played yet plays before reach is entered.
                if (!motion.onEndMotion && 0 < motion.reachmotionDist)
                {
                    float targetDiff = Vector3.Distance(Utility.GetBasePos(targetBase), model.GetPosition());

                    if (targetDiff <= motion.reachmotionDist)
                    {
                        motion.PlayReachMotion();
                    }
                }
            }
            else
            {
                if (!motion.onEndMotion)
                {
                    motion.PlayReachMotion();
                }
                SetRunnerState(runnerState.reach);
            }
        }

        private void OnExitHalfway_Return()
        {
            
        }

        private void OnEnterReach()
        {
            motion.SetReachmotion_BaseReach();

            // The arrival event goes out before the validity check, while currentBase still holds
            // the base left. So an advancing runner from Base1 reports Base2, and a returning one
            // reports Base1.
            if (!isOut && !isScore)
            {
                MBaseType baseType = !isAdvance ? currentBase : (currentBase + 1);
                Instance.EVENT_MANAGER.OnEvent_Defense(DEFENSE_EVENT_TYPE.RunnerArrive, (int)baseType);
            }

            // An arrival that does not count leaves the base fields and the base table untouched.
            if (!CheckVaildBaseReach())
            {
                return;
            }

            motion.onEndMotion = false;
            motion.reachmotionDist = 0f;
            isBaseReach = true;
            isSteal = false;
            isEnableRun = true;

            // Only here does the runner take the target base and enter the offense manager's base
            // table.
            currentBase = targetBase;
            Instance.OFFENSE_MANAGER.SetOnBaseRunner(currentBase, playerRole, isJudgeResultWait, true);
            AIFunc.IsValidBaseReach(this);

            bool bReachTurn = true;

            // 반환
            if (reserveBase > targetBase)
            {
                if(IsOverrunCancel())
                {
                    targetBase = currentBase;
                    reserveBase = currentBase;

                    // runnerMove is used without a null check; a run always installs one.
                    runnerMove.curveMove = false;

                    motion.SetReachMotion(runner_reach.base23_break, true, false);
                }
                else
                {
                    motion.SetReachMotion(runner_reach.none, false, false);

                    bReachTurn = false;

                    // Runs while targetBase still equals currentBase, so the non-forced call sets
                    // targetBase and reserveBase to reserveBase.
                    SetTargetBase(reserveBase);
                    SetRunDirection(AIFunc.GetNextRunState(runState));

                    if (!isJudgeResultWait)
                    {
                        // A runner still waiting for a judgement keeps his force flag.
                        SetForce(false);
                    }

                    Instance.OFFENSE_MANAGER.SetChangeToBase(playerRole, true, targetBase);
                    // This nests a full exit-reach and enter-run inside this handler. bReachTurn
                    // is false, so nothing below runs afterwards.
                    SetRunnerState(runnerState.run);
                }
            }

            if(bReachTurn)
            {
                // Stopping on the base clears any pending destination.
                targetBase = currentBase;
                reserveBase = currentBase;

                // Adds the base's integer value to Return_RunToH, so the result relies on the
                // order of runDirection values.
                SetRunDirection(runDirection.Return_RunToH + (int)currentBase);
                runnerMove.curveMove = false;

                if((int)currentBase < (int)MBaseType.BaseH)
                {
                    // Miss handling
                    Instance.OFFENSE_MANAGER.ForceBackRun_PrevRunner(playerRole, currentBase);
                }
            }
        }
        private void OnUpdateReach()
        {
        }

        private void OnExitReach()
        {
           
        }

        private void OnEnterTurn()
        {
            // Stops the move first. The timer is then turned on for the turn's own duration check.
            SetStopMove();
            
            motion.reachmotionDist = 0f;
            isBaseReach = false;

            switch (currentBase)
            {
                case MBaseType.Base1:
                    // The direction is set from the base he turns at: forward when advancing, back
                    // toward the same base otherwise.
                    SetRunDirection((isAdvance == true) ? runDirection.RunTo2B : runDirection.Return_RunTo1B);
                    break;
                case MBaseType.Base2:
                    SetRunDirection((isAdvance == true) ? runDirection.RunTo3B : runDirection.Return_RunTo2B);
                    break;
                case MBaseType.Base3:
                    SetRunDirection((isAdvance == true) ? runDirection.RunToH : runDirection.Return_RunTo3B);
                    break;
            }

            motion.SetRunEventAction(runner_event.turn);
            timer.Active = true;
        }
        /// <summary>
        /// The turn lasts time_turn seconds on the timer, turned on afresh on entry, then running
        /// resumes.
        /// </summary>
        private void OnUpdateTurn()
        {
            // The check is strict, so with time_turn 0.5 the run resumes on the first update after
            // the timer passes 0.5.
            if (timer.Time > RunnerMotionConstTBL.GetData(RunnerMotionConstType.time_turn))
            {
                SetRunnerState(runnerState.run);
            }
        }

        private void OnExitTurn()
        {
            // Running resumes from OnEnterRun, where SetMove turns the timer back on.
            timer.Active = false;
        }

        private void OnEnterMovestop()
        {
            // Puts the base fields back at startBase and clears no other flag. The model is not
            // moved.
            targetBase = currentBase = startBase;
            motion.SetRunEventAction(runner_event.ball_dead, 0);
        }

        private void OnUpdateLinearMovestop()
        {

        }

        private void OnExitMovestop()
        {

        }

        private void OnEnterMoveDugOut()
        {
            // The dugout end point depends on whether the runner's team is the home team.
            Vector3 endPos = Utility.GetDugOutPos(isHomeTeam);
            bool bOtherRunnerExists = false;

            // 다른 주자가 있는지
            for (E_PLAYER_POSITION pos = E_PLAYER_POSITION.ePP_BATTER; pos <= E_PLAYER_POSITION.ePP_RUNNER_3B; ++pos)
            {
                if (pos == playerRole) continue;
                if (Instance.OFFENSE_MANAGER.GetRunner(pos) != null)
                {
                    bOtherRunnerExists = true;
                    break;
                }
            }

            bool isPosAdjust = false;
            // The end point moves only with fewer than three outs. With target Base1 and a dugout
            // at negative x, or target Base3 and a dugout at positive x, the x is moved onto that
            // base's x, with z set to 0, as long as another runner exists.
            if (Instance.INFO_CONTAINER.outCount < 3)
            {
                if (targetBase == MBaseType.Base1)
                {
                    if (endPos.x < 0f)
                    {
                        if (bOtherRunnerExists)
                        {
                            isPosAdjust = true;
                        }
                    }
                }
                else if (targetBase == MBaseType.Base3)
                {
                    if (endPos.x > 0f)
                    {
                        if (bOtherRunnerExists)
                        {
                            isPosAdjust = true;
                        }
                    }
                }
                // 아직 도달하지 않은 base / 다시 돌아간 base
                else if (targetBase == MBaseType.Base2)
                {
                    if (bOtherRunnerExists)
                    {
                        isPosAdjust = true;
                    }
                }
            }

            if (isPosAdjust)
            {
                if (targetBase == MBaseType.Base1)
                {
                    if (endPos.x < 0f)
                    {
                        if (bOtherRunnerExists)
                        {
                            endPos = new Vector3(Utility.GetBasePos(MBaseType.Base1).x, endPos.y, 0);
                        }
                    }
                }
                else if (targetBase == MBaseType.Base3)
                {
                    if (endPos.x > 0f)
                    {
                        if (bOtherRunnerExists)
                        {
                            endPos = new Vector3(Utility.GetBasePos(MBaseType.Base3).x, endPos.y, 0);
                        }
                    }
                }
            }

            // Copies the animator's root rotation onto the model before the move starts.
            model.gameObject.transform.rotation = animator.rootRotation;
            // The reach time is twice the time at full speed. Example: 20 units at speed 8 takes
            // 2.5 × 2 = 5 s.
            SetLinearMove(model.GetPosition(), endPos, Vector3.Distance(model.GetPosition(), endPos)/AIFunc.CalcRunnerSpeed(this) * 2f, false, true);
            timer.Active = true;
            motion.SetRunStepMotion(runner_runstep.run, true);

            motion.SetRunBlend(RunnerMotionConstTBL.GetData(RunnerMotionConstType.defaultRunAccelBlend), RunnerMotionConstTBL.GetData(RunnerMotionConstType.defaultRunDirectionBlend));

            timer.Active = true;
        }

        private void OnUpdateMoveDugOut()
        {
            // The runner stays in this state after the move ends, since no handler here leaves it.
            if (!runnerMove.moveEnd)
            {
                runnerMove.Update();
            }
        }

        private void OnExitMoveDugOut()
        {
            // Stops the clock turned on when the dugout move was entered.
            timer.Active = false;
        }
    }
}
