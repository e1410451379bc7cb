/*
 * Check slots 0 to 4, with total giving their count, five.
 */
namespace Gong.Mechanism
{
	public enum EnableRunCheck
	{
		not_reach_base_default = 0,
		on_reach_base = 1,
		on_groundball = 2,
		on_flyball = 3,
		on_throw = 4,
		total = 5,
	}
}
