/*
 * Precomputes a batted or thrown ball's whole path as a chain of airborne bounce segments followed
 * by ground-roll segments, then replays it over time on the owning GameObject. AddForce reads the
 * mass, angles, rotation, start position and slice settings set beforehand. It builds each segment
 * from where the previous one ended, scales the carried force at every bounce, and sums segment
 * durations into the live time. UpdatePosition then advances the action time each frame, looks up
 * the segment whose time range holds it and moves the transform there. Along the way it raises
 * callback reports for the first landing, infield-fly timing, a dead ball and the end of motion,
 * while queries such as GetPosition or GetZPosTime read the same segments.
 */
using UnityEngine;

public class BallPhysics : MonoBehaviour
{
    /// <summary>
    /// Fixed pool of airborne segments sized by BallPhysicsUtil.cfBallImpactCount; AddForce fills
    /// them in order and stops at the first unused one, so entries past that point are not touched
    /// by that call.
    /// </summary>
    private BallBounceItem[]     m_BallBounceItem;                      // 볼 바운스구간
    /// <summary>
    /// Ground-roll segments that follow the last bounce; AddForce resets all of them before
    /// chaining new ones.
    /// </summary>
    private BallRollItem[]       m_BallRollItem;                        // 볼 굴림구간

    private float                m_fMass;                               // 타구질량
    private float                m_fLRDegree;                           // 타구 좌우각도
    private float                m_fLHDegree;                           // 타구 상하각도
    /// <summary>
    /// Force as passed to AddForce before conversion; only written when bConverted is false, so a
    /// converted call leaves the previous value in place.
    /// </summary>
    private float                m_fOrigForce;                          // 타구 원래 Force
    private float                m_fForce;                              // 타구 Force
    private Vector3              m_v3StartPos = Vector3.zero;            // 타구 시작 위치
    private Quaternion           m_QRotate = Quaternion.identity;        // 볼 진행 방향 회전
    /// <summary>
    /// Copied onto every bounce segment before the segment is set up.
    /// </summary>
    public bool                 NEW_BOUND = true;
    /// <summary>
    /// Bounce force multipliers: at each bounce the carried force is scaled by a value lerped
    /// between these two, and Max is also applied when the chain ends because a segment went
    /// unused. Initialize and AddForce reload both from BallPhysicsConstantsTBL, so inspector edits
    /// are overwritten.
    /// </summary>
    public float                 Min_Power_On_Bound = 1.0f;
    public float                 Max_Power_On_Bound = 1.0f;
    /// <summary>
    /// Shapes the tangent curve in AddForce; loaded from the table only in AddForce, not in
    /// Initialize.
    /// </summary>
    public float                 Bound_Curve_Steepness = 1.0f;

    /// <summary>
    /// When true, CalcAttenValue returns the material value unchanged; the flag is also copied onto
    /// every bounce segment.
    /// </summary>
    public bool                 NEW_AIR_RESIST = true;
    /// <summary>
    /// Per-segment air-resistance value; the first segment of a thrown ball gets
    /// ThrowAirResistDecrease instead.
    /// </summary>
    public float                AirResistDecreasePer10ThousandSec = 1.0f;
    public float                ThrowAirResistDecrease = 1.0f;


    private bool                 m_bActive;
    /// <summary>
    /// Total path duration, the sum of each bounce and roll segment's impact time; GetPosition
    /// holds times past it at this end point.
    /// </summary>
    private float                m_fLiveTime;                           // Live 시간
    /// <summary>
    /// Playback clock in the path's own timeline; advances only while active and restarts at zero
    /// when AddForce succeeds.
    /// </summary>
    private float                m_fActionTime;                         // 시뮬레이션 시간
    /// <summary>
    /// Advances on every UpdatePosition call, even when the ball is inactive.
    /// </summary>
    private float                m_fCurAliveTime;                       // Alive 시간

    private BallReportCallBack   m_ReportCallback;

    /// <summary>
    /// Report latches checked by UpdatePosition so each report goes out once; only Initialize
    /// clears them, not AddForce.
    /// </summary>
    private bool                 m_bImpacted;                           // 타구 도착에 따른 판정처리 체크
    private bool                 m_bRepHomerun;                         // HomeRun에 따른 판정처리 체크
    private bool                 m_bInfieldFlyJudge;                    // 내야 플라이 판정 체크

    /// <summary>
    /// Written only when a bounce hits the fence or a roll segment collides; neither Initialize nor
    /// AddForce clears it.
    /// </summary>
    private float                m_fFenceImpactForce;                   // 외야 펜스에 충돌한 직후 타구 force 
    /// <summary>
    /// Set to -1 at the start of AddForce and left there unless a fence hit or roll collision
    /// occurs.
    /// </summary>
    private float                m_fFenceImpactTime;                    // 외야 펜스에 충돌한 직후 타구 시간 

    /// <summary>
    /// Slice settings reach only the first bounce segment.
    /// </summary>
    private bool                 m_bSlice;                              // slice볼 여부
    private float                m_fSliceAngle;                         // slice볼 적용 각도
    private float                m_fSlicePoint;                         // slice볼 적용율


  

    /// <summary>
    /// Allocates each bounce and roll segment once; every later launch reuses these objects and
    /// only resets them.
    /// </summary>
    public BallPhysics()
    {
        m_BallBounceItem = new BallBounceItem[BallPhysicsUtil.cfBallImpactCount];
        m_BallRollItem = new BallRollItem[BallPhysicsUtil.cfBallRollCount];

        for (int i = 0; i < BallPhysicsUtil.cfBallImpactCount; i++)
        {
            m_BallBounceItem[i] = new BallBounceItem();
        }

        for (int i = 0; i < BallPhysicsUtil.cfBallRollCount; i++)
        {
            m_BallRollItem[i] = new BallRollItem();
        }
    }

    ~BallPhysics()
    {

    }

    /// <summary>
    /// Returns the component to an unlaunched state: clears launch parameters, the report latches
    /// and every segment, then reloads the air-resistance and bounce-power constants from the
    /// table.
    /// </summary>
    public void Initialize()
    {
        m_v3StartPos = Vector3.zero;                       // 타구 시작 위치
        m_fMass = 0;                                   // 타구질량
        m_fLRDegree = 0;                               // 타구 좌우각도
        m_fLHDegree = 0;                               // 타구 상하각도
        m_fForce = 0;                                  // 타구 Force
        m_QRotate = Quaternion.identity;               // 볼 진행 방향 회전
        m_bActive = false;
        m_fLiveTime = 0;                               // Live 시간
        m_fActionTime = 0;                             // 시뮬레이션 시간
        m_fCurAliveTime = 0;                           // Alive 시간
        m_bImpacted = false;
        m_bRepHomerun = false;
        m_bInfieldFlyJudge = false;
        m_bSlice = false;
        m_fSliceAngle = 0f;
        m_fSlicePoint = 0f;

        for (int i = 0; i < BallPhysicsUtil.cfBallImpactCount; i++)
        {
            m_BallBounceItem[i].Initialize();
        }

        for (int i = 0; i < BallPhysicsUtil.cfBallRollCount; i++)
        {
            m_BallRollItem[i].Initialize();
        }

        AirResistDecreasePer10ThousandSec = BallPhysicsConstantsTBL.GetData(BallPhysicsConstantsType.BallSpeedDecreasePer10ThousandSec);
        ThrowAirResistDecrease = BallPhysicsConstantsTBL.GetData(BallPhysicsConstantsType.ThrowBallSpeedDecrease);
        Min_Power_On_Bound = BallPhysicsConstantsTBL.GetData(BallPhysicsConstantsType.BallBounce_Min_Power);
        Max_Power_On_Bound = BallPhysicsConstantsTBL.GetData(BallPhysicsConstantsType.BallBounce_Max_Power);
    }

    public float GetActionTime()
    {
        return m_fActionTime;
    }

    public float GetCurAliveTime()
    {
        return m_fCurAliveTime;
    }

    public void SetMass(float fMass)
    {
        m_fMass = fMass;
    }

    public float GetMass()
    {
        return m_fMass;
    }

    public void SetLHDegree(float fDegree)
    {
        m_fLHDegree = fDegree;
    }

    public bool IsImpacted()
    {
        return m_bImpacted;
    }

    public float GetLHDegree()
    {
        return m_fLHDegree;
    }

    public void SetLRDegree(float fDegree)
    {
        m_fLRDegree = fDegree;
    }

    public float GetLRDegree()
    {
        return m_fLRDegree;
    }

    public void SetRotation(Quaternion qt)
    {
        m_QRotate = qt;
    }

    public Quaternion GetRotation()
    {
        return m_QRotate;
    }

    public void SetStartPos(Vector3 v3Pos)
    {
        m_v3StartPos = v3Pos;
    }

    public Vector3 GetStartPos()
    {
        return m_v3StartPos;
    }

    public void SetSlice(bool bSlice, float fSliceAngle, float fSlicePoint)
    {
        m_bSlice = bSlice;
        m_fSliceAngle = fSliceAngle;
        m_fSlicePoint = fSlicePoint;
    }

    public void SetLiveTime(float fTime)
    {
        m_fLiveTime = fTime;
    }

    public float GetLiveTime()
    {
        return m_fLiveTime;
    }

    /// <summary>
    /// No bounds check: index must lie in 0 to cfBallImpactCount - 1.
    /// </summary>
    public BallBounceItem GetBallBounceItem(int index)
    {
        return m_BallBounceItem[index];
    }

    public BallRollItem GetBallRollItem(int index)
    {
        return m_BallRollItem[index];
    }

    public void SetReportFunction(BallReportCallBack callback)
    {
        m_ReportCallback = callback;
    }

    /// <summary>
    /// Scales a surface attenuation by impact angle on the older air-resistance model. With bFense
    /// the absolute angle is mirrored around 90 degrees before a band is chosen, so an 80-degree
    /// wall hit falls into the first band. Bands below 90 lerp between cfBoundAtten1 to
    /// cfBoundAtten4; 90 and above return the material value unscaled.
    /// </summary>
    public float CalcAttenValue(float fLHDegree, float matAttenValue, bool bFense = false)
    {
        if(NEW_AIR_RESIST == true)
        {
            return matAttenValue;
        }
        float fAbsLHDegree = Mathf.Abs(fLHDegree);
        if(bFense)
        {
            fAbsLHDegree = 90.0f - fAbsLHDegree;
        }

        // 내/외야 바운드
        if(fAbsLHDegree >= 0.0f && fAbsLHDegree < 15.0f)
        {
            // Mathf.Lerp clamps t to 0..1; for example 10 degrees gives t = 0.67, two thirds of
            // the way from cfBoundAtten1 to cfBoundAtten2.
            float fAttenAlpha = Mathf.Lerp(BallPhysicsUtil.cfBoundAtten1, BallPhysicsUtil.cfBoundAtten2, fLHDegree / 15.0f);
            return fAttenAlpha * matAttenValue;
        }
        else if(fAbsLHDegree >= 15.0f && fAbsLHDegree < 30.0f)
        {
            // For example 20 degrees gives t = (20 - 15) / 15 = 0.33 between cfBoundAtten2 and
            // cfBoundAtten3.
            float fAttenAlpha = Mathf.Lerp(BallPhysicsUtil.cfBoundAtten2, BallPhysicsUtil.cfBoundAtten3, (fLHDegree - 15.0f) / 15.0f);
            return fAttenAlpha * matAttenValue;
        }
        else if(fAbsLHDegree < 90.0f)
        {
            // For example 60 degrees gives t = (60 - 30) / 60 = 0.5 between cfBoundAtten3 and
            // cfBoundAtten4.
            float fAttenAlpha = Mathf.Lerp(BallPhysicsUtil.cfBoundAtten3, BallPhysicsUtil.cfBoundAtten4, (fLHDegree - 30.0f) / 60.0f);
            return fAttenAlpha * matAttenValue;
        }
        return matAttenValue;
    }


    /// <summary>
    /// Precomputes the full path from the launch state given through the setters. With bConverted
    /// the force is taken as is; otherwise it is kept as the original force and passed through
    /// BallPhysicsUtil.ConvertForce. Returns false only when the first bounce segment cannot be
    /// built, without starting playback; otherwise playback is activated from time zero.
    /// </summary>
    public bool AddForce(float fForce, bool bConverted, bool bThrowBall)
    {
        if(bConverted)
        {
            m_fForce = fForce;
        }
        else
        {
            m_fOrigForce = fForce;
            m_fForce = BallPhysicsUtil.ConvertForce(fForce);
        }

        // Constants are reread on every launch, so table changes take effect without calling
        // Initialize.
        AirResistDecreasePer10ThousandSec = BallPhysicsConstantsTBL.GetData(BallPhysicsConstantsType.BallSpeedDecreasePer10ThousandSec);
        ThrowAirResistDecrease = BallPhysicsConstantsTBL.GetData(BallPhysicsConstantsType.ThrowBallSpeedDecrease);
        Min_Power_On_Bound = BallPhysicsConstantsTBL.GetData(BallPhysicsConstantsType.BallBounce_Min_Power);
        Max_Power_On_Bound = BallPhysicsConstantsTBL.GetData(BallPhysicsConstantsType.BallBounce_Max_Power);
        Bound_Curve_Steepness = BallPhysicsConstantsTBL.GetData(BallPhysicsConstantsType.Bound_Curve_Steepness);

        // Working copies carried from segment to segment; the stored launch fields stay as they
        // were set.
        float fCurMass = m_fMass;
        float fCurLRDegree = m_fLRDegree;
        float fCurLHDegree = m_fLHDegree;
        float fCalcForce = m_fForce;
        Vector3 curStartPos = m_v3StartPos;
        Quaternion curRotation = m_QRotate;

        // The running live time doubles as the start time of the next segment.
        m_fLiveTime = 0.0f;
        m_fFenceImpactTime = -1.0f;

        BallBounceItem tempBounceItem = null;
        bool bEnd = false;
        bool bAfterFence = false;
        for (int i = 0; i < BallPhysicsUtil.cfBallImpactCount; i++)
        {
            bool bUp = !Gong.Mechanism.Utility.IsFloor(curStartPos);
            tempBounceItem = m_BallBounceItem[i];
            tempBounceItem.NEW_BOUND = this.NEW_BOUND;
            tempBounceItem.NEW_AIR_RESIST = this.NEW_AIR_RESIST;
            // Only a thrown ball's first flight uses the throw air-resistance value; every other
            // segment gets -1 there plus the per-10000-second value.
            if (bThrowBall && i == 0)
            {
                tempBounceItem.AirResistDecreaseThrowBall = ThrowAirResistDecrease;
            }
            else
            {
                tempBounceItem.AirResistDecreaseThrowBall = -1;
                tempBounceItem.AirResistDecreasePer10ThousandSec = AirResistDecreasePer10ThousandSec;
            }

            // Marks segments that begin after the ball has crossed or struck the fence, as decided
            // by earlier segments.
            tempBounceItem.AfterFence = bAfterFence;
            tempBounceItem.Initialize();
            tempBounceItem.SetMass(fCurMass);
            tempBounceItem.SetLHDegree(fCurLHDegree);
            tempBounceItem.SetLRDegree(fCurLRDegree);
            tempBounceItem.SetRotate(curRotation);
            tempBounceItem.SetStartPos(curStartPos);
            tempBounceItem.SetStartTime(m_fLiveTime);
            // The slice curve applies only to the flight off the bat, not to later bounces.
            if(m_bSlice && i == 0)
            {
                tempBounceItem.SetSlice(true, m_fSliceAngle, m_fSlicePoint);
            }

            // 값 갱신
            if (!tempBounceItem.AddForce(fCalcForce, true, bThrowBall, i))
            {
                // A failed first flight aborts the launch with a logged error; a failure on a
                // later bounce only ends the chain, and bEnd then skips the roll phase as well.
                if (i == 0)
                {
                    Debug.LogErrorFormat(" AddForce Error!! fLHDegree = {0}, fLRDegree = {1}, v3StartPos = {2}, fCalcForce = {3}",
                        fCurLHDegree, fCurLRDegree, curStartPos, fCalcForce);
                    return false;
                }
                else
                {
                    bEnd = true;
                    break;
                }
            }

            // An unused segment means the ball no longer leaves the ground: it is reset, the force
            // gets the Max_Power_On_Bound factor, and rolling starts from the previous impact
            // point.
            if (!tempBounceItem.IsUsed)
            {
                fCalcForce = fCalcForce * Max_Power_On_Bound;
                tempBounceItem.Initialize();
                break;
            }

            if (!bEnd)
            {
                // The next segment inherits this one's impact point and exit angles.
                fCurLRDegree = tempBounceItem.GetImpactLRDegree();
                fCurLHDegree = tempBounceItem.GetImpactLHDegree();
                curStartPos = tempBounceItem.GetImpactPos();

                // Once a segment is after the fence every later one is too; a fence hit only
                // counts when the impact lies more along z than x, e.g. (10, 2, 90) qualifies but
                // (90, 2, 10) does not.
                if(tempBounceItem.AfterFence)
                {
                    bAfterFence = true;
                }
                else if(tempBounceItem.GetFenceCollision() && Mathf.Abs(curStartPos.x) < Mathf.Abs(curStartPos.z))
                {
                    bAfterFence = true;
                }
                // Only yaw goes into the rotation; the LH degree is carried separately.
                curRotation = Quaternion.Euler(0, fCurLRDegree, 0);
                m_fLiveTime += tempBounceItem.GetImpactTime();

                float fReflectionAngleYZ = BallPhysicsUtil.GetAngleYZ(tempBounceItem.GetImpactInVector(), tempBounceItem.GetImpactOutVector());
                // 입사각 / 반사각(Z 축 회전 후 YZ평면에서 본 입사각?) 벡터의 내적 0 ~ 1 스케일 계산
                float dotValue = (Vector3.Dot(tempBounceItem.GetImpactInVector(), tempBounceItem.GetImpactOutVector()) + 1) * 0.5f;

                // 탄젠트 커브 방식
                // Steepness는 0 ~ pi/2 사이 값으로 tan 그래프의 steep한 정도
                float resultDotValue = (Mathf.Tan(dotValue * Bound_Curve_Steepness) / Mathf.Tan(Bound_Curve_Steepness))*1.03f; // steepness 0.5이면 1을 넘어감, 1.03배로 보정하여 대부분의 tangent값이 0 ~ 1 사이에 오게함.
                // The next force starts from the force left at impact time and is then scaled. The
                // dot of the incoming and outgoing vectors is mapped to 0..1, so a dot of 0 gives
                // 0.5, then passed through tan(x * steepness) / tan(steepness) * 1.03; with
                // steepness 1 that is tan(0.5) / tan(1) * 1.03, about 0.36.
                fCalcForce = tempBounceItem.CalcForceAtTime(tempBounceItem.GetImpactTime());
                // Lerp clamps t, so a mapped value of 1 (curve 1.03) yields Max_Power_On_Bound and
                // a mapped value of 0 (curve 0) yields Min_Power_On_Bound.
                float resultValue = Mathf.Lerp(Min_Power_On_Bound, Max_Power_On_Bound, resultDotValue);
                Debug.LogFormat("타구 인덱스 {0}, 바운드 입사/반사 각에 따른 내적 값(0~1로 스케일) : {1}, 탄젠트 커브 적용 값 : {2}, 해당 값을 이용한 타구 반사 감소 적용치 : {3} ", i+1,
                                dotValue,
                                resultDotValue,
                                resultValue);
                // A fence hit records when and with what force the ball struck, and replaces the
                // curve result with a fixed 0.65 factor.
                if(tempBounceItem.GetFenceCollision())
                {
                    m_fFenceImpactTime = m_fLiveTime;
                    m_fFenceImpactForce = tempBounceItem.GetForce();                    
                    resultValue = 0.65f;
                }

                fCalcForce *= resultValue;
            }
        }

        // Foul check with index -1 over the whole path; when it returns true, every segment's
        // over-fence flag is cleared.
        if (Gong.BallUtility.CheckFoulBall(this, -1))
        {
            for (int i = 0; i < BallPhysicsUtil.cfBallImpactCount; ++i)
                m_BallBounceItem[i].SetOverFence(false);
        }
        else
        {
          
            BallBounceItem firstBounce = GetBallBounceItem(0);
            if (firstBounce != null)
            {
                int fence = -1;

                // For a first landing beyond 45 degrees either side, later used bounces are
                // scanned. Once any bounce checks foul, each later off-floor landing sets fairSide
                // and the first such index is kept in fence, while a floor landing clears
                // fairSide. Only if the last scanned landing was off the floor does that first
                // index get the out-fence flag.
                if (firstBounce.GetImpactLRDegree() > 45.0f || firstBounce.GetImpactLRDegree() < -45.0f)
                {
                    bool foul = false;
                    bool fairSide = false;
                    for (int i = 1; i < BallPhysicsUtil.cfBallImpactCount; ++i)
                    {
                        if (!GetBallBounceItem(i).IsUsed)
                            continue;

                        if (Gong.BallUtility.CheckFoulBall(this, i))
                            foul = true;

                        if(!Gong.Mechanism.Utility.IsFloor(GetBallBounceItem(i).GetImpactPos()))
                        {
                            if (foul)
                            {
                                fairSide = true;
                                if (fence < 0)
                                    fence = i;
                            }
  
                        }
                        else
                        {
                            fairSide = false;
                            
                        }
                    }

                    if (foul)
                    {
                        if (fairSide && ((fence > 0) && (fence < BallPhysicsUtil.cfBallImpactCount)))
                            GetBallBounceItem(fence).SetOutFence(true);
                    }
                }
            }
        }

        // 0번 밧드가 넘어간걸 1번도 바운드해서 넘어가는 걸로 체크 되고잇음
        if (m_BallBounceItem[1].IsOverFence())
        {
            // The first flight, if it struck cement, fence or web, takes the over-fence flag and
            // uses segment 1's over-fence time as its home-run time.
            if(m_BallBounceItem[0].GetImapctMeshAttribute() == MeshAttribute.HD_Cement
                || m_BallBounceItem[0].GetImapctMeshAttribute() == MeshAttribute.FS_Fence
                || m_BallBounceItem[0].GetImapctMeshAttribute() == MeshAttribute.WB_Web)
            {
                m_BallBounceItem[0].SetOverFence(true);
                m_BallBounceItem[0].SetHomeRunTime(m_BallBounceItem[1].GetOverFenceTime());
            }
        }
        
        // Every roll segment is reset even when bEnd skips rolling, so rolls from an earlier
        // launch cannot match the time lookups.
        BallRollItem tempRollItem = null;
        for (int i = 0; i < BallPhysicsUtil.cfBallRollCount; i++)
        {
            tempRollItem = m_BallRollItem[i];
            tempRollItem.Initialize();
        }

        if (!bEnd)
        {
            for (int i = 0; i < BallPhysicsUtil.cfBallRollCount; i++)
            {
                tempRollItem = m_BallRollItem[i];
                tempRollItem.AfterFence = bAfterFence;
                tempRollItem.SetMass(fCurMass);
                tempRollItem.SetRotate(curRotation);
                tempRollItem.SetStartPos(curStartPos);
                tempRollItem.SetStartTime(m_fLiveTime);
                // Deceleration is the negated carried force on both axes.
                tempRollItem.SetAcceleration(-1.0f * fCalcForce, -1.0f * fCalcForce);
                tempRollItem.SetLRDegree(fCurLRDegree);

                // Rolls chain only while each ends in a collision; a failed AddConvertForce or a
                // roll that stops without hitting anything ends the phase.
                if (!tempRollItem.AddConvertForce(fCalcForce))
                {
                    break;
                }

                fCurLRDegree = tempRollItem.GetImpactLRDegree();
                curStartPos = tempRollItem.GetImpactPos();
                fCalcForce = tempRollItem.GetImpactForce();
                curRotation = Quaternion.Euler(0, fCurLRDegree, 0);
                m_fLiveTime += tempRollItem.GetImpactTime();

                if (!tempRollItem.GetCollision())
                {
                    break;
                }

                // Each roll collision overwrites the fence record, so after the loop it holds the
                // last one.
                m_fFenceImpactTime = m_fLiveTime;
                m_fFenceImpactForce = fCalcForce;

                if (Mathf.Abs(curStartPos.x) < Mathf.Abs(curStartPos.z))
                {
                    bAfterFence = true;
                }

                // Fence and web absorb with cfRollingFence; any other surface uses
                // cfRollingNormal.
                MeshAttribute attr = tempRollItem.GetImpactMeshAttribute();
                if (attr == MeshAttribute.FS_Fence || attr == MeshAttribute.WB_Web)
                {
                    fCalcForce = fCalcForce * BallPhysicsUtil.cfRollingFence;
                }
                else
                {
                    fCalcForce = fCalcForce * BallPhysicsUtil.cfRollingNormal;
                }
            }
        }

        // Playback restarts from zero on each successful launch.
        m_bActive = true;
        m_fActionTime = 0.0f;
        m_fCurAliveTime = 0.0f;
        return true;
    }

    /// <summary>
    /// Finds the first used bounce flagged out-fence, such as the one the foul scan in AddForce
    /// marks; index is -1 when none is found.
    /// </summary>
    public bool IsOutSideFenceAfterFair(out int index)
    {
        for (int i = 0; i < BallPhysicsUtil.cfBallImpactCount; ++i)
        {
            if (m_BallBounceItem[i] == null) continue;
            if (m_BallBounceItem[i].IsUsed == false) continue;
            if (m_BallBounceItem[i].IsOutFence())
            {
                index = i;
                return true;
            }
        }

        index = -1;
        return false;
    }


    public Vector3 GetPosition()
    {
        return GetPosition(m_fActionTime);
    }

    /// <summary>
    /// Bounce segments are searched before rolls and the first whose range holds fTime wins,
    /// evaluated at time local to that segment. Past the live time the call recurses once with the
    /// live time, so the ball stays at its end point; if that time is in no range either, the inner
    /// call returns Vector3.zero instead of recursing again.
    /// </summary>
    public Vector3 GetPosition(float fTime)
    {
        for (int i = 0; i < BallPhysicsUtil.cfBallImpactCount; ++i)
        {
            if (m_BallBounceItem[i].CheckMyTimeRange(fTime))
            {
                Vector3 v3Temp = m_BallBounceItem[i].CalcPosition(fTime - m_BallBounceItem[i].GetStartTime());
                return v3Temp;
            }
        }

        for (int i = 0; i < BallPhysicsUtil.cfBallRollCount; ++i)
        {
            if (m_BallRollItem[i].CheckMyTimeRange(fTime))
            {
                Vector3 v3Temp = m_BallRollItem[i].CalcPosition(fTime - m_BallRollItem[i].GetStartTime());
                return v3Temp;
            }
        }

        if (GetLiveTime() < fTime)
            return GetPosition(GetLiveTime());

        return Vector3.zero;
    }

    /// <summary>
    /// Force of the segment active at fTime, converted back with BallPhysicsUtil.RevertForce; 0
    /// when no segment matches.
    /// </summary>
    public float GetRevertForce(float fTime)
    {
        for (int i = 0; i < BallPhysicsUtil.cfBallImpactCount; ++i)
        {
            if (m_BallBounceItem[i].CheckMyTimeRange(fTime))
            {
                return BallPhysicsUtil.RevertForce(m_BallBounceItem[i].GetForce());
            }
        }

        for (int i = 0; i < BallPhysicsUtil.cfBallRollCount; ++i)
        {
            if (m_BallRollItem[i].CheckMyTimeRange(fTime))
            {
                return BallPhysicsUtil.RevertForce(m_BallRollItem[i].GetForce());
            }
        }

        return 0.0f;
    }

    /// <summary>
    /// idx stays 0 when nothing matches, which is also a valid index, so callers must check the
    /// return value.
    /// </summary>
    public bool IsBounce(float fTime, out int idx)
    {
        idx = 0;
        for (int i = 0; i < BallPhysicsUtil.cfBallImpactCount; ++i)
        {
            if (m_BallBounceItem[i].CheckMyTimeRange(fTime)) 
            {
                idx = i;
                return true;
            }
        }
        return false;
    }

    public bool IsBounce(float fTime)
    {
        for (int i = 0; i < BallPhysicsUtil.cfBallImpactCount; ++i)
        {
            if (m_BallBounceItem[i].CheckMyTimeRange(fTime))
            {
                return true;
            }
        }
        return false;
    }

    public bool IsRoll(float fTime, out int idx)
    {
        idx = 0;
        for (int i = 0; i < BallPhysicsUtil.cfBallRollCount; ++i)
        {
            if (m_BallRollItem[i].CheckMyTimeRange(fTime))
            {
                idx = i;
                return true;
            }
        }

        return false;
    }

    public bool IsRoll(float fTime)
    {
        int index;
        return IsRoll(fTime, out index);
    }

    /// <summary>
    /// Chord from the active segment's start to its impact point, not normalized; zero outside all
    /// segments.
    /// </summary>
    public Vector3 GetDir(float fTime)
    {
        for (int i = 0; i < BallPhysicsUtil.cfBallImpactCount; ++i)
        {
            if (m_BallBounceItem[i].CheckMyTimeRange(fTime))
            {
                return m_BallBounceItem[i].GetImpactPos() - m_BallBounceItem[i].GetStartPos();
            }
        }

        for (int i = 0; i < BallPhysicsUtil.cfBallRollCount; ++i)
        {
            if (m_BallRollItem[i].CheckMyTimeRange(fTime))
            {
                return m_BallRollItem[i].GetImpactPos() - m_BallRollItem[i].GetStartPos();
            }
        }

        return Vector3.zero;
    }

    /// <summary>
    /// Looks up the current playback time rather than taking a time argument.
    /// </summary>
    public bool CheckBallisBound(out BallBounceItem boundItem)
    {
        for (int i = 0; i < BallPhysicsUtil.cfBallImpactCount; ++i)
        {
            if (m_BallBounceItem[i].CheckMyTimeRange(m_fActionTime))
            {
                boundItem = m_BallBounceItem[i];
                return true;
            }
        }

        boundItem = null;
        return false;
    }

    public bool CheckBallisRoll(out BallRollItem rollItem)
    {
        for (int i = 0; i < BallPhysicsUtil.cfBallRollCount; ++i)
        {
            if (m_BallRollItem[i].CheckMyTimeRange(m_fActionTime))
            {
                rollItem = m_BallRollItem[i];
                return true;
            }
        }

        rollItem = null;
        return false;
    }

    /// <summary>
    /// Unlike GetPosition(float), fTime here is relative to the segment's own start.
    /// </summary>
    public Vector3 GetPosition(int index, float fTime)
    {
        return m_BallBounceItem[index].CalcPosition(fTime);
    }

    public Vector3 GetImpactPosition(int index = 0)
    {
        return m_BallBounceItem[index].GetImpactPos();
    }
 
    public Vector3 GetYPos(int index, float fHeight, out float fTime)
    {
        return m_BallBounceItem[index].GetYPos(fHeight, out fTime);
    }

    /// <summary>
    /// Same first-used-segment search as IsOutSideFenceAfterFair, but for the over-fence flag.
    /// </summary>
    public bool IsOverFence(out int index)
    {
        for (int i = 0; i < BallPhysicsUtil.cfBallImpactCount; ++i)
        {
            if (m_BallBounceItem[i] == null) continue;
            if (m_BallBounceItem[i].IsUsed == false) continue;
            if (m_BallBounceItem[i].IsOverFence())
            {
                index = i;
                return true;
            }
        }

        index = -1;
        return false;
    }

    /// <summary>
    /// Tests the end-of-path position, not the current one.
    /// </summary>
    public bool IsBallOutSide()
    {
        return Match.MatchUtility.BallOutSide(GetPosition(this.GetLiveTime()));
    }

    /// <summary>
    /// The segment's end time, or 0 when the slot is empty.
    /// </summary>
    public float GetImpactTime(int index = 0)
    {
        if (m_BallBounceItem[index] == null) return 0.0f;
        return m_BallBounceItem[index].GetEndTime();
    }

    /// <summary>
    /// First used bounce that hit the fence, with its impact point; a zero vector and -1 otherwise.
    /// </summary>
    public bool IsCollision(out Vector3 collisionPos, out int index)
    {
        for (int i = 0; i < BallPhysicsUtil.cfBallImpactCount; ++i)
        {
            if (m_BallBounceItem[i] == null) continue;
            if (m_BallBounceItem[i].IsUsed == false) continue;

            if (m_BallBounceItem[i].GetFenceCollision())
            {
                collisionPos = m_BallBounceItem[i].GetImpactPos();
                index = i;
                return true;
            }
        }

        collisionPos = Vector3.zero;
        index = -1;
        return false;
    }

    public float GetZPosTime(int index, float fZPos)
    {
        if (m_BallBounceItem[index] == null) return 0.0f;
        return m_BallBounceItem[index].GetZPosTime(fZPos);
    }

    /// <summary>
    /// Turns a z distance into a path time by treating each segment's impact z as its length. E.g.
    /// with bounce impacts at z 30 and 20, fZPos 40 passes the first with 10 left and returns the
    /// second segment's start time plus its local time for 10. Negative input returns 0, as does a
    /// distance beyond every segment.
    /// </summary>
    public float GetZPosTime(float fZPos)
    {
        if (fZPos < 0.0f) return 0.0f;
        float fData = 0.0f;
         
        for (int i = 0; i < BallPhysicsUtil.cfBallImpactCount; ++i)
        {
            fData = m_BallBounceItem[i].GetImpactZPos();
            if (fZPos > fData)
            {
                fZPos -= fData;
            }
            else
            {
                return m_BallBounceItem[i].GetStartTime() + m_BallBounceItem[i].GetZPosTime(fZPos);
            }
        }

        for (int i = 0; i < BallPhysicsUtil.cfBallRollCount; ++i)
        {
            fData = m_BallRollItem[i].GetImpactZPos();
            if (fZPos > fData)
            {
                fZPos -= fData;
            }
            else
            {
                return m_BallRollItem[i].CalcZPosTime(fZPos);
            }
        }

        return 0.0f;
    }

    /// <summary>
    /// Sends BallImpact once the first flight's end time is reached, and BallInfieldFlyJudgeTiming
    /// once either the table's infield-fly call time or the first segment's max time is reached.
    /// Both latches are set even with no callback, so each report is attempted at most once per
    /// Initialize.
    /// </summary>
    private void CheckZeroImpact(float fTime)
    {
        if ( !m_bImpacted && m_BallBounceItem[0].GetEndTime() <= fTime )
        {
            m_bImpacted = true;

            if(m_ReportCallback != null)
            {
                m_ReportCallback(ObjectReportType.BallImpact);
            }
        }

        if(!m_bInfieldFlyJudge)
        {
            if(AIDefenseConstTBL.GetData(AIDefenseConstantsType.INFIELDFLY_CALL_TIME) <= fTime || m_BallBounceItem[0].GetMaxTime() <= fTime)
            {
                m_bInfieldFlyJudge = true;

                if(m_ReportCallback != null)
                {
                    m_ReportCallback(ObjectReportType.BallInfieldFlyJudgeTiming);
                }
            }
        }
    }

    /// <summary>
    /// Reports whether the ball struck a fence before the segment active at fTime. The search keeps
    /// the last matching bounce; during a roll only earlier rolls' collisions count, not
    /// bounce-phase fence hits. Outside all segments it returns false.
    /// </summary>
    public bool CheckFenseImpact(float fTime)
    {
        bool bCollision = false;

        // 바운스 구역 체크
        bool bFind = false;
        int idx = -1;
        for(int i = 0; i < BallPhysicsUtil.cfBallImpactCount; ++i)
        {
            if(m_BallBounceItem[i].CheckMyTimeRange(fTime))
            {
                bFind = true;
                idx = i;
            }
        }

        if(bFind)
        {
            for(int i = 0; i < idx; ++i)
            {
                if( m_BallBounceItem[i].GetFenceCollision() )
                {
                    bCollision = true;
                }
            }
            return bCollision;
        }

        // 롤링 구역 체크
        idx = -1;
        for(int i = 0; i < BallPhysicsUtil.cfBallRollCount; ++i)
        {
            if(m_BallRollItem[i].CheckMyTimeRange(fTime))
            {
                bFind = true;
                idx = i;
            }
        }

        if(bFind)
        {
            for(int i = 0; i < idx; ++i)
            {
                if( m_BallRollItem[i].GetCollision() )
                {
                    bCollision = true;
                }
            }
            return bCollision;
        }

        return false;
    }

    /// <summary>
    /// True once any used bounce or roll segment is marked as starting after the fence.
    /// </summary>
    public bool CheckFenseImpact()
    {
        for (int i = 0; i < BallPhysicsUtil.cfBallImpactCount; ++i)
        {
            if (m_BallBounceItem[i].GetUsedItem() && m_BallBounceItem[i].AfterFence)
            {
                return true;
            }
        }

        for (int i = 0; i < BallPhysicsUtil.cfBallRollCount; ++i)
        {
            if (m_BallRollItem[i].GetUseItem() && m_BallRollItem[i].AfterFence)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Over-fence time of the first flagged bounce, or -1 when none is flagged.
    /// </summary>
    public float GetOverFenseTime()
    {
        for (int i = 0; i < BallPhysicsUtil.cfBallImpactCount; ++i)
        {
            if (m_BallBounceItem[i].IsOverFence())
            {
                return m_BallBounceItem[i].GetOverFenceTime();
            }
        }
        return -1;
    }
   
    /// <summary>
    /// Sends BallDead at most once. If the first flight clears the fence it waits until that flight
    /// ends; otherwise it fires once a later bounce's over-fence time has passed or an out-fence
    /// bounce has ended. The latch is set only when a callback exists, and true is returned only on
    /// the call that reports.
    /// </summary>
    private bool CheckHomeRun(float fTime)
    {
        if (m_bRepHomerun == false)
        {
            if (m_BallBounceItem[0].IsOverFence())
            {
                if (m_BallBounceItem[0].GetEndTime() <= fTime)
                {
                    if(m_ReportCallback != null)
                    {
                        m_bRepHomerun = true;
                        m_ReportCallback(ObjectReportType.BallDead);
                        return true;
                    }
                }
            }
            else
            {
                for (int i = 1; i < BallPhysicsUtil.cfBallImpactCount; ++i)
                {
                    if (m_BallBounceItem[i].IsOverFence())
                    {
                        if (m_BallBounceItem[i].GetOverFenceTime() < fTime)
                        {
                            if(m_ReportCallback != null)
                            {
                                m_bRepHomerun = true;
                                m_ReportCallback(ObjectReportType.BallDead);
                                return true;
                            }
                        }
                    }

                    // 바운스 라인을 넘고 바운스 후 타구가 외부로 이동하는 경우(후위까지 바운드해서 나가는 경우?)
                    if(m_BallBounceItem[i].IsOutFence())
                    {
                        if(fTime > m_BallBounceItem[i].GetEndTime())
                        {
                            if(m_ReportCallback != null)
                            {
                                m_bRepHomerun = true;
                                m_ReportCallback(ObjectReportType.BallDead);
                                return true;
                            }
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Places a point on the bounce chain by straight-line distance from the launch point: it picks
    /// the first bounce whose impact is farther, subtracts the previous impact's distance and
    /// passes the rest to that segment's GetZPosTime. E.g. impacts 30 and 50 away and a point 40
    /// away give segment 1 with 10 left. Returns false and a zero vector beyond every impact.
    /// </summary>
    public bool CheckBoundPosition(Vector3 v3Position, out Vector3 v3Result)
    {
        float fMyDist = Vector3.Distance(m_v3StartPos, v3Position);
        float fData = 0.0f;

        for (int i = 0; i < BallPhysicsUtil.cfBallImpactCount; ++i)
        {
            fData = Vector3.Distance(m_BallBounceItem[i].GetImpactPos(), m_v3StartPos);
            if (fMyDist < fData)
            {
                if (i == 0)
                {
                    float fTime = m_BallBounceItem[i].GetZPosTime(fMyDist);
                    v3Result = GetPosition(i, fTime);
                    return true;
                }
                else
                {
                    Vector3 prevPos = m_BallBounceItem[i - 1].GetImpactPos();
                    float fPrevDist = Vector3.Distance(m_v3StartPos, prevPos);

                    fMyDist = fMyDist - fPrevDist;

                    float fTime = m_BallBounceItem[i].GetZPosTime(fMyDist);
                    v3Result = GetPosition(i, fTime);
                    return true;
                }
            }
        }

        v3Result = Vector3.zero;
        return false;
    }

    /// <summary>
    /// Per-frame driver: within the live time it moves the transform and checks the landing and
    /// dead-ball reports. Once past it, a dead-ball report in that frame keeps the ball active; the
    /// next call, where CheckHomeRun then returns false, checks landing, snaps to the end point,
    /// deactivates and sends BallEnd.
    /// </summary>
    public void UpdatePosition(float deltaTime)
    {
        m_fCurAliveTime += deltaTime;
        if (m_bActive)
        {
            float fPrevActionTime = m_fActionTime;
            m_fActionTime += deltaTime;
            if (m_fActionTime <= m_fLiveTime)
            {
                Vector3 v3Position = GetPosition(m_fActionTime);

                gameObject.transform.position = v3Position;

                CheckZeroImpact(m_fActionTime);
                
                CheckHomeRun(m_fActionTime);
            }
            else
            {
                if (!CheckHomeRun(m_fActionTime))
                {
                    CheckZeroImpact(m_fActionTime);

                    m_bActive = false;
                    Vector3 v3Position = GetPosition(m_fLiveTime);
                    gameObject.transform.position = v3Position;

                    if(m_ReportCallback != null)
                    {
                        m_ReportCallback(ObjectReportType.BallEnd);
                    }
                }
            }
        }
    }

    public float GetOrigForce()
    {
        return m_fOrigForce;
    }

    public void OnDrawGizmos()
    {
    }

    /// <summary>
    /// Lets a caller set the clocks directly; GetPosition() then follows the new action time.
    /// </summary>
    public void SetCurAliveTime(float fTime)
    {
        m_fCurAliveTime = fTime;
    }

    public void SetActionTime(float fTime)
    {
        m_fActionTime = fTime;
    }

    /// <summary>
    /// -1 when the last AddForce recorded no fence hit or roll collision.
    /// </summary>
    public float GetFenceImpactTime()
    {
        return m_fFenceImpactTime;
    }

    public float GetFenceImpactForce()
    {
        return m_fFenceImpactForce;
    }

    public Vector3 GetFenceImpactPos()
    {
        return GetPosition(GetFenceImpactTime());
    }
}
