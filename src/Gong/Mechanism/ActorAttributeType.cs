namespace Gong.Mechanism
{
	/// <summary>
	/// Per-actor tuning keys. Max stays last so its value equals the number of keys and can size
	/// lookup tables. Add new keys before Max, never after it.
	/// </summary>
	public enum ActorAttributeType
	{
		/// <summary>
		/// D선수 좌표
		/// </summary>
		D_Position,
		/// <summary>
		/// C선수 좌표
		/// </summary>
		C_Position,
		/// <summary>
		/// 안전 지속력
		/// </summary>
		Safe_Zone_Speed,
		/// <summary>
		/// 안전 시 스피드
		/// </summary>
		Safe_Zone_Start_Speed,
		/// <summary>
		/// 안전지속력 불가능한 상태
		/// </summary>
		Tough_Zone_Speed,
		/// <summary>
		/// 안전지속력 불가능한 상태 시 스피드
		/// </summary>
		Tough_Zone_Start_Speed,
		/// <summary>
		/// 폭발력
		/// </summary>
		Dynamic_Zone_Speed,
		/// <summary>
		/// 폭발력 사용 시 스피드
		/// </summary>
		Dynamic_Zone_Start_Speed,
		/// <summary>
		/// 최대스피드 순간 속력
		/// </summary>
		Full_Speed_Reach_Dist,
		/// <summary>
		/// 폭발력 가능한 상태에서 전역 폭발력 사용 성공 지수
		/// </summary>
		Tough_Zone_Chance,
		/// <summary>
		/// 폭발력 불가능한 상태에서 전역 폭발력 사용 성공 지수
		/// </summary>
		Dynamic_Zone_Chance,
		/// <summary>
		/// 라인드라이브 공으로 전환될 때 확률
		/// </summary>
		Linedrive_Chance,
		/// <summary>
		/// 야수의 펜스 끝 지연 플레이 확률
		/// </summary>
		Fence_Play_Delay,
		/// <summary>
		/// km 단위의 기본 공 스피드
		/// </summary>
		Base_Throw_Speed_KPH,
		/// <summary>
		/// 기본 공 스피드
		/// </summary>
		Base_Throw_Speed,
		/// <summary>
		/// 최대/최소 스피드 차이
		/// </summary>
		Throw_Speed_Deviation,
		/// <summary>
		/// 앞쪽에서 잡을 시 속도 비율
		/// </summary>
		Throw_Front_Speed_Rate,
		/// <summary>
		/// 뒤쪽에서 잡을 시 속도 비율
		/// </summary>
		Throw_Back_Speed_Rate,
		/// <summary>
		/// 우측에서 잡을 시 속도 비율
		/// </summary>
		Throw_ForeHand_Speed_Rate,
		/// <summary>
		/// 좌측에서 잡을 시 속도 비율
		/// </summary>
		Throw_BackHand_Speed_Rate,
		/// <summary>
		/// 원스텝 전에 2스텝으로 던질 확률
		/// </summary>
		Throw_TwoStep_Motion_Probability,
		/// <summary>
		///  원스텝/투스텝 전에 공이 높이 날아가는 확률
		/// </summary>
		Throw_Wide_Probability,
		///  <summary>
		///  폭투 전에 포수가 캔슬시키지 못할 확률 
		/// </summary>
		Throw_CancelDelay_Probability,
		///  <summary>
		/// 타자 간섭 확률 
		/// </summary>
		Catcher_Block_Probability,

		// 주루 관련
		R_Default_Speed,
		/// <summary>
		/// Baserunning keys (R_ prefix) start here. Reordering them shifts every later value,
		/// including Max.
		/// </summary>
		R_Default_LeadDistance,
		R_Default_SlidingJudge,
		R_Default_StealBase_SlidingJudge,
		R_AddRun_Spurt,
		R_AddRun_Normal,
		R_AddRun_Giveup,
		R_AddTime_Groundball,
		R_AddTime_Flyball,
		R_AddDist_Halfway,
		R_AddDist_Lead,
		R_AddRatio_CurvedMove,
		R_AddStat_RunSense,
		R_AddStat_Steal_Judge_Delay,
		R_AddStat_Steal_Return_Protage,
		R_AddStat_Steal_ReverseReturn_Delay,
		/// <summary>
		/// This trailing comment describes a return delay after a reverse-direction steal is
		/// cancelled, while the key is named for a plain return delay.
		/// </summary>
		R_AddStat_Steal_Return_Delay, //반대방향 도루 취소 방향전환해 베이스복귀 딜레이
		R_AddStat_Steal_Accel_Length, //도루 가속이 어느 거리까지 이어지는지
		R_AddStat_Steal_DelayTime,

		// 블로킹
		B_ChaseAccelRate,

		// MAX
		Max
	}
}
