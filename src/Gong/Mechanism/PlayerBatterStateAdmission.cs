/*
 * Registers the batter's right- and left-side stretch states under the admission event
 * sub-machine. Its enter and exit callbacks only check for a model and take no other action.
 */
using UnityEngine;

namespace Gong.Mechanism
{
    public class PlayerBatterStateAdmission : PlayerStateMachineBase
    {
        #region Structure
        int[] stretch_right;
        int[] stretch_left;
        #endregion
        #region Public_Method
        #endregion
        #region Private_Method
        //------------------------------------------------------------------------------
        /// @brief	생성자
        //------------------------------------------------------------------------------
        public PlayerBatterStateAdmission()
        {
            m_szHashPath = "ATTACKER.EVENT.ADMISSION";
            m_nStateMachineHash = Animator.StringToHash( m_szHashPath ); // StateMachine 해쉬값

            // Fifteen states per side, numbered from 1: index 0 holds the value for
            // "RIGHT.STRETCH_1" and index 14 the value for "RIGHT.STRETCH_15".
            stretch_right = new int[15];
            for (int i = 0; i < stretch_right.Length; ++i)
            {
                stretch_right[i] = AddHash( string.Format("RIGHT.STRETCH_{0}",i+1), true );
            }

            stretch_left = new int[15];
            for (int i = 0; i < stretch_left.Length; ++i)
            {
                // The left side mirrors the right, with the same numbering.
                stretch_left[i] = AddHash(string.Format("LEFT.STRETCH_{0}", i + 1), true);
            }
        }

        //------------------------------------------------------------------------------
        /// @brief	StateMachine 시작
        //------------------------------------------------------------------------------
        public override void OnStateEnter( Animator animator, AnimatorStateInfo stateInfo, int layerIndex )
        {
            if( null == model ) {
                return;
            }
        }

        public override void OnStateMachineExit( Animator animator, int stateMachinePathHash )
        {
            if( null == model ) {
                return;
            }
        }

        #endregion
    }
}
