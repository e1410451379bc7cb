/*
 * Loads a one-column list of float rule values from the AddPitcher table and serves them by
 * AddPitcherData index; the load succeeds only when the file holds exactly 20 rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class AddPitcherTBL : Singleton<AddPitcherTBL>, ITable
{
    #region data
    private List<float> data;

    public AddPitcherTBL()
    {
        data = new List<float>();
    }

    public override string ToString()
    {
        return string.Format("AddPitcherTBL({0})", data.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "AddPitcher");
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
            // Reads only the first cell per line, with invariant culture, so extra columns in the
            // file have no effect.
            data.Add(float.Parse(split[0], System.Globalization.CultureInfo.InvariantCulture));
        }

        reader.Close();

        //데이터 예외처리
        int count = 20;
        // Any other count clears the list and fails the load, so no partial table is served and
        // later GetData calls log and return 0.
        if (count != data.Count)
        {
            data.Clear();
            return false;
        }

        return true;
    }

    #endregion

    public static float GetData(AddPitcherData ruleValue)
    {
        // The enum's integer selects the row, e.g. value 19 reads the last of the 20; larger
        // values log and give 0.
        if (Singleton<AddPitcherTBL>.Inst.data.Count <= (int)ruleValue)
        {
            Debug.LogErrorFormat("[TBL] {0} : rule({1}) find failed!", Singleton<AddPitcherTBL>.Inst.ToString(), ruleValue);
            return 0;
        }

        return Singleton<AddPitcherTBL>.Inst.data[(int)ruleValue];
    }

}
