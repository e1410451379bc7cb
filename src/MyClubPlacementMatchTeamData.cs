/// <summary>
/// One placement-match team entry with its order, team, player, lineup, role, condition and three
/// skills.
/// </summary>
public class MyClubPlacementMatchTeamData
{
    public int order;
    public int teamTID;
    public int playerTID;
    public int lineup;
    public int role;
    public int condition;
    public int[] skills;
}
