/*
 * Loads time-of-day rows from TBL/TimeSetting into a dictionary by TID and an ordered list,
 * totaling their prob values for weighted random selection. It follows the same pattern as the
 * weather table. Lookups by TID return null when the TID is missing. GetRadomData rolls below
 * probMax and walks the list in file order. The singleton must be initialized before any getter
 * sees data.
 */
using UnityEngine;
using System.Collections.Generic;

public class TimeSettingTBL : Singleton<TimeSettingTBL>, ITable
{
    private Dictionary<int, TimeSettingData> dicData;
    private List<TimeSettingData> listData;

    /// <summary>
    /// Total of all row probs, reset at the start of each load.
    /// </summary>
    private int probMax;
    //----------------------------------------------------------------------------------
    // ITable
    //----------------------------------------------------------------------------------
    #region ITable
    public TimeSettingTBL()
    {
        dicData = new Dictionary<int, TimeSettingData>();
        listData = new List<TimeSettingData>();
    }
    //----------------------------------------------------------------------------------
    public override string ToString()
    {
        return string.Format("TimeSettingTBL({0})", dicData.Count);
    }
    //----------------------------------------------------------------------------------
    public bool Initialize()
    {
        return LoadData("TBL", "TimeSetting");
    }
    //----------------------------------------------------------------------------------
    public void Destroy()
    {
        dicData.Clear();
        listData.Clear();
    }
    #endregion

    //----------------------------------------------------------------------------------
    // etc
    //----------------------------------------------------------------------------------
    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file))
        {
            return false;
        }
        // dicData isn't cleared here, so reloading without Destroy hits a repeated TID on the
        // first row and Dictionary.Add throws.
        probMax = 0;
        string[] columns;
        while (reader.ReadLine(out columns))
        {
            //첫번째가 id
            TimeSettingData data = new TimeSettingData();
            int col = 0;
            // Columns are TID, prob, active flag and name TID; timeType is derived from the TID.
            data.TID = int.Parse(columns[col++]);
            data.timeType = ConvertTimeType(data.TID);
            data.prob = int.Parse(columns[col++]);
            data.timeActive = int.Parse(columns[col++]) == 1;
            data.nameTID = int.Parse(columns[col++]);

            // 추가
            dicData.Add(data.TID, data);
            listData.Add(data);
            probMax += data.prob;
        }
        reader.Close();
        return true;
    }
    //----------------------------------------------------------------------------------
    private TimeType ConvertTimeType(int type)
    {
        // TIDs equal to Day, Sunset or Night keep that type; all others become TimeType.Max.
        switch ((TimeType)type)
        {
            case TimeType.Day:          return TimeType.Day;
            case TimeType.Sunset:       return TimeType.Sunset;
            case TimeType.Night:        return TimeType.Night;
        }
        return TimeType.Max;
    }


    //----------------------------------------------------------------------------------
    // get
    //----------------------------------------------------------------------------------
    //정보가져오기 key  ==TID
    public static TimeSettingData GetData(int TID)
    {
        TimeSettingData info = null;
        if (!Inst.dicData.TryGetValue(TID, out info))
        {
            Debug.LogErrorFormat("[TBL] {0} : TimeSetting({1}) is not exists!", Inst, TID);
        }
        return info;
    }

    public static TimeSettingData GetRadomData()
    {
        // Example with probs 60, 25 and 15 (probMax 100): a roll of 90 leaves 30 after the first
        // row and 5 after the second, so the third row is chosen.
        int prob = Random.Range(0, Inst.probMax);
        for (int idx = 0; idx < Inst.listData.Count; ++idx)
        {
            if (prob < Inst.listData[idx].prob)
            {
                return Inst.listData[idx];
            }
            prob -= Inst.listData[idx].prob;
        }

        // Only reached when no row took the roll, as with an empty list.
        return null;
    }

    //----------------------------------------------------------------------------------
    public static Dictionary<int, TimeSettingData> GetDicData()
    {
        // Callers get the live dictionary and list.
        return Inst.dicData;
    }
    public static List<TimeSettingData> GetListData()
    {
        return Inst.listData;
    }
}
