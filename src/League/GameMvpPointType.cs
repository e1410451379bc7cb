/*
 * Stat kinds that earn game MVP points, from win and save to steals; Max follows them.
 */
namespace League
{
	public enum GameMvpPointType
	{
		None = 0,

		Win,
		Save,
		Hold,
		Out,
		SO,
		Hit,
		_2B,
		_3B,
		HR,
		RBI,
		SB,

		Max
	}
}
