/*
 * Singleton that runs the league auto-play state machine. The constructor registers one state
 * object per Step in a TStateManager. Play resets the count and enters Entry, and Update, called
 * each frame by LeagueAutoTool, runs the current state. Non-delay steps update every frame; the
 * others update only when delayTimer has expired, and each update or successful transition re-arms
 * the timer for delayTick. Stop sets the state to None, which isPlaying and Update treat as idle,
 * clears the global auto-play flag and tells the control to close its UI.
 */
using League.Auto;
using System;

namespace League
{
    using UnityEngine;

    public class AutoPlayer : Singleton<AutoPlayer>
    {
        public AutoPlayer()
        {
            // A default config is kept until Play replaces it, so autoCfg has values before the
            // first run.
            autoCfg  = new League.Auto.Config();
            stepMgr = new TStateManager<Step>();

            stepMgr.Add(Step.Entry, new League.Auto._Entry());
            stepMgr.Add(Step.RoundCheck, new League.Auto._RoundCheck());
            stepMgr.Add(Step.MatchCheck, new League.Auto._MatchCheck());
            stepMgr.Add(Step.MatchStart, new League.Auto._MatchStart());
            stepMgr.Add(Step.MatchDoing, new League.Auto._MatchDoing());
            stepMgr.Add(Step.MatchResult, new League.Auto._MatchResult());
            stepMgr.Add(Step.MatchResultEx, new League.Auto._MatchResultEx());
            stepMgr.Add(Step.NextRound, new League.Auto._NextRound());
            stepMgr.Add(Step.Recharter, new League.Auto._Recharter());
        }

        public TStateManager<League.Auto.Step> stepMgr { get; private set; }
        public League.Auto.Config autoCfg { get; private set; }
        public League.Auto.IControl autoCtrl { get; private set; }

        public League.Auto.Step autoStep { get { return stepMgr.currentState; } }
        public bool isPlaying { get { return Step.None != autoStep; } }
        public ExpireTimer delayTimer = new ExpireTimer();
        /// <summary>
        /// delayTicks is read as milliseconds: the default 500 becomes 500 × 10,000 = 5,000,000
        /// ticks, or 0.5 seconds.
        /// </summary>
        public TimeSpan delayTick { get { return new TimeSpan(autoCfg.delayTicks * TimeSpan.TicksPerMillisecond); } }

        // 카운트
        public int curPlayCount { get; private set; }
        public int maxPlayCount { get { return autoCfg.maxPlayCount; } }

        /// <summary>
        /// The control's UI receives Break as its stop callback, so stopping from the UI logs a
        /// message before calling Stop.
        /// </summary>
        public void Play(League.Auto.Config cfg, League.Auto.IControl ctrl)
        {
            GameSetting.IsAutoPlaying = true;
            delayTimer.Active(delayTick);

            autoCfg  = cfg;
            autoCtrl = ctrl;
            curPlayCount = 0;

            if(null != autoCtrl)
            {
                autoCtrl.OnActiveUI(curPlayCount, maxPlayCount, Break);
            }

            stepMgr.ChangeState(Step.Entry);
        }

        /// <summary>
        /// Called by RoundCheck at the start of each counted cycle; the new count is pushed to the
        /// control's UI.
        /// </summary>
        public void Start()
        {
            ++curPlayCount;

            if(null != autoCtrl)
            {
                autoCtrl.OnRefreshUI(curPlayCount, maxPlayCount);
            }
        }

        public void Break()
        {
            LOG(autoStep, Manage.Utility.GetString(940015));
            Stop();
        }

        public void Stop()
        {
            GameSetting.IsAutoPlaying = false;
            stepMgr.ChangeState(Step.None);

            if(null != autoCtrl)
            {
                autoCtrl.OnBreakUI();
            }
        }

        public void Next(Step step)
        {
            // The timer is re-armed only when ChangeState reports a change, which gives a delayed
            // step a full delayTick before its first update.
            if (stepMgr.ChangeState(step))
                delayTimer.Active(delayTick);
        }

        public void LOG(Step step, string logInfo)
        {
            if(null != autoCtrl)
            {
                autoCtrl.OnLOG(step, logInfo);
            }
        }

        public void Update()
        {
            if(Step.None != autoStep)
            {
                // Re-arming after each update means a delayed step such as NextRound is polled
                // once every delayTick rather than every frame.
                if(delayTimer.isExpire || IsNonDelay(autoStep))
                {
                    stepMgr.Update();
                    delayTimer.Active(delayTick);
                }
            }
        }

        /// <summary>
        /// Any step not listed here, including None, counts as delayed.
        /// </summary>
        private bool IsNonDelay(Step step)
        {
            switch(step)
            {
                case Step.Entry:
                case Step.RoundCheck:
                case Step.MatchCheck:
                case Step.MatchDoing:
                case Step.MatchResult:
                case Step.Recharter: { return true; }
                case Step.MatchStart:
                case Step.MatchResultEx:
                case Step.NextRound: { return false; }
            }

            return false;
        }
    }
}
