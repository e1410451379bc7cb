using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Text and image colours of the screens by colour TID. Loaded from TBL/ContentsColor, one row
/// each: TID, r, g, b, a (0 to 255). A missing TID reads as white after logging.
/// </summary>
public class ContentsColorTBL : Singleton<ContentsColorTBL>, ITable
{
    /// <summary>
    /// Colour TIDs that screens name.
    /// </summary>
    public enum type
    {
        Warning = 101,
        Ban = 102,
    }

    private Dictionary<int, Color> dicData = new Dictionary<int, Color>();

    public override string ToString()
    {
        return string.Format("ContentsColorTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ContentsColor");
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
            dicData.Add(int.Parse(line[0]), new Color32(byte.Parse(line[1]), byte.Parse(line[2]), byte.Parse(line[3]), byte.Parse(line[4])));
        }

        reader.Close();
        return true;
    }

    public static Color GetColor(int TID)
    {
        Color color;
        if (false == Singleton<ContentsColorTBL>.Inst.dicData.TryGetValue(TID, out color))
        {
            Debug.LogErrorFormat("[TBL] {0} : color({1}) is not exists!", Singleton<ContentsColorTBL>.Inst.ToString(), TID);
            return Color.white;
        }
        return color;
    }

    public static Color GetColor(type colorType)
    {
        return GetColor((int)colorType);
    }
}
