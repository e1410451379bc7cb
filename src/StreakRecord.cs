/// <summary>
/// A card's streaks (consecutive at-bats or games): for each kind the ongoing run and the best
/// run so far. Renew extends a run, Break ends it.
/// </summary>
public class StreakRecord : IRecord
{
    public enum Type : int
    {
        Bat_Hit = 0,
        Bat_Homerun,
        Bat_Strikeout,
        Bat_Out,
        Game_Hit,
        Game_Homerun,
        Game_RBI,
        Game_Runs,
        Game_Steal,
        Game_QS,
        Max,
    }

    public struct Value
    {
        public ushort ongoing;
        public ushort maximum;

        public Value(int value)
        {
            ongoing = (ushort)value;
            maximum = (ushort)value;
        }

        /// <summary>Extends the run by one; the best run follows it. Always a change.</summary>
        public bool Renew()
        {
            ongoing++;
            if (maximum < ongoing)
                maximum = ongoing;
            return true;
        }

        /// <summary>Ends the run; a change only if a run was going on.</summary>
        public bool Break()
        {
            if (ongoing == 0)
                return false;
            ongoing = 0;
            return true;
        }
    }

    private Value[] values = new Value[(int)Type.Max];

    public StreakRecord(int _uID, int _TID, int _teamTID)
    {
        uniqueID = _uID;
        cardTID = _TID;
        teamTID = _teamTID;
    }

    public int uniqueID { get; private set; }
    public int cardTID { get; private set; }
    public int teamTID { get; private set; }
    public RecordType recordType { get { return RecordType.Streak; } }

    public void Reset()
    {
        values = new Value[(int)Type.Max];
    }

    public Value GetRecord(Type type)
    {
        return values[(int)type];
    }

    public void SetRecord(Type type, Value value)
    {
        values[(int)type] = value;
    }

    /// <summary>An index outside the kinds reads as an empty value.</summary>
    public Value this[int index]
    {
        get { return (0 <= index && index < values.Length) ? values[index] : new Value(0); }
    }

    /// <summary>A copy of the card and its runs; with reset true the runs start empty.</summary>
    public StreakRecord Clone(bool reset)
    {
        StreakRecord rec = new StreakRecord(uniqueID, cardTID, teamTID);
        if (!reset)
            values.CopyTo(rec.values, 0);
        return rec;
    }
}
