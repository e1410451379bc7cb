/*
 * Keeps a player's stat line as floats indexed by PlayerBaseRecord. It is either built empty from
 * ids, or filled from a PlayerBase's baseRecord values along with that player's main position and
 * year. Innings are the only derived figure: they are read straight from the OUT slot and
 * formatted as whole innings plus thirds. CopyTo and Clone produce a copy that has its own array.
 */
using Manage;

public class RealRecord : IRecord
{
    public RealRecord(int _uID, int _TID, int _teamTID)
    {
        uniqueID = _uID;
        cardTID = _TID;
        teamTID = _teamTID;

        // One slot per PlayerBaseRecord value, indexed by its int value, with Max as the
        // count.
        record = new float[(int)PlayerBaseRecord.Max];
    }

    public RealRecord(PlayerBase playerBase)
    {
        uniqueID = playerBase.cardUID;
        cardTID = playerBase.cardTID;
        // The record keeps a team id obtained from the player's team group id through Utility, not
        // the group id itself.
        teamTID = Utility.GetTeamTIDFromTeamGroupTID(playerBase.teamGroupTID);

        this.SetBaseInfo((int)playerBase.mainPosition, playerBase.year);

        this.record = new float[(int)PlayerBaseRecord.Max];
        // SetRecord skips values at or below zero, so those slots keep the 0 from the new array.
        for (int i = 0; i < (int)PlayerBaseRecord.Max; ++i)
            this.SetRecord((PlayerBaseRecord)i, playerBase.playerBaseRecord.baseRecord[i]);
    }

    public int uniqueID { get; private set; }
    public int cardTID { get; private set; }
    public int teamTID { get; private set; }

    public RecordType recordType => RecordType.Real;
    public byte position { get; private set; }
    public byte order { get; private set; }
    public int year { get; private set; }
    public bool isGamePlay => (order > 0) ? true : false;
    /// <summary>
    /// Relies on the pitcher positions being contiguous in PlayerPosition from SP to CP, both ends
    /// included.
    /// </summary>
    public bool isPitcher => ((int)PlayerPosition.SP <= position && position <= (int)PlayerPosition.CP) ? true : false;
    public float[] record { get; private set; }

    public float Inning
    {
        // Returns the OUT slot unchanged; InningString treats that value as innings pitched, with
        // fractions standing for thirds.
        get { return GetRecord(PlayerBaseRecord.OUT); }
    }

    /// <summary>
    /// 이닝 표시 (예: 1.0, 1.1, 1.2)
    /// </summary>
    public string InningString
    {
        get
        {
            // The value is converted back to a whole number of outs. Adding 0.01 lifts float
            // results like 16.9999 to 17 before truncation. For example, 5.6667 * 3 = 17.0001
            // gives 17 outs, which is 5 innings and 2, shown as "5 2/3"; 0.3333 gives "1/3" and
            // 7.0 gives "7".
            int outs = (int)(Inning * 3f + 0.01);
            int innings = outs / 3;
            int subInnings = outs % 3;
            if (subInnings == 0)
                return innings.ToString();
            else if (innings > 0)
                return string.Format("{0} {1}/3", innings.ToString(), subInnings.ToString());
            else
                return string.Format("{0}/3", subInnings.ToString());
        }
    }
    
    public void Reset()
    {
        for (int i = 0; i < record.Length; ++i)
            record[i] = 0f;
    }

    public void SetRecord(PlayerBaseRecord type, float value)
    {
        // Zero is rejected as well as negatives, unlike PitcherRecord.SetRecord, so a slot can be
        // cleared only through the indexer or Reset.
        if (value <= 0f)
            return;

        record[(int)type] = value;
    }

    public float GetRecord(PlayerBaseRecord type)
    {
        return record[(int)type];
    }

    public float this[int index]
    {
        get
        {
            if (0 <= index && index < (int)PlayerBaseRecord.Max)
                return record[index];
            return 0f;
        }

        set
        {
            if (0 <= index && index < (int)PlayerBaseRecord.Max)
                record[index] = value;
        }
    }

    public void SetBaseInfo(int _position, int _year)
    {
        position = (byte)_position;
        year = _year;
    }

    public void SetGamePlay(int _order)
    {
        order = (byte)_order;

        LOG("[P.RECORD] P.{0} >> GamePlay : order.{1}", cardTID, _order);
    }

    /// <summary>
    /// The stat values are copied into the target's existing array, which must hold at least
    /// PlayerBaseRecord.Max slots; both constructors allocate that size.
    /// </summary>
    public void CopyTo(RealRecord objRecord)
    {
        objRecord.uniqueID = uniqueID;
        objRecord.cardTID = cardTID;
        objRecord.teamTID = teamTID;
        objRecord.year = year;
        // Position and order are copied too, so a clone keeps its pitcher and lineup state.
        objRecord.position = position;
        objRecord.order = order;
        for (int i = 0; i < (int)PlayerBaseRecord.Max; ++i)
            objRecord.record[i] = record[i];
    }

    public RealRecord Clone()
    {
        // The constructor provides a fresh array, and CopyTo then adds year, position and order.
        RealRecord clone = new RealRecord(uniqueID, cardTID, teamTID);
        CopyTo(clone);
        return clone;
    }

    protected void LOG(string format, params object[] args)
    {
    }
}
