/*
 * Anything that can be put back to its starting state through Reset.
 */
namespace Match
{
	public interface IForce
	{
		void Reset();
	}
}
