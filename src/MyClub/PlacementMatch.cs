using System.Collections.Generic;

namespace MyClub
{
	/// <summary>The placement matches played in each versus type, by match slot (match number less one).</summary>
	public class PlacementMatch
	{
		public class Data
		{
			public int matchNo;
			public byte result;		// Match.MatchResult
			public int opTeamTID;
			public short awayScore;
			public short homeScore;
		}

		Dictionary<VersusType, SortedDictionary<int, Data>> records = new Dictionary<VersusType, SortedDictionary<int, Data>>();

		SortedDictionary<int, Data> Get(VersusType type)
		{
			SortedDictionary<int, Data> list;
			if (!records.TryGetValue(type, out list))
				records[type] = list = new SortedDictionary<int, Data>();
			return list;
		}

		public void Set(VersusType type, int idx, Data data)
		{
			Get(type)[idx] = data;
		}

		/// <summary>The matches played so far, which is the slot of the next one.</summary>
		public int GetCurrRound(VersusType type)
		{
			return Get(type).Count;
		}

		public void GetResult(VersusType type, out int win, out int loss, out int draw)
		{
			win = loss = draw = 0;
			foreach (Data data in Get(type).Values)
			{
				switch ((Match.MatchResult)data.result)
				{
					case Match.MatchResult.Win: win++; break;
					case Match.MatchResult.Lose: loss++; break;
					case Match.MatchResult.Draw: draw++; break;
				}
			}
		}
	}
}
