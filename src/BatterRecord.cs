/*
 * Keeps one batter's counting stats in an int array indexed by the Type enum, together with
 * identity values (uniqueID, cardTID, teamTID) and lineup data. Counts come in through AddRecord,
 * SetRecord, the indexer or Add. The derived rates (AB, HIT, AVG, OBP, SLG, OPS) are recomputed on
 * every read by passing raw counts to the static RecordCalc helpers, which also hold pitcher
 * formulas and inning formatting. The static CompareBy methods serve as comparison delegates for
 * sorting lists of records; most put larger values first, and several break ties on AB.
 */
using UnityEngine;
//============================================================================
public class BatterRecord : IRecord
{
    /// <summary>
    /// Each value names a slot in record: Game is 0 and each following name is one higher, so
    /// BError is 14 and RecordMax is 15, the number of real stats.
    /// </summary>
    public enum Type : int
    {
        Game = 0,
        Bat,
        SacrificeHit,
        Hit1,
        Hit2,
        Hit3,
        Homerun,
        RBI,
        Runs,
        StrikeOut,
        Balls,
        BallD,
        StealTry,
        StealSuccess,
        BError,
        RecordMax,

        // the protocol's names for the count
        Count = RecordMax,
        Dummy = RecordMax,
    };

    //----------------------------------------------------------------------------
    public BatterRecord()
    {
        this.uniqueID = 0;
        this.cardTID = 0;
        this.teamTID = 0;
        this.position = 0;
        this.lineup = 0;
        this.order = 0;
        // The array gets 18 slots, three more than RecordMax. Reset clears all 18, while the
        // indexer, Add and CopyTo touch only the first 15.
        this.record = new int[18]; 
    }
    //============================================================================

    //============================================================================
    public BatterRecord(int _uID, int _TID, int _teamTID)
    {
        // Only identity is taken from the arguments; position, lineup, order and every count start
        // at zero, as in the parameterless constructor.
        this.uniqueID = _uID;
        this.cardTID = _TID;
        this.teamTID = _teamTID;
        this.position = 0;
        this.lineup = 0;
        this.order = 0;
        this.record = new int[18];
    }
    //============================================================================
    public int uniqueID { get; private set; }
    //============================================================================
    public int cardTID { get; private set; }
    //============================================================================
    public int teamTID { get; private set; }
    //============================================================================
    public RecordType recordType { get { return RecordType.Batter; } }
    //============================================================================
    public int[] record { get; private set; }
    //============================================================================
    public byte position { get; private set; }
    //============================================================================
    public byte lineup { get; private set; }
    //============================================================================
    public byte order { get; private set; }
    //============================================================================
    public bool isGamePlay
    {
        // A record counts as in the game only when order is above zero. SetGamePlay sets order and
        // Reset puts it back to 0.
        get { return (0 < order) ? true : false; }
    }

    //----------------------------------------------------------------------------
    public void Reset()
    {
        // Clears every slot of the array plus lineup and order, but keeps uniqueID, cardTID,
        // teamTID and position, so identity survives a reset.
        for (int i = 0; i < this.record.Length; i++)
        {
            this.record[i] = 0;
        }
        this.lineup = 0;
        this.order = 0;
    }
    //============================================================================
    public void AddRecord(Type type, int value = 1)
    {
        // Only positive amounts are added; zero or a negative value leaves the count unchanged, so
        // counts can't be lowered here. Example: with Hit1 at 2, AddRecord(Hit1) makes it 3.
        if (0 < value)
        {
            this.record[(int)type] += value;
        }
        // LOG has an empty body, so this call only builds its arguments, including
        // type.ToString(), and prints nothing.
        LOG("[B.RECORD] P.{0} >> {1} = {2}, add({3})", this.cardTID, type.ToString(), this.record[(int)type], value);
    }
    //============================================================================
    public void SetRecord(Type type, int value)
    {
        // Zero or negative values are ignored, so SetRecord can't bring a count back to 0; Reset
        // is the way to clear counts.
        if (0 < value)
        {
            this.record[(int)type] = value;
        }
    }
    //============================================================================
    public int GetRecord(Type type)
    {
        // There is no range check here: a Type cast from a value outside 0..17 throws
        // IndexOutOfRangeException, and RecordMax (15) reads one of the spare slots.
        return this.record[(int)type];
    }
    //============================================================================
    public int this[int index]
    {
        get
        {
            // Valid indexes are 0 to 14; a read outside that range returns 0 instead of throwing.
            if (0 <= index && (int)Type.RecordMax > index)
            {
                return this.record[index];
            }
            return 0;
        }
        set
        {
            // Writes outside 0..14 are dropped without notice; unlike SetRecord, any value here is
            // stored, including 0 or a negative.
            if (0 <= index && (int)Type.RecordMax > index)
            {
                this.record[index] = value;
            }
        }
    }
    //============================================================================
    public int AB
    {
        get
        {
            // AB is Bat minus SacrificeHit, Balls and BallD, floored at 0. Example: Bat 10,
            // SacrificeHit 1, Balls 2, BallD 1 gives 6.
            return RecordCalc.AB(this.GetRecord(Type.Bat),
                                 this.GetRecord(Type.SacrificeHit),
                                 this.GetRecord(Type.Balls),
                                 this.GetRecord(Type.BallD));
        }
    }
    //============================================================================
    public int HIT
    {
        get
        {
            // Sum of the four hit kinds. Example: Hit1 1, Hit2 1, Hit3 0, Homerun 1 gives 3.
            return RecordCalc.HIT(this.GetRecord(Type.Hit1),
                                  this.GetRecord(Type.Hit2),
                                  this.GetRecord(Type.Hit3),
                                  this.GetRecord(Type.Homerun));
        }
    }
    //============================================================================
    public int BSD
    {
        get
        {
            // Walks plus hit-by-pitch, returned as ushort by RecordCalc.BSD and widened back to
            // int here.
            return RecordCalc.BSD(this.GetRecord(Type.Balls),
                                  this.GetRecord(Type.BallD));
        }
    }
    //============================================================================
    public float AVG
    {
        get
        {
            // Uses the derived HIT and AB: with the numbers above, 3 / 6 gives 0.5, and an AB of 0
            // gives 0.
            return RecordCalc.AVG(this.HIT, this.AB);
        }
    }
    //============================================================================
    public float OBP
    {
        get
        {
            // With HIT 3, AB 6, Balls 2, BallD 1 and SacrificeHit 1, the result is
            // (3+2+1)/(6+2+1+1) = 0.6.
            return RecordCalc.OBP(this.HIT, this.AB,
                                 this.GetRecord(Type.Balls),
                                 this.GetRecord(Type.BallD),
                                 this.GetRecord(Type.SacrificeHit));
        }
    }
    //============================================================================
    public float SLG
    {
        get
        {
            // With the same record (one single, one double, one homer, AB 6), total bases are
            // 1+2+4 = 7, so SLG is about 1.167.
            return RecordCalc.SLG(this.HIT, this.AB,
                                  this.GetRecord(Type.Hit2),
                                  this.GetRecord(Type.Hit3),
                                  this.GetRecord(Type.Homerun));
        }
    }
    //============================================================================
    public float OPS
    {
        get
        {
            // OBP and SLG are each recomputed from the array on this read; for the example above,
            // 0.6 + 1.167 gives about 1.767.
            return RecordCalc.OPS(this.OBP, this.SLG);
        }
    }

    //----------------------------------------------------------------------------
    public void SetTeamTID(int _teamTID)
    {
        // Only teamTID changes; stats and lineup data are kept.
        this.teamTID = _teamTID;
    }
    //----------------------------------------------------------------------------
    public void SetBaseInfo(int _position)
    {
        // The int is cast to byte, so only values 0 to 255 survive as given; in the default
        // unchecked context, 256 would become 0.
        this.position = (byte)_position;
    }
    //----------------------------------------------------------------------------
    public void SetGamePlay(int _lineup, int _order)
    {
        // The same byte cast applies to lineup and order. An order of 0 leaves isGamePlay false.
        this.lineup = (byte)_lineup;
        this.order = (byte)_order;
        LOG("[B.RECORD] P.{0} >> GamePlay : lineup.{1} order.{2}",
           this.cardTID, _lineup, _order);
    }
    //============================================================================
    public void Add(BatterRecord objRecord)
    {
        // Sums another record into this one slot by slot, through its indexer and AddRecord. Only
        // the 15 named stats are merged, non-positive source counts are skipped, and identity and
        // lineup data stay as they are.
        for (int index = 0; index < (int)Type.RecordMax; ++index)
        {
            this.AddRecord((Type)index, objRecord[index]);
        }
    }
    //============================================================================
    public void CopyTo(BatterRecord objRecord)
    {
        // Private setters on another instance can be assigned because both objects are the same
        // class. The target keeps its own array object and only its first RecordMax slots are
        // overwritten, so that array needs at least 15 entries.
        objRecord.uniqueID = this.uniqueID;
        objRecord.cardTID = this.cardTID;
        objRecord.teamTID = this.teamTID;
        objRecord.position = this.position;
        objRecord.lineup = this.lineup;
        objRecord.order = this.order;     
        for (int i = 0; i < (int)Type.RecordMax; ++i)
        {
            objRecord.record[i] = this.record[i];
        }
    }
    //============================================================================
    public BatterRecord Clone()
    {
        // CopyTo then overwrites the zero identity given here, so the clone matches this record in
        // every field it copies; the spare slots above RecordMax stay 0.
        BatterRecord rec = new BatterRecord(0,0,0);
        this.CopyTo(rec);
        return rec;
    }
    //============================================================================
    protected void LOG(string format, params object[] args)
    {
    }
    //============================================================================
    //팀별로 소팅
    public static int CompareByTeam(BatterRecord left, BatterRecord right)
    {
        // Sorts ascending by teamTID, unlike most comparers below, which put larger values first;
        // equal teams compare as 0 with no further key.
        if (left.teamTID > right.teamTID)
        {
            return 1;
        }
        else if (left.teamTID < right.teamTID)
        {
            return -1;
        }
        return 0;
    }
    //경기별 소팅
    public static int CompareByGame(BatterRecord left, BatterRecord right)
    {
        // Returning 1 when left has fewer games puts records with more games first under
        // List.Sort. List.Sort is not stable, so tied records may come out in any order.
        if (left.GetRecord(Type.Game) < right.GetRecord(Type.Game))
        {
            return 1;
        }
        else if (left.GetRecord(Type.Game) > right.GetRecord(Type.Game))
        {
            return -1;
        }
        return 0;
    }
    //타석별 소팅
    public static int CompareByBat(BatterRecord left, BatterRecord right)
    {
        // Sorts descending by the raw Bat count, not the derived AB; ties return 0.
        if (left.GetRecord(Type.Bat) < right.GetRecord(Type.Bat))
        {
            return 1;
        }
        else if (left.GetRecord(Type.Bat) > right.GetRecord(Type.Bat))
        {
            return -1;
        }
        return 0;
    }
    //희생타별 소팅
    public static int CompareBySacrificeHit(BatterRecord left, BatterRecord right)
    {
        // Same descending pattern on SacrificeHit, with no tie-breaker.
        if (left.GetRecord(Type.SacrificeHit) < right.GetRecord(Type.SacrificeHit))
        {
            return 1;
        }
        else if (left.GetRecord(Type.SacrificeHit) > right.GetRecord(Type.SacrificeHit))
        {
            return -1;
        }
        return 0;
    }
    //1루타별 소팅
    public static int CompareByHit1(BatterRecord left, BatterRecord right)
    {
        // Descending by singles; ties return 0.
        if (left.GetRecord(Type.Hit1) < right.GetRecord(Type.Hit1))
        {
            return 1;
        }
        else if (left.GetRecord(Type.Hit1) > right.GetRecord(Type.Hit1))
        {
            return -1;
        }
        return 0;
    }
    //2루타별 소팅
    public static int CompareByHit2(BatterRecord left, BatterRecord right)
    {
        // Descending by doubles; ties return 0.
        if (left.GetRecord(Type.Hit2) < right.GetRecord(Type.Hit2))
        {
            return 1;
        }
        else if (left.GetRecord(Type.Hit2) > right.GetRecord(Type.Hit2))
        {
            return -1;
        }
        return 0;
    }
    //3루타별 소팅
    public static int CompareByHit3(BatterRecord left, BatterRecord right)
    {
        // Descending by triples; ties return 0.
        if (left.GetRecord(Type.Hit3) < right.GetRecord(Type.Hit3))
        {
            return 1;
        }
        else if (left.GetRecord(Type.Hit3) > right.GetRecord(Type.Hit3))
        {
            return -1;
        }
        return 0;
    }
    //홈런별 소팅
    public static int CompareByHomerun(BatterRecord left, BatterRecord right)
    {
        // Descending by home runs. Equal counts fall through to CompareBySLG, which in turn puts
        // fewer AB first on a tie.
        if (left.GetRecord(Type.Homerun) < right.GetRecord(Type.Homerun))
        {
            return 1;
        }
        else if (left.GetRecord(Type.Homerun) > right.GetRecord(Type.Homerun))
        {
            return -1;
        }
        //장타율별 소팅
        return CompareBySLG(left, right);
    }
    //RBI별 소팅
    public static int CompareByRBI(BatterRecord left, BatterRecord right)
    {
        // Descending by RBI; on a tie the record with fewer AB comes first, so with both at 10
        // RBI, AB 40 sorts before AB 50.
        if (left.GetRecord(Type.RBI) < right.GetRecord(Type.RBI))
        {
            return 1;
        }
        else if (left.GetRecord(Type.RBI) > right.GetRecord(Type.RBI))
        {
            return -1;
        }
        else
        {
            if (left.AB > right.AB)
            {
                return 1;
            }
            else if (left.AB < right.AB)
            {
                return -1;
            }
        }
        return 0;
    }
    //득점별 소팅
    public static int CompareByRuns(BatterRecord left, BatterRecord right)
    {
        // Runs use the same rule: more runs first, then fewer AB.
        if (left.GetRecord(Type.Runs) < right.GetRecord(Type.Runs))
        {
            return 1;
        }
        else if (left.GetRecord(Type.Runs) > right.GetRecord(Type.Runs))
        {
            return -1;
        }
        else
        {
            if (left.AB > right.AB)
            {
                return 1;
            }
            else if (left.AB < right.AB)
            {
                return -1;
            }
        }
            
        return 0;
    }
    //스트라이크 아웃별 소팅
    public static int CompareByStrikeOut(BatterRecord left, BatterRecord right)
    {
        // Descending by strikeouts with no tie-breaker, so the batter with more strikeouts is
        // listed first.
        if (left.GetRecord(Type.StrikeOut) < right.GetRecord(Type.StrikeOut))
        {
            return 1;
        }
        else if (left.GetRecord(Type.StrikeOut) > right.GetRecord(Type.StrikeOut))
        {
            return -1;
        }
        return 0;
    }
    //볼넷별 소팅
    public static int CompareByBalls(BatterRecord left, BatterRecord right)
    {
        // More walks first, then fewer AB.
        if (left.GetRecord(Type.Balls) < right.GetRecord(Type.Balls))
        {
            return 1;
        }
        else if (left.GetRecord(Type.Balls) > right.GetRecord(Type.Balls))
        {
            return -1;
        }
        else
        {
            if (left.AB > right.AB)
            {
                return 1;
            }
            else if (left.AB < right.AB)
            {
                return -1;
            }
        }
        return 0;
    }
    //몸에 맞는 볼별 소팅
    public static int CompareByBallD(BatterRecord left, BatterRecord right)
    {
        // More hit-by-pitch first, then fewer AB.
        if (left.GetRecord(Type.BallD) < right.GetRecord(Type.BallD))
        {
            return 1;
        }
        else if (left.GetRecord(Type.BallD) > right.GetRecord(Type.BallD))
        {
            return -1;
        }
        else
        {
            if (left.AB > right.AB)
            {
                return 1;
            }
            else if (left.AB < right.AB)
            {
                return -1;
            }
        }
        return 0;
    }
    //도루시도별 소팅
    public static int CompareByStealTry(BatterRecord left, BatterRecord right)
    {
        // Descending by steal attempts; ties return 0.
        if (left.GetRecord(Type.StealTry) < right.GetRecord(Type.StealTry))
        {
            return 1;
        }
        else if (left.GetRecord(Type.StealTry) > right.GetRecord(Type.StealTry))
        {
            return -1;
        }
        return 0;
    }
    //도루성공별 소팅
    public static int CompareByStealSuccess(BatterRecord left, BatterRecord right)
    {
        // More successful steals first; on a tie, fewer attempts come first, so 5 of 6 sorts ahead
        // of 5 of 8.
        if (left.GetRecord(Type.StealSuccess) < right.GetRecord(Type.StealSuccess))
        {
            return 1;
        }
        else if (left.GetRecord(Type.StealSuccess) > right.GetRecord(Type.StealSuccess))
        {
            return -1;
        }
        else
        {
            if (left.GetRecord(Type.StealTry) > right.GetRecord(Type.StealTry))
            {
                return 1;
            }
            else if (left.GetRecord(Type.StealTry) < right.GetRecord(Type.StealTry))
            {
                return -1;
            }
        }
        return 0;
    }
    //타석별 소팅
    public static int CompareByAB(BatterRecord left, BatterRecord right)
    {
        // Compares the derived AB (Bat minus sacrifices, walks and hit-by-pitch), not the raw Bat
        // count; more first, ties 0.
        if (left.AB < right.AB)
        {
            return 1;
        }
        else if (left.AB > right.AB)
        {
            return -1;
        }
        return 0;
    }
    //안타별 소팅
    public static int CompareByHIT(BatterRecord left, BatterRecord right)
    {
        // More hits first; equal hit totals put fewer AB first.
        if (left.HIT < right.HIT)
        {
            return 1;
        }
        else if (left.HIT > right.HIT)
        {
            return -1;
        }
        else
        {
            if (left.AB > right.AB)
            {
                return 1;
            }
            else if (left.AB < right.AB)
            {
                return -1;
            }
        }
        return 0;
    }
    //타율별 소팅
    public static int CompareByAVG(BatterRecord left, BatterRecord right)
    {
        // AVG is compared as a float with exact equality, so only identical averages reach the AB
        // tie-break, which puts fewer AB first.
        if (left.AVG < right.AVG)
        {
            return 1;
        }
        else if (left.AVG > right.AVG)
        {
            return -1;
        }
        else
        {
            if (left.AB > right.AB)
            {
                return 1;
            }
            else if (left.AB < right.AB)
            {
                return -1;
            }
        }
        return 0;
    }
    //출루율별 소팅
    public static int CompareByOBP(BatterRecord left, BatterRecord right)
    {
        // Same pattern on OBP: higher first, then fewer AB.
        if (left.OBP < right.OBP)
        {
            return 1;
        }
        else if (left.OBP > right.OBP)
        {
            return -1;
        }
        else
        {
            if (left.AB > right.AB)
            {
                return 1;
            }
            else if (left.AB < right.AB)
            {
                return -1;
            }
        }
        return 0;
    }
    //장타율별 소팅
    public static int CompareBySLG(BatterRecord left, BatterRecord right)
    {
        // Higher SLG first, then fewer AB; CompareByHomerun also ends here on equal home runs.
        if (left.SLG < right.SLG)
        {
            return 1;
        }
        else if (left.SLG > right.SLG)
        {
            return -1;
        }
        else
        {
            if (left.AB > right.AB)
            {
                return 1;
            }
            else if (left.AB < right.AB)
            {
                return -1;
            }
        }
        return 0;
    }
    //OPS별 소팅
    public static int CompareByOPS(BatterRecord left, BatterRecord right)
    {
        // Higher OPS first, then fewer AB. Each OPS read recomputes OBP and SLG, so every
        // comparison repeats that work for both records.
        if (left.OPS < right.OPS)
        {
            return 1;
        }
        else if (left.OPS > right.OPS)
        {
            return -1;
        }
        else
        {
            if (left.AB > right.AB)
            {
                return 1;
            }
            else if (left.AB < right.AB)
            {
                return -1;
            }
        }
        return 0;
    }
    //출전오더로 소팅
    public static int CompareByLineupNo(BatterRecord left, BatterRecord right)
    {
        // Ascending by lineup, then by order, so the smallest numbers come first.
        if (left.lineup > right.lineup)
        {
            return 1;
        }
        else if (left.lineup < right.lineup)
        {
            return -1;
        }
        else
        {
            if (left.order > right.order)
            {
                return 1;
            }
            else if (left.order < right.order)
            {
                return -1;
            }
        }
        return 0;
    }
    //============================================================================

}

//============================================================================
public static class RecordCalc
{
    /// <summary>
    /// Floors at 0 so mismatched counts never give a negative at-bat total; for example 3 - 1 - 2 -
    /// 1 = -1 returns 0.
    /// </summary>
    public static int AB(int bat, int sacrificeHit, int balls, int ballD)
    {
        int ab = bat - sacrificeHit - balls - ballD;
        return (0 <= ab) ? ab : 0;
    }
    public static int HIT(int hit1, int hit2, int hit3, int hr)
    {
        return hit1 + hit2 + hit3 + hr;
    }
    public static float AVG(int hit, int ab)
    {
        // Dividing by an ab of 0 gives NaN when hit is also 0 and infinity otherwise; both become
        // 0, so AVG(2, 0) returns 0.
        float avg = (float)hit / ab;
        if (float.IsNaN(avg) || float.IsInfinity(avg))
        {
            return 0.0f;
        }
        return avg;
    }
    public static float AVG(int bat, int sacrificeHit, int balls, int ballD,
                            int hit1, int hit2, int hit3, int hr)
    {
        // Form taking raw counts: it derives AB and HIT first, then reuses the two-argument AVG.
        int ab = AB(bat, sacrificeHit, balls, ballD);
        int hit = HIT(hit1, hit2, hit3, hr);
        return AVG(hit, ab);
    }

    //출루율 OBP = (안타 + 볼넷 + 몸에 맞는 볼) / (타수 + 볼넷 + 몸에 맞는 볼 + 희생 플라이) 
    public static float OBP(int hit, int ab, int balls, int ballD, int sacrificeHit)
    {
        // divsor holds the top of the fraction and numerator the bottom; 0/0 becomes 0 through the
        // NaN check.
        int divsor = hit + balls + ballD;
        int numerator = ab + balls + ballD + sacrificeHit;
        float obp = (float)divsor / (float)numerator;
        if (float.IsNaN(obp))
        {
            return 0.0f;
        }
        return obp;
    }
    public static float OBP(int bat, int sacrificeHit, int balls, int ballD,
                            int hit1, int hit2, int hit3, int hr)
    {
        int ab = AB(bat, sacrificeHit, balls, ballD);
        int hit = HIT(hit1, hit2, hit3, hr);
        return OBP(hit, ab, balls, ballD, sacrificeHit);
    }

    //장타율 SLG = (1루타 수 + 2루타 수 × 2 + 3루타 수 × 3 + 홈런 수 × 4) / 타수
    public static float SLG(int hit, int ab, int hit2, int hit3, int hr)
    {
        // hit minus the extra-base hits leaves singles, then each extra-base kind adds its bases.
        // Example: hit 3, hit2 1, hit3 0, hr 1 gives 1 + 2 + 0 + 4 = 7.
        int numerator = hit - hit2 - hit3 - hr;
        numerator += hit2 * 2;
        numerator += hit3 * 3;
        numerator += hr * 4;
        // Only NaN (0/0) is turned into 0.
        float slg = (float)numerator / (float)ab;
        if (float.IsNaN(slg))
        {
            return 0.0f;
        }
        return slg;
    }
    public static float SLG(int bat, int sacrificeHit, int balls, int ballD,
                            int hit1, int hit2, int hit3, int hr)
    {
        int ab = AB(bat, sacrificeHit, balls, ballD);
        int hit = HIT(hit1, hit2, hit3, hr);
        return SLG(hit, ab, hit2, hit3, hr);
    }

    public static float OPS(float _OBP, float _SLG)
    {
        return _OBP + _SLG;
    }
    public static float OPS(int bat, int sacrificeHit, int balls, int ballD,
                            int hit1, int hit2, int hit3, int hr)
    {
        // OBP and SLG each derive AB and HIT again from the raw counts.
        float obp = OBP(bat, sacrificeHit, balls, ballD, hit1, hit2, hit3, hr);
        float slg = SLG(bat, sacrificeHit, balls, ballD, hit1, hit2, hit3, hr);
        return OPS(obp, slg);
    }

    public static string InningString(int outs)
    {
        // Splits outs into full innings and leftover thirds: 7 outs gives "2 1/3", 6 gives "2",
        // and 2 gives "2/3".
        int inning = outs / 3;
        int frac = outs % 3;
        if (0 == frac)
        {
            return inning.ToString();
        }
        else if (0 < inning)
        {
            return string.Format("{0} {1}/3", inning.ToString(), frac.ToString());
        }
        // Reached only when there is a leftover third and no full inning.
        return string.Format("{0}/3", frac.ToString());
    }
    public static float Inning(int outs)
    {
        // Returns innings as a fraction; for example, 7 outs gives about 2.333.
        float inning = (float)outs / 3.0f;
        if (float.IsNaN(inning))
        {
            return 0.0f;
        }
        return inning;
    }

    //몸에 맞은 볼 (死球)
    public static ushort BSD(int balls, int ballD)
    {
        // The sum is cast to ushort, so in an unchecked context totals above 65535 wrap.
        return (ushort)(balls + ballD);
    }

    //방어율 평균 자책점 = [(자책점 × 27) ÷ 아웃 수] 
    public static float ERA(int games, int pruns, int outs)
    {
        // With no outs recorded, any earned runs in a played game yield the capped 99.99;
        // otherwise the result is 0.
        if (0 == outs)
        {
            if (0 < pruns && 0 < games)
            {
                return 99.99f;
            }
            return 0.0f;
        }
        // 27 outs make nine innings, so 3 runs over 27 outs gives 3.0.
        float era = (float)(27.0f * pruns) / (float)outs;
        if (float.IsInfinity(era))
        {
            return 99.99f;
        }
        if (float.IsNaN(era))
        {
            if (0 < games)
            {
                return 99.99f;
            }
            return 0.0f;
        }
        return era;
    }

    //피안타율 : 피안타 / 상대타수
    public static float OBA(int phit, int opponentBat)
    {
        // A zero opponent count returns 0 before dividing.
        if (0 == opponentBat)
        {
            return 0.0f;
        }
        float oba = (float)phit / (float)opponentBat;
        if (float.IsNaN(oba))
        {
            return 0.0f;
        }
        return oba;
    }

    //WHIP(이닝당 출루허용률)
    public static float WHIP(int games, int balls, int phit, float inning)
    {
        // No innings means 0 rather than a division.
        if (0 == inning)
        {
            return 0.0f;
        }
        // Walks plus hits per inning: 2 walks and 5 hits over 7.0 innings gives 1.0.
        float whip = (float)(balls + phit) / (float)inning;
        if (float.IsInfinity(whip))
        {
            return 99.99f;
        }
        if (float.IsNaN(whip))
        {
            if (0 < games)
            {
                return 99.99f;
            }
            return 0.0f;
        }
        return whip;
    }

    //승률 승 / (승 + 패) 
    public static float WinRate(int win, int lose)
    {
        // No wins returns 0 early, which also covers win + lose of 0; 3 wins and 1 loss give 0.75.
        if (0 == win)
        {
            return 0.0f;
        }
        float winRate = (float)win / (float)(win + lose);
        return winRate;
    }

    //K/9 : 탈삼진 × 9 / (아웃 수 ÷ 3)
    public static float Kp9(int so, int outs)
    {
        if (0 == so || 0 == outs)
        {
            return 0.0f;
        }
        // outs / 3 is innings, so so / outs * 27 equals so * 9 / innings; 9 strikeouts over 27
        // outs gives 9.0.
        float kp9 = (float)so / (float)outs * 3.0f * 9.0f;
        return kp9;
    }
    //볼넷 × 9 / (아웃 수 ÷ 3)
    public static float BBp9(int bb, int outs)
    {
        if (0 == bb || 0 == outs)
        {
            return 0.0f;
        }
        // Same scaling for walks: 3 walks over 27 outs gives 3.0.
        float bbp9 = (float)bb / (float)outs * 3.0f * 9.0f;
        return bbp9;
    }
    //볼넷 / 탈삼진
    public static float BBpK(int bb, int so)
    {
        // Either count at 0 returns 0; 4 walks against 8 strikeouts give 0.5.
        if (0 == bb || 0 == so)
        {
            return 0.0f;
        }
        float bbpk = (float)bb / (float)so;
        return bbpk;
    }
}
//============================================================================
