using UnityEngine;

/// <summary>
/// Where the ball leaves the hand in one pitching motion (a row of the motion pitch point table,
/// keyed by the animator's name): point1 from the windup, point2 from the set position.
/// </summary>
public class MotionPitchPointData
{
    public string dataName;
    public Vector3 point1;
    public Vector3 point2;
}
