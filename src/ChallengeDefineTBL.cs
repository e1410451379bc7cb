/// <summary>
/// Holds the six global challenge settings read from the single data row of the
/// ChallengeCommonDefine table. ChallengeDefineTBL.LoadData fills it by position in the
/// constructor's parameter order. The singleton exposes it through its data property, which stays
/// null until that row has been parsed.
/// </summary>
public class ChallengeDefineData
{
    public readonly int CHALLENGE_DAILY_GET_CP_PLAY_COUNT;
    public readonly int CHALLENGE_WEEKLY_GET_CP_PLAY_COUNT;
    public readonly int CHALLENGE_WEEKLY_PLAY_COUNT_ADD_POSSIBLE;
    public readonly int CHALLENGE_BURNING_TIME_CONTINUE_TIME;
    public readonly int CHALLENGE_BURNING_TIME_EFFECT_POINT_BONUS_VALUE;
    public readonly int CHALLENGE_BURNING_TIME_EFFECT_POWER_STAT_BONUS;

    public ChallengeDefineData(int CHALLENGE_DAILY_GET_CP_PLAY_COUNT, int CHALLENGE_WEEKLY_GET_CP_PLAY_COUNT, int CHALLENGE_WEEKLY_PLAY_COUNT_ADD_POSSIBLE, int CHALLENGE_BURNING_TIME_CONTINUE_TIME, int CHALLENGE_BURNING_TIME_EFFECT_POINT_BONUS_VALUE, int CHALLENGE_BURNING_TIME_EFFECT_POWER_STAT_BONUS)
    {
        this.CHALLENGE_DAILY_GET_CP_PLAY_COUNT = CHALLENGE_DAILY_GET_CP_PLAY_COUNT;
        this.CHALLENGE_WEEKLY_GET_CP_PLAY_COUNT = CHALLENGE_WEEKLY_GET_CP_PLAY_COUNT;
        this.CHALLENGE_WEEKLY_PLAY_COUNT_ADD_POSSIBLE = CHALLENGE_WEEKLY_PLAY_COUNT_ADD_POSSIBLE;
        this.CHALLENGE_BURNING_TIME_CONTINUE_TIME = CHALLENGE_BURNING_TIME_CONTINUE_TIME;
        this.CHALLENGE_BURNING_TIME_EFFECT_POINT_BONUS_VALUE = CHALLENGE_BURNING_TIME_EFFECT_POINT_BONUS_VALUE;
        this.CHALLENGE_BURNING_TIME_EFFECT_POWER_STAT_BONUS = CHALLENGE_BURNING_TIME_EFFECT_POWER_STAT_BONUS;
    }
}

public class ChallengeDefineTBL : Singleton<ChallengeDefineTBL>, ITable
{
    public ChallengeDefineTBL()
    {
    }

    public ChallengeDefineData data { get; private set; }

    /// <summary>
    /// Drops the parsed settings; data reads as null until Initialize runs again.
    /// </summary>
    public void Destroy()
    {
        data = null;
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ChallengeCommonDefine");
    }

    /// <summary>
    /// Reads only the first row and ignores any further rows. The whole parse sits in a try, so a
    /// bad cell or short row makes Initialize return false instead of throwing. A table with no
    /// rows still returns true and leaves data null, so readers of data must handle null.
    /// </summary>
    bool LoadData(string path, string file)
    {
        TableReader reader;
        try
        {
            reader = new TableReader();
            if (!reader.Open(path, file))
                return false;

            string[] line;
            if (reader.ReadLine(out line))
            {
                int column = 0;
                data = new ChallengeDefineData(
                      int.Parse(line[column++])
                    , int.Parse(line[column++])
                    , int.Parse(line[column++])
                    , int.Parse(line[column++])
                    , int.Parse(line[column++])
                    , int.Parse(line[column++])
                    );
            }
            reader.Close();
        }
        catch
        {
            return false;
        }
       
        return true;
    }   
}
