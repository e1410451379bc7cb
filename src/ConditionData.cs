/// <summary>
/// Four zero-based key enums, each ending in Max: condition buffs for two pitcher and two batter
/// stats at five levels each, a common define key, the five condition states, and limits for stat
/// correction.
/// </summary>
public enum ConditionBuffData
{
    Pitcher_Condition_Best_Control,
    Pitcher_Condition_Good_Control,
    Pitcher_Condition_Normal_Control,
    Pitcher_Condition_Bad_Control,
    Pitcher_Condition_Worst_Control,
    Pitcher_Condition_Best_Breaking,
    Pitcher_Condition_Good_Breaking,
    Pitcher_Condition_Normal_Breaking,
    Pitcher_Condition_Bad_Breaking,
    Pitcher_Condition_Worst_Breaking,

    /// <summary>
    /// The ten pitcher entries above take 0 to 9, so the batter block starts at 10.
    /// </summary>
    Batter_Condition_Best_BattingEye,
    Batter_Condition_Good_BattingEye,
    Batter_Condition_Normal_BattingEye,
    Batter_Condition_Bad_BattingEye,
    Batter_Condition_Worst_BattingEye,
    Batter_Condition_Best_Contact,
    Batter_Condition_Good_Contact,
    Batter_Condition_Normal_Contact,
    Batter_Condition_Bad_Contact,
    Batter_Condition_Worst_Contact,

    /// <summary>
    /// Max is 20, the total of both ten-entry blocks.
    /// </summary>
    Max,
}

public enum ConditionCommonDefineData
{
    NeedUp,

    Max
}

public enum ConditionState
{
    /// <summary>
    /// States run Worst 0 to Best 4, the reverse of the buff blocks above, where Best comes first
    /// (Best_Control is 0).
    /// </summary>
    Worst,
    Bad,
    Normal,
    Good,
    Best,

    Max
}

public enum CorrectionStatValueData
{
    Stat_Variation_Max,
    Stat_Variation_Min,
    HittedFastBallSpeed_Limit,
    HittedBreakingBallSpeed_Limit,

    NormalPitchTension_Limit,
    NormalPitchDirection_Limit,
    NormalGuessRange_Limit,

    PinchPitchTension_Limit,
    PinchPitchDirection_Limit,
    PinchGuessRange_Limit,

    CareLessPitch_Limit,
    HBPPitch_Limit,
    PastPitch_Limit,
    /// <summary>
    /// Max is 13, one past PastPitch_Limit.
    /// </summary>
    Max
}
