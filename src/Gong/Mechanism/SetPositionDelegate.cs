/*
 * Callback that receives a Vector3 position, the setter counterpart of GetPositionDelegate.
 */
using UnityEngine;

namespace Gong.Mechanism
{
	public delegate void SetPositionDelegate(Vector3 pos);
}
