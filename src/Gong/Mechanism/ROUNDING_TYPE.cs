/*
 * Base rounding styles: normal, hard or easy first-base leg, and after a fly catch.
 */
namespace Gong.Mechanism
{
	public enum ROUNDING_TYPE
	{
		None,
		Normal,
		Base1_Leg_hard,
		Base1_Leg_easy,
		After_Fly_Catch
	}
}
