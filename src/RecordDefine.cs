public enum RecordCount
{
    /// <summary>
    /// The only member; Max is fixed at eighteen.
    /// </summary>
    Max = 18,
}

/// <summary>
/// 기록 종류
/// </summary>
public enum RecordType
{
    /// <summary>
    /// Max is five.
    /// </summary>
    Batter,
    Pitcher,
    Streak,
    Real,
    Total,

    Max,
}

/// <summary>
/// 선수 보관 위치
/// </summary>
public enum RosterType
{
    /// <summary>
    /// Max is three.
    /// </summary>
    Inven,
    Lineup,
    Storage,

    Max,
    Count = Max,
}
