/*
 * Holds the shared constants and static helpers for ball simulation. They convert between degrees
 * and radians and between table force and speed, build layer masks from enum names, solve the time
 * a thrown arc reaches a height, and measure angles between positions or directions. The two slice
 * methods read tuning values from SliceBattedBallTBL and turn batted speed, vertical angle and
 * horizontal angle into piecewise-interpolated ratios, logging each step. No method writes to a
 * field. The public static fields at the end are not readonly, so they can be changed at runtime.
 */
using UnityEngine;

public class BallPhysicsUtil
{
    /// <summary>
    /// Degrees-to-radians factor (pi/180); cfRad2Angle below is its inverse (180/pi).
    /// </summary>
    public const float cfRadian = 0.017453292f;
    public const float cfRad2Angle = 57.295776f;

    public const float cfGravity = 9.81f;
    /// <summary>
    /// CalcImpactTime halves this value again for its quadratic term, so the modelled vertical drop
    /// is 0.25 * 9.81 * t^2.
    /// </summary>
    public const float cfGravity_ThrowBall = 9.81f / 2.0f;
    public const float cfAirResist = 3.00f;				// 공기 저항 계수
    public const float cfBallMass = 145 / 1000.0f;		// 야구공 질량           단위 : Kg
    public const float cfBallDiameter = 72 / 1000.0f;		// 야구공 지름          단위 : m
    /// <summary>
    /// Together with cfUnitConvertForce this fixes one linear scale, which ConvertForce and
    /// RevertForce apply in opposite directions.
    /// </summary>
    private const float cfUnitForce = 160.0f;		// 기준 Force,              getTriangleForce 으로 Return 되게 되어 있는 값
    private const float cfUnitConvertForce = 2.71f;		// 기준 Force에서의 속력
    public const float cfBallImpactY = 0.02f;              // 물체와 타구의 강체판정을 위한 Y 값 (해당 값보다 작다면 충돌판정이 날 수 있음)

    public const float cfBallCOR = 0.62f;	//  (Coefficiency of Restitution) 야구공 반발 계수 모두 임시값임...
    
    /// <summary>
    /// Genesis.BALLROLLITEM으로 계산되는 Force 값을 Real Value로 Convert 시킴
    /// </summary>
    /// <param name="fForce"></param>
    /// <returns></returns>
    public static float ConvertForce(float fForce)
    {
        // A force of 160 becomes 2.71 and 320 becomes 5.42.
        return cfUnitConvertForce * fForce / cfUnitForce;
    }

    /// <summary>
    /// Inverse of ConvertForce: 2.71 gives back 160, apart from float rounding.
    /// </summary>
    public static float RevertForce(float fForce)
    {
        return fForce * cfUnitForce / cfUnitConvertForce;
    }

    /// <summary>
    /// Looks up the layer whose name equals the enum member's name, so each GameObjectLayer name
    /// must match a layer defined in the project; the two- and three-argument overloads OR the
    /// single-bit masks together.
    /// </summary>
    public static int MakeLayer(GameObjectLayer eGO1Layer)
    {
        int nLayer1 = 1 << LayerMask.NameToLayer(eGO1Layer.ToString());
        return nLayer1;
    }

    public static int MakeLayer(GameObjectLayer eGO1Layer, GameObjectLayer eGO2Layer)
    {
        int nLayer1 = 1 << LayerMask.NameToLayer(eGO1Layer.ToString());
        int nLayer2 = 1 << LayerMask.NameToLayer(eGO2Layer.ToString());
        int nMask = nLayer1 | nLayer2;
        return nMask;
    }

    public static int MakeLayer(GameObjectLayer eGO1Layer, GameObjectLayer eGO2Layer, GameObjectLayer eGO3Layer)
    {
        int nLayer1 = 1 << LayerMask.NameToLayer(eGO1Layer.ToString());
        int nLayer2 = 1 << LayerMask.NameToLayer(eGO2Layer.ToString());
        int nLayer3 = 1 << LayerMask.NameToLayer(eGO3Layer.ToString());
        int nMask = nLayer1 | nLayer2 | nLayer3;
        return nMask;
    }

    /// <summary>
    /// 두 회전값의 Y축 각도 차이
    /// </summary>
    public static float CalcDgreeDiff(Quaternion qStart, Quaternion qEnd)
    {
        // eulerAngles.y lies in [0, 360) and the difference is not wrapped, so headings of 350 and
        // 10 give 340.
        float fStartY = qStart.eulerAngles.y;
        float fEndY = qEnd.eulerAngles.y;
        return Mathf.Abs(fStartY - fEndY);
    }

    /// <summary>
    /// 시작 높이에서 목표 높이에 도달하는 시간을 계산 (해가 없으면 float.MaxValue)
    /// </summary>
    public static float CalcImpactTime(float fVel, float fDegree, float fStartY, float fTargetY)
    {
        // Solves fA*t^2 + fB*t + fC = 0, which is the time when startY + v*sin(angle)*t - fA*t^2
        // equals targetY; fDegree is converted from degrees here.
        float fA = 0.5f * cfGravity_ThrowBall;
        float fB = -(fVel * Mathf.Sin(fDegree * cfRadian));
        float fC = fTargetY - fStartY;
        // If the target is above the arc's peak the discriminant is negative and s is NaN, so both
        // roots are NaN; the NaN comparison is false and the fMinusT check returns float.MaxValue.
        float s = Mathf.Sqrt(fB * fB - 4.0f * fA * fC);
        float fPlusT = (-fB + s) / (2.0f * fA);
        float fMinusT = (-fB - s) / (2.0f * fA);
        // fA is positive, so fPlusT is the later root whenever both are numbers. Example: v=10, 30
        // degrees, start 1, target 0 gives fB=-5, fC=-1, s=5.9 and fPlusT=10.9/4.905, about 2.22
        // s.
        if (fPlusT > fMinusT)
        {
            if (float.IsNaN(fPlusT))
            {
                return float.MaxValue;
            }
            return fPlusT;
        }
        if (float.IsNaN(fMinusT))
        {
            return float.MaxValue;
        }
        return fMinusT;
    }

    /// <summary>
    /// 타구 속도에 따른 슬라이스 변곡점 값 계산
    /// </summary>
    public static float CalculateHitBallSliceTimeRate(float hitForce)
    {
        // Stays 0 when hitForce falls in none of the three bands.
        float fRate = 0.0f;

        float fPoint1Min = SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_ANGLE_POINT1_MIN_SPEED);
        float fPoint1Max = SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_ANGLE_POINT1_MAX_SPEED);
        float fPoint2Min = SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_ANGLE_POINT2_MIN_SPEED);
        float fPoint2Max = SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_ANGLE_POINT2_MAX_SPEED);
        float fPoint3Min = SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_ANGLE_POINT3_MIN_SPEED);
        float fPoint3Max = SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_ANGLE_POINT3_MAX_SPEED);
        float fPoint1Ratio = SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_ANGLE_POINT1_RATIO);
        float fPoint2Ratio = SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_ANGLE_POINT2_RATIO);
        float fPoint3Ratio = SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_ANGLE_POINT3_RATIO);

        // Bands are half-open [min, max) and each is tested by its own if, so where table ranges
        // overlap the last matching band wins. Example: min 100, max 120, ratios 0.2 and 0.5,
        // force 110 gives t=0.5 and a rate of 0.35.
        if (hitForce >= fPoint1Min && hitForce < fPoint1Max)
        {
            float fSpeedRate = (hitForce - fPoint1Min) / (fPoint1Max - fPoint1Min);
            fRate = Mathf.Lerp(fPoint1Ratio, fPoint2Ratio, fSpeedRate);
            Debug.LogFormat("1구간 타구 속도가 {0}이기 때문에 변곡점 1에 속한다.", hitForce);
            Debug.LogFormat("타구 속도에 의한 변곡점 값은 {0}이다. (속도{1} (속도 비율은 {2}), 최저 속도 : {3} ({4}) 최대 속도 : {5} ({6})",
                fRate, hitForce, fSpeedRate, fPoint1Min, fPoint1Ratio, fPoint1Max, fPoint2Ratio);
        }

        // Band 2 is flat at the point-2 ratio, which is also the end of band 1 and the start of
        // band 3.
        if (hitForce >= fPoint2Min && hitForce < fPoint2Max)
        {
            fRate = fPoint2Ratio;
            Debug.LogFormat("타구 속도가 {0}이기 때문에 변곡점 2구간에 속한다. 기준 변곡점값은 {1} 이다.", hitForce, fRate);
        }

        if (hitForce >= fPoint3Min && hitForce < fPoint3Max)
        {
            float fSpeedRate = (hitForce - fPoint3Min) / (fPoint3Max - fPoint3Min);
            fRate = Mathf.Lerp(fPoint2Ratio, fPoint3Ratio, fSpeedRate);
            Debug.LogFormat("타구 속도가 {0}이기 때문에 변곡점 3에 속한다.", hitForce);
            Debug.LogFormat("3구간 타구 속도에 의한 변곡점 값은 {0}이다. (속도{1} (속도 비율은 {2}), 최저 속도 : {3} ({4}) 최대 속도 : {5} ({6})",
                fRate, hitForce, fSpeedRate, fPoint3Min, fPoint2Ratio, fPoint3Max, fPoint3Ratio);
        }

        return fRate;
    }

    /// <summary>
    /// 상하각, 타구 속도, 좌우각으로 타구의 슬라이스 각도 계산
    /// </summary>
    public static float CalculateHitBallSliceValue(float LHValue, float LRValue, float hitForce, bool bLeftBatter)
    {
        // 상하 각도에 의한 비율
        float fLHBase = SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LH_ANGLE_BASE);
        float fLHMax = SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LH_ANGLE_MAX);
        float fLHMin = SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LH_ANGLE_MIN);
        float fLHBaseRatio = SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LH_ANGLE_BASE_RATIO);
        float fLHMaxRatio = SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LH_ANGLE_MAX_RATIO);
        float fLHMinRatio = SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LH_ANGLE_MIN_RATIO);

        // Each factor interpolates on two sides of a base value. Above the base it goes from the
        // base ratio to the max ratio; at or below it, from the min ratio to the base ratio.
        // Mathf.Lerp clamps t, so inputs past the table limits saturate at the end ratios, and an
        // input equal to the base yields the base ratio.
        float fLHRate;
        if (LHValue > fLHBase)
        {
            float fAngleRate = (LHValue - fLHBase) / (fLHMax - fLHBase);
            fLHRate = Mathf.Lerp(fLHBaseRatio, fLHMaxRatio, fAngleRate);
            Debug.LogFormat("슬라이스 계산 1 / 상하 각도가 기준각보다 크다.");
            Debug.LogFormat("상하 각에 의한 비율값은 {0}이다. (각도{1} (각도 비율은 {2}), 기준각 : {3} ({4}) 최대각 : {5} ({6})",
                fLHRate, LHValue, fAngleRate, fLHBase, fLHBaseRatio, fLHMax, fLHMaxRatio);
        }
        else
        {
            float fAngleRate = (LHValue - fLHMin) / (fLHBase - fLHMin);
            fLHRate = Mathf.Lerp(fLHMinRatio, fLHBaseRatio, fAngleRate);
            Debug.LogFormat("슬라이스 계산 1 / 상하 각도가 기준각보다 작다.");
            Debug.LogFormat("상하 각에 의한 비율값은 {0}이다. (각도{1} (각도 비율은 {2}), 기준각 : {3} ({4}) 최소각 : {5} ({6})",
                fLHRate, LHValue, fAngleRate, fLHBase, fLHBaseRatio, fLHMin, fLHMinRatio);
        }

        // 타구 속도에 의한 비율
        float fSpeedBase = SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_SPEED_BASE);
        float fSpeedMax = SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_SPEED_MAX);
        float fSpeedMin = SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_SPEED_MIN);
        float fSpeedBaseRatio = SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_SPEED_BASE_RATIO);
        float fSpeedMaxRatio = SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_SPEED_MAX_RATIO);
        float fSpeedMinRatio = SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_SPEED_MIN_RATIO);

        float fSpeedRate;
        // Same two-sided scheme, keyed by hitForce; each division needs its two table bounds to
        // differ.
        if (hitForce > fSpeedBase)
        {
            float fForceRate = (hitForce - fSpeedBase) / (fSpeedMax - fSpeedBase);
            fSpeedRate = Mathf.Lerp(fSpeedBaseRatio, fSpeedMaxRatio, fForceRate);
            Debug.LogFormat("슬라이스 계산 2 / 타구 속도가 기준 속도보다 빠르다.");
            Debug.LogFormat("타구 속도에 의한 비율값은 {0}이다. (속도{1} (속도 비율은 {2}), 기준 속도 : {3} ({4}) 최대 속도 : {5} ({6})",
                fSpeedRate, hitForce, fForceRate, fSpeedBase, fSpeedBaseRatio, fSpeedMax, fSpeedMaxRatio);
        }
        else
        {
            float fForceRate = (hitForce - fSpeedMin) / (fSpeedBase - fSpeedMin);
            fSpeedRate = Mathf.Lerp(fSpeedMinRatio, fSpeedBaseRatio, fForceRate);
            Debug.LogFormat("슬라이스 계산 2 / 타구 속도가 기준 속도보다 느리다.");
            Debug.LogFormat("타구 속도에 의한 비율값은 {0}이다. (속도{1} (속도 비율은 {2}), 기준 속도 : {3} ({4}) 최소 속도 : {5} ({6})",
                fSpeedRate, hitForce, fForceRate, fSpeedBase, fSpeedBaseRatio, fSpeedMin, fSpeedMinRatio);
        }

        // 좌우 각도에 의한 비율 (좌타자는 각도 방향이 반대)
        int nDir = bLeftBatter ? -1 : 1;
        // Only the push and pull limits are mirrored for a left batter; fLRBase keeps its sign on
        // both sides.
        float fPushAngle = SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_PUSH_ANGLE) * nDir;
        float fPullAngle = SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_PULL_ANGLE) * nDir;
        float fLRBase = SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LR_ANGLE_BASE);
        float fLRBaseRatio = SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LR_ANGLE_BASE_RATIO);
        float fPullRatio = SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_PULL_ANGLE_RATIO);
        float fPushRatio = SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_PUSH_ANGLE_RATIO);

        string strBatter = bLeftBatter ? "좌타" : "우타";
        // A value equal to fLRBase counts as push for either batter, giving t=0 and the base
        // ratio.
        bool bPull = bLeftBatter ? (LRValue > fLRBase) : (LRValue < fLRBase);

        float fLRRate;
        if (bPull)
        {
            float fAngleRate = (LRValue - fLRBase) / (fPullAngle - fLRBase);
            fLRRate = Mathf.Lerp(fLRBaseRatio, fPullRatio, fAngleRate);
            Debug.LogFormat("슬라이스 계산 3 / {0} 당겨치기 각도다.", strBatter);
            Debug.LogFormat("당겨치기 각도 의한 비율값은 {0}이다. (타구 각도{1} (각도 비율은 {2}), 기준 각도 : {3} ({4}) 최대 각도 : {5} ({6})",
                fLRRate, LRValue, fAngleRate, fLRBase, fLRBaseRatio, fPullAngle, fPullRatio);
        }
        else
        {
            float fAngleRate = (LRValue - fLRBase) / (fPushAngle - fLRBase);
            fLRRate = Mathf.Lerp(fLRBaseRatio, fPushRatio, fAngleRate);
            Debug.LogFormat("슬라이스 계산 3 / {0} 밀어치기 각도다.", strBatter);
            Debug.LogFormat("밀어치기 각도 의한 비율값은 {0}이다. (타구 각도{1} (각도 비율은 {2}), 기준 각도 : {3} ({4}) 최대 각도 : {5} ({6})",
                fLRRate, LRValue, fAngleRate, fLRBase, fLRBaseRatio, fPushAngle, fPushRatio);
        }

        float fBaseAngle = SliceBattedBallTBL.GetData(SliceBattedBallData.SLICE_BALL_BASE_ANGLE);
        // The factors multiply: base angle 10 with ratios 1.2, 0.8 and 0.5 gives 4.8, and any zero
        // factor cancels the slice.
        float fSliceAngle = fBaseAngle * fLHRate * fSpeedRate * fLRRate;
        Debug.LogFormat("최종 타구 슬라스 각도값은 {0}이다. 기준 각도 : {1} * 상하각에 의한 비율 : {2} * 타구 속도에 의한 비율 : {3}*  좌우각에 의한 비율 : {4}",
            fSliceAngle, fBaseAngle, fLHRate, fSpeedRate, fLRRate);
        return fSliceAngle;
    }

    /// <summary>
    /// XZ 평면에서 v3Pos1 -> v3Pos2 방향의 각도 (Degree)
    /// </summary>
    public static float XZNormalAngle(Vector3 v3Pos1, Vector3 v3Pos2)
    {
        // Atan2(dx, dz) gives the heading from +Z toward +X in (-180, 180] and ignores y: (1,0,0)
        // gives 90, (0,0,1) gives 0, (0,0,-1) gives 180.
        float fRadian = Mathf.Atan2(v3Pos2.x - v3Pos1.x, v3Pos2.z - v3Pos1.z);
        return fRadian * cfRad2Angle;
    }

    /// <summary>
    /// YZ 평면에서 두 벡터 사이의 부호 있는 각도 (Degree)
    /// </summary>
    public static float GetAngleYZ(Vector3 v3Pos1, Vector3 v3Pos2)
    {
        // y becomes the 2D x and z the 2D y; a normalized non-zero vector has length 1, so
        // dividing by fLength squared leaves the dot product unchanged.
        Vector2 v2Dir1 = new Vector2(v3Pos1.y, v3Pos1.z);
        Vector2 v2Dir2 = new Vector2(v3Pos2.y, v3Pos2.z);
        v2Dir1.Normalize();
        v2Dir2.Normalize();
        float fLength = Vector2.Distance(v2Dir1, Vector2.zero);
        float fAngle = Mathf.Acos(Vector2.Dot(v2Dir1, v2Dir2) / (fLength * fLength));
        fAngle *= cfRad2Angle;
        // Acos yields 0 to 180 degrees; the sign comes from z1*y2 - y1*z2, so (0,0,1) to (0,1,0)
        // gives +90.
        float fResult = (v2Dir1.y * v2Dir2.x - v2Dir1.x * v2Dir2.y > 0.0f) ? fAngle : -fAngle;
        // A zero-length input makes fLength 0 and the quotient NaN, as does a dot product pushed
        // past 1 by rounding; both cases return 0.
        if (float.IsNaN(fResult))
        {
            fResult = 0.0f;
        }
        return fResult;
    }

    public static int cfBallImpactCount = 10;                   // 타구 중간 Step
    public static int cfBallRollCount = 3;                      // Roll 타구 중간 Step
    public static float cfBallSpeedDecreaPer10ThousandSec = 0.99997f;       // 10000초당 속도 감속 기준
    public static float cfDriveGroundAngleDiff = 20.0f;         // Drive Ground 각도 제한
    public static float cfDriveGroundFactorMax = 0.92f;         // Drive Ground Max 감속 계수                        // 튕기는 평면에 따라서 0.8f ~ 0.92f 값으로 변화하게 해준다.
    public static float cfDriveGroundFactorMin = 0.8f;          // Ground Min 감속 계수

    /// <summary>
    /// Per-surface bounce factors; the fence value is the highest and the wire, cement and stand
    /// values the lowest.
    /// </summary>
    public static float cfBoundNormal = 0.7f;
    public static float cfBoundWire = 0.3f;
    public static float cfBoundCement = 0.3f;
    public static float cfBoundStand = 0.3f;
    public static float cfBoundFence = 0.8f;
    public static float cfBoundWeb = 0.4f;                      // 그물충돌 횟수룰 낮추기위해서 반발계수 조정
    public static float cfBoundMound = 0.7f;
    
    public static float cfThrowFirstBound = 0.8f;

    public static float cfRollingNormal = 0.85f;
    public static float cfRollingFence = 0.55f;

    public static float cfBoundAtten1 = 0.98f;	                // 해당 각도에서 구간별 타력 감소
    public static float cfBoundAtten2 = 0.84f;	                // 해당 각도에서 구간별 타력 감소
    public static float cfBoundAtten3 = 0.56f;	                // 해당 각도에서 구간별 타력 감소
    public static float cfBoundAtten4 = 0.28f;	                // 해당 각도에서 구간별 타력 감소

    public static float cfVelocity80PerTime = 3.0f;
    public static float cfVelocity0PerTime = 0.7f;
    public static float cfTimeAdjustValue = 0.6f;               // 튕겨져서 Roll하는 구간은 처리시간보다 실제 rolling 경과시간이 길게 계산됨.  이를 조정질 
                                                                // ex) 처리 시간상 Roll로 4초대가 계산되나 실제 경과시간은 5초가 넘는다.
}
