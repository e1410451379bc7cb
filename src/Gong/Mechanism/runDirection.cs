namespace Gong.Mechanism
{
	/// <summary>
	/// 1 to 4 run forward, 5 to 7 return, and 8 to 12 are standing positions. TOTAL is 13.
	/// </summary>
	public enum runDirection
	{
		None			= 0,
		RunTo1B			= 1,
		RunTo2B			= 2,
		RunTo3B			= 3,
		RunToH			= 4,
		Return1B		= 5,
		Return2B		= 6,
		Return3B		= 7,
		OnBatterBox		= 8,
		OnBase1B		= 9,
		OnBase2B		= 10,
		OnBase3B		= 11,
		OnBaseH			= 12,
		TOTAL			= 13
	}
}
