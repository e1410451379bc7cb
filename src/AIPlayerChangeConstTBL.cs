/*
 * Loads the AIPlayerChangeConst table, where each line becomes an AIPlayerChangeData row of
 * sixteen scalar conditions followed by six pitcherType values, and exposes the rows as one shared
 * list. Rows stay in file order; nothing here filters or indexes them, so any matching is done by
 * the caller of GetData.
 */
using System.Collections.Generic;
using UnityEngine;

public class AIPlayerChangeData
{
    public int mode;

    public int position;

    public int inning;
    public int outCount;

    public int strikeCount;
    public int ballCount;

    public int runnerState;

    public int lead;
    public int scoreGap;

    public int hits;
    public int homerun;

    public int BSD;
    public float stamina;

    public int inningRuns;
    public int runs;
    public int outs;

    /// <summary>
    /// Always six entries, fixed by the constructor; LoadData reads as many trailing cells as this
    /// length, so changing it changes how many columns every row must have.
    /// </summary>
    public int[] pitcherType;

    public AIPlayerChangeData()
    {
        pitcherType = new int[6];
    }
}

public class AIPlayerChangeConstTBL : Singleton<AIPlayerChangeConstTBL>, ITable
{
    #region data
    private List<AIPlayerChangeData> lstData;

    public AIPlayerChangeConstTBL()
    {
        lstData = new List<AIPlayerChangeData>();
    }

    public override string ToString()
    {
        return string.Format("AIPlayerChangeConstTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "AIPlayerChangeConst");
    }

    public void Destroy()
    {
        lstData.Clear();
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
            AIPlayerChangeData data = new AIPlayerChangeData();

            int cell = 0;
            // Cells are consumed strictly left to right, so the field order below is the column
            // order of the file.
            data.mode = int.Parse(split[cell++]);
            data.position = int.Parse(split[cell++]);
            data.inning = int.Parse(split[cell++]);
            data.outCount = int.Parse(split[cell++]);
            data.strikeCount = int.Parse(split[cell++]);
            data.ballCount = int.Parse(split[cell++]);
            data.runnerState = int.Parse(split[cell++]);
            data.lead = int.Parse(split[cell++]);
            data.scoreGap = int.Parse(split[cell++]);
            data.hits = int.Parse(split[cell++]);
            data.homerun = int.Parse(split[cell++]);
            data.BSD = int.Parse(split[cell++]);
            // stamina is the only float column and is parsed with invariant culture, so a value
            // like 0.75 reads the same under any device locale.
            data.stamina = float.Parse(split[cell++], System.Globalization.CultureInfo.InvariantCulture);
            data.inningRuns = int.Parse(split[cell++]);
            data.runs = int.Parse(split[cell++]);
            data.outs = int.Parse(split[cell++]);

            // Cells 16 through 21 fill pitcherType, making 22 cells per row; a 21-cell row throws
            // when the loop reaches the last slot.
            for (int i = 0; i < data.pitcherType.Length; ++i)
            {
                data.pitcherType[i] = int.Parse(split[cell++]);
            }

            lstData.Add(data);
        }

        reader.Close();

        return true;
    }
    #endregion
    /// <summary>
    /// Returns the stored list, not a copy, so callers share and can alter the same rows.
    /// </summary>
    public static List<AIPlayerChangeData> GetData()
    {
        return Singleton<AIPlayerChangeConstTBL>.Inst.lstData;
    }
}
