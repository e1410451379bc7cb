/*
 * Helpers for defensive timing predictions: the position to defend at a base, when a player can
 * cover a base, and where and when a player can start the next defensive action. Start position
 * and start time depend on the player's State. For the hit-catch, lose-ball and throw-catch states
 * they are read from the matching managers on the shared defense manager. For throw catches the
 * time comes from DThrowCatchManager's reach time.
 */
using UnityEngine;

namespace Gong.Mechanism
{
    public class DTimeExpectFunc
    {
        /// <summary>
        /// ベースを守るポジションを返す
        /// Relayの時　ベースがまだ居ないので、ベースの持ち主をキャラの位置に
        /// </summary>
        /// <param name="baseOwner">ベースの持ち主</param>
        /// <param name="baseType">ベースの位置</param>
        /// <returns></returns>
        static public Vector3 GetDefenseTargetPos(DPlayer baseOwner,MBaseType baseType )
        {
            Vector3 pos = Utility.GetBasePos(baseType);

            // Only a relay with a known owner uses the owner's feet. Any other base, or a null
            // owner, uses the fixed base position.
            if (MBaseType.Relay == baseType && null != baseOwner)
            {
                pos = baseOwner.FootStepPos;
            }

            return pos;
        }

        static public float GetBaseCoverTime(MBaseType baseType, float curTime, Vector3 playerPos, Vector3 targetPos)
        {
            float coverTime = curTime;
            // This relies on enum order: only values below NullBase get travel time plus the fixed
            // delay, and other values return curTime unchanged.
            if (baseType < MBaseType.NullBase)
            {
                coverTime = DFieldFormationFunction.Calc_SpeedBaseCover(playerPos, targetPos) + curTime + DDefine.Default_Base_Cover_Delay;
            }

            return coverTime;
        }


        // プレイヤーの守備開始位置計算
        static public Vector3 CalcPlayerDefenseStartPos(DPlayer p)
        {
            //　投球を受けた場所を考慮する
            Vector3 playerPos = p.FootStepPos;
            // PitcherHold, CatcherCatch and HaveBall keep the current feet position. A hit catch
            // still in progress uses its catch point, and lose-ball and throw catches always use
            // their managers' positions.
            DEFENSE_STATE_TYPE state = p.State;
            switch (state)
            {
                case DEFENSE_STATE_TYPE.PitcherHold:
                case DEFENSE_STATE_TYPE.CatcherCatch:
                case DEFENSE_STATE_TYPE.HaveBall:
                    break;
                case DEFENSE_STATE_TYPE.HitCatch:
                    //行動中の時は　行動後の場所で計算する
                    if (Instance.DEFENSE_MANAGER.CurTime < Instance.DEFENSE_MANAGER.HIT_CATCH_MANAGER.Time)
                    {
                        playerPos = Instance.DEFENSE_MANAGER.HIT_CATCH_MANAGER.CatchPos;
                    }
                    break;
                case DEFENSE_STATE_TYPE.LoseBallCatch:
                    playerPos = Instance.DEFENSE_MANAGER.LOSE_BALL_CATCH_MANAGER.CatchPos;
                    break;
                case DEFENSE_STATE_TYPE.ThrowCatch:
                    playerPos = Instance.DEFENSE_MANAGER.THROW_MANAGER.TargetPos;
                    break;
            }

            //最初の選択時 行動予定だったボールの場所は攻撃側が取った　という前提
            return playerPos;
        }

        // プレイヤーの守備開始時間計算
        static public void CalcPlayerDefenseStartTime(DPlayer p,float curTime, bool setupDouble, out float pDefenseStartTime, out float pDefenseStartTime_RemoveDelay )
        {
            // Two times are produced. The first includes post-catch delays, and the second is the
            // raw catch time without them. Both are raised to at least curTime at the end.
            pDefenseStartTime = curTime;
            pDefenseStartTime_RemoveDelay = curTime;
            DEFENSE_STATE_TYPE state = p.State;
            switch (state)
            {
                case DEFENSE_STATE_TYPE.CatcherCatch:
                case DEFENSE_STATE_TYPE.HitCatch:
                case DEFENSE_STATE_TYPE.LoseBallCatch:
                case DEFENSE_STATE_TYPE.HaveBall:
                    if (pDefenseStartTime < p.CatchDelayEndTime) {
                        pDefenseStartTime = p.CatchDelayEndTime;
                    }
                    break;
                case DEFENSE_STATE_TYPE.PitcherHold:
                    // PitcherHold ignores CatchDelayEndTime and always adds the hold ready time.
                    pDefenseStartTime = curTime + DDefine.Hold_Throw_ReadyTime;
                    break;
                case DEFENSE_STATE_TYPE.ThrowCatch:
                    // For a throw catch, the start is the manager's reach time plus the fixed
                    // delay. With a Time of 5.4, the delay-free value is 5.4.
                    pDefenseStartTime = Instance.DEFENSE_MANAGER.THROW_CATCH_MANAGER.Time + DDefine.Throw_Catch_Delay;
                    break;
            }

            //一時中断用
            switch (state)
            {
                case DEFENSE_STATE_TYPE.PitcherHold:
                case DEFENSE_STATE_TYPE.CatcherCatch:
                case DEFENSE_STATE_TYPE.HaveBall:
                    pDefenseStartTime_RemoveDelay = pDefenseStartTime;
                    break;
                case DEFENSE_STATE_TYPE.HitCatch:
                    pDefenseStartTime_RemoveDelay = Instance.DEFENSE_MANAGER.HIT_CATCH_MANAGER.Time;
                    break;
                case DEFENSE_STATE_TYPE.LoseBallCatch:
                    pDefenseStartTime_RemoveDelay = Instance.DEFENSE_MANAGER.LOSE_BALL_CATCH_MANAGER.Time;
                    break;
                case DEFENSE_STATE_TYPE.ThrowCatch:
                    pDefenseStartTime_RemoveDelay = Instance.DEFENSE_MANAGER.THROW_CATCH_MANAGER.Time;
                    break;
            }

            // With curTime 5.0 and a manager Time of 4.8, the delay-free value becomes 5.0 rather
            // than a time already past.
            if (curTime > pDefenseStartTime)
            {
                pDefenseStartTime = curTime;
            }

            if( curTime > pDefenseStartTime_RemoveDelay)
            {
                pDefenseStartTime_RemoveDelay = curTime;
            }
        }
    }
}
