/*
 * Runs a single game in which each team is player-controlled if it is the user's and AI otherwise,
 * and moves the match through its states by timers and play checks. A pitch waits in Ready2Hit
 * until the defense is not under control, pitchTID reaches 100000 and the attacker is AI.
 * ThrowWait then branches to Hold or ThrowStart, and balls in play and steals settle in Control.
 * Control, HomeRun and ThrowEnd lead to Score when runners scored; Score records runs and RBIs,
 * and TurnEnd picks the next batter, a new inning or the game's end.
 */
using UnityEngine;
using Gong.Mechanism;

namespace Match
{
    public class SinglePlayModule : BasePlayModule
    {
        public SinglePlayModule()
            : base()
        {
        }

        /// <summary>
        /// Calls the base setup first, then gives control to the player for the user's team and to
        /// AI for the other. The state moves to MatchInfo only if none is set yet.
        /// </summary>
        public override bool Initialize(GameManager gm)
        {
            // 기본 설정 적용
            base.Initialize(gm);

            if (Module.gameMgr.awayTeam.isMyTeam)
                Module.gameMgr.awayTeam.controlType = ControlType.Player;
            else
                Module.gameMgr.awayTeam.controlType = ControlType.AI;

            if (Module.gameMgr.homeTeam.isMyTeam)
                Module.gameMgr.homeTeam.controlType = ControlType.Player;
            else
                Module.gameMgr.homeTeam.controlType = ControlType.AI;

            if (Module.gameMgr.GetGameState() == GameStateType.Max)
                Module.gameMgr.SetGameState(GameStateType.MatchInfo);

            gameCamera.SetLock(false);
            gameCamera.ActiveCamera(CameraType.SingleAIPlayCamera);

            enableStealCam = true;

            GameKeeper.OnSend_INGAME_PLAYTYPE(PlayType.Play);

            return true;
        }
        public override void Destroy()
        {
            // 기본 설정 해제
            base.Destroy();
        }

        public override PlayModuleType GetModuleType()
        {
            return PlayModuleType.SinglePlay;
        }
        /// <summary>
        /// Uses manual-play speeds: the normal speed for Ready2Hit and ThrowWait, the throw speed
        /// for Throw, and the defense speed otherwise.
        /// </summary>
        protected override float CalcTimeScale(GameStateType state)
        {
            switch (state)
            {
                case GameStateType.Ready2Hit:
                case GameStateType.ThrowWait:
                    return GameSpeedTBL.GetData(GameSpeedType.ManualPlay_Speed);
                case GameStateType.Throw:
                    return GameSpeedTBL.GetData(GameSpeedType.ManualPlay_Throw_Speed);
            }
            return GameSpeedTBL.GetData(GameSpeedType.ManualPlay_Defense_Speed);
        }

        public override void OnEnter(GameStateType state)
        {
            base.OnEnter(state);
        }
        public override void OnUpdate(GameStateType state)
        {
            base.OnUpdate(state);
        }
        public override void OnExit(GameStateType state)
        {
            base.OnExit(state);
        }

        protected override void OnUpdateDefenseLineupInfo()
        {
            if (GetPlayTime(GameStateType.DefenseLineupInfo) < timer.Time)
            {
                timer.Active = false;
                // After the defense lineup's play time, the pitcher comes in.
                Module.gameMgr.SetGameState(GameStateType.PitcherAdmission);
            }
        }

        protected override void OnEnterBatterAdmission()
        {
            base.OnEnterBatterAdmission();
        }
        protected override void OnUpdateBatterAdmission()
        {
            // The batter's entrance runs for its play time before the first pitch.
            if (GetPlayTime(GameStateType.BatterAdmission) < timer.Time)
            {
                timer.Active = false;
                Module.gameMgr.SetGameState(GameStateType.Ready2Hit);
            }
        }

        protected override void OnUpdateReady2Hit()
        {
            base.OnUpdateReady2Hit();

            // A controlled defense keeps the state here, as does a pitchTID below 100000. Once
            // both pass, only an AI attacker moves on to ThrowWait.
            if (defenseTeam.isControl == true)
                return;
            if (100000 > gameInfo.pitchTID)
                return;

            if (attackTeam.isAI)
                Module.gameMgr.SetGameState(GameStateType.ThrowWait);
        }
        protected override void OnUpdateThrowWait()
        {
            base.OnUpdateThrowWait();

            // Steal and hold checks run before the pitch. An active hold is forced into Hold;
            // otherwise the pitch starts.
            gameAct.steal.OnStealRunner();
            gameAct.hold.OnHoldBase();

            if (gameAct.hold.OnActive() == true)
                Module.gameMgr.SetGameState(GameStateType.Hold, true);
            else
                Module.gameMgr.SetGameState(GameStateType.ThrowStart);
        }
        protected override void OnUpdateThrowRelease()
        {
            // Loops back to ThrowWait when the defense is AI, or player-controlled but not the
            // user's team. The user's own team stays in this state.
            if (defenseTeam.isAI)
            {
                Module.gameMgr.SetGameState(GameStateType.ThrowWait, true);
            }
            else
            {
                if (defenseTeam.isMyTeam == false)
                    Module.gameMgr.SetGameState(GameStateType.ThrowWait, true);
            }
        }
        protected override void OnEnterThrowStart()
        {
            base.OnEnterThrowStart();
        }
        protected override void OnEnterThrow()
        {
            base.OnEnterThrow();
            gameInfo.isAttackThrowEnd = true;
        }
        protected override void OnUpdateThrowEnd()
        {
            // During a steal the runners' play is fielded in Control, as a ball in play is, unless
            // the third out already ended it.
            if (gameInfo.isSteal && gameInfo.outCount < 3)
            {
                Module.gameMgr.SetGameState(GameStateType.Control);
                return;
            }

            // Otherwise waits for ThrowEnd's play time, then goes to Score if any runner scored,
            // or to TurnEnd if none did.
            if (timer.Time < GetPlayTime(GameStateType.ThrowEnd))
                return;

            timer.Active = false;

            if (0 < AIFunc.GetRunnerCount(RunnerCountType.score))
                Module.gameMgr.SetGameState(GameStateType.Score);
            else
                Module.gameMgr.SetGameState(GameStateType.TurnEnd);
        }
        /// <summary>
        /// Runs the base TurnEnd update first. After TurnEnd's play time, it advances the batter
        /// and then checks, in this order, for game end, a change of inning at three outs, a new
        /// batter, or another pitch.
        /// </summary>
        protected override void OnUpdateTurnEnd()
        {
            base.OnUpdateTurnEnd();
            if (GetPlayTime(GameStateType.TurnEnd) < timer.Time)
            {
                timer.Active = false;

                Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Offense(OFFENSE_EVENT_TYPE.TurnEnd);
                if (gameInfo.IsNextBatter())
                {
                    attackTeam.OnNextBatter();
                    attackTeam.IncBattingOrder();
                }

                if (gameInfo.IsGameEnd())
                    Module.gameMgr.SetGameState(GameStateType.GameEnd);
                else if (3 <= gameInfo.outCount)
                    Module.gameMgr.SetGameState(GameStateType.ChangeInning);
                else if (gameInfo.IsNextBatter())
                    Module.gameMgr.SetGameState(GameStateType.BatterAdmission);
                else
                    Module.gameMgr.SetGameState(GameStateType.Ready2Hit);
            }
        }
        protected override void OnUpdateControl()
        {
            base.OnUpdateControl();
            // While the play cannot end, the timer is held at zero, so Control lasts its play time
            // counted from when it can end. With a play time of 2 and the play settling after 5,
            // the state leaves at about 7.
            if (IsEnabledTurnEnd() == false)
            {
                timer.Time = 0f;
                return;
            }

            if (GetPlayTime(GameStateType.Control) < timer.Time)
            {
                timer.Active = false;

                if (AIFunc.GetRunnerCount(RunnerCountType.score) > 0)
                    Module.gameMgr.SetGameState(GameStateType.Score);
                else
                    Module.gameMgr.SetGameState(GameStateType.TurnEnd);
            }
        }
        protected override void OnUpdateHomeRun()
        {
            base.OnUpdateHomeRun();
            // A home run's runs are recorded in Score once the home run's play time passes.
            if (GetPlayTime(GameStateType.HomeRun) < timer.Time)
            {
                timer.Active = false;
                Module.gameMgr.SetGameState(GameStateType.Score);
            }
        }
        protected override void OnEnterScore()
        {
            base.OnEnterScore();

            int score = AIFunc.GetRunnerCount(RunnerCountType.score);
            // Adds every scoring runner to the score. The loop walks positions from batter to
            // third-base runner, so it relies on those enum values being contiguous.
            gameInfo.AddScore(score, InningType.Max);
            // Each runner home has his run, charged to the pitcher who let him on.
            for (E_PLAYER_POSITION p = E_PLAYER_POSITION.ePP_BATTER; p <= E_PLAYER_POSITION.ePP_RUNNER_3B; p++)
            {
                RunnerAI runner = Gong.Mechanism.Instance.GetRunner(p);
                if (runner != null && runner.isScore)
                    GameRecorder.OnRunsSocred(playerMgr.GetPlayer(p));
            }
            Module.gameMgr.gameRecorder.ChangeScore();     // the lead's decisions, as the simulator's turns follow it
            // Credits the batter with all the runs as RBIs unless two or more runners are counted
            // dead. Three scored with one dead gives 3 RBIs; with two dead, none.
            if (AIFunc.GetRunnerCount(RunnerCountType.dead) < 2)
                GameRecorder.OnRunsBattedIn(attackTeam.curBatter, score);
        }
        protected override void OnUpdateScore()
        {
            base.OnUpdateScore();
            if (GetPlayTime(GameStateType.Score) < timer.Time)
            {
                timer.Active = false;
                Module.gameMgr.SetGameState(GameStateType.TurnEnd);
            }
        }
        protected override void OnEnterChangeInningEnd()
        {
            base.OnEnterChangeInningEnd();
            GameKeeper.OnSend_INGAME_INNING_CHANGE();
        }
        protected override void OnUpdateChangeInningEnd()
        {
            base.OnUpdateChangeInningEnd();

            // Stays in ChangeInningEnd while GameKeeper pauses the inning change, then admits the
            // next batter.
            if (GameKeeper.IsPauseInningChange())
                return;

            timer.Active = false;
            Module.gameMgr.SetGameState(GameStateType.BatterAdmission);
        }
    }
}
