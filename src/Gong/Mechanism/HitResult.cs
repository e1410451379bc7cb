/*
 * Plate outcomes numbered from None = 0 up to Foul = 13.
 */
namespace Gong.Mechanism
{
	public enum HitResult
	{
		None = 0,
		Strike,
		Ball,
		HitByPitch,
		Balls,
		StrikeOut,
		FlyOut,
		BuntOut,
		SacrificeFly,
		SacrificeBunt,
		GroundBall,
		GroundDouble,
		Homerun,
		Foul
	}
}
