/*
 * A single filter value, Able = 0; Max equals one, the count.
 */
namespace Lineup
{
	public enum SelectedFilter
	{
		Able = 0,

		Max
	}
}
