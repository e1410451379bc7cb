/*
 * Loads one row of integer settings into a fixed-size array indexed by the
 * ConditionCommonDefineData enum. The array length is set from ConditionCommonDefineData.Max at
 * construction. LoadData reads only the first row and puts column i into slot i, and GetData reads
 * a slot on the singleton instance. Destroy leaves the array untouched.
 */
using UnityEngine;

/// <summary>
/// ConditionCommonDefineTBL
/// </summary>
public class ConditionCommonDefineTBL : Singleton<ConditionCommonDefineTBL>, ITable
{
    private int[]		    	data;

	public ConditionCommonDefineTBL() : base()
	{
		data = new int[(int)ConditionCommonDefineData.Max];
	}

	public new string ToString() { return string.Format("ConditionCommonDefineTBL({0})", data.Length); }

	public bool Initialize()
	{
		return LoadData("TBL", "ConditionCommonDefine");
	}

	public void Destroy()
	{
	}
    
	private bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
		{
			return false;
		}

		string[] stringBuf;
        // Only the first line is read; any later rows are ignored.
        if (reader.ReadLine(out stringBuf))
        {
            for (int i = 0; i < stringBuf.Length; i++)
            {
                // A column past the array length is logged and skipped. For example, if Max is 5
                // and the row has 7 columns, columns 5 and 6 are logged. Slots with no matching
                // column keep the default value 0.
                if (!AddData(i, int.Parse(stringBuf[i])))
                {
                    Debug.LogErrorFormat("[TBL] {0} : data({1}) add failed!", ToString(), (ConditionCommonDefineData)i);
                }
            }
        }

		reader.Close();
		return true;
	}

	/// <summary>
	/// AddData
	/// </summary>
	private bool AddData(int index, int value)
	{
		if (0 <= index && index < data.Length)
		{
            data[index] = value;
			return true;
		}

		return false;
	}

	/// <summary>
	/// GetData
	/// </summary>
    public static int GetData(ConditionCommonDefineData ruleValue)
	{
        // An enum value at or past the array length logs an error and returns 0 instead of
        // indexing.
        if (Singleton<ConditionCommonDefineTBL>.Inst.data.Length <= (int)ruleValue)
		{
			Debug.LogErrorFormat("[TBL] {0} : rule({1}) find failed!", Singleton<ConditionCommonDefineTBL>.Inst.ToString(), ruleValue);
			return 0;
		}

        return Singleton<ConditionCommonDefineTBL>.Inst.data[(int)ruleValue];
	}
}
