using System.Collections.Generic;

/// <summary>
/// An amount of one item (a table row's reward, a server grant). Valid when it names an item and
/// holds some of it.
/// </summary>
public class ItemUnit
{
    public int itemTID;
    public long itemCount;

    public ItemUnit(int itemTID, long itemCount)
    {
        this.itemTID = itemTID;
        this.itemCount = itemCount;
    }

    public bool isValid { get { return 0 < itemTID && 0 < itemCount; } }

    public ItemUnit Clone()
    {
        return new ItemUnit(itemTID, itemCount);
    }

    public void AddCount(long count)
    {
        itemCount += count;
    }
}

/// <summary>
/// An amount of one item together with its ItemTBL row.
/// </summary>
public class ItemUnitEx : ItemUnit
{
    public ItemUnitEx() : base(0, 0)
    {
    }

    public ItemUnitEx(int itemTID, long itemCount) : base(itemTID, itemCount)
    {
    }

    public ItemData itemData { get { return 0 < itemTID ? ItemTBL.GetData(itemTID) : null; } }
    public int itemEffectTID { get { return null == itemData ? 0 : itemData.itemEffectValue; } }
}

/// <summary>
/// The items one action gives, in the order they came.
/// </summary>
public class ItemUnits
{
    readonly List<ItemUnitEx> list;

    public ItemUnits()
    {
        list = new List<ItemUnitEx>();
    }

    public ItemUnits(int capacity)
    {
        list = new List<ItemUnitEx>(capacity);
    }

    public int count { get { return list.Count; } }
    public ItemUnitEx this[int index] { get { return list[index]; } }

    public void Add(ItemUnitEx item)
    {
        list.Add(item);
    }
}
