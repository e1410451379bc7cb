/*
 * Loads the AutoDefenseFormation table into AutoFormationData rows describing when a defensive
 * formation applies: score, inning and count ranges, per-base-state values, runner and hitter
 * speed and power ranges, a hit type, and the formation group the row belongs to. Rows keep file
 * order and are reached three ways: the whole list, lookup by TID, or the first row of a formation
 * group. Every lookup is a linear scan that stops at the first match, so duplicate TIDs or group
 * entries resolve to whichever row comes earliest in the file.
 */
using System.Collections.Generic;
using UnityEngine;

public class AutoFormationData
{
    /// <summary>
    /// TID starts at -1 and the other fields at 0 or false until a loaded row overwrites them.
    /// </summary>
    public int TID = -1;
    public int scoreMin  = 0;
    public int scoreMax = 0;

    public int inningMin = 0;
    public int inningMax = 0;

    public int outCountMin = 0;
    public int outCountMax = 0;

    public int strikeCountMin = 0;
    public int strikeCountMax = 0;

    public int ballCountMin = 0;
    public int ballCountMax = 0;

    /// <summary>
    /// One int per base-occupancy case, eight in all from empty to full, each read from its own
    /// column.
    /// </summary>
    public int runnerEmpty = 0;
    public int runner1B = 0;
    public int runner2B = 0;
    public int runner3B = 0;
    public int runner1B2B = 0;
    public int runner1B3B = 0;
    public int runner2B3B = 0;
    public int runnerFull = 0;

    public int runner1BSpeedMin = 0;
    public int runner1BSpeedMax = 0;
    public int runner2BSpeedMin = 0;
    public int runner2BSpeedMax = 0;
    public int runner3BSpeedMin = 0;
    public int runner3BSpeedMax = 0;

    public int HitType = 0;

    public int hitterSpeedMin = 0;
    public int hitterSpeedMax = 0;

    public int hitterPowerMin = 0;
    public int hitterPowerMax = 0;

    public int formationGroupTID = 0;
    public bool isAutoIcon = false;
}

public class AutoDefenseFormationTBL : Singleton<AutoDefenseFormationTBL>, ITable
{
    #region data
    private List<AutoFormationData> lstData;

    public AutoDefenseFormationTBL()
    {
        lstData = new List<AutoFormationData>();
    }

    public override string ToString()
    {
        return string.Format("AutoDefenseFormationTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "AutoDefenseFormation");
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
            AutoFormationData data = new AutoFormationData();

            int cell = 0;
            // Column order differs from declaration order: the formation group ID is the second
            // cell, right after TID, not near the end.
            data.TID = int.Parse(split[cell++]);
            data.formationGroupTID = int.Parse(split[cell++]);

            // Every range is stored as a minimum cell followed by a maximum cell.
            data.scoreMin = int.Parse(split[cell++]);
            data.scoreMax = int.Parse(split[cell++]);

            data.inningMin = int.Parse(split[cell++]);
            data.inningMax = int.Parse(split[cell++]);

            data.outCountMin = int.Parse(split[cell++]);
            data.outCountMax = int.Parse(split[cell++]);

            data.strikeCountMin = int.Parse(split[cell++]);
            data.strikeCountMax = int.Parse(split[cell++]);

            data.ballCountMin = int.Parse(split[cell++]);
            data.ballCountMax = int.Parse(split[cell++]);

            data.runnerEmpty = int.Parse(split[cell++]);
            data.runner1B = int.Parse(split[cell++]);
            data.runner2B = int.Parse(split[cell++]);
            data.runner3B = int.Parse(split[cell++]);
            data.runner1B2B = int.Parse(split[cell++]);
            data.runner1B3B = int.Parse(split[cell++]);
            data.runner2B3B = int.Parse(split[cell++]);
            data.runnerFull = int.Parse(split[cell++]);

            // Runner speed bounds come in base order 1B, 2B, 3B, minimum before maximum for each.
            data.runner1BSpeedMin = int.Parse(split[cell++]);
            data.runner1BSpeedMax = int.Parse(split[cell++]);
            data.runner2BSpeedMin = int.Parse(split[cell++]);
            data.runner2BSpeedMax = int.Parse(split[cell++]);
            data.runner3BSpeedMin = int.Parse(split[cell++]);
            data.runner3BSpeedMax = int.Parse(split[cell++]);

            data.HitType = int.Parse(split[cell++]);

            data.hitterSpeedMin = int.Parse(split[cell++]);
            data.hitterSpeedMax = int.Parse(split[cell++]);

            data.hitterPowerMin = int.Parse(split[cell++]);
            data.hitterPowerMax = int.Parse(split[cell++]);
            
            // Last of 32 cells; any nonzero value, not only 1, sets the icon flag. A row with
            // fewer cells throws at the first missing index rather than being skipped.
            data.isAutoIcon = int.Parse(split[cell++]) != 0;

            lstData.Add(data);
        }

        reader.Close();

        return true;
    }

    /// <summary>
    /// Scans from the start and stops at the first row with that TID; data is null whenever false
    /// is returned.
    /// </summary>
    bool TryGetData(int TID, out AutoFormationData data)
    {
        for(int i = 0; i < lstData.Count; i++)
        {
            if(TID == lstData[i].TID)
            {
                data = lstData[i];
                return true;
            }
        }

        data = null;
        return false;
    }
#endregion

    /// <summary>
    /// Returns the stored list itself, so sorting or editing it changes what every later lookup
    /// sees.
    /// </summary>
    public static List<AutoFormationData> GetDataList()
    {
        return Singleton<AutoDefenseFormationTBL>.Inst.lstData;
    }

    /// <summary>
    /// A missing TID is logged as an error and null is returned, so callers still need a null
    /// check.
    /// </summary>
    public static AutoFormationData GetFormationData(int TID)
    {
        AutoFormationData data = null;

        if (!Singleton<AutoDefenseFormationTBL>.Inst.TryGetData(TID, out data))
        {
            Debug.LogErrorFormat("[TBL] {0} : Formation({1}) is not exists!", Singleton<AutoDefenseFormationTBL>.Inst.ToString(), TID);
        }
        return data;
    }

    //그룹 TID를 가져가 첫번째로 찾은 수비폼탭을 반환 한다.
    //반환 값이 없는 경우 null이 반환됨.
    public static AutoFormationData GetDataFromGroupTID(int formGroupTID)
    {
        // lstData is created in the constructor and only cleared afterward, so an empty table
        // reaches the loop and ends in the null below.
        if (Singleton<AutoDefenseFormationTBL>.Inst.lstData == null)
            return null;

        // If TIDs 10 and 11 both belong to group 5 and 10 comes first in the file, group 5 always
        // yields TID 10.
        for (int i=0;i< Singleton<AutoDefenseFormationTBL>.Inst.lstData.Count;i++)
        {
            if (Singleton<AutoDefenseFormationTBL>.Inst.lstData[i].formationGroupTID == formGroupTID)
                return Singleton<AutoDefenseFormationTBL>.Inst.lstData[i];
        }
        return null;
    }
}
