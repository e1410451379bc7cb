using UnityEngine;

public class BallData
{
    public int TID;
    public string dataName;

    public int count;
    public Vector3[] SPMax;
    public Vector3[] SPMin;
    public float inTime;
    public float outTime;

    public float minSpeed;
    public float maxSpeed;

    public float throwSpeedRatio;
    public BallData() { }

    //in out time을 통해 현재 전진 도달 비율에 따른 제로 포지션 시간을 얻는다.
    public float GetZeroPosTime(float fRatio)
    {
        // Mathf.Lerp clamps the ratio to the range 0 to 1, so ratio 0 gives outTime and ratio 1
        // gives inTime. For example, outTime 2 and inTime 1 at ratio 0.5 give 1.5.
        return Mathf.Lerp(outTime, inTime, fRatio);
    }
}
