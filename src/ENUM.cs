//Do not edit here this file contains common enum using by source file . but not contains important data like index (anim index, etc...)
// it will be moved to other enum file when new enum file. 


using System;
using UnityEngine;


public enum ShopElementType
{
    None,               //없음
    Period,             //기간형
    PersnalLimit,       //아이템 구입 제한(무제한) - 개인
    GlobalLimit,        //아이템 구입 제한(무제한) - 전체
    Free,               //무료

    Max     //항상 끝
}

public enum ShopIntro
{
    None = 0,           //없음
    
    MainTop,            //메인타운 화면
    MyClub_Main,        //나의 클럽 메인화면
    League_Main,        //시즌 메인화면
    League_Game,		// 리그 게임 중...
    UserInfo,           //유저 정보 창
	Quick_Uniform,



}
public enum pitcher_pitchform
{
    both,
    set_position,
    wind_up,
}

public enum runner_runstep
{
    wait,
    cast_run,   //타구맞은 주자 초기가속
    run,        //주루중
    end,

    total,
}

public enum runner_tagupstep
{
    return1b,
    ready1b,
    cancel1b,

    return3b = 10,
    ready3b,
    cancel3b,

    total,
}

public enum runnerIndex // 주자 인덱스  버디타입의 경우 -2 넣어주면 삭제됩니다
{
    Destroy = -2, //슬라이딩 구간 타격 버니타입 사용 용도
    IndexError = -1,
    Batter = 0,
    Runner1B,
    Runner2B,
    Runner3B,

    Total,
}

public enum partsRole
{
    common,
    offense_common,
    batter,
    runner,

    defense_common,
    pitcher,
    fb,
    infielder,
    outfielder,
    catcher,

    total,
}

public enum batter_hitstep
{
    wait,
    ready,
    hit,

    swing,
    cancel,

    total,
}

public enum batter_swing
{
    none = -1,
    hit_normal, //스윙 자유
    hit_power,
    hit_homerun_1,
    hit_homerun_2,
    miss,
    miss_out,
    foul,

    //버스트보울은 스윙제한 별도
    bunt_swing = 100,
    bunt_foul,
    bunt_miss,
    bunt_out,

    total,

    foul_bunt = bunt_foul,
    miss_bunt = bunt_miss,
    miss_bunt1 = bunt_foul,
    miss_bunt2 = bunt_out,
}

public enum strikezoneArea
{
    none = 0,

    top_left,
    top_center,
    top_right,

    mid_left,
    mid_center,
    mid_right,

    bottom_left,
    bottom_center,
    bottom_right,

    out_top_left,
    out_top_right,
    out_bottom_left,
    out_bottom_right,

    total
}

public enum runner_event
{
    none,
    turn,       //견제구
    hold,       //견제콜
    tag_up,     //Tag Up 플라이아웃후 진행
    lead_return,
    ball_dead,      //볼데드
    half_way,		// 그라운드 볼, 페어볼 타구 상황에서, 주자가 중간에서 멈출 경우.

    total,

}

public enum runner_lead_return
{
    stand,      //1루베이스에 대기
    sliding,    //슬라이딩

    total,
}

public enum ballCountType
{
    Any = -1,
	None ,  //볼 아무것도 없음
    One ,   //v
    Two ,   //vv
    Three , //vvv
}

public enum logType
{
    none,
    IG_batter,
    IG_runner,
    IG_defense,
    IG_judge,
    IG_coach,
	IG_ui,

    total
}

public enum atk_common
{
    tCurrBatter,
    tRun,
    tEvent,

    bLeft,
    bOut,

    nEventType,
    nEventDetailType,

    total,
}

public enum atk_batter
{   
    bBunt,
    bReady,
    bHit,
    bSwing,

    nHitStep,
    nStrikeZone,
    nSwing,
    nBatterValue,

    fHitBlendX,
    fHitBlendY,

    total,
}

public enum atk_runner
{
    tRunnerEvent,

    bLead,
    fAccelBlend,
    fDirectionBlend,
    nRunStep,

    nRunnerValue,
    nRunnerEventValue,
    nEndType,

    total,
}

public enum partsType
{
    //common
    face,
    glass,
    body,
    pants,

    underShirtHalfL,
    underShirtHalfR,

    beard,
    hair,
    neckless,
    spike,

    armL,
    armR,

    handL,
    handR,

    //batter
    b_helmet = 100,
    b_batL,
    b_batR,
    b_armBandL,
    b_armBandR,
    b_elbowGuardL,
    b_elbowGuardR,
    b_footGuardL,
    b_footGuardR,
    b_batter_gloveL,
    b_batter_gloveR,
    batterLeftHandShadow,
    batterRightHandShadow,

    //runner
    r_runnerGloveL = 200,
    r_runnerGloveR,

    //defense
    d_cap = 300,
    d_pitcher_gloveL,
    d_pitcher_gloveR,

    d_firstBase_gloveL,
    d_firstBase_gloveR,

    d_infield_gloveL,
    d_infield_gloveR,

    d_outfield_gloveL,
    d_outfield_gloveR,

    //catcher
    c_helmet = 400,
    c_body,
    c_footGuard,
    c_glove,

    total,
}

public enum res_model
{
    player,
    judge_ch,
    judge,
    shadow,

    total
}

public enum res_animator
{
    offense,
    defense,
    judge_ch,
    judge,

    total
}

public enum res_eff
{
    powder_B,
    powder_P,

    total
}

public enum pitcherItem
{
    hold1b,
    hold2b,
    hold3b,
    pitchLog,
    catcherlead,
    ibb,
    pitch,
    camera,
}

public enum IngameResEffPoolType
{
    PlayerHomerun,
    PlayerBuff,
    Space

}

#region 외형
/// <summary>
/// 피부 색상
/// </summary>
public enum raceType
{
    none,       //ERROR
    asia,
    white,
    black,
    hispanic,

    total
}

/// <summary>
/// 체형
/// </summary>
public enum bodyType
{
    normal,     //보통
    fat,
    buff,       //근육질

    total
}

/// <summary>
/// 모자 종류
/// </summary>
public enum capType
{
    normal,
    snapback,
    total,
}

/// <summary>
/// 헬멧 종류
/// </summary>
public enum helmetType
{
    normal,
    both,
    faceGuard,
    total
}

/// <summary>
/// 헬멧 착용 방향 왼/오
/// </summary>
public enum helmetVar
{
    left,
    right,
    total
}

/// <summary>
/// 팔 종류(유니폼)
/// </summary>
public enum armType
{
    undershirt_long,
    none,
    undershirt_short,
    total
}

/// <summary>
/// 바지 종류 
/// </summary>
public enum pantsType
{
    normal,
    over_socks,
    old_style,
    total
}

/// <summary>
/// 바지 착용 상태
/// </summary>
public enum pantsVar
{
    off,
    left,
    right,
    total
}

#endregion

public enum runPathBaseSection
{
    B_0to2,
    B_0to3,
    B_0toH,
    B_1to3,
    B_1toH,
    B_2toH,

    total
};

public enum runPathType
{
    Infield,
    Infield2OutField,
    OutField,

    total
}

public enum SkinType
{
    Main_MyClubBtn,
    Main_LeagueBtn,
    Main_BG_Morning,
    Main_BG_Afternoon,
    Main_BG_Night,
    MainSub_QuickMatch,
    MainSub_MyClub,
    MainSub_League,
    MainSub_Event,
    MainSub_Challenge,

    QuickMatch_Lobby_0,
    QuickMatch_Lobby_1,
    QuickMatch_Lobby_2,

    TopMenuBar_Base,
    TopMenuBar_LeftBtn_Normal,
    TopMenuBar_LeftBtn_Press,
    TopMenuBar_RightBtn_Normal,
    TopMenuBar_RightBtn_Press,
    TopMenuBar_Highlight,

    Max     //항상 끝
};

public enum SkinTime
{
    Morning,
    Afternoon,
    Night,

    Max     //항상 끝
};

public enum runner_blend
{
    fAccelBlend,
    fDirectionBlend,
    fHitBlendX,
    fHitBlendY,

    total
}

public enum offense_event
{
    None = 0,
    Admission,
    BB,
    HBP,
    HR,
    SO,
    WALKOFF_HIT,
    WALKOFF_RUN,
    WALKOFF_HOMERUN,
    R_HR = 10,
    R_WALKOFF,
    R_CHANGE,
    R_STEAL,
    TOTAL,
}

public enum runner_reach
{
    none,

    base1_normal,
    base1_compete_1,
    base1_compete_2,
    base1_out,
    base1_over_return_1,
    base1_over_return_2,

    base1_break,

    base1_total,

    base23_normal = 100,
    base23_break,
    base23_head_first,
    base23_leg,
    base23_over_return,
    base23_total,

    base4_touch = 200,
    base4_leg,
    base4_head_first,
    base4_normal,
    base4_moonwalk,
    base4_over_return,
    base4_total,

    base_steal_success_to1to2 = 300,
    base_steal_success_to3to4,
}

public enum shaderProperty
{
    texture,
    color,
    value,

    total
}

public enum GraphicQuality
{
    Min = 0,
}

#region 기존 SettingMgr

/// <summary>
/// SettingType 추가시 PrefSettingMgr의 Type, KeyToDefaultValueDic에 추가해야합니다.
/// 미션 모니터링 기준이 되기에 타입, 이름은 삭제 & 변경할 수 없습니다. (TableUtility.TableCheck() 기준 변경시 CSV Update 필요 없음)
/// </summary>
public enum SettingType
{
    SkinID,
    SkinTime,
    PlayOptionAutoTracking,
    PlayOptionCatcherLead,
    PlayOptionAutoDefense,
    PlayOptionAutoRunning,
    PlayOptionAutoDefShift,
    RealTimeShadowDrawing,
    PlaneShadowDrawing,
    NameCard,
    Vibrate,
    Volume_BGM,
    Volume_EFFECT,
    Volume_COMMENTARY,
    Volume_CHEERSONG,
    Play_BGM,
    Play_EFFECT,
    Play_COMMENTARY,
    Play_CHEERSONG,
    GraphicQuality,
    TouchSens,
    FirstStart,
    EmoticonOnOff,
    Language,
    PushAll,
    PushGame,
    PushNotify,
    PushNight,
    FrameRate,
    NameLanguage,
    StadiumQuality,
    PartsQuality,
    StadiumDisplay,
    StadiumDayNight,
    StadiumClock,
    SkyBox,
    Lensflare,
    RunnerEffect,
    HitEffect,
    HomerunEffect,
    OriginalWidth,
    OriginalHeight,
    LeagueStart,
    ShadowType,
    MipMap,
    Camera_Bloom,
    Camera_ColorGrading,
    Camera_DOF,
    QualitySetting,
    GraphicSetting,
    GameResolution,
    MyClub_ConditionBox,
    UserInfoBoxNoti,
    ChampUnearnedWin,
    ChampRoundUpdate,
    FPS_DISPLAY,
    PB_ControlType,
    MissionGuideOpen,
    Ingame_Speed_3X,
    SettingType_Max//항상 끝
}

/// <summary>
/// 언어 타입
/// </summary>
public enum LanguageType
{
    Korean,
    English,
    Japanese,

    Max
}
#endregion

public enum TimeType
{
    Day,
    Sunset,
    Night,

    Max
}

public enum WeatherType
{
    Sunny,
    Clouding,
    Drizzle,

    Max
}

public enum UIEffectSound
{
    GameStart = 101,
    MenuSelect,
    Ok,
    Cancel,
    Enchant_Success,	//강화 성공
    Enchant_Fail,	    //강화 실패
    Get_Player,		    //새로운 선수카드 획득
    Get_Player2,  	    //일반 선수카드 획득
    Roulette_Start,
    Celebrate,
    Get_Random,

    Next = 151,
    Suceess,
    Failure,

    Max
}

public enum SoundGroupType
{
    BGM = 1,
    Effect,
    Cheer,
    Commentary,

    Max
}

public enum eIngameDirectionConst
{
    CAMEREA_VIEWRATE_STRIKEOUT_BATTER_MYTEAM,
    CAMEREA_VIEWRATE_STRIKEOUT_PITCHER_MYTEAM,

    Max
}

public enum StadiumConfigType
{
    DefaultTID_KBO,
    DefaultTID_MLB,
    DefaultTID_CPBL,
    BlendSpeed,
    EndInning,
    Day2NightInning,
    Blend_Top_1,
    Blend_Bottom_1,
    Blend_Top_2,
    Blend_Bottom_2,
    Blend_Top_3,
    Blend_Bottom_3,
    Blend_Top_4,
    Blend_Bottom_4,
    Blend_Top_5,
    Blend_Bottom_5,
    Blend_Top_6,
    Blend_Bottom_6,
    Blend_Top_7,
    Blend_Bottom_7,
    Blend_Top_8,
    Blend_Bottom_8,
    Blend_Top_9,
    Blend_Bottom_9,
    total
}

public enum UserSettingDefineData
{
    NameCharacterCountMin,          // 이름 변경 최소 길이
    NameCharacterCountMax,          // 이름 변경 최대 길이
    NameChangeLimit,                // 이름 변경 횟수 제한
    NameChangeFreeCount,            // 이름 변경 무료 횟수
    NameChangeNeedType,             // 유료 변경 재화 타입
    NameChangeNeedValue,            // 유료 변경 재화 량
    UserBasicGold,                  // 유저 초기 골드
    UserBasicCash,                  // 유저 초기 캐시
    UserBasicMileage,               // 유저 초기 마일리지
    CommonUserExpEffectSkip,        // 레벨 시스템 경험치 스킵
    CommonUserExpEffectTimer,       // 레벨 시스템 경험치 타이머

    Max
}

#region   팀창 용 보유상태
public enum TeamCheerCount
{
    Max = 5  // 최대 5개 보유 가능
}
#endregion

public enum SeasonHomerunDefine
{
    PlayTime,
    PlayTime_Rematch,
    BonusTime_Distance,
    BonusTime,
    Focus_Max,
    Focus_Swing,
    Focus_Looking,
    Focus_Stat_100_91,
    Focus_Stat_90_81,
    Focus_Stat_80_71,
    Focus_Stat_70_61,
    Focus_Stat_60_51,
    Focus_Stat_50_41,
    Focus_Stat_40_31,
    Focus_Stat_30_21,
    Focus_Stat_20_0,
    AI_HitChance,
    AI_HitChance_Rematch,
    RoundMax,
    PitcherUID,
    BallSpeed,

    Max
}

public enum SimStat_B
{
    contact,
    power,
    battingEye,
    batControl,
    guessHit,
    impact,
    followSwing,
    runningSense,
    speed,

    Max
}

public enum SimStat_D
{
    inF_stability,
    outF_agility,
    inF_throwPower,
    outF_throwPower,
    outF_throw,
    inF_defense,

    Max
}

public enum SimStat_P
{
    pitchControl,
    pitchPower,
    mental,
    commandNormal,
    commandCrisis,
    pitchSpeed,
    pitchMove,

    Max
}

public enum SimulationResult
{
    _NONE,
    _BALLS,
    _BALLS_1POINT,
    _STRIKE_OUT,
    _HIT,
    _HIT_1POINT,
    _HIT_2POINT,
    _HIT_2BASE,
    _HIT_2BASE_1POINT,
    _HIT_2BASE_2POINT,
    _HIT_2BASE_3POINT,
    _HIT_3BASE,
    _HIT_3BASE_1POINT,
    _HIT_3BASE_2POINT,
    _HIT_3BASE_3POINT,
    _OUTFIELD_F_OUT,
    _OUTFIELD_F_OUT_2BASE_2_3BASE_OUT,
    _OUTFIELD_F_OUT_2BASE_2_3BASE,
    _OUTFIELD_F_OUT_3BASE_2_HOME_OUT,
    _OUTFIELD_F_OUT_3BASE_2_HOME_1POINT,
    _OUTFIELD_F_OUT_23BASE_2_3HOME_1POINT,
    _INFIELD_B_OUT,
    _INFIELD_B_2OUT,
    _INFIELD_B_1BASE_2_2BASE_OUT,
    _INFIELD_B_OUT_3BASE_2_HOME_1POINT,
    _INFIELD_B_3BASE_2_HOME_OUT,
    _INFIELD_B_2OUT_3BASE_2_HOME_1POINT,
    _INFIELD_B_2OUT_23BASE_2_3HOME_1POINT,
    _INFIELD_B_2OUT_13BASE_2_2HOME_1POINT,
    _STEAL_12BASE,
    _STEAL_12BASE_FAIL,
    _STEAL_23BASE,
    _STEAL_23BASE_FAIL,
    _STEAL_3HBASE,
    _STEAL_3HBASE_FAIL,
    _HOMERUN_1RUNNER,
    _HOMERUN_2RUNNER,
    _HOMERUN_3RUNNER,
    _HOMERUN_4RUNNER,
}

public enum SimulationRunnerInfo
{
    _NB_RUNNER,
    _1B_RUNNER,
    _2B_RUNNER,
    _3B_RUNNER,
    _12B_RUNNER,
    _23B_RUNNER,
    _13B_RUNNER,
    _AB_RUNNER,
}

public enum SimulationTurnResult
{
    _NONE,
    _CHANGE_PITCHER,
    _NEXT_BATTER,
    _STEAL_BASE,
    _SCORE,
    _INNING_CHANGE,
    _GAME_END,
    _HIGHLIGHT,
}

public enum SimulatorType
{
    Quick,
    Highlight,
    Replay,

    Max
}

public enum SliceBattedBallData
{
    SLICE_BALL_BASE_ANGLE,
    BATTING_LH_ANGLE_MAX,
    BATTING_LH_ANGLE_BASE,
    BATTING_LH_ANGLE_MIN,
    BATTING_LH_ANGLE_MAX_RATIO,
    BATTING_LH_ANGLE_BASE_RATIO,
    BATTING_LH_ANGLE_MIN_RATIO,
    BATTING_PULL_ANGLE,
    BATTING_LR_ANGLE_BASE,
    BATTING_PUSH_ANGLE,
    BATTING_PULL_ANGLE_RATIO,
    BATTING_LR_ANGLE_BASE_RATIO,
    BATTING_PUSH_ANGLE_RATIO,
    BATTING_SPEED_MAX,
    BATTING_SPEED_BASE,
    BATTING_SPEED_MIN,
    BATTING_SPEED_MAX_RATIO,
    BATTING_SPEED_BASE_RATIO,
    BATTING_SPEED_MIN_RATIO,
    BATTING_ANGLE_POINT1_MAX_SPEED,
    BATTING_ANGLE_POINT1_MIN_SPEED,
    BATTING_ANGLE_POINT1_RATIO,
    BATTING_ANGLE_POINT2_MAX_SPEED,
    BATTING_ANGLE_POINT2_MIN_SPEED,
    BATTING_ANGLE_POINT2_RATIO,
    BATTING_ANGLE_POINT3_MAX_SPEED,
    BATTING_ANGLE_POINT3_MIN_SPEED,
    BATTING_ANGLE_POINT3_RATIO,

    Max
}

public enum StatGrade
{
    S,
    A,
    B,
    C,
    D,
    E,
    F,
}

public enum StickDirections
{
    None = -1,
    Up,
    Right_Up,
    Right,
    Right_Down,
    Down,
    Left_Down,
    Left,
    Left_Up,
}

public enum TAG_CAST_CONDITION_TYPE
{
    None,
    ForeHand,
    Front,
    BackHand,
    HeightMin,
    HeightMax,

    Max
}

public enum THROW_CATCH_CONDITION_TYPE
{
    None,
    Front,
    Back,
    ForeHand,
    BackHand,
    Attribute,
    MinCatchTime,
    MaxCatchTime,
    DefenseStatMin,
    DefenseStatMax,
    OnBaseCatch,
    RunnerReachRemainTimeMax,
    HeightMin,
    HeightMax,
    RunCatch,
    Relay,
    TagReadyCatch,
    DoublePlay2B,
    Base1Front,
    Base1Back,
    Base,
    OriginalFeetBackCatch,
    WideFront,

    Max
}

public enum THROW_ROTATE_TYPE
{
    None,
    TO_TARGET,
    TO_TARGET_90DEGREE,
    TO_TARGET_MINUS90DEGREE,
    TO_TARGET_180DEGREE,
    TO_TARGET_45DEGREE,
    TO_TARGET_MINUS45DEGREE,
}
