/*
 * Parameterless callback that yields a Vector3 position each time it is invoked.
 */
using UnityEngine;

namespace Gong.Mechanism
{
	public delegate Vector3 BallOrBallCatcherPosDelegate();
}
