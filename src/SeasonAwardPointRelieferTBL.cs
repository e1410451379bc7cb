/*
 * Scores a reliever's record for season awards by handing it to a LeagueAwardPointPitcherTBL
 * loaded from TBL/SeasonAwardPointReliefer; loading, clearing and scoring all go through that one
 * held table.
 */
using UnityEngine;

public class SeasonAwardPointRelieferTBL : Singleton<SeasonAwardPointRelieferTBL>, ITable
{
	#region Variables

	LeagueAwardPointPitcherTBL tbl = new LeagueAwardPointPitcherTBL();

	#endregion

	#region Load

	public string ToString()
	{
		return string.Format("SeasonAwardPointRelieferTBL({0})",
			tbl.ToString()
		);
	}

	public bool Initialize()
	{
		return tbl.LoadData("TBL", "SeasonAwardPointReliefer");
	}

	public void Destroy()
	{
		tbl.ClearData();
	}

	#endregion

	#region Point

	public static int GetPoint(IRecord rec)
	{
		return Singleton<SeasonAwardPointRelieferTBL>.Inst.tbl.GetPoint (rec);
	}


	#endregion
}
