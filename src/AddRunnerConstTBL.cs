/*
 * Loads a one-column list of float constants from the AddRunner table and serves them by
 * AddRunnerConstType index; the load succeeds only when the file holds exactly 33 rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class AddRunnerConstTBL : Singleton<AddRunnerConstTBL>, ITable
{
    #region data
    private List<float> data;

    public AddRunnerConstTBL()
    {
        data = new List<float>();
    }

    public override string ToString()
    {
        // Log messages label this table AddRunner rather than by its class name.
        return string.Format("AddRunner({0})", data.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "AddRunner");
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
            // Only the first cell of each line is read, parsed with invariant culture so the
            // decimal point is locale-independent.
            data.Add(float.Parse(split[0], System.Globalization.CultureInfo.InvariantCulture));
        }

        reader.Close();

        //데이터 예외처리
        int count = 33;
        // A count other than 33 empties the list and reports failure, so GetData then logs and
        // returns 0 for every type.
        if (count != data.Count)
        {
            data.Clear();
            return false;
        }

        return true;
    }

    #endregion

    public static float GetData(AddRunnerConstType type)
    {
        // The enum's integer is the row index, e.g. value 32 reads the last row; anything larger
        // logs and gives 0.
        if (Singleton<AddRunnerConstTBL>.Inst.data.Count <= (int)type)
        {
            Debug.LogErrorFormat("[TBL] {0} : type({1}) find failed!", Singleton<AddRunnerConstTBL>.Inst.ToString(), type);
            return 0;
        }

        return Singleton<AddRunnerConstTBL>.Inst.data[(int)type];
    }

}
