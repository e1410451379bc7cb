/*
 * Ordinals 1 to 4 match DEFENSE_RUN_TYPE's units digit, e.g. FastBack 34.
 */
namespace Gong.Mechanism
{
	public enum DEFENSE_RUN_TYPE_DIR_VALUE
	{
		None,

		ForeHand,
		BackHand,
		Front_Ready,
		Back,
	}
}
