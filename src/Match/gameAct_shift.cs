/*
 * Chooses and applies the defensive formation. A human side can store a formation with
 * SetShiftFormationTID; OnDefenseFormation replaces it with the automatic choice when none was set
 * or the defense is AI, then publishes the ID and raises the SetFormation event. The automatic
 * choice is the lowest-TID row of the auto formation table whose score, inning, count and runner
 * conditions all match, mapped to its formation group, or the default formation ID when no row
 * matches.
 */
using System.Collections.Generic;

using Gong;
using Gong.Mechanism;

namespace Match
{
    //=====================================================================
    public partial class GameAct
    //=====================================================================
    {
        //=================================================================
        public class Shift : Act
        //=================================================================
        {
           //======================================
            #region Public

            // =================================================================
            public Shift(GameManager gMgr) : base(gMgr)
            {
                Reset();
            }

            /** 시프트 되어질 진형 TID */
            public int shiftFormTID { get; private set; }

            // =================================================================
            public void Reset()
            {
                shiftFormTID = 0;
            }

            // =================================================================
             /*
             * @brief 시프트 정보 설정
             * @param shiftID 시프트 진형 ID
             */
            public void SetShiftFormationTID(int shiftID)
            {
                shiftFormTID = shiftID;
            }
            
            // =================================================================
            /*
             * @brief 수비 진형 세팅
             */
            public void OnDefenseFormation()
            {
                // A TID of 0 or less means no formation was set.
                if (shiftFormTID <= 0 || defenseTeam.isAI)
                    shiftFormTID = GetAutoShiftFormationTID();

                Gong.Mechanism.Instance.INFO_CONTAINER.SetFormationID(shiftFormTID);
                Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Defense(DEFENSE_EVENT_TYPE.SetFormation);
            }
            #endregion
            #region InnerFunctions
            // =================================================================
            /*
             * @brief 세팅된 수비수비 진형 TID 정보를 가져옴
             * @return int 수비 진형 기본값 or 따로 세팅된 수비 진형 TID 정보
             */
            private int GetAutoShiftFormationTID()
            {
                // The stored TID is cleared first; the caller overwrites it with the return value.
                shiftFormTID = 0;
                int nFormationTID = int.MaxValue;
                AutoFormationData data = null;

                List<AutoFormationData> listData = AutoDefenseFormationTBL.GetDataList();
                for (int i = 0; i < listData.Count; i++)
                {
                    data = listData[i];

                    // The lowest matching TID wins, whatever the list order.
                    if (data.TID < nFormationTID && CheckGameSituatution(data) && CheckRunnerSituation(data))
                    {
                        nFormationTID = data.TID;
                    }
                }

                if (nFormationTID == int.MaxValue)
                    return (int)AIDefenseConstTBL.GetData(AIDefenseConstantsType.Default_Formation_ID);

                // Returns the matched row's formation group TID, not the row TID itself.
                return AutoDefenseFormationTBL.GetFormationData(nFormationTID).formationGroupTID;
            }
            #endregion
            #region SituationSearch
            // =================================================================
            private bool CheckGameSituatution(AutoFormationData data)
            {
                // Margin is home minus away when the home team is isMyTeam, otherwise away minus
                // home. Every range below is inclusive at both ends.
                int nTeamScore = (!gameMgr.homeTeam.isMyTeam) ? (gameInfo.awayScore - gameInfo.homeScore) : ((gameInfo.homeScore - gameInfo.awayScore));
                if (data.scoreMin <= nTeamScore && nTeamScore <= data.scoreMax &&
                   data.inningMin <= gameInfo.inning && gameInfo.inning <= data.inningMax &&
                   data.outCountMin <= gameInfo.outCount && gameInfo.outCount <= data.outCountMax &&
                   data.strikeCountMin <= gameInfo.strikeCount && gameInfo.strikeCount <= data.strikeCountMax &&
                   data.ballCountMin <= gameInfo.ballCount && gameInfo.ballCount <= data.ballCountMax)
                    return true;

                return false;
            }
            // =================================================================
            private bool CheckRunnerSituation(AutoFormationData data)
            {
                Player runner1B = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);
                Player runner2B = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B);
                Player runner3B = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);
                Player batter = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_BATTER);

                // The bases must match one flagged exact occupancy. Then each runner present must
                // have R_RunningSense in its range, and the batter's running sense and B_Power
                // must be in theirs, with a null attribute skipping that test; finally HitType 0
                // matches any hand, 1 a left-handed batter and 2 a right-handed one.
                if ((data.runnerEmpty == 1 && runner1B == null && runner2B == null && runner3B == null) ||
                   (data.runner1B == 1 && runner1B != null && runner2B == null && runner3B == null) ||
                   (data.runner2B == 1 && runner1B == null && runner2B != null && runner3B == null) ||
                   (data.runner3B == 1 && runner1B == null && runner2B == null && runner3B != null) ||
                   (data.runner1B2B == 1 && runner1B != null && runner2B != null && runner3B == null) ||
                   (data.runner1B3B == 1 && runner1B != null && runner2B == null && runner3B != null) ||
                   (data.runner2B3B == 1 && runner1B == null && runner2B != null && runner3B != null) ||
                   (data.runnerFull == 1 && runner1B != null && runner2B != null && runner3B != null))
                {
                    if (runner1B == null || runner1B.playerAttribute == null || (data.runner1BSpeedMin <= runner1B.playerAttribute.GetStat(PlayerDetailStat.R_RunningSense) && runner1B.playerAttribute.GetStat(PlayerDetailStat.R_RunningSense) <= data.runner1BSpeedMax))
                    {
                        if (runner2B == null || runner2B.playerAttribute == null || (data.runner2BSpeedMin <= runner2B.playerAttribute.GetStat(PlayerDetailStat.R_RunningSense) && runner2B.playerAttribute.GetStat(PlayerDetailStat.R_RunningSense) <= data.runner2BSpeedMax))
                        {
                            if (runner3B == null || runner3B.playerAttribute == null || (data.runner3BSpeedMin <= runner3B.playerAttribute.GetStat(PlayerDetailStat.R_RunningSense) && runner3B.playerAttribute.GetStat(PlayerDetailStat.R_RunningSense) <= data.runner3BSpeedMax))
                            {
                                if (batter.playerAttribute == null || (data.hitterSpeedMin <= batter.playerAttribute.GetStat(PlayerDetailStat.R_RunningSense) && batter.playerAttribute.GetStat(PlayerDetailStat.R_RunningSense) <= data.hitterSpeedMax))
                                {
                                    if (batter.playerAttribute == null || (data.hitterPowerMin <= batter.playerAttribute.GetStat(PlayerStat.B_Power) && batter.playerAttribute.GetStat(PlayerStat.B_Power) <= data.hitterPowerMax))
                                    {
                                        // && binds tighter than ||, so each HitType value pairs
                                        // with its own hand test.
                                        if (data.HitType == 0 || data.HitType == 1 && batter.isLeftHand || data.HitType == 2 && batter.isLeftHand == false)
                                            return true;
                                    }
                                }
                            }
                        }
                    }
                }

                return false;
            }
            #endregion
        }
    }
}
