/// <summary>
/// Every key pairs a MIN with the MAX right after it, with MIN on even values and MAX on odd ones.
/// A pair's MAX is therefore its MIN plus one. Inserting a single unpaired key would flip that
/// parity for every later pair. _MAX is the key count (66).
/// </summary>
public enum AISimulationDataType
{
    /// <summary>
    /// APM_DEFAULT_VALUE_MIN is fixed at 0, so every later key takes its position in declaration
    /// order. For example, APM_OUT_PER_MIN is 2, APM_OUT_I_RUN_TRY_PER_MIN is 10 and
    /// APM_STEAL_1BR_TRY_PER_MIN is 40.
    /// </summary>
    APM_DEFAULT_VALUE_MIN = 0,
    APM_DEFAULT_VALUE_MAX,

    //球種あたりの取得率（ファル含む、ボールはファウルだけ数える）
    APM_OUT_PER_MIN,
    APM_OUT_PER_MAX,
    APM_OUT_K_PER_MIN,
    APM_OUT_K_PER_MAX,
    APM_OUT_I_PER_MIN,
    APM_OUT_I_PER_MAX,
    APM_OUT_InD_PER_MIN,
    APM_OUT_InD_PER_MAX,

    /// <summary>
    /// The I, O and C runner keys take 10 through 21. Each TRY pair sits directly before its SUC
    /// pair, so within this block a SUC MIN is its TRY MIN plus two (for example, 10 and 12).
    /// </summary>
    APM_OUT_I_RUN_TRY_PER_MIN,
    APM_OUT_I_RUN_TRY_PER_MAX,
    APM_OUT_I_RUN_SUC_PER_MIN,
    APM_OUT_I_RUN_SUC_PER_MAX,
    APM_OUT_O_RUN_TRY_PER_MIN,
    APM_OUT_O_RUN_TRY_PER_MAX,
    APM_OUT_O_RUN_SUC_PER_MIN,
    APM_OUT_O_RUN_SUC_PER_MAX,
    APM_OUT_C_RUN_TRY_PER_MIN,
    APM_OUT_C_RUN_TRY_PER_MAX,
    APM_OUT_C_RUN_SUC_PER_MIN,
    APM_OUT_C_RUN_SUC_PER_MAX,

    /// <summary>
    /// The APM_OUT_O_HOME try and success pairs take 22 to 25.
    /// </summary>
    APM_OUT_O_HOME_TRY_PER_MIN,
    APM_OUT_O_HOME_TRY_PER_MAX,
    APM_OUT_O_HOME_SUC_PER_MIN,
    APM_OUT_O_HOME_SUC_PER_MAX,

    /// <summary>
    /// APM_BB_PER_MIN through APM_HIT_PLUSBASE_SUC_PER_MAX take 26 to 39. The HIT pairs list HR at
    /// 30 and 31 before 2B at 32 and 3B at 34, so their values do not follow the digits in their
    /// names.
    /// </summary>
    APM_BB_PER_MIN,
    APM_BB_PER_MAX,
    APM_HB_PER_MIN,
    APM_HB_PER_MAX,
    APM_HIT_HR_PER_MIN,
    APM_HIT_HR_PER_MAX,
    APM_HIT_2B_PER_MIN,
    APM_HIT_2B_PER_MAX,
    APM_HIT_3B_PER_MIN,
    APM_HIT_3B_PER_MAX,
    APM_HIT_PLUSBASE_TRY_PER_MIN,
    APM_HIT_PLUSBASE_TRY_PER_MAX,
    APM_HIT_PLUSBASE_SUC_PER_MIN,
    APM_HIT_PLUSBASE_SUC_PER_MAX,

    /// <summary>
    /// The 1BR, 2BR and 3BR steal keys take 40 to 51, with one TRY pair and one SUC pair for each
    /// runner key.
    /// </summary>
    APM_STEAL_1BR_TRY_PER_MIN,
    APM_STEAL_1BR_TRY_PER_MAX,
    APM_STEAL_1BR_SUC_PER_MIN,
    APM_STEAL_1BR_SUC_PER_MAX,
    APM_STEAL_2BR_TRY_PER_MIN,
    APM_STEAL_2BR_TRY_PER_MAX,
    APM_STEAL_2BR_SUC_PER_MIN,
    APM_STEAL_2BR_SUC_PER_MAX,
    APM_STEAL_3BR_TRY_PER_MIN,
    APM_STEAL_3BR_TRY_PER_MAX,
    APM_STEAL_3BR_SUC_PER_MIN,
    APM_STEAL_3BR_SUC_PER_MAX,

    /// <summary>
    /// The last three pairs take 52 to 57, which makes APM_PITCHING_COUNT_MAX at 57 the highest
    /// real key.
    /// </summary>
    APM_ERROR_COUNT_MIN,
    APM_ERROR_COUNT_MAX,
    APM_PITCHING_STAMINA_MINUS_MIN,
    APM_PITCHING_STAMINA_MINUS_MAX,
    APM_PITCHING_COUNT_MIN,
    APM_PITCHING_COUNT_MAX,
    /// <summary>
    /// _MAX follows 29 pairs and so equals 58. A loop or array bounded by it covers every key, and
    /// halving it gives the pair count.
    /// </summary>
    _MAX,
}

/// <summary>
/// Keys here do not follow the even-MIN pairing of AISimulationDataType. Some stand alone and some
/// pairs list MAX first, so a key's partner cannot be found by adding or subtracting one.
/// </summary>
public enum AIDefenseConstantsType
{
    //野手系
    Best_Reaction_Time_Infielder = 0,
    /// <summary>
    /// With Best_Reaction_Time_Infielder at 0, the fielder block runs from 0 to 24 and ends with
    /// Infielder_Distance_Limit at 24.
    /// </summary>
    Worst_Reaction_Time_Infielder,
    Non_Reaction_Time_Infielder,
    Best_Reaction_Time_Outfielder,
    Worst_Reaction_Time_Outfielder,
    Non_Reaction_Time_Outfielder,
    Best_Run_100Meter_Time,
    Worst_Run_100Meter_Time,
    Best_Jump_Catch_Height,
    Worst_Jump_Catch_Height,
    Non_Jump_Catch_Height,
    Throw_Best_Speed,
    Throw_Worst_Speed,
    Step_Throw_Speed,
    Normal_Throw_Speed,
    Side_Throw_Speed,
    Turn_Throw_Speed,
    BaseJump_Throw_Speed,
    Knee_Throw_Speed,
    Toss_Throw_Speed,
    BaseJump_Throw_Distance,
    Knee_Throw_Distance,
    Toss_Throw_Distance,
    Non_Catcher_Reaction_Time,
    Infielder_Distance_Limit,

    /// <summary>
    /// The line-drive, bound and diving catch keys take 25 to 36, from LineDrive_Arrival_Time_Min
    /// at 25 to Diving_Catch_Try_Height at 36.
    /// </summary>
    LineDrive_Arrival_Time_Min,
    LineDrive_Arrival_Time_Max,
    LineDrive_Possible_Distance,
    LineDrive_Try_Distance,
    Bound_Catch_Possible_Distance,
    Bound_Catch_Try_Distance,
    Diving_Catch_Possible_Distance,
    Diving_Catch_Possible_Time,
    Diving_Catch_Possible_Height,
    Diving_Catch_Try_Distance,
    Diving_Catch_Try_Time,
    Diving_Catch_Try_Height,

    /// <summary>
    /// The throw offset and defense time keys take 37 to 44.
    /// </summary>
    Throw_Defense_Offset_Min,
    Throw_Defense_Offset_Max,
    Throw_FirstBase_Offset,
    Throw_SecondBase_Offset,
    Throw_ThirdBase_Offset,
    Throw_HomeBase_Offset,
    First_Defense_Time,
    Third_Defense_Time,

    /// <summary>
    /// The Best, Worst and Non direct throw limits take 45 to 47 and the run offsets take 48 to 50,
    /// so each Non_ key is its Best_ key plus two.
    /// </summary>
    Best_Direct_Throw_Limit,
    Worst_Direct_Throw_Limit,
    Non_Direct_Throw_Limit,

    Best_Run_Offset,
    Worst_Run_Offset,
    Non_Run_Offset,

    /// <summary>
    /// The two formation ID keys are 51 and 52.
    /// </summary>
    Default_Formation_ID,
    HomeRun_Formation_ID,

    /// <summary>
    /// The jump and diving catch try keys take 53 to 58, with each BEST key directly before its
    /// WORST key.
    /// </summary>
    BEST_JUMP_CATCH_TRY,
    WORST_JUMP_CATCH_TRY,
    BEST_DIVING_IN_CATCH_TRY,
    WORST_DIVING_IN_CATCH_TRY,
    BEST_DIVING_OUT_CATCH_TRY,
    WORST_DIVING_OUT_CATCH_TRY,

    /// <summary>
    /// These pairs list MIN first but start on 59, an odd value. JUG through INFIELD_MUF take 59 to
    /// 66, and the OUTFIELD_MUF pair follows at 67 and 68.
    /// </summary>
    JUG_ERR_PROTAGE_MIN,
    JUG_ERR_PROTAGE_MAX,
    FUM_ERR_PROTAGE_MIN,
    FUM_ERR_PROTAGE_MAX,
    TUN_ERR_PROTAGE_MIN,
    TUN_ERR_PROTAGE_MAX,
    INFIELD_MUF_ERR_PROTAGE_MIN,
    INFIELD_MUF_ERR_PROTAGE_MAX,

    OUTFIELD_MUF_ERR_PROTAGE_MIN,
    OUTFIELD_MUF_ERR_PROTAGE_MAX,

    /// <summary>
    /// The throw error pairs take 69 to 72, and the ERR_BOUNCE keys that follow take 73 to 78.
    /// </summary>
    INFIELD_THR_ERR_PROTAGE_MIN,
    INFIELD_THR_ERR_PROTAGE_MAX,
    OUTFIELD_THR_ERR_PROTAGE_MIN,
    OUTFIELD_THR_ERR_PROTAGE_MAX,
    ERR_BOUNCE_DIGREE_MIN,      //ボールのブレ角度幅（最小）
    ERR_BOUNCE_DIGREE_MAX,      //ボールのブレ角度幅（最大）
    ERR_BOUNCE_SPEED_MIN,       //ボールのブレ速度（最小）
    ERR_BOUNCE_SPEED_MAX,       //ボールのブレ速度（最大）
    ERR_BOUNCE_MINIMUM_SPEED_1, //ボールのマイナス方向へのブレの最小速度（ブレる前の球速未満の値はこれを最小値とする、速度（オーバー判定）
    ERR_BOUNCE_MINIMUM_SPEED_2, //ボールのマイナス方向へのブレの最小速度（ブレる前の球速未満の値はこれを最小値とする、速度（アンダー判定）

    /// <summary>
    /// This pair lists MAX first, so the rate MAX is 79 and its MIN is 80. The delay pair below is
    /// also MAX first, at 82 and 83.
    /// </summary>
    FENCEPLAY_TOFENCE_TIME_RATE_MAX,
    FENCEPLAY_TOFENCE_TIME_RATE_MIN,
    FENCEPLAY_FENCEDISTANCE,
    FENCEPLAY_DELAY_MAX,
    FENCEPLAY_DELAY_MIN,
    FENCEPLAY_SAFE_DISTANCE,
    FENCEPLAY_DECREASE_SPEED_RATE,
    FENCEPLAY_DECREASE_SPEED_VALUE,

    /// <summary>
    /// The backup distance pair is 87 and 88, MIN first.
    /// </summary>
    FENCEPLAY_BACKUP_DISTANCE_MIN,
    FENCEPLAY_BACKUP_DISTANCE_MAX,

    /// <summary>
    /// FENCE_CATCH_HEIGHT takes 89 and 90, FENCE_CATCH_TRY is 91, and the success pair with
    /// FENCE_CATCH_GIVEUP takes 92 to 94.
    /// </summary>
    FENCE_CATCH_HEIGHT_MIN,
    FENCE_CATCH_HEIGHT_MAX,
    FENCE_CATCH_TRY,

    FENCE_CATCH_SUCCESS_MIN,
    FENCE_CATCH_SUCCESS_MAX,
    FENCE_CATCH_GIVEUP,

    /// <summary>
    /// The three pitcher stat keys are 95 to 97.
    /// </summary>
    PITCHER_DEFENSE_STAT,
    PITCHER_SPEED_STAT,
    PITCHER_THROW_STAT,

    /// <summary>
    /// This is another MAX-first pair: ERR_TEAMOVERROLE_LIMIT_MAX is 98 and its MIN is 99.
    /// </summary>
    ERR_TEAMOVERROLE_LIMIT_MAX,
    ERR_TEAMOVERROLE_LIMIT_MIN,

    /// <summary>
    /// JUG_ERR_TIME_LIMIT at 100 and SPECIALMOTION_RATE at 101 have no partner key.
    /// </summary>
    JUG_ERR_TIME_LIMIT,

    SPECIALMOTION_RATE,

    /// <summary>
    /// Each RATE key is followed by its COUNT key, covering 102 to 107.
    /// </summary>
    FENCE_CATCH_DIRECTION_RATE,
    FENCE_CATCH_DIRECTION_COUNT,
    FENCE_CATCH_TRY_DIRECTION_RATE,
    FENCE_CATCH_TRY_DIRECTION_COUNT,
    FENCE_CATCH_GIVEUP_DIRECTION_RATE,
    FENCE_CATCH_GIVEUP_DIRECTION_COUNT,

    /// <summary>
    /// Each ONEBOUND target has two distance keys and two rate keys. Home starts at 108, 1B at 112,
    /// 2B at 116 and 3B at 120.
    /// </summary>
    ONEBOUND_TOHOME_DISTANCE_MIN,
    ONEBOUND_TOHOME_DISTANCE_MAX,
    ONEBOUND_TOHOME_RATE_MIN,
    ONEBOUND_TOHOME_RATE_MAX,

    ONEBOUND_TO1B_DISTANCE_MIN,
    ONEBOUND_TO1B_DISTANCE_MAX,
    ONEBOUND_TO1B_RATE_MIN,
    ONEBOUND_TO1B_RATE_MAX,

    ONEBOUND_TO2B_DISTANCE_MIN,
    ONEBOUND_TO2B_DISTANCE_MAX,
    ONEBOUND_TO2B_RATE_MIN,
    ONEBOUND_TO2B_RATE_MAX,

    ONEBOUND_TO3B_DISTANCE_MIN,
    ONEBOUND_TO3B_DISTANCE_MAX,
    ONEBOUND_TO3B_RATE_MIN,
    ONEBOUND_TO3B_RATE_MAX,

    //フェンスプレイ実装に伴い追加
    FENCEPLAY_MIN_IMPACT_FORCE,

    //インフィールドフライ用追加パラメーター
    INFIELDFLY_CALL_LENGTH,
    /// <summary>
    /// FENCEPLAY_MIN_IMPACT_FORCE is 124 and INFIELDFLY_CALL_LENGTH is 125, so this key is 126 and
    /// INFIELDFLY_CALL_TIME is 127.
    /// </summary>
    INFIELDFLY_CALL_HEIGHT_MIN,
    INFIELDFLY_CALL_TIME,

    /// <summary>
    /// Max comes right after the last key and equals the key count, 128.
    /// </summary>
    Max,
}

/// <summary>
/// The nine room and championship settings are numbered 0 to 8, and Max is 9.
/// </summary>
public enum ChampionshipDefineData
{
    RoomNameCountMin,
    RoomNameCountMax,
    RoomPinCountMax,
    RoomPinLimit,
    RoomStartEnterWaitTime,
    ChampionshipIntervalTimeSkip,
    ChampionshipInviteAcceptTime,
    ChampionshipInviteDelayTime,
    ChampionshipRecruitTime,

    Max,
}

/// <summary>
/// Each pair lists _Max first, so every _Max key is even and its _Min is that value plus one. The
/// ten pairs give Max the value 20.
/// </summary>
public enum AddPitcherData
{
    Add_NormalTensionValue_Max,
    Add_NormalTensionValue_Min,
    Add_ScoringPositionTensionValue_Max,
    Add_ScoringPositionTensionValue_Min,
    Add_NormalControlDirection_Max,
    Add_NormalControlDirection_Min,
    Add_ScoringPositionControlDirection_Max,
    Add_ScoringPositionControlDirection_Min,
    Add_PitchingBallPowerRand_Max,
    Add_PitchingBallPowerRand_Min,
    Add_CarelessPitch_Max,
    Add_CarelessPitch_Min,
    Add_HitByPitch_Max,
    Add_HitByPitch_Min,
    Add_Pastball_Max,
    Add_Pastball_Min,
    Add_FastBallPower_Max,
    Add_FastBallPower_Min,
    Add_BreakingBallPower_Max,
    Add_BreakingBallPower_Min,
    Max,
}

/// <summary>
/// This enum uses the same _Max-then-_Min layout. Its 34 pairs make Max 68, and
/// Add_GuessBallHitSpeed_Max is 2.
/// </summary>
public enum AddBatterData
{
    Add_GuessBallRange_Max,
    Add_GuessBallRange_Min,
    Add_GuessBallHitSpeed_Max,
    Add_GuessBallHitSpeed_Min,
    Add_GuessBallBuntedSpeedMin_Max,
    Add_GuessBallBuntedSpeedMin_Min,
    Add_GuessBallBuntedAngleLMin_Max,
    Add_GuessBallBuntedAngleLMin_Min,
    Add_GuessBallBuntedAngleRMin_Max,
    Add_GuessBallBuntedAngleRMin_Min,
    Add_GuessBallBuntedAngleVMax_Max,
    Add_GuessBallBuntedAngleVMax_Min,
    Add_GuessBallBuntedAngleVCenter_Max,
    Add_GuessBallBuntedAngleVCenter_Min,
    Add_GuessBallBuntedAngleVMin_Max,
    Add_GuessBallBuntedAngleVMin_Min,
    Add_NormalBuntedSpeedMin_Max,
    Add_NormalBuntedSpeedMin_Min,
    Add_NormalBuntedAngleLMin_Max,
    Add_NormalBuntedAngleLMin_Min,
    Add_NormalBuntedAngleRMin_Max,
    Add_NormalBuntedAngleRMin_Min,
    Add_NormalBuntedAngleVMax_Max,
    Add_NormalBuntedAngleVMax_Min,
    Add_NormalBuntedAngleVCenter_Max,
    Add_NormalBuntedAngleVCenter_Min,
    Add_NormalBuntedAngleVMin_Max,
    Add_NormalBuntedAngleVMin_Min,
    Add_NormalBuntedFoulPorb_Max,
    Add_NormalBuntedFoulPorb_Min,
    Add_HitBallHAngleSpotWidthOut_Max,
    Add_HitBallHAngleSpotWidthOut_Min,
    Add_HitBallHAngleSpotWidthIn_Max,
    Add_HitBallHAngleSpotWidthIn_Min,
    Add_HitBallVAngleSpotHeightUp_Max,
    Add_HitBallVAngleSpotHeightUp_Min,
    Add_HitBallVAngleSpotHeightDown_Max,
    Add_HitBallVAngleSpotHeightDown_Min,
    Add_HitBallHAngleNormalWidthOut_Max,
    Add_HitBallHAngleNormalWidthOut_Min,
    Add_HitBallHAngleNormalWidthIn_Max,
    Add_HitBallHAngleNormalWidthIn_Min,
    Add_HitBallVAngleNormalHeightUp_Max,
    Add_HitBallVAngleNormalHeightUp_Min,
    Add_HitBallVAngleNormalHeightDown_Max,
    Add_HitBallVAngleNormalHeightDown_Min,
    Add_ChaseAccelRate_Max,
    Add_ChaseAccelRate_Min,
    Add_ChaseAccuracy_Max,
    Add_ChaseAccuracy_Min,
    Add_NormalZoneHittingProb_Max,
    Add_NormalZoneHittingProb_Min,
    Add_NormalZoneFoulProb_Max,
    Add_NormalZoneFoulProb_Min,
    Add_HitBallPowerSpot_Max,
    Add_HitBallPowerSpot_Min,
    Add_HitBallPowerSpotWidthOut_Max,
    Add_HitBallPowerSpotWidthOut_Min,
    Add_HitBallPowerSpotWidthIn_Max,
    Add_HitBallPowerSpotWidthIn_Min,
    Add_HitBallPowerSpotHeight_Max,
    Add_HitBallPowerSpotHeight_Min,
    Add_HitBallPowerNormalWidthOut_Max,
    Add_HitBallPowerNormalWidthOut_Min,
    Add_HitBallPowerNormalWidthIn_Max,
    Add_HitBallPowerNormalWidthIn_Min,
    Add_HitBallPowerNormalHeight_Max,
    Add_HitBallPowerNormalHeight_Min,
    Max,
}

/// <summary>
/// This enum is also _Max then _Min. The Add_FencePlayDelay pair is 42 and 43, the LineDrive pair
/// is 44 and 45, and Max is 46.
/// </summary>
public enum AddDefenderData
{
    Add_CatchProbablitySafeZone_Max,
    Add_CatchProbablitySafeZone_Min,
    Add_CatchProbablityToughZone_Max,
    Add_CatchProbablityToughZone_Min,
    Add_CatchProbablityDynamicZone_Max,
    Add_CatchProbablityDynamicZone_Min,
    Add_SpeedSafeZone_Max,
    Add_SpeedSafeZone_Min,
    Add_SpeedToughZone_Max,
    Add_SpeedToughZone_Min,
    Add_SpeedDynamicZone_Max,
    Add_SpeedDynamicZone_Min,
    Add_StartSpeedSafeZone_Max,
    Add_StartSpeedSafeZone_Min,
    Add_StartSpeedToughZone_Max,
    Add_StartSpeedToughZone_Min,
    Add_StartSpeedDynamicZone_Max,
    Add_StartSpeedDynamicZone_Min,
    Add_FullSpeedReachDist_Max,
    Add_FullSpeedReachDist_Min,
    Add_ThrowSpeed_Max,
    Add_ThrowSpeed_Min,
    Add_ThrowSpeedDeviationRate_Max,
    Add_ThrowSpeedDeviationRate_Min,
    Add_ThrowSpeedFrontRate_Max,
    Add_ThrowSpeedFrontRate_Min,
    Add_ThrowSpeedBackRate_Max,
    Add_ThrowSpeedBackRate_Min,
    Add_ThrowSpeedForehandRate_Max,
    Add_ThrowSpeedForehandRate_Min,
    Add_ThrowSpeedBackhandRate_Max,
    Add_ThrowSpeedBackhandRate_Min,
    Add_ThrowMotionTwoStepProb_Max,
    Add_ThrowMotionTwoStepProb_Min,
    Add_ThrowWideProb_Max,
    Add_ThrowWideProb_Min,
    Add_ThrowCatchDelayCancel_Max,
    Add_ThrowCatchDelayCancel_Min,
    Add_PastballBlockPerStability_Max,
    Add_PastballBlockPerStability_Min,
    Add_PastballBlockPerCompetence_Max,
    Add_PastballBlockPerCompetence_Min,
    Add_FencePlayDelay_Max,
    Add_FencePlayDelay_Min,
    //ライナー処理ご主人に投げる時の判断用にAI守備の球足処理を足します
    Add_CatchProbablityLineDrive_Max,
    Add_CatchProbablityLineDrive_Min,
    Max,
}

/// <summary>
/// Pairs here list _MAX first, but the three unpaired ADD_BaseRun_Ratio keys at 6, 7 and 8 shift
/// everything after them. As a result, ADD_AdvCheckTimeGroundBall_MAX lands on 9, an odd value.
/// </summary>
public enum AddRunnerConstType
{
    ADD_BaseRunMPS_Spurt_MAX,
    ADD_BaseRunMPS_Spurt_MIN,

    ADD_BaseRunMPS_Normal_MAX,
    ADD_BaseRunMPS_Normal_MIN,

    ADD_BaseRunMPS_GiveUp_MAX,
    ADD_BaseRunMPS_GiveUp_MIN,
    /// <summary>
    /// These three keys have no MIN or MAX partner.
    /// </summary>
    ADD_BaseRun_Ratio_Adv1,
    ADD_BaseRun_Ratio_Adv2,
    ADD_BaseRun_Ratio_Adv3,
    ADD_AdvCheckTimeGroundBall_MAX,
    ADD_AdvCheckTimeGroundBall_MIN,
    ADD_AdvCheckTimeFlyBall_MAX,
    ADD_AdvCheckTimeFlyBall_MIN,

    ADD_HalfwayDistance_MAX,
    ADD_HalfwayDistance_MIN,

    ADD_BaseRun_CurvedRatio_MAX,
    ADD_BaseRun_CurvedRatio_MIN,
    ADD_BaseRunSense_MAX,
    ADD_BaseRunSense_MIN,

    ADD_LeadOffDistance_MAX,
    ADD_LeadOffDistance_MIN,
    ADD_Steal_Judgement_Delay_MAX,
    ADD_Steal_Judgement_Delay_MIN,
    ADD_Steal_Return_Protage_MAX,
    ADD_Steal_Return_Protage_MIN,
    ADD_Steal_ReverseReturn_Delay_MAX,
    ADD_Steal_ReverseReturn_Delay_MIN,

    ADD_Steal_Return_Delay_MAX,
    ADD_Steal_Return_Delay_MIN,

    ADD_Steal_Acceleration_Length_MAX,
    ADD_Steal_Acceleration_Length_MIN,

    ADD_Steal_DelayTime_MAX,
    ADD_Steal_DelayTime_MIN,
    /// <summary>
    /// total follows 33 keys and equals 33.
    /// </summary>
    total,
}
