/*
 * Drives one fielder in the defense simulation. An outside caller runs Update(fTime, Ball) each
 * step; it advances a shared ActList of timed acts (animation triggers, moves, rotations,
 * stand-and-turn, head look, catch walk), which other code queues through the AddAct methods and
 * cancels through the Clear and Remove methods. SetPlayer binds an Actor and copies its attributes
 * into speed, throw and catcher fields. The speed curves rise from a start speed to a top speed
 * over Full_Speed_Reach_Dist, and they feed the reach-time and safe/tough/dynamic zone tests used
 * to judge catches. Every move goes through SetPosition, which also keeps the fielder inside the
 * field after a hit catch and at the right height on the mound.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Gong.Mechanism
{
    /// <summary>
    /// Nearly every member reads through actor, so until SetPlayer binds one the wrappers return
    /// null, false or ePP_NONE and Update returns at once.
    /// </summary>
    public class DPlayer : MonoBehaviour
    {
        private Actor actor;
        /// <summary>
        /// Null whenever no actor is bound. The position getters below then fall back to this
        /// GameObject's transform.
        /// </summary>
        public PlayerObject model
        {
            get
            {
                return actor == null ? null : actor.model;
            }
        }

        /// <summary>
        /// Same null rule as model. Callers such as DeactiveCheckOutSide and the outside check test
        /// it for null before touching applyRootMotion.
        /// </summary>
        private Animator animator
        {
            get
            {
                return actor == null ? null : actor.animator;
            }
        }

        //특정 Act (사용처  
        // - DPlayer.Update
        // - 이동 -> 멈줌, 
        // - 스탠드 & 턴, 
        public List<DAct> ActList = new List<DAct>();
        /// <summary>
        /// Update invokes this delegate without a null check while StandTurn or CatchWalk acts are
        /// live. It has to be assigned before such acts are queued, or the call throws.
        /// </summary>
        public BallOrBallCatcherPosDelegate ballOrCatcherPos;

        /// <summary>
        /// Set to None by the constructor and by Reset. IsBallHaveState treats HaveBall and
        /// CatcherCatch as holding the ball.
        /// </summary>
        public DEFENSE_STATE_TYPE State;
        /// <summary>
        /// Update clears this flag on the first call whose fTime is past CatchDelayEndTime.
        /// IsThrowCatchState is cleared in the same way against ThrowCatchToThrowMotionEndTime.
        /// </summary>
        public bool IsHitCatchState;
        public bool IsThrowCatchState;
        public int StateParameter;
        public float CatchDelayEndTime;
        public float ThrowCatchToThrowMotionEndTime;
        public float EndMotionTime;

        private bool ActivateMoundCheck;
        private float MoundCheckTimerTick;
        /// <summary>
        /// Holds the fTime of the latest Update. The Setup methods add it to a relative delay, so
        /// their results are absolute times on the same clock as fTime.
        /// </summary>
        private float CurTime;

        /// <summary>
        /// While true, Update skips Verify_MoundCheck, so the fielder is not snapped to mound
        /// height even when standing on it.
        /// </summary>
        public bool MoundCheckException { get; private set; }
        /// <summary>
        /// Added to the height by DPlayerFunc.GetMoundCheckPosition, and added directly to Y for
        /// the pitcher in SetPosition when no mound check is active.
        /// </summary>
        public float MoundCheckYModify { get; private set; }

        public bool isLeftHand
        {
            get
            {
                if (actor == null)
                {
                    return false;
                }
                return actor.isLeftHand;
            }
        }

        public bool isInfielder
        {
            get
            {
                if (actor == null)
                {
                    return false;
                }
                return actor.isInfielder;
            }
        }

        public bool isHomeTeam
        {
            get
            {
                if (actor == null)
                {
                    return false;
                }
                return actor.isHomeTeam;
            }
        }

        // 몸이 변한 이후 사용하던 값을 처리하기 위한 임시 함수
        public int goDugoutType { get; private set; }
        public float goDugoutTime { get; private set; }
        /// <summary>
        /// time is relative to the last Update. With CurTime 12.0 and time 1.5, goDugoutTime
        /// becomes 13.5. Reset puts -1 in both values.
        /// </summary>
        public void SetupGoDugoutType(int type, float time)
        {
            goDugoutType = type;
            goDugoutTime = time + CurTime;
        }

        // 몸이 변한 이후 사용하던 값을 처리하기 위한 임시 함수
        public float roundingStartTime { get; private set; }
        public ROUNDING_TYPE RoundingType { get; private set; } = ROUNDING_TYPE.None;
        /// <summary>
        /// Same relative-to-CurTime rule as SetupGoDugoutType. The int is cast to ROUNDING_TYPE
        /// without any range check.
        /// </summary>
        public void SetupRoundingStartTime(float time, int roundingType)
        {
            roundingStartTime = time + CurTime;

            RoundingType = (ROUNDING_TYPE)roundingType;
        }

        public bool OriginalFeetBaseCover { get; private set; } = false;
        public void SetOriginalFeetBaseCover(bool bOriginalFeet)
        {
            OriginalFeetBaseCover = bOriginalFeet;
        }

        /// <summary>
        /// Gives the state fields their idle values. A usable fielder still needs SetPlayer,
        /// because actor stays null until then.
        /// </summary>
        public DPlayer()
        {
            State = DEFENSE_STATE_TYPE.None;
            CatchDelayEndTime = 0.0f;
            StateParameter = 0;
        }

        /// <summary>
        /// actor has to be non-null here, because all three setups read actor.actorAttrib.
        /// SetupDefenseSpeed refills the reach-time tables from the speeds it has just read, so
        /// calling SetPlayer again rebuilds them for the new actor.
        /// </summary>
        public void SetPlayer(Actor _actor)
        {
            actor = _actor;

            // 수비 속도 셋팅
            SetupDefenseSpeed();

            // 수비 송구
            SetupDefenseThrow();

            // 포수 능력치 셋팅.
            SetupCatcherStat();
        }
        public float BallHaveTime { get; set; }
        /// <summary>
        /// ToughCatch and DynamicCatch are rolled by SetToughDynamicCatchChance and read by
        /// BoundBallCatchCheck, so the roll has to happen first for each batted ball.
        /// </summary>
        public bool ToughCatch { get; set; }
        public bool DynamicCatch { get; set; }

        public Actor GetActor()
        {
            return actor;
        }

        /// <summary>
        /// Passed to every DActAnimation.Update call in the act loop.
        /// </summary>
        public bool LogTrigger = false;

        public Vector3 FootStepPos // XZ
        {
            get
            {
                return GetFootStepPos();
            }
        }

        /// <summary>
        /// Used as the GetPos delegate by move, rotation and head-look acts. Without a model it
        /// returns the transform position with its Y kept; otherwise it returns the model's
        /// GetFootStepPos_YZero.
        /// </summary>
        public Vector3 GetFootStepPos()
        {
            if (model == null)
            {
                return this.gameObject.transform.position;
            }
            else
            {
                return model.GetFootStepPos_YZero();
            }
        }

        /// <summary>
        /// Same fallback as GetFootStepPos, but it reads the model's player position rather than
        /// its footstep position.
        /// </summary>
        public Vector3 GetPlayerPosNoY()
        {
            if (model == null)
                return this.gameObject.transform.position;
            else
                return model.GetPlayerPos_YZero();
        }

        /// <summary>
        /// Unlike FootStepPos, this returns the model's GetFootStepPos. RecordPosition stores this
        /// value.
        /// </summary>
        public Vector3 FootStepPosY // XYZ
        {
            get
            {
                if (model == null)
                {
                    return this.gameObject.transform.position;
                }
                else
                {
                    return model.GetFootStepPos();
                }
            }
        }

        /// <summary>
        /// Falls back to the transform position when there is no model or no throwHand, so callers
        /// always get a position.
        /// </summary>
        public Vector3 ThrowHandPos
        {
            get
            {
                if (model == null || null == model.throwHand)
                {
                    return this.gameObject.transform.position;
                }
                else
                {
                    return model.throwHand.transform.position;
                }
            }
        }

        /// <summary>
        /// ePP_NONE when unbound. OnDelay, SetReady, SetPosition and the dynamic-catch roll all
        /// branch on this role.
        /// </summary>
        public E_PLAYER_POSITION DefenseRole
        {
            get
            {
                if (actor == null)
                {
                    return E_PLAYER_POSITION.ePP_NONE;
                }
                return actor.playerRole;
            }
        }

        /// <summary>
        /// True only for the pitcher and the catcher. Catch_Reach_Time and GetAverageSpeed then
        /// account for DDefine.Pitcher_Delay.
        /// </summary>
        public bool OnDelay
        {
            get
            {
                if (this.DefenseRole == E_PLAYER_POSITION.ePP_P || this.DefenseRole == E_PLAYER_POSITION.ePP_C)
                    return true;
                return false;
            }
        }

        public bool IsBallHaveState
        {
            get
            {
                if (State == DEFENSE_STATE_TYPE.HaveBall)
                    return true;
                if (State == DEFENSE_STATE_TYPE.CatcherCatch)
                    return true; // 캐처 캐치 이후 바로 주자에게 태그하기 위해서는 공을 가지고 있다는 상태로 판정 받아야 됌
                return false;
            }
        }

        /// <summary>
        /// Maps a stat onto a table range and then scales it by a position-stat penalty chosen by
        /// defaultData. Only enum values below 28 take a base from DefaultDefenderTBL; any other
        /// value starts from zero.
        /// </summary>
        private float CalcDefenderStat(float stat, DefaultDefenderData defaultData, AddDefenderData minAddData, AddDefenderData maxAddData)
        {
            float defaultValue = 0.0f;
            if ((int)defaultData < 28)
            {
                defaultValue = DefaultDefenderTBL.GetData(defaultData);
            }

            // The min and max add-ons are looked up separately, so a single stat can map to a
            // range that does not start at the default table value.
            float addMin = AddDefenderTBL.GetData(minAddData);
            float addMax = AddDefenderTBL.GetData(maxAddData);
            float addMinResult = defaultValue + addMin;
            float addMaxResult = defaultValue + addMax;

            // Linear in stat between the global status limits. With hypothetical limits 20 and
            // 120, default 0, addMin 1 and addMax 3, a stat of 70 gives 1 + 2 × 50 / 100 = 2. The
            // value is not clamped, so a stat outside the limits extrapolates.
            float result = addMinResult + (addMaxResult - addMinResult) * (stat - Singleton<GameGlobal>.Inst.minStatusLimit) / (Singleton<GameGlobal>.Inst.maxStatusLimit - Singleton<GameGlobal>.Inst.minStatusLimit);

            // A negative D_Position attribute is treated as zero, so the zero-to-min branch below
            // never interpolates below its Zero entry.
            float positionStat = actor.actorAttrib.GetAttrib(ActorAttributeType.D_Position);

            if (positionStat < 0)
            {
                positionStat = 0;
            }

            float valueByPositionStat = 1.0f;
            // Above the minimum limit, the swift penalty runs from the Min entry to the Max entry
            // across the status range. At or below it, the penalty runs from the Zero entry to the
            // Min entry across 0 to minStatusLimit. The two pieces meet at the Min entry.
            if (positionStat > Singleton<GameGlobal>.Inst.minStatusLimit)
            {
                addMinResult = DefaultDefenderTBL.GetData(DefaultDefenderData.DefensePositionPenalty_Swift_Min);
                addMaxResult = DefaultDefenderTBL.GetData(DefaultDefenderData.DefensePositionPenalty_Swift_Max);
                valueByPositionStat = addMinResult + (addMaxResult - addMinResult) * (positionStat - Singleton<GameGlobal>.Inst.minStatusLimit) / (Singleton<GameGlobal>.Inst.maxStatusLimit - Singleton<GameGlobal>.Inst.minStatusLimit);
            }
            else
            {
                addMinResult = DefaultDefenderTBL.GetData(DefaultDefenderData.DefensePositionPenalty_Swift_Zero);
                addMaxResult = DefaultDefenderTBL.GetData(DefaultDefenderData.DefensePositionPenalty_Swift_Min);
                // With hypothetical minStatusLimit 20, Zero 0.5 and Min 0.8, a position stat of 10
                // gives 0.5 + 0.3 × 10 / 20 = 0.65.
                valueByPositionStat = addMinResult + (addMaxResult - addMinResult) * (positionStat) / (Singleton<GameGlobal>.Inst.minStatusLimit);
            }

            // Same two-piece interpolation as above, but using the ThrowBallance table entries. It
            // scales only the throw-related results.
            float valueByPositionStatThrowBallance = 1.0f;

            if (positionStat > Singleton<GameGlobal>.Inst.minStatusLimit)
            {
                addMinResult = DefaultDefenderTBL.GetData(DefaultDefenderData.DefensePositionPenalty_ThrowBallance_Min);
                addMaxResult = DefaultDefenderTBL.GetData(DefaultDefenderData.DefensePositionPenalty_ThrowBallance_Max);
                valueByPositionStatThrowBallance = addMinResult + (addMaxResult - addMinResult) * (positionStat - Singleton<GameGlobal>.Inst.minStatusLimit) / (Singleton<GameGlobal>.Inst.maxStatusLimit - Singleton<GameGlobal>.Inst.minStatusLimit);
            }
            else
            {
                addMinResult = DefaultDefenderTBL.GetData(DefaultDefenderData.DefensePositionPenalty_ThrowBallance_Zero);
                addMaxResult = DefaultDefenderTBL.GetData(DefaultDefenderData.DefensePositionPenalty_ThrowBallance_Min);
                valueByPositionStatThrowBallance = addMinResult + (addMaxResult - addMinResult) * (positionStat) / (Singleton<GameGlobal>.Inst.minStatusLimit);
            }

            // defaultData values not listed here return the unscaled interpolated result.
            switch (defaultData)
            {
                // 속도에 대한 포지션 페널티
                case DefaultDefenderData.SpeedToughZone:
                case DefaultDefenderData.SpeedDynamicZone:
                    result *= valueByPositionStat;
                    // After the penalty, speed results are floored at Safe_Zone_Speed, so a tough
                    // or dynamic speed never drops below the safe top speed.
                    if (result < Safe_Zone_Speed)
                    {
                        result = Safe_Zone_Speed;
                    }
                    break;
                // 캐치 확률 보정에 대한 포지션 페널티
                case DefaultDefenderData.CatchProbablityToughZone:
                case DefaultDefenderData.CatchProbablityDynamicZone:
                    // Catch probability is scaled by the same swift penalty as speed, but it has
                    // no floor.
                    result *= valueByPositionStat;
                    break;
                // 송구 능력에 대한 포지션 penalty
                case DefaultDefenderData.ThrowSpeedDeviationRate:
                case DefaultDefenderData.ThrowSpeedFrontRate:
                case DefaultDefenderData.ThrowSpeedBackRate:
                case DefaultDefenderData.ThrowSpeedForehandRate:
                case DefaultDefenderData.ThrowSpeedBackhandRate:
                case DefaultDefenderData.ThrowMotionTwoStepProb:
                case DefaultDefenderData.ThrowWideProb:
                    // The throw rates and probabilities use the throw-balance penalty instead of
                    // the swift one.
                    result *= valueByPositionStatThrowBallance;
                    break;
            }
            return result;
        }

        // 0.1미터 단위로 받아올 시간들
        private List<float> SafeSpeedReachTimePer10cm = new List<float>();
        /// <summary>
        /// Entry i holds the time to cover i × 0.1 m at the speed the matching _By_Dist curve gives
        /// for that distance. The tables are rebuilt by SetupDefenseSpeed.
        /// </summary>
        private List<float> ToughSpeedReachTimePer10cm = new List<float>();
        private List<float> DynamicSpeedReachTimePer10cm = new List<float>();

        [SerializeField]
        private float Safe_Zone_Start_Speed = 1.0f;
        [SerializeField]
        private float Safe_Zone_Speed = 5.0f;
        [SerializeField]
        private float Tough_Zone_Start_Speed = 1.5f;
        [SerializeField]
        private float Tough_Zone_Speed = 8.0f;
        [SerializeField]
        private float Dynamic_Zone_Start_Speed = 1.75f;
        [SerializeField]
        private float Dynamic_Zone_Speed = 8.5f;
        [SerializeField]
        private float Full_Speed_Reach_Dist = DDefine.Full_Speed_Reach_Dist;
        [SerializeField]
        private float Tough_Zone_Chance = 1.0f;
        [SerializeField]
        private float Dynamic_Zone_Chance = 1.0f;
        [SerializeField]
        private float Linedrive_Chance = 1.0f;
        [SerializeField]
        private float Fence_Play_Delay;

        // 수비자 속도 셋팅
        private void SetupDefenseSpeed()
        {
            // Copies every speed-curve and chance attribute. The loop below depends on these
            // fields, so the copy has to come first.
            this.Safe_Zone_Speed = actor.actorAttrib.GetAttrib(ActorAttributeType.Safe_Zone_Speed);
            this.Safe_Zone_Start_Speed = actor.actorAttrib.GetAttrib(ActorAttributeType.Safe_Zone_Start_Speed);
            this.Tough_Zone_Speed = actor.actorAttrib.GetAttrib(ActorAttributeType.Tough_Zone_Speed);
            this.Tough_Zone_Start_Speed = actor.actorAttrib.GetAttrib(ActorAttributeType.Tough_Zone_Start_Speed);
            this.Dynamic_Zone_Speed = actor.actorAttrib.GetAttrib(ActorAttributeType.Dynamic_Zone_Speed);
            this.Dynamic_Zone_Start_Speed = actor.actorAttrib.GetAttrib(ActorAttributeType.Dynamic_Zone_Start_Speed);
            this.Full_Speed_Reach_Dist = actor.actorAttrib.GetAttrib(ActorAttributeType.Full_Speed_Reach_Dist);
            this.Tough_Zone_Chance = actor.actorAttrib.GetAttrib(ActorAttributeType.Tough_Zone_Chance);
            this.Dynamic_Zone_Chance = actor.actorAttrib.GetAttrib(ActorAttributeType.Dynamic_Zone_Chance);
            this.Linedrive_Chance = actor.actorAttrib.GetAttrib(ActorAttributeType.Linedrive_Chance);
            this.Fence_Play_Delay = actor.actorAttrib.GetAttrib(ActorAttributeType.Fence_Play_Delay);

            // 0.1미터 단위로 받아올 시간들
            SafeSpeedReachTimePer10cm.Clear();
            ToughSpeedReachTimePer10cm.Clear();
            DynamicSpeedReachTimePer10cm.Clear();
            // 500 steps of 0.1 m cover distances 0 to 49.9 m. Entry 0 is 0 divided by the start
            // speed, which is 0 as long as the start speeds are not zero.
            for (int count = 0; count < 500; ++count)
            {
                float fDist = count * 0.1f;
                // With hypothetical start 1, top 5 and Full_Speed_Reach_Dist 10, the entry for 5 m
                // uses Lerp(1, 5, 0.5) = 3 m/s, giving 5 / 3 ≈ 1.67 s.
                SafeSpeedReachTimePer10cm.Add(fDist / Safe_Speed_By_Dist(fDist));
                ToughSpeedReachTimePer10cm.Add(fDist / Tough_Speed_By_Dist(fDist));
                DynamicSpeedReachTimePer10cm.Add(fDist / Dynamic_Speed_By_Dist(fDist));
            }
        }

        /// <summary>
        /// Like the serialized speed fields, these defaults stand only until SetupDefenseThrow
        /// reads the actor's values.
        /// </summary>
        public float Base_Throw_Speed_KPH = 150.0f;
        public float Base_Throw_Speed = 30.0f;
        public float Throw_Speed_Deviation = 5.0f;
        public float Throw_Front_Speed_Rate = 75.0f;
        public float Throw_Back_Speed_Rate = 95.0f;
        public float Throw_ForeHand_Speed_Rate = 70.0f;
        public float Throw_BackHand_Speed_Rate = 90.0f;
        public float Throw_TwoStep_Motion_Probability = 7.0f;
        public float Throw_Wide_Probability = 13.0f;
        public float Throw_CancelDelay_Probability = 10.0f;

        // 수비자 송구 셋팅
        private void SetupDefenseThrow()
        {
            // Takes a plain attribute copy with no scaling. Any limits on these values come from
            // the actor's attribute data.
            this.Base_Throw_Speed_KPH = actor.actorAttrib.GetAttrib(ActorAttributeType.Base_Throw_Speed_KPH);
            this.Base_Throw_Speed = actor.actorAttrib.GetAttrib(ActorAttributeType.Base_Throw_Speed);
            this.Throw_Speed_Deviation = actor.actorAttrib.GetAttrib(ActorAttributeType.Throw_Speed_Deviation);
            this.Throw_Front_Speed_Rate = actor.actorAttrib.GetAttrib(ActorAttributeType.Throw_Front_Speed_Rate);
            this.Throw_Back_Speed_Rate = actor.actorAttrib.GetAttrib(ActorAttributeType.Throw_Back_Speed_Rate);
            this.Throw_ForeHand_Speed_Rate = actor.actorAttrib.GetAttrib(ActorAttributeType.Throw_ForeHand_Speed_Rate);
            this.Throw_BackHand_Speed_Rate = actor.actorAttrib.GetAttrib(ActorAttributeType.Throw_BackHand_Speed_Rate);
            this.Throw_TwoStep_Motion_Probability = actor.actorAttrib.GetAttrib(ActorAttributeType.Throw_TwoStep_Motion_Probability);
            this.Throw_Wide_Probability = actor.actorAttrib.GetAttrib(ActorAttributeType.Throw_Wide_Probability);
            this.Throw_CancelDelay_Probability = actor.actorAttrib.GetAttrib(ActorAttributeType.Throw_CancelDelay_Probability);
        }

        public float Catcher_Block_Probability;

        // 포수 능력치 셋팅.
        private void SetupCatcherStat()
        {
            this.Catcher_Block_Probability = actor.actorAttrib.GetAttrib(ActorAttributeType.Catcher_Block_Probability);
        }

        /// <summary>
        /// While true, Update compares each footstep with the last position that passed the check
        /// and snaps back if Utility reports it outside. CheckOutSideBeforePos holds that last good
        /// position.
        /// </summary>
        public bool CheckOutSide = false;
        public Vector3 CheckOutSideBeforePos;

        /// <summary>
        /// Turns root motion back on, because the outside check switches it off when it snaps the
        /// fielder back.
        /// </summary>
        private void DeactiveCheckOutSide()
        {
            CheckOutSide = false;
            if (null != animator)
            {
                animator.applyRootMotion = true;
            }
        }


        /// <summary>
        /// Cleans up queued animation state after a trigger fires. Idle, RunStop, CatchWait and
        /// HitCatch reset a pending Run trigger so the animator does not jump back into running,
        /// and HitCatch also resets RunStop.
        /// </summary>
        private void CheckRemoveAnimation(string Trigger)
        {
            switch (Trigger)
            {
                case "Idle":
                    this.ResetTrigger("Run");
                    break;
                case "RunStop":
                    this.ResetTrigger("Run");
                    break;
                case "Run":
                    // Starting a run ends any CatchEnd animation act that has not started yet.
                    this.RemoveActAnimation("CatchEnd");
                    break;
                case "ThrowCatch":
                    // With fTime left at -1, this ends every unstarted Animation act whose
                    // StartTime is -1 or later, so the throw-catch animation overrides anything
                    // still queued.
                    ClearNotStartAct(D_ACT_TYPE.Animation);
                    break;
                case "CatchWait":
                    this.ResetTrigger("Run");
                    break;
                case "HitCatch":
                    this.ResetTrigger("Run");
                    this.ResetTrigger("RunStop");
                    break;
            }
        }

        /// <summary>
        /// Only HitCatch turns the outside check on.
        /// </summary>
        private void CheckOutSideTrigger(string Trigger)
        {
            switch (Trigger)
            {
                case "HitCatch":
                    ActiveCheckOutSide();
                    break;
            }
        }

        private void ActiveCheckOutSide()
        {
            CheckOutSide = true;
            CheckOutSideBeforePos = this.FootStepPos;
            // Schedules the check to switch itself off after 10 seconds under the key
            // "DeactiveCheckOutSide". SetReady and Reset turn it off earlier by calling
            // DeactiveCheckOutSide directly.
            DInvokeManager.Invoke("DeactiveCheckOutSide", DeactiveCheckOutSide, 10.0f);
        }

        /// <summary>
        /// The outside check is armed before animations are pruned. Both run only for the single
        /// animation act that fired this Update.
        /// </summary>
        private void CheckAfterAniTrigger(string Trigger)
        {
            CheckOutSideTrigger(Trigger);
            CheckRemoveAnimation(Trigger);
        }


        /// <summary>
        /// Unity calls this each frame on an enabled component, but it is empty. All per-frame work
        /// happens in the overload below, which the owner calls with its own clock.
        /// </summary>
        public void Update()
        {

        }
        /// <summary>
        /// Shifts pending timing back by CurTime, so a time base can be restarted at zero without
        /// losing queued acts. Acts already ended are skipped.
        /// </summary>
        public void ReCalcCurTime(float CurTime)
        {
            for (int act = 0; act < ActList.Count; ++act)
            {
                if (ActList[act].End)
                {
                    continue;
                }

                switch (ActList[act].type)
                {
                    case D_ACT_TYPE.Animation:
                        {
                            DActAnimation tmp = ActList[act] as DActAnimation;
                            if (tmp != null)
                            {
                                // An animation act queued for 7.0 becomes 2.0 after
                                // ReCalcCurTime(5.0). Move and rotation acts shift through their
                                // own ReCalcCurTime.
                                tmp.StartTime = tmp.StartTime - CurTime;
                            }
                        }
                        break;
                    case D_ACT_TYPE.Move:
                        {
                            DActMove tmp = ActList[act] as DActMove;
                            if (tmp != null)
                            {
                                tmp.ReCalcCurTime(CurTime);
                            }
                        }
                        break;
                    case D_ACT_TYPE.Rotation:
                        {
                            DActRotation tmp = ActList[act] as DActRotation;
                            if (tmp != null)
                            {
                                tmp.ReCalcCurTime(CurTime);
                            }
                        }
                        break;
                }
            }
        }

        // ballPos : 수비중인 땅볼 타입의 공일 경우 공 위치, 그것도 아니면 NULL
        // dwAttack 구질에서도 필요 함으로 공 위치를 구하는 게 아닌 객체를 넘기도록 수정
        public void Update(float fTime, BallPhysics Ball)
        {
            // Nothing runs without an actor, not even CurTime, so Setup calls made before
            // SetPlayer use the previous CurTime.
            if (actor == null)
            {
                return;
            }

            this.CurTime = fTime;

            // The actor is updated before this fielder's acts, so the acts below see its state for
            // this step.
            actor.Update();

            // Both catch flags are compared with strict greater-than, so they stay set during the
            // step whose fTime equals the end time.
            if (IsThrowCatchState && fTime > ThrowCatchToThrowMotionEndTime)
            {
                IsThrowCatchState = false;
            }

            if (IsHitCatchState && fTime > CatchDelayEndTime)
            {
                IsHitCatchState = false;
            }

            // 개수정 : RootMotion으로만 움직이기 때문에 생기는 방황 보정용
            if (CheckOutSide)
            {
                // When the new footstep is outside, the fielder returns to the last good position
                // and root motion stops, so the animation can no longer drag it out. Otherwise the
                // new footstep becomes the last good position.
                if (Utility.Move_PlayerPos_Check_Outside(CheckOutSideBeforePos, FootStepPos))
                {
                    this.SetPosition(CheckOutSideBeforePos);
                    if (null != animator)
                    {
                        animator.applyRootMotion = false;
                    }
                }
                else
                {
                    CheckOutSideBeforePos = FootStepPos;
                }
            }

            // 개체 자리로 이동 후 해당 자리에서의 발쪽 고도값에 따라 보정
            if (ActivateMoundCheck)
            {
                // Time.deltaTime is Unity's frame time, not the fTime argument. The mound
                // correction therefore runs at real frame rate even if the simulation clock
                // differs.
                MoundCheckTimerTick += Time.deltaTime;
                // At most one correction runs per call, and the remainder carries over. A 0.02 s
                // frame leaves 0.004 s toward the next correction.
                if (MoundCheckTimerTick > 0.016f)
                {
                    Vector3 vCurrentPos = this.gameObject.transform.position;
                    vCurrentPos = DPlayerFunc.GetMoundCheckPosition(vCurrentPos, MoundCheckYModify);
                    this.SetPosition(vCurrentPos);
                    MoundCheckTimerTick -= 0.016f;
                }

                // Leaving the mound radius switches the correction off. The else branch below can
                // turn it back on when the fielder returns.
                if (DPlayerFunc.Distance(FootStepPos, Utility.MoundPos) > DDefine.Mound_Radius)
                {
                    ActivateMoundCheck = false;
                }
            }
            else
            {
                if (MoundCheckException == false)
                {
                    // Verify_MoundCheck snaps the fielder immediately when they enter the mound
                    // radius, unless SetMoundCheckException has disabled it.
                    Verify_MoundCheck();
                }
            }

            // Only the first animation act that fires in a single Update is allowed to trigger.
            // Later animation acts wait for a later call.
            bool bPlay = false;

            // ActList.Count is read again on every pass, so acts added during the loop, such as
            // the rotation queued by StandTurn or CatchWalk, are visited in this same pass.
            for (int act = 0; act < ActList.Count; ++act)
            {
                if (ActList[act].End) continue;

                switch (ActList[act].type)
                {
                    case D_ACT_TYPE.Animation:
                        {
                            if (!bPlay)
                            {
                                DActAnimation tmp = ActList[act] as DActAnimation;
                                if (tmp != null)
                                {
                                    // When an animation fires, any stand-and-turn already running
                                    // is ended before the trigger's cleanup rules run.
                                    if (tmp.Update(fTime, LogTrigger))
                                    {
                                        // 중복 실행 에러 생길 수 있음
                                        AddActStandAndTurn(false);
                                        bPlay = true;
                                        CheckAfterAniTrigger(tmp.Trigger);
                                    }
                                }
                            }
                        }
                        break;
                    case D_ACT_TYPE.Move:
                        {
                            DActMove tmp = ActList[act] as DActMove;

                            if (tmp != null)
                            {
                                // A move act that reports true ends every StandTurn act, so the
                                // fielder does not turn on the spot while moving.
                                if (tmp.Update(fTime))
                                {
                                    this.RemoveStandAndTurn();
                                }
                            }
                        }
                        break;
                    case D_ACT_TYPE.Rotation:
                        {
                            DActRotation tmp = ActList[act] as DActRotation;
                            if (tmp != null)
                            {
                                tmp.Update(fTime);
                            }
                        }
                        break;
                    case D_ACT_TYPE.RotationToBall:
                        {
                            if (null != Ball)
                            {
                                DActRotationToBall tmp = ActList[act] as DActRotationToBall;
                                if (tmp != null)
                                {
                                    tmp.Update(fTime, Ball.GetPosition());
                                }
                            }
                        }
                        break;
                    // 서서 돌기에 대한 알고리즘 부분 수정
                    case D_ACT_TYPE.StandTurn:
                        {
                            DActStandTurn tmp = ActList[act] as DActStandTurn;

                            // When the stand-turn asks for it, a rotation toward ballOrCatcherPos
                            // is queued to start DDefine.Stand_Turn_Rotate_StartTime after this
                            // step.
                            if (tmp != null && tmp.Update(fTime, ballOrCatcherPos(), isLeftHand))
                            {
                                AddActRotation(fTime + DDefine.Stand_Turn_Rotate_StartTime, DDefine.Stand_Turn_Rotate_Duration, this.FootStepPos, ballOrCatcherPos(), false);
                            }
                        }
                        break;
                    case D_ACT_TYPE.HeadLook:
                        {
                            DActHeadLook tmp = ActList[act] as DActHeadLook;

                            if (tmp != null && null != Ball)
                            {
                                // Like RotationToBall, this case checks Ball for null before
                                // reading its position.
                                tmp.Update(fTime, Ball.GetPosition());
                            }
                        }
                        break;
                    case D_ACT_TYPE.CatchWalk:
                        {
                            DActCatchWalk tmp = ActList[act] as DActCatchWalk;
                            // When a catch-walk step reports a needed turn, a 0.1 s rotation
                            // toward its RotateTargetPos starts now, and the flag is cleared so
                            // the turn is queued only once.
                            if (tmp.Update(fTime, ballOrCatcherPos(), isLeftHand))
                            {
                                if (tmp.shouldRotate)
                                {
                                    this.AddActRotation(fTime, 0.1f, this.FootStepPos, tmp.RotateTargetPos, false);
                                    tmp.shouldRotate = false;
                                }
                            }
                            break;
                        }
                }
            }
        }

        // 변수 기본화시 사용
        public void Reset(bool bMoundCheckReset = true)
        {
            // Returns the fielder to the idle state between plays. Head look is stopped before
            // ActList is cleared, so the head-look component is also disabled and the acts do not
            // just vanish from the list.
            State = DEFENSE_STATE_TYPE.None;
            CatchDelayEndTime = 0.0f;
            StateParameter = 0;

            // float.MaxValue means no hustle or backup time has been recorded. The Renew methods
            // keep only smaller values.
            BestHustleTime = float.MaxValue;
            BestBackupTime = float.MaxValue;

            StopHeadLookAt();

            ActList.Clear();

            // The outside check goes off and root motion is restored, and the last good position
            // is zeroed.
            DeactiveCheckOutSide();
            CheckOutSideBeforePos = Vector3.zero;

            goDugoutType = -1;
            goDugoutTime = -1.0f;

            roundingStartTime = -1f;
            RoundingType = ROUNDING_TYPE.None;

            OriginalFeetBaseCover = false;

            // Passing false keeps the mound state and the actor's IKStateMachineHash, so a fielder
            // on the mound is not dropped to ground level mid-play.
            if (bMoundCheckReset)
            {
                actor.IKStateMachineHash = -1;
                MoundCheckException = false;
                ActivateMoundCheck = false;
                MoundCheckTimerTick = 0.0f;
                MoundCheckYModify = 0.0f;
            }
        }

        /// <summary>
        /// Mathf.Lerp clamps its factor to 0..1, so speed rises linearly up to
        /// Full_Speed_Reach_Dist and stays at Safe_Zone_Speed beyond it. With start 1, top 5 and
        /// reach distance 10, a distance of 2.5 gives 2 m/s.
        /// </summary>
        public float Safe_Speed_By_Dist(float fDist)
        {
            return Mathf.Lerp(Safe_Zone_Start_Speed, Safe_Zone_Speed, fDist / Full_Speed_Reach_Dist);
        }


        public float Safe_Speed_By_Time(float fTime)
        {
            // The ramp time is set as the reach distance at top speed. With 10 m and 5 m/s, the
            // ramp is 2 s, so at 1 s the speed is Lerp(1, 5, 0.5) = 3.
            float fFullSpeedReachTime = Full_Speed_Reach_Dist / Safe_Zone_Speed;
            return Mathf.Lerp(Safe_Zone_Start_Speed, Safe_Zone_Speed, fTime / fFullSpeedReachTime);
        }

        /// <summary>
        /// Same clamped ramp as Safe_Speed_By_Dist, but with the tough-zone speeds.
        /// </summary>
        public float Tough_Speed_By_Dist(float fDist)
        {
            return Mathf.Lerp(Tough_Zone_Start_Speed, Tough_Zone_Speed, fDist / Full_Speed_Reach_Dist);
        }

        public float Tough_Speed_By_Time(float fTime)
        {
            float fFullSpeedReachTime = Full_Speed_Reach_Dist / Tough_Zone_Speed;
            return Mathf.Lerp(Tough_Zone_Start_Speed, Tough_Zone_Speed, fTime / fFullSpeedReachTime);
        }

        /// <summary>
        /// Same clamped ramp with the dynamic-zone speeds. No _By_Time variant exists for this
        /// zone.
        /// </summary>
        public float Dynamic_Speed_By_Dist(float fDist)
        {
            return Mathf.Lerp(Dynamic_Zone_Start_Speed, Dynamic_Zone_Speed, fDist / Full_Speed_Reach_Dist);
        }

        // Fence 플레이 계산
        public float FencePlay_Reach_Time(float FenceHitTime, float FenceHitForce, Vector3 FenceImpactPos, Vector3 TargetPos)
        {
            // The out values are discarded, and only the total reach time is returned.
            Vector3 dummy;
            float dummyStopTime;
            float dummyDelay;
            return FencePlay_Reach_Time(FenceHitTime, FenceHitForce, FenceImpactPos, TargetPos, out dummy, out dummyStopTime, out dummyDelay);
        }

        // FencePlay 대기 시간, 위치를 반환하기 위해 2번째 인자를 추가한 버전
        public float FencePlay_Reach_Time(float FenceHitTime, float FenceHitForce, Vector3 FenceImpactPos, Vector3 TargetPos, out Vector3 fencePlay1Pos, out float fencePlay1StopTime, out float fencePlayDelay)
        {
            // The vectors are copies, so flattening them does not touch the caller's values. The
            // distances below are then horizontal.
            TargetPos.y = FenceImpactPos.y = 0.0f;

            // 타구 세기에 따라 FencePlay의 정도가 달라짐.	
            float fLerpValue = (FenceHitForce - DDefine.FencePlayMinDistForce) / (DDefine.FencePlayMaxDistForce - DDefine.FencePlayMinDistForce);
            // 타구 세기에 따라 FencePlay1을 수행하는 거리 결정	
            float fDistanceToFirstStop = Mathf.Lerp(DDefine.FencePlayMinDist, DDefine.FencePlayMaxDist, fLerpValue);
            // Fence부딛힌 위치에서 FencePlay1의 지점으로 향하는 방향 벡터	
            Vector3 vDirToFirstStop = Vector3.Normalize(this.FootStepPos - TargetPos);
            // Fence 부딛힌 위치에서 fencePlay1Pos로 향하는 벡터를 구해서	
            // Fence 부딛힌 위치 + 벡터 = fencePlay1Pos를 구함.	
            fencePlay1Pos = FenceImpactPos + fDistanceToFirstStop * vDirToFirstStop;
            // 내 위치에서 fencePlay1Pos까지 거리와 시간	
            float fDistMeToFirstStop = Vector3.Distance(fencePlay1Pos, this.FootStepPos);
            // The time to the first stop is the distance divided by the tough speed for that whole
            // distance, so a longer run uses a higher speed.
            fencePlay1StopTime = fDistMeToFirstStop / Tough_Speed_By_Dist(fDistMeToFirstStop);
            // fencePlay1Pos에서 대기해야 하는 시간	
            // 감이 없으므로 공이 날아오는 시간의.3초 전에는 도착해야 한다고 정의하자	
            float fEarlyArriveTime = FenceHitTime - 0.3f;
            // If the first stop cannot be reached by 0.3 s before FenceHitTime, the stop is moved
            // to the point the fielder can reach by then on the line toward TargetPos. With
            // FenceHitTime 2.0, the deadline is 1.7 s.
            if (fencePlay1StopTime > fEarlyArriveTime)
            {
                // With a tough start of 1.5, a top of 8 and a reach distance of 10, the ramp lasts
                // 1.25 s. At 1.7 s the clamped speed is 8, so the stop is 13.6 m toward the
                // target.
                float fSpeedEarlyArrive = Tough_Speed_By_Time(fEarlyArriveTime);
                float fDistEarlyArrive = fSpeedEarlyArrive * fEarlyArriveTime;
                fencePlay1Pos = this.FootStepPos + fDistEarlyArrive * Vector3.Normalize(TargetPos - this.FootStepPos);
                fencePlay1StopTime = fEarlyArriveTime;
            }

            // fencePlay1Pos에서 최종 목적지(타구 위치)까지의 거리와 시간	
            float fDistSecond = Vector3.Distance(fencePlay1Pos, TargetPos);
            float fFirstStopToTargetTime = fDistSecond / Tough_Speed_By_Dist(fDistSecond);
            // 타구 세기에 따라 FencePlay1에서 대기해야 하는 시간	
            fencePlayDelay = Mathf.Lerp(0.0f, this.Fence_Play_Delay, fLerpValue);
            // The total is the fence hit time, plus the wait at the first stop, plus the run from
            // there to TargetPos at tough speed.
            return FenceHitTime + fencePlayDelay + fFirstStopToTargetTime;
        }

        public float Catch_Reach_Time(Vector3 TargetPos, HIT_CATCH_SPEED_TYPE speedType)
        {
            // Straight-line distance from the footstep, with the target used as given, including
            // any height it has.
            float dist = Vector3.Distance(FootStepPos, TargetPos);

            if (dist < 0.0f)
            {
                return DDefine.CatchReactionTime;
            }

            float speed;
            switch (speedType)
            {
                case HIT_CATCH_SPEED_TYPE.SafeSpeed:
                default:
                    // Any speed type not listed falls through to the safe curve.
                    speed = Safe_Speed_By_Dist(dist);
                    break;
                case HIT_CATCH_SPEED_TYPE.ToughSpeed:
                    speed = Tough_Speed_By_Dist(dist);
                    break;
                case HIT_CATCH_SPEED_TYPE.DynamicSpeed:
                    speed = Dynamic_Speed_By_Dist(dist);
                    break;
            }

            // With safe start 1, top 5 and reach distance 10, a 10 m target is reached in 10 / 5 =
            // 2 s. Pitcher and catcher get DDefine.Pitcher_Delay on top.
            var fTime = dist / speed;

            if (OnDelay) fTime += DDefine.Pitcher_Delay;

            return fTime;
        }

        
        /// <summary>
        /// Average speed needed to cover the distance in the given time. For the pitcher and
        /// catcher the delay is taken off first. A time at or below the delay, or zero for the
        /// others, gives infinity.
        /// </summary>
        public float GetAverageSpeed(Vector3 StartPos, Vector3 TargetPos, float Time)
        {
            float AverageSpeed;

            if (this.OnDelay)
            {
                // pitcher, catcher에 대한 딜레이 타임이 있음으로
                float remainTime = Time - DDefine.Pitcher_Delay;
                AverageSpeed = remainTime > 0.0f ? Vector3.Distance(StartPos, TargetPos) / remainTime : float.PositiveInfinity;
            }
            else
            {
                // With a positive distance and zero Time this is infinity. With zero distance as
                // well, the float division gives NaN, and every comparison against NaN in the zone
                // tests is false.
                AverageSpeed = Vector3.Distance(StartPos, TargetPos) / (Time);
            }

            return AverageSpeed;
        }

        
        public bool IsToughZone(Vector3 StartPos, Vector3 TargetPos, float Time)
        {
            // The vectors are copies, so only this method sees them flattened. The distance and
            // average speed are measured on the ground plane.
            TargetPos.y = StartPos.y = 0.0f;
            float dist = Vector3.Distance(StartPos, TargetPos);

            float AverageSpeed = GetAverageSpeed(StartPos, TargetPos, Time);

            // Tough means faster than the safe curve allows at that distance, but no faster than
            // the tough curve. An average speed exactly on the safe value is still safe.
            if ((AverageSpeed > Safe_Speed_By_Dist(dist)) &&
                (AverageSpeed <= Tough_Speed_By_Dist(dist)))
            {
                return true;
            }
            return false;
        }

        
        public bool IsDynamicZone(Vector3 StartPos, Vector3 TargetPos, float Time)
        {
            TargetPos.y = StartPos.y = 0.0f;
            float dist = Vector3.Distance(StartPos, TargetPos);
            float AverageSpeed = GetAverageSpeed(StartPos, TargetPos, Time);

            // Anything faster than the tough curve counts as dynamic, with no upper bound, so an
            // unreachable ball also lands here.
            if (AverageSpeed > Tough_Speed_By_Dist(dist))
            {
                return true;
            }
            return false;
        }


        public void SetReady(float LRValue, float LHValue, int forceID = -1, bool bForce = false)
        {
            // Ready codes are 11 for the catcher, 21 for an infielder, 22 for the third baseman
            // and 23 for an outfielder. An unbound role reaches actor.isInfielder, so SetReady
            // needs a bound actor.
            int defenseType = 1;

            switch (DefenseRole)
            {
                case E_PLAYER_POSITION.ePP_C:
                    defenseType = 11;
                    break;
                default:
                    if (actor.isInfielder)
                    {
                        defenseType = 21;
                        if (DefenseRole == E_PLAYER_POSITION.ePP_3B)
                        {
                            defenseType = 22;
                        }
                    }
                    else
                    {
                        defenseType = 23;
                    }
                    break;
            }

            // Only positive forceID values override the role's code. The default of -1 and zero
            // leave it alone.
            if (forceID > 0)
            {
                defenseType = forceID;
                SetParameter("DefenseReadyType", forceID);
            }

            SetParameter("DefenseReadyType", defenseType);
            SetParameterBool("LeftHand", isLeftHand);
            SetParameterBool("Infielder", actor.isInfielder);

            // With bForce, the matching ready state plays immediately. Forced codes 100, 101 and
            // 201 have states of their own, and any other code plays nothing. Without bForce, the
            // DefenseReady trigger lets the animator pick the state from the parameters just set.
            if (bForce)
            {
                switch (defenseType)
                {
                    case 11:
                        animator.Play("DEFENDER.CATCHER.C_DEFENSE.HD_defense_ready_1");
                        break;
                    case 21:
                        animator.Play("DEFENDER.DEFENSE.READY.INFIELDER_READY1");
                        break;
                    case 22:
                        animator.Play("DEFENDER.DEFENSE.READY.INFIELDER_READY2");
                        break;
                    case 23:
                        animator.Play("DEFENDER.DEFENSE.READY.OUTFIELDER_READY1");
                        break;
                    case 100:                        
                        animator.Play("DEFENDER.DEFENSE.READY.1B_BaseDefense_Wait");
                        break;
                    case 101:
                        animator.Play("DEFENDER.DEFENSE.READY.1B_Move_Run_Defense_Wait_start");
                        break;
                    case 201:
                        animator.Play("DEFENDER.DEFENSE.READY.LINEDRIVE_WAIT");
                        break;
                    default:
                        break;
                }
            }
            else
            {
                SetTrigger("DefenseReady");
            }

            // Getting ready always ends the outside check and restores root motion.
            DeactiveCheckOutSide();
        }

        public void SetPosition(Vector3 vPos)
        {
            // Unity's overloaded null test also treats a destroyed GameObject as null, so a call
            // after destruction is ignored.
            if (this.gameObject == null)
            {
                return;
            }

            // Without a model the raw position is applied with its Y kept. With a model, every
            // path sets Y by the rules below before model.SetPosition.
            if (model == null)
            {
                this.gameObject.transform.position = vPos;
            }
            else
            {
                // Mound - iKSetting True인 케이스
                if (ActivateMoundCheck)
                {
                    vPos = DPlayerFunc.GetMoundCheckPosition(vPos, MoundCheckYModify);
                }
                // iKSetting False, 투수인 케이스
                else
                {
                    // Outside an active mound check, only the pitcher keeps a height, which is the
                    // requested Y plus MoundCheckYModify. Everyone else is put on Y = 0.
                    if (DefenseRole == E_PLAYER_POSITION.ePP_P)
                    {
                        vPos.y = vPos.y + MoundCheckYModify;
                    }
                    else
                    {
                        vPos.y = 0.0f;
                    }
                }
                model.SetPosition(vPos, true);
            }
        }

        public void SetRotation(Quaternion rotation)
        {
            if (this.gameObject == null)
            {
                return;
            }

            // Rotation goes straight to the transform, with none of the model handling that
            // SetPosition applies.
            this.gameObject.transform.rotation = rotation;
        }

        #region Animator Param
        /// <summary>
        /// The animator wrappers forward to AniParamFunc with the bound actor. Acts receive these
        /// as delegates, so every trigger and parameter they set goes through the same actor.
        /// </summary>
        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration, int layer, float fixedTimeOffset)
        {
            AniParamFunc.CrossFadeInFixedTime(actor, stateName, fixedTransitionDuration, layer, fixedTimeOffset);
        }
        public void SetTrigger(string Trigger)
        {
            AniParamFunc.SetTrigger(actor, Trigger);
        }

        public void ResetTrigger(string Trigger)
        {
            AniParamFunc.ResetTrigger(actor, Trigger);
        }

        public void SetParameter(string szParameter, int value)
        {
            AniParamFunc.SetInt(actor, szParameter, value);
        }

        // GetAnimatorParamInt
        public int GetParameter(string szParameter)
        {
            return AniParamFunc.GetInt(actor, szParameter);
        }
       
        public bool GetParameterBool(string szParameter)
        {
            return AniParamFunc.GetBool(actor, szParameter);
        }

        public void SetParameterBool(string szParameter, bool value)
        {
            AniParamFunc.SetBool(actor, szParameter, value);
        }

        public void SetParameterFloat(string szParameter, float value)
        {
            AniParamFunc.SetFloat(actor, szParameter, value);
        }
        #endregion





        // ==========================================================
        // ACT Clear Funciton
        // ==========================================================
        public void ClearMovemet()
        {
            // Calls ForceEnd on every Move act in the list, including ones already ended.
            for (int act = 0; act < ActList.Count; ++act)
            {
                switch (ActList[act].type)
                {
                    case D_ACT_TYPE.Move:
                        {
                            DActMove tmp = ActList[act] as DActMove;
                            if (tmp != null)
                            {
                                tmp.ForceEnd();
                            }
                        }
                        break;
                }
            }
        }

        // 회전 막기
        public void ClearRotation(bool bStarted = false)
        {
            // With bStarted true, only rotations already under way are ended and queued ones stay.
            // With false, every rotation act is ended.
            for (int act = 0; act < ActList.Count; ++act)
            {
                switch (ActList[act].type)
                {
                    case D_ACT_TYPE.Rotation:
                        {
                            DActRotation tmp = ActList[act] as DActRotation;
                            if (tmp != null)
                            {
                                if (bStarted)
                                {

                                    if (false == tmp.Start)
                                    {
                                        continue;
                                    }
                                }
                                tmp.End = true;
                            }
                        }
                        break;
                }
            }
        }

        // 시작 하지 않은 애니메이션 제거
        public void ClearNotStartAct(D_ACT_TYPE type = D_ACT_TYPE.None, float fTime = -1f)
        {
            // D_ACT_TYPE.None matches every act type. fTime defaults to -1, which with
            // non-negative start times makes the time rules below cover every act.
            for (int act = 0; act < ActList.Count; ++act)
            {
                if (D_ACT_TYPE.None != type && type != ActList[act].type)
                {
                    continue;
                }

                switch (ActList[act].type)
                {
                    case D_ACT_TYPE.Animation:
                        {
                            DActAnimation tmp = ActList[act] as DActAnimation;
                            if (tmp != null)
                            {
                                //시간에 따른 삭제.
                                if (tmp.StartTime < fTime)
                                {
                                    continue;
                                }

                                // Animation acts that have already started are kept. Only those
                                // still waiting are ended.
                                if (false == tmp.Start)
                                    tmp.End = true;
                            }
                        }
                        break;
                    case D_ACT_TYPE.Move:
                        {
                            DActMove tmp = ActList[act] as DActMove;
                            if (tmp != null)
                            {
                            }
                        }
                        break;
                    case D_ACT_TYPE.Rotation:
                        {
                            DActRotation tmp = ActList[act] as DActRotation;
                            if (tmp != null)
                            {
                                // A rotation is ended if it starts after fTime or is still running
                                // at fTime, whether or not it has started. With fTime -1, any
                                // rotation starting at 0 or later is ended.
                                if (tmp.StartTime > fTime || (tmp.StartTime <= fTime && tmp.fTargetTime > fTime))
                                {
                                    tmp.End = true;
                                }
                            }
                        }
                        break;
                    case D_ACT_TYPE.StandTurn:
                        {
                            DActStandTurn tmp = ActList[act] as DActStandTurn;
                            if (tmp != null)
                            {
                                // StandTurn, WalkAround and CatchWalk acts are ended whatever
                                // their timing.
                                tmp.End = true;
                            }
                        }
                        break;
                    case D_ACT_TYPE.HeadLook:
                        {
                            DActHeadLook tmp = ActList[act] as DActHeadLook;
                            if (tmp != null)
                            {
                                if (tmp.StartTime < fTime)
                                {
                                    continue;
                                }
                                if (false == tmp.Start)
                                    tmp.End = true;
                            }
                        }
                        break;
                    case D_ACT_TYPE.WalkAround:
                        {
                            DActWalkAround tmp = ActList[act] as DActWalkAround;
                            if (tmp != null)
                            {
                                tmp.End = true;
                            }
                        }
                        break;
                    case D_ACT_TYPE.CatchWalk:
                        {
                            DActCatchWalk tmp = ActList[act] as DActCatchWalk;
                            if (tmp != null)
                            {
                                tmp.End = true;
                            }
                        }
                        break;
                }
            }
        }

        // ==========================================================
        // ACT Add Funciton
        // ==========================================================
        public void AddActMoveAccel(float StartTime, float EndTime, Vector3 startPos, Vector3 endPos, bool bAtStartTimePos = false)
        {
            // Unlike AddActMove, this passes true and Full_Speed_Reach_Dist to Setup. Both bind
            // GetFootStepPos and SetPosition, so the act moves the fielder under SetPosition's
            // height rules.
            DActMove tmpMove = new DActMove();
            tmpMove.GetPos = GetFootStepPos;
            tmpMove.SetPos = this.SetPosition;
            tmpMove.Setup(StartTime, EndTime, startPos, endPos, bAtStartTimePos, true, Full_Speed_Reach_Dist);
            ActList.Add(tmpMove);
        }

        public void AddActMove(float StartTime, float EndTime, Vector3 startPos, Vector3 endPos, bool bAtStartTimePos = false)
        {
            DActMove tmpMove = new DActMove();
            tmpMove.GetPos = GetFootStepPos;
            tmpMove.SetPos = this.SetPosition;
            tmpMove.Setup(StartTime, EndTime, startPos, endPos, bAtStartTimePos);
            ActList.Add(tmpMove);
        }

        public void AddActRotation(float StartTime, float Durtation, Vector3 origPos, Vector3 targetPos, bool bThrow = false,  bool bForceOrigPos = false, bool bReverseThrow = false)
        {
            // Both points are flattened before the rotation is reserved, so the turn is about the
            // vertical axis only.
            origPos.y = targetPos.y = 0.0f;
            DActRotation tmpMove = new DActRotation();
            tmpMove.SetTarget(gameObject.transform);
            tmpMove.GetPos = GetFootStepPos;
            if (bThrow)
            {
                // For throw turns, bReverseThrow flips the handedness passed in, so a left-hander
                // turns as a right-hander would. Non-throw turns pass the real handedness and
                // bForceOrigPos.
                tmpMove.ReserveRotate(origPos, targetPos, Durtation, StartTime, true, (!bReverseThrow ? isLeftHand : !isLeftHand));
            }
            else
            {
                tmpMove.ReserveRotate(origPos, targetPos, Durtation, StartTime, false, isLeftHand, bForceOrigPos);
            }            
            ActList.Add(tmpMove);
        }

        public void AddActRotationToBall(float StartTime, float Durtation)
        {
            DActRotationToBall tmpMove = new DActRotationToBall();
            tmpMove.Setup(gameObject.transform, StartTime, Durtation);
            ActList.Add(tmpMove);
        }

        /// <summary>
        /// The act fires Trigger through SetTrigger once its StartTime is reached in Update. An
        /// empty param name means that parameter is not attached, so the default value of -1 is
        /// sent only when a name is given.
        /// </summary>
        public void AddActAnimation(float StartTime, string Trigger, string param1 = "", int value1 = -1, string param2 = "", int value2 = -1)
        {
            DActAnimation tmpAct = new DActAnimation();
            tmpAct.SetTrigger = this.SetTrigger;
            tmpAct.SetParameter = this.SetParameter;
            tmpAct.StartTime = StartTime;
            tmpAct.Trigger = Trigger;
            if (param1.Length > 0)
            {
                tmpAct.Parameter.Add(param1, value1);
            }
            if (param2.Length > 0)
            {
                tmpAct.Parameter.Add(param2, value2);
            }
            ActList.Add(tmpAct);
        }

        public void AddHeadLook(float StartTime, float EndTime, float weight)
        {
            // Nothing is queued when there is no model or no NewHeadLookComponent.
            if (model == null || null == model.NewHeadLookComponent)
            {
                return;
            }

            bool bNotFind = false;
            // Every HeadLook act already in the list is set up again with the new times and
            // weight, including ones already ended, instead of a second act being added.
            for (int i = 0; i < ActList.Count; ++i)
            {
                if (D_ACT_TYPE.HeadLook == ActList[i].type)
                {
                    DActHeadLook tmpMoveHeadLook = ActList[i] as DActHeadLook;
                    if (tmpMoveHeadLook != null)
                    {
                        tmpMoveHeadLook.GetPlayerPos = GetFootStepPos;
                        tmpMoveHeadLook.Setup(model.NewHeadLookComponent, StartTime, EndTime, weight);
                    }
                    bNotFind = true;
                }
            }
            // A new HeadLook act is created only when the list holds no HeadLook act at all.
            if (bNotFind == false)
            {
                DActHeadLook tmpMoveHeadLook = new DActHeadLook();
                tmpMoveHeadLook.GetPlayerPos = GetFootStepPos;
                tmpMoveHeadLook.Setup(model.NewHeadLookComponent, StartTime, EndTime, weight);
                ActList.Add(tmpMoveHeadLook);
            }
        }


        /// <summary>
        /// Each HeadLook act gets SetEnd, and the component is also disabled so the head stops
        /// tracking at once.
        /// </summary>
        public void StopHeadLookAt()
        {
            for (int i = 0; i < ActList.Count; ++i)
            {
                if (D_ACT_TYPE.HeadLook == ActList[i].type)
                {
                    DActHeadLook tmpMoveHeadLook = ActList[i] as DActHeadLook;
                    if (tmpMoveHeadLook != null)
                    {
                        tmpMoveHeadLook.SetEnd();
                    }
                }
            }

            if (model != null && null != model.NewHeadLookComponent)
            {
                model.NewHeadLookComponent.enabled = false;
            }
        }

        /// <summary>
        /// Ends only waiting animation acts with exactly this trigger. Ones already started play
        /// out.
        /// </summary>
        public void RemoveActAnimation(string Trigger)
        {
            for (int i = 0; i < ActList.Count; ++i)
            {
                switch (ActList[i].type)
                {
                    case D_ACT_TYPE.Animation:
                        {
                            DActAnimation tmp = ActList[i] as DActAnimation;
                            if (tmp != null)
                            {
                                if (false == tmp.Start)
                                {
                                    if (tmp.Trigger == Trigger)
                                    {
                                        tmp.End = true;
                                    }
                                }
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// True only when a StandTurn act has started and has not yet ended. Queued or finished
        /// ones do not count.
        /// </summary>
        public bool IsStandTurnOnPlay()
        {
            for (int i = 0; i < ActList.Count; ++i)
            {
                if (ActList[i].Start && false == ActList[i].End && D_ACT_TYPE.StandTurn == ActList[i].type)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Ends every StandTurn act, queued or running. AddActStandAndTurn(false) ends only running
        /// ones.
        /// </summary>
        public void RemoveStandAndTurn()
        {
            for (int i = 0; i < ActList.Count; ++i)
            {
                if (ActList[i].type == D_ACT_TYPE.StandTurn)
                {
                    ActList[i].End = true;
                }
            }
        }

        // float탄 대응 로직
        public void AddActStandAndTurn(bool bActive, float StartTime = -1)
        {
            // When active, any existing StandTurn acts are set up again with the new StartTime. A
            // new act, with trigger and float-parameter delegates, is added only when none exists.
            if (bActive)
            {
                bool bAnimation = false;
                for (int i = 0; i < ActList.Count; ++i)
                {
                    if (ActList[i].type == D_ACT_TYPE.StandTurn)
                    {
                        DActStandTurn tmpMoveHeadLook = ActList[i] as DActStandTurn;
                        if (tmpMoveHeadLook != null)
                        {
                            tmpMoveHeadLook.Setup(StartTime, this.gameObject.transform);
                        }
                        bAnimation = true;
                    }
                }

                if (!bAnimation)
                {
                    DActStandTurn tmpAct = new DActStandTurn();
                    tmpAct.Setup(StartTime, this.gameObject.transform);
                    tmpAct.SetTrigger = this.SetTrigger;
                    tmpAct.SetParameter = this.SetParameterFloat;
                    ActList.Add(tmpAct);
                }
            }
            else
            {
                // Deactivating ends only StandTurn acts already running, so a turn queued for
                // later still happens.
                for (int i = 0; i < ActList.Count; ++i)
                {
                    if (ActList[i].type == D_ACT_TYPE.StandTurn && ActList[i].Start && !ActList[i].End)
                    {
                        ActList[i].End = true;
                    }
                }
            }
        }

        public void AddActCatchWalk(bool bActive, Vector3 TargetPos, float StartTime, float EndTime)
        {
            // Same reuse rule as AddActStandAndTurn: existing CatchWalk acts are set up again with
            // the new times and target, and a new one is added only when none exists. The new act
            // also gets the bool-parameter delegate.
            if (bActive)
            {
                bool bAnimation = false;
                for (int i = 0; i < ActList.Count; ++i)
                {
                    if (ActList[i].type == D_ACT_TYPE.CatchWalk)
                    {
                        DActCatchWalk tmpMoveHeadLook = ActList[i] as DActCatchWalk;
                        if (tmpMoveHeadLook != null)
                        {
                            tmpMoveHeadLook.Setup(StartTime, EndTime, this.gameObject.transform, TargetPos);
                        }
                        bAnimation = true;
                    }
                }

                if (!bAnimation)
                {
                    DActCatchWalk tmpAct = new DActCatchWalk();
                    tmpAct.Setup(StartTime, EndTime, this.gameObject.transform, TargetPos);
                    tmpAct.SetTrigger = this.SetTrigger;
                    tmpAct.SetParameter = this.SetParameterFloat;
                    tmpAct.SetParameterBool = SetParameterBool;
                    ActList.Add(tmpAct);
                }
            }
            else
            {
                List<int> RemoveList = new List<int>();
                for (int i = 0; i < ActList.Count; ++i)
                {
                    if (ActList[i].type == D_ACT_TYPE.CatchWalk)
                    {
                        RemoveList.Add(i);
                    }
                }
                for (int i = 0; i < RemoveList.Count; ++i)
                {
                    ActList.Remove(ActList[RemoveList[i]]);
                }
            }
        }

        /// <summary>
        /// Keyed by rewind timing, with one entry per timing. Each RecordPosition call replaces the
        /// earlier entry for that timing.
        /// </summary>
        public Dictionary<DEFENSE_REWIND_TIMING, Vector3> RecordedPosition = new Dictionary<DEFENSE_REWIND_TIMING, Vector3>();
        public Dictionary<DEFENSE_REWIND_TIMING, Quaternion> RecordedRotation = new Dictionary<DEFENSE_REWIND_TIMING, Quaternion>();

        public void RecordPosition(DEFENSE_REWIND_TIMING timing)
        {
            // Nothing is recorded without a model, so a later lookup for that timing finds
            // whatever was stored before, or nothing.
            if (this.gameObject == null || model == null || model.gameObject == null)
            {
                return;
            }

            // The old entry is removed first because Dictionary.Add throws on a key that already
            // exists.
            if (RecordedPosition.ContainsKey(timing))
            {
                RecordedPosition.Remove(timing);
            }

            if (RecordedRotation.ContainsKey(timing))
            {
                RecordedRotation.Remove(timing);
            }

            // The full footstep position with its height is stored, so mound height is kept for
            // later replay.
            RecordedPosition.Add(timing, FootStepPosY);
            RecordedRotation.Add(timing, this.gameObject.transform.rotation);
        }

        public Vector3 GetRecordPosition(DEFENSE_REWIND_TIMING timing)
        {

            // TryGetValue writes default(Vector3) on a miss, so an unrecorded timing gives
            // Vector3.zero.
            Vector3 temp = Vector3.zero;
            RecordedPosition.TryGetValue(timing, out temp);
            return temp;
        }

        public Quaternion GetRecordRotation(DEFENSE_REWIND_TIMING timing)
        {
            Quaternion temp = Quaternion.identity;
            RecordedRotation.TryGetValue(timing, out temp);
            return temp;
        }

        public void SetToughDynamicCatchChance()
        {
            // The chance is compared with a uniform draw from 0 to 100, so it reads as a
            // percentage. A chance of 30 succeeds about 30 times in 100, and 100 or more always
            // succeeds.
            if (Tough_Zone_Chance > UnityEngine.Random.Range(0.0f, 100.0f))
            {
                ToughCatch = true;
            }
            else
            {
                ToughCatch = false;
            }

            // The pitcher never gets DynamicCatch, whatever the roll.
            if (Dynamic_Zone_Chance > UnityEngine.Random.Range(0.0f, 100.0f) && DefenseRole != E_PLAYER_POSITION.ePP_P)
            {
                DynamicCatch = true;
            }
            else
            {
                DynamicCatch = false;
            }

            Debug.LogFormat("{0} 선수의 이번 타구 터프 캐치(확률{1}%) : {2}, 다이나믹 캐치(확률{3}%) : {4}", DefenseRole, Tough_Zone_Chance * 100f, ToughCatch, Dynamic_Zone_Chance * 100f, DynamicCatch);
        }

        // 라인 드라이브 성공 여부
        public bool CheckLineDriveChance(float ratio)
        {
            // The caller's ratio is scaled by this fielder's line-drive chance before the
            // percentage roll.
            float resultRatio = ratio * Linedrive_Chance;
            return Utility.CheckRandomPer100(resultRatio);
        }

        // ==========================================================
        // Hustle
        // ==========================================================
        private float BestHustleTime = float.MaxValue;
        private float BestBackupTime = float.MaxValue;

        /// <summary>
        /// Keeps the earliest time offered since the last Reset. BoundBallCatchCheck offers a time
        /// whenever a tough or dynamic catch was not granted.
        /// </summary>
        public void RenewBestHustle(float fTime)
        {
            if (BestHustleTime > fTime)
            {
                BestHustleTime = fTime;
            }
        }

        /// <summary>
        /// Keeps the earliest time offered since the last Reset. BoundBallCatchCheck offers a time
        /// whenever the ball is within the safe curve.
        /// </summary>
        public void RenewBestBackup(float fTime)
        {
            if (BestBackupTime > fTime)
            {
                BestBackupTime = fTime;
            }
        }

        public float GetBestHustleTime()
        {
            return BestHustleTime;
        }

        public float GetBestBackupTime()
        {
            return BestBackupTime;
        }


        /// <summary>
        /// Switches on the per-frame mound correction in Update and restarts its timer, without
        /// snapping position at once.
        /// </summary>
        public void ActiveMoundCheck()
        {
            ActivateMoundCheck = true;
            MoundCheckTimerTick = 0.0f;
        }

        /// <summary>
        /// Always resets the height offset to zero first. Setting the exception also stops any
        /// active mound correction, and Update then skips the automatic check.
        /// </summary>
        public void SetMoundCheckException(bool bFlag)
        {
            SetMoundCheckHeightModify(0.0f);
            MoundCheckException = bFlag;
            if (MoundCheckException)
            {
                ActivateMoundCheck = false;
            }
        }

        private void Verify_MoundCheck()
        {
            // 마운드 위에 있으면

            if (DPlayerFunc.Distance(FootStepPos, Utility.MoundPos) < DDefine.Mound_Radius)
            {
                // 개체 자리로 이동 후 해당 자리에서의 발쪽 고도값에 따라 보정
                ActivateMoundCheck = true;

                // On entering the mound radius, the fielder is corrected in the same call instead
                // of waiting for the next 0.016 s tick.
                Vector3 vCurrentPos = this.gameObject.transform.position;

                vCurrentPos = DPlayerFunc.GetMoundCheckPosition(vCurrentPos, MoundCheckYModify);

                this.SetPosition(vCurrentPos);
                MoundCheckTimerTick = 0.0f;
            }
        }

        /// <summary>
        /// Read by SetPosition and by the mound correction, so it takes effect on the next position
        /// set.
        /// </summary>
        public void SetMoundCheckHeightModify(float fMod)
        {
            MoundCheckYModify = fMod;
        }

        /// <summary>
        /// Reports whether this fielder can take a bounding ball at targetPos within fTime, and
        /// which catch zone applies. catchZone stays HANDLING unless a tough or dynamic catch is
        /// granted.
        /// </summary>
        public bool BoundBallCatchCheck(Vector3 targetPos, float fTime, out byte catchZone)
        {
            catchZone = (byte)FIELDER_CATCH_TYPE.HANDLING;
            
            Vector3 StartPos = this.FootStepPos;

            targetPos.y = 0.0f;
            float dist = Vector3.Distance(StartPos, targetPos);
            float AverageSpeed = GetAverageSpeed(StartPos, targetPos, fTime);

            // Hypothetical example with safe 1 to 5, tough 1.5 to 8 and a reach distance of 10. A
            // 10 m run in 1.6 s needs 6.25 m/s, which is above 5 and at most 8, so it is tough. It
            // succeeds only if ToughCatch was rolled; otherwise fTime is offered as a hustle time.
            if ((AverageSpeed > Safe_Speed_By_Dist(dist)))
            {
                if (AverageSpeed > Tough_Speed_By_Dist(dist))
                {
                    if (DynamicCatch)
                    {
                        catchZone = (byte)FIELDER_CATCH_TYPE.DYNAMIC;
                    }
                    else
                    {
                        RenewBestHustle(fTime);
                    }
                    return DynamicCatch;
                }
                else
                {
                    if (ToughCatch)
                    {
                        catchZone = (byte)FIELDER_CATCH_TYPE.TOUGH;
                    }
                    else
                    {
                        RenewBestHustle(fTime);
                    }

                    return ToughCatch;
                }
            }
            // Within the safe curve the catch always succeeds, and fTime is offered as a backup
            // time.
            RenewBestBackup(fTime);
            return true;
        }

    }
}
