using UnityEngine;

namespace Gong.Mechanism {
    //-----------------------------------------------
    // define : Dragon Baseball 정의 값
    // 각종 정의값.
    //-----------------------------------------------
    public class DDefine {

        #region 글로벌 상수

        // 투수 --------------------------------------

        // 야수 --------------------------------------
        public static readonly float Pitcher_Delay = 0.15f;
        /// <summary>
        /// Tuning values, read as static fields. Heights ending in cm are compared against
        /// centimetre values, and distances are in metres.
        /// </summary>
        public static readonly float Pitcher_CatchTime_Min = 0.8f;
        /// <summary>
        /// Substituted as the start time by DFieldFormationBehaviour when a cover, dash, look or
        /// relay move is given a start time of zero or less.
        /// </summary>
        public static readonly float Default_Base_Cover_Delay = 0.1f;
        public static readonly float NormalFlyCatchHeight = 180; // Orion 180 기준 보정.

        // 게임 상수 -----------------------------------
        public static readonly float ArmStretchLength = 0.9f;                 // 손 뻗은 최대 길이.
        public static readonly float ArmStretchLength_Toss = 0.4f;                 // 기다리는 느낌
        public static readonly float ArmStretchLength_RunCatch = 0.6f;                 // 달리는 캐릭 느낌
        public static readonly float CatchReactionTime = 0.4f;                // 공을 잡을 때 게임 액션이 보이지 않아 캐치 타이밍을 늦춤

        public static readonly float BoundCatchCalcCount = 9f;                    // 바운드 캐치 계산 횟수
        public static readonly float RollCatchCalcCount = 9f;                    // 롤러 추정 계산 횟수

        /// <summary>
        /// Used as the z coordinate of the mound centre, with home plate at the origin, when relay
        /// positions are computed.
        /// </summary>
        public static readonly float Mound_Dist = 18.8f;                // 마운드 위치
        public static readonly float Mound_Radius = 3;

        /// <summary>
        /// Relay points are placed 30 m out from the mound toward the catch, or 30 m back from the
        /// catch toward the mound, whichever is nearer the mound.
        /// </summary>
        public static readonly float Relay_Dist_From_Mound = 30;                // 마운드에서 뻗는 거리
        public static readonly float Relay_Dist_From_Catcher = 30;                // 캐쳐에서 뻗는 거리

        // 대기 상수 -----------------------------------
        public static readonly float Catch_Speed_Best = 5;
        /// <summary>
        /// Travel time for a full-speed cover is distance divided by this value. For example, 20 m
        /// takes 4 s.
        /// </summary>
        public static readonly float Base_Cover_Speed_Best = 5;                  // 베이스 커버시 전력 질주 속도
        /// <summary>
        /// Used for walking covers and returns to the defense position. For example, 10 m takes 4
        /// s.
        /// </summary>
        public static readonly float Base_Cover_Speed_Walk = 2.5f;                // 베이스 커버시 커버 속도를 약이하려면
        /// <summary>
        /// Caps how far a relay man can move before the catch. For example, 2 s of lead time allows
        /// 6 m.
        /// </summary>
        public static readonly float Base_Cover_Speed_Slow = 3f;                // 커버 속도 
        public static readonly float Temp_Throw_Speed_InField = 40;                // 내야수 임시 송구 속도
        public static readonly float Temp_Throw_Speed_OutField = 30;                // 외야수 임시 송구 속도
                                                                                    // 다른. 플레이어 테크닉 체크
        public static readonly float Stand_Turn_Recheck_Time = 0.1f;              // 턴을 하고 있는지 다시 체크하는 시간간격
        public static readonly float Stand_Turn_Restart_Time = 3.0f;              // 턴을 처음부터 다시 체크하는 시간
        public static readonly float Stand_Turn_Rotate_StartTime = 0.1f;          // 턴 모션 시작까지 걸리는 시간
        public static readonly float Stand_Turn_Rotate_Duration = 0.5f;           // 턴 모션 유지시간

        // 송구 ----------------------------------------
        public static readonly float Minimum_Catch_Delay = 0.1f;             // 송구후 최초 최소 딜레이
        public static readonly float Throw_Catch_Delay = 0.15f;             // 잡고서 송구동작을 끝낸 후 다시 서는 반동
        public static readonly float Throw_Catch_Motion_Time = 0.4f;             // 송구시 공을 잡고난 뒤 송구 모션을 개시하는 시간
        public static readonly float General_Throw_Time = 0.7f;             // 일반 투구 풀 모션 시간
        public static readonly float Toss_Motion_Time = 0.5f;             // 토스 풀 모션 시간
        public static readonly float General_Throw_Delay_Time = 1.0f;             // 일반 투구 풀 딜레이 시간

        // 태그 액션 ------------------------------------
        public static readonly float Default_Tag_Ready_Time = 0.45f;            // 오토태그 준비 시간
        public static readonly float Tag_Front_Catch_Angle = 15f;               // 정면 태그시 각도.
        public static readonly float Tag_Player_Angle = 40f;                    // 주자 태그 시 각도
        public static readonly float Tag_End_Delay_Time = 2f;                // 태그 이후 끝테을 보여주기 위해 기다리는 시간.
        public static readonly float Tag_Hand_Reach_Time = 0.35f;               // 손이 11시 -> 3시 방향으로 Lerp되는 시간. 이 시간 내에 run 방향선을 지나가는지 체크한다.
        public static readonly float Default_Tag_Judge_Margin = 0.1f;               // 판정 마진

        // 핸드 스로우 --------------------------------------
        public static readonly float Hold_Throw_Sample = 0.45f;            // 핸드 스로우 시 베이스 넘어가는 각도
        public static readonly float Hold_Throw_ReadyTime = 0.5f;             // 핸드 스로우 레디 타임. 기존 수비 애니메이션 완료한 뒤 공격을 받으면 송구 준비에 이 시간을 사용한다.

        // 서는 방향 ------------------------------------
        public static readonly float Default_Rotation_Time = 0.5f;             // 서는 방향을 바라보는데 걸리는 시간.
        public static readonly float Fast_Rotation_Time = 0.2f;             // 서는 방향을 바라보는데 걸리는 시간.

        // 서는 위치 ------------------------------------
        public static readonly float Base_Reach_Stop_Time = 0.3f;             // 베이스에 근접 했을때 서는 시간.
        public static readonly float Ground_Arrive_Stop_Time = 0.1f;             // 페일 펜스플레이에서 잰 뜸을 들이는 시간.
        public static readonly float Defense_Tight_Margin = 0.5f;             // 수비 여유시간

        // 실행 상수 ------------------------------------
        public static readonly float Idle_Check_Time = 0.1f;   // 수비수 Idle 체크 시간 간격

        // Arm Look At 가중치
        public static readonly float Catch_LookAt_Weight = 1.0f;

        // 토스
        public static readonly float Toss_Distance = 10f;
        public static readonly float Toss_ThrowTime_Min = 0.3f;
        public static readonly float Toss_ThrowTime_Max = 0.8f;


        // 계산 상수     ---------------------------------
        public static readonly float Base_Step_Action_Time = 0.3f;            // 베이스 밟는 시간.
        public static readonly float Base_Step_Delay_Time = 1.0f;             // 베이스 밟기 시작까지 딜레이.

        public static readonly float Min_Throw_Dist = 2;                 // 최소 투구거리(실체는 2 m 이상이 평균, 캐쳐나 포수는 이보다 좀 더 근접해서 받을수 있음. ex) 홈플레이트 송구.
        /// <summary>
        /// Divisor in Calc_Walk. For example, 6 m at 1.2 m/s takes 5 s.
        /// </summary>
        public static readonly float WalkSpeed = 1.2f;              // Walk 움직임 속도
        public static readonly float Infielder_Backup_Max_Dist = 40f;       // 2루 이상의 야수가 백업을 들어가는 최대 거리
        public static readonly float Infielder_Catch_Max_Dist = 50f;       // 2루 이상의 야수가 처리할 수 있는 최대 범위

        public static readonly float Easy_High_Fly_Remain_Time = 0.7f;      // 이지 하이 플라이 시작 시간
        public static readonly float Easy_High_Fly_Height = 1.5f;       // 이지 하이 플라이 높이


        public static readonly float Easy_Catch_Motion_Dist_Standard = 0.8f;    // 이지 캐치 풀 모션 거리 기준
        public static readonly float Easy_Catch_Motion_Time_Standard = 0.6f;    // 이지 캐치 풀 모션 시간 기준
        public static readonly float Easy_Catch_Speed_Standard = 5f;       // 이지 캐치 속도 기준

        public static readonly float Dynamic_Catch_Motion_Dist_Standard = 2.0f;    // 리얼 캐치 풀 모션 거리 기준
        public static readonly float Dynamic_Catch_Motion_Time_Standard = 0.75f;    // 리얼 캐치 풀 모션 시간 기준

        /// <summary>
        /// Compared with the target height above the fielder's feet, in cm. Up to 75 counts as low,
        /// up to 150 as middle, and above 150 as high.
        /// </summary>
        public static readonly float Low_Catch_Height = 75f;       // 이지 캐치 낮은 위치 높이 임계값
        public static readonly float Waist_Hight_Catch_Height = 150f;     // 이지 캐치 허리 쯤의 높이 임계값
        /// <summary>
        /// Divided by 100 to get metres, so line-drive hustles require the ball to be below 2.25 m.
        /// </summary>
        public static readonly float Height_High_Catch_Height = 225f;     // 이지 캐치 오른손 잰쯤의 높이 임계값

        // 송구 상수      --------------------------------
        public static readonly float Throw_Tough_Dist = 40;       // 내야 까다로운 송구 기준 거리. 풀거리에 1/2만 잘 날아가면 송구 판정.
        public static readonly float Throw_Tough_Max_Dist = 70;       // 내야 까다로운 송구 기준 최대 거리. 가벼운 송구는 Arrow싸이는 수준.
        public static readonly float Throw_OneBound_BoundPos = 0.05f;       // 더블플레이 원바운드 송구에서 바운드 지점 상수 - Base길이 별보정

        public static readonly float Throw_OneBound_BoundPos2 = 0.15f;      // 더블플레이 원바운드 송구에서 바운드 지점 상수 - Base길이 별보정2루/3루 방향

        public static readonly float Long_Hit_Dist_From_Base2 = 55f;      // 좌 중전 2루에서 타구 처리 거리랑
        public static readonly float Long_Fly_Dist = 75f;       // 이정도 거리면 외야 지원은 무시하고 커버순을 뗌.

        // Game Center -----------------------------------

        public static readonly float Ball_Bounce_Correction_Max = 0.95f;   // 근접한 볼 바운딩 높이 계산을 보정하기 위해 절반 지점부터 최대 보정하는 비율
        public static readonly float OneBound_Probability = 30f;       // 원바운드 송구할 확률을 어느정도로 할지?
        public static readonly float OneBound_Max_Probability = 100f;      // 최대 원바운드 확률

        public static readonly float Default_Tag_Dist = 1f;               // 태그 액션 시 사정거리.

        // Base Line 상수 -----------------------------------
        public static readonly float Full_Speed_Reach_Dist = 10f;     // AI 타자 다이아몬드 풀 스피드로 달릴 때 베이스에 도달할 수 있는 거리. 이 이하 가까우면 감속.

        public static readonly float Run_Rotate_Delay = 0.2f;             // 달려서 커버시 회전 모션을 개시하는 시간
        public static readonly float Pitcher_Run_Rotate_Delay = 0.3f;
        public static readonly float Run_Rotate_Duration = 0.4f;             // 달라면서 턴 모션.

        /// <summary>
        /// In metres. A passing ball above 3 m rules out an infield hustle.
        /// </summary>
        public static readonly float Hustle_Ball_Height_Max = 3f;      // 허슬 플레이 가능 조건 - 최대 허용 높이
        /// <summary>
        /// Doubled to 10 m in CalcOutfielderHustlePos. Beyond that distance the hustle target is
        /// pulled toward the player instead.
        /// </summary>
        public static readonly float Hustle_Ball_Distance_Max = 5f;      // 허슬 플레이 가능 조건 - 최대 허용 조건
        public static readonly float Hustle_Motion_Time = 0.6f;      // 허슬 플레이 모션 시간

        // Pitcher Base Behaviour -----------------------------------
        public static readonly float LineDrive_Hustle_Distance_Max = 1.5f;    // 라인드라이브 허슬 조건 - 최대 허용 조건

        // Fence Play -----------------------------------
        public static readonly float FencePlayMinDistForce = 1;
        public static readonly float FencePlayMaxDistForce = 4;
        public static readonly float FencePlayMinDist = 3;
        public static readonly float FencePlayMaxDist = 10;
        public static readonly float FenceHitDelay = 1.5f;

        // 내야수 주자 진루 딜레이 테스트
        public static readonly float Yield1BToPTime = 2.5f;        // 1루->2루.
        public static readonly float Yield1BTo2BTime = 3f;                // 내야수 주자 진루

        // 라인 드라이브 정의
        public static readonly float LineDriveDist = 1.5f;          // 거리가 이 범위이고
        /// <summary>
        /// The ball must reach that closest point between 0.1 s and 1.0 s after the current time.
        /// </summary>
        public static readonly float LineDriveMinTime = 0.1f;       // 최소 시간 이상이고
        public static readonly float LineDriveMaxTime = 1.0f;       // 최대 시간 이하이고
        // 높이 체크는 외부에서 알아서 하고 옴.

        // 주루디자인 변경에 따른 추가 주루 정책 대응
        public static readonly float Approching_Base_Time = 0.5f;             // 정확한 베이스 펀칭.

        // 커버 중단 테스트
        public static readonly float WaitCatchCheckMaxTime = 2f;                // 기다리면서 타구가 어디로 가는지 체크하는 최대 시간
        public static readonly float WaitCatchCheckMaxTime_DoublePlay = 1.5f;                // 더블플레이의 경우는 기다리면서 타구가 어디로 가는지 체크하는 최대 시간

        // 타구 후 베이스 대응
        public static readonly float Stand_Turn_Minimum_Angle = 45f;

        // 펜스 밖 바운드
        public static readonly float Out_Side_Check_Range = 0.5f;

        // 바운드 각도 보정
        public static readonly float Ground_Bound_Angle_Correction_X = 1.25f;
        public static readonly float Ground_Bound_Angle_Correction_Y = 0.8f;

        // 3축 플레이시 더블플레이 판정 로직 제거.
        public static readonly float Safe_Catch_Distance_Diff = 5.0f;
        public static readonly float Safe_Catch_Time_Diff = 1.0f;

        // 달려서 캐치 반응시간
        public static readonly float Running_Catch_Delay = 0.4f;

        // 이닝 종료시 빠른 수비 자세 정렬
        public static readonly float InningEnd_Rotation_Time = 0.5f;

        // 주자와 수비 속도
        public static readonly float Default_Rounding_Start_Delay = 1f;
        public static readonly float Rounding_Speed_Min_Time = 1f;
        public static readonly float Rounding_Speed_Devider = 20.0f;
        #endregion

    }
}
