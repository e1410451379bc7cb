namespace Gong.Mechanism
{
	/// <summary>
	/// Max is 2 and counts the halves of an inning.
	/// </summary>
	public enum InningType
	{
		Top,		//초
		Bottom,		//말
		Max
	}
}
