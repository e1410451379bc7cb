using UnityEngine;

namespace Match
{
    /// <summary>
    /// 공이 최종적으로 던져진 위치를 명시한다.
    /// </summary>
    public struct PitchInfo
    {
        public int pitchTID;          //어떤 구종인가?
        public Vector2 pitchPos;        //어디쪽 공인가?
        public Vector2 indicatorPos;    //어디쪽 인디케이터인가?
        public Vector2 indicatorStartPos; // 인디케이터 초기 위치.
        public PitchRelease pitchRelease;
        public CarelessPitchType carelessPitch;
        public float ballSpeedRatio;
        public float ballReachTime;
        public float ballMovement;
        /// <summary>
        /// Both the pitch and the indicator start at the strike zone centre. Max marks release and
        /// careless-pitch type as unset.
        /// </summary>
        public void Reset()
        {
            pitchTID = 0;
            pitchPos = MatchUtility.strikeZoneCenter;
            indicatorPos = MatchUtility.strikeZoneCenter;
            indicatorStartPos = Vector2.zero;
            pitchRelease = PitchRelease.Max;
            carelessPitch = CarelessPitchType.Max;
            ballSpeedRatio = 0;
            ballReachTime = 0;
            ballMovement = 0;
        }

        /// <summary>
        /// Writes every field except indicatorStartPos. Positions are shown to three decimals, in
        /// the same order as the fields.
        /// </summary>
        public string ToString()
        {
            // The format has eight placeholders, and there are eight arguments after the format
            // string.
            return string.Format("{0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}", pitchTID, pitchPos.ToString("f3"), indicatorPos.ToString("f3"), pitchRelease, carelessPitch, ballSpeedRatio, ballReachTime, ballMovement);
        }
    }

    /// <summary>
    /// 폭투 시스템의 결과 값.
    /// </summary>
    public struct WildPitchInfo
    {
        public bool active;
        public float lh;        //높이
        public float lr;        //좌우
        public float power;     //속도 ( 기능 없음: 속도는 기본 투구 시스템 참조 가능)
        public Vector3 pos;     //월드좌표에서의 공의 포지션.
        /// <summary>
        /// Sets the struct back to the "no wild pitch" state. Callers check active before they use
        /// lh, lr or pos.
        /// </summary>
        public void Reset()
        {
            active = false;
            lh = 0;
            lr = 0;
            power = 0;
            pos = new Vector3();
        }

        /// <summary>
        /// Short log line with active, height, side, power and world position.
        /// </summary>
        public string ToString()
        {
            return string.Format("WP({0}), LH({1}), LR({2}), PW({3}), POS({4})", active, lh, lr, power, pos.ToString("f3"));
        }
    }
}
