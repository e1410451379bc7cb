/*
 * Keeps the batter's model in step with root motion while the batter animator sub-machine runs.
 * The constructor builds a list of hashes for the swing, cancel and bunt-swing states.
 * OnStateUpdate compares the current state's full path hash with that list and copies
 * animator.rootPosition to the model only for listed states. With no model, the animator's own
 * object follows the root position in every state instead.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Gong.Mechanism
{
    /// <summary>
    /// 포지션별 Animator StateMachine을 상속해서 사용한다.
    /// </summary>
    public class AnimatorBatter : PlayerStateMachineBase
    {
        /// <summary>
        /// Filled once in the constructor with 80 entries. Nine zones × 4 hit types × 2 sides give
        /// 72 swing states, and 8 cancel and bunt states follow.
        /// </summary>
        List<int> ListMovePos = new List<int>();

        int[] shadowCheck = null;
        public AnimatorBatter()
        {
            m_szHashPath = "ATTACKER.BATTER";
            m_nStateMachineHash = Animator.StringToHash( m_szHashPath );

            // i runs over the nine strike zones and j over the four hit types. For example, i = 0
            // and j = 0 give "NORMAL.SWING.RIGHT.StrikeZone_Top_Left.hit_normal_swing", plus its
            // LEFT twin.
            for( int i = 0; i < 9; ++i ) {
                for( int j = 0; j < 4; ++j ) {
                    ListMovePos.Add(AddHash("NORMAL.SWING.RIGHT.StrikeZone_" + GetZoneString(i) + GetHitTypeString(j),true));
                    ListMovePos.Add(AddHash("NORMAL.SWING.LEFT.StrikeZone_" + GetZoneString(i) + GetHitTypeString(j),true));
                }
            }

            ListMovePos.Add(AddHash("NORMAL.CANCEL.cancel_normal", true));
            ListMovePos.Add(AddHash("NORMAL.CANCEL.cancel_normal_L", true));
            ListMovePos.Add(AddHash("NORMAL.CANCEL.cancel_in", true));
            ListMovePos.Add(AddHash("NORMAL.CANCEL.cancel_in_L", true));
            ListMovePos.Add(AddHash("BUNT.BUNT_SWING.HIT_SWING.swing", true));
            ListMovePos.Add(AddHash("BUNT.BUNT_SWING.HIT_SWING.swing_L", true));
            ListMovePos.Add(AddHash("BUNT.BUNT_SWING.HIT_SWING.foul", true));
            ListMovePos.Add(AddHash("BUNT.BUNT_SWING.HIT_SWING.foul_L", true));
        }

        /// <summary>
        /// Turns a zone index from 0 to 8 into a row/column name. The row is i / 3 (Top, Center,
        /// Bottom) and the column is i % 3. The middle column adds "_Center" except in the center
        /// row, which stays plain "Center". For example, 1 gives "Top_Center", 4 gives "Center" and
        /// 5 gives "Center_Right". Indexes outside 0 to 8 produce only part of a name.
        /// </summary>
        string GetZoneString(int i)
        {
            int valueX = i / 3;
            int valueY = i % 3;

            string ret = string.Empty;
            switch (valueX)
            {
                case 0:
                {ret = "Top";} break;
                case 1:
                    {ret = "Center";} break;
                case 2:
                    { ret = "Bottom"; } break;
            }

            switch (valueY)
            {
                case 0:
                    { ret += "_Left"; } break;
                case 1:
                    { if (valueX == 1) { ret += ""; } else { ret += "_Center"; } } break;
                case 2:
                    { ret += "_Right"; } break;
            }

            return ret;
        }

        /// <summary>
        /// Maps 0 to 3 to the state-name suffix for the hit type. Any other value yields an empty
        /// string, which leaves the path with no suffix.
        /// </summary>
        string GetHitTypeString(int i)
        {
            switch (i)
            {
                case 0: { return ".hit_normal_swing"; }
                case 1: { return ".hit_power_swing"; }
                case 2: { return ".miss_swing"; }
                case 3: { return ".miss_swing_out"; }
            }

            return string.Empty;
        }

        //------------------------------------------------------------------------------
        /// @brief	StateMachine 종료
        //------------------------------------------------------------------------------
        public override void OnStateExit( Animator animator, AnimatorStateInfo stateInfo, int layerIndex )
        {

        }
        //------------------------------------------------------------------------------
        /// @brief	StateMachine 시작
        //------------------------------------------------------------------------------
        public override void OnStateEnter( Animator animator, AnimatorStateInfo stateInfo, int layerIndex )
        {

        }
        //------------------------------------------------------------------------------
        /// @brief	갱신
        //------------------------------------------------------------------------------
        public override void OnStateUpdate( Animator animator, AnimatorStateInfo stateInfo, int layerIndex )
        {
            // Without a model, root motion moves the animator's GameObject directly, whatever the
            // state.
            if( null == model ) {
                animator.gameObject.transform.position = animator.rootPosition;
            } else {
                // A linear search of the 80-entry list on each update. Only listed states push the
                // root position to the model.
                if( ListMovePos.Contains( stateInfo.fullPathHash ) ) {
                    model.SetPosition( animator.rootPosition, true );
                }
            }
            return;
        }
    }
}
