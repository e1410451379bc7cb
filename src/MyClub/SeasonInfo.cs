using Match;
using System;

namespace MyClub
{
    /// <summary>
    /// The members before Complete are declared in load order; Failed sits after Ending and is the
    /// value for a season whose state could not be loaded.
    /// </summary>
    public enum SeasonLoadState
    {
        PlayInfo = 0,
        BaseInfo,
        TeamInfo,
        Record,
        Schedule,
        MatchInfo,
        Complete,
        Ending,
        Failed, // 불러오기 실패. - 비정상적인 시즌 상태.
    }

    /// <summary>
    /// These values match CreateState in MyClubChapter one for one, so a numeric cast between the
    /// two keeps the meaning.
    /// </summary>
    public enum SeasonCreateState
    {
        NotCreate = 0,
        NowCreate,
        WasCreated,
    }

    /// <summary>
    /// Max is the number of status tabs and can size arrays indexed by this enum.
    /// </summary>
    public enum PlayerStatus
    {
        /// <summary> 감독정보 </summary>
        HeadCoach = 0,

        /// <summary> 스킬 </summary>
        Skill,

        /// <summary> 장비 </summary>
        Equip,

        /// <summary> 훈련 </summary>
        Training,

        /// <summary> 능력치 </summary>
        Attribute,

        /// <summary>
        /// 타입 최대값.
        /// </summary>
        Max,
    }
}
