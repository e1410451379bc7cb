/*
 * Loads each card's 13 position grades into a dictionary by TID and serves them through GetData,
 * which logs and returns null for an unknown TID.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Position grades of each card, one per PlayerPosition.
/// Loaded from TBL/PlayerPosition, one row each: TID, position x13.
/// </summary>
public class PlayerPositionTBL : Singleton<PlayerPositionTBL>, ITable
{
    private Dictionary<int, PlayerPositionData> dicData = new Dictionary<int, PlayerPositionData>();

    public override string ToString()
    {
        return string.Format("PlayerPositionTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "PlayerPosition");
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
            PlayerPositionData data = new PlayerPositionData();
            int i = 0;
            data.TID = int.Parse(line[i++]);
            // The count is fixed at 13, so a row needs 14 columns: the TID in column 0 and the
            // grades in columns 1 to 13.
            data.position = new int[13];
            for (int k = 0; k < 13; k++)
                data.position[k] = int.Parse(line[i++]);
            // A repeated TID throws ArgumentException and stops the load.
            dicData.Add(data.TID, data);
        }

        reader.Close();
        return true;
    }

    public static PlayerPositionData GetData(int TID)
    {
        PlayerPositionData data = null;
        if (false == Singleton<PlayerPositionTBL>.Inst.dicData.TryGetValue(TID, out data))
            Debug.LogErrorFormat("[TBL] {0} : TID({1}) is not exists!", Singleton<PlayerPositionTBL>.Inst.ToString(), TID);
        // Null on a miss, so callers must check it before indexing position.
        return data;
    }
}
