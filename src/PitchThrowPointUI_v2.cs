/*
 * Drives the pitcher's aiming point and the release-timing gauge. During Ready2Hit, Update copies
 * pointPos onto the pitch point every frame, converts it to a game-world pitchPosition and scales
 * the tension ring by the control range there. pointPos comes from Refresh (stick input) or from
 * SetCatcherLead. Choosing a pitch type runs RefreshPitchData, which sets the movement arrows,
 * rotates the point and loads the Normal, Good and Perfect zone widths. From ThrowRelease until
 * ThrowWait or Ready2Hit, Update swings an indicator between -45 and 45 degrees, and GetRelease
 * reports the zone of the latest frame.
 */
using UnityEngine.UI;
using UnityEngine;
using Manage;

public class PitchThrowPointUI_v2 : UIBase, Match.IGameStateUI
{
    #region [Structures]
    [System.Serializable]
    public struct BallMovement
    {
        public GameObject object_Group;
        public Image[] img_Arrows;

        public bool IsNone()
        {
            if (null == object_Group) { return true; }
            // A group without arrows counts as empty, and RefreshPitchData then returns before
            // setting arrows, rotation or release zones.
            if (img_Arrows == null || img_Arrows.Length <= 0) { return true; }

            return false;
        }

        public void Set(int curveCount, int curveTurn)
        {
            if (img_Arrows == null) { return; }

            // Shows the first curveCount arrows and hides the rest: with four arrows and
            // curveCount 2, indices 0 and 1 show and 2 and 3 hide.
            for (int i = 0; i < img_Arrows.Length; i++)
            {
                if (img_Arrows[i] != null)
                {
                    UIUtil.SetActive(img_Arrows[i], curveCount > i);
                }
            }
        }

        public void SetActive(bool bActive)
        {
            if (null != object_Group)
            {
                UIUtil.SetActive(object_Group, bActive);
            }
        }
    }
    #endregion

    #region [Variables]
    [SerializeField] private GameObject object_catcherLead;
    [SerializeField] private BallMovement object_movement;
    [SerializeField] RectTransform rct_pitchPoint = null;
    [SerializeField] UnityEngine.UI.Image img_pitcherTension = null;

    [SerializeField] private RectTransform rct_pitchRelease = null;
    [SerializeField] private UnityEngine.UI.Image img_pitcher_release_bad = null;
    [SerializeField] private UnityEngine.UI.Image img_pitcher_release_normal = null;
    [SerializeField] private UnityEngine.UI.Image img_pitcher_release_good = null;
    [SerializeField] private UnityEngine.UI.Image img_pitcher_release_perfect = null;
    [SerializeField] private UnityEngine.UI.Image img_pitcher_release_indicator = null;

    /// <summary>
    /// Current indicator angle in degrees, kept within -45..45 by the bounce in UpdateRelease.
    /// </summary>
    private float releaseRotateAngle = 0.0f;
    /// <summary>
    /// False while the angle is increasing, true while it is decreasing.
    /// </summary>
    private bool relelaseAnglePlusMinus = false;
    /// <summary>
    /// Gates UpdateRelease. It is set true only on entering ThrowRelease and false on entering
    /// Ready2Hit or ThrowWait.
    /// </summary>
    private bool onUpdateRelease = false;
    private bool onDeactivateRelease = false;
    /// <summary>
    /// Zone of the most recent UpdateRelease frame, returned by GetRelease.
    /// </summary>
    private Match.PitchRelease _PitchRelease;

    #endregion

    #region [Properties]
    /// <summary>
    /// Local offset of the pitch point. Refresh or SetCatcherLead writes it, and Update applies it
    /// while isRefreshPosition is true.
    /// </summary>
    private Vector2 pointPos;
    /// <summary>
    /// True only after entering Ready2Hit, because OnEnter clears it for every other state.
    /// </summary>
    private bool isRefreshPosition;

    /// <summary>
    /// Filled by SetReleaseUIInfo and read when entering ThrowRelease, so the gauge is placed from
    /// whatever was last received before that state.
    /// </summary>
    private Vector3 ReleaseUIPosition;
    private float ReleaseUIAngle;

    private Vector3 pitchPosition;

    /// <summary>
    /// Full zone widths in degrees. UpdateRelease compares the indicator against half of each, so
    /// each zone is symmetric about zero.
    /// </summary>
    private float NormalAngle;
    private float GoodAngle;
    private float PerfectAngle;
    private float SpeedIndicatorMultiValue;



    private bool isCatcherLead { get { return Match.Instance.MatchInfo.isCatcherLead; } }
    private Vector2 catchLeadPos { get { return isCatcherLead == false ? Vector2.zero : pointPos; } }
    #endregion



    #region [Public methods]
    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public Vector3 GetPicthPos()
    {
        return pitchPosition;
    }

    #endregion

    #region [Private methods]



    public void Update()
    {
        if (isRefreshPosition)
        {
            rct_pitchPoint.localPosition = pointPos;
            pitchPosition = Match.GameUtil.ScreenToGameWorld(rct_pitchPoint.position);
            pitchPosition.z = 0;
            // The ring grows with the control range: a range of 0.036 gives a scale of 1 + 0.5 =
            // 1.5 on all axes, and a range of 0 leaves it at 1.
            img_pitcherTension.transform.localScale = Vector3.one + Vector3.one * (Match.MatchUtility.GetPitchControlRange(pitchPosition) / 0.072f);
        }

        // Runs every frame but returns at once unless the gauge was started by ThrowRelease.
        UpdateRelease();
    }

    public void SetCatcherLead(PitchType pitchType, Vector3 position)
    {
        if (rct_pitchPoint == null || object_catcherLead == null) { return; }
        // Moves both the pitch point and the lead marker to the screen position of the world
        // point. The marker's local position is then stored in pointPos, which Update applies to
        // the pitch point while tracking.
        Vector3 pointPosition = (Vector3)Match.GameUtil.GameWorldToScreen(position);

        rct_pitchPoint.position = pointPosition;
        RefreshPitchData(ref object_movement, pitchType);
        
        object_catcherLead.transform.position = pointPosition;

        pointPos = (Vector2)object_catcherLead.transform.localPosition;
        SetCatcherLeadActive(true);
    }

    public void SetCatcherLeadPosition()
    {
        rct_pitchPoint.position = object_catcherLead.transform.position;
    }

    /// <summary>
    /// Ignored outside Ready2Hit. Example: a delta of (0.5, -1) with a move rate of 100 gives
    /// pointPos (50, -100), an offset rather than an accumulated position.
    /// </summary>
    public void Refresh(Vector2 deltaPosition)
    {
        if (rct_pitchPoint == null) { return; }
        if (isRefreshPosition)
        {
            pointPos = deltaPosition * Match.Instance.gameMgr.stickMoveRate_P;
        }
    }

    /// <summary>
    /// Anchors the panel at the strike zone's x and y; the Vector2 round trip also zeroes z.
    /// </summary>
    public void Reposition()
    {
        Rect rct = Match.GameUtil.GetStrikeZoneSize();
        Vector2 pos = transform.position;
        pos.x = rct.x;
        pos.y = rct.y;
        transform.position = pos;
    }

    #endregion

    #region [for packet]
    public void SetReleaseUIInfo(Vector3 position, float fAngle)
    {
        ReleaseUIPosition = position;
        ReleaseUIAngle = fAngle;
    }

    #endregion


    #region [UI event]
    public void OnSelectedPitchType(PitchType pitchType)
    {
        RefreshPitchData(ref object_movement, pitchType);
    }
    public void OnPitch()
    {
        object_movement.SetActive(false);

    }
    public void SetCatcherLeadActive(bool bActive)
    {
        if(object_catcherLead != null)
            UIUtil.SetActive(object_catcherLead, bActive);
    }

    #endregion
    private void RefreshPitchData(ref BallMovement curveData, PitchType pitchType)
    {
        if (curveData.IsNone()) { return; }

        byte ansCount = 0, ansDir = 0;

        Match.GameUtil.GetPitchDirIndicatorsData(pitchType, out ansCount, out ansDir);

        // ansDir is the value that decides how many arrows show, through Set's first parameter.
        curveData.Set(ansDir, ansCount);

        // The point turns by 45 degrees per step of ansCount: 0 and 0 give 180, ansCount 1 gives
        // 180, and ansCount 3 gives 180 - 90 = 90.
        if (ansDir == 0 && ansCount == 0)
        {
            rct_pitchPoint.rotation = Quaternion.Euler(0f, 0f, 180f);
        }
        else
        {
            rct_pitchPoint.rotation = Quaternion.Euler(0f, 0f, 180f - ((ansCount - 1) * 45f));
        }

        float release = 0.0f, goodRelease = 0.0f, perfectRelease = 0.0f, speedMulti = 0.0f;
        // The zone widths and speed multiplier come from GetPitchReleaseUIInfo without the pitch
        // type, so they are reloaded on every refresh.
        Match.MatchUtility.GetPitchReleaseUIInfo(out release, out goodRelease, out perfectRelease, out speedMulti);

        SetReleaseAngle(Match.PitchRelease.Normal, release);
        SetReleaseAngle(Match.PitchRelease.Good, goodRelease);
        SetReleaseAngle(Match.PitchRelease.Perfect, perfectRelease);

        SetSpeedIndicatorMultiValue(speedMulti);
    }

    #region [Interface]
    public void OnEnter(Match.GameStateType state)
    {
        SetActive(state);
        if (!isActive) { return; }

        // Cleared first, so every state except Ready2Hit stops Update from moving the point.
        isRefreshPosition = false;

        switch (state)
        {
            case Match.GameStateType.Ready2Hit:
                isRefreshPosition = true;
                onUpdateRelease = false;
                releaseRotateAngle = 0.0f;
                Reposition();
                object_movement.SetActive(true);
                // Without catcher lead, the point goes back to zero offset. With lead, pointPos
                // keeps the value SetCatcherLead stored.
                if (!isCatcherLead)
                {
                    Refresh( Vector2.zero);
                }
                SetCatcherLeadActive(isCatcherLead);
                break;
            case Match.GameStateType.ThrowRelease:
                isRefreshPosition = false;
                onUpdateRelease = true;
                releaseRotateAngle = 0.0f;
                Reposition();

                // Uses the position and angle last given to SetReleaseUIInfo.
                Vector3 screenPosition = (Vector3)Match.GameUtil.GameWorldToScreen(ReleaseUIPosition);
                rct_pitchRelease.transform.position = screenPosition;
                rct_pitchRelease.rotation = Quaternion.Euler(0.0f, 0.0f, ReleaseUIAngle);
                // A zero-duration fade restores full opacity at once, undoing the 0.25-second fade
                // started when entering Throw.
                img_pitcher_release_bad.CrossFadeAlpha(1.0f, 0.0f, false);
                img_pitcher_release_normal.CrossFadeAlpha(1.0f, 0.0f, false);
                img_pitcher_release_good.CrossFadeAlpha(1.0f, 0.0f, false);
                img_pitcher_release_perfect.CrossFadeAlpha(1.0f, 0.0f, false);
                img_pitcher_release_indicator.CrossFadeAlpha(1.0f, 0.0f, false);

                object_movement.SetActive(false);
                // Returns the point to where Update last computed pitchPosition during Ready2Hit.
                rct_pitchPoint.position = (Vector3)Match.GameUtil.GameWorldToScreen(pitchPosition);
                break;
            case Match.GameStateType.ThrowWait:
                Reposition();  
                onUpdateRelease = false;
                break;
            case Match.GameStateType.Throw:
                img_pitcher_release_bad.CrossFadeAlpha(0.0f, 0.25f, false);
                img_pitcher_release_normal.CrossFadeAlpha(0.0f, 0.25f, false);
                img_pitcher_release_good.CrossFadeAlpha(0.0f, 0.25f, false);
                img_pitcher_release_perfect.CrossFadeAlpha(0.0f, 0.25f, false);
                img_pitcher_release_indicator.CrossFadeAlpha(0.0f, 0.25f, false);
                break;
        }
    }
    public void OnUpdate(Match.GameStateType state)
    {
        switch (state)
        {
            // Re-anchors every frame of Ready2Hit, so the panel follows the current
            // GetStrikeZoneSize result.
            case Match.GameStateType.Ready2Hit:
                Reposition();
                break;
        }
    }

    public void OnExit(Match.GameStateType state)
    {
    }

    public void SetActive(Match.GameStateType state)
    {
        // Also toggles child parts. Ready2Hit shows the movement arrows and pitch point and hides
        // the gauge. ThrowRelease does the reverse and hides the catcher-lead marker. ThrowWait,
        // ThrowStart and Throw leave the children as they were.
        bool isActive = false;

        switch (state)
        {
            // pitch Info Active 및 pitch Move, release Deactive
            case Match.GameStateType.Ready2Hit:
                isActive = true;
                UIUtil.SetActive(object_movement.object_Group, true);
                UIUtil.SetActive(rct_pitchRelease.gameObject, false);
                UIUtil.SetActive(rct_pitchPoint.gameObject, true);
                break;
            // pithc Info Deactive 및 pitch Move, release Active
            case Match.GameStateType.ThrowRelease:
                isActive = true;
                UIUtil.SetActive(rct_pitchRelease.gameObject, true);
                UIUtil.SetActive(object_movement.object_Group, false);
                UIUtil.SetActive(object_catcherLead, false);
                UIUtil.SetActive(rct_pitchPoint.gameObject, false);
                break;
            case Match.GameStateType.ThrowWait:
            case Match.GameStateType.ThrowStart:
                isActive = true;
                break;
            case Match.GameStateType.Throw:
                isActive = true;
                break;
        }
        SetActive(isActive);
    }
    #endregion

    #region [About Pitch Release UI]

    void SetSpeedIndicatorMultiValue(float fValue)
    {
        SpeedIndicatorMultiValue = fValue;
    }
    void SetReleaseAngle(Match.PitchRelease type, float fAngle)
    {
        switch(type)
        {
            case Match.PitchRelease.Normal:
                NormalAngle = fAngle;
                UnityEngine.UI.Image normalImage = img_pitcher_release_normal.GetComponent<UnityEngine.UI.Image>();
                if(null != normalImage)
                {
                    // Fill is the width as a fraction of a circle, and the image turns by half the
                    // width: a 90-degree zone fills 0.25 and is rotated 45 degrees.
                    normalImage.fillAmount = fAngle / 360;
                }
                img_pitcher_release_normal.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, fAngle / 2);
                break;
            case Match.PitchRelease.Good:
                GoodAngle = fAngle;
                UnityEngine.UI.Image goodImage = img_pitcher_release_good.GetComponent<UnityEngine.UI.Image>();
                if (null != goodImage)
                {
                    goodImage.fillAmount = fAngle / 360;
                }
                img_pitcher_release_good.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, fAngle / 2);
                break;
            case Match.PitchRelease.Perfect:
                PerfectAngle = fAngle;
                UnityEngine.UI.Image perfectImage = img_pitcher_release_perfect.GetComponent<UnityEngine.UI.Image>();
                if (null != perfectImage)
                {
                    perfectImage.fillAmount = fAngle / 360;
                }
                img_pitcher_release_perfect.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, fAngle / 2);
                break;
        }
    }

    void UpdateRelease()
    {
        if (onUpdateRelease == false)
        {
            return;
        }

        float ballSpeed = Match.MatchUtility.GetPitchControlRange(pitchPosition);
        // Floored at 0.01 so the indicator keeps moving even where the control range is zero.
        if (ballSpeed <= 0.01f) { ballSpeed = 0.01f; }


        // Speed scales with control range and frame time: a range of 0.072, a multiplier of 60 and
        // a 1/60-second frame give 1 degree this frame.
        float rotationSpeed = (ballSpeed / 0.072f) * SpeedIndicatorMultiValue * Time.deltaTime;
        releaseRotateAngle = releaseRotateAngle + rotationSpeed * ((relelaseAnglePlusMinus == false) ? 1 : -1);

        // An overshoot is reflected back and the direction flips: -47 becomes -43 and starts
        // increasing, and 46 becomes 44 and starts decreasing.
        if(releaseRotateAngle < -45)
        {
            relelaseAnglePlusMinus = false;
            releaseRotateAngle = (-45) + ((-45) - releaseRotateAngle);
        }
        else if(releaseRotateAngle > 45)
        {
            relelaseAnglePlusMinus = true;
            releaseRotateAngle = 45 + (45 - releaseRotateAngle);
        }

        // The 1.8-degree offset affects only the drawn indicator. The zone test below uses the
        // unshifted angle.
        img_pitcher_release_indicator.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, releaseRotateAngle + 1.8f);

        float imgRotateAngle = Mathf.Abs(releaseRotateAngle);

        // Zones are tested Perfect, then Good, then Normal. With widths 20, 40 and 80, an angle of
        // 15 fails the Perfect test (10) and passes Good (20).
        if (imgRotateAngle < (PerfectAngle / 2))
        {
            _PitchRelease = Match.PitchRelease.Perfect;
        }
        else if (imgRotateAngle < (GoodAngle / 2))
        {
            _PitchRelease = Match.PitchRelease.Good;
        }
        else if (imgRotateAngle < (NormalAngle / 2))
        {
            _PitchRelease = Match.PitchRelease.Normal;
        }
        else
        {
            _PitchRelease = Match.PitchRelease.Fail;
        }
    }

    public Match.PitchRelease GetRelease()
    {
        // Keeps its last value after the gauge stops, so reading it after ThrowWait gives the zone
        // where the indicator stopped.
        return _PitchRelease;
    }

    #endregion
}
