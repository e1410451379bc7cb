/*
 * C to DH sit at 4 to 12 here, unlike BatterFilter's 1 to 9.
 */
namespace Lineup
{
	public enum InvenFilter
	{
		None = 0,
		SP,
		RP,
		CP,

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
