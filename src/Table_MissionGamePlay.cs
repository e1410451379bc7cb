using System.Collections.Generic;
using UnityEngine;

public class MissionGamePlayData
{
    public int tID;
    public int modeType;
    public int inning;
    public int group;
    public int difficulty;
    public int desc;
    public Match.InGameMission.TermType type;
    public int count;
    public int givePercent;
    public int rewardTID;
}

/// <summary>
/// Loads in-game mission rows from TBL/MissionGamePlay, storing each row both in a dictionary by
/// tID and in a list in table order. GetData looks rows up by tID, GetListByInning filters the
/// list, and the other accessors hand out the live collections. Initialize must run first, and
/// Destroy clears both collections.
/// </summary>
public class MissionGamePlayTBL : Singleton<MissionGamePlayTBL>, ITable
{
    Dictionary<int, MissionGamePlayData> dicData;
    List<MissionGamePlayData> lst;

    public MissionGamePlayTBL()
    {
        this.dicData = new Dictionary<int, MissionGamePlayData>();
        this.lst = new List<MissionGamePlayData>();
    }

    public override string ToString()
    {
        return string.Format("MissionGamePlayTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        if (!LoadData("TBL", "MissionGamePlay"))
            return false;

        return true;
    }

    public void Destroy()
    {
        dicData.Clear();
        lst.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file, false))
            return false;

        string[] strArray;
        while (reader.ReadLine(out strArray))
        {
            MissionGamePlayData data = new MissionGamePlayData();

            int index = 0;
            data.tID = int.Parse(strArray[index++]);
            data.modeType = int.Parse(strArray[index++]);
            data.inning = int.Parse(strArray[index++]);
            data.group = int.Parse(strArray[index++]);
            data.difficulty = int.Parse(strArray[index++]);
            data.desc = int.Parse(strArray[index++]);
            // The integer is cast straight to the enum, so a value with no named member still
            // loads as that number.
            data.type = (Match.InGameMission.TermType)int.Parse(strArray[index++]);
            data.count = int.Parse(strArray[index++]);
            data.givePercent = int.Parse(strArray[index++]);
            data.rewardTID = int.Parse(strArray[index++]);

            // A repeated tID throws before the list append, so both collections hold the same rows
            // up to the failing one.
            dicData.Add(data.tID, data);
            lst.Add(data);
        }

        reader.Close();
        return true;
    }

    /// <summary>
    /// Returns null and logs an error on a miss.
    /// </summary>
    static public MissionGamePlayData GetData(int TID)
    {
        MissionGamePlayData data = null;
        if (!Inst.dicData.TryGetValue(TID, out data))
        {
            Debug.LogErrorFormat("[TBL] {0} : id({1}) is not exists!", Inst, TID);
        }
        return data;
    }

    /// <summary>
    /// Returns the live dictionary, so edits made by callers change the table.
    /// </summary>
    static public Dictionary<int, MissionGamePlayData> GetDicData()
    {
        return Inst.dicData;
    }

    static public List<MissionGamePlayData> GetListData()
    {
        return Inst.lst;
    }

    /// <summary>
    /// Builds a new list on each call. For example, inning 3 returns every row whose inning is 3,
    /// in table order, or an empty list if there are none.
    /// </summary>
    static public List<MissionGamePlayData> GetListByInning(int inning)
    {
        List<MissionGamePlayData> lstData = new List<MissionGamePlayData>();
        for (int n = 0; n < Inst.lst.Count; ++n)
        {
            if (Inst.lst[n].inning == inning)
            {
                lstData.Add(Inst.lst[n]);
            }
        }

        return lstData;
    }
}
