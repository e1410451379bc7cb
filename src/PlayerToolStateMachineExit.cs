/*
 * State machine behaviour that copies the animator's root position onto the object on every move
 * callback, so root motion comes from this script. When the state machine is exited, it returns
 * the object to the world origin and clears the "play" bool.
 */
using UnityEngine;

public class PlayerToolStateMachineExit : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    override public void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
    }

    override public void OnStateMachineExit(Animator animator, int stateMachinePathHash)
    {
        animator.gameObject.transform.position = Vector3.zero;
        animator.SetBool("play", false);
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
