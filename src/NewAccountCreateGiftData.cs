/*
 * Loads the NewAccountCreateGift table as an ordered list of pairs, each an item id with a
 * quantity, and hands out the whole list. Initialize fills it via LoadData and Destroy clears it.
 * count reports the list's size on the instance it is read from.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewAccountCreateGiftData
{
    public int itemTID;
    public long itemCount;
}

public class NewAccountCreateGiftTBL : Singleton<NewAccountCreateGiftTBL>, ITable
{
    /// <summary>
    /// lstData
    /// </summary>
    private List<NewAccountCreateGiftData> lstData;

    /// <summary>
    /// This is an instance property, so callers read it through the singleton. It gives 0 when the
    /// list is null or empty.
    /// </summary>
    public int count
    {
        get { return lstData == null ? 0 : lstData.Count; }
    }

    /// <summary>
    /// NewAccountCreateGiftTBL
    /// </summary>
    public NewAccountCreateGiftTBL() : base()
    {
        lstData = new List<NewAccountCreateGiftData>();
    }

    /// <summary>
    /// ToString
    /// </summary>
    public new string ToString() { return string.Format("NewAccountCreateGift({0})", lstData.Count); }

    /// <summary>
    /// Initialize
    /// </summary>
    public bool Initialize()
    {
        return LoadData("TBL", "NewAccountCreateGift");
    }

    /// <summary>
    /// Destroy
    /// </summary>
    public void Destroy()
    {
        lstData.Clear();
    }

    /// <summary>
    /// LoadData
    /// </summary>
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
            int index = 0;

            NewAccountCreateGiftData data = new NewAccountCreateGiftData();
            data.itemTID = int.Parse(stringBuf[index++]);
            // Quantities are parsed as long, so a value above int.MaxValue, such as 3000000000,
            // loads without overflow.
            data.itemCount = long.Parse(stringBuf[index++]);

            lstData.Add(data);
        }

        reader.Close();
        return true;
    }

    /// <summary>
    /// Returns the table's own list rather than a copy. Changes a caller makes alter the table, and
    /// Destroy empties the list the caller holds.
    /// </summary>
    public static List<NewAccountCreateGiftData> GetList()
    {
        return Singleton<NewAccountCreateGiftTBL>.Inst.lstData;
    }
}
