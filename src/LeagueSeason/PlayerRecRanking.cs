/*
 * Builds per-league player stat rankings from the team records held by a TeamManager.
 * PlayerRecRanking gathers every batter and pitcher record of one league into two lists sorted by
 * team, then filters and re-sorts copies of them on request for one stat type, optionally dropping
 * players below a games-based playing-time threshold. Its top-ranker cache, RecordTopRankers, is
 * rebuilt from this instance after both lists are refreshed, and its validity decides whether
 * later refresh calls do anything. PlayerRecRankingEx keeps one PlayerRecRanking per distinct
 * league found among the teams and passes clear and refresh calls to each of them. Init must run
 * before any refresh, because only Init supplies the TeamManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LeagueSeason
{
    /// <summary>
    /// Ranking source for one league. The lists hold records pulled from the teams in the
    /// TeamManager, and every query result is a fresh list built from them.
    /// </summary>
    public class PlayerRecRanking
    {
        /// <summary>
        /// Set only by Init and reset to null by Clear; both refresh paths and the playing-time
        /// filter dereference it.
        /// </summary>
        private TeamManager              teamMgr;
        private List<BatterRecord>       batterRecords;
        private List<PitcherRecord>      pitcherRecords;
        private RecordTopRankers         topRankers;

        /// <summary>
        /// The manager stays null and the lists stay empty until Init is called; 256 is only the
        /// starting capacity, and the lists grow beyond it.
        /// </summary>
        public PlayerRecRanking(int league)
        {
            this.league = league;
            this.teamMgr = null;
            this.batterRecords = new List<BatterRecord>(256);
            this.pitcherRecords = new List<PitcherRecord>(256);
            this.topRankers = new RecordTopRankers();
        }

        public int league { get; private set; }
        public RecordTopRankers recTopRankers { get { return topRankers; } }
        /// <summary>
        /// Taken directly from the top-ranker cache, so this instance counts as valid exactly when
        /// that cache does.
        /// </summary>
        public bool isValid { get { return topRankers.isValid; } }

        /// <summary>
        /// Drops any previously gathered records without re-reading them. They are filled only by
        /// the next refresh, and that refresh is skipped only when the freshly initialised cache
        /// already reports itself valid.
        /// </summary>
        public void Init(TeamManager tMgr, int topRanking)
        {
            this.teamMgr = tMgr;
            this.batterRecords.Clear();
            this.pitcherRecords.Clear();
            recTopRankers.Init(topRanking);
        }

        /// <summary>
        /// Full reset including the TeamManager, so a refresh after this throws until Init is
        /// called again.
        /// </summary>
        public void Clear()
        {
            this.teamMgr = null;
            this.batterRecords.Clear();
            this.pitcherRecords.Clear();
            recTopRankers.Clear();
        }

        /// <summary>
        /// Unlike Clear, keeps the TeamManager, so a later refresh can rebuild everything.
        /// </summary>
        public void ClearPlayerRecRanking()
        {
            this.batterRecords.Clear();
            this.pitcherRecords.Clear();
            recTopRankers.ClearTopRankers();
        }

        /// <summary>
        /// Refreshing is skipped while the top-ranker cache is valid unless isForce is set. Both
        /// record lists are rebuilt before the cache refresh, which receives this instance, so
        /// anything it reads back from here sees current data.
        /// </summary>
        public void RefreshPlayerRecRanking(int userTeamID, bool isForce = false)
        {
            if (this.isValid && !isForce)
            {
                return;
            }
            RefreshBatterRecords();
            RefreshPitcherRecords();
            recTopRankers.RefreshTopRankers(this, userTeamID);
        }

        /// <summary>
        /// Gathers the records themselves, so later changes to a record's fields show up in
        /// queries, while players added to a team appear only after the next refresh.
        /// </summary>
        private void RefreshBatterRecords()
        {
            this.batterRecords.Clear();
            // teamMgr is only set by Init. After Clear it is null, so a refresh before the next
            // Init throws NullReferenceException. Every team of this league in teamMgr is gathered here.
            foreach (Team team in teamMgr.teams)
            {
                if (team.league != this.league)
                {
                    continue;
                }
                foreach (BatterRecord batRecord in team.recordInfo.batterRecords)
                {
                    this.batterRecords.Add(batRecord);
                }
            }
            // Sorting with CompareByTeam is meant to keep each team's records together, which lets
            // the playing-time filter in the query reuse one team lookup for a whole run of
            // records.
            this.batterRecords.Sort(BatterRecord.CompareByTeam);
        }

        /// <summary>
        /// Returns false only when the filtered list is empty; records is never null. The shared
        /// lists are not reordered, because the sort runs on the new copy.
        /// </summary>
        public bool GetBatterRecordRanking(UnitEnum.PlayerRecord type, bool isRequireBats, bool isSkipValidCheck, out List<BatterRecord> records)
        {
            records = new List<BatterRecord>();
            if (isRequireBats)
            {
                Team prevTeam = null;
                // Threshold used until a team lookup succeeds. It is replaced with the team's
                // games played times Utility.regulationsBats.
                float regulationsBats = 3.1f;
                foreach (BatterRecord batRecord in batterRecords)
                {
                    // FindTeam is called again only when teamTID differs from the previous
                    // record's. If the lookup returns null, the threshold keeps its current value
                    // and the next record triggers another lookup.
                    if (prevTeam == null || prevTeam.teamTID != batRecord.teamTID)
                    {
                        prevTeam = teamMgr.FindTeam(batRecord.teamTID);
                        if (prevTeam != null)
                        {
                            // Worked case: a team with 10 games and a multiplier of 3 gives 30, so
                            // a batter needs more than 30 Bat to stay, because the comparison is
                            // strict and exactly 30 is dropped.
                            regulationsBats = ((float)prevTeam.rankInfo.gameCount) * Utility.regulationsBats;
                        }
                    }
                    if (regulationsBats < batRecord.GetRecord(BatterRecord.Type.Bat))
                    {
                        // isSkipValidCheck keeps every record that passed the threshold, including
                        // players whose value for this stat is zero.
                        if (isSkipValidCheck || IsValidBatterRecord(type, batRecord))
                        {
                            records.Add(batRecord);
                        }
                    }
                }
            }
            else
            {
                foreach (BatterRecord batRecord in batterRecords)
                {
                    if (isSkipValidCheck || IsValidBatterRecord(type, batRecord))
                    {
                        records.Add(batRecord);
                    }
                }
            }
            // sort
            switch (type)
            {
                case UnitEnum.PlayerRecord.B_Game: records.Sort(BatterRecord.CompareByGame); break;
                case UnitEnum.PlayerRecord.B_Bat: records.Sort(BatterRecord.CompareByBat); break;
                case UnitEnum.PlayerRecord.B_SacrificeHit: records.Sort(BatterRecord.CompareBySacrificeHit); break;
                case UnitEnum.PlayerRecord.B_Hit1: records.Sort(BatterRecord.CompareByHit1); break;
                case UnitEnum.PlayerRecord.B_Hit2: records.Sort(BatterRecord.CompareByHit2); break;
                case UnitEnum.PlayerRecord.B_Hit3: records.Sort(BatterRecord.CompareByHit3); break;
                case UnitEnum.PlayerRecord.B_Homerun: records.Sort(BatterRecord.CompareByHomerun); break;
                case UnitEnum.PlayerRecord.B_RBI: records.Sort(BatterRecord.CompareByRBI); break;
                case UnitEnum.PlayerRecord.B_Runs: records.Sort(BatterRecord.CompareByRuns); break;
                case UnitEnum.PlayerRecord.B_StrikeOut: records.Sort(BatterRecord.CompareByStrikeOut); break;
                case UnitEnum.PlayerRecord.B_Balls: records.Sort(BatterRecord.CompareByBalls); break;
                case UnitEnum.PlayerRecord.B_BallD: records.Sort(BatterRecord.CompareByBallD); break;
                case UnitEnum.PlayerRecord.B_StealTry: records.Sort(BatterRecord.CompareByStealTry); break;
                case UnitEnum.PlayerRecord.B_SB: records.Sort(BatterRecord.CompareByStealSuccess); break;
                case UnitEnum.PlayerRecord.B_AB: records.Sort(BatterRecord.CompareByAB); break;
                case UnitEnum.PlayerRecord.B_HIT: records.Sort(BatterRecord.CompareByHIT); break;
                case UnitEnum.PlayerRecord.B_AVG: records.Sort(BatterRecord.CompareByAVG); break;
                case UnitEnum.PlayerRecord.B_OBP: records.Sort(BatterRecord.CompareByOBP); break;
                case UnitEnum.PlayerRecord.B_SLG: records.Sort(BatterRecord.CompareBySLG); break;
                case UnitEnum.PlayerRecord.B_OPS: records.Sort(BatterRecord.CompareByOPS); break;
            }
            return (0 < records.Count);
        }

        /// <summary>
        /// Convenience form that logs a warning when the ranking is empty and still returns the
        /// empty, non-null list.
        /// </summary>
        public List<BatterRecord> GetBatterRecordRanking(UnitEnum.PlayerRecord type, bool isRequireBats, bool isSkipValidCheck)
        {
            List<BatterRecord> records;
            if (!GetBatterRecordRanking(type, isRequireBats, isSkipValidCheck, out records))
            {
                Debug.LogWarningFormat("[LEAGUE] {0} rank is failed!", type);
            }
            return records;
        }

        /// <summary>
        /// Mirrors RefreshBatterRecords for pitchers, with the same need for a prior Init.
        /// </summary>
        private void RefreshPitcherRecords()
        {
            this.pitcherRecords.Clear();
            foreach (Team team in teamMgr.teams)
            {
                if (team.league != this.league)
                {
                    continue;
                }
                foreach (PitcherRecord pitRecord in team.recordInfo.pitcherRecords)
                {
                    this.pitcherRecords.Add(pitRecord);
                }
            }
            this.pitcherRecords.Sort(PitcherRecord.CompareByTeam);
        }


        /// <summary>
        /// Same flow as the batter version, but playing time is measured in Outs against games
        /// played times Utility.regulationsOuts, with its own fallback threshold used until a team
        /// lookup succeeds.
        /// </summary>
        public bool GetPitcherRecordRanking(UnitEnum.PlayerRecord type, bool isRequireInning, bool isSkipValidCheck, out List<PitcherRecord> records)
        {
            records = new List<PitcherRecord>();
            if (isRequireInning)
            {
                Team prevTeam = null;
                float regulationsBats = 3f;
                foreach (PitcherRecord pitRecord in pitcherRecords)
                {
                    if (prevTeam == null || prevTeam.teamTID != pitRecord.teamTID)
                    {
                        prevTeam = teamMgr.FindTeam(pitRecord.teamTID);
                        if (prevTeam != null)
                        {
                            regulationsBats = ((float)prevTeam.rankInfo.gameCount) * Utility.regulationsOuts;
                        }
                    }
                    // Strict comparison again: with a threshold of 30, a pitcher with exactly 30
                    // Outs is left out.
                    if (regulationsBats < pitRecord.GetRecord(PitcherRecord.Type.Outs))
                    {
                        if (isSkipValidCheck || IsValidPitcherRecord(type, pitRecord))
                        {
                            records.Add(pitRecord);
                        }
                    }
                }
            }
            else
            {
                foreach (PitcherRecord pitRecord in pitcherRecords)
                {
                    if (isSkipValidCheck || IsValidPitcherRecord(type, pitRecord))
                    {
                        records.Add(pitRecord);
                    }
                }
            }
            // sort
            switch (type)
            {
                case UnitEnum.PlayerRecord.P_Game: records.Sort(PitcherRecord.CompareByGame); break;
                case UnitEnum.PlayerRecord.P_Outs: records.Sort(PitcherRecord.CompareByOuts); break;
                case UnitEnum.PlayerRecord.P_Win: records.Sort(PitcherRecord.CompareByWin); break;
                case UnitEnum.PlayerRecord.P_Lose: records.Sort(PitcherRecord.CompareByLose); break;
                case UnitEnum.PlayerRecord.P_Hold: records.Sort(PitcherRecord.CompareByHold); break;
                case UnitEnum.PlayerRecord.P_Save: records.Sort(PitcherRecord.CompareBySave); break;
                case UnitEnum.PlayerRecord.P_OpponentBat: records.Sort(PitcherRecord.CompareByOpponentBat); break;
                case UnitEnum.PlayerRecord.P_SacrificeHit: records.Sort(PitcherRecord.CompareBySacrificeHit); break;
                case UnitEnum.PlayerRecord.P_PHit: records.Sort(PitcherRecord.CompareByPHit); break;
                case UnitEnum.PlayerRecord.P_PHomerun: records.Sort(PitcherRecord.CompareByPHomerun); break;
                case UnitEnum.PlayerRecord.P_PRuns: records.Sort(PitcherRecord.CompareByPRuns); break;
                case UnitEnum.PlayerRecord.P_PStrikeOut: records.Sort(PitcherRecord.CompareByPStrikeOut); break;
                case UnitEnum.PlayerRecord.P_Balls: records.Sort(PitcherRecord.CompareByBalls); break;
                case UnitEnum.PlayerRecord.P_BallD: records.Sort(PitcherRecord.CompareByBallD); break;
                case UnitEnum.PlayerRecord.P_QS: records.Sort(PitcherRecord.CompareByQS); break;
                case UnitEnum.PlayerRecord.P_CG: records.Sort(PitcherRecord.CompareByCG); break;
                case UnitEnum.PlayerRecord.P_SHO: records.Sort(PitcherRecord.CompareBySHO); break;
                case UnitEnum.PlayerRecord.P_Inning: records.Sort(PitcherRecord.CompareByInning); break;
                case UnitEnum.PlayerRecord.P_BSD: records.Sort(PitcherRecord.CompareByBSD); break;
                case UnitEnum.PlayerRecord.P_ERA: records.Sort(PitcherRecord.CompareByERA); break;
                case UnitEnum.PlayerRecord.P_OBA: records.Sort(PitcherRecord.CompareByOBA); break;
                case UnitEnum.PlayerRecord.P_WHIP: records.Sort(PitcherRecord.CompareByWHIP); break;
            }
            return (0 < records.Count);
        }

        /// <summary>
        /// Logs when nothing qualifies and returns the empty, non-null list.
        /// </summary>
        public List<PitcherRecord> GetPitcherRecordRanking(UnitEnum.PlayerRecord type, bool isRequireInning, bool isSkipValidCheck)
        {
            List<PitcherRecord> records;
            if (!GetPitcherRecordRanking(type, isRequireInning, isSkipValidCheck, out records))
            {
                Debug.LogWarningFormat("[LEAGUE] {0} rank is failed!", type);
            }
            return records;
        }

        /// <summary>
        /// A record qualifies only if its Game count is above zero, and then only if the counter
        /// checked for the requested type is positive. Several types check Bat rather than their
        /// own counter, and any type without a case returns false.
        /// </summary>
        private bool IsValidBatterRecord(UnitEnum.PlayerRecord type, BatterRecord record)
        {
            // A player with zero games is rejected for every stat type.
            if (0 < record.GetRecord(BatterRecord.Type.Game))
            {
                switch (type)
                {
                    case UnitEnum.PlayerRecord.B_Game: return true;
                    case UnitEnum.PlayerRecord.B_Bat: return (0 < record.GetRecord(BatterRecord.Type.Bat));
                    case UnitEnum.PlayerRecord.B_SacrificeHit: return (0 < record.GetRecord(BatterRecord.Type.SacrificeHit));
                    case UnitEnum.PlayerRecord.B_Hit1: return (0 < record.GetRecord(BatterRecord.Type.Hit1));
                    case UnitEnum.PlayerRecord.B_Hit2: return (0 < record.GetRecord(BatterRecord.Type.Hit2));
                    case UnitEnum.PlayerRecord.B_Hit3: return (0 < record.GetRecord(BatterRecord.Type.Hit3));
                    case UnitEnum.PlayerRecord.B_Homerun: return (0 < record.GetRecord(BatterRecord.Type.Homerun));
                    case UnitEnum.PlayerRecord.B_RBI: return (0 < record.GetRecord(BatterRecord.Type.Bat));
                    case UnitEnum.PlayerRecord.B_Runs: return (0 < record.GetRecord(BatterRecord.Type.Runs));
                    case UnitEnum.PlayerRecord.B_StrikeOut: return (0 < record.GetRecord(BatterRecord.Type.StrikeOut));
                    case UnitEnum.PlayerRecord.B_Balls: return (0 < record.GetRecord(BatterRecord.Type.Balls));
                    case UnitEnum.PlayerRecord.B_BallD: return (0 < record.GetRecord(BatterRecord.Type.BallD));
                    case UnitEnum.PlayerRecord.B_StealTry: return (0 < record.GetRecord(BatterRecord.Type.StealTry));
                    case UnitEnum.PlayerRecord.B_SB: return (0 < record.GetRecord(BatterRecord.Type.StealSuccess));
                    case UnitEnum.PlayerRecord.B_AB: return (0 < record.AB);
                    case UnitEnum.PlayerRecord.B_HIT: return (0 < record.HIT);
                    case UnitEnum.PlayerRecord.B_AVG: return (0 < record.GetRecord(BatterRecord.Type.Bat));
                    case UnitEnum.PlayerRecord.B_OBP: return (0 < record.GetRecord(BatterRecord.Type.Bat));
                    case UnitEnum.PlayerRecord.B_SLG: return (0 < record.GetRecord(BatterRecord.Type.Bat));
                    case UnitEnum.PlayerRecord.B_OPS: return (0 < record.GetRecord(BatterRecord.Type.Bat));
                }
            }
            return false;
        }

        /// <summary>
        /// Requires a positive Game count. Most stat types then check Outs instead of their own
        /// counter, so any pitcher who recorded an out qualifies for them, and a type with no case
        /// returns false.
        /// </summary>
        private bool IsValidPitcherRecord(UnitEnum.PlayerRecord type, PitcherRecord record)
        {
            if (0 < record.GetRecord(PitcherRecord.Type.Game))
            {
                switch (type)
                {
                    case UnitEnum.PlayerRecord.P_Game: return true;
                    case UnitEnum.PlayerRecord.P_Outs: return (0 < record.GetRecord(PitcherRecord.Type.Outs));
                    case UnitEnum.PlayerRecord.P_Win: return (0 < record.GetRecord(PitcherRecord.Type.Win));
                    case UnitEnum.PlayerRecord.P_Lose: return (0 < record.GetRecord(PitcherRecord.Type.Lose));
                    case UnitEnum.PlayerRecord.P_Hold: return (0 < record.GetRecord(PitcherRecord.Type.Hold));
                    case UnitEnum.PlayerRecord.P_Save: return (0 < record.GetRecord(PitcherRecord.Type.Save));
                    case UnitEnum.PlayerRecord.P_OpponentBat: return (0 < record.GetRecord(PitcherRecord.Type.OpponentBat));
                    case UnitEnum.PlayerRecord.P_SacrificeHit: return (0 < record.GetRecord(PitcherRecord.Type.Outs));
                    case UnitEnum.PlayerRecord.P_PHit: return (0 < record.GetRecord(PitcherRecord.Type.Outs));
                    case UnitEnum.PlayerRecord.P_PHomerun: return (0 < record.GetRecord(PitcherRecord.Type.Outs));
                    case UnitEnum.PlayerRecord.P_PRuns: return (0 < record.GetRecord(PitcherRecord.Type.Outs));
                    case UnitEnum.PlayerRecord.P_PStrikeOut: return (0 < record.GetRecord(PitcherRecord.Type.Outs));
                    case UnitEnum.PlayerRecord.P_Balls: return (0 < record.GetRecord(PitcherRecord.Type.Outs));
                    case UnitEnum.PlayerRecord.P_BallD: return (0 < record.GetRecord(PitcherRecord.Type.Outs));
                    case UnitEnum.PlayerRecord.P_QS: return (0 < record.GetRecord(PitcherRecord.Type.QS));
                    case UnitEnum.PlayerRecord.P_CG: return (0 < record.GetRecord(PitcherRecord.Type.CG));
                    case UnitEnum.PlayerRecord.P_SHO: return (0 < record.GetRecord(PitcherRecord.Type.SHO));
                    case UnitEnum.PlayerRecord.P_Inning: return (0 < record.GetRecord(PitcherRecord.Type.Outs));
                    case UnitEnum.PlayerRecord.P_BSD: return (0 < record.GetRecord(PitcherRecord.Type.Outs));
                    case UnitEnum.PlayerRecord.P_ERA: return (0 < record.GetRecord(PitcherRecord.Type.Outs));
                    case UnitEnum.PlayerRecord.P_OBA: return (0 < record.GetRecord(PitcherRecord.Type.Outs));
                    case UnitEnum.PlayerRecord.P_WHIP: return (0 < record.GetRecord(PitcherRecord.Type.Outs));
                }
            }
            return false;
        }

        // 개인 기록 TOP_RECORD 리턴
        public TopRankerInfo GetTopPlayer(UnitEnum.PlayerRecord recType, bool isBatter)
        {
            if (isBatter)
            {
                return recTopRankers.GetFirstRankBatter(recType);
            }
            else
            {
                return recTopRankers.GetFirstRankPitcher(recType);
            }
        }

        /// <summary>
        /// rankerCount is passed through unchanged; how it relates to the count given to Init is
        /// decided by RecordTopRankers.
        /// </summary>
        public List<TopRankerInfo> GetTopPlayers(UnitEnum.PlayerRecord recType, bool isBatter, int rankerCount)
        {
            if (isBatter)
            {
                return recTopRankers.GetTopRankBattersOfType(recType, rankerCount);
            }
            else
            {
                return recTopRankers.GetTopRankPitchersOfType(recType, rankerCount);
            }
        }
    }

    /// <summary>
    /// Groups league rankings in a list searched by league number, so every lookup is linear in the
    /// number of leagues.
    /// </summary>
    public class PlayerRecRankingEx
    {
        private List<PlayerRecRanking> recRankings;

        public PlayerRecRankingEx(int capacity = 0)
        {
            // Capacity is clamped to at least 1, so 0 or a negative value still creates a usable
            // list.
            recRankings = new List<PlayerRecRanking>(Mathf.Max(1, capacity));
        }

        /// <summary>
        /// Creates one ranking for each league number not yet present and initialises only those
        /// new ones. Rankings already in the list keep their earlier manager and topRanking, so a
        /// second call does not re-initialise them.
        /// </summary>
        public void Init(TeamManager tMgr, int topRanking)
        {
            foreach (Team team in tMgr.teams)
            {
                PlayerRecRanking recRanking = GetRecRanking(team.league);
                if (recRanking == null)
                {
                    recRanking = new PlayerRecRanking(team.league);
                    recRanking.Init(tMgr, topRanking);
                    recRankings.Add(recRanking);
                }
            }
        }

        /// <summary>
        /// Each ranking drops its manager before the list is emptied, so any reference obtained
        /// earlier can no longer refresh until it is re-initialised.
        /// </summary>
        public void Clear()
        {
            for (int i = 0; i < recRankings.Count; i++)
            {
                recRankings[i].Clear();
            }
            recRankings.Clear();
        }

        /// <summary>
        /// Keeps each ranking's manager and the rankings themselves, so a following refresh can
        /// rebuild them.
        /// </summary>
        public void ClearPlayerRecRanking()
        {
            for (int i = 0; i < recRankings.Count; i++)
            {
                recRankings[i].ClearPlayerRecRanking();
            }
        }

        /// <summary>
        /// The same userTeamID and isForce go to every league, and each ranking independently skips
        /// the work while its own cache is valid.
        /// </summary>
        public void RefreshPlayerRecRanking(int userTeamID, bool isForce = false)
        {
            for (int i = 0; i < recRankings.Count; i++)
            {
                recRankings[i].RefreshPlayerRecRanking(userTeamID, isForce);
            }
        }

        /// <summary>
        /// Returns the first match, which is unique because Init adds a league only when this
        /// lookup returns null; gives null for an unknown league.
        /// </summary>
        public PlayerRecRanking GetRecRanking(int league)
        {
            for (int i = 0; i < recRankings.Count; i++)
            {
                if (recRankings[i].league == league)
                {
                    return recRankings[i];
                }
            }
            return null;
        }

        public int leagueCount { get { return recRankings.Count; } }
        /// <summary>
        /// Returns null instead of throwing for any index outside 0 to leagueCount minus 1.
        /// </summary>
        public PlayerRecRanking this[int index] { get { return (0 > index || index >= recRankings.Count) ? null : recRankings[index]; } }
    }
}
