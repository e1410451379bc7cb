/*
 * Runs a popup where the player picks main-roster cards and a target condition level, then spends
 * coupon items to raise those cards to that level. Static Open, Refresh and Close find the
 * registered instance through MainUI and hand it a SetInfo, which holds the roster, the current
 * selection, the chosen level, the item counts and the callbacks. Card, target and condition
 * clicks each change SetInfo first, then redraw the lists, target counts, condition highlights,
 * item counts and Up button from it. The confirm button shows an OK/Cancel dialog and, on OK,
 * passes the item UID, cost, level and card UIDs to SetInfo.onClickConditionUp.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Lineup;
using Unit;
using Manage;

public class MyClubConditionUpBoxUI : UIBase
{
    [SerializeField]
    PopupFrameUI uiFrame;

    [SerializeField]
    private UnitStringUI stringUIs;

    [SerializeField]
    ListUI uiPitcherList;
    [SerializeField]
    ListUI uiBatterList;

    /// <summary>
    /// Target slot i stands for the state with enum value i; SetTargets fills indexes 0 through
    /// Max-2, so this array needs at least Max-1 entries.
    /// </summary>
    [SerializeField]
    TargetSlotUI[] uiTargets;
    /// <summary>
    /// Slot i stands for the state with enum value i+1; SetConditions fills Max-1 entries.
    /// </summary>
    [SerializeField]
    ConditionSlotUI[] uiSlots;

    [SerializeField]
    Button button_Up;

    [SerializeField]
    Text text_UseItemCount;
    [SerializeField]
    Text text_HaveItemCount;

    /// <summary>
    /// Returns the open instance's SetInfo, or a new empty SetInfo that is stored nowhere, so
    /// changes made to that fallback are lost.
    /// </summary>
    public static SetInfo setInfo
    {
        get
        {
            var ui = MainUI.GetUI<MyClubConditionUpBoxUI>(UI.MyClubConditionUpBoxUI);
            if (null != ui && ui.mSetInfo != null)
                return ui.mSetInfo;
            return new SetInfo();
        }
    }

    /// <summary>
    /// A null setInfo returns null without activating anything; otherwise the popup is activated
    /// from the MyClub resource and setInfo replaces whatever state it held.
    /// </summary>
    public static MyClubConditionUpBoxUI Open(SetInfo setInfo)
    {
        if (setInfo == null)
            return null;

        var ui = MainUI.ActiveUI<MyClubConditionUpBoxUI>(UI.MyClubConditionUpBoxUI, new UIResc("MyClub", "Contents/TeamManage/TeamManageLineup", "MyClubConditionUpBoxUI"), 920, true, false);
        if (null != ui)
            ui.Apply(setInfo);

        return ui;
    }

    /// <summary>
    /// Unlike Open, this only re-applies to an instance that already exists and returns null when
    /// there is none.
    /// </summary>
    public static MyClubConditionUpBoxUI Refresh(SetInfo setInfo)
    {
        if (setInfo == null)
            return null;

        var ui = MainUI.GetUI<MyClubConditionUpBoxUI>(UI.MyClubConditionUpBoxUI);
        if (null != ui)
            ui.Apply(setInfo);

        return ui;
    }

    public static void Close()
    {
        var ui = MainUI.GetUI<MyClubConditionUpBoxUI>(UI.MyClubConditionUpBoxUI);
        if (null != ui)
            ui.Closed();
    }

    /// <summary>
    /// Wires every list, target and condition slot to this box's handlers; uiTargets and uiSlots
    /// are read without null checks, so both arrays must be assigned in the inspector.
    /// </summary>
    public override void Init()
    {
        base.Init();

        if (null != uiFrame)
        {
            uiFrame.Init();
            uiFrame.SetTitle(931141);   // 컨디션 업!
        }

        if (uiPitcherList != null)
        {
            uiPitcherList.Init();
            uiPitcherList.onClickCard = OnClickCard;
        }
        if (uiBatterList != null)
        {
            uiBatterList.Init();
            uiBatterList.onClickCard = OnClickCard;
        }

        for(int i = 0; i < uiTargets.Length; i++)
        {
            uiTargets[i].Init();
            uiTargets[i].onClickTarget = OnClickTarget;
        }
        for (int i = 0; i < uiSlots.Length; i++)
        {
            uiSlots[i].Init();
            uiSlots[i].onClickCondition = OnClickCondition;
        }

        SetStaticUIs();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Closing through Shuts takes the same Closed path as the close button, so onClose fires and
    /// the SetInfo is reset.
    /// </summary>
    public override bool Shuts()
    {
        this.Closed();
        return true;
    }

    void SetStaticUIs()
    {
        UnitStringUI.Set(stringUIs, 0, 931136);   // 컨디션 업을 하려면 카드를 선택해주세요.
        UnitStringUI.Set(stringUIs, 1, 931137);   // 컨디션 업 대상
        UnitStringUI.Set(stringUIs, 2, 931138);   // 보유 개수
        UnitStringUI.Set(stringUIs, 3, 931139);   // 필요 개수
        UnitStringUI.Set(stringUIs, 4, 931140);   // 선택 현황
        UnitStringUI.Set(stringUIs, 5, 931142);   // 컨디션 업 후 컨디션
        UnitStringUI.Set(stringUIs, 6, 931143);   // 내 '일일 컨디션 관리 쿠폰' 보유 개수

        UIUtil.SetButtonName(button_Up, 931144);
    }

    public void Apply(SetInfo setInfo)
    {
        // Stored before any redraw because every Set step below reads mSetInfo; together the five
        // steps rebuild the whole box from it.
        mSetInfo = setInfo;
        if (mSetInfo == null)
        {
            this.Closed();
            return;
        }

        SetList();
        SetTargets();
        SetConditions();
        SetItemCount();
        SetButton();
    }

    /// <summary>
    /// Both lists are rebuilt from the roster's main-roster pitchers and batters, and each list
    /// sorts what it receives by slot index.
    /// </summary>
    void SetList()
    {
        if (uiPitcherList != null)
            uiPitcherList.Apply(mSetInfo.manageSetInfo, mSetInfo.roster.GetMainRosterPitchers());

        if (uiBatterList != null)
            uiBatterList.Apply(mSetInfo.manageSetInfo, mSetInfo.roster.GetMainRosterBatters());
    }

    void SetTargets()
    {
        // Target slot i gets enum value i for i from 0 up to Max-2; if Max were 5, targets would
        // show states 0 to 3, each starting with a dash for its count.
        for(int i = 0; i < (int)ConditionState.Max - 1; i++)
        {
            uiTargets[i].Apply(i, (ConditionState)i);
        }
    }

    void SetConditions()
    {
        // Condition slots take enum values 1 through Max-1, stored one place lower: if Max were 5,
        // uiSlots[0] would show state 1 and uiSlots[3] state 4.
        for(int i = 1; i < (int)ConditionState.Max; i++)
        {
            uiSlots[i - 1].Apply((ConditionState)i);
        }
    }

    void SetItemCount()
    {
        // useItemCount is recomputed from the current selection each time it is read, so this
        // always matches the selection.
        UIUtil.SetText(text_UseItemCount, Manage.Utility.GetMoneyText(mSetInfo.useItemCount));
        UIUtil.SetText(text_HaveItemCount, Manage.Utility.GetMoneyText(mSetInfo.haveItemCount));
    }

    void SetButton()
    {
        // Enabled state and color both follow isAbleUp, so the button changes look whenever the
        // selection or coupon count changes whether the upgrade is allowed.
        UIUtil.SetButtonEnabled(button_Up, mSetInfo.isAbleUp);
        if (null != button_Up)
            ColorSetterUtil.SetColorSetter_Graphics(button_Up, mSetInfo.isAbleUp ? ColorSetter.State.S4 : ColorSetter.State.S5);
    }

    void OnClickCard(PlayerBase pBase)
    {
        // A card already at Best cannot rise and is ignored.
        if (pBase.conditionState == ConditionState.Best) // 이미 최고라면
            return;

        // Clicking a card at or above the chosen level, whether adding or removing it, clears the
        // level to Max, which makes useItemCount 0 and disables the Up button until a level is
        // picked again.
        if (mSetInfo.selCondition <= pBase.conditionState)
        {
            mSetInfo.selCondition = ConditionState.Max;
        }

        if (mSetInfo.lstSel.Contains(pBase))
        {
            mSetInfo.RemoveSel(pBase);
        }
        else
        {
            mSetInfo.AddSel(pBase);
        }

        // Only this card's highlight is flipped, in whichever list holds it; this stays in step
        // with lstSel because the membership change above is also a toggle.
        Adjust_List(uiPitcherList, pBase);
        Adjust_List(uiBatterList, pBase);
        // The target slot whose index equals this card's state value gets the new count of
        // selected cards in that state; other targets keep their text.
        Adjust_Targets((int)pBase.conditionState, mSetInfo.GetConditionCount(pBase.conditionState));
        Adjust_Conditions();
        SetItemCount();
        SetButton();
    }

    void OnClickTarget(int index, ConditionState condition)
    {
        // The chosen level is cleared first when it is not above the clicked state.
        if (mSetInfo.selCondition <= condition)
        {
            mSetInfo.selCondition = ConditionState.Max;
        }

        // Adds every main-roster card in the clicked state that is not yet selected; it never
        // removes, so a second click on the same target leaves lstSel unchanged.
        mSetInfo.SetTarget(condition);
        // Lists re-sync from the full lstSel because many cards may have been added at once.
        Adjust_List(uiPitcherList);
        Adjust_List(uiBatterList);
        Adjust_Targets(index, mSetInfo.GetConditionCount(condition));
        Adjust_Conditions();
        SetItemCount();
        SetButton();
    }

    void OnClickCondition(ConditionState condition)
    {
        // Clicking the highlighted level again clears it to Max. SetCondition also drops selected
        // cards whose state is at or above the new level; with Max every card below Max stays.
        if (mSetInfo.selCondition == condition)
        {
            mSetInfo.SetCondition(ConditionState.Max);
        }
        else
        {
            mSetInfo.SetCondition(condition);
        }
        Adjust_List(uiPitcherList);
        Adjust_List(uiBatterList);
        // All targets are recounted because dropping cards can change the count of any state.
        Adjust_Targets();
        Adjust_Conditions();
        SetItemCount();
        SetButton();
    }

    /// <summary>
    /// Clears every highlight in the list, then sets it again for each card in lstSel.
    /// </summary>
    void Adjust_List(ListUI ui)
    {
        if (ui != null)
            ui.SetSelect(mSetInfo.lstSel);
    }

    /// <summary>
    /// Flips one card's highlight; calling it twice for the same click would undo it.
    /// </summary>
    void Adjust_List(ListUI ui, PlayerBase pBase)
    {
        if (ui != null)
            ui.SetSelect(pBase);
    }

    /// <summary>
    /// Each TargetSlotUI ignores the call unless index matches its own stored index, so only the
    /// matching slots update.
    /// </summary>
    void Adjust_Targets(int index, int count)
    {
        for(int i = 0; i < uiTargets.Length; i++)
        {
            uiTargets[i].Adjust(index, count);
        }
    }

    /// <summary>
    /// Recounts every target, reading target i as state value i, the way SetTargets assigned it.
    /// </summary>
    void Adjust_Targets()
    {
        for (int i = 0; i < uiTargets.Length; i++)
        {
            uiTargets[i].Adjust(i, mSetInfo.GetConditionCount((ConditionState)i));
        }
    }

    /// <summary>
    /// Highlights only the slot whose state equals selCondition; with Max none is highlighted.
    /// </summary>
    void Adjust_Conditions()
    {
        for (int i = 0; i < uiSlots.Length; i++)
        {
            uiSlots[i].Adjust(mSetInfo.selCondition);
        }
    }

    public void OnClickConditionUp()
    {
        // isAbleUp requires at least one selected card, so lstSel[0] below is in range.
        if (!mSetInfo.isAbleUp)
            return;

        List<int> lst = new List<int>();
        for (int i = 0; i < mSetInfo.lstSel.Count; i++)
        {
            lst.Add(mSetInfo.lstSel[i].cardUID);
        }

        // The level name stays empty for any state outside the five cases.
        string condition = string.Empty;
        switch (mSetInfo.selCondition)
        {
            case ConditionState.Worst:  condition = Utility.GetString(930732);      break;
            case ConditionState.Bad:    condition = Utility.GetString(930731);      break;
            case ConditionState.Normal: condition = Utility.GetString(930730);      break;
            case ConditionState.Good:   condition = Utility.GetString(930729);      break;
            case ConditionState.Best:   condition = Utility.GetString(930728);      break;
        }

        string msg = string.Empty;
        // With more than one card the message names the first card and the count of the rest, e.g.
        // three cards pass 2; one card uses the shorter format. year % 100 keeps the last two
        // digits, so 1234 gives 34.
        if (1 < lst.Count)
        {
            msg = Utility.GetStringFormat(931147,
                    mSetInfo.lstSel[0].year % 100,
                    mSetInfo.lstSel[0].name,
                    mSetInfo.lstSel.Count - 1,
                    condition,
                    mSetInfo.useItemCount);
        }
        else
        {
            msg = Utility.GetStringFormat(931146,
                    mSetInfo.lstSel[0].year % 100,
                    mSetInfo.lstSel[0].name,
                    condition,
                    mSetInfo.useItemCount);
        }

        // lst is fixed now, but itemUID, useItemCount and selCondition are read again when OK is
        // pressed; Cancel sends nothing and leaves the box open.
        MessageBoxUI.Open(MsgType.OkCancel, (MsgID msgID) =>
        {
            if (msgID == MsgID.Ok)
            {
                if (mSetInfo.onClickConditionUp != null)
                    mSetInfo.onClickConditionUp(mSetInfo.itemUID, mSetInfo.useItemCount, (int)mSetInfo.selCondition, lst);
            }
        }, msg, Utility.GetString(931141));
    }

    /// <summary>
    /// Runs onClose while SetInfo still holds its data, then resets it so the static setInfo getter
    /// returns a cleared object, and finally hides the box.
    /// </summary>
    public void Closed()
    {
        if (mSetInfo.onClose != null)
            mSetInfo.onClose();

        mSetInfo.Reset();

        this.SetActive(false);
    }

    /// <summary>
    /// Wraps one scrolling card list; selection highlights are matched by cardUID rather than by
    /// object reference.
    /// </summary>
    [Serializable]
    public class ListUI
    {
        [SerializeField]
        public UnitScrollRectUI uiScrollRect;
        [SerializeField]
        public GameObject go_This;

        public Action<PlayerBase> onClickCard;


        public void Init()
        {
            if (null != uiScrollRect)
                uiScrollRect.Init();
        }

        void Clear()
        {
            if (null != uiScrollRect)
                uiScrollRect.RemoveAll();
        }

        public void Apply(LineupManageUI.SetInfo manageSetInfo, List<PlayerBase> lst)
        {
            // A null list leaves the previous items in place.
            if (lst == null)
                return;

            Clear();

            // 정렬
            lst.Sort(SortByIndex);

            for (int i = 0; i < lst.Count; i++)
            {
                AddItem(manageSetInfo, lst[i]);
            }
        }


        /// <summary>
        /// Flips the highlight of every item whose card has the same cardUID; uiScrollRect is used
        /// here without a null check.
        /// </summary>
        public void SetSelect(PlayerBase pBase)
        {
            for (int i = 0; i < uiScrollRect.count; i++)
            {
                var item = uiScrollRect.FindItem<LineupManageListItemUI>(i);
                if (item == null)
                    continue;

                if (item.cardUI.playerBase.cardUID == pBase.cardUID)
                {
                    item.cardUI.SetSelect((item.cardUI.isSelected) ? false : true, Lineup.CardSelect.Sub);
                }
            }
        }

        /// <summary>
        /// After clearing, each match flips the highlight on, so a cardUID listed twice in lst
        /// would end up off again.
        /// </summary>
        public void SetSelect(List<PlayerBase> lst)
        {
            ClearSelect();

            for (int i = 0; i < uiScrollRect.count; i++)
            {
                var item = uiScrollRect.FindItem<LineupManageListItemUI>(i);
                if (item == null)
                    continue;

                for (int j = 0; j < lst.Count; j++)
                {
                    if (item.cardUI.playerBase.cardUID == lst[j].cardUID)
                    {
                        item.cardUI.SetSelect((item.cardUI.isSelected) ? false : true, Lineup.CardSelect.Sub);
                    }
                }
            }
        }

        void ClearSelect()
        {
            for (int i = 0; i < uiScrollRect.count; i++)
            {
                var item = uiScrollRect.FindItem<LineupManageListItemUI>(i);
                if (item == null)
                    continue;

                item.cardUI.SetSelect(false, Lineup.CardSelect.Sub);
            }
        }

        /// <summary>
        /// Each new item forwards its card clicks through OnClickCard to onClickCard.
        /// </summary>
        void AddItem(LineupManageUI.SetInfo manageSetInfo, PlayerBase pBase)
        {
            var ui = uiScrollRect.AddItem<LineupManageListItemUI>();
            if (null != ui)
            {
                ui.cardUI.Apply(manageSetInfo, pBase);
                ui.cardUI.onSelectPlayer = OnClickCard;
            }
        }

        /// <summary>
        /// Orders by ascending slotIndex; equal indexes compare as 0, and List.Sort does not keep
        /// their original order.
        /// </summary>
        int SortByIndex(PlayerBase lpb, PlayerBase rpb)
        {
            if (lpb.slotIndex < rpb.slotIndex)
                return -1;
            else if (lpb.slotIndex > rpb.slotIndex)
                return 1;

            return 0;
        }

        void OnClickCard(PlayerBase pBase)
        {
            if (onClickCard != null)
                onClickCard(pBase);
        }

        public void SetActive(bool isActive)
        {
            UIUtil.SetActive(go_This, isActive);
        }
    }

    /// <summary>
    /// One target button that remembers which index and state it stands for and reports both when
    /// clicked.
    /// </summary>
    [Serializable]
    public class TargetSlotUI
    {
        [SerializeField]
        Text text_Count;
        [SerializeField]
        Image image_Condition;
        [SerializeField]
        Button button_Action;
        [SerializeField]
        GameObject go_This;

        public Action<int, ConditionState> onClickTarget;

        private int index;
        private ConditionState condition;

        public void Init()
        {
            UIUtil.SetButtonAction(button_Action, OnClickTarget);
        }

        public void Apply(int index, ConditionState condition)
        {
            this.index = index;
            this.condition = condition;

            SetImage();
            Adjust(index, -1);
        }

        /// <summary>
        /// Any index other than this slot's own is ignored, which lets callers send the same call
        /// to all targets.
        /// </summary>
        public void Adjust(int index, int count)
        {
            if (this.index != index)
                return;

            SetCount(count);
        }

        void SetImage()
        {
            MyClub.Utility.SetCondition(image_Condition, condition);
        }

        /// <summary>
        /// Counts of 0 or less, including the -1 passed by Apply, show a dash; 2 shows "2".
        /// </summary>
        void SetCount(int count)
        {
            UIUtil.SetText(text_Count, (count >= 1) ? count.ToString() : "-");
        }

        void OnClickTarget()
        {
            if (onClickTarget != null)
                onClickTarget(index, condition);
        }
    }

    /// <summary>
    /// One selectable condition level whose color marks whether it is the chosen level.
    /// </summary>
    [Serializable]
    public class ConditionSlotUI
    {
        [SerializeField]
        Text text_Name;
        [SerializeField]
        Image image_Condition;
        [SerializeField]
        Button button_Action;
        [SerializeField]
        ColorSetter colorSetter;
        [SerializeField]
        GameObject go_This;

        public Action<ConditionState> onClickCondition;

        private ConditionState condition;

        public void Init()
        {
            UIUtil.SetButtonAction(button_Action, OnClickCondition);
        }

        public void Clear()
        {
            SetColor(ConditionState.Max);
        }

        /// <summary>
        /// Passing Max to SetColor leaves the slot unhighlighted, since SetConditions never assigns
        /// Max to a slot.
        /// </summary>
        public void Apply(ConditionState condition)
        {
            this.condition = condition;

            SetImage();
            SetName(true);
            SetColor(ConditionState.Max);
        }

        public void Adjust(ConditionState condition)
        {
            SetColor(condition);
        }

        /// <summary>
        /// S5 marks the slot whose state equals the given one; every other slot gets S4.
        /// </summary>
        void SetColor(ConditionState condition)
        {
            if (null != colorSetter)
                colorSetter.SetColor(this.condition == condition ? ColorSetter.State.S5 : ColorSetter.State.S4);
        }

        void SetImage()
        {
            MyClub.Utility.SetCondition(image_Condition, condition);
        }

        /// <summary>
        /// Apply always passes true, so the name comes from the switch; a state outside the five
        /// cases leaves the text unchanged.
        /// </summary>
        void SetName(bool isAble)
        {
            if (!isAble)
            {
                UIUtil.SetText(text_Name, 931145);
                return;
            }

            switch(condition)
            {
                case ConditionState.Worst:  UIUtil.SetText(text_Name, 930732);  break;
                case ConditionState.Bad:    UIUtil.SetText(text_Name, 930731);  break;
                case ConditionState.Normal: UIUtil.SetText(text_Name, 930730);  break;
                case ConditionState.Good:   UIUtil.SetText(text_Name, 930729);  break;
                case ConditionState.Best:   UIUtil.SetText(text_Name, 930728);  break;
            }
        }

        void OnClickCondition()
        {
            if (onClickCondition != null)
                onClickCondition(condition);
        }
    }

    /// <summary>
    /// Null until Apply runs; the handlers read it without a null check.
    /// </summary>
    SetInfo mSetInfo;

    /// <summary>
    /// State shared by the box and its caller: roster, selection, chosen level and item data. Max
    /// in selCondition or targetCondition means nothing is chosen.
    /// </summary>
    public class SetInfo
    {
        public Roster roster;
        /// <summary>
        /// Created in the constructor and afterwards only cleared or refilled, never replaced, so
        /// the null checks below do not trigger.
        /// </summary>
        public List<PlayerBase> lstSel
        {
            get;
            private set;
        }
        public int selAllCount
        {
            get { return lstSel == null ? 0 : lstSel.Count; }
        }
        public int selPitcherCount
        {
            get { return GetSelPositionCount(true); }
        }
        public int selBatterCount
        {
            get { return GetSelPositionCount(false); }
        }

        public ConditionState selCondition;
        public ConditionState targetCondition;

        public int haveItemCount;
        public int itemUID;
        public int useItemCount
        {
            get { return GetUseCount(); }
        }
        public Action onClose;

        public LineupManageUI.SetInfo manageSetInfo;
        public Action<int, int, int, List<int>> onClickConditionUp; // 쿠폰 아이템 UID, 사용하는 아이템 개수, 스탯, 각 카드 UID

        /// <summary>
        /// All three must hold: enough coupons for the cost, a level strictly between 0 and Max,
        /// and at least one card. With 3 coupons, cards in states 1 and 2 and level 3, the cost is
        /// 2 + 1 = 3 and 3 - 3 = 0, so it is allowed. The default haveItemCount of -1 fails the
        /// first test.
        /// </summary>
        public bool isAbleUp
        {
            get
            {
                return (0 <= (haveItemCount - useItemCount))
                && (0 < selCondition && selCondition < ConditionState.Max)
                && 0 < lstSel.Count;
            }
        }

        List<PlayerBase> lstLineup
        {
            get { return roster == null ? null : roster.GetMainRosterPlayers(); }
        }

        /// <summary>
        /// Starts with nothing chosen and the item fields at -1, so isAbleUp stays false until the
        /// caller fills them in.
        /// </summary>
        public SetInfo()
        {
            roster = null;
            lstSel = new List<PlayerBase> { };
            selCondition = ConditionState.Max;
            targetCondition = ConditionState.Max;
            haveItemCount = -1;
            itemUID = -1;

            manageSetInfo = new LineupManageUI.SetInfo();
        }

        /// <summary>
        /// Returns the fields it touches to their constructor values; onClickConditionUp is left as
        /// it was.
        /// </summary>
        public void Reset()
        {
            roster = null;
            lstSel.Clear();
            selCondition = ConditionState.Max;
            targetCondition = ConditionState.Max;
            onClose = null;
            haveItemCount = -1;
            itemUID = -1;
            manageSetInfo.Reset();
        }

        public void ClearSel()
        {
            lstSel.Clear();
        }

        public void RemoveSel(PlayerBase pBase)
        {
            if (lstSel == null)
                return;

            lstSel.Remove(pBase);
        }

        public void AddSel(PlayerBase pBase)
        {
            lstSel.Add(pBase);
        }

        /// <summary>
        /// Keeps only cards strictly below the new level, the ones GetUseCount charges for; level 3
        /// drops cards already at 3 or 4.
        /// </summary>
        public void SetCondition(ConditionState condition)
        {
            if (lstSel == null)
                return;

            selCondition = condition;

            List<PlayerBase> tempLst = new List<PlayerBase>();
            for (int i = 0; i < lstSel.Count; i++)
            {
                if (lstSel[i].conditionState < selCondition)
                {
                    tempLst.Add(lstSel[i]);
                }
            }
            SetSelList(tempLst);
        }

        /// <summary>
        /// Adds every main-roster card in the given state that is not already selected, comparing
        /// by reference through Contains.
        /// </summary>
        public void SetTarget(ConditionState condition)
        {
            if (lstSel == null)
                return;

            targetCondition = condition;

            for (int i = 0; i < lstLineup.Count; i++)
            {
                if ((lstLineup[i].conditionState == condition) && (!lstSel.Contains(lstLineup[i])))
                    lstSel.Add(lstLineup[i]);
            }
        }

        void SetSelList(List<PlayerBase> lst)
        {
            ClearSel();

            for (int i = 0; i < lst.Count; i++)
                lstSel.Add(lst[i]);
        }

        public int GetConditionCount(ConditionState condition)
        {
            // Max counts as 0, which the target slots show as a dash.
            if (condition == ConditionState.Max)
                return 0;

            int count = 0;
            for (int i = 0; i < lstSel.Count; i++)
            {
                if (lstSel[i].conditionState == condition)
                    count += 1;
            }
            return count;
        }

        int GetSelPositionCount(bool isPitcher)
        {
            int count = 0;
            for (int i = 0; i < lstSel.Count; i++)
            {
                if (isPitcher)
                {
                    if (lstSel[i].isPitcher)
                        count += 1;
                }
                else
                {
                    if (!lstSel[i].isPitcher)
                        count += 1;
                }
            }
            return count;
        }

        /// <summary>
        /// Cost is the sum of the gaps from each card below the chosen level up to it: with level 4
        /// and cards at 1, 3 and 4 it is 3 + 1 + 0 = 4. Max means nothing is chosen and costs 0.
        /// </summary>
        int GetUseCount()
        {
            int count = 0;
            if (selCondition == ConditionState.Max)
                return 0;

            int selCon = (int)selCondition;
            for (int i = 0; i < lstSel.Count; i++)
            {
                int lstCon = (int)lstSel[i].conditionState;
                if (lstCon < selCon)
                {
                    count += (selCon - lstCon);
                }
            }
            return count;
        }
    }
}
