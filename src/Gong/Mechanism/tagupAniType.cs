namespace Gong.Mechanism
{
	/// <summary>
	/// A runner's tag-up start, played as the animator's runner value: standing at third, or the
	/// long lead off first and second.
	/// </summary>
	public enum tagupAniType
	{
		StdR_3B,
		LongR_1B_2B,
	}
}
