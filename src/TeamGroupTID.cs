/// <summary>
/// Team group table ids (TeamGroup.txt's teamGroupNo) that code names; LeagueMatchStartPennantRaceUI
/// tints the same groups by number (1, 3, 7, 9, 10).
/// </summary>
public enum TeamGroupTID
{
	DisposeJoon = 1,
	KIA = 3,
	Samsung = 7,
	NPB_PaulBikkuri = 9,
	NPB_YomiGiants = 10,
}
