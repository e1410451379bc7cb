/*
 * Callback shape for setting a named float animation parameter to a value.
 */
namespace Gong.Mechanism
{
	public delegate void AnimationParameterDelegateFloat(string param, float value);
}
