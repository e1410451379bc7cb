/// <summary>
/// The three zones Safe, Tough and Dynamic repeat as catch probability, speed and start speed
/// groups.
/// </summary>
public enum DefaultDefenderData
{
    //수비
    CatchProbablitySafeZone,//무난 처리존 기본타구 캐치 확률
    CatchProbablityToughZone, //무리 처리존 기본타구 캐치 확률
    CatchProbablityDynamicZone, //위험 처리존 기본타구 캐치 확률
    SpeedSafeZone, //무난 처리존 수비 이동속도
    StartSpeedSafeZone, //무난 처리존 출발속도
    SpeedToughZone, //무리 처리존 수비 이동속도
    StartSpeedToughZone, //무리 처리존 출발속도
    SpeedDynamicZone, //위험 처리존 수비 이동속도
    StartSpeedDynamicZone, //위험 처리존 출발속도
    FullSpeedReachDist, //달리기 액션으로 판정될 최대 이동속도에 도달하는 거리
    ThrowSpeed, //송구 기본 속도
    ThrowSpeedDeviationRate, //송구속도 편차 비율
    ThrowSpeedFrontRate, //전진송구 비율 값
    ThrowSpeedBackRate, //뒤로던지기 송구비율
    ThrowSpeedForehandRate, //재자리송구 미사용 1에 고정
    ThrowSpeedBackhandRate, //백핸드 송구비율
    ThrowMotionTwoStepProb, //잡은 후 2스텝 송구 확률
    ThrowWideProb, //폭넓은 캐치 실패시 미스송구 확률
    ThrowCatchDelayCancelProb, //캐치모션 딜레이 트리거 취소시 송구 캔슬 확률
    /// <summary>
    /// Each penalty uses Max, Min and a Zero threshold where no penalty applies.
    /// </summary>
    DefensePositionPenalty_Swift_Max, //수비능력치 송구시 민첩치 최대 페널티 적용 비율
    DefensePositionPenalty_Swift_Min, //수비능력치 송구시 민첩치 최소 페널티 적용 비율
    DefensePositionPenalty_Swift_Zero, //수비능력치 송구시 민첩치 페널티 적용 없는 민첩치 기준값
    DefensePositionPenalty_ThrowBallance_Max, //수비능력치 송구시 송구밸런스치 최대 페널티 적용 비율
    DefensePositionPenalty_ThrowBallance_Min, //수비능력치 송구시 송구밸런스치 최소 페널티 적용 비율
    DefensePositionPenalty_ThrowBallance_Zero, //수비능력치 송구시 송구밸런스치 페널티 적용 없는 송구밸런스치 기준값
    CatcherPastballBlockPer, //포수 포일시 블록 성공 확률
    FencePlayDelay, //펜스 플레이 후 캐치, 송구 진행되기까지 액션 딜레이
    CatchProbablityLineDrive, //라인 드라이브 수비 캐치 확률

    /// <summary>
    /// Max is the number of defender keys.
    /// </summary>
    Max,
}
