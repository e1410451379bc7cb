/*
 * Keeps the client's state for one championship room: the room being browsed or joined, its
 * members and viewers, the player's team, and the bracket. Initialize must run first: it creates
 * the room, lists, schedule and DataManager, and properties such as roomID read roomInfo directly.
 * EnterRoom and JoinRoom write the room ID, and JoinPlayer and JoinViewer fill the two user lists.
 * AddMatch builds the Schedule round by round. While the room is playing, UpdatePlayState derives
 * the phase from the room's round timer and pushes each change to every match. Clear empties the
 * collections, Reset also drops the match ID and join flag, and Destory releases the collections.
 */
using UnityEngine;

using EventMode.Championship;
using Match;

namespace EventMode
{
    using User = EventMode.Championship.User;
    using Team = EventMode.Championship.Team;

    public class ChampionshipManager
    {
        // 방을 만드는 시점에 받은 매치 아이디
        public uint matchID { get; set; }
        // 방을 입장한 유저인지?
        public bool isJoinRoom { get; set; }
        // 입장 비밀번호
        public int joinPassword { get; set; }
        // 유저가 대기중인 매치
        public RoundMatch currMatch { get; set; }
        // 현재 플레이 상태
        public PlayState playState { get; private set; }
        // 페이지 타입
        public PageType pageType { get; private set; }
        // 방 검색 조건
        public RoomSearchInfo roomSearchInfo { get; private set; }
        // 현재 방 정보
        public RoomInfo roomInfo { get; private set; }
        // 현재 사용자 정보
        public User userInfo { get; private set; }
        // 선수 선발 정보
        public Team teamInfo { get; private set; }
        // 보상 정보
        public Reward rewardInfo { get; private set; }
        // 방 리스트
        public RoomList roomList { get; private set; }
        // 멤버 리스트
        public UserList memberList { get; private set; }
        // 참관자 리스트
        public UserList viewerList { get; private set; }
        // 대진표
        public Schedule schedule { get; private set; }
        // 챔피언쉽 경기 생성관리자
        public DataManager matchMgr { get; private set; }
        // 방번호
        public int roomID
        {
            get { return roomInfo.roomID; }
            set { roomInfo.roomID = value; }
        }
        // 현재 인원수
        public int curMemberCount
        {
            get
            {
                // Once joined, the count comes from memberList, which holds players but not
                // viewers; before that it is the count reported in roomInfo.
                return isJoinRoom
                    ? memberList.Count
                    : roomInfo.memberCount;
            }
        }
        // 최대인원수
        public int maxMemberCount { get { return roomInfo.maxMemberCount; } }
        // 현재 라운드 번호
        public int curRoundNo { get { return roomInfo.roundNo; } }
        // 현재 라운드 참가자 수
        public int curRoundOf { get { return roomInfo.roundOf; } }
        // 진행중?
        public bool isPlaying { get { return roomInfo.isPlaying; } }
        // 종료?
        public bool isEnd { get { return roomInfo.isEnd; } }
        // 총 묶인 골드
        public long totalGold
        {
            get
            {
                // Money held by all entry fees: 8 members with a guest cost of 500 give 4000; with
                // no cost row the total is 0.
                return curMemberCount * (roomInfo.costData == null ? 0 : roomInfo.costData.guestCost) ;
            }
        }
        // 초기화
        #region Initialize
        public void Initialize()
        {
            // userInfo stays null until JoinPlayer or JoinViewer receives an entry whose isUser is
            // set.
            userInfo = null;
            teamInfo = new Team();
            roomSearchInfo = new RoomSearchInfo();
            roomInfo = new RoomInfo();
            roomList = new RoomList();
            memberList = new UserList();
            viewerList = new UserList();
            schedule = new Schedule();
            // The match data manager is built for the championship event sub-mode and initialized
            // right away, before any room data arrives.
            matchMgr = new DataManager(GameMode.EventMatch, GameSubMode.EventMatch_Champ);
            matchMgr.Initialize();
        }

        // 파괴
        public void Destory()
        {
            // Clear runs first so the collections are emptied before their references are dropped;
            // roomInfo and matchMgr are kept.
            Clear();
            roomSearchInfo = null;
            userInfo = null;
            teamInfo = null;
            roomList = null;
            memberList = null;
            viewerList = null;
            schedule = null;
        }

        // 모든 정보를 초기화함.
        public void Clear()
        {
            // roomInfo and userInfo are not reset here, so room settings and the local user
            // survive a Clear.
            if (teamInfo != null) teamInfo.Reset();
            if (roomList != null) roomList.Clear();
            if (memberList != null) memberList.Clear();
            if (viewerList != null) viewerList.Clear();
            if (schedule != null) schedule.Clear();
        }

        // 방 코드 받았을때는 초기화 하지않음.
        public void Reset()
        {
            // roomInfo, joinPassword and userInfo are left as they are.
            matchID = 0;
            isJoinRoom = false;
            Clear();
        }
        #endregion Initialize

        #region Process methods
        // 입장할 방 정보 호출
        public void EnterRoom(int roomID, int password)
        {
            // Only stores the target room and password for a later join; nothing is sent or
            // validated here.
            this.roomID = roomID;
            joinPassword = password;
        }

        // 입장성공여부 설정
        public bool JoinRoom(int roomID)
        {
            this.roomID = roomID;
            // A positive ID counts as joined; 0 or a negative ID marks the room as not joined but
            // is still written into roomInfo.
            this.isJoinRoom = (0 < roomID);
            return isJoinRoom;
        }

        // 선수선발 출전, 참가 정보 설정
        public void ApplyTeam(int teamGroupTID, Roster roster)
        {
            teamInfo.SetTeamGroupTID(teamGroupTID);
            teamInfo.teamRoster = roster;
        }

        // 입장 멤버 정보 설정
        public void JoinPlayer(User newUser)
        {
            if (newUser == null) return;

            // Forces the player flag so an entry moved from viewers is counted as a member; if the
            // entry is the local user, userInfo points at it, and the last such entry wins.
            newUser.isViewer = false;
            memberList.Add(newUser);
            if (newUser.isUser) userInfo = newUser;
        }

        // 참관인 정보 설정
        public void JoinViewer(User newUser)
        {
            if (newUser == null) return;

            // Mirrors JoinPlayer with the viewer flag set; the entry is not removed from
            // memberList if it was there.
            newUser.isViewer = true;
            viewerList.Add(newUser);
            if (newUser.isUser) userInfo = newUser;
        }

        // 참가자 이동
        public void MovePlayer(int accountID)
        { }

        // 대진표에 경기 추가
        public void AddMatch(RoundMatch newMatch)
        {
            if (newMatch == null) return;

            // Find-or-create: the first match of a round creates that Round and adds it to the
            // schedule, and later matches reuse it.
            Round round = schedule.Find(newMatch.roundNo);
            if (round == null)
            {
                round = new Round(newMatch.roundNo);
                schedule.Add(round);
            }
            round.Add(newMatch);
        }

        // 플레이 상태 갱신
        public bool UpdatePlayState()
        {
            // While not playing, playState is left untouched and false is returned.
            if (!isPlaying) return false;

            var state = roomInfo.GetCurrentPlayState();
            // Returns true only when the phase changed, so callers refresh the bracket once per
            // change rather than every tick.
            if (playState != state)
            {
                playState = state;
                schedule.Update(state);
                return true;
            }
            return false;
        }

        // 경기 시작
        public void Start() { }

        // 라운드 결과
        public void RoundResult() { }

        // 다음라운드
        public void NextRound() { }

        // 최종 결과
        public void Result() { }
        #endregion Process methods
    }
}
