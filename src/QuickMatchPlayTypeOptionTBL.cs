/*
 * Loads the QuickMatchPlayTypeOption table and converts each row's rule code through
 * PlayTypeSettingTBL.ConvertPlayType. The rows are kept both in a dictionary keyed by option ID
 * and in a list ordered by align. GetData looks up by ID and returns null after logging on a miss,
 * while GetListData gives the sorted sequence.
 */
using System.Collections.Generic;

public class QuickMatchPlayTypeOptionData
{
    public int tID;
    public PlayRuleType playRuleType;
    public int playTypeString;
    public int align;
}

public class QuickMatchPlayTypeOptionTBL : Singleton<QuickMatchPlayTypeOptionTBL>, ITable
{
    private Dictionary<int, QuickMatchPlayTypeOptionData> dicData;
    private List<QuickMatchPlayTypeOptionData> listData;

    public QuickMatchPlayTypeOptionTBL()
    {
        dicData = new Dictionary<int, QuickMatchPlayTypeOptionData>();
        listData = new List<QuickMatchPlayTypeOptionData>();
    }

    public override string ToString()
    {
        return string.Format("{0}({1})", typeof(QuickMatchPlayTypeOptionTBL), dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "QuickMatchPlayTypeOption");
    }

    public void Destroy()
    {
        dicData.Clear();
        listData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();

        if (reader.Open(path, file) == false)
            return false;

        string[] values;

        while (reader.ReadLine(out values))
        {
            QuickMatchPlayTypeOptionData data = new QuickMatchPlayTypeOptionData();

            int index = 0;
            data.tID = int.Parse(values[index++]);
            // The second column is a raw numeric code; its mapping to PlayRuleType is done by
            // PlayTypeSettingTBL.
            data.playRuleType = PlayTypeSettingTBL.ConvertPlayType(int.Parse(values[index++]));
            data.playTypeString = int.Parse(values[index++]);
            data.align = int.Parse(values[index++]);

            // A repeated option ID makes Dictionary.Add throw. The load then stops partway, and
            // the rows added before it stay in both collections.
            dicData.Add(data.tID, data);
            listData.Add(data);
        }

        listData.Sort(Sort);

        reader.Close();
        return true;
    }

    /// <summary>
    /// Orders entries ascending by align, so an entry with align 1 comes before one with align 4.
    /// Equal values compare as 0, and List.Sort does not preserve their relative order.
    /// </summary>
    int Sort(QuickMatchPlayTypeOptionData ltd, QuickMatchPlayTypeOptionData rtd)
    {
        if (ltd.align < rtd.align)
            return -1;
        if (ltd.align > rtd.align)
            return 1;

        return 0;
    }

    public static QuickMatchPlayTypeOptionData GetData(int tID)
    {
        QuickMatchPlayTypeOptionData data = null;

        if (Inst.dicData.TryGetValue(tID, out data) == false)
        {
            Debug.LogErrorFormat("[TBL] {0} : matchType({1}) is not exists!", Inst, tID);
        }

        return data;
    }

    public static Dictionary<int, QuickMatchPlayTypeOptionData> GetData()
    {
        return Inst.dicData;
    }

    public static List<QuickMatchPlayTypeOptionData> GetListData()
    {
        return Inst.listData;
    }
}
