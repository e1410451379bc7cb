/*
 * Runner count filters 0 to 5: normal, alive, alive including batter, dead, score, running.
 */
namespace Gong.Mechanism
{
	public enum RunnerCountType
	{
		normal					= 0,
		alive					= 1,
		alive_include_batter	= 2,
		dead					= 3,
		score					= 4,
		running					= 5
	}
}
