/*
 * Match progress: waiting, playing, finish, result and simulation.
 */
namespace LeagueSeason
{
	public enum MatchState
	{
		Waiting,
		Playing,
		Finish,
		Result,
		Simul
	}
}
