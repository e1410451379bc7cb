/// <summary>
/// A card's season record plus the current game's, for display. A real-life record, when the
/// season has one, stands in for both and is read through the matching season stats.
/// </summary>
public class TotalRecord : IRecord
{
    /// <summary>
    /// Holds the game value plus the season value for each batting type, filled by SetReocrd;
    /// GetRecord reads it only while real is null.
    /// </summary>
    private BatterRecord batter;
    private PitcherRecord pitcher;
    /// <summary>
    /// While set, GetRecord reads from this instead of the summed batter and pitcher records; Reset
    /// and SetRecord(null) clear it.
    /// </summary>
    private RealRecord real;

    public TotalRecord(int _uID, int _TID, int _teamTID)
    {
        uniqueID = _uID;
        cardTID = _TID;
        teamTID = _teamTID;
        batter = new BatterRecord(_uID, _TID, _teamTID);
        pitcher = new PitcherRecord(_uID, _TID, _teamTID);
    }

    public int uniqueID { get; private set; }
    public int cardTID { get; private set; }
    public int teamTID { get; private set; }
    public RecordType recordType { get { return RecordType.Total; } }

    /// <summary>
    /// Zeroes both sums and drops real, so GetRecord falls back to the sums until SetRecord gives a
    /// real record again.
    /// </summary>
    public void Reset()
    {
        batter.Reset();
        pitcher.Reset();
        real = null;
    }

    public void SetRecord(RealRecord record)
    {
        real = record;
    }

    /// <summary>
    /// Each batting type from 0 up to RecordMax becomes game plus season, with a null record
    /// counting as 0; for example, 1 homerun this game and 12 in the season gives 13.
    /// </summary>
    public void SetReocrd(BatterRecord game, BatterRecord season)
    {
        for (int i = 0; i < (int)BatterRecord.Type.RecordMax; ++i)
            batter[i] = (game == null ? 0 : game[i]) + (season == null ? 0 : season[i]);
    }

    /// <summary>
    /// Works like the batting sum above, over the pitching types up to RecordMax.
    /// </summary>
    public void SetRecord(PitcherRecord game, PitcherRecord season)
    {
        for (int i = 0; i < (int)PitcherRecord.Type.RecordMax; ++i)
            pitcher[i] = (game == null ? 0 : game[i]) + (season == null ? 0 : season[i]);
    }

    /// <summary>
    /// Without a real record the summed batting value is returned. With one, the six listed types
    /// are read from it and cast to int, which truncates any fraction, and every other type gives
    /// 0.
    /// </summary>
    public int GetRecord(BatterRecord.Type type)
    {
        if (real == null)
            return batter.GetRecord(type);
        switch (type)
        {
            case BatterRecord.Type.Game: return (int)real.GetRecord(PlayerBaseRecord.GAME);
            case BatterRecord.Type.Homerun: return (int)real.GetRecord(PlayerBaseRecord.HOMERUN);
            case BatterRecord.Type.RBI: return (int)real.GetRecord(PlayerBaseRecord.RBI);
            case BatterRecord.Type.Runs: return (int)real.GetRecord(PlayerBaseRecord.Runs);
            case BatterRecord.Type.Balls: return (int)real.GetRecord(PlayerBaseRecord.Balls);
            case BatterRecord.Type.StealSuccess: return (int)real.GetRecord(PlayerBaseRecord.SB);
        }
        return 0;
    }

    /// <summary>
    /// Same lookup for pitching: eight types come from the real record while it is set, and any
    /// other type gives 0.
    /// </summary>
    public int GetRecord(PitcherRecord.Type type)
    {
        if (real == null)
            return pitcher.GetRecord(type);
        switch (type)
        {
            case PitcherRecord.Type.Game: return (int)real.GetRecord(PlayerBaseRecord.GAME);
            case PitcherRecord.Type.Outs: return (int)real.GetRecord(PlayerBaseRecord.OUT);
            case PitcherRecord.Type.Win: return (int)real.GetRecord(PlayerBaseRecord.WIN);
            case PitcherRecord.Type.Lose: return (int)real.GetRecord(PlayerBaseRecord.LOSE);
            case PitcherRecord.Type.Save: return (int)real.GetRecord(PlayerBaseRecord.SAVE);
            case PitcherRecord.Type.PStrikeOut: return (int)real.GetRecord(PlayerBaseRecord.SO);
            case PitcherRecord.Type.Hold: return (int)real.GetRecord(PlayerBaseRecord.HOLD);
            case PitcherRecord.Type.Balls: return (int)real.GetRecord(PlayerBaseRecord.P_Balls);
        }
        return 0;
    }
}
