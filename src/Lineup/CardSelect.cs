/*
 * Card selection slots Main = 0, Sub and Normal, with Max giving three.
 */
namespace Lineup
{
	public enum CardSelect
	{
		Main = 0,
		Sub,
		Normal,

		Max
	}
}
