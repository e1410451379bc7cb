/*
 * Runs the local side of a networked match by overriding the per-state enter and update hooks of
 * BasePlayModule. When a state's display time or action limit runs out on the shared timer, most
 * hooks deactivate the timer so they act only once, and report the result through MatchProtocol as
 * a match status or action message; only a few hooks advance the state locally with SetGameState.
 * Initialize must run first: it reports the player status and gives the local team Player control.
 * OnUpdate also tracks how long the screen has gone without a touch during play, and after a
 * table-driven time it hands over to the NetView module.
 */
using UnityEngine;


namespace Match
{
    using Gong.Mechanism;
    // ネットゲーム対戦中　モジュール
    public class NetPlayModule : BasePlayModule
    {
        /// <summary>
        /// Read through Instance on every access, so it always uses the protocol object Instance
        /// currently holds.
        /// </summary>
        private MatchProtocol matchProtocol { get { return Instance.matchProtocol; } }

        /// <summary>
        /// Seconds of unscaled time since the last frame with a touch. It is compared against
        /// VsUser_WatchGame_ConversionTime.
        /// </summary>
        private float touchTime = 0.0f; // 見るボタンの計算用

        public NetPlayModule() : base() { }

        public override bool Initialize(GameManager gm)
        {
            base.Initialize(gm);
            // A matchStatus of Max leads to a Loading report and the pre-game wait camera. Any
            // other value reports Play and gives Player control to whichever side is the local
            // team.
            if (gameInfo.matchStatus == MatchStatus.Max)
            {
                // ステータスの送信
                matchProtocol.OnSend_N_PLAYER_STATUS(MatchPlayerStatus.Loading);
                gameCamera.ActiveCamera(CameraType.GameStart_Wait_01, false, null);
            }
            else
            {
                matchProtocol.OnSend_N_PLAYER_STATUS(MatchPlayerStatus.Play);
                // Only the local side is switched to Player control; the other team keeps its
                // current controlType.
                if (attackTeam.isMyTeam)
                {
                    attackTeam.controlType = ControlType.Player;
                }
                else
                {
                    defenseTeam.controlType = ControlType.Player;
                }
            }
            return true;
        }

        public override void Destroy()
        {
        }
        public override PlayModuleType GetModuleType()
        {
            return PlayModuleType.NetPlay;
        }

        protected override float CalcTimeScale(GameStateType state)
        {
            // Ready2Hit and ThrowWait share Versus_Speed, and Throw uses Versus_Throw_Speed. Every
            // other state falls through to Versus_Defense_Speed.
            switch (state)
            {
                // プレイヤーが操作中
                case GameStateType.Ready2Hit:   // ピッチャ操作中
                case GameStateType.ThrowWait:
                    return GameSpeedTBL.GetData(GameSpeedType.Versus_Speed);
                case GameStateType.Throw:       // 送球動作中
                    return GameSpeedTBL.GetData(GameSpeedType.Versus_Throw_Speed);

                // 待ち状態
                default:                        // それ以外はリーダーの応答待ち
                    return GameSpeedTBL.GetData(GameSpeedType.Versus_Defense_Speed);
            }
        }

        public override void OnEnter(GameStateType state)
        {
            base.OnEnter(state);
            // Runs after the base entry so that the per-state speed is the value left in
            // Time.timeScale.
            Time.timeScale = CalcTimeScale(state);
        }

        public override void OnUpdate(GameStateType state)
        {
            base.OnUpdate(state);

            // Reads the manager's current state rather than the state argument. In the listed
            // intro, lineup and highlight states, touchTime is neither reset nor advanced.
            switch (Module.gameMgr.GetGameState())
            {
                case GameStateType.None:
                case GameStateType.StartWait:
                case GameStateType.Wait:
                case GameStateType.MatchInfo:
                case GameStateType.StadiumInfo:
                case GameStateType.CasterInfo:
                case GameStateType.WeatherInfo:
                case GameStateType.PreviousInfo:
                case GameStateType.DefenseLineupInfo:
                case GameStateType.PitcherAdmission:
                case GameStateType.AttackLineupInfo:
                case GameStateType.MissionGamePlayInfo:
                case GameStateType.HighlightAwayLineup:
                case GameStateType.HighlightAwayPitcher:
                case GameStateType.HighlightHomeLineup:
                case GameStateType.HighlightHomePitcher:
                    break;
                default:
                    // 画面タッチを監視する
                    if (Input.touchCount > 0)
                    {
                        // The reset comes before the comparison, so a frame with a touch can never
                        // trigger the switch.
                        touchTime = 0f;
                    }
                    // Example: if the table value were 10, play would switch to NetView once more
                    // than 10 unscaled seconds pass without any touch.
                    if (touchTime > IngameCommonTBL.GetData(IngameCommonData.VsUser_WatchGame_ConversionTime))
                    {
                        // 見る設定テーブルの切り替えを要求
                        touchTime = 0f;
                        Module.gameMgr.ChangeModule(PlayModuleType.NetView, true);
                    }
                    else
                    {
                        // Unscaled time keeps the timeout independent of the Time.timeScale values
                        // set in OnEnter.
                        touchTime += Time.unscaledDeltaTime;
                    }
                    break;
            }
        }

        public override void OnExit(GameStateType state)
        {
            base.OnExit(state);
        }

        protected override void OnUpdateAttackLineupInfo()
        {
            if (timer.Active)
            {
                // Deactivating the timer makes this branch fire only once. Without a mission the
                // intro is reported complete at once; with a mission the state moves locally to
                // MissionGamePlayInfo, which reports completion later.
                if (GetPlayTime(GameStateType.AttackLineupInfo) < timer.Time)
                {
                    timer.Active = false;

                    // ミッションを行う場合は時間を止める
                    if (Instance.dataMgr.gameMission.isUseMission == false)
                    {
                        matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.IntroComplete);
                    }
                    else
                    {
                        Module.gameMgr.SetGameState(GameStateType.MissionGamePlayInfo);
                    }
                }
            }
        }

        protected override void OnEnterMissionGamePlayInfo()
        {
            // ミッションを行わない場合はここを通過してしまうので通知する
            if (Instance.dataMgr.gameMission.isUseMission == false)
            {
                // IntroComplete is sent on entry only when missions are off. When missions are on,
                // OnUpdateMissionGamePlayInfo sends it after the display time.
                matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.IntroComplete);
            }
        }

        protected override void OnUpdateMissionGamePlayInfo()
        {
            // 兼用なので、演出の表示時間を超えたら進行を送る
            if (GetPlayTime(GameStateType.MissionGamePlayInfo) < timer.Time)
            {
                timer.Active = false;
                matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.IntroComplete);
            }
        }

        protected override void OnEnterBatterAdmission()
        {
            base.OnEnterBatterAdmission();
            // The hold count starts fresh at each batter admission.
            gameInfo.ResetHoldCount();
        }

        protected override void OnUpdateBatterAdmission()
        {
            if (timer.Active)
            {
                if (GetPlayTime(GameStateType.BatterAdmission) < timer.Time)
                {
                    timer.Active = false;
                    matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.BatterAdmissionComplete);
                }
            }
        }

        protected override void OnEnterReady2Hit()
        {
            base.OnEnterReady2Hit();

            // 現在はクライアントに制球権が不明なので常に送るようにする
            float limit = IngameCommonTBL.GetData(IngameCommonData.VsUser_ActionLimitTime);
            // Shows the full limit as the countdown on entry, before any update has subtracted
            // elapsed time.
            gameInfo.pitchAndStealTime = limit;
            matchProtocol.OnSend_N_MATCH_SWITCH_DEFFORM();
        }

        protected override void OnUpdateReady2Hit()
        {
            // While paused, the method returns before the countdown, so neither pitchAndStealTime
            // nor the timeout changes.
            if (Module.gameMgr.gameInfo.pause)
            {
                return;
            }

            float limit = IngameCommonTBL.GetData(IngameCommonData.VsUser_ActionLimitTime);
            // Remaining action time. Example: with a limit of 15 and a timer of 4, the value is
            // 11; it goes negative once the timer passes the limit.
            gameInfo.pitchAndStealTime = limit - timer.Time;
            if (gameInfo.isPitchStart == false)
            {
                if (timer.Active && limit < timer.Time)
                {
                    timer.Active = false;
                    // On timeout before a pitch has started, a locally controlled defense pitches
                    // automatically through the "OnPitch" delegate. Otherwise the state moves to
                    // ThrowWait.
                    if (defenseTeam.isControl)
                    {
                        gameAct.pitching.CatcherLead();
                        gameInterface.ExeDelegate("OnPitch");
                    }
                    else
                    {
                        Module.gameMgr.SetGameState(GameStateType.ThrowWait);
                    }
                }
            }
        }

        protected override void OnEnterThrowRelease()
        {
            base.OnEnterThrowRelease();

            // 現在はクライアントに制球権が不明なので常に送るようにする
            float limit = IngameCommonTBL.GetData(IngameCommonData.VsUser_ActionLimitTime);
            gameInfo.pitchAndStealTime = limit;
        }

        protected override void OnUpdateThrowRelease()
        {
            // Unlike OnUpdateReady2Hit, this runs the base update first. It then applies the same
            // timeout, but through the "OnPitchRelease" delegate.
            base.OnUpdateThrowRelease();
            if (Module.gameMgr.gameInfo.pause)
            {
                return;
            }

            float limit = IngameCommonTBL.GetData(IngameCommonData.VsUser_ActionLimitTime);
            gameInfo.pitchAndStealTime = limit - timer.Time;
            if (gameInfo.isPitchStart == false)
            {
                if (timer.Active && limit < timer.Time)
                {
                    timer.Active = false;
                    if (defenseTeam.isControl)
                    {
                        gameAct.pitching.CatcherLead();
                        gameInterface.ExeDelegate("OnPitchRelease");
                    }
                    else
                    {
                        Module.gameMgr.SetGameState(GameStateType.ThrowWait);
                    }
                }
            }
        }

        protected override void OnEnterThrowWait()
        {
            base.OnEnterThrowWait();
        }

        protected override void OnUpdateThrowWait()
        {
            // プレイヤー操作か、AIの操作中
            timer.Active = false;
            // An AI defense first sets up the catcher lead and pitch info before the
            // pitcher-complete message is sent. A player-controlled defense only sends the
            // message.
            if (defenseTeam.isControl || defenseTeam.isAI)
            {
                // 現在のチーム権限で操作
                if (defenseTeam.isAI)
                {
                    // キャッチャリード
                    gameAct.pitching.CatcherLead();
                    // ピッチ情報更新
                    gameAct.pitching.OnPitchInfo();
                }
                // ピッチ受け渡しスタート
                matchProtocol.OnSend_N_MATCH_PREPARE2THROW_PITCHER_COMPLETE();
            }
            // This is checked separately from the defense, so a client that controls or runs AI
            // for both teams sends both messages.
            if (attackTeam.isControl||attackTeam.isAI)
            { 
                // バッター受け渡しスタート
                matchProtocol.OnSend_N_MATCH_PREPARE2THROW_BATTER_COMPLETE();
            }
        }

        protected override void OnEnterHit()
        {
            base.OnEnterHit();

            // Only the client controlling the attack reports the hit.
            if (attackTeam.isControl)
            {
                Instance.matchProtocol.OnSend_N_MATCH_HIT();
            }
        }

        protected override void OnEnterThrowEnd()
        {
            base.OnEnterThrowEnd();
            // Only the controlling or AI attack side flags the throw end and reports it. The steal
            // event below fires on every client whenever isSteal is set.
            if (attackTeam.isControl || attackTeam.isAI)
            {
                gameInfo.isAttackThrowEnd = true;
                matchProtocol.OnSend_N_MATCH_THROWEND();
            }

            if (gameInfo.isSteal)
            {
                Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Defense(Gong.Mechanism.DEFENSE_EVENT_TYPE.RunnerSteal);
            }
        }

        protected override void OnUpdateThrowEnd()
        {
            // While a steal is in progress with fewer than 3 outs, this waits without a time
            // limit. Example: a steal with 1 out returns here, but with 3 outs it falls through to
            // the timing check.
            if (gameInfo.isSteal && 3 > gameInfo.outCount)
            {
                return;
            }
            if (timer.Time < GetPlayTime(GameStateType.ThrowEnd))
            {
                return;
            }

            timer.Active = false;
            matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.InPlayEnd);
        }

        protected override void OnEnterTurnEnd()
        {
            base.OnEnterTurnEnd();

            // The situation is sent before sendSituation is destroyed; the reverse order would
            // send from a destroyed object.
            matchProtocol.OnSend_N_MATCH_SITUATION();
            Module.gameMgr.sendSituation.Destroy();
        }

        protected override void OnUpdateTurnEnd()
        {
            // 守備崩れ強制勝利など、進行が途中で止まる可能性があるので、時間でも判定できるように変更
            if (GetPlayTime(GameStateType.TurnEnd) < timer.Time)
            {
                timer.Active = false;

                {
                    matchProtocol.OnSend_N_MATCH_PLAYPATTERN(Module.gameMgr.userPlayPattern);
                    matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.TurnEndComplete);
                }
            }
        }

        // AIを自分の操作モードに戻す
        protected override void OnExitTurnEnd()
        {
            base.OnExitTurnEnd();
            // A team running as AI whose player is still in Play goes back to Player control, and
            // mainClient is cleared.
            if (defenseTeam.isAI && defenseTeam.matchPlayerState == MatchPlayerStatus.Play)
            {
                Module.gameMgr.gameInfo.mainClient = false;
                defenseTeam.controlType = ControlType.Player;
            }
            if (attackTeam.isAI && attackTeam.matchPlayerState == MatchPlayerStatus.Play)
            {
                Module.gameMgr.gameInfo.mainClient = false;
                attackTeam.controlType = ControlType.Player;
            }
        }

        protected override void OnUpdateControl()
        {
            if (IsEnabledTurnEnd() == false)
            {
                // タイマー設定に切り替わりの最低数値を入れることが狙い
                timer.Time = 0f;
                return;
            }

            if (GetPlayTime(GameStateType.Control) < timer.Time)
            {
                // 主ではない方が多く送信する可能性があります
                matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.InPlayEnd);
                // After reporting InPlayEnd, the state also moves locally to ControlEnd.
                Module.gameMgr.SetGameState(GameStateType.ControlEnd);
            }
        }

        protected override void OnUpdateHomeRun()
        {
            // HomeRun, Score and ChangePlayer all follow the same pattern: after the state's
            // display time, the timer is turned off and one completion status is sent.
            if (GetPlayTime(GameStateType.HomeRun) < timer.Time)
            {
                timer.Active = false;
                matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.InPlayEnd);
            }
        }

        protected override void OnUpdateScore()
        {
            if (GetPlayTime(GameStateType.Score) < timer.Time)
            {
                timer.Active = false;
                matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.ScoreComplete);
            }
        }

		/// <summary>
		/// Empty override, so the base entry logic for this state does not run.
		/// </summary>
		protected override void OnEnterChangeInningEnd()
		{
		}

		protected override void OnUpdateChangeInningEnd()
        {
            // Completion is reported on the first update, with no display time.
            timer.Active = false;
            matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.ChangeInningComplete);
        }

        protected override void OnEnterChangePlayer()
        {
            base.OnEnterChangePlayer();
            // Uses the same send-then-destroy order as OnEnterTurnEnd.
            matchProtocol.OnSend_N_MATCH_SITUATION();
            Module.gameMgr.sendSituation.Destroy();
        }

        protected override void OnUpdateChangePlayer()
        {
            if (GetPlayTime(GameStateType.ChangePlayer) < timer.Time)
            {
                timer.Active = false;
                matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.ChangePlayerComplete);
            }
        }

        protected override void OnEnterGameExit()
        {
            base.OnEnterGameExit();
        }

        protected override void OnEnterPause()
        {
            base.OnEnterPause();
        }

        protected override void OnUpdatePause()
        {
            base.OnUpdatePause();

            float limit = IngameCommonTBL.GetData(IngameCommonData.VsUser_SubstituteTime);
            // Remaining substitution time, counted down from VsUser_SubstituteTime.
            gameInfo.changePlayerTime = limit - timer.Time;

            if (limit < timer.Time)
            {
                timer.Active = false;

                // After the limit passes, only the client that started the pause sends the message
                // to end it.
                if (gameInfo.isMyPause)
                {
                    matchProtocol.OnSend_N_MATCH_PAUSE(false, Module.gameMgr.awayTeam.isMyTeam, false);
                }
            }
        }
    }
}
