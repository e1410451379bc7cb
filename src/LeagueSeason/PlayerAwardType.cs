/*
 * Season awards: golden awards for each position from P to DH, batter and pitcher stat titles,
 * best pitcher and batter, season and series MVP; MaxType is one past the last.
 */
namespace LeagueSeason
{
	public enum PlayerAwardType
	{
		None,

		Golden_P,
		Golden_C,
		Golden_1B,
		Golden_2B,
		Golden_3B,
		Golden_SS,
		Golden_LF,
		Golden_CF,
		Golden_RF,
		Golden_DH,

		Batter_AVG,
		Batter_Hits,
		Batter_Homerun,
		Batter_Steal,
		Batter_RBI,
		Batter_Runs,
		Batter_OBP,
		Batter_SLG,

		Pitcher_Win,
		Pitcher_Save,
		Pitcher_WHIP,
		Pitcher_Innings,
		Pitcher_SO,
		Pitcher_ERA,
		Pitcher_Hold,

		Best_Pitcher,
		Best_Batter,

		Season_MVP,
		Series_MVP,

		MaxType
	}
}
