/*
 * The auction search popup. It builds option lists for kind, release year, team and sell type,
 * plus a position selector and a name field, and turns the chosen values into a
 * MyClub.AuctionSearchInfo. Callers fill a SetInfo and pass it to Open or Active, which store it
 * through Apply and rebuild every list. Each list's page-change callbacks write the chosen ID into
 * a selection field. The sell-type choice is written straight into the caller's
 * SetInfo.lstSellType. Choosing a new year rebuilds the team list. OnClickSearch reads all
 * selections, hands the result to onDetailConfirm and closes the popup, which calls onClose.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Auction.Search;

public class AuctionSearchBoxUI : UIBase
{
    /// <summary>
    /// The caller-owned configuration. This popup stores the reference and changes its sell-type
    /// list in place.
    /// </summary>
    public class SetInfo
    {
        /// <summary>
        /// The constructor leaves this null; Reset creates it. While it is null, the sell-type
        /// helpers and OnSellType do nothing.
        /// </summary>
        public List<byte> lstSellType = null; //  판매 방식 요청

        //  검색 버튼 누름
        public System.Action<MyClub.AuctionSearchInfo> onDetailConfirm = null;
        //  종료시 직접 부르는 콜백
        public System.Action onClose = null;

        public SetInfo()
        {
        }

        /// <summary>
        /// Clears the callbacks as well as the sell types, so a reused SetInfo has to be given its
        /// callbacks again after Reset.
        /// </summary>
        public void Reset()
        {
            if (null == this.lstSellType)
                this.lstSellType = new List<byte>();
            this.lstSellType.Clear();

            this.onDetailConfirm = null;
            this.onClose = null;
        }

        public void AddSellType(MyClub.SellType sellType)
        {
            if (null != lstSellType)
                lstSellType.Add((byte)sellType);
        }

        /// <summary>
        /// List.Remove removes only the first match, so a sell type added twice needs two removals.
        /// </summary>
        public void RemoveSellType(MyClub.SellType sellType)
        {
            if (null != lstSellType)
                lstSellType.Remove((byte)sellType);
        }

        public bool IsExistSellType(MyClub.SellType sellType)
        {
            return null != lstSellType && lstSellType.Contains((byte)sellType);
        }
    }


    [SerializeField]
    private Button button_Search = null;

    [SerializeField]
    private InputField inputField_PlayerName = null;


    [SerializeField]
    private PopupFrameUI frameUI = null;

    [SerializeField]
    private Unit.UnitStringUI stringUI = null;


    [SerializeField]
    private AuctionSearchDetailListUI kindDetailListUI = null;

    [SerializeField]
    private AuctionSearchDetailListUI yearDetailListUI = null;



    [SerializeField]
    private AuctionSearchDetailListUI teamDetailListUI = null;


    [SerializeField]
    private AuctionSearchDetailListUI sellTypeDetailListUI = null;

    [SerializeField]
    private AuctionSearchPositionSelectorUI positionSelectorUI = null;



    /// <summary>
    /// These lists are recreated empty by InitDetails on each Init.
    /// </summary>
    private List<int> yearList = null;
    private List<int> teamIDList = null;
    private List<int> kindIDList = null;
    private List<int> positionIDList = null;


    private string playerName = null;

    /// <summary>
    /// Holds the year from before the latest selection, so OnSelectYear can rebuild the team list
    /// only when the year really changed.
    /// </summary>
    private int prevSelectedYear = 0;
    private int selectedYear = 0;

    private int selectedTeamID = 0;

    private int selectedKindID = 0;

    /// <summary>
    /// Set by Apply and read by ClosePopup, OnSellType and OnClickSearch, so those assume Apply has
    /// already run.
    /// </summary>
    private SetInfo setInfo = null;



    ///	<summary>
    /// 설정 정보 반환
    /// <summary>
    public static SetInfo GetSetInfo()
    {
        // Returns null when the popup is not loaded. If it is loaded but has no stored SetInfo, it
        // returns a new SetInfo that is not stored anywhere.
        AuctionSearchBoxUI ui = MainUI.GetUI<AuctionSearchBoxUI>(UI.AuctionSearchBoxUI);
        if (null != ui)
        {
            SetInfo setInfo = ui.setInfo;
            return setInfo != null ? setInfo : new SetInfo();
        }
        return null;
    }

    ///	<summary>
    /// 오픈
    /// <summary>
    public static AuctionSearchBoxUI Open(SetInfo setInfo)
    {
        // A null SetInfo returns before the UI is created, so the popup never opens without a
        // configuration.
        if (null == setInfo)
            return null;

        AuctionSearchBoxUI ui = MainUI.ActiveUI<AuctionSearchBoxUI>(UI.AuctionSearchBoxUI, new UIResc("MyClub", "Contents/MyClubRecruit/Auction", "AuctionSearchBoxUI"), 920, true);
        if (null != ui)
        {
            ui.Apply(setInfo);
        }
        return ui;
    }

    ///	<summary>
    /// 활성화
    /// <summary>
    public static AuctionSearchBoxUI Active(SetInfo setInfo)
    {
        if (null == setInfo)
            return null;

        // This is the same call as in Open except for the final bool passed to MainUI.ActiveUI.
        AuctionSearchBoxUI ui = MainUI.ActiveUI<AuctionSearchBoxUI>(UI.AuctionSearchBoxUI, new UIResc("MyClub", "Contents/MyClubRecruit/Auction", "AuctionSearchBoxUI"), 920, false);
        if (null != ui)
        {
            ui.Apply(setInfo);
        }
        return ui;
    }

    ///	<summary>
    /// 닫기
    /// <summary>
    public static void Close()
    {
        // Does nothing if the popup has not been loaded.
        AuctionSearchBoxUI ui = MainUI.GetUI<AuctionSearchBoxUI>(UI.AuctionSearchBoxUI);
        if (null != ui)
            ui.ClosePopup();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// InitDetails runs here and not in Apply, so the team list's Init happens once per Init and
    /// not on every open.
    /// </summary>
    public override void Init()
    {
        base.Init();
        if (null != frameUI)
            frameUI.Init();

        InitDetails();
    }

    /// <summary>
    /// Closing through this route also goes through ClosePopup, so onClose runs just as it does
    /// with the close button.
    /// </summary>
    public override bool Shuts()
    {
        ClosePopup();
        return true;
    }


    ///	<summary>
    /// 데이터 갱신
    /// <summary>
    public void Apply(SetInfo setInfo)
    {
        // The reference has to be stored before ApplyDetails, because the sell-type step writes
        // into this SetInfo's list.
        this.setInfo = setInfo;

        if (null != frameUI)
            frameUI.Apply(930907);

        ApplyStrings();
        ApplyDetails();
    }

    public void OnClickClose()
    {
        ClosePopup();
    }

    public void OnEndPlayerNameInput()
    {
        RefreshSearchButton();
    }

	/// <summary>
	/// Each slot index must match the label order in the stringUI layout.
	/// </summary>
	private void ApplyStrings()
    {
        Unit.UnitStringUI.Set(stringUI, 0, 930908); //  선수 조건
        Unit.UnitStringUI.Set(stringUI, 1, 930909); //  팀 조건
        Unit.UnitStringUI.Set(stringUI, 2, 930902); //  출시년도
        Unit.UnitStringUI.Set(stringUI, 3, 930901); //  이름
        Unit.UnitStringUI.Set(stringUI, 4, 930903); //  포지션
        Unit.UnitStringUI.Set(stringUI, 5, 930904); //  종류
        Unit.UnitStringUI.Set(stringUI, 6, 930905); //  팀
        Unit.UnitStringUI.Set(stringUI, 7, 930550); // 판매방식
        Unit.UnitStringUI.Set(stringUI, 8, 930549); //	검색 옵션
    }

    /// <summary>
    /// Used both on open and by the reset button, so every selection goes back to its default, and
    /// the name box is emptied with its length limit taken from the table.
    /// </summary>
    private void ApplyDetails()
    {
        if (null != inputField_PlayerName)
        {
            inputField_PlayerName.text = string.Empty;
            inputField_PlayerName.characterLimit = MyClubCommonDefineTBL.GetData(MyClubCommonDefineData.AuctionNameSearchMaxText);
        }

        ApplyKindDetails();
        // The year list must be built before the team list, because it resets selectedYear to 0
        // and the team list reads that value to decide which teams to show.
        ApplyYearDetails();
        ApplyTeamDetails();
        ApplySellTypeDetails();
        ApplyPositionSelector();

        RefreshSearchButton();
    }

    private void ApplyTeamDetails()
    {
        if (null == teamDetailListUI)
            return;

        // Year 0 is the "all" entry. A positive year shows only that year's active teams.
        // Otherwise teams from every year returned by GetFromMinToMax(1) are merged.
        int selectedYear = this.selectedYear;

        DetailListSetInfo setInfo = new DetailListSetInfo();
        //  전체
        setInfo.lstItems.Add(new DetailItem(Manage.Utility.GetString(930097), 0));
        if (0 < selectedYear)
        {
            List<int> teamList = MyClubAuctionTeamSearchTBL.GetTeamsByYearOnActive(selectedYear);
            for (int i = 0; i < teamList.Count; i++)
            {
                setInfo.lstItems.Add(new DetailItem(Manage.Utility.GetTeamNameFromTeamTID(teamList[i], false, false), teamList[i]));
            }
        }
        else
        {
            List<int> lstYears = MyClubAuctionSearchTBL.GetFromMinToMax(1);
            for (int i = 0; i < lstYears.Count; i++)
            {
                List<int> teamList = MyClubAuctionTeamSearchTBL.GetTeamsByYearOnActive(lstYears[i]);
                for (int j = 0; j < teamList.Count; j++)
                {
                    string teamName = Manage.Utility.GetTeamNameFromTeamTID(teamList[j], false, false);
                    // Duplicates are found by display name, not ID. If the same name appears under
                    // two team IDs in different years, only the ID seen first is kept.
                    if (null == setInfo.lstItems.Find((item) => { return item.name == teamName; }))
                        setInfo.lstItems.Add(new DetailItem(Manage.Utility.GetTeamNameFromTeamTID(teamList[j], false, false), teamList[j]));
                }
            }
        }

        // Entry 0 is always the "all" item with ID 0, so rebuilding the list also resets the
        // selected team.
        selectedTeamID = (int)setInfo.lstItems[0].ID;
        teamDetailListUI.Apply(setInfo);
        // Both the page-change and page-change-end events go to the same handler, so the selection
        // is updated whichever one fires.
        teamDetailListUI.onPageChangeEnd = OnSelectTeam;
        teamDetailListUI.onPageChanged = OnSelectTeam;
    }

    private void ApplyKindDetails()
    {
        if (null == kindDetailListUI)
            return;

        DetailListSetInfo setInfo = new DetailListSetInfo();
        setInfo.lstItems.Add(new DetailItem(Manage.Utility.GetString(930097), 0));

        // Kinds with no PlayerDefineKindTBL entry are skipped, so the list can be shorter than the
        // table.
        var lstKindDatas = MyClubAuctionKindSearchTBL.GetDatasByOnActive();
        for (int i = 0; i < lstKindDatas.Count; i++)
        {
            PlayerDefineKindData kindData = PlayerDefineKindTBL.GetData(lstKindDatas[i].kind);
            if (null != kindData)
                setInfo.lstItems.Add(new DetailItem(kindData.name, kindData.tID));
        }

        selectedKindID = (int)setInfo.lstItems[0].ID;
        kindDetailListUI.Apply(setInfo);
        kindDetailListUI.onPageChangeEnd = OnSelectKind;
        kindDetailListUI.onPageChanged = OnSelectKind;
    }

    private void ApplyYearDetails()
    {
        if (null == yearDetailListUI)
            return;

        DetailListSetInfo setInfo = new DetailListSetInfo();
        setInfo.lstItems.Add(new DetailItem(Manage.Utility.GetString(930097), 0));

        // The bounds are inclusive. Example: minValue 2018 and maxValue 2020 give the entries all,
        // 2018, 2019 and 2020, with IDs 0, 2018, 2019 and 2020.
        var lstYearDatas = MyClubAuctionSearchTBL.GetData(1);
        for (int i = lstYearDatas.minValue; i <= lstYearDatas.maxValue; i++)
        {
            setInfo.lstItems.Add(new DetailItem(i.ToString(), i));
        }

        selectedYear = (int)setInfo.lstItems[0].ID;
        // Both fields are set to the same value so the first year choice after a rebuild is
        // compared against it.
        prevSelectedYear = selectedYear;
        yearDetailListUI.Apply(setInfo);
        yearDetailListUI.onPageChangeEnd = OnSelectYear;
        yearDetailListUI.onPageChanged = OnSelectYear;
    }

    private void ApplySellTypeDetails()
    {
        if (null == yearDetailListUI)
            return;

        // When the table flag is 1, the list offers all (-1), ID 0 and ID 1. Otherwise only ID 0
        // is offered.
        bool isOptionSell = 1 == MyClubCommonDefineTBL.GetData(MyClubCommonDefineData.AuctionImmediatelyRecruitOnOff);

        DetailListSetInfo setInfo = new DetailListSetInfo();
        if (isOptionSell)
            setInfo.lstItems.Add(new DetailItem(Manage.Utility.GetString(930097), -1));
        setInfo.lstItems.Add(new DetailItem(Manage.Utility.GetString(930429), 0));
        if (isOptionSell)
            setInfo.lstItems.Add(new DetailItem(Manage.Utility.GetString(930430), 1));

        // Calling the handler directly makes the stored sell-type list match the first entry
        // before the list UI is applied.
        OnSellType(isOptionSell ? -1 : 0);
        sellTypeDetailListUI.Apply(setInfo);
        sellTypeDetailListUI.onPageChangeEnd = OnSellType;
        sellTypeDetailListUI.onPageChanged = OnSellType;
    }

    private void ApplyPositionSelector()
    {
        if (null != positionSelectorUI)
        {
            //  드롭다운 선택으로 인한 버튼 비활성화 방지 콜백
            positionSelectorUI.onRefreshSearchButton = RefreshSearchButton;

            // The RefreshSearchButton hookup above has to be in place before Apply, so any refresh
            // that Apply triggers already reaches it.
            positionSelectorUI.Apply(true);
        }
    }

    private void ClosePopup()
    {
        // Clear runs before onClose, and the popup is hidden only after the callback returns.
        Clear();

        if (null != this.setInfo.onClose)
            setInfo.onClose();

        SetActive(false);
    }



    private void InitDetails()
    {
        yearList = new List<int>();
        kindIDList = new List<int>();
        positionIDList = new List<int>();
        teamIDList = new List<int>();

        if (null != teamDetailListUI)
            teamDetailListUI.Init();
    }

    /// <summary>
    /// Swaps any existing listeners for the given one, so the dropdown has a single value-changed
    /// handler.
    /// </summary>
    private void InitDropdown(DropdownEx dropdown, UnityEngine.Events.UnityAction<int> call)
    {
        if (null != dropdown)
        {
            dropdown.onValueChanged.RemoveAllListeners();
            dropdown.onValueChanged.AddListener(call);
        }
    }


    /// <summary>
    /// 종류 드롭다운 선택 콜백
    /// <summary>
    private void OnSelectKind(long ID)
    {
        selectedKindID = (int)ID;
        RefreshSearchButton();
    }

    /// <summary>
    /// 년 드롭다운 선택 콜백
    /// <summary>
    private void OnSelectYear(long ID)
    {
        prevSelectedYear = selectedYear;
        selectedYear = (int)ID;
        // Selecting the same year again leaves the team list and its current selection as they
        // are.
        if (prevSelectedYear != selectedYear)
            ApplyTeamDetails();
        RefreshSearchButton();
    }

    /// <summary>
    /// 팀 드롭다운 선택 콜백
    /// <summary>
    private void OnSelectTeam(long ID)
    {
        selectedTeamID = (int)ID;
        RefreshSearchButton();
    }

    /// <summary>
    /// 포지션 선택기 선택 콜백
    /// <summary>
    private void OnSelectPosition()
    {
        RefreshSearchButton();
    }

    /// <summary>
    /// 판매 방식 선택
    /// <summary>
    private void OnSellType(long ID)
    {
        if (null != setInfo.lstSellType)
        {
            // -1 stands for both sell types and fills the list with 0 and 1. 0 or 1 leaves only
            // that value. Any other ID leaves the list unchanged.
            if (-1 == ID)
            {
                setInfo.lstSellType.Clear();
                setInfo.lstSellType.Add((byte)0);
                setInfo.lstSellType.Add((byte)1);
            }
            else if (0 == ID)
            {
                setInfo.lstSellType.Clear();
                setInfo.lstSellType.Add((byte)0);
            }
            else if (1 == ID)
            {
                setInfo.lstSellType.Clear();
                setInfo.lstSellType.Add((byte)1);
            }
        }
        RefreshSearchButton();
    }

    /// <summary>
    /// 검색 버튼 활성화/비활성화
    /// <summary>
    private void RefreshSearchButton()
    {
        //  검색 조건을 판단하여 검색 버튼 활성화 여부를 변경한다.
        //  그런데 이게 제한이 넓을 수록 서버에서 가져오는게 많아지기 때문에, 부하가 클 수 있다.
        //  그렇다고 아무 조건을 넣지 않으면...... 필터에 다 걸리진 않지만 최근 정보이기에
        //  대부분 완벽히 같은 데이터를 받아오게 되면서 결과적으로 오히려 부하가 있을 것 같다.
        //  그래서, 막았다 풀었다를.... 함, 일단 막지 않겠음!
        UIUtil.SetButtonEnabled(button_Search, true);
    }

    /// <summary>
    /// True only when the dropdown exists and its value is below the number of options.
    /// </summary>
    private bool IsVailedDropdown(DropdownEx dropdown)
    {
        return null != dropdown && dropdown.value < dropdown.options.Count;
    }


    // 초기화 버튼
    public void OnClickResetDetails()
    {
        ApplyDetails();
    }

    // 검색 버튼
    public void OnClickSearch()
    {
        MyClub.AuctionSearchInfo searchInfo = new MyClub.AuctionSearchInfo();
        searchInfo.name = this.inputField_PlayerName.text;
        searchInfo.year = this.selectedYear;
        searchInfo.team = this.selectedTeamID;
        searchInfo.kind = this.selectedKindID;
        // The selected positions are read from the selector at click time.
        searchInfo.lstPosition = this.positionSelectorUI.GetSelectedPosition;

        // This is the same list object as the caller's SetInfo.lstSellType, so later changes to
        // either are seen by both.
        searchInfo.lstsellType = this.setInfo.lstSellType;

        // 리스트에 넣고 서치했다.
        searchInfo.OnSearch();

        // The search info is passed back before ClosePopup runs onClose.
        this.setInfo.onDetailConfirm(searchInfo);

        ClosePopup();
    }

    // 즐겨찾기 버튼(미정)
    public void OnClickBookmark()
    {
        MessageBoxUI.Open(MsgType.Ok, Manage.Utility.GetString(992005));
    }
}
