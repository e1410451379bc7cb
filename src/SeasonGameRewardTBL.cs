using System.Collections.Generic;

/// <summary>
/// Rewards of a club season game by result. Nothing reads them yet, so the rows are kept as read.
/// Loaded from TBL/SeasonGameReward, one row each: TID, result, rewardType, rewardValue.
/// </summary>
public class SeasonGameRewardTBL : Singleton<SeasonGameRewardTBL>, ITable
{
    private List<string[]> lstData = new List<string[]>();

    public override string ToString()
    {
        return string.Format("SeasonGameRewardTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "SeasonGameReward");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (false == reader.Open(path, file, false))
            return false;

        string[] line;
        while (reader.ReadLine(out line))
            lstData.Add(line);

        reader.Close();
        return true;
    }
}
