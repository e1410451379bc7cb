/*
 * Acts as the static entry point for a match. Initialize builds the GameManager, the match
 * protocol and a resource loader, applies the game level to the config tables, and may create a
 * simulator. Update and FixedUpdate forward to the GameManager only once loading has finished, and
 * Destroy clears every reference. LoadMatch01 then wires the UI callback, the play module, the
 * client role and the network packet delegates. The nested static classes are shortcuts into the
 * GameManager's state; few of them guard against null, so most need Initialize to have run and
 * Destroy not to have run.
 */
using UnityEngine;
using System.Collections.Generic;
using Net;
using Match.UI;

namespace Match
{
    public static class Instance
    {
        //================================================================
        public static DataManager dataMgr { get; private set; }		// 입력된 데이터를 관리한다.
        /// <summary>
        /// Unlike the other references this one has a public setter, and every accessor below reads
        /// it again on each call, so replacing it redirects all of them.
        /// </summary>
        public static GameManager gameMgr { get; set; }             // 게임 전반을 관리한다.
        public static MatchProtocol matchProtocol { get; private set; }	// 매치 서버 통신
        public static MatchSimulator matchSimulator { get; private set; }

        //================================================================
        // Resources.Load와 GameObject.Find 대체예용
        public static RescLoader rescLoader { get; private set; }

        //================================================================
        // GameManager의 맴버가 null일 경우 체크
        //================================================================
        public static GameInfo gameInfo
        {
            // Null-safe, but MatchInfo members that go through it still throw when it returns
            // null, because they dereference the result.
            get { return gameMgr == null ? null : gameMgr.gameInfo; }
        }
        public static GameInterface gameInterface
        {
            get { return gameMgr == null ? null : gameMgr.gameInterface; }
        }

        //================================================================
        // public
        //================================================================
        public static bool isLoading
        {
            // True only while a loader exists and reports not done; with no loader it is false and
            // never blocks updates.
            get { return rescLoader != null && !rescLoader.isDone; }
        }

        /// <summary>
        /// The references are assigned before GameManager.Initialize runs, so they stay set even
        /// when this returns false.
        /// </summary>
        public static bool Initialize(DataManager data, RescLoader loader = null, bool simulator = false)
        {
            dataMgr = data;
            gameMgr = new GameManager();
            matchProtocol = new MatchProtocol(gameMgr);
            rescLoader = loader == null ? new RescLoader() : loader;

            // The level is pushed to both config tables before GameManager.Initialize runs.
            GameLevel gameLevel = data.setInfo.gameLevel;
            GameConfigTBL.SetLevel(gameLevel);
            GlobalConstTBL.SetLevel(gameLevel);

            // 경기 관련 함수
            if (!gameMgr.Initialize(data, simulator))
                return false;

            // A simulator run always gets a quick simulator that does not continue; highlight
            // modules get a highlight simulator that continues when the loader says so; any other
            // case leaves matchSimulator unchanged, which is null after Destroy.
            if (simulator)
            {
                CreateMatchSimulator(SimulatorType.Quick, false);
            }
            else if (dataMgr.moduleType == PlayModuleType.SingleHighlight || dataMgr.moduleType == PlayModuleType.NetHighlight)
            {
                // dataMgr.gameLoader is dereferenced here without the null check that LoadMatch01
                // makes.
                CreateMatchSimulator(SimulatorType.Highlight, dataMgr.gameLoader.isContinue);
            }

            return true;
        }

        /// <summary>
        /// Replaces any existing simulator. Only Highlight gets the subclass; every other type uses
        /// the base class and receives the type through Initialize.
        /// </summary>
        public static void CreateMatchSimulator(SimulatorType type, bool isContinue)
        {
            switch (type)
            {
                case SimulatorType.Highlight:
                    matchSimulator = new MatchSimulatorHighlight();
                    break;
                default:
                    matchSimulator = new MatchSimulator();
                    break;
            }
            matchSimulator.Initialize(gameMgr, type);
            // ContinueHighlight is called whenever isContinue is set, whatever the simulator type.
            if (isContinue)
                matchSimulator.ContinueHighlight();
        }

        /// <summary>
        /// Passes through the loader's result; rescLoader is not null-checked, so Initialize must
        /// have run first.
        /// </summary>
        public static bool Loading()
        {
            // 로딩이 완료되지 않아선 안되는 로직
            if (!rescLoader.Loading())
                return false;

            return true;
        }

        /// <summary>
        /// The GameManager is destroyed first, while it is still reachable, and then every static
        /// reference is cleared, so later calls to the unguarded accessors throw.
        /// </summary>
        public static void Destroy()
        {
            if (gameMgr != null)
                gameMgr.Destroy();
            gameMgr = null;
            dataMgr = null;
            matchProtocol = null;
            matchSimulator = null;
            rescLoader = null;
        }

        /// <summary>
        /// While the loader is busy, the match logic does not advance.
        /// </summary>
        public static void Update()
        {
            if (gameMgr != null && !isLoading)
                gameMgr.Update();
        }

        public static void FixedUpdate()
        {
            if (gameMgr != null && !isLoading)
                gameMgr.FixedUpdate();
        }

        public static void OnDrawGizmos()
        {
        }

        //----------------------------------------------------------------
        // GameManager 변수 관련
        public static PlayModuleType playModuleType { get { return gameMgr.curModuleType; } }
        /// <summary>
        /// This and the team shortcuts below dereference gameMgr directly and throw a
        /// NullReferenceException before Initialize or after Destroy.
        /// </summary>
        public static bool isNetworkGame { get { return gameMgr.isNetworkGame; } }

        //----------------------------------------------------------------
        // GameInfo 변수 관련
        public static GameScoreboard gameScore { get { return gameMgr.gameInfo.gameScore; } }
        public static Team attackTeam { get { return gameMgr.attackTeam; } }
        public static Team defenseTeam { get { return gameMgr.defenseTeam; } }
        public static Team awayTeam { get { return gameMgr.awayTeam; } }
        public static Team homeTeam { get { return gameMgr.homeTeam; } }


        //================================================================
        /// <summary>
        /// 경기 시작을 알리는 Call 함수 ( 외부 경기 매니저에서 Call )
        /// </summary>
        /// <param name="dg">Main-Scene의 OnGetModuleUI 함수가 사용된다.</param>
        public static void LoadMatch01(dgOnGetModuleUI dg)
        {
            // Match-Scene의 UI 생성이 완료되면 받아서 ModuleUI 세팅을 한다.
            gameMgr.gameModuleUI.onGetModuleUI = dg;

            // 모듈 타입에 따른 플레이 모듈 변경
            ChangePlayModule(dataMgr.moduleType, true);

            // A local game makes this client the main client; every other game clears the flag.
            if (Instance.MatchInfo.isLocalGame)
                gameMgr.gameInfo.mainClient = true;
            else
                gameMgr.gameInfo.mainClient = false;

            // 네트워크 모드일 경우 리시브 이벤트 연결한다.
            OnLinkProtocol();

            // The loader is optional; when present, its saved state is applied to the freshly
            // configured manager.
            if (dataMgr.gameLoader != null)
                dataMgr.gameLoader.ApplyMatchGame(gameMgr, false);
        }

        //================================================================
        public static void OnLinkProtocol()
        {
            // Without a GameKeeper, no packet delegates are linked.
            if (gameMgr.gameKeeper == null) return;
            // The GameKeeper delegates are static, so any mode or submode that assigns nothing
            // below keeps whatever was linked before.
            switch (Instance.MatchInfo.gameMode)
            {
                case GameMode.QuickMatch:
                case GameMode.MyClub:
                    {
                        // QuickMatch and MyClub share this submode switch; submodes other than
                        // Versus and Season assign nothing.
                        switch (Instance.MatchInfo.gameSubMode)
                        {
                            // For Versus, a placement match skips linking entirely, and a
                            // non-highlight play type also assigns nothing.
                            case GameSubMode.MyClub_Versus:
                                {
                                    // 순수 승부경기 패킷 중 1회 예외를 둔다.
                                    if (gameMgr.gameInfo.isPlacementMatch)
                                        break;
                                    if (gameMgr.playType == PlayType.Highlight)
                                    {
                                        // Turn end and game end use the same sender.
                                        GameKeeper.onSendTurnEnd = Net.GProtocol.OnSend_N_VERSUS_HIGHLIGHT_INGAME_TURNEND;
                                        GameKeeper.onSendGameEnd = Net.GProtocol.OnSend_N_VERSUS_HIGHLIGHT_INGAME_TURNEND;
                                        // 승부경기 수비 교체 패킷 전달
                                        GameKeeper.onSendPlayerChange = Net.GProtocol.OnSend_R_VERSUS_HIGHLIGHT_INGAME_PLAYER_CHANGE;
                                        // 승부경기에서는 수비 교체가 필요하지 않음
                                        GameKeeper.onRecvPlayerChange = null;

                                        // 하이라이트 스킵 패킷 전달
                                        GameKeeper.onSendInningChange = Net.GProtocol.OnSend_N_VERSUS_HIGHLIGHT_INGAME_SKIPPED;
                                        // Versus highlight clears both receive handlers, so only
                                        // outgoing notices are linked.
                                        GameKeeper.onRecvInningChange = null;

                                        // 승부경기는 공수 교대시에는 패킷을 요청하지 않음
                                        GameKeeper.onSendPlayType = null;
                                    }
                                }
                                break;

                            case GameSubMode.MyClub_Season:
                                {
                                    // As in Versus, one sender serves both turn end and game end.
                                    GameKeeper.onSendTurnEnd = Net.GProtocol.OnSend_N_SEASON_INGAME_TURNEND;
                                    GameKeeper.onSendGameEnd = Net.GProtocol.OnSend_N_SEASON_INGAME_TURNEND;
                                    // 시즌경기 수비 교체 패킷
                                    GameKeeper.onSendPlayerChange = Net.GProtocol.OnSend_R_SEASON_INGAME_PLAYER_CHANGE;
                                    GameKeeper.onRecvPlayerChange = Net.GProtocol.OnRecv_A_SEASON_INGAME_PLAYER_CHANGE;

                                    // 하이라이트 모드일 경우
                                    if (gameMgr.playType == PlayType.Highlight)
                                    {
                                        // In highlight play, an inning change sends a skip notice
                                        // and has no receive handler; otherwise a request and
                                        // response pair is linked.
                                        GameKeeper.onSendInningChange = Net.GProtocol.OnSend_N_SEASON_INGAME_SKIPPED;
                                        GameKeeper.onRecvInningChange = null;
                                    }
                                    else
                                    {
                                        GameKeeper.onSendInningChange = Net.GProtocol.OnSend_R_SEASON_INGAME_INNING_CHANGE;
                                        GameKeeper.onRecvInningChange = Net.GProtocol.OnRecv_A_SEASON_INGAME_INNING_CHANGE;
                                    }

                                    // Unlike Versus, Season always links the play-type change
                                    // sender.
                                    GameKeeper.onSendPlayType = Net.GProtocol.OnSend_N_SEASON_INGAME_PLAYTYPE_CHANGE;
                                }
                                break;
                        }
                    }
                    break;

                // League links the same set of delegates as Season with league packets, regardless
                // of submode.
                case GameMode.League:
                    {
                        GameKeeper.onSendTurnEnd = Net.GProtocol.OnSend_N_LEAGUE_INGAME_TURNEND;
                        GameKeeper.onSendGameEnd = Net.GProtocol.OnSend_N_LEAGUE_INGAME_TURNEND;
                        // 시즌경기 수비 교체 패킷
                        GameKeeper.onSendPlayerChange = Net.GProtocol.OnSend_R_LEAGUE_INGAME_PLAYER_CHANGE;
                        GameKeeper.onRecvPlayerChange = Net.GProtocol.OnRecv_A_LEAGUE_INGAME_PLAYER_CHANGE;

                        // 하이라이트 모드일 경우
                        if (gameMgr.playType == PlayType.Highlight)
                        {
                            GameKeeper.onSendInningChange = Net.GProtocol.OnSend_N_LEAGUE_INGAME_SKIPPED;
                            GameKeeper.onRecvInningChange = null;
                        }
                        else
                        {
                            GameKeeper.onSendInningChange = Net.GProtocol.OnSend_R_LEAGUE_INGAME_INNING_CHANGE;
                            GameKeeper.onRecvInningChange = Net.GProtocol.OnRecv_A_LEAGUE_INGAME_INNING_CHANGE;
                        }

                        GameKeeper.onSendPlayType = Net.GProtocol.OnSend_N_LEAGUE_INGAME_PLAYTYPE_CHANGE;
                    }
                    break;
            }
        }

        // 플레이 유형 변경 함수
        public static void ChangePlayModule(PlayModuleType moduleType, bool force = false)
        {
            // force is passed through unchanged; LoadMatch01 calls this with true.
            gameMgr.ChangeModule(moduleType, force);
        }

        //----------------------------------------------------------------
        // GameInterface 함수
        public static void OnBack()
        {
            // A network game exits on back; any other game pauses instead.
            if (gameMgr.isNetworkGame)
                gameMgr.gameInterface.OnGameExit();
            else
                gameMgr.gameInterface.OnGamePause();
        }

        public static void AttachDelegate(string key, GameInterface.dgOnInterface onInterface)
        {
            gameMgr.gameInterface.AttachDelegate(key, onInterface);
        }

        //----------------------------------------------------------------
        // GameSound  함수
        public static void PlaySound(EffectSoundType soundType)
        {
            // The only GameManager forwarder here that checks for null; before Initialize or after
            // Destroy it does nothing.
            if (gameMgr != null && gameMgr.gameSound != null)
                gameMgr.gameSound.PlaySound(soundType);
        }

        public static Player GetPlayer(E_PLAYER_POSITION position)
        {
            return gameMgr.playerMgr.GetPlayer(position);
        }

        public static void OnChangePlayer(List<ChangeData> lstDatas)
        {
            gameMgr.gameInterface.OnChangePlayerComplete(lstDatas);
        }

        public static class MatchInfo
        {
            /// <summary>
            /// Checks only gameInfo, so call it before reading the gameInfo-based members below,
            /// which dereference it without a check.
            /// </summary>
            public static bool isValid { get { return Instance.gameInfo != null; } }

            // 정보
            public static GameMode gameMode { get { return Instance.dataMgr == null ? GameMode.None : Instance.dataMgr.gameMode; } }
            /// <summary>
            /// gameMode and gameSubMode fall back to None when no DataManager is set.
            /// </summary>
            public static GameSubMode gameSubMode { get { return Instance.dataMgr == null ? GameSubMode.None : Instance.dataMgr.gameSubMode; } }

            // 변수
            public static int inning { get { return Instance.gameInfo.inning; } }
            public static InningType inningType { get { return Instance.gameInfo.inningType; } }
            public static int inningLimit { get { return Instance.gameInfo.inningLimit; } }
            public static int inningScore { get { return Instance.gameInfo.inningScore; } }
            public static int strikeCount { get { return Instance.gameInfo.strikeCount; } }
            public static int ballCount { get { return Instance.gameInfo.ballCount; } }
            public static int outCount { get { return Instance.gameInfo.outCount; } }

            // 플레이 유형
            public static bool isLocalGame { get { return Instance.gameMgr.isLocalGame; } }
            public static bool isManualGame { get { return Instance.gameMgr.isManualGame; } }
            public static bool isViewGame { get { return Instance.gameMgr.isViewGame; } }
            public static bool isHighlightGame { get { return Instance.gameMgr.isHighlightGame; } }

            // 룰 설정
            public static bool isWithDH
            {
                get { return Instance.gameMgr.isWithDH; }
            }
            public static bool isAllStar
            {
                get { return Instance.gameMgr.isAllStar; }
            }
            public static bool isCatcherLead
            {
                get { return Instance.gameMgr.isCatcherLead; }
            }
            public static bool isAutoPredict
            {
                get { return Instance.gameMgr.isAutoPredict; }
                // Writes straight through to the GameManager flag.
                set { Instance.gameMgr.isAutoPredict = value; }
            }
            public static bool isAutoTracking
            {
                get { return Instance.gameMgr.isAutoTracking; }
            }

            public static bool isAutoDefense
            {
                get { return Instance.gameMgr.isAutoDefense; }
            }

            public static bool isAutoRunning
            {
                get { return Instance.gameMgr.isAutoRunning; }
            }

            // 점수
            public static int awayScore { get { return Instance.gameScore.awayScore; } }
            public static int homeScore { get { return Instance.gameScore.homeScore; } }


            // 투구 위치
            public static Vector2 pitchPos { get { return Instance.gameInfo.pitchPos; } }
            public static float ballReachTime { get { return Instance.gameInfo.ballReachTime; } }

            // 배트 타격 지점
            public static Vector2 hitIndicatorPos
            {
                get { return Instance.gameMgr.gameAct.batting.hitIndicatorPos; }
                // Goes through SetHitIndicatorPos instead of assigning the value, so the batting
                // logic handles the new position.
                set { Instance.gameMgr.gameAct.batting.SetHitIndicatorPos(value); }
            }

            // 타자가 예측해야 할 위치
            public static Vector2 autoTrackingPos { get { return Instance.gameMgr.gameAct.batting.autoTrackingPos; } }

            public static Vector2 predictionPos
            {
                get { return Instance.gameMgr.gameAct.batting.predictionPos; }
                set { Instance.gameMgr.gameAct.batting.SetPredictionPos(value); }
            }
            public static float predictionBoxSize { get { return Instance.gameMgr.gameAct.batting.predictionSize; } }
            public static bool isPredictionHit { get { return Instance.gameMgr.gameAct.batting.isPredictionHit; } }

            // 스윙시 넘긴 위치 정보
            public static Vector2 pitchIndicatorPos { get { return Instance.gameInfo.pitchIndicatorPos; } }

            public static BaseType holdBase { get { return Instance.gameInfo.holdBase; } }

            // 투구 시작/종료
            public static bool isPitchStart { get { return Instance.gameInfo.isPitchStart; } }

            // 스윙과 히트 판정
            public static bool isSwing { get { return Instance.gameInfo.isSwing; } }
            public static bool isHit { get { return Instance.gameInfo.isHit; } }

            // 보내기 번트 모션 시작 여부
            public static bool isBuntReady { get { return Instance.gameInfo.isBuntReady; } }

            // 타구 위치, 파워, 각도
            public static Vector3 hitPos { get { return Instance.gameInfo.hitPos; } }
            public static float LHValue { get { return Instance.gameInfo.LHValue; } }
            public static float LRValue { get { return Instance.gameInfo.LRValue; } }
            public static float hitForce { get { return Instance.gameInfo.hitForce; } }

            // 타구 날라가는 거리(홈런결정)
            public static float impactDistance { get { return Instance.gameInfo.impactDistance; } }

            // 슬라이스 배팅 여부
            public static bool hitSlice { get { return Instance.gameInfo.hitSlice; } }
            public static float sliceAngle { get { return Instance.gameInfo.sliceAngle; } }
            public static float slicePoint { get { return Instance.gameInfo.slicePoint; } }

            // 타자 배팅 자세
            public static batter_swing swingType { get { return Instance.gameInfo.swingType; } }

            // 경기 진행에 필요한 함수
            public static HitResult hitResult { get { return Instance.gameInfo.hitResult; } }
            public static TurnResult turnResult { get { return Instance.gameInfo.turnResult; } }

            public static SwingTiming swingTiming { get { return Instance.gameInfo.swingTiming; } }
            public static bool isContactMiss { get { return Instance.gameInfo.isContactMiss; } }

            public static float playerStatusTime { get { return Instance.gameInfo.playerStatusTime; } }
            public static float pitchAndStealTime { get { return Instance.gameInfo.pitchAndStealTime; } }
            public static float changePlayerTime { get { return Instance.gameInfo.changePlayerTime; } }
            public static float hrModeStartTime { get { return Instance.gameInfo.hrModeStartTime; } }

            // runner 진행에 필요한 함수
            public static int remainHoldCount { get { return Instance.gameInfo.remainHoldCount; } }

            public static bool isMyPause { get { return Instance.gameInfo.isMyPause; } }
            public static bool isOtherPause { get { return Instance.gameInfo.isOtherPause; } }

            public static MatchStatus matchStatus { get { return Instance.gameInfo.matchStatus; } }

            public static bool isSteal { get { return Instance.gameInfo.isSteal; } }
            public static bool isSteal1B { get { return Instance.gameInfo.steal1Bto2B; } }
            public static bool isSteal2B { get { return Instance.gameInfo.steal2Bto3B; } }
            public static bool isSteal3B { get { return Instance.gameInfo.steal3BtoHB; } }

            // 투구 정보 (구위, 구질)
            public static List<PitchingData> listPitching { get { return Instance.gameInfo.listPitching; } }

            public static GameStateType gameState
            {
                get { return Instance.gameMgr.GetGameState(); }
                // Always passes false as the second argument to SetGameState.
                set { Instance.gameMgr.SetGameState(value, false); }
            }

            public static GameSituation gameSituation { get { return Instance.gameMgr.gameSituation; } }

            // 경기를 강제로 일시정지 시킬경우
            public static bool pause
            {
                get { return Instance.gameMgr.gameInfo.pause; }
                set
                {
                    // The setter does not write gameInfo.pause itself; the getter reads that flag,
                    // so it changes only as OnPause updates it.
                    Instance.gameMgr.gameInterface.OnPause(value);
                }
            }

            public static bool mainClient { get { return Instance.gameInfo.mainClient; } }
        }

        public static class StadiumInfo
        {
            /// <summary>
            /// Checks only stadiumMgr; gameMgr must already be set.
            /// </summary>
            public static bool isValid { get { return Instance.gameMgr.stadiumMgr != null; } }
            public static GameObject goStadium { get { return Instance.gameMgr.stadiumMgr.stadiumObject; } }
            public static StadiumData data { get { return Instance.gameMgr.stadiumMgr.stadiumData; } }
        }

        public static class Ball
        {
            public static BallType ballType { get { return Instance.gameMgr.ballMgr.ballType; } }
            public static Vector3 position { get { return Instance.gameMgr.ballMgr.GetBallPos(); } }
            /// <summary>
            /// Casts the ball manager's spline origin to Vector3.
            /// </summary>
            public static Vector3 zeroPosition { get { return (Vector3)Instance.gameMgr.ballMgr.splineZeroPos; } }
            /// <summary>
            /// Passes ratio to the spline unchanged.
            /// </summary>
            public static Vector3 FindPosition(float ratio) { return Instance.gameMgr.ballMgr.splineBall.FindPosition(ratio); }

            /// <summary>
            /// Looks up a stored impact position by index in the ball physics.
            /// </summary>
            public static Vector3 GetImpactPosition(int index)
            {
                return Instance.gameMgr.ballMgr.ballPhysics.GetImpactPosition(index);
            }
        }

        public static class Camera
        {
            /// <summary>
            /// Reads the number of the camera view currently shown.
            /// </summary>
            public static int curViewCameraNo { get { return Instance.gameMgr.gameCamera.curViewCameraNO; } }

            public static bool isActiveName { get { return Instance.gameMgr.gameCamera.isActiveName; } }
        }

        public static class MatchFunc
        {
            // 주자를 잡기 위해 threw 를 들이 대었다.
            public static void OnStealThrow()
            {
                // Forwarded to the game interface, which reacts to the throw.
                Instance.gameMgr.gameInterface.OnStealThrow();
            }
        }
    }
}
