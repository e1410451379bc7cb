/*
 * Shows a sliding panel listing the user's interest cards plus an 'all' row, and turns a chosen
 * row into an auction search. Open applies the selected card and activates the panel, which opens
 * the frame. Apply clears the search, enables the search button only when interest cards exist,
 * and adds one row per interest card. Choosing a row calls Adjust on every row; if OK is picked in
 * the confirm box, searchInfo is filled with that card, or with every interest card for the 'all'
 * row, and passed to onClickSell before closing. OnClose slides the frame shut, removes the rows
 * and clears searchInfo, and OnCloseComplete hides the panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MyClubAuctionInterestBoxUI : UIBase
{
    [SerializeField] private RightSlideFrameUI uiFrame = null;
    [SerializeField] private Unit.UnitScrollRectUI uiScrollRect = null;
    [SerializeField] private MyClubAuctionInterestSlotUI uiAll = null;
    [SerializeField] private Button button_Search = null;

    public Action<MyClub.AuctionSearchInfo> onClickSell = null;
    public Action<int> onClickCancel = null;

    private MyClub.AuctionSearchInfo searchInfo = null;
    private List<MyClubAuctionInterestSlotUI> lstItem = null;

    public static MyClubAuctionInterestBoxUI Open( int selCardTID)
    {
        MyClubAuctionInterestBoxUI ret = MainUI.ActiveUI<MyClubAuctionInterestBoxUI>(UI.MyClubAuctionInterestBoxUI,
            new UIResc("MyClub", "Contents/MyClubRecruit/Auction", "MyClubAuctionInterestBoxUI"), 920, false);
        if (null != ret)
        {
            ret.Apply(selCardTID);
            // SetActive(true) also opens the slide frame through the override below.
            ret.SetActive(true);
        }
        return ret;
    }

    public static void Close()
    {
        MyClubAuctionInterestBoxUI ret = MainUI.GetUI<MyClubAuctionInterestBoxUI>(UI.MyClubAuctionInterestBoxUI);
        if (null != ret)
        {
            ret.OnClose();
        }
    }

    /// <summary>
    /// Read from the manager singleton on every access, so each use sees the current interest list.
    /// </summary>
    private MyClub.AuctionInterest interestMgr
    {
        get { return Singleton<MyClubManager>.Inst.auctionMgr.interest; }
    }

    public override void Init()
    {
        base.Init();
        // searchInfo and lstItem are created once and reused; the search is cleared on every Init.
        if (searchInfo == null)
        {
            searchInfo = new MyClub.AuctionSearchInfo();
        }
        if (lstItem == null)
        {
            lstItem = new List<MyClubAuctionInterestSlotUI>();
        }
        if (null != uiScrollRect)
        {
            uiScrollRect.Init();
        }
        if (null != uiFrame)
        {
            uiFrame.Init();
        }
        // The 'all' row shares the list rows' handlers. It is applied with cardTID 0, which
        // OnClickSlot treats as every interest card.
        if (null != uiAll)
        {
            uiAll.onClickCancel = OnClickCancel;
            uiAll.onClickSelect = OnClickSlot;
        }
        searchInfo.Clear();
        UIUtil.SetButtonName(button_Search, 930786);
    }

    public override void Clear()
    {
        if (null != uiScrollRect)
        {
            uiScrollRect.RemoveAll();
        }
        if (lstItem != null)
        {
            lstItem.Clear();
        }
        base.Clear();
    }

    public override bool Shuts()
    {
        OnClose();
        return true;
    }

    /// <summary>
    /// Only activation opens the frame; deactivation leaves the frame alone.
    /// </summary>
    public override void SetActive(bool value)
    {
        base.SetActive(value);
        if (value && null != uiFrame)
        {
            uiFrame.Open();
        }
    }

    // 설정
    public void Apply(int selCardTID)
    {
        SetSearch();
        SetAll(selCardTID);
        SetList(selCardTID);
    }

    // 검색 조건 설정하기
    private void SetSearch()
    {
        if (searchInfo != null)
        {
            searchInfo.Clear();
        }

        // The button is usable only when at least one interest card exists, shown as GrayScale3
        // when enabled and GrayScale4 when not.
        UIUtil.SetButtonEnabled(button_Search, !interestMgr.isEmptyInterest);
        ColorSetter.SetColor(button_Search.gameObject, !interestMgr.isEmptyInterest == true ? ColorSetter.State.GrayScale3 : ColorSetter.State.GrayScale4);
    }

    // 전체 넣기
    private void SetAll(int selCardTID)
    {
        if (null != uiAll)
        {
            uiAll.Apply(0,selCardTID, !interestMgr.isEmptyInterest);
        }
    }

    // 관심있는 선수 리스트 만들기
    private void SetList(int selCardTID)
    {
        // Adds one row per interest card TID, in list order.
        for (int i = 0; i < interestMgr.lstInterest.Count; i++)
        {
            AddItem(interestMgr.lstInterest[i], selCardTID);
        }
    }

    private void AddItem(int cardTID, int selCardTID)
    {
        MyClubAuctionInterestSlotUI script = uiScrollRect.AddItem<MyClubAuctionInterestSlotUI>();
        if (null != script)
        {
            script.onClickSelect = OnClickSlot;
            script.onClickCancel = OnClickCancel;
            // Every list row is applied with true, while the 'all' row gets whether the interest
            // list is non-empty.
            script.Apply(cardTID, selCardTID, true);
            lstItem.Add(script);
        }
    }

    // 슬롯 클릭
    private void OnClickSlot(int cardTID)
    {
        // Rows are adjusted before the confirm box, so the selection shows even if the user
        // cancels.
        Adjust_Slot(cardTID);

        string name = string.Empty;
        // A TID above 0 builds the card to compose the prompt name, and a card that cannot be
        // built returns without a prompt after the rows are already adjusted. Zero or below uses
        // the 'all' string.
        if (0 < cardTID)
        {
            PlayerBase pb = PlayerFactory.BuildNewCard(cardTID);
            if (pb == null)
            {
                return;
            }
            PlayerDefineKindData kind = PlayerDefineKindTBL.GetData(pb.cardKindTID);
            if (kind == null)
            {
                // Without a kind row, the name is the two-digit year and name; with one, the kind
                // name goes on its own line above. For example, kind K, year 2019 and name N give
                // K, a newline, then '19 N.
                name = string.Format("'{0} {1}", pb.year % 100, pb.name);
            }
            else
            {
                name = string.Format("{0}\n'{1} {2}", kind.name, pb.year % 100, pb.name);
            }
        }
        else
        {
            name = Manage.Utility.GetString(930785);
        }
        MessageBoxUI.Open(MsgType.OkCancel, delegate (MsgID msgID)
        {
            if (msgID == MsgID.Ok)
            {
                // Only 0 expands to the whole interest list; any other TID searches for that
                // single card.
                if (cardTID == 0)
                {
                    OnSettingSearch(interestMgr.lstInterest);
                }
                else
                {
                    List<int> lst = new List<int>();
                    lst.Add(cardTID);
                    OnSettingSearch(lst);
                }
                if (null != onClickSell)
                {
                    onClickSell(searchInfo);
                }
                // OnClose clears searchInfo right after the callback, so onClickSell must use the
                // info before it returns.
                OnClose();
            }
        },
        Manage.Utility.GetStringFormat(930820, name));
    }

    private void Adjust_Slot(int cardTID)
    {
        if (null != uiAll)
        {
            uiAll.Adjust(cardTID);
        }
        for (int j = 0; j < lstItem.Count; j++)
        {
            lstItem[j].Adjust(cardTID);
        }
    }

    /// <summary>
    /// lstRes is emptied first, so only the chosen cards are searched. Sell types 0 and 1 are both
    /// added.
    /// </summary>
    private void OnSettingSearch(List<int> lst)
    {
        if (searchInfo == null)
        {
            return;
        }
        searchInfo.lstRes.Clear();
        for (int i = 0; i < lst.Count; i++)
        {
            searchInfo.lstRes.Add(lst[i]);
        }

        for (byte i = 0; i < 2; i++)
        {
            searchInfo.lstsellType.Add(i);
        }
    }

    /// <summary>
    /// Forwards the TID and then closes the panel, so a cancel from any row ends the selection.
    /// </summary>
    private void OnClickCancel(int cardTID)
    {
        if (null != onClickCancel)
        {
            onClickCancel(cardTID);
        }

        OnClose();
    }

    public void OnClickClose()
    {
        OnClose();
    }

    /// <summary>
    /// OnClose does not deactivate the panel; this does.
    /// </summary>
    public void OnCloseComplete()
    {
        SetActive(false);
    }

    public void OnClose()
    {
        if (null != uiFrame)
        {
            uiFrame.Close();
        }
        if (null != uiScrollRect)
        {
            uiScrollRect.RemoveAll();
        }
        if (lstItem != null)
        {
            lstItem.Clear();
        }
        // searchInfo is dereferenced without a check, so OnClose relies on Init having created it.
        searchInfo.Clear();
    }
}
