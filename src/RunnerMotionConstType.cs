/// <summary>
/// 주자의 모션 연출을 위한 상수 리스트
/// </summary>
public enum RunnerMotionConstType
{
    /// <summary>
    /// 링크달리기 설정. (베이스 도착하면 모션을 체크하는 거리)
    /// _{TargetLinkDistCheck}
    /// </summary>
    fBaseReachMotionCheckDist,							//= 0,

    /// <summary>
    /// 슬라이딩 달릴때, 리드에서 리턴까지 슬라이딩으로 달릴때 사용.
    /// _{TargetLinkDistCheck}
    /// </summary>
    fLeadReturnSlidingDist,								// = 1,

    /// <summary>
    ///  슬라이딩 달릴때, 리드에서 기본 도루까지 연결 하는 발판(베이스의 시작점)
    ///  _{TargetLinkDistCheck}
    /// </summary>				
    finish_safeDist,									// = 2,

    /// <summary>
    /// 슬라이딩/오버런 사용
    /// </summary>
    overrun_return1Dist,								// = 3,

    /// <summary>
    /// 오버런
    /// </summary>
    overrun_return2Dist,								// = 4,

    /// <summary>
    /// 슬라이딩 달릴때, 리드에서 리턴까지 슬라이딩으로 달릴때 사용.
    /// </summary>
    sld_head_firstDist,									// = 5,

    /// <summary>
    /// 슬라이딩 달릴때, 리드에서 리턴까지 슬라이딩으로 달릴때 사용.
    /// </summary>
    sld_bent_legDist,									// = 6,

    /// <summary>
    /// 슬라이딩 달릴때, 리드에서 기본 도루까지 연결 하는 발판(베이스의 시작점)
    /// </summary>
    sld_base_touchHBDist,								// = 7,

    /// <summary>
    /// 슬라이딩 달릴때, 리드에서 기본 도루까지 연결 하는 발판(베이스의 시작점)
    /// </summary>
    sld_bent_legHB_1BDist,								// = 8,

    /// <summary>
    /// 슬라이딩 달릴때, 리드에서 기본 도루까지 연결 하는 발판(베이스의 시작점)
    /// </summary>
    sld_head_firstHBDist,								// = 9,

    /// <summary>
    /// 리드에서 슬라이딩으로 리턴 달릴때, 베이스에서 리드 시작지점으로 이동. map
    /// </summary>
    lead_slidingDist,									// = 10,

    /// <summary>
    /// 타격 시 모션 교체이후 주자가 출발하게 만드는 거리의 상수
    /// </summary>
    breakRunDist,										// = 11,

    /// <summary>
    /// 슬라이딩 달리기 중 베이스에 도착하는 거리로 판단하기 위해 체킹을 하는 주기. 
    /// </summary>
    fBaseReachMotionSlidingCheck,						// = 12,

    /// <summary>
    /// 일반 달리기로 리드에서 리턴까지 달릴때 달리는 구간
    /// </summary>
    fLead_return_normalDist,							// = 13,

    /// <summary>
    /// 홈에 주자가들어오기 시작 하는 타임	
    /// </summary>
    homebaseEnoughReachTime,							// = 14,

    /// <summary>
    /// Value fifteen; the entries before it have summaries but this one has none.
    /// </summary>
    AIOverrunCheckFadeTime,								// = 15,

    /// <summary>
    /// 태그업 등에서 같은 베이스로 달릴때 대기 시간
    /// </summary>
    CompeteTime,										// = 16,		

    /// <summary>
    /// 달리기 시 출발하기 전 다음 베이스의 위치 확인을 하면서 미리 회전 값을 주는 시간
    /// </summary>
    runSlowmovePosRotTime,								// = 17,

    /// <summary>
    /// 1루에서 리턴시에, 리턴하며 회전 하는 시간 
    /// </summary>

    walkTo1BRotTime,									// = 18,

    /// <summary>
    /// 도루시 판정을 위한 체크 횟수
    /// </summary>
    OverrunDistCheckSectionCount,						// = 19,

    /// <summary>
    /// 도루주자의 출발 딜레이 
    /// </summary>
    HoldStealDelay,										// = 20,

    /// <summary>
    /// 	주자간 다툼 발생시, 최소 거리 
    /// </summary>
    CompeteCameraMinDistance,							// = 21,

    /// <summary>
    /// 투아웃에서 1루 도루시 강제 태그가 되는 거리.
    /// </summary>
    Base1OutForceMotionDist,							// = 22,

    /// <summary>
    /// 슬라이딩을 하기까지 걸리는 시간
    /// </summary>	
    headfirstTime,										// = 23,

    /// <summary>
    /// 슬라이딩을 하기까지 걸리는 시간
    /// </summary>
    bentLegTime,										// = 24,

    /// <summary>
    /// 베이스를 거치지 않고 바로 슬라이딩 모션으로 오버런을 하기위한 거리, 거리가 적을 수록 높은 오버런 확률.
    /// </summary>
    bentLegRandomTime,									// = 25,

    /// <summary>
    ///  피안타시, 타자 타석~1루 베이스 거리,	타자 타석~2루 베이스 거리)/2
    /// </summary>
    OnHitFlyBall2OverrunPathCheck,						// = 26,

    /// <summary>
    /// 리드에서 리턴시에 주자별 다른 시간으로 대기 하는 timer
    /// </summary>
    LeadReturn_Stand_Time,								// = 27,

    /// <summary>
    /// Values twenty eight to thirty one are hit timing entries with no summary.
    /// </summary>
    time_hit_event_delay,								// = 28,

    time_hit_ready,										// = 29,

    time_hit,											// = 30,


    time_bunt_hit,										// = 31,

    /// <summary>
    /// PCI 우타용 일반 모션 시간
    /// </summary>
    time_normal_swing,									// = 32,

    /// <summary>
    /// PCI 우타용 강력 모션 시간.  
    /// </summary>
    time_power_swing,									// = 33,

    time_bunt_swing,									// = 34,


    /// <summary>
    /// From here on the trailing comment numbers keep counting, through sixty four.
    /// </summary>
    time_turn,											// = 35,
    time_hold_sliding,									// = 36,
    time_tagup_return,									// = 37,
    defaultRunningDist,									// = 38,
    defaultBazierSectionCount,							// = 39,
    defaultCurvePathBlend,								// = 40,
    defaultLinearPathBlend,								// = 41,
    time_tagup_return_move,								// = 42,
    time_dugout_move,									// = 43,
    defaultRunAccelBlend,								// = 44,
    defaultRunDirectionBlend,							// = 45,
    NotDecisionReturnRunDistPer,						// = 46,
    /// <summary>
    /// Swing times for the nine zone cells, right-handed from forty seven to fifty five, then
    /// left-handed from fifty six to sixty four, each in top, mid, bottom by left, center, right
    /// order.
    /// </summary>
    time_top_left_swing_R,                              // = 47,
    time_top_center_swing_R,                            // = 48,
    time_top_right_swing_R,                             // = 49,
    time_mid_left_swing_R,                              // = 50,
    time_mid_center_swing_R,                            // = 51,
    time_mid_right_swing_R,                             // = 52,
    time_bottom_left_swing_R,                           // = 53,
    time_bottom_center_swing_R,                         // = 54,
    time_bottom_right_swing_R,                          // = 55,
    time_top_left_swing_L,                              // = 56,
    time_top_center_swing_L,                            // = 57,
    time_top_right_swing_L,                             // = 58,
    time_mid_left_swing_L,                              // = 59,
    time_mid_center_swing_L,                            // = 60,
    time_mid_right_swing_L,                             // = 61,
    time_bottom_left_swing_L,                           // = 62,
    time_bottom_center_swing_L,                         // = 63,
    time_bottom_right_swing_L,                          // = 64,


    /// <summary>
    /// Max is sixty five.
    /// </summary>
    Max,

    // A normal swing's hit time by zone, for a right-handed and a left-handed batter.
    time_hit_normal_top_left = time_top_left_swing_R,
    time_hit_normal_top_left_left = time_top_left_swing_L,
    time_hit_normal_top_center = time_top_center_swing_R,
    time_hit_normal_top_center_left = time_top_center_swing_L,
    time_hit_normal_top_right = time_top_right_swing_R,
    time_hit_normal_top_right_left = time_top_right_swing_L,
    time_hit_normal_mid_left = time_mid_left_swing_R,
    time_hit_normal_mid_left_left = time_mid_left_swing_L,
    time_hit_normal_mid_center = time_mid_center_swing_R,
    time_hit_normal_mid_center_left = time_mid_center_swing_L,
    time_hit_normal_mid_right = time_mid_right_swing_R,
    time_hit_normal_mid_right_left = time_mid_right_swing_L,
    time_hit_normal_bottom_left = time_bottom_left_swing_R,
    time_hit_normal_bottom_left_left = time_bottom_left_swing_L,
    time_hit_normal_bottom_center = time_bottom_center_swing_R,
    time_hit_normal_bottom_center_left = time_bottom_center_swing_L,
    time_hit_normal_bottom_right = time_bottom_right_swing_R,
    time_hit_normal_bottom_right_left = time_bottom_right_swing_L,
}
