/*
 * Loads the AIRunnerChangeConst table, one AIRunnerChangeData rule per line naming the base whose
 * runner is to be replaced plus its condition keys, and exposes the rows as a shared list.
 * Initialize fills it, Destroy empties it, and no matching is done here.
 */
using System.Collections.Generic;
using UnityEngine;

public class AIRunnerChangeData
{
    public int runnerBase;         /// 교체하려는 대상(1:1루, 2:2루, 3:3루)
    public int  statType;   /// 키 : 스탯(조건2)
    public bool positionMatching;         /// 키 : 포지션 매칭(조건3)
    public int inning;       /// 키 : 이닝(조건4)
    public int situationID;  /// 키 : 상황 ID(조건5)

    public AIRunnerChangeData() { }
}

public class AIRunnerChangeConstTBL : Singleton<AIRunnerChangeConstTBL>, ITable
{
    #region data
    private List<AIRunnerChangeData> lstData;

    public AIRunnerChangeConstTBL()
    {
        lstData = new List<AIRunnerChangeData>();
    }

    public override string ToString()
    {
        return string.Format("AIRunnerChangeConstTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "AIRunnerChangeConst");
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
            AIRunnerChangeData data = new AIRunnerChangeData();

            int cell = 0;
            // runnerBase is stored as given; nothing here checks that it is 1, 2 or 3.
            data.runnerBase = int.Parse(split[cell++]);
            data.statType = int.Parse(split[cell++]);
            // True only for a cell of exactly 1; every other number reads as false.
            data.positionMatching = int.Parse(split[cell++]) == 1;
            data.inning = int.Parse(split[cell++]);
            data.situationID = int.Parse(split[cell++]);

            // Five cells per row; a short row or non-integer cell throws before the row is added.
            lstData.Add(data);
        }

        reader.Close();

        return true;
    }
    #endregion
    /// <summary>
    /// The live list is returned, so changes made through it are visible to every other reader.
    /// </summary>
    public static List<AIRunnerChangeData> GetData()
    {
        return Singleton<AIRunnerChangeConstTBL>.Inst.lstData;
    }
}
