/// <summary>
/// 경기 규칙
/// </summary>
public enum PlayRuleType
{
    /// <summary>
    /// Max is four.
    /// </summary>
    Inning1,
    Inning4,
    Inning9,
    TieBreaking,

    Max,
}

/// <summary>
/// 점수 상황
/// </summary>
public enum ScoreType
{
    /// <summary>
    /// Any is minus one so that Draw is zero.
    /// </summary>
    Any = -1,
    Draw = 0,
    Lead,
    Chase,
}
