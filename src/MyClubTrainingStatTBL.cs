/*
 * Loads training stat rows into a list and maps a detail stat to its row and to its description
 * string ID. Each row has six columns, and the first and third are cast to PlayerStat and
 * PlayerDetailStat. GetString calls GetData, so both use the same first-match rule.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyClubTrainingStatTBL : Singleton<MyClubTrainingStatTBL>, ITable
{
    List<MyClubTrainingStatData> lst;

    public MyClubTrainingStatTBL()
    {
        lst = new List<MyClubTrainingStatData>();
    }

    public bool Initialize()
    {
        return LoadData("TBL", "MyClubTrainingStat");
    }

    public void Destroy()
    {
        lst.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (reader.Open(path, file) == false)
        {
            return false;
        }

        string[] values;
        while (reader.ReadLine(out values))
        {
            MyClubTrainingStatData data = new MyClubTrainingStatData();
            int i = 0;

            data.playerStat = (PlayerStat)int.Parse(values[i++]);
            data.playerStatNameID = int.Parse(values[i++]);
            data.detailStat = (PlayerDetailStat)int.Parse(values[i++]);
            data.detailStatNameID = int.Parse(values[i++]);
            // The description is kept as a raw string next to its string ID.
            data.detailStatDesc = values[i++];
            data.detailStatDescID = int.Parse(values[i++]);

            lst.Add(data);
        }

        reader.Close();

        return true;
    }

    /// <summary>
    /// Returns the first row whose detail stat matches, or null.
    /// </summary>
    static public MyClubTrainingStatData GetData(PlayerDetailStat detailStat)
    {
        for (int i = 0; i < Inst.lst.Count; ++i)
        {
            if (Inst.lst[i].detailStat == detailStat)
                return Inst.lst[i];
        }
        return null;
    }

    /// <summary>
    /// Returns the description string ID, not the text; 0 means no row has this detail stat.
    /// </summary>
    static public int GetString(PlayerDetailStat detailStat)
    {
        MyClubTrainingStatData data = GetData(detailStat);
        if (data != null)
            return data.detailStatDescID;
        return 0;
    }

}
