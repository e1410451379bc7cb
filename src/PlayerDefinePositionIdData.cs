using UnityEngine;

/// <summary>
/// Position entry holding its string IDs; position defaults to PITCHER.
/// </summary>
public class PlayerDefinePositionIdData
{
    public PlayerPosition position = PlayerPosition.PITCHER;            // position
    public int stringTID = 0;                                           //StringTID
    public int commonStrTID = 0;

    public PlayerDefinePositionIdData()
    {

    }
}
