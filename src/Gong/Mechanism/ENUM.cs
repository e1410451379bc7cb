/*
 * Declares AI_REPORT values and ActRotationDelegate, taking start time, duration, two positions
 * and a throw flag.
 */
using UnityEngine;


namespace Gong.Mechanism
{
	public enum AI_REPORT
	{
		eAR_NONE,
		eAR_FLY_CATCH,
		eAR_DEFENDER_BASE_CATCH,
		eAR_ATTACKER_BASE_REACH,
		eAR_DEFENDER_BASE_REACH,
		eAR_DEFENDER_BASE_TAG,
		eAR_ERRORBALL_CATCH,
	};

	public delegate void ActRotationDelegate(float StartTime, float Durtation, Vector3 origPos, Vector3 targetPos, bool bThrow);
}
