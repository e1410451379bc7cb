using UnityEngine;

/// <summary>
/// Values are implicit indices, so inserting mid-list shifts every later key; append before Max.
/// </summary>
public enum GameConfigType
{
    ContactBoxMax,//콘텍트 트리거 박스 사이즈-max
    ContactBoxMin,//콘텍트 트리거 박스 사이즈-min
    ContactBoxExtMax,//추가 콘텍트 트리거 박스 사이즈-max
    ContactBoxExtMin,//추가 콘텍트 트리거 박스 사이즈-min
    ThrowDistance,//던진 볼의 유지거리 세팅

    StrikeZoneWidth,//Strike Zone 크기 : Width
    StrikeZoneHeight,//Strike Zone 크기 : Height
    StrikeZonePosY,//Strike Zone 높이 (Y Poistion)
    /// <summary>
    /// Begin and End bound the pitch area; End gives the full width.
    /// </summary>
    StrikeZoneBeginPerone,//Strike Zone 투구 시작 지점(1쓰리존 시작 포지션)
    StrikeZoneEndPerone,//Strike Zone 투구 끝나는 지점 (4쓰리존 끝나는 포지션) 즉 최대폭!!

    StealStartTimeMax,//도루 타이밍 MAX VALUE
    StealStartTimeMin,//도루 타이밍 MIN VALUE
    /// <summary>
    /// Despite the AI suffix, the comments call these user values, so check the consumer before
    /// use.
    /// </summary>
    StealStartTimeMaxAI,//도루 타이밍 user MAX VALUE
    StealStartTimeMinAI,//도루 타이밍 user MIN VALUE

    /// <summary>
    /// Condition effects run Best to Worst, the opposite order of ConditionState, so do not index
    /// one by the other directly.
    /// </summary>
    ConditionEffectBest,//컨디션 보정치 매우 좋음
    ConditionEffectGood,//컨디션 보정치 좋음
    ConditionEffectNormal,//컨디션 보정치 보통
    ConditionEffectBad,//컨디션 보정치 나쁨
    ConditionEffectWorst,//컨디션 보정치 매우 나쁨

    /// <summary>
    /// Five stamina bands of 20% each; 45% stamina falls in the 3rd band.
    /// </summary>
    StaminaEffect1st,//스테미너 보정치 0%~19%
    StaminaEffect2nd,//스테미너 보정치 20%~39%
    StaminaEffect3rd,//스테미너 보정치 40%~59%
    StaminaEffect4th,//스테미너 보정치 60%~79%
    StaminaEffect5th,//스테미너 보정치 80%~100%

    CatcherMotionZone_Width,//포수가 미트를 움직이는 기본 범위 넓이
    CatcherMotionZone_Height,//포수가 미트를 움직이는 기본 범위 높이
    CatcherMotionZone_PosY,//포수가 미트를 움직이는 기본 범위 기본 높이

    /// <summary>
    /// Left and right bunt angles are listed in mirrored order, so pairs are not adjacent by side.
    /// </summary>
    LeftBuntLFoulDegree,//좌좌대각 파울라인
    LeftBuntRFoulDegree,//좌우대각 파울라인
    LeftBuntLLineDegree,//투수쪽 선상라인
    LeftBuntRLineDegree,//파울 쪽 선상라인
    LeftBuntLInfieldDegree,//투수쪽 내야안타
    LeftBuntRInfieldDegree,//파울쪽 내야안타
    RightBuntRFoulDegree,//우좌대각 파울라인
    RightBuntLFoulDegree,//우우대각 파울라인
    RightBuntRLineDegree,//투수쪽 선상
    RightBuntLLineDegree,//파울 쪽 선상
    RightBuntRInfieldDegree,//타자쪽 내야안타
    RightBuntLInfieldDegree,//파울쪽 내야안타
    BuntFoulDegreeRatioMax,// 번트 기능 : 측정된 파울 라인 각도 Max 비율(ex: 측정된 각도 * 최대 치)
    BuntFoulDegreeRatioMin,// 번트 기능 : 측정된 파울 라인 각도 Min 비율(ex: 측정된 각도 * 최소 치)
    BuntLineDegreeRatioMax,// 번트 기능 : 측정된 파울 라인 각도 Max 비율(ex: 측정된 각도 * 선상 비율)   
    BuntLineDegreeRatioMin,// 번트 기능 : 측정된 파울 라인 각도 Min 비율(ex: 측정된 각도 * 선상 비율)  
    BuntZone_Height_Degree_HI,// 번트 기능 : 우타석 비율 높음(기본 높이 * 비율 수치(HI))
    BuntZone_Height_Degree_LO,// 번트 기능 : 우타석 비율 낮음(기본 높이 * 비율 수치(LO))
    BuntZone_Height_Degree_OFFSET,// 번트 기능 : 우타석 비율 기본(기본 높이 / 오프셋(C) : 상황에 따라 설정)
    Bunt_Power_Max,// 번트 기능 : 각도를 제외한 보정 수치 UPPER(타격 파워 상한 기준치)(강)(여기에  최소 배율을 곱함)(수치 랜덤)
    Bunt_Power_Min,// 번트 기능 : 각도를 제외한 보정 수치 LOWER(타격 파워 하한 기준치)(약)(여기에  최소 배율을 곱함)

    StatCompareMin,//능력치 비교 값 : 최소
    StatCompareMax,//능력치 비교 값 : 최대
    StatCompareOffsetMin,//상대방 능력치 + 비교값 : 최소
    StatCompareOffsetMax,//상대방 능력치 + 비교값 : 최대

    /// <summary>
    /// Four strike zone distances rise from 12.954 m to 14.466 m in order.
    /// </summary>
    StrikeZoneDistance1,//타격판정 거리 : 12.954m
    StrikeZoneDistance2,//타격판정 거리 : 13.484m
    StrikeZoneDistance3,//타격판정 거리 : 14.014m
    StrikeZoneDistance4,//타격판정 거리 : 14.466m

    PenaltyPower1,//피로도 1구간 페널티
    PenaltyPower2,//피로도 2구간 페널티
    PenaltyPower3,//피로도 3구간 페널티
    PenaltyPower4,//피로도 4구간 페널티
    PenaltyPower5,//피로도 5구간 페널티

    Pitching_Control_Best,//투수 컨트롤 BEST 범위
    Pitching_Control_Power,//투수 컨트롤 POWER 범위
    Pitching_Control_Normal,//투수 컨트롤 Normal 범위
    Pitching_Control_Fail,//투수 컨트롤 Fail 범위
    PenaltyPowerConstMove,//고정된 스윙 범위 보정치 X

    /// <summary>
    /// The LR group lists Min before Max, unlike the LH group above, and its comments swap MAX and
    /// MIN.
    /// </summary>
    Hit_Positon_LH_Degree_Max,//타격 좌우 보정값 MAX
    Hit_Positon_LH_Degree_Mid,//타격 좌우 보정값 MID
    Hit_Positon_LH_Degree_Min,//타격 좌우 보정값 MIN
    Hit_Positon_LR_Degree_Min,//타격 좌우 보정값 거리 MAX
    Hit_Positon_LR_Degree_Mid,//타격 좌우 보정값 거리 MID
    Hit_Positon_LR_Degree_Max,//타격 좌우 보정값 거리 MIN

    Hit_Timing_Degree_Fast_Max,//타격 빠르기 MAX
    Hit_Timing_Degree_Slow_Max,//타격 늦기 MAX

    Hit_Manual_Contect_Degree_LR_Max,//수동 배팅 수평 거리 MAX
    Hit_Manual_Contect_Degree_LR_Min,//수동 배팅 수평 거리 MIN
    Hit_Manual_Contect_Degree_LH_Max,//수동 배팅 수직 거리 MAX
    Hit_Manual_Contect_Degree_LH_Min,//수동 배팅 수직 거리 MIN

    Hit_Zone_Contect_Degree_LR_Max,//존 배팅 수평 거리 MAX
    Hit_Zone_Contect_Degree_LR_Min,//존 배팅 수평 거리 MIN
    Hit_Zone_Contect_Degree_H_Min,//존 배팅 수평 거리 HIGH MIN 
    Hit_Zone_Contect_Degree_H_Max,//존 배팅 수평 거리 HIGH MAX
    Hit_Zone_Contect_Degree_L_Min,//존 배팅 수평 거리 LOW MIN
    Hit_Zone_Contect_Degree_L_Max,//존 배팅 수평 거리 LOW MAX
    Hit_Zone_Contect_Degree_Ran_H,//존 배팅 수평 거리 랜덤범위 HIGH
    Hit_Zone_Contect_Degree_Ran_L,//존 배팅 수평 거리 랜덤범위 LOW

    Hit_Zone_BattingEye_Degree_LH_Max,//존 배팅 눈 수직 보정치 MAX
    Hit_Zone_BattingEye_Degree_LH_Min,//존 배팅 눈 수직 보정치 MIN
    Hit_Zone_BattingEye_Degree_LH_Correct,//존 배팅 눈 수직 보정치 보정

    /// <summary>
    /// Three anchors from 50 to 100 HP set the reference points for batter power.
    /// </summary>
    Hit_Batter_Power_Outskirt,//타자 HPV 능력웅성집단 온점값(170cm, 50HP 기준)
    Hit_Batter_Power_Center,//타자 HPV 능력중간집단 온점값(180cm, 75HP 기준)
    Hit_Batter_Power_Base,//타자 HPV 능력기본집단 온점값(190cm, 100HP 기준)

    Hit_Manual_Contect_Variable,//수동 타격 거리계수
    Hit_Manual_Power_Variable,//수동 타격 파워계수

    Hit_Zone_Contect_Variable,//존 타격 거리계수
    Hit_Zone_Power_Variable,//존 타격 파워계수

    Hit_Timing_Power_Variable,//타이밍 타격 파워계수

    /// <summary>
    /// Pitcher speed stat bounds correspond to 130 to 154 km.
    /// </summary>
    Hit_Pitcher_Speed_Max,//투수 구속 능력치 MAX(154km)
    Hit_Pitcher_Speed_Min,//투수 구속 능력치 MIN(130km)

    Hit_Pitcher_Power_Variable1,//투수 옵션 파워계수 1
    Hit_Pitcher_Power_Variable2,//투수 옵션 파워계수 2
    Hit_Pitcher_Power_Variable3,//투수 옵션 파워계수 3

    Ball_Penalty_Decreas_Eye_Max,//타자 배팅 눈 능력치 MAX
    Ball_Penalty_Decreas_Eye_Min,//타자 배팅 눈 능력치 MIN

    Hit_Zone_Minus_Power_LH_Degree_Max,//마이너스 파워 수직 능력치 최대값
    Hit_Zone_Minus_Power_LH_Degree_Min,//마이너스 파워 수직 능력치 최소값
    Hit_Zone_Minus_Power_LH_Modify_Max,//마이너스 파워 수직 보정치 최대값
    Hit_Zone_Minus_Power_LH_Modify_Min,//마이너스 파워 수직 보정치 최소값
    Hit_Zone_Minus_Power_LH_Per_Power_Max,//마이너스 파워 수직 보정치 최대 퍼센티지
    Hit_Zone_Minus_Power_LH_Per_Power_Min,//마이너스 파워 수직 보정치 최소 퍼센티지

    Hit_Manual_Power_LH_Degree_Max,//수동 파워 수직 능력치 최대값
    Hit_Manual_Power_LH_Degree_Min,//수동 파워 수직 능력치 최소값
    Hit_Manual_Power_LH_Modify_Max,//수동 파워 수직 보정치 최대값
    Hit_Manual_Power_LH_Modify_Min,//수동 파워 수직 보정치 최소값

    Hit_Zone_Plus_Power_LH_Degree_Max,//플러스 파워 수직 능력치 최대값
    Hit_Zone_Plus_Power_LH_Degree_Min,//플러스 파워 수직 능력치 최소값
    Hit_Zone_Plus_Power_LH_Modify_Max,//플러스 파워 수직 보정치 최대값
    Hit_Zone_Plus_Power_LH_Modify_Min,//플러스 파워 수직 보정치 최소값
    Hit_Zone_Plus_Power_LH_Per_Contact_Max,//플러스 파워 수직 보정치 최대 퍼센티지
    Hit_Zone_Plus_Power_LH_Per_Contact_Min,//플러스 파워 수직 보정치 최소 퍼센티지

    Hit_Manual_Plus_Power_LH_Degree_Max,//수동 플러스 파워 수직 능력치 최대값
    Hit_Manual_Plus_Power_LH_Degree_Min,//수동 플러스 파워 수직 능력치 최소값
    Hit_Manual_Plus_Power_LH_Modify_Max,//수동 플러스 파워 수직 보정치 최대값
    Hit_Manual_Plus_Power_LH_Modify_Min,//수동 플러스 파워 수직 보정치 최소값

    Hit_Foul_Backnet_Default_Angle,//파울 백넷 기본 각도

    Hit_Foul_Backnet_Protage_Contact_Max,//파울 백넷 프로테이지 콘텍트 MAX
    Hit_Foul_Backnet_Protage_Contact_Min,//파울 백넷 프로테이지 콘텍트 MIN
    Hit_Foul_Backnet_Plus_Angle_Max,//파울 백넷 플러스 앵글 MAX
    Hit_Foul_Backnet_Plus_Angle_Min,//파울 백넷 플러스 앵글 MIN

    HitBlendDeadZone_X,//히팅 : 블렌딩 데드존(PULL/PUSH) 
    HitBlendDeadZone_Y,//히팅 : 블렌딩 데드존(HIGH/LOW) 

    /// <summary>
    /// Steal start times are split by condition and by AI side, giving eight values.
    /// </summary>
    STEAL_STARTTIME_WORST_MAX,//도루 스타트 타이밍 MAX VALUE(컨디션 나쁨) 
    STEAL_STARTTIME_WORST_MIN,//도루 스타트 타이밍 MIN VALUE(컨디션 나쁨)
    STEAL_STARTTIME_BEST_MAX,//도루 스타트 타이밍 MAX VALUE(컨디션 좋음)
    STEAL_STARTTIME_BEST_MIN,//도루 스타트 타이밍 MIN VALUE(컨디션 좋음)
    STEAL_STARTTIME_WORST_MAX_AI,//도루 스타트 타이밍 AI MAX VALUE(컨디션 나쁨) 
    STEAL_STARTTIME_WORST_MIN_AI,//도루 스타트 타이밍 AI MIN VALUE(컨디션 나쁨)
    STEAL_STARTTIME_BEST_MAX_AI,//도루 스타트 타이밍 AI MAX VALUE(컨디션 좋음)
    STEAL_STARTTIME_BEST_MIN_AI,//도루 스타트 타이밍 AI MIN VALUE(컨디션 좋음)

    S_ZONE_BATTING_EYE_MIN,//콘텍트 타입이 OUT_STRIKE 일 때 스트라이크의 최소치 선언
    S_ZONE_BATTING_EYE_MAX,//콘텍트 타입이 OUT_STRIKE 일 때 스트라이크의 최대치 선언
    S_ZONE_BATTING_EYE_MIN_START, //콘텍트 타입이 OUT_STRIKE 일 때  스트라이크의 최소치 시작 선언
    S_ZONE_BATTING_EYE_MAX_START, //콘텍트 타입이 OUT_STRIKE 일 때 스트라이크의 최대치 시작 선언

    /// <summary>
    /// Max counts the config keys.
    /// </summary>
    Max,
}
