/*
 * Models one straight rolling segment of the ball along the ground. Distance follows uniformly
 * accelerated motion along local Z, and a rotation plus start position place it in the world at a
 * small fixed height. Callers set mass, acceleration, rotation, start position and start time,
 * then call AddConvertForce. That call converts force into speed, finds when the ball stops and
 * raycasts the path. If a collider with an Attribute component lies on the path, the segment ends
 * there, and the reflection heading, arrival force and surface type are recorded. m_fImpactTime is
 * relative to the start; end time and CalcZPosTime results are absolute.
 */
using UnityEngine;

public class BallRollItem
{
    private float m_fMass;
    private float m_fForce;			// 칠때 Ball에 Force 로  들어온 값
    /// <summary>
    /// Stop time -v/a is positive only when the acceleration has the opposite sign to the speed.
    /// </summary>
    private float m_fVelocity;
    private float m_fAcceleration;
    private float m_fImpactLRDegree;
    private float m_fImpactTime;
    private bool m_bCollision;
    private float m_fImpactForce;		//충*돌물체에 닿기전 Force  충돌체 처리시 사용함
    private float m_fStartTime;
    private float m_fEndTime;
    private bool m_bUse;
    private float m_fLRDegree;
    public bool AfterFence { set; get; }

    private Vector3 m_v3StartPos = Vector3.zero;
    private Quaternion m_Rotate = Quaternion.identity;
    private Vector3 m_v3ImpactPos = Vector3.zero;
    private MeshAttribute m_MAttribute = MeshAttribute.Max;
        
	public BallRollItem()
    {
    }
    ~BallRollItem()
    {
    }

    /// <summary>
    /// Does not reset mass, acceleration, start or end time, m_fLRDegree or AfterFence, so those
    /// keep earlier values.
    /// </summary>
    public void Initialize()
    {
        m_fForce = 0.0f;
        m_fVelocity = 0.0f;
        m_Rotate = Quaternion.identity;
        m_v3StartPos = Vector3.zero;
        m_fImpactTime = 0.0f;
        m_bCollision = false;
        m_v3ImpactPos = Vector3.zero;
        m_fImpactLRDegree = 0.0f;
        m_fImpactForce = 0.0f;
        m_MAttribute = MeshAttribute.Max;
        m_bUse = false;
    }

    /// <summary>
    /// fTime 초에 해당하는 Ball의 3D공간 현위치 계산
    /// </summary>
    /// <param name="fTime">시작보다 이후 시간</param>
    /// <returns>fTime시간에 해당하는 Ball의 위치</returns>
    public Vector3 CalcPosition(float fTime)
    {
        Vector3 v3Pos = Vector3.zero;
        // With v=10 and a=-5, t=2 gives z=10, the stopping point; for larger t the distance
        // shrinks again.
        v3Pos.z = m_fVelocity * fTime + 0.5f * m_fAcceleration * fTime * fTime;
        v3Pos.y = BallPhysicsUtil.cfBallImpactY;
        Vector3 v3Pos2 = m_Rotate * v3Pos;
        Vector3 v3Pos3 = m_v3StartPos + v3Pos2;
        return v3Pos3;
    }

    /// <summary>
    /// z값에 해당하는 Ball 의 시간의 리턴
    /// </summary>
    /// <param name="fZPos"></param>
    /// <returns></returns>
    public float CalcZPosTime(float fZPos)
    {
        // Takes the smaller root and adds the start time, so the result is absolute. Example:
        // v=10, a=-5, z=7.5 gives roots 1 and 3, so start+1. A z past the stopping distance yields
        // NaN.
        float fTime = 0.0f;
        float fA = 0.5f * m_fAcceleration;
        float fB = m_fVelocity;
        float fC = -fZPos;
        float s = Mathf.Sqrt(fB * fB - 4 * fA * fC);
        float fPlusT = (-fB + s) / (2 * fA);
        float fMinusT = (-fB - s) / (2 * fA);
        if (fPlusT < fMinusT)
        {
            fTime = fPlusT;
        }
        else
        {
            fTime = fMinusT;
        }
        fTime = fTime + GetStartTime();
        return fTime;
    }

    /// <summary>
    /// 물체가 있는 지 charact 메소드 사용해서 체크
    /// Ray Interssection 함수에서의 리턴 값은 Distance가 된다.
    /// </summary>
    /// <param name="v3StartPos"></param>
    /// <param name="v3EndPos"></param>
    /// <returns></returns>
    bool WorldInterSection(Vector3 v3StartPos, Vector3 v3EndPos, out Vector3 v3ImpactPos, out Attribute pickAttr, out Vector3 v3PickedNormal)
    {
        int layerMask = 1 << 13;        // Piecing 만 체크

        // The cast length equals the segment length, so nothing beyond v3EndPos is hit; a hit
        // object without an Attribute counts as no hit.
        Vector3 v3RayDir = v3EndPos - v3StartPos;
        Ray Ray = new Ray(v3StartPos, v3RayDir);
        RaycastHit rayHit;
        if (Physics.Raycast(Ray, out rayHit, Vector3.Distance(v3StartPos, v3EndPos), layerMask))
        {
            Attribute picAttr = rayHit.transform.gameObject.GetComponent<Attribute>();
            if (picAttr == null)
            {
                v3ImpactPos = Vector3.zero;
                pickAttr = null;
                v3PickedNormal = Vector3.zero;
                return false;
            }

            v3ImpactPos = rayHit.point;
            pickAttr = picAttr;
            v3PickedNormal = rayHit.normal;
            return true;
        }
        v3ImpactPos = Vector3.zero;
        pickAttr = null;
        v3PickedNormal = Vector3.zero;
        return false;
    }

    /// <summary>
    /// 해당 거리로 가게 될 속도와 해당 구간이 가진 초를 리턴
    /// </summary>
    /// <param name="fDistance"></param>
    /// <param name="fVelocity"></param>
    /// <returns></returns>
    private float CalcTimeFromDistance(float fDistance, out float fVelocity)
    {
        fVelocity = 0.0f;

        // 부딧친 거리의 Velocity를 가져온다
        float fNewVel = m_fVelocity * m_fVelocity + 2 * m_fAcceleration * fDistance;
        fVelocity = Mathf.Sqrt(fNewVel);
        // Velocity 로 시간을 가져온다.
        float fTime = (fVelocity - m_fVelocity) / m_fAcceleration;
        return fTime;
    }

    /// <summary>
    /// fVelocity로 해당 구간에서의 Force의 값을 계산한다.
    /// </summary>
    /// <param name="fVelocity"></param>
    /// <returns></returns>
    private float CalcVelocity2Force(float fVelocity)
    {
        // Mass times speed, the reverse of the division by mass in AddConvertForce.
        return fVelocity * m_fMass;
    }

    float TriangleXDist(Vector3 v3Start, Vector3 v3End)
    {
        // Horizontal distance: the end point is taken at the start's height.
        Vector3 v3Temp = new Vector3(v3End.x, v3Start.y, v3End.z);
        return Vector3.Distance(v3Start, v3Temp);
    }

    float TriangleYDist(Vector3 v3Start, Vector3 v3End)
    {
        Vector3 v3Temp = new Vector3(v3Start.x, v3End.y, v3Start.z);
        return Vector3.Distance(v3Start, v3Temp);
    }

    private float CalcReflectDir(Vector3 v3StartPos, Vector3 v3EndPos, Vector3 v3ImpactPos, Vector3 v3Normal, MeshAttribute meshAttrib = MeshAttribute.Max)
    {
        Vector3 v3Temp = (v3EndPos - v3StartPos);
        v3Temp.Normalize();
        // Reflects the unit travel direction about the normal and returns its XZ heading in
        // degrees.
        Vector3 v3RefDir = Vector3.Reflect(v3Temp, v3Normal);
        float fDegree = BallPhysicsUtil.XZNormalAngle(Vector3.zero, v3RefDir);
        if (meshAttrib == MeshAttribute.FS_Fence)
        {
            // Fence hits weight the normal twice as much as the reflection: normal (0,0,-1) and
            // reflection (0.6,0,-0.8) move the heading from about 143.1 to 167.9 degrees.
            v3RefDir = (2 * Vector3.Normalize(v3Normal) + Vector3.Normalize(v3RefDir)) / 3.0f;
            fDegree = BallPhysicsUtil.XZNormalAngle(Vector3.zero, v3RefDir);
        }
        return fDegree;
    }

    /// <summary>
    /// 시작위치 ~ fTempImpactTime 시간까지 충돌 발생 여부와 해당 충돌이 있을 시
    /// 반사각과 충돌지점 리턴
    /// </summary>
    /// <param name="fTempImpactTime"></param>
    /// <param name="v3ImpactPos"></param>
    /// <param name="fLRDegree"></param>
    /// <param name="fImpactTime"></param>
    /// <returns></returns>
    private bool CheckImpactWallbyIntersect(float fTempImpactTime, out Vector3 v3ImpactPos, out float fLRDegree, out float fImpactTime)
    {
        Vector3 v3IntersecPos = Vector3.zero;
        Vector3 v3PickedNormal = Vector3.zero;
        Attribute pickAttr = null;
        Vector3 v3Start = m_v3StartPos;
        Vector3 v3TempEnd = CalcPosition(fTempImpactTime);           // 충돌을 체크할 시작과 끝 지점
        if (WorldInterSection(v3Start, v3TempEnd, out v3IntersecPos, out pickAttr, out v3PickedNormal))
        {
            //Piecing 충돌 체크부분
            float fDistance = Vector3.Distance(v3Start, v3IntersecPos);
            float fVelocity = 0.0f;
            fImpactTime = CalcTimeFromDistance(fDistance, out fVelocity);
            m_fImpactForce = CalcVelocity2Force(fVelocity); // 해당 피킹 Object에 도착할 Force를 되돌려준다.
            v3ImpactPos = v3IntersecPos;
            m_MAttribute = pickAttr.m_MeshAttrib;

            fLRDegree = CalcReflectDir(v3Start, v3TempEnd, v3ImpactPos, v3PickedNormal, m_MAttribute);
            return true;
        }
        v3ImpactPos = Vector3.zero;
        fLRDegree = 0.0f;
        fImpactTime = 0.0f;
        return false;
    }


    /// <summary>
    /// fForce로 진행했을 때 멈추거나 충돌하는 시간을 계산하고 해당 시간을 기록
    /// </summary>
    /// <param name="fForce"></param>
    /// <returns></returns>
    public bool AddConvertForce(float fForce)
    {
        m_fForce = fForce;
        // Example: force 1.45 and mass 0.145 give v=10; with a=-5 the stop time is 2 s.
        m_fVelocity = m_fForce / m_fMass;
        m_fImpactTime = -m_fVelocity / m_fAcceleration;

        float fTime = 0.0f;
        if (CheckImpactWallbyIntersect(m_fImpactTime, out m_v3ImpactPos, out m_fImpactLRDegree, out fTime))
        {
            m_bCollision = true;
            m_fImpactTime = fTime;
        }
        else
        {
            m_bCollision = false;
            m_v3ImpactPos = CalcPosition(m_fImpactTime);
        }
        // A NaN time, for example from zero force with zero acceleration, marks the item unused
        // and returns before the end time is updated.
        if (float.IsNaN(m_fImpactTime) == true)
        {
            m_bUse = false;
            return false;
        }
        else
        {
            m_bUse = true;
        }
        SetEndTime(m_fStartTime + m_fImpactTime);
        return true;
    }


    public void SetStartTime(float fTime)
    {
        m_fStartTime = fTime;
    }

    public float GetStartTime()
    {
        return m_fStartTime;
    }

    public bool GetUseItem()
    {
        return m_bUse;
    }

    public void SetEndTime(float fTime)
    {
        m_fEndTime = fTime;
    }

    public float GetEndTime()
    {
        return m_fEndTime;
    }

    public void SetMass(float fMass)
    {
        m_fMass = fMass;
    }

    public float GetForce()
    {
        return m_fForce;
    }

    public void SetRotate(Quaternion qt)
    {
        m_Rotate = qt;
    }

    public Quaternion GetRoate()
    {
        return m_Rotate;
    }

    public void SetStartPos(Vector3 v3Pos)
    {
        m_v3StartPos = v3Pos;
    }

    public Vector3 GetStartPos()
    {
        return m_v3StartPos;
    }

    public void SetAcceleration(float fAccel, float calcForce)
    {
        // Keeps the larger value: -3 and -5 give -3.
        if (fAccel < calcForce)
        {
            fAccel = calcForce;
        }
        m_fAcceleration = fAccel;
    }

    public float GetImpactLRDegree()
    {
        return m_fImpactLRDegree;
    }

    public Vector3 GetImpactPos()
    {
        return m_v3ImpactPos;
    }

    public float GetImpactZPos()
    {
        Vector3 dest = CalcPosition(m_fEndTime - m_fStartTime);
        return Vector3.Distance(m_v3StartPos, dest);
    }

    public float GetImpactForce()
    {
        return m_fImpactForce;
    }

    public bool GetCollision()
    {
        return m_bCollision;
    }

    public MeshAttribute GetImpactMeshAttribute()
    {
        return m_MAttribute;
    }

    public float GetImpactTime()
    {
        return m_fImpactTime;
    }

    public bool CheckMyTimeRange(float fTime)
    {
        // Both ends are inclusive, so a boundary time shared by consecutive items matches both.
        if (fTime >= m_fStartTime && fTime <= m_fEndTime)
        {
            return true;
        }
        return false;
    }

    public void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Vector3 v3Pos1 = CalcPosition(0);
        Vector3 v3Pos = Vector3.zero;
        // Samples every 0.01 s; Unity only renders Gizmos calls made during a gizmo drawing pass.
        for (float fTime = 0.0f; fTime < m_fImpactTime; fTime += 0.01f)
        {
            v3Pos = CalcPosition(fTime);
            Gizmos.DrawLine(v3Pos1, v3Pos);
            v3Pos1 = v3Pos;
        }
    }

    public void SetLRDegree(float fLRDegree)
    {
        m_fLRDegree = fLRDegree;
    }
}
