/*
 * In-game notice kinds for input states, control or view changes and automatic play modes.
 */
namespace InGameUI
{
	public enum GameNotify
	{
		None,
		Skipable,

		Waiting,
		Inputing,
		MatchReady,

		ChangeAi,
		ChangeView,
		ChangeManual,

		AutoRunning,
		AutoDefense,
		ViewGame,
	}
}
