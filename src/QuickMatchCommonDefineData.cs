/// <summary>
/// 빠른대전 관련 공통 상수리스트
/// Resource/Data/BalanceConstants/TBL_QuickMatchCommonDefineData 참조
/// </summary>
public enum QuickMatchCommonDefineData
{
    /// <summary>
    /// Values run from zero to nineteen in step with the trailing comments; each value indexes the
    /// balance table rows.
    /// </summary>
    FAVORITE_TEAM_MAX,                  //= 0,
    FRIENDLY_INVITE_DELAY_TIME,         //= 1,
    MATCHING_DELAY_TIME,                //= 2,
    MATCHING_WAITING_TIME,              //= 3,
    AIEmblem_DEFAULT_ID,                //= 4,
    AI_NICKNAME_DEFAULT_ID,             //= 5,
    REMATCHING_DELAY_TIME,              //= 6,
    GAMERESULT_REGISTER_COUNT,          //= 7,
    EVENT_TEAM_OPERATE_ON_OFF,          //= 8,
    READY_TIME,                         //= 9,
    REMATCHING_DELAY_COUNT,             //= 10,
    RESULT_REWARD_DELAY_TIME,           //= 11,
    BLOCKED_USER_ALLOW_TIME,            //= 12,
    STARTING_PITCHER_SLOT_NUMBER,       //= 13,
    CLUBSLOT_CHANGE_DELAY_COUNT,        //= 14,
    CLUBSLOT_CHANGE_DELAY_TIME,         //= 15,
    FRIENDLY_INVITE_CANCLE_DELAY_TIME,  //= 16,
    REMATCHING_REQUEST_DELAY_TIME,      //= 17,
    REMATCHING_REQUEST_COUNT,           //= 18,
    REMATCHING_REQUEST_CANCLE_DELAY_TIME,//=19,

    /// <summary>
    /// Max is twenty.
    /// </summary>
    Max,
}

/// <summary>
/// 빠른대전 상대 종류
/// </summary>
public enum QuickMatchMode
{
    /// <summary>
    /// VS_AI is zero.
    /// </summary>
    VS_AI,                              //= 0,
    VS_Random,                          //= 1,
    VS_Friend,                          //= 2,

    Max,

    /// <summary>
    /// The server's own match types past Max: the OB play mode, the A/B event play and the random
    /// queues by player count; the client names them in its checks but never picks them itself.
    /// </summary>
    OB,
    PlayAB,
    Random_2P,
    Random_3P,
    Random_5P,
    Random_6P,
}
