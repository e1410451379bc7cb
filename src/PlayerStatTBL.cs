/*
 * Loads each card's 21 detail stats into a dictionary by cardTID. GetData serves them, and for an
 * unknown card it logs and returns null.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerStatData
{
    public int cardTID;
    public int[] detailStats;
}

/// <summary>
/// Detail stats of each card, one per PlayerDetailStat.
/// Loaded from TBL/PlayerStat, one row each: cardTID, detailStats x21.
/// </summary>
public class PlayerStatTBL : Singleton<PlayerStatTBL>, ITable
{
    private Dictionary<int, PlayerStatData> dicData = new Dictionary<int, PlayerStatData>();

    public override string ToString()
    {
        return string.Format("PlayerStatTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "PlayerStat");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (false == reader.Open(path, file, false))
            return false;

        string[] line;
        while (reader.ReadLine(out line))
        {
            PlayerStatData data = new PlayerStatData();
            int i = 0;
            data.cardTID = int.Parse(line[i++]);
            // The count is fixed at 21, so a row needs 22 columns. A shorter row throws
            // IndexOutOfRangeException, and a longer one has its tail ignored.
            data.detailStats = new int[21];
            for (int k = 0; k < 21; k++)
                data.detailStats[k] = int.Parse(line[i++]);
            // A repeated cardTID throws ArgumentException, which also happens when Initialize runs
            // twice without Destroy.
            dicData.Add(data.cardTID, data);
        }

        reader.Close();
        return true;
    }

    public static PlayerStatData GetData(int cardTID)
    {
        PlayerStatData data = null;
        if (false == Singleton<PlayerStatTBL>.Inst.dicData.TryGetValue(cardTID, out data))
            Debug.LogErrorFormat("[TBL] {0} : cardTID({1}) is not exists!", Singleton<PlayerStatTBL>.Inst.ToString(), cardTID);
        // Null after the logged miss, so callers must test it before reading detailStats.
        return data;
    }
}
