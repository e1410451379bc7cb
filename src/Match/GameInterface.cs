/*
 * Connects match input and the UI. Button and touch handlers call its methods, which act on the
 * GameManager's act, ball, info and state objects. In network games these methods usually send a
 * MatchProtocol message instead of, or as well as, changing local state. Results the UI must show
 * go back out through ExeDelegate, which looks up a handler that the UI registered under a string
 * key in the nested UIDelegaters registry. Several input methods check GameInfo flags such as
 * isSwing and hitResult, so a swing, bunt or intentional walk blocks later input on the same
 * pitch.
 */
using Gong.Mechanism;
using System.Collections.Generic;
using UnityEngine;

namespace Match
{
  public class GameInterface
  {
    /// <summary>
    /// Only the UI registry and the manager are stored; every other collaborator is read through
    /// gameMgr or Instance on each access.
    /// </summary>
    public GameInterface(GameManager gm)
    {
      uiDelegaters = new UIDelegaters();
      gameMgr = gm;
    }

    /// <summary>
    /// Handlers receive ExeDelegate's params unchanged as one object array, so each handler must
    /// know the order and types its key sends.
    /// </summary>
    public delegate void dgOnInterface(object[] args);

    private UIDelegaters uiDelegaters { get; set; }
    private GameManager gameMgr { get; set; }
    private GameInfo gameInfo { get { return gameMgr.gameInfo; } }
    private GameAct gameAct { get { return gameMgr.gameAct; } }
    private MatchProtocol matchProtocol { get { return Instance.matchProtocol; } }
    private BallManager ballMgr { get { return gameMgr.ballMgr; } }
    private PlayerManager playerMgr { get { return gameMgr.playerMgr; } }
    private Team defenseTeam { get { return gameMgr.defenseTeam; } }
    private Team attackTeam { get { return gameMgr.attackTeam; } }

    /// <summary>
    /// True only when paneltyType is exactly 2; every other value, including the default 0, reads
    /// as false.
    /// </summary>
    public bool isPanelty { get { return paneltyType == 2; } }
    public byte paneltyType { get; set; }

    #region [ Game UIº¥¸®°ÔÀÌÆ® ]
    public void Initialize()
    {
      uiDelegaters.Clear();
    }

    /// <summary>
    /// Attaching the same handler twice under one key leaves a single copy. Different handlers
    /// under one key are all invoked.
    /// </summary>
    public void AttachDelegate(string key, dgOnInterface onInterface)
    {
      uiDelegaters.Attach(key, onInterface);
    }

    /// <summary>
    /// Removes every handler under the key, not just one.
    /// </summary>
    public void DelDelegate(string key)
    {
      uiDelegaters.Remove(key);
    }

    /// <summary>
    /// Does nothing when no handler is registered for the key.
    /// </summary>
    public void ExeDelegate(string key, params object[] args)
    {
      uiDelegaters.Execute(key, args);
    }
    #endregion

    #region [ ¼öºñ ¼øÈ¯ ]
    /// <summary>
    /// Both game kinds apply the formation locally. Single play then refreshes the shift UI, while
    /// network play only notifies the server.
    /// </summary>
    public void OnSwitchDefenseFormation(int formTID)
    {
      gameAct.shift.SetShiftFormationTID(formTID);
      gameAct.shift.OnDefenseFormation();

      if (gameMgr.isNetworkGame)
      {
        matchProtocol.OnSend_N_MATCH_SWITCH_DEFFORM();
      }
      else
      {
        OnRefreshFormShift();
      }
    }
    #endregion

    #region [ ³»ºÎÇÔ¼ö ]
    public void OnPause(bool bPause)
    {
      // Network games leave the shared pause flag alone here; only sound, judge and mechanism are
      // paused or resumed.
      if(!gameMgr.isNetworkGame)
        gameMgr.gameInfo.pause = bPause;

      if (bPause)
      {
        gameMgr.gameSound.Pause();
        gameMgr.judgeMgr.Pause();
        Gong.Mechanism.Instance.Pause();
      }
      else
      {
        // Pausing does not change Time.timeScale in this method, but resuming always resets it to
        // GameGlobal.timeScale.
        Time.timeScale = GameGlobal.timeScale; ;
        gameMgr.gameSound.UnPause();
        gameMgr.judgeMgr.UnPause();
        Gong.Mechanism.Instance.UnPause();
      }
    }
    #endregion

    #region [¼±¼ö±³Ã¼]
    /// <summary>
    /// Network games request a pause from the server, passing which side is mine, and play the
    /// call-time sound. Single play pauses at once and enters the Pause state.
    /// </summary>
    public void OnChangePlayer()
    {
      if (gameMgr.isNetworkGame)
      {
        gameMgr.gameInfo.pause = true;

        matchProtocol.OnSend_N_MATCH_PAUSE(true, gameMgr.awayTeam.isMyTeam , true);

        gameMgr.gameSound.PlaySound(EffectSoundType.CallTime);
      }
      else
      {
        gameMgr.gameInfo.isMyPause = true;
        gameMgr.gameInterface.OnPause(true);
        gameMgr.SetGameState(GameStateType.Pause, true);
      }
    }

    public void OnChangePlayerComplete(List<ChangeData> datas)
    {
      if (gameMgr.isNetworkGame)
      {
        matchProtocol.OnSend_N_MATCH_PLAYER_CHANGE(gameMgr.awayTeam.isMyTeam, datas);
      }
      else
      {
        bool isPVPGameMode = false;
        // MyClub, EventMatch and League count as PvP unless the match is a placement match. PvP
        // changes are sent through GameKeeper instead of being applied locally.
        switch(Instance.dataMgr.gameMode)
        {
          case GameMode.MyClub:
          case GameMode.EventMatch:
          case GameMode.League:
            isPVPGameMode = true;
            if (gameInfo.isPlacementMatch)
              isPVPGameMode = false;
            break;
        }

        if (isPVPGameMode)
        {
          FieldType fieldType = gameMgr.awayTeam.isMyTeam ? FieldType.Away : FieldType.Home;
          GameKeeper.OnSend_INGAME_PLAYER_CHANGE(fieldType, datas);
        }
        else
        {
          FieldType fieldType = gameMgr.awayTeam.isMyTeam ? FieldType.Away : FieldType.Home;
          // Holds the card TID of the runner on first, second and third base, with 0 for an empty
          // base. For example, a lone runner on second with TID 57 gives {0, 57, 0}. The loop
          // relies on the 2B and 3B runner positions following ePP_RUNNER_1B in order.
          int[] currRunnerTIDs = new int[3];

          if (!AIFunc.IsEmptyRunner())
          {
            Player currRunner = null;
            for (int i = 0; i < 3; i++)
            {
              currRunner = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B + i);
              if (currRunner != null)
                currRunnerTIDs[i] = currRunner.cardTID;
            }
          }

          gameInfo.isMyPause = false;
          // The change applies to whichever side is mine, attacking or defending.
          Team curTeam = gameMgr.attackTeam.isMyTeam ? gameMgr.attackTeam : gameMgr.defenseTeam;
          gameAct.change.ChangePlayer(curTeam, datas, currRunnerTIDs);
          // Resuming comes before the ChangePlayer state is set, undoing the pause taken in
          // OnChangePlayer.
          OnPause(false);
          gameMgr.SetGameState(GameStateType.ChangePlayer, true);
        }
      }
    }

    /// <summary>
    /// A network cancel asks the server to unpause. Single play resumes, clears my pause flag and
    /// returns to Ready2Hit.
    /// </summary>
    public void OnChangePlayerCancel()
    {
      if (gameMgr.isNetworkGame)
      {
        matchProtocol.OnSend_N_MATCH_PAUSE(false, gameMgr.awayTeam.isMyTeam, false);
      }
      else
      {
        OnPause(false);
        gameMgr.gameInfo.isMyPause = false;
        gameMgr.SetGameState(GameStateType.Ready2Hit, false);
      }
    }

    /// <summary>
    /// Acts only in network games, requesting a pause with the last flag false where OnChangePlayer
    /// passes true. Single play ignores the call.
    /// </summary>
    public void OnChangePlayerMeToo()
    {
      if (gameMgr.isNetworkGame)
      {
        matchProtocol.OnSend_N_MATCH_PAUSE(true, gameMgr.awayTeam.isMyTeam, false);
      }
    }
    #endregion
    
    #region [ ¼³Á¤Ã¢ ]
    /// <summary>
    /// The catcher lead is re-run only when the game is in the Ready2Hit state.
    /// </summary>
    public void OnAdjustOption()
    {
      OnAdjustOptionUI();

      if (gameMgr.GetGameState() == GameStateType.Ready2Hit)
      {
        gameAct.pitching.CatcherLead();
      }
    }
    #endregion

    #region [¸ðµâ]
    public void OnViewMode()
    {
      switch (gameMgr.curModuleType)
      {
        case PlayModuleType.SinglePlay:
          // The second argument is true only when switching while in Ready2Hit; network play
          // always passes false.
          gameMgr.ChangeModule(PlayModuleType.SingleView, gameMgr.GetGameState() == GameStateType.Ready2Hit);
          break;

        case PlayModuleType.NetPlay:
          gameMgr.ChangeModule(PlayModuleType.NetView, false);
          break;

        case PlayModuleType.SingleView:
        case PlayModuleType.NetView:
          // Pressing the view button again while already in a view module cancels any pending
          // module change.
          OnCancelModuleChange();
          break;
      }
    }

    /// <summary>
    /// Returns control to manual play from a view or highlight module. Pressing it while already
    /// playing cancels a pending change.
    /// </summary>
    public void OnManualMode()
    {
      switch (gameMgr.curModuleType)
      {
        case PlayModuleType.SingleView:
        case PlayModuleType.SingleHighlight:
          gameMgr.ChangeModule(PlayModuleType.SinglePlay, false);
          break;

        case PlayModuleType.NetView:
        case PlayModuleType.NetHighlight:
          gameMgr.ChangeModule(PlayModuleType.NetPlay, false);
          break;

        case PlayModuleType.SinglePlay:
        case PlayModuleType.NetPlay:
          OnCancelModuleChange();
          break;
      }
    }

    /// <summary>
    /// The simulator is created on first use. Unlike view and manual modes, highlight is scheduled
    /// for the next inning rather than switched now.
    /// </summary>
    public void OnHighlightMode()
    {
      if (Instance.matchSimulator == null)
      {
        Instance.CreateMatchSimulator(SimulatorType.Highlight, true);
      }

      switch (gameMgr.curModuleType)
      {
        case PlayModuleType.SinglePlay:
          gameMgr.gameModule.SetNextInningModule(PlayModuleType.SingleHighlight);
          break;

        case PlayModuleType.NetPlay:
          gameMgr.gameModule.SetNextInningModule(PlayModuleType.NetHighlight);
          break;


        case PlayModuleType.SingleHighlight:
        case PlayModuleType.NetHighlight:
          OnCancelModuleChange();
          break;
      }
    }

    /// <summary>
    /// Setting both pending targets to the current module turns any scheduled switch into no
    /// change.
    /// </summary>
    public void OnCancelModuleChange()
    {
      gameMgr.gameModule.SetNextModule(gameMgr.curModuleType);
      gameMgr.gameModule.SetNextInningModule(gameMgr.curModuleType);
    }
    #endregion

    #region [Ä«¸Þ¶ó Ã¼ÀÎÁö]
    /// <summary>
    /// View games just cycle the view cameras. Otherwise the camera set follows my role: batter
    /// cameras when attacking and pitcher cameras when defending, each chosen by that player's
    /// handedness. The strike zone UI is then resized after the switch.
    /// </summary>
    public void OnViewCamChange()
    {
      if (gameMgr.isViewGame)
      {
        gameMgr.gameCamera.NextViewCamera();
      }
      else
      {
        if (gameMgr.attackTeam.isMyTeam)
        {
          gameMgr.gameCamera.NextBatterCamera(gameMgr.attackTeam.curBatter.isLeftHand);
        }
        else
        {
          gameMgr.gameCamera.NextPitcherCamera(gameMgr.defenseTeam.pitcher.isLeftHand);
        }

        OnResizeStrikeZone();
      }
    }
    #endregion

    #region [ ÀÚµ¿ÅØÅ· ]
    public void OnAutoContact()
    {
      // Writes the inverse of the current auto-tracking value, so each call toggles it.
      GameSetting.UpdateSetting(SettingType.PlayOptionAutoTracking, !gameMgr.isAutoTracking);
    }
    #endregion

    #region [ ¹öÆ° ÇÔ¼ö ]
    public void OnBatterReady()
    {
      gameAct.pitching.OnPitchInfo();
      gameMgr.SetGameState(GameStateType.ThrowWait, true);
    }

    /// <summary>
    /// Accepted only while a pitched ball is in play and, unless force is set, before any swing. A
    /// connected bunt ends the attack throw, starts pre-defense and resets ball physics. Network
    /// games send the same swing message as OnSwing, and the BatterHit event fires whether or not
    /// contact was made.
    /// </summary>
    public void OnBunt(bool force = false)
    {
      if (ballMgr.ballType != BallType.PitchBall)
        return;

      if (!force && gameInfo.isSwing)
        return;

      ActState.SetErrorChance();

      gameAct.batting.OnBunt(ballMgr.pitchTiming, ballMgr);
      gameAct.batting.OnSwingMotion(true);

      if (gameInfo.isHit)
      {
        gameInfo.isAttackThrowEnd = true;
        gameAct.batting.OnPreDefense();
        ballMgr.ResetPhysics();
      }

      if(gameMgr.isNetworkGame)
        Instance.matchProtocol.OnSend_N_MATCH_SWING();

      Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Offense(Gong.Mechanism.OFFENSE_EVENT_TYPE.BatterHit, -1);
    }

    public void OnPressBunt(BuntType buntType)
    {
      // After an intentional walk has set hitResult to Balls, bunting is cancelled rather than
      // readied.
      if (gameInfo.hitResult == HitResult.Balls)
      {
        gameInfo._isBuntReady(false);
        return;
      }

      gameInfo._isBuntReady(true);
      gameInfo._buntType(buntType);

     Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Offense(Gong.Mechanism.OFFENSE_EVENT_TYPE.PressBunt, -1);
      if (gameMgr.isNetworkGame)
      {
        // Only a side that controls the batter, locally or by AI, sends the bunt message.
        if (attackTeam.isControl || attackTeam.isAI)
        {
          Instance.matchProtocol.OnSend_N_MATCH_BUNT();
        }
      }
    }

    public void OnReleaseBunt(BuntType buntType)
    {
      // Releasing after a swing leaves the bunt-ready state as it was.
      if (gameInfo.isSwing)
        return;

      gameInfo._isBuntReady(false);

      Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Offense(Gong.Mechanism.OFFENSE_EVENT_TYPE.ReleaseBunt, -1);
      if (gameMgr.isNetworkGame)
      {
        if (attackTeam.isControl || attackTeam.isAI)
        {
          Instance.matchProtocol.OnSend_N_MATCH_BUNT();
        }
      }
    }

	public void OnSwing(Vector2 indicatorPos, bool force = false)
	{
		// Screen-position swings count only during the Throw state. The indicator is stored before
		// the swing is resolved.
		if (gameMgr.GetGameState() != GameStateType.Throw)
			return;

		gameAct.batting.SetHitIndicatorPos(indicatorPos);
		OnSwing(force);
	}

    public void OnSwing(bool force = false)
    {
      if (ballMgr.ballType != BallType.PitchBall)
        return;

      // A swing is also blocked after an intentional walk has set hitResult to Balls, a check that
      // OnBunt does not make.
      if (gameInfo.hitResult == HitResult.Balls)
        return;

      if (!force && gameInfo.isSwing)
        return;

      ActState.SetErrorChance();

      gameAct.batting.OnSwing(ballMgr.pitchTiming, ballMgr);
      gameAct.batting.OnSwingMotion(false);

      if (gameInfo.isHit)
      {
        gameInfo.isAttackThrowEnd = true;
        gameAct.batting.OnPreDefense();
        ballMgr.ResetPhysics();
      }
      else
      {
        // A miss plays the miss sound, except when the pitch hit the batter.
        if (!gameInfo.isHitByPitch)
        {
          gameMgr.gameSound.PlaySound(EffectSoundType.HitMiss1);
        }
      }

      if (gameMgr.isNetworkGame)
        Instance.matchProtocol.OnSend_N_MATCH_SWING();

      Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Offense(Gong.Mechanism.OFFENSE_EVENT_TYPE.BatterHit, -1);
    }

    public void OnRun(BaseType baseType, bool isAdvance = true)
    {
      // Ignored at turn end, when the mechanism reports that turn end is enabled, and after a
      // GroundDouble or Homerun result.
      if (gameMgr.GetGameState() == GameStateType.TurnEnd)
        return;

      if (Gong.Mechanism.Utility.IsEnableTurnEnd())
        return;

      if (gameInfo.hitResult == HitResult.GroundDouble || gameInfo.hitResult == HitResult.Homerun)
      {
        return;
      }

      // The cast to MBaseType relies on both enums sharing numeric values.
      AIFunc.IsEnableRunManual((Gong.Mechanism.MBaseType)baseType, isAdvance);
    }

    public void OnRunAll(bool isAdvance = true)
    {
      // Bases are handled from home back to first, so the lead runner is processed before the
      // runners behind.
      OnRun(BaseType.Base_H, isAdvance);
      OnRun(BaseType.Base_3, isAdvance);
      OnRun(BaseType.Base_2, isAdvance);
      OnRun(BaseType.Base_1, isAdvance);
    }

    public void OnSteal(E_PLAYER_POSITION runnerType, bool isActive)
    {
      gameAct.steal.SetStealRunner(runnerType, isActive);
    }

    public void OnPitchStart()
    {
      gameInfo.isPitchStart = true;
    }

    public void OnPitch(Vector2 indicatorPos, PitchType pitchType, PitchRelease releaseType, float releaseRatio, float speedRatio, bool bToReleaseState = false)
    {
      gameAct.pitching.SelectPitch(defenseTeam.pitcher.playerAttribute.GetPitchTID(pitchType), indicatorPos, releaseType);
      gameAct.pitching.OnPitchInfo();

      if (bToReleaseState)
      {
        gameMgr.SetGameState(GameStateType.ThrowRelease, true);
      }
      else
      {
        gameMgr.SetGameState(GameStateType.ThrowWait, true);
      }
    }

    /// <summary>
    /// BaseType.Max means no base was chosen, and the call then does nothing. Otherwise one hold is
    /// used and the pitch proceeds to ThrowWait.
    /// </summary>
    public void OnHold(BaseType baseType)
    {
      if (baseType != BaseType.Max)
      {
        gameAct.hold.SelectHoldBase(baseType);
        gameInfo.DecHoldCount();

        gameMgr.SetGameState(GameStateType.ThrowWait, true);
      }
    }

    public void OnThrow(BaseType baseType)
    {
      // Bases map to event values 1 to 4 from first to home, and Max sends 5. Any other value
      // sends nothing.
      switch (baseType)
      {
        case BaseType.Base_1: Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Defense(Gong.Mechanism.DEFENSE_EVENT_TYPE.DefenseBase, 1); break;
        case BaseType.Base_2: Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Defense(Gong.Mechanism.DEFENSE_EVENT_TYPE.DefenseBase, 2); break;
        case BaseType.Base_3: Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Defense(Gong.Mechanism.DEFENSE_EVENT_TYPE.DefenseBase, 3); break;
        case BaseType.Base_H: Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Defense(Gong.Mechanism.DEFENSE_EVENT_TYPE.DefenseBase, 4); break;
        case BaseType.Max:    Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Defense(Gong.Mechanism.DEFENSE_EVENT_TYPE.DefenseBase, 5); break;
      }
    }

    /// <summary>
    /// Only one throw is made, aimed at the base ahead of the lead stealing runner. For example,
    /// with runners stealing from both first and second, the throw goes to third.
    /// </summary>
    public void OnStealThrow()
    {
      if ((gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B) != null) && gameInfo.steal3BtoHB)
      {
        OnThrow(BaseType.Base_H);
      }
      else if ((gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B) != null) && gameInfo.steal2Bto3B)
      {
        OnThrow(BaseType.Base_3);
      }
      else if ((gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B) != null) && gameInfo.steal1Bto2B)
      {
        OnThrow(BaseType.Base_2);
      }
    }

    public void OnIBBThrow()
    {
      // Uses the pitcher's first pitch type. The target point is fixed and depends only on the
      // batter's handedness.
      int pitchType = defenseTeam.pitcher.playerAttribute.GetFirstPitchTID();

      Vector2 IBBPoint = !attackTeam.curBatter.isLeftHand ? new Vector2(1.47f, 1.32f) : new Vector2(-1.63f, 1.37f);

      // Raises the count to four balls one step at a time: from 1 ball it calls IncBallCount three
      // times, and a count already at 4 is left alone.
      while (gameInfo.ballCount < 4)
      {
        gameInfo.IncBallCount();
      }

      gameAct.pitching.SelectPitch(pitchType, IBBPoint, PitchRelease.Max);
      gameAct.pitching.OnPitchInfoAtIBB();
      // Setting Balls here is what later blocks OnSwing and makes OnPressBunt cancel.
      gameInfo._hitResult(HitResult.Balls);

      if (gameMgr.isNetworkGame)
      {
        this.matchProtocol.OnSend_N_MATCH_BALL_COUNT(false);
      }

      gameMgr.SetGameState(GameStateType.ThrowWait, true);
    }
    #endregion

    #region [ ÀÎÅÍÆäÀÌ½º ÇÔ¼öµé ]
    /// <summary>
    /// These wrappers only forward to ExeDelegate. Each string key must match the key the UI
    /// attached, or the call has no effect. Some keys differ from the method name, such as
    /// OnAdjustOption, OnShield, OnBurningStart and OnHRHitResult.
    /// </summary>
    public void OnGamePause()
    {
      ExeDelegate("OnGamePause");
    }

    public void OnGameEnd(GameMode mode, GameSubMode subMode, PlayModuleType type)
    {
      ExeDelegate("OnGameEnd", mode, subMode, type);
    }

    public void OnGameExit()
    {
      ExeDelegate("OnGameExit");
    }

    public void OnPlayerChange(List<ChangeData> lstDatas)
    {
      ExeDelegate("OnPlayerChange", lstDatas);
    }

    public void OnTurnResult(TurnResult turnResult, Player player = null)
    {
      ExeDelegate("OnTurnResult", turnResult, player);
    }

    public void OnShowEmoticon(int ID, bool bAttackTeam)
    {
      ExeDelegate("OnShowEmoticon", ID, bAttackTeam);
    }

    public void OnAdjustOptionUI()
    {
      ExeDelegate("OnAdjustOption");
    }

    public void OnChangeSimulation()
    {
      ExeDelegate("OnChangeSimulation");
    }

    public void OnResizeStrikeZone()
    {
      ExeDelegate("OnResizeStrikeZone");
    }

    public void OnRefreshScoreBoard()
    {
      ExeDelegate("OnRefreshScoreBoard");
    }

    public void OnShowExclamationError(Player player, bool bPitcher)
    {
      // The arguments are the player, then error kind 0 for this exclamation form and 1 for the
      // question form, then 0 for a pitcher or 1 otherwise.
      ExeDelegate("OnShowError", player, 0, bPitcher ? 0 : 1);
    }

    public void OnShowQuestionError(Player player, bool bPitcher)
    {
      ExeDelegate("OnShowError", player, 1, bPitcher ? 0 : 1);
    }

    public void OnShieldEffect()
    {
      ExeDelegate("OnShield");
    }

    public void OnSpecialBall(int ballID)
    {
      ExeDelegate("OnSpecialBall", ballID);
    }

    public void OnStartTime(int time)
    {
      ExeDelegate("OnStartTime", time);
    }

    public void OnBullsEye(bool isL, bool isC, bool isR)
    {
      ExeDelegate("OnBullsEye", isL, isC, isR);
    }

    public void OnBurningEffect()
    {
      ExeDelegate("OnBurningStart");
    }

    public void OnStadiumHR(bool isL, bool isC, bool isR)
    {
      ExeDelegate("OnStadiumHR", isL, isC, isR);
    }

    public void OnRefreshFormShift()
    {
      ExeDelegate("OnRefreshFormShift");
    }

    public void OnHRResult(HRGameResult hrGameResult, int value, int subValue = 0, int ratio = 0)
    {
      ExeDelegate("OnHRHitResult", hrGameResult, value, subValue, ratio);
    }
    #endregion

    /// <summary>
    /// Maps string keys to multicast dgOnInterface handlers. The dictionary is created in the
    /// constructor; isAvailable only checks that it exists, while isExistData also requires at
    /// least one entry.
    /// </summary>
    public class UIDelegaters
    {
      private Dictionary<string, dgOnInterface> dicDelegates;

      public UIDelegaters()
      {
        if (dicDelegates == null)
        {
          dicDelegates = new Dictionary<string, dgOnInterface>();
        }
      }

      private bool isAvailable { get { return (dicDelegates == null) ? false : true; } }
      private bool isExistData { get { return (dicDelegates == null || dicDelegates.Count < 1) ? false : true; } }

      public bool IsContain(string key)
      {
        if (!isExistData) return false;

        return dicDelegates.ContainsKey(key);
      }

      public void Attach(string key, dgOnInterface onInterface)
      {
        if (!isAvailable) return;

        if (!IsContain(key))
        {
          dicDelegates.Add(key, onInterface);
        }
        else
        {
          // Removing before adding keeps a repeated Attach from invoking the same handler twice.
          dicDelegates[key] -= onInterface;
          dicDelegates[key] += onInterface;
        }
      }

      public void Remove(string key)
      {
        if (!isExistData) return;

        if (!IsContain(key)) return;

        dicDelegates.Remove(key);
      }

      /// <summary>
      /// Invokes every handler combined under the key, passing them the same args array.
      /// </summary>
      public void Execute(string key, params object[] args)
      {
        if (!isExistData) return;

        dgOnInterface _delegate;
        if (dicDelegates.TryGetValue(key, out _delegate))
        {
          _delegate(args);
        }
      }

      public void Clear()
      {
        if (dicDelegates != null)
        {
          dicDelegates.Clear();
        }
      }
    }
  }
}
