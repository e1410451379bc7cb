/*
 * Holds the match-wide managers and the per-team actor registries in one singleton and exposes
 * them through static members. Initialize must run first: it builds the two team dictionaries, the
 * nine defender slots and every manager, and it initializes the ball and offense managers.
 * CreateActor reuses or registers an Actor per team, keyed by playerID. SetupAI then files that
 * actor either into a defender slot or, through the offense manager, as a runner. GetActor
 * resolves a position against those two stores, and the animation-parameter helpers and the packet
 * handlers build on it. The bulk update, pause, shadow and activation methods walk the away
 * dictionary first and then the home one.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Gong.Mechanism
{
    public class Instance : Singleton<Instance>
    {
        /// <summary>
        /// These manager fields are assigned only in Initialize, so they and the static accessors
        /// below stay null until Initialize has run.
        /// </summary>
        DefenseManager defenseManager;
        EventManager eventManager;
        InfoContainer Info;
        BallManager ballManager;
        OffenseManager offenseManager;
        CallBackManager callBackManager;

        /// <summary>
        /// Actors keyed by the playerID given to CreateActor, one dictionary per team. Entries are
        /// added here but never removed, so a playerID seen once keeps the same Actor object across
        /// later CreateActor calls for that team.
        /// </summary>
        Dictionary<int, Actor> homeActorContainer;
        Dictionary<int, Actor> awayActorContainer;

        /// <summary>
        /// Nine fielding slots, filled by SetupAI at index (int)playerRole - 1 and searched by
        /// GetActor for non-runner positions.
        /// </summary>
        DPlayer[] DPlayerArray;
        RunnerAI[] RunnerArray;

        /// <summary>
        /// Each accessor returns whatever Initialize stored in the singleton, so it yields null if
        /// Initialize has not been called.
        /// </summary>
        public static DefenseManager DEFENSE_MANAGER
        {
            get { return Inst.defenseManager; }
        }

        public static EventManager EVENT_MANAGER
        {
            get { return Inst.eventManager; }
        }

        public static InfoContainer INFO_CONTAINER
        {
            get { return Inst.Info; }
        }

        public static BallManager BALL_MANAGER
        {
            get { return Inst.ballManager; }
        }

        public static OffenseManager OFFENSE_MANAGER
        {
            get { return Inst.offenseManager; }
        }

        public static CallBackManager CALLBACK_MANAGER
        {
            get { return Inst.callBackManager; }
        }

        /// <summary>
        /// Rebuilds every container and manager from scratch. Calling it again therefore drops all
        /// registered actors and defender slots. Within this method, only the ball and offense
        /// managers get their own Initialize call.
        /// </summary>
        public static void Initialize()
        {
            Inst.homeActorContainer = new Dictionary<int, Actor>();
            Inst.awayActorContainer = new Dictionary<int, Actor>();
            // One slot per fielding position; SetDPlayer ignores any index outside 0..8.
            Inst.DPlayerArray = new DPlayer[9];
            Inst.RunnerArray = new RunnerAI[4];
            Inst.defenseManager = new DefenseManager();
            Inst.eventManager = new EventManager();
            Inst.Info = new InfoContainer();
            Inst.ballManager = new BallManager();
            Inst.ballManager.Initialize();
            Inst.offenseManager = new OffenseManager();
            Inst.offenseManager.Initialize();
            Inst.callBackManager = new CallBackManager();
        }

        /// <summary>
        /// Builds a standalone Actor that goes into neither team dictionary, so GetActor and the
        /// bulk methods never reach it. It passes false for the home-team flag, places the model at
        /// the world origin, and calls SetPlayerParts(true) where CreateActor passes false.
        /// </summary>
        public static Actor CreateActor_Tool(ResourceCacheManager resourceMgr,
            int playerID,
            GameObject goPlayer,
            E_PLAYER_POSITION ePosition,
            bool bLeft,
            PlayerPitcherHand pitchHand,
            string specialMotionName,
            int uniformTID,
            int uniqueID, int cardTID)
        {
            // TOTAL is refused with null, so callers must handle a null Actor.
            if (ePosition == E_PLAYER_POSITION.TOTAL)
                return null;

            Actor actor = new Actor();

            actor.SetPlayerPosition(ePosition);
            actor.SetPlayerDefault(goPlayer, pitchHand, false, bLeft, uniqueID, cardTID, uniformTID);
            // The resource cache is set before the model check, so it applies even when no model
            // exists.
            actor.actorGraphic.SetResourceCacheManager(resourceMgr);
            if (actor.model != null)
            {
                actor.model.SetPosition(Vector3.zero, false);
                actor.SetPlayerParts(true);
            }
            return actor;
        }

        /// <summary>
        /// Returns the registered Actor for playerID in the chosen team, creating and registering
        /// one on first use. Position and defaults are then reapplied on every call. The same
        /// playerID can exist once per team, and a repeat call reconfigures the same object instead
        /// of making a new one.
        /// </summary>
        public static Actor CreateActor(bool isHomeTeam,
            int playerID,
            GameObject goPlayer,
            E_PLAYER_POSITION ePosition,
            bool bLeft,
            PlayerPitcherHand pitchHand,
            string specialMotionName,
            int uniformTID,
            int uniqueID, int cardTID)
        {
            if (ePosition == E_PLAYER_POSITION.TOTAL)
                return null;

            Actor actor = null;

            if (isHomeTeam)
            {
                // On a miss, TryGetValue leaves actor null, so the new Actor must be created and
                // added before the shared setup below dereferences it.
                if (!Inst.homeActorContainer.TryGetValue(playerID, out actor))
                {
                    actor = new Actor();
                    Inst.homeActorContainer.Add(playerID, actor);
                }
            }
            else
            {
                if (!Inst.awayActorContainer.TryGetValue(playerID, out actor))
                {
                    actor = new Actor();
                    Inst.awayActorContainer.Add(playerID, actor);
                }
            }

            // This runs for reused actors too, so a second call with a different position moves
            // the existing actor to that role.
            actor.SetPlayerPosition(ePosition);
            actor.SetPlayerDefault(goPlayer, pitchHand, isHomeTeam, bLeft, uniqueID, cardTID, uniformTID);
            // Without a GameObject the actor is still registered and returned. Animation init,
            // special motion and dugout placement are skipped.
            if (null != goPlayer)
            {
                actor.playerAnim.Initialize();
                actor.ApplySpecialMotion(specialMotionName);
                if (actor.model != null)
                {
                    // The starting spot is the team's dugout, chosen by isHomeTeam.
                    actor.model.SetPosition(Utility.GetDugOutPos(isHomeTeam), false);
                    actor.SetPlayerParts(false);
                }
            }
            return actor;
        }
        /// <summary>
        /// Creates both defense and runner AI for every actor, whatever its role, then registers
        /// only the one that matches it. A fielder goes to defender slot (int)playerRole - 1, and
        /// SetDPlayer silently drops it if that index falls outside 0..8. Batter and runner roles
        /// go to the offense manager. Any other role is registered nowhere.
        /// </summary>
        public static void SetupAI(Actor actor)
        {
            actor.SetDefenseAI();
            actor.SetRunnerAI();
            switch (actor.playerRole)
            {
                case E_PLAYER_POSITION.ePP_P:
                case E_PLAYER_POSITION.ePP_C:
                case E_PLAYER_POSITION.ePP_1B:
                case E_PLAYER_POSITION.ePP_2B:
                case E_PLAYER_POSITION.ePP_3B:
                case E_PLAYER_POSITION.ePP_SS:
                case E_PLAYER_POSITION.ePP_LF:
                case E_PLAYER_POSITION.ePP_CF:
                case E_PLAYER_POSITION.ePP_RF:
                    SetDPlayer((int)actor.playerRole - 1, actor.dPlayer); break;
                case E_PLAYER_POSITION.ePP_BATTER:
                case E_PLAYER_POSITION.ePP_RUNNER_1B:
                case E_PLAYER_POSITION.ePP_RUNNER_2B:
                case E_PLAYER_POSITION.ePP_RUNNER_3B:
                    // The run direction is reset to the batter box before the runner is handed to
                    // the offense manager.
                    actor.aiRunner.SetRunDirection(runDirection.OnBatterBox);
                    SetRunner(actor.aiRunner);
                    break;
            }
        }

        /// <summary>
        /// Out-of-range indexes are ignored without error. A valid index overwrites whatever the
        /// slot held, and passing null clears it.
        /// </summary>
        public static void SetDPlayer(int idx, DPlayer p)
        {
            if (idx < 0 || idx >= Inst.DPlayerArray.Length)
            {
                return;
            }
            Inst.DPlayerArray[idx] = p;
        }

        /// <summary>
        /// Returns null both for an out-of-range index and for an empty slot.
        /// </summary>
        public static DPlayer GetDPlayer(int idx)
        {
            if (idx < 0 || idx >= Inst.DPlayerArray.Length)
            {
                return null;
            }
            return Inst.DPlayerArray[idx];
        }
        /// <summary>
        /// Goes through GetActor, so for a batter or runner position it returns that actor's
        /// dPlayer rather than anything from the defender slots.
        /// </summary>
        public static DPlayer GetDPlayer(E_PLAYER_POSITION pos)
        {
            Actor actor = GetActor(pos);
            if (actor == null)
            {
                return null;
            }
            return actor.dPlayer;
        }

        /// <summary>
        /// Does nothing when the offense manager is null, for example before Initialize.
        /// </summary>
        public static void SetRunner(RunnerAI p)
        {
            if (OFFENSE_MANAGER == null)
            {
                return;
            }

            OFFENSE_MANAGER.SetRunner(p);
        }

        /// <summary>
        /// Unlike SetRunner, this and DestroyRunner call the offense manager without a null check,
        /// so Initialize must have run first.
        /// </summary>
        public static RunnerAI GetRunner(E_PLAYER_POSITION pos)
        {
            return OFFENSE_MANAGER.GetRunner(pos);
        }

        public static void DestroyRunner(E_PLAYER_POSITION pos)
        {
            OFFENSE_MANAGER.DestroyRunner(pos);
        }


        // 포지션에 해당하는 엑터 가지고 오기
        public static Actor GetActor(E_PLAYER_POSITION pos)
        {
            // Batter and runner positions are resolved through the offense manager. Every other
            // value, TOTAL included, falls to a linear scan of the defender slots. The scan
            // matches on each DPlayer's DefenseRole rather than on the slot index, and the first
            // match wins. Null is returned when nothing matches.
            switch (pos)
            {
                // 타자~1,2,3루 주자에 대한 것은 따로 관리 하도록 한다.
                case E_PLAYER_POSITION.ePP_BATTER:
                case E_PLAYER_POSITION.ePP_RUNNER_1B:
                case E_PLAYER_POSITION.ePP_RUNNER_2B:
                case E_PLAYER_POSITION.ePP_RUNNER_3B:
                    #region
                    {
                        RunnerAI runner = GetRunner(pos);
                        if (runner != null)
                        {
                            return runner.GetActor();
                        }
                    }
                    #endregion
                    break;
                default:
                    #region
                    {
                        for (int i = 0; i < Inst.DPlayerArray.Length; i++)
                        {
                            if (null == Inst.DPlayerArray[i])
                                continue;

                            if (pos == Inst.DPlayerArray[i].DefenseRole)
                            {
                                return Inst.DPlayerArray[i].GetActor();
                            }
                        }
                    }
                    #endregion
                    break;
            }
            return null;
        }

        /// <summary>
        /// The thirteen listed positions resolve an actor. Any other value leaves actor null, and
        /// that null is still passed on to AniParamFunc.
        /// </summary>
        public static void SetParameterInt(E_PLAYER_POSITION pos, string param, int value)
        {
            Actor actor = null;
            switch (pos)
            {
                case E_PLAYER_POSITION.ePP_P:
                case E_PLAYER_POSITION.ePP_C:
                case E_PLAYER_POSITION.ePP_1B:
                case E_PLAYER_POSITION.ePP_2B:
                case E_PLAYER_POSITION.ePP_3B:
                case E_PLAYER_POSITION.ePP_SS:
                case E_PLAYER_POSITION.ePP_LF:
                case E_PLAYER_POSITION.ePP_CF:
                case E_PLAYER_POSITION.ePP_RF:
                case E_PLAYER_POSITION.ePP_BATTER:
                case E_PLAYER_POSITION.ePP_RUNNER_1B:
                case E_PLAYER_POSITION.ePP_RUNNER_2B:
                case E_PLAYER_POSITION.ePP_RUNNER_3B:
                    actor = GetActor(pos);
                    break;
            }
            AniParamFunc.SetInt(actor, param, value);
        }

        public static void SetParameterBool(E_PLAYER_POSITION pos, string param, bool value)
        {
            Actor actor = null;
            switch (pos)
            {
                case E_PLAYER_POSITION.ePP_P:
                case E_PLAYER_POSITION.ePP_C:
                case E_PLAYER_POSITION.ePP_1B:
                case E_PLAYER_POSITION.ePP_2B:
                case E_PLAYER_POSITION.ePP_3B:
                case E_PLAYER_POSITION.ePP_SS:
                case E_PLAYER_POSITION.ePP_LF:
                case E_PLAYER_POSITION.ePP_CF:
                case E_PLAYER_POSITION.ePP_RF:
                case E_PLAYER_POSITION.ePP_BATTER:
                case E_PLAYER_POSITION.ePP_RUNNER_1B:
                case E_PLAYER_POSITION.ePP_RUNNER_2B:
                case E_PLAYER_POSITION.ePP_RUNNER_3B:
                    actor = GetActor(pos);
                    break;
            }
            AniParamFunc.SetBool(actor, param, value);
        }

        /// <summary>
        /// With resetOther, a fixed set of triggers is cleared for the position before the new one
        /// is set: tSituationP and tSituationC for fielders, or three offense triggers for batter
        /// and runners. The clear comes first, so a param that belongs to that set still ends up
        /// set.
        /// </summary>
        public static void SetParameterTrigger(E_PLAYER_POSITION pos, string param, bool resetOther = false)
        {
            Actor actor = null;
            switch (pos)
            {
                case E_PLAYER_POSITION.ePP_P:
                case E_PLAYER_POSITION.ePP_C:
                case E_PLAYER_POSITION.ePP_1B:
                case E_PLAYER_POSITION.ePP_2B:
                case E_PLAYER_POSITION.ePP_3B:
                case E_PLAYER_POSITION.ePP_SS:
                case E_PLAYER_POSITION.ePP_LF:
                case E_PLAYER_POSITION.ePP_CF:
                case E_PLAYER_POSITION.ePP_RF:
                    #region
                    if (resetOther)
                    {
                        ResetTrigger_Defense(pos);
                    }
                    actor = GetActor(pos);
                    #endregion
                    break;
                case E_PLAYER_POSITION.ePP_BATTER:
                case E_PLAYER_POSITION.ePP_RUNNER_1B:
                case E_PLAYER_POSITION.ePP_RUNNER_2B:
                case E_PLAYER_POSITION.ePP_RUNNER_3B:
                    #region
                    if (resetOther)
                    {
                        ResetTrigger_Offense(pos);
                    }
                    actor = GetActor(pos);
                    #endregion 
                    break;
            }
            AniParamFunc.SetTrigger(actor, param);
        }

        /// <summary>
        /// Uses the same thirteen-position mapping as SetParameterInt; any other position passes a
        /// null actor to AniParamFunc.
        /// </summary>
        public static void ResetTrigger(E_PLAYER_POSITION pos, string param)
        {
            Actor actor = null;
            switch (pos)
            {
                case E_PLAYER_POSITION.ePP_P:
                case E_PLAYER_POSITION.ePP_C:
                case E_PLAYER_POSITION.ePP_1B:
                case E_PLAYER_POSITION.ePP_2B:
                case E_PLAYER_POSITION.ePP_3B:
                case E_PLAYER_POSITION.ePP_SS:
                case E_PLAYER_POSITION.ePP_LF:
                case E_PLAYER_POSITION.ePP_CF:
                case E_PLAYER_POSITION.ePP_RF:
                case E_PLAYER_POSITION.ePP_BATTER:
                case E_PLAYER_POSITION.ePP_RUNNER_1B:
                case E_PLAYER_POSITION.ePP_RUNNER_2B:
                case E_PLAYER_POSITION.ePP_RUNNER_3B:
                    actor = GetActor(pos);
                    break;
            }
            AniParamFunc.ResetTrigger(actor, param);
        }
        public static void ResetTrigger_Defense(E_PLAYER_POSITION pos)
        {
            // Each name is reset through ResetTrigger, so it only reaches actors that GetActor can
            // find.
            ResetTrigger(pos, "tSituationP");
            ResetTrigger(pos, "tSituationC");
        }
        public static void ResetTrigger_Offense(E_PLAYER_POSITION pos)
        {
            // The parameter names come from the enum members' ToString, so renaming those members
            // changes which animator triggers get reset.
            ResetTrigger(pos, atk_common.tEvent.ToString());
            ResetTrigger(pos, atk_common.tCurrBatter.ToString());
            ResetTrigger(pos, atk_common.tRun.ToString());
        }


        /// <summary>
        /// Covers every registered actor in both dictionaries, not just the ones in a current role.
        /// With runnerExeption true, actors whose isRunner is set are skipped and keep their
        /// present state. Null entries are skipped.
        /// </summary>
        public static void SetAllActorActive(bool active, bool runnerExeption = false)
        {
            foreach (KeyValuePair<int, Actor> playerInfo in Inst.awayActorContainer)
            {
                if (playerInfo.Value != null)
                {
                    if(playerInfo.Value.isRunner == true)
                    {
                        if (runnerExeption == true)
                        {
                            continue;
                        }
                    }

                    playerInfo.Value.SetActive(active);
                }
            }

            foreach (KeyValuePair<int, Actor> playerInfo in Inst.homeActorContainer)
            {
                if (playerInfo.Value != null)
                {
                    if (playerInfo.Value.isRunner == true)
                    {
                        if (runnerExeption == true)
                        {
                            continue;
                        }
                    }

                    playerInfo.Value.SetActive(active);
                }
            }
        }

        public static void SetActorActive(E_PLAYER_POSITION p, bool active)
        {
            Actor a = GetActor(p);
            if (a != null)
            {
                a.SetActive(active);
            }
        }

        /// <summary>
        /// False whenever any link in the chain is missing. It checks activeSelf, so an actor whose
        /// own object is active reports true even if a parent object is inactive.
        /// </summary>
        public static bool IsActorActive(E_PLAYER_POSITION p)
        {
            Actor a = GetActor(p);
            return (a != null && a.model != null && null != a.model.gameObject && a.model.gameObject.activeSelf);
        }

        /// <summary>
        /// Updates every registered actor, including ones not in any defender slot or runner role,
        /// away team first and then home.
        /// </summary>
        public static void UpdateActor()
        {
            foreach (KeyValuePair<int, Actor> playerInfo in Inst.awayActorContainer)
            {
                if (playerInfo.Value != null)
                {
                    playerInfo.Value.Update();
                }
            }

            foreach (KeyValuePair<int, Actor> playerInfo in Inst.homeActorContainer)
            {
                if (playerInfo.Value != null)
                {
                    playerInfo.Value.Update();
                }
            }
        }

        /// <summary>
        /// Pauses every registered actor in both dictionaries, skipping null entries; UnPause
        /// mirrors it.
        /// </summary>
        public static void Pause()
        {
            foreach (KeyValuePair<int, Actor> playerInfo in Inst.awayActorContainer)
            {
                if (playerInfo.Value != null)
                {
                    playerInfo.Value.Pause();
                }
            }

            foreach (KeyValuePair<int, Actor> playerInfo in Inst.homeActorContainer)
            {
                if (playerInfo.Value != null)
                {
                    playerInfo.Value.Pause();
                }
            }
        }

        public static void UnPause()
        {
            foreach (KeyValuePair<int, Actor> playerInfo in Inst.awayActorContainer)
            {
                if (playerInfo.Value != null)
                {
                    playerInfo.Value.UnPause();
                }
            }

            foreach (KeyValuePair<int, Actor> playerInfo in Inst.homeActorContainer)
            {
                if (playerInfo.Value != null)
                {
                    playerInfo.Value.UnPause();
                }
            }
        }

        /// <summary>
        /// Applies the inning shadow to every registered actor, away team first and then home.
        /// </summary>
        public static void ApplyInningShadow()
        {
            foreach (KeyValuePair<int, Actor> playerInfo in Inst.awayActorContainer)
            {
                if (playerInfo.Value != null)
                {
                    playerInfo.Value.SetInningShadow();
                }
            }

            foreach (KeyValuePair<int, Actor> playerInfo in Inst.homeActorContainer)
            {
                if (playerInfo.Value != null)
                {
                    playerInfo.Value.SetInningShadow();
                }
            }
        }
    }
}
