/*
 * Covers the catcher's animator sub-state machines. Each class hashes its fixed path in the
 * constructor, and some also hash child motion paths through GetHashPath so callbacks can be
 * matched against stateInfo.fullPathHash. The return state turns entry into its return and
 * strike-out end motions into AnimEvent notifications. During the strike-out motions it also
 * copies the Animator's root position to the model. The wait state resets the bound actor when its
 * own machine is entered.
 */
using System;
using UnityEngine;

namespace Gong.Mechanism
{
    //캐쳐 디펜스
    public class PlayerCatcherDefense : PlayerStateMachineBase
    {
        public PlayerCatcherDefense() : base()
        {
            m_szHashPath = "DEFENDER.CATCHER.C_DEFENCE";
            m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
        }

        public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
        {

        }
    }

    // 캐쳐 SO
    public class PlayerCatcherSituationSO : PlayerStateMachineBase
    {
        public PlayerCatcherSituationSO()
            : base()
        {
            m_szHashPath = "DEFENDER.CATCHER.C_SITUATION.C_SO";
            m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
        }

        public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
        {

        }
    }

    //캐쳐 캐치
    public class PlayerCatcherStateCatch : PlayerStateMachineBase
    {
        /// <summary>
        /// Seventeen child-motion hashes. Entries 0–8 pair CATCH_TYPE 1–9 with clips 1–9, and
        /// entries 9–16 reuse CATCH_TYPE groups 1–4 and 6–9 for clips 10–17, so group 5 appears
        /// only once.
        /// </summary>
        private int[] m_nMotionCatch_DE;

        public PlayerCatcherStateCatch()
            : base()
        {
            m_szHashPath = "DEFENDER.CATCHER.C_CATCH";
            m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
            m_nMotionCatch_DE = new int[17];
            m_nMotionCatch_DE[0] = Animator.StringToHash(GetHashPath("CATCH_TYPE 1.HD_catch1_de"));
            m_nMotionCatch_DE[1] = Animator.StringToHash(GetHashPath("CATCH_TYPE 2.HD_catch2_de"));
            m_nMotionCatch_DE[2] = Animator.StringToHash(GetHashPath("CATCH_TYPE 3.HD_catch3_de"));
            m_nMotionCatch_DE[3] = Animator.StringToHash(GetHashPath("CATCH_TYPE 4.HD_catch4_de"));
            m_nMotionCatch_DE[4] = Animator.StringToHash(GetHashPath("CATCH_TYPE 5.HD_catch5_de"));
            m_nMotionCatch_DE[5] = Animator.StringToHash(GetHashPath("CATCH_TYPE 6.HD_catch6_de"));
            m_nMotionCatch_DE[6] = Animator.StringToHash(GetHashPath("CATCH_TYPE 7.HD_catch7_de"));
            m_nMotionCatch_DE[7] = Animator.StringToHash(GetHashPath("CATCH_TYPE 8.HD_catch8_de"));
            m_nMotionCatch_DE[8] = Animator.StringToHash(GetHashPath("CATCH_TYPE 9.HD_catch9_de"));
            m_nMotionCatch_DE[9] = Animator.StringToHash(GetHashPath("CATCH_TYPE 1.HD_catch10_de"));
            m_nMotionCatch_DE[10] = Animator.StringToHash(GetHashPath("CATCH_TYPE 2.HD_catch11_de"));
            m_nMotionCatch_DE[11] = Animator.StringToHash(GetHashPath("CATCH_TYPE 3.HD_catch12_de"));
            m_nMotionCatch_DE[12] = Animator.StringToHash(GetHashPath("CATCH_TYPE 4.HD_catch13_de"));
            m_nMotionCatch_DE[13] = Animator.StringToHash(GetHashPath("CATCH_TYPE 6.HD_catch14_de"));
            m_nMotionCatch_DE[14] = Animator.StringToHash(GetHashPath("CATCH_TYPE 7.HD_catch15_de"));
            m_nMotionCatch_DE[15] = Animator.StringToHash(GetHashPath("CATCH_TYPE 8.HD_catch16_de"));
            m_nMotionCatch_DE[16] = Animator.StringToHash(GetHashPath("CATCH_TYPE 9.HD_catch17_de"));
        }

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    //캐쳐 리턴
    public class PlayerCatcherStateReturn : PlayerStateMachineBase
    {
        private int[] m_nMotionThrow;
        /// <summary>
        /// Entering any of these four return motions raises CatcherReturn.
        /// </summary>
        private int[] m_nMotionThrow_Return;
        /// <summary>
        /// The _AC and _END strike-out hashes are paired by index 0–2. Both sets drive root motion
        /// in OnStateMove, but only the _END set raises events on entry.
        /// </summary>
        private int[] m_nSO_ac;
        private int[] m_nSO_end;

        public PlayerCatcherStateReturn()
            : base()
        {
            m_szHashPath = "DEFENDER.CATCHER.C_RETURN";
            m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
            m_nMotionThrow = new int[7];
            m_nMotionThrow[0] = Animator.StringToHash(GetHashPath("HD_throw_1"));
            m_nMotionThrow[1] = Animator.StringToHash(GetHashPath("HD_throw_10"));
            m_nMotionThrow[2] = Animator.StringToHash(GetHashPath("HD_throw_11"));
            m_nMotionThrow[3] = Animator.StringToHash(GetHashPath("HD_throw_12"));
            m_nMotionThrow[4] = Animator.StringToHash(GetHashPath("HD_throw_15"));
            m_nMotionThrow[5] = Animator.StringToHash(GetHashPath("HD_throw_16"));
            m_nMotionThrow[6] = Animator.StringToHash(GetHashPath("HD_throw_17"));
            m_nMotionThrow_Return = new int[4];
            m_nMotionThrow_Return[0] = Animator.StringToHash(GetHashPath("HD_return_1"));
            m_nMotionThrow_Return[1] = Animator.StringToHash(GetHashPath("HD_return_15"));
            m_nMotionThrow_Return[2] = Animator.StringToHash(GetHashPath("HD_return_16"));
            m_nMotionThrow_Return[3] = Animator.StringToHash(GetHashPath("HD_return_17"));
            m_nSO_ac = new int[3];
            m_nSO_ac[0] = Animator.StringToHash(GetHashPath("HD_STRIKEOUT_THROW_1_AC"));
            m_nSO_ac[1] = Animator.StringToHash(GetHashPath("HD_STRIKEOUT_THROW_2_AC"));
            m_nSO_ac[2] = Animator.StringToHash(GetHashPath("HD_STRIKEOUT_THROW_3_AC"));
            m_nSO_end = new int[3];
            m_nSO_end[0] = Animator.StringToHash(GetHashPath("HD_STRIKEOUT_THROW_1_END"));
            m_nSO_end[1] = Animator.StringToHash(GetHashPath("HD_STRIKEOUT_THROW_2_END"));
            m_nSO_end[2] = Animator.StringToHash(GetHashPath("HD_STRIKEOUT_THROW_3_END"));
        }

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // Array.IndexOf returns -1 when the entered state is not a return motion, so every
            // other state in this machine skips this event.
            int nIndex = Array.IndexOf(m_nMotionThrow_Return, stateInfo.fullPathHash);
            if (nIndex != -1)
                PlayerAnimation.AnimEvent.OnEvent(AnimatorEvent.Type.CatcherReturn);
            // Each strike-out end motion maps to its own event: index 0 raises CatcherReturn1B,
            // index 1 the same CatcherReturn as the plain return motions, and index 2
            // CatcherReturn3B.
            if (stateInfo.fullPathHash == m_nSO_end[0])
                PlayerAnimation.AnimEvent.OnEvent(AnimatorEvent.Type.CatcherReturn1B);
            if (stateInfo.fullPathHash == m_nSO_end[1])
                PlayerAnimation.AnimEvent.OnEvent(AnimatorEvent.Type.CatcherReturn);
            if (stateInfo.fullPathHash == m_nSO_end[2])
                PlayerAnimation.AnimEvent.OnEvent(AnimatorEvent.Type.CatcherReturn3B);
        }

        public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // Root motion is taken only while one of the six strike-out states plays; for other
            // states in this machine the transform is left untouched here.
            int nIndex = Array.IndexOf(m_nSO_ac, stateInfo.fullPathHash);
            int nIndexEnd = Array.IndexOf(m_nSO_end, stateInfo.fullPathHash);
            if (nIndex != -1 || nIndexEnd != -1)
            {
                // Without a model the Animator's own GameObject is moved directly; with one, the
                // position goes through model.SetPosition. Root rotation is not copied in either
                // case.
                if (model == null)
                    animator.gameObject.transform.position = animator.rootPosition;
                else
                    model.SetPosition(animator.rootPosition, true);
            }
        }
    }

    //캐쳐 대기
    public class PlayerCatcherStateWait : PlayerStateMachineBase
    {

        public PlayerCatcherStateWait()
            : base()
        {
            m_szHashPath = "DEFENDER.CATCHER.C_WAIT";
            m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
        }

        public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
        {
            // A behaviour not yet bound to an actor does nothing on entry.
            if (_actor == null)
            {
                return;
            }
            // Reset runs only when the reported machine hash equals this machine's own hash; any
            // other machine hash reaching this callback is ignored.
            if (stateMachinePathHash == m_nStateMachineHash)
                _actor.Reset();
        }
    }
}
