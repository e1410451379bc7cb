/// <summary>
/// 메인씬에 사용되는 데이터 타입
/// 추가된 타입은 Resource의 IngameCommonData에서 데이터 추가해줘야 한다.
/// TBL_IngameCommonData에서 추가/수정하면 엑셀에서 관리
/// 추가 시 Type을 맞추어서 추가해줘야 하며 마지막에 추가하고 하면 AI 예외 처리와 겹칠 수 있으므로 주의
/// </summary>
public enum IngameCommonData
{
    /// <summary>
    /// Values run from zero in step with the trailing comments; each value indexes the shared data
    /// table.
    /// </summary>
    VsUser_ActionLimitTime, //= 0,
    VsUser_SubstituteCount, //= 1,
    VsUser_SubstituteTime, //= 2,
    Team_LimitScore, //= 3,
    VsUser_WatchGame_ConversionTime, //= 4,
    NetworkLaytencyTime_WarningPing, //= 5,
    NetworkLaytencyTime_ForceMovePing, //= 6,
    NetworkLaytency_CheckTime, //= 7,
    Longhit_Checker, //= 8,
    Inn3_SaveCondition, //= 9,
    AIPiching_DelayTime, //= 10,
    AIPiching_DelayTime_Runner, //= 11,

    /// <summary>
    /// Limint_MaxInning is twelve, as the comment says; the numbering continues without a gap after
    /// AIPiching_DelayTime_Runner.
    /// </summary>
    Limint_MaxInning,       //= 12
    PlayTimeOver,           //= 13
    PitchInfoTime,          //= 14
    /// <summary>
    /// Max is fifteen, the number of entries.
    /// </summary>
    Max,                    //= 15,
}


/// <summary>
/// 명령에 대한 연출 컨텐츠 리스트
/// 자동화 구조이므로 추가/수정/삭제는 Define 스크립트에서 처리.
/// 연출 영상의 파일명 알트와 연계성이 있으므로 변경 시에는 명령 리소스 파일
/// Direction.PreLoad() 함수 결과 체크 필수 / 변경 내용이 없는 경우, 삭제 하면 안됨.
/// </summary>
public enum IngameDirectionInfo
{
    /// <summary>
    /// Numbering starts at one, not zero, so Max is seventeen while only sixteen entries exist.
    /// </summary>
    DirectionMatchInfoTime = 1,           /// <summary> 경기 정보(포스터) 보여주는 시간 </summary>
    DirectionStadiumInfoTime,             /// <summary> 흥행, 구장 정보(포스터) 보여주는 시간 </summary>
    DirectionCasterInfoTime,              /// <summary> 캐스터 정보(포스터) 보여주는 시간 </summary>
    DirectionWeatherInfoTime,             /// <summary> 날씨 정보(포스터) 보여주는 시간 </summary>
    DirectionPreviousInfoTime,            /// <summary> 전회차 정보(포스터) 보여주는 시간 </summary>
    DirectionDefenseLineupInfoTime,       /// <summary> 수비 라인업(포스터) 보여주는 시간 </summary>
    DirectionPitcherAdmissionTime,        /// <summary> 투수 입장 보여주는 시간 </summary>
    DirectionAttackLineupInfoTime,        /// <summary> 공격 라인업(포스터) 보여주는 시간 </summary>
    DirectionBatterAdmissionTime,         /// <summary> 타자 입장 보여주는 시간 </summary>
    DirectionHomerunTime,                 /// <summary> 홈런 연출 보여주는 시간 </summary>
    DirectionScoreTime,                   /// <summary> 점수(이닝별 정보) 보여주는 시간 </summary>
    DirectionChangeInningTime,            /// <summary> 이닝 교체 보여주는 시간 </summary>
    DirectionChangePlayerTime,            /// <summary> 투수 교체, 타자 교체 보여주는 시간 </summary>
    DirectionPauseTime,                   /// <summary> 일시 정지 연출 보여주는 시간 </summary>
    DirectionGameEndTime,                 /// <summary> 경기 종료 보여주는 시간 </summary>
    DirectionGameExitTime,                /// <summary> 경기 나갔어요 연출 보여주는 시간 </summary>

    /// <summary>
    /// Max is seventeen because the first entry is one.
    /// </summary>
    Max,
}

/// <summary>
/// IngameObjectAnimator이 가진 모든 Animation Key
/// </summary>
public enum IngameDirectionType
{
    /// <summary>
    /// None is zero.
    /// </summary>
    None,                               /// <summary> 아무것도 연출하지 않음 </summary>

    Default,                            /// <summary> Default 모션.  </summary>
    Wait_01,                            /// <summary> 해당 구장에 Default 모션 출력  </summary>
    Wait_02,                            /// <summary> 해당 구장에 Default 모션 출력 </summary>
    Wait_03,                            /// <summary> 해당 구장에 Default 모션 출력  </summary>
    Start,                              /// <summary> 경기 시작  </summary>
    Lineup_Att,                         /// <summary> 공격 라인업 </summary>
    Lineup_Def,                         /// <summary> 수비 라인업 </summary>
    PitcherAdmission_L,                 /// <summary> 좌투 투수 입장 </summary>
    PitcherAdmission_R,                 /// <summary> 우투 투수 입장 </summary>
    BatterAdmission_L,                  /// <summary> 좌타 투수 입장 </summary>
    BatterAdmission_R,                  /// <summary> 우타 타자 입장 </summary>
    PitcherAdmissionEquip_L,            /// <summary> 좌투 착용 장비 </summary>
    PitcherAdmissionEquip_R,            /// <summary> 우투 착용 장비 </summary>
    BatterAdmissionEquip_L,             /// <summary> 좌타 착용 장비 </summary>
    BatterAdmissionEquip_R,             /// <summary> 우타 착용 장비 </summary>
    IntentionalBaseOnBalls_L_Def,       /// <summary> 좌투 수비 고의4구 동영상 </summary>
    IntentionalBaseOnBalls_R_Def,       /// <summary> 우투 수비 고의4구 동영상 </summary>
    IntentionalBaseOnBalls_L_Att,       /// <summary> 좌투 공격 고의4구 동영상 </summary>
    IntentionalBaseOnBalls_R_Att,       /// <summary> 우투 공격 고의4구 동영상 </summary>
    Homerun_L,                          /// <summary> 좌타 홈런 연출 </summary>
    Homerun_R,                          /// <summary> 우타 홈런 연출 </summary>
    HomerunTrace_L_01,                  /// <summary> 좌타 홈런 추적 연출 01 </summary>
    HomerunTrace_L_02,                  /// <summary> 좌타 홈런 추적 연출 02 </summary>
    HomerunTrace_L_03,                  /// <summary> 좌타 홈런 추적 연출 03 </summary>
    HomerunTrace_R_01,                  /// <summary> 우타 홈런 추적 연출 01 </summary>
    HomerunTrace_R_02,                  /// <summary> 우타 홈런 추적 연출 02 </summary>
    HomerunTrace_R_03,                  /// <summary> 우타 홈런 추적 연출 03 </summary>
    HitByPitch,                         /// <summary> 몸에맞는 공 연출 </summary>
    Balls,                              /// <summary> 볼/4구 연출 </summary>
    ThrowEnd_Steal3B_Att,               /// <summary> 득점 성공 </summary>
    ThrowEnd_Steal3B_Def,               /// <summary> 득점 실패 </summary>
    ThrowEnd_Steal2B_Att,               /// <summary> 2루 도루 성공 </summary>
    ThrowEnd_Steal2B_Def,               /// <summary> 2루 도루 실패 </summary>
    Looking_StrikeOut_L,                /// <summary> 좌타 루킹 삼진 연출 </summary>
    Looking_StrikeOut_R,                /// <summary> 우타 루킹 삼진 연출 </summary>
    StrikeOut_L,                        /// <summary> 좌타(대타) 삼진 연출 </summary>
    StrikeOut_R,                        /// <summary> 우타(대타) 삼진 연출 </summary>
    StrikeOut_Change_L,                 /// <summary> 좌타(교체) 삼진 연출 </summary>
    StrikeOut_Change_R,                 /// <summary> 우타(교체) 삼진 연출 </summary>
    StrikeOut_Pitcher_L,                /// <summary> 좌투 삼진 연출 </summary>
    StrikeOut_Pitcher_R,                /// <summary> 우투 삼진 연출 </summary>
    Hold_1B,                            /// <summary> 1루 주자 견제하는 연출 </summary>
    Hold_2B_Att,                        /// <summary> 2루 주자 견제하는 연출 공격 팀 </summary>
    Hold_2B_Def,                        /// <summary> 2루 주자 견제하는 연출 수비 팀 </summary>
    Hold_3B,                            /// <summary> 3루 주자 견제하는 연출 </summary>
    ChangeInning,                       /// <summary> 이닝 교체 </summary>
    ChangePitcher_L,                    /// <summary> 좌투 교체 </summary>
    ChangePitcher_R,                    /// <summary> 우투 교체 </summary>
    ChangeCatcher,                      /// <summary> 포수 교체 </summary>
    ChangeDefender,                     /// <summary> 수비 교체 </summary>
    ChangeBatter_L,                     /// <summary> 좌타 교체 </summary>
    ChangeBatter_R,                     /// <summary> 우타 교체 </summary>
    ChangeRunner,                       /// <summary> 주자 교체 </summary>
    ChangePitcherEquip_L,               /// <summary> 좌투 착용 장비 </summary>
    ChangePitcherEquip_R,               /// <summary> 우투 착용 장비 </summary>
    ChangeBatterEquip_L,                /// <summary> 좌타 착용 장비 </summary>
    ChangeBatterEquip_R,                /// <summary> 우타 착용 장비 </summary>
    GameEnd,                            /// <summary> 게임 종료 </summary>
    HomeRun_base1,                      /// <summary> 1루주자 홈이동 연출 </summary>
    HomeRun_base2,                      /// <summary> 2루주자 홈이동 연출 </summary>
    HomeRun_base3,                      /// <summary> 3루주자 홈이동 연출 </summary>
    HomeRun_Score1,                     /// <summary> 1점 득점 연출</summary>
    HomeRun_Score2,                     /// <summary> 2점 득점 연출</summary>
    HomeRun_Score3,                     /// <summary> 3점 득점 연출</summary>
    HomeRun_Score4,                     /// <summary> 4점 득점 연출</summary>
    BehindCatch,                        /// <summary> 키 너머 잡기 </summary>
    BatterLink_L,                       /// <summary> 타자 연결 공격 좌타 </summary>
    BatterLink_R,                       /// <summary> 타자 연결 공격 우타 </summary>
    Contend_base1,                      /// <summary> 1루주자 다툼 연출 </summary>
    Contend_home,                       /// <summary> 홈 다툼 연출 </summary>

    /// <summary>
    /// Max equals the key count because numbering starts at zero.
    /// </summary>
    Max,
}
