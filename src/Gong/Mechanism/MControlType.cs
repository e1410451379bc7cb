/*
 * Who controls a side; Player is 1 here because None takes 0.
 */
namespace Gong.Mechanism
{
	public enum MControlType
	{
		None = 0,
		Player,
		AI,
		Server,
		Max
	}
}
