/*
 * Keeps a leaderboard for each of eight batting and seven pitching record types, cut off at a
 * configured rank, and answers queries about who is on those boards. Init builds one TopRankers
 * holder per type. RefreshTopRankers empties the holders, asks a PlayerRecRanking for each type's
 * sorted list, and feeds it through ApplyTopRankers, which assigns tie-aware ranks. The query
 * methods only read the filled holders, so Init must run first. Clear nulls the holder lists, so
 * any later refresh or query throws NullReferenceException until Init runs again.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;

namespace LeagueSeason
{
	public class RecordTopRankers
	{
		public RecordTopRankers( ) {}

		/// <summary>
		/// Cut-off rank set in Init. ApplyTopRankers stops adding entries once a rank would exceed
		/// it, but all entries tied at the cut-off are kept.
		/// </summary>
		int topRanking { get; set; }

		List<TopRankers<BatterRecord>> topBattersList { get; set; }
		List<TopRankers<PitcherRecord>> topPitchersList { get; set; }

		/// <summary>
		/// Set true only at the end of RefreshTopRankers; Init, Clear and ClearTopRankers all set
		/// it false.
		/// </summary>
		public bool isValid { get; private set; }

		//////////////////////////////////////////////////////////////////////////

		public void Init(int ranking)
		{
			this.isValid = false;

			this.topRanking = ranking;

			// Each holder pairs a record type with a flag and a comparison. The flag is passed
			// unchanged as the second argument to the ranking query in RefreshTopRankers, and the
			// comparison decides ties in ApplyTopRankers. Each capacity matches the number of
			// entries added below it.
			this.topBattersList = new List<TopRankers<BatterRecord>>(8);
			this.topBattersList.Add(new TopRankers<BatterRecord>(UnitEnum.PlayerRecord.TIL_AVG, true, BatterRecord.CompareByAVG));
			this.topBattersList.Add(new TopRankers<BatterRecord>(UnitEnum.PlayerRecord.TIL_HIT, false, BatterRecord.CompareByHIT));
			this.topBattersList.Add(new TopRankers<BatterRecord>(UnitEnum.PlayerRecord.TIL_HOMERUN, false, BatterRecord.CompareByHomerun));
			this.topBattersList.Add(new TopRankers<BatterRecord>(UnitEnum.PlayerRecord.TIL_STEAL_SUCCESS, false, BatterRecord.CompareByStealSuccess));
			this.topBattersList.Add(new TopRankers<BatterRecord>(UnitEnum.PlayerRecord.TIL_RBI, false, BatterRecord.CompareByRBI));
			this.topBattersList.Add(new TopRankers<BatterRecord>(UnitEnum.PlayerRecord.TIL_RUNS, false, BatterRecord.CompareByRuns));
			this.topBattersList.Add(new TopRankers<BatterRecord>(UnitEnum.PlayerRecord.TIL_OBP, true, BatterRecord.CompareByOBP));
			this.topBattersList.Add(new TopRankers<BatterRecord>(UnitEnum.PlayerRecord.TIL_SLG, true, BatterRecord.CompareBySLG));

			this.topPitchersList = new List<TopRankers<PitcherRecord>>(7);
			this.topPitchersList.Add(new TopRankers<PitcherRecord>(UnitEnum.PlayerRecord.PIT_WIN, false, PitcherRecord.CompareByWin));
			this.topPitchersList.Add(new TopRankers<PitcherRecord>(UnitEnum.PlayerRecord.PIT_HOLD, false, PitcherRecord.CompareByHold));
			this.topPitchersList.Add(new TopRankers<PitcherRecord>(UnitEnum.PlayerRecord.PIT_SAVE, false, PitcherRecord.CompareBySave));
			this.topPitchersList.Add(new TopRankers<PitcherRecord>(UnitEnum.PlayerRecord.PIT_WHIP, true, PitcherRecord.CompareByWHIP));
			this.topPitchersList.Add(new TopRankers<PitcherRecord>(UnitEnum.PlayerRecord.PIT_INNING, false, PitcherRecord.CompareByInning));
			this.topPitchersList.Add(new TopRankers<PitcherRecord>(UnitEnum.PlayerRecord.PIT_STRIKE_OUT, false, PitcherRecord.CompareByPStrikeOut));
			this.topPitchersList.Add(new TopRankers<PitcherRecord>(UnitEnum.PlayerRecord.PIT_ERA, true, PitcherRecord.CompareByERA));
		}

		public void Clear()
		{
			this.isValid = false;

			// Drops the holders themselves, not just their contents, so ClearTopRankers,
			// RefreshTopRankers and every query need Init again before use.
			this.topBattersList = null;
			this.topPitchersList = null;
		}

		public void ClearTopRankers()
		{
			// Empties each holder but keeps the holders and their type, flag and comparison,
			// unlike Clear.
			this.isValid = false;

			for (int i = 0; i < this.topBattersList.Count; ++i)
			{
				this.topBattersList[i].Clear();
			}
			for (int i = 0; i < this.topPitchersList.Count; ++i)
			{
				this.topPitchersList[i].Clear();
			}
		}

		public bool RefreshTopRankers(PlayerRecRanking recRanking, int userTeamID)
		{
			// Rebuilds every leaderboard from recRanking. The third argument to both ranking
			// queries is always false here, and a null recRanking throws on the first query.
			this.ClearTopRankers();

			foreach (TopRankers<BatterRecord> rankers in this.topBattersList)
			{
				this.ApplyTopRankers(rankers, recRanking.GetBatterRecordRanking(rankers.recType, rankers.isRequire, false), userTeamID);
			}
			foreach (TopRankers<PitcherRecord> rankers in this.topPitchersList)
			{
				this.ApplyTopRankers(rankers, recRanking.GetPitcherRecordRanking(rankers.recType, rankers.isRequire, false), userTeamID);
			}

			Debug.Log("[LEAGUE] >>>>>>>>>>>>>>>>>>> RefreshTopRankers <<<<<<<<<<<<<<<<<<<");

			// Reached only if no query or apply step threw, so the method always returns true.
			this.isValid = true;

			return true;
		}

		private void ApplyTopRankers<T>(TopRankers<T> topRankers, List<T> sorted, int userTeamID) where T : IRecord
		{
			// Copies a sorted list into the holder using competition ranking: tied entries share
			// the position of the first of them, and the next distinct value takes its own
			// position. Example with cut-off 3 and values 10, 9, 9, 9, 8: ranks 1, 2, 2, 2 are
			// added, then 8 gets rank 5, which exceeds 3, so the loop stops with four entries. A
			// null or empty list adds nothing.
			if (sorted != null && 0 < sorted.Count)
			{
				int ranking = 1;
				int rankingFull = 1;
				T information = sorted[0];
				topRankers.Add(information, rankingFull, userTeamID);
				for (int i = 1; i < sorted.Count; ++i)
				{
					// ranking is the 1-based position of sorted[i]. rankingFull advances to it
					// only when the comparison reports a difference.
					++ranking;
					// information holds the previously added entry, so each element is compared
					// with its immediate predecessor.
					if (0 != topRankers.comparison(information, sorted[i]))
					{
						rankingFull = ranking;
					}
					if (this.topRanking < rankingFull)
					{
						break;
					}
					information = sorted[i];
					topRankers.Add(information, rankingFull, userTeamID);
				}

				// Sort is called on the holder only when a positive user team ID is given; with
				// zero or a negative ID it is skipped.
				if (0 < userTeamID)
				{
					topRankers.Sort();
				}
			}
		}

		//////////////////////////////////////////////////////////////////////////
		// Request Infomation.

		// 순위표에 랭크중인 타자의 순위정보를 획득합니다.
		private TopRankers<BatterRecord> GetTopRankBatters(UnitEnum.PlayerRecord recType)
		{
			// Linear search by record type. It returns null if the type was not registered in
			// Init, for example when a pitching type is passed here.
			for (int i = 0; i < this.topBattersList.Count; ++i)
			{
				if (this.topBattersList[i].recType == recType)
				{
					return this.topBattersList[i];
				}
			}
			return null;
		}

		// 순위표에 랭크중인 투수의 순위정보를 획득합니다.
		private TopRankers<PitcherRecord> GetTopRankPitchers(UnitEnum.PlayerRecord recType)
		{
			for (int i = 0; i < this.topPitchersList.Count; ++i)
			{
				if (this.topPitchersList[i].recType == recType)
				{
					return this.topPitchersList[i];
				}
			}
			return null;
		}

		//////////////////////////////////////////////////////////////////////////

		// 타자의 순위표 정보를 획득합니다.
		public List<TopRankerInfo> GetTopRankInfoOfBatter(int uID)
		{
			List<TopRankerInfo> list = new List<TopRankerInfo>();
			// Scans every batting category, so a player appears once for each category they rank
			// in. The result is empty, not null, when they rank nowhere.
			for (int i = 0; i < this.topBattersList.Count; ++i)
			{
				TopRankers<BatterRecord> topRankers = this.topBattersList[i];
				for (int k = 0; k < topRankers.rankers.Count; ++k)
				{
					if (topRankers.rankers[k].cardUID == uID)
					{
						list.Add(topRankers.rankers[k]);
					}
				}
			}
			return list;
		}

		// 투수의 순위표 정보를 획득한다.
		public List<TopRankerInfo> GetTopRankInfoOfPitcher(int uID)
		{
			List<TopRankerInfo> list = new List<TopRankerInfo>();
			// Same scan over the pitching categories.
			for (int i = 0; i < this.topPitchersList.Count; ++i)
			{
				TopRankers<PitcherRecord> topRankers = this.topPitchersList[i];
				for (int k = 0; k < topRankers.rankers.Count; ++k)
				{
					if (topRankers.rankers[k].cardUID == uID)
					{
						list.Add(topRankers.rankers[k]);
					}
				}
			}
			return list;
		}

		// 팀의 타자 순위표 정보를 획득합니다.
		public List<TopRankerInfo> GetTopRankBattersOfTeam(int tID, int limitRanking = 1)
		{
			List<TopRankerInfo> list = new List<TopRankerInfo>();
			for (int i = 0; i < this.topBattersList.Count; ++i)
			{
				TopRankers<BatterRecord> topRankers = this.topBattersList[i];
				for (int k = 0; k < topRankers.rankers.Count; ++k)
				{
					TopRankerInfo ranker = topRankers.rankers[k];
					// With the default limitRanking of 1, only first places, including ties for
					// first, are returned; larger values widen the cut up to the holder's own
					// cut-off.
					if (ranker.teamTID == tID && ranker.ranking <= limitRanking)
					{
						list.Add(ranker);
					}
				}
			}
			return list;
		}

		// 팀의 투수 순위표 정보를 획득한다.
		public List<TopRankerInfo> GetTopRankPitchersOfTeam(int tID, int limitRanking = 1)
		{
			List<TopRankerInfo> list = new List<TopRankerInfo>();
			for (int i = 0; i < this.topPitchersList.Count; ++i)
			{
				TopRankers<PitcherRecord> topRankers = this.topPitchersList[i];
				for (int k = 0; k < topRankers.rankers.Count; ++k)
				{
					TopRankerInfo ranker = topRankers.rankers[k];
					if (ranker.teamTID == tID && ranker.ranking <= limitRanking)
					{
						list.Add(ranker);
					}
				}
			}
			return list;
		}

		// 해당 기록 타입의 타자 중 1등을 획득한다.
		public TopRankerInfo GetFirstRankBatter(UnitEnum.PlayerRecord recType)
		{
			TopRankers<BatterRecord> rankers = this.GetTopRankBatters(recType);
			// An unregistered record type logs an error, pauses the editor via Debug.Break and
			// returns null, so callers must handle null.
			if (null == rankers)
			{
				Debug.LogError("!!!--ERROR--!!!");
				Debug.Break();
				return null;
			}

			return rankers.GetFirstRanker();
		}

		// 해당 기록 타입의 투수 중 1등을 획득한다.
		public TopRankerInfo GetFirstRankPitcher(UnitEnum.PlayerRecord recType)
		{
			TopRankers<PitcherRecord> rankers = this.GetTopRankPitchers(recType);
			if (null == rankers)
			{
				Debug.LogErrorFormat("!!!--ERROR--!!!, {0}", recType);
				Debug.Break();
				return null;
			}

			return rankers.GetFirstRanker();
		}

		// 해당 기록 타입의 타자 순위표를 획득한다.
		public List<TopRankerInfo> GetTopRankBattersOfType(UnitEnum.PlayerRecord recType, int rankerCount)
		{
			TopRankers<BatterRecord> rankers = this.GetTopRankBatters(recType);
			if (null == rankers)
			{
				Debug.LogError("!!!--ERROR--!!!");
				Debug.Break();
				return null;
			}

			// rankerCount sets the list capacity, so a negative value throws
			// ArgumentOutOfRangeException. The loop copies entries by position and stops at the
			// first null that At returns, so fewer than rankerCount entries can come back.
			List<TopRankerInfo> list = new List<TopRankerInfo>(rankerCount);
			for (int i = 0; i < rankerCount; ++i)
			{
				TopRankerInfo info = rankers.At(i);
				if (null == info) { break; }

				list.Add(info);
			}

			return list;
		}

		// 해당 기록 타입의 투수 순위표를 획득한다.
		public List<TopRankerInfo> GetTopRankPitchersOfType(UnitEnum.PlayerRecord recType, int rankerCount)
		{
			TopRankers<PitcherRecord> rankers = this.GetTopRankPitchers(recType);
			if (null == rankers)
			{
				Debug.LogError("!!!--ERROR--!!!");
				Debug.Break();
				return null;
			}

			// Mirrors the batter version for pitching types, with the same null return for an
			// unregistered type.
			List<TopRankerInfo> list = new List<TopRankerInfo>(rankerCount);
			for (int i = 0; i < rankerCount; ++i)
			{
				TopRankerInfo info = rankers.At(i);
				if (null == info) { break; }

				list.Add(info);
			}

			return list;
		}
	}
}
