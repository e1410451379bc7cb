using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One runner path between bases (a row of the run path table, plus what RunnerAIRunPath builds
/// from it): a straight leg from startPos to startCurvePos, then a quadratic curve through
/// bazierCurvePos to endPos.
/// </summary>
public class RunPathData
{
    public runPathType type;
    public int stdBase;
    public int sectionStartBase;
    public Vector3 startPos;
    public Vector3 endPos;
    public float curveAngleMin;
    public float curveDistMin;
    public float linearAngleMin;
    public float linearDistMin;
    public float curveAngleMax;
    public float curveDistMax;
    public float linearAngleMax;
    public float linearDistMax;

    public Vector3 bazierCurvePos;
    public Vector3 startCurvePos;
    public float totalDist;
    public float linearMoveTime;
    public float reachTime;
    public List<float> curveSectionList;
}
