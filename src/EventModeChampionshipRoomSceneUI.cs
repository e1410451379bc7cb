/*
 * Drives the championship room screen from the championship state held by the EventModeManager
 * singleton. Init must run first: it fills the fixed labels, prepares the room info and member
 * panels, and routes member taps into onUserDetail. Apply and Refresh then redraw the room info
 * panel, the member list, one-shot popups, the menu buttons and the game button. Update polls
 * every frame so the screen redraws when the join-block timer expires or the play state changes.
 * Every click handler only forwards to a public Action property that a controller assigns, and
 * does nothing while that property is unset.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Gong.UI;
using Unit;
using Manage.Emblem;

public class EventModeChampionshipRoomSceneUI : UIBase {
    /// <summary>
    /// Init fills slots 0 to 4 with fixed string-table entries.
    /// </summary>
    [SerializeField] private UnitStringUI unit_Strings = null; // index : 0~4

    [SerializeField] private EventModeCustomChampRoomUI ui_RoomInfo = null;
    [SerializeField] private EventModeCustomChampUserUI ui_RoomMembers = null;
    [SerializeField] private Button button_Lineup = null;
    [SerializeField] private Button button_Schedule = null;
    [SerializeField] private Button button_Reward = null;
    [SerializeField] private Button button_Rule = null;
    [SerializeField] private Button button_CheatTool = null;
    [SerializeField] private UIButton button_JoinRoom = null;
    [SerializeField] private UILabel text_JoinRoom = null;
    [SerializeField] private GameObject go_FeeTypeGroup = null;
    [SerializeField] private UISprite image_Gold = null;
    [SerializeField] private UISprite image_Cash = null;
    [SerializeField] private RectTransform rt_LayoutGrid = null;
    [SerializeField] private UIButton button_ForceStart = null;
    [SerializeField] private UIButton button_MatchStart = null;
    [SerializeField] private UILabel text_MatchStart = null;

    /// <summary>
    /// Receives the room ID taken from champMgr when the join button is clicked.
    /// </summary>
    public Action<int> onJoinMember { get; set; }                       // 입장
    public Action onDetailRewardPopup { get; set; }                     // 보상 상세
    public Action onLineupPopup { get; set; }                           // 출전 명부
    public Action onSchedule { get; set; }                              // 편성표
    public Action onUserInvite { get; set; }                            // 친구 초대
    public Action onCheatTool { get; set; }                             // 치트 (임시로 지워둠)
    /// <summary>
    /// Receives a member's account ID and division number, forwarded from the member list panel.
    /// </summary>
    public Action<int, int> onUserDetail { get; set; }                  // 유저 조회 정보
    /// <summary>
    /// Receives the toggled ready flag, which is true when the user was not yet ready.
    /// </summary>
    public Action<bool> onMatchStart { get; set; }                      // 경기 시작
    public Action onRuleView { get; set; }                              // 규정
    public Action onForceStart { get; set; }                            // 강제 시작

    private EventModeManager eventModeMgr { get { return Singleton<EventModeManager>.Inst; } }
    private EventMode.ChampionshipManager champMgr { get { return eventModeMgr.champMgr; } }

    /// <summary>
    /// Reset to false by Init and set only by OnLoadCompleteRoster; it gates the lineup button.
    /// </summary>
    private bool isLoadRoster;
    private int curUserIdx;
    /// <summary>
    /// Latches that the join-block timer has already expired, so Update calls Refresh only once for
    /// that event rather than on every frame.
    /// </summary>
    private bool isJoinExpire;

    private int curPageNo = 1;
    private int maxPageNo = 1;

    #region Base

    /// <summary>
    /// Base init runs before the child panels are initialised, and member taps are routed through
    /// OnUserDetail to whatever onUserDetail holds at tap time.
    /// </summary>
    public override void Init() {
        base.Init();

        InitString();

        isLoadRoster = false;

        if (null != ui_RoomInfo) {
            ui_RoomInfo.Init();
        }
        if (null != ui_RoomMembers) {
            ui_RoomMembers.Init();
            ui_RoomMembers.onUserDetail = OnUserDetail;
        }
    }
    /// <summary>
    /// Polls every frame. The timer text is always updated, while a full Refresh happens only on
    /// the frame the join-block timer first expires or when UpdatePlayState reports a change. Both
    /// can fire in the same frame and cause two refreshes.
    /// </summary>
    private void Update() {
        RefreshTimer();
        if (!isJoinExpire) {
            if (champMgr.roomInfo.joinBlockTimer.isExpire) {
                isJoinExpire = true;
                Refresh();
            }
        }

        if (champMgr.UpdatePlayState()) {
            Refresh();
        }
    }

    /// <summary>
    /// Seeds the latch from the timer's current state. If the room opens after the join block has
    /// already expired, Update therefore does not trigger an extra Refresh.
    /// </summary>
    public void Apply() {
        isJoinExpire = champMgr.roomInfo.joinBlockTimer.isExpire;
        if (null != ui_RoomInfo) {
            ui_RoomInfo.Apply();
        }
        if (null != ui_RoomMembers) {
            ui_RoomMembers.Refresh();
        }
        ShowPopups();

        RefreshMenuButton();
        RefreshGameButton();
    }
    /// <summary>
    /// Does the same redraw as Apply but leaves the expiry latch alone, and also updates the timer
    /// text.
    /// </summary>
    public void Refresh() {
        if (null != ui_RoomInfo) {
            ui_RoomInfo.Apply();
        }
        if (null != ui_RoomMembers) {
            ui_RoomMembers.Refresh();
        }
        ShowPopups();

        RefreshMenuButton();
        RefreshGameButton();
        RefreshTimer();
    }

    private void InitString() {
        unit_Strings.Set(0, 950035);    // 방장 강제시작
        unit_Strings.Set(1, 950036);    // 경기중입니다.
        unit_Strings.Set(2, 950037);    // 최소 인원이 충족하지 않습니다.
        unit_Strings.Set(3, 950081);    // 경기 진행중
        unit_Strings.Set(4, 950134);    // 상대의 준비를 기다려주세요
    }

    /// <summary>
    /// Lineup needs the user in the room with the roster loaded. Schedule needs the user in the
    /// room and the championship playing. Reward and rule are always enabled, and the cheat button
    /// is always hidden.
    /// </summary>
    private void RefreshMenuButton() {
        bool isJoin = champMgr.isJoinRoom;
        UIUtil.SetButtonEnabled(button_Lineup, isJoin && isLoadRoster);
        UIUtil.SetButtonEnabled(button_Schedule, isJoin && champMgr.isPlaying);
        UIUtil.SetButtonEnabled(button_Reward, true);
        UIUtil.SetButtonEnabled(button_Rule, true);
        UIUtil.SetActive(button_CheatTool, false);
    }
    /// <summary>
    /// Picks which of the join, force-start and match-start buttons is shown, and what they say,
    /// from whether the championship is playing, whether the user joined and whether they are the
    /// room manager.
    /// </summary>
    private void RefreshGameButton() {
        bool isJoin = champMgr.isJoinRoom;                                      // 내가 방에 입장중? (나간 경우는 false)
        bool isPlaying = champMgr.roomInfo.isPlaying;                           // 방장이 시작 했나요?
        bool isManager = champMgr.roomInfo.IsManager(Singleton<UserInfo>.Inst.accountID);   // 내가 방장인가요?
        // For example, with a minimum of 4 and 3 members this is false, so the manager's
        // force-start button stays visible but disabled.
        bool isMinCount = champMgr.roomInfo.minMemberCount <= champMgr.roomInfo.memberCount;

        // Before play starts, the join button is only for users who are neither joined nor the
        // manager. Force start is only for the manager, and match start stays hidden.
        if (!isPlaying) {
            UIUtil.SetActive(button_JoinRoom, !isJoin && !isManager);
            if (!isJoin && !isManager) {
                int fee = champMgr.roomInfo.joinFee;
                MoneyType feeType = champMgr.roomInfo.joinFeeType;
                // A fee of zero or less shows the free-entry text and hides the currency icons.
                // Otherwise the formatted fee is shown with the gold or cash icon matching
                // joinFeeType. Any other type hides both icons.
                if (fee <= 0) {
                    UIUtil.SetText(text_JoinRoom, 950115);  // 무료 입장
                    UIUtil.SetActive(go_FeeTypeGroup, false);
                } else {
                    UIUtil.SetText(text_JoinRoom, 950031, Manage.Utility.GetNumberString(fee));     // 참가비    x {0}
                    UIUtil.SetActive(go_FeeTypeGroup, true);
                    UIUtil.SetActive(image_Gold, feeType == MoneyType.Gold);
                    UIUtil.SetActive(image_Cash, feeType == MoneyType.Cash);
                }
                UIUtil.SetButtonEnabled(button_JoinRoom, !champMgr.isJoinRoom);
                // Rebuilds the grid in the same frame, so its size follows the label and icon
                // changes just made.
                LayoutRebuilder.ForceRebuildLayoutImmediate(rt_LayoutGrid); 
            }
            UIUtil.SetActive(button_ForceStart, isManager);
            if (isManager) {
                UIUtil.SetButtonEnabled(button_ForceStart, isMinCount);
            }
            UIUtil.SetActive(button_MatchStart, false);
        } else {
            // During play a user who is not in the room sees none of the three buttons. A joined
            // user sees only the match-start button.
            if (!isJoin) {
                UIUtil.SetActive(button_JoinRoom, false);
                UIUtil.SetActive(button_ForceStart, false);
                UIUtil.SetActive(button_MatchStart, false);
            } else {
                UIUtil.SetActive(button_JoinRoom, false);
                UIUtil.SetActive(button_ForceStart, false);
                UIUtil.SetActive(button_MatchStart, isJoin);

                // The user's round is behind the current round, so the label names the round after
                // the user's and the button is disabled.
                if (champMgr.userInfo.roundNo < champMgr.curRoundNo) {
                    int nextRoundOf = EventMode.Utility.GetRoundof(champMgr.userInfo.roundNo + 1 // <- 유저의 라운드보다 +1
                                                                 , champMgr.roomInfo.totalRound);
                    UIUtil.SetText(text_MatchStart, 950079, EventMode.Utility.GetChampionshipRoundOfName(nextRoundOf));    // {0} 진행 예정
                    UIUtil.SetButtonEnabled(button_MatchStart, false);
                    return;
                }
                

                // 유저의 매치가 현재 진행중인 경기.
                int curRoundNo = champMgr.curRoundNo;
                int userRoundNo = champMgr.userInfo.roundNo;
                int userSeedNo = (null == champMgr.userInfo) ? 0 : champMgr.userInfo.seedNo;
                // Looks up the user's match in the current round by seed number. Without one, the
                // label reports that the current round is in progress and the button is disabled.
                EventMode.Championship.RoundMatch userMatch = champMgr.schedule.FindUserMatch(userSeedNo, curRoundNo);
                if (userRoundNo < curRoundNo || null == userMatch) {
                    UIUtil.SetText(text_MatchStart, 950067, EventMode.Utility.GetChampionshipRoundOfName(champMgr.curRoundOf));  // {0} 경기 진행 중
                    UIUtil.SetButtonEnabled(button_MatchStart, false);
                    return;
                }

                // From here the label and enabled state follow the user's match state, and for a
                // waiting match also its play state.
                switch (userMatch.matchState) {
                // 경기 대기
                case EventMode.Championship.MatchState.Wait: {
                        switch (userMatch.playState) {
                        // 상대에게 준비를 물어본다.
                        case EventMode.Championship.PlayState.ReadyPlay: {
                                // In ReadyPlay the button stays enabled until the user has
                                // readied. OnClickMatchStart sends the toggled ready flag.
                                if (champMgr.userInfo.isReady) {
                                    UIUtil.SetText(text_MatchStart, 950107);    // 경기 준비중
                                } else {
                                    UIUtil.SetText(text_MatchStart, 950069, EventMode.Utility.GetChampionshipRoundOfName(champMgr.curRoundOf));    // {0} 준비
                                }
                                UIUtil.SetButtonEnabled(button_MatchStart, !champMgr.userInfo.isReady); // 준비 하지 않음
                            }
                            break;
                        // 봇과 진행
                        case EventMode.Championship.PlayState.SinglePlay: {
                                UIUtil.SetText(text_MatchStart, 950032, EventMode.Utility.GetChampionshipRoundOfName(champMgr.curRoundOf));      // {0} 시작
                                UIUtil.SetButtonEnabled(button_MatchStart, true);
                            }
                            break;
                        // 블럭됨.
                        case EventMode.Championship.PlayState.BlockPlay: {
                                UIUtil.SetText(text_MatchStart, 950067, EventMode.Utility.GetChampionshipRoundOfName(champMgr.curRoundOf));   // {0} 경기 진행 중
                                UIUtil.SetButtonEnabled(button_MatchStart, false);
                            }
                            break;
                        }
                    }
                    break;
                // 경기 중
                case EventMode.Championship.MatchState.Playing: {
                        // A match already in play offers reconnection, so the button is enabled.
                        UIUtil.SetText(text_MatchStart, 950033, EventMode.Utility.GetChampionshipRoundOfName(champMgr.curRoundOf));      // {0} 경기 재접속
                        UIUtil.SetButtonEnabled(button_MatchStart, true);
                    }
                    break;
                // 끝남.
                case EventMode.Championship.MatchState.End: {
                        // A finished match shows the upcoming round when the user's round has not
                        // passed the current round. Otherwise it shows the current round as ended.
                        // The button is disabled in both cases.
                        if (champMgr.userInfo.roundNo <= champMgr.curRoundNo) {
                            int nextRoundOf = EventMode.Utility.GetRoundof(champMgr.userInfo.roundNo + 1, champMgr.roomInfo.totalRound); // <- 유저의 라운드보다 +1
                            UIUtil.SetText(text_MatchStart, 950079, EventMode.Utility.GetChampionshipRoundOfName(nextRoundOf));    // {0} 진행 예정
                            UIUtil.SetButtonEnabled(button_MatchStart, false);
                        } else {
                            UIUtil.SetText(text_MatchStart, 950045, EventMode.Utility.GetChampionshipRoundOfName(champMgr.curRoundOf));     // {0} 종료
                            UIUtil.SetButtonEnabled(button_MatchStart, false);
                        }
                    }
                    break;
                }
            }
        }
    }


    private void RefreshTimer() {
        if (null != ui_RoomInfo) {
            ui_RoomInfo.RefreshTimer();
        }
    }
    // 이 화면의 팝업들
    private void ShowPopups() {
        if (!champMgr.isJoinRoom) {
            return;
        }

        // The round-update flag is cleared before the box opens, and the method returns so the
        // unearned-win check waits for a later call.
        if (GameSetting.isChampRoundUpdate) {
            GameSetting.UpdateSetting(SettingType.ChampRoundUpdate, false);
            MessageBoxUI.Open(MsgType.Ok
                            , Manage.Utility.GetStringFormat(950113, EventMode.Utility.GetChampionshipRoundOfName(champMgr.curRoundOf))  // {0}가 진행 예정입니다.
                            , 0f);
            return;
        }

        // 1라운드 이후는 팝업 보여 주지 않음.
        if (1 < champMgr.curRoundNo) {
            return;
        }

        // 32강 팝업
        EventMode.Championship.RoundMatch roundMatch = champMgr.schedule.FindUserMatch(champMgr.userInfo.seedNo, 1);
        if (null == roundMatch) {
            return;
        }
        // The round-1 match has ended and the opponent's seed matches no member. The flag is set
        // first so the notice shows once. It names the current round and round 2, and gives the
        // round timer's expiry hour and minute as the next start.
        if (roundMatch.isMatchEnd              // 32강 경기 종료됨.
        &&  !GameSetting.isChampUnearnedWin    // 부전승 체크 안됨
        &&  null == champMgr.memberList.FindBySeedNo(roundMatch.botSeedNo)) {   // 상대가 없음.
            GameSetting.UpdateSetting(SettingType.ChampUnearnedWin, true);
            int curRound = champMgr.curRoundOf;
            int nextRound = EventMode.Utility.GetRoundof(2, champMgr.roomInfo.totalRound);
            DateTime nextRoundTime = champMgr.roomInfo.roundTimer.expireTime;
            MessageBoxUI.Open(MsgType.Ok
                            , Manage.Utility.GetStringFormat(950102, 
                                                             EventMode.Utility.GetChampionshipRoundOfName(curRound),
                                                             EventMode.Utility.GetChampionshipRoundOfName(nextRound),
                                                             nextRoundTime.Hour,
                                                             nextRoundTime.Minute)      // {0}종료{1} 별 부전승 안내, {2}시{3}분 경기진행예정
                            , 0f);
            return;
        }
    }

    /// <summary>
    /// Called when the roster finishes loading. It only redraws the buttons, which is enough to
    /// enable the lineup button.
    /// </summary>
    public void OnLoadCompleteRoster() {
        isLoadRoster = true;
        RefreshMenuButton();
        RefreshGameButton();
    }
    #endregion Base

    #region Action

    private void OnJoinMember(int roomID) {
        if (null != onJoinMember) {
            onJoinMember(roomID);
        }
    }
    private void OnMatchStart(bool isReady) {
        if (null != onMatchStart) {
            onMatchStart(isReady);
        }
    }
    private void OnUserDetail(int accountID, int divisionNo) {
        if (null != onUserDetail) {
            onUserDetail(accountID, divisionNo);
        }
    }

    public void OnOKSound() {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }
    public void OnClickLineup() {
        if (null != onLineupPopup) {
            onLineupPopup();
        }
    }
    public void OnClickDetailReward() {
        if (null != onDetailRewardPopup) {
            onDetailRewardPopup();
        }
    }
    public void OnClickSchedule() {
        if (null != onSchedule) {
            onSchedule();
        }
    }
    public void OnClickUserInvite() {
        if (null != onUserInvite) {
            onUserInvite();
        }
    }
    public void OnClickRule() {
        if (null != onRuleView) {
            onRuleView();
        }
    }
    public void OnClickJoinRoom() {
        if (null != onJoinMember) {
            onJoinMember(champMgr.roomID);
        }
    }
    public void OnClickForceStart() {
        if (null != onForceStart) {
            onForceStart();
        }
    }
    /// <summary>
    /// Sends the inverse of the user's ready flag, so a user who is not ready sends true and a
    /// ready user sends false.
    /// </summary>
    public void OnClickMatchStart() {
        if (null != onMatchStart) {
            onMatchStart(!champMgr.userInfo.isReady);
        }
    }

    public void OnClickCheatTool() {
        if (null != onCheatTool) {
            onCheatTool();
        }
    }
    #endregion Action
}
