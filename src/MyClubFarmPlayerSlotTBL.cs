/*
 * Loads farm slot rows keyed by slot number. GetData serves them statically, logs an error and
 * returns null for a missing slot, and count gives the number of rows loaded.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyClubFarmPlayerSlotData
{
    public int slotNo;
    public bool isActive;
    public MoneyType moneyType;
    public int moneyValue;
}

/// <summary>
/// Farm player slots: open or not, and the price.
/// Loaded from TBL/MyClubFarmPlayerSlot, one row each: slotNo, isActive, moneyType, moneyValue.
/// </summary>
public class MyClubFarmPlayerSlotTBL : Singleton<MyClubFarmPlayerSlotTBL>, ITable
{
    private Dictionary<int, MyClubFarmPlayerSlotData> dicData = new Dictionary<int, MyClubFarmPlayerSlotData>();

    public override string ToString()
    {
        return string.Format("MyClubFarmPlayerSlotTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "MyClubFarmPlayerSlot");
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
            MyClubFarmPlayerSlotData data = new MyClubFarmPlayerSlotData();
            int i = 0;
            data.slotNo = int.Parse(line[i++]);
            // Only the value 1 means active; 0, 2 or any other number reads as false.
            data.isActive = 1 == int.Parse(line[i++]);
            // The integer is cast without any check, so a number outside MoneyType's members still
            // becomes a MoneyType value.
            data.moneyType = (MoneyType)int.Parse(line[i++]);
            data.moneyValue = int.Parse(line[i++]);
            // A repeated slot number makes Add throw, which ends the load.
            dicData.Add(data.slotNo, data);
        }

        reader.Close();
        return true;
    }

    public static MyClubFarmPlayerSlotData GetData(int slotNo)
    {
        MyClubFarmPlayerSlotData data = null;
        // The log names the table through ToString with its row count, for example
        // "MyClubFarmPlayerSlotTBL(4)", followed by the missing slot number.
        if (false == Singleton<MyClubFarmPlayerSlotTBL>.Inst.dicData.TryGetValue(slotNo, out data))
            Debug.LogErrorFormat("[TBL] {0} : slotNo({1}) is not exists!", Singleton<MyClubFarmPlayerSlotTBL>.Inst.ToString(), slotNo);
        // The caller gets null for a missing slot and must check for it.
        return data;
    }

    public int count { get { return dicData.Count; } }
}
