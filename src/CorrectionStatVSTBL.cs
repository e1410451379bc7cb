/*
 * Reads the CorrectionStatVs table as a list of floats, one per row from the first column, and
 * looks them up by plain integer index. No row count is required, so any number of rows loads
 * successfully.
 */
using System.Collections.Generic;

public class CorrectionStatVSTBL : Singleton<CorrectionStatVSTBL>, ITable
{
	//순서 고정
	//같은 순서에 대한 규칙값을 가져간다.
	private List<float> data	= null;

	public CorrectionStatVSTBL()
	{
		this.data	= new List<float>();
	}

	public override string ToString()
	{
		return string.Format("CorrectionStatVSTBL({0})", this.data.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "CorrectionStatVs");
	}

	public void Destroy()
	{
		data.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader tblReader	= new TableReader();
		if (!tblReader.Open(path, file))
		{
			return false;
		}

		string[] arrayString;

		// Rows are appended to whatever is already in the list, so Destroy should come before any
		// reload.
		while ((tblReader.ReadLine(out arrayString)))
		{
			data.Add(float.Parse(arrayString[0], System.Globalization.CultureInfo.InvariantCulture));
		}

		tblReader.Close();

		// With no count check, an empty table also counts as success.
		return true;
	}
	
	/// <summary>
	/// An index at or past Count logs and returns 0f; for example, with 5 rows GetData(5) returns
	/// 0f.
	/// </summary>
	public static float GetData(int index)
	{
		if (Singleton<CorrectionStatVSTBL>.Inst.data.Count <= index)
		{
			Debug.LogErrorFormat("[TBL] {0} : rule({1}) find failed!", Singleton<CorrectionStatVSTBL>.Inst.ToString(), index);
			return 0f;
		}

		return Singleton<CorrectionStatVSTBL>.Inst.data[index];
	}
}
