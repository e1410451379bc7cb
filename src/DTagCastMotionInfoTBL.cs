/*
 * Loads the DTagCastMotionInfo table into a dictionary keyed by the first column, and GetData
 * returns rows by that key, or null when the key is absent. Destroy clears the dictionary, which a
 * repeat Initialize needs because Dictionary.Add throws on a key already present.
 */
using System;
using System.Collections.Generic;

public class DTagCastMotionInfoTBL : Singleton<DTagCastMotionInfoTBL>,ITable
{
   	Dictionary<int, DTagCastMotionInfo>	lstData = new Dictionary<int, DTagCastMotionInfo>();
	public override string ToString()
    {
        return string.Format("DTagCastMotionInfoTBL({0})", lstData.Count);
    }

	public bool Initialize()
	{
		return LoadData("TBL", "DTagCastMotionInfo");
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
		while (reader.ReadLine(out index)) {
			DTagCastMotionInfo item = new DTagCastMotionInfo();
			
			int key = int.Parse( index[0] );
			item.ParameterValue = key;
			item.MotionName = index[1];
			// Parsed with the invariant culture, so decimals always use '.'. "1.5" reads as 1.5 on
			// any device.
			item.MotionTime = float.Parse( index[2] , System.Globalization.CultureInfo.InvariantCulture);
			item.DelayTime = float.Parse( index[3] , System.Globalization.CultureInfo.InvariantCulture);
			lstData.Add(key, item);
		}
		
		reader.Close();
		return true;
	}

    public static DTagCastMotionInfo GetData(int parameterValue)
    {
        DTagCastMotionInfo data = null;

        if (Inst.lstData.TryGetValue(parameterValue, out data))
        {
            return data;
        }

        return null;
    }
}
