/*
 * Reads equipment rows from TBL/EquipList into a dictionary keyed by TID. Each row becomes an
 * array of stat bonuses, served through GetData, which logs an error and returns null for an
 * unknown TID. A repeated TID makes Dictionary.Add throw.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One piece of player equipment and the stats it adds.
/// </summary>
public class PlayerEquipData
{
    public int TID;
    public AddStatData[] addStat;
}

/// <summary>
/// Player equipment. Loaded from TBL/EquipList, one row each: TID, then statType and statValue pairs.
/// </summary>
public class EquipListTBL : Singleton<EquipListTBL>, ITable
{
    private Dictionary<int, PlayerEquipData> dicData = new Dictionary<int, PlayerEquipData>();

    public bool Initialize()
    {
        TableReader reader = new TableReader();
        if (false == reader.Open("TBL", "EquipList", false))
            return false;

        string[] line;
        while (reader.ReadLine(out line))
        {
            PlayerEquipData data = new PlayerEquipData();
            data.TID = int.Parse(line[0]);
            // Fields after the TID are taken in pairs. A row 5,3,10,7 has four fields, so (4-1)/2
            // gives one pair, (3,10), and the unpaired 7 is dropped.
            data.addStat = new AddStatData[(line.Length - 1) / 2];
            for (int i = 0; i < data.addStat.Length; i++)
                data.addStat[i] = new AddStatData((PlayerDetailStat)int.Parse(line[1 + i * 2]), int.Parse(line[2 + i * 2]));
            dicData.Add(data.TID, data);
        }

        reader.Close();
        return true;
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    public static PlayerEquipData GetData(int TID)
    {
        PlayerEquipData data = null;
        if (false == Singleton<EquipListTBL>.Inst.dicData.TryGetValue(TID, out data))
            Debug.LogErrorFormat("[TBL] EquipListTBL : TID({0}) is not exists!", TID);
        return data;
    }
}
