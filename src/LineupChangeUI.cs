/*
 * A popup that compares two lineup players side by side before a swap. Open activates it through
 * MainUI and calls Apply. Apply sets the state to Summary, clears the change flag, fills the left
 * (source) and right (destination) cards and the comparison, and decides whether the position-swap
 * button shows. The detail button toggles between Summary and Detail and passes that to the
 * children. The swap buttons pass the roster plus the source and destination card UIDs and roster
 * types to callbacks. Every close reports the change flag through onRefresh.
 */
using System;
using Unit;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LineupChangeUI : UIBase
{
    public enum State
    {
        None,
        Summary,
        Detail,
    }

    public class SetInfo
    {
        public int teamTID;
        public Roster teamRoster;
        public PlayerBase changeSrcPlayer;
        public PlayerBase changeDstPlayer;
        /// <summary>
        /// Apply overwrites this with Summary, whatever value the caller set.
        /// </summary>
        public State state;

        public System.Action onClose;
        public System.Action<bool> onRefresh;
        public Lineup.OnChangePlayer onSwapPlayer;
        public Lineup.OnChangePlayer onSwapPosition;

        public bool isDetail => State.Detail == state;

        public void Reset()
        {
            teamTID = 0;
            teamRoster = null;
            changeSrcPlayer = null;
            changeDstPlayer = null;
            onClose = null;
            onRefresh = null;
            onSwapPlayer = null;
            onSwapPosition = null;
            state = State.None;
        }
    }

    [SerializeField]
    private PopupFrameUI frameUI;
    [SerializeField]
    private LineupChangeCardUI leftPlayer;
    [SerializeField]
    private LineupChangeCardUI rightPlayer;
    [SerializeField]
    private LineupChangeCompareUI compareUI;
    [SerializeField]
    private Button btnPosChange;
    [SerializeField]
    private Button btnDetail;
    [SerializeField]
    private UnitStringUI unitString;

    private SetInfo mSetInfo;
    /// <summary>
    /// Apply sets this to false, and only the static Close sets it; ClosePopup reports it through
    /// onRefresh.
    /// </summary>
    private bool isChange;

    public static LineupChangeUI Open(LineupChangeUI.SetInfo setInfo)
    {
        if (setInfo == null)
        {
            return null;
        }
        LineupChangeUI ui = MainUI.ActiveUI<LineupChangeUI>(UI.LineupChangeUI, new UIResc("Lineup", "LineupChangeUI"), 950, true);
        if (null != ui)
        {
            ui.Apply(setInfo);
        }
        return ui;
    }

    public static void Close(bool bChanged = false)
    {
        LineupChangeUI ui = MainUI.GetUI<LineupChangeUI>(UI.LineupChangeUI);
        if (null != ui)
        {
            // The flag is set before ClosePopup, so onRefresh receives the value passed here,
            // which is false by default.
            ui.isChange = bChanged;
            ui.ClosePopup();
        }
    }

    /// <summary>
    /// rosterNO is cast directly to RosterType, and Count stands in when no info is set.
    /// </summary>
    RosterType srcRoster => mSetInfo == null ? RosterType.Count : (RosterType)mSetInfo.changeSrcPlayer.rosterNO;
    RosterType dstRoster => mSetInfo == null ? RosterType.Count : (RosterType)mSetInfo.changeDstPlayer.rosterNO;
    int srcUID => mSetInfo == null ? 0 : mSetInfo.changeSrcPlayer.cardUID;
    int dstUID => mSetInfo == null ? 0 : mSetInfo.changeDstPlayer.cardUID;

    public override void Init()
    {
        base.Init();

        if (leftPlayer != null)
        {
            leftPlayer.Init();
        }

        if (rightPlayer != null)
        {
            rightPlayer.Init();
        }

        if (compareUI != null)
        {
            compareUI.Init();
        }

        InitFrameUI();
        InitStrings();

        UIUtil.SetButtonName(btnDetail, 931129);
    }

    public override bool Shuts()
    {
        ClosePopup();
        return true;
    }

    public void Apply(SetInfo setInfo)
    {
        this.mSetInfo = setInfo;

        if (setInfo == null)
        {
            return;
        }

        setInfo.state = State.Summary;
        isChange = false;

        if (leftPlayer != null)
        {
            leftPlayer.Apply(mSetInfo.changeSrcPlayer);
        }

        if (rightPlayer != null)
        {
            rightPlayer.Apply(mSetInfo.changeDstPlayer);
        }

        if (compareUI != null)
        {
            compareUI.Apply(mSetInfo);
        }

        if (btnPosChange != null)
        {
            // A pitcher as the source hides the position-swap button, whoever the destination is.
            if (mSetInfo.changeSrcPlayer.isPitcher)
            {
                UIUtil.SetActive(btnPosChange, false);
            }
            else
            {
                // Example: a source at a field position and a destination at Max give disable
                // true, so the button is hidden.
                bool disable = (mSetInfo.changeSrcPlayer.position == PlayerPosition.Max || mSetInfo.changeDstPlayer.position == PlayerPosition.Max);
                UIUtil.SetActive(btnPosChange, !disable);
            }
        }

        SetDetailButton();
    }

    private void ClosePopup()
    {
        // Runs on every close path (the close button, Shuts and the static Close), and before
        // deactivating.
        mSetInfo.onRefresh?.Invoke(isChange);

        SetActive(false);
    }

    private void InitStrings()
    {
        UnitStringUI.Set(unitString, 0, 990112);
        UnitStringUI.Set(unitString, 1, 990113);
        UnitStringUI.Set(unitString, 2, 990116);
        UnitStringUI.Set(unitString, 3, 990116);
        UnitStringUI.Set(unitString, 4, 990125);
    }

    private void InitFrameUI()
    {
        if (frameUI == null)
        {
            return;
        }

        frameUI.Init();
        frameUI.Apply(990108);
    }

    private void OnActiveDetail()
    {
        if (leftPlayer != null)
        {
            leftPlayer.OnActiveAttributeDetail(mSetInfo.isDetail);
        }

        if (rightPlayer != null)
        {
            rightPlayer.OnActiveAttributeDetail(mSetInfo.isDetail);
        }

        if (compareUI != null)
        {
            compareUI.OnActiveDetail(mSetInfo.isDetail);
        }

        SetDetailButton();
    }

    private void SetDetailButton()
    {
        if (btnDetail != null)
        {
            // The detail button is drawn light while in Detail and dark in Summary.
            ColorSetterUtil.SetColorSetter_Graphics(btnDetail, mSetInfo.isDetail ? ColorSetter.State.Button_Light : ColorSetter.State.Button_Dark);
        }
    }

    public void OnClickClose()
    {
        ClosePopup();
    }

    public void OnClickChangePlayer()
    {
        mSetInfo.onSwapPlayer?.Invoke(mSetInfo.teamRoster, srcUID, srcRoster, dstUID, dstRoster);
    }

    public void OnClickChangePosition()
    {
        mSetInfo.onSwapPosition?.Invoke(mSetInfo.teamRoster, srcUID, srcRoster, dstUID, dstRoster);
    }

    public void OnClickDetail()
    {
        // Toggles the state, then OnActiveDetail passes the new value to both cards, the
        // comparison and the button.
        mSetInfo.state = mSetInfo.isDetail ? State.Summary : State.Detail;
        OnActiveDetail();
    }
}
