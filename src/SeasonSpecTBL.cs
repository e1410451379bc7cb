/*
 * Loads season setups from the SeasonSpec table, keeps them sorted by difficulty from highest
 * down, and looks them up by difficulty. Initialize also brings up LeagueScheduleTBL, but only
 * once this table has loaded, and Destroy tears both down, so the two tables share a lifetime.
 */
using System;
using System.Collections.Generic;

public class SeasonSpecTBL : Singleton<SeasonSpecTBL>, ITable
{
    private List<SeasonSpecData> lstData;

    public SeasonSpecTBL()
    {
        lstData = new List<SeasonSpecData>();
    }

    public override string ToString()
    {
        return string.Format("{0}({1})", typeof(SeasonSpecTBL), lstData.Count);
    }

    public bool Initialize()
    {
        if (LoadData("TBL", "SeasonSpec") == false)
            return false;

        return LeagueScheduleTBL.Inst.Initialize();
    }

    public void Destroy()
    {
        lstData.Clear();

        LeagueScheduleTBL.Inst.Destroy();
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();

        if (reader.Open(path, file) == false)
            return false;

        string[] values;

        while (reader.ReadLine(out values))
        {
            SeasonSpecData data = new SeasonSpecData();

            int index = 0;
            data.year = int.Parse(values[index++]);
            data.difficult = int.Parse(values[index++]);
            data.schedule = values[index++];

            // Every row is read for 30 team columns. A cell that int.Parse rejects as badly
            // formatted is skipped, and index has already moved past it. Only positive IDs are
            // kept, so 0 leaves the slot out.
            for (int i = 0; i < (int)SeasonSpecData.Value.MaxTeam; i++)
            {
                try
                {
                    int teamIndex = int.Parse(values[index++]);
                    if (0 < teamIndex)
                    {
                        data.teams.Add(teamIndex);
                    }
                }
                catch (FormatException) { }
            }

            lstData.Add(data);
        }

        // Rows are sorted by descending difficulty before any lookup, so TryGetData scans them in
        // that order.
        SortData();

        reader.Close();
        return true;
    }

    void SortData()
    {
        lstData.Sort(SeasonSpecData.Compare);
    }

    /// <summary>
    /// A linear scan that returns the first row whose difficulty matches; when a difficulty
    /// repeats, the row sorted first wins.
    /// </summary>
    bool TryGetData(int difficult, out SeasonSpecData data)
    {
        for (int i = 0; i < lstData.Count; i++)
        {
            if (lstData[i].difficult == difficult)
            {
                data = lstData[i];
                return true;
            }
        }

        data = null;
        return false;
    }

    public static List<SeasonSpecData> GetDataList()
    {
        return Inst.lstData;
    }

    public static SeasonSpecData GetData(int difficult)
    {
        SeasonSpecData data = null;

        if (Inst.TryGetData(difficult, out data) == false)
        {
            Debug.LogErrorFormat("[TBL] {0} : League({1}) is not exists!", Inst, difficult);
        }

        return data;
    }
}
