/*
 * Load stages from BaseInfo = 0 up to Complete, followed by Ending and Failed.
 */
namespace League
{
	public enum LoadState
	{
		BaseInfo = 0,
		TeamInfo,
		Record,
		Schedule,
		Complete,

		Ending,
		Failed
	}
}
