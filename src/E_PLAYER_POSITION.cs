using UnityEngine;

/// <summary>
/// 필드 위의 선수, 주자, 심판, 코치 위치
/// </summary>
public enum E_PLAYER_POSITION
{
    /// <summary>
    /// Fielders 1 to 9 follow scorebook numbering, so ePP_DEF_MAX, 9, aliases ePP_RF.
    /// </summary>
    ePP_NONE = 0,

    ePP_P = 1,          //투수
    ePP_C = 2,          //포수
    ePP_1B = 3,         //1루수
    ePP_2B = 4,         //2루수
    ePP_3B = 5,         //3루수
    ePP_SS = 6,         //유격수
    ePP_LF = 7,         //좌익수
    ePP_OUTFIELDER = ePP_LF,
    ePP_CF = 8,         //중견수
    ePP_RF = 9,         //우익수
    /// <summary>
    /// Shares a value with ePP_RF, so a switch cannot list both, and value-to-name lookup may
    /// return either.
    /// </summary>
    ePP_DEF_MAX = 9,    //수비수 최대

    ePP_BATTER = 10,    //타자
    ePP_RUNNER_1B = 11, //1루 주자
    FIRST = ePP_RUNNER_1B,
    ePP_RUNNER_2B = 12, //2루 주자
    ePP_RUNNER_3B = 13, //3루 주자

    ePP_JUDGE_H = 14,   //주심
    ePP_JUDGE_1B = 15,  //1루심
    ePP_JUDGE_2B = 16,  //2루심
    ePP_JUDGE_3B = 17,  //3루심

    ePP_COACH_1B = 18,  //1루 코치
    ePP_COACH_3B = 19,  //3루 코치

    /// <summary>
    /// ePP_RUNNER_TOTAL is 20 and TOTAL is 21, both past the last real position, 19.
    /// </summary>
    ePP_RUNNER_TOTAL = 20,
    TOTAL = 21,
}
