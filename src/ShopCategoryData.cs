/*
 * Loads the ShopCategory table and indexes it two ways: by kind TID into per-kind lists, and in
 * one flat list in file order. LoadData parses each row and passes it to AddData, which appends it
 * to both views. GetList, GetFirstData and GetData read the per-kind lists, while GetDefaultData
 * takes the first row of the flat list.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopCategoryData
{
    public enum Kind
    {
        Main = 1,
        MyClub = 2,
    }

    public int TID;
    public int kindTID;

    /// <summary>
    /// kindTID is cast straight to Kind, so values other than 1 and 2 give an unnamed Kind value;
    /// for example, 3 becomes (Kind)3.
    /// </summary>
    public Kind kind { get { return (Kind)kindTID; } }

    public string name;
    public string rescName;

    public bool isNotification;
}

public class ShopCategoryTBL : Singleton<ShopCategoryTBL>, ITable
{
    private Dictionary<int, List<ShopCategoryData>> dicData;
    private List<ShopCategoryData> lst;

    public ShopCategoryTBL() : base()
    {
        dicData = new Dictionary<int, List<ShopCategoryData>>();
        lst = new List<ShopCategoryData>();
    }

    /// <summary>
    /// Reports the number of distinct kinds, not the number of rows.
    /// </summary>
    public new string ToString() { return string.Format("ShopCategoryTBL({0})", dicData.Count); }

    public bool Initialize()
    {
        return LoadData("TBL", "ShopCategory");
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
            ShopCategoryData data = new ShopCategoryData();

            int index = 0;
            data.TID = int.Parse(stringBuf[index++]);
            data.kindTID = int.Parse(stringBuf[index++]);
            data.name = stringBuf[index++];
            data.rescName = stringBuf[index++];

            data.isNotification = (0 < int.Parse(stringBuf[index++]) ? true : false);

            AddData(data);
        }

        reader.Close();
        return true;
    }

    /// <summary>
    /// Keeps both views in step. The row goes into its kind's list, which is created the first time
    /// that kind appears, and into the flat list, both in file order. Rows are never deduplicated.
    /// </summary>
    private void AddData(ShopCategoryData _data)
    {
        if (_data == null)
        {
            return;
        }

        List<ShopCategoryData> lstData = null;
        if (!dicData.TryGetValue(_data.kindTID, out lstData))
        {
            lstData = new List<ShopCategoryData>();
            dicData.Add(_data.kindTID, lstData);
        }

        lstData.Add(_data);
        lst.Add(_data);
    }

    public static List<ShopCategoryData> GetList(int kindTID)
    {
        List<ShopCategoryData> lstData = null;
        // A missing kind is logged and null is returned; GetFirstData and GetData both check for
        // this null.
        if (!Singleton<ShopCategoryTBL>.Inst.dicData.TryGetValue(kindTID, out lstData))
        {
            Debug.LogErrorFormat("[TBL] {0} : Kind TID ({1}) is not exists!", Singleton<ShopCategoryTBL>.Inst.ToString(), kindTID);
        }
        return lstData;
    }

    public static ShopCategoryData GetFirstData(int kindTID)
    {
        ShopCategoryData data = null;

        // A missing kind is logged twice: once inside GetList and again below, because data stays
        // null.
        List<ShopCategoryData> lstData = GetList(kindTID);
        if (lstData != null && 0 < lstData.Count)
        {
            data = lstData[0];
        }

        if (data == null)
        {
            Debug.LogErrorFormat("[TBL] {0} : First Category Data is not exists!", Singleton<ShopCategoryTBL>.Inst.ToString());
        }

        return data;
    }

    public static ShopCategoryData GetData(int kindTID, int TID)
    {
        ShopCategoryData data = null;

        // The search covers only the given kind, so a TID filed under another kind counts as
        // missing. For example, with rows (TID 10, kind 1) and (TID 20, kind 2), GetData(1, 20)
        // logs and returns null.
        List<ShopCategoryData> lstData = GetList(kindTID);
        if (lstData != null)
        {
            for (int i = 0; i < lstData.Count; i++)
            {
                if (lstData[i].TID == TID)
                {
                    data = lstData[i];
                    break;
                }
            }
        }

        if (data == null)
        {
            Debug.LogErrorFormat("[TBL] {0} : Category TID ({1}) is not exists!", Singleton<ShopCategoryTBL>.Inst.ToString(), TID);
        }

        return data;
    }

    public static ShopCategoryData GetDefaultData()
    {
        // Returns the first row in file order regardless of kind, or null when nothing was loaded.
        if (Singleton<ShopCategoryTBL>.Inst.lst != null && 0 < Singleton<ShopCategoryTBL>.Inst.lst.Count)
        {
            return Singleton<ShopCategoryTBL>.Inst.lst[0];
        }
        return null;
    }
}
