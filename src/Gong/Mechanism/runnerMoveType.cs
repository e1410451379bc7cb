/*
 * Runner move shapes 0 to 2: linear, curve and accelerated, with total giving three.
 */
namespace Gong.Mechanism
{
	public enum runnerMoveType
	{
		linear	= 0,
		curve	= 1,
		Accel	= 2,
		total	= 3
	}
}
