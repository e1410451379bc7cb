/*
 * Keeps the play-rule settings as a list in row order and looks rows up by linear scan, either by
 * rule type or by a code mapped to a rule type through ConvertPlayType. Initialize fills the list
 * and Destroy empties it, and a second Initialize without Destroy appends every row again.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayTypeSettingData
{
    public int code;
    public PlayRuleType playRuleType;
    public int startInning;
    public int endInning;
    public int minPitchCount;
    public int maxPitchCount;
}

/// <summary>
/// Innings and pitch counts of each play rule, in file order; code is the rule number that other tables use.
/// Loaded from TBL/PlayTypeSetting, one row each: code, playRuleType, startInning, endInning, minPitchCount, maxPitchCount.
/// </summary>
public class PlayTypeSettingTBL : Singleton<PlayTypeSettingTBL>, ITable
{
    /// <summary>
    /// A list and not a dictionary, so two rows may share a code or a rule type, and the lookups
    /// then return the first one in file order.
    /// </summary>
    private List<PlayTypeSettingData> lstData = new List<PlayTypeSettingData>();

    public override string ToString()
    {
        return string.Format("PlayTypeSettingTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "PlayTypeSetting");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (false == reader.Open(path, file, false))
            return false;

        string[] line;
        while (reader.ReadLine(out line))
        {
            PlayTypeSettingData data = new PlayTypeSettingData();
            int i = 0;
            data.code = int.Parse(line[i++]);
            // The number is cast to the enum unchecked, so a value with no PlayRuleType name is
            // stored as it is.
            data.playRuleType = (PlayRuleType)int.Parse(line[i++]);
            data.startInning = int.Parse(line[i++]);
            data.endInning = int.Parse(line[i++]);
            data.minPitchCount = int.Parse(line[i++]);
            data.maxPitchCount = int.Parse(line[i++]);
            lstData.Add(data);
        }

        reader.Close();
        return true;
    }

    public static PlayTypeSettingData GetData(PlayRuleType playRuleType)
    {
        foreach (PlayTypeSettingData data in Singleton<PlayTypeSettingTBL>.Inst.lstData)
        {
            if (data.playRuleType == playRuleType)
                return data;
        }
        Debug.LogErrorFormat("[TBL] {0} : playRuleType({1}) is not exists!", Singleton<PlayTypeSettingTBL>.Inst.ToString(), playRuleType);
        return null;
    }

    public static PlayTypeSettingData GetData(int code)
    {
        // An unknown code becomes PlayRuleType.Max, so unless some row carries Max this logs and
        // returns null.
        return GetData(ConvertPlayType(code));
    }

    public static PlayRuleType ConvertPlayType(int code)
    {
        foreach (PlayTypeSettingData data in Singleton<PlayTypeSettingTBL>.Inst.lstData)
        {
            if (data.code == code)
                return data.playRuleType;
        }
        // ConvertPlayType logs nothing on a miss, and Max is the only sign of it.
        return PlayRuleType.Max;
    }

    public static List<PlayTypeSettingData> GetListData()
    {
        // The live list is returned, so a caller's changes to it change every later lookup.
        return Singleton<PlayTypeSettingTBL>.Inst.lstData;
    }
}
