/// <summary>
/// Implicit indices; append new keys before Max so existing ones keep their values.
/// </summary>
public enum DefaultCommonData
{
    //공용
    Stat_Max,//능력치 최대치
    Stat_Min,//능력치 최소치
    Pitching_Distance,//투구거리
    Szone_Width, //스트라이크 판정 영역 넓이
    Szone_Height, //스트라이크 판정 영역 높이
    Szone_YPos, //스트라이크 판정 영역 높이 Y 시작 포지션

    Distance_Pull_Foul_Max, //비거리 산출에서 사용하는 당겨치기 파울볼 최대값
    Distance_Pull_Foul_Min, //비거리 산출에서 사용하는 당겨치기 파울볼 최소값
    Distance_Pull_Hit, //비거리 산출에서 사용하는 당겨치기 어웨이값
    Distance_Push_Hit, //비거리 산출에서 사용하는 밀어치기 어웨이값
    Distance_Push_Foul_Min, //비거리 산출에서 사용하는 밀어치기 파울볼 최소값
    Distance_Push_Foul_Max, //비거리 산출에서 사용하는 밀어치기 파울볼 최대값
    /// <summary>
    /// Four distance areas bound five decrease bands, one more band than boundaries.
    /// </summary>
    Ball_Distance_Area1,
    Ball_Distance_Area2,
    Ball_Distance_Area3,
    Ball_Distance_Area4,
    Ball_Area1_Decrease,
    Ball_Area2_Decrease,
    Ball_Area3_Decrease,
    Ball_Area4_Decrease,
    Ball_Area5_Decrease,

    Throw_Deceleration,//송구 감속 비율
    Batting_Deceleration,//배팅 감속 비율

    DefaultShowRatio,//기본 화면비율

    /// <summary>
    /// Max sizes tables indexed by this enum.
    /// </summary>
    Max,
}
