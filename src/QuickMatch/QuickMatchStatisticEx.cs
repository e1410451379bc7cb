/*
 * Keeps a list of per-team QuickMatchStatistic entries and answers lookups and rankings over it.
 * Entries are reached by their own index field (Get), by list position (GetAt, the indexer,
 * RemoveAt) or by teamTID (Find, Remove). Each ranking method scans the list once, skips entries
 * whose value is zero or less, and returns a teamTID plus the winning value. It returns 0 when
 * nothing qualifies, including on an empty list.
 */
using UnityEngine;
using System.Collections.Generic;


namespace QuickMatch
{
	public class QuickMatchStatisticEx
	{
		List<QuickMatchStatistic> statistics = null;
		public QuickMatchStatisticEx(int capacity = 0)
		{
			statistics = new List<QuickMatchStatistic>(capacity);
		}

		//------------------------------------------------
		public int Count			{ get { return (statistics == null) ? 0 : statistics.Count; } }
		public QuickMatchStatistic this[int index]		{ get { return GetAt(index); } }

		//------------------------------------------------
		public void Add(QuickMatchStatistic data)
		{
			statistics.Add(data);
		}

		//------------------------------------------------
		public QuickMatchStatistic Get(int index)
		{
			// This matches the entry's own index field, not its list position, and returns the
			// first match or null.
			foreach (var data in statistics)
			{
				if (data.index == index)
					return data;
			}

			return null;
		}
		/// <summary>
		/// Positions at or past the end give null instead of throwing.
		/// </summary>
		public QuickMatchStatistic GetAt(int index)
		{
			if (index >= statistics.Count)
				return null;

			return statistics[index];
		}
		public QuickMatchStatistic Find(int teamTID)
		{
			foreach (var data in statistics)
			{
				if (data.teamTID == teamTID)
					return data;
			}

			return null;
		}

		//------------------------------------------------
		public QuickMatchStatistic Remove(int teamTID)
		{
			// If several entries share the teamTID, the one returned is the last one removed.
			QuickMatchStatistic data = null;

			for (int i = 0; i < statistics.Count; i++)
			{
				if (statistics[i].teamTID == teamTID)
				{
					data = statistics[i];
					statistics.RemoveAt(i);
				}
			}

			return data;
		}
		public QuickMatchStatistic RemoveAt(int index)
		{
			// The entry is looked up and removed by list position.
			QuickMatchStatistic data = GetAt(index);

			statistics.RemoveAt(index);

			return data;
		}
		public void Clear()
		{
			statistics.Clear();
		}

		//------------------------------------------------
		public int GetMostTeam()
		{
			int mostCount = 0;
			return GetMostTeam(out mostCount);
		}
		/// <summary>
		/// The strict &lt; keeps the first team on a tie. For example, game counts 5, 7, 7 give the
		/// second team, and mostCount is 7.
		/// </summary>
		public int GetMostTeam(out int mostCount)
		{
			int mostTeamTID = 0;
			mostCount = 0;

			foreach (var data in statistics)
			{
				if (data.gameCount <= 0) continue;

				if (mostCount < data.gameCount)
				{
					mostCount = data.gameCount;
					mostTeamTID = data.teamTID;
				}
			}

			return mostTeamTID;
		}

		//------------------------------------------------
		public int GetBestWinRateTeam()
		{
			float winRate = 0f;
			return GetBestWinRateTeam(out winRate);
		}
		/// <summary>
		/// Teams with no wins have a winRate of 0 and are skipped. On a tie the earlier team is
		/// kept.
		/// </summary>
		public int GetBestWinRateTeam(out float winRate)
		{
			int bestTeamTID = 0;
			winRate = 0f;

			foreach (var data in statistics)
			{
				if (data.winRate <= 0f) continue;

				if (winRate < data.winRate)
				{
					winRate = data.winRate;
					bestTeamTID = data.teamTID;
				}
			}

			return bestTeamTID;
		}

		//------------------------------------------------
		public int GetBestRecordTeam(UnitEnum.PlayerRecord recType)
		{
			float recordValue = 0f;
			return GetBestRecordTeam(recType, out recordValue);
		}
		/// <summary>
		/// For P_ERA the lowest positive value wins. For every other record type the highest
		/// positive value wins. A zero or negative value never counts.
		/// </summary>
		public int GetBestRecordTeam(UnitEnum.PlayerRecord recType, out float rec)
		{
			int bestTeamTID = 0;
			rec = 0f;

			foreach (var data in statistics)
			{
				// IsBatterRecord decides whether the value is read from the team's batter record
				// or its pitcher record.
				float recordValue = (Manage.Record.Utility.IsBatterRecord(recType)) ? Manage.Record.Utility.GetRecordValue(recType, data.batterRec) : Manage.Record.Utility.GetRecordValue(recType, data.pitcherRec);
				
				// 타자 방어율 제외하고 매우 크면 처리
				if (recType == UnitEnum.PlayerRecord.P_ERA)
				{
					// 방어율 기준
					if (0f < recordValue)
					{
						// 처음 방어율 예외처리.
						if (rec <= 0f || recordValue < rec)
						{
							// For example, ERAs 0, 3.2 and 2.5 skip the 0, take 3.2 as the first
							// value, and then replace it with 2.5.
							rec = recordValue;
							bestTeamTID = data.teamTID;
						}
					}
				}
				else
				{
					if (0f < recordValue && rec < recordValue)
					{
						rec = recordValue;
						bestTeamTID = data.teamTID;
					}
				}
			}

			return bestTeamTID;
		}
	}
}
