/// <summary>
/// Resource paths of the default pitching motions, one animator per arm slot and hand.
/// </summary>
public static class ResourcePathConfig
{
    /// <summary>
    /// Every path sits in the same Player/Animator/Pitcher folder and differs only by arm slot
    /// (Over, Side or Under) and hand suffix (L or R), so these six cover each pairing.
    /// </summary>
    public const string P_DefaultMotion_Over_L = "Player/Animator/Pitcher/Pitcher_Over_L";
    public const string P_DefaultMotion_Over_R = "Player/Animator/Pitcher/Pitcher_Over_R";
    public const string P_DefaultMotion_Side_L = "Player/Animator/Pitcher/Pitcher_Side_L";
    public const string P_DefaultMotion_Side_R = "Player/Animator/Pitcher/Pitcher_Side_R";
    public const string P_DefaultMotion_Under_L = "Player/Animator/Pitcher/Pitcher_Under_L";
    public const string P_DefaultMotion_Under_R = "Player/Animator/Pitcher/Pitcher_Under_R";
    /// <summary>
    /// The Foreigner variants exist only for the overhand slot. No side or underhand Foreigner path
    /// is defined here.
    /// </summary>
    public const string P_DefaultMotion_Foreigner_Over_L = "Player/Animator/Pitcher/Pitcher_Foreigner_Over_L";
    public const string P_DefaultMotion_Foreigner_Over_R = "Player/Animator/Pitcher/Pitcher_Foreigner_Over_R";
}
