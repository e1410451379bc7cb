/*
 * Scores a starter's record for season awards by handing it to a LeagueAwardPointPitcherTBL loaded
 * from TBL/SeasonAwardPointStarter; loading, clearing and scoring all go through that one held
 * table.
 */
using UnityEngine;

public class SeasonAwardPointStarterTBL : Singleton<SeasonAwardPointStarterTBL>, ITable
{
	#region Variables

	LeagueAwardPointPitcherTBL tbl = new LeagueAwardPointPitcherTBL();

	#endregion

	#region Load

	public string ToString()
	{
		return string.Format("SeasonAwardPointStarterTBL({0})",
			tbl.ToString()
		);
	}

	public bool Initialize()
	{
		return tbl.LoadData("TBL", "SeasonAwardPointStarter");
	}

	public void Destroy()
	{
		tbl.ClearData();
	}

	#endregion

	#region Point

	public static int GetPoint(IRecord rec)
	{
		return Singleton<SeasonAwardPointStarterTBL>.Inst.tbl.GetPoint (rec);
	} 

	#endregion
	
}
