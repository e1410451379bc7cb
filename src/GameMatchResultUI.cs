/*
 * Shows only on GameEnd. On entry it writes both scores and the winning team's name; the texts
 * then stay as they are until the next entry.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Final score panel, shown on GameEnd: both teams' runs and the winner.
/// </summary>
public class GameMatchResultUI : UIBase, Match.IGameStateUI
{
	[SerializeField] private Text txtAwayScore;
	[SerializeField] private Text txtHomeScore;
	[SerializeField] private Text txtWinner;

	private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }

	public void Apply()
	{
		int away = gameMgr.gameInfo.awayScore;
		int home = gameMgr.gameInfo.homeScore;
		UIUtil.SetText(txtAwayScore, away.ToString());
		UIUtil.SetText(txtHomeScore, home.ToString());
		// A tie leaves winner null, so the winner text is emptied. Otherwise the higher score
		// picks the side: away 4 and home 3 give the away team.
		Match.Team winner = (away == home) ? null : (away > home ? gameMgr.awayTeam : gameMgr.homeTeam);
		UIUtil.SetText(txtWinner, null == winner ? string.Empty : winner.teamInfo.teamName);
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
		SetActive(state == Match.GameStateType.GameEnd);
	}
}
