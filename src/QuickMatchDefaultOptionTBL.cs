/*
 * Reads the QuickMatchDefaultOption table into a dictionary keyed by match mode, with one row per
 * mode. Each row gives an option authority value and the default play-type, weather and time
 * option IDs. Initialize loads the rows in file order. GetData looks up a mode and returns null
 * after logging when it is missing.
 */
using System.Collections.Generic;

public class QuickMatchDefaultOptionData
{
    public QuickMatchMode matchType;
    public int optionAuthority;
    public int playTypeOptionTID;
    public int weatherOptionTID;
    public int timeOptionTID;
}

public class QuickMatchDefaultOptionTBL : Singleton<QuickMatchDefaultOptionTBL>, ITable
{
    private Dictionary<QuickMatchMode, QuickMatchDefaultOptionData> dicData;

    public QuickMatchDefaultOptionTBL()
    {
        dicData = new Dictionary<QuickMatchMode, QuickMatchDefaultOptionData>();
    }

    public override string ToString()
    {
        return string.Format("{0}({1})", typeof(QuickMatchDefaultOptionTBL), dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "QuickMatchDefaultOption");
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
            QuickMatchDefaultOptionData data = new QuickMatchDefaultOptionData();

            int index = 0;
            // Columns are read in a fixed order: mode code, authority, then the three option IDs.
            // int.Parse throws on a non-numeric cell.
            data.matchType = ConvertMatchType(int.Parse(values[index++]));
            data.optionAuthority = int.Parse(values[index++]);
            data.playTypeOptionTID = int.Parse(values[index++]);
            data.weatherOptionTID = int.Parse(values[index++]);
            data.timeOptionTID = int.Parse(values[index++]);

            // A second row with the same mode makes Dictionary.Add throw. This includes two
            // unknown codes, because both map to Max.
            dicData.Add(data.matchType, data);
        }

        reader.Close();
        return true;
    }

    public static QuickMatchDefaultOptionData GetData(QuickMatchMode matchType)
    {
        QuickMatchDefaultOptionData data = null;

        if (Inst.dicData.TryGetValue(matchType, out data) == false)
        {
            Debug.LogErrorFormat("[TBL] {0} : matchType({1}) is not exists!", Inst, matchType);
        }

        return data;
    }

    /// <summary>
    /// Mode codes here start at 0: 0 is VS_AI, 1 is VS_Random, 2 is VS_Friend, and anything else
    /// becomes Max.
    /// </summary>
    static QuickMatchMode ConvertMatchType(int matchType)
    {
        switch(matchType)
        {
            case 0:
                return QuickMatchMode.VS_AI;
            case 1:
                return QuickMatchMode.VS_Random;
            case 2:
                return QuickMatchMode.VS_Friend;
            default:
                return QuickMatchMode.Max;
        }
    }
}
