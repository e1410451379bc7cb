/*
 * Difficulty levels VeryEasy = 0 to VeryHard = 4, with Max = 5.
 */
namespace Match
{
	public enum GameLevel
	{
		VeryEasy = 0,
		Easy,
		Normal,
		Hard,
		VeryHard,
		Max
	}
}
