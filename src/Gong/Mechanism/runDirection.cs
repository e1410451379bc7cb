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
		TOTAL			= 13,

		// A runner who reached a base stands on it: Return_RunToH + base gives OnBase1B to OnBaseH
		// (the judge's wait for a run at home reads OnBaseH). Running back a base: Return_RunTo1B..3B.
		Return_RunToH	= OnBatterBox,
		Return_RunTo1B	= Return1B,
		Return_RunTo2B	= Return2B,
		Return_RunTo3B	= Return3B,
		Base2_To_Base1	= Return1B,
		Base3_To_Base2	= Return2B,
		BaseH_To_Base3	= Return3B
	}
}
