/*
 * Loads camera setups from the CameraData table and returns those that match a camera type at or
 * below a given level. LoadData rejects a file whose declared version is newer than the supported
 * one. It then parses each row into a CameraData in a fixed column order, with an optional
 * trailing shadow distance column. GatherFromTBL refills a list owned by the caller from the
 * loaded rows and reports whether anything matched.
 */
using System;
using System.Collections.Generic;


public class CameraDataTBL : Singleton<CameraDataTBL>, ITable
{
	private List<CameraData> lstData	= null;
	/// <summary>
	/// The highest table version this loader accepts.
	/// </summary>
	private int dataVersion = 1;
	
	public CameraDataTBL()
	{
		this.lstData	= new List<CameraData>();
	}
	
	public override string ToString()
	{
		return string.Format("CameraDataTBL({0})", this.lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "CameraData");
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader tblReader = new TableReader();
		if (!tblReader.Open(path, file))
		{
			return false;
		}
		
		// 버전 검사
		int dataVersion = 1;
		// If ReadVersion reports a version higher than the supported one (for example 2 against
		// 1), loading fails with a logged error. If ReadVersion returns false, this check passes
		// and the rows are still read.
		if (tblReader.ReadVersion(out dataVersion) && this.dataVersion < dataVersion)
		{
			Debug.LogErrorFormat("[TBL] {0} data version({1}) error!", ToString(), dataVersion);
			return false;
		}
		
		string[] arrayString;
		while (tblReader.ReadLine(out arrayString))
		{
			CameraData data	= new CameraData();
			
			// Columns in order: no, name, action, type, level, position x/y/z, rotation x/y/z,
			// fov, near, far, activeName, activeCatcherArm, animation clip, offset x/y/z, damping.
			// That is 21 required columns, with shadowDistance as an optional 22nd. Enum columns
			// go through Enum.Parse, which accepts a member name or a number.
			int index        = 0;
			data.no          = int.Parse(arrayString[index++]);
			data.name        = arrayString[index++];
			data.action      = (CameraActionType)System.Enum.Parse(typeof(CameraActionType), arrayString[index++]);
			data.type        = (CameraType)System.Enum.Parse(typeof(CameraType)  , arrayString[index++]);
			data.level       = (CameraLevel)System.Enum.Parse(typeof(CameraLevel), arrayString[index++]);
			data.position.x  = float.Parse(arrayString[index++], System.Globalization.CultureInfo.InvariantCulture);
			data.position.y  = float.Parse(arrayString[index++], System.Globalization.CultureInfo.InvariantCulture);
			data.position.z  = float.Parse(arrayString[index++], System.Globalization.CultureInfo.InvariantCulture);
			data.rotation.x  = float.Parse(arrayString[index++], System.Globalization.CultureInfo.InvariantCulture);
			data.rotation.y  = float.Parse(arrayString[index++], System.Globalization.CultureInfo.InvariantCulture);
			data.rotation.z  = float.Parse(arrayString[index++], System.Globalization.CultureInfo.InvariantCulture);
			data.fov         = float.Parse(arrayString[index++], System.Globalization.CultureInfo.InvariantCulture);
			data.near        = float.Parse(arrayString[index++], System.Globalization.CultureInfo.InvariantCulture);
			data.far         = float.Parse(arrayString[index++], System.Globalization.CultureInfo.InvariantCulture);
			data.activeName  = bool.Parse(arrayString[index++]);
			data.activeCatcherArm = bool.Parse(arrayString[index++]);
			data.animationClip    = arrayString[index++];
			// A "-" in the clip column means there is no clip, and it is stored as null.
			if (data.animationClip == "-")
			{
				data.animationClip = null;
			}
			data.offset.x         = float.Parse(arrayString[index++], System.Globalization.CultureInfo.InvariantCulture);
			data.offset.y         = float.Parse(arrayString[index++], System.Globalization.CultureInfo.InvariantCulture);
			data.offset.z         = float.Parse(arrayString[index++], System.Globalization.CultureInfo.InvariantCulture);
			data.damping		  = float.Parse(arrayString[index++], System.Globalization.CultureInfo.InvariantCulture);
			// 버전 이상에서만 로드 하지않아도 됨
			if (index < arrayString.Length)
			{
				data.shadowDistance		= float.Parse(arrayString[index++], System.Globalization.CultureInfo.InvariantCulture);
			}
			
			lstData.Add(data);
		}
		
		tblReader.Close();
		
		return true;
	}
	
	/// <summary>
	/// Clears datList first, so anything the caller put there is lost. It then adds, in table
	/// order, each row whose type equals camType and whose level is at or below camLevel by
	/// underlying enum value. Returns true only when at least one row was added.
	/// </summary>
	public static bool GatherFromTBL(CameraType camType, CameraLevel camLevel, List<CameraData> datList)
	{
		datList.Clear();
		
		List<CameraData> lstData	= CameraDataTBL.Inst.lstData;
		foreach (CameraData data in lstData)
			if (data.type == camType && data.level <= camLevel)
				datList.Add(data);
		
		return (datList.Count <= 0)? false : true;
	}
}
