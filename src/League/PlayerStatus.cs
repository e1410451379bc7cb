/*
 * Three league values, League_1 = 0 through League_3 = 2.
 */
namespace League
{
	public enum PlayerStatus
	{
		League_1 = 0,
		League_2,
		League_3
	}
}
