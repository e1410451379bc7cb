/*
 * Syncs a base runner's model to root motion during turn, tag-up and ball-dead states. The
 * constructor stores the values AddHash returns for those states. OnStateUpdate pushes
 * animator.rootPosition to the model only when the current full path hash matches one of them.
 * Without a model, the animator's object follows root motion in every state.
 */
using UnityEngine;

namespace Gong.Mechanism
{
    public class AnimatorRunner_EventAction : PlayerStateMachineBase
    {
        #region Structure
        int[] turn;
        int[] tagup;
        int balldead;
        #endregion
        #region Public_Method
        #endregion
        #region Private_Method
        //------------------------------------------------------------------------------
        /// @brief	생성자
        //------------------------------------------------------------------------------
        public AnimatorRunner_EventAction()
        {
            m_szHashPath = "ATTACKER.RUNNER.EVENT_ACTION";
            m_nStateMachineHash = Animator.StringToHash( m_szHashPath ); // StateMachine 해쉬값
            


            balldead = AddHash("BALL_DEAD.stop", true);

            int i = 0;
            // Sized 10 with only two entries filled. The remaining slots stay 0 and are still
            // scanned by Array.IndexOf.
            turn = new int[10];
            turn[i++] = AddHash("TURN.foward_2_back", true);
            turn[i++] = AddHash("TURN.back_2_foward", true);

            i = 0;
            // Sized 10 with four entries filled. The counter i is reset to 0 just above so these
            // fill from the start.
            tagup = new int[10];
            tagup[i++] = AddHash("TAG_UP.return_1b2b", true);
            tagup[i++] = AddHash("TAG_UP.ready_1b2b", true);
            tagup[i++] = AddHash("TAG_UP.return_3b", true);
            tagup[i++] = AddHash("TAG_UP.ready_3b", true);

            

        }
        //------------------------------------------------------------------------------
        /// @brief	StateMachine 종료
        //------------------------------------------------------------------------------
        public override void OnStateExit(Animator animator,AnimatorStateInfo stateInfo,int layerIndex)
        {

        }
        //------------------------------------------------------------------------------
        /// @brief	StateMachine 시작
        //------------------------------------------------------------------------------
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {

        }

        //------------------------------------------------------------------------------
        /// @brief	갱신
        //------------------------------------------------------------------------------
        public override void OnStateUpdate(Animator animator,AnimatorStateInfo stateInfo,int layerIndex)
        {
            if( null == model ) {
                animator.gameObject.transform.position = animator.rootPosition;
                return;
            } else {
                // Checks both arrays and the single ball-dead hash. Any other state in this
                // sub-machine leaves the model where it is.
                if( System.Array.IndexOf( turn, stateInfo.fullPathHash ) != -1 || System.Array.IndexOf( tagup, stateInfo.fullPathHash ) != -1 || balldead == stateInfo.fullPathHash ) {
                    model.SetPosition( animator.rootPosition, true );

                    return;
                }
            }
        }
        #endregion
    }
}
