namespace Gong.Mechanism
{
	/// <summary>
	/// How hard a bounding ball is to field where the fielder meets it: an easy handle, a play on
	/// the move, or a tough one.
	/// </summary>
	public enum FIELDER_CATCH_TYPE
	{
		HANDLING,
		DYNAMIC,
		TOUGH,
	}
}
