using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Uniform cubic B-spline over the BSplineControlPoint children of this object, in child
/// order. The end points are repeated so that the curve starts at the first point and ends at the
/// last. FindPosition maps 0..1 onto the whole curve.
/// </summary>
public class BSpline : MonoBehaviour
{
    private List<Vector3> GetPoints()
    {
        List<Vector3> points = new List<Vector3>();
        foreach (BSplineControlPoint cp in GetComponentsInChildren<BSplineControlPoint>())
            points.Add(cp.transform.position);
        return points;
    }

    public Vector3 FindPosition(float t)
    {
        List<Vector3> p = GetPoints();
        if (p.Count == 0)
            return transform.position;
        if (p.Count == 1)
            return p[0];

        // Triple end points: the curve then passes through both ends.
        p.Insert(0, p[0]);
        p.Insert(0, p[0]);
        p.Add(p[p.Count - 1]);
        p.Add(p[p.Count - 1]);

        int segments = p.Count - 3;
        float u = Mathf.Clamp01(t) * segments;
        int i = Mathf.Min((int)u, segments - 1);
        float s = u - i;
        float s2 = s * s, s3 = s2 * s;

        float b0 = (1 - s) * (1 - s) * (1 - s) / 6f;
        float b1 = (3 * s3 - 6 * s2 + 4) / 6f;
        float b2 = (-3 * s3 + 3 * s2 + 3 * s + 1) / 6f;
        float b3 = s3 / 6f;
        return p[i] * b0 + p[i + 1] * b1 + p[i + 2] * b2 + p[i + 3] * b3;
    }
}
