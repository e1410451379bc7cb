using UnityEngine;
using Match;

/// <summary>
/// Batter control buttons of the first batter screen (MatchBatterUI): swing, auto tracking and the
/// steal toggles, indexed by BatterControlUIItemType.
/// </summary>
public class BatterControlUI : CommonControlUI
{
	public enum BatterControlUIItemType
	{
		swing,
		autocontact,
		steal1b,
		steal2b,
		steal3b,
	}

	public CommonControlItemUI button_Swing			{ get { return (this[(int)BatterControlUIItemType.swing]); } }
	public CommonControlItemUI button_AutoTracking	{ get { return (this[(int)BatterControlUIItemType.autocontact]); } }
	public CommonControlItemUI button_Steal1B		{ get { return (this[(int)BatterControlUIItemType.steal1b]); } }
	public CommonControlItemUI button_Steal2B		{ get { return (this[(int)BatterControlUIItemType.steal2b]); } }
	public CommonControlItemUI button_Steal3B		{ get { return (this[(int)BatterControlUIItemType.steal3b]); } }

	private GameInterface gameInterface { get { return Match.Instance.gameInterface; } }

	public void Initialize(MatchBatterUI ui)
	{
		if (button_Swing != null)
			button_Swing.onPress = OnSwingPress;

		if (button_AutoTracking != null)
			button_AutoTracking.onActive = SetActive_ButtonAutoTracking;

		WireSteal(button_Steal1B, E_PLAYER_POSITION.ePP_RUNNER_1B);
		WireSteal(button_Steal2B, E_PLAYER_POSITION.ePP_RUNNER_2B);
		WireSteal(button_Steal3B, E_PLAYER_POSITION.ePP_RUNNER_3B);
	}

	/// <summary>A steal toggle sends its runner's steal to the game each time it turns on or off.</summary>
	private void WireSteal(CommonControlItemUI item, E_PLAYER_POSITION role)
	{
		if (item != null && item.toggle_Object != null)
			item.toggle_Object.onValueChanged.AddListener(isOn => gameInterface.OnSteal(role, isOn));
	}

	/// <summary>
	/// In Ready2Hit a press counts as getting ready; in any other state it swings.
	/// </summary>
	public void OnSwingPress()
	{
		if (Match.Instance.MatchInfo.gameState == GameStateType.Ready2Hit)
			gameInterface.OnBatterReady();
		else
			gameInterface.OnSwing(false);
	}

	public void SetActive_ButtonAutoTracking(CommonControlItemUI item, GameStateType state)
	{
		if (item != null)
			item.SetActive(state == GameStateType.Ready2Hit);
	}

	/// <summary>
	/// Before each pitch the steal toggles are cleared (the game clears its steals there too); a
	/// toggle is enabled only while the batting team is the player's and a runner stands on its base.
	/// </summary>
	public void SetActive()
	{
		bool myTeam = Match.Instance.attackTeam.isMyTeam;
		SetStealEnable(button_Steal1B, myTeam, E_PLAYER_POSITION.ePP_RUNNER_1B);
		SetStealEnable(button_Steal2B, myTeam, E_PLAYER_POSITION.ePP_RUNNER_2B);
		SetStealEnable(button_Steal3B, myTeam, E_PLAYER_POSITION.ePP_RUNNER_3B);
	}

	private void SetStealEnable(CommonControlItemUI item, bool myTeam, E_PLAYER_POSITION role)
	{
		if (item == null)
			return;
		if (item.toggle_Object != null)
			item.toggle_Object.isOn = false;
		item.SetToggleEnable(myTeam && null != Match.Instance.GetPlayer(role));
	}
}
