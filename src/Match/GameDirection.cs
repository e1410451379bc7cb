/*
 * Plays scripted in-game presentation sequences, each made of a camera switch and actor motions,
 * chosen from a condition table by the current game state. A caller passes a direction type to
 * PlayDirection. It filters that type's groups by score situation, impact distance and LR value,
 * makes a weighted pick among the groups that pass, and plays the pick along with at most one
 * unweighted companion group. A played group may queue a follow-up type. Update waits until
 * directionPlayTime passes the returned duration, then plays the queued type.
 */
using System.Collections.Generic;
using UnityEngine;
using Gong.Mechanism;

namespace Match

{
    public class GameDirection
    {
        private GameManager gameMgr { get { return Instance.gameMgr; } }
        private PlayerManager playerMgr { get { return gameMgr.playerMgr; } }
        private GameCamera gameCamera { get { return gameMgr.gameCamera; } }
        private BallManager ballMgr { get { return gameMgr.ballMgr; } }
        private GameInfo gameInfo { get { return gameMgr.gameInfo; } }

        public float directionPlayTime { get; private set; }
        /// <summary>
        /// Length of the direction now playing, which is the longest entry time in its selected
        /// group.
        /// </summary>
        public float directionTime { get; private set; }
        /// <summary>
        /// Follow-up type queued by the last played group; None means nothing is pending.
        /// PlayDirection clears it before choosing, so a chain goes on only while each new group
        /// queues another.
        /// </summary>
        public IngameDirectionType nextDirectionType { get; private set; }

        public void Initialize()
        {
            Clear();
        }

        public void Clear()
        {
            directionTime = 0.0f;
            directionPlayTime = 0.0f;
            nextDirectionType = IngameDirectionType.None;
        }

        public void Update()
        {
            directionPlayTime += Time.deltaTime;

            if (nextDirectionType != IngameDirectionType.None)
            {
                // The comparison is strict: with directionTime 2.0, the queued type plays on the
                // first frame where the accumulated time exceeds 2.0.
                if (directionTime < directionPlayTime)
                {
                    directionPlayTime = 0.0f;
                    directionTime = PlayDirection(nextDirectionType);
                }
            }
        }

        /// <summary>
        /// Checks one table condition against gameInfo. Code 0 always passes. Code 1 needs
        /// impactDistance of at least value, and code 2 needs it to be at most value. Code 3 needs
        /// LRValue of at least value, and code 4 needs it to be at most value. Bounds are
        /// inclusive, so an equal value passes both sides. Unknown codes log an error and fail.
        /// </summary>
        private bool isDirectionCondition(int condition, int value)
        {
            switch (condition)
            {

                case 0: return true;
                case 1:
                    {
                        if (value <= gameInfo.impactDistance)
                            return true;
                    }
                    break;
                case 2:
                    {
                        if (gameInfo.impactDistance <= value)
                            return true;
                    }
                    break;
                case 3:
                    {
                        if (gameInfo.LRValue >= value)
                            return true;
                    }
                    break;
                case 4:
                    {
                        if (gameInfo.LRValue <= value)
                            return true;
                    }
                    break;
                default:
                    Debug.LogErrorFormat("not exist direction condition : {0}", condition);
                    break;
            }
            return false;
        }

        /// <summary>
        /// Maps a table target code to an actor: 11 is the pitcher, 12 the catcher and 13 the
        /// batter; 14 and 15 use the caller's position. Any other code, including the 99 used for
        /// the ball camera, returns null.
        /// </summary>
        Actor GetDirectionTargetPlayer(int targetType, E_PLAYER_POSITION position)
        {
            switch (targetType)
            {
                case 11: return Gong.Mechanism.Instance.GetActor(E_PLAYER_POSITION.ePP_P);
                case 12: return Gong.Mechanism.Instance.GetActor(E_PLAYER_POSITION.ePP_C);
                case 13: return Gong.Mechanism.Instance.GetActor(E_PLAYER_POSITION.ePP_BATTER);
                case 14: return Gong.Mechanism.Instance.GetActor(position);
                case 15: return Gong.Mechanism.Instance.GetActor(position);
                default: return null;
            }
        }

        /// <summary>
        /// Plays a motion on the resolved actor and does nothing if there is none. The motion
        /// string is parsed as the enum that matches the target code, so a name missing from that
        /// enum makes Enum.Parse throw. Random.Range excludes its int upper bound, so indexMax + 1
        /// makes indexMax itself a possible variant index.
        /// </summary>
        void PlayDirectionMotion(int targetType, E_PLAYER_POSITION position, string motion, int indexMin, int indexMax)
        {
            Actor target = GetDirectionTargetPlayer(targetType, position);
            if (target == null) return;

            switch (targetType)
            {
                case 11:
                    {
                        var situation = (E_PITCHER_SITUATION)System.Enum.Parse(typeof(E_PITCHER_SITUATION), motion);
                        Gong.Mechanism.Instance.EVENT_MANAGER.OnSituation_Defense(E_PLAYER_POSITION.ePP_P, (int)situation, Random.Range(indexMin, indexMax + 1), true);
                    }
                    break;
                case 12:
                    {
                        // Holds the actor at ePP_P. On a Change situation the target is moved to
                        // that actor's position, and then both actors are reset.
                        var catcher = Gong.Mechanism.Instance.GetActor(E_PLAYER_POSITION.ePP_P);
                        var situation = (E_CATCHER_SITUATION)System.Enum.Parse(typeof(E_CATCHER_SITUATION), motion);
                        Gong.Mechanism.Instance.EVENT_MANAGER.OnSituation_Defense(E_PLAYER_POSITION.ePP_C, (int)situation, Random.Range(indexMin, indexMax + 1), true);
                        if (situation == E_CATCHER_SITUATION.Change && catcher != null)
                        {
                            target.model.SetPosition(catcher.model.GetPosition());
                            Utility.ResetPosition(catcher);
                            Utility.ResetPosition(target);
                        }
                    }
                    break;
                case 13:
                    {
                        var situation = (offense_event)System.Enum.Parse(typeof(offense_event), motion);
                        AIFunc.SetSituation(E_PLAYER_POSITION.ePP_BATTER, (int)situation, Random.Range(indexMin, indexMax + 1), true);
                    }
                    break;
                case 14:
                    {
                        var situation = (offense_event)System.Enum.Parse(typeof(offense_event), motion);
                        AIFunc.SetSituation(position, (int)situation, Random.Range(indexMin, indexMax + 1), true);
                    }
                    break;
                case 15:
                    {
                        var situation = (E_DEFENDER_SITUATION)System.Enum.Parse(typeof(E_DEFENDER_SITUATION), motion);
                        Gong.Mechanism.Instance.EVENT_MANAGER.OnSituation_Defense(position, (int)situation, Random.Range(indexMin, indexMax + 1), true);
                    }
                    break;
            }
          
        }


        public float PlayDirection(IngameDirectionType type, bool mirror = false, E_PLAYER_POSITION position = E_PLAYER_POSITION.TOTAL)
        {
            nextDirectionType = IngameDirectionType.None;

            var data = IngameDirectionConditionTBL.GetData(type);
            if (data == null) return 0.0f;

            //지금 상황
            int situation = (gameInfo.inningType == InningType.Top) ?
                gameInfo.awayScore - gameInfo.homeScore : gameInfo.homeScore - gameInfo.awayScore;

            // The score difference is taken from the batting side, so the top of the inning uses
            // away minus home. situationType is 0 when tied, 1 when leading and 2 when trailing;
            // for example, away 3 and home 5 in the top gives -2 and type 2.
            int situationType = 0;
            if(situation!=0)
            {
                situationType = (situation > 0) ? 1 : 2;
            }

            
            //돌아가야하는 연출들
            int probalitySum = 0;
            var probabilityData = new List<IngameDirectionConditionData>();
            var probabilityDataList = new Dictionary<int, List<IngameDirectionConditionData>>();
            // A group passes only if every condition of every entry passes. An entry with a
            // positive situationID must also match the score situation through
            // ActState.IsEqualSituation. The first failure ends both loops.
            foreach (var dataElement in data)
            {
                bool isValid = true;

                for (int i = 0; i < dataElement.Value.Count; ++i)
                {
                    for (int n = 0; n < dataElement.Value[i].condition.Length; ++n)
                    {
                        if(0 < dataElement.Value[i].situationID)
                        {
                            if(!ActState.IsEqualSituation(dataElement.Value[i].situationID, situationType, situation))
                            {
                                isValid = false;
                                break;
                            }
                        }
                        if (!isDirectionCondition(dataElement.Value[i].condition[n], dataElement.Value[i].conditionValue[n]))
                        {
                            isValid = false;
                            break;
                        }
                    }

                    if (!isValid)
                        break;                    
                }

                if (!isValid) continue;

                // The first entry's probability and directionLink stand for the whole group.
                // Groups with a probability of zero or below are dropped. A negative link marks an
                // unweighted companion, and if several pass, the last one wins. All other groups
                // join the weighted pool.
                if (dataElement.Value[0].probability > 0)
                {                   
                    if (dataElement.Value[0].directionLink < 0)
                    {
                        probabilityData = dataElement.Value;
                    }
                    else
                    {
                        probabilityDataList.Add(dataElement.Key, dataElement.Value);
                        probalitySum += dataElement.Value[0].probability;
                    }
                }
            }
            
            // If no weighted group passes, nothing plays, not even the companion.
            if (probabilityDataList.Count == 0) return 0.0f;

            //연출 타입 선택
            probalitySum = Random.Range(0, Mathf.Max(probalitySum, 100));

            // The roll falls from 0 to max(sum, 100) - 1, and each weight is subtracted from it in
            // dictionary order. With weights 30 and 20, a roll of 40 leaves 10, then -10, and
            // picks the second group. A roll of 70 stops at 20 and picks nothing, so when the
            // weights total under 100, the remainder is the chance that no direction plays.
            List<IngameDirectionConditionData> selectData = null;
            foreach (var dataElement in probabilityDataList)
            {
                probalitySum -= dataElement.Value[0].probability;
                if (probalitySum < 0)
                {
                    selectData = dataElement.Value;
                    break;
                }
            }

            if (selectData == null) return 0.0f;

            //연출 출력
            PlayDirection(ref probabilityData, position);

            // The companion list, which may be empty, plays first, so the selected group's camera
            // call and queued follow-up are applied last. Only the selected group's length is kept
            // and returned.
            directionTime = PlayDirection(ref selectData, position);
            return directionTime;
        }


        /// <summary>
        /// Plays every entry of a group and returns the longest entry directionTime, or 0 for an
        /// empty list. The camera target comes from the first entry whose camTarget resolves to an
        /// actor. The camera switches at most once, at the first entry whose camType is longer than
        /// one character and parses to something other than Max. If several entries queue a
        /// follow-up, the last non-None one stays queued.
        /// </summary>
        private float PlayDirection(ref List<IngameDirectionConditionData> listData, E_PLAYER_POSITION position)
        {
            float directionTime = 0.0f; ;

            var newCameraType = CameraType.Max;
            int newCamTarget = 0;

            Actor target = null;

            foreach (var data in listData)
            {
                if (directionTime < data.directionTime)
                    directionTime = data.directionTime;

                if(target == null)
                {
                    newCamTarget = data.camTarget;
                    target = GetDirectionTargetPlayer(data.camTarget, position);
                }

                //해당 시점에 카메라 변경
                if (newCameraType == CameraType.Max && 1 < data.camType.Length)
                {
                    newCameraType = (CameraType)System.Enum.Parse(typeof(CameraType), data.camType);
                    if (newCameraType != CameraType.Max )
                    {
                        // Target code 99 aims the camera at the ball object. With no resolved
                        // actor, the camera is activated without an object.
                        if (newCamTarget == 99)
                            gameCamera.ActiveCamera(newCameraType, false, ballMgr.ballObject);
                        else if (target == null)
                            gameCamera.ActiveCamera(newCameraType);
                        else
                            gameCamera.ActiveCamera(newCameraType, false, target.model.body);
                    }
                }

                //해당 시점에 모션 출력
                PlayDirectionMotion(data.motionPlayer, position, data.motion, data.motionMin, data.motionMax);

                //해당 모션 출력 이후의 연출 기입
                if (data.nextDirection != IngameDirectionType.None)
                    nextDirectionType = data.nextDirection;
            }

            return directionTime;

        }
    }
}
