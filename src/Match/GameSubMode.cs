/*
 * Sub-modes grouped by tens per mode: Quick from 1, MyClub 10, EventMatch 30, Challenge 40.
 */
namespace Match
{
	// 세부경기모드
	public enum GameSubMode
	{
		None = 0,

		Quick_AI = 1,
		Quick_User,
		Quick_Friend,

		MyClub_Versus = 10,
		MyClub_Season,

		EventMatch_Champ = 30,

		Challenge_Daily_HomerunRace = 40,
		Challenge_Weekly_HomerunRace,
		Challenge_Daily_ExInning,
		Challenge_Weekly_ExInning
	}
}
