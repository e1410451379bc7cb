/*
 * What a fielder not covering does: watch, start toward or slowly follow the ball, or walk around.
 */
namespace Gong.Mechanism
{
	public enum NOT_COVER_IDLE_TYPE
	{
		None,
		WatchBall,
		StartToBall,
		FollowSlowlyToBall,
		WalkAround
	}
}
