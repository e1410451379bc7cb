/*
 * Scores one game's batter or pitcher record for MVP choice as a weighted sum of counts. LoadData
 * fills points with one weight per Type index from rows of type number and point. Each
 * CalculatePoint multiplies every positive count by its weight and adds the products, run on the
 * shared instance by GetGamePlayPoint.
 */
using UnityEngine;
using System;

public class SeasonGameMvpPointTBL : Singleton<SeasonGameMvpPointTBL>, ITable
{
	#region Type

	public enum Type
	{
		None,
		Win,
		Save,
		Hold,
		Outs,
		SO,
		HIT,
		Double,
		Triple,
		HomerRun,
		RBI,
		StolenBase,
		Max
	}

	#endregion

	#region Variables

	/// <summary>
	/// Indexed by Type's number; Max gives the length, so every kind from None to StolenBase has a
	/// slot, starting at 0.
	/// </summary>
	private int[] points;

	#endregion

	#region Construct

	public SeasonGameMvpPointTBL()
	{
		points = new int[(int)Type.Max];
	}
	#endregion

	#region Load

	public string ToString()
	{
		return string.Format("SeasonGameMvpPointTBL({0})",
			points.Length
		);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "SeasonGameMvpPoint");
	}

	public void Destroy()
	{
		// Weights are zeroed, not dropped, so scores come out 0 until Initialize loads them again.
		for (int i = 0; i < points.Length; ++i)
			points[i] = 0;
	}

	private bool LoadData(string path, string file)
	{
		var reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] line;
		while (reader.ReadLine(out line)) {

			int it = 0;

			int type = int.Parse(line[it++]);
			int point = int.Parse(line[it++]);

			// A type number outside 0 to Max minus one is skipped, and a later row for the same
			// type overwrites the earlier weight.
			if (0 <= type && type < points.Length)
				points[type] = point;
		}

		reader.Close();
		return true;
	}

	#endregion

	#region Point

	private int CalculatePoint(BatterRecord record)
	{
		int point = 0;
		int value = 0;

		// Worked example: 2 hits at weight 3 and 1 home run at weight 5, with no other counts,
		// give 2*3 + 1*5 = 11; zero or negative counts add nothing.
		value = record.HIT;
		if (0 < value)
			point += (value * points[(int)Type.HIT]);
		
		value = record.GetRecord(BatterRecord.Type.Hit2);
		if (0 < value)
			point += (value * points[(int)Type.Double]);
		
		value = record.GetRecord(BatterRecord.Type.Hit3);
		if (0 < value)
			point += (value * points[(int)Type.Triple]);
		
		value = record.GetRecord(BatterRecord.Type.Homerun);
		if (0 < value)
			point += (value * points[(int)Type.HomerRun]);
		
		value = record.GetRecord(BatterRecord.Type.RBI);
		if (0 < value)
			point += (value * points[(int)Type.RBI]);
		
		value = record.GetRecord(BatterRecord.Type.StealSuccess);
		if (0 < value)
			point += (value * points[(int)Type.StolenBase]);

		return point;
	}

	/// <summary>
	/// Pitchers score from wins, saves, holds, outs and strikeouts only; the batting weights are
	/// not used here.
	/// </summary>
	private int CalculatePoint(PitcherRecord record)
	{
		int point = 0;
		int value = 0;

		value = record.GetRecord(PitcherRecord.Type.Win);
		if (0 < value)
			point += (value * points[(int)Type.Win]);

		value = record.GetRecord(PitcherRecord.Type.Save);
		if (0 < value)
			point += (value * points[(int)Type.Save]);

		value = record.GetRecord(PitcherRecord.Type.Hold);
		if (0 < value)
			point += (value * points[(int)Type.Hold]);

		value = record.GetRecord(PitcherRecord.Type.Outs);
		if (0 < value)
			point += (value * points[(int)Type.Outs]);

		value = record.GetRecord(PitcherRecord.Type.PStrikeOut);
		if (0 < value)
			point += (value * points[(int)Type.SO]);

		return point;
	}

	public static int GetGamePlayPoint(BatterRecord record)
	{
		return Singleton<SeasonGameMvpPointTBL>.Inst.CalculatePoint(record);
	}

	public static int GetGamePlayPoint(PitcherRecord record)
	{
		return Singleton<SeasonGameMvpPointTBL> .Inst.CalculatePoint(record);
	}

	#endregion
}
