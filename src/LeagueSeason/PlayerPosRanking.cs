/*
 * Ranks players for each field position and picks award winners from the team records held by a
 * TeamManager. PlayerPoint pairs a record with a score from IPosPointCalculator, a qualification
 * flag and a user-team flag, and its Compare sets the order for every sort here. PlayerPosRanking
 * must receive a TeamManager through Init before RefreshPlayerPosRanking can build one
 * PlayerPosInfo list per position, fill it from the batter and pitcher records of the teams in its
 * league and sort each list; the GetTopPlayer methods then read the leaders. The static GetTeamMVP
 * and GetMatchMVP score a single team or game record on their own, PlayerPosRankingEx keeps one
 * ranking per league, and PlayerRecRank packs a player's per-statistic rankings into a long.
 */
using System;
using System.Collections.Generic;

namespace LeagueSeason
{
    /// <summary>
    /// Scored entry for one record; its properties are set only through the static factory methods
    /// below.
    /// </summary>
    public class PlayerPoint
    {
        public PlayerPoint() { }

        public int point { get; private set; }
        public bool satisfy { get; private set; }
        public bool userTeam { get; private set; }
        public IRecord record { get; private set; }

        /// <summary>
        /// The id accessors return 0 when no record is attached.
        /// </summary>
        public int teamTID
        {
            get
            {
                return this.record != null ? this.record.teamTID : 0;
            }
        }

        public int cardTID
        {
            get
            {
                return this.record != null ? this.record.cardTID : 0;
            }
        }

        public int cardUID
        {
            get
            {
                return this.record != null ? this.record.uniqueID : 0;
            }
        }

        /// <summary>
        /// Sort order for List.Sort, where a negative result puts left first: qualified before
        /// unqualified, then higher point, then user-team players, then lower teamTID. For example,
        /// left qualified with 40 and right unqualified with 90 gives -1, so left ranks higher
        /// despite the lower point. Entries equal on all four return 0, and List.Sort does not keep
        /// their earlier order.
        /// </summary>
        public static int Compare(PlayerPoint left, PlayerPoint right)
        {
            // 1. 기준 충족
            if (left.satisfy != right.satisfy)
                return (right.satisfy == false) ? -1 : 1;
            // 2. 높은 포인트
            if (left.point < right.point)
                return 1;
            if (left.point > right.point)
                return -1;
            // 3. 플레이어 팀
            if (left.userTeam != right.userTeam)
                return (right.userTeam == false) ? -1 : 1;
            // 4. 낮은 팀 ID
            if (left.teamTID > right.teamTID)
                return 1;
            if (left.teamTID < right.teamTID)
                return -1;

            return 0;
        }

        public static PlayerPoint GetFielderPoint(IPosPointCalculator calculator,
            IRecord record, int gameCount, bool userTeam)
        {
            PlayerPoint ret = new PlayerPoint();
            ret.point = calculator.GetFielderAwardPoint(record);
            // Qualification comes from Utility.IsRegulationsBats against the team's game count;
            // unqualified fielders still enter the list but sort below every qualified one.
            ret.satisfy = Utility.IsRegulationsBats(record, gameCount);
            ret.userTeam = userTeam;
            ret.record = record;
            return ret;
        }

        public static PlayerPoint GetStarterPoint(IPosPointCalculator calculator,
            IRecord record, int gameCount, bool userTeam)
        {
            PlayerPoint ret = new PlayerPoint();
            // Starters use the starter formula, while relievers and closers use
            // GetRelieferAwardPoint; all pitchers share the IsRegulationsInning check.
            ret.point = calculator.GetStarterAwardPoint(record);
            ret.satisfy = Utility.IsRegulationsInning(record, gameCount);
            ret.userTeam = userTeam;
            ret.record = record;
            return ret;
        }
        public static PlayerPoint GetRelieferPoint(IPosPointCalculator calculator,
            IRecord record, int gameCount, bool userTeam)
        {
            PlayerPoint ret = new PlayerPoint();
            ret.point = calculator.GetRelieferAwardPoint(record);
            ret.satisfy = Utility.IsRegulationsInning(record, gameCount);
            ret.userTeam = userTeam;
            ret.record = record;
            return ret;
        }
        /// <summary>
        /// Game-play points feed the team and match MVP picks, where no qualification applies, so
        /// satisfy is fixed to true and the order falls to point, then userTeam, then teamTID.
        /// </summary>
        public static PlayerPoint GetGamePlayPoint(IPosPointCalculator calculator,
            BatterRecord record, bool userTeam)
        {
            PlayerPoint ret = new PlayerPoint();
            ret.point = calculator.GetGamePlayPoint(record);
            ret.satisfy = true; // 무조건 기록이 있기 때문에, MVP를 강제로 계산
            ret.userTeam = userTeam;
            ret.record = record;
            return ret;
        }
        public static PlayerPoint GetGamePlayPoint(IPosPointCalculator calculator,
            PitcherRecord record, bool userTeam)
        {
            PlayerPoint ret = new PlayerPoint();
            ret.point = calculator.GetGamePlayPoint(record);
            ret.satisfy = true; // 무조건 기록이 있기 때문에, MVP를 강제로 계산
            ret.userTeam = userTeam;
            ret.record = record;
            return ret;
        }
        public static PlayerPoint GetBatterNonPoint(int teamID, int playerID, bool userTeam)
        {
            PlayerPoint ret = new PlayerPoint();
            // UnityEngine.Random.Range with int bounds excludes the upper bound, so the point lies
            // between -100 and -2. With satisfy false, these entries sort after every qualified
            // player, and their order among other unqualified entries follows the random value.
            ret.point = UnityEngine.Random.Range(-100, -1);
            ret.satisfy = false;
            ret.userTeam = userTeam;
            // The record is built from the given ids alone, with playerID passed as both of the
            // first two arguments.
            ret.record = new BatterRecord(playerID, playerID, teamID);
            return ret;
        }
        public static PlayerPoint GetPitcherNonPoint(int teamID, int playerID, bool userTeam)
        {
            PlayerPoint ret = new PlayerPoint();
            ret.point = UnityEngine.Random.Range(-100, -1);
            ret.satisfy = false;
            ret.userTeam = userTeam;
            ret.record = new PitcherRecord(playerID, playerID, teamID);
            return ret;
        }

        /// <summary>
        /// Adds ptr2's point into ptr1 and returns that same object, so the first argument is
        /// changed in place and ptr2 is left as it was.
        /// </summary>
        public static PlayerPoint MixGamePlayPoint(PlayerPoint ptr1, PlayerPoint ptr2)
        {
            ptr1.point += ptr2.point;
            return ptr1;
        }
    }

    /// <summary>
    /// Candidates for one position; the list is ordered only after RankSorting, and both
    /// GetFirstPlayer methods read index 0 as the leader, so they depend on that sort.
    /// </summary>
    public class PlayerPosInfo
    {
        // Constructor
        public PlayerPosInfo(PlayerPosition pos)
        {
            this.position = pos;
            this.players = new List<PlayerPoint>(16);
        }

        // Properties
        public PlayerPosition position { get; private set; }
        public List<PlayerPoint> players { get; private set; }

        // Member Function
        public void AddPlayer(PlayerPoint player)
        {
            this.players.Add(player);
        }

        public void RankSorting()
        {
            this.players.Sort(PlayerPoint.Compare);
        }

        // return :  1위 선수
        public PlayerPoint GetFirstPlayer()
        {
            if (this.players.Count < 1)
                return null;

            return this.players[0];
        }

        /// <summary>
        /// Returns the leader unless a positive userTeamID is given and the leader belongs to
        /// another team; then the first player from that team whose point is not below the leader's
        /// wins. For 90 (team 3), 90 (team 5), 85 (team 5) with userTeamID 5, the second entry is
        /// returned; for 90 (team 3), 85 (team 5), the scan stops at 85 and team 3's player stays.
        /// </summary>
        public PlayerPoint GetFirstPlayer(int userTeamID)
        {
            if (this.players.Count < 1)
                return null;

            // Default: [0] 인덱스에 해당하는 선수를 우선하여 반환
            PlayerPoint player = this.players[0];
            if (0 < userTeamID && player.teamTID != userTeamID)
            {
                // 유저 팀 기준이 있는 경우, 전체 선수(ranking 순서)를 대상으로 순회
                // 유저 팀에 소속된 선수가 점수가 더 높은 경우 해당 선수 우선
                for (int i = 1; i < this.players.Count; ++i)
                {
                    // Stops at the first point lower than the leader's, so only players tied with
                    // or above that point can replace it.
                    if (this.players[i].point < player.point)
                        break;
                    if (this.players[i].teamTID == userTeamID)
                    {
                        player = this.players[i];
                        break;
                    }
                }
            }
            return player;
        }
    }

    /// <summary>
    /// Position ranking for one league value; a league of 0 or less takes teams from every league,
    /// and a positive league takes only teams with that value.
    /// </summary>
    public class PlayerPosRanking
    {
        // Properties
        //-----------------------------------------------------
        private TeamManager teamMgr;
        /// <summary>
        /// One PlayerPosInfo per position, empty until ApplyPlayerPosList runs; isValid only checks
        /// that this list is non-empty.
        /// </summary>
        private List<PlayerPosInfo> playerPosList;
        private IPosPointCalculator calculator;

        // Constructor
        //-----------------------------------------------------
        public PlayerPosRanking(IPosPointCalculator calculator, int league)
        {
            this.calculator = calculator;
            this.league = league;

            this.isUser = false;
            // Capacity 13 matches the ten regular lists plus the three all-star pitcher lists.
            this.playerPosList = new List<PlayerPosInfo>(13);
        }
        
        public int league { get; private set; }
        /// <summary>
        /// Set by Init when any team in the manager is flagged as the user team.
        /// </summary>
        public bool isUser { get; private set; }

        // Property Member Function
        //--------------------------------------------
        public bool isValid { get { return 0 < playerPosList.Count; } }

        /// <summary>
        /// Attempts to Init
        /// </summary>
        public void Init(TeamManager tMgr)
        {
            // Keeps the manager that the refresh methods iterate and drops any lists built from an
            // earlier manager.
            this.teamMgr = tMgr;
            this.playerPosList.Clear();

            // 유저 팀 확인
            this.isUser = false;
            foreach (Team team in this.teamMgr.teams)
            {
                if (team.isUserTeam)
                {
                    this.isUser = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Attempts to clear
        /// </summary>
        public void Clear()
        {
            this.teamMgr = null;
            this.isUser = false;
            this.playerPosList.Clear();
        }

        /// <summary>
        /// Appends to the existing lists; RefreshPlayerPosRanking calls ClearPlayerPosList first,
        /// so each position appears once.
        /// </summary>
        public void ApplyPlayerPosList(bool isAllStar)
        {
            this.playerPosList.Add(new PlayerPosInfo(PlayerPosition.C));
            this.playerPosList.Add(new PlayerPosInfo(PlayerPosition.FB));
            this.playerPosList.Add(new PlayerPosInfo(PlayerPosition.SB));
            this.playerPosList.Add(new PlayerPosInfo(PlayerPosition.TB));
            this.playerPosList.Add(new PlayerPosInfo(PlayerPosition.SS));
            this.playerPosList.Add(new PlayerPosInfo(PlayerPosition.LF));
            this.playerPosList.Add(new PlayerPosInfo(PlayerPosition.CF));
            this.playerPosList.Add(new PlayerPosInfo(PlayerPosition.RF));
            this.playerPosList.Add(new PlayerPosInfo(PlayerPosition.DH));

            this.playerPosList.Add(new PlayerPosInfo(PlayerPosition.P));
            // Without the all-star flag only the ten lists up to the combined P list exist, so the
            // SP, RP and CP lookups in RefreshPitcherPosition return null and pitchers go only
            // into P.
            if (isAllStar == false)
                return;

            this.playerPosList.Add(new PlayerPosInfo(PlayerPosition.SP));
            this.playerPosList.Add(new PlayerPosInfo(PlayerPosition.RP));
            this.playerPosList.Add(new PlayerPosInfo(PlayerPosition.CP));
        }

        public void ClearPlayerPosList()
        {
            this.playerPosList.Clear();
        }

        /// <summary>
        /// Builds the ranking once and reuses it: while lists exist, a call without isForce returns
        /// at once, even if team records changed or a different isAllStar is requested.
        /// </summary>
        public void RefreshPlayerPosRanking(bool isForce = false, bool isAllStar = false)
        {
            // 랭킹이 계산된 경우 별도의 처리 없이 리턴
            if (isValid && isForce == false)
                return;

            // 관련 객체의 초기화
            ClearPlayerPosList();
            ApplyPlayerPosList(isAllStar);

            // Both fill passes need teamMgr from Init and the lists ApplyPlayerPosList has just
            // created, so these steps must run in this order.
            RefreshFielderPosition(isAllStar);
            RefreshPitcherPosition(isAllStar);

            // 포지션 정보 별 선수 랭킹 계산
            foreach (PlayerPosInfo posInfo in this.playerPosList)
                posInfo.RankSorting();
        }
        private void RefreshFielderPosition(bool isAllStar)
        {
            // 모든 팀원의 야수 정보에 대하여 순회
            foreach (Team team in this.teamMgr.teams)
            {
                // League filter: for league 2, a team in league 1 is skipped; for league 0, every
                // team is included.
                if (0 < this.league && this.league != team.league)
                    continue;

                foreach (BatterRecord record in team.recordInfo.batterRecords)
                {
                    // Each batter record goes to the list of its card's main position; a record
                    // whose main position has no list is dropped.
                    PlayerPosInfo posInfo = FindPlayerPosInfo(Manage.Utility.GetPlayerMainPosition(record.cardTID));
                    if (posInfo != null)
                        posInfo.AddPlayer(
                            PlayerPoint.GetFielderPoint(this.calculator, record, team.rankInfo.gameCount, team.isUserTeam));
                }
            }
        }
        private void RefreshPitcherPosition(bool isAllStar)
        {
            // 모든 팀원의 투수 정보에 대하여 순회
            foreach (Team team in this.teamMgr.teams)
            {
                if (0 < this.league && this.league != team.league)
                    continue;

                // The role lists are looked up per team but do not change between teams; outside
                // all-star mode only pitcherInfo is non-null.
                PlayerPosInfo pitcherInfo = FindPlayerPosInfo(PlayerPosition.P);
                PlayerPosInfo starterInfo = FindPlayerPosInfo(PlayerPosition.SP);
                PlayerPosInfo relieverInfo = FindPlayerPosInfo(PlayerPosition.RP);
                PlayerPosInfo closerInfo = FindPlayerPosInfo(PlayerPosition.CP);

                foreach (PitcherRecord record in team.recordInfo.pitcherRecords)
                {
                    // Only SP, RP and CP main positions are scored, so a pitcher record with any
                    // other main position is ignored.
                    PlayerPosition pos = Manage.Utility.GetPlayerMainPosition(record.cardTID);
                    switch (pos)
                    {
                        case PlayerPosition.SP:
                            {
                                // One PlayerPoint object is added to both the combined P list and
                                // its role list, so both lists reference the same entry.
                                PlayerPoint player = PlayerPoint.GetStarterPoint(this.calculator, record, team.rankInfo.gameCount, team.isUserTeam);
                                if (pitcherInfo != null)
                                    pitcherInfo.AddPlayer(player);
                                if (starterInfo != null)
                                    starterInfo.AddPlayer(player);
                            }
                            break;
                        case PlayerPosition.RP:
                            {
                                PlayerPoint player = PlayerPoint.GetRelieferPoint(this.calculator, record, team.rankInfo.gameCount, team.isUserTeam);
                                if (pitcherInfo != null)
                                    pitcherInfo.AddPlayer(player);
                                if (relieverInfo != null)
                                    relieverInfo.AddPlayer(player);
                            }
                            break;
                        case PlayerPosition.CP:
                            {
                                // Closers use the reliever formula and differ from relievers only
                                // in the role list they join.
                                PlayerPoint player = PlayerPoint.GetRelieferPoint(this.calculator, record, team.rankInfo.gameCount, team.isUserTeam);
                                if (pitcherInfo != null)
                                    pitcherInfo.AddPlayer(player);
                                if (closerInfo != null)
                                    closerInfo.AddPlayer(player);
                            }
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Linear lookup that returns the first list for the position, or null when that list was
        /// not created, as with SP, RP and CP outside all-star mode.
        /// </summary>
        public PlayerPosInfo FindPlayerPosInfo(PlayerPosition pos)
        {
            for (int i = 0; i < this.playerPosList.Count; ++i)
            {
                if (this.playerPosList[i].position == pos)
                    return this.playerPosList[i];
            }

            return null;
        }
        public PlayerPoint GetTopPlayer(PlayerPosition pos, int userTeamID)
        {
            PlayerPosInfo posInfo = FindPlayerPosInfo(pos);
            if (posInfo == null)
                return null;
            return posInfo.GetFirstPlayer(userTeamID);
        }

        /// <summary>
        /// Picks the best leader across lists by raw point only; qualification is not compared
        /// here, unlike within a list. Each list leader already carries the user-team preference of
        /// GetFirstPlayer, and on equal points the earlier list keeps the spot unless only the new
        /// leader belongs to userTeamID. For example, C 70 (team 2) and SS 70 (team 4) with
        /// userTeamID 4 give the SS player.
        /// </summary>
        public PlayerPoint GetTopPlayer(int userTeamID, int groupKey = 0)
        {
            PlayerPoint ret = null;
            // groupKey : 0 - none, 1 - pitcher, 2 - fielder
            
            for(int i = 0; i < this.playerPosList.Count; ++i)
            {
                PlayerPosInfo posInfo = this.playerPosList[i];
                // groupKey 1 keeps only the combined P list, so the SP, RP and CP lists never
                // compete; any other positive key skips every list that
                // Manage.Utility.IsPitcherPosition reports.
                if (0 < groupKey)
                {
                    if (groupKey == 1)
                    {
                        if (posInfo.position != PlayerPosition.P)
                            continue;
                    }
                    else
                    {
                        if (Manage.Utility.IsPitcherPosition(posInfo.position))
                            continue;
                    }
                }
                PlayerPoint player = posInfo.GetFirstPlayer(userTeamID);
                if (player == null)
                    continue;

                // 초기 설정
                if (ret == null)
                {
                    ret = player;
                    continue;
                }

                // 포인트가 높은 선수 교체
                if (ret.point < player.point)
                {
                    ret = player;
                    continue;
                }
                // 점수 동일하고 userTeam인 경우 교체
                if (ret.point == player.point)
                {
                    if (ret.teamTID != userTeamID && player.teamTID == userTeamID)
                    {
                        ret = player;
                        continue;
                    }
                }
            }
            return ret;
        }

        public int GetTopPlayerCount(int teamTID)
        {
            int count = 0;
            // Iterates the enum from DH up to Max and counts only positions that have a list and a
            // leader from teamTID.
            for (PlayerPosition pos = PlayerPosition.DH; pos < PlayerPosition.Max; ++pos)
            {
                PlayerPosInfo posInfo = FindPlayerPosInfo(pos);
                if (posInfo != null)
                {
                    // Uses the plain leader at index 0, without the user-team preference that
                    // GetTopPlayer applies.
                    PlayerPoint player = posInfo.GetFirstPlayer();
                    if (player != null && player.teamTID == teamTID)
                        ++count;
                }
            }
            return count;
        }
        /// <summary>
        /// Merges scores by record.uniqueID: when the player already has an entry, the
        /// higher-scoring object absorbs the other's point, keeps its own record and is re-added at
        /// the end. A batter at 30 and a pitcher at 50 with the same uniqueID become one pitcher
        /// entry at 80, and on a tie the existing entry is kept. Returning right after the change
        /// stops the foreach from continuing over the modified list.
        /// </summary>
        private static void AddPlayerPoint(List<PlayerPoint> lstPlayer, PlayerPoint player)
        {
            foreach (PlayerPoint info in lstPlayer)
            {
                if (info.record.uniqueID == player.record.uniqueID)
                {
                    lstPlayer.Remove(info);
                    if (info.point < player.point)
                        lstPlayer.Add(PlayerPoint.MixGamePlayPoint(player, info));
                    else
                        lstPlayer.Add(PlayerPoint.MixGamePlayPoint(info, player));
                    return;
                }
            }
            lstPlayer.Add(player);
        }
        /// <summary>
        /// Batter records are added directly and only pitcher records are merged by uniqueID, so a
        /// player with both roles ends up with one combined point. Every entry is qualified and not
        /// user-team, so the sort picks the highest point, then the lower teamTID. A null record or
        /// a team with no records gives null.
        /// </summary>
        public static PlayerPoint GetTeamMVP(TeamRecord record, IPosPointCalculator calculator)
        {
            if (record == null)
                return null;

            List<PlayerPoint> lstPlayer = new List<PlayerPoint>();
            foreach (BatterRecord batterRecord in record.batterRecords)
                lstPlayer.Add(PlayerPoint.GetGamePlayPoint(calculator, batterRecord, false));

            foreach (PitcherRecord pitcheRecord in record.pitcherRecords)
                AddPlayerPoint(lstPlayer, PlayerPoint.GetGamePlayPoint(calculator, pitcheRecord, false));

            lstPlayer.Sort(PlayerPoint.Compare);
            return lstPlayer.Count <= 0 ? null : lstPlayer[0];
        }
        /// <summary>
        /// Finds each side's MVP separately; if only one side has a player, that player is
        /// returned, and on equal points the home player wins, so home 60 against away 60 gives
        /// home.
        /// </summary>
        public static PlayerPoint GetMatchMVP(Match.GameResult result, IPosPointCalculator calculator)
        {
            if (result == null)
                return null;

            PlayerPoint awayMVP = GetTeamMVP(result.awayTeamRecord, calculator);
            PlayerPoint homeMVP = GetTeamMVP(result.homeTeamRecord, calculator);
            if (awayMVP == null || homeMVP == null)
            {
                if (awayMVP != null)
                    return awayMVP;
                if (homeMVP != null)
                    return homeMVP;
                return null;
            }
            return (homeMVP.point >= awayMVP.point) ? homeMVP : awayMVP;
        }
    }
    /// <summary>
    /// Holds one PlayerPosRanking for each distinct league value among the teams, each scored with
    /// the calculator passed to Init. A team whose league is 0 or less gets a ranking that the
    /// league filter opens to every team.
    /// </summary>
    public class PlayerPosRankingEx
    {
        // Properties
        //-----------------------------------------------------
        private List<PlayerPosRanking> posRankings;
        
        // Constructor
        public PlayerPosRankingEx(int capacity = 0)
        {
            // Capacity is at least 1, even for a zero or negative argument.
            this.posRankings = new List<PlayerPosRanking>(
                UnityEngine.Mathf.Max(1, capacity));
        }

        public void Init(TeamManager tMgr, IPosPointCalculator calculator)
        {
            foreach (Team team in tMgr.teams)
            {
                // Only leagues without a ranking get a new one; existing rankings are not
                // re-initialised with tMgr, so after a change of manager they keep the old one
                // unless Clear runs first.
                PlayerPosRanking ranking = GetPosRanking(team.league);
                if (ranking == null)
                {
                    ranking = new PlayerPosRanking(calculator, team.league);
                    ranking.Init(tMgr);
                    posRankings.Add(ranking);
                }
            }
        }

        /// <summary>
        /// Attempts to clear
        /// </summary>
        public void Clear()
        {
            // Drops each ranking's manager and lists before removing them, so a later Init builds
            // fresh rankings.
            for (int i = 0; i < posRankings.Count; ++i)
                this.posRankings[i].Clear();
            this.posRankings.Clear();
        }

        public void ClearPlayerPosList()
        {
            // ClearPlayerPosList에서는 Pos Info List만 초기화
            // - 이 때, PosRanking들은 지우지 않는다.
            for (int i = 0; i < posRankings.Count; ++i)
                this.posRankings[i].ClearPlayerPosList();
        }

        /// <summary>
        /// Only isForce is passed on, so rankings under this wrapper are built without the all-star
        /// lists.
        /// </summary>
        public void RefreshPlayerPosRanking(bool isForce = false)
        {
            for (int i = 0; i < posRankings.Count; ++i)
                posRankings[i].RefreshPlayerPosRanking(isForce);
        }

        public PlayerPosRanking GetPosRanking(int league)
        {
            for (int i = 0; i < posRankings.Count; ++i)
            {
                if (posRankings[i].league == league)
                    return posRankings[i];
            }

            return null;
        }
    }

    /// <summary>
    /// Fifteen record types each own a 4-bit slot at offsets 0 to 56, so bits 60 to 63 are never
    /// written. A ranking ranges from 0 to 15, and ToString treats 0 as no ranking.
    /// </summary>
    public struct PlayerRecRank
    {
        // 각 PlayerRecord에 대한 랭킹 정보(4 bit Integer)를 long에서 처리하기 위한 구조체

        // Properties
        //-------------------------------------
        public long value;
        
        public PlayerRecRank(long value)
        {
            this.value = value;
        }

        public void SetRanking(UnitEnum.PlayerRecord recType, int ranking)
        {
            int index = GetIndex(recType);
            // Record types without a slot are ignored on write and read back as 0.
            if (index < 0)
                return;

            // The slot is cleared before writing so the new ranking does not mix with the old one.
            // For B_HIT (offset 4) and ranking 3, bits 4 to 7 are zeroed and 3 << 4 = 0x30 is ORed
            // in; a ranking of 17 is masked to 1.
            this.value &= ~((long)0x0F << index);
            this.value |= (long)(ranking & 0x0F) << index;
        }

        public int GetRanking(UnitEnum.PlayerRecord recType)
        {
            int index = GetIndex(recType);
            if (index < 0)
                return 0;
            return (int)((this.value >> index) & 0x0F);
        }

        private int GetIndex(UnitEnum.PlayerRecord recType)
        {
            // Offsets are unique multiples of 4, with batting statistics at 0 to 28 and pitching
            // statistics at 32 to 56; the cases are split over two switch statements that together
            // give one offset per type.
            switch (recType)
            {
                case UnitEnum.PlayerRecord.B_AVG: return 0;
                case UnitEnum.PlayerRecord.B_HIT: return 4;
                case UnitEnum.PlayerRecord.B_SB: return 12;

                case UnitEnum.PlayerRecord.B_OBP: return 24;
                case UnitEnum.PlayerRecord.B_SLG: return 28;

                case UnitEnum.PlayerRecord.P_WHIP: return 40;
                case UnitEnum.PlayerRecord.P_Inning: return 44;

                case UnitEnum.PlayerRecord.P_ERA: return 52;
                case UnitEnum.PlayerRecord.P_Hold: return 56;
            }

            switch (recType)
            {
                case UnitEnum.PlayerRecord.B_Homerun: return 8;

                case UnitEnum.PlayerRecord.B_RBI: return 16;
                case UnitEnum.PlayerRecord.B_Runs: return 20;

                case UnitEnum.PlayerRecord.P_Win: return 32;
                case UnitEnum.PlayerRecord.P_Save: return 36;

                case UnitEnum.PlayerRecord.P_PStrikeOut: return 48;
            }
            return -1;
        }

        /// <summary>
        /// Prints the raw value as 16 hex digits, followed by each nonzero ranking in offset order
        /// with every item starting with a comma. For value 0x31 the text is 0x0000000000000031
        /// then , B_AVG(1), B_HIT(3).
        /// </summary>
        public string ToString()
        {
            string etcText = string.Empty;
            int ranking = 0;
            UnitEnum.PlayerRecord rec = UnitEnum.PlayerRecord.None;

            rec = UnitEnum.PlayerRecord.B_AVG;
            ranking = GetRanking(rec);
            if (0 < ranking)
                etcText += string.Format(", {0}({1})", rec, ranking);
            rec = UnitEnum.PlayerRecord.B_HIT;
            ranking = GetRanking(rec);
            if (0 < ranking)
                etcText += string.Format(", {0}({1})", rec, ranking);
            rec = UnitEnum.PlayerRecord.B_Homerun;
            ranking = GetRanking(rec);
            if (0 < ranking)
                etcText += string.Format(", {0}({1})", rec, ranking);
            rec = UnitEnum.PlayerRecord.B_SB;
            ranking = GetRanking(rec);
            if (0 < ranking)
                etcText += string.Format(", {0}({1})", rec, ranking);
            rec = UnitEnum.PlayerRecord.B_RBI;
            ranking = GetRanking(rec);
            if (0 < ranking)
                etcText += string.Format(", {0}({1})", rec, ranking);
            rec = UnitEnum.PlayerRecord.B_Runs;
            ranking = GetRanking(rec);
            if (0 < ranking)
                etcText += string.Format(", {0}({1})", rec, ranking);
            rec = UnitEnum.PlayerRecord.B_OBP;
            ranking = GetRanking(rec);
            if (0 < ranking)
                etcText += string.Format(", {0}({1})", rec, ranking);
            rec = UnitEnum.PlayerRecord.B_SLG;
            ranking = GetRanking(rec);
            if (0 < ranking)
                etcText += string.Format(", {0}({1})", rec, ranking);

            rec = UnitEnum.PlayerRecord.P_Win;
            ranking = GetRanking(rec);
            if (0 < ranking)
                etcText += string.Format(", {0}({1})", rec, ranking);
            rec = UnitEnum.PlayerRecord.P_Save;
            ranking = GetRanking(rec);
            if (0 < ranking)
                etcText += string.Format(", {0}({1})", rec, ranking);
            rec = UnitEnum.PlayerRecord.P_WHIP;
            ranking = GetRanking(rec);
            if (0 < ranking)
                etcText += string.Format(", {0}({1})", rec, ranking);
            rec = UnitEnum.PlayerRecord.P_Inning;
            ranking = GetRanking(rec);
            if (0 < ranking)
                etcText += string.Format(", {0}({1})", rec, ranking);
            rec = UnitEnum.PlayerRecord.P_PStrikeOut;
            ranking = GetRanking(rec);
            if (0 < ranking)
                etcText += string.Format(", {0}({1})", rec, ranking);
            rec = UnitEnum.PlayerRecord.P_ERA;
            ranking = GetRanking(rec);
            if (0 < ranking)
                etcText += string.Format(", {0}({1})", rec, ranking);
            rec = UnitEnum.PlayerRecord.P_Hold;
            ranking = GetRanking(rec);
            if (0 < ranking)
                etcText += string.Format(", {0}({1})", rec, ranking);

            return string.Format("0x{0:X16} {1}", this.value, etcText);
        }
    }
}
