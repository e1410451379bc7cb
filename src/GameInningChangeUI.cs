/*
 * Shows only on ChangeInning outside a highlight game and fills its texts once on entry. In every
 * other state, and in any state of a highlight game, it is hidden and its texts are left
 * unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inning change panel: the inning that starts and the score, shown on ChangeInning.
/// </summary>
public class GameInningChangeUI : UIBase, Match.IGameStateUI
{
	[SerializeField] private Text txtInning;
	[SerializeField] private Text txtScore;

	private Match.GameInfo gameInfo { get { return Match.Instance.gameMgr.gameInfo; } }

	public void Apply()
	{
		// Inning 3 with Top gives "3회초", and any other inning type gives "3회말".
		UIUtil.SetText(txtInning, string.Format("{0}회{1}", gameInfo.inning, gameInfo.inningType == Match.InningType.Top ? "초" : "말"));
		// The away score comes first, so away 2 and home 5 give "2 : 5".
		UIUtil.SetText(txtScore, string.Format("{0} : {1}", gameInfo.awayScore, gameInfo.homeScore));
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
		SetActive(state == Match.GameStateType.ChangeInning && !Match.Instance.MatchInfo.isHighlightGame);
	}
}
