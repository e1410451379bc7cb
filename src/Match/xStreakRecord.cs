/*
 * One streak record for a player card; the int constructor wraps its value in StreakRecord.Value
 * and chains to the main constructor.
 */
namespace Match
{
	public class xStreakRecord
	{
		public int cardTID;

		public int recordType;

		public StreakRecord.Value recordValue;
		
		
		public xStreakRecord(int TID, int type, StreakRecord.Value value)
		{
			this.cardTID = TID;
			this.recordType = type;
			this.recordValue = value;
		}

		public xStreakRecord(int TID = 0, int type = 0, int value = 0)
			: this(TID, type, new StreakRecord.Value(value))
		{
			
		}
	}
}
