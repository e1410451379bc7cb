/*
 * Popup for creating a custom championship room. Init builds one fluid scroll for each entry in
 * the inspector-set scrollOrder; each scroll is filled from an option table sorted by align and
 * wired to a handler that stores the chosen option TID in a field. Apply stores the caller's
 * SetInfo, clears title and password, refreshes the rule texts and resets the scrolls, so Init
 * must have run first. OnClickOpenChampionship checks name, password and money in turn, shows a
 * confirmation, and on Ok passes a RoomSetInfo built from the stored TIDs to onOpenChampionship.
 */
using EventMode.Championship.CustomRoomCreation;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class EventModeChampionshipCustomRoomCreationBoxUI : UIBase
{
    /// <summary>
    /// Kinds a scroll slot can show; the on-screen order comes from scrollOrder, not from these
    /// values.
    /// </summary>
    enum ScrollKind
    {
        PlayerType = 0,
        Inning,
        Entry,
        Cost,
        StartTime,
        Interval,
    }

    #region Variables
    [SerializeField] private InputField inputField_Title;
    [SerializeField] private InputField inputField_Password;
    [SerializeField] private GameObject group_CostOfButton;
    [SerializeField] private GameObject scrollParent;
    [SerializeField] private Image image_CostIcon;
    [SerializeField] private Text text_Cost;

    /// <summary>
    /// Sets how many scrolls InitializeScrolls creates and in what order; each index here matches
    /// the same index in scrollUIs.
    /// </summary>
    [SerializeField] private ScrollKind[] scrollOrder;

    [SerializeField] private PopupFrameUI popupFrameUI;
    [SerializeField] private Unit.UnitStringUI unitStringUI;

    [SerializeField] private Unit.UnitFluidScrollUI fluidScrollUIPrefab;

    //opt
    private int playerTypeTID;
    /// <summary>
    /// These TID fields, with playerTypeTID above, are written only by the OnChanged handlers and
    /// read when the room is created; each stays 0 until its scroll reports a selection.
    /// </summary>
    private int inningOptionTID;
    private int entryOptionTID;
    private int costOptionTID;
    private int startTimeTID;
    private int intervalOptionTID;

    /// <summary>
    /// Parallel to scrollOrder; filled once in InitializeScrolls and reset on each Apply.
    /// </summary>
    private Unit.UnitFluidScrollUI[] scrollUIs;
    private EventMode.Championship.CustomRoomCreation.SetInfo setInfo;
    #endregion

    #region Show & Hide
    public static EventMode.Championship.CustomRoomCreation.SetInfo GetSetInfo() { return new EventMode.Championship.CustomRoomCreation.SetInfo(); }
    /// <summary>
    /// Gets or creates the popup through MainUI, loads it with setInfo and shows it; a null setInfo
    /// returns null before any UI lookup.
    /// </summary>
    public static EventModeChampionshipCustomRoomCreationBoxUI Open(EventMode.Championship.CustomRoomCreation.SetInfo setInfo)
    {
        if (setInfo == null) return null;

        EventModeChampionshipCustomRoomCreationBoxUI ui = MainUI.ActiveUI<EventModeChampionshipCustomRoomCreationBoxUI>(UI.EventModeChampionshipCustomRoomCreationBoxUI,
                                          new UIResc("EventMode", "Championship", "EventModeChampionshipCustomRoomCreationBoxUI"),
                                          920, false, false);
        if (null != ui)
        {
            ui.Apply(setInfo);
        }
        ui.SetActive(true);

        return ui;
    }
    /// <summary>
    /// Same lookup and Apply as Open, but SetActive is not called, so the popup is loaded without
    /// being shown here.
    /// </summary>
    public static EventModeChampionshipCustomRoomCreationBoxUI Caching(EventMode.Championship.CustomRoomCreation.SetInfo setInfo)
    {
        if (setInfo == null) return null;

        EventModeChampionshipCustomRoomCreationBoxUI ui = MainUI.ActiveUI<EventModeChampionshipCustomRoomCreationBoxUI>(UI.EventModeChampionshipCustomRoomCreationBoxUI,
                                          new UIResc("EventMode", "Championship", "EventModeChampionshipCustomRoomCreationBoxUI"),
                                          920, false, false);
        if (null != ui)
        {
            ui.Apply(setInfo);
        }
       
        return ui;
    }

    /// <summary>
    /// Acts only if MainUI already holds an instance; nothing is created by closing.
    /// </summary>
    public static void Close()
    {
        EventModeChampionshipCustomRoomCreationBoxUI ui = MainUI.GetUI<EventModeChampionshipCustomRoomCreationBoxUI>(UI.EventModeChampionshipCustomRoomCreationBoxUI);
        if (null != ui)
        {
            ui.ClosePopup();
        }
    }
    #endregion

    #region UIBase
    /// <summary>
    /// Built anew on every read: one item per player-type row ordered by align, with the TAG player
    /// type marked disabled, and defaultIndex taken from the SETTING row's playerOptionTID.
    /// </summary>
    private Unit.UnitFluidScrollUI.SetInfo playerTypeSetInfo
    {
        get
        {
            var setInfo = new Unit.UnitFluidScrollUI.SetInfo();

            //선공,후공,로또
            setInfo.lstDetailItem = new List<Unit.UnitFluidScrollUI.DetailItem>();
            setInfo.headTitle = Manage.Utility.GetStringFormat(950505);

            var basicPlayerTypeOption = Singleton<ChampionshipPlayerTypeOptionTBL>.Inst.lst.OrderBy(item => item.align).ToList();

            foreach (ChampionshipPlayerTypeOptionData playerTypeOption in basicPlayerTypeOption)
            {
                Unit.UnitFluidScrollUI.DetailItem item = new Unit.UnitFluidScrollUI.DetailItem(Manage.Utility.GetString(playerTypeOption.playerTypeStringID), playerTypeOption.TID, Unit.UnitFluidScrollItemUI.ItemType.Default);

                //로딧 코드. 텍스트 클릭 못하게 한다.
                item.isDisable = playerTypeOption.playerType == (int)EventMode.Championship.PlayersType.TAG;

                setInfo.lstDetailItem.Add(item);
            }

            setInfo.defaultIndex = ChampionshipDefaultOptionTBL.GetDataByChampionshipType((int)EventMode.Championship.Type.SETTING).playerOptionTID;

            return setInfo;
        }
    }

    /// <summary>
    /// Lists the inning options from GetInningList ordered by align; the default comes from the
    /// SETTING row's inningOptionTID.
    /// </summary>
    private Unit.UnitFluidScrollUI.SetInfo matchInningSetInfo
    {
        get
        {
            var setInfo = new Unit.UnitFluidScrollUI.SetInfo();

            setInfo.lstDetailItem = new List<Unit.UnitFluidScrollUI.DetailItem>();
            setInfo.headTitle = Manage.Utility.GetStringFormat(950506);

            var innigList = ChampionshipInningOptionTBL.GetInningList().OrderBy(item => item.align).ToList();
            foreach (ChampionshipInningOptionData inningData in innigList)
            {

                Unit.UnitFluidScrollUI.DetailItem item = new Unit.UnitFluidScrollUI.DetailItem(Manage.Utility.GetStringFormat(inningData.inningStringID),
                                                                                      inningData.TID, Unit.UnitFluidScrollItemUI.ItemType.Default);
                setInfo.lstDetailItem.Add(item);
            }

            setInfo.defaultIndex = ChampionshipDefaultOptionTBL.GetDataByChampionshipType((int)EventMode.Championship.Type.SETTING).inningOptionTID;

            return setInfo;
        }
    }

    /// <summary>
    /// Each entry option shows its entryMax through format string 950533; null rows are skipped and
    /// never become items.
    /// </summary>
    private Unit.UnitFluidScrollUI.SetInfo entrySetInfo
    {
        get
        {
            var setInfo = new Unit.UnitFluidScrollUI.SetInfo();
            setInfo.headTitle = Manage.Utility.GetStringFormat(950507);
            setInfo.defaultIndex = ChampionshipDefaultOptionTBL.GetDataByChampionshipType((int)EventMode.Championship.Type.SETTING).entryOptionTID;

            setInfo.lstDetailItem = new List<Unit.UnitFluidScrollUI.DetailItem>();
            var entryOptionList = Singleton<ChampionshipEntryOptionTBL>.Inst.lst.OrderBy(item => item.align).ToList();
            foreach (var entryData in entryOptionList)
            {
                if (null == entryData) continue;

                setInfo.lstDetailItem.Add(new Unit.UnitFluidScrollUI.DetailItem(Manage.Utility.GetStringFormat(950533, entryData.entryMax), entryData.TID, Unit.UnitFluidScrollItemUI.ItemType.Default));
            }

            return setInfo;
        }
    }

    /// <summary>
    /// Free options (guestCost 0) get string 950114 and the Default item type with no money type.
    /// Paid options get 900717 and the Cost item type, with the money type cast from guestCostType.
    /// </summary>
    private Unit.UnitFluidScrollUI.SetInfo costSetInfo
    {
        get
        {
            var setInfo = new Unit.UnitFluidScrollUI.SetInfo();
            setInfo.itemType = Unit.UnitFluidScrollItemUI.ItemType.Cost;
            setInfo.headTitle = Manage.Utility.GetStringFormat(950508);
            setInfo.defaultIndex = ChampionshipDefaultOptionTBL.GetDataByChampionshipType((int)EventMode.Championship.Type.SETTING).costOptionTID;
            setInfo.lstDetailItem = new List<Unit.UnitFluidScrollUI.DetailItem>();

            var costOptionList = Singleton<ChampionshipCostOptionTBL>.Inst.lst.OrderBy(item => item.align).ToList();
            foreach (var costData in costOptionList)
            {
                if (null == costData) continue;

                // 무료용으로 다른 텍스트를 사용
                if (costData.guestCost == 0)
                {
                    setInfo.lstDetailItem.Add(new Unit.UnitFluidScrollUI.DetailItem(Manage.Utility.GetString(950114, costData.guestCost), costData.TID, Unit.UnitFluidScrollItemUI.ItemType.Default));
                }
                else
                {
                    setInfo.lstDetailItem.Add(new Unit.UnitFluidScrollUI.DetailItem(Manage.Utility.GetStringFormat(900717, costData.guestCost),
                                                                                      costData.TID, Unit.UnitFluidScrollItemUI.ItemType.Cost,
                                                                                      (MoneyType)costData.guestCostType));
                }
            }

            return setInfo;
        }
    }

    /// <summary>
    /// The frame and string setup runs before InitializeScrolls; the scrolls are built here once,
    /// and Apply relies on them existing.
    /// </summary>
    public override void Init()
    {
        base.Init();
        if (null != popupFrameUI)
        {
            popupFrameUI.Init();
        }

        if (null != unitStringUI)
        {
            unitStringUI.Init();
        }

        popupFrameUI.SetTitle(950019);

        InitializeScrolls();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Closing through ClosePopup means onClose also runs on this path; true is returned
    /// unconditionally.
    /// </summary>
    public override bool Shuts()
    {
        ClosePopup();
        return true;
    }
    #endregion

    #region Value display

    /// <summary>
    /// Needs scrollUIs from Init. The option TID fields are left unchanged here.
    /// </summary>
    public void Apply(EventMode.Championship.CustomRoomCreation.SetInfo setInfo)
    {
        this.setInfo = setInfo;

        //방 설정값 리셋 -> 서버에서 이전 설정을 모르기때문
        UIUtil.SetText(inputField_Password, string.Empty);

        UIUtil.SetText(inputField_Title, string.Empty);
        ApplyString();

        for (int i = 0; i < scrollUIs.Length; ++i)
        {
            if(null != scrollUIs[i])
            {
                scrollUIs[i].Reset();
            }
        }
    }

    private void ApplyString()
    {
        int roomNameCountLimitMin = ChampionshipDefineTBL.GetData(ChampionshipDefineData.RoomNameCountMin);
        int roomNameCountLimitMax = ChampionshipDefineTBL.GetData(ChampionshipDefineData.RoomNameCountMax);
        int roomPinLimit = ChampionshipDefineTBL.GetData(ChampionshipDefineData.RoomPinLimit);
        Unit.UnitStringUI.Set(this.unitStringUI, 0, 950502);
        Unit.UnitStringUI.Set(this.unitStringUI, 1, 950503, roomNameCountLimitMin/2, roomNameCountLimitMax/2, roomNameCountLimitMin, roomNameCountLimitMax);
        Unit.UnitStringUI.Set(this.unitStringUI, 2, 950509);
        Unit.UnitStringUI.Set(this.unitStringUI, 3, 950504, roomPinLimit);
        Unit.UnitStringUI.Set(this.unitStringUI, 4, 950512);
    }

    /// <summary>
    /// Creates one FluidScrollUI per scrollOrder entry under scrollParent, and only the PlayerType
    /// scroll gets isScrollBlock true. A failed creation leaves a null slot, which both this loop
    /// and Apply skip.
    /// </summary>
    private void InitializeScrolls()
    {
        scrollUIs = new Unit.UnitFluidScrollUI[scrollOrder.Length];
        for (int i = 0; i < scrollOrder.Length; ++i)
        {
            ScrollKind scrollKind = scrollOrder[i];

            scrollUIs[i] = MakeUI<Unit.UnitFluidScrollUI>(scrollParent,
                                                      new UIResc("Common", string.Empty, "FluidScrollUI", fluidScrollUIPrefab), true, false);

            if (null != scrollUIs[i])
            {
                Unit.UnitFluidScrollUI.SetInfo scrollSetInfo = GetScrollSetInfo(scrollKind, scrollKind == ScrollKind.PlayerType);
                scrollUIs[i].Apply(scrollSetInfo);
            }
        }
    }

    /// <summary>
    /// Picks the list builder and change handler for a kind. StartTime and Interval have no case,
    /// so setInfo stays null, isScrollBlock is not set and null is returned.
    /// </summary>
    private Unit.UnitFluidScrollUI.SetInfo GetScrollSetInfo(ScrollKind scrollKind, bool isScrollBlock)
    {
        Unit.UnitFluidScrollUI.SetInfo setInfo = null;
        switch (scrollKind)
        {
            case ScrollKind.PlayerType:
                {
                    setInfo = this.playerTypeSetInfo;
                    setInfo.onChanged = OnChangedPlayerType;
                }
                break;
            case ScrollKind.Inning:
                {
                    setInfo = this.matchInningSetInfo;
                    setInfo.onChanged = OnChangedInningType;
                }
                break;
            case ScrollKind.Entry:
                {
                    setInfo = this.entrySetInfo;
                    setInfo.onChanged = OnChangedEntryType;
                }
                break;
            case ScrollKind.Cost:
                {
                    setInfo = this.costSetInfo;
                    setInfo.onChanged = OnChangedCost;
                }
                break;
        }

        if (setInfo != null)
        {
            setInfo.isScrollBlock = isScrollBlock;
        }

        return setInfo;
    }

    /// <summary>
    /// Each of these handlers ignores a null item and stores the chosen item's value as the
    /// matching option TID.
    /// </summary>
    private void OnChangedPlayerType(Unit.UnitFluidScrollItemUI scrollItem)
    {
        if (null == scrollItem) return;
        playerTypeTID = scrollItem.value;
    }
    private void OnChangedInningType(Unit.UnitFluidScrollItemUI scrollItem)
    {
        if (null == scrollItem) return;
        inningOptionTID = scrollItem.value;
    }
    private void OnChangedEntryType(Unit.UnitFluidScrollItemUI scrollItem)
    {
        if (null == scrollItem) return;
        entryOptionTID = scrollItem.value;
    }
    /// <summary>
    /// Besides storing the TID, looks the cost row up again to show its price with group separators
    /// (12000 becomes "12,000" in a comma culture). It hides the cost group when the price is 0. An
    /// unknown TID stops right after the TID is stored.
    /// </summary>
    private void OnChangedCost(Unit.UnitFluidScrollItemUI scrollItem)
    {
        if (null == scrollItem) return;
        costOptionTID = scrollItem.value;

        ChampionshipCostOptionData costData = ChampionshipCostOptionTBL.GetData(costOptionTID);

        if (null == costData) return;

        UIUtil.SetText(text_Cost, string.Format("{0:n0}", costData.guestCost));
        UIUtil.SetActive(group_CostOfButton, !(costData.guestCost == 0));

        Manage.Utility.SetMoneyIcon(image_CostIcon, scrollItem.moneyType, true);
    }
    private void OnChangedStartTime(Unit.UnitFluidScrollItemUI scrollItem)
    {
        if (null == scrollItem) return;
        startTimeTID = scrollItem.value;
    }
    private void OnChangedInterval(Unit.UnitFluidScrollItemUI scrollItem)
    {
        if (null == scrollItem) return;
        intervalOptionTID = scrollItem.value;
    }

    #endregion

    #region Buttons
    /// <summary>
    /// Clear runs first, then onClose while the popup is still active, and only then is it
    /// deactivated.
    /// </summary>
    public void ClosePopup()
    {
        Clear();
        if (null != setInfo.onClose)
        {
            setInfo.onClose();
        }
        SetActive(false);
    }

    public void OnClickClose()
    {
        ClosePopup();
    }

    /// <summary>
    /// Checks run in a fixed order, and the first failure shows its message and returns: empty
    /// name, name length outside min to max inclusive, a non-empty password whose length differs
    /// from the pin limit, then too little money of the cost's type. Lengths come from
    /// Manage.Utility.GetTextLength, not string.Length.
    /// </summary>
    public void OnClickOpenChampionship()
    {
        int roomPinLimit = ChampionshipDefineTBL.GetData(ChampionshipDefineData.RoomPinLimit);
        int roomPassWordLen = Manage.Utility.GetTextLength(inputField_Password.text);
        int roomNameLen = Manage.Utility.GetTextLength(inputField_Title.text);
        bool isPass = Manage.Utility.GetTextLength(inputField_Password.text) > 0;
        ChampionshipInningOptionData inningData = ChampionshipInningOptionTBL.GetData(inningOptionTID);
        ChampionshipEntryOptionData entryData = ChampionshipEntryOptionTBL.GetData(entryOptionTID);
        ChampionshipCostOptionData costData = ChampionshipCostOptionTBL.GetData(costOptionTID);
        ChampionshipPlayerTypeOptionData playerTypeData = ChampionshipPlayerTypeOptionTBL.GetData(playerTypeTID);

         int entryMin = entryData.entryMin;
         int entryMax = entryData.entryMax;
        int roomNameCountLimitMin = ChampionshipDefineTBL.GetData(ChampionshipDefineData.RoomNameCountMin);
        int roomNameCountLimitMax = ChampionshipDefineTBL.GetData(ChampionshipDefineData.RoomNameCountMax);
        var entryPeopleMaxStr = Manage.Utility.GetStringFormat(950533, entryMax);

        //입력제한
        if (roomNameLen == 0)
        {
            MessageBoxUI.Open(MsgType.Ok, 950534, 0);
            return;
        }
        //방제, 비밀번호

        if (roomNameLen > roomNameCountLimitMax || roomNameLen < roomNameCountLimitMin)
        {
            MessageBoxUI.Open(MsgType.Ok, Manage.Utility.GetStringFormat(950516, roomNameCountLimitMin/2, roomNameCountLimitMax/2, roomNameCountLimitMin, roomNameCountLimitMax));
            return;
        }

        // An empty password skips this check, so a room can be created without one.
        if (roomPassWordLen != 0)
        {
            if (roomPassWordLen != roomPinLimit)
            {
                MessageBoxUI.Open(MsgType.Ok, Manage.Utility.GetStringFormat(950542, roomPinLimit));
                return;
            }
        }

        if (Singleton<UserInfo>.Inst.GetMoney((MoneyType)costData.guestCostType) < costData.guestCost)
        {
            MessageBoxUI.Open(MsgType.Ok, Manage.Utility.GetStringFormat(930919, Manage.Utility.GetMoneyString((MoneyType)(costData.guestCostType))));
            return;
        }

        // The message id depends on whether a password was typed; 950549 also takes the password
        // text as an argument.
        string strConfirmMessage = string.Empty;
        
        if (isPass)
        {
            strConfirmMessage = Manage.Utility.GetStringFormat(950549, inputField_Title.text, -1, Manage.Utility.GetString(inningData.inningStringID),
                                                               entryPeopleMaxStr, Manage.Utility.GetMonyValue((MoneyType)costData.guestCostType, costData.guestCost, true),
                                                               0, 0, inputField_Password.text, Manage.Utility.GetString(playerTypeData.playerTypeStringID));
        }
        else
        {
            strConfirmMessage = Manage.Utility.GetStringFormat(950548, inputField_Title.text, -1, Manage.Utility.GetString(inningData.inningStringID),
                                                               entryPeopleMaxStr, Manage.Utility.GetMonyValue((MoneyType)costData.guestCostType, costData.guestCost, true), 0, 0,
                                                               Manage.Utility.GetString(playerTypeData.playerTypeStringID));

        }

        // The room is created only in the Ok branch and only if onOpenChampionship is set; title
        // and password are read when Ok is pressed, not when the checks ran.
        MessageBoxUI.Open(MsgType.OkCancel, delegate (MsgID id)
        {
            if (id == MsgID.Ok)
            {
                if (null != setInfo.onOpenChampionship)
                {
                    EventMode.Championship.RoomSetInfo roomSetInfo = new EventMode.Championship.RoomSetInfo();
                    roomSetInfo.roomName = inputField_Title.text;
                    // An empty password is sent as 0; otherwise the text is parsed as an int.
                    roomSetInfo.password = Manage.Utility.GetTextLength(inputField_Password.text) > 0 ? int.Parse(inputField_Password.text) : 0;
                    roomSetInfo.costOptionTID = costOptionTID;
                    roomSetInfo.entryOptionTID = entryOptionTID;
                    roomSetInfo.inningOptionTID = inningOptionTID;
                    roomSetInfo.playerTypeTID = playerTypeTID;

                    setInfo.onOpenChampionship(roomSetInfo);
                }
            }
        }, strConfirmMessage);
    }

    /// <summary>
    /// Removes one leading '.' or '-' per call, so "-123" becomes "123".
    /// </summary>
    public void OnPasswordChanged()
    {
        if(null != inputField_Password && inputField_Password.text.Length > 0)
        {
            if (inputField_Password.text[0] == '.' || inputField_Password.text[0] == '-')
            {
                inputField_Password.text = inputField_Password.text.Remove(0, 1);
            }
        }
        
    }

    #endregion
}
