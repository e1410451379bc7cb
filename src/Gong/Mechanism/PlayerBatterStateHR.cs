/*
 * Places the batter for the HR event. SetPosition sets the model's rotation to zero and moves it
 * to the position Utility.GetBasePos gives for nBase cast to MBaseType. It returns early without a
 * model.
 */
using UnityEngine;

namespace Gong.Mechanism
{
    public class PlayerBatterStateHR : PlayerStateMachineBase
    {
        public bool useCoach;
        public bool isTurnAround = false;

        public PlayerBatterStateHR()
        {
            m_szHashPath = "ATTACKER.EVENT.HR";
            m_nStateMachineHash = Animator.StringToHash( m_szHashPath ); // StateMachine 해쉬값
        }

        public void SetPosition( int nBase )
        {
            if( null == model ) {
                return;
            }

            model.gameObject.transform.rotation = Quaternion.Euler( Vector3.zero );
            Vector3 pos = Utility.GetBasePos( (MBaseType)nBase );
            model.SetPosition( pos, false );
        }
    }
}
