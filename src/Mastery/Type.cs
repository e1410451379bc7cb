/*
 * Mastery categories from None = 0 to Roleplaying, with Max at five.
 */
namespace Mastery
{
	public enum Type
	{
		None = 0,

		MyClub,
		Challenge,
		League,
		Roleplaying,

		Max
	}
}
