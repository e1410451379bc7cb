/*
 * Graph kinds: overall plus four stat graphs, with Max equal to five.
 */
namespace Lineup
{
	public enum GraphType
	{
		Overall = 0,
		Stat_1,
		Stat_2,
		Stat_3,
		Stat_4,

		Max
	}
}
