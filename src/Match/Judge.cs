/*
 * Wraps one umpire model in a match. Initialize binds the role and GameObject and requires an
 * Animator. It hands the judge to the animator's state behaviours, finds the Root_Dummy, pelvis
 * and shadow objects, places the model at its default spot and fills the bone map; the other
 * methods assume it succeeded. After that, calls drive the Animator: Reset returns to idle,
 * SetTurnResult and SetOut fire call triggers, and Pause and UnPause set its speed. The position
 * methods snap the model onto the floor with a downward raycast.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Match
{
    public class Judge
    {
        private GameManager gameMgr;

        public GameObject playerObject { get; private set; }
        public GameObject playerRootDummy { get; set; }
        public GameObject playerFootStep { get; set; }
        public GameObject playerShadow { get; set; }
        public Animator animator { get; set; }

        public E_PLAYER_POSITION playerRole { get; set; }

        /// <summary>
        /// Maps bone names to objects. LoadBiped fills it with Root_Dummy plus every descendant,
        /// keeping the first object met under each name.
        /// </summary>
        public Dictionary<string, GameObject> hashBone;

        public Judge(GameManager gm)
        {
            this.gameMgr = gm;
        }

        /// <summary>
        /// Makes SetOut choose the dynamic rather than the normal out/safe trigger; Reset clears
        /// it.
        /// </summary>
        public bool isCompete { get; set; }

        public bool Initialize(E_PLAYER_POSITION eRole, GameObject go,bool bTool = false)
        {
            this.playerRole = eRole;
            this.playerObject = go;

            animator = playerObject.GetComponent<Animator>();
            // Reset, SetTurnResult and SetOut use the animator without a null check, so a judge
            // that fails here must not be used.
            if (null == animator)
            {
                Debug.LogError($"Player.Initialize() Not found Animator Component! : {playerObject.name} / eRole({playerRole})");
                return false;
            }

            var behaviours = animator.GetBehaviours<JudgeStateMachineBase>();
            if (behaviours != null)
            {
                for (int i = 0; i < behaviours.Length; i++)
                {
                    behaviours[i].Initialize(this);
                }
            }
            // The model must have a direct child named Root_Dummy; otherwise Find returns null and
            // reading .gameObject throws.
            playerRootDummy = playerObject.gameObject.transform.Find("Root_Dummy").gameObject;

            Transform[] childList = playerRootDummy.GetComponentsInChildren<Transform>();
            // GetComponentsInChildren also returns Root_Dummy itself, and if a name occurs twice
            // the later match wins. The pelvis bone serves as the foot-step reference for
            // GetFootStepPos and RepositionFootStep.
            foreach (Transform t in childList)
            {
                if (t.name.Equals("Bip001 Pelvis")) 
                {
                    playerFootStep = t.gameObject;
                }

                if (t.name.Equals("ShadowPlane"))
                {
                    playerShadow = t.gameObject;
                }
            }

            SetDefaultPosition();

            LoadBiped();

            return true;
        }

        public void Update() 
        {
            if (null != playerObject)
            {                
                UpdateShadow();
            }
        }
        public void Pause()
        {
            if (animator != null)
            {
                // Speed 0 freezes the animation. UnPause always restores speed 1, not any earlier
                // speed.
                animator.speed = 0.0f;
            }
        }
        public void UnPause()
        {
            if (animator != null)
            {
                animator.speed = 1.0f;
            }
        }
        private void UpdateShadow()
        {

        }

        public void Reset(bool bTurnEnd = false)
        {
            isCompete = false;
            animator.SetBool(E_PARAMETER_JUDGE.bMoveComplete.ToString(), false);
            animator.SetBool(E_PARAMETER_JUDGE.bThrow.ToString(), false);
            // Only the home-plate judge mirrors its stance by the current batter's hand (bLeft)
            // and idles in CH_basic; base judges idle in JD_basic.
            if (playerRole == E_PLAYER_POSITION.ePP_JUDGE_H)
            {
                animator.SetBool(E_PARAMETER_JUDGE.bLeft.ToString(), gameMgr.playerMgr.batter.isLeftHand);
                ForcePlayAnimation("JUDGEMENT.Process.CH_basic");
            }
            else
            {
                ForcePlayAnimation("JUDGEMENT.Process.JD_basic");
            }
            // At turn end the judge stays where it moved; otherwise it goes back to its default
            // spot.
            if (!bTurnEnd)
            {
                SetDefaultPosition();
            }
        }
        public void ForcePlayAnimation(string szStateName)
        {
            if (animator == null)
            {
                Debug.LogError("animator == null");
                return;
            }
            // Jumps straight to the named state on layer 0; the name must be a full path.
            animator.Play(szStateName, 0);
        }

        /// <summary>
        /// Moves the object to where the animated Root_Dummy has drifted, snapped to the floor,
        /// then zeroes the dummy's local offset so the model appears to stay in place while its
        /// root catches up.
        /// </summary>
        public void RepositionRootDummy()
        {
            SetPosition(playerRootDummy.transform.position);
            playerRootDummy.transform.localPosition = Vector3.zero;
        }

        public Vector3 GetFootStepPos()
        {
            return playerFootStep.transform.position;
        }

        public void RepositionFootStep(bool bForce = false)
        {
            // Works like RepositionRootDummy but uses the pelvis bone. Height is zeroed first, so
            // only x and z carry over when no floor is hit.
            var v = playerFootStep.transform.position; 
            v.y = 0;
            SetPosition(v, bForce);
            playerFootStep.transform.localPosition = Vector3.zero;
        }

        public void SetPosition(Vector3 vPosition, bool bForce = false)
        {
            if (float.IsNaN(vPosition.x))
            {
                Debug.LogError("Position Error : {NaN, NaN, NaN}");
                return;
            }

            RaycastHit hit;
            Vector3 posOnGround = new Vector3(vPosition.x, 100.0f, vPosition.z);
            Vector3 posGround   = vPosition;
            
            int mask = BallPhysicsUtil.MakeLayer(GameObjectLayer.Floor);

            // Casts 200 units straight down from y=100 on the Floor layer, so floor anywhere
            // between y=100 and y=-100 is found. On a miss the input point is kept.
            if (Physics.Raycast(posOnGround, new Vector3(0.0f, -1.0f, 0.0f), out hit, 200.0f, mask))
            {
                posGround = hit.point;            
            }

            // Height is clamped to at least 0 and then lifted by 0.05. For example, a miss at
            // y=-0.3 lands at 0.05, and a floor hit at 0.2 lands at 0.25.
            posGround.y = posGround.y < 0 ? 0 : posGround.y;
            posGround.y = posGround.y + 0.05f;

            if (playerObject != null)
            {
                playerObject.gameObject.transform.position = posGround;
            }
        }
        public void SetDefaultPosition()
        {
            if (playerObject == null)
            {
                return;
            }

            playerObject.gameObject.transform.position = Gong.Mechanism.Utility.GetDefaultPosition(playerRole, false);

            // Each judge role turns to face home plate; any other role keeps its rotation.
            switch (playerRole)
            {
                case E_PLAYER_POSITION.ePP_JUDGE_1B:
                    playerObject.gameObject.transform.LookAt(MatchUtility.GetBasePos(BaseType.Base_H));
                    break;
                case E_PLAYER_POSITION.ePP_JUDGE_2B:
                    playerObject.gameObject.transform.LookAt(MatchUtility.GetBasePos(BaseType.Base_H));
                    break;
                case E_PLAYER_POSITION.ePP_JUDGE_3B:
                    playerObject.gameObject.transform.LookAt(MatchUtility.GetBasePos(BaseType.Base_H));
                    break;
                case E_PLAYER_POSITION.ePP_JUDGE_H:
                    playerObject.gameObject.transform.LookAt(MatchUtility.GetBasePos(BaseType.Base_H));
                    break;
            }
        }

        public void SetTurnResult(TurnResult result, bool bBallCount = true)
        {
            // Strike, StrikeOut and Foul each fire their own trigger, while Ball, BaseOnBalls and
            // HitByPitch share tBall. Out, safe, ground-rule doubles and home runs fire nothing
            // here; out and safe calls come through SetOut.
            switch (result)
            {
                case TurnResult.Strike: animator.SetTrigger(E_PARAMETER_JUDGE.tStrike.ToString()); break;
                case TurnResult.StrikeOut: animator.SetTrigger(E_PARAMETER_JUDGE.tSO.ToString()); break;
                case TurnResult.Foul: animator.SetTrigger(E_PARAMETER_JUDGE.tFoul.ToString()); break;
                case TurnResult.Ball:
                case TurnResult.BaseOnBalls:
                case TurnResult.HitByPitch:
                    animator.SetTrigger(E_PARAMETER_JUDGE.tBall.ToString()); break;
                case TurnResult.Out:
                    break;
                case TurnResult.Safe:
                    break;
                case TurnResult.GroundRuleDouble:
                    break;
                case TurnResult.SoloHomerun:
                    break;
                case TurnResult.TwoRunHomerun:
                    break;
                case TurnResult.ThreeRunHomerun:
                    break;
                case TurnResult.Grandslam:
                    break;
            }
        }

        public void SetOut(bool bOut)
        {
            if (bOut)
            {
                // Out or safe, combined with isCompete, selects one of four triggers; for example,
                // an out with isCompete true fires tOut_Dynamic.
                animator.SetTrigger(!isCompete ? E_PARAMETER_JUDGE.tOut_Normal.ToString() : E_PARAMETER_JUDGE.tOut_Dynamic.ToString());
            }
            else 
            {
                animator.SetTrigger(!isCompete ? E_PARAMETER_JUDGE.tSafe_Normal.ToString() : E_PARAMETER_JUDGE.tSafe_Dynamic.ToString());
            }
        }

        public void LoadScaleData(int nScaleID)
        {
        }

        #region Biped
        /// <summary>
        /// Rebuilt from scratch on every call. Root_Dummy is added by hand because the walk only
        /// visits descendants.
        /// </summary>
        public void LoadBiped()
        {
            if (hashBone == null) hashBone = new Dictionary<string, GameObject>();
            hashBone.Clear();

            hashBone.Add("Root_Dummy", playerRootDummy);
            IterateChildren(playerRootDummy, CHCallBack, true) ;
        }

        public delegate void ChildHandler(GameObject child);
        public void IterateChildren(GameObject gameObject, ChildHandler childHandler, bool recursive)
        {
            DoIterate(gameObject, childHandler, recursive);
        }

        /// <summary>
        /// Pre-order walk: each child is handled, then its own subtree, then its next sibling.
        /// </summary>
        private void DoIterate(GameObject gameObject, ChildHandler childHandler, bool recursive)
        {
            int child = 0;
            Transform childTransform = null;
            for (child = 0; child < gameObject.transform.childCount; child++)
            {
                childTransform = gameObject.transform.GetChild(child);
                childHandler(childTransform.gameObject);

                if (recursive)
                {
                    DoIterate(childTransform.gameObject, childHandler, true);
                }
            }
        }

        private void CHCallBack(GameObject child) // <string, GameObject>
        {
            // Keeps the first object met under each name, so Add never throws on duplicates,
            // including a descendant also named Root_Dummy.
            if (hashBone.ContainsKey(child.name) == false)
            {
                hashBone.Add(child.name, child);
            }
        }
        #endregion
    }
}
