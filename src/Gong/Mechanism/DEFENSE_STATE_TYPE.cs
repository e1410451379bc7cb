/*
 * Defender states, from pitcher hold through catching, throwing, base cover and tagging to holding
 * the ball.
 */
namespace Gong.Mechanism
{
	public enum DEFENSE_STATE_TYPE
	{
		None,
		PitcherHold,
		CatcherCatch,	// 포수가 받으러감
		HitCatch,
		LoseBallCatch,
		HustleTry,
		Throw,
		ThrowToRelay,
		BaseCover,
		ThrowCatch,
		RunToBase,
		Tag,
		HitBallWatchDelay,
		JustWatch,
		Backup,
		Pitcher1BCoverGiveup,
		HaveBall
	}
}
