/*
 * Holds a player's stats in three parts: detail stats, headline stats each derived from a pair of
 * detail stats, and eight per-pitch entries. Writing a detail stat through Set or Add recomputes
 * its headline stat as the rounded mean of the pair, then invokes onRefresh. Build allocates the
 * arrays sized by the enums' Max values; the bare constructor leaves them null, so instance
 * methods need a built unit. Pitch setters and getters skip entries whose isValid is false.
 */
using System;
using UnityEngine;

public class StatUnit
{
    /// <summary>
    /// Indexed by PlayerDetailStat, and sized to PlayerDetailStat.Max by Build.
    /// </summary>
    public int[]                detailStats;
    /// <summary>
    /// Indexed by PlayerStat. It is filled by CalcStat from detail pairs, and also written by
    /// CopyTo, AddTo and Reset.
    /// </summary>
    public int[]                stats;
    public PlayerPitchStat[]    pitchStats;
    /// <summary>
    /// Invoked after detail changes, after CopyTo and after Reset. The per-pitch setters and AddTo
    /// do not call it.
    /// </summary>
    public System.Action        onRefresh;

    public StatUnit()
    {
    }


    #region Copy
    /// <summary>
    /// Data flows from statUnit into this instance. Each loop runs over the source length and skips
    /// indices this unit lacks, so arrays of different lengths copy only their common prefix. Pitch
    /// entries take the source's pitchTID, movement and velocity.
    /// </summary>
    public void CopyTo(StatUnit statUnit)
    {
        for(int i = 0; statUnit.stats.Length > i; ++i)
        {
            if(stats.Length > i)
            {
                stats[i] = statUnit.stats[i];
            }
        }

        for (int i = 0; statUnit.pitchStats.Length > i; ++i)
        {
            if (pitchStats.Length > i)
            {
                pitchStats[i].pitchTID    = statUnit.pitchStats[i].pitchTID;
                pitchStats[i].stats[(int)PitchStatType.Movement] = statUnit.pitchStats[i].movement;
                pitchStats[i].stats[(int)PitchStatType.Velocity] = statUnit.pitchStats[i].velocity;
            }
        }

        for (int i = 0; statUnit.detailStats.Length > i; ++i)
        {
            if(detailStats.Length > i)
            {
                detailStats[i] = statUnit.detailStats[i];
            }
        }

        OnRefresh();
    }

    /// <summary>
    /// Adds the argument's detail and headline values onto this unit's over their common length.
    /// Headline stats are summed directly rather than recomputed from the details. Pitch entries
    /// take the source's values instead of being summed, and onRefresh is not raised.
    /// </summary>
    public void AddTo(StatUnit statUnit)
    {
        for (int i = 0; statUnit.stats.Length > i; ++i)
        {
            if (stats.Length > i)
            {
                stats[i] = stats[i] + statUnit.stats[i];
            }
        }

        for (int i = 0; statUnit.pitchStats.Length > i; ++i)
        {
            if (pitchStats.Length > i)
            {
                pitchStats[i].pitchTID = statUnit.pitchStats[i].pitchTID;
                pitchStats[i].stats[(int)PitchStatType.Movement] = statUnit.pitchStats[i].movement;
                pitchStats[i].stats[(int)PitchStatType.Velocity] = statUnit.pitchStats[i].velocity;
            }
        }

        for (int i = 0; statUnit.detailStats.Length > i; ++i)
        {
            if (detailStats.Length > i)
            {
                detailStats[i] = detailStats[i] + statUnit.detailStats[i];
            }
        }
    }

    /// <summary>
    /// Clears every value in place without reallocating. Each pitch entry clears itself through
    /// PlayerPitchStat.Reset.
    /// </summary>
    public void Reset()
    {
        for (int i = 0; i < detailStats.Length; ++i)
        {
            detailStats[i] = 0;
        }

        for(int i = 0; i < stats.Length; ++i)
        {
            stats[i] = 0;
        }

        for(int i = 0; i < pitchStats.Length; ++i)
        {
            pitchStats[i].Reset();
        }

        OnRefresh();
    }


    #endregion

    #region Set
    public void Set(PlayerDetailStat type, int value)
    {
        // A type past the end of the array is ignored, and no refresh fires.
        if (detailStats.Length <= (int)type)
        {
            return;
        }

        detailStats[(int)type] = value;
        // Keeps the headline stat in step; detail types that ConvertToType does not list leave
        // stats untouched. For example, setting P_Command_Normal to 70 while P_Command_Crisis is
        // 80 makes P_Control 75.
        CalcStat(type);

        OnRefresh();
    }


    /// <summary>
    /// Each call recomputes its pair and fires onRefresh, so listeners run once per detail stat.
    /// </summary>
    public void Set(int value)
    {
        for (int i = 0; i < (int)PlayerDetailStat.Max; ++i)
        {
            Set((PlayerDetailStat)i, value);
        }
    }

    /// <summary>
    /// Writes both movement and velocity. Out-of-range or invalid pitch entries are left alone.
    /// </summary>
    public void Set(PitchType pitchType, int value)
    {
        if (pitchStats.Length <= (int)pitchType)
        {
            return;
        }

        if (!pitchStats[(int)pitchType].isValid)
        {
            return;
        }

        pitchStats[(int)pitchType].stats[(int)PitchStatType.Movement] = value;
        pitchStats[(int)pitchType].stats[(int)PitchStatType.Velocity] = value;
    }

    /// <summary>
    /// statType indexes the entry's stats array directly.
    /// </summary>
    public void Set(PitchType pitchType, PitchStatType statType, int value)
    {
        if (pitchStats.Length <= (int)pitchType)
        {
            return;
        }

        if (!pitchStats[(int)pitchType].isValid)
        {
            return;
        }

        pitchStats[(int)pitchType].stats[(int)statType] = value;
    }

    /// <summary>
    /// Only the first valid pitch entry is changed, because the loop stops there.
    /// </summary>
    public void Set(PitchStatType statType, int value)
    {
        for(int i = 0; pitchStats.Length > i; ++i)
        {
            if (!pitchStats[i].isValid)
            {
                continue;
            }

            pitchStats[i].stats[(int)statType] = value;
            break;
        }
    }
    #endregion

    #region Add
    public void Add(PlayerDetailStat type, int value)
    {
        if (detailStats.Length <= (int)type)
        {
            return;
        }

        // Set already writes the value, recomputes the headline stat and raises onRefresh. The
        // call below raises it again, so listeners run twice per Add.
        Set(type, (detailStats[(int)type] + value));

        OnRefresh();
    }

    /// <summary>
    /// For example, Add(5) on an all-zero unit leaves each detail stat at 5, and each headline stat
    /// handled in CalcStat also at 5.
    /// </summary>
    public void Add(int value)
    {
        for (int i = 0; i < (int)PlayerDetailStat.Max; ++i)
        {
            Add((PlayerDetailStat)i, value);
        }
    }

    /// <summary>
    /// Adds to both movement and velocity of one pitch type, with the same range and validity
    /// checks as Set.
    /// </summary>
    public void Add(PitchType pitchType, int value)
    {
        if (pitchStats.Length <= (int)pitchType)
        {
            return;
        }

        if (!pitchStats[(int)pitchType].isValid)
        {
            return;
        }

        pitchStats[(int)pitchType].stats[(int)PitchStatType.Movement] += value;
        pitchStats[(int)pitchType].stats[(int)PitchStatType.Velocity] += value;
    }

    public void Add(PitchType pitchType, PitchStatType statType, int value)
    {
        if (pitchStats.Length <= (int)pitchType)
        {
            return;
        }

        if (!pitchStats[(int)pitchType].isValid)
        {
            return;
        }

        pitchStats[(int)pitchType].stats[(int)statType] += value;
    }

    /// <summary>
    /// Unlike the matching Set, this adds to every valid pitch entry.
    /// </summary>
    public void Add(PitchStatType statType, int value)
    {
        for (int i = 0; pitchStats.Length > i; ++i)
        {
            if (!pitchStats[i].isValid)
            {
                continue;
            }

            pitchStats[i].stats[(int)statType] += value;
        }
    }
    #endregion

    #region Get
    /// <summary>
    /// Returns -1 for a type past the end of the array.
    /// </summary>
    public int Get(PlayerDetailStat type)
    {
        if (detailStats.Length <= (int)type)
        {
            return -1;
        }

        return detailStats[(int)type];
    }

    public int Get(PlayerStat type)
    {
        if (stats.Length <= (int)type)
        {
            return -1;
        }

        return stats[(int)type];
    }

    /// <summary>
    /// An out-of-range type gives -1, while an invalid entry gives 0, so callers can tell the two
    /// cases apart.
    /// </summary>
    public int Get(PitchType pitchType)
    {
        if (pitchStats.Length <= (int)pitchType)
        {
            return -1;
        }

        return pitchStats[(int)pitchType].isValid ? pitchStats[(int)pitchType].average : 0;
    }

    /// <summary>
    /// Averages movement and velocity together across all valid pitches, and returns 0 when none is
    /// valid.
    /// </summary>
    public int Get(PitchStatType type)
    {
        int stat = 0;
        int count = 0;
        for(int i = 0; i < pitchStats.Length; ++i)
        {
            if (!pitchStats[i].isValid)
            {
                continue;
            }

            stat += pitchStats[i].movement;
            stat += pitchStats[i].velocity;
            count++;
        }

        if (0 >= count)
        {
            return 0;
        }

        // The division is integer division, so rounding sees an already truncated value. For
        // example, a total of 250 over 3 pitches (6 values) gives 41.
        return Manage.Utility.RoundToInt((stat / (count * 2)));
    }

    /// <summary>
    /// Both an out-of-range type and an invalid entry give 0 here.
    /// </summary>
    public int Get(PitchType pitchType, PitchStatType statType)
    {
        if (pitchStats.Length <= (int)pitchType)
        {
            return 0;
        }

        return pitchStats[(int)pitchType].isValid ? pitchStats[(int)pitchType].stats[(int)statType] : 0;
    }
    #endregion

    #region private

    /// <summary>
    /// The null check lets a unit with no listener still work.
    /// </summary>
    private void OnRefresh()
    {
        if (null != onRefresh)
        {
            onRefresh();
        }
    }

    /// <summary>
    /// Each headline stat is fed by exactly two detail stats. Any detail not listed maps to Max,
    /// which CalcStat treats as having no headline stat.
    /// </summary>
    private PlayerStat ConvertToType(PlayerDetailStat detailStat)
    {
        switch(detailStat)
        {
            case PlayerDetailStat.B_ContactHit:
            case PlayerDetailStat.B_BatControl:
                return PlayerStat.B_Contact;
            case PlayerDetailStat.B_Impact:
            case PlayerDetailStat.B_FollowSwing:
                return PlayerStat.B_Power;
            case PlayerDetailStat.B_GuessHit:
            case PlayerDetailStat.B_Acuity:
                return PlayerStat.B_BattingEye;
            case PlayerDetailStat.R_RunningSense:
            case PlayerDetailStat.R_StealSense:
                return PlayerStat.R_Sense;
            case PlayerDetailStat.D_STABILITY:
            case PlayerDetailStat.D_AGILITY:
                return PlayerStat.D_Defense;
            case PlayerDetailStat.D_THROW_POWER:
            case PlayerDetailStat.D_THROW_BALANCE:
                return PlayerStat.D_Throw;
            case PlayerDetailStat.P_BallPower_FastBall:
            case PlayerDetailStat.P_BallPower_Others:
                return PlayerStat.P_BallPower;
            case PlayerDetailStat.P_Balance:
            case PlayerDetailStat.P_PitchControl:
                return PlayerStat.P_Mental;
            case PlayerDetailStat.P_Command_Normal:
            case PlayerDetailStat.P_Command_Crisis:
                return PlayerStat.P_Control;
            case PlayerDetailStat.P_PitchLimit:
            case PlayerDetailStat.P_Recovery:
                return PlayerStat.P_Stamina;
        }
        return PlayerStat.Max;
    }

    /// <summary>
    /// Returns -1 when the detail has no headline stat, and otherwise the new headline value.
    /// </summary>
    private int CalcStat(PlayerDetailStat detailStat)
    {
        var statType = ConvertToType(detailStat);
        if (PlayerStat.Max == statType)
        {
            return -1;
        }

        return CalcStat(statType);
    }

    /// <summary>
    /// Each case multiplies its pair's sum by 0.5 before rounding, so the result lies between the
    /// two inputs.
    /// </summary>
    private int CalcStat(PlayerStat statType)
    {
        switch(statType)
        {
            case PlayerStat.P_Control:
                stats[(int)statType] = Manage.Utility.RoundToInt((Get(PlayerDetailStat.P_Command_Normal) + Get(PlayerDetailStat.P_Command_Crisis)) * 0.5f);
                break;
            case PlayerStat.P_BallPower:
                stats[(int)statType] = Manage.Utility.RoundToInt((Get(PlayerDetailStat.P_BallPower_FastBall) + Get(PlayerDetailStat.P_BallPower_Others)) * 0.5f);
                break;
            case PlayerStat.P_Stamina:
                stats[(int)statType] = Manage.Utility.RoundToInt((Get(PlayerDetailStat.P_PitchLimit) + Get(PlayerDetailStat.P_Recovery)) * 0.5f);
                break;
            case PlayerStat.P_Mental:
                stats[(int)statType] = Manage.Utility.RoundToInt((Get(PlayerDetailStat.P_Balance) + Get(PlayerDetailStat.P_PitchControl)) * 0.5f);
                break;
            case PlayerStat.D_Defense:                                                
                stats[(int)statType] = Manage.Utility.RoundToInt((Get(PlayerDetailStat.D_STABILITY) + Get(PlayerDetailStat.D_AGILITY)) * 0.5f);
                break;
            case PlayerStat.D_Throw:
                stats[(int)statType] = Manage.Utility.RoundToInt((Get(PlayerDetailStat.D_THROW_POWER) + Get(PlayerDetailStat.D_THROW_BALANCE)) * 0.5f);
                break;
            case PlayerStat.B_Contact:
                stats[(int)statType] = Manage.Utility.RoundToInt((Get(PlayerDetailStat.B_ContactHit) + Get(PlayerDetailStat.B_BatControl)) * 0.5f);
                break;
            case PlayerStat.B_Power:
                stats[(int)statType] = Manage.Utility.RoundToInt((Get(PlayerDetailStat.B_FollowSwing) + Get(PlayerDetailStat.B_Impact)) * 0.5f);
                break;
            case PlayerStat.B_BattingEye:
                stats[(int)statType] = Manage.Utility.RoundToInt((Get(PlayerDetailStat.B_GuessHit) + Get(PlayerDetailStat.B_Acuity)) * 0.5f);
                break;
            case PlayerStat.R_Sense:
                stats[(int)statType] = Manage.Utility.RoundToInt((Get(PlayerDetailStat.R_RunningSense) + Get(PlayerDetailStat.R_StealSense)) * 0.5f);
                break;
        }

        return stats[(int)statType];
    }
    #endregion

    #region build
    /// <summary>
    /// Returns null unless the card, ball-stat and stat tables all have entries for this ID. Only
    /// pitch TIDs are taken from the ball-stat row, which must hold at least eight entries, and all
    /// stat values start at zero.
    /// </summary>
    public static StatUnit Build(int cardTID)
    {
        var card        = PlayerTBL.GetData(cardTID);
        var ballStat    = PlayerBallStatTBL.GetData(cardTID);
        var stat        = PlayerStatTBL.GetData(cardTID);

        if (null == ballStat || null == card || null == stat)
        {
            return null;
        }

        var statUnit            = new StatUnit();
        statUnit.detailStats    = new int[(int)PlayerDetailStat.Max];
        statUnit.stats          = new int[(int)PlayerStat.Max];
        statUnit.pitchStats     = new PlayerPitchStat[8];

        // Pitch slot i takes the TID of ball-stat entry i, so the slots keep the table's order.
        for(int i = 0; i < statUnit.pitchStats.Length; ++i)
        {
            statUnit.pitchStats[i] = new PlayerPitchStat();
            statUnit.pitchStats[i].pitchTID = ballStat.ballStat[i].pitchTID;
        }
        return statUnit;
    }

    /// <summary>
    /// Requires exactly eight pitch TIDs, one per pitch slot in order. Null, empty or any other
    /// length gives null.
    /// </summary>
    public static StatUnit Build(int[] pitchTIDs)
    {
        if (null == pitchTIDs || 0 >= pitchTIDs.Length)
        {
            return null;
        }

        if (8 != pitchTIDs.Length)
        {
            return null;
        }

        var statUnit            = new StatUnit();
        statUnit.detailStats    = new int[(int)PlayerDetailStat.Max];
        statUnit.stats          = new int[(int)PlayerStat.Max];
        statUnit.pitchStats     = new PlayerPitchStat[8];

        for (int i = 0; i < statUnit.pitchStats.Length; ++i)
        {
            statUnit.pitchStats[i]          = new PlayerPitchStat();
            statUnit.pitchStats[i].pitchTID = pitchTIDs[i];
        }

        return statUnit;
    }

    /// <summary>
    /// Every pitch slot gets TID 0 and all stats start at zero. Whether such an entry counts as
    /// valid is decided by PlayerPitchStat.isValid.
    /// </summary>
    public static StatUnit Build()
    {
        var statUnit            = new StatUnit();
        statUnit.detailStats    = new int[(int)PlayerDetailStat.Max];
        statUnit.stats          = new int[(int)PlayerStat.Max];
        statUnit.pitchStats     = new PlayerPitchStat[8];

        for (int i = 0; i < statUnit.pitchStats.Length; ++i)
        {
            statUnit.pitchStats[i] = new PlayerPitchStat();
            statUnit.pitchStats[i].pitchTID = 0;
        }

        return statUnit;
    }
    #endregion
}
