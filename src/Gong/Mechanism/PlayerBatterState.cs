/*
 * Binds the batter's animator sub-state machines to fixed hashed paths and, on entry to the HR
 * ones, stages the scene. Each constructor stores a dotted path, hashes it with
 * Animator.StringToHash into m_nStateMachineHash, and registers its motion names with AddHash. On
 * entering a HR machine the model's rotation is zeroed, the model is placed at a base position
 * from Utility.GetBasePos, and the matching camera is activated. Only the base and the camera
 * differ between the 2B, 3B and HB classes.
 */
using UnityEngine;

namespace Gong.Mechanism
{
    public class PlayerBatterStateHR2B : PlayerStateMachineBase
    {
        public PlayerBatterStateHR2B() : base()
        {
            m_szHashPath = "ATTACKER.EVENT.HR.2B";
            // The hash is computed from m_szHashPath, so the path must be assigned first and must
            // match the controller's machine path exactly, or it will never equal the hash the
            // Animator reports.
            m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
            AddHash("HR_2B_NORMAL_1", true); AddHash("HR_2B_NORMAL_2", true);
        }
        public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
        {
            // Rotation is reset before placing the model, so each run starts from identity
            // rotation whatever the model faced in the previous state.
            model.gameObject.transform.rotation = Quaternion.Euler(Vector3.zero);
            model.SetPosition(Utility.GetBasePos(MBaseType.Base2), false);
            Utility.ActiveCamera(CameraType.HomeRun_base2);
        }
    }
    public class PlayerBatterStateHR3B : PlayerStateMachineBase
    {
        public PlayerBatterStateHR3B() : base()
        {
            m_szHashPath = "ATTACKER.EVENT.HR.3B";
            m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
            AddHash("HR_3B_NORMAL", true); 
            AddHash("HR_3B_WITH_COACH_1", true); AddHash("HR_3B_WITH_COACH_2", true);
            AddHash("HR_3B_TURN_AROUND", true);
        }
        public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
        {
            model.gameObject.transform.rotation = Quaternion.Euler(Vector3.zero);
            model.SetPosition(Utility.GetBasePos(MBaseType.Base3), false);
            Utility.ActiveCamera(CameraType.HomeRun_base3);
        }
    }
    public class PlayerBatterStateHRHB : PlayerStateMachineBase
    {
        public PlayerBatterStateHRHB() : base() {
            m_szHashPath = "ATTACKER.EVENT.HR.HB";
            m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
            AddHash("HR_HB_SOLO_NORMAL_1", true); AddHash("HR_HB_SOLO_NORMAL_2", true); AddHash("HR_HB_SOLO_NORMAL_3", true);
            AddHash("HR_HB_SOLO_TURN_AROUND_1", true); AddHash("HR_HB_SOLO_TURN_AROUND_2", true);
            AddHash("HR_HB_MULTI_WITH_NEXT", true);
            AddHash("HR_HB_MULTI_WITH_PREV_1", true); AddHash("HR_HB_MULTI_WITH_PREV_2", true);
        }
        public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
        {
            model.gameObject.transform.rotation = Quaternion.Euler(Vector3.zero);
            model.SetPosition(Utility.GetBasePos(MBaseType.BaseH), false); //홈으로 다시 강제 이동, idle 에서부터..
            Utility.ActiveCamera(CameraType.HomeRun_Score1);
        }
        public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
        {
        }
    }

    public class PlayerBatterStateSO : PlayerStateMachineBase
    {
        public PlayerBatterStateSO() : base()
        {
            m_szHashPath = "ATTACKER.EVENT.SO";
            m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
            // Only the two motion names are registered here; entering this machine sets no
            // position or camera.
            AddHash("right", true); AddHash("left", true);
        }
        public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
        {
        }
    }
}
