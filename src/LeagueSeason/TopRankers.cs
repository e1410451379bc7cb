using System;
using System.Collections.Generic;

namespace LeagueSeason
{
	/// <summary>
	/// A player's place in one record table.
	/// </summary>
	public class TopRankerInfo
	{
		public TopRankerInfo(UnitEnum.PlayerRecord recType, IRecord record, int ranking, bool isUserTeam)
		{
			this.recType = recType;
			this.record = record;
			this.ranking = ranking;
			this.isUserTeam = isUserTeam;
		}

		public UnitEnum.PlayerRecord recType { get; private set; }
		public IRecord record { get; private set; }
		public int ranking { get; private set; }
		public bool isUserTeam { get; private set; }

		public int teamTID { get { return record.teamTID; } }
		public int cardUID { get { return record.uniqueID; } }
	}

	/// <summary>
	/// The leaders of one record, best first, ordered by the record's comparison. isRequire marks
	/// the rate records, which count only qualified players.
	/// </summary>
	public class TopRankers<T> where T : IRecord
	{
		public TopRankers(UnitEnum.PlayerRecord recType, bool isRequire, Comparison<T> comparison)
		{
			this.recType = recType;
			this.isRequire = isRequire;
			this.comparison = comparison;
			rankers = new List<TopRankerInfo>();
		}

		public UnitEnum.PlayerRecord recType { get; private set; }
		public bool isRequire { get; private set; }
		public Comparison<T> comparison { get; private set; }
		public List<TopRankerInfo> rankers { get; private set; }

		public void Clear() { rankers.Clear(); }

		public void Add(T record, int ranking, int userTeamID)
		{
			rankers.Add(new TopRankerInfo(recType, record, ranking, 0 < userTeamID && record.teamTID == userTeamID));
		}

		/// <summary>
		/// Orders by rank, and within a shared rank puts the user's players first.
		/// </summary>
		public void Sort()
		{
			var ordered = new List<TopRankerInfo>(rankers);
			ordered.Sort((l, r) => (l.ranking != r.ranking) ? l.ranking.CompareTo(r.ranking)
				: (l.isUserTeam == r.isUserTeam) ? rankers.IndexOf(l).CompareTo(rankers.IndexOf(r)) : (l.isUserTeam ? -1 : 1));
			rankers = ordered;
		}

		public TopRankerInfo GetFirstRanker() { return At(0); }

		public TopRankerInfo At(int index)
		{
			return (0 <= index && index < rankers.Count) ? rankers[index] : null;
		}
	}
}
