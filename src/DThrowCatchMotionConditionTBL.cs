/*
 * Loads the DThrowCatchMotionCondition table into a list of rows in file order. GetData returns
 * that live list through the singleton instance. Unlike the hit-catch tables, each row has an
 * extra Priority column. The constructor creates the list, Initialize fills it and Destroy empties
 * it.
 */
using System;
using System.Collections.Generic;


public class DThrowCatchMotionConditionTBL : Singleton<DThrowCatchMotionConditionTBL>,ITable
{
    List<DThrowCatchMotionCondition>	lstData;

    
	public DThrowCatchMotionConditionTBL()
	{
	    lstData = new List<DThrowCatchMotionCondition>();
	}

    public override string ToString()
    {
        return string.Format("DThrowCatchMotionConditionTBL({0})", lstData.Count);
    }

	public bool Initialize()
	{
		return LoadData("TBL", "DThrowCatchMotionCondition");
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
			DThrowCatchMotionCondition	data = new DThrowCatchMotionCondition();
            
            data.Index = int.Parse(index[0]);
            data.Result = int.Parse(index[1]);
            data.Priority = int.Parse(index[2]);
            data.Count = int.Parse(index[3]);
		    
            // Priority takes column 2 and Count column 3, so pairs begin at 4. With Count 2 the
            // pairs sit at columns 4–5 and 6–7, and a row needs 4 + 2 × Count fields.
            int	Idx = 4;
            for (int i = 0; i < data.Count; ++i)
            {
                // Type cells must name a THROW_CATCH_CONDITION_TYPE member or be a number, or the
                // parse throws.
                data.ConditionType.Add( (THROW_CATCH_CONDITION_TYPE)Enum.Parse(typeof(THROW_CATCH_CONDITION_TYPE), index[Idx++]) );
                data.ConditionParam.Add(int.Parse(index[Idx++]));
            }

            lstData.Add(data);
		}
        reader.Close();
		return true;
	}

    public static List<DThrowCatchMotionCondition> GetData()
    {
        return Inst.lstData;
    }
}
