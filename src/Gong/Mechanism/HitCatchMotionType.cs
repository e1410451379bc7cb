/*
 * Catch motions by difficulty, easy, safe-but-fast, tough and dynamic, with ground, waist or
 * height levels, plus line drive and fence plays.
 */
namespace Gong.Mechanism
{
	public enum HitCatchMotionType
	{
		None,
		EASY_HIGH_FLY,

		EASY_GROUND_HIGH,
		EASY_WAIST_HIGH,
		EASY_HEIGHT_HIGH,

		SAFE_BUT_FAST_GROUND_HIGH,
		SAFE_BUT_FAST_WAIST_HIGH,
		SAFE_BUT_FAST_HEIGHT_HIGH,

		TOUGH_GROUND_HIGH,
		TOUGH_WAIST_HIGH,
		TOUGH_HEIGHT_HIGH,

		DYNAMIC_GROUND_HIGH,

		LINE_DRIVE,

		FENCE_PLAY,

		FENCE_PLAY_LINEAR
	}
}
