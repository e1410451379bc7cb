/*
 * Holds the data model for one championship event: rooms, each room's settings and live state, and
 * a bracket of rounds and matches. ApplyRoomInfo looks up the inning, entry and cost option rows
 * by the TIDs in a RoomSetInfo. Until it runs, the derived RoomInfo properties built on those rows
 * (member limits, fee, inning, total rounds) report -1, 0 or None. GetCurrentPlayState reads the
 * room's round timer and splits the remaining round time into ready, single-play and blocked
 * phases. A Schedule holds Rounds found by roundNo, each Round holds RoundMatch entries, and
 * Update passes one PlayState from the schedule down to every match.
 */
using System;
using System.Collections.Generic;

using Match;

namespace EventMode.Championship
{
    #region Room
    // 리스트
    public class RoomList
    {
        /// <summary>
        /// Created by the constructor and never reassigned in this class, so every member works on
        /// the same list instance.
        /// </summary>
        private List<RoomInfo> roomList;

        /// <summary>
        /// capacity only presizes the list; the list still grows as rooms are added.
        /// </summary>
        public RoomList(int capacity = 0)
        {
            roomList = new List<RoomInfo>(capacity);
        }

        /// <summary>
        /// Delegates to Get, so reading past the last room gives null rather than an exception.
        /// </summary>
        public RoomInfo this[int i]
        {
            get { return Get(i); }
        }
        
        public int Count
        {
            get { return (roomList == null) ? 0 : roomList.Count; }
        }

        public void Add(RoomInfo roomInfo)
        {
            roomList.Add(roomInfo);
        }

        /// <summary>
        /// Linear scan that returns the first room whose roomID matches, or null; if two rooms
        /// share an ID, the one added earlier wins.
        /// </summary>
        public RoomInfo Find(int roomID)
        {
            foreach (RoomInfo roomInfo in roomList)
            {
                if (roomInfo.roomID == roomID)
                    return roomInfo;
            }
            return null;
        }

        public RoomInfo Get(int index)
        {
            // Only the upper bound is checked: with 3 rooms, Get(2) is the last room and Get(3)
            // returns null.
            return (roomList != null && roomList.Count > index) ? roomList[index] : null;
        }

        public RoomInfo RemoveAt(int index)
        {
            if (roomList == null || roomList.Count <= index)
            {
                return null;
            }

            // The entry is read before removal so the caller gets the removed room back; later
            // rooms shift down one index.
            var roomInfo = roomList[index];
            roomList.RemoveAt(index);
            return roomInfo;
        }

        public void Clear()
        {
            if (roomList == null) return;
            roomList.Clear();
        }
    }

    // 방 생성 정보
    public class RoomSetInfo
    {
        public string roomName;
        public int password;
        // 플레이어 타입
        public int playerTypeTID;
        // 해당 라운드의 기준이 이닝
        public int inningOptionTID;
        // 진입정보
        public int entryOptionTID;
        // 비용정보
        public int costOptionTID;
    }

    // 방 검색 정보
    public class RoomSearchInfo
    {
        public int startRoomIndex;
        public int roomCount;
        // 플레이어 타입
        public int playerTypeTID;
        // 해당 라운드의 기준이 이닝
        public int inningTID;
        // 진입정보
        public int entryTID;
        // 비용정보
        public int costTID;
    }

    // 방 정보
    public class RoomInfo
    {
        // 라운드 종료까지 남은 시간
        private ExpireTimer _roundTimer = new ExpireTimer();
        // 조인 차단 시간
        private ExpireTimer _joinBlockTimer = new ExpireTimer();

        /// <summary>
        /// managerInfo and roundStartTimes are created here so Clear can reset them in place;
        /// inningData, entryData and costData stay null until ApplyRoomInfo.
        /// </summary>
        public RoomInfo()
        {
            managerInfo = new User();
            roundStartTimes = new Dictionary<int, DateTime>();
        }

        // 방번호
        public int roomID { get; set; }
        // 방이름
        public string roomName { get { return roomSetInfo == null ? null : roomSetInfo.roomName; } }
        // 방비밀번호
        public int password { get { return roomSetInfo == null ? 0 : roomSetInfo.password; } }
        // 챔피언쉽 종류
        public ChampMode champType { get; set; }
        // 진행상태
        public ChampState champState { get; set; }
        // 시뮬레이션 모드
        public ModeType modeType { get; set; }
        // 진행이닝
        public int inning { get { return inningData == null ? -1 : inningData.inning; } }
        // 현재라운드 번호
        public int roundNo { get; set; }
        // 최소인원수
        public int minMemberCount { get { return entryData == null ? -1 : entryData.entryMin; } }
        // 최대인원수
        public int maxMemberCount { get { return entryData == null ? -1 : entryData.entryMax; } }
        // 경기방식
        public PlayType versusKind { get { return (PlayType)(inningData == null ? (int)PlayType.None : inningData.versusKind); } }
        // 참가비종류
        public MoneyType joinFeeType { get { return (MoneyType)(costData == null ? (int)MoneyType.None : costData.guestCostType); } }
        /// <summary>
        /// Guest cost from the cost option row, or 0 while costData is null (before ApplyRoomInfo
        /// or after Clear).
        /// </summary>
        public int joinFee { get { return costData == null ? 0 : costData.guestCost; } }
        // 현재인원
        public int memberCount { get; set; }
        // 시크릿 여부
        public bool isSecret { get; set; }
        // 진행중?
        public bool isPlaying { get { return (champState == ChampState.Tournament || champState == ChampState.League); } }
        // 종료?
        public bool isEnd { get { return (champState == ChampState.Reward); } }
        // 방로딩완료여부
        public bool isLoadComplete { get; set; }
        // 라운드 총 개수
        public int totalRound { get { return entryData == null ? 0 : entryData.maxRound; } }
        // 라운드 참가자 수
        public int roundOf { get { return Utility.GetRoundof(this.roundNo, this.totalRound); } }
        // 라운드 종료까지 남은 시간
        public int roundRemainSec
        {
            // Reading gives the timer's seconds truncated to int; assigning hands the seconds to
            // the timer's Active, which is what GetCurrentPlayState later reads back.
            get { return (int)_roundTimer.totalSeconds; }
            set { _roundTimer.Active(value); }
        }
        public ExpireTimer roundTimer { get { return _roundTimer; } }
        // 조인 차단 시간
        public int joinBlockSec
        {
            // Same pattern as roundRemainSec, but backed by the separate join-block timer.
            get { return (int)_joinBlockTimer.totalSeconds; }
            set { _joinBlockTimer.Active(value); }
        }
        public ExpireTimer joinBlockTimer { get { return _joinBlockTimer; } }
        // 라운드 시간 정보
        public Dictionary<int, DateTime> roundStartTimes { get; set; }
        // 방 설정 정보
        public RoomSetInfo roomSetInfo { get; private set; }
        // 방장정보
        public User managerInfo { get; private set; }
        /// <summary>
        /// These three rows are set only by ApplyRoomInfo and nulled by Clear, which is why the
        /// derived properties above test them for null.
        /// </summary>
        public ChampionshipInningOptionData inningData { get; private set; }
        public ChampionshipEntryOptionData entryData { get; private set; }
        public ChampionshipCostOptionData costData { get; private set; }


        /// <summary>
        /// Stores the settings, then resolves each option row from its TID through the matching
        /// table. Passing null only clears roomSetInfo; the three rows keep whatever they already
        /// held.
        /// </summary>
        public void ApplyRoomInfo(RoomSetInfo setInfo)
        {
            roomSetInfo = setInfo;
            if (roomSetInfo != null)
            {
                inningData = ChampionshipInningOptionTBL.GetData(roomSetInfo.inningOptionTID);
                entryData = ChampionshipEntryOptionTBL.GetData(roomSetInfo.entryOptionTID);
                costData = ChampionshipCostOptionTBL.GetData(roomSetInfo.costOptionTID);
            }
        }

        /// <summary>
        /// Resets identity, state and option rows; managerInfo and roundStartTimes are emptied in
        /// place rather than replaced. roundNo, modeType and both timers are left as they are.
        /// </summary>
        public void Clear()
        {
            roomSetInfo = null;
            roomID = 0;
            champType = ChampMode.None;
            champState = ChampState.None;
            memberCount = 0;
            isSecret = false;
            isLoadComplete = false;
            inningData = null;
            entryData = null;
            costData = null;
            if(managerInfo != null) managerInfo.Reset();
            if (roundStartTimes != null) roundStartTimes.Clear();
        }

        // 방장여부
        public bool IsManager(int accountID)
        {
            if (managerInfo == null) return false;
            return (managerInfo.accountID == accountID);
        }

        // 진행중일경우 현재 PlayState정보를 반환
        public PlayState GetCurrentPlayState()
        {
            // 기준시간(초)
            int standardTime = this.inningData == null ? 0 : (this.inningData.intervalTime - this.inningData.singlePlayTime) * 60; // 지정된 시간의 경기를 시작하는 시간 = 대기시간
            // Both thresholds are in seconds of remaining round time, taken from minute values in
            // the inning row; with no inningData both are 0.
            int outTime = this.inningData == null ? 0 : (this.inningData.intervalTime - this.inningData.shutdownTime) * 60;                 // 이닝소모 정산 시간 = 경기대기시간 + 이닝소모 정산시간

            // Example: intervalTime 10, singlePlayTime 3, shutdownTime 5 give standardTime 420 and
            // outTime 300. With 500 seconds left the result is ReadyPlay, with 350 it is
            // SinglePlay, and with 200 it is BlockPlay. With no inningData any non-negative
            // remaining time gives ReadyPlay.
            if (standardTime <= this.roundRemainSec)
            {
                return PlayState.ReadyPlay;
            }
            else if (outTime <= this.roundRemainSec && this.roundRemainSec < standardTime)
            {
                // Reached only when outTime <= remaining < standardTime. If outTime is at or above
                // standardTime, that range is empty and the state goes straight from ReadyPlay to
                // BlockPlay.
                return PlayState.SinglePlay;
            }
            else
            {
                return PlayState.BlockPlay;
            }
        }
    }
    #endregion Room

    #region Draw
    public class DrawRecord
    {

    }
    #endregion Draw

    #region Match, Schedule
    // 경기
    public class RoundMatch
    {
        // 라운드 번호
        public int roundNo { get; set; }
        // 매치 번호
        public int matchNo { get; set; }
        // 경기 상태
        public MatchState matchState { get; set; }
        // 경기 진행 상태
        public PlayState playState { get; set; }
        // 상단 시트 번호
        public int topSeedNo { get; set; }
        // 하단 시트 번호
        public int botSeedNo { get; set; }
        // 상단 점수
        public int topScore { get; set; }
        // 하단 점수
        public int botScore { get; set; }
        // 승자
        public int winSeedNo { get; set; }
        // 강제 승부
        public DrawRecType drawType { get; set; }
        // 상단 플레이어 추첨 점수
        public int topRecord { get; set; }
        // 하단 플레이어 추첨 점수
        public int botRecord { get; set; }
        // 유저 매치 여부
        public bool isUserMatch { get; set; }
        // 경기 종료?
        public bool isMatchEnd { get { return (this.matchState == MatchState.End); } }
        // 패자 번호
        public int loseSeedNo
        {
            // With no winner yet (winSeedNo 0 or below) the result is 0. Otherwise it is the seed
            // that did not win: top 3, bottom 6, winner 6 gives 3. A winSeedNo matching neither
            // seed yields topSeedNo.
            get { return this.winSeedNo <= 0 ? 0 : winSeedNo == topSeedNo ? botSeedNo : topSeedNo; }
        }

        /// <summary>
        /// Returns the match to Wait with seeds, scores and winner zeroed; playState, drawType,
        /// both draw records and isUserMatch keep their values.
        /// </summary>
        public void Reset()
        {
            this.roundNo = 0;
            this.matchNo = 0;
            this.matchState = MatchState.Wait;
            this.topSeedNo = 0;
            this.botSeedNo = 0;
            this.topScore = 0;
            this.botScore = 0;
            this.winSeedNo = 0;
        }

        /// <summary>
        /// Data flows from the argument into this instance, overwriting its fields. drawType and
        /// the draw records are not copied, and a null argument leaves this match unchanged.
        /// </summary>
        public void CopyTo(RoundMatch roundMatch)
        {
            if (roundMatch == null) return;

            this.roundNo = roundMatch.roundNo;
            this.matchNo = roundMatch.matchNo;
            this.matchState = roundMatch.matchState;
            this.playState = roundMatch.playState;
            this.topSeedNo = roundMatch.topSeedNo;
            this.botSeedNo = roundMatch.botSeedNo;
            this.topScore = roundMatch.topScore;
            this.botScore = roundMatch.botScore;
            this.isUserMatch = roundMatch.isUserMatch;
            this.winSeedNo = roundMatch.winSeedNo;
        }

        // 경기 결과 업데이트
        public void ApplyResult(int winSeedNo, int topScore, int botScore)
        {
            // Setting matchState to End makes isMatchEnd true; winSeedNo lets loseSeedNo resolve.
            this.winSeedNo = winSeedNo;
            this.topScore = topScore;
            this.botScore = botScore;
            this.matchState = MatchState.End;
        }

        // 강제승부 정보 업데이트
        public void ApplyDraw(DrawRecType drawType, int topRecord, int botRecord)
        {
            // Stores the forced-result data only; matchState and the scores are not changed here.
            this.drawType = drawType;
            this.topRecord = topRecord;
            this.botRecord = botRecord;
        }

        // 갱신
        public void Update(PlayState playState)
        {
            this.playState = playState;
        }
    }

    // 라운드
    public class Round
    {
        // 매치 정보
        private List<RoundMatch> matches;

        public Round(int roundNo)
        {
            this.roundNo = roundNo;
            matches = new List<RoundMatch>();
        }

        // 라운드 인덱스
        public int roundNo { get; private set; }
        // 매치 개수
        public int Count { get { return matches == null ? 0 : matches.Count; } }
        /// <summary>
        /// Goes through Get, so an index at or beyond Count returns null.
        /// </summary>
        public RoundMatch this[int i] { get { return Get(i); } }

        // 추가
        public RoundMatch Add(RoundMatch match)
        {
            // A null match is ignored and returns null. Otherwise the match is appended without
            // any duplicate matchNo check and returned to the caller.
            if (match == null) return null;

            if (matches == null) matches = new List<RoundMatch>();
            if (matches != null)
            {
                matches.Add(match);
                return match;
            }

            return null;
        }

        // 검색1
        public RoundMatch Find(int matchNo)
        {
            // Returns the first match with this matchNo in the current list order, or null.
            foreach (RoundMatch match in matches)
            {
                if (match.matchNo == matchNo)
                {
                    return match;
                }
            }
            return null;
        }

        // 검색2
        public RoundMatch FindUserMatch(int userSeedNo)
        {
            foreach(RoundMatch match in matches)
            {
                // Returns the first match with the seed on either side; which match comes first
                // depends on the last sort applied.
                if(match.topSeedNo == userSeedNo || match.botSeedNo == userSeedNo)
                {
                    return match;
                }
            }
            return null;
        }

        // 획득
        public RoundMatch Get(int index)
        {
            // Only the upper bound is checked; with 4 matches, Get(4) is null.
            if (Count <= index) return null;
            return matches[index];
        }

        // 비우기
        public void Clear()
        {
            if (matches != null) matches.Clear();
        }

        // 갱신
        public void Update(PlayState playState)
        {
            foreach (RoundMatch match in matches)
            {
                match.Update(playState);
            }
        }

        // 정렬1
        public void SortByMatchNo()
        {
            // List.Sort is not stable, so matches with equal matchNo may swap places.
            matches.Sort(SortByMatchNo);
        }

        // 정렬1
        private int SortByMatchNo(RoundMatch lhs, RoundMatch rhs)
        {
            if (lhs.matchNo < rhs.matchNo) return -1;
            if (lhs.matchNo > rhs.matchNo) return 1;
            return 0;
        }

        // 정렬2
        public void SortByUserMatch()
        {
            // Reorders the list in place; Get, the indexer and FindUserMatch then follow this
            // order until another sort runs.
            matches.Sort(SortByUserMatch);
        }

        // 정렬2
        private int SortByUserMatch(RoundMatch lhs, RoundMatch rhs)
        {
            // User matches come first; matches of the same kind are ordered by matchNo.
            if (lhs.isUserMatch && !rhs.isUserMatch) return -1;
            if (rhs.isUserMatch && !lhs.isUserMatch) return 1;
            if (lhs.matchNo < rhs.matchNo) return -1;
            if (lhs.matchNo > rhs.matchNo) return 1;
            return 0;
        }
    }

    // 대진표
    public class Schedule
    {
        // 라운드 정보
        private List<Round> rounds = new List<Round>();

        // 라운드 개수
        public int Count { get { return this.rounds == null ? 0 : this.rounds.Count; } }

        // 추가
        public void Add(Round round)
        {
            // No check for an existing roundNo; ChampionshipManager.AddMatch calls Find first so
            // each roundNo gets one Round.
            rounds.Add(round);
        }

        // 획득
        public Round Get(int index)
        {
            // Both bounds are checked here, so negative indexes also return null.
            if (index < 0 || rounds.Count <= index)
            {
                return null;
            }

            return rounds[index];
        }

        // 검색1
        public Round Find(int roundNo)
        {
            for(int i = 0; i < rounds.Count; i++)
            {
                if (rounds[i].roundNo == roundNo)
                {
                    return rounds[i];
                }
            }

            return null;
        }

        // 비우기
        public void Clear()
        {
            // Each Round's match list is emptied before the rounds are dropped, so a Round still
            // referenced elsewhere is left with no matches.
            if (rounds != null)
            {
                foreach (Round round in rounds)
                {
                    round.Clear();
                }

                rounds.Clear();
            }
        }

        // 검색1
        public RoundMatch FindMatch(int roundNo, int matchNo)
        {
            // Needs both numbers: an unknown roundNo or an unknown matchNo in that round each give
            // null.
            Round round = Find(roundNo);
            return (round == null) ? null : round.Find(matchNo);
        }
        
        // 검색2
        public RoundMatch FindUserMatch(int userSeedNo, int roundNo)
        {
            Round round = Find(roundNo);
            if(round == null)
            {
                return null;
            }
            return round.FindUserMatch(userSeedNo);
        }

        // 갱신
        public void Update(PlayState playState)
        {
            foreach (Round round in rounds)
            {
                round.Update(playState);
            }
        }

        // 정렬
        public void Sort()
        {
            // Sorts matches by matchNo inside each round first, then orders the rounds by roundNo,
            // so Get(0) becomes the lowest round.
            foreach (Round round in rounds)
            {
                round.SortByMatchNo();
            }
            rounds.Sort(SortByRoundNo);
        }

        // 정렬
        private int SortByRoundNo(Round lhs, Round rhs)
        {
            if (lhs.roundNo < rhs.roundNo) return -1;
            if (lhs.roundNo > rhs.roundNo) return 1;
            return 0;
        }
    }
    #endregion Match, Schedule

    #region Scheduler
    // 스케줄러 인터페이스
    public interface IScheduler
    {
        // 대진표 생성
        void MakeSchedule();

        // 다음 라운드 매치 만들기
        void NextRound();
    }

    public class Tournament : IScheduler
    {
        public void MakeSchedule()
        {

        }

        public void NextRound()
        {

        }
    }

    public class League
    {

    }
    #endregion Scheduler
}
