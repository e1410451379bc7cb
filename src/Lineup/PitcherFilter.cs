/*
 * Pitcher filters: All = 0, then SP, RP and CP; Max is four.
 */
namespace Lineup
{
	public enum PitcherFilter
	{
		All = 0,
		SP,
		RP,
		CP,
		Max
	}
}
