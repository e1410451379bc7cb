/*
 * Loads the ChallengeTieBreak table into a list with one entry per row and finds an entry by
 * challenge mode. Initialize fills the list through LoadData, Destroy empties it, and GetData
 * scans the singleton's list in file order.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChallengeTieBreakData
{
    public int tID;
    public Challenge.Mode modeType;
    public int nameID;
    public int opponentTeamType;
	public int recommendTeamType;
}

public class ChallengeTieBreakTBL : Singleton<ChallengeTieBreakTBL>, ITable
{
	private List<ChallengeTieBreakData> lst;

	public ChallengeTieBreakTBL() : base()
	{
		lst = new List<ChallengeTieBreakData>();
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ChallengeTieBreak");
	}

	public void Destroy()
	{
		lst.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
		{
			return false;
		}

		string[] stringBuf;
		while (reader.ReadLine(out stringBuf))
		{
			ChallengeTieBreakData data = new ChallengeTieBreakData();

			int index = 0;
			data.tID = int.Parse(stringBuf[index++]);
			// The second column is cast to Challenge.Mode without a range check, so any integer is
			// accepted as a mode value.
			data.modeType = (Challenge.Mode)int.Parse(stringBuf[index++]);
            data.nameID = int.Parse(stringBuf[index++]);
            data.opponentTeamType = int.Parse(stringBuf[index++]);
            data.recommendTeamType = int.Parse(stringBuf[index++]);

            lst.Add(data);
		}

		reader.Close();
		return true;
	}

	/// <summary>
	/// 데이터 가져오기
	/// </summary>
	public static ChallengeTieBreakData GetData(Challenge.Mode mode)
	{
		// This linear search returns the first row whose mode matches, so later rows with the same
		// mode are never returned. Null comes back with no log when nothing matches, for example
		// when the list is empty.
		foreach (ChallengeTieBreakData d in Singleton<ChallengeTieBreakTBL>.Inst.lst)
		{
			if (d.modeType == mode)
			{
				return d;
			}
		}
		return null;
	}
}
