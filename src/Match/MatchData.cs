using System;
using UnityEngine;

namespace Match
{
    /// <summary>
    /// 게임 플레이의 외부에서 제어하기 위한 enum.
    /// </summary>
    public enum PlayType
    {
        /// <summary> 초기화 전. </summary>
        None = -1,
        /// <summary> 매치 - 플레이 </summary>
        Play = 0,
        /// <summary> 매치 - 감상 </summary>
        View,
        /// <summary> 매치 - 하이라이트 </summary>
        Highlight,
        /// <summary> 매치 - 통신 </summary>
        [Obsolete("PlayModuleType 으로 분기하는게 좋을 것 같아서 추가만 해놨습니다. - 지훈")]
        Quick,
        /// <summary> 매치 - 옵저버 </summary>
        Observer,
    }
    /// <summary>
    /// Max is one past SingleWeeklyExInning, so it can size tables indexed by the module type.
    /// </summary>
    public enum PlayModuleType
    {
        /// <summary>
        /// Single values run 1 to 3 and Net values run 4 to 6; each group lists Play, View and
        /// Highlight in the same order.
        /// </summary>
        None = 0,        // 지정되지 않음.

        SinglePlay,      // Public_Play     (일반)
        SingleView,      // Public_View     (혼자보기)
        SingleHighlight, // Public_Highlight (하이라이트)

        NetPlay,      // Net_Play        (통신 - 플레이어)
        NetView,      // Net_View        (통신 - 관전자)
        NetHighlight, // Net_Highlight   (통신 - 하이라이트)

        SingleDailyHomerunRace,         // 1인_일간 홈런 레이스
        SingleWeeklyHomerunRace,        // 1인_주간 홈런 레이스
        SingleDailyExInning,            // 1인_일간 승부치기
        SingleWeeklyExInning,           // 1인_주간 승부치기 

        Max,
    }

    public enum PlayStyle
    {
        All = 0,
        Attack,
        Defense,
    }
    /// <summary>
    /// The numbers in the summaries are one higher than the enum values, since Init is 0.
    /// </summary>
    public enum MatchStatus
    {
        /// <summary> 1. 데이터 초기화  </summary>
        Init = 0,
        /// <summary> 2. 버프정보   </summary>
        Buff,
        /// <summary> 3. 준비 </summary>
        Ready,
        /// <summary> 4. 입장연출 - 시작.  </summary>
        Start,
        /// <summary> 5. 로딩. ( ex. 경기바 체크. ) </summary>
        Load,
        /// <summary> 6. 로딩 - 완료.  </summary>
        LoadComplete,
        /// <summary> 7. 입장연출.  </summary>
        Intro,
        /// <summary> 8. 입장연출 - 완료.  </summary>
        IntroComplete,
        /// <summary> 9. 타자 입장.  </summary>
        BatterAdmission,
        /// <summary> 10. 타자 입장 - 완료.   배터박스에 타자가 도착했음.. </summary>
        BatterAdmissionComplete,
        /// <summary> 11. 투구 준비.   </summary>
        Prepare2Throw,
        /// <summary> 12. 투구 준비 - 완료. </summary>
        Prepare2ThrowComplete,
        /// <summary> 13. 투구.   </summary>
        Throw,
        /// <summary> 14. 투구 - 끝.   </summary>
        ThrowEnd,
        /// <summary> 15. 턴 종료.  </summary>
        TurnEnd,
        /// <summary> 16. 턴 종료 끝.   </summary>
        TurnEndComplete,
        /// <summary> 17. 스윙.   </summary>
        Swing,
        /// <summary> 18. 타격 - 볼 필드 안으로 보냈음.  </summary>
        InPlay,
        /// <summary> 19. 타격 후 처리 끝.  </summary>
        InPlayEnd,
        /// <summary> 20. 득점 발생.  </summary>
        Score,
        /// <summary> 21. 득점 발생 - 끝.  </summary>
        ScoreComplete,
        /// <summary> 22. 일시정지.  </summary>
        Pause,
        /// <summary> 23. 교체 - 완료.  </summary>
        ChangePlayerComplete,
        /// <summary> 24. 이닝 교체.  </summary>
        ChangeInning,
        /// <summary> 25. 이닝 교체 - 완료.   </summary>
        ChangeInningComplete,
        /// <summary> 26. 대기.  </summary>
        Wait,
        /// <summary> 27. 경기 끝.   </summary>
        End,
        /// <summary> 28. 정리.    </summary>
        Exit,
        /// <summary> 타입 개수. </summary>
        Max
    }

    /// <summary> 투구 릴리즈 판정 </summary>
    public enum PitchRelease
    {
        Fail = 0,
        Normal,
        Good,
        Perfect,
        Max,
    }

    /// <summary> 스윙 타이밍 </summary>
    public enum SwingTiming
    {
        /// <summary>
        /// Normal is 2 and sits in the middle, so the distance from Normal (value minus 2) gives
        /// how early or late a swing was, from -2 to +2.
        /// </summary>
        VeryFast = 0,
        Fast,
        Normal,
        Slow,
        VerySlow,
    }

    /// <summary>
    /// Win has the value 0 because no explicit values are given; Max equals 3, the number of
    /// outcomes.
    /// </summary>
    public enum MatchResult
    {
        /// <summary> 승리 </summary>
        Win,
        /// <summary> 패배 </summary>
        Lose,
        /// <summary> 무승부 </summary>
        Draw,
        /// <summary> 타입 개수 </summary>
        Max,
    }

    /// <summary>
    /// Disconnect is 0, so a player entry left at its default reads as disconnected.
    /// </summary>
    public enum MatchPlayerStatus
    {
        /// <summary> 연결 끊김. </summary>
        Disconnect = 0,
        /// <summary> 초기화 </summary>
        Init,
        /// <summary> 준비 </summary>
        Ready,
        /// <summary> 로딩 </summary>
        Loading,
        /// <summary> 시작 대기 중. </summary>
        Wait,
        /// <summary> 진행 중. </summary>
        Play,
        /// <summary> 관전 중. </summary>
        View,
        /// <summary> 경기 종료. </summary>
        MatchEnd,
        /// <summary> End. </summary>
        Max,
    }

    public enum RescType
    {
        /// <summary> 캐시 폴더 </summary>
        Cache = 0,
        /// <summary> 구장 </summary>
        Stadium,
        /// <summary> 선수 </summary>
        Player,
        /// <summary> 매치 </summary>
        Match,
        /// <summary> 결과 </summary>
        Judge,
        /// <summary> 타입 개수. </summary>
        Max,
    }

    /// <summary>
    ///  타석 이벤트 결과 표
    /// </summary>
    public enum TurnResult
    {
        // 헛스윙
        Strike,

        // 삼진
        StrikeOut,

        // 범타
        Out,

        // 안타
        Safe,

        // 파울
        Foul,

        // 볼! (패스)
        Ball,

        // 볼넷
        BaseOnBalls,

        // 몸학
        HitByPitch,

        // 그라운드룰 이박타
        GroundRuleDouble,

        // 고의 4구
        IntentionalWalk,

        // 솔로홈런
        SoloHomerun,

        // 투런홈런
        TwoRunHomerun,

        // 3점홈런 
        ThreeRunHomerun,

        // 만루홈런
        Grandslam,

        // 나이스플레이
        NicePlay,

        /// <summary>
        /// 타입 개수.
        /// </summary>
        Max,
    }

    /// <summary>
    /// Max is 2, the number of half-innings, and can size per-half arrays.
    /// </summary>
    public enum InningType
    {
        Top = 0,
        Bottom,
        Max,
    }

    /// <summary>
    /// Max is the number of change sequences; Not is 0, which is a field's default value.
    /// </summary>
    public enum InningChangeSeq   // 공수 교체 연출 팁: 타이밍......
    {
        /// <summary> 연출 하지 않음. </summary>
        Not = 0,
        /// <summary> 연출 중. </summary>
        Doing,
        /// <summary> 타자 대기열 - 애니메이션을 출력해줌. </summary>
        BatterAdmission,
        Max,
    }

    /// <summary>
    /// None is 0; the other members are grouped by running lead, losing position and game end.
    /// </summary>
    public enum INNING_END_EMOTION_TYPE
    {
        None = 0,

        ON_WIN_LOSE_POINT_ZERO,
        ON_WIN_LOSE_POINT_SMALL_SMALL_LEAD,
        ON_WIN_LOSE_POINT_SMALL_BIG_LEAD,
        ON_WIN_LOSE_POINT_SMALL_LEAD_CHANGE,
        ON_WIN_LOSE_POINT_BIG,

        ON_LOSE_SMALL_LEAD_LOSE_POINT_ZERO,
        ON_LOSE_BIG_LEAD_LOSE_POINT_ZERO,
        ON_LOSE_LOSE_POINT,

        ON_FINAL_WIN_LOSE_POINT_ZERO,
        ON_FINAL_WIN_LOSE_POINT,
    }
}
