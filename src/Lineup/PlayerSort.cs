/*
 * Sort keys overall and four stats, laid out like GraphType with Max at five.
 */
namespace Lineup
{
	public enum PlayerSort
	{
		Overall = 0,
		Stat_1,
		Stat_2,
		Stat_3,
		Stat_4,

		Max
	}
}
