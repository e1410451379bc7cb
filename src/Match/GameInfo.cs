/*
 * Holds the state of one baseball match: rule settings copied in by Reset, a GameScoreboard for
 * innings and runs, the out, ball and strike counts, and per-pitch pitch, hit and wild-pitch data.
 * Much of the per-pitch state is not stored here. Steal, foul, hit, hit-by-pitch, bunt-ready,
 * swing-type, strike-zone and plate-result properties read and write
 * Mechanism.Instance.INFO_CONTAINER, and the count and inning setters copy their values into that
 * same shared container. Reset(SetInfo) creates gameScore and listPitching, so it must run before
 * the scoreboard-backed properties, AddScore or AddPitchingData are used. ResetResult clears
 * per-pitch flags but keeps rules, score and counts. ProcessTurnEnd and ChangeInning zero the
 * counts through the same setters, so the full-count rule is applied again each time.
 */
using Mechanism = Gong.Mechanism;
using System.Collections.Generic;
using UnityEngine;
using Gong;
namespace Match
{

    /// <summary>
    /// State is mostly written through methods: the _name(v) methods and the Set... methods are the
    /// public write path for properties whose setters are private.
    /// </summary>
    public class GameInfo
    {
        // 구종 관련 정보 ------------------------------------------------
        private PitchInfo pitchInfo;
        /// <summary>
        /// Replaced whole by SetHitInfo; hitPos, the angle values, hitForce and the slice values
        /// read from whichever value was stored last.
        /// </summary>
        private HitInfo hitInfo;
        /// <summary>
        /// Replaced whole by SetWildPitchInfo; only its pos, lh, lr and power are also copied to
        /// the container.
        /// </summary>
        private WildPitchInfo wildPitchInfo;

        /// <summary>
        /// Does nothing; the rules, the scoreboard and the pitch history are first set by
        /// Reset(SetInfo).
        /// </summary>
        public GameInfo()
        {
        }

        //경기 룰 (카운트 또는 풀카운트)
        public BallCountRule gameRule { get; private set; }

        // 진행 스타일
        public PlayStyle playStyle { get; private set; }

        // 플레이어가 이길 팀의 시작 이닝
        public int passInning { get; private set; }

        // 날씨
        public int weatherTID { get; private set; }
        // 시간
        public int timeTID { get; private set; }

        // DH모드
        public bool isWithDH { get; private set; }

        // 타이브레이킹 최애 대결
        public bool isTieBreaking { get; private set; }

        /// <summary>
        /// Can be written only within this assembly, and Reset does not touch it, so it keeps any
        /// value set earlier.
        /// </summary>
        public bool isAllStar { get; internal set; }

        // 승강전 매치
        public bool isPlacementMatch { get; private set; }

        public bool pause { get; internal set; }

        //이닝 스코어
        public GameScoreboard gameScore { get; private set; }


        //현재 이닝
        public int inning
        {
            // Reads from gameScore, which Reset creates; the setter goes through SetInning so the
            // shared container gets the same value.
            get { return gameScore.inning; }
            set
            {
                SetInning(value);
            }
        }

        //현재 이닝
        public InningType inningType
        {
            // The setter routes through SetInningType, which also sends the value to the container
            // as an int.
            get { return gameScore.inningType; }
            set
            {
                SetInningType(value);
            }
        }
        //인닝 제한(종료 조건)
        public int inningLimit
        {
            get { return gameScore.inningLimit; }
        }

        //인닝 득점
        public int inningScore
        {
            get { return gameScore.inningScore; }
        }

        //종료 이닝
        public int finishInning { get; private set; }

        //종료 이닝 타입
        public InningType finishInningType { get; private set; }

        //Out Count
        public int outCount { get; private set; }

        //Ball Count
        public int ballCount { get; private set; }

        //Strike Count
        public int strikeCount { get; private set; }

        //원정팀 점수
        public int awayScore { get { return gameScore.awayScore; } }

        //홈팀 점수
        public int homeScore { get { return gameScore.homeScore; } }

        //공격 팀 모바일인가?
        public bool mainClient { get; set; }

        //공격 턴(?) 종료 체크
        public bool isAttackThrowEnd { get; set; }

        //============================================================

        public int pitchTID
        {
            // Forwards to the pitchInfo last passed to SetPitchInfo; the other pitch properties
            // below read from it the same way.
            get { return pitchInfo.pitchTID; }
        }

        //투구 위치
        public Vector2 pitchPos
        {
            get { return pitchInfo.pitchPos; }
        }

        //투구 위치
        public Vector2 pitchIndicatorPos
        {
            get { return pitchInfo.indicatorPos; }
        }
        //투구 시작 가이드 위치
        public Vector2 pitchIndicatorStartPos
        {
            get { return pitchInfo.indicatorStartPos; }
        }

        //투구 릴리즈
        public PitchRelease pitchRelease
        {
            get { return pitchInfo.pitchRelease; }
        }

        //부정투구 타입
        public CarelessPitchType carelessPitch
        {
            get { return pitchInfo.carelessPitch; }
        }

        //공 도달 시간
        public float ballReachTime
        {
            get { return pitchInfo.ballReachTime; }
        }
        //공 속도 비율
        public float ballSpeedRatio
        {
            get { return pitchInfo.ballSpeedRatio; }
        }
        //공 무브먼트
        public float ballMovement
        {
            get { return pitchInfo.ballMovement; }
        }

        //견제타입
        public BaseType holdBase { get; private set; }
        /// <summary>
        /// These underscore methods expose the private setters; for container-backed properties
        /// such as isFoul they write straight into Mechanism.Instance.INFO_CONTAINER.
        /// </summary>
        public void _holdBase(BaseType v){holdBase = v;}

        //투구 중인가?
        public bool isPitchStart { get; set; }

        //도루 시도중인가?
        public bool isSteal
        {
            // Steal state has no local copy: these getters read the shared container, which
            // SetStealBase writes.
            get { return Mechanism.Instance.INFO_CONTAINER.IsStealState(); }

        }


        //1to2B 도루 시도중인가?
        public bool steal1Bto2B
        {
            get { return Mechanism.Instance.INFO_CONTAINER.GetIsSteal(Mechanism.StealType.Base1ToBase2); }
        }
        //2to3B 도루 시도중인가?
        public bool steal2Bto3B
        {
            get { return Mechanism.Instance.INFO_CONTAINER.GetIsSteal(Mechanism.StealType.Base2ToBase3); }
        }
        //3toHB 도루 시도중인가?
        public bool steal3BtoHB
        {
            get { return Mechanism.Instance.INFO_CONTAINER.GetIsSteal(Mechanism.StealType.Base3ToBaseH); }
        }

        //1to2B도루 딜레이 시간
        public float stealDelayTime1Bto2B
        {
            get { return Mechanism.Instance.INFO_CONTAINER.GetStealDelayTime(Mechanism.StealType.Base1ToBase2); }
        }
        //2to3B도루 딜레이 시간
        public float stealDelayTime2Bto3B
        {
            get { return Mechanism.Instance.INFO_CONTAINER.GetStealDelayTime(Mechanism.StealType.Base2ToBase3); }
        }
        //3toHB도루 딜레이 시간
        public float stealDelayTime3BtoHB
        {
            get { return Mechanism.Instance.INFO_CONTAINER.GetStealDelayTime(Mechanism.StealType.Base3ToBaseH); }
        }

        //AI 스윙 여부
        public bool aiSwing { get; private set; }
        public void _aiSwing(bool v){aiSwing = v;}

        //AI 번트 여부
        public bool aiBunt { get; private set; }
        public void _aiBunt(bool v){aiBunt = v;}

        //AI의 bat 위치
        public float aiHitPosZ { get; private set; }
        public void _aiHitPosZ(float v){aiHitPosZ = v;}

        //파울 여부
        public bool isFoul { get {return Mechanism.Instance.INFO_CONTAINER.isFoul;  } private set { Mechanism.Instance.INFO_CONTAINER.SetFoul(value); } }
        /// <summary>
        /// isFoul has no backing field here; its getter and setter both use the container, so
        /// _isFoul(v) and SetFoul(v) have the same effect.
        /// </summary>
        public void _isFoul(bool v){isFoul = v;}

        //사구 여부
        public bool isHitByPitch { get {return Mechanism.Instance.INFO_CONTAINER.isHitByPitch;  } private set { Mechanism.Instance.INFO_CONTAINER.SetHitByPitch(value); } }
        public void _isHitByPitch(bool v) { isHitByPitch = v; }

        //고의사구 여부
        public bool isIBB { get; private set; }
        public void _isIBB(bool v){isIBB = v;}

        //스윙여부
        public bool isSwing { get; private set; }
        public void _isSwing(bool v) { isSwing = v; }

        //타격여부
        public bool isHit { get {return Mechanism.Instance.INFO_CONTAINER.isHit;  } private set {  Mechanism.Instance.INFO_CONTAINER.SetHit(value); } }
        /// <summary>
        /// SetHitInfo also writes this flag, taking the value from HitInfo.active.
        /// </summary>
        public void _isHit(bool v) { isHit = v; }

        //번트가능여부
        public bool isBuntReady { get {return Mechanism.Instance.INFO_CONTAINER.isBuntReady; } private set { Mechanism.Instance.INFO_CONTAINER.SetBuntReady(value); } }
        public void _isBuntReady(bool v){isBuntReady = v;}

        //번트타입
        public BuntType buntType { get; private set; }
        public void _buntType(BuntType v){buntType = v;}

        //타격 위치
        public Vector3 hitPos
        {
            // SetHitInfo also copies hitPos, LHValue, LRValue and hitForce to the container; the
            // slice values stay only in hitInfo.
            get { return hitInfo.hitPos; }
        }
        //타격 각도 LeftHand
        public float LHValue
        {
            get { return hitInfo.LHValue; }
        }
        //타격 각도 LeftRight
        public float LRValue
        {
            get { return hitInfo.LRValue; }
        }
        //타격 강도
        public float hitForce
        {
            get { return hitInfo.hitForce; }
        }
        //타격 거리
        public float impactDistance { get; private set; }
        /// <summary>
        /// Held only in this object; SetHitDistance sends a distance to the container and does not
        /// change this value.
        /// </summary>
        public void _impactDistance(float v){impactDistance = v;}

        //슬라이스 여부
        public bool hitSlice
        {
            get { return hitInfo.hitSlice; }
        }

        //타격 각도
        public float sliceAngle
        {
            get { return hitInfo.sliceAngle; }
        }
        //타격 지점
        public float slicePoint
        {
            get { return hitInfo.slicePoint; }
        }
        
        //배트 스윙 타입
        public batter_swing swingType
        {
            get {return Mechanism.Instance.INFO_CONTAINER.swingType;  }
            // Reset and ResetResult set this to batter_swing.none in the container; SetSwingMotion
            // writes this value and strikezoneType in one call.
            set { Mechanism.Instance.INFO_CONTAINER.SetSwingType(value);  }
        }

        //스트라이크존 타입
        public strikezoneArea strikezoneType
        {
            get {return Mechanism.Instance.INFO_CONTAINER.strikezoneType;  }
            set { Mechanism.Instance.INFO_CONTAINER.SetStrikezoneType(value);  }
        }

        //타석 결과
        public HitResult hitResult { 
            // Both casts map by underlying integer value, so a value survives the round trip only
            // if HitResult and Mechanism.HitResult give each member the same number.
            get{return (HitResult)Mechanism.Instance.INFO_CONTAINER.hitResult; }
            private set{ Mechanism.Instance.INFO_CONTAINER.SetHitResult((Mechanism.HitResult)value); }
        }
        public void _hitResult(HitResult v){hitResult = v;}

        /// <summary>
        /// Unlike hitResult, this is kept only here; Reset and ResetResult set it to
        /// TurnResult.Max.
        /// </summary>
        public TurnResult turnResult 
        { 
            get;
            set;
        }
        //스윙 타이밍 결과
        public SwingTiming swingTiming { get; private set; }
        public void _swingTiming(SwingTiming v){swingTiming = v;}

       //접촉거 여부
        public bool isContactMiss{ get; set; }

        public float playerStatusTime{ get; set; }

        public float pitchAndStealTime{ get; set; }
        public float changePlayerTime{ get; set; }
        public float hrModeStartTime{ get; set; }

        //견제 잔여 횟수
        public int remainHoldCount { get; set; }

        //내 멈춤 여부
        public bool isMyPause { get; set; }
        //상대방 멈춤 여부
        public bool isOtherPause { get; set; }

        //수비 패널티
        public float errorFumbleChance { get; set; }
        //터널 수비 패널티
        public float errorTunnelChance { get; set; }

        //수비 좌우 에러 각도
        public float errorLRDegeree { get; set; }
        //수비 상하 에러 각도
        public byte errorLHDegeree { get; set; }
        //수비 파워 에러 타입
        public byte errorPower { get; set; }

        //매치 상태
        public MatchStatus matchStatus { get; set; }
        //투구 히트맵
        public List<PitchingData> listPitching { get; set; }

        //--------------------------------------------
        //와일드 피치 -

        //와일드 피치
        public bool isWildPitch
        {
            // Reads the locally stored active flag; SetWildPitchInfo does not send that flag to
            // the container.
            get { return wildPitchInfo.active; }
        }

        //와일드 피치 시작위치
        public Vector3 wildPitchStartPos
        {
            get { return wildPitchInfo.pos; }
        }

        //와일드 피치 좌우 편차
        public float wildPitchLRDegeree
        {
            get { return wildPitchInfo.lr; }
        }	

        //와일드 피치 상하 편자
        public float wildPitchLHDegeree
        {
            get { return wildPitchInfo.lh; }
        }

        //와일드 피치 파워
        public float wildPitchPower
        {
            get { return wildPitchInfo.power; }
        }
		
        //배터 첫 투구
        public bool batterFirstBall{ get; set; }
        //================================================================================================
        //Public Finction

        //초기화
        public void Reset(SetInfo setInfo)
        {
            // The rules are copied before the counts are zeroed below, so SetBallCount and
            // SetStrikeCount see the new gameRule; under FullCount the counts come out as 3 balls
            // and 2 strikes, not 0 and 0.
            gameRule = setInfo.gameRule;
            playStyle = setInfo.playStyle;
            passInning = setInfo.passInning;
            isWithDH = setInfo.isWithDH;
            isTieBreaking = setInfo.isTieBreaking;
            isPlacementMatch = setInfo.isPlacementMatch;
            weatherTID = setInfo.weatherTID;
            timeTID = setInfo.timeTID;

            //스코어보드
            gameScore = new GameScoreboard();
            // A new scoreboard replaces any earlier one, so score and inning state do not carry
            // over between calls; the inning range comes from setInfo.
            gameScore.Reset(setInfo.startInning, setInfo.endInning);

            //아웃카운트
            SetOutCount(0);
            //스트라이크 카운트
            SetStrikeCount(0);
            //볼카운트
            SetBallCount(0);

            //공격 주체 설정
            mainClient = false;
            //매치 종료
            isAttackThrowEnd = false;

            //투구 초기화
            pitchInfo.Reset();

            //견제타입
            holdBase = BaseType.Max;
            //투구시작상태
            isPitchStart = false;

            //AI 배팅 여부
            aiSwing = false;
            aiBunt = false;
            //파울여부
            isFoul = false;

            //사구여부
            isHitByPitch = false;
            //고의사구여부
            isIBB = false;

            //스윙
            isSwing = false;
            //타격
            isHit = false;

            //번트 가능여부
            isBuntReady = false;

            //타격거리
            impactDistance = 0f;

            //타격결과
            hitResult = HitResult.None;
            //타격결과교체 결과
            turnResult = TurnResult.Max;

            matchStatus = MatchStatus.Max;

            isOtherPause = false;

            // A new list replaces the pitch history, so earlier entries are dropped;
            // ClearPitchingData empties the existing list instead.
            listPitching = new List<PitchingData>();

            swingType = batter_swing.none;
        }

        //결과초기화
        public void ResetResult()
        {
            //매치 종료
            isAttackThrowEnd = false;

            //투구 초기화
            pitchInfo.Reset();

            //견제타입
            holdBase = BaseType.Max;
            //투구시작상태
            isPitchStart = false;

            //AI 배팅 여부
            aiSwing = false;
            // ResetResult clears the same per-pitch state as Reset, but it leaves rules,
            // scoreboard, counts, mainClient, matchStatus, the pause flags and the pitch history
            // as they are, so score and counts survive it.
            aiBunt = false;
            //파울여부
            isFoul = false;

            //사구여부
            isHitByPitch = false;
            //고의사구여부
            isIBB = false;

            //스윙
            isSwing = false;
            //타격
            isHit = false;

            //번트 가능여부
            isBuntReady = false;

            //타격거리
            impactDistance = 0f;

            //타격결과
            hitResult = HitResult.None;
            //타격결과교체 결과
            turnResult = TurnResult.Max;

            swingType = batter_swing.none;
        }

        //점수 획득
        public void AddScore(int value, InningType inningType = InningType.Max)
        {
            // InningType.Max stands for "not given": the runs go to the current half-inning from
            // this.inningType, and any other value credits that half directly.
            if (inningType == InningType.Max)
                gameScore.AddScore(value, this.inningType);
            else
                gameScore.AddScore(value, inningType);
        }


        //아웃카운트 증가
        public void IncOutCount()
        {
            // Capped at 3: at 2 a call gives 3, and at 3 the count stays 3; the container is
            // updated either way.
            if (outCount < 3)
            { outCount += 1; }
            Mechanism.Instance.INFO_CONTAINER.SetOutCount( outCount);
        }

        //아웃카운트 감소
        public void DecOutCount()
        {
            if (outCount > 0)
            { outCount -= 1; }
            Mechanism.Instance.INFO_CONTAINER.SetOutCount( outCount);
        }

        //아웃 카운트 설정
        public void SetOutCount(int value)
        {
            outCount = value;
            Mechanism.Instance.INFO_CONTAINER.SetOutCount( outCount);
        }

        //볼카운트 증가
        public void IncBallCount()
        {
            // Capped at 4 and not subject to the FullCount override in SetBallCount, so under full
            // count one more ball takes the count from 3 to 4.
            if (ballCount < 4)
            { ballCount += 1; }
            Mechanism.Instance.INFO_CONTAINER.SetBallCount( ballCount);
        }

        //볼카운트 감소
        public void DecBallCount()
        {
            // Floored at 0; decrements do not apply the FullCount rule again either.
            if (ballCount > 0)
            { ballCount -= 1; }
            Mechanism.Instance.INFO_CONTAINER.SetBallCount( ballCount);
        }
        // 볼카운트 설정
        public void SetBallCount(int value)
        {
            // Under FullCount the argument is ignored and the count becomes 3, so each
            // SetBallCount(0) from Reset, ProcessTurnEnd or ChangeInning restarts at 3 balls;
            // under any other rule the value is stored as given, with no range check.
            if (gameRule == BallCountRule.FullCount)
                ballCount = 3;
            else
                ballCount = value;

            Mechanism.Instance.INFO_CONTAINER.SetBallCount( ballCount);
        }

        //스트라이크 카운트 증가
        public void IncStrikeCount()
        {
            // Capped at 3; like the ball increment, this bypasses the FullCount setting.
            if (strikeCount < 3)
            { strikeCount += 1; }
            Mechanism.Instance.INFO_CONTAINER.SetStrikeCount( strikeCount);
        }

        //스트라이크 카운트 감소
        public void DecStrikeCount()
        {
            if (strikeCount > 0)
            { strikeCount -= 1; }
            Mechanism.Instance.INFO_CONTAINER.SetStrikeCount( strikeCount);
        }

        // 스트라이크 카운트 설정
        public void SetStrikeCount(int value)
        {
            // Forces 2 strikes under FullCount whatever the argument is; for example, after a
            // StrikeOut, ProcessTurnEnd leaves the next batter at 3 balls and 2 strikes.
            if (gameRule == BallCountRule.FullCount)
                strikeCount = 2;
            else
                strikeCount = value;

            Mechanism.Instance.INFO_CONTAINER.SetStrikeCount( strikeCount);
        }

        //게임 종료 여부 확인
        public bool IsGameEnd()
        {
            // Delegates to the scoreboard, passing the current out count.
            return gameScore.IsGameEnd(outCount);
        }

        //다음 타석 여부 조건
        public bool IsNextBatter()
        {
            // Only None, Strike, Ball and Foul keep the same batter; every other value returns
            // true.
            switch (hitResult)
            {
                case HitResult.None:
                case HitResult.Strike:
                case HitResult.Ball:
                case HitResult.Foul:
                    return false;
                default:
                    return true;
            }
        }

        //결과 카운트 체크
        public void ProcessTurnEnd()
        {
            // The listed plate-ending results zero the counts through the setters, so under
            // FullCount the count goes back to 3 and 2. Strike, Ball, Foul and any result not
            // listed leave the counts alone, and outs are never changed here.
            switch (hitResult)
            {
                case HitResult.Strike: break;
                case HitResult.Ball: break;
                case HitResult.HitByPitch:
                case HitResult.Balls:
                case HitResult.StrikeOut:
                case HitResult.FlyOut:
                case HitResult.BuntOut:
                case HitResult.SacrificeFly:
                case HitResult.SacrificeBunt:
                case HitResult.GroundBall:
                case HitResult.GroundDouble:
                case HitResult.Homerun:
                    SetStrikeCount(0); SetBallCount(0); break;
                case HitResult.Foul: break;
            }
        }

        //이닝 설정
        public void SetInning(int value)
        {
            // Updates the scoreboard first, then the container, so both hold the same inning.
            gameScore.SetInning(value);
            Mechanism.Instance.INFO_CONTAINER.SetInning(value);
        }

        //이닝 타입 설정
        public void SetInningType(InningType value)
        {
            gameScore.SetInningType(value);
            Mechanism.Instance.INFO_CONTAINER.SetInningType((int)value);
        }

        //이닝 교체
        public void ChangeInning()
        {
            // The counts reset before the scoreboard advances; under FullCount the new half starts
            // with 0 outs, 3 balls and 2 strikes.
            SetOutCount(0);
            SetStrikeCount(0);
            SetBallCount(0);
            gameScore.ChangeInning();
        }

        //swing 타입 타격 여부 체크
        public bool IsHit(batter_swing type, bool isFoul)
        {
            // Contact swings, fouls and bunts count as a hit. For miss and miss_out the answer is
            // the isFoul argument, which shadows the property of the same name. Any other swing
            // type, such as none, returns false.
            switch (type)
            {
                case batter_swing.hit_normal:
                case batter_swing.hit_power:
                case batter_swing.hit_homerun_1:
                case batter_swing.hit_homerun_2:
                case batter_swing.foul:
                case batter_swing.bunt_swing:
                case batter_swing.bunt_foul:
                    return true;
                case batter_swing.miss:
                case batter_swing.miss_out:
                    return isFoul;
                default:
                    return false;
            }
        }

        // 투수 견제 초기화
        public void ResetHoldCount()
        {
            // The pick-off allowance comes from the default pitcher table and is cast to int.
            remainHoldCount = (int)DefaultPitcherTBL.GetData(DefaultPitcherData.PitchingPickOffLimit);
        }

        // 투수 견제 횟수 감소
        public void DecHoldCount()
        {
            // Floored at 0, so calls past the limit change nothing: with a limit of 2, three calls
            // leave 0.
            remainHoldCount--;
            if (remainHoldCount < 0)
                remainHoldCount = 0;
        }

        // 투수 견제 가능 여부 체크
        public bool CheckAvailableHold()
        {
            // True only while at least one pick-off remains.
            return remainHoldCount <= 0 ? false : true;
        }

        //투구 데이터 저장
        public void AddPitchingData(Vector2 pos)
        {
            // Records the current hitResult with the given position, so the stored result is
            // whatever was set before this call; listPitching exists only after Reset.
            PitchingData data = new PitchingData();
            data.result = hitResult;
            data.pitchPos = pos;
            listPitching.Add(data);
        }

        //투구 데이터 초기화
        public void ClearPitchingData()
        {
            listPitching.Clear();
        }

        //==============================================================================
        //투구정보 설정

        public void SetPitchInfo(PitchInfo value)
        {
            // Replaces the whole pitch record; the pitch getters read from it until the next call.
            pitchInfo = value;
        }

        public void SetPitchIndicatorStartPos(Vector2 _pos)
        {
            // Changes only the indicator start position inside the stored pitchInfo.
            pitchInfo.indicatorStartPos = _pos;
        }


        public void SetHitByPitch(bool value)
        {
            // Goes through the container-backed property, so the value lands in
            // Mechanism.Instance.INFO_CONTAINER.
            isHitByPitch = value;
        }

        //와일드 피치시
        public void SetWildPitchInfo(WildPitchInfo value)
        {
            // Stored locally for the wild-pitch getters and copied to the container in the same
            // call.
            wildPitchInfo = value;
            //info 내 입력
            Mechanism.Instance.INFO_CONTAINER.SetWildPitchInfo(value.pos, value.lh, value.lr, value.power);
        }

        //견제타입 설정
        public void SetHoldBase(BaseType value)
        {
            holdBase = value;
        }

        //도루정보 설정
        public void SetStealBase(BaseType baseType, bool steal, float delayTime)
        {
            // Keyed by the destination base: Base_2 means 1B to 2B, Base_3 means 2B to 3B, and
            // Base_H means 3B to home.
            Mechanism.StealType type = Mechanism.StealType.Max;
            switch (baseType)
            {
                case BaseType.Base_2: type = Mechanism.StealType.Base1ToBase2; break;
                case BaseType.Base_3: type = Mechanism.StealType.Base2ToBase3; break;
                case BaseType.Base_H: type = Mechanism.StealType.Base3ToBaseH; break;
            }

            // Any other base leaves type at Max and nothing is written, so the steal getters keep
            // their previous values.
            if (type != Mechanism.StealType.Max)
            {
                //info 내 입력
                Mechanism.Instance.INFO_CONTAINER.SetIsSteal(type, steal);
                Mechanism.Instance.INFO_CONTAINER.SetStealDelayTime(type, delayTime);
            }
        }

        //배트 스윙 여부 설정
        public void SetSwing(bool value)
        {
            isSwing = value;
        }

        //타격정보 설정
        public void SetHitInfo(HitInfo value)
        {
            // Stored here for the hit and slice getters; the container gets active as its hit
            // flag, which is what isHit reads, plus position, angles and force.
            hitInfo = value;
            //info 내 입력
            Mechanism.Instance.INFO_CONTAINER.SetHit(value.active);
            Mechanism.Instance.INFO_CONTAINER.SetHitInfo(value.hitPos, value.LHValue, value.LRValue, value.hitForce);
        }

        //타격거리 설정
        public void SetHitDistance(float value)
        {
            //info 내 입력
            Mechanism.Instance.INFO_CONTAINER.SetHitDistance(value);
        }

        //파울여부 설정
        public void SetFoul(bool value)
        {
            //info 내 입력
            Mechanism.Instance.INFO_CONTAINER.SetFoul(value);
        }

        //타석 결과 설정
        public void SetHitResult(HitResult value)
        {
            //info 내 입력
            Mechanism.Instance.INFO_CONTAINER.SetHitResult((Mechanism.HitResult)value);
        }

        //스윙 결과 설정
        public void SetSwingTiming(SwingTiming value)
        {
            // Kept only here; neither Reset nor ResetResult clears it.
            swingTiming = value;
        }

        /// <summary>
        /// Has the same effect as assigning the swingType and strikezoneType properties, done in
        /// one call.
        /// </summary>
        public void SetSwingMotion(batter_swing swingType, strikezoneArea zoneType)
        {
            Mechanism.Instance.INFO_CONTAINER.SetSwingType(swingType);
            Mechanism.Instance.INFO_CONTAINER.SetStrikezoneType(zoneType);
        }
    }
}
