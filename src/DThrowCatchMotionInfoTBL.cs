/*
 * Loads the DThrowCatchMotionInfo table into a dictionary keyed by the first column. GetData looks
 * a row up by that key, while GetDataByIdx finds a row by its position in enumeration. Initialize
 * fills the dictionary and Destroy clears it. A second Initialize without Destroy would throw,
 * because Dictionary.Add rejects an existing key.
 */
using System;
using System.Collections.Generic;

public class DThrowCatchMotionInfoTBL : Singleton<DThrowCatchMotionInfoTBL>,ITable
{
   	Dictionary<int, DThrowCatchMotionInfo>	lstData = new Dictionary<int, DThrowCatchMotionInfo>();
	public override string ToString()
    {
        return string.Format("DThrowCatchMotionInfoTBL({0})", lstData.Count);
    }

	public bool Initialize()
	{
		return LoadData("TBL", "DThrowCatchMotionInfo");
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
			DThrowCatchMotionInfo item = new DThrowCatchMotionInfo();
			
			int key = int.Parse( index[0] );
			item.ParameterValue = key;
			item.MotionName = index[1];
			item.MotionTime = float.Parse( index[2] , System.Globalization.CultureInfo.InvariantCulture);
			item.DelayTime = float.Parse( index[3] , System.Globalization.CultureInfo.InvariantCulture);
			// A flag is true only when the cell is exactly 1. "0" and "2" both give false, and a
			// non-number throws.
			item.OriginalDelayMotion = int.Parse( index[4] ) == 1;
			item.OriginalEndMotion = int.Parse( index[5] ) == 1;
			item.AttachToHand = int.Parse( index[6] ) == 1;
			item.CatchPosAdjust = int.Parse( index[7] ) == 1;
			// The adjustments use the invariant culture, so "0.5" is 0.5 on every device.
			item.XAdjust = float.Parse( index[8] , System.Globalization.CultureInfo.InvariantCulture);
			item.YAdjust = float.Parse( index[9] , System.Globalization.CultureInfo.InvariantCulture);
			item.ZAdjust = float.Parse( index[10] , System.Globalization.CultureInfo.InvariantCulture);
			item.AdjustCalcType = int.Parse( index[11] );
			lstData.Add(key, item);
		}
		
		reader.Close();
		return true;
	}

    public static DThrowCatchMotionInfo GetData(int parameterValue)
    {
        DThrowCatchMotionInfo data = null;

        if (Inst.lstData.TryGetValue(parameterValue, out data))
        {
            return data;
        }

        return null;
    }

    /// <summary>
    /// Walks the dictionary's values, counting until it reaches idx, so the cost grows with idx and
    /// the position follows the dictionary's enumeration order. A negative idx, or one at or past
    /// the row count, returns null. With 3 rows, idx 2 gives the third value and idx 3 gives null.
    /// </summary>
    public static DThrowCatchMotionInfo GetDataByIdx(int idx)
    {
        int i = 0;
        foreach(DThrowCatchMotionInfo info in Inst.lstData.Values)
        {
            if (i == idx)
            {
                return info;
            }
            ++i;
        }

        return null;
    }
}
