/*
 * Callback shape for setting a named boolean animation parameter to a value.
 */
namespace Gong.Mechanism
{
	public delegate void AnimationParameterDelegateBool(string param, bool value);
}
