/*
 * Keeps the batter's model aligned with root motion during the right and left states of the BB
 * event. OnStateMove copies the root position to the model while either state plays. OnStateExit
 * copies it once more as one ends, so the final position is kept.
 */
using UnityEngine;

namespace Gong.Mechanism
{
    public class PlayerBatterStateBB : PlayerStateMachineBase
    {
        int bb_right;
        int bb_left;
        public PlayerBatterStateBB()
        {
            m_szHashPath = "ATTACKER.EVENT.BB";
            m_nStateMachineHash = Animator.StringToHash( m_szHashPath ); // StateMachine 해쉬값

            bb_right = AddHash( "right", true );
            bb_left = AddHash( "left", true );
        }

        public override void OnStateMachineExit( Animator animator, int stateMachinePathHash )
        {
            if( null == model ) {
                return;
            }
        }

        public override void OnStateExit( Animator animator, AnimatorStateInfo stateInfo, int layerIndex )
        {
            if( null == model ) {
                return;
            }

            if( bb_right == stateInfo.fullPathHash || bb_left == stateInfo.fullPathHash ) {
                model.SetPosition( animator.rootPosition, true );

                return;
            }
        }

        /// <summary>
        /// Root Motion
        /// </summary>
        /// <param name="animator"></param>
        public override void OnStateMove( Animator animator, AnimatorStateInfo stateInfo, int layerIndex )
        {
            // Without a model, the animator's object follows root motion in every state, not only
            // these two.
            if( null == model ) {
                animator.gameObject.transform.position = animator.rootPosition;
            } else {
                if( bb_right == stateInfo.fullPathHash || bb_left == stateInfo.fullPathHash) {
                    model.SetPosition( animator.rootPosition, true );
                    return;
                }
            }
        }
    }
}
