/*
 * Pairs a card ID with one numeric record value.
 */
namespace QuickMatch
{
	public class TopPlayerData
	{
		public int cardTID;
		public float recordValue;

		public TopPlayerData(int TID, float value)
		{
			cardTID = TID;
			recordValue = value;
		}
	}
}
