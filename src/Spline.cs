using UnityEngine;
using UnityEngine.UI;
#if UNITY_EDITOR
using UnityEditor;
#endif

public class Spline
{
    public bool isTool = false;
    private int     m_OrigNumPoints;
    private Vector3[] m_OrigPoints;
    private Quaternion  m_Rotation = Quaternion.identity;
    private Vector3     m_StartPos = Vector3.zero;

    private float m_fRatio;
    private float m_fThrowRatio = 1.0f;

    bool bInitialize;
    
    private bool m_bApplyRotate = false;

    public Spline()
    {
        m_OrigPoints = null;
        m_Rotation = Quaternion.identity;
    }
    ~Spline()
    {
        m_OrigPoints = null;
    }

    public void SetRatio(float fRatio)
    {
        m_fRatio = fRatio;
    }

    public float GetRatio()
    {
        return m_fRatio;
    }
    public void SetThrowRatio(float ratio)
    {
        m_fThrowRatio = ratio;
    }

    public bool Initialize(int numPoints, Vector3[] Points)
    {
        m_fRatio = 0f;

        m_OrigNumPoints = numPoints;
        m_OrigPoints = new Vector3[numPoints];

        for (int index = 0; index < numPoints; ++index)
        {
            m_OrigPoints[index] = Points[index];
        }

        bInitialize = true;
        return true;
    }

    public void SetRotation(Quaternion rot)
    {
        m_Rotation = rot;
    }

    public Quaternion GetRotation()
    {
        return m_Rotation;
    }

    public void SetApplyRotate(bool bApply)
    {
        m_bApplyRotate = bApply;
    }

    public bool GetApplyRotate()
    {
        return m_bApplyRotate;
    }

    public void SetStartPos(Vector3 Pos)
    {
        m_StartPos = Pos;
    }

    private Vector3 tangent(Vector3 p1, Vector3 p2)
    {
        return new Vector3((p1.x - p2.x) * 0.5f, (p1.y - p2.y) * 0.5f, (p1.z - p2.z) * 0.5f);
    }

    private Vector3 FindSplinePoint(float fDelta)
    {
        if (!bInitialize)
        {
            return Vector3.zero;
        }

        int iMarker = 0;

        float fLocalDelta;

        if (1.0f <= fDelta)
        {
            fDelta = 1.0f;
            iMarker = m_OrigNumPoints - 2;
            fLocalDelta = 1.0f;
        }
        else
        {
            fLocalDelta = (m_OrigNumPoints - 1) * fDelta;
            // 버림을 한다. float f = 5.6 -> int i = (int)f -> i 는 5가 된다..
            iMarker = (int)fLocalDelta;
            fLocalDelta -= iMarker;
        }

        float fPointX = 0f;
        float fPointY = 0f;
        float fPointZ = 0f;

        Vector3 CatmullTangent0 = Vector3.zero;
        Vector3 CatmullTangent1 = Vector3.zero;

        float Temp1, Temp2, Temp3, Temp4, Temp5, Temp6, Temp7;

        Temp1 = fLocalDelta * fLocalDelta;
        Temp2 = 1 - fLocalDelta;
        Temp3 = 2 * fLocalDelta;
        Temp4 = (1 + Temp3) * Temp2 * Temp2;
        Temp5 = fLocalDelta * Temp2 * Temp2;
        Temp6 = Temp1 * (3 - Temp3);
        Temp7 = Temp1 * (fLocalDelta - 1);

        if (iMarker == 0)
        {
            CatmullTangent0 = tangent(m_OrigPoints[iMarker + 1], m_OrigPoints[iMarker]);
            CatmullTangent1 = tangent(m_OrigPoints[iMarker + 2], m_OrigPoints[iMarker]);
        }
        else if (iMarker < m_OrigNumPoints - 2)
        {
            CatmullTangent0 = tangent(m_OrigPoints[iMarker + 1], m_OrigPoints[iMarker - 1]);
            CatmullTangent1 = tangent(m_OrigPoints[iMarker + 2], m_OrigPoints[iMarker]);
        }
        else if (iMarker == m_OrigNumPoints - 2)
        {
            CatmullTangent0 = tangent(m_OrigPoints[iMarker + 1], m_OrigPoints[iMarker - 1]);
            CatmullTangent1 = tangent(m_OrigPoints[iMarker + 1], m_OrigPoints[iMarker]);
        }

        fPointX = Temp4 * m_OrigPoints[iMarker].x + Temp5 * CatmullTangent0.x + Temp6 * m_OrigPoints[iMarker + 1].x + Temp7 * CatmullTangent1.x;
        fPointY = Temp4 * m_OrigPoints[iMarker].y + Temp5 * CatmullTangent0.y + Temp6 * m_OrigPoints[iMarker + 1].y + Temp7 * CatmullTangent1.y;
        fPointZ = Temp4 * m_OrigPoints[iMarker].z + Temp5 * CatmullTangent0.z + Temp6 * m_OrigPoints[iMarker + 1].z + Temp7 * CatmullTangent1.z;

        Vector3 Calc = new Vector3(fPointX, fPointY, fPointZ);

        if (iMarker < m_OrigNumPoints - 3)
        {
            float fBefore = 0f;
            float fFactor = fDelta * (m_OrigNumPoints - 1) - iMarker;

            fBefore = (m_OrigPoints[iMarker + 1].z == m_OrigPoints[iMarker].z) ? 0f : ((m_OrigPoints[iMarker + 2].z - m_OrigPoints[iMarker + 1].z) / (m_OrigPoints[iMarker + 1].z - m_OrigPoints[iMarker].z)) - 1.0f;

            Calc.z = m_OrigPoints[iMarker].z + (fFactor * (m_OrigPoints[iMarker + 1].z - m_OrigPoints[iMarker].z) * (1.0f - fBefore * 0.5f * (1.0f - fFactor)));

            fBefore = (m_OrigPoints[iMarker + 1].y == m_OrigPoints[iMarker].y) ? 0f : ((m_OrigPoints[iMarker + 2].y - m_OrigPoints[iMarker + 1].y) / (m_OrigPoints[iMarker + 1].y - m_OrigPoints[iMarker].y)) - 1.0f;

            Calc.y = m_OrigPoints[iMarker].y + (fFactor * (m_OrigPoints[iMarker + 1].y - m_OrigPoints[iMarker].y) * (1.0f - fBefore * 0.5f * (1.0f - fFactor)));
        }
        Calc.z *= m_fThrowRatio;
        return Calc;
    }

    public Vector3 FindPosition(Quaternion rot, Vector3 startPos, float fDelta)
    {
        Vector3 calc = FindSplinePoint(fDelta);
        calc = rot * calc;
        calc += startPos;
        return calc;
    }

    public Vector3 FindPosition(float fDelta)
    {
        Vector3 calc = FindSplinePoint(fDelta);
        if (m_bApplyRotate)
        {
            calc = m_Rotation * calc;
            calc += m_StartPos;
        }
        return calc;
    }

    public Vector3 FindABSPosition(float fDelta)
    {
        Vector3 calc = FindSplinePoint(fDelta);
        return calc;
    }

   public void OnDrawGizmos()
    {
         Gizmos.color = Color.red;
        Vector3 start = FindPosition(0.0f);
        Vector3 calc = Vector3.zero;

        for (float i = 0.0f; i < 1.0f; i += 0.01f)
        {
            calc = FindPosition(i);
            Gizmos.DrawLine(start, calc);
            start = calc;
        }
        Vector3 pos = Vector3.zero;
        for (int i = 0; i < m_OrigNumPoints; i++)
        {
            pos = m_OrigPoints[i];
            if (m_bApplyRotate)
            {
                pos = m_Rotation * pos + m_StartPos;
            }
            Gizmos.DrawSphere(pos, 0.05f);
        }
    }
}
