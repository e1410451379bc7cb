/*
 * Packet kinds for runner base moves and defender runs, throws, tags and formation behaviours.
 */
namespace Gong.Mechanism
{
	public enum MECHANISM_PACKET_TYPE
	{
		None,
		RUNNER_BASE_REACH,
		RUNNER_CHANGE_TO_BASE,
		DEFENDER_RUN_TO_BASE,
		DEFENDER_THROW,
		DEFENDER_TAG,
		DEFENDER_FORMATION_BEHAV,
	}
}
