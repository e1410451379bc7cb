/*
 * In-game announcement kinds: none, pitcher stamina and hold.
 */
namespace InGameUI
{
	public enum GameAnnounce
	{
		None,
		PitcherStamina,
		Hold
	}
}
