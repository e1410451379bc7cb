/*
 * Callback for moving a player between rosters, given source and destination UIDs and roster
 * types.
 */
namespace Lineup
{
	public delegate void OnChangePlayer(Roster roster, int srcUID, RosterType srcRoster, int dstUID, RosterType dstRoster);
}
