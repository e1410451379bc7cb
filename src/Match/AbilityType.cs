/*
 * Ability kinds; Power is the only one, so Max equals one.
 */
namespace Match
{
	public enum AbilityType
	{
		Power = 0,

		Max
	}
}
