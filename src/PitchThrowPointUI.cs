/*
 * Shows the pitch target marker, the ball-movement arrows and the catcher-lead marker. pointPos is
 * the shared state: Refresh writes it from the stick delta while isRefresh is set, SetCatcherLead
 * writes it from the lead marker, and Update copies it onto the target marker every frame. Update
 * also scales the tension image from the control range at the marker's world position.
 * RefreshCurveData sets the arrows and the marker rotation for a pitch type. OnEnter allows stick
 * movement only in Ready2Hit.
 */
using UnityEngine;
using UnityEngine.UI;

using System;

public class PitchThrowPointUI : UIBase, Match.IGameStateUI
{
    #region PUBLIC members

    /// <summary>
    /// A group of arrow images that shows how many curve steps a pitch has.
    /// </summary>
    [Serializable]
    public struct BallMovement
    {
        public GameObject   object_Group;
        public Image[]      img_Arrows;

        /// <summary>
        /// Returns true when the group or the arrows are missing, so that RefreshCurveData skips
        /// the update.
        /// </summary>
        public bool IsNone()
        {
            if(null == this.object_Group)
            {
                return true;
            }

            if( (null == this.img_Arrows) || (0 >= this.img_Arrows.Length) )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Shows only the first curveCount arrows. With 4 arrows and curveCount 2, indices 0 and 1
        /// are shown and 2 and 3 are hidden.
        /// </summary>
        public void Set(int curveCount, int curveTurn)
        {
            if(null == this.img_Arrows)
            {
                return;
            }

            for(int i = 0; i < this.img_Arrows.Length; i++)
            {
                if( (null != this.img_Arrows[ i ]) )
                {
                    UIUtil.SetActive(this.img_Arrows[ i ], (curveCount > i));
                }
            }
        }

        public void SetActive(bool bActive)
        {
            if(null != this.object_Group)
            {
                UIUtil.SetActive(this.object_Group, bActive);
            }
        }
    }

    #endregion

    ///////////////////////////////////////////////////////////////////////////////////////////////
    #region PRIVATE members

    [SerializeField] private GameObject object_catcherLead = null;

    [SerializeField] private BallMovement object_movement;

    [SerializeField] private RectTransform rct_pitchPoint;
    [SerializeField] private Image img_pitcherTension;

    private bool isCatcherLead          { get { return Match.Instance.MatchInfo.isCatcherLead; } }
    private Vector2 pointPos            = default(Vector2);
    private Vector2 catchLeadPos        { get { return (false == this.isCatcherLead) ? Vector2.zero : this.pointPos; } }
    /// <summary>
    /// Gates Refresh. While false, stick input leaves pointPos unchanged.
    /// </summary>
    private bool isRefresh              = false;

    #endregion

    /// <summary>
    /// Converts the marker's screen position to game-world space with z forced to 0. Without a
    /// marker, it returns the strike zone centre.
    /// </summary>
    public Vector3 pitchingPosition
    {
        get
        {
            if(null != rct_pitchPoint)
            {
                Vector3 screenCoordinate = Match.GameUtil.ScreenToGameWorld(rct_pitchPoint.position);
                screenCoordinate.z = 0;

                return screenCoordinate;
            }
            else
            {
                return Match.MatchUtility.strikeZoneCenter;
            }
        }
    }

    public override void Init()
    {
        base.Init();
    }
    public override void Clear()
    {
        base.Clear();
    }

    #region METHODS


    public void Update()
    {
        rct_pitchPoint.localPosition = pointPos;
        // Scale on each axis is 1 plus the control range divided by 0.072. For example, a range of
        // 0.036 gives a scale of 1.5.
        img_pitcherTension.transform.localScale = Vector3.one + Vector3.one * Match.MatchUtility.GetPitchControlRange(pitchingPosition) / 0.072F;
    }

    public void SetCatcherLead(PitchType pitchType, Vector3 position)
    {
        if( (null == this.rct_pitchPoint) || (null == this.object_catcherLead) )
        {
            return;
        }

        // The marker and the lead object are placed at the same screen point. pointPos then takes
        // the lead object's local position; without that, the next Update would move the marker
        // back to the old offset.
        Vector3 anchorPosition = Match.GameUtil.GameWorldToScreen(position);
        this.rct_pitchPoint.position = anchorPosition;

        this.RefreshCurveData(ref this.object_movement, pitchType);

        this.object_catcherLead.transform.position = anchorPosition;
        this.pointPos = object_catcherLead.transform.localPosition;
        this.SetCatcherLeadActive(true);
    }

    public void SetCatcherLeadPosition()
    {
        this.rct_pitchPoint.position = object_catcherLead.transform.position;
    }

    public void Refresh(Vector2 deltaPosition)
    {
        if(null == this.rct_pitchPoint)
        {
            return;
        }

        if(isRefresh)
        {
            // Replaces the offset rather than adding to it, so the marker sits at stick delta
            // times stickMoveRate_P from centre.
            this.pointPos = deltaPosition * Match.Instance.gameMgr.stickMoveRate_P;
        }
    }

    public void Reposition()
    {
        var fRect = Match.GameUtil.GetStrikeZoneSize();
        // Only x and y are taken from GetStrikeZoneSize. Because the value passes through Vector2,
        // z becomes 0 when it is assigned back.
        var vPos = (Vector2)this.transform.position;
        vPos.x = fRect.x;
        vPos.y = fRect.y;
        this.transform.position = vPos;
    }

    // Key event
    public void OnSelectedPitchType(PitchType pitchType)
    {
        this.RefreshCurveData(ref this.object_movement, pitchType);
    }

    // Key event
    public void OnPitch()
    {
        this.object_movement.SetActive(false);
    }

    public void SetCatcherLeadActive(bool bActive)
    {
        if(null != this.object_catcherLead)
        {
            UIUtil.SetActive(this.object_catcherLead, bActive);
        }
    }

    #endregion

    private void RefreshCurveData(ref BallMovement curveData, PitchType pitchType)
    {
        if(curveData.IsNone())
        {
            return;
        }

        byte directionIdx = 0;
        byte curveCount   = 0;

        Match.GameUtil.GetPitchDirIndicatorsData(pitchType, out directionIdx, out curveCount);

        curveData.Set(curveCount, directionIdx);
        // Rotation is 180 minus 45 per direction step past 1. Index 1 gives 180, index 3 gives 90,
        // and index 0 gives 225.
        this.rct_pitchPoint.rotation = Quaternion.Euler(0.0F, 0.0F, 180 - (45 * (directionIdx - 1)));
    }

    #region STATE

    public void OnEnter(Match.GameStateType state)
    {
        this.SetActive(state);
        
        if(false == this.isActive)
        {
            return;
        }

        // Cleared for every active state and set again only in Ready2Hit, so the stick moves the
        // marker only in that state.
        this.isRefresh = false;

        switch(state)
        {
            case Match.GameStateType.Ready2Hit:
                this.isRefresh = true;

                this.Reposition();

                this.object_movement.SetActive(true);

                // With catcher lead on, the pointPos set by SetCatcherLead is kept; otherwise the
                // aim is recentred.
                if(false == this.isCatcherLead)
                {
                    this.Refresh(Vector2.zero);
                }

                this.SetCatcherLeadActive(this.isCatcherLead);
                break;

            case Match.GameStateType.ThrowWait:
                /// 投球 NOW
                break;
            case Match.GameStateType.ThrowStart:
                break;
        }
    }

    public void OnUpdate(Match.GameStateType state)
    {
        
    }

    public void OnExit(Match.GameStateType state)
    {

    }

    public void SetActive(Match.GameStateType state)
    {
        bool bActive = false;

        switch(state)
        {
            case Match.GameStateType.Ready2Hit:
                bActive = true;
                UIUtil.SetActive(this.object_movement.object_Group, true);
                break;

            // ThrowWait falls through to ThrowStart. Both hide the arrows and the lead marker,
            // keep the target marker shown, and keep this UI active; every other state hides it.
            case Match.GameStateType.ThrowWait:
                /// 投球 NOW
            case Match.GameStateType.ThrowStart:
                bActive = true;
                UIUtil.SetActive(this.object_movement.object_Group, false);
                UIUtil.SetActive(this.object_catcherLead, false);
                UIUtil.SetActive(this.rct_pitchPoint.gameObject, true);
                break;
        }

        this.SetActive(bActive);
    }

    #endregion
}
