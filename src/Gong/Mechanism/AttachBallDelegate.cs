/*
 * Callback shape taking a GameObject and a player's Transform and returning nothing.
 */
using UnityEngine;

namespace Gong.Mechanism
{
	public delegate void AttachBallDelegate(GameObject go, Transform playerTransform);
}
