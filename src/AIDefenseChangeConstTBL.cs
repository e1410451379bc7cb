/*
 * Loads the AIDefenseChangeConst table, turning each line into an AIDefenseChangeData rule for
 * replacing a fielder at one position, and hands the rows out as one shared list. Rows keep file
 * order, and no lookup or filtering is done here; matching the keys is left to whoever reads
 * GetData.
 */
using System.Collections.Generic;
using UnityEngine;

public class AIDefenseChangeData
{
    public int position;         /// 교체하려는 수비 포지션
    public int  statType;   /// 키 : 스탯(조건2)
    public bool positionMatching;         /// 키 : 포지션 매칭(조건3)
    public int inning;       /// 키 : 이닝(조건4)
    public int situationID;  /// 키 : 상황 ID(조건5)

    public AIDefenseChangeData() { }
}

public class AIDefenseChangeConstTBL : Singleton<AIDefenseChangeConstTBL>, ITable
{
    #region data
    private List<AIDefenseChangeData> lstData;

    public AIDefenseChangeConstTBL()
    {
        lstData = new List<AIDefenseChangeData>();
    }

    public override string ToString()
    {
        return string.Format("AIDefenseChangeConstTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "AIDefenseChangeConst");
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
            AIDefenseChangeData data = new AIDefenseChangeData();

            int cell = 0;
            // Five cells per row in this order; a row with fewer cells or a non-integer cell
            // throws rather than being skipped.
            data.position = int.Parse(split[cell++]);
            data.statType = int.Parse(split[cell++]);
            // Only a cell of exactly 1 gives true; 0, 2 or any other number gives false.
            data.positionMatching = int.Parse(split[cell++]) == 1;
            data.inning = int.Parse(split[cell++]);
            data.situationID = int.Parse(split[cell++]);

            lstData.Add(data);
        }

        reader.Close();

        return true;
    }
    #endregion
    /// <summary>
    /// The live list is returned, not a copy, so edits by one caller affect every other reader.
    /// </summary>
    public static List<AIDefenseChangeData> GetData()
    {
        return Singleton<AIDefenseChangeConstTBL>.Inst.lstData;
    }
}
