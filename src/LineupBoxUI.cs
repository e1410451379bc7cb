/*
 * Runs the lineup popup, which hosts three pages (management, formation, second lineup) behind
 * bottom tabs and shows one at a time. Open activates the popup and calls Apply with a SetInfo.
 * Apply sets labels, resets the current page and shows the requested page. Each page switch copies
 * the team roster, team id and user flag from the shared SetInfo into that page's own info before
 * applying it. The child page UIs are built once in Init and then only shown or hidden.
 */
using DG.Tweening;
using Lineup;
using System;
using Manage;
using UnityEngine;
using UnityEngine.UI;

public class LineupBoxUI : UIManager
{
    [SerializeField] PopupFrameUI frameUI;
    [SerializeField] Unit.UnitStringUI unitString;
    [SerializeField] ColorSetter[] botTabs;

    LineupManageUI manageUI;
    FormationViewUI formationUI;
    SecondLineupUI sndLineupUI;

    /// <summary>
    /// The info from the last Apply; the static setInfo property returns it while the popup exists.
    /// </summary>
    SetInfo mSetInfo;

    /// <summary>
    /// Holds the popup's settings plus one info object per page; the properties below read and
    /// write the page infos directly, so changes land in the object the page later receives.
    /// </summary>
    public class SetInfo
    {
        public bool isFormation = true;
        public bool isSeconds = true;

        public LineupManageUI.SetInfo manageInfo;
        public FormationViewUI.SetInfo formationInfo;
        public SecondLineupUI.SetInfo storageInfo;

        public int teamTID;
        public Roster teamRoster;

        public Page activePage;
        public bool isUserTeam;

        public Action onClose;
        public Action<bool> onRefresh;

        /// <summary>
        /// Field initializers leave the three infos null here, so each is created and the
        /// forwarding properties can use them right away.
        /// </summary>
        public SetInfo()
        {
            if (manageInfo == null)
                manageInfo = new LineupManageUI.SetInfo();

            if (formationInfo == null)
                formationInfo = new FormationViewUI.SetInfo();

            if (storageInfo == null)
                storageInfo = new SecondLineupUI.SetInfo();
        }

        // 관리페이지
        public Lineup.MainTab manageTab { get { return manageInfo.mainTab; } set { manageInfo.mainTab = value; } }
        public Lineup.SubTab manageSubTab { get { return manageInfo.subTab; } set { manageInfo.subTab = value; } }
        public Lineup.GraphType graphType { get { return manageInfo.graphType; } set { manageInfo.graphType = value; } }

        public bool isManageView { get { return manageInfo.isViewMode; } set { manageInfo.isViewMode = value; } }
        public bool isManageGraphTab { get { return manageInfo.isGraphTab; } set { manageInfo.isGraphTab = value; } }

        public bool isManageStorageTab { get { return manageInfo.isStorageTab; } set { manageInfo.isStorageTab = value; } }
        public bool isManageInvenTab { get { return manageInfo.isInventoryTab; } set { manageInfo.isInventoryTab = value; } }
        public bool isDetailBoxTab { get { return manageInfo.isDetailBoxTab; } set { manageInfo.isDetailBoxTab = value; } }
        /// <summary>
        /// Setting this writes both the management and formation infos, but RefreshPage later
        /// forces the formation copy to false.
        /// </summary>
        public bool isMyPlayer { get { return manageInfo.isMyPlayer; } set { manageInfo.isMyPlayer = value; formationInfo.isMyPlayer = value; } }
        public int starterPitcher { get { return manageInfo.starterPitcher; } set { manageInfo.starterPitcher = value; } }

        // 세컨드락업
        public bool isSecondView { get { return storageInfo.isViewMode; } set { storageInfo.isViewMode = value; } }

        // Event
        public OnChangePlayer onSwapPlayer { get { return manageInfo.changeInfo.onSwapPlayer; } set { manageInfo.changeInfo.onSwapPlayer = value; } }
        public OnChangePlayer onSwapPosition { get { return manageInfo.changeInfo.onSwapPosition; } set { manageInfo.changeInfo.onSwapPosition = value; } }

        /// <summary>
        /// Clears the page infos and team data and returns to the management page; isFormation and
        /// isSeconds are not changed.
        /// </summary>
        public void Reset()
        {
            manageInfo.Reset();
            formationInfo.Reset();
            storageInfo.Reset();

            teamTID = 0;
            teamRoster = null;

            activePage = Page.Management;
            isUserTeam = false;

            onClose = null;
            onRefresh = null;
        }
    }

    /// <summary>
    /// Values double as page slot indices and as bottom tab indices; Max marks "no page shown".
    /// </summary>
    public enum Page
    {
        Management,
        Formation,
        SecondLineup,
        Max,
    }

    /// <summary>
    /// return Active UI Set
    /// </summary>
    public static SetInfo setInfo
    {
        get
        {
            // While the popup exists with an info, its info is returned, so callers can change the
            // live settings.
            var ui = MainUI.GetUI<LineupBoxUI>(UI.LineupBoxUI);
            if (null != ui && ui.mSetInfo != null)
            {
                return ui.mSetInfo;
            }

            // Otherwise a new SetInfo is returned that the popup does not hold, so changes to it
            // have no effect on any popup.
            return new SetInfo();
        }
    }

    /// <summary>
    /// Returns null without opening when setInfo is null; otherwise it activates or reuses the
    /// popup and applies the info.
    /// </summary>
    public static LineupBoxUI Open(SetInfo setInfo)
    {
        if (setInfo == null)
            return null;

        var ui = MainUI.ActiveUI<LineupBoxUI>(UI.LineupBoxUI, new UIResc("Common", "Roster/LineupBoxUI"), 920, true, false);
        if (null != ui)
        {
            ui.Apply(setInfo);
        }

        return ui;
    }

    public static void Close()
    {
        var ui = MainUI.GetUI<LineupBoxUI>(UI.LineupBoxUI);
        if (null != ui)
        {
            ui.ClosePopup();
        }
    }

    /// <summary>
    /// Index of the shown page; it starts at Max so the first ApplyPage is never skipped.
    /// </summary>
    int mCurrPage = (int)Page.Max;

    public override void Init()
    {
        // Page slots are sized by Page.Max so each Page index passed to Active below fits.
        NewBases((int)Page.Max);
        base.Init();

        if (null != frameUI)
        {
            frameUI.Init();
        }

        // Each page UI is created and initialized here, hidden, before anything is applied.
        ActiveManage(false);
        ActiveFormation(false);
        ActiveSecondLineup(false);
        SetActiveAll(false);
    }

    public override void Clear()
    {
        if (null != manageUI)
        {
            manageUI.Clear();
        }

        if (null != formationUI)
        {
            formationUI.Clear();
        }

        base.Clear();
    }

    /// <summary>
    /// Closing runs the same path as the close button, without the sound, and then reports true.
    /// </summary>
    public override bool Shuts()
    {
        ClosePopup();
        return true;
    }

    public void Apply(SetInfo setInfo)
    {
        mSetInfo = setInfo;
        if (mSetInfo == null)
        {
            ClosePopup();
            // 정보 오류? 해당 화면 종료
            return;
        }

        ApplyString();

        // 상단 탭 통합으로 변경 -> 페이지 세팅으로 변경
        mCurrPage = (int)Page.Max;
        // The current page was just reset to Max, so the requested page is rebuilt even if it was
        // already shown.
        ApplyPage(setInfo.activePage);
    }

    /// <summary>
    /// Switching to the page already shown does nothing, which avoids rebuilding it on repeated tab
    /// taps.
    /// </summary>
    private void ApplyPage(Page activePage)
    {
        if ((Page)mCurrPage == activePage)
            return;

        mCurrPage = (int)activePage;

        // 공통
        RefreshPage();
        RefreshFrame();
        RefreshPageButton();
    }

    /// <summary>
    /// 마지막 셋팅정보로 세팅함
    /// </summary>
    private void RefreshPage()
    {
        // Every page is hidden first, so a disabled formation or second lineup page leaves all
        // pages hidden.
        SetActiveAll(false);

        switch ((Page)mCurrPage)
        {
            case Page.Management:
                {
                    var self = ActiveManage(true);
                    if (self != null)
                    {
                        // 관리정보 갱신
                        var info = mSetInfo.manageInfo;
                        info.teamRoster = mSetInfo.teamRoster;
                        info.teamTID = mSetInfo.teamTID;
                        info.isUserTeam = mSetInfo.isUserTeam;
                        manageUI.Apply(info);
                    }
                }
                break;
            case Page.Formation:
                {
                    if (!mSetInfo.isFormation)
                        break;

                    var self = ActiveFormation(true);
                    if (self != null)
                    {
                        var info = mSetInfo.formationInfo;
                        info.teamRoster = mSetInfo.teamRoster;
                        info.teamTID = mSetInfo.teamTID;
                        // The formation page is always opened with editing off, whatever
                        // isMyPlayer was set to.
                        info.isMyPlayer = false; // 상대팀 소유는 편집 금지
                        formationUI.Apply(info);
                    }
                }
                break;
            case Page.SecondLineup:
                {
                    if (!mSetInfo.isSeconds)
                        break;

                    var self = ActiveSecondLineup(true);
                    if (self != null)
                    {
                        var info = mSetInfo.storageInfo;
                        info.teamRoster = mSetInfo.teamRoster;
                        info.teamTID = mSetInfo.teamTID;
                        info.isUserTeam = mSetInfo.isUserTeam;
                        sndLineupUI.Apply(info);
                    }
                }
                break; 
        }
    }

    /// <summary>
    /// Shows the team logo for the current team id and a fixed title on the popup frame.
    /// </summary>
    private void RefreshFrame()
    {
        if (frameUI == null)
            return;

        // 팀 로고 적용
        frameUI.SetTeamLogoByTeamTID(mSetInfo.teamTID);

        // 타이틀 세팅
        frameUI.SetTitle(990101);
    }

    /// <summary>
    /// Highlights the tab whose index equals the current page; when the current page is Max, no tab
    /// is highlighted.
    /// </summary>
    private void RefreshPageButton()
    {
        for (int i = 0; i < botTabs.Length; i++)
        {
            if (i == mCurrPage)
            {
                botTabs[i].SetColor(ColorSetter.State.Custom1);
            }
            else
            {
                botTabs[i].SetColor(ColorSetter.State.Custom0);
            }
        }

        // Disabled pages also hide their tabs; botTabs needs at least three entries, matching the
        // Page values.
        UIUtil.SetActive(botTabs[(int)Page.Formation].gameObject, mSetInfo.isFormation);
        UIUtil.SetActive(botTabs[(int)Page.SecondLineup].gameObject, mSetInfo.isSeconds);
    }

    /// <summary>
    /// Creates the management page only if it does not exist yet, then shows or hides it; the other
    /// two helpers follow the same pattern.
    /// </summary>
    private LineupManageUI ActiveManage(bool bActive)
    {
        if (null == manageUI)
        {
            manageUI = Active<LineupManageUI>((int)Page.Management, new UIResc("Lineup", "LineupManageUI"), gameObject);
            manageUI.Init();
        }
        if (null != manageUI)
        {
            manageUI.SetActive(bActive);
        }

		return manageUI;
    }

    private FormationViewUI ActiveFormation(bool bActive)
    {
        if (null == formationUI)
        {
            formationUI = Active<FormationViewUI>((int)Page.Formation, new UIResc("Lineup", "FormationViewUI"), gameObject);
            formationUI.Init();
        }
        
        if (null != formationUI)
        {
            formationUI.SetActive(bActive);
        }

        return formationUI;
    }

    private SecondLineupUI ActiveSecondLineup(bool bActive)
    {
        if (null == sndLineupUI)
        {
            sndLineupUI = Active<SecondLineupUI>((int)Page.SecondLineup, new UIResc("Lineup", "SecondLineupUI"), gameObject);
            sndLineupUI.Init();
        }
        
        if (null != sndLineupUI)
        {
            sndLineupUI.SetActive(bActive);
        }

        return sndLineupUI;
    }

    private void ApplyString()
    {
        // The first label switches between two strings depending on management view mode; the
        // other three are fixed.
        Unit.UnitStringUI.Set(unitString, 0, mSetInfo.isManageView ? 990505 : 990501);
        Unit.UnitStringUI.Set(unitString, 1, 990502);
        Unit.UnitStringUI.Set(unitString, 2, 990503);
        Unit.UnitStringUI.Set(unitString, 3, 990504);
    }

    void ClosePopup()
    {
        // Resetting the page makes the next Apply or tab tap rebuild its page.
        mCurrPage = (int)Page.Max;

        // The close callback runs before the popup is hidden.
        if (mSetInfo != null && mSetInfo.onClose != null)
        {
            mSetInfo.onClose();
        }

        SetActive(false);
    }

    public void OnClickClose()
    {
        ClosePopup();

        AppSound.PlayUISound(UIEffectSound.Cancel);
    }

    public void OnLineupManage()
    {
        ApplyPage(Page.Management);

        AppSound.PlayUISound(UIEffectSound.Ok);
    }

    public void OnFormationView()
    {
        ApplyPage(Page.Formation);

        AppSound.PlayUISound(UIEffectSound.Ok);
    }

    public void OnSecondLineup()
    {
        ApplyPage(Page.SecondLineup);

        AppSound.PlayUISound(UIEffectSound.Ok);
    }
}
