/*
 * None is -1, so a default or zeroed LeagueType reads as Normal, not None.
 */
namespace League
{
	public enum LeagueType
	{
		None = -1,
		Normal = 0 
	}
}
