/*
 * Speed sits in the tens, the units digit adds a direction, and pitcher runs add 100, e.g.
 * PitcherFastForeHand 131.
 */
namespace Gong.Mechanism
{
	/// <summary>
	/// Format : E_RUN_TYPE + E_RUN_TYPE_DIR
	/// </summary>
	public enum DEFENSE_RUN_TYPE
	{
		None,

		Slow = 10,
		Normal = 20,
		Fast = 30,
		FastForeHand = 31,
		FastBackHand = 32,
		FastFront = 33,
		FastBack = 34,
		Step = 40,

		PitcherFast = 130,
		PitcherFastForeHand = 131,
		PitcherFastBackHand = 132,
	}
}
