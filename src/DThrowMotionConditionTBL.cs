/*
 * Loads the DThrowMotionCondition table into a list of DThrowCondition rows in file order. GetData
 * returns that live list through the singleton instance. Destroy leaves the rows in place, so the
 * list lasts as long as the instance does.
 */
using System;
using System.Collections.Generic;
using Gong.Mechanism;

public class DThrowMotionConditionTBL : Singleton<DThrowMotionConditionTBL>,ITable
{
   	List<DThrowCondition>	lstData = new List<DThrowCondition>();
	public override string ToString()
    {
        return string.Format("DThrowMotionCondition({0})", lstData.Count);
    }

	public bool Initialize()
	{
		return LoadData("TBL", "DThrowMotionCondition");
	}

	public void Destroy()
	{
	}

	bool LoadData(string path, string file)
	{
		TableReader	reader = new TableReader();
		if (!reader.Open(path, file))
			return false;

		string[]	index;
		while (reader.ReadLine(out index)) {
			DThrowCondition item = new DThrowCondition();
			
			item.Index = int.Parse( index[0] );
			item.Result = int.Parse( index[1] );
            item.DoubleStepID = int.Parse(index[2]);
			item.Count = int.Parse( index[3] );
			// DoubleStepID fills column 2 and Count column 3, so pairs begin at column 4. Count 3
			// reads columns 4 through 9.
			int Idx=4;
			for(int i=0;i<item.Count;i++)
			{
				// The type cell must name a THROW_CONDITION_TYPE member or be a number, or
				// Enum.Parse throws.
				item.ConditionType.Add((Gong.Mechanism.THROW_CONDITION_TYPE)Enum.Parse( typeof(Gong.Mechanism.THROW_CONDITION_TYPE), index[Idx++]));
				item.ConditionParam.Add(int.Parse( index[Idx++] ));
			}
			lstData.Add(item);
		}
		
		reader.Close();
		return true;
	}

    public static List<DThrowCondition> GetData()
    {
        return Inst.lstData;
    }
}
