/// <summary>
/// 리그 HomeRun설정 관련 열람형
/// </summary>
public enum LeagueHomerunDefine
{
    /// <summary>
    /// The keys take values 0 to 20 in declaration order, as the trailing comments record, so
    /// inserting or reordering a member shifts every later value.
    /// </summary>
    PlayTime,                   //= 0,
    PlayTime_Rematch,           //= 1,
    BonusTime_Distance,         //= 2,
    BonusTime,                  //= 3,
    Focus_Max,                  //= 4,
    Focus_Swing,                //= 5,
    Focus_Looking,              //= 6,
    Focus_Stat_100_91,          //= 7,
    Focus_Stat_90_81,           //= 8,
    Focus_Stat_80_71,           //= 9,
    Focus_Stat_70_61,           //= 10,
    Focus_Stat_60_51,           //= 11,
    Focus_Stat_50_41,           //= 12,
    Focus_Stat_40_31,           //= 13,
    Focus_Stat_30_21,           //= 14,
    Focus_Stat_20_0,            //= 15,
    AI_HitChance,               //= 16,
    AI_HitChance_Rematch,       //= 17,
    RoundMax,                   //= 18,
    PitcherUID,                 //= 19,           
    BallSpeed,                  //= 20,

    /// <summary>
    /// Max is 21, the number of keys before it.
    /// </summary>
    Max,
}

/// <summary>
/// 리그 올스타전 팀 정보
/// </summary>
public static class LeagueAllStarDefine
{
    /// <summary>
    /// Static fields shared across the process; each reads 0 until something assigns it.
    /// </summary>
    public static int aTeamTID;
    public static int bTeamTID;
}
