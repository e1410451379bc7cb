using System.Collections.Generic;

namespace Match
{
	/// <summary>
	/// Plans substitutions for one team: Start takes the batting or fielding team's lineup,
	/// Change swaps two players in the plan, and ChangeComplete hands over the list to apply.
	/// The team itself changes only when that list is applied.
	/// </summary>
	public class ChangeManager
	{
		private Team team;
		private bool isOffense;
		private List<ChangeData> changes = new List<ChangeData>();

		public List<PlayerChangeData> mainPlayers { get; private set; }
		public List<PlayerChangeData> subBatters { get; private set; }
		public List<PlayerChangeData> subPitchers { get; private set; }

		public ChangeManager()
		{
			mainPlayers = new List<PlayerChangeData>();
			subBatters = new List<PlayerChangeData>();
			subPitchers = new List<PlayerChangeData>();
		}

		/// <summary>Main players are the batting order, then the pitcher when he does not bat; the bench leaves out who has left the game.</summary>
		public void Start(bool isOffense)
		{
			Clear();
			this.isOffense = isOffense;
			team = isOffense ? Instance.gameMgr.attackTeam : Instance.gameMgr.defenseTeam;
			if (team == null)
				return;

			foreach (Player p in team.batters)
			{
				if (p == null || (p.isLineupSubPlayer && !p.isChangable)) continue;
				if (p.isLineupSubPlayer) subBatters.Add(new PlayerChangeData(p));
				else mainPlayers.Add(new PlayerChangeData(p));
			}
			Player pitcher = team.pitcher;
			if (pitcher != null && mainPlayers.Find(d => d.player == pitcher) == null)
				mainPlayers.Add(new PlayerChangeData(pitcher));
			foreach (Player p in team.pitchers)
			{
				if (p != null && p.isLineupSubPlayer && p != pitcher && p.isChangable)
					subPitchers.Add(new PlayerChangeData(p));
			}
		}

		/// <summary>
		/// Puts inCardTID where outCardTID is. Between two main players they trade positions; a
		/// substitute takes the outgoing player's slot. False if either is not found.
		/// </summary>
		public bool Change(int inCardTID, int outCardTID)
		{
			int outIdx = mainPlayers.FindIndex(d => d.cardTID == outCardTID);
			if (outIdx < 0 || inCardTID == outCardTID)
				return false;
			PlayerChangeData outData = mainPlayers[outIdx];

			int inIdx = mainPlayers.FindIndex(d => d.cardTID == inCardTID);
			if (inIdx >= 0)
			{
				LineupData.SwapDefensePosition(outData.lineupData, mainPlayers[inIdx].lineupData);
			}
			else
			{
				List<PlayerChangeData> subs = subBatters.Exists(d => d.cardTID == inCardTID) ? subBatters : subPitchers;
				int subIdx = subs.FindIndex(d => d.cardTID == inCardTID);
				if (subIdx < 0)
					return false;
				PlayerChangeData inData = subs[subIdx];
				LineupData.SwapPlayer(outData.lineupData, inData.lineupData);
				mainPlayers[outIdx] = inData;
				subs[subIdx] = outData;
			}
			changes.Add(new ChangeData(inCardTID, outCardTID));
			return true;
		}

		public bool IsChangedPlayer(int cardTID)
		{
			return changes.Exists(c => c.inCardTID == cardTID || c.outCardTID == cardTID);
		}

		/// <summary>True when there is something to apply.</summary>
		public bool ChangeComplete(out List<ChangeData> list)
		{
			list = new List<ChangeData>(changes);
			return list.Count > 0;
		}

		/// <summary>Drops the planned changes and takes the team's lineup again.</summary>
		public void Reset()
		{
			Start(isOffense);
		}

		public void Clear()
		{
			team = null;
			changes.Clear();
			mainPlayers.Clear();
			subBatters.Clear();
			subPitchers.Clear();
		}
	}
}
