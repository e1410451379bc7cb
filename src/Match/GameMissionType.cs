/*
 * Match mission kinds from None = 0, listed as batting goals, then pitching goals, game results
 * and pitcher extras.
 */
namespace Match
{
	public enum GameMissionType
	{
		None = 0,

		Hit,
		Hit_2,
		Hit_3,
		Steal,
		DoublePlay,
		Score,
		SoloHomerun,
		TwoRunHomerun,
		ThreeRunHomerun,
		Grandslam,
		Bunt,

		PerfectPitch,
		StealBlock,
		SacrifyFly,
		CyclingHits,
		StrikeOut,

		Shutout,
		CompleteGame,
		Save,
		QualityStart,
		MatchWin,
		BaseOnBalls,
		NoScore,

		GoodPitch,
		PitcherChange
	}
}
