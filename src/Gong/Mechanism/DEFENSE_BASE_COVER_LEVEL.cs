/*
 * Ordered cover levels, None = 0, then Slow, Fast and On.
 */
namespace Gong.Mechanism
{
	public enum DEFENSE_BASE_COVER_LEVEL
	{
		None,
		Slow,
		Fast,
		On,
	}
}
