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

		Editor = 7
	}
}
