namespace Gong.Mechanism
{
	/// <summary>
	/// Names the moment a rewind returns to, either the pitcher's throw or the ball hit.
	/// </summary>
	public enum DEFENSE_REWIND_TIMING
	{
		None,
		Timing_Pitcher_Throw,	// 투수가 던지는 것에 되감기
		Timing_Ball_Hit,
	}
}
