using UnityEngine;
/// <summary>
/// Player arrangement data class
/// </summary>
public class OptimizerData
{
    /// <summary>
    /// Constructors
    /// </summary>
    /// <param name="playerBase"></param>
    public OptimizerData(PlayerBase playerBase, PlayerPosition position)
    {
        this.playerBase = playerBase;
        this.position = position;
        // Without an explicit index, the player starts at lineup index 0.
        this.lineupIndex = 0;
    }
    public OptimizerData(PlayerBase playerBase, PlayerPosition position, int lineupIndex)
    {
        this.playerBase = playerBase;
        this.position = position;
        this.lineupIndex = lineupIndex;
    }

    /// <summary>
    /// Player data
    /// </summary>
    public PlayerBase playerBase { get; private set; }
    /// <summary>
    /// Player arrangement type
    /// </summary>
    public PlayerPosition position { get; private set; }
    /// <summary>
    /// Player list index
    /// </summary>
    public int lineupIndex { get; set; }
    /// <summary>
    /// DH condition
    /// </summary>
    public bool isDH { get; set; }

    public byte btDH
    {
        get
        {
            // The flag is given as 1 or 0 for callers that need a byte instead of a bool.
            return isDH ? (byte)1 : (byte)0;
        }
    }

    public int cardUID
    {
        get
        {
            // A missing player gives card serial 0, so 0 also stands for an empty slot.
            return (null == playerBase) ? 0 : playerBase.cardUID;
        }
    }
}
