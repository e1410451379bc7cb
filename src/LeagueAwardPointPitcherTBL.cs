/*
 * Scores a pitcher's season statistics for a league award. LoadData reads each table row as five
 * consecutive column triples (minimum, maximum, point) for ERA, wins, outs, strikeouts and WHIP.
 * It appends one entry to each of five parallel lists, so row n contributes entry n to every list.
 * GetPoint then adds up what each list yields for the matching statistic. The reliever and starter
 * tables each own an instance and feed it a different file.
 */
using UnityEngine;
using System;

public class LeagueAwardPointPitcherTBL
{
	#region Variables

	/// <summary>
	/// ERA and WHIP bands use float bounds, while wins, outs and strikeouts use integer bounds.
	/// </summary>
	private FloatRecordPointList lstERAPoint = new FloatRecordPointList();
	private Int32RecordPointList lstWinPoint = new Int32RecordPointList();
	private Int32RecordPointList lstOutPoint = new Int32RecordPointList();
	private Int32RecordPointList lstSOPoint = new Int32RecordPointList();
	private FloatRecordPointList lstWHIPPoint = new FloatRecordPointList();

	#endregion

	#region Load

	public string ToString()
	{
		return string.Format("{0},{1},{2},{3},{4}",
			lstERAPoint.Count,
			lstWinPoint.Count,
			lstOutPoint.Count,
			lstSOPoint.Count,
			lstWHIPPoint.Count
		);
	}

	public void ClearData()
	{
		lstERAPoint.Clear();
		lstWinPoint.Clear();
		lstOutPoint.Clear();
		lstSOPoint.Clear();
		lstWHIPPoint.Clear();
	}

	/// <summary>
	/// A row needs at least fifteen columns. A short row or an unparsable cell throws and stops
	/// loading, and rows already read stay in the lists. Float cells parse with the invariant
	/// culture, so a dot is the decimal separator on every device. Rows are only appended, so
	/// ClearData must run before a reload or entries are doubled.
	/// </summary>
	public bool LoadData(string path, string file)
	{
		var reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] line;
		while (reader.ReadLine(out line)) {

			int it = 0;

			var erapoint = new FloatRecordPoint();
			erapoint.minValue = float.Parse(line[it++], System.Globalization.CultureInfo.InvariantCulture);
			erapoint.maxValue = float.Parse(line[it++], System.Globalization.CultureInfo.InvariantCulture);
			erapoint.point = int.Parse(line[it++]);
			lstERAPoint.Add(erapoint);

			var winpoint = new Int32RecordPoint();
			winpoint.minValue = int.Parse(line[it++]);
			winpoint.maxValue = int.Parse(line[it++]);
			winpoint.point = int.Parse(line[it++]);
			lstWinPoint.Add(winpoint);

			var outpoint = new Int32RecordPoint();
			outpoint.minValue = int.Parse(line[it++]);
			outpoint.maxValue = int.Parse(line[it++]);
			outpoint.point = int.Parse(line[it++]);
			lstOutPoint.Add(outpoint);

			var sopoint = new Int32RecordPoint();
			sopoint.minValue = int.Parse(line[it++]);
			sopoint.maxValue = int.Parse(line[it++]);
			sopoint.point = int.Parse(line[it++]);
			lstSOPoint.Add(sopoint);

			var whippoint = new FloatRecordPoint();
			whippoint.minValue = float.Parse(line[it++], System.Globalization.CultureInfo.InvariantCulture);
			whippoint.maxValue = float.Parse(line[it++], System.Globalization.CultureInfo.InvariantCulture);
			whippoint.point = int.Parse(line[it++]);
			lstWHIPPoint.Add(whippoint);
		}
		reader.Close();
		return true;
	}

	#endregion

	#region Point

	/// <summary>
	/// Any record that is not a PitcherRecord, including null, scores 0. Otherwise the result is
	/// the plain sum of five per-statistic lookups; for example, lookups of 3, 5, 0, 2 and 4 give
	/// 14.
	/// </summary>
	public int GetPoint(IRecord rec)
	{
		int point = 0;
		var rec_pitcher = rec as PitcherRecord;
		if (rec_pitcher != null) {
			point += lstERAPoint.GetPoint(rec_pitcher.ERA);
			point += lstWinPoint.GetPoint(rec_pitcher.GetRecord(PitcherRecord.Type.Win));
			point += lstOutPoint.GetPoint(rec_pitcher.GetRecord(PitcherRecord.Type.Outs));
			point += lstSOPoint.GetPoint(rec_pitcher.GetRecord(PitcherRecord.Type.PStrikeOut));
			point += lstWHIPPoint.GetPoint(rec_pitcher.WHIP);
		}
		return point;
	}

	#endregion
}
