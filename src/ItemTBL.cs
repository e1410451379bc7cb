/*
 * Loads the item table into a dictionary keyed by TID and answers lookups by TID or by effect
 * type. GetData reads a row directly, while GetItemTID and the money-item properties built on it
 * scan every row on each call. Initialize must run before any lookup, and Destroy empties the
 * table.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemData
{
    public int TID;
    public string itemName;
    public int nameStringTID;
    public string itemIcon;
    public string icon;
    public ItemEffectType itemEffectType;
    public int itemEffectValue;
    public ItemStorageCategory storageCategory;
    public int itemKindTID;
    public ItemUseMethod useMethod;
    public string itemDesc;

    /// <summary>
    /// True only for the Valid use method; every other ItemUseMethod value reads as not usable.
    /// </summary>
    public bool isUseable { get { return ItemUseMethod.Valid == useMethod; } }
}

/// <summary>
/// Items. The money items are found by their effect type.
/// Loaded from TBL/Item, one row each: TID, itemName, nameStringTID, itemIcon, icon, itemEffectType, itemEffectValue,
/// storageCategory, itemKindTID, useMethod, itemDesc.
/// </summary>
public class ItemTBL : Singleton<ItemTBL>, ITable
{
    private Dictionary<int, ItemData> dicData = new Dictionary<int, ItemData>();

    public override string ToString()
    {
        return string.Format("ItemTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "Item");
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
            ItemData data = new ItemData();
            int i = 0;
            // The 11 columns are read in fixed order, from TID at 0 to itemDesc at 10. A
            // non-numeric cell throws, and the enum casts accept any integer.
            data.TID = int.Parse(line[i++]);
            data.itemName = line[i++];
            data.nameStringTID = int.Parse(line[i++]);
            data.itemIcon = line[i++];
            data.icon = line[i++];
            data.itemEffectType = (ItemEffectType)int.Parse(line[i++]);
            data.itemEffectValue = int.Parse(line[i++]);
            data.storageCategory = (ItemStorageCategory)int.Parse(line[i++]);
            data.itemKindTID = int.Parse(line[i++]);
            data.useMethod = (ItemUseMethod)int.Parse(line[i++]);
            data.itemDesc = line[i++];
            // If the TID is already present, Dictionary.Add throws ArgumentException. So a
            // duplicate row, or a second Initialize without Destroy, ends the load with an
            // exception.
            dicData.Add(data.TID, data);
        }

        reader.Close();
        return true;
    }

    public static ItemData GetData(int TID)
    {
        ItemData data = null;
        // A missing TID logs an error and returns null, so callers must check the result.
        if (false == Singleton<ItemTBL>.Inst.dicData.TryGetValue(TID, out data))
            Debug.LogErrorFormat("[TBL] {0} : TID({1}) is not exists!", Singleton<ItemTBL>.Inst.ToString(), TID);
        return data;
    }

    public static int goldTID { get { return GetItemTID(ItemEffectType.Gold); } }
    public static int cashTID { get { return GetItemTID(ItemEffectType.Cash); } }
    public static int mileageTID { get { return GetItemTID(ItemEffectType.Mileage); } }
    public static int myClubTPTID { get { return GetItemTID(ItemEffectType.MyClubTP); } }
    public static int myClubSPTID { get { return GetItemTID(ItemEffectType.MyClubSP); } }
    public static int myClubTeamSPTID { get { return GetItemTID(ItemEffectType.MyClubTeamSP); } }
    public static int challengePointTID { get { return GetItemTID(ItemEffectType.ChallengePoint); } }

    /// <summary>
    /// TID of the first item with this effect type, or 0.
    /// </summary>
    public static int GetItemTID(ItemEffectType type)
    {
        foreach (ItemData data in Singleton<ItemTBL>.Inst.dicData.Values)
        {
            if (data.itemEffectType == type)
                return data.TID;
        }
        // Callers can treat 0 as "none", since ItemBase.Build rejects TIDs of 0 or below; the
        // result is also 0 before Initialize.
        return 0;
    }
}
