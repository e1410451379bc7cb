/*
 * Maps each card id to its season condition id and three attribute ids, loaded once by Initialize
 * from the SeasonPlayerinfo table and read through GetData or GetConditionTID.
 */
using System.Collections.Generic;
using UnityEngine;

public class SeasonPlayerinfoData
{
    public int cardTID;
    public int conditionTID;
    public int[] attributeTIDs;

    public SeasonPlayerinfoData()
    {
        // The constructor sizes the attribute array, and LoadData fills it from the three columns
        // after the condition.
        attributeTIDs = new int[3];
    }
}


public class SeasonPlayerinfoTBL : Singleton<SeasonPlayerinfoTBL>, ITable
{
    Dictionary<int, SeasonPlayerinfoData> dicData;

    public SeasonPlayerinfoTBL()
    {
        dicData = new Dictionary<int, SeasonPlayerinfoData>();
    }

    public string ToString()
    {
        return string.Format("SeasonPlayerinfoTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "SeasonPlayerinfo");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader tb = new TableReader();
        if (tb.Open(path, file) == false)
        {
            return false;
        }

        string[] token;
        while (tb.ReadLine(out token) == true)
        {
            SeasonPlayerinfoData data = new SeasonPlayerinfoData();
            int tkn = 0;

            // Columns run card id, condition id, then the three attributes.
            data.cardTID = int.Parse(token[tkn++]);
            data.conditionTID = int.Parse(token[tkn++]);
            for (int i0 = 0; i0 < data.attributeTIDs.Length; ++i0)
            {
                data.attributeTIDs[i0] = int.Parse(token[tkn++]);
            }

            // Card ids must be unique; a repeat makes Dictionary.Add throw.
            dicData.Add(data.cardTID, data);
        }

        tb.Close();
        return true;
    }

    /// <summary>
    /// Logs and returns null for an unknown card.
    /// </summary>
    public static SeasonPlayerinfoData GetData(int cardTID)
    {
        SeasonPlayerinfoData data = null;
        if (Singleton<SeasonPlayerinfoTBL>.Inst.dicData.TryGetValue(cardTID, out data) == false)
        {
            Debug.LogErrorFormat("[TBL] {0} : id({1}) is not exists!", Singleton<SeasonPlayerinfoTBL>.Inst.ToString(), cardTID);
        }
        return data;
    }

    /// <summary>
    /// Returns 0 when the card is missing, after GetData has logged it, so a stored condition of 0
    /// looks the same as no row.
    /// </summary>
    public static int GetConditionTID(int cardTID)
    {
        SeasonPlayerinfoData data = GetData(cardTID);
        if (data != null)
        {
            return data.conditionTID;
        }
        
        return 0;
    }
}
