/*
 * The states of the league auto-play state machine driven by the AutoPlayer singleton. Each state
 * polls in Execute for a league sub-scene, then passes control on with player.Next or ends the run
 * with player.Stop. A counted cycle runs RoundCheck, MatchCheck, MatchStart, MatchDoing,
 * MatchResult, optionally MatchResultEx, then NextRound and back to RoundCheck. Rounds without a
 * user match go from RoundCheck straight to NextRound. Base looks up the player, league manager,
 * schedule and current LeagueScene through singletons on every access, so they always reflect the
 * scene loaded at call time.
 */
using UnityEngine;
using League.Auto;

namespace League.Auto
{
    /// <summary>
    /// Shared base for every step. step is the Step key AutoPlayer registers the instance under; it
    /// appears in the enter and exit logs and tags every LOG message.
    /// </summary>
    public class Base : IState
    {
        public Base(Step step)
        {
            this.step = step;
        }

        #region [properties]
        protected Step step { get; private set; }
        protected AutoPlayer player { get { return Singleton<AutoPlayer>.Inst; } }
        protected LeagueManager leagueMgr { get { return Singleton<LeagueManager>.Inst; } }
        protected LeagueSeason.ScheduleManager scheduleMgr { get { return leagueMgr.scheduleMgr; } }
        /// <summary>
        /// Null whenever the active scene is not a LeagueScene; sceneMgr and sceneProtocol then
        /// return null as well.
        /// </summary>
        protected LeagueScene scene { get { return AppScene.scene as LeagueScene; } }
        protected LeagueSceneManager sceneMgr { get { return null != scene ? scene.sceneMgr : null; } }
        protected LeagueSceneProtocol sceneProtocol { get { return null != scene ? scene.sceneProtocol : null; } }
        #endregion

        #region [IState function]
        public virtual void Enter()
        {
            Debug.LogFormat("[{0}] step enter.!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!", step);
        }

        public virtual void Execute()
        {
        }

        public virtual void Exit()
        {
            Debug.LogFormat("[{0}] step exit.!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!", step);
        }
        #endregion

        #region [protected util function]
        /// <summary>
        /// Passes messages to AutoPlayer.LOG, which forwards them to the control only when Play was
        /// given one. The int overload resolves a string id first.
        /// </summary>
        public void LOG(string logInfo) { player.LOG(step, logInfo); }
        public void LOG(int logStringID) { LOG(Manage.Utility.GetString(logStringID)); }

        /// <summary>
        /// Returns false and changes nothing when the requested sub-scene is already current;
        /// otherwise it asks the scene to switch and returns true.
        /// </summary>
        public bool GoScene(LeagueSubScene.Type type)
        {
            if (IsScene(type))
            {
                return false;
            }

            scene.ChangeSubScene(type);
            return true;
        }

        /// <summary>
        /// False when no LeagueScene or scene manager is available, so a waiting state just keeps
        /// polling until one appears.
        /// </summary>
        public bool IsScene(LeagueSubScene.Type type)
        {
            if (null == scene)
                return false;

            if (null == sceneMgr)
                return false;

            return type == sceneMgr.currentScene ? true : false;
        }

        /// <summary>
        /// Checks run in a fixed order, and only the first reason found is logged before returning
        /// true.
        /// </summary>
        public bool IsBreak()
        {
            // 흄런더비/올스타전 진행 시 중지
            if(player.autoCfg.isPlayHRDerby && scheduleMgr.isPlayHRDerby)
            {
                LOG("흄런더비 진행으로 중지되었습니다.");
                return true;
            }
            if(player.autoCfg.isPlayAllStar && scheduleMgr.isPlayAllStar)
            {
                LOG("올스타 진행으로 중지되었습니다.");
                return true;
            }

            // 시리즈 전환 시 중지 (정규시즌 -> 포스트시즌)
            if ((int)player.autoCfg.seriesType < (int)scheduleMgr.seriesType)
            {
                LOG("시리즈가 종료되어 중지되었습니다.");
                return true;
            }

            // 설정된 카운트 만큼 진행했을 시 중지
            if (player.maxPlayCount < player.curPlayCount)
            {
                LOG("자동 진행이 완료되었습니다.");
                return true;
            }

            // 경기결과 체크 설정 후 설정된 카운트 만큼 진행했을 시
            if (player.autoCfg.matchResult && player.maxPlayCount == player.curPlayCount && LeagueSubScene.Type.MatchResult == sceneMgr.currentScene)
            {
                LOG(911166);
                return true;
            }

            return false;
        }
        #endregion
    }

    /// <summary>
    /// First state after Play. It continues to RoundCheck only when the schedule manager reports a
    /// valid schedule; otherwise it logs a message and stops.
    /// </summary>
    public class _Entry : Base
    {
        public _Entry() : base(Step.Entry) { }

        #region [IState function]
        public override void Enter()
        {
            base.Enter();

            if(IsValidToAutoPlay())
            {
                player.Next(Step.RoundCheck);
            }
            else
            {
                player.Stop();
            }
        }

        public override void Execute()
        {
            base.Execute();
        }

        public override void Exit()
        {
            base.Exit();
        }
        #endregion

        private bool IsValidToAutoPlay()
        {
            if(false == scheduleMgr.isValid)
            {
                LOG(911167);
                return false;
            }

            return true;
        }


    }

    public class _RoundCheck : Base
    {
        public _RoundCheck() : base(Step.RoundCheck) { }

        #region [IState function]
        public override void Enter()
        {
            base.Enter();

            // A cycle counts only when a match is waiting and the user's team plays in it. Start
            // runs before IsBreak so the count check already includes the cycle about to begin.
            if (OnStartOneCycle())
            {
                player.Start();
            }

            if(IsBreak())
            {
                player.Stop();
            }
        }

        public override void Execute()
        {
            base.Execute();

            // The round is evaluated only while MatchMain is showing; until then this non-delay
            // state re-checks every frame.
            if (IsScene(LeagueSubScene.Type.MatchMain))
            {
                player.Next(OnRoundStart());
            }
        }

        public override void Exit()
        {
            base.Exit();
        }

        // 현재 리그 진행의 사이클(하나의 경기 시작 ~ 종료) 시작 여부
        private bool OnStartOneCycle()
        {
            // 매치 대기 중 + 유저의 경기가 있을 경우 카운트 체크
            if (scheduleMgr.scheduleInfo.isMatchWaiting && scheduleMgr.GetUserMatchPlay() != null)
                return true;

            return false;
        }

        // 현재 라운드 시작
        private Step OnRoundStart()
        {
            // 경기 대기 상태일 때
            if (scheduleMgr.scheduleInfo.isMatchWaiting)
            {
                // 유저의 팀이 경기할 경우
                if (scheduleMgr.GetUserMatchPlay() != null)
                {
                    return Step.MatchCheck;
                }
                else
                {
                    // 서버에 라운드 종료 패킷 보냄
                    leagueMgr.OnMatchState(LeagueSeason.MatchState.Finish);
                    scene.ChangeSubScene(LeagueSubScene.Type.MatchFinish);

                    // NextRound then waits for MatchMain to return, or ends the run on the Finish
                    // or Result sub-scene.
                    return Step.NextRound;
                }
            }
            else // 경기가 종료된 상태일 때
            {
                // 유저 팀이 경기가 있는지 체크하지 않기 때문에 서버에 매치 진행 이어서 재시작 패킷을 보냄
                sceneProtocol.OnSend_R_LEAGUE_MATCH_CONTINUE();

                // Skips the item check and the start request; MatchDoing only waits for the result
                // sub-scene.
                return Step.MatchDoing;
            }
        }
        #endregion
    }

    public class _MatchCheck : Base
    {
        public _MatchCheck() : base(Step.MatchCheck) { }

        #region [IState function]
        public override void Enter()
        {
            base.Enter();
        }

        public override void Execute()
        {
            base.Execute();

            // Runs the item check once MatchMain is showing; Step.None from OnChecking becomes a
            // Stop.
            if (IsScene(LeagueSubScene.Type.MatchMain))
            {
                var step = OnChecking();
                if (Step.None == step)
                {
                    player.Stop();
                }
                else
                {
                    player.Next(step);
                }
            }
        }

        public override void Exit()
        {
            base.Exit();
        }
        #endregion

        // 자동진행에 필요한 시계를 소유하고 있는지 확인
        private Step OnChecking()
        {
            ItemBase item = Singleton<ItemManager>.Inst.GetItemByEffectType(ItemEffectType.LeagueQuick);
            // A missing LeagueQuick item and a count of zero or less are handled alike: log, then
            // return Step.None so Execute stops the run.
            if (null == item || 0 >= item.itemCount)
            {
                LOG(940060);
                return Step.None;
            }

            return Step.MatchStart;
        }
    }

    public class _Recharter : Base
    {
        public _Recharter() : base(Step.Recharter) { }

        #region [IState function]
        public override void Enter()
        {
            base.Enter();

            if(false == OnSendRecharter())
            {
                LOG(911171);
                player.Stop();
                return;
            }
        }

        public override void Execute()
        {
            base.Execute();

            // Waits until the shared waiting UI exists and is hidden, then goes back to
            // MatchCheck.
            if(null != WaitingUI.main && false == WaitingUI.main.isActive)
            {
                player.Next(Step.MatchCheck);
            }
        }

        public override void Exit()
        {
            base.Exit();
        }
        #endregion

        private bool OnSendRecharter()
        {
            return false;
        }
    }

    public class _MatchStart : Base
    {
        public _MatchStart() : base(Step.MatchStart) { }

        #region [IState function]
        public override void Enter()
        {
            base.Enter();

            // Speeds up game time by the configured scale while the start request is made; Exit
            // sets it back to 1.
            Time.timeScale = player.autoCfg.timeScale;

            // Reports Waiting to the league manager first. MatchStart is not a non-delay step, so
            // its Execute runs only after delayTick has passed.
            leagueMgr.OnMatchState(LeagueSeason.MatchState.Waiting);
        }

        public override void Execute()
        {
            base.Execute();

            if (IsScene(LeagueSubScene.Type.MatchMain))
            {
                var step = OnMatchStart();
                if (Step.None == step)
                {
                    player.Stop();
                }
                else
                {
                    player.Next(step);
                }
            }
        }

        public override void Exit()
        {
            Time.timeScale = 1.0f;

            base.Exit();
        }
        #endregion

        private Step OnMatchStart()
        {
            // Match data is set to Quick play, with the module type League.Utility gives for
            // Quick, before the start packet is sent.
            scheduleMgr.matchDataMgr.SetPlayType(Match.PlayType.Quick);
            scheduleMgr.matchDataMgr.SetModuleType(League.Utility.GetModuleType(Match.PlayType.Quick));

            // Without a LeagueQuick item the message is logged, but the request still goes out
            // with item UID 0.
            int itemUID = 0;
            ItemBase item = Singleton<ItemManager>.Inst.GetItemByEffectType(ItemEffectType.LeagueQuick);
            if (null != item)
            {
                itemUID = item.itemUID;
            }
            else
            {
                LOG(940060);
            }

            // Pennant race starts send only the uniform. Post-season starts also send the away and
            // home team ids from the match data.
            if(scheduleMgr.isPennantRace)
            {
                sceneProtocol.OnSend_R_LEAGUE_PENNANTRACE_MATCHSTART(Match.PlayType.Quick, scheduleMgr.uniformTID, itemUID);
            }
            else
            {
                sceneProtocol.OnSend_R_LEAGUE_POSTSEASON_MATCHSTART(
                    Match.PlayType.Quick, scheduleMgr.uniformTID, scheduleMgr.matchDataMgr.awayTeamTID, scheduleMgr.matchDataMgr.homeTeamTID, itemUID);
            }

            return Step.MatchDoing;
        }
    }

    public class _MatchDoing : Base
    {
        public _MatchDoing() : base(Step.MatchDoing) { }

        #region [IState function]
        public override void Enter()
        {
            base.Enter();
        }

        public override void Execute()
        {
            base.Execute();

            // Polls every frame until the match result sub-scene appears.
            if (IsScene(LeagueSubScene.Type.MatchResult))
            {
                player.Next(Step.MatchResult);
            }
        }

        public override void Exit()
        {
            base.Exit();
        }
        #endregion
    }

    public class _MatchResult : Base
    {
        public _MatchResult() : base(Step.MatchResult) { }

        #region [IState function]
        public override void Enter()
        {
            base.Enter();

            // The result screen can also run sped up. IsBreak here catches the matchResult stop on
            // the last counted match, and the derby, All-Star and series checks after a match.
            Time.timeScale = player.autoCfg.timeScale;

            if (IsBreak())
            {
                player.Stop();
            }
        }

        public override void Execute()
        {
            base.Execute();
            
            if (IsScene(LeagueSubScene.Type.MatchResult))
            {
                // With isNextRound the result screen is left at once; otherwise MatchResultEx
                // keeps it up for resultViewTime.
                if (player.autoCfg.isNextRound)
                {
                    player.Next(Step.NextRound);
                }
                else
                {
                    player.Next(Step.MatchResultEx);
                }
            }
        }

        public override void Exit()
        {
            // Each state that changes timeScale restores it to 1 on exit, so the next state starts
            // from normal speed and sets its own.
            Time.timeScale = 1.0f;

            base.Exit();
        }
        #endregion
    }

    public class _MatchResultEx : Base
    {
        public _MatchResultEx() : base(Step.MatchResultEx) { }

        /// <summary>
        /// Timer owned by this state, separate from AutoPlayer.delayTimer; it measures how long the
        /// result stays on screen.
        /// </summary>
        private ExpireTimer delayTimer = new ExpireTimer();

        #region [IState function]
        public override void Enter()
        {
            base.Enter();

            Time.timeScale = player.autoCfg.timeScale;

            // If the result sub-scene is already gone there is nothing to show, so the step asks
            // to move on straight away.
            if (false == IsScene(LeagueSubScene.Type.MatchResult))
            {
                player.Next(Step.NextRound);
            }

            delayTimer.Active(player.autoCfg.resultViewTime);
        }

        public override void Execute()
        {
            base.Execute();

            // Until resultViewTime has run out, each delayed update returns without moving on.
            if (false == delayTimer.isExpire)
            {
                return;
            }

            player.Next(Step.NextRound);
        }

        public override void Exit()
        {
            Time.timeScale = 1.0f;

            base.Exit();
        }
        #endregion
    }

    public class _NextRound : Base
    {
        public _NextRound() : base(Step.NextRound) { }

        #region [IState function]
        public override void Enter()
        {
            base.Enter();

            // The scene moves to the next round only when the user had a match (its result page
            // is open; the schedule is already on the next round, which may have none). Without
            // one, RoundCheck has already sent Finish.
            if (IsScene(LeagueSubScene.Type.MatchResult))
            {
                scene.OnNextRound(true, false, true);
            }
        }

        public override void Execute()
        {
            base.Execute();

            // MatchMain showing again means the next round is ready, and a new cycle begins at
            // RoundCheck.
            if (IsScene(LeagueSubScene.Type.MatchMain))
            {
                player.Next(Step.RoundCheck);
            }

            // 종료 or 결과 씬 체크
            if (IsScene(LeagueSubScene.Type.Finish) || IsScene(LeagueSubScene.Type.Result))
            {
                LOG(940065);
                player.Stop();
            }
        }

        public override void Exit()
        {
            base.Exit();
        }
        #endregion
    }
}
