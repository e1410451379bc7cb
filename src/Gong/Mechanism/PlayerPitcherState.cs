/*
 * Covers the pitcher's animator sub-state machines. Constructors hash the machine path and child
 * motion paths through GetHashPath, and callbacks compare stateInfo.fullPathHash against those
 * hashes. The throw state raises AnimEvent notifications at the start and end of throw motions. It
 * also claims _actor.IKStateMachineHash, so its root-motion copy runs only for the state that last
 * entered. The hold, return and throw states copy the Animator's root motion to the model or, when
 * there is no model, to the Animator's own GameObject.
 */
using System;
using UnityEngine;

namespace Gong.Mechanism
{
    //투수 디펜스 (기다리다가 볼 받으면 투수는 던질 준비...)
    public class PlayerPitcherStateDefense : PlayerStateMachineBase
    {
        public PlayerPitcherStateDefense()
            : base()
        {
            m_szHashPath = "DEFENDER.PITCHER.P_DEFENCE";
            m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
        }
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    //투수 홀드 (모션 : 포수가 볼 받을 자세)
    public class PlayerPitcherStateHold : PlayerStateMachineBase
    {
        /// <summary>
        /// Three right-handed and three left-handed hold hashes, built by the loops below as
        /// P_hold_1b–3b and P_L_hold_1b–3b; the i + 1 makes the names start at 1.
        /// </summary>
        int[] m_nMotionHold;
        int[] m_nMotionHold_L;

        /// <summary>
        /// constructor
        /// </summary>
        public PlayerPitcherStateHold() : base()
        {
            m_szHashPath = "DEFENDER.PITCHER.P_HOLD";
            m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
            m_nMotionHold = new int[3];
            m_nMotionHold_L = new int[3];
            for (int i = 0; i < m_nMotionHold.Length; ++i)
                m_nMotionHold[i] = Animator.StringToHash(GetHashPath(string.Format("P_hold_{0}b", i + 1)));
            for (int j = 0; j < m_nMotionHold_L.Length; ++j)
                m_nMotionHold_L[j] = Animator.StringToHash(GetHashPath(string.Format("P_L_hold_{0}b", j + 1)));
        }

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if(model == null)
            {
                animator.gameObject.transform.position = animator.rootPosition;
            }
            else
            {
                // Hold moves the model through SetPosition and never copies root rotation. Return
                // and throw instead write both position and rotation straight to the transform.
                model.SetPosition(animator.rootPosition, true);
            }
        }
        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    //투수 리턴
    public class PlayerPitcherStateReturn : PlayerStateMachineBase
    {
        public PlayerPitcherStateReturn()
            : base()
        {
            m_szHashPath = "DEFENDER.PITCHER.P_RETURN";
            m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
        }
        
        public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
        {
            if (m_nStateMachineHash == stateMachinePathHash)
            {
            }
        }

        public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if(model == null)
            {
                animator.gameObject.transform.position = animator.rootPosition;
            }
            else
            {
                model.gameObject.transform.position = animator.rootPosition;
                model.gameObject.transform.rotation = animator.rootRotation;

            }
        }
    }

    //투수 상황
    public class PlayerPitcherStateSituation : PlayerStateMachineBase
    {
        public PlayerPitcherStateSituation()
            : base()
        {
            m_szHashPath = "DEFENDER.PITCHER.P_SITUATION";
            m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
        }
    }

    //투수 스로우
    public class PlayerPitcherStateThrow : PlayerStateMachineBase
    {
        int[] m_nMotionThrow;
        int m_nMotionThrowEnd;
        int m_nMotionThrowEndHR;
        int m_nMotionThrowEndHR_L;

        float m_fReachTime;
        public bool m_bAdjustPosition;

        public PlayerPitcherStateThrow() : base()
        {
            //name이 변경될 수도 있으니 항상 체크 해줘야 함.
            m_szHashPath = "DEFENDER.PITCHER.P_THROW";
            m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

            // Throw-start hashes: two P_throw clips plus the right and left P_homerun_derby clips.
            // The three end hashes below are checked separately.
            m_nMotionThrow = new int[4];
            m_nMotionThrow[0] = Animator.StringToHash(GetHashPath("P_throw_1"));
            m_nMotionThrow[1] = Animator.StringToHash(GetHashPath("P_throw_2"));
            m_nMotionThrow[2] = Animator.StringToHash(GetHashPath("P_homerun_derby_throw"));
            m_nMotionThrow[3] = Animator.StringToHash(GetHashPath("P_L_homerun_derby_throw"));
            
            m_nMotionThrowEnd = Animator.StringToHash(GetHashPath("P_throw_end"));
            m_nMotionThrowEndHR = Animator.StringToHash(GetHashPath("P_homerun_derby_throw_end"));
            m_nMotionThrowEndHR_L = Animator.StringToHash(GetHashPath("P_L_homerun_derby_throw_end"));
        }

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
			// No events are raised and no claim is taken when no actor is bound.
			if (_actor == null)
			{
				return;
			}
            int nIndex = Array.IndexOf(m_nMotionThrow, stateInfo.fullPathHash);
            if (nIndex != -1)
                PlayerAnimation.AnimEvent.OnEvent(AnimatorEvent.Type.ThrowStart);

            // Entering any of the three end motions raises Throw and then CatcherCatchReady, in
            // that order.
            if (m_nMotionThrowEnd == stateInfo.fullPathHash || m_nMotionThrowEndHR == stateInfo.fullPathHash || m_nMotionThrowEndHR_L == stateInfo.fullPathHash)
            {
                PlayerAnimation.AnimEvent.OnEvent(AnimatorEvent.Type.Throw);
                PlayerAnimation.AnimEvent.OnEvent(AnimatorEvent.Type.CatcherCatchReady);
            }

            // The claim is taken after the events; OnStateMove checks it before applying root
            // motion.
            if (_actor.IKStateMachineHash != stateInfo.shortNameHash)
            {
                _actor.IKStateMachineHash = stateInfo.shortNameHash;
            }
        }

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            int nIndex = Array.IndexOf(m_nMotionThrow, stateInfo.fullPathHash);
            // ThrowEnd uses the same m_nMotionThrow lookup as ThrowStart, so leaving an end motion
            // raises nothing.
            if (nIndex != -1)
                PlayerAnimation.AnimEvent.OnEvent(AnimatorEvent.Type.ThrowEnd);
        }

        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // Root motion is ignored during transitions and while another state owns the claim.
            // With no actor the claim check is skipped, so motion is applied whenever no
            // transition is running.
            if (animator.IsInTransition(layerIndex) || (_actor != null && _actor.IKStateMachineHash != stateInfo.shortNameHash))
            {
                return;
            }
            if (model == null)
            {
                animator.gameObject.transform.position = animator.rootPosition;
            }
            else
            {
                model.gameObject.transform.position = animator.rootPosition;
                model.gameObject.transform.rotation = animator.rootRotation;

                // While the mound-check exception is set, the model's current height is passed to
                // SetMoundCheckHeightModify on every move callback. This is the same setter the
                // feet-calibrate state calls with its measured offset.
                if (dPlayer.MoundCheckException)
                {
                    dPlayer.SetMoundCheckHeightModify(model.gameObject.transform.position.y);
                }
            }
         
        }
    }

    //투수 대기
    public class PlayerPitcherStateWait : PlayerStateMachineBase
    {
        int[] m_nMotionWait;

        public PlayerPitcherStateWait()
            : base()
        {
            m_szHashPath = "DEFENDER.PITCHER.P_WAIT";
            m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

            m_nMotionWait = new int[2];
            m_nMotionWait[0] = Animator.StringToHash(GetHashPath("P_wait_1"));
            m_nMotionWait[1] = Animator.StringToHash(GetHashPath("P_wait_2"));
        }

        public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
        {
            
        }



        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {

        }
    }
}
