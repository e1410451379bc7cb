/*
 * Loads the DTagCastMotionCondition table into a list of condition rows in file order, and returns
 * the whole list from GetData through the singleton instance. The constructor creates the list,
 * Initialize fills it and Destroy empties it.
 */
using System;
using System.Collections.Generic;


public class DTagCastMotionConditionTBL : Singleton<DTagCastMotionConditionTBL>,ITable
{
    List<DTagCastMotionCondition>	lstData;

    
	public DTagCastMotionConditionTBL()
	{
	    lstData = new List<DTagCastMotionCondition>();
	}

    public override string ToString()
    {
        return string.Format("DTagCastMotionConditionTBL({0})", lstData.Count);
    }

	public bool Initialize()
	{
		return LoadData("TBL", "DTagCastMotionCondition");
	}

	public void Destroy()
	{
		lstData.Clear ();
	}

	bool LoadData(string path, string file)
	{
		TableReader	reader = new TableReader();
		if (!reader.Open(path, file))
			return false;
		
		string[]	index;

        while (reader.ReadLine(out index))
		{
			DTagCastMotionCondition	data = new DTagCastMotionCondition();
            
			data.Index   = int.Parse(index[0]);
			data.Result   = int.Parse(index[1]);
			data.Count = int.Parse(index[2]);
		    
            // Pairs start at column 3 and take two columns each, type then parameter. Count 1
            // reads columns 3 and 4, and Count 0 or less adds no conditions.
            int	Idx = 3;
            for (int i = 0; i < data.Count; ++i)
            {
                // Enum.Parse accepts a TAG_CAST_CONDITION_TYPE member name or a number. Other text
                // throws.
                data.ConditionType.Add((TAG_CAST_CONDITION_TYPE)Enum.Parse(typeof(TAG_CAST_CONDITION_TYPE), index[Idx++]));
                data.ConditionParam.Add(int.Parse(index[Idx++]));
            }

            lstData.Add(data);
		}
        reader.Close();
		return true;
	}

    public static List<DTagCastMotionCondition> GetData()
    {
        return Inst.lstData;
    }
}
