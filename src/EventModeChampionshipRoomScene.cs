/*
 * Championship room sub-scene. On entry it wires ten UI callbacks to local handlers. While
 * connected to the championship server it requests room info; otherwise a non-member's UI is
 * applied at once and club info is requested. Every frame, Execute watches for a non-member in a
 * room that is not playing whose join block timer has expired; it then sets isExpireTime, stops
 * further updates and offers a way back. Exit removes the refresh actions, tells the server the
 * scene was left and deactivates the UI.
 */
using System;
using UnityEngine;

public class EventModeChampionshipRoomScene : EventModeSubScene, IScene
{
    public EventModeChampionshipRoomSceneUI subSceneUI { get; private set; } = null;

    private NetworkManager netMgr { get { return NetworkManager.Inst; } }

    public bool isExpireTime { get; set; } = false;

    //---------------------------------------------------------------------------------------

    public EventModeChampionshipRoomScene(EventModeScene _scene, EventModeSubScene.Type _type, bool bRootScene, bool bBackScene)
    : base(_scene, _type, bRootScene, bBackScene)
    { }

    public override void Enter()
    {
        base.Enter();
        Initialize();

        // The same action is registered under ids 3 and 1; Exit removes both by id.
        RefreshUI.Add(RefershAction, 3);        //< 룸 시간 갱신 체크
        RefreshUI.Add(RefershAction, 1);
    }

    public override void Execute()
    {
        // Once isExpireTime is set, even base.Execute is skipped, so the expiry notice below opens
        // only once.
        if (isExpireTime) { return; }

        base.Execute();

        bool isJoinRoom = champMgr.isJoinRoom;
        bool isPlaying = champMgr.roomInfo.isPlaying;
        var blockExpireTime = champMgr.roomInfo.joinBlockTimer;
        // For example, a visitor (not joined) viewing a room that is not playing, once
        // joinBlockTimer expires, gets notice 950106.
        if (false == isJoinRoom && false == isPlaying && true == blockExpireTime.isExpire)
        {
            isExpireTime = true;
            // Confirming the notice calls Back, which for a non-member goes to the custom lobby.
            MessageBoxUI.Open(MsgType.Ok, (msgID) => { Back(); }, Manage.Utility.GetString(950106), null);
        }

    }

    public override void Exit()
    {
        RefreshUI.Remove(3);            //< 룸 시간 갱신 체크 제거
        RefreshUI.Remove(1);
        //★ 대회서버 셋업
        if (netMgr.IsConnected(SERVER_TYPE.CHAMPSERVER))
        {
            // The scene-out notice is sent only while the championship server is connected.
            sceneProtocol.OnSend_N_CHAMP_SCENE_OUT();
        }
        //★ 대회서버 처리 끝

        if (subSceneUI != null)
        {
            sceneUI.InactiveSubSceneUI<EventModeChampionshipRoomSceneUI>(EventModeSceneUI.UIType.ChampionshipRoom);
            subSceneUI = null;
        }

        base.Exit();
    }

    public override bool Back()
    {
        // Members return to the event main menu and visitors to the custom lobby; both changes
        // pass false.
        if (champMgr.isJoinRoom)
        {
            scene.ChangeSubScene(EventModeSubScene.Type.MainMenu, false);
        }
        else
        {
            scene.ChangeSubScene(EventModeSubScene.Type.ChampCustomLobby, false);
        }
        return true;
    }

    public override void Adjust()
    {
        base.Adjust();
    }

    #region ISense
    public bool OnBack()
    {
        // The IScene handlers report nothing handled; back is processed through Back.
        return false;
    }

    public bool OnMove(int subScene, int subTab)
    {
        return false;
    }
    #endregion

    private bool Initialize()
    {
        subSceneUI = sceneUI.ActiveSubSceneUI<EventModeChampionshipRoomSceneUI>(EventModeSceneUI.UIType.ChampionshipRoom, false);
        if (null != subSceneUI)
        {
            subSceneUI.onJoinMember = OnJoinMember;
            subSceneUI.onUserDetail = OnUserDetail;
            subSceneUI.onDetailRewardPopup = OnDetailRewardPopup;
            subSceneUI.onRuleView = OnDetailRulePopup;
            subSceneUI.onLineupPopup = OnLineupPopup;
            subSceneUI.onSchedule = OnSchedule;
            subSceneUI.onUserInvite = OnUserInvite;
            subSceneUI.onCheatTool = OnCheatTool;
            subSceneUI.onMatchStart = OnMatchStart;
            subSceneUI.onForceStart = OnForceStart;
        }

        MainTopUI.Active(950097);

        // When connected, the UI is not applied here; this path only sends the room-info request.
        if (NetworkManager.Inst.IsConnected(SERVER_TYPE.CHAMPSERVER))
        {
            OnSendRoomInfo();
        }
        else
        {
            if (false == champMgr.isJoinRoom)
            {
                // A round timer that has already expired sets isExpireTime straight away, so
                // Execute's block-timer check never runs for this visit.
                isExpireTime = champMgr.roomInfo.roundTimer.isExpire;
                subSceneUI.SetActive(true);
                subSceneUI.Apply();
                // The visitor's team too, the club's, as a member's room info has it applied (the
                // lineup box shows it).
                sceneProtocol.OnSend_R_CHAMP_USER_MYCLUB_INFO();
            }
        }

        return true;
    }

    private void OnJoinMember(int roomID)
    {
        //★ 대회서버 셋업
        sceneProtocol.OnSend_R_CHAMP_JOIN(roomID);
        //★ 대회서버 처리 끝
    }

    private void OnUserDetail(int accountID, int divisionNo)
    {
        sceneProtocol.OnSend_R_VERSUS_USER_LINEUP(accountID);
    }

    private void OnDetailRewardPopup()
    {
        scene.OnDetailReward();
    }

    private void OnDetailRulePopup()
    {
        // The rule popup reads the inning option row chosen in the room's settings.
        var ruleData = ChampionshipInningOptionTBL.GetData(champMgr.roomInfo.roomSetInfo.inningOptionTID);

        EventModeChampionshipHelpBoxUI.SetInfo info = new EventModeChampionshipHelpBoxUI.SetInfo();
        // The total time is the sum of shutdown and single-play time, e.g. 30 + 60 gives 90.
        info.maxTime = ruleData.shutdownTime + ruleData.singlePlayTime;
        info.shutdownTime = ruleData.shutdownTime;
        info.singlePlayTime = ruleData.singlePlayTime;
        info.currentPageType = EventModeChampionshipHelpBoxUI.PageType.BaseRule;
        EventModeChampionshipHelpBoxUI.Open(info);
    }

    private void OnLineupPopup()
    {
        (scene as EventModeScene).OnLineupPopup();
    }

    private void OnSwapPlayer(Roster roster, int srcUID, RosterType srcRoster, int dstUID, RosterType dstRoster)
    {
        (scene as EventModeScene).OnSwapPlayer(roster, srcUID, srcRoster, dstUID, dstRoster);
    }

    private void OnSchedule()
    {
        // The shared set-info is reset before the three callbacks are assigned, and Open is called
        // whether or not it was found.
        var setInfoData = EventModeChampionshipScheduleBoxUI.GetSetInfo();
        if (setInfoData != null)
        {
            setInfoData.Reset();
            setInfoData.onLineupView = OnLineupPopup;
            setInfoData.onRewardView = OnDetailRewardPopup;
            setInfoData.onRuleView = OnDetailRulePopup;
        }
        EventModeChampionshipScheduleBoxUI.Open(setInfoData);
    }

    private void OnMatchStart(bool isReady)
    {
        // The user's match is looked up by seed number and current round; if none is found, an
        // error is logged and the editor is paused.
        var myMatch = champMgr.schedule.FindUserMatch(champMgr.userInfo.seedNo, champMgr.curRoundNo);
        if(myMatch == null)
        {
            Debug.LogError("!!---- ERROR ----!!");
            Debug.Break();
            return;
        }
        // The ready flag is cleared before the request goes out, whatever state the match is in.
        champMgr.userInfo.isReady = false;
        switch (myMatch.matchState)
        {
            // Wait sends a start request. Playing asks for confirmation and sends continue only on
            // OK. End shows notice 950075. Any other state does nothing.
            case EventMode.Championship.MatchState.Wait:
                sceneProtocol.OnSend_R_CHAMP_MATCH_START(isReady);
                break;
            case EventMode.Championship.MatchState.Playing:
                MessageBoxUI.Open(MsgType.OkCancel, (msgID) =>
                {
                    if (MsgID.Cancel == msgID) { return; }

                    sceneProtocol.OnSend_R_CHAMP_MATCH_CONTINUE(isReady);
                }, Manage.Utility.GetStringFormat(950074), Manage.Utility.GetStringFormat(950073));
                break;
            case EventMode.Championship.MatchState.End:
                MessageBoxUI.Open(MsgType.Ok, 950075);
                break;
        }
    }

    private void OnForceStart()
    {
        // A forced start is refused below the minimum member count, e.g. 3 members with a minimum
        // of 4 shows 950135 and sends nothing.
        if (champMgr.roomInfo.memberCount < champMgr.roomInfo.minMemberCount)
        {
            MessageBoxUI.Open(MsgType.Ok, 950135);
            return;
        }

        sceneProtocol.OnSend_N_CHAMP_TOURNAMENT_START();
    }

    public void OnCheatTool()
    {
        EventModeChampionshipCheatBoxUI.Open();
    }

    public void OnUserInvite()
    {
        FriendInviteBoxUI.SetInfo setInfo = new FriendInviteBoxUI.SetInfo();
        setInfo.curMainTab = FriendInviteBoxUI.MainTab.Friend;
        setInfo.inviteType = FriendInviteBoxUI.InviteType.Championship;
        FriendInviteBoxUI.Open(setInfo);
    }

    /// <summary>
    /// Members refresh by asking the server for room info; visitors only redraw the UI from local
    /// data.
    /// </summary>
    void RefershAction()
    {
        if (champMgr.isJoinRoom)
        {
            OnSendRoomInfo();
        }
        else
        {
            subSceneUI.Refresh();
        }
    }
    

    public void OnSendRoomInfo()
    {
        // Without a championship server connection no request is sent.
        if (NetworkManager.Inst.IsConnected(SERVER_TYPE.CHAMPSERVER))
        {
            sceneProtocol.OnSend_R_CHAMP_INFO();
        }
    }
}
