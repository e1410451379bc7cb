/*
 * Shows only in the MatchInfo state. On entry the public Apply fills the away texts, then the home
 * texts, by calling the private overload once per team.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Match start panel, shown on MatchInfo: the two teams and their starting pitchers.
/// </summary>
public class GameMatchStartUI : UIBase, Match.IGameStateUI
{
	[SerializeField] private Text txtAwayTeam;
	[SerializeField] private Text txtHomeTeam;
	[SerializeField] private Text txtAwayPitcher;
	[SerializeField] private Text txtHomePitcher;

	private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }

	public void Apply()
	{
		Apply(gameMgr.awayTeam, txtAwayTeam, txtAwayPitcher);
		Apply(gameMgr.homeTeam, txtHomeTeam, txtHomePitcher);
	}

	/// <summary>
	/// Writes one team's name and its current pitcher's name. With no pitcher, the pitcher text is
	/// set to empty rather than keeping what it showed before.
	/// </summary>
	private void Apply(Match.Team team, Text txtTeam, Text txtPitcher)
	{
		UIUtil.SetText(txtTeam, team.teamInfo.teamName);
		UIUtil.SetText(txtPitcher, null == team.pitcher ? string.Empty : team.pitcher.name);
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
		SetActive(state == Match.GameStateType.MatchInfo);
	}
}
