/*
 * Judgment moments with codes 0 to 3: on hit, bound, catch or throw.
 */
namespace Gong.Mechanism
{
	public enum RunnerBallJudgmentTiming
	{
		OnHit = 0,
		OnBound = 1,
		OnCatch = 2,
		OnThrow = 3
	}
}
