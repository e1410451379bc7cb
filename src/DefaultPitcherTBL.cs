/*
 * Reads the DefaultPitcher table as an ordered list of floats, one per row from the first column,
 * indexed by DefaultPitcherData value. The load fails and the list is emptied unless exactly 55
 * rows were read. GetData logs and returns 0 for an index past the end.
 */
using System.Collections.Generic;
using System.Globalization;

public class DefaultPitcherTBL : Singleton<DefaultPitcherTBL>, ITable
{
	//순서 고정
	//같은 순서에 대한 규칙값을 가져간다.
	private List<float> data	= null;

	public DefaultPitcherTBL()
	{
		this.data	= new List<float>();
	}

	public override string ToString()
	{
		return string.Format("DefaultPitcherTBL({0})", this.data.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "DefaultPitcher");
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

		// Values are appended, so Destroy must run before loading again, or the count exceeds 55
		// and the load fails.
		while ((tblReader.ReadLine(out arrayString)))
		{
			data.Add(float.Parse(arrayString[0], CultureInfo.InvariantCulture));
		}

		tblReader.Close();
		
		//인덱스 갯수가 다르면 모든 값을 지우고 실패 처리
		if (data.Count != 55)
		{
			data.Clear();
			return false;
		}

		return true;
	}
	
	/// <summary>
	/// Example: with 55 values, an enum value of 55 or higher logs and yields 0f.
	/// </summary>
	public static float GetData(DefaultPitcherData ruleValue)
	{
		if (Singleton<DefaultPitcherTBL>.Inst.data.Count <= (int)ruleValue)
		{
			Debug.LogErrorFormat("[TBL] {0} : rule({1}) find failed!", Singleton<DefaultPitcherTBL>.Inst.ToString(), ruleValue);
			return 0f;
		}

		return Singleton<DefaultPitcherTBL>.Inst.data[(int)ruleValue];
	}
}
