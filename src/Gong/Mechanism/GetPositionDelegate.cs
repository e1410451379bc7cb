/*
 * Parameterless callback returning a Vector3, the same shape as BallOrBallCatcherPosDelegate.
 */
using UnityEngine;

namespace Gong.Mechanism
{
	public delegate Vector3 GetPositionDelegate();
}
