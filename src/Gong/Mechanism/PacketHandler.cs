/*
 * Turns incoming mechanism packets into defense and runner actions in the local simulation.
 * OnReceive dispatches on the packet type to one reader per message. Each reader pulls its fields
 * in a fixed order from PacketRead, and a read exception makes it drop the packet before it
 * changes any state. The readers then resolve actors and defenders through Instance and feed the
 * decoded values into the matching Setup_By_Network call. They start the action through the
 * defense act manager or the offense manager and schedule follow-up callbacks through
 * DInvokeManager, delayed relative to the defense manager's current time. Handlers that name a
 * position stop once it resolves to no actor or defender.
 */
using UnityEngine;

namespace Gong.Mechanism
{
    public class PacketHandler
    {
        public static void OnReceive(MECHANISM_PACKET_TYPE type, PacketRead reader)
        {
            // Packet types without a case are dropped silently.
            switch (type)
            {
                case MECHANISM_PACKET_TYPE.RUNNER_BASE_REACH:
                    OnRunnerBaseReach(reader);
                    break;
                    
                case MECHANISM_PACKET_TYPE.RUNNER_CHANGE_TO_BASE:
                    OnRunnerChangeToBase(reader);
                    break;
                    
                case MECHANISM_PACKET_TYPE.DEFENDER_RUN_TO_BASE:
                    OnDefenderRunToBase(reader);
                    break;

                case MECHANISM_PACKET_TYPE.DEFENDER_THROW:
                    OnDefenderThrow(reader);
                    break;

                case MECHANISM_PACKET_TYPE.DEFENDER_TAG:
                    OnDefenderTag(reader);
                    break;

                case MECHANISM_PACKET_TYPE.DEFENDER_FORMATION_BEHAV:
                    OnDefenderFormationBehav(reader);
                    break;
            }
        }

        #region Defender
        /// <summary>
        /// Reads, in order: role byte, target-base byte, two times, start x/z, destination x/z and
        /// a speed-type int. Fields must stay in this order for the values to land correctly.
        /// </summary>
        static void OnDefenderRunToBase(PacketRead reader)
        {
            if (reader == null)
            {
                return;
            }

            E_PLAYER_POSITION defenderRole;
            MBaseType          toBase;
            float              toBaseTime;
            float              totalTime;
            float              startPosX, startPosZ;
            float              destPosX, destPosZ;
            int                runSpeedType;

            try
            {
                defenderRole = (E_PLAYER_POSITION)reader.ReadByte();
                toBase       = (MBaseType)reader.ReadByte();
                toBaseTime   = reader.ReadFloat();
                totalTime    = reader.ReadFloat();
                startPosX    = reader.ReadFloat();
                startPosZ    = reader.ReadFloat();
                destPosX     = reader.ReadFloat();
                destPosZ     = reader.ReadFloat();
                runSpeedType = reader.ReadInt32();
            }
            catch (System.Exception)
            {
                return;
            }

            // Both the actor and its defender must resolve; GetDPlayer goes through GetActor, so
            // this is a second lookup on the same position.
            Actor actor = Instance.GetActor(defenderRole);
            if (actor == null)
            {
                return;
            }

            DPlayer player = Instance.GetDPlayer(defenderRole);
            if (null == player)
            {
                return;
            }

            // Positions arrive as ground-plane coordinates, so y is fixed at 0.
            Vector3 startPos = new Vector3(startPosX, 0f, startPosZ);
            Vector3 destPos = new Vector3(destPosX, 0f, destPosZ);

            // The running defender is marked as the ball holder before the run is set up.
            Instance.DEFENSE_MANAGER.SetBallHavePlayer(defenderRole);

            // Packet Data 를 넣어줌
            Instance.DEFENSE_MANAGER.TIME_EXPECT_MANAGER.ExpectTime_Simple(player);
            // Setup_By_Network fills RUN_TO_BASE_MANAGER.Info, and RunToBaseAct reads that same
            // Info, so these two calls must keep this order.
            Instance.DEFENSE_MANAGER.RUN_TO_BASE_MANAGER.Setup_By_Network(defenderRole, toBase, toBaseTime, totalTime,
            startPos, destPos, runSpeedType);
            Instance.DEFENSE_MANAGER.ACT_MANAGER.RunToBaseAct(Instance.DEFENSE_MANAGER.RUN_TO_BASE_MANAGER.Info);

            // The delay is totalTime minus the current defense time. For example, totalTime 3.5
            // with CurTime 1.2 fires OnBaseReach 2.3 later, which treats totalTime as a point on
            // the play clock rather than a duration.
            DInvokeManager.Invoke("OnBaseReach", Instance.DEFENSE_MANAGER.OnBaseReach, totalTime - Instance.DEFENSE_MANAGER.CurTime);
        }

        /// <summary>
        /// No separate null check here: a null reader throws inside the try and is logged like any
        /// other read error.
        /// </summary>
        static void OnDefenderThrow(PacketRead reader)
        {
            E_PLAYER_POSITION actorPos;
            E_PLAYER_POSITION throwTo;
            MBaseType toBase;
            float destPosX, destPosY, destPosZ;
            Vector3 destPos;
            float throwStartTime, ballStartTime, ballReachTime, waitTime, throwAngle, throwSpeed;
            bool throwWide, throwBound, onBaseCatch, runCatch;
            int throwParameter, catchParameter;

            try
            {
                actorPos = (E_PLAYER_POSITION)reader.ReadByte();
                throwTo = (E_PLAYER_POSITION)reader.ReadByte();
                toBase = (MBaseType)reader.ReadByte();
                destPosX = reader.ReadFloat();
                destPosY = reader.ReadFloat();
                destPosZ = reader.ReadFloat();
                destPos = new Vector3(destPosX, destPosY, destPosZ);

                throwStartTime = reader.ReadFloat();
                ballStartTime = reader.ReadFloat();
                ballReachTime = reader.ReadFloat();
                waitTime = reader.ReadFloat();
                throwAngle = reader.ReadFloat();
                throwSpeed = reader.ReadFloat();
                throwWide = reader.ReadBoolean();
                throwBound = reader.ReadBoolean();
                onBaseCatch = reader.ReadBoolean();
                runCatch = reader.ReadBoolean();
                throwParameter = reader.ReadInt32();
                catchParameter = reader.ReadInt32();
            }
            catch (System.Exception e)
            {
                Debug.LogError($"D THROW PACKET ERROR{e.Message}");
                return;
            }

            // Pending catch callbacks from an earlier throw or hit are cancelled and run at once,
            // so that catch completes before the new throw is set up. This happens even if the
            // actor lookup below fails.
            if (DInvokeManager.IsInvoking("OnThrowCatch"))
            {
                DInvokeManager.RemoveInvoke("OnThrowCatch");
                Instance.DEFENSE_MANAGER.OnThrowCatch();
            }

            if (DInvokeManager.IsInvoking("OnHitCatch"))
            {
                DInvokeManager.RemoveInvoke("OnHitCatch");
                Instance.DEFENSE_MANAGER.OnHitCatch();
            }

            Actor actor = Instance.GetActor(actorPos);
            if (actor == null)
            {
                return;
            }

            DPlayer player = Instance.GetDPlayer(actorPos);
            if (null == player)
            {
                return;
            }

            // The throwing defender becomes the ball holder before the throw is built.
            Instance.DEFENSE_MANAGER.SetBallHavePlayer(actorPos);

            // Packet Data 를 넣어줌
            Instance.DEFENSE_MANAGER.TIME_EXPECT_MANAGER.ExpectTime_Simple(player);
            // THROW_MANAGER.Info must be filled here before ThrowAct reads it and before
            // BallStartTime is taken from it below.
            Instance.DEFENSE_MANAGER.THROW_MANAGER.Setup_By_Network(
            actorPos, throwTo, toBase, destPos,
            throwStartTime, ballStartTime, ballReachTime, waitTime, throwAngle, throwSpeed,
            throwWide, throwBound, onBaseCatch, throwParameter);

            Instance.DEFENSE_MANAGER.ACT_MANAGER.ThrowAct(Instance.DEFENSE_MANAGER.THROW_MANAGER.Info);

            // The sender has no tag catch flag to send, so none is set here.
            Instance.DEFENSE_MANAGER.THROW_CATCH_MANAGER.Setup_By_Network(actorPos, throwTo, toBase,
            ballReachTime, throwWide, onBaseCatch, runCatch, false, catchParameter);

            // Schedules the ball's release at the throw info's BallStartTime measured from the
            // current defense time. For example, BallStartTime 2.0 with CurTime 1.4 fires it 0.6
            // later.
            DInvokeManager.Invoke("OnThrowBallStart", Instance.DEFENSE_MANAGER.OnThrowBallStart,
            Instance.DEFENSE_MANAGER.THROW_MANAGER.Info.BallStartTime - Instance.DEFENSE_MANAGER.CurTime);

            // Records the absolute start time that the OnThrowBallStart callback was scheduled
            // for.
            Instance.DEFENSE_MANAGER.InvokedThrowStartTIme = Instance.DEFENSE_MANAGER.THROW_MANAGER.Info.BallStartTime;
        }

        static void OnDefenderTag(PacketRead reader)
        {
            E_PLAYER_POSITION defenderRole;
            MBaseType toBase;
            BASE_TAG_TYPE baseTagType;
            E_PLAYER_POSITION actorPos;
            float playTime, reachTime;

            try
            {
                defenderRole = (E_PLAYER_POSITION)reader.ReadByte();
                toBase = (MBaseType)reader.ReadByte();
                baseTagType = (BASE_TAG_TYPE)reader.ReadByte();
                actorPos = (E_PLAYER_POSITION)reader.ReadByte();
                playTime = reader.ReadFloat();
                reachTime = reader.ReadFloat();
            }
            catch (System.Exception)
            {
                return;
            }

            DPlayer player = Instance.GetDPlayer(defenderRole);
            if (null == player)
            {
                return;
            }

            // Cast sets up a tag. Cancel and Action only act on a tag that is set up, not yet
            // played and owned by this same defender, so one that arrives before the cast, after
            // completion, or for another player is ignored.
            switch (baseTagType)
            {
                case BASE_TAG_TYPE.Base_Tag_Cast:
                    #region
                    // A pending throw catch is completed first, so the catch finishes before the
                    // tag is set up.
                    if (DInvokeManager.IsInvoking("OnThrowCatch"))
                    {
                        DInvokeManager.RemoveInvoke("OnThrowCatch");
                        Instance.DEFENSE_MANAGER.OnThrowCatch();
                    }
                    Instance.DEFENSE_MANAGER.TAG_MANAGER.Setup_By_Network(player, toBase, actorPos,
                        playTime,
                        reachTime, 0);

                    Instance.DEFENSE_MANAGER.ACT_MANAGER.TagCastAct(Instance.DEFENSE_MANAGER.TAG_MANAGER.Info);

                    // Puts runners into their reach motion for the tagged base.
                    AIFunc.SetRunnerReachMotion(toBase);
                    #endregion
                    break;
                case BASE_TAG_TYPE.Base_Tag_Cancel:
                    #region
                    {
                        if (!Instance.DEFENSE_MANAGER.TAG_MANAGER.SetupDone)
                            return;

                        if (Instance.DEFENSE_MANAGER.TAG_MANAGER.PlayDone)
                            return;

                        if (player != Instance.DEFENSE_MANAGER.TAG_MANAGER.Player)
                            return;

                        // Marking PlayDone makes any later Cancel or Action for this tag return
                        // early. The defender keeps the ball, its catch delay ends now, and
                        // CatchEndType 3 is passed to the animation.
                        Instance.DEFENSE_MANAGER.TAG_MANAGER.PlayDone = true;
                        player.State = DEFENSE_STATE_TYPE.HaveBall;
                        player.CatchDelayEndTime = Instance.DEFENSE_MANAGER.CurTime;
                        player.SetParameter("CatchEndType", 3);
                        Instance.DEFENSE_MANAGER.ACT_MANAGER.CatchEndAct(player, Instance.DEFENSE_MANAGER.CurTime, MBaseType.None);
                    }
                    #endregion
                    break;
                case BASE_TAG_TYPE.Base_Tag_Action:
                    #region
                    {
                        if (!Instance.DEFENSE_MANAGER.TAG_MANAGER.SetupDone)
                        {
                            return;
                        }

                        if (Instance.DEFENSE_MANAGER.TAG_MANAGER.PlayDone)
                        {
                            return;
                        }

                        if (player != Instance.DEFENSE_MANAGER.TAG_MANAGER.Player)
                        {
                            return;
                        }
                        // TagAct runs before PlayDone is set, and after that a repeated Action for
                        // the same tag is ignored.
                        Instance.DEFENSE_MANAGER.ACT_MANAGER.TagAct(Instance.DEFENSE_MANAGER.TAG_MANAGER.Info);

                        Instance.DEFENSE_MANAGER.TAG_MANAGER.PlayDone = true;
                        player.State = DEFENSE_STATE_TYPE.HaveBall;
                    }
                    #endregion
                    break;
            }
        }

        /// <summary>
        /// Two weight bytes, two times and a ground-plane position are passed unchanged to the
        /// formation manager, with y fixed at 0.
        /// </summary>
        static void OnDefenderFormationBehav(PacketRead reader)
        {
            byte weight1, weight2;
            float startTime, playTime;
            float posX, posZ;

            try
            {
                weight1 = reader.ReadByte();
                weight2 = reader.ReadByte();
                startTime = reader.ReadFloat();
                playTime = reader.ReadFloat();
                posX = reader.ReadFloat();
                posZ = reader.ReadFloat();
            }
            catch (System.Exception)
            {
                return;
            }

            Instance.DEFENSE_MANAGER.FIELD_FORMATION_MANAGER.RecieveFormationBehaviour(weight1, weight2,
                startTime, playTime, new Vector3(posX, 0f, posZ));
        }
        #endregion

        #region Runner
        /// <summary>
        /// Snaps a runner onto the base named by its run direction.
        /// </summary>
        static void OnRunnerBaseReach(PacketRead reader)
        {
            if (reader == null)
            {
                return;
            }

            byte actorIndex;
            E_PLAYER_POSITION actorPos;
            runDirection direction;
            try
            {
                actorIndex = reader.ReadByte();
                // The position is the index byte plus 10. For example, index 2 gives the position
                // whose enum value is 12.
                actorPos = (E_PLAYER_POSITION)(10 + actorIndex);
                direction = (runDirection)reader.ReadByte();
            }
            catch (System.Exception)
            {
                return;
            }

            Actor actor = Instance.GetActor(actorPos);
            MBaseType currBase = MBaseType.None;
            if (actor != null && actor.aiRunner != null)
            {
                // Return and RunTo directions to the same base map to that base. Any other
                // direction leaves None, and the runner is left untouched.
                switch (direction)
                {
                    case runDirection.Return1B:
                        currBase = MBaseType.Base1;
                        break;
                    case runDirection.Return2B:
                        currBase = MBaseType.Base2;
                        break;
                    case runDirection.Return3B:
                        currBase = MBaseType.Base3;
                        break;
                    case runDirection.RunTo1B:
                        currBase = MBaseType.Base1;
                        break;
                    case runDirection.RunTo2B:
                        currBase = MBaseType.Base2;
                        break;
                    case runDirection.RunTo3B:
                        currBase = MBaseType.Base3;
                        break;
                    case runDirection.RunToH:
                        currBase = MBaseType.BaseH;
                        break;
                }

                if (currBase != MBaseType.None)
                {
                    actor.aiRunner.SetCurrentBase(currBase);
                    // The model is placed from currentBase as read back after SetCurrentBase,
                    // rather than from the local currBase.
                    actor.model.SetPosition(Utility.GetBasePos(actor.aiRunner.currentBase), true);
                }
            }
        }

        /// <summary>
        /// Moves a runner to a sent position and starts its run toward the base implied by the
        /// direction. Besides the index and direction bytes, it reads a three-float position and a
        /// byte flag that is passed on to the run path.
        /// </summary>
        static void OnRunnerChangeToBase(PacketRead reader)
        {
            if (reader == null)
            {
                Debug.LogError("ON CHANGE BASE NO READER!");
                return;
            }

            byte actorIndex;
            E_PLAYER_POSITION actorPos;
            runDirection direction;
            Vector3 currBase;
            int isChanging;

            try
            {
                actorIndex = reader.ReadByte();
                actorPos = (E_PLAYER_POSITION)(10 + actorIndex);
                direction = (runDirection)reader.ReadByte();
                currBase = new Vector3(reader.ReadFloat(), reader.ReadFloat(), reader.ReadFloat());
                isChanging = reader.ReadByte();
            }
            catch (System.Exception e)
            {
                Debug.LogError($" CHANGE TO BASE PACKET ERROR:{e.Message}");
                return;
            }

            Actor actor = Instance.GetActor(actorPos);
            if (actor != null)
            {
                RunnerAI runner = actor.aiRunner;
                if (runner != null)
                {
                    MBaseType nextBase = MBaseType.None;
                    // RunTo1B has no case here, unlike in OnRunnerBaseReach, so that direction
                    // leaves nextBase as None and the packet changes nothing.
                    switch (direction)
                    {
                        case runDirection.Return1B:
                            nextBase = MBaseType.Base1;
                            break;
                        case runDirection.Return2B:
                            nextBase = MBaseType.Base2;
                            break;
                        case runDirection.Return3B:
                            nextBase = MBaseType.Base3;
                            break;
                        case runDirection.RunTo2B:
                            nextBase = MBaseType.Base2;
                            break;
                        case runDirection.RunTo3B:
                            nextBase = MBaseType.Base3;
                            break;
                        case runDirection.RunToH:
                            nextBase = MBaseType.BaseH;
                            break;
                    }
                    if (nextBase != MBaseType.None)
                    {
                        // The run path start is recorded with the runner's previous currentBase
                        // before the model is teleported and the new base is handed to the offense
                        // manager.
                        runner.runPath.SetStartPos(currBase, isChanging, (int)runner.currentBase);
                        actor.model.SetPosition(currBase, false);
                        Instance.OFFENSE_MANAGER.SetBaseRun_Network(actorPos, nextBase);
                    }
                }
            }
        }
        #endregion
    }
}
