/*
 * Watch-only version of NetPlayModule. Initialize runs the NetPlay setup first, which already
 * sends a Loading or Play status. During a match it then sends View and sets both teams to AI,
 * replacing any Player control the base granted. Most update hooks forward to NetPlayModule only
 * when gameInfo.mainClient is set, so only the main client sends progress statuses, and any other
 * viewer just replays. Ready2Hit and Pause are replaced outright instead of gated.
 */
using UnityEngine;
using Gong.Mechanism;


namespace Match
{
    //ネットゲームの見るモジュール
    //プレイモジュールがベースだが何も制御できない
    //試合はAIで動く物として通信して受け取ったデータを再生する
    //メインクライアントの場合はゲームを進める
    public class NetViewModule : NetPlayModule
    {
        /// <summary>
        /// Same source as the base property, which is private and so cannot be seen here.
        /// </summary>
        private MatchProtocol matchProtocol { get { return Instance.matchProtocol; } }

        public NetViewModule() : base() { }

        public override bool Initialize(GameManager gm)
        {
            base.Initialize(gm);
            if (gameInfo.matchStatus == MatchStatus.Max)
            {
                // ステータスの送信
                matchProtocol.OnSend_N_PLAYER_STATUS(MatchPlayerStatus.Loading);
                gameCamera.ActiveCamera(CameraType.GameStart_Wait_01, false, null);
            }
            else
            {
                matchProtocol.OnSend_N_PLAYER_STATUS(MatchPlayerStatus.View);

                // プレイヤーの操作を無くすため
                Module.gameMgr.awayTeam.controlType = ControlType.AI;
                Module.gameMgr.homeTeam.controlType = ControlType.AI;
            }

            return true;
        }

        public override void Destroy()
        {
        }
        public override PlayModuleType GetModuleType()
        {
            return PlayModuleType.NetView;
        }

        public override void OnEnter(GameStateType state)
        {
            base.OnEnter(state);
            Time.timeScale = CalcTimeScale(state);
        }

        public override void OnUpdate(GameStateType state)
        {
            base.OnUpdate(state);
        }

        public override void OnExit(GameStateType state)
        {
            base.OnExit(state);
        }

        protected override void OnUpdateAttackLineupInfo()
        {
            // The same mainClient gate wraps each forwarding override below; on other clients the
            // state waits for messages from outside.
            if (gameInfo.mainClient)
            {
                base.OnUpdateAttackLineupInfo();
            }
        }

        protected override void OnUpdateReady2Hit()
        {
            // The base update is never called, so the countdown is not updated; it stays at the
            // full limit set by OnEnterReady2Hit. The main client pitches as AI at once instead of
            // waiting for the limit.
            if (gameInfo.mainClient)
            {
                timer.Active = false;

                // AIの送球操作
                gameAct.pitching.CatcherLead();
                gameAct.pitching.OnPitchInfo();
                // ゲーム進行は常に実行して良い
                Module.gameMgr.SetGameState(GameStateType.ThrowWait);
            }
        }

        protected override void OnUpdateThrowEnd()
        {
            if (gameInfo.mainClient)
            {
                base.OnUpdateThrowEnd();
            }
        }

        protected override void OnUpdateTurnEnd()
        {
            if (gameInfo.mainClient)
            {
                base.OnUpdateTurnEnd();
            }
        }

        protected override void OnUpdateControl()
        {
            if (gameInfo.mainClient)
            {
                base.OnUpdateControl();
            }
        }

        protected override void OnUpdateHomeRun()
        {
            if (gameInfo.mainClient)
            {
                base.OnUpdateHomeRun();
            }
        }

        protected override void OnUpdateScore()
        {
            if (gameInfo.mainClient)
            {
                base.OnUpdateScore();
            }
        }

        protected override void OnUpdateChangeInningEnd()
        {
            if (gameInfo.mainClient)
            {
                base.OnUpdateChangeInningEnd();
            }
        }

        protected override void OnUpdateChangePlayer()
        {
            if (gameInfo.mainClient)
            {
                base.OnUpdateChangePlayer();
            }
        }

        protected override void OnUpdatePause()
        {
            // The countdown is updated on every client, but the base limit check is not used. The
            // main client sends the message to end the pause on every update, without waiting for
            // the limit.
            float limit = IngameCommonTBL.GetData(IngameCommonData.VsUser_SubstituteTime);
            gameInfo.changePlayerTime = limit - timer.Time;
            if (gameInfo.mainClient)
            {
                matchProtocol.OnSend_N_MATCH_PAUSE(false, Module.gameMgr.awayTeam.isMyTeam, false);
            }
        }
    }
}
