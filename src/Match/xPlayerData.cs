namespace Match
{
	/// <summary>
	/// A player as the match loads and saves him: card, lineup slots, stamina and the stats added
	/// on top of the card by the club (one row of detail stats per MyClub.PlayerStatus layer).
	/// BuildPlayer makes the PlayerBase the match plays with.
	/// </summary>
	public class xPlayerData
	{
		public int uniqueID;
		public int cardTID;
		public int exp;
		public int trainingCount;
		public int condition;
		public int batter_pos;
		public int batter_idx = -1;
		public int pitcher_pos;
		public int pitcher_idx = -1;
		public int batter_order;	// 1 for a starter, then one more for each replacement
		public int pitcher_order;
		public int useStamina;
		public int fatigue;
		public int[,] addStats = new int[(int)MyClub.PlayerStatus.Max, (int)PlayerDetailStat.Max];

		public void SetAddStat(int status, int stat, int value)
		{
			addStats[status, stat] = value;
		}

		public void AddAddStat(int status, int stat, int value)
		{
			addStats[status, stat] += value;
		}

		public PlayerBase BuildPlayer()
		{
			PlayerBase player = new PlayerBase(uniqueID, cardTID);
			player.batterPosition = (PlayerPosition)batter_pos;
			// A slot a list's byte leaves empty (255) is none, as a team's own data has it (-1).
			player.batterIndex = batter_idx == byte.MaxValue ? -1 : batter_idx;
			player.pitcherPosition = (PlayerPosition)pitcher_pos;
			player.pitcherIndex = pitcher_idx == byte.MaxValue ? -1 : pitcher_idx;
			player.useStamina = useStamina;
			player.fatigue = fatigue;
			player.SetCondition((ConditionState)condition);

			for (int s = 0; s < addStats.GetLength(0); ++s)
			{
				bool any = false;
				for (int j = 0; j < addStats.GetLength(1); ++j)
					any |= addStats[s, j] != 0;
				if (!any)
					continue;
				if (player.myClubInfo == null)
					player.MyClubInfoInit();
				StatUnit layer = player.playerStatus[s];
				if (layer == null)
					continue;
				for (int j = 0; j < addStats.GetLength(1); ++j)
					layer.Set((PlayerDetailStat)j, addStats[s, j]);
			}
			return player;
		}
	}
}
