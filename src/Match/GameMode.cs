namespace Match
{
	// 경기모드
	public enum GameMode
	{
		/// <summary>
		/// Comments show values in binary. Editor is 7, above Max (6).
		/// </summary>
		None = 0,
		QuickMatch,		// 0001
		MyClub,			// 0010
		League,			// 0011
		EventMatch,		// 0100
		Challenge,		// 0101
		Max,			// 0110

		Editor = 7,

		// Match kinds in the AI player-change table's mode column, where -1 means any.
		Pvc = 8,		// against the computer (a local game)
		Pvp = 9,		// against another user (a network game)
	}
}
