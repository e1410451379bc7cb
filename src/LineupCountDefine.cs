/// <summary>
/// 라인업 인원 수
/// </summary>
public enum LineupCountDefine
{
    BatterLineupCount       = 9,
    PitcherLineupCount      = 5,
    SubBatterLineupCount    = 5,
    SubBatterLineupCountEx  = 6,
    SubPitcherLineupCount   = 6,
    /// <summary>
    /// Totals are the sums of the counts above: 9 + 5 = 14, 9 + 6 = 15, 5 + 6 = 11 and 14 + 11 =
    /// 25.
    /// </summary>
    TotalBatterCount        = 14,
    TotalBatterCountEx      = 15,
    TotalPitcherCount       = 11,
    TotalCount              = 25,
}
