/*
 * Bunt direction: Left = 0 or Right = 1.
 */
namespace Match
{
	public enum BuntType
	{
		Left = 0,
		Right,
	}
}
