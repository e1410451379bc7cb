/*
 * Loads per-card settings from the QuickMatchPlayerinfo table into a dictionary keyed by card ID,
 * each holding a condition ID and three attribute IDs. GetData returns the entry, or null after
 * logging. GetConditionTID builds on GetData to give a plain int.
 */
using System.Collections.Generic;

public class QuickMatchPlayerinfoData
{
    public int cardTID;
    public int conditionTID;
    public int[] attributeTIDs;

    public QuickMatchPlayerinfoData()
    {
        // The length of this array fixes how many attribute columns LoadData reads for each row.
        attributeTIDs = new int[3];
    }
}

public class QuickMatchPlayerinfoTBL : Singleton<QuickMatchPlayerinfoTBL>, ITable
{
    private Dictionary<int, QuickMatchPlayerinfoData> dicData;

    public QuickMatchPlayerinfoTBL()
    {
        dicData = new Dictionary<int, QuickMatchPlayerinfoData>();
    }

    public override string ToString()
    {
        return string.Format("QuickMatchPlayerinfoTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "QuickMatchPlayerinfo");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();

        if (reader.Open(path, file) == false)
            return false;

        string[] values;

        while (reader.ReadLine(out values))
        {
            QuickMatchPlayerinfoData data = new QuickMatchPlayerinfoData();

            int index = 0;
            data.cardTID = int.Parse(values[index++]);
            data.conditionTID = int.Parse(values[index++]);

            // Reads zero-based columns 2 to 4 into the attribute slots, so each row needs at least
            // five cells.
            for(int i = 0; i < data.attributeTIDs.Length; ++i)
            {
                data.attributeTIDs[i] = int.Parse(values[index++]);
            }

            dicData.Add(data.cardTID, data);
        }

        reader.Close();

        return true;
    }

    public static QuickMatchPlayerinfoData GetData(int cardTID)
    {
        QuickMatchPlayerinfoData data = null;

        if (Inst.dicData.TryGetValue(cardTID, out data) == false)
        {
            Debug.LogErrorFormat("[TBL] {0} : id({1}) is not exists!", Inst, cardTID);
        }

        return data;
    }

    /// <summary>
    /// Falls back to 0 when the card is missing; GetData still logs the miss.
    /// </summary>
    public static int GetConditionTID(int cardTID)
    {
        var data = GetData(cardTID);
        if (data != null)
            return data.conditionTID;

        return 0;
    }
}
