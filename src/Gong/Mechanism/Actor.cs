/*
 * Represents one participant on the field: a role in playerRole, identity numbers, and optional
 * helpers for the model, animation, graphics, runner AI and defensive AI. SetPlayerDefault creates
 * the model, animation and graphics helpers only when given a GameObject, so an actor without one
 * turns most calls here into no-ops. The role predicates all read playerRole, so SetPlayerPosition
 * decides what SetDefenseAI, SetRunnerAI, Reset and Update do. SetPlayerDefault passes isPitcher
 * to the model, so the role set before it is the one the model sees.
 */
using UnityEngine;

namespace Gong.Mechanism
{
    public class Actor
    {
        /// <summary>
        /// actorAttrib is the only helper built at construction, so it is never null; every other
        /// helper stays null until SetPlayerDefault or one of the AI setters creates it.
        /// </summary>
        public Actor()
        {
            actorAttrib = new ActorAttribute();
        }

        public PlayerObject model { get; private set; }
        public PlayerAnimation playerAnim { get; private set; }
        public ActorGraphic actorGraphic { get; private set; }
        /// <summary>
        /// Returns null when either playerAnim or its animator is missing, so callers need only one
        /// null check.
        /// </summary>
        public Animator animator { get { return (playerAnim == null || null == playerAnim.animator) ? null : playerAnim.animator; } }
        public int IKStateMachineHash { get; set; }
        public RunnerAI aiRunner { get; private set; }
        public DPlayer dPlayer { get; private set; }

        public ActorAttribute actorAttrib { get; private set; }

        public PlayerPitcherHand pitcherHand { get; private set; }
        public E_PLAYER_POSITION playerRole { get; private set; }

        public int playerUniqueTID { get; private set; }
        public int cardTID { get; private set; }
        public int uniformTID { get; private set; }

        public bool isLeftHand { get; private set; }
        public bool isHomeTeam { get; set; }
        /// <summary>
        /// Until SetPlayerPosition is called, playerRole holds the enum's default value and every
        /// predicate below answers for that value.
        /// </summary>
        public bool isBatter { get { return playerRole == E_PLAYER_POSITION.ePP_BATTER; } }
        public bool isPitcher { get { return playerRole == E_PLAYER_POSITION.ePP_P; } }
        public bool isCatcher { get { return playerRole == E_PLAYER_POSITION.ePP_C; } }
        public bool isRunner { get { return Utility.IsRunner(playerRole); } }
        public bool isDefender { get { return Utility.IsDefenser(playerRole); } }
        public bool isCoach { get { return Utility.IsCoach(playerRole); } }
        public bool isJudge { get { return Utility.IsJudge(playerRole); } }
        public bool isInfielder { get { return Utility.IsInFielder(playerRole); } }
        public bool isOutfielder { get { return Utility.IsOutFielder(playerRole); } }

        /// <summary>
        /// Returns each existing helper to its starting state; a missing helper is skipped.
        /// </summary>
        public void Reset()
        {
            if (playerAnim != null)
                playerAnim.Reset();

            if (model != null)
                model.RepositionFootStep();

            if (aiRunner != null)
            {
                // The runner AI outlives role changes, so it is only reset to wait while the actor
                // is still a batter or runner.
                if (isBatter || isRunner)
                    aiRunner.SetRunnerState(runnerState.wait, true);
            }
        }

        public void Update()
        {
            if (model != null)
                model.UpdateObject();

            if (aiRunner != null)
            {
                // As in Reset, the runner AI is driven each frame only while the role is batter or
                // runner.
                if (isBatter || isRunner)
                    aiRunner.Update();
            }
        }

        public void SetActive(bool active)
        {
            if (model != null)
            {
                model.gameObject.SetActive(active);

                // playerAnim is not null-checked here; when model is set it was also set, because
                // SetPlayerDefault creates both in the same block.
                if (active && null != playerAnim.animator)
                    playerAnim.InitStateMachine();
            }
        }

        public void Pause()
        {
            if (playerAnim != null)
                playerAnim.Pause();
        }

        public void UnPause()
        {
            if (playerAnim != null)
                playerAnim.UnPause();
        }

        /// <summary>
        /// Only the role changes; the AI and parts that depend on it are refreshed only by
        /// SetDefenseAI, SetRunnerAI, SwitchPartsRole or SetPlayerParts.
        /// </summary>
        public void SetPlayerPosition(E_PLAYER_POSITION position)
        {
            playerRole = position;
        }

        /// <summary>
        /// Identity fields are overwritten on every call, even with a null GameObject; in that case
        /// the model, animation and graphics helpers keep whatever state they had.
        /// </summary>
        public void SetPlayerDefault(GameObject _goPlayer, PlayerPitcherHand _pitcherHand, bool bHomeTeam, bool bLeft, int _playerUniqueTID, int _cardTID, int _uniformTID)
        {
            isHomeTeam = bHomeTeam;
            isLeftHand = bLeft;
            playerUniqueTID = _playerUniqueTID;
            cardTID = _cardTID;
            uniformTID = _uniformTID;

            pitcherHand = _pitcherHand;

            if (null != _goPlayer)
            {
                if (model == null)
                    model = new PlayerObject();
                // Helpers are created once and reused, but the model is re-initialised with the
                // new GameObject on every call that supplies one.
                model.Initialize(_goPlayer, isLeftHand, isPitcher);

                if (playerAnim == null)
                    playerAnim = new PlayerAnimation(this);

                if (actorGraphic == null)
                    actorGraphic = new ActorGraphic(model);
            }
        }

        public void SetDefenseAI()
        {
            // Only pitchers, catchers and defenders get defensive AI; other roles return here and
            // leave the animator parameters untouched.
            if (!isPitcher && !isCatcher && !isDefender)
                return;

            if (model != null)
            {
                // An existing DPlayer component is reused without SetPlayer, so it keeps whatever
                // actor it was first bound to; one that came with the model unbound is bound here.
                dPlayer = model.gameObject.GetComponent<DPlayer>();
                if (null == dPlayer)
                    dPlayer = model.gameObject.AddComponent<DPlayer>();
                if (null == dPlayer.GetActor())
                    dPlayer.SetPlayer(this);
            }
            else
            {
                // Without a model, one DPlayer is created once and rebound to this actor on every
                // call.
                if (null == dPlayer)
                    dPlayer = new DPlayer();
                dPlayer.SetPlayer(this);
            }

            // Catchers always get LeftHand false, whatever their handedness.
            AniParamFunc.SetBool(this, "LeftHand", isCatcher ? false : isLeftHand);
            AniParamFunc.SetBool(this, "Infielder", isInfielder ? true : false);
        }

        public void SetRunnerAI()
        {
            if (!isBatter && !isRunner)
                return;

            // The RunnerAI object is reused, but Initialize runs on every call, so a repeated call
            // re-binds it to this actor.
            if (aiRunner == null)
                aiRunner = new RunnerAI();
            aiRunner.Initialize(this);

            AniParamFunc.SetBool(this, "bLeft", isLeftHand);

            // 이닝 시작이나 바뀔 때 AI를 복구시킨다.
            aiRunner.SetRunnerState(runnerState.wait, true);
        }

        public void ApplySpecialMotion(string motion)
        {
            if (playerAnim != null)
                playerAnim.ApplySpecialMotion(motion);
        }
        public void ApplySpecialMotion(RuntimeAnimatorController motion)
        {
            if (playerAnim != null)
                playerAnim.ApplySpecialMotion(motion);
        }
        public void ActiveErrorMark(CarelessPitchType type)
        {
            if (actorGraphic != null)
                actorGraphic.ActiveErrorMark(type);
        }
        public void ActivePowerEffect(bool active)
        {
            if (actorGraphic != null)
                actorGraphic.ActivePowerEffect(active);
        }
        /// <summary>
        /// Sends the current identity, team side, handedness and role together, so it should follow
        /// any change to these fields.
        /// </summary>
        public void SetPlayerParts(bool bTool = false)
        {
            if (actorGraphic != null)
                actorGraphic.SetPlayerParts(playerUniqueTID, cardTID, uniformTID, isHomeTeam, isLeftHand, playerRole, bTool);
        }

        public void SwitchBatter2RunnerParts()
        {
            if (actorGraphic != null)
                actorGraphic.SwitchBatter2RunnerParts();
        }

        public void SwitchPartsRole()
        {
            if (actorGraphic != null)
                actorGraphic.SwitchPartsRole(playerRole);
        }
        public void ExceptActiveParts_Camera(bool active)
        {
            if (actorGraphic != null)
                actorGraphic.ExceptActiveParts_Camera(active);
        }
        public void SetInningShadow()
        {
            if (actorGraphic != null)
                actorGraphic.SetInningShadow();
        }
        public Vector3 GetPitchHandPos()
        {
            // Without animation data, the model's throwing hand gives the point; if that is also
            // unavailable, a fixed world position is returned.
            if (playerAnim == null)
            {
                if (model != null && null != model.throwHand && null != model.throwHand.transform)
                    return model.throwHand.transform.position;
                return new Vector3(0f, 1.7f, 18.44f);
            }

            // The animator int parameter picks the release point: the value 1 gives the
            // set-position point and any other value gives the windup point.
            int nPitchType = AniParamFunc.GetInt(this, "nPitcherThrowType");
            if (nPitchType == 1)       // Set Position Pitch
                return playerAnim.pitchPointSetPosition;
            return playerAnim.pitchPointWindup;
        }
    }
}
