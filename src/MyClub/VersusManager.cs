using System.Collections.Generic;

namespace MyClub
{
    /// <summary>
    /// 대전 매치 정보
    /// </summary>
    public class VersusMatchInfo
    {
        public VersusMatchInfo(VersusType type) => versusType = type;

        /// <summary>
        /// 매치 스타디움 ID
        /// </summary>
        public int stadiumID;

        /// <summary>
        /// 대전 타입(실시간, 하이라이트)
        /// </summary>
        public VersusType versusType;

        /// <summary>
        /// 원정(상대)팀 정보
        /// </summary>
        public VersusMatchTeam awayTeam;

        /// <summary>
        /// 홈(자신)팀 정보
        /// </summary>
        public VersusMatchTeam homeTeam;

        /// <summary>
        /// 배치매치 여부
        /// </summary>
        public bool isPlacementMatch;

        /// <summary>
        /// 홈/원정 구분 
        /// </summary>
        /// <returns></returns>
        public bool IsHome()
        {
            // Both teams must be set; the user is home only when their account ID matches the home
            // team's user key.
            return awayTeam != null && homeTeam != null && UserInfo.Inst.accountID == homeTeam.userKey;
        }

        /// <summary>
        /// 원정/홈 필드 구분 
        /// </summary>
        /// <returns></returns>
        public FieldType GetUserField()
        {
            return IsHome() ? FieldType.Home : FieldType.Away;
        }
    }

    /// <summary>
    /// 대전 랭크 정보
    /// </summary>
    public class VersusRank
    {
        public VersusRank() { }

        /// <summary>
        /// 랭크
        /// </summary>
        public int rank { get; private set; }

        /// <summary>
        /// 등급 타입
        /// </summary>
        public int grade { get; private set; }

        /// <summary>
        /// 승점 
        /// </summary>
        public int winPoint { get; private set; }

        /// <summary>
        /// 등급 이름 
        /// </summary>
        public string name { get; private set; }
        
        /// <summary>
        /// 랭크 정보 설정
        /// </summary>
        /// <param name="type"></param>
        /// <param name="rank"></param>
        /// <param name="winPoint"></param>
        public void SetRank(byte type, int rank, int winPoint)
        {
            this.rank = rank;
            this.winPoint = winPoint;
            // The grade depends on winPoint, so winPoint is assigned before GetGrade runs.
            grade = GetGrade(type);
        }
        
        /// <summary>
        ///  승점에 따른 등급 얻기 
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private int GetGrade(byte type)
        {
            var grade = MyClubVersusGradePointTBL.GetDataByPoint(type, winPoint);
            if (grade != null)
            {
                name = grade.name;
                return grade.kind;
            }

            return 0;
        }
    }

    /// <summary>
    /// 대전 순위 정보
    /// </summary>
    public class VersusTopRankInfo
    {
        public VersusTopRankInfo() { }

        /// <summary>
        /// 유저키
        /// </summary>
        public int userKey;

        /// <summary>
        /// 랭크
        /// </summary>
        public int rank;

        public int cardTID;

        /// <summary>
        /// 이름
        /// </summary>
        public string name;

        /// <summary>
        /// 팀 그룹 ID
        /// </summary>
        public int teamGroupTID;

        /// <summary>
        ///  엠블럼 
        /// </summary>
        public int emblem;

        /// <summary>
        /// 승점
        /// </summary>
        public int point;

        public PlayerBase pBase;

        /// <summary>
        /// 타입 카드 얻기
        /// </summary>
        public void Build()
        {
            pBase = PlayerFactory.BuildNewCard(cardTID);
        }

        /// <summary>
        /// 랭킹 순 
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static int CompareByRank(VersusTopRankInfo left, VersusTopRankInfo right)
        {
            if (left.rank < right.rank) return -1;
            if (left.rank > right.rank) return 1;
            return 0;
        }
    }

    /// <summary>
    /// 대전 순위
    /// </summary>
    public class VersusTopRank
    {
        public VersusTopRank() => lst = new List<VersusTopRankInfo>();

        /// <summary>
        /// 순위 리스트
        /// </summary>
        public List<VersusTopRankInfo> lst { get; private set; }

        /// <summary>
        /// 리스트 비우기
        /// </summary>
        public void Clear()
        {
            if (lst == null) return;
            lst.Clear();
        }

        /// <summary>
        /// 순위 추가
        /// </summary>
        /// <param name="info"></param>
        public void Add(VersusTopRankInfo info)
        {
            if (lst == null || info == null) return;
            lst.Add(info);
        }

        /// <summary>
        /// 랭킹 순으로 정렬
        /// </summary>
        public void SortByRank()
        {
            if (lst == null) return;
            lst.Sort(VersusTopRankInfo.CompareByRank);
        }

        /// <summary>
        /// 타입
        /// </summary>
        public int versusType;

        /// <summary>
        /// 대전 국가 기록 
        /// </summary>
        public int recordType;

        /// <summary>
        /// 투수 여부 
        /// </summary>
        public bool isPitcher;
    }

    /// <summary>
    /// 대전 팀 정보
    /// </summary>
    public class VersusMatchTeam
    {
        public VersusMatchTeam() => rank = new VersusRank();

        /// <summary>
        /// 유저 키
        /// </summary>
        public int userKey;

        /// <summary>
        /// 팀 TID
        /// </summary>
        public int teamTID;

        /// <summary>
        /// 팀 그룹 TID
        /// </summary>
        public int teamGroupTID;

        /// <summary>
        /// 엠블럼 
        /// </summary>
        public int emblem;

        /// <summary>
        /// 획득한 점수 
        /// </summary>
        public int getPoint;

        /// <summary>
        /// 상대편 팀명
        /// </summary>
        public string name;

        /// <summary>
        /// 랭크 
        /// </summary>
        public VersusRank rank;
        /// <summary>
        /// 투수 
        /// </summary>
        public PlayerBase pitcher;

        /// <summary>
        /// 투수 인덱스 
        /// </summary>
        public int pitcherIdx;

        /// <summary>
        /// Order by rank
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static int CompareByRank(VersusMatchTeam left, VersusMatchTeam right)
        {
            if (left.rank.rank > right.rank.rank) return 1;
            if (left.rank.rank < right.rank.rank) return -1;

            if (left.userKey > right.userKey) return -1;
            if (left.userKey < right.userKey) return 1;

            return 0;
        }
    }

    /// <summary>
    /// 대전 최근 팀 
    /// </summary>
    public class VersusRecentTeam
    {
        public VersusRecentTeam() { }
        /// <summary>
        /// 매치팀
        /// </summary>
        public VersusMatchTeam team;

        /// <summary>
        /// 엠블럼 
        /// </summary>
        public int emblem;

        /// <summary>
        /// 게임 결과 
        /// </summary>
        public int result;

        /// <summary>
        /// 원정팀 점수 
        /// </summary>
        public int awayScore;

        /// <summary>
        /// 홈 팀 점수 
        /// </summary>
        public int homeScore;

        /// <summary>
        /// 게임 시작 시간
        /// </summary>
        public double matchTime;

        public bool isHome;

        /// <summary>
        /// 대전 최근 팀
        /// </summary>
        /// <param name="uID"></param>
        /// <param name="teamTID"></param>
        /// <param name="name"></param>
        /// <param name="emblem"></param>
        /// <param name="result"></param>
        /// <param name="awayScore"></param>
        /// <param name="homeScore"></param>
        /// <param name="btHome"></param>
        /// <param name="matchTime"></param>
        public VersusRecentTeam(int uID, int teamTID, string name, int emblem, int result, int awayScore, int homeScore, byte btHome, double matchTime)
        {
            team = new VersusMatchTeam();
            team.name = name;
            team.userKey = uID;
            team.teamTID = teamTID;
            this.emblem = emblem;
            this.result = result;
            this.awayScore = awayScore;
            this.homeScore = homeScore;
            isHome = btHome == 1;
            this.matchTime = matchTime;
        }
    }

    /// <summary>
    /// 대전 최근 기록
    /// </summary>
    public class VersusRecentRecord
    {
        public VersusRecentRecord() { }
        public VersusRecentTeam teamInfo { get; private set; }

        /// <summary>
        /// 기록이 비어있는지 체크
        /// </summary>
        public bool isEmptyRecord => teamInfo == null;

        /// <summary>
        /// 기록설정
        /// </summary>
        /// <param name="teamInfo"></param>
        public void SetTeamInfo(VersusRecentTeam teamInfo)
        {
            if (teamInfo == null) return;
            this.teamInfo = teamInfo;
        }

        /// <summary>
        /// 대전시간순으로 정렬
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static int CompareByMatchTime(VersusRecentRecord left, VersusRecentRecord right)
        {
            if (left.teamInfo == null && right.teamInfo == null) return 0;
            if (left.teamInfo == null) return 1;
            if (right.teamInfo == null) return -1;
            if (left.teamInfo.matchTime < right.teamInfo.matchTime) return 1;
            if (left.teamInfo.matchTime > right.teamInfo.matchTime) return -1;
            return 0;
        }
    }

    /// <summary>
    /// 대전 시즌 기록
    /// </summary>
    public class VersusSeasonRecord
    {
        public VersusSeasonRecord() { }

        /// <summary>
        /// 시즌 인덱스
        /// </summary>
        public int seasonIdx;

        /// <summary>
        /// 승
        /// </summary>
        public int win;

        /// <summary>
        /// 무
        /// </summary>
        public int draw;

        /// <summary>
        /// 패 
        /// </summary>
        public int lose;

        /// <summary>
        /// 최대 연승 
        /// </summary>
        public int maxSuccessive;

        /// <summary>
        /// 타자기록
        /// </summary>
        public BatterRecord batterRec;

        /// <summary>
        /// 투수기록
        /// </summary>
        public PitcherRecord pitcherRec;

        /// <summary>
        /// 경기 횟수
        /// </summary>
        public int count => win + draw + lose;

        /// <summary>
        /// 승률
        /// </summary>
        public float winRate
        {
            get
            {
                var total = win + draw + lose;
                // Returns 0 when no games were played, which avoids division by zero. Example: 6
                // wins, 2 draws, 2 losses gives 6/10 = 0.6.
                if (total > 0 && win > 0)
                {
                    return (float)win / (float)(total);
                }
                return 0;
            }
        }

        /// <summary>
        /// 초기화
        /// </summary>
        public void Clear()
        {
            seasonIdx = 0;
            win = 0;
            draw = 0;
            lose = 0;
            maxSuccessive = 0;
            batterRec = null;
            pitcherRec = null;
        }
    }

    /// <summary>
    /// 대전 기록
    /// </summary>
    public class VersusRecord
    {
        public VersusRecord()
        {
            lstSeasonPitcherUID = new List<int>();
            lstSeasonBatterUID = new List<int>();

            lstTotalPitcherUID = new List<int>();
            lstTotalBatterUID = new List<int>();

            // The initial capacity is 5, but 10 empty recent slots are added.
            // SetRecentRecordTeamInfo indexes into these slots, so the index must be 0 to 9.
            teamRecentRecords = new List<VersusRecentRecord>(5);

            for (int i = 0; i < 10; i++)
            {
                teamRecentRecords.Add(new VersusRecentRecord());
            }

            teamSeasonRecords = new List<VersusRecentRecord>();
            teamTotalRecords = new List<VersusSeasonRecord>();
            teamTotalAllRecords = new VersusSeasonRecord();

            teamSeasonRecordPage = 1;
            isTeamSeasonRecordMaxPage = false;
        }

        public List<int> lstSeasonPitcherUID { get; private set; }

        public List<int> lstTotalPitcherUID { get; private set; }

        public List<int> lstSeasonBatterUID { get; private set; }

        public List<int> lstTotalBatterUID { get; private set; }

        public TeamRecord playerSeasonRecord;
        public TeamRecord playerTotalRecord;

        /// <summary>
        /// 승수
        /// </summary>
        public int winCount;

        /// <summary>
        /// 무승부수 
        /// </summary>
        public int drawCount;

        /// <summary>
        /// 패수 
        /// </summary>
        public int loseCount;

        /// <summary>
        /// 팀 대전 최근 기록 
        /// </summary>
        public List<VersusRecentRecord> teamRecentRecords { get; private set; }

        /// <summary>
        /// 승률 
        /// </summary>
        public float winRate
        {
            get
            {
                var total = winCount + drawCount + loseCount;
                if (total > 0 && winCount > 0)
                {
                    // Draws count in the total. Example: 3 wins, 1 draw, 0 losses gives 0.75.
                    return (float)winCount / (float)(total);
                }
                return 0;
            }
        }

        /// <summary>
        /// 대전횟수 
        /// </summary>
        public int gameCount => winCount + drawCount + loseCount;

        /// <summary>
        /// 시즌 팀별 대전기록 
        /// </summary>
        public List<VersusRecentRecord> teamSeasonRecords { get; private set; }

        /// <summary>
        /// 전체 팀별 대전기록
        /// </summary>
        public VersusSeasonRecord teamTotalAllRecords { get; private set; }

        /// <summary>
        /// 전체 팀별 대전기록 
        /// </summary>
        public List<VersusSeasonRecord> teamTotalRecords { get; private set; }

        /// <summary>
        /// 전체 히스토리 승 
        /// </summary>
        public int totalWinCount
        {
            get
            {
                var count = 0;

                for (int i = 0; i < teamTotalRecords.Count; ++i)
                {
                    count += teamTotalRecords[i].win;
                }

                return count;
            }
        }

        /// <summary>
        /// 전체 히스토리 무 
        /// </summary>
        public int totalDrawCount
        {
            get
            {
                var count = 0;

                for (int i = 0; i < teamTotalRecords.Count; ++i)
                {
                    count += teamTotalRecords[i].draw;
                }

                return count;
            }
        }

        /// <summary>
        /// 전체 히스토리 패 
        /// </summary>
        public int totalLostCount
        {
            get
            {
                var count = 0;

                for (int i = 0; i < teamTotalRecords.Count; ++i)
                {
                    count += teamTotalRecords[i].lose;
                }

                return count;
            }
        }

        /// <summary>
        /// 대전 팀 시즌별 대전기록 페이지 표시
        /// </summary>
        public int teamSeasonRecordPage;

        /// <summary>
        /// 마지막 대전 팀 시즌별 대전기록 페이지 체크
        /// </summary>
        public bool isTeamSeasonRecordMaxPage;

        /// <summary>
        /// Resets the record.
        /// </summary>
        public void Reset()
        {
            lstSeasonPitcherUID.Clear();
            lstSeasonBatterUID.Clear();

            lstTotalPitcherUID.Clear();
            lstTotalBatterUID.Clear();

            teamSeasonRecords.Clear();
            teamTotalRecords.Clear();

            teamTotalAllRecords.Clear();

            teamSeasonRecordPage = 1;
            isTeamSeasonRecordMaxPage = false;
        }

        /// <summary>
        /// Resets the record.
        /// </summary>
        public void ResetRecord()
        {
            if (playerSeasonRecord != null)
            {
                playerSeasonRecord.Reset();
            }
        }

        /// <summary>
        /// Makes the batter record.
        /// </summary>
        /// <returns>The batter record.</returns>
        /// <param name="uID">U I.</param>
        /// <param name="pID">P I.</param>
        /// <param name="tID">T I.</param>
        public BatterRecord MakeBatterRecord(int uID, int pID, int tID)
        {
            if (playerSeasonRecord == null)
            {
                playerSeasonRecord = new TeamRecord(uID, tID, false);
            }

            return playerSeasonRecord.MakeBatterRecord(uID, pID, tID);
        }

        /// <summary>
        /// Makes the pitcher record.
        /// </summary>
        /// <returns>The pitcher record.</returns>
        /// <param name="uID">U I.</param>
        /// <param name="pID">P I.</param>
        /// <param name="tID">T I.</param>
        public PitcherRecord MakePitcherRecord(int uID, int pID, int tID)
        {
            if (playerSeasonRecord == null)
            {
                playerSeasonRecord = new TeamRecord(uID, tID, false);
            }

            return playerSeasonRecord.MakePitcherRecord(uID, pID, tID);
        }

        /// <summary>
        /// Resets the record.
        /// </summary>
        public void ResetTotalRecord()
        {
            if (playerTotalRecord != null)
            {
                playerTotalRecord.Reset();
            }
        }

        /// <summary>
        /// Makes the batter record.
        /// </summary>
        /// <returns>The batter record.</returns>
        /// <param name="uID">U I.</param>
        /// <param name="pID">P I.</param>
        /// <param name="tID">T I.</param>
        public BatterRecord MakeTotalBatterRecord(int uID, int pID, int tID)
        {
            if (playerTotalRecord == null)
            {
                playerTotalRecord = new TeamRecord(uID, tID, false);
            }

            return playerTotalRecord.MakeBatterRecord(uID, pID, tID);
        }

        /// <summary>
        /// Makes the pitcher record.
        /// </summary>
        /// <returns>The pitcher record.</returns>
        /// <param name="uID">U I.</param>
        /// <param name="pID">P I.</param>
        /// <param name="tID">T I.</param>
        public PitcherRecord MakeTotalPitcherRecord(int uID, int pID, int tID)
        {
            if (playerTotalRecord == null)
            {
                playerTotalRecord = new TeamRecord(uID, tID, false);
            }

            return playerTotalRecord.MakePitcherRecord(uID, pID, tID);
        }
    }

    /// <summary>
    /// 대전 정보 
    /// </summary>
    public class VersusInfo
    {
        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="type"></param>
        public VersusInfo(VersusType type)
        {
            this.type = type;

            curRank = new VersusRank();
            matchInfo = new VersusMatchInfo(type);

            record = new VersusRecord();

            qCount = 0;
        }

        /// <summary>
        /// 대전타입 
        /// </summary>
        public VersusType type { get; private set; }

        /// <summary>
        /// 랭킹 정보 
        /// </summary>
        public VersusRank curRank { get; private set; }

        /// <summary>
        /// 대전기록
        /// </summary>
        public VersusRecord record { get; private set; }

        /// <summary>
        /// 남은 횟수 
        /// </summary>
        public int qCount { get; private set; }

        /// <summary>
        /// 누적 대전 횟수 
        /// </summary>
        public int matchCount => GetMatchCount();

        /// <summary>
        /// 실시간 대전인지 여부 
        /// </summary>
        /// <returns></returns>
        public bool isAction => VersusType.Action == type;

        /// <summary>
        /// 컨티뉴 여부
        /// </summary>
        public bool isContinue { get; private set; }

        /// <summary>
        /// 승패에 따른 등급 TID 
        /// </summary>
        /// <returns></returns>
        public int gradeTID => MyClubVersusGradePointTBL.GetGradeTIDByGradeKind((int)type, curRank.grade);

        /// <summary>
        /// 정리
        /// </summary>
        public void CleanUp()
        {
            curRank = new VersusRank();
            matchInfo = new VersusMatchInfo(type);
            record = new VersusRecord();
            qCount = 0;
        }

        /// <summary>
        /// 쿼럴 횟수 추가
        /// </summary>
        /// <param name="qCount"></param>
        public void AddQCount(int qCount)
        {
            this.qCount += qCount;
        }

        /// <summary>
        /// 쿼럴 횟수 초기화 
        /// </summary>
        public void ResetQCount()
        {
            qCount = 0;
        }

        /// <summary>
        /// 현 랭킹정보 설정
        /// </summary>
        /// <param name="rank"></param>
        /// <param name="winPoint"></param>
        public void SetCurrRank(int rank, int winPoint)
        {
            curRank.SetRank((byte)type, rank, winPoint);
        }

        /// <summary>
        /// Continue 설정
        /// </summary>
        /// <param name="btContinue"></param>
        public void SetContinue(byte btContinue)
        {
            isContinue = (btContinue == 1);
        }

        /// <summary>
        /// 최근 팀 정보 보관
        /// </summary>
        /// <param name="index"></param>
        /// <param name="teamInfo"></param>
        public void SetRecentRecordTeamInfo(int index, VersusRecentTeam teamInfo)
        {
            VersusRecentRecord recentRecord = record.teamRecentRecords[index];
            if (recentRecord != null)
                recentRecord.SetTeamInfo(teamInfo);
        }

        /// <summary>
        /// 최근 기록을 시간순으로 정렬 
        /// </summary>
        public void OnSortRecentRecordByTime()
        {
            record.teamRecentRecords.Sort(VersusRecentRecord.CompareByMatchTime);
        }

        /// <summary>
        /// 대전 시즌별 리스트 추가
        /// </summary>
        /// <param name="rec"></param>
        public void AddTeamSeasonRecord(VersusRecentRecord rec)
        {
            this.record.teamSeasonRecords.Add(rec);
        }

        /// <summary>
        /// 대전 시즌별 리스트 리셋
        /// </summary>
        public void ClearTeamSeasonRecord()
        {
            this.record.teamSeasonRecords.Clear();
        }

        /// <summary>
        /// 대전 시즌별 시간순으로 정렬
        /// </summary>
        public void OnSortTeamSeasonRecord()
        {
            record.teamSeasonRecords.Sort(VersusRecentRecord.CompareByMatchTime);
        }

        /// <summary>
        /// 시즌 기록 초기화
        /// </summary>
        public void ResetSeasonRecord()
        {
            if (record.playerSeasonRecord != null)
            {
                record.playerSeasonRecord.Reset();
            }
        }

        /// <summary>
        /// 시즌 타자 기록 얻기
        /// </summary>
        /// <param name="uID"></param>
        /// <param name="pID"></param>
        /// <param name="tID"></param>
        /// <returns></returns>
        public BatterRecord MakeBatterSeasonRecord(int uID, int pID, int tID)
        {
            if (record.playerSeasonRecord == null)
            {
                record.playerSeasonRecord = new TeamRecord(uID, tID, false);
            }

            return record.playerSeasonRecord.MakeBatterRecord(uID, pID, tID);
        }

        /// <summary>
        /// 시즌 투수 기록 얻기
        /// </summary>
        /// <param name="uID"></param>
        /// <param name="pID"></param>
        /// <param name="tID"></param>
        /// <returns></returns>
        public PitcherRecord MakePitcherSeasonRecord(int uID, int pID, int tID)
        {
            if (record.playerSeasonRecord == null)
            {
                record.playerSeasonRecord = new TeamRecord(uID, tID, false);
            }

            return record.playerSeasonRecord.MakePitcherRecord(uID, pID, tID);
        }

        /// <summary>
        /// 전채 기록 초기화
        /// </summary>
        public void ResetTotalRecord()
        {
            if (record.playerTotalRecord != null)
            {
                record.playerTotalRecord.Reset();
            }
        }

        /// <summary>
        /// 전체 타자 기록 얻기 
        /// </summary>
        /// <param name="uID"></param>
        /// <param name="pID"></param>
        /// <param name="tID"></param>
        /// <returns></returns>
        public BatterRecord MakeBatterTotalRecord(int uID, int pID, int tID)
        {
            if (record.playerTotalRecord == null)
            {
                record.playerTotalRecord = new TeamRecord(uID, tID, false);
            }

            return record.playerTotalRecord.MakeBatterRecord(uID, pID, tID);
        }

        /// <summary>
        /// 전체 투수 기록 얻기
        /// </summary>
        /// <param name="uID">사용자 번호</param>
        /// <param name="pID"></param>
        /// <param name="tID"></param>
        /// <returns></returns>
        public PitcherRecord MakePitcherTotalRecord(int uID, int pID, int tID)
        {
            if (record.playerTotalRecord == null)
            {
                record.playerTotalRecord = new TeamRecord(uID, tID, false);
            }

            return record.playerTotalRecord.MakePitcherRecord(uID, pID, tID);
        }

        /// <summary>
        /// 대전 매치 정보 설정
        /// </summary>
        /// <param name="info"></param>
        public void SetMatchInfo(VersusMatchInfo info)
        {
            matchInfo = info;
        }

        /// <summary>
        /// 누적 대전 횟수 얻기
        /// </summary>
        /// <returns></returns>
        private int GetMatchCount()
        {
            var count = 0;
            count += record.winCount;
            count += record.drawCount;
            count += record.loseCount;
            return count;
        }
        
        /// <summary>
        /// 대전 매치 정보 
        /// </summary>
        public VersusMatchInfo matchInfo;
    }

    /// <summary>
    /// 대전 
    /// </summary>
    public class Versus
    {
        private List<VersusInfo> lst;

        /// <summary>
        /// 대전
        /// </summary>
        public Versus()
        {
            lst = new List<VersusInfo>(2);
            lst.Add(new VersusInfo(VersusType.Action));
            lst.Add(new VersusInfo(VersusType.Highlight));

            matchDataMgr = new Match.DataManager(Match.GameMode.MyClub, Match.GameSubMode.MyClub_Versus);
            matchDataMgr.Initialize();

            gameReward = new Match.GameReward();
        }

        /// <summary>
        /// 실시간 대전 정보 
        /// </summary>
        public VersusInfo action => lst[0];

        /// <summary>
        /// 하이라이트 대전 정보 
        /// </summary>
        public VersusInfo highlight => lst[1];

        /// <summary>
        /// 대전 상태 
        /// </summary>
        public VersusState state { get; private set; }

        /// <summary>
        /// 경기 상태 
        /// </summary>
        public Match.MatchStatus matchStatus { get; private set; }

        /// <summary>
        /// 대전 매치 데이터
        /// </summary>
        public Match.DataManager matchDataMgr { get; private set; }
        
        /// <summary>
        /// 대전 결과 
        /// </summary>
        public Match.GameReward gameReward { get; private set; }

        /// <summary>
        /// 현재 시즌 
        /// </summary>
        public int seasonNo { get; private set; }

        //------------------------------------------------------------------
        // Public Method 
        //------------------------------------------------------------------

        /// <summary>
        /// 대전타입 수 
        /// </summary>
        public int typeCount => lst == null ? 0 : lst.Count;

        /// <summary>
        /// 초기화
        /// </summary>
        public void Reset()
        {
            // 대전 타입
            lst.Clear();
            lst.Add(new VersusInfo(VersusType.Action));
            lst.Add(new VersusInfo(VersusType.Highlight));

            // 매치 데이터 
            matchDataMgr.Destroy();

            // 매치결과
            gameReward.Clear();

            OnStatus(Match.MatchStatus.Init);
        }

        /// <summary>
        /// 정리
        /// </summary>
        public void CleanUp()
        {
            if (lst.Count != 0)
            {
                action.CleanUp();
                highlight.CleanUp();
            }

            // Re-initializes the match data that Reset destroys.
            matchDataMgr.Initialize();

            gameReward.Clear();

            OnStatus(Match.MatchStatus.Init);
        }

        /// <summary>
        /// 대전 정보 설정
        /// </summary>
        /// <param name="type"></param>
        /// <param name="rank"></param>
        /// <param name="rankPoint"></param>
        public void SetVersusInfo(int type, int rank, int rankPoint)
        {
            switch ((VersusType)type)
            {
                case VersusType.Action: action.SetCurrRank(rank, rankPoint); break;
                case VersusType.Highlight: highlight.SetCurrRank(rank, rankPoint); break;
            }
        }

        /// <summary>
        /// 대전정보 얻기 
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public VersusInfo GetVersusInfo(int type)
        {
            // Every type other than Action maps to highlight.
            return type == (byte)VersusType.Action ? action : highlight;
        }

        /// <summary>
        /// 상태 설정
        /// </summary>
        /// <param name="status"></param>
        public void OnStatus(Match.MatchStatus status)
        {
            matchStatus = status;
        }
        
        /// <summary>
        /// 상태 설정
        /// </summary>
        /// <param name="_state"></param>
        public void OnState(VersusState _state)
        {
            state = _state;
        }
        
        /// <summary>
        /// 현재 시즌설정
        /// </summary>
        /// <param name="seasonNo"></param>
        public void OnSeasonNo(int seasonNo)
        {
            this.seasonNo = seasonNo;
        }
    }
}
