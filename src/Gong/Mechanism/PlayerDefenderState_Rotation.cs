/*
 * StateMachineBehaviour subclasses for defender animation states, each using "DEFENDER.DEFENSE" as
 * its hash path and differing mainly in how OnStateMove applies the animator's root motion. Some
 * copy root rotation and/or root position onto the player model through model.SetPosition, and
 * several fall back to moving the animator's own transform when no model is bound. The two rotate
 * classes snap the animator's forward vector by Angle, mirrored for left-handed actors, either on
 * enter or on exit. They then record the root-motion offset so the next OnStateMove moves by only
 * the change since then. The run-watch class sets the RunWatchFront animator bool from how far the
 * ball or catcher is.
 */
using UnityEngine;

namespace Gong.Mechanism
{
	/// <summary>
	/// Applies only the root rotation to the model; position is left to other code.
	/// </summary>
	public class PlayerDefenderStateLockMove_Rotation : PlayerStateMachineBase
	{
		public PlayerDefenderStateLockMove_Rotation()
		{
			m_szHashPath 			= "DEFENDER.DEFENSE";
			m_nStateMachineHash 	= Animator.StringToHash(m_szHashPath);
		}
		/// <summary>
		/// Overriding without calling base skips ShadowUpdateChecker, so the model's shadow flag is
		/// not refreshed when this state starts.
		/// </summary>
		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{

		}

		public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{

		}

		public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			// With no model bound, nothing is rotated; the animator's own transform is not
			// touched.
			if(model == null) return;
			model.gameObject.transform.rotation	= animator.rootRotation;
		}

		public override void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
		{
		}
	}

	/// <summary>
	/// Every callback here is empty, including OnStateEnter, so this behaviour copies neither root
	/// rotation nor root position and skips the base shadow check on entry.
	/// </summary>
	public class PlayerDefenderStateLockRotation : PlayerStateMachineBase
	{
		public PlayerDefenderStateLockRotation ()
		{
			m_szHashPath 			= "DEFENDER.DEFENSE";
			m_nStateMachineHash 	= Animator.StringToHash (m_szHashPath);
		}
		public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		public override void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		public override void OnStateMove (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		public override void OnStateMachineExit (Animator animator, int stateMachinePathHash)
		{
		}
	}

	/// <summary>
	/// Copies the root position but not the rotation, the reverse of the rotation-only class.
	/// </summary>
	public class PlayerDefenderStateLockRotation_Move : PlayerStateMachineBase
	{
		public PlayerDefenderStateLockRotation_Move()
		{
			m_szHashPath 			= "DEFENDER.DEFENSE";
			m_nStateMachineHash 	= Animator.StringToHash(m_szHashPath);
		}
		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{

		}

		public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			if(model == null)
			{
				// With no model, the animator's transform is moved directly so the root movement
				// still shows.
				animator.gameObject.transform.position = animator.rootPosition;
				return;
			}
			model.SetPosition(animator.rootPosition, true);
		}

		public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
		{
		}
	}

	public class PlayerDefenderStateRotate : PlayerStateMachineBase
	{
		/// <summary>
		/// Public, so it is serialized and each animator state using this behaviour can set its own
		/// turn amount.
		/// </summary>
		public float Angle;
		/// <summary>
		/// Offset of the root position from the transform, captured on entry and subtracted by the
		/// next OnStateMove, then reset to zero.
		/// </summary>
		Vector3 RootPosition_before;
		public PlayerDefenderStateRotate()
		{
			m_szHashPath 			= "DEFENDER.DEFENSE";
			m_nStateMachineHash 	= Animator.StringToHash(m_szHashPath);
		}

		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			if(null != dPlayer)
			{
				dPlayer.ClearRotation(true);
			}

			Vector3 NomalizeDirection = animator.transform.forward;
			Vector3 NewDirection;

			float fAngle = Angle;

			// Left-handed actors turn the opposite way: an Angle of 30 becomes -30.
			if ( _actor != null && _actor.isLeftHand)
			{
				fAngle *= -1f;
			}

			NewDirection = CalculateUtility.RotateVectorToAngle( NomalizeDirection, fAngle );
			// Looking at a point one step along NewDirection makes the transform face that
			// direction in a single frame.
			animator.transform.LookAt( animator.transform.position + NewDirection );

			RootPosition_before = animator.rootPosition - animator.gameObject.transform.position;
		}

		public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			if(model == null)
			{
				// Example: if the offset was (0,0,1) at entry and is (0,0,1.2) now, the transform
				// moves 0.2 along z. Once the baseline is zero, pos works out to exactly
				// animator.rootPosition.
				Vector3 RootPosition_curr = animator.rootPosition - animator.gameObject.transform.position;
				Vector3 pos = animator.gameObject.transform.position + (RootPosition_curr - RootPosition_before);
				animator.gameObject.transform.position = pos;
				RootPosition_before = Vector3.zero;
				return;
			}

			Vector3 _RootPosition_curr = animator.rootPosition - animator.gameObject.transform.position;
			Vector3 _pos = animator.gameObject.transform.position + (_RootPosition_curr - RootPosition_before);
			// Uses the same arithmetic, but the result goes to the model instead of the animator's
			// transform.
			model.SetPosition(_pos, true);
			RootPosition_before = Vector3.zero;
		}

		public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
		{
		}
	}

	/// <summary>
	/// Same as the rotate class, except the turn and the offset capture happen in OnStateExit.
	/// Until then RootPosition_before is its default zero, so OnStateMove places the body at
	/// animator.rootPosition.
	/// </summary>
	public class PlayerDefenderStateRotateOnExit : PlayerStateMachineBase
	{
		public float Angle;
		Vector3 RootPosition_before;
		public PlayerDefenderStateRotateOnExit()
		{
			m_szHashPath 			= "DEFENDER.DEFENSE";
			m_nStateMachineHash 	= Animator.StringToHash(m_szHashPath);
		}

		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			if(null != dPlayer)
			{
				dPlayer.ClearRotation(true);
			}

			Vector3 NomalizeDirection = animator.transform.forward;
			Vector3 NewDirection;

			float fAngle = Angle;

			if ( _actor != null && _actor.isLeftHand)
			{
				fAngle *= -1f;
			}

			NewDirection = CalculateUtility.RotateVectorToAngle( NomalizeDirection, fAngle );
			animator.transform.LookAt( animator.transform.position + NewDirection );

			RootPosition_before = animator.rootPosition - animator.gameObject.transform.position;
		}

		public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			if(model == null)
			{
				Vector3 RootPosition_curr = animator.rootPosition - animator.gameObject.transform.position;
				Vector3 pos = animator.gameObject.transform.position + (RootPosition_curr - RootPosition_before);
				animator.gameObject.transform.position = pos;
				RootPosition_before = Vector3.zero;
				return;
			}
			
			Vector3 _RootPosition_curr = animator.rootPosition - animator.gameObject.transform.position;
			Vector3 _pos = animator.gameObject.transform.position + (_RootPosition_curr - RootPosition_before);
			model.SetPosition(_pos, true);
			RootPosition_before = Vector3.zero;
		}

		public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
		{
		}
	}

	/// <summary>
	/// Applies both root rotation and root position to the model; without a model, only the
	/// position goes to the animator's transform.
	/// </summary>
	public class PlayerDefenderStateRotationAndMove : PlayerStateMachineBase
	{
		public PlayerDefenderStateRotationAndMove()
		{
			m_szHashPath 			= "DEFENDER.DEFENSE";
			m_nStateMachineHash 	= Animator.StringToHash(m_szHashPath);
		}
		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			if(model == null)
			{
				animator.gameObject.transform.position = animator.rootPosition;
				return;
			}
			model.gameObject.transform.rotation	= animator.rootRotation;
			model.SetPosition(animator.rootPosition, true);
		}

		public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
		{
		}
	}


	/// <summary>
	/// Clears RunWatchFront on entry and sets it once the target's flattened distance from the
	/// origin passes the footstep distance less 5.
	/// </summary>
	public class PlayerDefenderStateRunWatchBack : PlayerStateMachineBase
	{
		public PlayerDefenderStateRunWatchBack()
		{
			m_szHashPath 			= "DEFENDER.DEFENSE";
			m_nStateMachineHash 	= Animator.StringToHash(m_szHashPath);
		}

		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			if(null == dPlayer)
				return;

			dPlayer.SetParameterBool("RunWatchFront", false);
		}

		public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			if(null == dPlayer)
				return;

			Vector3 pos = dPlayer.ballOrCatcherPos();
			// Height is dropped only from the target, so its ground distance from the origin is
			// compared with FootStepPos's full length. Example: if FootStepPos has length 30, the
			// flag is set beyond 25.
			pos.y = 0;
			
			if(pos.magnitude > dPlayer.FootStepPos.magnitude - 5.0f)
			{
				// Only ever set to true here; it stays true until the next entry clears it.
				dPlayer.SetParameterBool("RunWatchFront", true);
			}
		}

		public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
		{
		}
	}
}
