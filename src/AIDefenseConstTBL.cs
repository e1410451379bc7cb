/*
 * Reads a single row of float constants from the AIDefenseConst table into a fixed array of 128
 * slots, column i landing in slot i, and serves each value by casting an AIDefenseConstantsType to
 * that index.
 */
using UnityEngine;

public class AIDefenseConstTBL : Singleton<AIDefenseConstTBL>, ITable
{
    #region data
    private float[] data;

    public AIDefenseConstTBL()
    {
        // Slots the file row does not reach keep their default of 0, which is then what GetData
        // returns for them.
        data = new float[128];
    }

    public override string ToString()
    {
        return string.Format("AIDefenseConstTBL({0})", data.Length);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "AIDefenseConst");
    }

    /// <summary>
    /// Nothing is cleared here, so loaded values stay readable after Destroy.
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
        // Only the first line is read and later lines are ignored; an empty file leaves every slot
        // at 0 and still returns true.
        if (reader.ReadLine(out split))
        {
            for (int i = 0; i < split.Length; i++)
            {
                // Invariant culture makes a cell like 0.5 parse the same on devices whose locale
                // uses a comma decimal separator. A column past index 127 fails AddData and is
                // logged, not stored.
                if (false == AddData(i, float.Parse(split[i], System.Globalization.CultureInfo.InvariantCulture)))
                {
                    Debug.LogErrorFormat("[TBL] {0} : data({1}) add failed!", ToString(), (AIDefenseConstantsType)i);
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

    public static float GetData(AIDefenseConstantsType type)
    {
        // Enum values at or beyond 128 log an error and yield 0 instead of throwing.
        if (Singleton<AIDefenseConstTBL>.Inst.data.Length <= (int)type)
        {
            Debug.LogErrorFormat("[TBL] {0} : type({1}) find failed!", Singleton<AIDefenseConstTBL>.Inst.ToString(), type);
            return 0;
        }

        return Singleton<AIDefenseConstTBL>.Inst.data[(int)type];
    }

}
