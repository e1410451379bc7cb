/*
 * State machine behaviour that copies the animator's root position onto the object on every move
 * callback. Only when the P_return state is exited does it reset the object to the origin, clear
 * "play" and jump straight to a wait state.
 */
using UnityEngine;

public class PlayerToolStateMachineExitP : StateMachineBehaviour
{
    /// <summary>
    /// Full-path hash of P_return, computed once in the constructor and compared with fullPathHash
    /// in OnStateExit.
    /// </summary>
    int mExit;
    public PlayerToolStateMachineExitP()
    {
        mExit = Animator.StringToHash("Base Layer.process.P_return");
    }

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.fullPathHash == mExit)
        {
            animator.gameObject.transform.position = Vector3.zero;
            animator.SetBool("play", false);
            // Only a "throw" value of 0 selects P_wait_1; any other value selects P_wait_2.
            if (animator.GetInteger("throw") == 0)
            {
                animator.Play("Base Layer.process.P_wait_1");
            }
            else
            {
                animator.Play("Base Layer.process.P_wait_2");
            }
        }
    }

    override public void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
    }

    override public void OnStateMachineExit(Animator animator, int stateMachinePathHash)
    {
    }

    override public void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.gameObject.transform.position = animator.rootPosition;
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    override public void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
