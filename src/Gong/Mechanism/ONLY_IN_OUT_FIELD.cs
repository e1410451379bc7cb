/*
 * Field restriction: none, infield only or outfield only, codes 0 to 2.
 */
namespace Gong.Mechanism
{
	public enum ONLY_IN_OUT_FIELD
	{
		None		= 0,
		Only_Infield	= 1,
		Only_Outfield	= 2
	}
}
