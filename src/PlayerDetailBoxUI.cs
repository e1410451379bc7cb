/*
 * Runs a player-detail popup that shows one player's card, info row, lock button, team logo and
 * tendency, and switches between four lazily created sub-pages (stat, training, mentoring,
 * record). Callers open or refresh it through the static entry points, which hand it a SetInfo;
 * that object holds the shared state that every page, tab and callback reads. Apply builds the
 * whole view, while OnRefresh and OnRefresh_ExpUp redraw only part of it after server responses.
 * Sub-page callbacks wired in Init turn user actions into confirmation boxes and
 * DataGlobalProtocol requests. Closed resets state, runs the caller's onClose and hides the popup.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// - 파일명     : PlayerDetailBoxUI.cs
/// - 설명       : 선수 상세 정보 팝업 UI
/// </summary>
public class PlayerDetailBoxUI : UIManager
{
    [SerializeField] private Unit.UnitPlayerUI uiPlayerInfo;
    [SerializeField] private GameObject goRoot_Card;
    [SerializeField] private PopupFrameUI uiFrame;

    [SerializeField] private GameObject go_Tab;
    [SerializeField] private Button[] tabs;

    [SerializeField] private Button button_Lock;

    [SerializeField] private Image image_TeamLogo;
    [SerializeField] private Image image_Lock;
    [SerializeField] GameObject go_Tendency;
    [SerializeField] GameObject go_TendencyDesc;
    [SerializeField] Text text_Tendency;
    [SerializeField] Text text_TendecyDesc;

    private PlayerDetailStatUI uiStat;
    private PlayerDetailRecordUI uiRecord;
    private PlayerDetailTrainingUI uiTraining;
    private PlayerDetailMentoringUI uiMentoring;
    private PlayerCard_Large uiCard;

    private PlayerDetailBoxUI.UIType currPage = PlayerDetailBoxUI.UIType.Max;

    private PlayerDetailBoxUI.SetInfo mSetInfo;
    /// <summary>
    /// Looks up the registered popup and returns its current SetInfo, or a new default SetInfo when
    /// there is no popup or no info yet. In that fallback, each read returns a separate object, so
    /// values assigned through it are not kept. Instance methods below that use setInfo rather than
    /// mSetInfo go through this lookup.
    /// </summary>
    public static PlayerDetailBoxUI.SetInfo setInfo
    {
        get
        {
            PlayerDetailBoxUI ui = MainUI.GetUI<PlayerDetailBoxUI>(UI.PlayerDetailBoxUI);

            if (null != ui && ui.mSetInfo != null)
                return ui.mSetInfo;

            return new PlayerDetailBoxUI.SetInfo();
        }
    }

    /// <summary>
    /// A null setInfo returns null without opening anything; otherwise the popup is activated and
    /// then fully built by Apply.
    /// </summary>
    public static PlayerDetailBoxUI Open(PlayerDetailBoxUI.SetInfo setInfo)
    {
        if (setInfo == null)
        {
            return null;
        }

        PlayerDetailBoxUI ui = MainUI.ActiveUI<PlayerDetailBoxUI>(UI.PlayerDetailBoxUI
                                                                    , new UIResc("PlayerDetail", "PlayerDetailBoxUI")
                                                                    , 920
                                                                    , true
                                                                    , false);
        if (null != ui)
        {
            ui.Apply(setInfo);
        }

        return ui;
    }

    /// <summary>
    /// Only redraws a popup that already exists and never opens one; returns null when the popup is
    /// absent.
    /// </summary>
    public static PlayerDetailBoxUI Refresh(PlayerDetailBoxUI.SetInfo setInfo)
    {
        if (setInfo == null)
            return null;

        PlayerDetailBoxUI ui = MainUI.GetUI<PlayerDetailBoxUI>(UI.PlayerDetailBoxUI);

        if (null != ui)
        {
            ui.OnRefresh(setInfo);
        }

        return ui;
    }

    /// <summary>
    /// Same lookup as Refresh, but it redraws only the player info, the lock button and the
    /// training page's EXP state.
    /// </summary>
    public static PlayerDetailBoxUI Refresh_ExpUp(PlayerDetailBoxUI.SetInfo setInfo)
    {
        if (setInfo == null)
            return null;

        PlayerDetailBoxUI ui = MainUI.GetUI<PlayerDetailBoxUI>(UI.PlayerDetailBoxUI);

        if (null != ui)
        {
            ui.OnRefresh_ExpUp(setInfo);
        }

        return ui;
    }

    public static void Close()
    {
        PlayerDetailBoxUI ui = MainUI.GetUI<PlayerDetailBoxUI>(UI.PlayerDetailBoxUI);

        if (null != ui)
        {
            ui.Closed();
        }
    }

    /// <summary>
    /// The 4 passed to NewBases equals the number of UIType values before Max, and the Active*
    /// helpers use those values as slot indices.
    /// </summary>
    public override void Init()
    {
        NewBases(4);

        base.Init();

        SetStaticUIs();
        SetCard();
        SetFrame();

        // Each Active* call with false creates its sub-page if needed and leaves it hidden. This
        // ensures the callback wiring below finds all four pages.
        ActiveStat(false);
        ActiveRecord(false);
        ActiveTraining(false);
        ActiveMentoring(false);

        MainBottomUI.InActive();

        if (null != uiStat)
        {
            uiStat.onClickKind = OnClickStatKind;
            uiStat.onClickConditionRecovery = OnClickConditionRecovery;
            uiStat.onExpireBuff = OnExpireBuff;
        }
        if (null != uiTraining)
        {
            uiTraining.onClickExpUp = OnClickExpUp;
            uiTraining.onClickTraining = OnClickTraining;
            uiTraining.onClickUpgrade = OnClickUpgrade;
        }
        if (null != uiRecord)
        {
            uiRecord.onClickTab = OnClickRecordTab;
        }
        if (null != uiMentoring)
        {
            uiMentoring.onClickSkillLevelUp = OnClickSkillLevelUp;
        }
    }

    public override void Clear()
    {
        // Only the training and mentoring pages are cleared here; Reset clears the stat, record
        // and mentoring pages when the popup closes.
        if (null != uiTraining)
        {
            uiTraining.Clear();
        }
        if (null != uiMentoring)
        {
            uiMentoring.Clear();
        }

        base.Clear();
    }

    /// <summary>
    /// Closing always runs the full Closed path, and true is returned unconditionally.
    /// </summary>
    public override bool Shuts()
    {
        Closed();
        return true;
    }


    /// <summary>
    /// Tab order must match UIType (Stat 0, Training 1, Mentoring 2, Record 3), because AdjustTab
    /// compares each tab index with the int value of currType.
    /// </summary>
    private void SetStaticUIs()
    {
        //스탯
        UIUtil.SetButtonName(tabs[0], 930180);
        //훈련
        UIUtil.SetButtonName(tabs[1], 930191);
        //멘토링
        UIUtil.SetButtonName(tabs[2], 930193);
        //기록
        UIUtil.SetButtonName(tabs[3], 930190);
    }

    /// <summary>
    /// Setting currPage to Max makes the next ChangePage run even when the requested page is the
    /// one that was last shown.
    /// </summary>
    private void Reset()
    {
        currPage = PlayerDetailBoxUI.UIType.Max;
        // These writes go through the static setInfo lookup, so they reach mSetInfo only while it
        // is set on the registered popup.
        setInfo.recordTab = PlayerDetailBoxUI.UIRecordTab.Real;
        setInfo.isUseTab = true;

        if (null != uiStat)
            uiStat.Clear();
        if (null != uiRecord)
            uiRecord.Clear();
        if (null != uiMentoring)
            uiMentoring.Clear();
    }

    /// <summary>
    /// A null setInfo closes the popup instead of drawing it.
    /// </summary>
    public void Apply(PlayerDetailBoxUI.SetInfo setInfo)
    {
        mSetInfo = setInfo;

        if (mSetInfo == null)
        {
            Closed();
            return;
        }

        SetPlayerInfo();
        SetTabs();
        SetLockButton();
        SetTeamLogo();

        // A currType of Max, or any value not listed, leaves the page unchanged.
        switch (mSetInfo.currType)
        {
            case PlayerDetailBoxUI.UIType.Stat:
                ChangePage(PlayerDetailBoxUI.UIType.Stat);
                break;
            case PlayerDetailBoxUI.UIType.Record:
                ChangePage(PlayerDetailBoxUI.UIType.Record);
                break;
            case PlayerDetailBoxUI.UIType.Training:
                ChangePage(PlayerDetailBoxUI.UIType.Training);
                break;
            case PlayerDetailBoxUI.UIType.Mentoring:
                ChangePage(PlayerDetailBoxUI.UIType.Mentoring);
                break;
        }

        if (null != go_TendencyDesc)
        {
            // Moving the tendency description to the last sibling draws it above the sub-pages
            // that were added to the same parent.
            go_TendencyDesc.transform.SetAsLastSibling();
        }
    }

    public void OnRefresh(PlayerDetailBoxUI.SetInfo setInfo)
    {
        mSetInfo = setInfo;

        SetPlayerInfo();
        SetLockButton();

        // The forced ChangePage rebuilds the current page even though it did not change; tabs and
        // team logo are left as they were.
        ChangePage(setInfo.currType, true);
    }

    public void OnRefresh_ExpUp(PlayerDetailBoxUI.SetInfo setInfo)
    {
        mSetInfo = setInfo;

        SetPlayerInfo();
        SetLockButton();

        // Shows the training page and refreshes its EXP state without changing currPage or hiding
        // other pages.
        if (ActiveTraining(true) != null)
        {
            uiTraining.Refresh_ExpUp(setInfo.pBase);
        }
    }

    private void SetTabs()
    {
        // Stat and Mentoring need club info on the player (isAttribute), and Training and Record
        // need isMyPlayer. Each tab is both disabled and hidden when its condition fails.
        UIUtil.SetActive(go_Tab, mSetInfo.isUseTab);

        UIUtil.SetButtonEnabled(tabs[0], mSetInfo.isAttribute);  //스탯
        UIUtil.SetButtonEnabled(tabs[1], mSetInfo.isMyPlayer);  //훈련
        UIUtil.SetButtonEnabled(tabs[2], mSetInfo.isAttribute);  //멘토링
        UIUtil.SetButtonEnabled(tabs[3], mSetInfo.isMyPlayer);  //기록

        UIUtil.SetActive(tabs[0], mSetInfo.isAttribute);       //스탯
        UIUtil.SetActive(tabs[1], mSetInfo.isMyPlayer);        //훈련
        UIUtil.SetActive(tabs[2], mSetInfo.isAttribute);       //멘토링
        UIUtil.SetActive(tabs[3], mSetInfo.isMyPlayer);        //기록
    }


    private void SetCard()
    {
        // The large card is instantiated only once. It is reset to unit scale and zero local
        // position after parenting, because SetParent keeps the world transform by default.
        if (null == uiCard)
        {
            uiCard = Instantiate(AppResc.playerCard_Large);
            uiCard.transform.SetParent(goRoot_Card.transform);
            uiCard.transform.localScale = Vector3.one;
            uiCard.transform.localPosition = Vector3.zero;
        }
    }

    private void SetFrame()
    {
        if (null != uiFrame)
        {
            uiFrame.Init();
            uiFrame.SetTitle(930181);
        }
    }

    private void SetPlayerInfo()
    {
        // Nothing is drawn until both the info row and the card exist; SetCard in Init creates the
        // card.
        if (null != uiPlayerInfo && null != uiCard)
        {
            uiPlayerInfo.Apply(mSetInfo.pBase);
            uiCard.SetPlayer(mSetInfo.pBase);

            SetTendency();
        }
    }

    void SetLockButton()
    {
        // The lock button appears only for the user's own player that has club info; otherwise it
        // is hidden and gets no action.
        if (!setInfo.isMyPlayer || setInfo.pBase.myClubInfo == null)
        {
            UIUtil.SetActive(button_Lock, false);
            return;
        }

        UIUtil.SetActive(button_Lock, true);
        UIUtil.SetButtonAction(button_Lock, OnClickLock);

        // The sprite and label are chosen opposite to the current lock state. A locked card shows
        // the LOCK_OFF sprite and 930674, and an unlocked card shows LOCK_ON and 930673.
        if (setInfo.pBase.isLock)
        {
            UIUtil.SetImage(image_Lock, MyClub.Utility.GetMyClubAtlas(), "MC_L_LOCK_OFF");
            UIUtil.SetButtonName(button_Lock, 930674);
        }
        else
        {
            UIUtil.SetImage(image_Lock, MyClub.Utility.GetMyClubAtlas(), "MC_L_LOCK_ON");
            UIUtil.SetButtonName(button_Lock, 930673);
        }
    }

    void SetTendency()
    {
        // The description starts hidden and is shown only while the tendency is pressed.
        UIUtil.SetActive(go_TendencyDesc, false);

        // The loop runs once and only reads tendency index 0.
        for (int i = 0; i < 1; ++i)
        {
            // A tendency id below 1 means the player has none. Both texts get 930066 and the
            // tendency block is hidden.
            if (setInfo.pBase.playerData.tendency[i] < 1)
            {
                UIUtil.SetText(text_Tendency, 930066);  //없음.
                UIUtil.SetText(text_TendecyDesc, 930066);  //없음.

                UIUtil.SetActive(go_Tendency, false);

                return;
            }

            UIUtil.SetActive(go_Tendency, true);

            PlayerDefineTendencyData data = PlayerDefineTendencyTBL.GetData(setInfo.pBase.playerData.tendency[i]);

            // An id with no table entry still shows the block, but with the 930066 text.
            if (data == null)
            {
                UIUtil.SetText(text_Tendency, 930066);  //없음.
                UIUtil.SetText(text_TendecyDesc, 930066);  //없음.
            }
            else
            {
                UIUtil.SetText(text_Tendency, data.name);
                UIUtil.SetText(text_TendecyDesc, data.descTID);
            }
        }
    }

    void SetTeamLogo()
    {
        int teamTID = setInfo.teamTID;

        TeamResourceData data = TeamResourceTBL.GetData(teamTID);
        // When no resource entry matches the team id, the logo keeps whatever image it already
        // had.
        if (null == data)
            return;

        UIUtil.SetImage(image_TeamLogo, Manage.Utility.GetAtlasTeamMark410(), data.emblem_410);
    }

    private void ChangePage(PlayerDetailBoxUI.UIType activePage, bool isForce = false)
    {
        // Without isForce, selecting the page already shown does nothing.
        if (!isForce && currPage == activePage)
            return;

        currPage = activePage;
        // currType is kept in sync so that AdjustPage, AdjustTab and later refreshes read the same
        // page.
        mSetInfo.currType = currPage;

        // Passing null puts the card back to the base player, undoing any card-kind preview from
        // the stat page.
        OnClickStatKind(null);

        SetActiveAll(false);
        AdjustPage();
        AdjustTab();
    }

    private void AdjustPage()
    {
        SetActiveAll(false);

        // Only the selected page is shown and given data; for Max every page stays hidden.
        switch (mSetInfo.currType)
        {
            case UIType.Stat:
                if (ActiveStat(true) != null)
                {
                    uiStat.Apply(setInfo);
                }
                break;
            case UIType.Record:
                if (ActiveRecord(true) != null)
                {
                    uiRecord.Apply(setInfo);
                }
                break;
            case UIType.Training:
                if (ActiveTraining(true) != null)
                {
                    uiTraining.Apply(setInfo.pBase);
                }
                break;
            case UIType.Mentoring:
                if (ActiveMentoring(true) != null)
                {
                    uiMentoring.Apply(setInfo.pBase, setInfo.isMyPlayer);
                }
                break;
        }
    }

    private void AdjustTab()
    {
        // Example: with currType Training (1), tabs[1] gets Custom1, a non-interactable tab gets
        // Disable, and the rest get Custom0.
        for (int i = 0; i < tabs.Length; ++i)
        {
            if (i == (int)mSetInfo.currType)
            {
                ColorSetterUtil.SetColorSetter(tabs[i], ColorSetter.State.Custom1);
            }
            else
            {
                if (false == tabs[i].interactable)
                {
                    ColorSetterUtil.SetColorSetter(tabs[i], ColorSetter.State.Disable);
                }
                else
                {
                    ColorSetterUtil.SetColorSetter(tabs[i], ColorSetter.State.Custom0);
                }
            }
        }
    }

    /// <summary>
    /// Creates the stat page on first use, calls Init only at creation, then sets its visibility.
    /// The same pattern is used by the three helpers below.
    /// </summary>
    private PlayerDetailStatUI ActiveStat(bool isActive)
    {
        if (uiStat == null)
        {
            uiStat = this.Active<PlayerDetailStatUI>(
                                                        (int)PlayerDetailBoxUI.UIType.Stat
                                                        , new UIResc("PlayerDetail", "PlayerDetailStatUI")
                                                        , gameObject, true, true
                                                    );
            uiStat.Init();
        }

        if (uiStat != null)
        {
            uiStat.SetActive(isActive);
        }

        return uiStat;
    }

    private PlayerDetailRecordUI ActiveRecord(bool isActive)
    {
        if (uiRecord == null)
        {
            uiRecord = this.Active<PlayerDetailRecordUI>(
                                                            (int)PlayerDetailBoxUI.UIType.Record
                                                            , new UIResc("PlayerDetail", "PlayerDetailRecordUI")
                                                            , gameObject, true, true
                                                        );
            uiRecord.Init();
        }

        if (uiRecord != null)
        {
            uiRecord.SetActive(isActive);
        }

        return uiRecord;
    }

    private PlayerDetailTrainingUI ActiveTraining(bool isActive)
    {
        if (uiTraining == null)
        {
            uiTraining = this.Active<PlayerDetailTrainingUI>(
                                                                (int)PlayerDetailBoxUI.UIType.Training
                                                                , new UIResc("PlayerDetail", "PlayerDetailTrainingUI")
                                                                , gameObject, true, true
                                                            );
            uiTraining.Init();
        }

        if (uiTraining != null)
        {
            uiTraining.SetActive(isActive);
        }

        return uiTraining;
    }

    private PlayerDetailMentoringUI ActiveMentoring(bool isActive)
    {
        if (uiMentoring == null)
        {
            uiMentoring = this.Active<PlayerDetailMentoringUI>(
                                                                (int)PlayerDetailBoxUI.UIType.Mentoring
                                                                , new UIResc("PlayerDetail", "PlayerDetailMentoringUI")
                                                                , gameObject, true, true
                                                            );
            uiMentoring.Init();
        }

        if (uiMentoring != null)
        {
            uiMentoring.SetActive(isActive);
        }

        return uiMentoring;
    }


    /// <summary>
    /// The Ok sound plays even when the page is already shown and ChangePage returns early.
    /// </summary>
    public void OnStat()
    {
        ChangePage(PlayerDetailBoxUI.UIType.Stat);
        AppSound.PlayUISound(UIEffectSound.Ok);
    }

    public void OnRecord()
    {
        ChangePage(PlayerDetailBoxUI.UIType.Record);
        AppSound.PlayUISound(UIEffectSound.Ok);
    }

    public void OnTraining()
    {
        ChangePage(PlayerDetailBoxUI.UIType.Training);
        AppSound.PlayUISound(UIEffectSound.Ok);
    }

    public void OnMentoring()
    {
        ChangePage(PlayerDetailBoxUI.UIType.Mentoring);
        AppSound.PlayUISound(UIEffectSound.Ok);
    }

    public void Closed()
    {
        // Reset runs before onClose, so the callback sees recordTab Real and isUseTab true.
        Reset();

        if (null != mSetInfo && null != mSetInfo.onClose)
            mSetInfo.onClose();

        SetActive(false);
    }

    #region 잠금.

    public void OnClickLock()
    {
        // The lock request takes a list of card UIDs; here it holds only this card.
        List<int> lst = new List<int>();
        lst.Add(setInfo.pBase.cardUID);

        var msgClose = Manage.Utility.GetString(setInfo.pBase.isLock ? 930681 : 930680);
        MessageBoxUI.Open(
            MsgType.OkCancel
            , (msgID) =>
            {
                // The flag is read when Ok is pressed: 0 unlocks a locked card and 1 locks an
                // unlocked one.
                if (msgID == MsgID.Ok)
                    Singleton<DataGlobalProtocol>.Inst.OnSend_R_MYCLUB_CARD_LOCK(setInfo.pBase.isLock ? 0 : 1, lst);
            }
            , msgClose
        );
    }
    #endregion

    public void OnPressTendency()
    {
        UIUtil.SetActive(go_TendencyDesc, true);
    }
    public void OnReleaseTendency()
    {
        UIUtil.SetActive(go_TendencyDesc, false);
    }

    /// <summary>
    /// A null argument restores the base player. A kind equal to the player's own kind is ignored,
    /// and any other kind previews that card on the large card.
    /// </summary>
    private void OnClickStatKind(PlayerData data)
    {
        if (null == data)
        {
            uiCard.SetPlayer(setInfo.pBase);
        }
        else
        {
            if (data.cardKindTID == setInfo.pBase.cardKindTID)
                return;

            uiCard.SetPlayer(data.cardTID);
        }
    }

    private void OnClickConditionRecovery(PlayerBase pBase, int itemUID)
    {
        // The list holds the player's card UID, while itemUID names the recovery item used.
        List<int> itemUIDs = new List<int>();
        itemUIDs.Add(pBase.cardUID);

        // The slot is one above the condition state's int value; a state of 2 sends slot 3. The 1
        // sent with it is the count.
        int slot = (int)pBase.conditionState + 1;
        Singleton<DataGlobalProtocol>.Inst.OnSend_R_MYCLUB_CARD_CONDITION_RECOVERY(itemUID, 1, slot, itemUIDs);
    }

    /// <summary>
    /// After the expired team buff is removed, currPage is set to Max so that Apply rebuilds the
    /// current page instead of skipping it.
    /// </summary>
    private void OnExpireBuff(int type)
    {
        switch ((PlayerDetailStat_BuffSlotUI.Type)type)
        {
            case PlayerDetailStat_BuffSlotUI.Type.HeadCoach:
                Singleton<MyClubManager>.Inst.ClearTeamHeadCoach();
                break;
            case PlayerDetailStat_BuffSlotUI.Type.Uniform:
                Singleton<MyClubManager>.Inst.TeamUnEquip(MyClub.EquipType.Uniform);
                break;
            case PlayerDetailStat_BuffSlotUI.Type.Patch:
                Singleton<MyClubManager>.Inst.TeamUnEquip(MyClub.EquipType.Patch);
                break;
        }

        currPage = PlayerDetailBoxUI.UIType.Max;
        Apply(setInfo);
    }

    #region 훈련

    private void OnClickExpUp(PlayerBase pBase, MyClubEXPIncreaseData data)
    {
        // tpLeft is the points remaining after this EXP-up. Example: holding 500 with a cost of
        // 800 gives tpLeft -300, and the shortfall message receives 300.
        int tp = MyClub.Utility.GetUseTP(pBase, data);
        long tpLeft = setInfo.trainingPoint - tp;
        if (tpLeft < 0)  //이때는 무조건 TP가 부족하다 표시함
        {
            MessageBoxUI.Open(MsgType.Ok, Manage.Utility.GetStringFormat(930252, -tpLeft));
            return;
        }
        // The confirmation text gets the cost, the EXP value, the points held and the points
        // remaining, in that order.
        string str = Manage.Utility.GetStringFormat(930202, Manage.Utility.GetMoneyText(tp), data.value.ToString()
            , Manage.Utility.GetMoneyText(setInfo.trainingPoint), Manage.Utility.GetMoneyText(tpLeft));


        MessageBoxUI.Open(
            MsgType.OkCancel
            , (msgID) =>
            {
                if (msgID == MsgID.Ok)
                    Singleton<DataGlobalProtocol>.Inst.OnSend_R_MYCLUB_CARD_EXPUP(pBase.cardUID, (int)data.grade);
            }
            , str
            , Manage.Utility.GetString(930201)
        );
    }

    private void OnClickTraining(PlayerBase pBase, int type, int stat, int detailStat)
    {
        // stat and detailStat are cast to byte, so values above 255 wrap.
        Singleton<DataGlobalProtocol>.Inst.OnSend_R_MYCLUB_CARD_TRAINING(pBase.cardUID, type, (byte)stat, (byte)detailStat);
    }

    private void OnClickUpgrade(PlayerBase pBase, int type)
    {
        Singleton<DataGlobalProtocol>.Inst.OnSend_R_MYCLUB_CARD_UPGRADE(pBase.cardUID, type);
    }

    #endregion 훈련

    private void OnClickRecordTab(PlayerDetailBoxUI.UIRecordTab tab)
    {
        // The chosen tab is always stored, even when the request below is not needed.
        if (setInfo.recordTab != tab)
        {
            setInfo.recordTab = tab;
        }

        // The Real tab sends nothing. The MyClub tab requests versus records on every click,
        // passing 1 for a pitcher and 0 otherwise.
        switch (setInfo.recordTab)
        {
            case PlayerDetailBoxUI.UIRecordTab.Real:
                break;
            case PlayerDetailBoxUI.UIRecordTab.MyClub:
                Singleton<DataGlobalProtocol>.Inst.OnSend_R_MYCLUB_CARD_RECORD_VERSUS(setInfo.pBase.cardUID, (byte)setInfo.nIsPitcher);
                break;
        }
    }

    private void OnClickSkillLevelUp(int slotIdx)
    {
        Singleton<DataGlobalProtocol>.Inst.OnSend_R_MYCLUB_CARD_SKILL_LEVELUP(setInfo.pBase.cardUID, slotIdx);
    }

    /// <summary>
    /// The int values double as tab indices and sub-page slot indices; Max means no page.
    /// </summary>
    public enum UIType
    {
        Stat = 0,
        Training,
        Mentoring,
        Record,

        Max,
    }

    public enum UIRecordTab
    {
        Real = 0
        , MyClub
    }

    /// <summary>
    /// Shared state for one popup session. It is passed in by callers, read by every page, and
    /// updated by ChangePage and the record tab.
    /// </summary>
    public class SetInfo
    {
        public bool isMyPlayer;
        public bool isUseTab;
        public PlayerBase pBase;
        public int nTeamTID;
        public System.Action onClose;
        public PlayerDetailBoxUI.UIType currType;
        public PlayerDetailBoxUI.UIRecordTab recordTab;
        public List<Net.DetailMyClubRecord> lstMyClubRec;
        public TrainingResult trainingResult;

        /// <summary>
        /// Defaults open the stat page with tabs shown, the Real record tab selected, and no fixed
        /// team id.
        /// </summary>
        public SetInfo()
        {
            isMyPlayer = false;
            nTeamTID = 0;
            currType = PlayerDetailBoxUI.UIType.Stat;
            recordTab = PlayerDetailBoxUI.UIRecordTab.Real;
            trainingResult = new TrainingResult();
            isUseTab = true;
        }

        /// <summary>
        /// True whenever rosterNO is not zero.
        /// </summary>
        public bool isLineupPlayer { get { return 0 != (pBase.rosterNO == 0 ? 0 : 1); } }
        /// <summary>
        /// Reads pBase directly, so it needs pBase to be set, unlike uID and teamTID.
        /// </summary>
        public bool isAttribute { get { return null != pBase.myClubInfo; } }
        public int uID { get { return pBase == null ? 0 : pBase.cardUID; } }
        /// <summary>
        /// A positive nTeamTID overrides the player's team. Otherwise the id is derived from the
        /// player's team group, and -1 is returned when there is no player. Example: nTeamTID 0 and
        /// pBase null give -1.
        /// </summary>
        public int teamTID
        {
            get
            {
                if (0 < nTeamTID)
                    return nTeamTID;

                return pBase == null ? -1 : Manage.Utility.GetTeamTIDFromTeamGroupTID(pBase.teamGroupTID);
            }
            set
            {
                nTeamTID = value;
            }
        }

        /// <summary>
        /// Encodes isPitcher as 1 or 0 for the record request, using 0 when there is no player.
        /// </summary>
        public int nIsPitcher { get { return pBase == null ? 0 : (pBase.isPitcher ? 1 : 0); } }

        /// <summary> 소지 중인 훈련 포인트 </summary>
        public long trainingPoint { get { return Singleton<UserInfo>.Inst.GetMoney(MoneyType.MyClubTP); } }
        /// <summary> 소지 중인 스킬 포인트 </summary>
        public long skillPoint { get { return Singleton<UserInfo>.Inst.GetMoney(MoneyType.MyClubSP); } }


        /// <summary>
        /// Leaves currType, pBase, onClose and the record list untouched; only flags, team id,
        /// record tab and training result are reset.
        /// </summary>
        public void Reset()
        {
            isMyPlayer = false;
            nTeamTID = 0;
            recordTab = PlayerDetailBoxUI.UIRecordTab.Real;
            isUseTab = true;

            trainingResult.Reset();
        }
    }

    /// <summary>
    /// Holds the last training outcome; a detailStat of Max means no stat has been recorded.
    /// </summary>
    public class TrainingResult
    {
        public int trainingType;
        public int prevStat;
        public int currStat;
        public PlayerDetailStat detailStat = PlayerDetailStat.Max;

        public TrainingResult()
        {
        }

        public void Reset()
        {
            detailStat = PlayerDetailStat.Max;
            prevStat = 0;
            currStat = 0;
        }

        /// <summary>
        /// Returns null when there is no player. The year is reduced to its last two digits, so a
        /// year value of 123 gives 23.
        /// </summary>
        public string GetSuccessString(PlayerBase playerBase)
        {
            if (playerBase == null)
            {
                return null;
            }

            //{number_int}년 {선수명}의 {훈련종류} 능력치가 {last_score}에서 {after_score}로 성장했습니다.
            string str = Manage.Utility.GetStringFormat(930329, playerBase.year % 100, playerBase.name, Manage.Utility.GetStatName(detailStat), prevStat, currStat);

            return str;
        }
    }
}
