/*
 * Reads the stadium table into a dictionary keyed by TID, parsing each row into a StadiumData with
 * its info and display parts. The rows are served through static lookups on the shared instance,
 * so Initialize must run before any of them, and Destroy empties the dictionary. GetData logs and
 * returns null for an unknown TID. GetFirstUsedData and GetUsableStadiumTIDs walk the rows for
 * those marked in use, and GetDicData hands out the dictionary itself.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The path of a stadium's display image.
/// </summary>
public class StadiumDisplayData
{
    public string displayPath;
}

public class StadiumData
{
    public int TID;
    public int nameStringTID;
    public bool isUsed;
    public string resource;
    public string icon;
    /// <summary>
    /// Both parts are created with each StadiumData, so the loader fills their fields directly
    /// without null checks.
    /// </summary>
    public StadiumInfoData info = new StadiumInfoData();
    public StadiumDisplayData display = new StadiumDisplayData();
}

/// <summary>
/// Stadiums, in file order. Loaded from TBL/Stadium, one row each: TID, nameStringTID, isUsed
/// (1 or 0), resource, icon, displayPath, then the info: szInitial, name, regionName, seatCount,
/// penceL, penceC, penceR, length, home (team group), isDome (1 or 0).
/// </summary>
public class StadiumTBL : Singleton<StadiumTBL>, ITable
{
    /// <summary>
    /// Keyed by TID; a repeated TID in the file makes Add throw, which ends the load.
    /// </summary>
    private Dictionary<int, StadiumData> dicData = new Dictionary<int, StadiumData>();

    public override string ToString()
    {
        return string.Format("StadiumTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "Stadium");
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
            StadiumData data = new StadiumData();
            // Columns are taken in fixed order through i, sixteen in all, so a shorter row throws
            // an index error and extra columns are ignored.
            int i = 0;
            data.TID = int.Parse(line[i++]);
            data.nameStringTID = int.Parse(line[i++]);
            // Only the value 1 reads as true; 0, 2 or any other number reads as false, and a
            // non-number throws.
            data.isUsed = 1 == int.Parse(line[i++]);
            data.resource = line[i++];
            data.icon = line[i++];
            data.display.displayPath = line[i++];
            data.info.szInitial = line[i++];
            data.info.name = line[i++];
            data.info.regionName = line[i++];
            data.info.seatCount = int.Parse(line[i++]);
            // The invariant culture makes a value such as "330.5" parse the same on every device,
            // whatever its locale's decimal separator.
            data.info.penceL = float.Parse(line[i++], System.Globalization.CultureInfo.InvariantCulture);
            data.info.penceC = float.Parse(line[i++], System.Globalization.CultureInfo.InvariantCulture);
            data.info.penceR = float.Parse(line[i++], System.Globalization.CultureInfo.InvariantCulture);
            data.info.length = float.Parse(line[i++], System.Globalization.CultureInfo.InvariantCulture);
            data.info.home = int.Parse(line[i++]);
            data.info.isDome = 1 == int.Parse(line[i++]);
            dicData.Add(data.TID, data);
        }

        reader.Close();
        return true;
    }

    public static StadiumData GetData(int TID)
    {
        StadiumData data = null;
        // On a miss, data stays null, so callers get null after the log and must check for it.
        if (false == Singleton<StadiumTBL>.Inst.dicData.TryGetValue(TID, out data))
            Debug.LogErrorFormat("[TBL] {0} : TID({1}) is not exists!", Singleton<StadiumTBL>.Inst.ToString(), TID);
        return data;
    }

    /// <summary>
    /// The first stadium in use, in file order, or null.
    /// </summary>
    public static StadiumData GetFirstUsedData()
    {
        foreach (StadiumData data in Singleton<StadiumTBL>.Inst.dicData.Values)
        {
            if (data.isUsed)
                return data;
        }
        return null;
    }

    /// <summary>
    /// The live dictionary is returned, so a caller's change alters the table for every later
    /// lookup.
    /// </summary>
    public static Dictionary<int, StadiumData> GetDicData()
    {
        return Singleton<StadiumTBL>.Inst.dicData;
    }

    public static List<int> GetUsableStadiumTIDs()
    {
        // A new list each call; it is empty before loading or when no stadium is marked in use.
        List<int> list = new List<int>();
        foreach (StadiumData data in Singleton<StadiumTBL>.Inst.dicData.Values)
        {
            if (data.isUsed)
                list.Add(data.TID);
        }
        return list;
    }
}
