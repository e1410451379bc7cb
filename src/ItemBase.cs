/// <summary>
/// One inventory item the account holds: its serial number (UID) and an amount of one item row,
/// valid while it holds some and its period, if it has one, has not run out.
/// </summary>
public class ItemBase
{
    /// <summary> The held amount, with the item's period when it has one. </summary>
    public class Unit : ItemUnitEx
    {
        public Unit(int itemTID, long itemCount) : base(itemTID, itemCount) { }

        /// <summary> Null when the item has no period. </summary>
        public ExpireTimer expireTimer { get; private set; }

        /// <summary> An expireType above 0 starts a period of expireMinute minutes; 0 takes the period away. </summary>
        public void SetExprie(int expireType, int expireMinute)
        {
            expireTimer = null;
            if (0 >= expireType)
                return;
            expireTimer = new ExpireTimer();
            expireTimer.Active(expireMinute * 60);
        }
    }

    public int itemUID { get; private set; }
    public Unit itemUnit { get; private set; }

    public int itemTID { get { return itemUnit.itemTID; } }
    public int itemCount { get { return (int)itemUnit.itemCount; } }
    public ItemData itemData { get { return itemUnit.itemData; } }

    /// <summary> Seconds left of the item's period; 0 for an item without one. </summary>
    public int expireSec { get { return null == itemUnit.expireTimer ? 0 : (int)itemUnit.expireTimer.totalSeconds; } }

    public bool isValid { get { return 0 < itemCount && (null == itemUnit.expireTimer || !itemUnit.expireTimer.isExpire); } }

    /// <summary>
    /// A new item; null when the UID or TID names nothing. An expireType above 0 gives the item a
    /// period of expireTime minutes.
    /// </summary>
    public static ItemBase Build(int itemUID, int itemTID, int itemCount, int expireType, int expireTime, int itemEffectTID)
    {
        if (0 >= itemUID || 0 >= itemTID)
            return null;

        var item = new ItemBase();
        item.itemUID = itemUID;
        item.itemUnit = new Unit(itemTID, itemCount);
        item.itemUnit.SetExprie(expireType, expireTime);
        return item;
    }

    public void AddCount(int count)
    {
        itemUnit.AddCount(count);
    }

    public void UseItem(int count)
    {
        itemUnit.AddCount(-count);
    }
}
