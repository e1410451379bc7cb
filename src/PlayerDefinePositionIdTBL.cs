/*
 * Loads a table of player positions into a dictionary keyed by PlayerPosition and answers position
 * questions. Initialize opens the "TBL"/"PlayerDefinePositionId" table, and each row's text code
 * is turned into a PlayerPosition before it is stored. The static helpers read the instance
 * returned by Singleton Inst, so Initialize must run before GetData returns anything. IsPitcher,
 * IsBatter and the int ParsePosition work without the table.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerDefinePositionIdTBL : Singleton<PlayerDefinePositionIdTBL>, ITable
{
	/// <summary>
	/// Holds one entry per position. Dictionary.Add throws ArgumentException if two rows parse to
	/// the same position.
	/// </summary>
	private Dictionary<PlayerPosition, PlayerDefinePositionIdData> dicData;

	public PlayerDefinePositionIdTBL()
	{
		dicData = new Dictionary<PlayerPosition, PlayerDefinePositionIdData>();
	}

	/// <summary>
	/// The new keyword hides object.ToString, so this text appears only when the call is made
	/// through this type, as in the log message in GetData.
	/// </summary>
	public new string ToString()
	{
		return string.Format("PlayerDefinePositionIdTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "PlayerDefinePositionId");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader tableReader = new TableReader();
		// If the table cannot be opened, the method returns false and the dictionary stays
		// unchanged.
		if (!tableReader.Open(path, file, false))
		{
			return false;
		}
		string[] value = null;
		while (tableReader.ReadLine(out value))
		{
			PlayerDefinePositionIdData playerDefinePositionIdData = new PlayerDefinePositionIdData();
			int index = 0;
			// Each row is read in column order: the position code, then two integers. int.Parse
			// throws on text that is not a number.
			playerDefinePositionIdData.position = ParsePosition(value[index++]);
			playerDefinePositionIdData.stringTID = int.Parse(value[index++]);
			playerDefinePositionIdData.commonStrTID = int.Parse(value[index++]);
			dicData.Add(playerDefinePositionIdData.position, playerDefinePositionIdData);
		}
		tableReader.Close();
		return true;
	}

	public static PlayerDefinePositionIdData GetData(PlayerPosition pos)
	{
		PlayerDefinePositionIdData value = null;
		// A missing position is logged and null is returned, so callers must check for null.
		if (!Singleton<PlayerDefinePositionIdTBL>.Inst.dicData.TryGetValue(pos, out value))
		{
			Debug.LogErrorFormat("[TBL] {0} : pos({1}) is not exists!", Singleton<PlayerDefinePositionIdTBL>.Inst.ToString(), pos.ToString());
		}
		return value;
	}

	public static bool IsPitcher(PlayerPosition position)
	{
		switch (position)
		{
		case PlayerPosition.P:
		case PlayerPosition.SP:
		case PlayerPosition.RP:
		case PlayerPosition.CP:
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// Every value that is not one of the four pitcher positions counts as a batter, including DH
	/// and Max.
	/// </summary>
	public static bool IsBatter(PlayerPosition position)
	{
		return !IsPitcher(position);
	}

	public static bool IsBatter(int position)
	{
		return IsBatter(ParsePosition(position));
	}

	/// <summary>
	/// This is a plain cast with no range check, so any int becomes a PlayerPosition, even one
	/// outside the defined names.
	/// </summary>
	public static PlayerPosition ParsePosition(int position)
	{
		return (PlayerPosition)position;
	}

	private PlayerPosition ParsePosition(string position)
	{
		if (position.Equals("P"))
		{
			return PlayerPosition.P;
		}
		if (position.Equals("C"))
		{
			return PlayerPosition.C;
		}
		if (position.Equals("1B"))
		{
			return PlayerPosition.FB;
		}
		if (position.Equals("2B"))
		{
			return PlayerPosition.SB;
		}
		if (position.Equals("3B"))
		{
			return PlayerPosition.TB;
		}
		if (position.Equals("SS"))
		{
			return PlayerPosition.SS;
		}
		if (position.Equals("LF"))
		{
			return PlayerPosition.LF;
		}
		if (position.Equals("CF"))
		{
			return PlayerPosition.CF;
		}
		if (position.Equals("RF"))
		{
			return PlayerPosition.RF;
		}
		if (position.Equals("DH"))
		{
			return PlayerPosition.DH;
		}
		if (position.Equals("SP"))
		{
			return PlayerPosition.SP;
		}
		if (position.Equals("RP"))
		{
			return PlayerPosition.RP;
		}
		if (position.Equals("CP"))
		{
			return PlayerPosition.CP;
		}
		// String.Equals is ordinal and case-sensitive, so text such as "p" or " P" falls through
		// to Max.
		return PlayerPosition.Max;
	}
}
