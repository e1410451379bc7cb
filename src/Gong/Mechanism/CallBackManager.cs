/*
 * Relays match events from the mechanism code to whatever listeners are plugged in, so senders
 * never need to know who listens. Five event delegates are public fields that listeners assign
 * directly. The judge-report and camera-target delegates are private and set through their
 * setters. Each On… method checks its delegate for null and, when one is set, forwards its
 * arguments unchanged; with nothing assigned the call does nothing. Nothing is queued, so handlers
 * run synchronously inside the sender's call.
 */
namespace Gong.Mechanism
{
    using System;
    using UnityEngine;

    public class CallBackManager
    {
        /// <summary>
        /// Because these are public fields, a listener may replace the handler with = or chain
        /// several with +=; every handler in the chain runs on each send.
        /// </summary>
        public System.Action<E_PLAYER_POSITION, Vector3, runDirection, MBaseType  > delegate_OnSend_N_MATCH_ATTACKER_CHANGE_TOBASE;
        public System.Action<DRunToBaseInfo> delegate_OnSend_N_MATCH_DEFENDER_RUN_TO_BASE;
        public System.Action<DThrowInfo, DThrowCatchInfo> delegate_OnSend_N_MATCH_DEFENDER_THROW;
        public System.Action<DTagInfo, BASE_TAG_TYPE> delegate_OnSend_N_MATCH_TAG;
        public System.Action<DFieldFormationBehaviour> delegate_OnSend_N_MATCH_FORMATION_BEHAV;
        /// <summary>
        /// Settable only through SetDelegateJudgeReport, and each call there replaces the previous
        /// handler rather than adding to it.
        /// </summary>
        private JudgeReport delegateJudgeReport;
        private System.Action<GameObject> delegateSetCamTarget;

        //------------------------------------------------------------
        // Set Function
        //------------------------------------------------------------
        public void SetDelegateJudgeReport(JudgeReport func)
        {
            this.delegateJudgeReport = func;
        }

        /// <summary>
        /// Replaces any earlier handler in the same way as SetDelegateJudgeReport; passing null
        /// turns OnSetCamTarget into a no-op.
        /// </summary>
        public void SetDelegateCamTarget(Action<GameObject> func)
        {
            this.delegateSetCamTarget = func;
        }

        /// <summary>
        /// targetBase defaults to MBaseType.None for reports that concern no particular base; the
        /// value is passed through unchanged to the handler.
        /// </summary>
        public void OnJudgeReport(AI_REPORT report,E_PLAYER_POSITION position,MBaseType targetBase = MBaseType.None)
        {
            if (null != this.delegateJudgeReport)
            {
                this.delegateJudgeReport(report, position,targetBase);
            }
        }

        public void OnSetCamTarget(GameObject target)
        {
            if (null != this.delegateSetCamTarget)
            {
                this.delegateSetCamTarget(target);
            }
        }

        public void OnSend_N_MATCH_ATTACKER_CHANGE_TOBASE(E_PLAYER_POSITION role, Vector3 pos, runDirection runState, MBaseType pathStartBase)
        {
            if (null != delegate_OnSend_N_MATCH_ATTACKER_CHANGE_TOBASE)
            {
                delegate_OnSend_N_MATCH_ATTACKER_CHANGE_TOBASE(role, pos, runState, pathStartBase);
            }
        }
        //------------------------------------------------------------
        // 주자가 베이스쪽으로 이동하는 것을 알림
        //------------------------------------------------------------
        public void OnSend_N_MATCH_DEFENDER_RUN_TO_BASE(DRunToBaseInfo Info)
        {
            if (null != delegate_OnSend_N_MATCH_DEFENDER_RUN_TO_BASE)
            {
                delegate_OnSend_N_MATCH_DEFENDER_RUN_TO_BASE(Info);
            }
        }
        //------------------------------------------------------------
        // 수비 수들이 주자 태그 시도할 때마다 알림
        //------------------------------------------------------------
        public void OnSend_N_MATCH_DEFENDER_THROW(DThrowInfo Info,DThrowCatchInfo catchInfo)
        {
            if (null != delegate_OnSend_N_MATCH_DEFENDER_THROW)
            {
                delegate_OnSend_N_MATCH_DEFENDER_THROW(Info, catchInfo);
            }
        }
        //------------------------------------------------------------
        // 수비수들 들이 주사 태그 시도할 때마다 알림
        //------------------------------------------------------------
        public void OnSend_N_MATCH_TAG(DTagInfo Info, BASE_TAG_TYPE tagType)
        {
            if (null != delegate_OnSend_N_MATCH_TAG)
            {
                delegate_OnSend_N_MATCH_TAG(Info, tagType);
            }
        }

        /// <summary>
        /// Like the other senders, a null delegate makes this a no-op, so callers need no null
        /// checks of their own.
        /// </summary>
        public void OnSend_N_MATCH_FORMATION_BEHAV(DFieldFormationBehaviour behav)
        {
            if (null != delegate_OnSend_N_MATCH_FORMATION_BEHAV)
            {
                delegate_OnSend_N_MATCH_FORMATION_BEHAV(behav);
            }
        }
    }
}
