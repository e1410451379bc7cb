/*
 * Makes its own Canvas override the parent's sorting and draw at the given depth as its
 * sortingOrder.
 */
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
[RequireComponent(typeof(Canvas))]
public class DepthUnit : MonoBehaviour
{
    [SerializeField] Canvas canvas;
    public int depth;

    public void SetDepth(int depth)
    {
        this.depth = depth;
        canvas.overrideSorting = true;
        canvas.sortingOrder = depth;
    }
}
