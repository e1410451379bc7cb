/*
 * Reads the PatchList table into a dictionary keyed by TID; each row maps a TID to name and
 * description string TIDs plus an icon resource. Initialize must run before GetData or GetDicData
 * can return anything, and Destroy empties the dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

public class PatchListData
{
    public int TID = 0;
    public int nameTID = 0;
    public int descTID = 0;
    public string resIcon = null;
}

public class PatchListTBL : Singleton<PatchListTBL>, ITable
{
    private Dictionary<int, PatchListData> dicData = null;

    public PatchListTBL()
    {
        this.dicData = new Dictionary<int, PatchListData>();
    }

    public bool Initialize()
    {
        return LoadData("TBL", "PatchList");
    }

    public void Destroy()
    {
        this.dicData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (reader.Open(path, file) == false) return false;

        string[] line;
        while (reader.ReadLine(out line))
        {
            PatchListData data = new PatchListData();
            int i = 0;
            // Four columns in order: TID, name TID, description TID, icon.
            data.TID = int.Parse(line[i++]);
            data.nameTID = int.Parse(line[i++]);
            data.descTID = int.Parse(line[i++]);
            data.resIcon = line[i++];

            // A repeated TID throws from Dictionary.Add and stops the load.
            this.dicData.Add(data.TID, data);
        }

        reader.Close();
        return true;
    }

    public static PatchListData GetData(int TID)
    {
        PatchListData data = null;
        // A missing TID is logged and null is returned.
        if (!PatchListTBL.Inst.dicData.TryGetValue(TID, out data))
        {
            Debug.LogErrorFormat("[TBL] {0} : TID({1}) is not exists!", PatchListTBL.Inst.ToString(), TID);
        }
        return data;
    }

    public static Dictionary<int, PatchListData> GetDicData()
    {
        // Returns the dictionary itself rather than a copy.
        return PatchListTBL.Inst.dicData;
    }
}
