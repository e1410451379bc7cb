/*
 * Base class for the player animation behaviours. It binds to an Actor through Initialize, exposes
 * the actor's runner AI, DPlayer, model and animation as null-tolerant properties, and keeps a map
 * from state hashes to short state names. Subclasses set m_szHashPath; AddHash then hashes
 * "path.name" and registers it so FindHash can turn a hash back into a name. On state entry,
 * ShadowUpdateChecker classifies the actor and asks AnimationShadowTBL whether that state's name
 * uses shadow updates, storing the answer on the model. Until Initialize runs, every accessor
 * returns null and the checks do nothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Gong.Mechanism
{
	public class PlayerStateMachineBase : StateMachineBehaviour
	{
		// Human ID
		protected Actor _actor = null;

		// 캐쉬타이머
		protected CustomTimer	m_Timer		= new CustomTimer();

		// 상태 관리
		protected Dictionary<int, string> dicState = new Dictionary<int, string>();

		/// <summary>
		/// Each accessor yields null until Initialize sets _actor, which is why subclasses
		/// null-check the result.
		/// </summary>
		protected RunnerAI aiRunner { get { return _actor == null ? null : _actor.aiRunner; } }
		protected DPlayer dPlayer { get { return _actor == null ? null : _actor.dPlayer; } }
		protected PlayerObject model { get { return _actor == null ? null : _actor.model; } }
		protected PlayerAnimation playerAnim { get { return _actor == null ? null : _actor.playerAnim; } }

		// 애니메이션 브렌치 경로
		protected string m_szHashPath { get; set; }

		// 애니메이션 상태머신 경로
		protected int m_nStateMachineHash { get; set; }

		// 애니메이션 브렌치경로에 경로 추가 `.`으로 구분
		protected string GetHashPath(string szPath)
		{
			// For example, a path of "DEFENDER.DEFENSE" and szPath "Idle" gives
			// "DEFENDER.DEFENSE.Idle".
			return string.Format("{0}.{1}", m_szHashPath, szPath);
		}

		// 휴먼 아이디
		public virtual void Initialize(Actor actor)
		{
			_actor = actor;
		}

		// 애니메이션 상태기계 검증 함수.
		public bool IsEqualHash(string hash)
		{
			// Ordinal, case-sensitive comparison of the raw path string, not of a hash.
			return m_szHashPath.Equals( hash );
		}

		public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			// Subclasses that override OnStateEnter without calling base skip this check.
			ShadowUpdateChecker(stateInfo.fullPathHash);
		}
		public override void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}
		public override void OnStateIK (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}
		public override void OnStateMachineEnter (Animator animator, int stateMachinePathHash)
		{
		}
		public override void OnStateMachineExit (Animator animator, int stateMachinePathHash)
		{
		}
		public override void OnStateMove (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}
		public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		protected void SetActive(bool active)
		{
			if (_actor != null)
				_actor.SetActive(active);
		}

		/// <summary>
		/// 상태 등록
		/// </summary>
		/// <param name="bReg">상태 검색기에 넣을지 체크.</param>
		protected int AddHash(string name, bool bReg = true)
		{
			// The hash matches AnimatorStateInfo.fullPathHash only when the built path matches the
			// controller's layer and sub-state names.
			int nStateHash = Animator.StringToHash(GetHashPath(name));

			// For a duplicate hash the first registered name is kept; with bReg false the hash is
			// only computed.
			if(bReg && !dicState.ContainsKey(nStateHash))
				dicState.Add(nStateHash, name);

			return nStateHash;
		}

		/// <summary>
		/// 상태 검색
		/// </summary>
		protected string FindHash(int stateHash)
		{
			string name;
			if (dicState.TryGetValue(stateHash, out name))
				return name;
			// An unregistered hash yields string.Empty rather than null.
			return string.Empty;
		}

		public bool CheckShadowUpdateAnimation(AnimationShadowType type, int stateHash)
		{
			return AnimationShadowTBL.IsUseShadowUpdate(type, FindHash(stateHash));
		}

		protected void ShadowUpdateChecker(int stateHash)
		{
			if (model != null)
			{
				AnimationShadowType shadowType = AnimationShadowType.none;
				// Batter and runner are tested first, so an actor flagged as both runner and judge
				// counts as attacker.
				if (_actor.isBatter || _actor.isRunner)
				{
					shadowType = AnimationShadowType.attacker;
				}
				else if (_actor.isJudge)
				{
					shadowType = AnimationShadowType.judge;
				}
				else if (_actor.isCoach)
				{
					shadowType = AnimationShadowType.coach;
				}
				else
				{
					shadowType = AnimationShadowType.defender;
				}
				// Every branch above assigns a type other than none, so the table is always
				// consulted here.
				model.isUseShadowUpdate = shadowType == AnimationShadowType.none ? false : CheckShadowUpdateAnimation(shadowType, stateHash);
			}
		}
	}
}
