namespace Match
{
	/// <summary>
	/// Max is the count, 7.
	/// </summary>
	public enum HRGameResult
	{
		Hit = 0,	// 담장 근처 맞추기
		Homerun,	// 홈런치기
		Combo,		// 홈런 연타하기
		Crash,		// 충돌하여 홈런 놓치기
		Cycling,	// 사이클링수비선수 잡기
		BullsEye,	// 중앙 조준점 맞추기
		PoleHit,	// 폴(Pole) 홈런치기
		Max
	}
}
