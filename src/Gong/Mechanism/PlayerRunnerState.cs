/*
 * Handles the runner's animator sub-state machines for the R_HR and R_STEAL events. The HR state
 * snaps the model to the home base with zero rotation when one of its three home motions starts.
 * On machine entry the steal state places the model according to aiRunner.runState, raises
 * StealBase, and writes a random value from 1 to 3 into the nEventDetailType animator parameter.
 */
using System;
using UnityEngine;

namespace Gong.Mechanism
{
    public class PlayerRunnerStateHR : PlayerStateMachineBase
    {
        private int[] runnerHome;

        public PlayerRunnerStateHR() : base()
        {
            m_szHashPath = "ATTACKER.EVENT.R_HR";
            m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
            runnerHome = new int[3];
            // AddHash's return value is kept so OnStateEnter can compare it with
            // stateInfo.fullPathHash.
            runnerHome[0] = AddHash("HB_NEXT_BATTER", true);
            runnerHome[1] = AddHash("HB_RUNNER_1", true);
            runnerHome[2] = AddHash("HB_RUNNER_2", true);
        }

        public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
        {
        }
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if(model == null)
            {
                return;
            }
            // ShadowUpdateChecker receives every entered state's hash, not just the three home
            // motions.
            ShadowUpdateChecker(stateInfo.fullPathHash);
            int nIndex = Array.IndexOf(runnerHome, stateInfo.fullPathHash);
            if (nIndex != -1)
            {
                model.SetPosition(Utility.GetBasePos(MBaseType.BaseH), false);
                model.gameObject.transform.rotation = Quaternion.Euler(Vector3.zero);
            }
        }
    }
    public class PlayerRunnerStateSteal : PlayerStateMachineBase
    {
        private int[] stealCeremony;

        public PlayerRunnerStateSteal() : base()
        {
            m_szHashPath = "ATTACKER.EVENT.R_STEAL";
            m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
            stealCeremony = new int[3];
            stealCeremony[0] = Animator.StringToHash(GetHashPath("STEAL_1"));
            stealCeremony[1] = Animator.StringToHash(GetHashPath("STEAL_2"));
            stealCeremony[2] = Animator.StringToHash(GetHashPath("STEAL_3"));
        }

        public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
        {
            if(model == null)
            {
                return;
            }
            int rndCeremony = 1;
            // Random.Range with ints excludes the upper bound, so checkRand is 0–99. Values 0–33
            // give 2 (34%), 34–66 give 3 (33%), and 67–99 keep 1 (33%).
            int checkRand = UnityEngine.Random.Range(0, 100);
            if (checkRand < 34)
                rndCeremony = 2;
            else if (checkRand < 67)
                rndCeremony = 3;

            // A runner in any other runState keeps its current position and facing, but still
            // raises the event and gets a ceremony value.
            switch (aiRunner.runState)
            {
                case runDirection.OnBase2B:
                    //LookAt 이전에 포지션을 세팅할 시 base2 위치가 절대적 기준이 되어버림... rotation 방향으로 transpone이 됨.
                    model.LookAt(Utility.GetBasePos(MBaseType.BaseH));
                    model.SetPosition(Utility.GetBasePos(MBaseType.Base2), false);
                    break;

                case runDirection.OnBase3B:
                    model.LookAt(Utility.GetBasePos(MBaseType.Base1));
                    model.SetPosition(Utility.GetBasePos(MBaseType.Base3), false);
                    break;
            }
            PlayerAnimation.AnimEvent.OnEvent(AnimatorEvent.Type.StealBase);
            // StealBase is raised before the parameter is written.
            AniParamFunc.SetInt(aiRunner.GetActor(), atk_common.nEventDetailType.ToString(), rndCeremony);
        }
    }
}
