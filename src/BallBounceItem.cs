/*
 * Models one flight segment of a ball as a closed-form projectile. AddForce turns a force and the
 * mass into a launch speed. From that it derives the apex time and the time and point where the
 * path meets the ground. Sampled collision scans against scene layers then look for an earlier hit
 * on the mound or other colliders, and AddForce stores the bounce-out angles and the segment's end
 * time. CalcPosition is the single path that every other query evaluates, so the start position,
 * rotation, angles, mass and slice must be set before AddForce. Initialize resets the item for
 * reuse, and the catch and height queries read the timings AddForce leaves behind.
 */
using UnityEngine;
using System.Collections.Generic;

using Match;
using Gong.Mechanism;


/// <summary>
/// Apex, impact and home-run times held here are relative to the segment start, while m_fStartTime
/// and m_fEndTime are on the caller's clock; AddForce and GetOverFenceTime add m_fStartTime to
/// convert.
/// </summary>
public class BallBounceItem
{
    /// <summary>
    /// Orientation applied to the local (0, height, forward) path in CalcPosition, unless the slice
    /// yaw replaces it.
    /// </summary>
    private Quaternion      m_Rotate = Quaternion.identity;
    public Vector3          m_v3StartPos = Vector3.zero;

    public bool NEW_BOUND;        // 새로운 바운드 계산방식 사용
    public bool NEW_AIR_RESIST;   // 새로운 공기저항 계산방식 사용

    private Vector3         m_v3ImpactPos = Vector3.zero;
    private Vector3         m_v3ImpactInVector = Vector3.zero;
    private Vector3         m_v3ImpactOutVector = Vector3.zero;
    /// <summary>
    /// Collision or ground point as found, before AddForce may move m_v3ImpactPos onto the path at
    /// 0.999 of the matching time.
    /// </summary>
    private Vector3         m_v3RealPickImpactPos = Vector3.zero;
    private MeshAttribute   m_MAttribute = MeshAttribute.Max;
    private Vector3         m_HomeRunPos = Vector3.zero;

    public bool             IsUsed = false;
    private float           m_fForce = 0f;
    private float           m_fVelocity = 0f;
    private float           m_fLRDegree = 0f;
    private float           m_fLHDegree = 0f;
    private float           m_fMass = 0f;
    /// <summary>
    /// Zero marks the first segment: it selects the first-bounce correction in CalcReflectDir and,
    /// for thrown balls, the halved gravity in AddForce.
    /// </summary>
    private int             m_BoundIdx = 0;
    private float           m_fImpactTime = 0f;
    private bool			m_bFenceCollision = false;
    private float           m_fImpactLRDegree = 0f;
    private float           m_fImpactLHDegree = 0f;
    /// <summary>
    /// Apex time from CalcMaxY; after it, CalcPosition raises any height below m_v3ImpactPos.y to
    /// that height. It is negative for a downward launch.
    /// </summary>
    private float           m_fMaxTime = 0f;
    /// <summary>
    /// Time to reach the 0.02 m ground height, used by CalcSlice as the end of the slide; it is
    /// written inside CalcGroundImpactPos before the landing position there is evaluated.
    /// </summary>
    private float           m_fGroundImpactTime = 0f;
    private int             targetID;
    /// <summary>
    /// Set by HomeRunWallCheck only when the marker is reached; nothing there clears it, only
    /// Initialize or SetOverFence(false).
    /// </summary>
    private bool			m_bHomeRunChecker = false;
    private bool			m_bOutFence = false;	// HIT 후에 펜스를 넘어갔는지

    private float           m_fStartTime = 0f;
    private float           m_fEndTime = 0f;
    private float           m_HomeRunTime = 0f;
    /// <summary>
    /// Set by AddForce and left true even when the ball cannot leave the ground, unlike IsUsed.
    /// </summary>
    private bool            m_bUse = false;

    // 구질과 구종에 의해 바뀌는 값들
    private float           m_fGravity;

    private bool            m_bSlice;
    private float           m_fSliceBaseAngle;
    private float           m_fSliceAngle;
    private float           SliceStartPoint = 0f;     // 낙구시간의 몇퍼센트 지점부터 슬라이드를 시작하는지. 


    // 공기 저항 계산용
    public float            AirResistDecreaseThrowBall = 0f;
    /// <summary>
    /// At its default of 0 this factor makes the end speed 0 for any positive time in Calc_WithAir.
    /// </summary>
    public float            AirResistDecreasePer10ThousandSec = 0f;     // 프로야구 방식



    ~BallBounceItem ()
    {
    }

    /// <summary>
    /// Clears the flight results and the ZPos lists so the item can be reused; mass, the NEW_*
    /// flags, air-resistance settings, end time, bounce index, home-run position and time and the
    /// stored in/out vectors keep their values.
    /// </summary>
    public void Initialize ()
    {
        IsUsed = false;
        m_fStartTime = 0f;
        m_fForce = 0f;
        m_fVelocity = 0f;
        m_fLRDegree = 0f;
        m_fLHDegree = 0f;
        m_Rotate = Quaternion.identity;
        m_v3StartPos = Vector3.zero;
        m_fImpactTime = 0f;
		m_bFenceCollision = false;
        m_v3ImpactPos = Vector3.zero;
        m_fImpactLRDegree = 0f;
        m_fImpactLHDegree = 0f;
        m_fMaxTime = 0f;
        m_MAttribute = MeshAttribute.Max;
        targetID = 0;
		m_bHomeRunChecker = false;
        m_bUse = false;

        m_bSlice = false;
        m_fSliceBaseAngle = 0;
        m_fSliceAngle = 0;
        SliceStartPoint = 0;

        m_fGroundImpactTime = 0f;
		m_bOutFence = false;

        ZPosList.Clear ();
        ZPosTimeList.Clear ();
	}

	public bool AfterFence {get; set;}


	public bool IsOverFence ()
	{
		return m_bHomeRunChecker;
	}

	public void SetOverFence (bool bOverFence = true)
	{
		m_bHomeRunChecker = bOverFence;
	}

	public bool IsOutFence ()
	{
		return m_bOutFence;
	}

	public void SetOutFence (bool bOutFence = true)
	{
		m_bOutFence = bOutFence;
	}

	public void SetHomeRunTime (float fTime)
	{
		m_HomeRunTime = fTime;
	}

    /// <summary>
    /// Reads m_fLRDegree as the base, so SetLRDegree must come first. The slice angle moves away
    /// from zero by fSliceAngle: base 10 with 5 gives 15, base -10 with 5 gives -15. With bSlice
    /// false the old angle and start point stay, but CalcPosition ignores them.
    /// </summary>
    public void SetSlice (bool bSlice, float fSliceAngle, float fSlicePoint)
    {
        m_bSlice = bSlice;

        m_fSliceBaseAngle = m_fLRDegree;

        if (m_bSlice) {
            if (m_fSliceBaseAngle < 0f) {
                m_fSliceAngle = m_fSliceBaseAngle - fSliceAngle;
            }
            else {
                m_fSliceAngle = m_fSliceBaseAngle + fSliceAngle;
            }

            SliceStartPoint = fSlicePoint;
        }
    }

	public float GetImpactTime ()
	{
		return m_fImpactTime;
	}

	public Vector3 GetImpactInVector ()
	{
		return m_v3ImpactInVector;
	}

	public Vector3 GetImpactOutVector ()
	{
		return m_v3ImpactOutVector;
	}

	public float GetOverFenceTime ()
	{
		return m_fStartTime + m_HomeRunTime;
	}

	public Vector3 GetImpactPos ()
	{
		return m_v3ImpactPos;
	}

    public bool GetFenceCollision ()
    {
        return m_bFenceCollision;
    }

    /// <summary>
    /// Evaluates the local path at fTime seconds after the segment start, as every call here passes
    /// it, turns it by m_Rotate or the slice yaw, and offsets it by the start position.
    /// </summary>
    public Vector3 CalcPosition (float fTime)
    {
        // 새로운 공기저항 계산식
        Vector3 res = NEW_AIR_RESIST ? Calc_WithAir(fTime) : Calc_WithOutAir(fTime);

        // 기본 회전 계산
        Vector3 v3OutPos = m_Rotate * res;


        // 슬라이드 계산 (빠지는 공을 포심따라 꺾이게 한다.)
        if (m_bSlice) {
            // The slice yaw is used alone rather than combined with m_Rotate, so any pitch or roll
            // in m_Rotate is absent from sliced points.
            if (CalcSlice (fTime, out Quaternion qrtSlice)) {
                v3OutPos = qrtSlice * res;
            }
        }

        Vector3 v3Pos = m_v3StartPos + v3OutPos;

        // Past the apex no height falls below the stored impact height, so points after the ground
        // or collision time stay at that level; a NaN apex time skips this.
        if (! float.IsNaN(m_fMaxTime) && fTime > m_fMaxTime) {
            if (v3Pos.y < m_v3ImpactPos.y) {
                v3Pos.y = m_v3ImpactPos.y;
            }
        }

        return v3Pos;
    }

    /// <summary>
    /// Yaw for a slicing ball: between SliceStartPoint of the ground time and the ground time
    /// itself, the angle moves from m_fLRDegree to m_fSliceAngle along a squared curve, so the turn
    /// starts slowly and sharpens. Example: ground 1.0 s, start point 0.5, fTime 0.75 gives linear
    /// 0.5, squared 0.25, a quarter of the way. Mathf.Lerp clamps t, so past the ground time the
    /// full slice angle holds.
    /// </summary>
    private bool CalcSlice (float fTIme, out Quaternion qrt)
    {
        qrt = Quaternion.identity;

        // 패널티가 나서 스트라이크 존에 시간이 있으면 sliceD를 구하지 말자
        if (m_fGroundImpactTime < 0f) {
            return false;
        }

        // The slide begins at SliceStartPoint, a 0–1 fraction of the time to the ground, both
        // measured from the segment start. With ground 1.0 s and 0.5, it begins at 0.5 s.
        float fSliedStart = m_fGroundImpactTime * SliceStartPoint;
        if (fTIme < fSliedStart) {
            return false;
        }

        // With a non-negative ground time this holds only when SliceStartPoint is above 1.
        if (m_fGroundImpactTime < fSliedStart) {
            return false;
        }


        // 선형 slide를 사용한다.
        float t = (fTIme - fSliedStart) / (m_fGroundImpactTime - fSliedStart);

        // 제곱 slide
        t *= t;

        // 기본 값 예외처리
        if (float.IsNaN (t)) {
            // NaN comes from 0/0, e.g. a ground time of 0 sampled at time 0.
            return false;
        }

        float f32GroundAngle = Mathf.Lerp (m_fLRDegree, m_fSliceAngle, t);

        qrt = Quaternion.Euler (0f, f32GroundAngle, 0f);

        return true;
    }

	private void CalcMaxY (out Vector3 v3Pos, out float fTime)
	{
		// Apex time t = v·sin(θ)/g, where vertical speed reaches zero: 30 m/s at 30° with g 9.81
		// gives 15 / 9.81 ≈ 1.53 s. A downward launch gives a negative time; the position uses its
		// absolute value but the signed time is returned.
		fTime = m_fVelocity * Mathf.Sin (m_fLHDegree * Mathf.Deg2Rad) / m_fGravity;
        v3Pos = CalcPosition (Mathf.Abs(fTime));
    }



    private Vector3 Calc_WithOutAir (float fTime)
    {
        // Without drag the horizontal speed is constant, so forward distance grows linearly with
        // time.
        float v = m_fVelocity * Mathf.Cos (m_fLHDegree * Mathf.Deg2Rad);

        float d = v * fTime;   // (m)
        // Height above the start: 30 m/s at 30° and t 1 s gives d = 25.98 m and h = 15 − 4.905 =
        // 10.095 m.
        float h = m_fVelocity * Mathf.Sin (m_fLHDegree * Mathf.Deg2Rad) * fTime - 0.5f * m_fGravity * fTime * fTime;   // (m)

        // 공기 저항 없으면
        return new Vector3 (0, h, d);
    }

    /// <summary>
    /// Only the forward distance feels drag; the height uses the same drag-free formula as
    /// Calc_WithOutAir, so CalcImpactTime and the analytic height queries hold for both models. A
    /// positive AirResistDecreaseThrowBall picks the linear model, otherwise the per-0.0001 s decay
    /// is used.
    /// </summary>
    private Vector3 Calc_WithAir (float fTime)
    {
        // 공기 저항 있으면
        if (AirResistDecreaseThrowBall > 0f) {
            // (m/s)
            float v1 = m_fVelocity * Mathf.Cos (m_fLHDegree * Mathf.Deg2Rad);

            // n잔여 속력
            float n = fTime * AirResistDecreaseThrowBall;
            // Speed falls by the rate each second, floored at zero, and distance uses the mean of
            // start and current speed: 40 m/s, rate 2, t 0.5 s gives v2 39, mean 39.5, d 19.75 m.
            float v2 = v1 - n;
            if (v2 < 0f) {
                v2 = 0f;
            }

            // 잔여 속력 계산
            float dV = (v1 + v2) / 2f;

            // 잔여 속력으로 공이 날아간 거리 계산
            float d = dV * fTime;   // (m)

            float height = m_fVelocity * Mathf.Sin (m_fLHDegree * Mathf.Deg2Rad) * fTime - 0.5f * m_fGravity * fTime * fTime;   // (m)

            return new Vector3 (0, height, d);
        } else {   // 프로야구 회전마찰력
               // (m/s)
            float v = m_fVelocity * Mathf.Cos (m_fLHDegree * Mathf.Deg2Rad);   // 마운드 위에서 수평속도 (m/s)

            // One decay factor per 0.0001 s: factor 0.9999 over 0.5 s is 0.9999^5000 ≈ 0.607, so
            // 40 m/s ends near 24.3 m/s, the mean is about 32.1 m/s and d about 16.1 m. With a
            // factor of 0, r is 0 for any positive time and d is half the drag-free distance.
            float r = Mathf.Pow (AirResistDecreasePer10ThousandSec, fTime / 0.0001f);
            float w = v * r;   // 홈플레이트에서 수평속도 (m/s)

            // 잔여 속력 계산 
            float dV = (v + w) / 2f;   // 마운드~홈플레이트의 평균 수평속도 (m/s)

            // 잔여 속력으로 공이 날아간 거리 계산
            float d = dV * fTime;   // (m)	// 최종 : 마운드~현재 경과시간(fTime)일 때 날아간 수평거리

            float h = m_fVelocity * Mathf.Sin (m_fLHDegree * Mathf.Deg2Rad) * fTime - 0.5f * m_fGravity * fTime * fTime;

            return new (0, h, d);
        }
    }

    /// <summary>
    /// Speed is the chord length over the last 0.01 s of the unrotated local path (rotation keeps
    /// lengths); times mass it is on the same scale as m_fForce, since AddForce sets velocity to
    /// force over mass. Below 0.01 s the earlier sample is taken at a negative time on the same
    /// formula.
    /// </summary>
    public float CalcForceAtTime (float fTime)
    {
        Vector3 v3PosA = NEW_AIR_RESIST ? Calc_WithAir(fTime - 0.01f) : Calc_WithOutAir(fTime - 0.01f);
        Vector3 v3PosB = NEW_AIR_RESIST ? Calc_WithAir(fTime) : Calc_WithOutAir(fTime);
        float fDist = Vector3.Distance (v3PosA, v3PosB);
        float fCurVelocity = fDist / 0.01f;
        return fCurVelocity * m_fMass;
    }

    // 지면에 안착하는 시간 얻기
	private float CalcImpactTime (float fStartY, float fTargetY)
	{
		// Solves start + v·sin(θ)·t − g·t²/2 = target as 0.5g·t² − v·sin(θ)·t + (target − start) =
		// 0 and returns the larger root, the crossing on the way down. Example: start 1, target
		// 0.02, 30 m/s at 30°, g 9.81 gives a 4.905, b −15, c −0.98, roots about 3.12 and −0.064,
		// so 3.12 s. A target above the apex makes the discriminant negative and the result NaN.
		float a = 0.5f * m_fGravity;
		float b = -( m_fVelocity * Mathf.Sin (m_fLHDegree * Mathf.Deg2Rad));
		float c = fTargetY - fStartY;

		float sq = Mathf.Sqrt (b * b - 4f * a * c);
		float t1 = (-b + sq) / (2f * a);
		float t2 = (-b - sq) / (2f * a);

		if (t1 > t2)
        {
            return t1;
        }

		return t2;
	}

    private bool CalcGroundImpactPos(out float fTime, out Vector3 position)
    {
        // The ground is taken as 0.02 m high for the landing time.
        fTime = CalcImpactTime(m_v3StartPos.y, 0.02f);

        // The cast truncates y·100, so any start below 0.02 m with a level or downward angle
        // counts as resting on the floor and the segment is treated as stopped.
        if (((int)(m_v3StartPos.y * 100) <= 1) && (m_fLHDegree <= 0)) {
            fTime = 0;
            position = m_v3StartPos;
            return false;
        }

        // 혹시 몰라서
        if (fTime < 1e-6) {
            // A landing time at or before the start is treated as stopped as well.
            fTime = 0;
            position = m_v3StartPos;
            return false;
        }

        fTime = Mathf.Abs (fTime);
        // Stored before CalcPosition so the slice in that call ends at this landing time.
        m_fGroundImpactTime = fTime;
        position = CalcPosition (fTime);

        return true;
    }


	// 높이가 주어졌을 때 탄도를 알아보기 위한 함수 
	// BaseBallSimulationCalculateByComponent에는 존재, 여기도 한 번 만들어줬음
	public Vector3 GetYPos (float fY, out float fTime)
	{
		// Uses the descending crossing, so a height passed twice returns the later time; above the
		// apex both time and position are NaN.
		fTime = CalcImpactTime (m_v3StartPos.y, fY);
		return CalcPosition (fTime);
	}



    /// <summary>
    /// Horizontal distance from the start and the time of each sample, filled by ParseZPos only
    /// under NEW_AIR_RESIST; only Initialize clears them, so a reused item needs Initialize before
    /// its next AddForce.
    /// </summary>
    List<float> ZPosList = new();
    List<float> ZPosTimeList = new();

    /// <summary>
    /// Samples the drag path every 0.1 s up to the ground landing time and once more at that time,
    /// storing ground-plane distance from the start with y removed. GetZPosTime inverts this table,
    /// since distance under drag has no simple inverse.
    /// </summary>
    private void ParseZPos ()
    {
        if (NEW_AIR_RESIST == false) {
            return;
        }

        Vector3 v3Start = m_v3StartPos;
        v3Start.y = 0f;

        float f32Time = 0f;
        Vector3 v3EachPos;
        float f32EachLen;
        while (f32Time < m_fImpactTime) {
            v3EachPos = CalcPosition (f32Time);
            v3EachPos.y = 0f;

            f32EachLen = Vector3.Distance (v3Start, v3EachPos);

            ZPosTimeList.Add (f32Time);
            ZPosList.Add (f32EachLen);

            f32Time += 0.1f;
        }

        v3EachPos = CalcPosition (m_fImpactTime);
        v3EachPos.y = 0f;
        f32EachLen = Vector3.Distance (v3Start, v3EachPos);

        ZPosTimeList.Add (f32Time);
        ZPosList.Add (f32EachLen);
    }

    /// <summary>
    /// Converts horizontal distance from the start into flight time. Without drag distance is
    /// v·cos(θ)·t, so t = z / (v·cos θ): 60 m at 40 m/s and 30° gives 60 / 34.64 ≈ 1.73 s. With
    /// drag it returns the impact time beyond the current impact point, else finds the first 0.1 s
    /// sample past z and steps through that interval in tenths, returning the first time whose
    /// distance exceeds z, about 0.01 s past the crossing.
    /// </summary>
    public float GetZPosTime(float fZPos) {
        if (NEW_AIR_RESIST == false)
        {
            float fMaxLength = Mathf.Cos(m_fLHDegree * Mathf.Deg2Rad);
            float fTime = fZPos / (m_fVelocity * fMaxLength);
            return fTime;
        }

        Vector3 v3Start = m_v3StartPos;
        Vector3 v3End = m_v3ImpactPos;
        v3Start.y = v3End.y = 0f;

        // Holds a ground-plane distance, the run from start to the current m_v3ImpactPos; in the
        // inner loop it holds each sub-step's distance while f32EachLen holds that sub-step's
        // time.
        float f32MaxTime = Vector3.Distance(v3Start, v3End);
        if (fZPos > f32MaxTime)
        {
            return m_fImpactTime;
        }

        Vector3 v3EachPos;
        float f32EachLen;
        for (int it = 1; it < ZPosList.Count; ++it)
        {
            if (ZPosList[it] > fZPos)
            {
                float f32PrevTime = ZPosTimeList[it - 1];
                float f32Offset = ZPosTimeList[it] - f32PrevTime;

                for (int jt = 1; jt <= 10; ++jt)
                {
                    f32EachLen = f32PrevTime + f32Offset / 10f * jt;

                    v3EachPos = CalcPosition(f32EachLen);
                    v3EachPos.y = 0f;

                    f32MaxTime = Vector3.Distance(v3Start, v3EachPos);
                    if (f32MaxTime > fZPos)
                    {
                        return f32EachLen;
                    }
                }
            }
        }

        return m_fImpactTime;
    }

    /// <summary>
    /// Forward distance of the local path over the segment's duration, unrotated and without slice;
    /// zero when the end time is not after the start.
    /// </summary>
    public float GetImpactZPos ()
    {
        if (m_fEndTime <= m_fStartTime) {
            return 0;
        }

		// 1. 공기 저항 계산 있을 때
		if (NEW_AIR_RESIST)
        {
			Vector3 Pos = Calc_WithAir (m_fEndTime - m_fStartTime);
			return Pos.z;
		}
		// 2. 공기 저항 계산 없을 때
		else
        { 
			Vector3 Pos = Calc_WithOutAir (m_fEndTime - m_fStartTime);
			return Pos.z;
		}
	}

	/// <summary>
	/// Finds the first scene hit along the path between 0 and fImpactTime. A coarse pass tests 20
	/// equal chords; when one hits, a fine pass re-tests from that chord's start in 0.1 s chords
	/// and returns the first fine hit, with fTime at the fine chord's start and v3Dir along it. A
	/// coarse hit without a fine hit lets the coarse scan go on; no hit returns false with time −1
	/// and empty outputs.
	/// </summary>
	public bool CollisionCheck (int Mask, out float fTime, out Vector3 v3ImpactPos, out Vector3 v3Dir, out GameObject pickObj, out Attribute pickAttr, out Vector3 v3PickedNormal, float fImpactTime = 0.0f, bool CheckSphere = false)
	{
        float fPrevTime = 0.0f;
        Vector3 StartPos = CalcPosition (fPrevTime);

        {
            for (int i = 0; i < 20; i++)
            {
                // Example: fImpactTime 3.0 gives 0.15 s chords, so the fifth runs from 0.6 to 0.75
                // s.
                float fCalcTime = fImpactTime * (1 + i) / 20.0f;
                
                Vector3 EndPos = CalcPosition(fCalcTime);
                v3Dir = EndPos - StartPos;

                if (MatchUtility.IsBallCollideToObject(Mask, StartPos, EndPos, out v3ImpactPos, out pickObj, out pickAttr, out v3PickedNormal, CheckSphere))
                {
                    float fItemTime = fCalcTime - fPrevTime;

                    // Runs floor(length / 0.1) + 1 fine chords, so the 0.15 s chord above gets
                    // 0.6–0.7 and 0.7–0.8 s, the last one reaching past the coarse end.
                    for (int j = 0; j <= (fItemTime / 0.1f); j++)
                    {
                        float fHelfTime = fPrevTime + 0.1f * j;
                        float fHelfTime2 = fPrevTime + 0.1f * (j + 1);
                        Vector3 A = CalcPosition(fHelfTime);
                        Vector3 B = CalcPosition(fHelfTime2);

                        Vector3 HelfPos;
                        Attribute HelfAttr;
                        Vector3 HelfNormal;


                        if (MatchUtility.IsBallCollideToObject(Mask, A, B, out HelfPos, out pickObj, out HelfAttr, out HelfNormal, CheckSphere))
                        {
                            v3Dir = B - A;
                            v3ImpactPos = HelfPos;
                            fTime = fHelfTime;
                            pickAttr = HelfAttr;
                            v3PickedNormal = HelfNormal;

                            return true;
                        }
                    }
                }

                StartPos = EndPos;
                fPrevTime = fCalcTime;
            }
        }

        fTime = -1.0f;
        v3ImpactPos = Vector3.zero;
        v3Dir = Vector3.zero;
        pickAttr = null;
        v3PickedNormal = Vector3.zero;
        pickObj = null;

        return false;
    }


    /// <summary>
    /// Raycasts from start toward end on the given mask, limited to their distance; a hit counts
    /// only when the hit object carries an Attribute component, otherwise it returns false with the
    /// same empty outputs as a miss.
    /// </summary>
    public bool WorldInterSection (Vector3 v3StartPos, Vector3 v3EndPos, int Mask, out Vector3 v3ImpactPos, out Attribute pickAttr, out Vector3 v3PickedNormal)
	{
        Vector3 v3Dir = v3EndPos - v3StartPos;
		Ray r = new Ray (v3StartPos, v3Dir);

		// Story 로직에서는 딱 움직이는 시간만조사
        if (Physics.Raycast (r, out RaycastHit hitInfo, Vector3.Distance(v3StartPos, v3EndPos), Mask))
        {
            var attr = hitInfo.transform.gameObject.GetComponent<Attribute>();
            if (attr == null)
            {
                v3ImpactPos = Vector3.zero;
                pickAttr = null;
                v3PickedNormal = Vector3.zero;
                return false;
            }

            v3ImpactPos = hitInfo.point;
            pickAttr = attr;
            v3PickedNormal = hitInfo.normal;
            return true;
        }

        v3ImpactPos = Vector3.zero;
        pickAttr = null;
        v3PickedNormal = Vector3.zero;
        return false;
	}

	/// <summary>
	/// Ground-plane distance, since the end is flattened to the start's height; for a unit
	/// direction this is the cosine of its elevation.
	/// </summary>
	private float TriangleXDist (Vector3 v3Start, Vector3 v3End)
	{
		Vector3 OP = new Vector3 (v3End.x, v3Start.y, v3End.z);
		return (Vector3.Distance (v3Start, OP));
	}

	/// <summary>
	/// Vertical distance between the points; for a unit direction this is the sine of its
	/// elevation.
	/// </summary>
	private float TriangleYDist (Vector3 v3Start, Vector3 v3End)
	{
		Vector3 OP = new Vector3 (v3Start.x, v3End.y, v3Start.z);
		return (Vector3.Distance (v3Start, OP));
	}

    // 펜스에 충돌했을 때 법선벡터에 의해 공의 방향이 바뀌는걸 함수로 가져옴 본 함수에서도 사용됨.
    private void CalcReflectDir(Vector3 v3Direction, Vector3 v3ImpactPos, Vector3 v3Normal, bool bIsThrowBall, out float fLHDegree, out float fLRDegree, out Vector3 ImpactOutVector, bool bGroundReflect = false, MeshAttribute meshAttrib = MeshAttribute.Max)
    {
        // Reflects the normalized incoming direction about the surface normal and turns the unit
        // result into an elevation and a ground-plane angle. Ground bounces may reshape the
        // elevation through the horizontal and vertical parts, but ImpactOutVector stays the plain
        // reflection and only the angles carry the correction.
        v3Direction.Normalize();
        ImpactOutVector = Vector3.Reflect(v3Direction, v3Normal);
       

        Vector3 v3EndPos = v3ImpactPos + ImpactOutVector;
        float fOppsite =  TriangleXDist (v3ImpactPos, v3EndPos);
        float fAdjacent =  TriangleYDist (v3ImpactPos, v3EndPos);

        // 새로운 바운드 (배팅연습실에 설정한 방식)
        if (NEW_BOUND)
        {
            // Scales the horizontal part by a table factor: the scaled value is kept if under
            // Ball_Bounce_Correction_Max, a value already under the cap is otherwise raised to the
            // cap, and one at or above it is left as is. The vertical part is rebuilt as sqrt(1 −
            // h²) to stay unit length. Example: h 0.6, factor 1.2, cap 0.9 gives 0.72 and vertical
            // 0.694, lowering the elevation from 53.1° to 43.9°.
            if (bGroundReflect)
            {
                if (m_BoundIdx == 0)
                {

                    float fXCorrecFirst1 = BallPhysicsConstantsTBL.GetData(BallPhysicsConstantsType.BallFirstBounce_XAngle_Correction);
                    float fXCorrectFirst2 = 1f;
                    if (fXCorrecFirst1 > 0f)
                        fXCorrectFirst2 = 1f / fXCorrecFirst1;

                    if ((fOppsite * fXCorrecFirst1) < DDefine.Ball_Bounce_Correction_Max)
                    {
                        fOppsite = fOppsite * fXCorrecFirst1;
                    }
                    else if (fOppsite < DDefine.Ball_Bounce_Correction_Max)
                    {
                        fOppsite = DDefine.Ball_Bounce_Correction_Max;
                    }

                    fAdjacent = Mathf.Sqrt(1 - (fOppsite * fOppsite));
                }
                else
                {
                    // Later bounces follow the same rule with their own table factor.
                    float fXCorrectionAfterFirst1 = BallPhysicsConstantsTBL.GetData(BallPhysicsConstantsType.BallAfterFirstBounce_XAngle_Correction);
                    float fXCorrectionAfterFirst2 = 1f;
                    if (fXCorrectionAfterFirst1 > 0f)
                        fXCorrectionAfterFirst2 = 1f / fXCorrectionAfterFirst1;

                    if ((fOppsite * fXCorrectionAfterFirst1) < DDefine.Ball_Bounce_Correction_Max)
                    {
                        fOppsite = fOppsite * fXCorrectionAfterFirst1;
                    }
                    else if (fOppsite < DDefine.Ball_Bounce_Correction_Max)
                    {
                        fOppsite = DDefine.Ball_Bounce_Correction_Max;
                    }

                    fAdjacent = Mathf.Sqrt(1 - (fOppsite * fOppsite));
                }
            }
        }
        // 기존 방식
        else
        {
            if (bGroundReflect && ! bIsThrowBall)
            {
                // Applied only to ground bounces of balls that are not thrown; both parts scale,
                // so only their ratio changes the angle.
                fOppsite *= DDefine.Ground_Bound_Angle_Correction_X;
                fAdjacent *= DDefine.Ground_Bound_Angle_Correction_Y;
            }
        }

		// Elevation from the vertical-to-horizontal ratio, signed by whether the reflection points
		// up; a purely vertical reflection gives Atan of infinity, 90°.
		float fInvDegree = Mathf.Atan (fAdjacent / fOppsite) * Mathf.Rad2Deg;
		if (ImpactOutVector.y > 0) {
			fLHDegree = fInvDegree;
		} else {
			fLHDegree = -fInvDegree;
		}

        // Heading of the plain reflection in the ground plane, untouched by the bounce
        // corrections.
        fLRDegree = BallPhysicsUtil.XZNormalAngle (Vector3.zero, ImpactOutVector);
    }

    /// <summary>
    /// Looks for the home-run marker along the flight up to the ground point. The horizontal run to
    /// the landing point becomes a time through GetZPosTime, falling back to the landing time if
    /// invalid. The marker must be the first hit on the invisible layer and also the first on
    /// visible plus invisible layers, so a visible surface in front of it blocks the home run; only
    /// then are the flag, position and segment-relative time stored.
    /// </summary>
    private void HomeRunWallCheck ()
    {
        Vector3 v3ImpactPos = Vector3.zero;
        Vector3 v3LaySrc = Vector3.zero;
        Vector3 v3Normal = Vector3.zero;
        GameObject pickObj = null;
        Attribute pickAttr = null;
        float fTime;

        int Mask;

        Vector3 v3Start = m_v3StartPos;
        Vector3 v3End = m_v3ImpactPos;

		// 홈런 체크 벡터가 0값으로 계산되는 오류 2줄 추가
		v3Start.y = 0f;
		v3End.y = 0f;


        // Calc 된 Position 이 야구장 밖으로 나가는 경우가 종종 발생하여
        // 그런 경우, Calc Position 으로는 홈런 판정을 할 수 없으므로
        // ZPosList 에 기록되어 있는 위치를 가지고 홈런 판정을 하도록 한다.
        float fPosTime = GetZPosTime (Vector3.Distance (v3Start, v3End));
        if (float.IsNaN (fPosTime) == true || float.IsInfinity (fPosTime) || fPosTime < 0f) {
            fPosTime = m_fImpactTime;
        }


		// 이 함수에서는 InvCollision 을 사용한다.
		Mask = BallPhysicsUtil.MakeLayer (GameObjectLayer.InvCollision);
		if (CollisionCheck (Mask, out fTime, out v3LaySrc, out v3Normal, out pickObj, out pickAttr, out v3Normal, fPosTime) == true)
		{
			if (pickObj != null && pickAttr != null && pickAttr.m_MeshAttrib == MeshAttribute.HR_HomerunChecker)
			{
                Mask = BallPhysicsUtil.MakeLayer(GameObjectLayer.VisCollision, GameObjectLayer.InvCollision);
                if (CollisionCheck(Mask, out fTime, out v3LaySrc, out v3Normal, out pickObj, out pickAttr, out v3Normal, fPosTime) == true)
                {
                    if (pickObj != null && pickAttr != null && pickAttr.m_MeshAttrib == MeshAttribute.HR_HomerunChecker)
                    {
                        m_bHomeRunChecker = true;
                        m_HomeRunPos = v3LaySrc;
                        m_HomeRunTime = fTime;
                    }
                }
            }
		}
    }

    /// <summary>
    /// Searches the path up to the landing time for a surface struck before the ground. Balls that
    /// are not thrown first scan the floor layer but accept only a mound hit; then the
    /// visible-collision layer is scanned and any hit carrying an Attribute is accepted. A hit
    /// returns the normalized incoming direction and the reflected angles; a miss returns false
    /// with all outputs zeroed.
    /// </summary>
    private bool BallCollisionCheck (bool bIsThrowBall, out Vector3 v3ImpactPos, out float fLRDegree, out float fLHDegree, out float fImpactTime, out Vector3 v3ImpactInVector, out Vector3 v3ImpactOutVector, out MeshAttribute meshAttrib, out int tID)
    {
        Vector3 v3Normal = Vector3.zero;
        Vector3 v3LaySrc = Vector3.zero;
        Vector3 ImpactInVector = Vector3.zero;
        GameObject hitGameObj = null;
        Attribute hitAttribute= null;
        float fTime = 0;

        // 바닥에 톡튀기는 경우
        // 지면에 튕기는 공인지 구분하기 위해
        int Mask;
        if (bIsThrowBall == false) {
            Mask = BallPhysicsUtil.MakeLayer (GameObjectLayer.Floor );


            // Ball Radius Correction은 CollisionCheck 내부에서 처리하므로
            // 여기서는 원본 좌표를 넣어준다.
            if (CollisionCheck (Mask, out fTime, out v3LaySrc, out ImpactInVector, out hitGameObj, out hitAttribute, out v3Normal, m_fImpactTime) == true)
            {
                // Other floor hits are left to the ground bounce in AddForce, which uses the
                // analytic landing point.
                if (hitGameObj != null && hitAttribute!= null && hitAttribute.m_MeshAttrib == MeshAttribute.MD_Mound)
                {
                    fImpactTime = fTime;
                    v3ImpactPos = v3LaySrc;
                    meshAttrib = hitAttribute.m_MeshAttrib;
                    tID = hitAttribute.targetID;
                    v3ImpactInVector = Vector3.Normalize (ImpactInVector);

				    // No ground-bounce flag is passed, so none of the ground corrections in
				    // CalcReflectDir apply to the mound.
				    CalcReflectDir(ImpactInVector, v3ImpactPos, v3Normal, bIsThrowBall, out fLHDegree, out fLRDegree, out v3ImpactOutVector);
					return true;
                }
            }
        }



        // 펜스, 실외 뭔가...에 튕기는 공인지 구분하기 위해
        Mask = BallPhysicsUtil.MakeLayer (GameObjectLayer.VisCollision);


        // Ball Radius Correction은 CollisionCheck 내부에서 처리하므로
        // 여기서는 원본 좌표를 넣어준다.
        if (CollisionCheck (Mask, out fTime, out v3LaySrc, out ImpactInVector, out hitGameObj, out hitAttribute, out v3Normal, m_fImpactTime) == true)
        {
            if (hitGameObj != null && hitAttribute!= null)
            {
                fImpactTime				= fTime;
                v3ImpactPos				= v3LaySrc;
                meshAttrib				= hitAttribute.m_MeshAttrib;
				tID						= hitAttribute.targetID;
                v3ImpactInVector = Vector3.Normalize(ImpactInVector);

				CalcReflectDir(ImpactInVector, v3ImpactPos, v3Normal, bIsThrowBall, out fLHDegree, out fLRDegree, out v3ImpactOutVector, false, meshAttrib);
				return true;
			}
        }

        v3ImpactPos				= Vector3.zero;
        v3ImpactInVector		= Vector3.zero;
        v3ImpactOutVector		= Vector3.zero;
        fLRDegree				= 0;
        fLHDegree				= 0;
        fImpactTime				= 0;
        meshAttrib				= MeshAttribute.Max;
		tID						= 0;

        return false;
    }

    /// <summary>
    /// Launches the segment; mass, angles, rotation, start position and start time must be set
    /// first, since velocity is force over mass and every derived value reads them. Returns true
    /// with IsUsed cleared when the ball cannot leave the ground, false with IsUsed still true when
    /// no valid impact time results, and otherwise true with the impact data and end time stored.
    /// </summary>
    public bool AddForce (float fForce, bool bConverted, bool bIsThrowBall=false, int BounceIdx = 0)
    {
        // Set Force
        if (bConverted == true)
        {
            m_fForce = fForce;
        }
        else
        {
            m_fForce = BallPhysicsUtil.ConvertForce(fForce);
        }

        IsUsed = true;
        m_BoundIdx = BounceIdx;
        m_fVelocity = m_fForce / m_fMass;           // v = F / m

        // 던질 때와 던지지 않을 때 중력가속도가 다르다.
        m_fGravity = 9.81f;         // [N/kg] = [m/s2]
		// Half gravity applies only to the first segment of a thrown ball; its later bounces and
		// every ball that is not thrown use 9.81.
		if (bIsThrowBall == true && m_BoundIdx == 0)
		{
            m_fGravity = 4.905f;
        }

        m_bUse = true;

		// 최고점
		m_fMaxTime = 0.0f;
        // The apex time must exist before the landing search, since CalcPosition compares times
        // against it.
        CalcMaxY (out Vector3 v3MaxPos, out m_fMaxTime);

        // m_fImpactTime : 땅에 닿기 전까지 최고 Time
        if (! CalcGroundImpactPos (out m_fImpactTime, out m_v3ImpactPos)) {
            // Stopped: the slice is switched off and IsUsed cleared, so CheckMyTimeRange rejects
            // this item.
            m_fImpactLHDegree = 0f;
            m_fImpactLRDegree = m_fLRDegree;
            m_fEndTime = m_fImpactTime;

            // Stop 했으면 sliceAngle 을 0으로 줌.
            SetSlice (false, 0, 0);

            IsUsed = false;

            return true;
        }

        // Runs after the landing time is known, because it samples up to m_fImpactTime.
        ParseZPos ();

        m_fGroundImpactTime = m_fImpactTime;



		Vector3		v3MaxImpactPos = Vector3.zero;
		float		fImpactLRDegree = 0;
		float		fImpactLHDegree = 0;
		float		fImpactTime = 0;
		Vector3		v3rImpactInVector = Vector3.zero;
		Vector3		v3rImpactOutVector = Vector3.zero;
		MeshAttribute meshAttrib = MeshAttribute.Max;
		int			ImpactTargetID = 0;
        m_bFenceCollision = false;

		// Runs before BallCollisionCheck, while m_v3ImpactPos still holds the ground landing
		// point.
		HomeRunWallCheck ();
        if (BallCollisionCheck (bIsThrowBall, out v3MaxImpactPos, out fImpactLRDegree, out fImpactLHDegree, out fImpactTime, out v3rImpactInVector, out v3rImpactOutVector, out meshAttrib, out ImpactTargetID))
        {
            // The raw hit point is kept apart because the stored impact point is moved below.
            m_v3RealPickImpactPos       = v3MaxImpactPos;

            m_v3ImpactPos				= v3MaxImpactPos;
            m_fImpactLRDegree			= fImpactLRDegree;
            m_fImpactLHDegree			= fImpactLHDegree;
            m_fImpactTime				= fImpactTime;
            m_v3ImpactInVector			= v3rImpactInVector;
            m_v3ImpactOutVector			= v3rImpactOutVector;
            m_MAttribute				= meshAttrib;
            targetID					= ImpactTargetID;

            Vector3 v3Start				= m_v3StartPos;
            Vector3 v3End				= m_v3ImpactPos;
			// 홈런 체크 벡터가 0값으로 계산되는 오류 2줄 추가
			v3Start.y = 0f;
			v3End.y = 0f;

            float fPosTime = GetZPosTime (Vector3.Distance (v3Start, v3End));
            // Re-derives the hit time from the horizontal run to the hit point and pulls it back
            // by 0.1 %, e.g. 2.0 s becomes 1.998 s, then places the impact on the path at that
            // time rather than at the raw hit point.
            if (float.IsNaN (fPosTime) == true || float.IsInfinity (fPosTime) == true || fPosTime < 0f) {
                fPosTime = m_fImpactTime;
            }
            else {
				fPosTime *= 0.999f;

                // 즉석에서 계산 .. 잘못된 좌표입력시 CPU 폭주로 인한 문제 해결
                // 해당 시간에 위치는 Impact Pos 를 지정해 주는 방식
                m_v3ImpactPos = CalcPosition (fPosTime);
            }

            m_fImpactTime = fPosTime;

            // Every accepted hit except the mound sets the fence flag.
            if (meshAttrib != MeshAttribute.MD_Mound)
            {
                m_bFenceCollision = true;
            }
        }
		else
		{
            // Ground landing: the incoming direction is the chord over the last 0.1 s before
            // landing, reflected off a flat up normal with the ground corrections enabled.
            Vector3 v3CurPos = CalcPosition (m_fImpactTime - 0.1f);
			Vector3 v3ImpactPos		= m_v3ImpactPos;

            m_v3RealPickImpactPos   = m_v3ImpactPos;

            Vector3 vDir			= (v3ImpactPos - v3CurPos);
			Vector3 upVector		= new Vector3 (0.0f, 1.0f, 0.0f);

			// Equal points leave no direction to reflect, so the segment fails.
			if (v3CurPos == v3ImpactPos)
			{
				return false;
			}

			m_v3ImpactInVector			= Vector3.Normalize (vDir);
			CalcReflectDir(vDir, m_v3ImpactPos, upVector, bIsThrowBall, out m_fImpactLHDegree, out m_fImpactLRDegree, out m_v3ImpactOutVector, true);
		}

		// These failures return false without setting the end time.
		if (m_fImpactTime <= 0.0f)
		{
			return false;
		}

        if (float.IsNaN(m_fImpactTime) == true)
        {
            return false;
        }
			
		// Converts to the caller's clock: start time plus the segment-relative impact time.
		SetEndTime (m_fStartTime + m_fImpactTime);
		return true;
    }

	/// <summary>
	/// Must be set before AddForce, which divides the force by it.
	/// </summary>
	public void SetMass (float fMass)
	{
		m_fMass = fMass;
	}

    /// <summary>
    /// Elevation in degrees; positive aims upward in every height formula.
    /// </summary>
    public void SetLHDegree (float fDegree)
    {
        m_fLHDegree = fDegree;
    }

	public float GetLHDegree ()
	{
		return m_fLHDegree;
	}

    public void SetLRDegree (float fLRDegree)
    {
        m_fLRDegree = fLRDegree;
    }

	public float GetLRDegree()
	{
		return m_fLRDegree;
	}

	public void SetRotate (Quaternion qt)
	{
		m_Rotate = qt;
	}

	public Quaternion GetRotate ()
	{
		return m_Rotate;
	}

	public void SetStartPos (Vector3 v3Pos)
	{
		m_v3StartPos = v3Pos;
	}

	public Vector3 GetStartPos ()
	{
		return m_v3StartPos;
	}

	public float GetImpactLRDegree ()
	{
		return m_fImpactLRDegree;
	}

	public float GetImpactLHDegree ()
	{
		return m_fImpactLHDegree;
	}

	public MeshAttribute GetImapctMeshAttribute ()
	{
		return m_MAttribute;
	}

	public int GetTargetID ()
	{
		return targetID;
	}

	public void SetStartTime (float fTime)
	{
		m_fStartTime	= fTime;
	}

	public float GetStartTime ()
	{
		return m_fStartTime;
	}

	public void SetEndTime (float fTime)
	{
		m_fEndTime		= fTime;
	}

	public float GetEndTime ()
	{
		return m_fEndTime;
	}

	public float GetMaxTime ()
	{
		return m_fMaxTime;
	}

	public bool GetUsedItem ()
	{
		return m_bUse;
	}

    public float GetMaxY()
    {
		Vector3 v3Pos;
		float fTime;
		CalcMaxY (out v3Pos, out fTime);
		// The apex position already includes the start height.
		return v3Pos.y;
    }

    /// <summary>
    /// True when the item is in use and fTime falls in its inclusive start–end window; a
    /// zero-length window accepts any time.
    /// </summary>
    public bool    CheckMyTimeRange (float fTime)
    {
        if (!IsUsed)
        {
            return false;
        }

        if (m_fStartTime == m_fEndTime)
        {
            return true;
        }

        if ( (fTime >= m_fStartTime) &&      // 큰경우
             (fTime <= m_fEndTime) )         // 작은경우
        {
            return true;
        }

        return false;
    }

	public void OnDrawGizmos ()
	{
	}

	// fStartY, fTargetY를 충족할 때의 시간을 얻기 위함
	public bool GetYPosTime (float fStartY, float fTargetY, out float fTime1, out float fTime2)
	{
		// Both analytic times at which the height reaches fTargetY from fStartY, earlier first.
		// Example: start 1, target 2, 30 m/s at 30° gives a 4.905, b −15, c 1 and times about
		// 0.068 and 2.99 s. A target above the apex returns the end time and 0 with true; a target
		// below the start makes the earlier root negative and returns false.
		fTime1 = -1f;
		fTime2 = -1f;
		if (float.IsNaN (fStartY) == true || float.IsNaN (m_fMaxTime) == true)
			return false;

		float fMaxTime = m_fVelocity * Mathf.Sin (m_fLHDegree * Mathf.Deg2Rad) / m_fGravity;
		Vector3 v3YMax = CalcPosition (fMaxTime);
		if (float.IsNaN (v3YMax.x) == true || float.IsNaN (v3YMax.y) == true || float.IsNaN (v3YMax.z) == true)
			return false;

		if (fTargetY > v3YMax.y)
		{
			fTime1 = m_fEndTime;
			fTime2 = 0f;
			return true;
		}
		
		float a = 0.5f * m_fGravity;
		float b = -(m_fVelocity * Mathf.Sin(m_fLHDegree * Mathf.Deg2Rad));
		float c = fTargetY - fStartY;

		float sq = Mathf.Sqrt(b * b - 4f * a * c);
		float t1 = (-b + sq) / (2f * a);
		float t2 = (-b - sq) / (2f * a);

		if (t1 > t2)
		{
			fTime1 = t2;
			fTime2 = t1;
		}
		else
		{
			fTime2 = t2;
			fTime1 = t1;
		}

		if (fTime1 < 0f || fTime2 < 0f)
			return false;


		return true;
	}

	// 특정 높이에서의 탄도를 얻기 위한 함수 
	public bool GetYPosTime (float yPos, out float fTime1, out float fTime2)
	{
		// Sampled counterpart: steps CalcPosition every 0.05 s, so the post-apex height clamp is
		// included. The first time is the first sample above yPos on the way up, capped at the
		// apex time; the second is the first sample below yPos going down from the apex, capped at
		// the impact time. Both are sample times just past the crossing, and a missing one returns
		// false.
		fTime1 = -1f;
		fTime2 = -1f;
		if (float.IsNaN (m_v3StartPos.y) == true || float.IsNaN (m_fMaxTime) == true)
			return false;

		float fMaxTime = m_fVelocity * Mathf.Sin (m_fLHDegree * Mathf.Deg2Rad) / m_fGravity;	// 최고점에 도달하는 시간을 구해준다.
		Vector3 v3YMax = CalcPosition (fMaxTime);
		if (float.IsNaN (v3YMax.x) == true || float.IsNaN (v3YMax.y) == true || float.IsNaN (v3YMax.z) == true)
			return false;

		if (yPos > v3YMax.y)
		{
			fTime1 = m_fEndTime;
			fTime2 = 0f;
			return true;
		}
		
		int it;
		float fetime;
		Vector3 v3CalcPos;
		// At most 999 steps, about 50 s of rise.
		for (it = 1; it < 1000; ++it)
		{
			fetime = 0.05f * it;
			if (fetime > m_fMaxTime)
				fetime = m_fMaxTime;

			v3CalcPos = CalcPosition (fetime);
			if (v3CalcPos.y > yPos)
			{
				fTime1 = fetime;
				break;
			}

			if (fetime == m_fMaxTime)
				break;
		}

        
		// The descent scan starts at the analytic apex and ends after the impact time itself has
		// been sampled.
		it = 1;
		while (true)
		{
			float f32CalcTime = fMaxTime + 0.05f * it;
			if (f32CalcTime > m_fImpactTime)
			{
				f32CalcTime = m_fImpactTime;
			}

			v3CalcPos = CalcPosition (f32CalcTime);
			if (v3CalcPos.y < yPos)
			{
				fTime2 = f32CalcTime;
				break;
			}

			if (f32CalcTime == m_fImpactTime)
			{
				break;
			}

			it++;
		}

		if (fTime1 < 0f || fTime2 < 0f)
			return false;


		return true;
	}

    /// <summary>
    /// Gives up to two time windows in which the ball is at or below fHeight: one from launch until
    /// it rises through that height, and one from when it falls back below until impact. If the
    /// apex stays under fHeight both windows span the whole flight, 0 to the impact time.
    /// </summary>
    public bool GetCatchableRange(float fHeight, out float start1, out float end1, out float start2, out float end2)
    {
        if (GetMaxY() < fHeight)
        {
            start1 = 0;
            start2 = 0;
            end1 = m_fImpactTime;
            end2 = m_fImpactTime;
        }
        else
        {
			// Example: start 1, height 2, 30 m/s at 30° and impact 3.1 s give [0, 0.068] and
			// [2.99, 3.1]. A height below the start height fails, as the earlier root is negative,
			// and the windows come back as −1 to float.MaxValue with false.
			if (! GetYPosTime (m_v3StartPos.y, fHeight, out float fTime1, out float fTime2))
			{
				start1 = -1;
				end1 = float.MaxValue;

				start2 = -1;
				end2 = float.MaxValue;
				return false;
			}

			start1 = 0;
            end1 = fTime1;
            start2 = fTime2;
            end2 = m_fImpactTime;

            // A second crossing after impact means the ball lands before falling through the
            // height, so the second window copies the first.
            if (end2 < start2)
            {
                start2 = start1;
                end2 = end1;
            }
        }

        // Keeps the first window from ending after the second, and start2 is then reset to 0.
        if (end1 > end2)
        {
            end1 = end2;
            start2 = 0; 
        }

        return true;
    }

    public Vector3 GetHomeRunPos()
    {
		return m_HomeRunPos;
    }

    public Vector3 GetRealPickImpactPos()
    {
        return m_v3RealPickImpactPos;
    }

    public float GetForce ()
	{
		return m_fForce;
	}
}
