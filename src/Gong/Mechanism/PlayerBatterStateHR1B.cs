/*
 * Registers the first-base HR states. On entering this sub-machine, it resets the model's
 * rotation, moves it to first base and switches to the first-base home-run camera.
 */
using UnityEngine;
namespace Gong.Mechanism
{
    public class PlayerBatterStateHR1B : PlayerStateMachineBase
    {
        public PlayerBatterStateHR1B()
        {
            m_szHashPath = "ATTACKER.EVENT.HR.1B";
            m_nStateMachineHash = Animator.StringToHash( m_szHashPath ); // StateMachine 해쉬값

            AddHash( "HR_1B_NORMAL_1", true );
            AddHash( "HR_1B_NORMAL_2", true );
            AddHash( "HR_1B_WITH_COACH", true );
        }
        /// <summary>
        /// Reads model without a null check, so a model must be assigned before this sub-machine is
        /// entered.
        /// </summary>
        public override void OnStateMachineEnter( Animator animator, int stateMachinePathHash )
        {
            model.gameObject.transform.rotation = Quaternion.Euler( Vector3.zero );
            Vector3 pos = Utility.GetBasePos( MBaseType.Base1 );
            model.SetPosition( pos, false );

            Utility.ActiveCamera( CameraType.HomeRun_base1 );
        }
    }
}
