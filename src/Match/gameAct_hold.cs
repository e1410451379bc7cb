/*
 * Handles pickoff throws. A human picks a base with SelectHoldBase, or CheckHoldBaseByAI chooses a
 * target runner and keeps it only if an R_StealSense roll passes; OnHoldBase copies the choice
 * into gameInfo, and OnActive turns gameInfo.holdBase into a defense event for bases 1 to 3,
 * returning false when there is no pickoff. Reset sets holdBase to Max, which means no pickoff.
 */
using Gong;
using Gong.Mechanism;

namespace Match
{
    //=====================================================================
    public partial class GameAct
    //=====================================================================
    {
        //=====================================================================
        public class Hold : Act                         // 견제 담당 클래스
        //=====================================================================
        {   
            const string tag = "[Hold]";
            
            //=================================================================
            #region Public

            public Hold(GameManager gMgr) : base(gMgr)
            {   
                Reset();
            }

            public BaseType holdBase { get; private set; }

            public void Reset()
            {
                holdBase = BaseType.Max;
            }

            // 타자의 선택 설정
            public void SelectHoldBase(BaseType _holdBase)
            {   
                holdBase = _holdBase;
            }

            // AI의 선택
            public void CheckHoldBaseByAI()
            {
                BaseType        checkBase       = BaseType.Max;
                Player          holdRunner      = null;

                checkBase                       = FindRunnerHoldTarget( out holdRunner );

                // A target is kept only when the roll passes; otherwise Max cancels the pickoff.
                if ( checkBase != BaseType.Max && !CalcExecuteAIRunnerHold( holdRunner ) )                
                    checkBase                   = BaseType.Max;

                SelectHoldBase( checkBase );
            }
            
            // 견제 확인
            public void OnHoldBase()
            {
                BaseType hold = BaseType.Max;

                // 강제 설정 체크
                if (!GetHoldBaseByGameCheat( out hold))
                {
                    // The cheat lookup returns false, so the selected base is what goes into
                    // gameInfo.
                    hold = holdBase;
                }

                gameInfo.SetHoldBase(hold);
            }
            // 견제 처리 실행
            public bool OnActive()
            {
                // Bases 1 to 3 raise the HoldBase event with that base number; Max or any other
                // base type returns false without an event.
                switch (gameInfo.holdBase)
                {
                case BaseType.Base_1:
                    Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Defense(DEFENSE_EVENT_TYPE.HoldBase, 1);
                    break;
                case BaseType.Base_2:
                    Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Defense(DEFENSE_EVENT_TYPE.HoldBase, 2);
                    break;
                case BaseType.Base_3:
                    Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Defense(DEFENSE_EVENT_TYPE.HoldBase, 3);
                    break;
                default:
                    return false;
                }
                return true;
            }
            #endregion
            //=================================================================

            
            //=================================================================
            #region RunnerPos
            
             BaseType FindRunnerHoldTarget(out Player _runner)
            {
                // With two outs and a full count the AI never throws over.
                if (gameInfo.outCount == 2 && gameInfo.strikeCount == 2 && gameInfo.ballCount == 3) {
                    _runner                     =   null;
                    return BaseType.Max;
                }

                Player runner1B                 =   playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);
                Player runner2B                 =   playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B);
                Player runner3B                 =   playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);
                // A runner on second is the target only when third is empty; with second empty, a
                // runner on first is the target. A runner on third alone, or on second and third
                // together, gives no target. Example: runners on first and second targets second.
                if (runner2B != null) {
                    if (runner3B == null) {
                        _runner                 =   runner2B;
                        return BaseType.Base_2;
                    }
                }
                else {
                    if (runner1B != null) {
                        _runner                 =   runner1B;
                        return BaseType.Base_1;
                    }
                }

                _runner                         =   null;
                return BaseType.Max;
            }
            
            /// <summary>
            /// Chance lerps between the per-base minimum and maximum constants by R_StealSense and
            /// is rolled as a percentage; a runner not on first, second or third leaves both bounds
            /// at 0.
            /// </summary>
            bool CalcExecuteAIRunnerHold(Player runner)
            {                
                float speedPROVerMAX                    = 0.0f;
                float speedPROVerMIN                    = 0.0f;
                
                if (runner.actorPosition == E_PLAYER_POSITION.ePP_RUNNER_1B) {
                    speedPROVerMAX                      =   GlobalConstTBL.GetValue(GlobalConstType.AI_1BRunner_Hold_PROTAGE_MAX);
                    speedPROVerMIN                      =   GlobalConstTBL.GetValue(GlobalConstType.AI_1BRunner_Hold_PROTAGE_MIN);
                } else if (runner.actorPosition == E_PLAYER_POSITION.ePP_RUNNER_2B) {
                    speedPROVerMAX                      =   GlobalConstTBL.GetValue(GlobalConstType.AI_2BRunner_Hold_PROTAGE_MAX);
                    speedPROVerMIN                      =   GlobalConstTBL.GetValue(GlobalConstType.AI_2BRunner_Hold_PROTAGE_MIN);
                } else if (runner.actorPosition == E_PLAYER_POSITION.ePP_RUNNER_3B) {
                    speedPROVerMAX                      =   GlobalConstTBL.GetValue(GlobalConstType.AI_3BRunner_Hold_PROTAGE_MAX);
                    speedPROVerMIN                      =   GlobalConstTBL.GetValue(GlobalConstType.AI_3BRunner_Hold_PROTAGE_MIN);
                }

                float  nOutValue                        =   MatchUtility.LerpByStat(speedPROVerMIN,
                                                                                    speedPROVerMAX,
                                                                                    runner.playerAttribute.GetStat(PlayerDetailStat.R_StealSense));
                if ( MatchUtility.CheckRandomPer100( nOutValue ) )
                {
                    return true;
                }
                return false;
            }
            #endregion
            //=================================================================

            
            //=================================================================
            #region Cheat

            bool GetHoldBaseByGameCheat(out BaseType _holdBase)
            {
                _holdBase = BaseType.Max;
                return false;
            }
            #endregion
            //=================================================================
        }
    }
}
