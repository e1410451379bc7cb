/*
 * Loads the DHitCatchMotionInfo table from the TBL path into a dictionary keyed by each row's
 * first column, and returns rows by that key. Initialize fills the dictionary through LoadData.
 * The static GetData reads it through the singleton instance. Destroy empties it so a later
 * Initialize can reload.
 */
using System;
using System.Collections.Generic;

public class DHitCatchMotionInfoTBL : Singleton<DHitCatchMotionInfoTBL>,ITable
{
   	/// <summary>
   	/// Keyed by ParameterValue. Dictionary.Add throws on a repeated key, so first columns must be
   	/// unique, and Initialize cannot run twice without Destroy in between.
   	/// </summary>
   	Dictionary<int, DHitCatchMotionInfo>	lstData = new Dictionary<int, DHitCatchMotionInfo>();
	public override string ToString()
    {
        return string.Format("DHitCatchMotionInfoTBL({0})", lstData.Count);
    }

	public bool Initialize()
	{
		return LoadData("TBL", "DHitCatchMotionInfo");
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
			DHitCatchMotionInfo item = new DHitCatchMotionInfo();
			
			int key = int.Parse( index[0] );
			item.ParameterValue = key;
			item.MotionName = index[1];
			// InvariantCulture makes '.' the decimal mark on every device, so "0.25" reads as 0.25
			// even where the system culture uses a comma.
			item.MotionTime = float.Parse( index[2] , System.Globalization.CultureInfo.InvariantCulture);
			item.DelayTime = float.Parse( index[3] , System.Globalization.CultureInfo.InvariantCulture);
			item.CommonEndMotionTime = float.Parse( index[4] , System.Globalization.CultureInfo.InvariantCulture);
			item.HasEndMotion = int.Parse( index[5] );
			item.MoveType = int.Parse( index[6] );
			item.RunMotion = int.Parse( index[7] );
			item.RotateType = int.Parse( index[8] );
			item.ActStartPosAdjustX = float.Parse( index[9] , System.Globalization.CultureInfo.InvariantCulture);
			item.ActStartPosAdjustZ = float.Parse( index[10] , System.Globalization.CultureInfo.InvariantCulture);
			item.CatchPosAdjustX = float.Parse( index[11] , System.Globalization.CultureInfo.InvariantCulture);
			item.CatchPosAdjustZ = float.Parse( index[12] , System.Globalization.CultureInfo.InvariantCulture);
			item.ActStartAdjustDist = float.Parse( index[13] , System.Globalization.CultureInfo.InvariantCulture);
			item.DelayRotateType = int.Parse(index[14]);
			lstData.Add(key, item);
		}
		
		reader.Close();
		return true;
	}

    public static DHitCatchMotionInfo GetData(int parameterValue)
    {
        DHitCatchMotionInfo data = null;

        // An unknown key gives null rather than an exception, so callers must check the result.
        if (Inst.lstData.TryGetValue(parameterValue, out data))
        {
            return data;
        }

        return null;
    }
}
