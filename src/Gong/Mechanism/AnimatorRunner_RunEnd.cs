/*
 * Handles the end of a base runner's run: arrival, sliding, over-run returns, and safe and out
 * results at first, second/third and home. The constructor records one hash per end state.
 * OnStateExit groups those hashes to decide whether the runner's AI heads for the dugout or this
 * behaviour is deactivated. OnStateUpdate and OnStateMove copy root motion to the model for any
 * state, and OnStateUpdate also keeps the shadow on the ground under the feet. The exit logic
 * needs aiRunner and the position sync needs model, both read from the base class.
 */
using UnityEngine;

namespace Gong.Mechanism
{
    /// <summary>
    /// 주자의 달리기 StateMachine인 AnimatorRunner_RunAction 에 자식으로 등록된다.
    /// </summary>
    public class AnimatorRunner_RunEnd : PlayerStateMachineBase
    {
        #region Structure
        #region 1루
        /// <summary>
        /// Each field holds the value AddHash returned for one end state, compared later with
        /// stateInfo.fullPathHash.
        /// </summary>
        int base1_normal;           // 1루 일반 타격
        int base1_compete_1;
        int base1_compete_2;
        int base1_out;
        int base1_over_return_1;    // 1루->2루(아웃) 오버런 리턴
        int base1_over_return_2;    // 1루->2루(아웃) 오버런 리턴
        int base1_break;            // 1루->3루(브레이크)

        #endregion
        #region 2,3루
        int base23_normal;          // 2,3루 일반 타격
        int base23_break;
        int base23_head_first;      // 2,3루 헤드 퍼스트 슬라이딩
        int base23_head_first_safe; // 2,3루 헤드 퍼스트 슬라이딩 Safe
        int base23_head_first_out;  // 2,3루 헤드 퍼스트 슬라이딩
        int base23_leg;             // 2,3루 레프 슬라이딩
        int base23_leg_safe;        // 2,3루 레프 슬라이딩 Safe
        int base23_leg_out;         // 2,3루 레프 슬라이딩 Out
        int base23_over_return;     // 2,3루 오버런 리턴
        #endregion
        #region 4루
        int base4_touch;            // 4루 터치
        int base4_touch_safe;       // 4루 터치 Safe
        int base4_touch_out;        // 4루 터치 Out
        int base4_leg;              // 4루 레프 슬라이딩
        int base4_leg_safe;         // 4루 레프 슬라이딩 Safe
        int base4_leg_out;          // 4루 레프 슬라이딩 Out
        int base4_head_first;       // 4루 헤드 퍼스트 슬라이딩
        int base4_head_first_safe;  // 4루 헤드 퍼스트 슬라이딩 Safe
        int base4_normal;           // 4루 일반 타격
        #endregion
        #endregion
        #region Public_Method
        #endregion
        #region Private_Method
        //------------------------------------------------------------------------------
        /// @brief	생성자
        //------------------------------------------------------------------------------
        public AnimatorRunner_RunEnd()
        {
            m_szHashPath = "ATTACKER.RUNNER.RUN_ACTION.RUN_END";
            m_nStateMachineHash = Animator.StringToHash( m_szHashPath ); // StateMachine 해쉬값

            base1_normal                = AddHash( "BASE_1.NORMAL.normal_1b_end", true );
            base1_compete_1             = AddHash( "BASE_1.COMPETE_1.compete1_1b_return_end", true );
            base1_compete_2             = AddHash( "BASE_1.COMPETE_2.compete2_1b_return_end", true );
            base1_out                   = AddHash( "BASE_1.OUT.out_1b", true );
            base1_over_return_1         = AddHash( "BASE_1.OVER_RETURN_1.over_return1_1b", true );
            base1_over_return_2         = AddHash( "BASE_1.OVER_RETURN_2.over_return2_1b_end", true );
            base1_break                 = AddHash( "BASE_1.BREAK.normal_2b3b_end", true );
            base23_normal               = AddHash( "BASE_2_3.NORMAL.normal_2b3b_end", true );
            base23_break                = AddHash( "BASE_2_3.BREAK.normal_2b3b_end", true );
            base23_head_first           = AddHash( "BASE_2_3.HEAD_FIRST.sliding", true );
            base23_head_first_safe      = AddHash( "BASE_2_3.HEAD_FIRST.safe", true );
            base23_head_first_out       = AddHash( "BASE_2_3.HEAD_FIRST.out", true );
            base23_leg                  = AddHash( "BASE_2_3.LEG.sliding", true );
            base23_leg_safe             = AddHash( "BASE_2_3.LEG.safe", true );
            base23_leg_out              = AddHash( "BASE_2_3.LEG.out", true );
            base23_over_return          = AddHash( "BASE_2_3.OVER_RETURN.over_return_3b", true );
            base4_touch                 = AddHash( "BASE_4.TOUCH.sliding", true );
            base4_touch_safe            = AddHash( "BASE_4.TOUCH.safe", true );
            base4_touch_out             = AddHash( "BASE_4.TOUCH.out", true );
            base4_leg                   = AddHash( "BASE_4.LEG.sliding", true );
            base4_leg_safe              = AddHash( "BASE_4.LEG.safe", true );
            base4_leg_out               = AddHash( "BASE_4.LEG.out", true );
            base4_head_first            = AddHash( "BASE_4.HEAD_FIRST.sliding", true );
            base4_head_first_safe       = AddHash( "BASE_4.HEAD_FIRST.safe", true );
            base4_normal                = AddHash( "BASE_4.NORMAL.normal", true );
        }
        //------------------------------------------------------------------------------
        /// @brief	StateMachine 종료
        //------------------------------------------------------------------------------
        public override void OnStateExit( Animator animator, AnimatorStateInfo stateInfo, int layerIndex )
        {
            // With no AI runner there is nothing to hand the result to, so every exit is ignored.
            if( aiRunner == null ) {
                return;
            }

            // Arrivals and returns that can end with the runner safe. The dugout move happens here
            // only when the runner is already marked out.
            if( base1_normal == stateInfo.fullPathHash ||
                base1_compete_1 == stateInfo.fullPathHash ||
                base1_compete_2 == stateInfo.fullPathHash ||
                base1_over_return_1 == stateInfo.fullPathHash ||
                base1_over_return_2 == stateInfo.fullPathHash ||
                base1_break == stateInfo.fullPathHash ||
                base23_normal == stateInfo.fullPathHash ||
                base23_break == stateInfo.fullPathHash ||
                base23_head_first_safe == stateInfo.fullPathHash ||
                base23_leg_safe == stateInfo.fullPathHash ||
                base23_over_return == stateInfo.fullPathHash ) {
                if( aiRunner.isOut ) {
                    aiRunner.SetRunnerState( runnerState.moveDugout ); // AIRunner StateMachine과 서로 중복될 수 있으므로 주의!
                }
            } else if( base4_touch_out == stateInfo.fullPathHash || base4_leg_out == stateInfo.fullPathHash ) {
                // An out at home by touch or leg slide deactivates this behaviour through
                // SetActive(false) rather than sending the runner to the dugout.
                SetActive( false );
            } else if( base1_out == stateInfo.fullPathHash ||
                base23_head_first_out == stateInfo.fullPathHash ||
                base23_leg_out == stateInfo.fullPathHash ||
                base4_touch_safe == stateInfo.fullPathHash ||
                base4_leg_safe == stateInfo.fullPathHash ||
                base4_head_first_safe == stateInfo.fullPathHash ||
                base4_normal == stateInfo.fullPathHash ) {
                // Outs at first, second or third, and every completed arrival at home (touch, leg
                // or head-first safe, or normal), always send the runner to the dugout. The
                // sliding states themselves, and any state not listed, do nothing on exit.
                aiRunner.SetRunnerState( runnerState.moveDugout ); // AIRunner StateMachine과 서로 중복될 수 있으므로 주의!
            }
        }
        //------------------------------------------------------------------------------
        /// @brief	StateMachine 시작
        //------------------------------------------------------------------------------
        public override void OnStateEnter( Animator animator, AnimatorStateInfo stateInfo, int layerIndex )
        {
            if( null == model ) {
                return;
            }
        }

        //------------------------------------------------------------------------------
        /// @brief	갱신
        //------------------------------------------------------------------------------
        public override void OnStateUpdate( Animator animator, AnimatorStateInfo stateInfo, int layerIndex )
        {
            if( null == model ) {
                animator.gameObject.transform.position = animator.rootPosition;
            } else {
                // Every state in this sub-machine syncs the model, with no hash filter, unlike the
                // runner event behaviour.
                model.SetPosition( animator.rootPosition, true );
                if( null != model.shadow ) {
                    // The shadow sits at the foot-step position flattened to ground level and
                    // lifted to y = 0.1, whatever the body's height during a slide.
                    Vector3 pos = model.GetFootStepPos_YZero();
                    pos.y = 0.1f;
                    model.shadow.transform.position = pos;
                }
            }
            return;
        }

        /// <summary>
        /// Root Motion
        /// </summary>
        /// <param name="animator"></param>
        public override void OnStateMove( Animator animator, AnimatorStateInfo stateInfo, int layerIndex )
        {
            if( null == model ) {
                animator.gameObject.transform.position = animator.rootPosition;
            } else {
                // The root position is applied in the move callback as well as in OnStateUpdate,
                // so the model follows root motion in both.
                model.SetPosition( animator.rootPosition, true );
                return;
            }
        }

        #endregion
    }
}
