/*
 * Directions for a defender; the combined values pair a front or back axis with a forehand or
 * backhand side.
 */
namespace Gong.Mechanism
{
	/// <summary>
	/// Format : E_BASE_TYPE_JUDGMENT HAND_TYPE
	/// </summary>
	public enum DEFENSE_DIRECTION
	{
		None,
		Front,
		Back,
		ForeHand,
		BackHand,
		Front_ForeHand,
		Front_BackHand,
		Back_ForeHand,
		Back_BackHand,
		BasicRight,
		BasicLeft,
		RightCenterField,
		LeftCenterField,
		RightBackField,
		LeftBackField
	}
}
