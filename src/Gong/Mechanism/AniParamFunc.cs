/*
 * Null-guarded wrappers that read and write Animator parameters and start crossfades on an actor's
 * animator, reached through actor.playerAnim.animator. The getters check only that this chain is
 * non-null and return a fixed fallback (-1, -1f or false) when it is broken, so a caller cannot
 * tell a missing animator from a real parameter value of -1 or false. The setters, trigger calls
 * and crossfade also require the animator to be active and enabled, and otherwise do nothing.
 */
using UnityEngine;

namespace Gong.Mechanism
{
	public class AniParamFunc
	{
		/// <summary>
		/// Getters skip the isActiveAndEnabled test that the setters use, so they still read values
		/// from a disabled animator.
		/// </summary>
		public static int GetInt(Actor actor, string szParameter)
		{
			if( actor != null && actor.playerAnim != null && actor.playerAnim.animator != null )
			{
				return actor.playerAnim.animator.GetInteger(szParameter);
			}

			// -1 is returned when the actor, its playerAnim or its animator is null.
			return -1;
		}

		public static float GetFloat(Actor actor, string szParameter)
		{
			if( actor != null && actor.playerAnim != null && actor.playerAnim.animator != null )
			{
				return actor.playerAnim.animator.GetFloat(szParameter);
			}

			return -1f;
		}

		public static bool GetBool(Actor actor, string szParameter)
		{
			if( actor != null && actor.playerAnim != null && actor.playerAnim.animator != null )
			{
				return actor.playerAnim.animator.GetBool(szParameter);
			}

			return false;
		}

		public static void SetBool(Actor actor, string name, bool value)
		{
			// A write made while the animator component or its GameObject is inactive is dropped,
			// not queued, so that value is never applied.
			if( actor != null && actor.playerAnim != null && actor.playerAnim.animator != null && actor.playerAnim.animator.isActiveAndEnabled)
			{
				actor.playerAnim.animator.SetBool(name, value);
			}
		}

		public static void SetInt(Actor actor, string name, int value)
		{
			if( actor != null && actor.playerAnim != null && actor.playerAnim.animator != null && actor.playerAnim.animator.isActiveAndEnabled)
			{
				actor.playerAnim.animator.SetInteger(name, value);
			}
		}
		public static void SetFloat(Actor actor, string name, float value)
		{
			if( actor != null && actor.playerAnim != null && actor.playerAnim.animator != null && actor.playerAnim.animator.isActiveAndEnabled)
			{
				actor.playerAnim.animator.SetFloat(name, value);
			}
		}

		public static void SetTrigger(Actor actor, string name)
		{
			if( actor != null && actor.playerAnim != null && actor.playerAnim.animator != null && actor.playerAnim.animator.isActiveAndEnabled)
			{
				actor.playerAnim.animator.SetTrigger(name);
			}
		}

		public static void ResetTrigger(Actor actor, string szParameter)
		{
			if( actor != null && actor.playerAnim != null && actor.playerAnim.animator != null && actor.playerAnim.animator.isActiveAndEnabled)
			{
				actor.playerAnim.animator.ResetTrigger(szParameter);
			}
		}

		/// <summary>
		/// The duration and offset are passed to Animator.CrossFadeInFixedTime, which reads them in
		/// seconds rather than normalized time; layer selects the animator layer.
		/// </summary>
		public static void CrossFadeInFixedTime(Actor actor, string stateName, float fixedTransitionDuration, int layer, float fixedTimeOffset)
		{
			if( actor != null && actor.playerAnim != null && actor.playerAnim.animator != null && actor.playerAnim.animator.isActiveAndEnabled)
			{
				actor.playerAnim.animator.CrossFadeInFixedTime(stateName, fixedTransitionDuration, layer, fixedTimeOffset);
			}
		}
	}
}
