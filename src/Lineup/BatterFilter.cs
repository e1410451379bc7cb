/*
 * Batter filters: All = 0, then nine position values C to DH, and Max at 10.
 */
namespace Lineup
{
	public enum BatterFilter
	{
		All = 0,

		C,
		FB,
		SB,
		TB,
		SS,
		LF,
		CF,
		RF,
		DH,

		Max
	}
}
