namespace QuickMatch
{
    /// <summary>
    /// Quick match statistics, by the index of TBL/QuickMatchStatistics (1 win rate, 2 hits, 3 ERA).
    /// </summary>
    public enum QuickMatchStatisticType
    {
        Most_Win_Rate = 1,
        Most_Hit,
        Least_ERA,
        Most_Homerun,
        Most_K,
        Most_Pick,
    }

    /// <summary>
    /// The opponent a quick match is opened for; the scene takes it as its sub-scene, in step with
    /// QuickMatchState (AI, Random, Friend_ChangeLineup) and QuickMatchMode.
    /// </summary>
    public enum Type
    {
        VsCom,
        VsRandom,
        VsFriend,
    }
}
