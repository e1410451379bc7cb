/*
 * Side controller, Player = 0; unlike MControlType it has no None value.
 */
namespace Match
{
	public enum ControlType
	{
		Player = 0,
		AI,
		Server,
		Max
	}
}
