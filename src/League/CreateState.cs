/*
 * Creation progress: not created, being created, or already created.
 */
namespace League
{
	public enum CreateState
	{
		NotCreate,
		NowCreate,
		WasCreated
	}
}
