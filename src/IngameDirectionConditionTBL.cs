/*
 * Reads the direction-condition table into memory and serves it by direction type. LoadData parses
 * each row, files it under its directionType and then its group number, and keeps rows of one
 * group in file order; GetData returns one type's groups through the singleton. Destroy empties
 * the table, so it must come before a second Initialize, or every row is appended to its group
 * again.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One parsed row, in which condition[k] pairs with conditionValue[k] for each k below
/// conditionCount.
/// </summary>
public class IngameDirectionConditionData
{
    public IngameDirectionType directionType;
    public int group;
    public int situationID;
    public int[] condition;
    public int[] conditionValue;
    public int directionLink;
    public int probability;
    public float directionTime;
    public int camTarget;
    public string camType;
    public int motionPlayer;
    public string motion;
    public int motionMin;
    public int motionMax;
    public IngameDirectionType nextDirection;
}

/// <summary>
/// Conditions of the match direction scenes, grouped by direction type and then by group number.
/// Loaded from TBL/IngameDirectionCondition, one row each: directionType, group, situationID,
/// condition and conditionValue x2, directionLink, probability, directionTime, camTarget, camType,
/// motionPlayer, motion, motionMin, motionMax, nextDirection (types by number, camType by name).
/// </summary>
public class IngameDirectionConditionTBL : Singleton<IngameDirectionConditionTBL>, ITable
{
    /// <summary>
    /// The number of condition/value column pairs in each row; changing it moves every later
    /// column, so the file layout must change with it.
    /// </summary>
    const int conditionCount = 2;

    private Dictionary<IngameDirectionType, Dictionary<int, List<IngameDirectionConditionData>>> dicData = new Dictionary<IngameDirectionType, Dictionary<int, List<IngameDirectionConditionData>>>();

    public override string ToString()
    {
        return string.Format("IngameDirectionConditionTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "IngameDirectionCondition");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (false == reader.Open(path, file, false))
            return false;

        string[] line;
        while (reader.ReadLine(out line))
        {
            IngameDirectionConditionData data = new IngameDirectionConditionData();
            int i = 0;
            // The enum casts accept any integer, whether or not the enum defines it. A non-numeric
            // cell or a short row throws, and the load ends with an exception rather than a false
            // return.
            data.directionType = (IngameDirectionType)int.Parse(line[i++]);
            data.group = int.Parse(line[i++]);
            data.situationID = int.Parse(line[i++]);
            data.condition = new int[conditionCount];
            data.conditionValue = new int[conditionCount];
            // The pairs are interleaved, so columns 3 to 6 read condition[0], conditionValue[0],
            // condition[1], conditionValue[1]. That puts directionLink at column 7 and
            // nextDirection at column 16, for 17 columns in all.
            for (int k = 0; k < conditionCount; k++)
            {
                data.condition[k] = int.Parse(line[i++]);
                data.conditionValue[k] = int.Parse(line[i++]);
            }
            data.directionLink = int.Parse(line[i++]);
            data.probability = int.Parse(line[i++]);
            // The invariant culture makes "1.5" read as 1.5 even on a device whose locale uses a
            // decimal comma.
            data.directionTime = float.Parse(line[i++], System.Globalization.CultureInfo.InvariantCulture);
            data.camTarget = int.Parse(line[i++]);
            data.camType = line[i++];
            data.motionPlayer = int.Parse(line[i++]);
            data.motion = line[i++];
            data.motionMin = int.Parse(line[i++]);
            data.motionMax = int.Parse(line[i++]);
            data.nextDirection = (IngameDirectionType)int.Parse(line[i++]);

            Dictionary<int, List<IngameDirectionConditionData>> groups;
            // A group dictionary or row list is made the first time it is needed, so only the
            // types and groups that appear in the file exist.
            if (false == dicData.TryGetValue(data.directionType, out groups))
            {
                groups = new Dictionary<int, List<IngameDirectionConditionData>>();
                dicData.Add(data.directionType, groups);
            }
            List<IngameDirectionConditionData> rows;
            if (false == groups.TryGetValue(data.group, out rows))
            {
                rows = new List<IngameDirectionConditionData>();
                groups.Add(data.group, rows);
            }
            rows.Add(data);
        }

        reader.Close();
        return true;
    }

    /// <summary>
    /// The groups of a direction type, or null when it has none.
    /// </summary>
    public static Dictionary<int, List<IngameDirectionConditionData>> GetData(IngameDirectionType type)
    {
        Dictionary<int, List<IngameDirectionConditionData>> data = null;
        // Returns the table's own dictionary, so edits by a caller are seen by later callers. It
        // is also null before Initialize and after Destroy.
        Singleton<IngameDirectionConditionTBL>.Inst.dicData.TryGetValue(type, out data);
        return data;
    }
}
