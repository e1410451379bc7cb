/*
 * Loads a single column of integers from the QuickMatchCommonDefine table into a list and serves
 * them by position: a QuickMatchCommonDefineData value is cast to int and used as the index.
 * Initialize must run before GetData, and Destroy empties the list.
 */
using System.Collections.Generic;

public class QuickMatchCommonDefineTBL : Singleton<QuickMatchCommonDefineTBL>, ITable
{
    private List<int> data;

    public QuickMatchCommonDefineTBL()
    {
        data = new List<int>();
    }

    public override string ToString()
    {
        return string.Format("QuickMatchCommonTBL({0})", data.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "QuickMatchCommonDefine");
    }

    public void Destroy()
    {
        data.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();

        if (reader.Open(path, file) == false)
            return false;

        string[] values;

        while (reader.ReadLine(out values))
        {
            data.Add(int.Parse(values[0]));
        }

        reader.Close();

        // The table must hold exactly 20 rows. Any other count empties the list and fails
        // initialization, so GetData then logs and returns 0 for every key.
        if(data.Count != 20)
        {
            data.Clear();
            return false;
        }

        return true;
    }

    public static int GetData(QuickMatchCommonDefineData type)
    {
        if (Inst.data.Count <= (int)type)
        {
            Debug.LogErrorFormat("[TBL] {0} : rule({1}) find failed!", Inst, type);
            return 0;
        }

        return Inst.data[(int)type];
    }
}
