/*
 * Two animator state behaviours for the defender layer. Each constructor binds its state path,
 * hashed once with Animator.StringToHash. The defense state arms a timer on entry and raises the
 * AttachBall2Hand animation event once the elapsed time exceeds AttachTime. The create state only
 * sets its path.
 */
using System;
using UnityEngine;

namespace Gong.Mechanism
{
    public class PlayerDefenderStateAttachBall2Hand : PlayerStateMachineBase
    {
        /// <summary>
        /// Seconds the timer must strictly exceed before the ball is attached to the hand.
        /// </summary>
        public float AttachTime;

        public PlayerDefenderStateAttachBall2Hand()
        {
            m_szHashPath = "DEFENDER.DEFENSE";
            m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
        }

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // Each entry re-arms the timer, from 0.
            m_Timer.Active = true;
        }

        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // Time accrues on every update, armed or not; only the Active flag gates the event.
            m_Timer.Time += Time.deltaTime;
            // AttachBall2Hand fires once per arming, on the first update after the elapsed time
            // passes AttachTime.
            if (m_Timer.Active && AttachTime < m_Timer.Time)
            {
                PlayerAnimation.AnimEvent.OnEvent(AnimatorEvent.Type.AttachBall2Hand);
                m_Timer.Active = false;
            }
        }
    }


    //수비시 수비수 모드 ( 기본 디펜스. )
    public class PlayerDefenderStateCreate : PlayerStateMachineBase
    {
        public PlayerDefenderStateCreate() : base()
        {
            m_szHashPath = "DEFENDER.CREATE";
            m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
        }

        public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
        {
        }
    }
}
