namespace LeagueSeason
{
	/// <summary>
	/// One award of the season: its type, the rank won, the player's record and, for the
	/// position and MVP awards, the award point (-1 for the record awards).
	/// </summary>
	public class PlayerAwardInfo
	{
		public PlayerAwardInfo(PlayerAwardType type, IRecord record, int ranking, int point)
		{
			this.type = type;
			this.record = record;
			this.ranking = ranking;
			this.point = point;
		}

		public PlayerAwardType type { get; private set; }
		public IRecord record { get; private set; }
		public int ranking { get; private set; }
		public int point { get; private set; }

		public int teamTID { get { return (record == null) ? 0 : record.teamTID; } }
		public int cardTID { get { return (record == null) ? 0 : record.cardTID; } }
		public int cardUID { get { return (record == null) ? 0 : record.uniqueID; } }
	}
}
