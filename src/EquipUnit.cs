/*
 * Holds one equipment slot: an item ID and its table data. The slot counts as equipped only while
 * the data is non-null. Setting by ID looks the data up in the equipment table, and a non-positive
 * ID or missing data resets the unit to zeros.
 */
using UnityEngine;

public class EquipUnit
{
    public EquipUnit() { Reset(); }

    public int uniqueID { get; private set; }
    public int equipID { get; private set; }
    public PlayerEquipData equipData { get; private set; }
    public bool isEquip { get { return null != equipData; } }

    public void OnDestroy() { Reset(); }

    public EquipUnit Clone()
    {
        var clone = new EquipUnit();
        clone.uniqueID = uniqueID;
        clone.equipID = equipID;
        clone.equipData = equipData;
        return clone;
    }

    /// <summary>
    /// Set does not touch uniqueID. When the table lookup returns null, Set(PlayerEquipData) resets
    /// the unit, which also zeroes uniqueID.
    /// </summary>
    public void Set(int equipID)
    {
        if (0 < equipID)
        {
            var equipData = EquipListTBL.GetData(equipID);
            Set(equipData);
        }
        else
        {
            Reset();
        }
    }

    public void Set(PlayerEquipData equipData)
    {
        if (null != equipData)
        {
            this.equipID = equipData.TID;
            this.equipData = equipData;
        }
        else
        {
            Reset();
        }
    }

    public void Reset()
    {
        uniqueID = 0;
        equipID = 0;
        equipData = null;
    }
}
