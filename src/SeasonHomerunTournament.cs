/// <summary>
/// One match of the season home run derby tournament: its round, its place in the round and the
/// two players.
/// </summary>
public class SeasonHomerunTournament
{
	public int round;
	public int index;
	public int player01;
	public int player02;

	/// <summary>
	/// Orders by round, then by index within the round, both ascending.
	/// </summary>
	public static int Compare(SeasonHomerunTournament left, SeasonHomerunTournament right)
	{
		if (left.round > right.round)
			return 1;

		if (left.round < right.round)
			return -1;

		if (left.index > right.index)
			return 1;

		if (left.index < right.index)
			return -1;

		return 0;
	}
}
