/*
 * Links a player stat and a detail stat to their name and description string IDs.
 */
using UnityEngine;

public class MyClubTrainingStatData
{
	public PlayerStat playerStat;
	public int playerStatNameID;
	public PlayerDetailStat detailStat;
	public int detailStatNameID;
	public string detailStatDesc;
	public int detailStatDescID;
}
