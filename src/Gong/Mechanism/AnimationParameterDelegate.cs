/*
 * Callback shape for setting a named integer animation parameter to a value.
 */
namespace Gong.Mechanism
{
	public delegate void AnimationParameterDelegate(string param, int value);
}
