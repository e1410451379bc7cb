/*
 * SetActive decides visibility from the state, and on entry a visible panel is filled with the
 * defending team and its current pitcher.
 */
using UnityEngine;
using UnityEngine.UI;
using Unit;

/// <summary>
/// Pitcher intro panel, shown when the defense's pitcher takes the mound.
/// </summary>
public class GamePitcherAdmissionUI : UIBase, Match.IGameStateUI
{
	[SerializeField] private UnitTeamUI unitTeam;
	[SerializeField] private UnitPlayerUI unitPlayer;
	[SerializeField] private Text txtPitchCount;

	private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }

	public void Apply()
	{
		// The team is applied even when there is no pitcher. With no pitcher, the player card and
		// pitch count keep what they showed before.
		Match.Player pitcher = gameMgr.defenseTeam.pitcher;
		if (unitTeam != null)
			unitTeam.Apply(gameMgr.defenseTeam.teamInfo.teamTID);
		if (pitcher == null)
			return;
		if (unitPlayer != null)
			unitPlayer.Apply(pitcher.playerBase);
		UIUtil.SetText(txtPitchCount, pitcher.pitchCount.ToString());
	}

	public void OnEnter(Match.GameStateType state)
	{
		SetActive(state);
		if (isActive == false)
			return;
		Apply();
	}

	public void OnUpdate(Match.GameStateType state)
	{
	}

	public void OnExit(Match.GameStateType state)
	{
	}

	public void SetActive(Match.GameStateType state)
	{
		bool enable = false;
		// PitcherAdmission shows the panel except in a highlight game. ChangePlayer shows it only
		// when the defense's change is for the pitcher position. Every other state hides it.
		switch (state)
		{
		case Match.GameStateType.PitcherAdmission:
			enable = !Match.Instance.MatchInfo.isHighlightGame;
			break;
		case Match.GameStateType.ChangePlayer:
			enable = (gameMgr.gameAct.change.defenseTeamChangeRole == E_PLAYER_POSITION.ePP_P);
			break;
		}
		SetActive(enable);
	}
}
