/*
 * Base for animator state behaviours on judge models. Judge.Initialize hands each attached
 * instance its owning Judge through Initialize, and every animator callback is an empty override
 * for subclasses to fill in.
 */
using UnityEngine;

using Stopwatch = System.Diagnostics.Stopwatch;
using Match;

public class JudgeStateMachineBase : StateMachineBehaviour
{
    protected Judge m_Judge;
    protected CustomTimer m_Timer = new CustomTimer();

    protected string m_szHashPath { get; set; }
    protected int m_nStateMachineHash { get; set; }

    /// <summary>
    /// Joins the stored path and szPath with a dot; for example, "JUDGEMENT.Process" and "CH_basic"
    /// give "JUDGEMENT.Process.CH_basic".
    /// </summary>
    protected string GetHashPath(string szPath)
    {
        return $"{m_szHashPath}.{szPath}";
    }

    public virtual void Initialize(Judge judge)
    {
        m_Judge = judge;
    }

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {}

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {}

    override public void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {}

    override public void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {}

    override public void OnStateMachineExit(Animator animator, int stateMachinePathHash)
    {}

    override public void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {}

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {}
}
