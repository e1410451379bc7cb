/*
 * Shows the championship end-result popup: the room, the player's own result line and reward, and
 * the names and rewards of the top two users. Open gets or creates the box through MainUI, then
 * Apply stores the SetInfo and runs the room, result-line, names and reward steps in that order.
 * Every step reads the stored setInfo, and so does ClosePopup, which clears the box, hides it and
 * then calls setInfo.onClose. Close, Shuts and both button handlers all go through ClosePopup.
 * GetSetInfo hands back the live box's SetInfo, or a fresh empty one.
 */
using Utility = Manage.Utility;
using Manage;
using EventMode;
using EventMode.Championship;
using UnityEngine;
using UnityEngine.UI;
using Unit;

public class EventModeChampionshipEndResultBoxUI : UIBase
{
    [SerializeField]
    private Text            text_RoomNumber;
    [SerializeField]
    private Text            text_RoomTitle;
    [SerializeField]
    private Text            text_PromoterTitle;
    [SerializeField]
    private Text            text_PromoterName;
    [SerializeField]
    private Text            text_MyLevelUserName;
    [SerializeField]
    private Text            text_MyRound;
    [SerializeField]
    private Text            text_WinnerUserName;
    [SerializeField]
    private Text            text_WinnerGoldCount;
    [SerializeField]
    private Text            text_SecondWinnerUserName;
    [SerializeField]
    private Text            text_SecondWinnerGoldount;
    [SerializeField]
    private Text            text_MyGoldount;
    [SerializeField]
    private Button          button_Ok;

    [SerializeField]
    private GameObject      go_Reward;
    [SerializeField]
    private GameObject      go_NonReward;
    [SerializeField]
    private GameObject      go_WinnerReward;
    [SerializeField]
    private GameObject      go_SemiReward;

    [SerializeField]
    private PopupFrameUI    popupFrameUI;
    [SerializeField]
    private UnitStringUI    unitStringUI;

    /// <summary>
    /// Gap added after the room number's preferred width when the room title is placed to its
    /// right.
    /// </summary>
    [SerializeField]
    private int             roomNumTitleInterval;

    /// <summary>
    /// Assigned by Apply and read by every Apply step and by ClosePopup for its onClose callback.
    /// </summary>
    public EventMode.Championship.EndResult.SetInfo setInfo;

    // -------------------------------------------------------------------
    public static EventModeChampionshipEndResultBoxUI Open(EventMode.Championship.EndResult.SetInfo setInfo)
    {
        if (null == setInfo)
        {
            return null;
        }

        // The box comes from MainUI.ActiveUI with its resource path, and Apply runs only when a
        // box is returned.
        EventModeChampionshipEndResultBoxUI ui = MainUI.ActiveUI<EventModeChampionshipEndResultBoxUI>( UI.EventModeChampionshipEndResultBoxUI, 
                                                                        new UIResc("EventMode", "Championship", "EventModeChampionshipEndResultBoxUI"),920,false,false);
        if (null != ui)
        {
            ui.Apply(setInfo);
        }
        ui.SetActive(true);

        return null;
    }

    public static EventMode.Championship.EndResult.SetInfo GetSetInfo()
    {
        EventModeChampionshipEndResultBoxUI ui = MainUI.GetUI<EventModeChampionshipEndResultBoxUI>(UI.EventModeChampionshipEndResultBoxUI);
        if (null != ui)
        {
            var setInfo = ui.setInfo;
            // GetSetInfo never returns null: if there is no box, or the box has no SetInfo yet, a
            // new default SetInfo comes back.
            return null == setInfo ? new EventMode.Championship.EndResult.SetInfo() : setInfo;
        }

        return new EventMode.Championship.EndResult.SetInfo();
    }

    public static void Close()
    {
        EventModeChampionshipEndResultBoxUI ui = MainUI.GetUI<EventModeChampionshipEndResultBoxUI>(UI.EventModeChampionshipEndResultBoxUI);
        if (null != ui)
        {
            ui.ClosePopup();
        }
    }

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

        // These fixed labels and the title do not depend on setInfo, so they are set here and not
        // in Apply.
        popupFrameUI.SetTitle(950552);
        UnitStringUI.Set(unitStringUI, (int)TextUnitType.FANTASY_TITLE_LEVEL_GONGDAN_CHNMP_4  , 950562);
        UnitStringUI.Set(unitStringUI, (int)TextUnitType.FANTASY_TITLE_LEVEL_GONGDAN_CHNMP_3  , 900501);
        UnitStringUI.Set(unitStringUI, (int)TextUnitType.FANTASY_TITLE_LEVEL_GONGDAN_CHNMP_2  , 950553);
        UnitStringUI.Set(unitStringUI, (int)TextUnitType.FANTASY_TITLE_LEVEL_GONGDAN_CHNMP_1  , 950554);
        UnitStringUI.Set(unitStringUI, (int)TextUnitType.FANTASY_TITLE_REWARD_GONGDAN_CHNMP_1, 950022);
        UnitStringUI.Set(unitStringUI, (int)TextUnitType.FANTASY_TITLE_REWARD_GONGDAN_CHNMP_2, 950023);
        UnitStringUI.Set(unitStringUI, (int)TextUnitType.FANTASY_TITLE_REWARD_GONGDAN_CHNMP_3, 950043);
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override bool Shuts()
    {
        // Closes the same way the buttons do, so onClose fires here too, then returns true.
        ClosePopup();
        return true;
    }
    // -------------------------------------------------------------------
    public void Apply(EventMode.Championship.EndResult.SetInfo setInfo)
    {
        // setInfo must be stored first, because each Apply step reads this.setInfo and not a
        // parameter.
        this.setInfo = setInfo;
        ApplyRoomInfo();
        ApplyProcessionResultNotify();
        ApplyMVPs();
        ApplyRewardItem();
    }

    public void ClosePopup()
    {
        Clear();

        SetActive(false);

        // onClose runs after the box is hidden, so the callback sees it inactive.
        if (null != setInfo.onClose)
        {
            setInfo.onClose();
        }
    }

    // -------------------------------------------------------------------
    private void ApplyRoomInfo()
    {
        // The title stays hidden while it is moved and is shown again once it is in place.
        UIUtil.SetActive(text_RoomTitle, false);

        UIUtil.SetText(text_RoomNumber, Utility.GetStringFormat(950018, setInfo.roomNumber));
        UIUtil.SetText(text_RoomTitle, setInfo.roomTitle);
        UIUtil.SetText(text_PromoterName, setInfo.promoterName);
        
        // preferredWidth is measured after the number text is set. For example, a number at x=100
        // with width 60 and interval 10 puts the title at x=170.
        var pos = text_RoomNumber.rectTransform.anchoredPosition;
        pos.x += (text_RoomNumber.preferredWidth + roomNumTitleInterval);
        text_RoomTitle.rectTransform.anchoredPosition = pos;

        UIUtil.SetActive(text_RoomTitle, true);
    }

    private void ApplyProcessionResultNotify()
    {
        // tid picks the text for the player's result line. rewardItemCount stays 0 unless the
        // player is the winner or the second winner.
        int tid = 0;
        long rewardItemCount = 0;

        // An advancing player shows the winner's or the second winner's reward if flagged as such,
        // and no reward otherwise.
        if (setInfo.isAdvance)
        {
            if (setInfo.isWinner)
            {   
                tid = 950558; 
                rewardItemCount = setInfo.winnerUserInfo.rewardItemCount;
            }
            else if(setInfo.isSecondWinner)
            {
                tid = 950559;
                rewardItemCount = setInfo.secondWinnerUserInfo.rewardItemCount;
            }
            else
            {
                tid = 950556;
            }
        }
        else
        {
            // When not advancing and totalRound is 2, the text has no reward.
            if (setInfo.totalRound == 2)
            {
                tid = 950079;
            }
            else
            {
                tid = !setInfo.isSecondWinner ? 950557 : 950559;
                // So marked (a one-round event's final lost), it shows the second winner's reward.
                if (setInfo.isSecondWinner) rewardItemCount = setInfo.secondWinnerUserInfo.rewardItemCount;
            }
        }

        // 우승.
        if (setInfo.roundOf == 1 ||
            setInfo.roundOf == 0)
        {
            UIUtil.SetText(text_MyRound, Utility.GetString(tid));     
        }
        // N라운드 진출에 실패하였습니다!
        else
        {
            // When totalRound is 2, a player who did not advance gets text 950040 as the argument
            // in place of a round number.
            if (setInfo.totalRound == 2)
            {
                string tidString = Utility.GetString(950040);
                UIUtil.SetText(text_MyRound, 
                    Utility.GetStringFormat(tid, (!setInfo.isAdvance ? tidString : setInfo.roundOf.ToString())));
            }
            else
            {
                // Integer division: roundOf 8 without advancing formats 4; with advancing it
                // formats 8.
                UIUtil.SetText(text_MyRound, 
                    Utility.GetStringFormat(tid, (!setInfo.isAdvance ? (setInfo.roundOf / 2) : setInfo.roundOf)));
            }
        }

        // Exactly one of go_Reward and go_NonReward is active; a zero or negative count shows
        // go_NonReward.
        UIUtil.SetActive(go_Reward, rewardItemCount > 0);
        UIUtil.SetActive(go_NonReward, rewardItemCount <= 0);
        // "{0:n0}" adds group separators and drops decimals, so 12345 prints as "12,345" under a
        // comma-grouping culture.
        UIUtil.SetText(text_MyGoldount, string.Format("{0:n0}", rewardItemCount));    
    }

    private void ApplyRewardItem()
    {
        // Each reward group shows only when that user's count is positive, apart from the player's
        // own result.
        UIUtil.SetActive(go_WinnerReward, setInfo.winnerUserInfo.rewardItemCount > 0);
        UIUtil.SetActive(go_SemiReward, setInfo.secondWinnerUserInfo.rewardItemCount > 0);

        // The player's own name comes from the UserInfo singleton, not from setInfo.
        UIUtil.SetText(text_MyLevelUserName, Singleton<UserInfo>.Inst.accountName);
        UIUtil.SetText(text_SecondWinnerGoldount, string.Format("{0:n0}", setInfo.secondWinnerUserInfo.rewardItemCount));    
        UIUtil.SetText(text_WinnerGoldCount, string.Format("{0:n0}", setInfo.winnerUserInfo.rewardItemCount));    
    }

    private void ApplyMVPs()
    {
        ApplyMVPUnit(text_WinnerUserName, setInfo.winnerUserInfo);        
        ApplyMVPUnit(text_SecondWinnerUserName, setInfo.secondWinnerUserInfo);        
    }

    private void ApplyMVPUnit(Text text_UserName, EventMode.Championship.EndResult.MVPInfo mvpItemInfo)
    {
        // Text 950061 takes the account level first and the account name second.
        UIUtil.SetText(text_UserName, Utility.GetStringFormat(950061,mvpItemInfo.accountLevel,mvpItemInfo.accountName));
    }

    // -------------------------------------------------------------------
    public void OnClickClose()
    {
        // Close and OK behave the same way; both run the full ClosePopup path.
        ClosePopup();
    }

    public void OnClickOk()
    {
        ClosePopup();
    }
}
