using UnityEngine;

/// <summary>
/// 포수 트리거 이벤트 선택 영역
/// </summary>
public enum E_CATCHER_CATCH_AREA
{
    /// <summary>
    /// Values 1 to 9 form a 3x3 grid read row by row from the top left, and 10 to 17 are the outer
    /// ring.
    /// </summary>
    None = 0,
    TopLeft = 1,
    Top = 2,
    TopRight = 3,
    Left = 4,
    Center = 5,
    Right = 6,
    BottomLeft = 7,
    Bottom = 8,
    BottomRight = 9,

    ExTopLeft = 10,
    ExTop = 11,
    ExTopRight = 12,
    ExLeft = 13,
    ExRight = 14,
    ExBottomLeft = 15,
    ExBottom = 16,
    ExBottomRight = 17,

    /// <summary>
    /// TOTAL, 18, is one more than the largest area, so it can size arrays indexed by area.
    /// </summary>
    TOTAL = 18,
}

/// <summary>
/// 포수 엑션 관련 데이터.
/// </summary>
public enum E_CATCHER_SITUATION
{
    /// <summary>
    /// None is 0, so a zero-initialized field reads as no situation.
    /// </summary>
    None = 0,

    Win,            //승리

    /// <summary>
    /// 교체시 투수 액션 수행하지 않기
    /// </summary>
    Change,         //교체 후

    /// <summary>
    /// 삼진잡고 1루로 송구(세잔)
    /// </summary>
    So,             //삼진 후

    Rest,           //휴식

    IBB,            //고의사구 후

    /// <summary>
    /// TOTAL counts the situations including None.
    /// </summary>
    TOTAL
}

/// <summary>
/// 포수 송구 타입 (포수 송구 범위:1~5,포수 송구 아웃카운트 범위 잘리않는 범위:100~124)
/// </summary>
public enum E_CATCHER_SO_THROW_TYPE
{
    /// <summary>
    /// Throw targets begin at 100 and stay clear of the 1 to 5 range the summary gives for ordinary
    /// catcher throws.
    /// </summary>
    None = 0,

    TO_1B = 100,
    TO_P = 101,
    TO_3B = 102,
}

/// <summary>
/// 포수 액션 관련 데이터.
/// </summary>
public enum E_DEFENDER_SITUATION
{
    None = 0,

    Change,         //교체 후
}

/// <summary>
/// 투수/포수 파라미터 설정 데이터
/// </summary>
public enum E_PARAMETER_DEFENDER
{
    /// <summary>
    /// Names carry a prefix by parameter kind: b for bool, n for int, t for trigger.
    /// </summary>
    PitcherWait,                    //투수 대기
    bPitcherThrow,                  //투구
    bPitcherHold,                   //견제
    bHit,                           //배트히팅
    nPitcherThrowType,              //투구 타입
    bCatcherCatch,                  //포수 캐치
    bCatcherCatchEnd,               //포수 캐치 엔드
    CatcherCatchType,               //포수 캐치 타입 (패스트볼,변화구)
    CatcherCatchDetailType,         //포수 캐치 디테일 타입 (스트라이크볼,구석볼 아웃,구석볼 인)
    tSituationP,                    //투/포 시츄에이션 넣어주기
    tSituationC,                    //투/포 시츄에이션 넣어주기
    tSituationD,                    //수비수 시츄에이션 넣어주기
    SituationType,                  //투/포/수비수 타입
    SituationDetailType,            //투/포/수비수 디테일 타입
    bHomerunDerbyMode,              //홈런 더비 모드인지

    /// <summary>
    /// TOTAL marks the end, and entries after it are not parameters.
    /// </summary>
    TOTAL,                          //여기부턴 안씀
}

/// <summary>
/// 타격시 타이밍 계산을 위해 지연 변수 설정에 필요
/// </summary>
public enum E_PARAMETER_JUDGE
{
    /// <summary>
    /// Prefixes distinguish triggers (t) from bools (b), as in the defender parameters.
    /// </summary>
    tSO,                             //SO 시츄에이션 선행 시간 세팅
    tStrike,                         //스트라이크 판정 
    tBall,                           //볼 판정 
    tFoul,                           //파울 판정 
    tHit,                            //타격 판정 
    tOut_Normal,                     //수비수 캐치 아웃 판정
    tOut_Dynamic,                    //수비수 캐치 아웃 판정
    tSafe_Normal,                    //수비수 캐치 세이프 판정
    tSafe_Dynamic,                   //수비수 캐치 세이프 판정
    tMove,                           //이동 판정
    bMoveComplete,                   //이동완료 판정
    bThrow,                          //송구판정
    bLeft,                           //LOB판정
}

/// <summary>
/// 투수 액션 관련 데이터.
/// </summary>
public enum E_PITCHER_SITUATION
{
    /// <summary>
    /// None is 0, the default for an unset situation.
    /// </summary>
    None = 0,

    Admission,      //등판 세레모니 개시(무조건 출력)

    /// <summary>
    /// 교체시 하이파이브(느낌상으로는)
    /// </summary>
    Change,         //교체 세레모니(유저의 경우 1번   출력)

    SO,             //탈삼진 세레모니(2번 교체전 출력)
    Win,            //승리 세레모니 1번(위닝볼 출력)
    Tire,           //피로누적 세레모니(2번 교체전 출력)
    HR,             //홈런 세레모니(위닝볼 출력)

    /// <summary>
    /// TOTAL is the count of situations including None.
    /// </summary>
    TOTAL,          //여기부턴 안씀
}

/// <summary>
/// None is 0; SO variants run from 1 and SOC variants from 3.
/// </summary>
public enum E_PITCHER_SO_TYPE
{
    None = 0,

    SO1,
    SO2,
    SOC1,
    SOC2,
    SOC3,
    SOC4,
    SOC5,
}
