/*
 * Two defender behaviours with no logic of their own. The first sets the "DEFENDER.SITUATION" hash
 * path and inherits the base OnStateEnter shadow check. The second overrides each callback it
 * declares with an empty body, so its empty OnStateEnter replaces that check.
 */
using UnityEngine;

namespace Gong.Mechanism
{
	/// <summary>
	///  타자친 시뮬레이션일때 처리될 상태머신.
	/// </summary>
	public class PlayerDefenderStateSituation : PlayerStateMachineBase
	{
		public PlayerDefenderStateSituation()
		{
			m_szHashPath 			= "DEFENDER.SITUATION";
			m_nStateMachineHash 	= Animator.StringToHash(m_szHashPath);
		}
		public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
		{
		}
	}

	/// <summary>
	/// 시뮬레이션에서 공격/수비 교대시 처리될 상태머신.
	/// </summary>
	public class PlayerDefenderStateChangeInning : PlayerStateMachineBase
	{
		/// <summary>
		/// No hash path is assigned, so m_szHashPath keeps its default null for this behaviour.
		/// </summary>
		public PlayerDefenderStateChangeInning()
		{
		}

		public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
		{
		}

		public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
		{
		}

		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}
	}
}
