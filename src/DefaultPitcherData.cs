/// <summary>
/// Implicit indices follow declaration order, so insert only before Max.
/// </summary>
public enum DefaultPitcherData
{
    //투수
    PitchingSpeedControl, //투구속도 설정
    PitchingTensionValueCenter, //제구타원 중앙치
    PitchingTensionValueBorder, //제구타원 경계치
    PitchingTensionValueOutMost, //제구타원 외곽
    /// <summary>
    /// Five tension boundaries pair one-to-one with the five Prob entries below, in the same order.
    /// </summary>
    PitchingTensionBoundary1, //제구타원 경계1
    PitchingTensionBoundary2, //제구타원 경계2
    PitchingTensionBoundary3, //제구타원 경계3
    PitchingTensionBoundary4, //제구타원 경계4
    PitchingTensionBoundary5, //제구타원 경계5
    PitchingControlDirectionCenter, //제구 방향성 중앙치
    PitchingControlDirectionBorder, //제구 방향성 경계치
    PitchingControlDirectionOutMost, //제구 방향성 외곽치
    /// <summary>
    /// Boundary N probability matches Boundary N above; keep both lists the same length.
    /// </summary>
    PitchingTensionBoundary1Prob, //제구등급 확률 : 부진, 최악
    PitchingTensionBoundary2Prob, //제구등급 확률 : 부진, 불안
    PitchingTensionBoundary3Prob, //제구등급 확률 : 부진, 보통
    PitchingTensionBoundary4Prob, //제구등급 확률 : 부진, 안정
    PitchingTensionBoundary5Prob, //제구등급 확률 : 부진, 최상
    PitchingCarelessPitchDefault, //실투 확률
    PitchingHitByPitchDefault, //사구 확률
    PitchingPastballDefault, //포일 확률

    PitchingCarelessPitchBallPower, //능력치 실투 절댓값
    PitchingCarelessPitchBallSpeed, //능력치 실투 상대값
    PitchingCarelessPitchBallBreaking, //능력치 실투 변화값

    PitchingFastBallPowerDefault, //속구 파워기본치
    PitchingBreakingBallPowerDefault, //변화구 파워기본치
    PitchingBallPowerRand, //파워 랜덤 각도
    PitchingBallSpeedRand, //구속 랜덤 퍼센트

    PitchingDecreaseStamina, //투수 스테미나 일반투구시 감소율
    PitchingDecreaseStaminaOther, //투수 견제`자동견제`주자강제이동실패시 스테미나 감소율
    PitchingPickOffDecreaseStamina, //견제시 스테미너 감소량
    PitchingPickOffLimit, //견제 최대 사용 횟수 
    PitchingFatigueLimit, //피로도 Limit 능력치 적용값 : 배팅, 주루 피로도 시에만 적용됨
    PitchingFatigueOwn, //공격측 피로도 Limit 대상 속도치 설정값 : 배팅, 주루 피로도 시에만 적용됨
    PitchingFatigueOther, //비공격측 피로도 Limit 대상 속도치 설정값 : 배팅, 주루 피로도 시에만 적용됨
    PitchingStaminaRecovery, //스테미너 기본 회복율(% 투구단위)
    PitchingFatigueRecovery1, // 피로도 회복량
    PitchingFatigueRecovery2, // 피로도 회복량(신경안정제 사용시)
    /// <summary>
    /// Five penalty percentages pair with the five penalty values that follow.
    /// </summary>
    PitchingFatiguePanelty1, //피로도 시 적용 페널티 %
    PitchingFatiguePanelty2, //피로도 시 적용 페널티 %
    PitchingFatiguePanelty3, //피로도 시 적용 페널티 %
    PitchingFatiguePanelty4, //피로도 시 적용 페널티 %
    PitchingFatiguePanelty5, //피로도 시 적용 페널티 %

    PitchingFatiguePaneltyValue1, //스테미너 적용 전 debuff Value
    PitchingFatiguePaneltyValue2, //피로도시 적용 Value 1
    PitchingFatiguePaneltyValue3, //피로도시 적용 Value 2
    PitchingFatiguePaneltyValue4, //피로도시 적용 Value 3
    PitchingFatiguePaneltyValue5, //피로도시 적용 Value 4

    PitchingPastballLocationHeight, //백스톱 볼 처리 높이
    PitchingHitByPitchLocationIncourse,

    /// <summary>
    /// Max and Min bound the random horizontal angle, while L and R give per-side angles.
    /// </summary>
    PitchingPastballHAngle_Max,//포일볼 랜덤 수평 보정 최대각도(좌우)
    PitchingPastballHAngle_Min,//포일볼 랜덤 수평 보정 최소각도(좌우)
    PitchingPastballLAngle,//포일볼 랜덤 수평 보정 각도(좌)
    PitchingPastballRAngle,//포일볼 랜덤 수평 보정 각도(우)
    PitchingPastballPower_Max,//포일볼 최대 속도
    PitchingPastballPower_Min,//포일볼 최소 속도

    /// <summary>
    /// Max is the pitcher key count.
    /// </summary>
    Max,
}
