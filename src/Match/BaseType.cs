/*
 * Bases 1 to 3 and home as 1 to 4, matching MBaseType's base numbers.
 */
namespace Match
{
	public enum BaseType
	{
		None = 0,
		Base_1,
		Base_2,
		Base_3,
		Base_H,

		Max
	}
}
