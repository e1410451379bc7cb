using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One bone's local position, rotation (Euler angles) and scale.
/// </summary>
public class PlayerScaleDataItem
{
    public string name;
    public Vector3 position;
    public Vector3 rotation;
    public Vector3 scale;
}

public class PlayerScaleData
{
    public int TID;
    public bodyType type;
    public int dataCount;
    public PlayerScaleDataItem[] boneData;
}

/// <summary>
/// Body type and bone scaling of each player or scale TID. Loaded from TBL/PlayerScale, one row
/// each: TID, body type (number), bone count, then for each bone its name, position xyz,
/// rotation xyz and scale xyz.
/// </summary>
public class PlayerScaleTBL : Singleton<PlayerScaleTBL>, ITable
{
    private Dictionary<int, PlayerScaleData> dicData = new Dictionary<int, PlayerScaleData>();

    public override string ToString()
    {
        return string.Format("PlayerScaleTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "PlayerScale");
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
            PlayerScaleData data = new PlayerScaleData();
            int i = 0;
            data.TID = int.Parse(line[i++]);
            data.type = (bodyType)int.Parse(line[i++]);
            data.dataCount = int.Parse(line[i++]);
            data.boneData = new PlayerScaleDataItem[data.dataCount];
            for (int k = 0; k < data.dataCount; k++)
            {
                PlayerScaleDataItem item = new PlayerScaleDataItem();
                item.name = line[i++];
                item.position = new Vector3(float.Parse(line[i++], System.Globalization.CultureInfo.InvariantCulture), float.Parse(line[i++], System.Globalization.CultureInfo.InvariantCulture), float.Parse(line[i++], System.Globalization.CultureInfo.InvariantCulture));
                item.rotation = new Vector3(float.Parse(line[i++], System.Globalization.CultureInfo.InvariantCulture), float.Parse(line[i++], System.Globalization.CultureInfo.InvariantCulture), float.Parse(line[i++], System.Globalization.CultureInfo.InvariantCulture));
                item.scale = new Vector3(float.Parse(line[i++], System.Globalization.CultureInfo.InvariantCulture), float.Parse(line[i++], System.Globalization.CultureInfo.InvariantCulture), float.Parse(line[i++], System.Globalization.CultureInfo.InvariantCulture));
                data.boneData[k] = item;
            }
            dicData.Add(data.TID, data);
        }

        reader.Close();
        return true;
    }

    /// <summary>
    /// False when the TID has no row.
    /// </summary>
    public static bool GetData(int TID, out PlayerScaleData data)
    {
        return Singleton<PlayerScaleTBL>.Inst.dicData.TryGetValue(TID, out data);
    }
}
