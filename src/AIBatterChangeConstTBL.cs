/*
 * Loads the AIBatterChangeConst table from the TBL folder, one AIBatterChangeData row per line,
 * and exposes the rows through a static accessor on the shared singleton. Initialize must run
 * before GetData has anything to return, and Destroy empties the list again.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each row is one batter-or-runner substitution rule built from five condition keys, read in the
/// declared order.
/// </summary>
public class AIBatterChangeData
{
    public bool batter;         /// 교체하려는 대상(true:batter, false:runner)
    public int hitCondition; /// 키 : 타자 결과(조건1)
    public int  statType;   /// 키 : 스탯(조건2)
    public bool positionMatching;         /// 키 : 포지션 매칭(조건3)
    public int inning;       /// 키 : 이닝(조건4)
    public int situationID;  /// 키 : 상황 ID(조건5)

    public AIBatterChangeData() { }
}

public class AIBatterChangeConstTBL : Singleton<AIBatterChangeConstTBL>, ITable
{
    #region data
    private List<AIBatterChangeData> lstData;

    public AIBatterChangeConstTBL()
    {
        lstData = new List<AIBatterChangeData>();
    }

    public override string ToString()
    {
        return string.Format("AIBatterChangeConstTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "AIBatterChangeConst");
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
            AIBatterChangeData data = new AIBatterChangeData();

            int cell = 0;
            // Flags are set only when the cell is exactly 1, so any other number, such as 0 or 2,
            // reads as false. A row needs six cells in this order; a short or non-numeric row
            // throws from the index or int.Parse instead of making LoadData return false.
            data.batter = int.Parse(split[cell++]) == 1;
            data.hitCondition = int.Parse(split[cell++]);
            data.statType = int.Parse(split[cell++]);
            data.positionMatching = int.Parse(split[cell++]) == 1;
            data.inning = int.Parse(split[cell++]);
            data.situationID = int.Parse(split[cell++]);

            // Rows are appended in file order and never checked for duplicates.
            lstData.Add(data);
        }

        reader.Close();

        return true;
    }
    #endregion
    /// <summary>
    /// Returns the stored list itself rather than a copy, so any change a caller makes is seen by
    /// every other reader until Destroy clears it.
    /// </summary>
    public static List<AIBatterChangeData> GetData()
    {
        return Singleton<AIBatterChangeConstTBL>.Inst.lstData;
    }
}
