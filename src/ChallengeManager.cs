/// <summary>
/// The challenge mode's state: the tie-break modes, the daily and weekly content lists (from the
/// content table), the user's weekly rank and the weekly rankers, as the server's replies set them.
/// </summary>
public class ChallengeManager : Singleton<ChallengeManager>
{
    public Challenge.TieBreak exInningMgr { get; private set; }
    public Challenge.DailyContentList dailyList { get; private set; }
    public Challenge.WeeklyContentList weeklyList { get; private set; }
    public MainMenu.RankerEx rankers { get; private set; }
    /// <summary>A field, so that replies set its members in place.</summary>
    public Challenge.UserInfo userInfo;

    public ChallengeManager()
    {
        exInningMgr = new Challenge.TieBreak();
        dailyList = new Challenge.DailyContentList();
        dailyList.Initialize();
        weeklyList = new Challenge.WeeklyContentList();
        weeklyList.Initialize();
        rankers = new MainMenu.RankerEx();
    }

    /// <summary>The week's content, the user's rank and achievement for the main menu's challenge page.</summary>
    public Challenge.MainMenuInfo GetMainMenuInfo()
    {
        // No week's content gives tID 0, which the info reports as not valid.
        return new Challenge.MainMenuInfo(weeklyList.activeContentTID, userInfo.weeklyRank, weeklyList.isVaild ? weeklyList.activeContent.my.curr : 0);
    }
}
