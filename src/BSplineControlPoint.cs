/*
 * Keeps a cached copy of this object's position for GetPosition and draws a coloured sphere gizmo
 * at it, refreshing the copy on Start and on each gizmo draw.
 */
using UnityEngine;

/// <summary>
/// B-spline control point component
/// </summary>
public class BSplineControlPoint : MonoBehaviour
{
	[HideInInspector] public Vector3 cachedPosition;

	public Color gizmoColor = Color.red;

	private void Start()
	{
		cachedPosition = transform.position;
	}

	public void SetSplineColor(Color color)
	{
		gizmoColor = color;
	}

	private void OnDrawGizmos()
	{
		cachedPosition = transform.position;

		Gizmos.color = gizmoColor;
		Gizmos.DrawSphere(cachedPosition, 0.05f);
	}

	/// <summary>
	/// Returns the value last cached by Start or OnDrawGizmos, so it can lag the transform if the
	/// object moved since then.
	/// </summary>
	public Vector3 GetPosition()
	{
		return cachedPosition;
	}
}
