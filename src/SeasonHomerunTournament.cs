/// <summary>
/// One row of the my-club season's home run derby bracket (TBL_SeasonHomerunTournament).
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
		if (left.round != right.round)
			return left.round.CompareTo(right.round);

		return left.index.CompareTo(right.index);
	}
}
