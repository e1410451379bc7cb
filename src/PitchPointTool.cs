/*
 * Editor tool that plays each pitcher throw motion on a test character, records where the throwing
 * hand is at a fixed moment of the throw, and writes those points to a text table. Start speeds up
 * time, sets up the resource cache, wraps the character's animator in an override controller and
 * then launches the CheckSpecialMotion coroutine. That coroutine gathers eight default motions
 * plus distinct special motions from the player tables. For each one, ApplyMotion loads it and
 * swaps its clips into the override slots through ReplacePitcherMotion and ReplaceMotion. The
 * coroutine then drives animator parameters, samples LeftHand or RightHand twice, stores a
 * MotionPitchPointData in DataList, and calls SaveData after the last motion.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PitchPointTool : MonoBehaviour
{
    public GameObject testPlayer;
    public Transform LeftHand;
    public Transform RightHand;
    public Animator testPlayerAnimator;
    private AnimatorOverrideController animoverrideCtrl;
    public ResourceCacheManager resourceMgr;

    /// <summary>
    /// Filled by CheckSpecialMotion in the same order as its motion list, then written out by
    /// SaveData.
    /// </summary>
    private List<MotionPitchPointData> DataList;

    /// <summary>
    /// Copied to Time.timeScale in Start. The coroutine's waits use scaled time, so the 16 seconds
    /// of waits per motion take about 16 / 15 ≈ 1.07 real seconds at the default of 15.
    /// </summary>
    public float timeScale = 15;
    public Vector3 defaultPosition = new Vector3(0, 0.23f, 18.44f);

    void Start()
    {
        Time.timeScale = timeScale;
        
        AppData.Initialize();
        resourceMgr = new ResourceCacheManager();
        resourceMgr.Initialize(true);
        if (DataList == null)
        {
            DataList = new List<MotionPitchPointData>();
        }

        testPlayerAnimator = testPlayer.GetComponent<Animator>();

        // The override controller wraps the character's existing controller, so clips can be
        // swapped by slot name without editing that controller; ReplaceMotion writes into it.
        animoverrideCtrl = new AnimatorOverrideController();
        animoverrideCtrl.runtimeAnimatorController = testPlayerAnimator.runtimeAnimatorController;
        testPlayerAnimator.runtimeAnimatorController = animoverrideCtrl;

        // Started by name, so the string must match the coroutine method's name exactly.
        StartCoroutine("CheckSpecialMotion");
    }

    void ApplyMotion(string path, string motion)
    {
        // Loads the motion into the cache. If FindSpecialMotion then finds no controller for it,
        // the character keeps its current clips.
        resourceMgr.LoadResource_Animator(path, motion, false, false);
        RuntimeAnimatorController thisMotion = resourceMgr.FindSpecialMotion(motion);
        if (null == thisMotion)
        {
            return;
        }

        string _throwHand = string.Empty;
        // Takes the first override clip whose name has a numeric second underscore-separated part;
        // for example, a clip named X_2_Y yields "2".
        foreach (var clip in animoverrideCtrl.animationClips)
        {
            var s = clip.name.Split('_');
            int result;
            if (s.Length >= 2 && s[1] != null && int.TryParse(s[1], out result))
            {
                _throwHand = s[1];
                break;
            }
        }

        ReplacePitcherMotion(thisMotion, _throwHand);

        // Rebind makes the animator pick up the newly assigned override clips before the coroutine
        // triggers it.
        testPlayerAnimator.Rebind();
    }

    void ReplacePitcherMotion(RuntimeAnimatorController runtimeAniCtrl, string replaceMotion)
    {
        // Chooses how the loaded controller's clips fill the set and wind-up slots: throw_1 alone
        // gives 1, throw_2 alone gives 2, both together reset it to 0, and neither leaves it at 0.
        // Types 1 and 2 reuse the one available throw and wait clip for both slots.
        int type = 0;
        foreach (var v in runtimeAniCtrl.animationClips)
        {
            if (v.name.Contains("throw_1"))
            {
                type = 1;
            }
        }
        foreach (var v in runtimeAniCtrl.animationClips)
        {
            if (v.name.Contains("throw_2"))
            {
                type = type != 1 ? 2 : 0;
            }
        }

        switch (type)
        {
            case 0:
                ReplaceMotion("throw_1", "SetPosition_Throw", runtimeAniCtrl.animationClips, "Pitcher_Right_Overhand_SetPosition_Throw");
                ReplaceMotion("throw_2", "WindUpPosition_Throw", runtimeAniCtrl.animationClips, "Pitcher_Right_Overhand_WindUpPosition_Throw");
                ReplaceMotion("wait_1", "SetPosition_Wait", runtimeAniCtrl.animationClips, "Pitcher_Right_Overhand_SetPosition_Wait");
                ReplaceMotion("wait_2", "WindUpPosition_Wait", runtimeAniCtrl.animationClips, "Pitcher_Right_Overhand_WindUpPosition_Wait");
                break;

            case 1:
                ReplaceMotion("throw_1", "SetPosition_Throw", runtimeAniCtrl.animationClips, "Pitcher_Right_Overhand_SetPosition_Throw");
                ReplaceMotion("throw_1", "SetPosition_Throw", runtimeAniCtrl.animationClips, "Pitcher_Right_Overhand_WindUpPosition_Throw");
                ReplaceMotion("wait_1", "SetPosition_Wait", runtimeAniCtrl.animationClips, "Pitcher_Right_Overhand_SetPosition_Wait");
                ReplaceMotion("wait_1", "SetPosition_Wait", runtimeAniCtrl.animationClips, "Pitcher_Right_Overhand_WindUpPosition_Wait");
                break;

            case 2:
                ReplaceMotion("throw_2", "WindUpPosition_Throw", runtimeAniCtrl.animationClips, "Pitcher_Right_Overhand_SetPosition_Throw");
                ReplaceMotion("throw_2", "WindUpPosition_Throw", runtimeAniCtrl.animationClips, "Pitcher_Right_Overhand_WindUpPosition_Throw");
                ReplaceMotion("wait_2", "WindUpPosition_Wait", runtimeAniCtrl.animationClips, "Pitcher_Right_Overhand_SetPosition_Wait");
                ReplaceMotion("wait_2", "WindUpPosition_Wait", runtimeAniCtrl.animationClips, "Pitcher_Right_Overhand_WindUpPosition_Wait");
                break;

            default:
                break;
        }

        // Runs after the switch whatever the type.
        ReplaceMotion("throw_end", "ThrowEnd", runtimeAniCtrl.animationClips, "Pitcher_Right_Overhand_ThrowEnd");
    }

    /// <summary>
    /// Assigns each clip whose name contains clipName, or clipName2 when that is non-empty, to the
    /// override slot named coveredEmptymotion. When several clips match, the last one in the array
    /// stays assigned.
    /// </summary>
    private bool ReplaceMotion(string clipName, string clipName2, AnimationClip[] animationClips, string coveredEmptymotion = "")
    {
        foreach (var v in animationClips)
        {
            if (v.name.Contains(clipName) || ((!clipName2.Equals(string.Empty)) && v.name.Contains(clipName2)))
            {
                animoverrideCtrl[coveredEmptymotion] = v;
            }
        }
        return false;
    }

    private void Reset()
    {
        testPlayer.transform.position = defaultPosition;
        // The target keeps the character's own height, so LookAt turns it toward the origin's
        // vertical axis without tilting it.
        testPlayer.transform.LookAt(new Vector3(0, defaultPosition.y, 0));
        testPlayerAnimator.SetBool("toolTest", true);
    }
    
    /// <summary>
    /// Linear exact-match search, used to keep special motions from duplicating entries already
    /// listed.
    /// </summary>
    bool FindData(List<string> motionList, string key)
    {
        for (int i = 0; i < motionList.Count; i++)
        {
            if (motionList[i] == key) return true;
        }
        
        return false;
    }

    IEnumerator CheckSpecialMotion()
    {
        var dicData = PlayerTBL.GetDicData();

        // Three parallel lists where entry i of each describes the same motion (throwing side,
        // resource path, motion name), so they are always appended together.
        List<bool> motionLeft = new List<bool>();
        List<string> motionPath = new List<string>();
        List<string> motionList = new List<string>();
        //All Pitcher Motion 1 & 2
        motionLeft.Add(false);
        motionPath.Add("Common");
        motionList.Add(ResourcePathConfig.P_DefaultMotion_Foreigner_Over_R);

        motionLeft.Add(false);
        motionPath.Add("Common");
        motionList.Add(ResourcePathConfig.P_DefaultMotion_Over_R);

        motionLeft.Add(false);
        motionPath.Add("Common");
        motionList.Add(ResourcePathConfig.P_DefaultMotion_Side_R);

        motionLeft.Add(false);
        motionPath.Add("Common");
        motionList.Add(ResourcePathConfig.P_DefaultMotion_Under_R);

        motionLeft.Add(true);
        motionPath.Add("Common");
        motionList.Add(ResourcePathConfig.P_DefaultMotion_Foreigner_Over_L);

        motionLeft.Add(true);
        motionPath.Add("Common");
        motionList.Add(ResourcePathConfig.P_DefaultMotion_Over_L);

        motionLeft.Add(true);
        motionPath.Add("Common");
        motionList.Add(ResourcePathConfig.P_DefaultMotion_Side_L);

        motionLeft.Add(true);
        motionPath.Add("Common");
        motionList.Add(ResourcePathConfig.P_DefaultMotion_Under_L);

        // A player's special motion is added only if the table entry and its parts data exist and
        // the name is non-empty, doesn't contain "B" and isn't already listed. The throw hand sets
        // isLefty, which decides which hand is sampled.
        foreach (var v in dicData)
        {
            if (v.Value == null) continue;

            var PlayerParts = PlayerPartsTBL.GetData(v.Key);
            PlayerPitcherHand pitcherHand = (PlayerPitcherHand)v.Value.throwhand;
            bool isLefty = false;
            switch (pitcherHand)
            {
                case PlayerPitcherHand.L_Over:
                case PlayerPitcherHand.L_Side:
                case PlayerPitcherHand.L_Under:
                    isLefty = true;
                    break;
                case PlayerPitcherHand.R_Over:
                case PlayerPitcherHand.R_Side:
                case PlayerPitcherHand.R_Under:
                    break;
                default:
                    break;
            }
            if (PlayerParts == null) continue;
            bool newdata = false;
            if (PlayerParts != null)
            {
                if (PlayerParts.specialMotion.Contains("B")) continue;//Error Data Exception          
                if (!PlayerParts.specialMotion.Equals(string.Empty) && !FindData(motionList, PlayerParts.specialMotion))
                {
                    newdata = true;
                }
            }
            if (!newdata) continue;

            motionLeft.Add(isLefty);
            motionPath.Add(PlayerParts.specialMotionPath);
            motionList.Add(PlayerParts.specialMotion);
        }

        Debug.LogWarningFormat("Total Count : {0}", motionList.Count);
        
        for (int i = 0; i < motionList.Count; i++)
        {
            ApplyMotion(motionPath[i], motionList[i]);

            MotionPitchPointData motionData = new MotionPitchPointData();
            bool bLeft = motionLeft[i];
            motionData.dataName = motionList[i];
            Debug.LogWarningFormat("{0}, {1}", i + 1, motionData.dataName);
            
            // Each pass plays the wait pose, resets position, then pitches with throw type 1 and
            // samples the hand after 5 s. It repeats this with throw type 2 for point2, for 16
            // scaled seconds per motion in total.
            testPlayerAnimator.SetInteger("nPitcherThrowType", 1);
            testPlayerAnimator.SetTrigger("PitcherWait");
            yield return new WaitForSeconds(1);
            Reset();
            yield return new WaitForSeconds(1);
            testPlayerAnimator.SetInteger("nPitcherThrowType", 1);
            testPlayerAnimator.SetTrigger("toolTestPitch");
            yield return new WaitForSeconds(5);
            // Reads the hand's world position at that moment, after the pitch trigger's 5 second
            // wait.
            motionData.point1 = bLeft ? LeftHand.position : RightHand.position;
            yield return new WaitForSeconds(1);
            testPlayerAnimator.SetInteger("nPitcherThrowType", 1);
            testPlayerAnimator.SetTrigger("PitcherWait");
            yield return new WaitForSeconds(1);
            Reset();
            yield return new WaitForSeconds(1);
            testPlayerAnimator.SetInteger("nPitcherThrowType", 2);
            testPlayerAnimator.SetTrigger("toolTestPitch");
            yield return new WaitForSeconds(5);
            motionData.point2 = bLeft ? LeftHand.position : RightHand.position;
            DataList.Add(motionData);
            yield return new WaitForSeconds(1);
        }

        // Reached only after the loop finishes every motion, so stopping play early writes
        // nothing.
        SaveData();
        Debug.LogWarningFormat("Save Done");
    }

    public void SaveData()
    {
        // CreateText replaces any existing file at this relative path.
        System.IO.FileInfo t = new System.IO.FileInfo("./Assets/Resources/TBL/MotionPitchPoint.txt");
        System.IO.StreamWriter sw = t.CreateText();
        // The layout is a first line "1", then the entry count, then seven lines per entry (name,
        // point1 x y z, point2 x y z). For example, 10 entries give 2 + 70 = 72 lines.
        sw.WriteLine("1");

        sw.WriteLine(DataList.Count.ToString());

        foreach (var v in DataList)
        {
            sw.WriteLine(v.dataName);
            sw.WriteLine(v.point1.x.ToString());
            sw.WriteLine(v.point1.y.ToString());
            sw.WriteLine(v.point1.z.ToString());
            sw.WriteLine(v.point2.x.ToString());
            sw.WriteLine(v.point2.y.ToString());
            sw.WriteLine(v.point2.z.ToString());
        }
        sw.Close();
    }
}
