namespace Match
{
	/// <summary>
	/// Each trailing comment names the phase a state belongs to: Wait states run before play, then
	/// pitch, then control, then turn and inning changes. Values are implicit from None = 0, so
	/// inserting a state renumbers all later ones. Max stays last as the count.
	/// </summary>
	public enum GameStateType
	{
		None = 0,
		StartWait,			// Wait
		Wait,				// Wait
		MatchInfo,			// Wait
		StadiumInfo,		// Wait
		CasterInfo,			// Wait
		WeatherInfo,		// Wait
		PreviousInfo,		// Wait
		DefenseLineupInfo,	// Wait
		PitcherAdmission,	// Wait
		AttackLineupInfo,	// Wait
		MissionGamePlayInfo,// Wait
		HighlightAwayLineup,// Wait
		HighlightAwayPitcher,// Wait
		HighlightHomeLineup,// Wait
		HighlightHomePitcher,// Wait
		BatterAdmission,	// Ready2Hit
		Ready2Hit,			// Control
		ThrowRelease,		// Pitch Start Before
		ThrowWait,			// Pitch Start Before
		ThrowStart,			// Ball Visible On Pitch Start
		Throw,				// Ball Visible On Pitch Start
		Hit,				// Ball Visible On Pitch Start
		ThrowEnd,			// Ball Visible On Pitch Start
		ThrowWildPitch,		// Ball Visible On Pitch Start
		Hold,				// Ball Visible On Pitch Start
		Control,			// Strike Or Ball Check
		ControlEnd,			// Strike Or Ball Check
		TurnEnd,
		HomeRun,
		Score,
		ChangeInning,
		ChangeInningEnd,
		ChangePlayer,
		Pause,
		GameEnd,
		GameExit,

		Max,
	}
}
