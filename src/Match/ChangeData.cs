namespace Match
{
	/// <summary>
	/// One substitution as sent and received: the card coming in and the card going out.
	/// </summary>
	public class ChangeData
	{
		public int inCardTID;
		public int outCardTID;

		public ChangeData(int inTID, int outTID)
		{
			inCardTID = inTID;
			outCardTID = outTID;
		}
	}
}
