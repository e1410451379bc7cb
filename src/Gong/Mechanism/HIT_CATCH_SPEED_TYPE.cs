/*
 * Three speed bands, 0 to 2: safe, tough and dynamic.
 */
namespace Gong.Mechanism
{
	public enum HIT_CATCH_SPEED_TYPE
	{
		SafeSpeed	,
		ToughSpeed	,
		DynamicSpeed
	}
}
