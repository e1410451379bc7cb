/// <summary>
/// Holds seven physics constants, read one per row from the first column of the
/// BallPhysicsConstants table, and returns them by BallPhysicsConstantsType. LoadData stores each
/// row at its row index through AddData, which ignores rows past the seventh, so a short file
/// leaves the remaining slots at 0. GetData uses the enum value as the index; for a value past the
/// end it logs and returns 0.
/// </summary>
public class BallPhysicsConstantsTBL : Singleton<BallPhysicsConstantsTBL>, ITable
{
	private float[] data    = null;

	public BallPhysicsConstantsTBL()
	{
		// Fixed at 7 slots (indices 0 to 6); the size never changes after loading.
		this.data = new float[7];
	}
	
	public override string ToString()
	{
		return string.Format("BallPhysicsConstants ({0})", this.data.Length);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "BallPhysicsConstants");
	}

	public void Destroy()
	{
		// do nothing
	}
	
	private bool LoadData(string path, string file)
	{
		TableReader tblReader   = new TableReader();
		if (!tblReader.Open(path, file))
		{
			return false;
		}
		
		string[] arrayString;
		
		int index               = 0;
		while (tblReader.ReadLine(out arrayString))
		{
			AddData(index, float.Parse(arrayString[0], System.Globalization.CultureInfo.InvariantCulture));
			index++;
		}
		
		tblReader.Close();
		
		tblReader.Close();
		
		return true;
	}

	/// <summary>
	/// Returns false for an index outside 0..6, and LoadData ignores that result, so extra rows are
	/// dropped without notice.
	/// </summary>
	private bool AddData(int index, float value)
	{
		if (index >= 0 && index < data.Length)
		{
			this.data[index]    = value;
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Example: a type whose integer value is 7 or more logs "find failed" and yields 0f.
	/// </summary>
	public static float GetData(BallPhysicsConstantsType type)
	{
		if (Singleton<BallPhysicsConstantsTBL>.Inst.data.Length <= (int)type)
		{
			Debug.LogErrorFormat("[TBL] {0} : type({1}) find failed!", Singleton<BallPhysicsConstantsTBL>.Inst.ToString(), type);
			return 0f;
		}

		return Singleton<BallPhysicsConstantsTBL>.Inst.data[(int)type];
	}
}
