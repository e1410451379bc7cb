namespace Gong.Mechanism
{
	/// <summary>
	/// Whether the receiver catches on the base or before reaching it.
	/// </summary>
	public enum THROW_CATCH_TYPE
	{
        None,
		OnBaseCatch,		// 도달후 송구
		RunningCatch,		// 도달전 송구
	}
}
