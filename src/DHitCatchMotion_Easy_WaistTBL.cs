/*
 * Reads the DHitCatchMotion_Easy_Waist table into a list of DHitCatchCondition rows, kept in file
 * order. GetData exposes that list through the singleton instance. Initialize must run before
 * lookups, and Destroy leaves the rows in place.
 */
using System;
using System.Collections.Generic;
using Gong.Mechanism;

public class DHitCatchMotion_Easy_WaistTBL : Singleton<DHitCatchMotion_Easy_WaistTBL>,ITable
{
    List<DHitCatchCondition> lstData = new List<DHitCatchCondition>();
    public override string ToString()
    {
        return string.Format("DHitCatchMotion_Easy_Waist({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "DHitCatchMotion_Easy_Waist");
    }

    public void Destroy()
    {
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file))
            return false;

        string[] index;


        while(reader.ReadLine(out index))
        {
            DHitCatchCondition data = new DHitCatchCondition();

            data.Index = int.Parse(index[0]);
            data.Result = int.Parse(index[1]);
            data.Count = int.Parse(index[2]);
            
            // Columns 0 to 2 are index, result and Count, so the pairs begin at 3. With Count 3,
            // pairs sit at 3–4, 5–6 and 7–8.
            int Idx = 3;
            for(int i = 0; i < data.Count;++i)
            {
                // A type cell must match a member name of HIT_CATCH_CONDITION_TYPE or be a number,
                // or the parse throws.
                data.ConditionType.Add((HIT_CATCH_CONDITION_TYPE)Enum.Parse(typeof(HIT_CATCH_CONDITION_TYPE), index[Idx++]));
                data.ConditionParam.Add(int.Parse(index[Idx++]));
            }

            lstData.Add(data);
            
        }
        reader.Close();
        return true;
    }

    public static List<DHitCatchCondition> GetData()
    {
        return Inst.lstData;
    }
}
