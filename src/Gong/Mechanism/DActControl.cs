/*
 * Runs timed gameplay steps against a clock held by a DefenseManager. DInvokeManager keeps one
 * static list of delayed callbacks that fire once CurTime reaches their target, and it does
 * nothing until SetManager has been given a manager. DUserControllManager uses the state of
 * several managers to decide whether a base-button press can act now or must be stored in
 * ReservedBase. The DAct subclasses are each one timed step, such as an animation trigger, a walk,
 * a head look, a move or a rotation, and the caller drives each one with Update and the current
 * time. Acts use Start and End flags and work through delegates or a Transform that must be
 * assigned before Update. DActFunc turns ball height and direction into integer animation
 * parameters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace Gong.Mechanism
{
    /// <summary>
    /// One pending callback tied to a string key. It fires at most once per Set, and after it fires
    /// or is cancelled it stays inert until Set is called again.
    /// </summary>
    public class DInvoke
    {
        private string key;
        /// <summary>
        /// Absolute time on the manager's clock, because DInvokeManager.Invoke has already added
        /// CurTime to the requested delay.
        /// </summary>
        private float targetTime;
        private InvokeFunc func;
        /// <summary>
        /// True after the callback has run or SetEnd was called. Set clears it, so an instance can
        /// be armed again.
        /// </summary>
        private bool end;

        public DInvoke()
        {
        }

        public void Set(string k, InvokeFunc f, float t)
        {
            end = false;
            key = k;
            func = f;
            targetTime = t;
        }
        /// <summary>
        /// The comparison includes equality, so a target of 3.0 fires on an Update at exactly 3.0.
        /// The callback runs before end is set, so if it throws, end stays false and the callback
        /// is tried again on the next Update.
        /// </summary>
        public void Update(float time)
        {
            if (end)
            {
                return;
            }

            if (targetTime <= time)
            {
                func();
                end = true;
            }
        }
        public string GetKey()
        {
            return key;
        }
        public bool IsEnd()
        {
            return end;
        }
        public void SetEnd()
        {
            end = true;
        }
    }

    /// <summary>
    /// The list and the manager reference are static, so every caller shares one queue no matter
    /// which Singleton instance is used.
    /// </summary>
    public class DInvokeManager : Singleton<DInvokeManager>
    {
        /// <summary>
        /// Supplies CurTime. While this is null, Invoke discards requests and Update does nothing.
        /// </summary>
        static private DefenseManager dManager = null;
        public static void SetManager(DefenseManager mgr)
        {
            dManager = mgr;
        }

        public DInvokeManager()
        {

        }
        /// <summary>
        /// Fired and cancelled entries stay here, marked as ended, until Reset clears the whole
        /// list.
        /// </summary>
        static private List<DInvoke> InvokeList = new List<DInvoke>();

        /// <summary>
        /// targetTime is a delay from now. With CurTime 10.2 and targetTime 0.5, the callback runs
        /// on the first Update where CurTime is at least 10.7. Duplicate keys are allowed and each
        /// call adds its own entry.
        /// </summary>
        public static void Invoke(string key, InvokeFunc func, float targetTime)
        {
            if (dManager == null)
                return;

            DInvoke dInvoke = new DInvoke();
            dInvoke.Set(key, func, targetTime + dManager.CurTime);
            InvokeList.Add(dInvoke);
        }
        public static void Update()
        {
            if (dManager == null)
                return;

            // Count is read again on every pass, so a callback that calls Invoke adds an entry
            // that is checked in this same loop. A callback that calls Reset empties the list and
            // ends the loop.
            for (int cnt = 0; cnt < InvokeList.Count; cnt++)
            {
                if (InvokeList[cnt] != null)
                {
                    InvokeList[cnt].Update(dManager.CurTime);
                }
            }
        }
        /// <summary>
        /// Returns true only while some entry with this key has not yet fired or been cancelled.
        /// string.CompareTo compares with the current culture, and a result of 0 counts as a match.
        /// </summary>
        public static bool IsInvoking(string key)
        {
            for (int cnt = 0; cnt < InvokeList.Count; cnt++)
            {
                if (InvokeList[cnt] != null)
                {
                    if (0 == InvokeList[cnt].GetKey().CompareTo(key) && false == InvokeList[cnt].IsEnd())
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        /// <summary>
        /// Cancels every unfinished entry with a matching key, not only the first one. The entries
        /// stay in the list as ended.
        /// </summary>
        public static void RemoveInvoke(string key)
        {
            for (int cnt = 0; cnt < InvokeList.Count; cnt++)
            {
                if (InvokeList[cnt] != null && false == InvokeList[cnt].IsEnd() && 0 == InvokeList[cnt].GetKey().CompareTo(key))
                {
                    InvokeList[cnt].SetEnd();
                }
            }
        }

        /// <summary>
        /// Drops all pending callbacks without running them. The null checks in the other loops
        /// guard against entries being set to null here.
        /// </summary>
        public static void Reset()
        {
            for (int cnt = 0; cnt < InvokeList.Count; cnt++)
            {
                InvokeList[cnt] = null;
            }
            InvokeList.Clear();
        }
    }



    /// <summary>
    /// Decides whether a base-button press can act now or must be remembered in ReservedBase for
    /// later.
    /// </summary>
    public class DUserControllManager
    {
        private DefenseManager dManager = null;
        /// <summary>
        /// Holds one base at a time. MBaseType.None means nothing is reserved. OnBaseButton writes
        /// it and Reset clears it.
        /// </summary>
        public MBaseType ReservedBase = MBaseType.None;

        public DUserControllManager(DefenseManager cm)
        {
            dManager = cm;
        }

        public void Reset()
        {
            ReservedBase = MBaseType.None;
        }

        /// <summary>
        /// Accepts every hold press, whatever the base.
        /// </summary>
        public bool OnHoldButton(MBaseType Base)
        {
            return true;
        }
        /// <summary>
        /// Returns true when play is idle. Idle means the hit-catch play is done, the throw and
        /// throw-catch managers are both finished or both not set up, and run-to-base is finished
        /// or not set up. A ball holder in the ball-have state also counts as idle, even when the
        /// managers are busy. Otherwise it returns false, and the base is usually stored in
        /// ReservedBase.
        /// </summary>
        public bool OnBaseButton(MBaseType Base)
        {
            bool HitCatchManager_Done = false;
            if (this.dManager.HIT_CATCH_MANAGER.PlayDone)
            {
                bool ThrowManager_Done = false;
                // A throw that is only half set up, with one of the two managers set up and the
                // other not, matches neither branch and counts as busy.
                if (this.dManager.THROW_MANAGER.SetupDone && this.dManager.THROW_MANAGER.PlayDone &&
                    this.dManager.THROW_CATCH_MANAGER.SetupDone && this.dManager.THROW_CATCH_MANAGER.PlayDone)
                {
                    ThrowManager_Done = true;
                }
                else if (!this.dManager.THROW_MANAGER.SetupDone && !this.dManager.THROW_CATCH_MANAGER.SetupDone)
                {
                    ThrowManager_Done = true;
                }

                bool RunToBaseManager_Done = false;
                if (this.dManager.RUN_TO_BASE_MANAGER.SetupDone && this.dManager.RUN_TO_BASE_MANAGER.PlayDone)
                {
                    RunToBaseManager_Done = true;
                }
                else if (!this.dManager.RUN_TO_BASE_MANAGER.SetupDone)
                {
                    RunToBaseManager_Done = true;
                }

                if (ThrowManager_Done)
                {
                    if (RunToBaseManager_Done)
                    {
                        HitCatchManager_Done = true;
                    }
                }
            }

            // If no player holds the ball, this lookup gives null and the manager checks above
            // decide the result alone.
            if (null != this.dManager.GetDPlayer(this.dManager.BallHavePlayer) && this.dManager.GetDPlayer(this.dManager.BallHavePlayer).IsBallHaveState)
            {
                HitCatchManager_Done = true;
            }

            if(HitCatchManager_Done)
            {
                return true;
            }
            else
            {
                // A press for the base the pending throw-catch already targets is refused and not
                // reserved, so ReservedBase keeps its earlier value.
                if(true==this.dManager.THROW_CATCH_MANAGER.SetupDone && 
                    false == this.dManager.THROW_CATCH_MANAGER.PlayDone &&
                    this.dManager.THROW_CATCH_MANAGER.Base == Base)
                {
                    return false;
                }

                // A later refused press overwrites any earlier reservation, because only one base
                // is kept.
                ReservedBase = Base;
                return false;
            }
        }
    }

    /// <summary>
    /// Base for every timed act. Subclass constructors run after this one, and each sets its own
    /// type value.
    /// </summary>
    public class DAct
    {
        public DAct()
        {
            type = D_ACT_TYPE.None;
            Start = false;
            End = false;
        }

        public bool Start { get; set; }
        public bool End = false;
        public D_ACT_TYPE type = D_ACT_TYPE.None;
    }

    /// <summary>
    /// Sends a set of integer animator parameters and then one trigger, once, on the first Update
    /// after StartTime.
    /// </summary>
    public class DActAnimation : DAct
    {
        public DActAnimation()
        {
            type = D_ACT_TYPE.Animation;
        }

        public AnimationTriggerDelegate SetTrigger;
        public AnimationParameterDelegate SetParameter;
        public float StartTime = 0.0f;
        public string Trigger;
        public Dictionary<string, int> Parameter = new Dictionary<string, int>();
        public bool IgnoreExistRotation;

        public bool followAnimationMove;
        public bool followAnimationRotatioin;

        /// <summary>
        /// Returns true only on the tick where the trigger is sent, and false before and after that
        /// tick. The check is strict, so with StartTime 0 the trigger fires on the first Update
        /// with fTime above 0. TryGetValue always succeeds for keys taken from Parameter.Keys, so
        /// the -1 default is never sent. This class never sets End, so callers rely on Start or on
        /// the return value.
        /// </summary>
        public bool Update(float fTime, bool LogTrigger)
        {
            if(false == Start && fTime > StartTime)
            {
                foreach (string Key in Parameter.Keys)
                {
                    int Value = -1;
                    if (true == Parameter.TryGetValue(Key, out Value))
                    {
                        SetParameter(Key, Value);
                    }
                }


                // Parameters are pushed before the trigger, so both are in place once the trigger
                // is set.
                SetTrigger(Trigger);
                Start = true;

                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Drives a walk animation toward TargetPos on the ground plane through animator parameters. It
    /// ends within 0.5 units of the target, setting IsCatchStop to true and the input magnitude to
    /// 0.
    /// </summary>
    public class DActCatchWalk : DAct
    {
        private Transform targetTransform = null;

        public AnimationTriggerDelegate SetTrigger;
        public AnimationParameterDelegateFloat SetParameter;
        public AnimationParameterDelegateBool SetParameterBool;
        
        private float StartTime = float.MaxValue;
        private float EndTime = float.MaxValue;
        /// <summary>
        /// The time at which CalcWalkAround next raises shouldRotate. float.MinValue lets the first
        /// call through at once.
        /// </summary>
        private float RecheckTime = float.MinValue;
        private Vector3 TargetPos = Vector3.zero;
        /// <summary>
        /// CalcWalkAround always sets this to Vector3.zero when it raises shouldRotate.
        /// </summary>
        public Vector3 RotateTargetPos = Vector3.zero;
        private float fAngle = 0.0f;
        /// <summary>
        /// Set to true at each recheck. This class clears it only in Setup, so whoever reads it
        /// decides when it has been used.
        /// </summary>
        public bool shouldRotate = false;
        private float beforeTime = 0.0f;
        private Vector3 beforePos = Vector3.zero;

        public DActCatchWalk()
        {
            type = D_ACT_TYPE.CatchWalk;
        }

        /// <summary>
        /// Resets every flag and timer so the instance can be reused. fTime is the threshold that
        /// Update must pass before walking starts.
        /// </summary>
        public void Setup(float fTime, float endTime, Transform transform, Vector3 targetPos)
        {
            Start = false;
            End = false;
            StartTime = fTime;
            EndTime = endTime;
            targetTransform = transform;
            RecheckTime = float.MinValue;
            TargetPos = targetPos;
            fAngle = 0.0f;
            shouldRotate = false;
        }

        /// <summary>
        /// Each call sends InputMagnitude 1 and, when the angle is valid, a wrapped and negated
        /// InputDirection. Within 0.5 units of the target it ends the act and returns true.
        /// Otherwise it returns false until RecheckTime passes, and then it schedules the next
        /// recheck, raises shouldRotate and returns true.
        /// </summary>
        public bool CalcWalkAround(Vector3 LookPos, bool bLeftHand, float CurTime)
        {
            if (null == targetTransform)
            {
                return false;
            }

            // Only the player's y is zeroed, so TargetPos should already lie on the ground plane
            // for the 0.5 threshold to measure ground distance.
            Vector3 diff = targetTransform.position;
            diff.y = 0;
            float magni = 1.0f;

            // The reference vector is the negated world position, which points from the player
            // toward the world origin. The signed angle to the target is written into the field
            // fAngle.
            DEFENSE_DIRECTION direction = DPlayerFunc.CalcDirection(-targetTransform.position, false, TargetPos - diff, out fAngle);
            
            if (false == float.IsNaN(fAngle))
            {
                // Wraps the angle into the range -180 to 180, so 200 becomes -160 and -190 becomes
                // 170.
                if (fAngle < -180.0f)
                {
                    fAngle += 360.0f;
                }
                if (180.0f < fAngle)
                {
                    fAngle -= 360.0f;
                }
                SetParameter("InputDirection", -fAngle);
            }
            SetParameter("InputMagnitude", magni);
            if(Vector3.Distance(diff, TargetPos) < 0.5f)
            {
                End = true;
                SetParameterBool("IsCatchStop", true);
                SetParameter("InputMagnitude", 0.0f);
                return true;
            }

            // Between rechecks the animator parameters above are still refreshed, but the call
            // reports false.
            if (RecheckTime > CurTime)
            {
                return false;
            }
            RecheckTime = CurTime + DDefine.Stand_Turn_Recheck_Time;

            {
                RotateTargetPos = Vector3.zero;
                shouldRotate = true;
            }

            return true;
        }

        /// <summary>
        /// Does nothing once ended or before StartTime. On the first tick after StartTime it sends
        /// InputMagnitude 1 and the WalkSeq trigger. The transform given to Setup must be non-null
        /// here, because its position is read before CalcWalkAround checks for null.
        /// </summary>
        public bool Update(float fTime, Vector3 LookPos, bool bLeftHand)
        {
            if (true == End)
            {
                return false;
            }

            if (fTime > StartTime)
            {
                if (false == Start)
                {
                    Start = true;
                    SetParameter("InputMagnitude", 1f);
                    SetTrigger("WalkSeq");

                    Vector3 diff = targetTransform.position;
                    diff.y = 0;

                    beforeTime = fTime;
                    beforePos = diff;

                    return CalcWalkAround(LookPos, bLeftHand, fTime);
                }
                else
                {
                    Vector3 diff = targetTransform.position;
                    diff.y = 0;

                    beforeTime = fTime;
                    beforePos = diff;

                    return CalcWalkAround(LookPos, bLeftHand, fTime);
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Turns on a PerfectLookAt component with a fixed weight toward a target while the current
    /// time is between StartTime and EndTime, then turns it off.
    /// </summary>
    public class DActHeadLook : DAct
    {
        public DActHeadLook()
        {
            type = D_ACT_TYPE.HeadLook;
            Start = false;
            End = false;
            StartTime = 0.0f;
            EndTime = 0.0f;
            Weight = 0.0f;
            LookComponent = null;
        }
        /// <summary>
        /// When true, the start and end timing still runs and SetEnd still disables the component,
        /// but the component is never given a weight or target or enabled.
        /// </summary>
        public bool bOldVersion = false;
        public float StartTime;
        public float EndTime;
        private float Weight;
        /// <summary>
        /// Set to 0 on start and to Weight on every later active tick, so the weight changes in one
        /// step rather than blending.
        /// </summary>
        private float CurWeight;
        public PerfectLookAt LookComponent;

        public GetPositionDelegate GetPlayerPos;

        /// <summary>
        /// Resets Start and End, so the same instance can be scheduled again.
        /// </summary>
        public void Setup(PerfectLookAt lookComponent, float start, float end, float weight)
        {
            type = D_ACT_TYPE.HeadLook;
            LookComponent = lookComponent;
            StartTime = start;
            EndTime = end;
            Weight = weight;
            CurWeight = 0.0f;
            Start = false;
            End = false;
        }
        /// <summary>
        /// LookComponent may be null here. SetEnd runs from Update even when no component was
        /// given.
        /// </summary>
        public void SetEnd()
        {
            End = true;
            if (null != LookComponent)
            {
                LookComponent.enabled = false;
            }
        }
        public Vector3 CalcTargetPos(Vector3 targetPos)
        {
            if(null == GetPlayerPos)
            {
                return targetPos;
            }

            return targetPos;
        }

        /// <summary>
        /// With StartTime 1 and EndTime 2, a tick at 1.0 does nothing, a tick at 1.01 starts the
        /// look and applies the weight on that same tick, and a tick at 2.01 ends it. If EndTime is
        /// not after StartTime, the act ends on its start tick without ever enabling the component.
        /// The target position is refreshed on every active tick, so it follows a moving target.
        /// </summary>
        public void Update(float fTime, Vector3 TargetPos)
        {
            if (true == End)
            {
                return;
            }
            if (false == Start)
            {
                if (fTime > StartTime)
                {
                    CurWeight = 0.0f;
                    Start = true;
                }
            }

            if (true == Start)
            {
                if (fTime > EndTime)
                {
                    SetEnd();
                }
                else
                {
                    CurWeight = Weight;
                    if (false == bOldVersion)
                    {
                        if (null != LookComponent)
                        {
                            LookComponent.SetLookAtWeight(CurWeight);
                            LookComponent.TargetPosition = CalcTargetPos(TargetPos);
                            LookComponent.enabled = true;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Moves a position through the GetPos and SetPos delegates from a start point to an end point
    /// over a time window. The path is linear or accelerating, and the position snaps to the end
    /// point when the window closes.
    /// </summary>
    public class DActMove : DAct
    {
        protected float m_StartTime = 0;
        protected float m_EndTime = 0;
        protected Vector3 m_StartPos = Vector3.zero;
        protected Vector3 m_EndPos = Vector3.zero;
        /// <summary>
        /// When true, the start position is replaced once by GetPos() on the first moving tick.
        /// </summary>
        protected bool m_AtStartTimePos = false;
        protected bool m_Accel = false;
        protected float m_FullSpeedReachDist = 0.0f;

        /// <summary>
        /// Only needed when the start position is taken at start time.
        /// </summary>
        public GetPositionDelegate GetPos;
        public SetPositionDelegate SetPos;
        

        public DActMove()
        {
            type = D_ACT_TYPE.Move;
        }

        ///
        /// @brief Set move params.
        /// @param[in] StartTime Start time[sec].
        /// @param[in] EndTime End time[sec].
        /// @param[in] startPos Start position.
        /// @param[in] endPos End position.
        /// @param[in] bAtStartTimePos True:Take the current position as start position when moving begins.
        /// 
        public void Setup(float StartTime, float EndTime, Vector3 startPos, Vector3 endPos, bool bAtStartTimePos, bool bAccel = false, float fFullSpeedReachDist = 0.0f)
        {
            m_StartTime = StartTime;
            m_EndTime = EndTime;
            m_StartPos = startPos;
            m_EndPos = endPos;
            m_Accel = bAccel;
            m_FullSpeedReachDist = fFullSpeedReachDist;
            m_AtStartTimePos = bAtStartTimePos;
            End = false;
        }

        ///
        /// @brief Set act End.
        ///
        public void ForceEnd()
        {
            // Unlike SetEnd, this leaves the position where it is and works even when SetPos is
            // null.
            End = true;
        }

        public void SetEnd()
        {
            // Without SetPos the act cannot snap, so End stays false. The End check makes the snap
            // happen only once.
            if (null == SetPos) return;
            if (true == End) return;

            SetPos(m_EndPos);
            End = true;
        }

        ///
        /// @brief Update
        /// @retval True:Move start
        /// @retval False:Otherwise
        ///
        public bool Update(float fTime)
        {
            if(null == SetPos)
            {
                return false;
            }

            if(true == End)
            {
                return false;
            }

            if (fTime <= m_StartTime)
            {
                return false;
            }

            if(false == Start)
            {
                Start = true;
                return true;
            }
            else
            {
                if(m_EndTime <= fTime)
                {
                    SetEnd();
                    return false;
                }

                // A window of zero or negative length ends at once, which also keeps both
                // interpolators from dividing by a zero duration.
                if(m_EndTime <= m_StartTime)
                {
                    SetEnd();
                    return false;
                }

                // The start point is taken on the first moving tick, not at Setup, and only once.
                if (true == m_AtStartTimePos)
                {
                    m_StartPos = GetPos();
                    m_AtStartTimePos = false;
                }

                if (false == m_Accel)
                {
                    UpdateMoveLinear(fTime);
                }
                else
                {
                    UpdateMoveAccel(fTime);
                }
            }
            return false;
        }

        /// 
        /// @brief Update move with accel.
        /// @param[in] fTime Time[sec].
        ///
        private void UpdateMoveAccel(float fTime)
        {
            if (null == SetPos) return;

            Vector3 vAns = Vector3.zero;

            Vector3 Dif = (m_EndPos - m_StartPos);
            float fDist = Dif.magnitude;
            float fFullAccelTime = 1.0f;
            float fProgressTime = fTime - m_StartTime;
            float fAllTime = m_EndTime - m_StartTime;
            float fDistAns = 0.0f;

            // For windows under 1 second, the speed rises linearly across the whole window, so
            // distance is dist*t²/T². With dist 4 and T 0.5, t 0.25 gives maxSpeed 16, an averaged
            // speed of 4 and a distance of 1.
            if (fAllTime < fFullAccelTime)
            {
                //max speed
                float maxSpeed = (fDist / fAllTime) * 2.0f;

                float accel = Mathf.Lerp(0.0f, maxSpeed, fProgressTime / fAllTime) / 2.0f;

                fDistAns = accel * fProgressTime;
            }
            else
            {
                //max speed
                float maxSpeed = fDist / (fAllTime - (fFullAccelTime / 2.0f));

                float speed = 0.0f;
                if (fProgressTime < fFullAccelTime)
                {
                    speed = Mathf.Lerp(0.0f, maxSpeed, fProgressTime / fFullAccelTime) / 2.0f;
                }
                else
                {
                    // The average speed since the start, so multiplying by fProgressTime below
                    // gives maxSpeed*(t-1) plus the ramp distance maxSpeed/2.
                    speed = (maxSpeed * (fProgressTime - fFullAccelTime) + (maxSpeed / 2.0f) * fFullAccelTime) / fProgressTime;
                }

                fDistAns = speed * fProgressTime;
            }

            vAns = m_StartPos + (Dif.normalized * fDistAns);

            SetPos(vAns);
        }

        ///
        /// @brief Update move linear.
        /// @param[in] fTime Time[sec].
        ///
        private void UpdateMoveLinear(float fTime)
        {
            if (null == SetPos) return;

            Vector3 vAns = Vector3.zero;

            Vector3 vGap = (m_EndPos - m_StartPos);
            float fNum = (fTime - m_StartTime);
            float fAllTime = (m_EndTime - m_StartTime);
            vAns = m_StartPos + (vGap * (fNum / fAllTime));

            SetPos(vAns);
        }

        /// <summary>
        /// Subtracts CurTime from both times, so a window from 12 to 14 with CurTime 10 becomes a
        /// window from 2 to 4.
        /// </summary>
        public void ReCalcCurTime(float CurTime)
        {
            m_StartTime = m_StartTime - CurTime;
            m_EndTime = m_EndTime - CurTime;
        }
    }

    /// <summary>
    /// Rotates the target transform from qStart to qEnd between StartTime and fTargetTime, and
    /// through qMid first when bExistMid is set. A rotation can also be reserved as positions and
    /// turned into directions when it starts.
    /// </summary>
    public class DActRotation : DAct
    {
        public GetPositionDelegate GetPos;
        private bool Reserve = false;
        private bool ReserveThrow = false;
        private bool ReserveThrowLeft = false;
        private bool ReserveForceOrigPos = false;
        private Vector3 vOrig = Vector3.zero;
        private Vector3 vEnd = Vector3.zero;
        private Transform targetTransform = null;
        /// <summary>
        /// After any SetRotate call this is an absolute end time, fStart plus duration.
        /// ReserveRotate instead stores a duration here, and Update adds StartTime to it when the
        /// reservation is resolved.
        /// </summary>
        public float fTargetTime = float.MaxValue;
        private Quaternion qStart = Quaternion.identity;
        private Quaternion qEnd = Quaternion.identity;
        private bool bExistMid = false;
        private Quaternion qMid = Quaternion.identity;
        /// <summary>
        /// When 0 or below, Update does not wait and starts interpolating at once.
        /// </summary>
        public float StartTime = -1f;
        /// <summary>
        /// Set by the overload that rotates from the current facing, and never cleared by this
        /// class.
        /// </summary>
        public bool MustSetStartQuaternion { get; set; }

        public DActRotation()
        {
            type = D_ACT_TYPE.Rotation;
            targetTransform = null;
            Start = false;
            fTargetTime = float.MaxValue;
            qStart = Quaternion.identity;
            qEnd = Quaternion.identity;
            StartTime = -1f;
            Reserve = false;
        }

        /// <summary>
        /// Must be called before any rotation. The quaternion overloads do nothing without a
        /// target, and SetRotateThrow reads its forward vector directly.
        /// </summary>
        public void SetTarget(Transform transfrom)
        {
            targetTransform = transfrom;
        }

        /// 
        /// @brief Rotate for a throw, passing through a middle point chosen by the throwing hand.
        /// @param[in] end End direction.
        /// @param[in] fTime Time.
        /// @param[in] fStart Start time.
        /// @param[in] LeftHand True:Left-handed thrower.
        ///
        public void SetRotateThrow(Vector3 end, float fTime, float fStart, bool LeftHand)
        {
            end.y = 0.0f;
            end = Vector3.Normalize(end);

            // These locals shadow the fields of the same name. The fields are filled later by the
            // SetRotate call.
            Quaternion qStart = Quaternion.LookRotation(targetTransform.forward);
            Quaternion qEnd = Quaternion.LookRotation(end);
            float angle = CalculateUtility.GetAngleXZ(targetTransform.forward, end);
            // An angle of zero or NaN skips the midpoint and uses the rotation already set up.
            if (true == float.IsNaN(angle) || 0 == angle)
            {
                SetRotate(qStart, qEnd, fTime, fStart);
                return;
            }

            // Every other angle gets a midpoint, and the flag passed to CalcMidRotPosition depends
            // on the hand and the angle range. For a left-handed thrower, an angle of 150 takes
            // the first branch with true and 60 takes the second with false. For a right-handed
            // thrower, -150 gives false and -60 gives true.
            if (true == LeftHand)
            {
                //1
                if ((0 >= angle && -180 <= angle) || ((180 > angle && 120 < angle)))
                {
                    bExistMid = true;
                    qMid = Quaternion.LookRotation(CalculateUtility.CalcMidRotPosition(qStart, qEnd, true));
                    SetRotate(qStart, qEnd, fTime, fStart);

                }
                //2
                else
                {
                    bExistMid = true;
                    qMid = Quaternion.LookRotation(CalculateUtility.CalcMidRotPosition(qStart, qEnd, false));
                    SetRotate(qStart, qEnd, fTime, fStart);
                }
            }
            else if (false == LeftHand)
            {
                //1
                if ((0 <= angle && 180 >= angle) || ((-180 < angle && -120 > angle)))
                {
                    bExistMid = true;
                    qMid = Quaternion.LookRotation(CalculateUtility.CalcMidRotPosition(qStart, qEnd, false));
                    SetRotate(qStart, qEnd, fTime, fStart);

                }
                //2
                else
                {
                    bExistMid = true;
                    qMid = Quaternion.LookRotation(CalculateUtility.CalcMidRotPosition(qStart, qEnd, true));
                    SetRotate(qStart, qEnd, fTime, fStart);
                }
            }
        }


        /// <summary>
        /// Stores positions rather than directions, and Update resolves them at start time. The end
        /// direction is measured from GetPos() unless bForceOrigPos asks for orig. fTime is a
        /// duration here.
        /// </summary>
        public void ReserveRotate(Vector3 orig, Vector3 end, float fTime, float fStart, bool bThrow, bool bThrowLeft, bool bForceOrigPos = false)
        {
            Reserve = true;
            ReserveThrow = bThrow;
            ReserveThrowLeft = bThrowLeft;
            vOrig = orig;
            vEnd = end;
            StartTime = fStart;
            fTargetTime = fTime;
            ReserveForceOrigPos = bForceOrigPos;
        }

        /// <summary>
        /// Flattens the direction to the ground plane, clears any midpoint and turns from the
        /// current facing.
        /// </summary>
        public void SetRotate(Vector3 end, float fTime, float fStart)
        {
            end.y = 0.0f;

            bExistMid = false;
            qMid = Quaternion.identity;

            SetRotate(Quaternion.LookRotation(Vector3.Normalize(end)), fTime, fStart);
        }

        /// <summary>
        /// The directions are used as given, with y kept, and any midpoint already set is kept.
        /// </summary>
        public void SetRotate(Vector3 start, Vector3 end, float fTime, float fStart)
        {
            SetRotate(Quaternion.LookRotation(start), Quaternion.LookRotation(end), fTime, fStart);
        }

        /// <summary>
        /// Leaves bExistMid and qMid untouched, which lets SetRotateThrow set the midpoint before
        /// calling this. A negative duration is ignored. The transform snaps to the start
        /// orientation at once.
        /// </summary>
        public void SetRotate(Quaternion start, Quaternion end, float fTime, float fStart)
        {
            if (fTime < 0.0f)
            {
                return;
            }

            if (targetTransform != null)
            {
                Start = true;
                qStart = start;
                qEnd = end;
                fTargetTime = fTime + fStart;
                StartTime = fStart;

                targetTransform.rotation = qStart;
            }
        }

        /// <summary>
        /// Starts from the transform's current forward direction rather than from a given start
        /// orientation.
        /// </summary>
        public void SetRotate(Quaternion end, float fTime, float fStart)
        {
            if (fTime < 0.0f)
            {
                return;
            }

            if (targetTransform != null)
            {
                Start = true;
                MustSetStartQuaternion = true;
                qStart = Quaternion.LookRotation(targetTransform.forward);
                qEnd = end;
                fTargetTime = fTime + fStart;
                StartTime = fStart;

                targetTransform.rotation = qStart;
            }

        }

        /// <summary>
        /// Waits for a positive StartTime, resolves any reservation, then interpolates. With
        /// StartTime 1, fTargetTime 2 and a midpoint, CurTime 1.75 gives a rate of 0.75, which is
        /// halfway from qMid to qEnd. Once fTargetTime has passed, the transform snaps to qEnd and
        /// Start is cleared, so later calls do nothing until the next SetRotate.
        /// </summary>
        public void Update(float CurTime)
        {
            if (End)
            {
                return;
            }

            if (StartTime > 0.0f)
            {
                if (StartTime > CurTime)
                {
                    return;
                }
            }

            if (true == Reserve)
            {
                // GetPos must be assigned whenever a rotation is reserved, because it is called
                // before ReserveForceOrigPos is checked.
                Vector3 VOrig = GetPos();
                if (true == ReserveForceOrigPos)
                {
                    VOrig = vOrig;
                }

                // Turns the stored end position into a direction from the origin point, and the
                // reservation is cleared below so this happens once.
                vEnd -= VOrig;
                if (true == ReserveThrow)
                {
                    SetRotateThrow(vEnd, fTargetTime, StartTime, ReserveThrowLeft);
                }
                else
                {
                    SetRotate(vEnd, fTargetTime, StartTime);
                }
                Reserve = false;
            }

            if (true == Start)
            {
                float rate = (CurTime - StartTime) / (fTargetTime - StartTime);
                if (true == bExistMid)
                {
                    if (rate > 0.5f)
                    {
                        float Remain = (rate - 0.5f) * 2.0f;
                        targetTransform.rotation = Quaternion.Lerp(qMid, qEnd, (Remain > 1f) ? 1f : Remain);
                    }
                    else
                    {
                        targetTransform.rotation = Quaternion.Lerp(qStart, qMid, rate * 2.0f);
                    }
                }
                else
                {
                    targetTransform.rotation = Quaternion.Lerp(qStart, qEnd, (rate>1f)?1f:rate);
                }

                if (fTargetTime < CurTime)
                {
                    targetTransform.rotation = qEnd;
                    Start = false;
                }
            }
        }

        /// <summary>
        /// Subtracts CurTime from both times, in the same way as DActMove.ReCalcCurTime.
        /// </summary>
        public void ReCalcCurTime(float CurTime)
        {
            StartTime = StartTime - CurTime;
            fTargetTime = fTargetTime - CurTime;
        }
    }

    /// <summary>
    /// Once its start time arrives, turns the transform from its current facing toward the ball's
    /// ground position at that moment. The target is fixed at the start and is not tracked
    /// afterwards.
    /// </summary>
    public class DActRotationToBall : DAct
    {
        private Transform targetTransform = null;
        private float fTargetTime = float.MaxValue;
        private Quaternion qStart = Quaternion.identity;
        private Quaternion qEnd = Quaternion.identity;
        private bool bExistMid = false;
        private Quaternion qMid = Quaternion.identity;
        private float fStartTime = -1f;

        public DActRotationToBall()
        {
            type = D_ACT_TYPE.RotationToBall;
            targetTransform = null;
            Start = false;
            fTargetTime = float.MaxValue;
            qStart = Quaternion.identity;
            qEnd = Quaternion.identity;
            fStartTime = -1f;
        }

        /// <summary>
        /// fStart must be above 0, because Update only starts a rotation while fStartTime is
        /// positive.
        /// </summary>
        public void Setup(Transform transfrom, float fStart, float fDuration)
        {
            targetTransform = transfrom;
            fStartTime = fStart;
            fTargetTime = fDuration + fStart;
        }

        public void OnStart(Quaternion end)
        {
            if (targetTransform != null)
            {
                Start = true;
                qStart = Quaternion.LookRotation(targetTransform.forward);
                qEnd = end;
                targetTransform.rotation = qStart;
            }
        }

        /// <summary>
        /// The rotation starts only on a tick inside the window. A window missed entirely never
        /// runs. The rate is measured from fStartTime, not from the first tick, so with a window
        /// from 1 to 2 and a first tick at 1.5 the turn begins already half done. When the turn
        /// finishes, fStartTime is set to -1, so it cannot restart until Setup is called again.
        /// </summary>
        public void Update(float CurTime, Vector3 BallPos)
        {
            if (fStartTime > 0.0f && Start == false)
            {
                if (fStartTime > CurTime || CurTime > fTargetTime)
                {
                    return;
                }

                BallPos.y = 0;
                Vector3 diff = targetTransform.position;
                diff.y = 0.0f;
                OnStart(Quaternion.LookRotation(BallPos - diff));
            }
            if (true == Start)
            {
                float rate = (CurTime - fStartTime) / (fTargetTime - fStartTime);
                targetTransform.rotation = Quaternion.Lerp(qStart, qEnd, (rate > 1f) ? 1f : rate);
                if (CurTime > fTargetTime)
                {
                    targetTransform.rotation = qEnd;
                    fStartTime = -1f;
                    Start = false;
                }
            }
        }
    }

    /// <summary>
    /// After StartTime, checks the angle to a target from time to time and fires a Turn trigger
    /// with TurnAngle when the angle is large enough.
    /// </summary>
    public class DActStandTurn : DAct
    {
        private Transform targetTransform = null;

        public AnimationTriggerDelegate SetTrigger;
        public AnimationParameterDelegateFloat SetParameter;

        private float StartTime = float.MaxValue;
        private float RecheckTime = float.MinValue;

        public DActStandTurn()
        {
            type = D_ACT_TYPE.StandTurn;
        }

        public void Setup(float fTime, Transform transform)
        {
            Start = false;
            End = false;
            StartTime = fTime;
            targetTransform = transform;
            RecheckTime = float.MinValue;
        }

        /// <summary>
        /// Returns true only when a turn is triggered. Each check first pushes RecheckTime forward
        /// by the recheck interval, so a NaN or too-small angle waits that interval before it is
        /// tested again. A triggered turn replaces that delay with Stand_Turn_Restart_Time.
        /// </summary>
        public bool CalcStandTurn(Vector3 TargetPos, bool bLeftHand, float CurTime)
        {
            if (null == targetTransform)
            {
                return false;
            }

            if (RecheckTime > CurTime)
            {
                return false;
            }
            RecheckTime = CurTime + DDefine.Stand_Turn_Recheck_Time;

            Vector3 diff = targetTransform.position;
            diff.y = 0;

            float angle = 0.0f;
            DEFENSE_DIRECTION direction = DPlayerFunc.CalcDirection(targetTransform.forward, bLeftHand, TargetPos - diff, out angle);
            if (float.IsNaN(angle))
            {
                return false;
            }

            if (Mathf.Abs(angle) < DDefine.Stand_Turn_Minimum_Angle)
            {
                return false;
            }

            diff.y = 0;
            SetTrigger("Turn");
            SetParameter("TurnAngle", angle);
            RecheckTime = CurTime + DDefine.Stand_Turn_Restart_Time;
            return true;
        }

        /// <summary>
        /// This class never sets End, so it keeps checking for as long as the caller keeps calling
        /// Update.
        /// </summary>
        public bool Update(float fTime, Vector3 TargetPos, bool bLeftHand)
        {
            if (true == End)
            {
                return false;
            }

            if (fTime > StartTime)
            {
                if (false == Start)
                {
                    Start = true;
                }
                return CalcStandTurn(TargetPos, bLeftHand, fTime);
            }

            return false;
        }
    }

    /// <summary>
    /// Walks toward a target through animator parameters and ends within 0.5 units of it, setting
    /// IsCatchStop to false and the input magnitude to 0.
    /// </summary>
    public class DActWalkAround : DAct
    {
        private Transform targetTransform = null;

        public AnimationTriggerDelegate SetTrigger;
        public AnimationParameterDelegateFloat SetParameter;
        public AnimationParameterDelegateBool SetParameterBool;


        private float StartTime = float.MaxValue;
        private float RecheckTime = float.MinValue;
        /// <summary>
        /// When true, the target is replaced at start by a point fromFootPosDist away from the
        /// player, on the side away from the given target.
        /// </summary>
        private bool fromFootPos = false;
        private float fromFootPosDist = 0.0f;
        private Vector3 TargetPos = Vector3.zero;
        public Vector3 RotateTargetPos = Vector3.zero;
        private float fAngle = 0.0f;
        public bool shouldRotate = false;

        public DActWalkAround()
        {
            type = D_ACT_TYPE.WalkAround;
        }

        public void Setup(float fTime, Transform transform, Vector3 targetPos, bool FromFootPos, float FromFootPosDist)
        {
            Start = false;
            End = false;
            StartTime = fTime;
            targetTransform = transform;
            RecheckTime = float.MinValue;
            TargetPos = targetPos;
            fAngle = 0.0f;
            shouldRotate = false;
            fromFootPos = FromFootPos;
            fromFootPosDist = FromFootPosDist;
        }

        /// <summary>
        /// InputDirection is always sent as fAngle, which Update sets to 0. The heading toward
        /// RotateTargetPos is exposed through shouldRotate at each recheck.
        /// </summary>
        public bool CalcWalkAround(Vector3 LookPos, bool bLeftHand, float CurTime)
        {
            if (null == targetTransform)
            {
                return false;
            }
            Vector3 diff = targetTransform.position;
            diff.y = 0;

            SetParameter("InputMagnitude", 1f);
            SetParameter("InputDirection", fAngle);
            if (Vector3.Distance(diff, TargetPos) < 0.5f)
            {
                End = true;
                SetParameterBool("IsCatchStop", false);
                SetParameter("InputMagnitude", 0.0f);
                return true;
            }

            if (RecheckTime > CurTime)
            {
                return false;
            }
            RecheckTime = CurTime + DDefine.Stand_Turn_Recheck_Time;

            shouldRotate = true;
            return true;
        }

        public bool Update(float fTime, Vector3 LookPos, bool bLeftHand)
        {
            if (true == End)
            {
                return false;
            }

            if (fTime > StartTime)
            {
                if (false == Start)
                {
                    Start = true;
                    SetParameter("InputMagnitude", 1f);
                    SetTrigger("WalkSeq");

                    Vector3 diff = targetTransform.position;
                    diff.y = 0;
                    if (true == fromFootPos)
                    {
                        // A player at (0,0,0) with a target at (0,0,5) and a distance of 2 gives
                        // the new target (0,0,-2).
                        TargetPos = Vector3.Normalize(diff - TargetPos) * fromFootPosDist + diff;
                    }
                    DEFENSE_DIRECTION direction = DPlayerFunc.CalcDirection(targetTransform.forward, false, TargetPos - diff, out fAngle);
                    // InputDirection stays 0 for this act, and the walk direction is published as
                    // RotateTargetPos instead.
                    fAngle = 0.0f;
                    RotateTargetPos = TargetPos;
                }

                return CalcWalkAround(LookPos, bLeftHand, fTime);
            }

            return false;
        }
    }

    /// <summary>
    /// Maps ball height and direction information to the integer values of catch-animation
    /// parameter enums.
    /// </summary>
    public class DActFunc
    {
        /// <summary>
        /// Only the last decimal digit of runType chooses the side, so 23 is treated like 3. Any
        /// digit other than Front_Ready or ForeHand falls to the backhand set. A negative runType
        /// keeps its sign under %, so -13 gives -3. The height band is LOW below Low_Catch_Height,
        /// CENTER below Waist_Hight_Catch_Height, and HIGH otherwise.
        /// </summary>
        public static int GetHustleCatchParameter(float ballHeight, int runType)
        {
            HUSTLE_CATCH_PARAMETA eMode = 0;

            if (runType % 10 == (int)DEFENSE_RUN_TYPE_DIR_VALUE.Front_Ready)
            {
                if (ballHeight < DDefine.Low_Catch_Height) eMode = HUSTLE_CATCH_PARAMETA.FRONT_LOW;
                else if (ballHeight < DDefine.Waist_Hight_Catch_Height) eMode = HUSTLE_CATCH_PARAMETA.FRONT_CENTER;
                else eMode = HUSTLE_CATCH_PARAMETA.FRONT_HIGH;
            }
            else if (runType % 10 == (int)DEFENSE_RUN_TYPE_DIR_VALUE.ForeHand)
            {
                if (ballHeight < DDefine.Low_Catch_Height) eMode = HUSTLE_CATCH_PARAMETA.FOREHAND_LOW;
                else if (ballHeight < DDefine.Waist_Hight_Catch_Height) eMode = HUSTLE_CATCH_PARAMETA.FOREHAND_CENTER;
                else eMode = HUSTLE_CATCH_PARAMETA.FOREHAND_HIGH;
            }
            else
            {
                if (ballHeight < DDefine.Low_Catch_Height) eMode = HUSTLE_CATCH_PARAMETA.BACKHAND_LOW;
                else if (ballHeight < DDefine.Waist_Hight_Catch_Height) eMode = HUSTLE_CATCH_PARAMETA.BACKHAND_CENTER;
                else eMode = HUSTLE_CATCH_PARAMETA.BACKHAND_HIGH;
            }

            return (int)eMode;
        }
        /// <summary>
        /// A ball at a larger X than the player picks a BACK value whose hand name is the opposite
        /// of isLeftHand. An equal or smaller X picks a FORE value whose hand name matches
        /// isLeftHand. Height bands use the same thresholds as the hustle catch.
        /// </summary>
        public static int GetLineDriveCatchParameter(float ballHeight, float playerXPos, float ballXPos, bool isLeftHand)
        {
            LINEDRIVE_CATCH_PARAMETER eMode = 0;

            if (playerXPos < ballXPos)
            {
                if (ballHeight < DDefine.Low_Catch_Height) eMode = isLeftHand ? LINEDRIVE_CATCH_PARAMETER.BACK_LOW_RIGHT_HAND : LINEDRIVE_CATCH_PARAMETER.BACK_LOW_LEFT_HAND;
                else if (ballHeight < DDefine.Waist_Hight_Catch_Height) eMode = isLeftHand ? LINEDRIVE_CATCH_PARAMETER.BACK_CENTER_RIGHT_HAND : LINEDRIVE_CATCH_PARAMETER.BACK_CENTER_LEFT_HAND;
                else eMode = isLeftHand ? LINEDRIVE_CATCH_PARAMETER.BACK_HIGH_RIGHT_HAND : LINEDRIVE_CATCH_PARAMETER.BACK_HIGH_LEFT_HAND;
            }
            else
            {
                if (ballHeight < DDefine.Low_Catch_Height) eMode = isLeftHand ? LINEDRIVE_CATCH_PARAMETER.FORE_LOW_LEFT_HAND : LINEDRIVE_CATCH_PARAMETER.FORE_LOW_RIGHT_HAND;
                else if (ballHeight < DDefine.Waist_Hight_Catch_Height) eMode = isLeftHand ? LINEDRIVE_CATCH_PARAMETER.FORE_CENTER_LEFT_HAND : LINEDRIVE_CATCH_PARAMETER.FORE_CENTER_RIGHT_HAND;
                else eMode = isLeftHand ? LINEDRIVE_CATCH_PARAMETER.FORE_HIGH_LEFT_HAND : LINEDRIVE_CATCH_PARAMETER.FORE_HIGH_RIGHT_HAND;
            }

            return (int)eMode;
        }
    }
}
