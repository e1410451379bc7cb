/*
 * Reads a single row of float values from the AutoPlayManager table into a fixed array of 54
 * slots, column i landing in slot i, and serves each value by casting an AISimulationDataType to
 * that index.
 */
using UnityEngine;

public class AISimulationDataTBL : Singleton<AISimulationDataTBL>, ITable
{
    #region data
    private float[] data;

    public AISimulationDataTBL()
    {
        // Unfilled slots stay 0, which GetData then returns for them without any error.
        data = new float[54];
    }

    public override string ToString()
    {
        return string.Format("AISimulationDataTBL({0})", data.Length);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "AutoPlayManager");
    }

    /// <summary>
    /// Nothing is released, so values remain readable after Destroy.
    /// </summary>
    public void Destroy()
    {
    }
    #endregion

    #region TBL read
    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (false == reader.Open(path, file, false))
            return false;

        string[] split;
        // Only the first line is read; an empty file leaves all 54 slots at 0 and still reports
        // success.
        if (reader.ReadLine(out split))
        {
            for (int i = 0; i < split.Length; i++)
            {
                // Invariant culture keeps parsing independent of the device locale. A column at
                // index 54 or beyond fails AddData and is logged by its enum name instead of being
                // stored.
                if (false == AddData(i, float.Parse(split[i], System.Globalization.CultureInfo.InvariantCulture)))
                {
                    Debug.LogErrorFormat("[TBL] {0} : data({1}) add failed!", ToString(), (AISimulationDataType)i);
                }
            }
        }

        reader.Close();

        return true;
    }

    bool AddData(int index, float value)
    {
        if (0 <= index && index < data.Length)
        {
            data[index] = value;
            return true;
        }

        return false;
    }
    #endregion

    public static float GetData(AISimulationDataType type)
    {
        // An enum value of 54 or more logs an error and returns 0 rather than indexing past the
        // array.
        if (Singleton<AISimulationDataTBL>.Inst.data.Length <= (int)type)
        {
            Debug.LogErrorFormat("[TBL] {0} : type({1}) find failed!", Singleton<AISimulationDataTBL>.Inst.ToString(), type);
            return 0;
        }

        return Singleton<AISimulationDataTBL>.Inst.data[(int)type];
    }

}
