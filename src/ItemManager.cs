using System.Collections.Generic;

/// <summary>
///  manager
/// </summary>
public class ItemManager: Singleton<ItemManager>
{
    ///<summary>
    /// item list( item item list retain .)
    ///</summary>
    List<ItemBase> itemList;

    /// <summary>
    ////// item list information.
    /// </summary>
    ItemStorageCategory curGameMode;  /// < game mode.
    ItemEffectType curType; //// < item effect type. (  specifying item type.)
    ItemSort curSort; /// < item sorting type.
    int curKind;  /// < specified item (  separate. item consumption. ) Specify item kind.

    /// <summary>
    /// Item count
    /// </summary>
    public int count { get { return (null == itemList) ? 0 : itemList.Count; } }


    /// <summary>
    /// Valid item data
    /// </summary>
    public bool isValid { get { return (0 >= count) ? false : true; } }

    /// <summary>
    ////// manager.
    /// </summary>
    public void Initialize()
    {
        // The list must be created here before any other member runs; every query dereferences it
        // without a null check, while count alone tolerates null.
        itemList = new List<ItemBase>();
        Reset_Filter();
    }

    /// <summary>
    /// Destroy
    /// </summary>
    public void Destroy()
    {
        // Requires Initialize to have run first, since the list is cleared in place rather than
        // checked for null.
        itemList.Clear();
        Reset_Filter();
    }

    /// <summary>
    /// Reset the filter
    /// </summary>
    void Reset_Filter()
    {
        // None and -1 are the "no filter" values that GetItems tests for, so these defaults mean
        // every item passes.
        curGameMode = ItemStorageCategory.None;
        curType = ItemEffectType.None;
        curSort = ItemSort.SortNo;
        curKind = -1;
    }

    /// <summary>
    /// add item.
    /// </summary>
    /// <param name="itemUID"></param>
    /// <param name="itemTID"></param>
    /// <param name="itemCount"></param>
    /// <param name="expireType">Expiration date type 1 Termination date, 2 Usage period</param>
    /// <param name="expireTime">Expiration Internal validity period (minute)</param>
    /// <param name="itemEffectTID">Invalid income table TID: Effect type EFFECT_ITEM_REWARD_POINT usage item   processing  exposure  minimum compensation point (boosting possible range)</param>
    public ItemBase AddItem(int itemUID, int itemTID, int itemCount, int expireType, int expireTime, int itemEffectTID)
    {
        // If there is a stack, once.
        ItemBase itemBase = GetItemByUID(itemUID);
        // An existing serial number is stacked onto rather than duplicated, and the expiry and
        // effect arguments are then ignored.
        if (null != itemBase)
        {
            itemBase.AddCount(itemCount);
            return itemBase;
        }

        itemBase = ItemBase.Build(itemUID, itemTID, itemCount, expireType, expireTime, itemEffectTID);
        // A null from Build is returned to the caller without being stored, so the list never
        // holds null entries.
        if (null != itemBase) itemList.Add(itemBase);

        return itemBase;
    }
    /// <param name="itemUID"></param>
    /// <param name="itemCount"></param>
    public void AddCount(int itemUID, int itemCount)
    {
        for (int index = 0; index < count; ++index)
        {
            // This compares the item table code against the argument, so the first item of that
            // table code is the one whose count grows.
            if (itemList[index].itemTID == itemUID)
            {
                itemList[index].AddCount(itemCount);
                return;
            }
        }
    }
    /// <summary>
    /// Query items by serial item code
    /// </summary>
    /// <param name="itemUID"></param>
    public ItemBase GetItemByUID(int itemUID)
    {
        // Expired entries are purged before the search, so a lookup never returns an item that is
        // no longer valid.
        OptimizeVaild();

        for (int index = 0; index < itemList.Count; ++index)
        {
            if (itemList[index].itemUID == itemUID)
            {
                return itemList[index];
            }
        }

        return null;
    }

    public ItemBase GetItemByTID(int itemTID)
    {
        OptimizeVaild();

        for (int index = 0; index < itemList.Count; ++index)
        {
            if (itemList[index].itemTID == itemTID)
            {
                return itemList[index];
            }
        }

        return null;
    }


    /// <summary>
    /// Query items by effect type
    /// </summary>
    /// <param name="effectType"></param>
    /// <returns></returns>
    public ItemBase GetItemByEffectType(ItemEffectType effectType)
    {
        OptimizeVaild();
        foreach (var item in itemList)
        {
            // Returns the first match in list order; with several items of one effect type,
            // insertion order decides which.
            if (item.itemData.itemEffectType == effectType)
                return item;
        }
        return null;
    }


    /// <summary>
    /// Use an item; the item is removed when its count runs out.
    /// </summary>
    /// <param name="itemUID">Int "item serial number"</param>
    /// <param name="itemCount">Int "count to use"</param>
    public ItemBase UseItem(int itemUID, int itemCount)
    {
        ItemBase itemBase = GetItemByUID(itemUID);
        if (itemBase != null)
        {
            // Removal happens only when the count reaches zero or below; the removed item is still
            // returned so the caller can read its final state.
            itemBase.UseItem(itemCount);
            if (itemBase.itemCount <= 0)
            {
                itemBase = DelItem(itemUID);
            }
        }
        return itemBase;
    }

    #region Removal handling

    /// <summary>
    /// Remove item by item serial number
    /// </summary>
    /// <param name="itemUID"></param>
    public ItemBase DelItem(int itemUID)
    {
        ItemBase itemBase = null;

        for (int index = 0; index < itemList.Count; ++index)
        {
            if (itemList[index].itemUID == itemUID)
            {
                itemBase = itemList[index];
                itemList.RemoveAt(index);
                break;
            }
        }

        return itemBase;
    }


    #endregion Removal handling
    public List<ItemBase> GetItems(
        ItemStorageCategory gameModeFilter = ItemStorageCategory.None, /// < game mode.
        ItemEffectType itemType = ItemEffectType.None, //// < item effect type. (  specifying item type.)
        int itemKind = -1,  /// < specified item (  separate. item consumption. ) Specify item kind.
        ItemSort itemSort = ItemSort.SortNo /// < item sorting type.
        )
    {
        OptimizeVaild();

        // The filter values are kept in fields because the filter predicates take only the item
        // and read them from here.
        curGameMode = gameModeFilter;
        curType = itemType;
        curKind = itemKind;
        curSort = itemSort;

        // When no filter applies, this is the stored list itself, so the sort below reorders the
        // inventory and the caller receives the live list.
        List<ItemBase> items = itemList;

        /// < filtering and extracting of playing modes.
        if (curGameMode != ItemStorageCategory.None)
        {
            items = Manage.Utility.Filter(items, FilteringByMode);
        }

        /// < kind-based filtering and extracting.
        if (itemKind != -1)
        {
            items = Manage.Utility.Filter(items, FilteringByKind);
        }

        /// < type-based filtering and extracting.
        if (curType != ItemEffectType.None)
        {
            items = Manage.Utility.Filter(items, FilteringByType);
        }

        /// < arrangement depending on a type of sorting.
        if (null != items)
        {
            items.Sort(SortingItems);
        }

        /// < the present result (if none, null).
        return (null == items || 0 >= items.Count) ? null : items;
    }



    public List<ItemBase> GetItems(ItemStorageCategory gameModeFilter, ItemSort itemSort = ItemSort.SortNo)
    {
        return GetItems(gameModeFilter, ItemEffectType.None, -1, itemSort);
    }
    public List<ItemBase> GetItems(ItemEffectType itemType, ItemSort itemSort = ItemSort.SortNo)
    {
        return GetItems(ItemStorageCategory.None, itemType, -1, itemSort);
    }
    public List<ItemBase> GetItems(int itemKind, ItemSort itemSort = ItemSort.SortNo)
    {
        return GetItems(ItemStorageCategory.None, ItemEffectType.None, itemKind, itemSort);
    }
    public List<ItemBase> GetItems(ItemStorageCategory gameModeFilter, ItemEffectType itemType, ItemSort itemSort = ItemSort.SortNo)
    {
        return GetItems(gameModeFilter, itemType, -1, itemSort);
    }
    public List<ItemBase> GetItems(ItemStorageCategory gameModeFilter, int itemKind, ItemSort itemSort = ItemSort.SortNo)
    {
        return GetItems(gameModeFilter, ItemEffectType.None, itemKind, itemSort);
    }
    public List<ItemBase> GetItems(ItemEffectType itemType, int itemKind, ItemSort itemSort = ItemSort.SortNo)
    {
        return GetItems(ItemStorageCategory.None, itemType, itemKind, itemSort);
    }
    public void OptimizeVaild()
    {
        /// Delete items that are no longer valid (e.g. expired)

        int index = itemList.Count - 1;
        if (index < 0) return;

        // Walking from the end keeps the remaining indices valid while DelItem removes entries
        // during the loop.
        for (; -1 < index; --index)
        {
            if (false == itemList[index].isValid)
            {
                DelItem(itemList[index].itemUID);
            }
        }
    }
    bool FilteringByMode(ItemBase itemBase)
    {
        return (curGameMode == itemBase.itemData.storageCategory) ? true : false;
    }
    bool FilteringByType(ItemBase itemBase)
    {
        return (curType == itemBase.itemData.itemEffectType) ? true : false;
    }
    bool FilteringByKind(ItemBase itemBase)
    {
        return (curKind == itemBase.itemData.itemKindTID) ? true : false;
    }
    int SortingItems(ItemBase lib, ItemBase rib)
    {
        // A null on either side reports "less than", which is not symmetric when both are null.
        if (null == lib || null == rib) return -1;

        int result = 0;
        result = CompareBySortNo(lib, rib);
        // Ties fall back to serial number, so equal entries sort in a fixed order rather than
        // depending on the sort algorithm.
        return (0 != result) ? result : CompareByUID(lib, rib);
    }
    int CompareByUID(ItemBase lib, ItemBase rib)
    {
        // Higher serial numbers come first, so for example serials 3, 9 and 5 sort as 9, 5, 3.
        if (lib.itemUID < rib.itemUID) return 1;
        else if (lib.itemUID >rib.itemUID) return -1;

        return 0;
    }
    int CompareBySortNo(ItemBase lib, ItemBase rib)
    {
        // Every pair compares equal here, so ordering currently rests entirely on the serial
        // number.
        return 0;
    }
}
