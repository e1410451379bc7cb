/*
 * Keeps the season's award results as a list of PlayerAwardInfo entries, one per award type and
 * ranking slot, and fills that list from the ranking objects passed in. ApplyPlayerPosAwards takes
 * the per-position leaders and the pitcher, batter and overall leaders from a PlayerPosRanking.
 * ApplyPlayerRecAwards takes up to three rankers per statistic from a PlayerRecRanking, and
 * ApplyFinalSeriseMVP scores the given winner's recordInfoPS records for a single Series_MVP
 * entry. Every add goes through the same replace step, so running an Apply method again overwrites
 * the entries for those slots instead of stacking them. The Gather methods then read the list
 * back, filtered by ranking, team or award type range.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LeagueSeason
{
    public class PlayerAwardManager
    {
        // Properties
        //-----------------------------------------------------
        protected List<PlayerAwardInfo> lstPlayerAwards;
        /// <summary>
        /// Scoring source used here only by ApplyFinalSeriseMVP, which hands it to
        /// PlayerPosRanking.GetTeamMVP.
        /// </summary>
        private IPosPointCalculator calculator;

        // Constructor
        public PlayerAwardManager(IPosPointCalculator calculator)
        {
            this.lstPlayerAwards = new List<PlayerAwardInfo>(64);
            this.calculator = calculator;
        }

        // Property Member Function
        //--------------------------------------------
        public bool isValid { get { return 0 < lstPlayerAwards.Count; } }

        /// <summary>
        /// Attempts to clear
        /// </summary>
        public void Clear()
        {
            // Empties every award entry, exactly as ClearPlayerAwards does, so isValid turns false
            // after either call.
            this.lstPlayerAwards.Clear();
        }

        /// <summary>
        /// Linear search that returns the first entry in the given slot, or null; the add methods
        /// use it to find the entry they are about to replace.
        /// </summary>
        public PlayerAwardInfo GetPlayerAwardInfo(PlayerAwardType type, int ranking)
        {
            for (int i = 0; i < lstPlayerAwards.Count; ++i)
            {
                PlayerAwardInfo award = lstPlayerAwards[i];
                if (award.type == type && award.ranking == ranking)
                    return award;
            }

            return null;
        }

        public void ClearPlayerAwards()
        {
            this.lstPlayerAwards.Clear();
        }

        /// <summary>
        /// 각 포지션별 시즌 베스트 선수 계산
        /// </summary>
        /// <param name="rank"></param>
        /// <param name="userTeamID"></param>
        /// <returns></returns>
        public bool ApplyPlayerPosAwards(PlayerPosRanking rank, int userTeamID)
        {
            // Without the force flag this call does nothing when the ranking already holds
            // position lists, so an earlier ranking is reused as is. rank must already have a
            // TeamManager from Init, because the rebuild walks its teams.
            rank.RefreshPlayerPosRanking();
            // isValid is false only when no position lists exist at all; an empty list for a
            // position still counts as valid and shows up below as a null leader.
            if (rank.isValid == false)
            {
                Debug.LogError("[LEAGUE] player position awards is failed!");
                return false;
            }

            // The &= operator does not short-circuit, so every award below is still written after
            // one fails; the result is false if any position or group had no leader.
            bool ret = true;
            // 포지션별 1위 
            ret &= AddPlayerPosAward(PlayerAwardType.Golden_P, rank.GetTopPlayer(PlayerPosition.P, userTeamID));
            ret &= AddPlayerPosAward(PlayerAwardType.Golden_C, rank.GetTopPlayer(PlayerPosition.C, userTeamID));
            // First, second and third base map to the FB, SB and TB position lists.
            ret &= AddPlayerPosAward(PlayerAwardType.Golden_1B, rank.GetTopPlayer(PlayerPosition.FB, userTeamID));
            ret &= AddPlayerPosAward(PlayerAwardType.Golden_2B, rank.GetTopPlayer(PlayerPosition.SB, userTeamID));
            ret &= AddPlayerPosAward(PlayerAwardType.Golden_3B, rank.GetTopPlayer(PlayerPosition.TB, userTeamID));
            ret &= AddPlayerPosAward(PlayerAwardType.Golden_SS, rank.GetTopPlayer(PlayerPosition.SS, userTeamID));
            ret &= AddPlayerPosAward(PlayerAwardType.Golden_LF, rank.GetTopPlayer(PlayerPosition.LF, userTeamID));
            ret &= AddPlayerPosAward(PlayerAwardType.Golden_CF, rank.GetTopPlayer(PlayerPosition.CF, userTeamID));
            ret &= AddPlayerPosAward(PlayerAwardType.Golden_RF, rank.GetTopPlayer(PlayerPosition.RF, userTeamID));
            ret &= AddPlayerPosAward(PlayerAwardType.Golden_DH, rank.GetTopPlayer(PlayerPosition.DH, userTeamID));


            // 리그 퍼포먼스 어워드 후보
            ret &= AddPlayerPosAward(PlayerAwardType.Best_Pitcher, rank.GetTopPlayer(userTeamID, 1));
            // Group key 1 limits the search to the P list and 2 to the non-pitcher lists;
            // Season_MVP uses the default group 0 and compares leaders from every list.
            ret &= AddPlayerPosAward(PlayerAwardType.Best_Batter, rank.GetTopPlayer(userTeamID, 2));
            ret &= AddPlayerPosAward(PlayerAwardType.Season_MVP, rank.GetTopPlayer(userTeamID));
            return ret;
        }

        /// <summary>
        /// 지정된 타입과 랭킹 정보의 어워드 정보 추가
        /// </summary>
        /// <param name="type"></param>
        /// <param name="player"></param>
        /// <returns></returns>
        private bool AddPlayerPosAward(PlayerAwardType type, PlayerPoint player)
        {
            // A missing leader leaves any earlier entry for this slot untouched and reports
            // failure.
            if (player == null)
                return false;

            // Position, group and series awards have a single winner, so they always fill the
            // ranking 1 slot.
            const int ranking = 1;
            PlayerAwardInfo award = GetPlayerAwardInfo(type, ranking);
            if (award != null)
                lstPlayerAwards.Remove(award);
            // Stores the winner's record and computed award point in the slot freed above.
            lstPlayerAwards.Add(new PlayerAwardInfo(type, player.record, ranking, player.point));
            return true;
        }

        /// <summary>
        /// 개인 성적 어워드 계산
        /// </summary>
        /// <param name="rank"></param>
        /// <param name="userTeamID"></param>
        /// <returns></returns>
        public bool ApplyPlayerRecAwards(PlayerRecRanking rank, int userTeamID)
        {
            // A ranking that is already valid is reused without a refresh, and the user team id
            // reaches the ranking only when a rebuild is needed.
            if (rank.isValid == false)
                rank.RefreshPlayerRecRanking(userTeamID);
            if (rank.isValid == false)
            {
                Debug.LogError("[LEAGUE] player record awards is failed!");
                return false;
            }

            bool ret = true;
            // Each statistic fills up to three slots, rankings 1 to 3.
            int rankerCount = 3;
            // batter
            ret &= AddPlayerRecAwards(PlayerAwardType.Batter_AVG, rank, UnitEnum.PlayerRecord.B_AVG, true, rankerCount);
            // The true flag selects batting statistics for the eight batting awards; the pitching
            // awards below pass false.
            ret &= AddPlayerRecAwards(PlayerAwardType.Batter_Hits, rank, UnitEnum.PlayerRecord.B_HIT, true, rankerCount);
            ret &= AddPlayerRecAwards(PlayerAwardType.Batter_Homerun, rank, UnitEnum.PlayerRecord.B_Homerun, true, rankerCount);
            ret &= AddPlayerRecAwards(PlayerAwardType.Batter_Steal, rank, UnitEnum.PlayerRecord.B_SB, true, rankerCount);
            ret &= AddPlayerRecAwards(PlayerAwardType.Batter_RBI, rank, UnitEnum.PlayerRecord.B_RBI, true, rankerCount);
            ret &= AddPlayerRecAwards(PlayerAwardType.Batter_Runs, rank, UnitEnum.PlayerRecord.B_Runs, true, rankerCount);
            ret &= AddPlayerRecAwards(PlayerAwardType.Batter_OBP, rank, UnitEnum.PlayerRecord.B_OBP, true, rankerCount);
            ret &= AddPlayerRecAwards(PlayerAwardType.Batter_SLG, rank, UnitEnum.PlayerRecord.B_SLG, true, rankerCount);
            // pitcher
            ret &= AddPlayerRecAwards(PlayerAwardType.Pitcher_Win, rank, UnitEnum.PlayerRecord.P_Win, false, rankerCount);
            ret &= AddPlayerRecAwards(PlayerAwardType.Pitcher_Save, rank, UnitEnum.PlayerRecord.P_Save, false, rankerCount);
            ret &= AddPlayerRecAwards(PlayerAwardType.Pitcher_WHIP, rank, UnitEnum.PlayerRecord.P_WHIP, false, rankerCount);
            ret &= AddPlayerRecAwards(PlayerAwardType.Pitcher_Innings, rank, UnitEnum.PlayerRecord.P_Inning, false, rankerCount);
            ret &= AddPlayerRecAwards(PlayerAwardType.Pitcher_SO, rank, UnitEnum.PlayerRecord.P_PStrikeOut, false, rankerCount);
            ret &= AddPlayerRecAwards(PlayerAwardType.Pitcher_ERA, rank, UnitEnum.PlayerRecord.P_ERA, false, rankerCount);
            ret &= AddPlayerRecAwards(PlayerAwardType.Pitcher_Hold, rank, UnitEnum.PlayerRecord.P_Hold, false, rankerCount);
            return ret;
        }

        /// <summary>
        /// 지정된 타입과 랭킹 정보의 어워드 정보 추가
        /// </summary>
        /// <param name="type"></param>
        /// <param name="rank"></param>
        /// <param name="recType"></param>
        /// <param name="isBatter"></param>
        /// <param name="rankerCount"></param>
        /// <returns></returns>
        private bool AddPlayerRecAwards(PlayerAwardType type, PlayerRecRanking rank, UnitEnum.PlayerRecord recType, bool isBatter, int rankerCount)
        {
            // rank.GetTopPlayers decides how many rankers come back; a null list counts as
            // failure, but a shorter or empty list still returns true.
            List<TopRankerInfo> rankers = rank.GetTopPlayers(recType, isBatter, rankerCount);
            if (rankers == null)
                return false;

            // List order becomes the 1-based ranking. Only the slots present in this list are
            // replaced: if an earlier call filled ranking 3 and this one returns two rankers, the
            // old third-place entry stays.
            for (int i = 0; i < rankers.Count; ++i)
                AddPlayerRecAward(type, rankers[i], i + 1);
            return true;
        }

        private bool AddPlayerRecAward(PlayerAwardType type, TopRankerInfo ranker, int ranking)
        {
            if (ranker == null)
                return false;

            PlayerAwardInfo award = GetPlayerAwardInfo(type, ranking);
            if (award != null)
                this.lstPlayerAwards.Remove(award);
            // Record awards carry no award point; -1 is stored in its place.
            this.lstPlayerAwards.Add(new PlayerAwardInfo(type, ranker.record, ranking, -1));
            return true;
        }

        public bool ApplyFinalSeriseMVP(Team winner)
        {
            // A null winner, or a winner whose records yield no player, leaves any earlier
            // Series_MVP entry in place.
            if (winner == null)
                return false;

            // Scores every batter and pitcher record of the team with the stored calculator and
            // returns the top-ranked player.
            PlayerPoint player = PlayerPosRanking.GetTeamMVP(winner.recordInfoPS, calculator);
            if (player == null)
                return false;

            return AddPlayerPosAward(PlayerAwardType.Series_MVP, player);
        }

        /// <summary>
        /// A ranking of 0 or less returns entries of every ranking, while a positive value keeps
        /// only that slot. The out list is always new, and the return value tells whether it has
        /// any entry.
        /// </summary>
        public bool GatherAwardPlayers(out List<PlayerAwardInfo> awardPlayers, int ranking = 0)
        {
            awardPlayers = new List<PlayerAwardInfo>(24);
            foreach (PlayerAwardInfo info in this.lstPlayerAwards)
            {
                if (0 < ranking && ranking != info.ranking)
                    continue;
                awardPlayers.Add(info);
            }
            return 0 < awardPlayers.Count;
        }
        /// <summary>
        /// Same ranking filter as above, narrowed further to one award type.
        /// </summary>
        public bool GatherAwardPlayers(PlayerAwardType type, out List<PlayerAwardInfo> awardPlayers, int ranking = 0)
        {
            awardPlayers = new List<PlayerAwardInfo>(24);
            foreach (PlayerAwardInfo info in this.lstPlayerAwards)
            {
                if (0 < ranking && ranking != info.ranking)
                    continue;
                if (info.type == type)
                    awardPlayers.Add(info);
            }
            return 0 < awardPlayers.Count;
        }
        /// <summary>
        /// Same ranking filter, narrowed to entries whose stored teamTID equals teamID.
        /// </summary>
        public bool GatherAwardPlayersOfTeam(int teamID, out List<PlayerAwardInfo> awardPlayers, int ranking = 0)
        {
            awardPlayers = new List<PlayerAwardInfo>(30);
            foreach (PlayerAwardInfo info in this.lstPlayerAwards)
            {
                if (0 < ranking && ranking != info.ranking)
                    continue;
                if (info.teamTID == teamID)
                    awardPlayers.Add(info);
            }
            return 0 < awardPlayers.Count;
        }
        /// <summary>
        /// Only ranking 1 entries of the team whose type appears in types are returned; with no
        /// types given nothing matches and the result is false.
        /// </summary>
        public bool GatherAwardTopPlayersOfTeam(int teamTID, out List<PlayerAwardInfo> awardPlayers, params PlayerAwardType[] types)
        {
            awardPlayers = new List<PlayerAwardInfo>(24);
            foreach (PlayerAwardInfo info in this.lstPlayerAwards)
            {
                if (info.ranking != 1)
                    continue;
                if (info.teamTID != teamTID)
                    continue;
                bool matchType = false;
                foreach (PlayerAwardType t in types)
                {
                    if (t == info.type)
                    {
                        matchType = true;
                        break;
                    }
                }
                if (matchType == false)
                    continue;
                awardPlayers.Add(info);
            }
            return 0 < awardPlayers.Count;
        }
        public bool GatherGoldenGloveOfTeam(int teamID, out List<PlayerAwardInfo> awardPlayers, int ranking = 0)
        {
            awardPlayers = new List<PlayerAwardInfo>(10);
            foreach (PlayerAwardInfo info in this.lstPlayerAwards)
            {
                if (0 < ranking && ranking != info.ranking)
                    continue;

                // The range test counts every award type declared between Golden_P and Golden_DH
                // in the enum, so it depends on the order of those enum members.
                if (PlayerAwardType.Golden_P <= info.type && info.type <= PlayerAwardType.Golden_DH && info.teamTID == teamID)
                    awardPlayers.Add(info);
            }
            return 0 < awardPlayers.Count;
        }
        public bool GatherAwardBattersOfTeam(int teamID, out List<PlayerAwardInfo> awardPlayers, int ranking = 0)
        {
            awardPlayers = new List<PlayerAwardInfo>(24);
            foreach (PlayerAwardInfo info in this.lstPlayerAwards)
            {
                if (0 < ranking && ranking != info.ranking)
                    continue;

                // Same enum-range test for the batting awards, from Batter_AVG through Batter_SLG.
                if (PlayerAwardType.Batter_AVG <= info.type && info.type <= PlayerAwardType.Batter_SLG && info.teamTID == teamID)
                    awardPlayers.Add(info);
            }
            return 0 < awardPlayers.Count;
        }
        public bool GatherAwardPitchersOfTeam(int teamID, out List<PlayerAwardInfo> awardPlayers, int ranking = 0)
        {
            awardPlayers = new List<PlayerAwardInfo>(24);
            foreach (PlayerAwardInfo info in this.lstPlayerAwards)
            {
                if (0 < ranking && ranking != info.ranking)
                    continue;

                // Same enum-range test for the pitching awards, from Pitcher_Win through
                // Pitcher_Hold.
                if (PlayerAwardType.Pitcher_Win <= info.type && info.type <= PlayerAwardType.Pitcher_Hold && info.teamTID == teamID)
                    awardPlayers.Add(info);
            }
            return 0 < awardPlayers.Count;
        }
    }
}
