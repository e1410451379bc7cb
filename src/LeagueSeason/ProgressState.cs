namespace LeagueSeason
{
	/// <summary>
	/// End finishes the run. EndToMain forces a return to main.
	/// </summary>
	public enum ProgressState
	{
		None = 0,
		Start,
		Ing,
		Result,
		End,		// 진행을 종료시킨 시점.
		EndToMain	// 메인으로 강제 이동시킨 시점.
	}
}
