/*
 * Loads player special-skill rows into a dictionary keyed by tID and returns them by that key.
 * Each row has fourteen scalar columns, then three stat bonus triples, then the next-level TID and
 * the icon name, twenty-five columns in all. GetData logs an error and returns null for an unknown
 * tID.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyClubPlayerSkillListTBL : Singleton<MyClubPlayerSkillListTBL>, ITable
{
    private Dictionary<int, MyClubPlayerSkillListData> dicData;

    public MyClubPlayerSkillListTBL()
    {
        dicData = new Dictionary<int, MyClubPlayerSkillListData>();
    }

    public bool Initialize()
    {
        return LoadData("TBL", "MyClubPlayerSkillList");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (reader.Open(path, file) == false)
        {
            return false;
        }

        string[] values;
        while (reader.ReadLine(out values))
        {
            MyClubPlayerSkillListData data = new MyClubPlayerSkillListData();
            int i = 0;

            data.tID = int.Parse(values[i++]);
            data.groupID = int.Parse(values[i++]);
            data.nameTID = int.Parse(values[i++]);
            // The description column comes before the position type in the file, which is the
            // reverse of the field order in the data class.
            data.descTID = int.Parse(values[i++]);
            data.posType = (MyClubPlayerSkillListData.PosType)int.Parse(values[i++]);
            data.grade = int.Parse(values[i++]);
            data.condition = int.Parse(values[i++]);
            data.conditionValue = int.Parse(values[i++]);
            data.defaultLevel = int.Parse(values[i++]);
            data.level = int.Parse(values[i++]);
            data.activeCondition1 = int.Parse(values[i++]);
            data.activeValue1 = int.Parse(values[i++]);
            data.activeCondition2 = int.Parse(values[i++]);
            data.activeValue2 = int.Parse(values[i++]);

            // Each of the three bonus slots reads a name TID, a stat id and a value; the stat id
            // is cast to PlayerDetailStat without a range check.
            for (int j = 0; j < data.addStat.Length; j++)
            {
                data.addStat[j] = new MyClubPlayerSkillListData.AddStat();
                data.addStat[j].nameTID = int.Parse(values[i++]);
                int addStat = int.Parse(values[i++]);
                int addStatValue = int.Parse(values[i++]);
                data.addStat[j].addStatData = new AddStatData((PlayerDetailStat)addStat, addStatValue);
            }
            data.nextLevelTID = int.Parse(values[i++]);
            data.icon = values[i++];
            // tID must be unique, because Dictionary.Add throws ArgumentException on a repeated
            // key, which ends the load with an exception instead of returning false.
            dicData.Add(data.tID, data);
        }

        reader.Close();

        return true;
    }

    static public MyClubPlayerSkillListData GetData(int tID)
    {
        MyClubPlayerSkillListData data = null;
        if (!Inst.dicData.TryGetValue(tID, out data))
        {
            Debug.LogErrorFormat("[TBL] {0} : tID {1} is not exists!", Inst.ToString(), tID);
        }
        return data;
    }

}
