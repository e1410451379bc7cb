/// <summary>
/// 시즌경기 관련 공통 상수리스트
/// Resource/Data/BalanceConstants/TBL_SeasonDefineData.txt 참조
/// </summary>
public enum SeasonDefineData
{
    /// <summary>
    /// Values run zero to two in step with the trailing comments.
    /// </summary>
    SeasonWinLoseExpMax,                        //= 0
    SeasonPlayerExpPossibleGameCount,           //= 1
    SeasonHighlightStreakPlayMax,               //= 2

    Max,
}

/// <summary>
/// 시즌 올스타전 팀 정보
/// </summary>
public static class SeasonAllStarDefine
{
    /// <summary>
    /// Mutable statics shared across the process; zero until assigned.
    /// </summary>
    public static int aTeamTID;
    public static int bTeamTID;
}
