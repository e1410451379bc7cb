namespace Match
{
	/// <summary>
	/// A player as the substitution screen sees him: the player and a working copy of his lineup
	/// slot, which planned changes move about without touching the team.
	/// </summary>
	public class PlayerChangeData
	{
		public Player player;
		public LineupData lineupData;

		public PlayerChangeData(Player player)
		{
			this.player = player;
			lineupData = new LineupData();
			if (player != null)
				player.lineupData.CopyTo(ref lineupData);
		}

		public int cardTID { get { return player == null ? 0 : player.cardTID; } }
		public bool isValid { get { return player != null; } }
		/// <summary>Position and index of the working slot: the batting slot when he has one, else the pitching slot.</summary>
		public PlayerPosition position { get { return 0 <= lineupData.batter_idx ? lineupData.batter_pos : lineupData.pitcher_pos; } }
		public int slotIndex { get { return 0 <= lineupData.batter_idx ? lineupData.batter_idx : lineupData.pitcher_idx; } }
	}
}
