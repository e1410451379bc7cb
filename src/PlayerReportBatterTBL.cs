/*
 * Loads each card's batter report into a dictionary by cardTID. GetData looks a report up, and
 * when the card has no row it logs and returns null.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerReportBatterData
{
    public int cardTID;
    public int[] courseAVG;
    public int[] hitWeight;
}

/// <summary>
/// Batter report of each card: average per course zone (hundredths) and hit weight per pitch (hundredths).
/// Loaded from TBL/PlayerReportBatter, one row each: cardTID, courseAVG x14, hitWeight x8.
/// </summary>
public class PlayerReportBatterTBL : Singleton<PlayerReportBatterTBL>, ITable
{
    private Dictionary<int, PlayerReportBatterData> dicData = new Dictionary<int, PlayerReportBatterData>();

    public override string ToString()
    {
        return string.Format("PlayerReportBatterTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "PlayerReportBatter");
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
            PlayerReportBatterData data = new PlayerReportBatterData();
            int i = 0;
            data.cardTID = int.Parse(line[i++]);
            // Fourteen course values fill columns 1 to 14, then eight hit weights fill columns 15
            // to 22. A row therefore needs 23 columns, and the two loops must stay in this order.
            data.courseAVG = new int[14];
            for (int k = 0; k < 14; k++)
                data.courseAVG[k] = int.Parse(line[i++]);
            data.hitWeight = new int[8];
            for (int k = 0; k < 8; k++)
                data.hitWeight[k] = int.Parse(line[i++]);
            // A cardTID seen twice throws ArgumentException out of LoadData, and the rows read
            // before it stay loaded.
            dicData.Add(data.cardTID, data);
        }

        reader.Close();
        return true;
    }

    public static PlayerReportBatterData GetData(int cardTID)
    {
        PlayerReportBatterData data = null;
        if (false == Singleton<PlayerReportBatterTBL>.Inst.dicData.TryGetValue(cardTID, out data))
            Debug.LogErrorFormat("[TBL] {0} : cardTID({1}) is not exists!", Singleton<PlayerReportBatterTBL>.Inst.ToString(), cardTID);
        // Callers get null, not an exception, for a card with no report.
        return data;
    }
}
