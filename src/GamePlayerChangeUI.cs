/*
 * Drives the substitution panel shown in the Pause game state, switching between a wait view with
 * a countdown and a change view where the user picks an outgoing and an incoming player. Apply
 * builds a fresh ChangeCache from the game's pause and control flags and picks the view. The
 * lineup, sub-player and compare panels all read that same cache, and their selection callbacks
 * write back into it. Each tap re-runs the selection highlight and the buttons, while confirmed
 * swaps go through the ChangeManager. OnUpdate watches the pause flags every frame and flips
 * between the two views, and OnCancel closes the panel and clears the manager.
 */
using Manage;
using Match;
using Match.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GamePlayerChangeUI : UIBase, IGameStateUI
{
  [Header("GROUP PART")]
  [SerializeField] private GameObject goWaitGroup;
  [SerializeField] private GameObject goChangeGroup;

  [Header("HEAD PART")]
  [SerializeField] private Unit.UnitStringUI unit_Strings;
  [SerializeField] private Toggle[] toggle_Tabs;
  [SerializeField] private PopupFrameUI frameUI;

  [Header("BODY PART")]
  [SerializeField] private GamePlayerChangeLineupUI uiLineup;
  [SerializeField] private GamePlayerChangeSubPlayerUI uiSubPlayers;
  [SerializeField] private GamePlayerChangeCompareUI uiCompare;

  [Header("BUTTON PART")]
  [SerializeField] private Button button_Complete;
  [SerializeField] private Button button_Change;

  [Header("WAIT PART")]
  [SerializeField] private Text txtTimer;
  [SerializeField] private Button btnChange;   // 교체하기 버튼

  /// <summary>
  /// Selection state shared with the lineup, sub-player and compare panels; it is created once in
  /// Apply and then reset, never replaced.
  /// </summary>
  private ChangeCache changeCache;

  /// <summary>
  /// True while the wait group is shown. RefreshTime only updates the timer in this mode and
  /// RefreshFrame only in the other, and OnUpdate uses it so it does not re-enter wait mode every
  /// frame.
  /// </summary>
  private bool isWaitMode = false;
  /// <summary>
  /// Set when the change view opens and cleared only in OnExit when leaving Pause, so the wait
  /// view's change button stays disabled for the rest of that pause.
  /// </summary>
  private bool isAlreadyChange = false;

  // Function ---------------------------------
  public GameManager gameMgr { get { return Match.Instance.gameMgr; } }
  public DataManager dataMgr { get { return Match.Instance.dataMgr; } }
  public ChangeManager changeMgr { get { return gameMgr.gameAct.change.manager; } }

  /// <summary>
  /// Uses the away team's count when the away team is flagged as the user's, otherwise the home
  /// team's count.
  /// </summary>
  private int pauseCount { get { return gameMgr.awayTeam.isMyTeam ? gameMgr.awayTeam.pauseCount : gameMgr.homeTeam.pauseCount; } }
  /// <summary>
  /// Upper limit shown after pauseCount in the wait button label for network games.
  /// </summary>
  private int maxPauseCount { get { return IngameCommonTBL.GetData(IngameCommonData.VsUser_SubstituteCount); } }

  public override void Init()
  {
    base.Init();

    if (null != frameUI)
    {
      frameUI.Init();
    }

    ApplyString();
  }

  /// <summary>
  /// Closing through the base class runs the same cancel path as confirming the close dialog.
  /// </summary>
  public override bool Shuts()
  {
    OnCancel();

    return true;
  }

  // Apply ------------------------
  public void Apply()
  {
    // The cache is created on the first Apply and reset on every later one, so the child panels
    // keep receiving the same object.
    if (null == changeCache)
    {
      changeCache = new ChangeCache();
    }

    if (null != changeCache)
    {
      changeCache.Reset();
    }

    changeCache.isMyPause = gameMgr.gameInfo.isMyPause;
    changeCache.isOtherPause = gameMgr.gameInfo.isOtherPause;
    // Control counts if either team holds it.
    changeCache.isControl = gameMgr.awayTeam.isControl || gameMgr.homeTeam.isControl;

    // Without control, or when the cache reports it must wait, only the timer view is shown.
    if (false == changeCache.isControl || changeCache.isWait)
    {
      ApplyWait();
    }
    else
    {
      ApplyChange();
    }
  }

  private void ApplyString()
  {
    // Thirteen slots are filled; slots 2 and 5 share one key, as do slots 3 and 7.
    Unit.UnitStringUI.Set(unit_Strings, 0, MakeKey.Key_910207);
    Unit.UnitStringUI.Set(unit_Strings, 1, MakeKey.Key_910208);
    Unit.UnitStringUI.Set(unit_Strings, 2, MakeKey.Key_910209);
    Unit.UnitStringUI.Set(unit_Strings, 3, MakeKey.Key_910210);
    Unit.UnitStringUI.Set(unit_Strings, 4, MakeKey.Key_910211);
    Unit.UnitStringUI.Set(unit_Strings, 5, MakeKey.Key_910209);
    Unit.UnitStringUI.Set(unit_Strings, 6, MakeKey.Key_910212);
    Unit.UnitStringUI.Set(unit_Strings, 7, MakeKey.Key_910210);

    // 교체 스트링 추가
    Unit.UnitStringUI.Set(unit_Strings, 8, MakeKey.Key_910213);
    Unit.UnitStringUI.Set(unit_Strings, 9, MakeKey.Key_910214);
    Unit.UnitStringUI.Set(unit_Strings, 10, MakeKey.Key_910215);
    Unit.UnitStringUI.Set(unit_Strings, 11, MakeKey.Key_910216);
    Unit.UnitStringUI.Set(unit_Strings, 12, MakeKey.Key_910217);
  }

  private void ApplyWait()
  {
    isWaitMode = true;
    ApplyGroup(true);
    RefreshWaitChangeButton();
    RefreshTime();
  }

  private void ApplyChange()
  {
    // Marks this pause as used, so RefreshWaitChangeButton disables the button if the view later
    // falls back to wait mode.
    isAlreadyChange = true;
    isWaitMode = false;
    ApplyGroup(false);
    ApplyTab();
    ApplyFrame();
    RefreshChange();
  }

  public void RefreshChange()
  {
    if (null != uiLineup)
    {
      uiLineup.Apply(changeCache);
      // The callback is assigned, not added, so repeated refreshes do not stack handlers.
      uiLineup.onSelectPlayer = OnSelectMainPlayer;
    }

    if (null != uiSubPlayers)
    {
      uiSubPlayers.Apply(changeCache);
      uiSubPlayers.onSelectPlayer = OnSelectSubPlayer;
    }

    if (null != uiCompare)
    {
      uiCompare.Apply(changeCache);
    }

    // Selection highlight and buttons are refreshed only after the panels have re-read the cache.
    RefreshSelectState();
    RefreshButton();
  }

  private void ApplyGroup(bool bWait)
  {
    UIUtil.SetActive(goWaitGroup, bWait);
    UIUtil.SetActive(goChangeGroup, !bWait);
  }

  private void ApplyTab()
  {
    if (null == toggle_Tabs || toggle_Tabs.Length <= 0) { return; }

    // Tab 0 is on for offense and tab 1 for defense; the tab that is on gets Custom5 and the other
    // gets Custom4.
    bool bOffense = changeCache.isOffense;

    if (null != toggle_Tabs[0])
    {
      toggle_Tabs[0].isOn = bOffense;
      ColorSetterUtil.SetColorSetter(toggle_Tabs[0], bOffense == false ? ColorSetter.State.Custom4 : ColorSetter.State.Custom5);
    }

    if (null != toggle_Tabs[1])
    {
      toggle_Tabs[1].isOn = !bOffense;
      ColorSetterUtil.SetColorSetter(toggle_Tabs[1], bOffense == true ? ColorSetter.State.Custom4 : ColorSetter.State.Custom5);
    }
  }

  private void ApplyFrame()
  {
    if (null == frameUI)
    {
      return;
    }

    // The logo comes from the cache's own team.
    frameUI.SetTeamLogoByTeamTID(changeCache.myTeam.teamInfo.teamTID);

    if (false == gameMgr.isNetworkGame)
    {
      frameUI.SetTitle(MakeKey.Key_910204);
    }
    else
    {
      // Network games show a countdown in the title; for example changePlayerTime 4.3 becomes 5.3
      // and is printed as "5".
      frameUI.SetTitle(Utility.GetStringFormat(MakeKey.Key_910206, (gameMgr.gameInfo.changePlayerTime + 1.0f).ToString("0")));
    }
  }

  private void RefreshTime()
  {
    if (isWaitMode == false) { return; }

    // Uses the same +1 offset and whole-number format as the frame title.
    UIUtil.SetText(txtTimer, (gameMgr.gameInfo.changePlayerTime + 1.0f).ToString("0"));
  }

  private void RefreshButton()
  {
    // Exactly one of the two buttons is visible: Change while a swap is possible, Complete
    // otherwise.
    bool isChangeable = changeCache.isChangeable;

    UIUtil.SetActive(button_Change, isChangeable);
    UIUtil.SetActive(button_Complete, !isChangeable);
  }

  private void RefreshSelectState()
  {
    if (null != uiLineup)
    {
      uiLineup.RefreshSelectState();
    }

    if (null != uiSubPlayers)
    {
      uiSubPlayers.RefreshSelectState();
    }
  }

  private void RefreshFrame()
  {
    // Called every frame from OnUpdate; it keeps the network countdown title current only while
    // the change view is up.
    if (gameMgr.isNetworkGame == false || isWaitMode || null == frameUI) { return; }

    frameUI.SetTitle(Utility.GetStringFormat(MakeKey.Key_910206, (gameMgr.gameInfo.changePlayerTime + 1.0f).ToString("0")));
  }

  private void RefreshWaitChangeButton()
  {
    if (null == btnChange)
    {
      return;
    }

    // Enabled only with at least one pause left, no change view opened yet in this pause, and a
    // manual game.
    UIUtil.SetButtonEnabled(btnChange, 0 < pauseCount && false == isAlreadyChange && true == gameMgr.isManualGame);

    string strName = Utility.GetString(MakeKey.Key_910218);

    if (true == gameMgr.isNetworkGame)
    {
      // For example pauseCount 2 and maxPauseCount 3 give the label followed by " (2/3)".
      strName = string.Format("{0} ({1}/{2})", strName, pauseCount, maxPauseCount);
    }

    UIUtil.SetButtonName(btnChange, strName);
  }

  // OnClick ----------------------
  /// <summary>
  /// 정지 후 교체 버튼 클릭 시 사용
  /// </summary>
  public void OnClickOpenChange()
  {
    // Only forwards the request to the game interface.
    gameMgr.gameInterface.OnChangePlayer();
  }

  /// <summary>
  /// 교체하기 버튼
  /// </summary>
  public void OnClickChange()
  {
    if (null == changeCache) { return; }

    // Both an outgoing and an incoming selection must be valid.
    if (false == changeCache.isSrcValid || false == changeCache.isDstValid) { return; }

    int srcTID = changeCache.srcData.cardTID;
    int dstTID = changeCache.dstData.cardTID;

    // The destination card id is passed first and the source card id second.
    changeMgr.Change(dstTID, srcTID);

    // The cache is cleared so the next pick starts fresh, then the panels are re-applied.
    changeCache.Reset();

    RefreshChange();

    uiCompare.ActiveSrcCardEffect(true);
  }

  /// <summary>
  /// 변경 후 완료 버튼
  /// </summary>
  public void OnClickComplete()
  {
    if (null == changeCache) { return; }

    List<ChangeData> listChangeData = new List<ChangeData>();
    // ChangeComplete replaces the list through the out parameter, and the dialog callbacks below
    // capture that returned list.
    bool bComplete = changeMgr.ChangeComplete(out listChangeData);

    if (bComplete)
    {
      // On OK the collected changes are sent to the game interface; Cancel does nothing and the
      // panel keeps its selections.
      MessageBoxUI.Open(MsgType.OkCancel
      , (MsgID msgID) => {
        if (msgID == MsgID.Ok)
        {
          gameMgr.gameInterface.OnPlayerChange(listChangeData);
        }
      },
        Utility.GetString(MakeKey.Key_910219),
        Utility.GetString(MakeKey.Key_900086), Utility.GetString(MakeKey.Key_910224));
    }
    else
    {
      // When completion fails, the user is offered to leave the panel; network games append one
      // more string to the message.
      string message = Utility.GetString(MakeKey.Key_910220);

      if (gameMgr.isNetworkGame)
      {
        message = string.Format("{0}{1}", message, Utility.GetString(MakeKey.Key_910223));
      }

      MessageBoxUI.Open(MsgType.OkCancel
      , (MsgID msgID) => {
        if (msgID == MsgID.Ok)
        {
          OnCancel();
        }
      }
      , message);
    }
  }

  /// <summary>
  /// 초기화 버튼
  /// </summary>
  public void OnClickReset()
  {
    // After confirmation, the manager's selections and the cache are both reset before the panels
    // redraw.
    MessageBoxUI.Open(MsgType.OkCancel
    , (MsgID msgID) =>
    {
      if (msgID == MsgID.Ok)
      {
        changeMgr.Reset();
        changeCache.Reset();
        RefreshChange();
      }
    }
    , Utility.GetString(MakeKey.Key_910221));
  }

  public void OnClickClose()
  {
    string strText = Utility.GetString(MakeKey.Key_910222);

    if (gameMgr.isNetworkGame)
    {
      strText = string.Format("{0}{1}", strText, Utility.GetString(MakeKey.Key_910223));
    }

    MessageBoxUI.Open(MsgType.OkCancel
    , (MsgID msgID) => {
      if (msgID == MsgID.Ok)
      {
        OnCancel();
      }
    }
    , strText);

    // This runs as soon as the dialog is requested, outside the callback, so it does not depend on
    // the answer.
    uiCompare.ActiveSrcCardEffect(false);
  }

  /// <summary>
  /// Handles a tap in the lineup panel. With no source, the tapped player becomes the source.
  /// Tapping the source again does nothing if it holds a pitcher position; otherwise a non-sub
  /// destination is promoted to source, or else the source is cleared. On offense any other tap
  /// replaces the source. On defense, a player whose pitcher status differs from the source becomes
  /// the new source and the destination is dropped; tapping the current destination clears it; any
  /// other tap makes it the destination.
  /// </summary>
  private void OnSelectMainPlayer(PlayerChangeData changeData)
  {
    PlayerChangeData src = changeCache.isSrcValid ? changeCache.srcData : null;
    PlayerChangeData dst = changeCache.isDstValid ? changeCache.dstData : null;

    bool isPitcherSelectChange = false;

    if (false == changeCache.isSrcValid)
    {
      // Out 선수 정보 등록
      changeCache.srcData = changeData;
    }
    else if (changeData.cardTID == src.cardTID)
    {
      if (false == src.lineupData.IsPitcherPosition())
      {
        // 같은 선수를 선택할 경우
        if (dst != null && false == dst.lineupData.IsSubPosition())
        {
          changeCache.srcData = changeCache.dstData;
          changeCache.dstData = null;
        }
        else
        {
          changeCache.srcData = null;
        }
      }
    }
    else if (changeCache.isOffense) // 공격
    {
      changeCache.srcData = changeData;
    }
    else
    {
      // 수비 라인업 변경

      if (changeData.lineupData.IsPitcherPosition() != src.lineupData.IsPitcherPosition())
      {
        // 지금 선택된 선수가 투수 같은게 아닌 다른 선수 타입일 경우
        changeCache.srcData = changeData;
        // Marks that the sub-player list must be refreshed at the end.
        isPitcherSelectChange = true;

        if (dst != null)
        {
          changeCache.dstData = null;
        }
      }
      else if (dst != null && changeData.player.cardTID == dst.cardTID)
      {
        // 같은 타입의 선수 이면서 Out 선수 정보가 있는데, 있는 선수를 선택했을 경우
        changeCache.dstData = null;
      }
      else
      {
        changeCache.dstData = changeData;
      }
    }

    // If the tap left nothing valid, the source falls back to the first main player, and the sub
    // list is refreshed when the tapped player is not the lineup pitcher.
    if (false == changeCache.isSrcValid && false == changeCache.isDstValid)
    {
      changeCache.srcData = changeMgr.mainPlayers[0];

      if (changeData.player.isLineupPitcher == false)
      {
        isPitcherSelectChange = true;
      }
    }

    RefreshSelectState();
    RefreshButton();

    if (null != uiCompare)
    {
      uiCompare.Refresh();
    }

    if (null != uiSubPlayers)
    {
      if (isPitcherSelectChange == true)
      {
        uiSubPlayers.Refresh();
      }
    }
  }

  /// <summary>
  /// Toggles the destination: tapping the selected sub player clears it, and any other sub player
  /// replaces it. The same fallback to the first main player as in OnSelectMainPlayer follows.
  /// </summary>
  private void OnSelectSubPlayer(PlayerChangeData changeData)
  {
    Player dst = changeCache.isDstValid ? changeCache.dstData.player : null;
    // 0 stands for no destination and is only compared when dst is not null.
    int dstId = dst == null ? 0 : dst.cardTID;

    bool isPitcherSelectChange = false;

    if (dst != null && changeData.cardTID == dstId)
    {
      // 이미 선택되어 있던 대기 선수를 선택했을 경우 
      changeCache.dstData = null;
    }
    else
    {
      // 아직 선택되어 있지 않는 대기 선수일 경우
      changeCache.dstData = changeData;
    }

    if (false == changeCache.isSrcValid && false == changeCache.isDstValid)
    {
      changeCache.srcData = changeMgr.mainPlayers[0];

      if (changeData.player.isLineupPitcher == false)
      {
        isPitcherSelectChange = true;
      }
    }

    RefreshSelectState();
    RefreshButton();

    if (null != uiCompare)
    {
      uiCompare.Refresh();
    }

    if (null != uiSubPlayers)
    {
      if (isPitcherSelectChange == true)
      {
        uiSubPlayers.Refresh();
      }
    }
  }

  /// <summary>
  /// Shared by Shuts, the close dialog and the failed-completion dialog.
  /// </summary>
  private void OnCancel()
  {
    Close();
    gameMgr.gameAct.change.manager.Clear();
    gameMgr.gameInterface.OnChangePlayerCancel();
  }

  private void Close()
  {
    // Network games keep the panel active and drop back to the wait view; offline games hide both
    // groups and deactivate the panel.
    if (gameMgr.isNetworkGame)
    {
      ApplyWait();
    }
    else
    {
      UIUtil.SetActive(goWaitGroup, false);
      UIUtil.SetActive(goChangeGroup, false);
      SetActive(false);
    }
  }

  // Interface ------------------------
  public void OnEnter(GameStateType state)
  {
    // Apply rebuilds the cache on each entry into Pause.
    SetActive(state);

    if (isActive == false) { return; }

    Apply();
  }

  public void OnUpdate(GameStateType state)
  {
    // Runs every frame; both refreshes return early when the current mode does not match.
    RefreshTime();
    RefreshFrame();

    // Switches to the change view only on the frame where isMyPause becomes true compared with the
    // cached value, so ApplyChange is not repeated every frame.
    if (gameMgr.gameInfo.isMyPause == true && gameMgr.gameInfo.isMyPause != changeCache.isMyPause)
    {
      changeCache.isMyPause = gameMgr.gameInfo.isMyPause;
      changeCache.isOtherPause = gameMgr.gameInfo.isOtherPause;
      ApplyChange();
    }

    // When the user's own pause ends, the panel drops back to the wait view; isWaitMode keeps this
    // from re-running each frame.
    if (gameMgr.gameInfo.isMyPause == false && false == isWaitMode)
    {
      changeCache.isMyPause = gameMgr.gameInfo.isMyPause;
      changeCache.isOtherPause = gameMgr.gameInfo.isOtherPause;
      ApplyWait();
    }
  }

  public void OnExit(GameStateType state)
  {
    // Clearing isAlreadyChange here lets the wait view's change button be enabled again in the
    // next pause.
    if (state != GameStateType.Pause) { return; }

    isAlreadyChange = false;
  }

  /// <summary>
  /// Only Pause activates this panel.
  /// </summary>
  public void SetActive(GameStateType state)
  {
    bool bCheck = false;

    switch (state)
    {
      case GameStateType.Pause: bCheck = true; break;
    }

    SetActive(bCheck);
  }
}
