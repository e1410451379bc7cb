/// <summary>
/// At-bat count conditions of the AI player-change table: the batter has had at least this many
/// at-bats.
/// </summary>
public enum eCOUNT_CONDITION
{
    GreaterEqual3 = 3,
    GreaterEqual4 = 4,
    GreaterEqual5 = 5,
}
