/*
 * A popup lists player cards in rows, eight cards per row by its index math, so the user can pick
 * up to selectCount of them. A caller fills a SetInfo, often one obtained from GetSetInfo, and
 * Open activates the popup through MainUI. Apply then rebuilds the title, filter and sort
 * dropdowns, count text, rows, description and OK button from that SetInfo. The rows show the
 * caller's list filtered by main position and sorted by the chosen stat; at most five rows are
 * built up front, and InfiniteScrollRect refills rows through UpdateItems. Card taps edit
 * setInfo.selectList in place, and OK passes that list to onOk.
 */
using System;
using System.Collections.Generic;
using Manage;
using UnityEngine;
using UnityEngine.UI;
using Unit;

public partial class SmallCardListBoxUI : UIBase
{
    //@Field
    //定数
    //変数
    private List<PlayerBase> scrollList;
    /// <summary>
    /// Replaced by the caller's object in Apply; taps then edit that object's selectList directly.
    /// </summary>
    private SetInfo setInfo = new SetInfo();

    //SerializeField
    [SerializeField]
    private PopupFrameUI frameUI;
    [SerializeField]
    private UnitScrollRectUI unitScroll;
    [SerializeField]
    private InfiniteScrollRect infiniteScroll;

    [SerializeField]
    private GameObject go_FilterAndSort;//絞り込みとソートオブジェクト
    [SerializeField]
    private DropdownEx dropdown_Filter;//絞り込みドロップダウン
    [SerializeField]
    private DropdownEx dropdown_Srot;//ソートドロップダウン

    [SerializeField]
    private Text txtCount;//選択枚数(最大可能数)/(説明)
    [SerializeField]
    private Text txtOKButton;//OKボタンのテキスト
    [SerializeField]
    private Text txtEmpty;
    [SerializeField]
    private Text txtDesc;//説明
    [SerializeField]
    private Button button_Select;//決定ボタン

    //@Method
    ///<summary>
    ///設定情報を返す
    ///</summary>
    public static SetInfo GetSetInfo()
    {
        // Returns the open popup's live object, so a caller can change it and call Refresh. A new
        // object is returned when there is no popup.
        SmallCardListBoxUI listBoxUI = MainUI.GetUI<SmallCardListBoxUI>(UI.SmallCardListBoxUI);
        if (null != listBoxUI)
        {
            SetInfo info = listBoxUI.setInfo;
            return info != null ? info : new SetInfo();
        }

        return new SetInfo();
    }

    ///<summary>
    ///開く
    ///</summary>
    public static SmallCardListBoxUI Open(SetInfo setInfo)
    {
        if (setInfo == null) return null;

        // Apply runs only when MainUI returns the popup; null goes back otherwise.
        SmallCardListBoxUI listBoxUI = MainUI.ActiveUI<SmallCardListBoxUI>(UI.SmallCardListBoxUI, new UIResc("Common", "Base/SmallCardListBoxUI"), 920, true, false);
        if (null != listBoxUI)
        {
            listBoxUI.Apply(setInfo);
        }

        return listBoxUI;
    }

    ///<summary>
    ///リフレッシュ(ボタンを扱う)
    ///</summary>
    public static SmallCardListBoxUI Refresh(SetInfo setInfo)
    {
        // Only re-applies data to a popup that already exists; it never activates one.
        if (setInfo == null) return null;

        SmallCardListBoxUI listBoxUI = MainUI.GetUI<SmallCardListBoxUI>(UI.SmallCardListBoxUI);
        if (null != listBoxUI)
        {
            listBoxUI.Apply(setInfo);
        }

        return listBoxUI;
    }

    ///<summary>
    ///終了する
    ///</summary>
    public static void Close()
    {
        SmallCardListBoxUI playerDetail = MainUI.GetUI<SmallCardListBoxUI>(UI.SmallCardListBoxUI);
        if (null != playerDetail)
        {
            // ClosePopup also calls the info's onClose.
            playerDetail.ClosePopup();
        }
    }

    ///<summary>
    ///初期化
    ///</summary>
    public override void Init()
    {
        base.Init();

        //閉じるボタン
        if (frameUI != null)
        {
            frameUI.Init();
        }
    }

    /// <summary>
    /// Closes through ClosePopup, so onClose runs, and always returns true.
    /// </summary>
    public override bool Shuts()
    {
        ClosePopup();
        return true;
    }

    public void Apply(SetInfo setInfo)
    {
        // Each step below reads only setInfo. ApplyCount and ApplyButtonSelect also run again
        // after every tap through SetSelect.
        this.setInfo = setInfo;

        if(setInfo == null) return;

        //タイトル
        ApplyFrame();
        //絞り込み
        ApplyFilter();
        //ソート
        ApplySorter();
        //カウント
        ApplyCount();
        //スクロールに適用
        ApplyScroll();
        //説明
        ApplyDesc();

        //絞り込みとソートのオンオフ
        ApplyFilterSort();

        //決定ボタン
        ApplyButtonSelect();
    }

    private void ApplyFrame()
    {
        if (frameUI == null) return;
        frameUI.SetTitle(setInfo.titleNo);
        // An emptyMsgNo of zero or less leaves the empty-list text blank.
        UIUtil.SetText(txtEmpty, setInfo.emptyMsgNo <= 0 ? string.Empty : Utility.GetString(setInfo.emptyMsgNo));
        // An okNo of zero or less uses the literal okMgs text instead of a localized id.
        UIUtil.SetText(txtOKButton, setInfo.okNo <= 0 ? setInfo.okMgs : Utility.GetString(setInfo.okNo));
    }

    private void ApplyScroll()
    {
        if (unitScroll == null) return;

        // All rows are removed on every call, so a filter or sort change rebuilds the list from
        // the top.
        unitScroll.RemoveAll();



        if (setInfo.isUseFilter)
        {
            // Filtering keeps cards whose mainPosition equals the chosen filter, or every card
            // when no position is chosen.
            scrollList = Utility.Filter(setInfo.lstPlayerBase, Filtering);
        }
        else
        {
            // With filtering off, the caller's own list is used, so the Sort below reorders the
            // caller's list in place.
            scrollList = setInfo.lstPlayerBase;
        }

        // Only a null list shows the empty text; an empty list hides it and builds no rows.
        if (scrollList == null)
        {
            UIUtil.SetActive(txtEmpty, true);
            return;
        }
        else
        {
            UIUtil.SetActive(txtEmpty, false);
        }

        //ソート
        scrollList.Sort(Sorting);

        var list = setInfo.selectList;

        //子パーツのセレクト
        bool isSelectable = setInfo.selectCount <= 1 ? false : true;

        //スクロールアイテムの数
        float count = scrollList.Count;

        //行の数
        int line_count = Mathf.CeilToInt(count / 8);

        //最大で5行にする
        int preload_count = Mathf.Min(5, line_count);

        // Selection counts of two or more turn on row multi-select; with one or zero, picking a
        // card clears the others in its row. Example: 19 cards give ceil(19/8) = 3 rows, all
        // built; 50 cards give 7 rows, of which 5 are built here.
        int index = 0;
        for (int i = 0; i < preload_count; i++)
        {
            if (count <= index)
            {
                break;
            }

            var item = unitScroll.AddItem<SmallCardListBoxItemUI>();
            if (item != null)
            {
                item.Init();
                // Each row returns the index where it stopped, so the next row continues from
                // there.
                index = item.Apply(scrollList, index, isSelectable);
                item.onCardSelect = OnCardSelect;
                item.onCardLongPress = OnLongClickCard;
            }

            //選択もの
            for (int j = 0; j < list.Count; j++)
            {
                // SetSelect toggles, so this relies on the row's Apply having just cleared every
                // card; each selected UID then switches its card on once.
                item.SetSelect(list[j].cardUID);
            }
        }

        if (infiniteScroll != null)
        {
            // The 5 matches the preload cap above; line_count is the full number of rows.
            infiniteScroll.OnStart(5, line_count);

            // Clearing first keeps UpdateItems registered once across repeated applies.
            infiniteScroll.onItemUpdated.RemoveAllListeners();
            infiniteScroll.onItemUpdated.AddListener(UpdateItems);

            infiniteScroll.ResetPosition();
        }
    }

    private void ApplyFilter()
    {
        if (dropdown_Filter == null) return;

        dropdown_Filter.ClearOptions();
        List<string> listOption = new List<string>();
        // One option is added per FilterType from 0 up to Max, so a dropdown index equals a
        // FilterType value; currentFilter and OnClickFilter rely on this.
        for(int i=0; i<(int)FilterType.Max; i++)
        {
            listOption.Add(GetFilterName((FilterType)i));
        }
        dropdown_Filter.AddOptions(listOption);

        dropdown_Filter.value = setInfo.currentFilter;
    }

    private void ApplySorter()
    {
        if (dropdown_Srot == null) return;

        dropdown_Srot.ClearOptions();
        List<string> listOption = new List<string>();//絞り込みリスト

        int posType = 0;//ポジションタイプ(ソートの項目が変わります)

        FilterType filterType = (FilterType)setInfo.currentFilter;
        // Pitcher filters give 2 and fielder filters give 1. No filter, or any value not listed,
        // gives 0, which offers both batting and pitching stats.
        switch (filterType)
        {
            case FilterType.SP:
            case FilterType.RP:
            case FilterType.CP:
                posType = 2;
                break;

            case FilterType.C:
            case FilterType.FB:
            case FilterType.SB:
            case FilterType.TB:
            case FilterType.SS:
            case FilterType.LF:
            case FilterType.CF:
            case FilterType.RF:
            case FilterType.DH:
                posType = 1;
                break;
        }

        // Sort ids 0..9 are tried, and those with no stat for posType return null and are skipped.
        // So posType 0 lists 10 entries, while posType 1 or 2 lists 6 (ids 0-4 and 9).
        for (int i = 0; i < 10; i++)
        {
            string str = GetSortName(i, posType);
            if (string.IsNullOrEmpty(str)) continue;
            listOption.Add(str);
        }
        dropdown_Srot.AddOptions(listOption);

        dropdown_Srot.value = setInfo.currentSort;
    }
    /// <summary>
    /// 現在の指定枚数と選択数の表示
    /// </summary>
    private void ApplyCount()
    {
        UIUtil.SetActive(txtCount, setInfo.isCountView);

        if (setInfo.isCountView && 0 < setInfo.countMsgNo)
        {
            // With isLessCounting the text shows the remaining picks. Example: selectCount 3 with
            // 1 picked shows 2 in Normal, and with 3 picked shows 0 in Attention. Otherwise it
            // shows the picked count, in Attention when nothing is picked. The text changes only
            // when countMsgNo is above zero.
            int count = setInfo.selectCount;
            int listCount = setInfo.selectList.Count;
            if (setInfo.isLessCounting)
            {
                //-表記
                int less = count - listCount;
                UIUtil.SetText(txtCount, Utility.GetStringFormat(setInfo.countMsgNo, less));
                //残りが1以上ある場合、単色にする
                ColorSetterUtil.SetColorSetter(txtCount, less > 0 ? ColorSetter.State.Normal : ColorSetter.State.Attention);
            }
            else
            {
                UIUtil.SetText(txtCount, Utility.GetStringFormat(setInfo.countMsgNo, listCount));
                ColorSetterUtil.SetColorSetter(txtCount, listCount > 0 ? ColorSetter.State.Normal : ColorSetter.State.Attention);
            }

        }
    }

    /// <summary>
    /// The description and the filter/sort controls are never shown together.
    /// </summary>
    private void ApplyFilterSort()
    {
        //絞り込みとソートのオンオフ
        UIUtil.SetActive(go_FilterAndSort, setInfo.isUseFilter);
        //説明
        UIUtil.SetActive(txtDesc, !setInfo.isUseFilter);
    }

    private void ApplyDesc()
    {
        UIUtil.SetText(txtDesc, setInfo.descMsg);
    }

    /// <summary>
    /// 決定ボタンの有効、無効
    /// </summary>
    private void ApplyButtonSelect()
    {
        // OK is usable only while at least one card is picked.
        UIUtil.SetButtonEnabled(button_Select, setInfo.selectList != null && 0 < setInfo.selectList.Count);
    }

    ///<summary>
    ///スクロールする度に更新処理
    ///</summary>
    private void UpdateItems(RectTransform item, int realIndex)
    {
        //選択もの
        var list = setInfo.selectList;

        //子パーツのセレクト
        var isSelectable = setInfo.selectCount <= 1 ? false : true;

        // A row index maps to its first card index. Example: row 3 starts at card 24.
        var index = realIndex * 8;

        var partsItem = item.GetComponent<SmallCardListBoxItemUI>();
        if (partsItem != null)
        {
            // Same fill and re-highlight as the preload loop, for rows the scroll view reuses.
            partsItem.Apply(scrollList, index, isSelectable);

            //選択もの
            for (int i = 0; i < list.Count; i++)
            {
                partsItem.SetSelect(list[i].cardUID);
            }
        }
    }

    private void ClosePopup()
    {
        //クローズ
        if (setInfo.onClose != null)
        {
            // Runs on every close path: OK, the close button, Shuts and the static Close.
            setInfo.onClose();
        }

        SetActive(false);
    }

    private void OnCardSelect(PlayerBase playerBase)
    {
        // A tap on a picked card removes it. With isSelMove, a new card pushes out the most
        // recently added one when the list is full, without consulting onIsSelectable. Example:
        // selectCount 2, list [A,B], tapping C removes B and gives [A,C]. Otherwise onIsSelectable
        // may reject the card, and a full list shows an error box and leaves the selection
        // unchanged.
        var list = setInfo.selectList;

        //今ある中に探してあれば削除する方向に
        bool isRemove = false;
        for (int i = 0; i < list.Count; i++)
        {
            if (playerBase.cardUID == list[i].cardUID)
            {
                //リストから削除
                list.RemoveAt(i);
                isRemove = true;
                break;
            }
        }

        //選択済みで無くて、押し出しのときは、押し出して追加する
        if (!isRemove && setInfo.isSelMove)
        {
            var selectCount = setInfo.selectCount;
            var selectListCount = list.Count;
            //指定値以上の選択済みはリストから削除
            if (selectCount <= selectListCount)
            {
                // The last entry is the most recent pick, so it is the one pushed out; its
                // highlight is toggled off before removal.
                var append = list[list.Count - 1];
                if (append != null)
                {
                    //スクロールリストの選択を解除
                    SetSelect(append);
                }

                //リストから削除
                list.Remove(append);
            }

            //リストに追加
            list.Add(playerBase);
        }
        //選択しているものではない場合
        else if (!isRemove)
        {
            //条件で弾く時(ただ弾くかどうかなので追加処理はしなくて良い)
            bool isSelectable = true;
            if (setInfo.onIsSelectable != null)
            {
                isSelectable = setInfo.onIsSelectable(playerBase);
            }

            if (!isSelectable)
            {
                return;
            }

            //指定値の場合は追加不可に(選択済みの場合は除く)
            var selectCount = setInfo.selectCount;
            var selectListCount = list.Count;
            if (selectCount <= selectListCount)
            {
                // A non-empty errorMsg takes precedence over the errorMsgNo text.
                MessageBoxUI.Open(
                    MsgType.Ok,
                    null,
                    !string.IsNullOrEmpty(setInfo.errorMsg) ? setInfo.errorMsg : Utility.GetString(setInfo.errorMsgNo),
                    Utility.GetString(setInfo.errorTitleNo),
                    null,
                    null,
                    null,
                    0f
                    );
                return;
            }

            //リストに追加
            list.Add(playerBase);
        }

        //スクロールリストの選択状態を入れ替え
        SetSelect(playerBase);
    }

    private void OnLongClickCard(PlayerBase playerBase)
    {
        // Writes into PlayerDetailBoxUI's shared info object; the local name hides this popup's
        // own setInfo, which is why this.setInfo is used for isMyPlayer.
        PlayerDetailBoxUI.SetInfo setInfo = PlayerDetailBoxUI.setInfo;
        setInfo.isMyPlayer = this.setInfo.isMyPlayer;
        setInfo.pBase = playerBase;
        setInfo.currType = PlayerDetailBoxUI.UIType.Stat;
        PlayerDetailBoxUI.Open(setInfo);
    }

    private void SetSelect(PlayerBase playerBase)
    {
        // Only built rows are touched; rows refilled later get their highlights in UpdateItems.
        // The count and OK button are then refreshed to match the edited list.
        for (int i = 0; i < unitScroll.count; i++)
        {
            var item = unitScroll.FindItem<SmallCardListBoxItemUI>(i);
            if (item != null)
            {
                item.SetSelect(playerBase.cardUID);
            }
        }

        //カウント
        ApplyCount();
        //ボタンオンオフ
        ApplyButtonSelect();
    }

    /// <summary>
    /// Any FilterType without a case is labeled "-".
    /// </summary>
    private string GetFilterName(FilterType type)
    {
        int msgNo = 0;
        switch(type)
        {
            case FilterType.None:   msgNo = 930097; break;
            case FilterType.SP: msgNo = 900039; break;
            case FilterType.RP: msgNo = 900040; break;
            case FilterType.CP: msgNo = 900041; break;
            case FilterType.C: msgNo = 900065; break;
            case FilterType.FB: msgNo = 900066; break;
            case FilterType.SB: msgNo = 900067; break;
            case FilterType.TB: msgNo = 900068; break;
            case FilterType.SS: msgNo = 900069; break;
            case FilterType.LF: msgNo = 900070; break;
            case FilterType.CF: msgNo = 900071; break;
            case FilterType.RF: msgNo = 900072; break;
            case FilterType.DH: msgNo = 900064; break;
        }
        return msgNo > 0 ? Utility.GetString(msgNo) : "-";
    }

    /// <summary>
    /// Ids 0 and 9 always yield a label. Ids 1-4 map to batting stats for posType 0 and 1 and to
    /// pitching stats for posType 2. Ids 5-8 exist only for posType 0, and any id left at
    /// PlayerStat.Max returns null. isSortDesc picks the label format.
    /// </summary>
    private string GetSortName(int idx, int posType)
    {
        PlayerStat ps = PlayerStat.Max;
        switch(idx)
        {
            case 0: return Utility.GetStringFormat(!setInfo.isSortDesc ? 930096 : 930095, Utility.GetString(930092));
            case 1: 
                {
                    switch(posType)
                    {
                        case 0: ps = PlayerStat.B_Contact; break;
                        case 1: ps = PlayerStat.B_Contact; break;
                        case 2: ps = PlayerStat.P_Control; break;
                    }
                    break;
                }
            case 2: 
                {
                    switch (posType)
                    {
                        case 0: ps = PlayerStat.B_Power; break;
                        case 1: ps = PlayerStat.B_Power; break;
                        case 2: ps = PlayerStat.P_BallPower; break;
                    }
                    break;
                }
            case 3: 
                {
                    switch (posType)
                    {
                        case 0: ps = PlayerStat.B_BattingEye; break;
                        case 1: ps = PlayerStat.B_BattingEye; break;
                        case 2: ps = PlayerStat.P_Stamina; break;
                    }
                    break;
                }
            case 4:
                {
                    switch (posType)
                    {
                        case 0: ps = PlayerStat.R_Sense; break;
                        case 1: ps = PlayerStat.R_Sense; break;
                        case 2: ps = PlayerStat.P_Mental; break;
                    }
                    break;
                }
            case 5:
                {
                    switch (posType)
                    {
                        case 0: ps = PlayerStat.P_Control; break;
                        case 1:break;
                        case 2:break;
                    }
                    break;
                }
            case 6:
                {
                    switch (posType)
                    {
                        case 0: ps = PlayerStat.P_BallPower; break;
                        case 1: break;
                        case 2: break;
                    }
                    break;
                }
            case 7:
                {
                    switch (posType)
                    {
                        case 0: ps = PlayerStat.P_Stamina; break;
                        case 1: break;
                        case 2: break;
                    }
                    break;
                }
            case 8:
                {
                    switch (posType)
                    {
                        case 0: ps = PlayerStat.P_Mental; break;
                        case 1: break;
                        case 2: break;
                    }
                    break;
                }
            case 9: return Utility.GetStringFormat(!setInfo.isSortDesc ? 930096 : 930095, Utility.GetString(930725));
        }
        return ps != PlayerStat.Max ? Utility.GetStringFormat(!setInfo.isSortDesc ? 930096 : 930095, Utility.GetStatName(ps)) : null;
    }

    /// <summary>
    /// Follows the same id-to-stat table as GetSortName, so the label and the sort key agree. Id 0
    /// uses overall, id 9 uses conditionState, and an id with no stat for the position returns 0. A
    /// null player returns 0.
    /// </summary>
    private int GetStat(PlayerBase playerBase)
    {
        if (playerBase == null) return 0;

        int posType = 0;//打者か投手か

        FilterType filterType = (FilterType)setInfo.currentFilter;
        switch (filterType)
        {
            case FilterType.SP:
            case FilterType.RP:
            case FilterType.CP:
                posType = 2;
                break;

            case FilterType.C:
            case FilterType.FB:
            case FilterType.SB:
            case FilterType.TB:
            case FilterType.SS:
            case FilterType.LF:
            case FilterType.CF:
            case FilterType.RF:
            case FilterType.DH:
                posType = 1;
                break;
        }

        //0:総合力, 1:ミート, 2:パワー, 3:選球眼, 4:センス
        switch (setInfo.currentSort)
        {
            case 0:   return playerBase.overall;
            case 1: 
                {
                    switch (posType)
                    {
                        case 0: return playerBase.GetStat(PlayerStat.B_Contact);
                        case 1: return playerBase.GetStat(PlayerStat.B_Contact);
                        case 2: return playerBase.GetStat(PlayerStat.P_Control);
                    }
                    break;
                }
            case 2: 
                {
                    switch (posType)
                    {
                        case 0: return playerBase.GetStat(PlayerStat.B_Power);
                        case 1: return playerBase.GetStat(PlayerStat.B_Power);
                        case 2: return playerBase.GetStat(PlayerStat.P_BallPower);
                    }
                    break;
                }
            case 3: 
                {
                    switch (posType)
                    {
                        case 0: return playerBase.GetStat(PlayerStat.B_BattingEye);
                        case 1: return playerBase.GetStat(PlayerStat.B_BattingEye);
                        case 2: return playerBase.GetStat(PlayerStat.P_Stamina);
                    }
                    break;
                }
            case 4:
                {
                    switch (posType)
                    {
                        case 0: return playerBase.GetStat(PlayerStat.R_Sense);
                        case 1: return playerBase.GetStat(PlayerStat.R_Sense);
                        case 2: return playerBase.GetStat(PlayerStat.P_Mental);
                    }
                    break;
                }
            case 5:
                {
                    switch (posType)
                    {
                        case 0: return playerBase.GetStat(PlayerStat.P_Control);
                        case 1: return 0;
                        case 2: return 0;
                    }
                    break;
                }
            case 6:
                {
                    switch (posType)
                    {
                        case 0: return playerBase.GetStat(PlayerStat.P_BallPower);
                        case 1: return 0;
                        case 2: return 0;
                    }
                    break;
                }
            case 7:
                {
                    switch (posType)
                    {
                        case 0: return playerBase.GetStat(PlayerStat.P_Stamina);
                        case 1: return 0;
                        case 2: return 0;
                    }
                    break;
                }
            case 8:
                {
                    switch (posType)
                    {
                        case 0: return playerBase.GetStat(PlayerStat.P_Mental);
                        case 1: return 0;
                        case 2: return 0;
                    }
                    break;
                }
            case 9:
                {
                    return (int)playerBase.conditionState;
                }
        }

        return 0;
    }

    /// <summary>
    /// Max means no position filter; Filtering and OnClickSort both test for it.
    /// </summary>
    private PlayerPosition ConvertPosition()
    {
        switch((FilterType)setInfo.currentFilter)
        {
           case FilterType.SP: return PlayerPosition.SP;
           case FilterType.RP: return PlayerPosition.RP;
           case FilterType.CP: return PlayerPosition.CP;
           case FilterType.C:  return PlayerPosition.C;
           case FilterType.FB: return PlayerPosition.FB;
           case FilterType.SB: return PlayerPosition.SB;
           case FilterType.TB: return PlayerPosition.TB;
           case FilterType.SS: return PlayerPosition.SS;
           case FilterType.LF: return PlayerPosition.LF;
           case FilterType.CF: return PlayerPosition.CF;
           case FilterType.RF: return PlayerPosition.RF;
           case FilterType.DH: return PlayerPosition.DH;
        }

        return PlayerPosition.Max;
    }

    private bool Filtering(PlayerBase pb)
    {
        if (pb == null) return false;

        PlayerPosition currentFilter = ConvertPosition();
        //全て、ボタンもしくはメインポジションが選択したものの場合
        if (currentFilter == PlayerPosition.Max || currentFilter == pb.mainPosition) return true;

        return false;
    }

    /// <summary>
    /// Descending: higher stat first, then higher overall on a tie. Ascending: lower stat first; on
    /// a tie, sort id 9 puts higher overall first and the other ids put lower overall first.
    /// Example: ascending by id 1 with A (50, overall 70) and B (50, overall 60) puts B before A.
    /// Full ties return 0.
    /// </summary>
    private int Sorting(PlayerBase lpb, PlayerBase rpb)
    {
        //stat
        int statL = GetStat(lpb);
        int statR = GetStat(rpb);

        if(setInfo.isSortDesc)
        {
            //絞り込み項目
            //※個別に対応しない所以外を降順
            if (statL > statR)
            {
                return -1;
            }
            else if (statL < statR)
            {
                return 1;
            }
            //絞り込んだ対象のフラグと比較(同じだったら)
            else if (statL == statR)
            {
                //総合（降順の場合）
                if (lpb.overall > rpb.overall) return -1;
                else if (lpb.overall < rpb.overall) return 1;
            }
        }
        else
        {
            //絞り込み項目
            if (statL > statR)
            {
                return 1;
            }
            else if (statL < statR)
            {
                return -1;
            }
            //絞り込んだ対象のフラグと比較(同じだったら)
            else if (statL == statR)
            {
                if(setInfo.currentSort == 9)
                {
                    if (lpb.overall > rpb.overall) return -1;
                    else if (lpb.overall < rpb.overall) return 1;
                }
                else
                {
                    if (lpb.overall > rpb.overall) return 1;
                    else if (lpb.overall < rpb.overall) return -1;
                }
            }
        }

        return 0;
    }

    #region Event

    public void OnClickClose()
    {
        ClosePopup();
    }

    ///<summary>
    ///OKボタン押下時処理
    ///</summary>
    public void OnClickOK()
    {
        //OKボタンのイベント
        if (setInfo.onOk != null)
        {
            // onOk receives the live selectList. The popup then closes, which also calls onClose.
            setInfo.onOk(setInfo.selectList);
        }

        ClosePopup();
    }

    public void OnClickFilter(int index)
    {
        // Sort entries differ per position type, so the sort id goes back to 0, and the sort
        // options are rebuilt before the rows.
        setInfo.currentFilter = index;
        setInfo.currentSort = 0;//一旦0に戻す
        ApplySorter();
        ApplyScroll();
    }

    public void OnClickSort(int index)
    {
        // With a position filter the dropdown skips sort entries 5 to 8, so its last entry is sort 9.
        setInfo.currentSort = (ConvertPosition() != PlayerPosition.Max && 5 <= index) ? 9 : index;
        // Rebuilds the rows with the new key; the sort options stay as they are.
        ApplyScroll();
    }

    #endregion

    //@Inner
    /// <summary>
    /// 情報
    /// </summary>
    public class SetInfo
    {
        //@Field
        //変数
        public int titleNo;
        /// <summary>
        /// Shown on the OK button only when okNo is zero or less.
        /// </summary>
        public string okMgs = string.Empty;
        public int okNo;
        public int errorTitleNo;
        public int errorMsgNo;
        /// <summary>
        /// When not empty it replaces the errorMsgNo text in the full-list error box.
        /// </summary>
        public string errorMsg = string.Empty;
        /// <summary>
        /// Format id for the count text; zero or less stops ApplyCount from changing the text.
        /// </summary>
        public int countMsgNo;
        public string descMsg = string.Empty;
        public int emptyMsgNo;
        public bool isCountView = true;

        public int selectCount;//最大選択可能数
        /// <summary>
        /// FilterType value as an int, equal to the filter dropdown index.
        /// </summary>
        public int currentFilter;
        /// <summary>
        /// Sort id 0..9 read by GetStat and GetSortName; with a position filter it can differ from
        /// the dropdown index.
        /// </summary>
        public int currentSort;
        public bool isSortDesc = false;//ソートで並びが降順か昇順か
        public bool isSelMove = false;//押し出し

        /// <summary>
        /// Edited in place by taps and handed to onOk; prefilled entries show as picked when rows
        /// are built.
        /// </summary>
        public List<PlayerBase> selectList = new List<PlayerBase>();//選択中の選手
        public bool isUseFilter = true;//絞り込みとソートを使用するかしないか
        public bool isLessCounting = true;//残りの点で

        public bool isMyPlayer = false;
        //スクロール対象リスト
        public List<PlayerBase> lstPlayerBase;
        /// <summary>
        /// Receives selectList on OK.
        /// </summary>
        public dgOnOKSelect onOk;

        public dgIsSelectableCard onIsSelectable;//条件付きで弾く
        /// <summary>
        /// Called every time the popup closes.
        /// </summary>
        public Action onClose;

        ///<summary>
        ///リセット
        ///</summary>
        public void Reset()
        {
            // Empties the existing list instead of replacing it and restores every field's
            // default.
            selectList.Clear();

            titleNo = 0;
            okNo = 0;
            errorTitleNo = 0;
            errorMsgNo = 0;
            countMsgNo = 0;
            emptyMsgNo = 0;
            selectCount = 0;
            currentFilter = 0;
            currentSort = 0;

            okMgs = string.Empty;
            errorMsg = string.Empty;
            descMsg = string.Empty;

            isCountView = true;
            isSortDesc = false;
            isSelMove = false;
            isUseFilter = true;
            isLessCounting = true;

            isMyPlayer = false;

            lstPlayerBase = null;
            onOk = null;
            onClose = null;
            onIsSelectable = null;
        }
    }

    //@Delegate
    public delegate void dgOnOKSelect(List<PlayerBase> lst);

    /// <summary>
    /// Returning false makes a tap on a new card do nothing, with no message.
    /// </summary>
    public delegate bool dgIsSelectableCard(PlayerBase playerBase);
}
