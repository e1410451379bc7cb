/*
 * Loads the DHitCatchMotion_Dynamic_Ground table into a list of hit-catch conditions. Each row
 * starts with an index, a result and a count n, followed by n pairs of condition type name and
 * integer parameter, which fill two parallel lists. GetData returns the loaded list itself, in row
 * order.
 */
using System.Collections.Generic;
using Gong.Mechanism;

public class DHitCatchCondition
{
	public int Index;
	public int Result;
	public int Count;
	/// <summary>
	/// ConditionType[i] pairs with ConditionParam[i], and both lists end up with Count entries.
	/// </summary>
	public List<HIT_CATCH_CONDITION_TYPE> ConditionType = new List<HIT_CATCH_CONDITION_TYPE>();
	public List<int> ConditionParam = new List<int>();
}

public class DHitCatchMotion_Dynamic_GroundTBL : Singleton<DHitCatchMotion_Dynamic_GroundTBL>, ITable
{
	/// <summary>
	/// Created when the field is initialized. Destroy leaves it untouched, so a second Initialize
	/// appends to the rows already loaded.
	/// </summary>
	private List<DHitCatchCondition> lstData	= new List<DHitCatchCondition>();

	public DHitCatchMotion_Dynamic_GroundTBL()
	{
		// do nothing.
	}

	public override string ToString()
	{
		return string.Format("DHitCatchMotion_Dynamic_Ground({0})", this.lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "DHitCatchMotion_Dynamic_Ground");
	}

	public void Destroy()
	{
		// do nothing.
	}

	private bool LoadData(string path, string file)
	{
		TableReader tblReader = new TableReader();
		if (!tblReader.Open(path, file))
		{
			return false;
		}

		string[] arrayString;
		while (tblReader.ReadLine(out arrayString))
		{
			DHitCatchCondition data	= new DHitCatchCondition();
			data.Index = int.Parse(arrayString[0]);
			data.Result = int.Parse(arrayString[1]);
			data.Count = int.Parse(arrayString[2]);

			// The pairs start at column 3. For example, a count of 2 reads columns 3 to 6 as type,
			// param, type, param.
			int index = 3;
			for (int i = 0; i < data.Count; ++i)
			{
				data.ConditionType.Add((HIT_CATCH_CONDITION_TYPE)System.Enum.Parse(typeof(HIT_CATCH_CONDITION_TYPE), arrayString[index++]));
				data.ConditionParam.Add(int.Parse(arrayString[index++]));
			}

			lstData.Add(data);
		}

		tblReader.Close();
		return true;
	}
	
	/// <summary>
	/// Returns the live list rather than a copy.
	/// </summary>
	public static List<DHitCatchCondition> GetData()
	{
		return Singleton<DHitCatchMotion_Dynamic_GroundTBL>.Inst.lstData;
	}
}
