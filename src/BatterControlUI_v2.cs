/*
 * Drives the batter's on-screen controls during a match. Initialize stores the owning batter UI
 * and wires press, release and per-state activation callbacks onto items looked up by enum index.
 * The game state machine then calls OnEnter and OnUpdate to show, hide or lock buttons for each
 * phase. Presses are forwarded to the shared game interface (ready, swing, bunt, steal, camera),
 * while the auto tracking and auto predict toggles store their value and notify the batter UI.
 * Initialize has to run before the other handlers, because most of them use the batter UI
 * reference it stores.
 */
using UnityEngine;
using UnityEngine.UI;
using Match;

// 타자 버튼(Swing, Auto Tracking, Ready, Steal)

public class BatterControlUI_v2 : CommonControlUI
{
	#region Batter Control UI
	// 타자 UI 타입
	public enum BatterControlUIItemType
	{
		/// <summary>
		/// Each member's int value is the index passed to the base class indexer, so this order
		/// must match the order of the control items; reordering members remaps every button
		/// property below.
		/// </summary>
		swing,
		autocontact,
		ready,
		steal1b,
		steal2b,
		steal3b,
		bunt,
		pitchlog,
		camchange,
		homebase,
		autopredict
	}

	// 타자 버튼
	public CommonControlItemUI button_Swing			{ get { return (this[(int)BatterControlUIItemType.swing]); } }
	public CommonControlItemUI button_AutoTracking	{ get { return (this[(int)BatterControlUIItemType.autocontact]); } }
	public CommonControlItemUI button_AutoPredict	{ get { return (this[(int)BatterControlUIItemType.autopredict]); } }
	public CommonControlItemUI button_Ready			{ get { return (this[(int)BatterControlUIItemType.ready]); } }
	public CommonControlItemUI button_Steal1B		{ get { return (this[(int)BatterControlUIItemType.steal1b]); } }
	public CommonControlItemUI button_Steal2B		{ get { return (this[(int)BatterControlUIItemType.steal2b]); } }
	public CommonControlItemUI button_Steal3B		{ get { return (this[(int)BatterControlUIItemType.steal3b]); } }
	public CommonControlItemUI button_HB			{ get { return (this[(int)BatterControlUIItemType.homebase]); } }
	public CommonControlItemUI button_Bunt			{ get { return (this[(int)BatterControlUIItemType.bunt]); } }
	public CommonControlItemUI button_PitchLog		{ get { return (this[(int)BatterControlUIItemType.pitchlog]); } }
	public CommonControlItemUI button_Camera		{ get { return (this[(int)BatterControlUIItemType.camchange]); } }

	/// <summary>
	/// Index 0 is only touched by the loop in SetActive_StealEnable. Entries 1 to 3 are the markers
	/// for runners on first, second and third, reached as index + 1 in SetActive_StealTrigger.
	/// </summary>
	public UnityEngine.UI.Image[] img_stealEnable;
	#endregion

	// 타자 UI
	private MatchBatterUI_v2 batterUI;

	// Game Interface
	private Match.GameInterface gameInterface { get { return Match.Instance.gameInterface; } }

	public UnityEngine.UI.Image img_rightGroupbg;
	/// <summary>
	/// Reads the live match value but writes through the game setting store, not the match info
	/// directly.
	/// </summary>
	private bool isAutoTracking
	{
		get { return Match.Instance.MatchInfo.isAutoTracking; }
		set
		{
			GameSetting.UpdateSetting(SettingType.PlayOptionAutoTracking, value);
		}
	}

	/// <summary>
	/// Unlike auto tracking, this writes straight into the match info.
	/// </summary>
	private bool isAutoPredict
	{
		get { return Match.Instance.MatchInfo.isAutoPredict; }
		set { Match.Instance.MatchInfo.isAutoPredict = value; }
	}

	/// <summary>
	/// Each toggle is set from the current match info and then passed to SetAutoTracking or
	/// SetAutoPredict, so button colours and the batter UI agree with the stored values from the
	/// start. Buttons absent from the list are skipped, and the steal markers start hidden.
	/// </summary>
	public void Initialize(MatchBatterUI_v2 ui)
	{
		batterUI = ui;

		if (button_Ready != null)
		{
			button_Ready.onPress = OnReady;
			button_Ready.onActive = SetActive_ButtonReady;
			button_Ready.SetText(910163, 0);	// Ready...
		}

		if (button_Bunt != null)
		{
			button_Bunt.onPress = OnBuntPress;
			button_Bunt.onRelease = OnBuntRelease;
		}

		if (button_Swing != null)
		{
			button_Swing.onPress = OnSwingPress;
			button_Swing.onRelease = OnSwingRelease;
			button_Ready.SetText(910165, 0);	// Swing
		}

		if (button_AutoTracking != null)
		{
			button_AutoTracking.toggle_Object.isOn = Match.Instance.MatchInfo.isAutoTracking;
			SetAutoTracking(button_AutoTracking.toggle_Object.isOn);
			button_AutoTracking.onActive = SetActive_ButtonAutoTracking;
		}

		if (button_AutoPredict != null)
		{
			button_AutoPredict.toggle_Object.isOn = Match.Instance.MatchInfo.isAutoPredict;
			SetAutoPredict(button_AutoPredict.toggle_Object.isOn);
			button_AutoPredict.onActive = SetActive_ButtonAutoPredict;
		}

		UIUtil.SetText(text_GuessHitNoty, 910234);
		SetActive_StealEnable(false);
	}

	public void OnReady()
	{
		gameInterface.OnBatterReady();
		button_Ready.SetText(910164, 0);	// SWING READY...
	}

	public void OnSwingPress()
	{
		// In Ready2Hit the swing button acts as a second ready button; in every other state it
		// triggers a swing.
		if (Match.Instance.MatchInfo.gameState == GameStateType.Ready2Hit)
			gameInterface.OnBatterReady();
		else
		{
			gameInterface.OnSwing(false);
		}
	}

	public void OnSwingRelease()
	{
	}

	public void SetAutoPredict(bool bActive)
	{
		isAutoPredict = bActive;
		// Colour slot 0 shows NORMAL when off and TURNON when on.
		button_AutoPredict.SetColorSetter(0, (bActive == false) ? (ColorSetter.State.NORMAL) : (ColorSetter.State.TURNON));
		batterUI.OnAutoPredict(isAutoPredict);
	}

	/// <summary>
	/// Besides storing the value, this resets the ready label and shows the guess-hit notice, which
	/// is why OnEnter calls it again on Ready2Hit and ThrowWait.
	/// </summary>
	public void SetAutoTracking(bool bActive)
	{
		// UI 표시
		isAutoTracking = bActive;
		button_Ready.SetText(910163, 0);	// Ready...
		button_AutoTracking.SetColorSetter(0, (bActive == false) ? (ColorSetter.State.NORMAL) : (ColorSetter.State.TURNON));
		batterUI.OnAutoContact();
		UIUtil.SetActive(obj_GuessHitNoty, true);
	}

	public void OnSteal1B(Toggle toggle)
	{
		if (button_Steal1B != null)
			button_Steal1B.SetSprite(batterUI.atlas.GetSprite(toggle.isOn == false ? "ID_BASE" : "ID_BASE_ON"), 0);
		// The toggle state is sent whether on or off, so clearing a toggle also sends the off
		// state for that base.
		gameInterface.OnSteal(E_PLAYER_POSITION.ePP_RUNNER_1B, toggle.isOn);
	}

	public void OnSteal2B(Toggle toggle)
	{
		if (button_Steal2B != null)
			button_Steal2B.SetSprite(batterUI.atlas.GetSprite(toggle.isOn == false ? "ID_BASE" : "ID_BASE_ON"), 0);
		gameInterface.OnSteal(E_PLAYER_POSITION.ePP_RUNNER_2B, toggle.isOn);
	}

	public void OnSteal3B(Toggle toggle)
	{
		if (button_Steal3B != null)
			button_Steal3B.SetSprite(batterUI.atlas.GetSprite(toggle.isOn == false ? "ID_BASE" : "ID_BASE_ON"), 0);
		gameInterface.OnSteal(E_PLAYER_POSITION.ePP_RUNNER_3B, toggle.isOn);
	}

	public void OnBuntPress()
	{
		gameInterface.OnPressBunt(BuntType.Left);

		// The batter indicator is hidden while bunt is held; release restores it according to the
		// current game state.
		if (batterUI.batterIndicatorUI != null)
		{
			batterUI.batterIndicatorUI.SetActive(false);
		}
	}

	public void OnBuntRelease()
	{
		gameInterface.OnReleaseBunt(BuntType.Left);

		if (batterUI.batterIndicatorUI != null)
		{
			batterUI.batterIndicatorUI.SetActive(Match.Instance.MatchInfo.gameState);
		}
	}

	public void OnPitchLogPress()
	{
		SetActive_PitchLog(true);
	}

	public void OnPitchLogRelease()
	{
		SetActive_PitchLog(false);
	}

	public void OnCameraChange()
	{
		gameInterface.OnViewCamChange();
	}

	public override void OnEnter(GameStateType state)
	{
		base.OnEnter(state);
		switch (state)
		{
			// Re-applies both toggles, shows ready, camera and pitch log, then unlocks and clears
			// the three steal toggles. The explicit OnSteal calls afterwards reset each base
			// sprite and send the off state to the game interface.
			case GameStateType.Ready2Hit:
				SetAutoTracking(button_AutoTracking.toggle_Object.isOn);
				SetAutoPredict(button_AutoPredict.toggle_Object.isOn);
				button_Ready.SetActive(true);
				button_Swing.SetActive(false);
				button_Camera.SetActive(true);
				button_PitchLog.SetActive(true);
				button_Steal1B.toggle_Object.interactable = true;
				button_Steal2B.toggle_Object.interactable = true;
				button_Steal3B.toggle_Object.interactable = true;

				button_Steal1B.toggle_Object.isOn = false;
				button_Steal2B.toggle_Object.isOn = false;
				button_Steal3B.toggle_Object.isOn = false;
				this.OnSteal1B(button_Steal1B.toggle_Object);
				this.OnSteal2B(button_Steal2B.toggle_Object);
				this.OnSteal3B(button_Steal3B.toggle_Object);

				break;

			// Swaps ready for swing, hides camera and pitch log, and locks the steal toggles so
			// steal choices stay fixed while the pitch is awaited.
			case GameStateType.ThrowWait:
				SetAutoTracking(button_AutoTracking.toggle_Object.isOn);
				button_Ready.SetActive(false);
				button_Swing.SetActive(true);
				button_Camera.SetActive(false);
				button_PitchLog.SetActive(false);
				button_Steal1B.toggle_Object.interactable = false;
				button_Steal2B.toggle_Object.interactable = false;
				button_Steal3B.toggle_Object.interactable = false;

				break;

			case GameStateType.ThrowStart:
				button_Camera.SetActive(false);
				break;

			case GameStateType.ThrowEnd:
				// After a strikeout or balls result the whole control set is hidden.
				if (Match.Instance.gameInfo.hitResult == Match.HitResult.StrikeOut ||
					Match.Instance.gameInfo.hitResult == Match.HitResult.Balls)
				{
					SetActive(false);
				}
				break;

			case GameStateType.TurnEnd:
				SetActive(false);
				break;
		}
	}

	public override void OnUpdate(GameStateType state)
	{
		base.OnUpdate(state);
		switch (state)
		{
			case GameStateType.ThrowWait:
				// On an intentional walk the controls are hidden; the isActive check means
				// SetActive runs once rather than on every update.
				if (isActive && Match.Instance.gameInfo.isIBB)
				{
					SetActive(false);
				}
				break;
		}
	}

	/// <summary>
	/// Rebuilds the steal panel: everything is hidden first, then, only when the attacking team is
	/// the player's, each base's toggle is enabled just if a runner stands there. Example: a runner
	/// only on second leaves the 1B and 3B toggles disabled and the 2B toggle enabled, showing the
	/// runner's speed.
	/// </summary>
	public void SetActive()
	{
		SetActive_StealEnable(false);
		if (Match.Instance.attackTeam.isMyTeam)
		{
			button_Steal1B.toggle_Object.enabled = SetActive_StealTrigger(button_Steal1B, 0, E_PLAYER_POSITION.ePP_RUNNER_1B);
			button_Steal2B.toggle_Object.enabled = SetActive_StealTrigger(button_Steal2B, 1, E_PLAYER_POSITION.ePP_RUNNER_2B);
			button_Steal3B.toggle_Object.enabled = SetActive_StealTrigger(button_Steal3B, 2, E_PLAYER_POSITION.ePP_RUNNER_3B);
		}
	}

	private void SetActive_StealEnable(bool bActive)
	{
		// Every marker, including index 0, is switched, unlike SetActive_StealTrigger, which
		// touches only index + 1.
		for (int i = 0; i < img_stealEnable.Length; i++)
		{
			img_stealEnable[i].gameObject.SetActive(bActive);
		}

		button_Steal1B.SetActiveItemObjectAll(bActive);
		button_Steal2B.SetActiveItemObjectAll(bActive);
		button_Steal3B.SetActiveItemObjectAll(bActive);
	}

	/// <summary>
	/// Returns true only when a player occupies the given runner position; index 0, 1 and 2 stand
	/// for first, second and third.
	/// </summary>
	private bool SetActive_StealTrigger(CommonControlItemUI item, int index, E_PLAYER_POSITION role)
	{
		Match.Player player = Match.Instance.GetPlayer(role);
		if (player != null)
		{
			item.SetText(player.playerAttribute.GetStat(PlayerDetailStat.R_Speed).ToString(), 0);
			item.SetActiveItemObject(true, 0);
			item.SetActiveItemObject(true, 1);
			item.SetToggleEnable(true);

			if (null != img_stealEnable[index + 1])
			{
				// The marker appears only when the steal logic reports a steal as possible for
				// this runner.
				bool isEnableSteal = Match.Instance.gameMgr.gameAct.steal.IsEnableStealAI(role);
				img_stealEnable[index + 1].gameObject.SetActive(isEnableSteal);
			}
			return true;
		}
		else
		{
			// 주자가 없다. 스틸이 활성화되지 않는다. 출루하거나 득점했다고 생각하자.
			if (null != img_stealEnable[index + 1])
			{
				img_stealEnable[index + 1].gameObject.SetActive(false);
			}
			item.SetActiveItemObject(false, 0);
			item.SetActiveItemObject(false, 1);
			return	false;
		}
	}

	/// <summary>
	/// Activation callback taking an item and a game state. Only Ready2Hit shows the item, with
	/// label text depending on auto tracking; any other state hides it.
	/// </summary>
	public void SetActive_ButtonReady(CommonControlItemUI item, GameStateType state)
	{
		bool bActive = false;

		switch (state)
		{
			case GameStateType.Ready2Hit:
				bActive = true;
				button_Ready.SetText(isAutoTracking == false ? 910163 : 910164, 0);
				button_Bunt.SetActive(false);
				break;
		}

		if (item != null)
			item.SetActive(bActive);
	}

	public void SetActive_ButtonSwing(CommonControlItemUI item, GameStateType state)
	{
		bool bActive = false;
		switch (state)
		{
			case GameStateType.ThrowStart:
				// Swing is shown during ThrowStart and Throw unless the current hit result is
				// Balls; all other states hide it.
				bActive = (Match.Instance.MatchInfo.hitResult != HitResult.Balls);
				break;

			case GameStateType.Throw:
				bActive = (Match.Instance.MatchInfo.hitResult != HitResult.Balls);
				break;
		}

		if (item != null)
			item.SetActive(bActive);
	}

	public void SetActive_ButtonAutoTracking(CommonControlItemUI item, GameStateType state)
	{
		bool bActive = false;
		switch (state)
		{
			case GameStateType.Ready2Hit:
				bActive = true;
				button_Bunt.SetActive(false);
				break;

			// ThrowStart hides the notice, brings up bunt and locks the steal toggles, while the
			// auto tracking button itself is hidden because bActive stays false.
			case GameStateType.ThrowStart:
				UIUtil.SetActive(obj_GuessHitNoty, false);
				button_Bunt.SetActive(true);
				button_Steal1B.SetToggleEnable(false);
				button_Steal2B.SetToggleEnable(false);
				button_Steal3B.SetToggleEnable(false);
				break;
		}

		if (item != null)
			item.SetActive(bActive);
	}

	/// <summary>
	/// Only Ready2Hit shows auto predict; ThrowStart and every other state hide it.
	/// </summary>
	public void SetActive_ButtonAutoPredict(CommonControlItemUI item, GameStateType state)
	{
		bool bActive = false;
		switch (state)
		{
			case GameStateType.Ready2Hit:
				bActive = true;
				break;
			case GameStateType.ThrowStart:
				break;
		}

		if (item != null)
			item.SetActive(bActive);
	}

	// 피치로그 활성화
	public void SetActive_PitchLog(bool bActive)
	{
		// Opening the pitch log shows the log, competence and hot/cold views and hides the batting
		// controls; closing reverses this. Joystick and guess-hit views come back on close only
		// when auto tracking is off; with it on they stay hidden either way.
		UIUtil.SetActive(batterUI.strikeZoneUI.pitchLog, bActive);
		UIUtil.SetActive(batterUI.competenceUI, bActive);
		UIUtil.SetActive(batterUI.hotColdZoneUI, bActive);
		UIUtil.SetActive(batterUI.joystickUI, !isAutoTracking ? !bActive : false);
		UIUtil.SetActive(batterUI.guessHitUI, !isAutoTracking ? !bActive : false);
		button_AutoTracking.SetActive(!bActive);
		button_Ready.SetActive(!bActive);
		button_Steal1B.SetActive(!bActive);
		button_Steal2B.SetActive(!bActive);
		button_Steal3B.SetActive(!bActive);
		button_Camera.SetActive(!bActive);
		button_HB.SetActive(!bActive);
		UIUtil.SetActive(img_rightGroupbg.gameObject, !bActive);
	}
	#region GuessHit
	/// <summary>
	/// Shown by SetAutoTracking and hidden again at ThrowStart.
	/// </summary>
	public GameObject obj_GuessHitNoty;
	public Text text_GuessHitNoty;
	#endregion
}
