/*
 * Loads a one-column list of float rule values from the AddDefender table and serves them by
 * AddDefenderData index; the load succeeds only when the file holds exactly 46 rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class AddDefenderTBL : Singleton<AddDefenderTBL>, ITable
{
#region data
    private List<float> data;

    public AddDefenderTBL()
    {
        data = new List<float>();
    }

    public override string ToString()
    {
        return string.Format("AddDefenderTBL({0})", data.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "AddDefender");
    }

    public void Destroy()
    {
        data.Clear();
    }
    #endregion

    #region TBL read
    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (false == reader.Open(path, file, false))
            return false;

        string[] split;
        while (reader.ReadLine(out split))
        {
            // Takes only the first cell of each line and parses it with invariant culture, so a
            // value like 1.5 reads the same under any locale.
            data.Add(float.Parse(split[0], System.Globalization.CultureInfo.InvariantCulture));
        }

        reader.Close();

        //데이터 예외처리
        int count = 46;
        // On a mismatch the list is emptied and false returned, leaving no partial data; from then
        // on every GetData call logs and returns 0.
        if (count != data.Count)
        {
            data.Clear();
            return false;
        }

        return true;
    }

    #endregion

    public static float GetData(AddDefenderData ruleValue)
    {
        // The enum's integer is the row index, e.g. value 0 reads the first row; an index at or
        // past the count logs and gives 0.
        if (Singleton<AddDefenderTBL>.Inst.data.Count <= (int)ruleValue)
        {
            Debug.LogErrorFormat("[TBL] {0} : rule({1}) find failed!", Singleton<AddDefenderTBL>.Inst.ToString(), ruleValue);
            return 0;
        }

        return Singleton<AddDefenderTBL>.Inst.data[(int)ruleValue];
    }

}
