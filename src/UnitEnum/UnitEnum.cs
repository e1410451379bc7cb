namespace UnitEnum
{
    /// <summary>선수 기록 종류 (B_ 타자, P_ 투수, TIL_/PIT_ 랭킹 항목)</summary>
    public enum PlayerRecord
    {
        None,

        B_Game, B_AB, B_Bat, B_HIT, B_Hit1, B_Hit2, B_Hit3, B_Homerun, B_RBI, B_Runs, B_SB, B_StealTry,
        B_Balls, B_BallD, B_StrikeOut, B_SacrificeHit, B_Error, B_AVG, B_OBP, B_SLG, B_OPS, B_MaxRange,
        B_Run, B_StealSuccess, B_SLGAVG, B_ISO, B_WAR,

        P_Game, P_Win, P_Lose, P_Save, P_Hold, P_BSD, P_Inning, P_Outs, P_OpponentBat, P_PHit, P_PHomerun,
        P_PRuns, P_PStrikeOut, P_Balls, P_BallD, P_SacrificeHit, P_Error, P_CG, P_SHO, P_QS, P_ERA, P_WHIP, P_OBA,
        P_PSaveRatio, P_QualityStart, P_OppSlugging,

        // the ranking items name the same records: the season's rankings sort and judge them as those
        TIL_AVG = B_AVG, TIL_HIT = B_HIT, TIL_HOMERUN = B_Homerun, TIL_RBI = B_RBI, TIL_RUNS = B_Runs, TIL_OBP = B_OBP, TIL_SLG = B_SLG, TIL_STEAL_SUCCESS = B_SB,
        PIT_ERA = P_ERA, PIT_WIN = P_Win, PIT_SAVE = P_Save, PIT_HOLD = P_Hold, PIT_INNING = P_Inning, PIT_STRIKE_OUT = P_PStrikeOut, PIT_WHIP = P_WHIP,
    }

    /// <summary>선수 능력치 (대분류와 그 세부 항목)</summary>
    public enum PlayerStat
    {
        B_Contact, B_CT_ContactHit, B_CT_BatControl,
        B_Power, B_PW_Impact, B_PW_FollowSwing,
        B_BattingEye, B_BE_GuessHit, B_BE_Acuity,
        B_RunningSpeed, B_RS_RunningSense, B_RS_StealSense,

        P_BallPower, P_BP_FastBall, P_BP_Others,
        P_Control, P_CT_Normal, P_CT_Crisis,
        P_Stamina, P_ST_Recovery, P_ST_PitchLimit,
        P_Mental, P_MT_PitchControl, P_MT_Balance,

        D_Defense, D_DF_Stability, D_DF_Agility,
        D_Throw, D_TH_ThrowPower, D_TH_ThrowBalance,
        D_Position,
    }

    public enum Length { Full, Short }

    public enum Language { Korean }

    /// <summary>팀 마크/배경 이미지 종류 (크기별 아틀라스)</summary>
    public enum TeamMark
    {
        TeamMark_64, TeamMark_340, TeamMark_410, TeamMark_430,
        TeamBG_UserInfo, TeamBG_UserInfoClub, TeamBG_410,
    }
}
