/// <summary>
/// In-game missions: the two mission groups of the mission table, and the fields a mission is
/// saved under (InGameMissionDB.GetKey: 0 tID, 1 value, 2 flag, 3 index).
/// </summary>
public enum eInGameMission
{
    Apply = 1,
    Clear = 2,

    ID = 0,
    Count = 1,
    Flag = 2,
    Index = 3,
}
