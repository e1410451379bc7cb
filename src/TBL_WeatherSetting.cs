/*
 * Loads weather rows from TBL/WeatherSetting into a dictionary by TID and a list in file order,
 * adding each row's prob into probMax as it goes. GetRadomData uses that total for a weighted
 * random pick over the list, so both containers and probMax must come from the same load. The
 * singleton is built on first access to Inst, and Initialize has to run before the getters see any
 * rows.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeatherSettingData
{
    public int TID;               // weather list 의 주키 , DBTBL.WeatherSetting

    public WeatherType weatherType;
    public int nameTID;
    public int prob;
    public int temp_Min;
    public int temp_Max;
    public bool weatherActive;
    public string weatherIcon;
}

public class WeatherSettingTBL : Singleton<WeatherSettingTBL>, ITable
{
    private Dictionary<int, WeatherSettingData> dicData;
    /// <summary>
    /// Keeps file order, which decides which row a random roll lands on.
    /// </summary>
    private List<WeatherSettingData> listData;

    /// <summary>
    /// Sum of every loaded prob; it is the exclusive upper bound of the random roll.
    /// </summary>
    private int probMax = 0;

    //----------------------------------------------------------------------------------
    // ITable
    //----------------------------------------------------------------------------------
    #region ITable
    public WeatherSettingTBL()
    {
        dicData = new Dictionary<int, WeatherSettingData>();
        listData = new List<WeatherSettingData>();
    }
    //----------------------------------------------------------------------------------
    public override string ToString()
    {
        return string.Format("WeatherSettingTBL({0})", dicData.Count);
    }
    //----------------------------------------------------------------------------------
    public bool Initialize()
    {
        return LoadData("TBL", "WeatherSetting");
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
        // Only the total is reset here. Rows already in dicData and listData stay, so a second
        // load without Destroy throws on the first repeated TID.
        probMax = 0;

        string[] columns;
        while (reader.ReadLine(out columns))
        {
            //첫번째가 id
            WeatherSettingData data = new WeatherSettingData();
            int col = 0;
            // Columns are TID, prob, min temp, max temp, active flag, icon and name TID; the type
            // comes from the TID, not from a column.
            data.TID = int.Parse(columns[col++]);
            data.weatherType = ConvertWeatherType(data.TID);
            data.prob = int.Parse(columns[col++]);
            data.temp_Min = int.Parse(columns[col++]);
            data.temp_Max = int.Parse(columns[col++]);
            data.weatherActive = int.Parse(columns[col++]) == 1;
            data.weatherIcon = columns[col++];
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
    private WeatherType ConvertWeatherType(int type)
    {
        // TIDs matching Sunny, Clouding or Drizzle map to that type; any other value gives
        // WeatherType.Max.
        switch ((WeatherType)type)
        {
            case WeatherType.Sunny:         return WeatherType.Sunny;
            case WeatherType.Clouding:      return WeatherType.Clouding;
            case WeatherType.Drizzle:       return WeatherType.Drizzle;
        }
        return WeatherType.Max;
    }

    //----------------------------------------------------------------------------------
    // get
    //----------------------------------------------------------------------------------
    public static WeatherSettingData GetData(int TID)
    {
        WeatherSettingData info = null;
        if (!Inst.dicData.TryGetValue(TID, out info))
        {
            Debug.LogErrorFormat("[TBL] {0} : WeatherSetting({1}) is not exists!", Inst, TID);
        }
        return info;
    }

    public static WeatherSettingData GetRadomData()
    {
        // Weighted pick: the loop walks the list, subtracting each prob, until the roll falls
        // inside a row's share. With probs 50, 30 and 20, a roll of 65 passes the first row (65 -
        // 50 = 15) and lands on the second because 15 < 30.
        int prob = Random.Range(0, Inst.probMax);
        for (int idx = 0; idx < Inst.listData.Count; ++idx)
        {
            if (prob < Inst.listData[idx].prob)
            {
                return Inst.listData[idx];
            }
            prob -= Inst.listData[idx].prob;
        }

        // Reached when listData is empty, as before Initialize.
        return null;
    }
    //----------------------------------------------------------------------------------
    public static Dictionary<int, WeatherSettingData> GetDicData()
    {
        // Returns the live containers, not copies.
        return Inst.dicData;
    }
    public static List<WeatherSettingData> GetListData()
    {
        return Inst.listData;
    }
}
