/*
 * Reads the DefaultRunner table as an ordered list of floats, one per row from the first column,
 * indexed by DefaultRunnerConstType value. The load fails and the list is emptied unless exactly
 * 23 rows were read. GetData logs and returns 0 for an index past the end.
 */
using System.Collections.Generic;

public class DefaultRunnerConstTBL : Singleton<DefaultRunnerConstTBL>, ITable
{
	//순서 고정
	//같은 순서에 대한 규칙값을 가져간다.
	private List<float> data	= null;

	public DefaultRunnerConstTBL()
	{
		this.data	= new List<float>();
	}

	public override string ToString()
	{
		return string.Format("DefaultRunner({0})", this.data.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "DefaultRunner");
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

		// Values are appended, so Destroy must run before loading again, or the count exceeds 23
		// and the load fails.
		while ((tblReader.ReadLine(out arrayString)))
		{
			data.Add(float.Parse(arrayString[0], System.Globalization.CultureInfo.InvariantCulture));
		}

		tblReader.Close();
		
		//인덱스 갯수가 다르면 모든 값을 지우고 실패 처리
		if (data.Count != 23)
		{
			data.Clear();
			return false;
		}

		return true;
	}

	/// <summary>
	/// Example: with 23 values, a type value of 23 or higher logs and yields 0f.
	/// </summary>
	public static float GetData(DefaultRunnerConstType type)
	{
		if (Singleton<DefaultRunnerConstTBL>.Inst.data.Count <= (int)type)
		{
			Debug.LogErrorFormat("[TBL] {0} : type({1}) find failed!", Singleton<DefaultRunnerConstTBL>.Inst.ToString(), type);
			return 0f;
		}

		return Singleton<DefaultRunnerConstTBL>.Inst.data[(int)type];
	}
}
