/*
 * Two move end points, acceleration end and reach; total gives their count, two.
 */
namespace Gong.Mechanism
{
	public enum MoveEndType
	{
		accelEnd = 0,
		reach = 1,
		total = 2
	}
}
