/// <summary>
/// 씬 종류
/// </summary>
public enum SceneType
{
    /// <summary>
    /// The values are explicit, with gaps at 3 and 4 and BreakScene at -1, so they are not
    /// contiguous indexes.
    /// </summary>
    None            = 0,
    LogoScene       = 1,
    LoginScene      = 2,
    MainMenuScene   = 5,
    MyClubScene     = 6,
    QuickMatchScene = 7,
    LeagueScene     = 8,
    EventModeScene  = 9,
    ChallengeScene  = 10,
    GamePlayScene   = 11,
    BreakScene      = -1,
}

public enum SCROLL_STATE
{
    wait,
    play,
}
