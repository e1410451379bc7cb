/*
 * Renders the championship room panel from the roomInfo of the EventModeManager championship
 * manager. Init must run first to fill the fixed labels. Apply returns early if there is no room
 * info; otherwise it draws the room header, the wait or tournament group with the reward tooltip,
 * and the member-count sliders, then the timer. The owning scene calls RefreshTimer on its own
 * every frame, so only the timer text changes between full Apply calls.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Gong.UI;
using Unit;
using Manage.Emblem;
using System.Text;

public class EventModeCustomChampRoomUI : UIBase {
    /// <summary>
    /// Init fills slots 0 to 6 with fixed string-table entries.
    /// </summary>
    [SerializeField] private UnitStringUI   unit_Strings = null;    // index : 0~6

    [Header("Room Base")]
    [SerializeField] private UILabel    text_RoomNo = null;
    [SerializeField] private UILabel    text_RoomName = null;
    [SerializeField] private UILabel    text_UseDeck = null;
    [SerializeField] private UILabel    text_Inning = null;
    [SerializeField] private UILabel    text_Round = null;
    [SerializeField] private GameObject go_SecretGroup = null;
    [SerializeField] private UILabel    text_Password = null;

    [Header("Wait State Group")]
    [SerializeField] private GameObject go_WaitState = null;
    [SerializeField] private UILabel    text_State = null;
    [SerializeField] private UILabel    text_StartTimer = null;
    [SerializeField] private UIButton   button_Invite = null;

    [Header("Tournament Group")]
    [SerializeField] private GameObject go_Tournament = null;
    [SerializeField] private UILabel    text_RoundOf = null;
    [SerializeField] private UILabel    text_RemainTimer = null;

    [SerializeField] private UILabel text_RewardTitle = null;
    [SerializeField] private GameObject go_EmptyReward = null;
    [SerializeField] private GameObject go_RewardGroup = null;
    [SerializeField] private UILabel text_AccReward = null;
    [SerializeField] private ToolTipUI tooltip_Reawrd = null;

    [Header("Reward Group")]
    [SerializeField] private Slider slider_Cur = null;
    [SerializeField] private Slider slider_Min = null;
    [SerializeField] private Slider slider_Max = null;


    private EventMode.ChampionshipManager champMgr { get { return Singleton<EventModeManager>.Inst.champMgr; } }
    private EventMode.Championship.RoomInfo roomInfo { get { return champMgr.roomInfo; } }

    public override void Init() {
        base.Init();

        InitString();
    }


    #region Apply, InitString, SetData
    public void Apply() {
        if (null == roomInfo) {
            return;
        }
        ApplyRoomBase();
        ApplyGroup();
        ApplyReward();
        RefreshTimer();
    }

    private void InitString() {
        unit_Strings.Set(0, 950133);    // 선가맹비
        unit_Strings.Set(1, 950038);    // 사용 덱
        unit_Strings.Set(2, 950025);    // 경기판    점
        unit_Strings.Set(3, 950026);    // 진행중.
        unit_Strings.Set(4, 950027);    // 참여 인원
        unit_Strings.Set(5, 950028);    // 준비 인원
        unit_Strings.Set(6, 950145);    // 타이틀
    }

    private void ApplyRoomBase() {
        UIUtil.SetText(text_RoomNo, 950018, roomInfo.roomID);                    // No.
        UIUtil.SetText(text_RoomName, string.Format("{0} ( {1}/{2} )"               // 방제목 형식으로 지정함.
                                                    , roomInfo.roomName
                                                    , roomInfo.memberCount
                                                    , roomInfo.maxMemberCount));
        // Always reads player type option row 1, whatever the room settings are.
        ChampionshipPlayerTypeOptionData playerTypeData = ChampionshipPlayerTypeOptionTBL.GetData(1);
        UIUtil.SetText(text_UseDeck, playerTypeData.playerTypeStringID);            // 사용 덱
        UIUtil.SetText(text_Inning, roomInfo.inningData.inningStringID);            // N회전
        UIUtil.SetText(text_Round, 950054, EventMode.Utility.GetRoundof(1, roomInfo.totalRound));  // d라운드

        UIUtil.SetActive(go_SecretGroup, roomInfo.isSecret);
        // Zero-pads the password to four digits, for example 42 becomes "0042". It is written even
        // when the secret group is hidden.
        UIUtil.SetText(text_Password, roomInfo.password.ToString("0000"));
    }
    /// <summary>
    /// The wait state shows the join status and the invite button. Any other state shows the
    /// tournament group with the accumulated reward and the round-schedule tooltip.
    /// </summary>
    private void ApplyGroup() {
        bool isWaitState = roomInfo.champState == EventMode.Championship.ChampState.Wait;

        UIUtil.SetActive(go_WaitState, isWaitState);
        UIUtil.SetActive(go_Tournament, !isWaitState);
        if (!isWaitState) {
            UIUtil.SetText(text_RoundOf, EventMode.Utility.GetChampionshipRoundOfName(roomInfo.roundOf));

            // The reward shown is members times the join fee. For example, 8 members paying 500
            // gives 4000. A total of zero or less shows the empty-reward group instead.
            long totalFee = roomInfo.memberCount * roomInfo.joinFee;
            UIUtil.SetActive(go_EmptyReward, 0 >= totalFee);
            UIUtil.SetActive(go_RewardGroup, 0 < totalFee);
            UIUtil.SetText(text_AccReward, Manage.Utility.GetNumberString(totalFee));
            UIUtil.SetText(text_RewardTitle, 950132, Manage.Utility.GetMoneyString(roomInfo.joinFeeType));   // 보상 : gold / cash

            // The tooltip lists a start time for every round. Rounds with a recorded start time
            // come first, and the remaining rounds are projected from the round timer.
            if (null != tooltip_Reawrd) {
                tooltip_Reawrd.Init();
                StringBuilder strBuilder = new StringBuilder();
                strBuilder.Append(Manage.Utility.GetString(950142)).Append('\n');    // 다음 라운드 안내
                int totalRound = roomInfo.totalRound;
                int roundNo = 0;
                // After the loop, roundNo holds the key of the last entry enumerated, or 0 if
                // there were none.
                foreach (var item in roomInfo.roundStartTimes) {
                    roundNo = item.Key;
                    int roundOf = EventMode.Utility.GetRoundof(roundNo, totalRound);
                    strBuilder.Append('\n').Append(Manage.Utility.GetStringFormat(950143, 
                                                                                  EventMode.Utility.GetChampionshipRoundOfName(roundOf),
                                                                                  item.Value.Hour,
                                                                                  item.Value.Minute));  // {0} : {1:00}시 {2:00}분
                }
                // Moves to the first round without a recorded start. With keys 1 and 2 and 5 total
                // rounds, roundNo becomes 3 and remainRound is 5 - 3 + 1 = 3.
                roundNo += 1; // start에서 더해지지 않은 만큼 대입.
                if (roundNo <= totalRound) {
                    int intervalTime = roomInfo.inningData.intervalTime;
                    int remainRound = totalRound - roundNo + 1;

                    // Projection starts at the round timer's expiry time. Each following round is
                    // intervalTime minutes later, so rounds 3, 4 and 5 would get expiry, expiry
                    // plus one interval and expiry plus two intervals.
                    DateTime startTimer = DateTime.FromOADate(roomInfo.roundTimer.expireTime.ToOADate());
                    for (int i = 0; i < remainRound; ++i) {
                        int nextRoundOf = EventMode.Utility.GetRoundof(roundNo + i, totalRound);
                        strBuilder.Append('\n').Append(Manage.Utility.GetStringFormat(950143,
                                                                  EventMode.Utility.GetChampionshipRoundOfName(nextRoundOf),
                                                                  startTimer.Hour,
                                                                  startTimer.Minute));  // {0} : {1:00}시 {2:00}분
                        startTimer = startTimer.AddMinutes(intervalTime);
                    }
                }
                strBuilder.Append(' ').Append(Manage.Utility.GetString(950144));   // 상단 절대 강제시작 경고
                tooltip_Reawrd.SetString(strBuilder.ToString());
            }
        } else {
            // The status text and invite button follow the join block. Invitations are possible
            // only until it expires.
            UIUtil.SetText(text_State, roomInfo.joinBlockTimer.isExpire ? 950082 : 950110);    // 경기 시작 기다리는 중 : 선정중
            if (null != button_Invite) {
                button_Invite.interactable = !roomInfo.joinBlockTimer.isExpire;
            }
        }
    }
    /// <summary>
    /// All three sliders share the range 0 to maxMemberCount and mark the current count,
    /// minMemberCount and the maximum. With a maximum of 16, a minimum of 4 and 7 members, the
    /// values are 7, 4 and 16.
    /// </summary>
    private void ApplyReward() {
        int membershipFee = roomInfo.minMemberCount;
        int maxMemberCount = roomInfo.maxMemberCount;
        int memberCount = roomInfo.memberCount;
        if (null != slider_Cur) {
            slider_Cur.minValue = 0.0f;
            slider_Cur.maxValue = maxMemberCount;
            slider_Cur.value = memberCount;
        }
        if (null != slider_Min) {
            slider_Min.minValue = 0.0f;
            slider_Min.maxValue = maxMemberCount;
            slider_Min.value = membershipFee;
        }
        if (null != slider_Max) {
            slider_Max.minValue = 0.0f;
            slider_Max.maxValue = maxMemberCount;
            slider_Max.value = maxMemberCount;
        }
    }
    #endregion


    #region Refresh
    /// <summary>
    /// While waiting, the countdown follows the join-block timer until it expires and then the
    /// round timer. In any other state, the remaining-time label shows the round timer's expiry
    /// hour and minute plus its countdown.
    /// </summary>
    public void RefreshTimer() {
        bool isWaitState = roomInfo.champState == EventMode.Championship.ChampState.Wait;
        ExpireTimer startTimer = roomInfo.joinBlockTimer;
        ExpireTimer remainTimer = roomInfo.roundTimer;

        if (isWaitState) {
            if (!startTimer.isExpire) {
                UIUtil.SetText(text_StartTimer, 950130, Manage.Utility.ToExpireTimerString(roomInfo.joinBlockTimer));
            } else {
                // 만료될 경우 강제 시작 타이머!
                UIUtil.SetText(text_StartTimer, 950130, Manage.Utility.ToExpireTimerString(roomInfo.roundTimer));
            }
        } else {
            // 경기 진행중..
            DateTime expireTime = remainTimer.expireTime;
            UIUtil.SetText(text_RemainTimer, 950131, expireTime.Hour, expireTime.Minute, Manage.Utility.ToExpireTimerString(remainTimer));
        }
    }
    #endregion
}
