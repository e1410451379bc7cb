/// <summary>
/// Sizes of the head coach data: the players a head coach adjusts, and the lineup entries of a
/// head coach's lineup definition (26, as MyClubLineupDefineData says).
/// </summary>
public enum HeadCoachConst
{
    MAX_ADJUST_PLAYER = 3,
    MAX_LINEUP = 26,
}
