/*
 * Ball count rules Normal = 0 or FullCount; Max gives two.
 */
namespace Match
{
	public enum BallCountRule
	{
		Normal = 0,
		FullCount,

		Max
	}
}
