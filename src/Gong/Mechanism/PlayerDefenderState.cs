/*
 * Animator behaviours for fielders that adjust what the animation produces. The body-calibrate
 * state twists the body by an angle ramped over a normalized-time window; it can also carry
 * horizontal root motion and queue a return to Idle. The feet-calibrate state lowers the body to
 * make up for floor height measured by a downward raycast. Both claim _actor.IKStateMachineHash on
 * entry, and the body state does IK only while it holds that claim, so the state entered last
 * wins. The remaining classes pass inspector values to dPlayer on entry or set the Idle trigger
 * after a set fraction of the clip.
 */
using System;
using System.Linq;
using UnityEngine;

namespace Gong.Mechanism
{
    //=========================================================================================================================
    /// <summary>
    /// 몸을 정면으로 틀어주는(또는 보정해주는) 스테이트
    /// BodyRotateCalibration
    /// ILookRotateCalibration
    /// </summary>
    public class PlayerDefenderBodyCalibrate : PlayerStateMachineBase
    {
        /// <summary>
        /// StartTime and EndTime are the normalized-time bounds of the rotation ramp. EndTime must
        /// be greater than StartTime, because 1 is divided by their difference.
        /// </summary>
        public float StartTime;
        public float EndTime = 1;
        public float CalibrationAngle;
        public bool PosChange = false;
        public bool setIdle = true;

        private float reductionRate = 1;

        public PlayerDefenderBodyCalibrate()
        {

        }

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (_actor.IKStateMachineHash != stateInfo.shortNameHash)
            {
                _actor.IKStateMachineHash = stateInfo.shortNameHash;
                // The rate is recomputed only in this branch, when the claim changes hands.
                reductionRate = 1 / (EndTime - StartTime);
            }
        }

        public override void OnStateMove(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex)
        {
            //이동
            if (PosChange == true)
            {
                Vector3 velocity = animator.deltaPosition;
                velocity.y = 0.0f;
                // Only the horizontal part of the Animator's per-frame delta is added to the
                // model's ground position, so vertical root motion is dropped.
                _actor.model.SetPosition(_actor.model.GetPlayerPos_YZero() + velocity, false);
            }

            //Idle 스테이트로 돌아가는 코드
            if (setIdle == true)
            {
                AnimatorStateInfo currentAnimatorStateInfo = animator.GetCurrentAnimatorStateInfo(layerIndex);

                // During a transition both states get this callback; only the one reported as
                // current goes on to the end-of-clip check.
                if (currentAnimatorStateInfo.shortNameHash != animatorStateInfo.shortNameHash)
                {
                    return;
                }
                float currentAnimatorStateInfo_NormalizedTime = animator.GetCurrentAnimatorStateInfo(layerIndex).normalizedTime;
                
                // normalizedTime reaches 1 at the end of the clip's first play. From then on,
                // every move callback with this state still current calls AddActAnimation for
                // "Idle", stamped with the defense manager's current time.
                if (currentAnimatorStateInfo_NormalizedTime >= 1)
                {
                    dPlayer.AddActAnimation(Instance.DEFENSE_MANAGER.CurTime, "Idle", String.Empty, -1, String.Empty, -1);
                }
            }
        }

        public override void OnStateIK(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex)
        {
            // IK is skipped during transitions and while another state holds the claim, so two
            // overlapping calibrate states never both rotate the body.
            if (animator.IsInTransition(layerIndex) || _actor.IKStateMachineHash != animatorStateInfo.shortNameHash)
            {
                return;
            }

            
            float ikWeight;
            AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(layerIndex);
            ikWeight = info.normalizedTime;

            float calcTarget = CalibrationAngle;
            // For left-handed players the turn is mirrored by negating the angle.
            if (_actor.isLeftHand == true)
            {
                calcTarget = -CalibrationAngle;
            }
            // Example: StartTime 0.2 and EndTime 1 give a rate of 1.25, so at normalized time 0.6
            // the factor is (0.6 − 0.2) × 1.25 = 0.5 and half the angle is applied. Mathf.Lerp
            // clamps the factor to 0–1, so there is no turn before StartTime and the full angle
            // after EndTime. The yaw is multiplied in front of the animated body rotation.
            animator.bodyRotation = Quaternion.Euler(0, Mathf.Lerp(0, calcTarget, (ikWeight - StartTime) * reductionRate), 0) * animator.bodyRotation; ;
        }
    }
    //=========================================================================================================================
    /// <summary>
    /// 바닥이 높이 올라가 있는 곳 (맨하탄 그로우브 홈으로 넘어가는 부분) 수비수가 밟었을 때 보정해주는 스테이트
    /// BodyRotateCalibration
    /// ILookRotateCalibration
    /// </summary>
    public class PlayerDefenderFeetCalibrate : PlayerStateMachineBase
    {
        /// <summary>
        /// The body drop ramps in over this many seconds; a value of 0 or less applies the full
        /// offset at once.
        /// </summary>
        public float DurationTime = 0.2f;
        private float fStartTime = 0.05f;

        private float fTime;

        private float yDiff;

        public bool newSetup = true;

        public PlayerDefenderFeetCalibrate()
        {

        }

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (null == dPlayer)
            {
                return;
            }

            if (_actor.IKStateMachineHash != stateInfo.shortNameHash)
            {
                _actor.IKStateMachineHash = stateInfo.shortNameHash;
            }

            if (newSetup == true)
            {
                // A zero MoundCheckYModify means no correction is pending, so nothing is measured
                // and the offset becomes 0.
                if (dPlayer.MoundCheckYModify != 0)
                {
                    Transform ikTr = animator.transform;
                    if (null == ikTr)
                    {
                        return;
                    }
                    RaycastHit hitInfo;
                    Vector3 raycastPosition;
                    // The ray starts at height 20 above the actor's x and z and searches 200 units
                    // down, on the floor and mound layers only. With no hit, hitY stays 0; a hit
                    // height is clamped to at least 0.0001.
                    raycastPosition = new Vector3(ikTr.position.x, 20.0f, ikTr.position.z);
                    float hitY = 0;
                    int layer = BallPhysicsUtil.MakeLayer(GameObjectLayer.Floor, GameObjectLayer.Floor_Mound);
                    if (Physics.Raycast(raycastPosition, new Vector3(0, -1, 0), out hitInfo, 200.0f, layer))
                    {
                        hitY = Mathf.Max( 0.0001f, hitInfo.point.y);
                    }

                    // Example: a MoundCheckYModify of 0.3 and a hit at 0.1 give a yDiff of 0.2.
                    // After the exception flag is cleared, this value is stored back through
                    // SetMoundCheckHeightModify, and fTime restarts the ramp.
                    yDiff = dPlayer.MoundCheckYModify - hitY;
                    fTime = 0;
                    dPlayer.SetMoundCheckException(false);
                    dPlayer.SetMoundCheckHeightModify(yDiff);

                    

                }
                else
                {
                    yDiff = 0;
                }
            }
            else
            {
                //지금 것이 아니라, 전달 된 것 만 처리
                yDiff = dPlayer.MoundCheckYModify;
            }
        }

        public override void OnStateIK(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex)
        {
            if (null == animator)
            {
                return;
            }

            if (null == dPlayer)
            {
                return;
            }

            // fTime accumulates real frame time, not normalized state time, so the ramp length
            // does not change with animator speed.
            fTime += Time.deltaTime;
            float upY = yDiff;
            
            if (newSetup == true)
            {
                if (DurationTime > 0 && fTime <= DurationTime)
                {
                    // Example with DurationTime 0.2: at fTime 0.1, r is 0.5 and the body drops by
                    // half of yDiff. Once fTime passes 0.2 the full yDiff is used; with newSetup
                    // off it is used from the first frame.
                    float r = fTime / DurationTime;
                    upY = Mathf.Lerp(0.0f, yDiff, r);

                    
                }
            }

            animator.bodyPosition = new Vector3(animator.bodyPosition.x, animator.bodyPosition.y - upY, animator.bodyPosition.z);
        }
    }

    //=========================================================================================================================
    /// <summary>
    /// 수비수 플레이 시간 셋업
    /// </summary>
    public class PlayerDefenderRoundingStartTime : PlayerStateMachineBase
    {
        /// <summary>
        /// Inside this class the field Time hides UnityEngine.Time, so a plain Time refers to this
        /// float.
        /// </summary>
        public float Time;
        public int ForceRoundingType = 0;
        public int hitCatchParam = -1;

        public PlayerDefenderRoundingStartTime()
        {

        }

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (null != dPlayer)
            {
                bool check = true;
                // A hitCatchParam of 0 or below disables the filter. A positive value applies the
                // setup only when dPlayer's HitCatchType equals it; for example, 2 against a
                // HitCatchType of 3 skips the setup.
                if(hitCatchParam > 0)
                {
                    if(dPlayer.GetParameter("HitCatchType") != hitCatchParam)
                    {
                        check = false;
                    }
                }

                if (check)
                {
                    dPlayer.SetupRoundingStartTime(Time, ForceRoundingType);
                }
            }
        }
    }

    //=========================================================================================================================
    /// <summary>
    /// 수비수 도루 귀루 인정 셋업
    /// </summary>
    public class PlayerDefenderSetGoDugOutType : PlayerStateMachineBase
    {
        public int Type;
        public float Time;

        public PlayerDefenderSetGoDugOutType()
        {

        }

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (null != dPlayer)
            {
                // Type and Time are passed through unchanged, and nothing happens without dPlayer.
                dPlayer.SetupGoDugoutType(Type, Time);
            }
        }
    }
    //=========================================================================================================================
    /// <summary>
    /// 수비수 대기 스테이트
    /// DefenderIdleState
    /// </summary>
    public class PlayerDefenderSetIdle : PlayerStateMachineBase
    {
        public float TargetRate = 1.0f;
        public bool PosChange;

        public PlayerDefenderSetIdle()
        {

        }

        public override void OnStateMove(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex)
        {
            AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(layerIndex);
            if (info.shortNameHash != animatorStateInfo.shortNameHash)
            {
                return;
            }
            if (PosChange == true)
            {
                Vector3 velocity = animator.deltaPosition;
                velocity.y = 0.0f;
                _actor.model.SetPosition(_actor.model.GetPlayerPos_YZero() + velocity, false);
            }

            float nt = animator.GetCurrentAnimatorStateInfo(layerIndex).normalizedTime;
            // The integer part of normalizedTime counts completed loops, so TargetRate 0.8 fires
            // at 80% of the first play and values above 1 wait for later loops. The trigger is set
            // on every move callback past that point while this state is current.
            if (nt >= TargetRate)
            {
                animator.SetTrigger("Idle");
            }
        }
    }
}
