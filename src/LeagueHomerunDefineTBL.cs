/*
 * Holds a fixed array of integer settings indexed by LeagueHomerunDefine values. Only the first
 * row of the LeagueHomerunDefine table is read, with column i stored in slot i. GetData returns a
 * slot, or 0 when the value is past the array.
 */
using UnityEngine;

public class LeagueHomerunDefineTBL : Singleton<LeagueHomerunDefineTBL>, ITable
{
	#region Variables

	private int[] data;

	#endregion

	#region Construct

	public LeagueHomerunDefineTBL()
	{
		data = new int[(int)LeagueHomerunDefine.Max];
	}

	#endregion

	#region Load

	public string ToString()
	{
		return string.Format("LeagueHomerunDefineTBL({0})",
			data.Length
		);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "LeagueHomerunDefine");
	}

	/// <summary>
	/// Values are left in place; the next Initialize overwrites them.
	/// </summary>
	public void Destroy()
	{
	}

	private bool LoadData(string path, string file)
	{
		var reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] line;
		// Only one row is read, and any later rows are ignored. Columns beyond the array's length
		// are logged and skipped. Slots with no column keep 0.
		if (reader.ReadLine(out line)) {

			for (int i = 0; i < line.Length; ++i)
			{
				if (!AddData(i, int.Parse(line[i])))
				{
					Debug.LogErrorFormat("[TBL] {0} : data({1}) add failed!", ToString(), (LeagueHomerunDefine)i);
				}
			}
		}
		reader.Close();
		return true;
	}

	private bool AddData(int index, int value)
	{
		if (0 <= index && index < data.Length) {
			data [index] = value;
			return true;
		}
		return false;
	}

	#endregion

	#region Data

	/// <summary>
	/// Type values at or above the array length log an error and return 0, so a 0 result can mean
	/// either a stored 0 or a missing entry.
	/// </summary>
	public static int GetData(LeagueHomerunDefine type)
	{
		if (Singleton<LeagueHomerunDefineTBL>.Inst.data.Length <= (int)type) {
			Debug.LogErrorFormat ("[TBL] {0} : data({1}) find failed!",
				Singleton<LeagueHomerunDefineTBL>.Inst.ToString (),
				type);
			return 0;
		}

		return Singleton<LeagueHomerunDefineTBL>.Inst.data [(int)type];
	}

	#endregion
}
