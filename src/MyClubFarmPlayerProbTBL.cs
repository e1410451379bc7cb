/*
 * Reads TBL/MyClubFarmPlayerProb row by row until the reader has no more lines, keying each row by
 * its TID. There is no lookup method, so the rows are only held here and counted by ToString.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Farm player odds of each slot; nothing reads them yet.
/// Loaded from TBL/MyClubFarmPlayerProb, one row each: TID, slotNo, cardGroupTID, cardKindTID, probValue.
/// </summary>
public class MyClubFarmPlayerProbTBL : Singleton<MyClubFarmPlayerProbTBL>, ITable
{
    private Dictionary<int, MyClubFarmPlayerProbData> dicData = new Dictionary<int, MyClubFarmPlayerProbData>();

    public override string ToString()
    {
        return string.Format("MyClubFarmPlayerProbTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "MyClubFarmPlayerProb");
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
            MyClubFarmPlayerProbData data = new MyClubFarmPlayerProbData();
            // i moves one column forward after each field, so a row with fewer than five columns
            // throws an index error.
            int i = 0;
            data.TID = int.Parse(line[i++]);
            data.slotNo = int.Parse(line[i++]);
            data.cardGroupTID = int.Parse(line[i++]);
            data.cardKindTID = int.Parse(line[i++]);
            data.probValue = int.Parse(line[i++]);
            // A repeated TID makes Add throw, which ends the load.
            dicData.Add(data.TID, data);
        }

        reader.Close();
        return true;
    }
}
