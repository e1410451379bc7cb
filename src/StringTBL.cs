/// <summary>
/// The game's texts by string ID.
/// Loaded from TBL/String through StringList: an ID, then the text in each language.
/// </summary>
public class StringTBL : Singleton<StringTBL>, ITable
{
    /// <summary>
    /// Named string IDs of the screens that ask for them by name.
    /// </summary>
    public static class ID
    {
        /// <summary>
        /// The IDs run one after another from 970001 to 970026. Each must match an ID in
        /// TBL/String, or GetString returns null for it.
        /// </summary>
        public const int UI_LEAGUESEASON__대전일정_01_상세 = 970001;
        public const int UI_LEAGUESEASON__대전일정_01_상세_VS = 970002;
        public const int UI_LEAGUESEASON__대전일정_01_상세_라운드 = 970003;
        public const int UI_LEAGUESEASON__대전일정_01_상세_라운드_수치 = 970004;
        public const int UI_LEAGUESEASON__대전일정_01_상세_스코어 = 970005;
        public const int UI_LEAGUESEASON__대전일정_02_정규리그_순위 = 970006;
        public const int UI_LEAGUESEASON__대전일정_02_정규리그_순위_수치 = 970007;
        public const int UI_LEAGUESEASON__대전일정_03_포스트시즌_진출중 = 970008;
        public const int UI_LEAGUESEASON__정규시즌기록_기록 = 970009;
        public const int UI_LEAGUESEASON__정규시즌기록_기록_타자 = 970010;
        public const int UI_LEAGUESEASON__정규시즌기록_기록_투수 = 970011;
        public const int UI_LEAGUESEASON__팀순위_01_상시개인시즌 = 970012;
        public const int UI_LEAGUESEASON__팀순위_01_상시개인시즌_시즌타이틀 = 970013;
        public const int UI_LEAGUESEASON__팀순위_01_상시개인시즌_시즌타이틀_T = 970014;
        public const int UI_LEAGUESEASON__팀순위_01_상시개인시즌_우승랭킹 = 970015;
        public const int UI_LEAGUESEASON__팀순위_01_포스트시즌 = 970016;
        public const int UI_LEAGUESEASON__팀순위_01_포스트시즌_시즌타이틀 = 970017;
        public const int UI_LEAGUESEASON__팀순위_01_포스트시즌_시즌타이틀_T = 970018;
        public const int UI_LEAGUESEASON__팀순위_02_팀순위테이블_무 = 970019;
        public const int UI_LEAGUESEASON__팀순위_02_팀순위테이블_보상 = 970020;
        public const int UI_LEAGUESEASON__팀순위_02_팀순위테이블_보상_수치 = 970021;
        public const int UI_LEAGUESEASON__팀순위_02_팀순위테이블_승 = 970022;
        public const int UI_LEAGUESEASON__팀순위_02_팀순위테이블_승률 = 970023;
        public const int UI_LEAGUESEASON__팀순위_02_팀순위테이블_승차 = 970024;
        public const int UI_LEAGUESEASON__팀순위_02_팀순위테이블_팀 = 970025;
        public const int UI_LEAGUESEASON__팀순위_02_팀순위테이블_패 = 970026;
    }

    /// <summary>
    /// Logging is left off, so a missing ID or language returns null without a warning. ToString
    /// gives e.g. "StringTBL(120)" for 120 loaded rows.
    /// </summary>
    private StringList lstString = new StringList("StringTBL");

    public override string ToString()
    {
        return lstString.ToString();
    }

    public bool Initialize()
    {
        // Clearing first keeps rows that are no longer in the file from lingering after a second
        // Initialize, since loading only adds or overwrites IDs.
        lstString.Clear();
        // Returns false only when the file can't be opened; a row whose ID doesn't parse throws
        // instead.
        return lstString.Load("TBL", "String", false);
    }

    public void Destroy()
    {
        lstString.Clear();
    }

    /// <summary>
    /// contryType 0 reads the first text column. For a row with an ID and two texts, contryType 1
    /// reads the second text, while contryType 2 or -1 returns null.
    /// </summary>
    public static string GetString(int stringID, int contryType = 0)
    {
        // Looks up the shared instance's rows on each call, so it gives null for every ID until
        // Initialize has loaded them.
        return Singleton<StringTBL>.Inst.lstString.GetString(stringID, contryType);
    }
}
