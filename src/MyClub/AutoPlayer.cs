/*
 * Plays club season matches automatically by driving a state machine of Auto.Step states held in
 * the AutoPlayer singleton. Play stores the config and UI control, sets GameSetting.IsAutoPlaying
 * and enters Entry. After that, the owner must call Update regularly; it advances stepMgr on every
 * call for some steps and only after delayTimer expires for others. Each step class derives from
 * Base, waits for a given sub-scene, sends server requests or changes scenes, and hands off
 * through AutoPlayer.Next. The loop runs RoundCheck, MatchCheck, MatchStart, MatchDoing,
 * MatchResult, optionally MatchResultEx, then NextRound back to RoundCheck. Stop returns the
 * machine to None; it is reached from break conditions, failed checks or the UI's break callback.
 */
namespace MyClub
{
    using Match;
    using Auto;

    /// <summary>
    /// Holds the step machine, the active config and UI control, and the shared delay that paces
    /// the slower steps.
    /// </summary>
    public class AutoPlayer : Singleton<AutoPlayer>
    {
        public TStateManager<Auto.Step> stepMgr { get; private set; }
        public global::MyClub.Auto.Config autoCfg { get; private set; }
        public global::MyClub.Auto.IControl autoCtrl { get; private set; }
        /// <summary>
        /// The shared pacing timer is re-armed after each paced Update and after each successful
        /// Next, so a new step waits one delay before its first paced run.
        /// </summary>
        public ExpireTimer delayTimer = new ExpireTimer();

        public global::MyClub.Auto.Step autoStep { get { return stepMgr.currentState; } }
        public bool isPlaying { get { return global::MyClub.Auto.Step.None != autoStep; } }
        /// <summary>
        /// delayTicks is read as milliseconds: the default 500 becomes 500 × 10,000 ticks, which is
        /// half a second.
        /// </summary>
        public System.TimeSpan delayTick { get { return new System.TimeSpan(autoCfg.delayTicks * System.TimeSpan.TicksPerMillisecond); } }
        /// <summary>
        /// Counts the matches started in this run; Play resets it and Start raises it.
        /// </summary>
        public int curPlayCount { get; private set; }
        public int maxPlayCount { get { return autoCfg.maxPlayCount; } }

        /// <summary>
        /// Every step except None gets its state object here; the default Config lets delayTick and
        /// maxPlayCount be read before the first Play.
        /// </summary>
        public AutoPlayer()
        {
            autoCfg = new global::MyClub.Auto.Config();
            stepMgr = new TStateManager<Auto.Step>();
            stepMgr.Add(global::MyClub.Auto.Step.Entry, new global::MyClub.Auto._Entry());
            stepMgr.Add(global::MyClub.Auto.Step.RoundCheck, new global::MyClub.Auto._RoundCheck());
            stepMgr.Add(global::MyClub.Auto.Step.MatchCheck, new global::MyClub.Auto._MatchCheck());
            stepMgr.Add(global::MyClub.Auto.Step.MatchStart, new global::MyClub.Auto._MatchStart());
            stepMgr.Add(global::MyClub.Auto.Step.MatchDoing, new global::MyClub.Auto._MatchDoing());
            stepMgr.Add(global::MyClub.Auto.Step.MatchResult, new global::MyClub.Auto._MatchResult());
            stepMgr.Add(global::MyClub.Auto.Step.MatchResultEx, new global::MyClub.Auto._MatchResultEx());
            stepMgr.Add(global::MyClub.Auto.Step.NextRound, new global::MyClub.Auto._NextRound());
        }
        public void Play(global::MyClub.Auto.Config cfg, global::MyClub.Auto.IControl ctrl)
        {
            GameSetting.IsAutoPlaying = true;

            // delayTick is read here before cfg is stored, so this first arming uses the config
            // held before this call.
            delayTimer.Active(this.delayTick);

            this.autoCfg = cfg;
            this.autoCtrl = ctrl;

            this.curPlayCount = 0;
            // Break is handed to the control as the callback it can invoke to end the run.
            if (null != this.autoCtrl) this.autoCtrl.OnActiveUI(this.curPlayCount, this.maxPlayCount, Break);

            // Entering Entry validates the schedule and then either moves on to RoundCheck or
            // stops at once.
            stepMgr.ChangeState(global::MyClub.Auto.Step.Entry);
        }

        public void Start()
        {
            // Called from RoundCheck when a user match is waiting, so the count is raised before
            // IsBreak compares it with maxPlayCount.
            ++this.curPlayCount;
            if (null != this.autoCtrl) this.autoCtrl.OnRefreshUI(this.curPlayCount, this.maxPlayCount);
        }
        /// <summary>
        /// Logs the break message against the current step before stopping.
        /// </summary>
        public void Break()
        {
            LOG(this.autoStep, Manage.Utility.GetString(932029));

            Stop();
        }
        /// <summary>
        /// Once the step is None, Update skips all further steps until the next Play.
        /// </summary>
        public void Stop()
        {
            GameSetting.IsAutoPlaying = false;

            stepMgr.ChangeState(global::MyClub.Auto.Step.None);

            if (null != this.autoCtrl) this.autoCtrl.OnBreakUI();
        }
        public void Next(global::MyClub.Auto.Step step)
        {
            // The timer is re-armed only when ChangeState returns true; otherwise the running
            // delay is kept.
            if (stepMgr.ChangeState(step)) delayTimer.Active(delayTick);
        }

        public void LOG(global::MyClub.Auto.Step step, string logInfo)
        {
            if (null != this.autoCtrl) this.autoCtrl.OnLOG(step, logInfo);
        }

        public void Update()
        {
            if(global::MyClub.Auto.Step.None != this.autoStep)
            {
                // Steps listed in IsNonDelay run on every Update, and the others run only after
                // the delay expires; in both cases the timer is re-armed afterwards.
                if (delayTimer.isExpire || IsNonDelay(this.autoStep))
                {
                    stepMgr.Update();
                    delayTimer.Active(this.delayTick);
                }
            }
        }

        /// <summary>
        /// Entry, RoundCheck, MatchCheck, MatchDoing and MatchResult poll on every Update, while
        /// MatchStart, MatchResultEx and NextRound are paced by the delay. None and any unlisted
        /// step count as delayed.
        /// </summary>
        private bool IsNonDelay(global::MyClub.Auto.Step step)
		{
			switch (step)
			{ 
			case Auto.Step.Entry:
			case Auto.Step.RoundCheck:
			case Auto.Step.MatchCheck:
			case Auto.Step.MatchDoing:
			case Auto.Step.MatchResult:
				return true;
			case Auto.Step.MatchStart:
			case Auto.Step.MatchResultEx:
			case Auto.Step.NextRound:
				return false;
			}//switch
			return false;
		}
    }//class AutoPlayer
}

namespace MyClub.Auto
{
    using Bit32Flag = global::Bit32Flag;

    /// <summary>
    /// Settings for one run, passed to Play. MatchResultEx also rewrites isExpBoxClose at runtime,
    /// so the object passed in changes during the run.
    /// </summary>
    [System.Serializable]
    public class Config
    {
        /// <summary>
        /// When true, IsBreak also stops on the result scene of the match that brings curPlayCount
        /// up to maxPlayCount.
        /// </summary>
        public bool                 matchResult = false;
        /// <summary>
        /// IsBreak stops once the schedule's seriesType compares greater than this value.
        /// </summary>
        public LeagueSeason.SeriesType seriesType           = global::LeagueSeason.SeriesType.PennantRace;
        public Match.PlayType       playType                = Match.PlayType.Quick;
        /// <summary>
        /// Bits are indexed by the int value of a PlayType. A set bit for playType makes MatchCheck
        /// require a MyClubQuick item and MatchStart send that item's UID.
        /// </summary>
        public Bit32Flag            itemCheckFlag           = new Bit32Flag();

        /// <summary>
        /// IsBreak stops when curPlayCount exceeds this value.
        /// </summary>
        public int                  maxPlayCount            = 144;
        public long                 delayTicks              = 500;

        /// <summary>
        /// MatchStart, MatchResult and MatchResultEx apply this to UnityEngine.Time.timeScale on
        /// Enter and set it back to 1 in Exit.
        /// </summary>
        public float                timeScale               = 3f;
        /// <summary>
        /// Used by MatchResultEx, which arms its timer with expBoxViewTime on entry and with
        /// resultViewTime after closing the exp box.
        /// </summary>
        public float                expBoxViewTime          = 2f;
        public float                resultViewTime          = 2f;

        public bool                 isExpBoxClose           = true;
        public bool                 isNextRound             = true;
        public bool                 isPlayHRDerby           = true;
        public bool                 isPlayAllStar           = true;
    }//class Config

    /// <summary>
    /// Common base for the steps. It resolves the player, season, schedule manager and current
    /// scene on every access instead of caching them, and it supplies the shared checks.
    /// </summary>
    public class Base : IState
    {
        public Base(Step step) { this.step = step; }
        protected Step step { get; private set; }
        protected AutoPlayer player { get { return Singleton<AutoPlayer>.Inst; } }

        // 내클럽
        protected MyClubManager myClubMgr { get { return Singleton<MyClubManager>.Inst; } }
        protected Season myClubSeason { get { return this.myClubMgr.season; } }
        protected LeagueSeason.ScheduleManager scheduleMgr { get { return myClubSeason.scheduleMgr; } }

        // 내클럽 씬
        protected MyClubScene scene { get { return AppScene.scene as MyClubScene; } }
        protected MyClubSceneManager sceneMgr { get { return null == scene ? null : scene.sceneMgr; } }
        protected MyClubSceneProtocol sceneProtocol { get { return null == scene ? null : scene.sceneProtocol; } }

        public virtual void Enter() { Debug.LogFormat("[{0}] step enter.!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!", step); }
        public virtual void Execute() { }
        public virtual void Exit() { Debug.LogFormat("[{0}] step exit.!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!", step); }

        /// <summary>
        /// Log lines are tagged with this step and passed through the player to the UI control.
        /// </summary>
        public void LOG(string logInfo) { player.LOG(step, logInfo); }
        public void LOG(int logStringID) { LOG(Manage.Utility.GetString(logStringID)); }
        
        // 공통 체크 함수들
        public bool GoScene(MyClubSubScene.Type type) { if (IsScene(type)) return false; scene.ChangeSubScene(type); return true; }
        public bool IsScene(MyClubSubScene.Type type) { if (null == scene) return false; if (null == sceneMgr) return false; return sceneMgr.currentScene == type; }
        /// <summary>
        /// Checks run in order: home run derby and all-star (each only if enabled in the config),
        /// series past the configured one, play count exceeded, and finally the last match's result
        /// scene. The first hit logs its reason and returns true. Example with maxPlayCount 144:
        /// curPlayCount 145 stops, while exactly 144 stops only when matchResult is set and the
        /// result scene is showing.
        /// </summary>
        public bool IsBreak()
        {
            if(player.autoCfg.isPlayHRDerby && this.scheduleMgr.isPlayHRDerby)
            {
                LOG("흄런더비 진행으로 중지되었습니다.");
                return true;
            }
            else if (player.autoCfg.isPlayAllStar && this.scheduleMgr.isPlayAllStar)
            {
                LOG("올스타 진행으로 중지되었습니다.");
                return true;
            }
            else if (this.player.autoCfg.seriesType < scheduleMgr.seriesType)
            {
                LOG("시리즈가 종료되어 중지되었습니다.");
                return true;
            }
            else if (this.player.maxPlayCount < this.player.curPlayCount)
            {
                LOG("자동 진행이 완료되었습니다.");
                return true;
            }
            else if (this.player.autoCfg.matchResult && this.player.maxPlayCount == this.player.curPlayCount)
            {
                if (MyClubSubScene.Type.SeasonMatchResult == this.sceneMgr.currentScene)
                {
                    LOG(911166);
                    return true;
                }
            }
            
            return false;
        }
    }//class Base

    /// <summary>
    /// Starts every run; a schedule that is not valid ends the run before any match.
    /// </summary>
    public class _Entry : Base
    {
        public _Entry() : base(Step.Entry) { }

        public override void Enter()
        {
            base.Enter();

            if (IsValidToAutoPlay()) this.player.Next(Step.RoundCheck);
            else this.player.Stop();
        }
        public override void Execute()
        {
            base.Execute();
        }
        public override void Exit()
        {
            base.Exit();
        }

        private bool IsValidToAutoPlay()
        {
            if (false == scheduleMgr.isValid)
            {
                LOG(911167);
                return false;
            }
            return true;
        }
    }//class _Entry

    /// <summary>
    /// Counts a play if a user match is waiting, then chooses the next step once the season match
    /// main scene is showing.
    /// </summary>
    public class _RoundCheck : Base
    {
        public _RoundCheck() : base(Step.RoundCheck) { }

        public override void Enter()
        {
            base.Enter();

            if (OnStartOneCycle()) player.Start();
            // Runs after Start, so a count raised past maxPlayCount stops the run here.
            if (IsBreak()) player.Stop();
        }
        public override void Execute()
        {
            base.Execute();

            if (IsScene(MyClubSubScene.Type.SeasonMatchMain)) player.Next(this.OnRoundStart());
        }
        public override void Exit()
        {
            base.Exit();
        }

        private bool OnStartOneCycle()
        {
            // A cycle counts only when a match is waiting and the schedule holds a user match.
            if (scheduleMgr.scheduleInfo.isMatchWaiting && null != scheduleMgr.GetUserMatchPlay()) return true;
            return false;
        }

        // 한 라운드 시작
        private Step OnRoundStart()
        {
            // Waiting with a user match goes to MatchCheck. Waiting without one finishes the
            // round, shows SeasonMatchFinish and goes to NextRound. Otherwise the continue request
            // is sent and MatchDoing waits for the result scene.
            if (scheduleMgr.scheduleInfo.isMatchWaiting)
            {
                // 유저의 경기가 존재하면
                if (null != scheduleMgr.GetUserMatchPlay()) return Step.MatchCheck;

                    // 유저의 경기가 없으면 => 라운드 종료
                scheduleMgr.OnMatchState(LeagueSeason.MatchState.Finish);
                scene.ChangeSubScene(MyClubSubScene.Type.SeasonMatchFinish);
                return Step.NextRound;
            }

            this.sceneProtocol.OnSend_R_SEASON_MATCH_CONTINUE();
            return Step.MatchDoing;
        }
    }//class _RoundCheck

    /// <summary>
    /// Checks item requirements before a match; Step.None from OnChecking stops the run.
    /// </summary>
    public class _MatchCheck : Base
    {
        public _MatchCheck() : base(Step.MatchCheck) { }

        public override void Enter()
        {
            base.Enter();
        }
        public override void Execute()
        {
            base.Execute();

            if (IsScene(MyClubSubScene.Type.SeasonMatchMain))
            {
                var next = this.OnChecking();
                if (Step.None == next) player.Stop();
                else player.Next(next);
            }
        }
        public override void Exit()
        {
            base.Exit();
        }

        #region flow

        // 진행하기 전에 체크해야 하는 항목들.
        private Step OnChecking()
        {
            // 도핑스킬/퀵
            if (player.autoCfg.itemCheckFlag.IsActive((int)player.autoCfg.playType))
            {
                var item_Quick = Singleton<ItemManager>.Inst.GetItemByEffectType(ItemEffectType.MyClubQuick);
                // A missing item, or one with no count left, stops the run instead of starting the
                // match.
                if (null == item_Quick || 0 >= item_Quick.itemCount)
                {
                    LOG(932026);
                    return Step.None;
                }
            }

            return Step.MatchStart;
        }

        #endregion flow
    }//class _MatchCheck

    public class _MatchStart : Base
    {
        public _MatchStart() : base(Step.MatchStart) { }

        public override void Enter()
        {
            base.Enter();

            UnityEngine.Time.timeScale = player.autoCfg.timeScale;
            // The match state is set to Waiting on entry, but the start request is sent only later
            // in Execute, once the main scene is showing and the delay has expired.
            scheduleMgr.OnMatchState(LeagueSeason.MatchState.Waiting);
        }
        public override void Execute()
        {
            base.Execute();

            if (IsScene(MyClubSubScene.Type.SeasonMatchMain))
            {
                var next = OnMatchStart();
                if (Step.None == next) player.Stop();
                else player.Next(next);
            }
        }
        public override void Exit()
        {
            // Restores normal speed so the fast-forward does not outlast this step.
            UnityEngine.Time.timeScale = 1;
            base.Exit();
        }

        #region flow

        private Step OnMatchStart()
        {
            // 이벤트 설정
            var playType = player.autoCfg.playType;
            // Play type and module type are set on matchDataMgr before the start request is sent.
            scheduleMgr.matchDataMgr.SetPlayType(playType);
            scheduleMgr.matchDataMgr.SetModuleType(Utility.GetModuleType(playType)); // => matchDataMgr

            // 도핑스킬/퀵
            var doping = 0;
            if (player.autoCfg.itemCheckFlag.IsActive((int)playType))
            {
                var item_Quick = Singleton<ItemManager>.Inst.GetItemByEffectType(ItemEffectType.MyClubQuick);
                if (null != item_Quick) doping = item_Quick.itemUID;
                else LOG(932026);
            }

            // 시작 패킷
            if (scheduleMgr.isPennantRace)
            {
                // 페너트 시리즈의 경우
                this.sceneProtocol.OnSend_R_SEASON_PENNANTRACE_MATCHSTART(playType, scheduleMgr.uniformTID, doping);
            }
            else
            {
                // 포스트시즌의 경우
                this.sceneProtocol.OnSend_R_SEASON_POSTSEASON_MATCHSTART(playType, scheduleMgr.uniformTID, scheduleMgr.matchDataMgr.awayTeamTID, scheduleMgr.matchDataMgr.homeTeamTID, doping);
            }

            return Step.MatchDoing;
        }
        #endregion flow
    }

    /// <summary>
    /// Polls on every Update until the result sub-scene appears, then hands over to MatchResult.
    /// </summary>
    public class _MatchDoing : Base
    {
        public _MatchDoing() : base(Step.MatchDoing) { }

        public override void Enter()
        {
            base.Enter();
        }
        public override void Execute()
        {
            base.Execute();

            if (IsScene(MyClubSubScene.Type.SeasonMatchResult))
            {
                player.Next(Step.MatchResult);
            }
        }
        public override void Exit()
        {
            base.Exit();
        }
    }

    public class _MatchResult : Base
    {
        public _MatchResult() : base(Step.MatchResult) { }

        public override void Enter()
        {
            base.Enter();

            // 빨리감기
            UnityEngine.Time.timeScale = player.autoCfg.timeScale;

            // Checking here catches the matchResult option for the final match while the result
            // scene is showing.
            if (IsBreak()) player.Stop();
        }
        public override void Execute()
        {
            base.Execute();

            if (IsScene(MyClubSubScene.Type.SeasonMatchResult))
            {
                // With isNextRound set, the exp-box handling in MatchResultEx is skipped and the
                // run goes straight to NextRound.
                if (player.autoCfg.isNextRound) player.Next(Step.NextRound);
                else player.Next(Step.MatchResultEx);   
            }
        }
        public override void Exit()
        {
            UnityEngine.Time.timeScale = 1;
            base.Exit();
        }
    }

    /// <summary>
    /// Waits on its own timer, separate from the player's delay, so the exp box and then the result
    /// stay visible before the run moves on.
    /// </summary>
    public class _MatchResultEx : Base
    {
        ExpireTimer delayTimer = new ExpireTimer();

        public _MatchResultEx() : base(Step.MatchResultEx) { }

        public override void Enter()
        {
            base.Enter();

            // 빨리감기
            UnityEngine.Time.timeScale = player.autoCfg.timeScale;

            // When not on the result scene, NextRound is requested, but the rest of Enter still
            // runs and sets the flag and timer.
            if (false == IsScene(MyClubSubScene.Type.SeasonMatchResult))
                player.Next(Step.NextRound);

            // The flag means no close is needed. With the exp box open and expBoxViewTime 2, it
            // becomes false, so Execute closes the box when that timer expires and then waits
            // resultViewTime more. With the box shut, or a view time of 0, it is true and Execute
            // moves on at the first expiry.
            player.autoCfg.isExpBoxClose = (true == MatchExpBoxUI.IsActive()) ? (0 == player.autoCfg.expBoxViewTime) : true;
            delayTimer.Active(player.autoCfg.expBoxViewTime);
        }
        public override void Execute()
        {
            base.Execute();

            // 딜레이가 완료되지 않았으면
            if (false == delayTimer.isExpire)
                return; 

            // 경험치 설정창은 닫혀 있지 않은가?
            if (false == player.autoCfg.isExpBoxClose)
            {
                // 닫아줌.
                player.autoCfg.isExpBoxClose = true;

                // 시간 재설정 후
                delayTimer.Active(player.autoCfg.resultViewTime);

                // 닫기
                MatchExpBoxUI.Close();
            }
            else
            {
                // 다음으로 넘어간다.
                player.Next(Step.NextRound);
            }
        }

        public override void Exit()
        {
            UnityEngine.Time.timeScale = 1;
            base.Exit();
        }
    }

    public class _NextRound : Base
    {
        public _NextRound() : base(Step.NextRound) { }

        public override void Enter()
        {
            base.Enter();

            // Advances the round from the result page (the schedule is already on the next round,
            // which may have no user match). Otherwise Execute just waits for a scene.
            if (IsScene(MyClubSubScene.Type.SeasonMatchResult))
            {
                var nextInfo = scheduleMgr.OnNextRound();
                scene.ChangeSeasonScene(nextInfo);
            }
        }

        /// <summary>
        /// The main scene of a new round loops back to RoundCheck; a season finish or season result
        /// scene ends the run.
        /// </summary>
        public override void Execute()
        {
            base.Execute();

            // 리그전(페넌트 ,포스트시즌) 각 라운드가 종료되어 라운드 종료 씬이면 다시 시작
            if (IsScene(MyClubSubScene.Type.SeasonMatchMain)) player.Next(Step.RoundCheck);

            // 시즌 결과 씬이면
            if (IsScene(MyClubSubScene.Type.SeasonFinish)
                || IsScene(MyClubSubScene.Type.SeasonResult))
            {
                LOG(940065);
                player.Stop();
            }
        }
        public override void Exit()
        {
            base.Exit();
        }
    }//class _NextRound
}//namespace
