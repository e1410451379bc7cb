/*
 * Loads the QuickMatchWeatherOption table into a single shared instance and answers lookups from
 * it by tID or by weatherTID. LoadData turns each row of three integers into a
 * QuickMatchWeatherOptionData object. It stores the same object in a dictionary keyed by tID and
 * in a list sorted by ascending align. Destroy clears both collections, and the static getters
 * read whatever the shared instance holds at the time of the call.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// One table row; LoadData fills its fields from the columns in the order declared here.
/// </summary>
public class QuickMatchWeatherOptionData
{
    public int tID;
    public int weatherTID;
    public int align;
}


public class QuickMatchWeatherOptionTBL : Singleton<QuickMatchWeatherOptionTBL>, ITable
{
    /// <summary>
    /// Dictionary.Add throws on a repeated tID, so a second load without Destroy, or a duplicated
    /// tID row, stops loading with an exception.
    /// </summary>
    private Dictionary<int, QuickMatchWeatherOptionData> dicData = null;
    private List<QuickMatchWeatherOptionData> listData = null;

    public QuickMatchWeatherOptionTBL()
    {
        dicData = new Dictionary<int, QuickMatchWeatherOptionData>();
        listData = new List<QuickMatchWeatherOptionData>();
    }

    public override string ToString()
    {
        return string.Format("QuickMatchWeatherOptionTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "QuickMatchWeatherOption");
    }

    public void Destroy()
    {
        dicData.Clear();
        listData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        // NOTE: 테이블을 읽는다.
        TableReader tr = new TableReader();
        // A failed open returns false and leaves both collections as they were.
        if (tr.Open(path, file, false) == false)
        {
            return false;
        }
        string[] split;
        while (tr.ReadLine(out split) == true)
        {
            QuickMatchWeatherOptionData data = new QuickMatchWeatherOptionData();

            int i = 0;
            data.tID = int.Parse(split[i++]);         // @Label{@colum="tID"}
data.weatherTID = int.Parse(split[i++]);         // @Label{@colum="weatherTID"}
data.align = int.Parse(split[i++]);         // @Label{@colum="align"}

            // add
            dicData.Add(data.tID, data);
            listData.Add(data);
        }
        // 정렬.
        listData.Sort(Sort);
        
        // NOTE: 테이블을 닫는다.
        tr.Close();
        
        return true;
    }
    
    /// <summary>
    /// Compares align only, ascending; rows with equal align return 0, and List.Sort may leave them
    /// in any order.
    /// </summary>
    private int Sort(QuickMatchWeatherOptionData ltd, QuickMatchWeatherOptionData rtd)
    {
        if (ltd.align < rtd.align) { return -1; }
        if (ltd.align > rtd.align) { return 1; }

        return 0;
    }

    public static QuickMatchWeatherOptionData GetData(int tID)
    {
        QuickMatchWeatherOptionData data = null;

        // A missing tID is logged as an error, and the default null from TryGetValue is returned.
        if (Singleton<QuickMatchWeatherOptionTBL>.Inst.dicData.TryGetValue(tID, out data) == false)
        {
            Debug.LogErrorFormat("[TBL] {0} : matchType({1}) is not exists!", Singleton<QuickMatchWeatherOptionTBL>.Inst.ToString(), tID);
        }

        return data;
    }

    public static QuickMatchWeatherOptionData GetDataByWeatherTID(int weatherTID)
    {
        // Linear scan over the list sorted by align; it returns the first match, or null if none
        // matches.
        for(int i = 0; i < Singleton<QuickMatchWeatherOptionTBL>.Inst.listData.Count; i++)
        {
            if(Singleton<QuickMatchWeatherOptionTBL>.Inst.listData[i].weatherTID == weatherTID)
            {
                return Singleton<QuickMatchWeatherOptionTBL>.Inst.listData[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the instance's own dictionary rather than a copy, so changes made by the caller
    /// affect later lookups.
    /// </summary>
    public static Dictionary<int, QuickMatchWeatherOptionData> GetData()
    {
        return Singleton<QuickMatchWeatherOptionTBL>.Inst.dicData;
    }

    public static List<QuickMatchWeatherOptionData> GetListData()
    {
        return Singleton<QuickMatchWeatherOptionTBL>.Inst.listData;
    }
}
