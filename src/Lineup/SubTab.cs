/*
 * None is -1, so a default SubTab reads as Graph at 0.
 */
namespace Lineup
{
	public enum SubTab
	{
		None = -1,
		Graph,
		Storage,
		Inventory,
	}
}
