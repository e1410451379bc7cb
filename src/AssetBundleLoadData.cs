/*
 * Loads the AssetBundleLoad table from the TBL folder into a dictionary keyed by tID, where each
 * row gives a bundle name and a path. Initialize fills the dictionary through LoadData and Destroy
 * empties it. The static GetData reads from the shared singleton instance, so Initialize must have
 * run first or every lookup misses.
 */
using UnityEngine;
using System.Collections.Generic;

public class AssetBundleLoadData
{
    public int tID;
    public string bundleName;
    public string path;
}

public class AssetBundleLoadTBL : Singleton<AssetBundleLoadTBL>, ITable
{
    private Dictionary<int, AssetBundleLoadData> dicData;

    public AssetBundleLoadTBL() : base()
    {
        dicData = new Dictionary<int, AssetBundleLoadData>();
    }

    public new string ToString() { return string.Format("AssetBundleLoadTBL({0})", dicData.Count); }

    public bool Initialize()
    {
        return LoadData("TBL", "AssetBundleLoad");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file, false))
        {
            return false;
        }

        string[] stringBuf;
        while (reader.ReadLine(out stringBuf))
        {
            AssetBundleLoadData infoData = new AssetBundleLoadData();

            int index = 0;
            // Columns are read in a fixed order: tID, bundleName, path. int.Parse throws on a
            // non-numeric id, and a row with fewer than three fields throws
            // IndexOutOfRangeException.
            infoData.tID = int.Parse(stringBuf[index++]);
            infoData.bundleName = stringBuf[index++];
            infoData.path = stringBuf[index++];

            // Dictionary.Add throws on a repeated tID, so ids must be unique in the file and
            // Destroy must run before another Initialize.
            dicData.Add(infoData.tID, infoData);
        }

        reader.Close();
        return true;
    }

    public static AssetBundleLoadData GetData(int tID)
    {
        AssetBundleLoadData data = null;
        if (!Singleton<AssetBundleLoadTBL>.Inst.dicData.TryGetValue(tID, out data))
        {
            // A missing id is only logged, so the caller receives null and must check for it.
            Debug.LogErrorFormat("[TBL] {0} : id({1}) is not exists!", Singleton<AssetBundleLoadTBL>.Inst.ToString(), tID);
        }
        return data;
    }
}
