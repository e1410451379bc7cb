/*
 * Steal routes by starting base, 0 to 2; Max and COUNT both equal 3.
 */
namespace Gong.Mechanism
{
	public enum StealType
	{
		Base1ToBase2	= 0,
		Base2ToBase3	= 1,
		Base3ToBaseH	= 2,
		Max				= 3,
		COUNT			= Max
	}
}
