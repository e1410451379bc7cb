/// <summary>
/// 게임에서 공통적으로 사용되는 상수 타입
/// </summary>
public enum GlobalConstType
{
    /// <summary>
    /// 타이밍 히트 - 실패 구간
    /// </summary>
    Hit_Timming_FAIL = 0,

    /// <summary>
    /// 타이밍 히트 - 일반 구간
    /// </summary>
    Hit_Timming_NORMAL,

    /// <summary>
    /// 타이밍 히트 - 파워 구간
    /// </summary>
    Hit_Timming_POWER,

    /// <summary>
    /// 타이밍 히트 - 베스트 구간
    /// </summary>
    Hit_Timming_BEST,

    /// <summary>
    /// 스윙 - 히트 데미지 최대치 구간
    /// </summary>
    Swing_CASE1,

    /// <summary>
    /// 스윙 - 히트 데미지가 어느정도 계산된 구간
    /// </summary>
    Swing_CASE2,

    /// <summary>
    /// 스윙 - 일반적으로 휘두를 수 있는 구간
    /// </summary>
    Swing_CASE3,

    /// <summary>
    /// 스윙 - 보이지도 않는 방망이 궤도의 구간
    /// </summary>
    Swing_CASE4,

    /// <summary>
    /// 스윙 - 0볼 0스트라이크
    /// </summary>
    Swing_0B0S,

    /// <summary>
    /// 스윙 - 0볼 2스트라이크
    /// </summary>
    Swing_0B2S,

    /// <summary>
    /// 스윙 - 3볼 1스트라이크
    /// </summary>
    Swing_3B1S,

    /// <summary>
    /// 스윙 - 3볼 2스트라이크
    /// </summary>
    Swing_3B2S,

    /// <summary>
    /// 스윙 - 2볼 0스트라이크
    /// </summary>
    Swing_2B0S,

    /// <summary>
    /// 스윙 - 3볼 0스트라이크
    /// </summary>
    Swing_3B0S,

    /// <summary>
    /// 스윙 - 볼 핏치의 베스트 판정 
    /// 대미지를 항상 정의 된 범위의 3등분위로 고정 시키는 상수 / 인디케이터 발생용 
    /// </summary>
    Swing_PITCHING_BEST,

    /// <summary>
    /// 스윙 - 볼 핏치의 파워 판정 
    /// 대미지를 항상 정의 된 범위의 3등분위로 고정 시키는 상수 / 인디케이터 발생용 
    /// </summary>
    Swing_PITCHING_POWER,

    /// <summary>
    /// 스윙 - 볼 핏치의 평범 판정 
    /// 대미지를 항상 정의 된 범위의 3등분위로 고정 시키는 상수 / 인디케이터 발생용 
    /// </summary>
    Swing_PITCHING_NORMAL,

    /// <summary>
    /// 스윙 - 볼 핏치의 실패 판정 
    /// 대미지를 항상 정의 된 범위의 3등분위로 고정 시키는 상수 / 인디케이터 발생용 
    /// </summary>
    Swing_PITCHING_FAIL,

    /// <summary>
    /// 공 - 볼 판정 최대치
    /// </summary>
    Swing_PITCHING_BEST_BALL,

    /// <summary>
    /// 공 - 볼 판정 최대치
    /// </summary>
    Swing_PITCHING_POWER_BALL,

    /// <summary>
    /// 공 - 볼 판정 최대치
    /// </summary>
    Swing_PITCHING_NORMAL_BALL,

    /// <summary>
    /// 공 - 볼 판정 최대치
    /// </summary>
    Swing_PITCHING_FAIL_BALL,

    /// <summary>
    /// 공 - 코스 판정 중앙 - (Contact 기준)
    /// </summary>
    Swing_LOCATION_CENTER_C,

    /// <summary>
    /// 공 - 코스 판정 중앙 - (Hit 기준)
    /// </summary>
    Swing_LOCATION_CENTER_H,

    /// <summary>
    /// 공 - 코스 판정 중앙 - (Libido 기준)
    /// </summary>
    Swing_LOCATION_CENTER_L,

    /// <summary>
    /// 공 - 코스 판정 인 - (Contact 기준)
    /// </summary>
    Swing_LOCATION_IN_C,

    /// <summary>
    /// 공 - 코스 판정 인 - (Hit 기준)
    /// </summary>
    Swing_LOCATION_IN_H,

    /// <summary>
    /// 공 - 코스 판정 인 - (Libido 기준)
    /// </summary>
    Swing_LOCATION_IN_L,

    /// <summary>
    /// 공 - 코스 판정 아웃 - (Contact 기준)
    /// </summary>
    Swing_LOCATION_OUT_C,

    /// <summary>
    /// 공 - 코스 판정 아웃 - (Hit 기준)
    /// </summary>
    Swing_LOCATION_OUT_H,

    /// <summary>
    /// 공 - 코스 판정 아웃 - (Libido 기준)
    /// </summary>
    Swing_LOCATION_OUT_L,

    /// <summary>
    /// 공 - 볼 선구안 5 단계 
    /// 5단계의 볼 선구안은 Hit 에 30% 반영 되는 시스템
    /// </summary>
    Swing_STRIKE_SWING_EYE_MAX,

    /// <summary>
    /// 공 - 볼 선구안 1 단계
    /// 1단계의 볼 선구안은 Hit 에 30% 반영 되는 시스템
    /// </summary>
    Swing_STRIKE_SWING_EYE_MIN,
    
    /// <summary>
    /// 공 - Walk 선구안 5 단계 
    /// 5단계의 볼 선구안은 Hit 에 20% 반영 되는 시스템
    /// </summary>
    Swing_BALL_SWING_EYE_MAX,

    /// <summary>
    /// 공 - Walk 선구안 1 단계
    /// 1단계의 볼 선구안은 Hit 에 20% 반영 되는 시스템
    /// </summary>
    Swing_BALL_SWING_EYE_MIN,
    
    /// <summary>
    /// 볼볼 정책 1차 - 1구간이 차지하는 총합의 백분율
    /// </summary>
    Swing_BALL_DISTANCE_AREA1,
    
    /// <summary>
    /// 볼볼 정책 2차 - 2구간이 차지하는 총합의 백분율
    /// </summary>
    Swing_BALL_DISTANCE_AREA2,
    
    /// <summary>
    /// 볼볼 정책 3차 - 3구간이 차지하는 총합의 백분율
    /// </summary>
    Swing_BALL_DISTANCE_AREA3,
    
    /// <summary>
    /// 볼볼 정책 4차 - 4구간이 차지하는 총합의 백분율
    /// </summary>
    Swing_BALL_DISTANCE_AREA4,
    
    /// <summary>
    /// 볼볼 정책 5차 - 5구간이 차지하는 총합의 백분율
    /// </summary>
    Swing_BALL_DISTANCE_AREA5,

    /// <summary>
    /// 히팅포커스 - 실패
    /// </summary>
    Hit_Focus_FAIL,

    /// <summary>
    /// 히팅포커스 - 평범
    /// </summary>
    Hit_Focus_NORMAL,

    /// <summary>
    /// 히팅포커스 - 강력
    /// </summary>
    Hit_Focus_POWER,

    /// <summary>
    /// 히팅포커스 - 최고
    /// </summary>
    Hit_Focus_BEST,

    /// <summary>
    /// 히팅포커스 - 최고 범위 값
    /// </summary>
    Hit_Focus_MAX,

    /// <summary>
    /// AI - 1루 주자 4초 로비잉 속도 최소치
    /// </summary>
    AI_1BRunner_Hold_PROTAGE_MIN,

    /// <summary>
    /// AI - 1루 주자 4초 로비잉 속도 최대치
    /// </summary>
    AI_1BRunner_Hold_PROTAGE_MAX,

    /// <summary>
    /// AI - 2루 주자 4초 로비잉 속도 최소치
    /// </summary>
    AI_2BRunner_Hold_PROTAGE_MIN,

    /// <summary>
    /// AI - 2루 주자 4초 로비잉 속도 최대치
    /// </summary>
    AI_2BRunner_Hold_PROTAGE_MAX,

    /// <summary>
    /// AI - 3루 주자 4초 로비잉 속도 최소치
    /// </summary>
    AI_3BRunner_Hold_PROTAGE_MIN,

    /// <summary>
    /// AI - 3루 주자 4초 로비잉 속도 최대치
    /// </summary>
    AI_3BRunner_Hold_PROTAGE_MAX,

    /// <summary>
    /// 릴리즈 포인트 최대 값 (베스트)
    /// </summary>
    AIPitcherControl_MAX_BEST,

    /// <summary>
    /// 릴리즈 포인트 최소 값 (베스트)
    /// </summary>
    AIPitcherControl_MIN_BEST,

    /// <summary>
    /// 릴리즈 포인트 최대 값 (파워)
    /// </summary>
    AIPitcherControl_MAX_POWER,

    /// <summary>
    /// 릴리즈 포인트 최소 값 (파워)
    /// </summary>
    AIPitcherControl_MIN_POWER,

    /// <summary>
    /// 릴리즈 포인트 최대 값 (평범)
    /// </summary>
    AIPitcherControl_MAX_NORMAL,

    /// <summary>
    /// 릴리즈 포인트 최소 값 (평범)
    /// </summary>
    AIPitcherControl_MIN_NORMAL,

    /// <summary>
    /// 스트라이크 존 코스 홀드 비율 (0S 2B)
    /// </summary>
    AIPitchingInside_0S2B,

    /// <summary>
    /// 스트라이크 존 코스 홀드 비율 (0S 3B)
    /// </summary>
    AIPitchingInside_0S3B,

    /// <summary>
    /// 스트라이크 존 코스 홀드 비율 (1S 3B)
    /// </summary>
    AIPitchingInside_1S3B,

    /// <summary>
    /// 스트라이크 존 코스 홀드 비율 (2S 3B)
    /// </summary>
    AIPitchingInside_2S3B,

    /// <summary>
    /// 스트라이크 존 코스 홀드 비율 (2S 0B)
    /// </summary>
    AIPitchingInside_2S0B,

    /// <summary>
    /// 스트라이크 존 코스 홀드 비율 - 기본
    /// </summary>
    AIPitchingInside_def,

    /// <summary>
    /// 스트라이크 존 코스 홀드 비율 - 첫 볼 판정
    /// </summary>
    AIPitchingInside_First,

    /// <summary>
    /// 내야수 반응 속도
    /// </summary>
    Best_Reaction_Time_Infielder,

    /// <summary>
    /// 내야수 반응 속도
    /// </summary>
    Worst_Reaction_Time_Infielder,

    /// <summary>
    /// 외야수 반응 속도
    /// </summary>
    Best_Reaction_Time_Outfielder,

    /// <summary>
    /// 외야수 반응 속도
    /// </summary>
    Worst_Reaction_Time_Outfielder,

    /// <summary>
    /// 스트라이크존의 중심 픽셀 퍼센트 비율
    /// </summary>
    CenterPitchingRatio,

    /// <summary>
    /// 볼 트래킹 카메라 최대 값
    /// </summary>
    ContactBallTrackingMax,

    /// <summary>
    /// 볼 트래킹 카메라 최소 값
    /// </summary>
    ContactBallTrackingMin,

    /// <summary>
    /// 뺏띠(게이지)의 타임 값
    /// </summary>
    PitchingGage_Charging_Time,

    /// <summary>
    /// 배팅 존의 사이즈
    /// </summary>
    BattingZone_Size,

    /// <summary>
    /// 예외 처리에 사용되는 미스스윙 기본 확률
    /// </summary>
    MissSwing_Default_Stat,

    /// <summary>
    /// 미스 스윙 확률 계산식 - 스피드 최대 값
    /// </summary>
    MissSwing_SPD_MAX,

    /// <summary>
    /// 미스 스윙 확률 계산식 - 스피드 최소 값
    /// </summary>
    MissSwing_SPD_MIN,
    /// <summary>
    /// 미스 스윙 확률 계산식 - 파워 최대 값
    /// </summary>
    MissSwing_POW_MAX,
    /// <summary>
    /// 미스 스윙 확률 계산식 - 파워 최소 값
    /// </summary>
    MissSwing_POW_MIN,

    /// <summary>
    /// 미스 스윙 확률 계산식 - 미트콘택트 최대 값
    /// </summary>
    MissSwing_CON_MAX,

    /// <summary>
    /// 미스 스윙 확률 계산식 - 미트콘택트 최소 값
    /// </summary>
    MissSwing_CON_MIN,

    /// <summary>
    /// 미스 스윙 확률 계산식 - 무브먼트 최대 값
    /// </summary>
    MissSwing_MOV_MAX,

    /// <summary>
    /// 미스 스윙 확률 계산식 - 무브먼트 최소 값
    /// </summary>
    MissSwing_MOV_MIN,
    
    /// <summary>
    /// 랜덤 Percent 값에 의한 핏치 판정에 실패
    /// </summary>
    AIPitchControl_FAIL,

    /// <summary>
    /// 랜덤 Percent 값에 의한 핏치 판정에 보통
    /// </summary>
    AIPitchControl_Normal,

    /// <summary>
    /// 랜덤 Percent 값에 의한 핏치 판정에 강력
    /// </summary>
    AIPitchControl_Power,

    /// <summary>
    /// 랜덤 Percent 값에 의한 핏치 판정에 베스트
    /// </summary>
    AIPitchControl_Best,
    
    /// <summary>
    /// Ball위치 판정 Strike 최대 값
    /// </summary>
    AIPitchingInside_STRIKE_MAX,
    
    /// <summary>
    /// Ball위치 판정 Strike 최소 값
    /// </summary>
    AIPitchingInside_STRIKE_MIN,
    
    /// <summary>
    /// Ball위치 판정 Ball 최대 값
    /// </summary>
    AIPitchingInside_BALL_MAX,
    
    /// <summary>
    /// Ball위치 판정 Ball 최소 값
    /// </summary>
    AIPitchingInside_BALL_MIN,
    
    /// <summary>
    /// Marks the end of the list; values before it run from zero without gaps, so Max equals the
    /// number of constants and suits sizing an array indexed by this enum. Inserting a member in
    /// the middle shifts every later value by one.
    /// </summary>
    Max,

    // The swing tables by the batter's own side: left of the plate is away from him (OUT), right
    // is inside (IN).
    Swing_LOCATION_LEFTUP = Swing_LOCATION_OUT_H,
    Swing_LOCATION_LEFT = Swing_LOCATION_OUT_C,
    Swing_LOCATION_LEFTDOWN = Swing_LOCATION_OUT_L,
    Swing_LOCATION_RIGHTUP = Swing_LOCATION_IN_H,
    Swing_LOCATION_RIGHT = Swing_LOCATION_IN_C,
    Swing_LOCATION_RIGHTDOWN = Swing_LOCATION_IN_L,
}
