/*
 * Parameterless callback that returns nothing, the same shape as System.Action.
 */
namespace Gong.Mechanism
{
	public delegate void InvokeFunc();
}
