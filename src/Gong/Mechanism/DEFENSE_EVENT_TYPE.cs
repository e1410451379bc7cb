namespace Gong.Mechanism
{
	/// <summary>
	/// Defense-side events. Hit_Defense_Setup and HitRewind sit next to Hit. DefenseBase responds
	/// when a runner reaches a base.
	/// </summary>
	public enum DEFENSE_EVENT_TYPE
	{
		None,
		Setup,
		Clear,
		Reset,
		SetFormation,
		Catcher_Camera_Parts_Set,	// 포수 빈이가 카메라부터 받아오는 이벤트
		PitcherThrowWait,
		HoldBase,
		Ready2Hit,
		PitcherErrorMark,
		PitcherPowerEffect,
		PitcherThrowMotionStart,
		PitcherThrowBall,
		PitcherHoldMotionStart,
		PitcherThrowEnd,
		RunnerSteal,
		Pitching_Catcher_Catch_Ready,
		Pitching_Catcher_Return,
		StrikeOut,
		WildPitch,
		Hit,
		Hit_Defense_Setup,
		HitRewind,
		RunnerRun,
		RunnerArrive,
		HomeRun,
		DefenseBase,	// 베이스에 주자가 도착했을 때 대응 (GO수비수 이벤트)
		Update,
	}
}
