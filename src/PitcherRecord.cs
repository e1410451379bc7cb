/*
 * Keeps one pitcher's counting stats in an int array indexed by the Type enum, together with
 * identity (uID, TID, teamTID) and lineup state (position, order, pitchCount). Counts come in
 * through SetRecord, AddRecord, the bounds-checked indexer, or Add, which merges another record
 * slot by slot. Rate figures such as ERA, WHIP and innings are not stored; each read recomputes
 * them by passing the raw counts to RecordCalc. CopyTo and Clone produce a copy with its own
 * array. The static Compare methods are comparison delegates for sorting lists of records; most
 * put larger values first, and several break ties by outs recorded.
 */
using UnityEngine;

public class PitcherRecord : IRecord
{
    /// <summary>
    /// Each member's int value is its slot in the record array, so stat members must stay
    /// contiguous from 0, and any new stat goes before RecordMax.
    /// </summary>
    public enum Type
    {
        /// <summary> 출장 </summary>
        Game = 0,
        /// <summary> 아웃 </summary>
        Outs,
        /// <summary> 승리 </summary>
        Win,
        /// <summary> 패배 </summary>
        Lose,
        /// <summary> 세이브 </summary>
        Save,
        /// <summary> 상대타석 </summary>
        OpponentBat,
        /// <summary> 희타 </summary>
        SacrificeHit,
        /// <summary> 피안타 </summary>
        PHit,
        /// <summary> 피홈런 </summary>
        PHomerun,
        /// <summary> 실점 </summary>
        ER,
        /// <summary> 탈삼진 </summary>
        PStrikeOut,
        /// <summary> 사구 </summary>
        Balls,
        /// <summary> 몸맞는공 </summary>
        BallD,
        /// <summary> 퀄리티 스타트 </summary>
        QS,
        /// <summary> 완투 </summary>
        CG,
        /// <summary> 완봉 </summary>
        SHO,
        /// <summary> 홀드 </summary>
        Hold,
        /// <summary> 실책 </summary>
        PError,
        
        /// <summary>
        /// RecordMax is the slot count (18) that sizes the array, so it is not a valid index, and
        /// GetRecord(Type.RecordMax) would throw; Count and Dummy are aliases of it, not extra
        /// slots.
        /// </summary>
        RecordMax,

        // the protocol's names for the count
        Count = RecordMax,
        Dummy = RecordMax,
    }

    /// <summary>
    /// Identity fields start at zero here. Both constructors allocate a zeroed array of RecordMax
    /// slots, which CopyTo and Add rely on when they loop up to RecordMax.
    /// </summary>
    public PitcherRecord()
    {
        uID = 0;
        TID = 0;
        teamTID = 0;
        position = 0;
        order = 0;
        pitchCount = 0;
        record = new int[(int)Type.RecordMax];
    }

    public PitcherRecord(int _uID, int _TID, int _teamTID)
    {
        uID = _uID;
        TID = _TID;
        teamTID = _teamTID;
        position = 0;
        order = 0;
        pitchCount = 0;
        record = new int[(int)Type.RecordMax];
    }

    public int uID { get; private set; }
    public int TID { get; private set; }
    public int teamTID { get; private set; }

    public int uniqueID => uID;
    public int cardTID => TID;

    public RecordType recordType => RecordType.Pitcher;
    public int[] record { get; private set; }
    public byte position { get; private set; }
    public byte order { get; private set; }
    /// <summary>
    /// True once SetGamePlay has stored a nonzero order; an order of 0 means the pitcher is not in
    /// the game.
    /// </summary>
    public bool isGamePlay => (order > 0) ? true : false;
    /// <summary>
    /// Only SetPitchCount and CopyTo change this; Reset and Add leave it as it is.
    /// </summary>
    public int pitchCount { get; private set; }
    public void SetPitchCount(int count)
    {
        pitchCount = count;
    }

    /// <summary>
    /// Zeroes every stat slot but keeps the identity fields, position, order and pitchCount, so the
    /// object can be reused for the same card.
    /// </summary>
    public void Reset()
    {
        for (int i = 0; i < record.Length; ++i)
            record[i] = 0;
    }

    public void SetRecord(PitcherRecord.Type type, int value)
    {
        // Negative values are dropped silently, but zero is accepted, so this call can clear a
        // single stat. The indexer setter does no such check.
        if (value < 0)
            return;

        record[(int)type] = value;
    }

    public void AddRecord(PitcherRecord.Type type, int value = 1)
    {
        // Zero or negative increments change nothing, so counts never fall through this path. For
        // example, with Win at 3, AddRecord(Type.Win) uses the default of 1 and gives 4.
        if (value > 0)
            record[(int)type] += value;

        LOG("[P.RECORD] P.{0} >> {1} = {2}, add({3})", cardTID, type.ToString(), record[(int)type], value);
    }

    /// <summary>
    /// There is no bounds check, unlike the indexer, so a type outside 0 to RecordMax-1 throws
    /// IndexOutOfRangeException.
    /// </summary>
    public int GetRecord(PitcherRecord.Type type)
    {
        return record[(int)type];
    }

    /// <summary>
    /// Integer access, used by Add and by callers that loop over slots. An out-of-range get returns
    /// 0 and an out-of-range set is ignored, so neither one throws.
    /// </summary>
    public int this[int index]
    {
        get
        {
            if (0 <= index && index < (int)PitcherRecord.Type.RecordMax)
                return record[index];
            return 0;
        }

        set
        {
            if (0 <= index && index < (int)PitcherRecord.Type.RecordMax)
                record[index] = value;
        }
    }

    /// <summary>
    /// 이닝 표시 (예: 1.0, 1.1, 1.2)
    /// </summary>
    public string InningString
    {
        get { return RecordCalc.InningString(GetRecord(PitcherRecord.Type.Outs)); }
    }

    public float Inning
    {
        get { return RecordCalc.Inning(GetRecord(PitcherRecord.Type.Outs)); }
    }

    public ushort BSD
    {
        // Builds one ushort from the Balls and BallD counts, and CompareByBSD sorts on that single
        // value.
        get { return RecordCalc.BSD(GetRecord(PitcherRecord.Type.Balls), GetRecord(PitcherRecord.Type.BallD)); }
    }

    public float ERA
    {
        get { return RecordCalc.ERA(GetRecord(PitcherRecord.Type.Game), GetRecord(PitcherRecord.Type.ER), GetRecord(PitcherRecord.Type.Outs)); }
    }

    public float OBA
    {
        get { return RecordCalc.OBA(GetRecord(PitcherRecord.Type.PHit), GetRecord(PitcherRecord.Type.OpponentBat)); }
    }

    public float WHIP
    {
        // Passes the already derived Inning value rather than the raw Outs count that Kp9 and BBp9
        // receive.
        get { return RecordCalc.WHIP(GetRecord(PitcherRecord.Type.Game), GetRecord(PitcherRecord.Type.Balls), GetRecord(PitcherRecord.Type.PHit), Inning); }
    }

    public float WinRate
    {
        get { return RecordCalc.WinRate(GetRecord(PitcherRecord.Type.Win), GetRecord(PitcherRecord.Type.Lose)); }
    }

    public float Kp9
    {
        get { return RecordCalc.Kp9(GetRecord(PitcherRecord.Type.PStrikeOut), GetRecord(PitcherRecord.Type.Outs)); }
    }

    public float BBp9
    {
        get { return RecordCalc.BBp9(GetRecord(PitcherRecord.Type.Balls), GetRecord(PitcherRecord.Type.Outs)); }
    }

    public float BBpK
    {
        get { return RecordCalc.BBpK(GetRecord(PitcherRecord.Type.Balls), GetRecord(PitcherRecord.Type.PStrikeOut)); }
    }

    public void SetTeamTID(int _teamTID)
    {
        teamTID = _teamTID;
    }

    public void SetBaseInfo(int _position)
    {
        position = (byte)_position;
    }

    /// <summary>
    /// The byte cast keeps only the low 8 bits in the default unchecked context, so 256 would be
    /// stored as 0 and read as not in the game.
    /// </summary>
    public void SetGamePlay(int _order)
    {
        order = (byte)_order;

        LOG("[P.RECORD] P.{0} >> GamePlay : order.{1}", cardTID, _order);
    }

    /// <summary>
    /// Merges another record into this one through AddRecord, so slots holding negative values in
    /// objRecord are skipped. This record's identity, position, order and pitchCount stay
    /// unchanged. For example, Outs 12 here plus Outs 9 there gives 21.
    /// </summary>
    public void Add(PitcherRecord objRecord)
    {
        for (int i = 0; i < (int)Type.RecordMax; ++i)
            AddRecord((Type)i, objRecord[i]);
    }

    /// <summary>
    /// Overwrites every field of the target, identity included. The stat values are copied into the
    /// target's existing array rather than sharing the array, so later changes to either record do
    /// not show in the other. The target's array must have at least RecordMax slots, which both
    /// constructors give it.
    /// </summary>
    public void CopyTo(PitcherRecord objRecord)
    {
        objRecord.uID = uID;
        objRecord.TID = TID;
        objRecord.teamTID = teamTID;
        objRecord.position = position;
        objRecord.order = order;
        objRecord.pitchCount = pitchCount;
        for (int i = 0; i < (int)Type.RecordMax; ++i)
            objRecord.record[i] = record[i];
    }

    public PitcherRecord Clone()
    {
        // The constructor supplies a fresh array; CopyTo then fills it and also copies position,
        // order and pitchCount.
        PitcherRecord clone = new PitcherRecord(uniqueID, cardTID, teamTID);
        CopyTo(clone);
        return clone;
    }

    protected void LOG(string format, params object[] args)
    {
    }

    /// <summary>
    /// Sorts by ascending teamTID. Ties return 0, and because List&lt;T&gt;.Sort is not stable,
    /// records from the same team may come out in any order.
    /// </summary>
    public static int CompareByTeam(PitcherRecord left, PitcherRecord right)
    {
        if (left.teamTID > right.teamTID) return 1;
        if (left.teamTID < right.teamTID) return -1;

        return 0;
    }

    /// <summary>
    /// The count comparers return 1 when left is smaller, so larger counts sort first. For example,
    /// Game 10 against Game 7 returns -1, and the 10-game pitcher comes first.
    /// </summary>
    public static int CompareByGame(PitcherRecord left, PitcherRecord right)
    {
        if (left.GetRecord(Type.Game) < right.GetRecord(Type.Game)) return 1;
        if (left.GetRecord(Type.Game) > right.GetRecord(Type.Game)) return -1;

        return 0;
    }

    public static int CompareByOuts(PitcherRecord left, PitcherRecord right)
    {
        if (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs)) return 1;
        if (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs)) return -1;

        return 0;
    }

    /// <summary>
    /// Ties on wins fall through to outs. With Win 5 and 5 and Outs 30 against 27, the result is
    /// -1, so the pitcher with more outs leads.
    /// </summary>
    public static int CompareByWin(PitcherRecord left, PitcherRecord right)
    {
        if (left.GetRecord(Type.Win) < right.GetRecord(Type.Win)) return 1;
        if (left.GetRecord(Type.Win) > right.GetRecord(Type.Win)) return -1;

        if (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs)) return 1;
        if (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs)) return -1;

        return 0;
    }

    public static int CompareByLose(PitcherRecord left, PitcherRecord right)
    {
        if (left.GetRecord(Type.Lose) < right.GetRecord(Type.Lose)) return 1;
        if (left.GetRecord(Type.Lose) > right.GetRecord(Type.Lose)) return -1;

        return 0;
    }

    public static int CompareByHold(PitcherRecord left, PitcherRecord right)
    {
        if (left.GetRecord(Type.Hold) < right.GetRecord(Type.Hold)) return 1;
        if (left.GetRecord(Type.Hold) > right.GetRecord(Type.Hold)) return -1;

        if (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs)) return 1;
        if (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs)) return -1;

        return 0;
    }

    public static int CompareBySave(PitcherRecord left, PitcherRecord right)
    {
        if (left.GetRecord(Type.Save) < right.GetRecord(Type.Save)) return 1;
        if (left.GetRecord(Type.Save) > right.GetRecord(Type.Save)) return -1;

        if (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs)) return 1;
        if (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs)) return -1;

        return 0;
    }

    public static int CompareByOpponentBat(PitcherRecord left, PitcherRecord right)
    {
        if (left.GetRecord(Type.OpponentBat) < right.GetRecord(Type.OpponentBat)) return 1;
        if (left.GetRecord(Type.OpponentBat) > right.GetRecord(Type.OpponentBat)) return -1;

        return 0;
    }

    public static int CompareBySacrificeHit(PitcherRecord left, PitcherRecord right)
    {
        if (left.GetRecord(Type.SacrificeHit) < right.GetRecord(Type.SacrificeHit)) return 1;
        if (left.GetRecord(Type.SacrificeHit) > right.GetRecord(Type.SacrificeHit)) return -1;

        return 0;
    }

    public static int CompareByPHit(PitcherRecord left, PitcherRecord right)
    {
        if (left.GetRecord(Type.PHit) < right.GetRecord(Type.PHit)) return 1;
        if (left.GetRecord(Type.PHit) > right.GetRecord(Type.PHit)) return -1;

        return 0;
    }

    public static int CompareByPHomerun(PitcherRecord left, PitcherRecord right)
    {
        if (left.GetRecord(Type.PHomerun) < right.GetRecord(Type.PHomerun)) return 1;
        if (left.GetRecord(Type.PHomerun) > right.GetRecord(Type.PHomerun)) return -1;

        return 0;
    }

    public static int CompareByPRuns(PitcherRecord left, PitcherRecord right)
    {
        // Ranks by the ER slot, so larger values come first.
        if (left.GetRecord(Type.ER) < right.GetRecord(Type.ER)) return 1;
        if (left.GetRecord(Type.ER) > right.GetRecord(Type.ER)) return -1;

        return 0;
    }

    public static int CompareByPStrikeOut(PitcherRecord left, PitcherRecord right)
    {
        if (left.GetRecord(Type.PStrikeOut) < right.GetRecord(Type.PStrikeOut)) return 1;
        if (left.GetRecord(Type.PStrikeOut) > right.GetRecord(Type.PStrikeOut)) return -1;

        if (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs)) return 1;
        if (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs)) return -1;

        return 0;
    }

    public static int CompareByBalls(PitcherRecord left, PitcherRecord right)
    {
        if (left.GetRecord(Type.Balls) < right.GetRecord(Type.Balls)) return 1;
        if (left.GetRecord(Type.Balls) > right.GetRecord(Type.Balls)) return -1;

        return 0;
    }

    public static int CompareByBallD(PitcherRecord left, PitcherRecord right)
    {
        if (left.GetRecord(Type.BallD) < right.GetRecord(Type.BallD)) return 1;
        if (left.GetRecord(Type.BallD) > right.GetRecord(Type.BallD)) return -1;

        return 0;
    }

    public static int CompareByQS(PitcherRecord left, PitcherRecord right)
    {
        if (left.GetRecord(Type.QS) < right.GetRecord(Type.QS)) return 1;
        if (left.GetRecord(Type.QS) > right.GetRecord(Type.QS)) return -1;

        if (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs)) return 1;
        if (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs)) return -1;

        return 0;
    }

    public static int CompareByCG(PitcherRecord left, PitcherRecord right)
    {
        if (left.GetRecord(Type.CG) < right.GetRecord(Type.CG)) return 1;
        if (left.GetRecord(Type.CG) > right.GetRecord(Type.CG)) return -1;

        if (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs)) return 1;
        if (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs)) return -1;

        return 0;
    }

    public static int CompareBySHO(PitcherRecord left, PitcherRecord right)
    {
        if (left.GetRecord(Type.SHO) < right.GetRecord(Type.SHO)) return 1;
        if (left.GetRecord(Type.SHO) > right.GetRecord(Type.SHO)) return -1;

        if (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs)) return 1;
        if (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs)) return -1;

        return 0;
    }

    public static int CompareByInning(PitcherRecord left, PitcherRecord right)
    {
        // Compares the raw Outs count, which Inning is derived from, so no float comparison is
        // involved.
        if (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs)) return 1;
        if (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs)) return -1;

        return 0;
    }

    public static int CompareByBSD(PitcherRecord left, PitcherRecord right)
    {
        // Larger BSD values sort first.
        if (left.BSD < right.BSD) return 1;
        if (left.BSD > right.BSD) return -1;

        return 0;
    }

    /// <summary>
    /// Rate comparers reverse the direction, so a lower ERA sorts first, and outs break ties. With
    /// ERA 3.00 and 3.00 and Outs 60 against 45, the result is -1, so the pitcher with more outs
    /// leads.
    /// </summary>
    public static int CompareByERA(PitcherRecord left, PitcherRecord right)
    {
        if (left.ERA > right.ERA) return 1;
        if (left.ERA < right.ERA) return -1;

        if (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs)) return 1;
        if (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs)) return -1;

        return 0;
    }

    public static int CompareByOBA(PitcherRecord left, PitcherRecord right)
    {
        // Lower OBA sorts first, with more outs winning a tie.
        if (left.OBA > right.OBA) return 1;
        if (left.OBA < right.OBA) return -1;

        if (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs)) return 1;
        if (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs)) return -1;

        return 0;
    }

    public static int CompareByWHIP(PitcherRecord left, PitcherRecord right)
    {
        // Lower WHIP sorts first, with more outs winning a tie.
        if (left.WHIP > right.WHIP) return 1;
        if (left.WHIP < right.WHIP) return -1;

        if (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs)) return 1;
        if (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs)) return -1;

        return 0;
    }

    /// <summary>
    /// Compares order, not position, in ascending order, so pitchers with order 0 (not in the game)
    /// sort ahead of those in the lineup.
    /// </summary>
    public static int CompareByPotision(PitcherRecord left, PitcherRecord right)
    {
        if (left.order > right.order) return 1;
        if (left.order < right.order) return -1;

        return 0;
    }
}
