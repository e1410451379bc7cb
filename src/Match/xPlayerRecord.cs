/*
 * One record value of a given type for a player card, with every field defaulting to 0 when
 * omitted.
 */
namespace Match
{
	public class xPlayerRecord
	{
		public int cardUID;
		public int cardTID;

		public int recordType;
		public int recordValue;
		
		public xPlayerRecord(int UID = 0, int TID = 0, int type = 0, int value = 0)
		{
			this.cardUID = UID;
			this.cardTID = TID;
			this.recordType = type;
			this.recordValue = value;
		}
	}
}
