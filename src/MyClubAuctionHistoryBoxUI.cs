/*
 * Shows a popup listing auction history entries in a scroll view, with bid and register buttons
 * whose enabled state and column headers depend on which auction sub-scene opened it. Open gets
 * the popup from MainUI, runs Init, then Apply, which sets the frame title, the buttons and the
 * header strings, and rebuilds the list with one MyClubAuctionHistorySlotUI per entry. Only after
 * that are the bid and register callbacks stored. Close, Clear and Shuts all go through
 * OnClickClose, which empties the scroll view before hiding the popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Unit;

public class MyClubAuctionHistoryBoxUI : UIBase
{
    [SerializeField] private PopupFrameUI uiFrame = null;
    [SerializeField] private UnitStringUI stringUIs = null;
    [SerializeField] private Button button_Bid = null;
    [SerializeField] private Button button_Regist = null;
    [SerializeField] private UnitScrollRectUI uiScrollRect = null;

    /// <summary>
    /// Set by Open after Apply; if the caller passes null, OnClickBid does nothing.
    /// </summary>
    public Action onClickBid = null;
    public Action onClickRegist = null;

    public static MyClubAuctionHistoryBoxUI Open(MyClubSubScene.Type type, List<MyClub.AuctionHistory> lst, Action onBid, Action onRegist)
    {
        // When ActiveUI yields null, all setup is skipped and null is returned to the caller.
        MyClubAuctionHistoryBoxUI ret = MainUI.ActiveUI<MyClubAuctionHistoryBoxUI>(UI.MyClubAuctionHistoryBoxUI,
            new UIResc("MyClub", "Contents/MyClubRecruit/Auction", "MyClubAuctionHistoryBoxUI"), 920, true);
        if (null != ret)
        {
            // Init runs on every Open, so the scroll view and frame are reinitialised and the
            // button names reapplied each time the popup is shown.
            ret.Init();
            ret.Apply(type, lst);
            // Assigned after Apply, so each Open replaces any callbacks left from an earlier one.
            ret.onClickBid = onBid;
            ret.onClickRegist = onRegist;
        }
        return ret;
    }

    public static void Close()
    {
        MyClubAuctionHistoryBoxUI ret = MainUI.GetUI<MyClubAuctionHistoryBoxUI>(UI.MyClubAuctionHistoryBoxUI);
        if (null != ret)
        {
            ret.OnClickClose();
        }
    }

    public override void Init()
    {
        base.Init();
        if (null != uiScrollRect)
        {
            uiScrollRect.Init();
        }
        if (null != uiFrame)
        {
            uiFrame.Init();
        }
        UIUtil.SetButtonName(button_Bid, 930792);
        UIUtil.SetButtonName(button_Regist, 930793);
    }

    /// <summary>
    /// Closing first removes the rows and hides the popup before the base teardown runs.
    /// </summary>
    public override void Clear()
    {
        OnClickClose();
        base.Clear();
    }

    public override bool Shuts()
    {
        OnClickClose();
        return true;
    }

    /// <summary>
    /// Calling Apply on a popup that is already open replaces its previous rows, because SetList
    /// rebuilds from scratch.
    /// </summary>
    public void Apply(MyClubSubScene.Type type, List<MyClub.AuctionHistory> lst)
    {
        SetFrame();
        SetButtons(type);
        SetTitle(type);
        SetList(type, lst);
    }

    private void SetFrame()
    {
        if (null != uiFrame)
        {
            uiFrame.SetTitle(930802);
        }
    }

    /// <summary>
    /// Recruit, Interest and Bid disable the bid button and enable register, and Regist does the
    /// reverse. Any other type leaves both buttons as an earlier Apply set them.
    /// </summary>
    private void SetButtons(MyClubSubScene.Type type)
    {
        switch (type)
        {
            case MyClubSubScene.Type.AuctionRecruit:
            case MyClubSubScene.Type.AuctionInterest:
            case MyClubSubScene.Type.AuctionBid:
                if (null != button_Bid)
                {
                    ColorSetterUtil.SetColorSetter_Graphics(button_Bid, ColorSetter.State.Custom1);
                    UIUtil.SetButtonEnabled(button_Bid, false);
                }
                if (null != button_Regist)
                {
                    ColorSetterUtil.SetColorSetter_Graphics(button_Regist, ColorSetter.State.Custom0);
                    UIUtil.SetButtonEnabled(button_Regist, true);
                }
                break;
            case MyClubSubScene.Type.AuctionRegist:
                if (null != button_Bid)
                {
                    ColorSetterUtil.SetColorSetter_Graphics(button_Bid, ColorSetter.State.Custom0);
                    UIUtil.SetButtonEnabled(button_Bid, true);
                }
                if (null != button_Regist)
                {
                    ColorSetterUtil.SetColorSetter_Graphics(button_Regist, ColorSetter.State.Custom1);
                    UIUtil.SetButtonEnabled(button_Regist, false);
                }
                break;
        }
    }

    /// <summary>
    /// Header slots 0 and 1 are the same for every handled type, and slots 2 to 4 differ between
    /// the bid-side types and Regist. Slots 5 and 6 are set for every type, while other types leave
    /// slots 0 to 4 unchanged.
    /// </summary>
    private void SetTitle(MyClubSubScene.Type type)
    {
        switch (type)
        {
            case MyClubSubScene.Type.AuctionRecruit:
            case MyClubSubScene.Type.AuctionInterest:
            case MyClubSubScene.Type.AuctionBid:
                Unit.UnitStringUI.Set(stringUIs, 0, 930794);
                Unit.UnitStringUI.Set(stringUIs, 1, 930795);
                Unit.UnitStringUI.Set(stringUIs, 2, 930796);
                Unit.UnitStringUI.Set(stringUIs, 3, 930797);
                Unit.UnitStringUI.Set(stringUIs, 4, 930798);
                break;
            case MyClubSubScene.Type.AuctionRegist:
                Unit.UnitStringUI.Set(stringUIs, 0, 930794);
                Unit.UnitStringUI.Set(stringUIs, 1, 930795);
                Unit.UnitStringUI.Set(stringUIs, 2, 930799);
                Unit.UnitStringUI.Set(stringUIs, 3, 930800);
                Unit.UnitStringUI.Set(stringUIs, 4, 930801);
                break;
        }

        Unit.UnitStringUI.Set(stringUIs, 5, 930369);
        Unit.UnitStringUI.Set(stringUIs, 6, 930370);
    }

    /// <summary>
    /// Existing rows are removed first, so the list mirrors lst. lst must be non-null, because its
    /// Count is read unconditionally.
    /// </summary>
    private void SetList(MyClubSubScene.Type type, List<MyClub.AuctionHistory> lst)
    {
        if (null != uiScrollRect)
        {
            uiScrollRect.RemoveAll();
        }
        for (int i = 0; i < lst.Count; i++)
        {
            AddItem(type, lst[i]);
        }
        // Runs after all rows are added, so the reset position reflects the new content.
        uiScrollRect.ResetPosition();
    }

    private void AddItem(MyClubSubScene.Type type, MyClub.AuctionHistory history)
    {
        // If the scroll view returns no slot component, the entry is dropped without a row.
        MyClubAuctionHistorySlotUI scriptUI = uiScrollRect.AddItem<MyClubAuctionHistorySlotUI>();
        if (scriptUI != null)
        {
            // The slot hides itself for a null history, so null entries in lst leave hidden rows.
            scriptUI.Apply(type, history);
        }
    }

    public void OnClickBid()
    {
        if (null != onClickBid)
        {
            onClickBid();
        }
    }

    public void OnClickRegist()
    {
        if (null != onClickRegist)
        {
            onClickRegist();
        }
    }

    /// <summary>
    /// Rows are removed before hiding, so no stale entries stay attached while the popup is
    /// inactive.
    /// </summary>
    public void OnClickClose()
    {
        if (null != uiScrollRect)
        {
            uiScrollRect.RemoveAll();
        }
        SetActive(false);
    }
}
