/*
 * Where to go after a round: main, finish, simulation or post season.
 */
namespace LeagueSeason
{
	public enum NextRound
	{
		None = 0,
		GoToMain,
		GoToFinish,
		GoToSimulation,
		GoToPostSeason
	}
}
