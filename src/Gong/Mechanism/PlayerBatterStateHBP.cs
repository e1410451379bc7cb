/*
 * Registers the right and left states of the HBP event sub-machine without keeping the hashes; the
 * exit callback only checks for a model.
 */
using UnityEngine;

namespace Gong.Mechanism
{
    public class PlayerBatterStateHBP : PlayerStateMachineBase
    {
        public PlayerBatterStateHBP()
        {
            m_szHashPath = "ATTACKER.EVENT.HBP";
            m_nStateMachineHash = Animator.StringToHash( m_szHashPath ); // StateMachine 해쉬값

            AddHash("right", true);
            AddHash("left", true);
        }

        public override void OnStateMachineExit( Animator animator, int stateMachinePathHash )
        {
            if( null == model ) {
                return;
            }
        }
    }
}
