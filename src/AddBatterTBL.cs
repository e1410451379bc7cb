/*
 * Loads a one-column list of float rule values from the AddBatter table and serves them by
 * AddBatterData index; the load succeeds only when the file holds exactly 68 rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class AddBatterTBL : Singleton<AddBatterTBL>, ITable
{
#region data
    private List<float> data;

    public AddBatterTBL()
    {
        data = new List<float>();
    }

    public override string ToString()
    {
        return string.Format("AddBatterTBL({0})", data.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "AddBatter");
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
            // Only the first cell of each line is used and extra cells are ignored; invariant
            // culture keeps the decimal point locale-independent.
            data.Add(float.Parse(split[0], System.Globalization.CultureInfo.InvariantCulture));
        }

        reader.Close();

        //데이터 예외처리
        int count = 68;
        // A wrong row count empties the list and reports failure, so after a failed load every
        // GetData call logs and returns 0 instead of reading partial data.
        if (count != data.Count)
        {
            data.Clear();
            return false;
        }

        return true;
    }


    #endregion

    public static float GetData(AddBatterData ruleValue)
    {
        // Rule values map to rows by their enum integer, e.g. value 3 reads the fourth row;
        // anything past the last row logs and yields 0.
        if (Singleton<AddBatterTBL>.Inst.data.Count <= (int)ruleValue)
        {
            Debug.LogErrorFormat("[TBL] {0} : rule({1}) find failed!", Singleton<AddBatterTBL>.Inst.ToString(), ruleValue);
            return 0;
        }

        return Singleton<AddBatterTBL>.Inst.data[(int)ruleValue];
    }

}
