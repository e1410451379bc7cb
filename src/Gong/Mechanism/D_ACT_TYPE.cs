/*
 * Kinds of action: animation, moving, rotating, turning, walking around and head look.
 */
namespace Gong.Mechanism
{
	public enum D_ACT_TYPE
	{
		None,
		Animation,
		Move,
		Rotation,
		RotationToBall,
		StandTurn,
		WalkAround,
		HeadLook,
		CatchWalk
	}
}
