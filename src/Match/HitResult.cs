/*
 * Same members and numbers as Gong.Mechanism.HitResult, None = 0 to Foul = 13.
 */
namespace Match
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
