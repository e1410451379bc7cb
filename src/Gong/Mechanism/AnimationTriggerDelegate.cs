/*
 * Callback shape that fires a named animation trigger and carries no value.
 */
namespace Gong.Mechanism
{
	public delegate void AnimationTriggerDelegate(string trigger);
}
