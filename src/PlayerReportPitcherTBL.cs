/*
 * Loads each card's pitcher report into a dictionary by cardTID and returns it through GetData,
 * which logs and gives null for a missing card.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerReportPitcherData
{
    public int cardTID;
    public float[] courseWeight;
    public int[] pitchWeight;
}

/// <summary>
/// Pitcher report of each card: weight per course zone and per pitch.
/// Loaded from TBL/PlayerReportPitcher, one row each: cardTID, courseWeight x14, pitchWeight x8.
/// </summary>
public class PlayerReportPitcherTBL : Singleton<PlayerReportPitcherTBL>, ITable
{
    private Dictionary<int, PlayerReportPitcherData> dicData = new Dictionary<int, PlayerReportPitcherData>();

    public override string ToString()
    {
        return string.Format("PlayerReportPitcherTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "PlayerReportPitcher");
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
            PlayerReportPitcherData data = new PlayerReportPitcherData();
            int i = 0;
            data.cardTID = int.Parse(line[i++]);
            // Columns 1 to 14 are course weights and columns 15 to 22 are pitch weights, 23
            // columns per row.
            data.courseWeight = new float[14];
            for (int k = 0; k < 14; k++)
                data.courseWeight[k] = float.Parse(line[i++], System.Globalization.CultureInfo.InvariantCulture);
            data.pitchWeight = new int[8];
            for (int k = 0; k < 8; k++)
                data.pitchWeight[k] = int.Parse(line[i++]);
            // A duplicate cardTID throws ArgumentException here and ends the load.
            dicData.Add(data.cardTID, data);
        }

        reader.Close();
        return true;
    }

    public static PlayerReportPitcherData GetData(int cardTID)
    {
        PlayerReportPitcherData data = null;
        if (false == Singleton<PlayerReportPitcherTBL>.Inst.dicData.TryGetValue(cardTID, out data))
            Debug.LogErrorFormat("[TBL] {0} : cardTID({1}) is not exists!", Singleton<PlayerReportPitcherTBL>.Inst.ToString(), cardTID);
        // Null when the card has no row.
        return data;
    }
}
