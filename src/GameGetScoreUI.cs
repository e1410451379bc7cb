/*
 * Shows the panel only in the Score state and fills it once on entry. The texts are never
 * refreshed later, since OnUpdate and OnExit do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Score panel shown while the Score state plays: the runs of this play and the new score.
/// </summary>
public class GameGetScoreUI : UIBase, Match.IGameStateUI
{
	[SerializeField] private Text txtGetScore;
	[SerializeField] private Text txtAwayScore;
	[SerializeField] private Text txtHomeScore;

	private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }

	public void Apply()
	{
		// The plus sign is always added, so a count of 2 shows as "+2" and a count of 0 as "+0".
		UIUtil.SetText(txtGetScore, string.Format("+{0}", Gong.Mechanism.AIFunc.GetRunnerCount(Gong.Mechanism.RunnerCountType.score)));
		UIUtil.SetText(txtAwayScore, gameMgr.gameInfo.awayScore.ToString());
		UIUtil.SetText(txtHomeScore, gameMgr.gameInfo.homeScore.ToString());
	}

	public void OnEnter(Match.GameStateType state)
	{
		SetActive(state);
		// SetActive(state) runs first so that isActive reflects this state, and a hidden panel
		// skips filling its texts.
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
		SetActive(state == Match.GameStateType.Score);
	}
}
