namespace Gong.Mechanism
{
	/// <summary>
	/// Offense events. The Top/Bottom change is the last event listed.
	/// </summary>
	public enum OFFENSE_EVENT_TYPE
	{
		None,
		Reset,
		EnterPitchAndSteal,
		CalcRunnerLead,

		PitcherThrowMotionStart,

		EnterThrow,
		Pitching_End,		// 1페이즈 중 투구가 완료됨, 컨트롤 B대기 타자 기다려주기
		RunnerWait,			// 모든 액터가 occupied가 끝나 정지상태 UI 갱신용
		BatterWait,			// BatterHit, Bunt 등 주자의 종류에 따라서 타자 대기 타이밍이 다를 수 있다

		PressBunt,
		ReleaseBunt,

		BatterHitCancel,
		WildPitch,			// 볼넷, 사구, 폭투, 3스트라이크(인스트라이크), 포볼 등
		BaseOnBalls,
		HitByPitch,
		ThrowEnd,

		BatterHit,
		Hit,
		HitRewind,
		BatterPowerEffect,

		ChangeBatter2Runner,	// 타자의 번트, 안타 등으로 타자가 주자가 될때
		OnBaseOut,			// 베이스에서 아웃
		OnBaseSafe,			// 베이스에서 주자가 살아있을 때
		HomeRun,			// 홈런(Score + HomeRun)
		GroundDouble,		// 병살타
		Update,
		ClearRunner,
		TurnEnd,
		ChangeInning,	// Top,Bottom 을 넘김 
	}
}
