using UnityEngine;

/// <summary>
/// Position entry holding its string IDs; position defaults to the pitcher, P.
/// </summary>
public class PlayerDefinePositionIdData
{
    public PlayerPosition position = PlayerPosition.P;            // position
    public int stringTID = 0;                                           //StringTID
    public int commonStrTID = 0;

    public PlayerDefinePositionIdData()
    {

    }
}
