/// <summary>
/// Plain holder of five integer fields, with no logic of its own.
/// </summary>
public class MyClubFarmPlayerProbData
{
    public int TID;
    public int slotNo;
    public int cardGroupTID;
    public int cardKindTID;
    public int probValue;
}
