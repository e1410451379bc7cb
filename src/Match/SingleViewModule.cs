/*
 * Runs a watch-only single game: both teams are AI, play uses auto-play speeds, and each pitch
 * starts without waiting for input.
 */
using UnityEngine;

namespace Match
{
    public class SingleViewModule : SinglePlayModule
    {
        public SingleViewModule()
            : base()
        {
        }

        public override bool Initialize(GameManager gm)
        {
            // 기본 설정 적용
            base.Initialize(gm);
            // Overrides the per-team control set by the base, which has already sent
            // PlayType.Play, so View is sent after it.
            Module.gameMgr.awayTeam.controlType = ControlType.AI;
            Module.gameMgr.homeTeam.controlType = ControlType.AI;

            if (Module.gameMgr.GetGameState() == GameStateType.Max)
                Module.gameMgr.SetGameState(GameStateType.MatchInfo);

            gameCamera.SetLock(false);

            GameKeeper.OnSend_INGAME_PLAYTYPE(PlayType.View);

            return true;
        }
        public override void Destroy()
        {
        }

        public override PlayModuleType GetModuleType()
        {
            return PlayModuleType.SingleView;
        }
        protected override float CalcTimeScale(GameStateType state)
        {
            switch (state)
            {
                case GameStateType.Ready2Hit:
                case GameStateType.ThrowWait:
                    return GameSpeedTBL.GetData(GameSpeedType.AutoPlay_Speed);
                case GameStateType.Throw:
                    return GameSpeedTBL.GetData(GameSpeedType.AutoPlay_Throw_Speed);
            }
            return GameSpeedTBL.GetData(GameSpeedType.AutoPlay_Defense_Speed);
        }

        protected override void OnEnterReady2Hit()
        {
            base.OnEnterReady2Hit();
            // Returns to the chosen view camera when one is set (anything but Max), after the base
            // has switched to its own camera.
            if (gameCamera.curViewCamera != CameraType.Max)
                gameCamera.ActiveViewCamera();
        }
        protected override void OnUpdateReady2Hit()
        {
            // Skips the base waits and catcher lead; it shows the pitch info and starts the pitch
            // at once.
            gameAct.pitching.OnPitchInfo();
            Module.gameMgr.SetGameState(GameStateType.ThrowWait);
        }
    }
}
