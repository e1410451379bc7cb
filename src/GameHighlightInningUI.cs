using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inning banner of a highlight game, shown as each batter of the highlight walks up.
/// </summary>
public class GameHighlightInningUI : UIBase, Match.IGameStateUI
{
	[SerializeField] private Text txtInning;

	private Match.GameInfo gameInfo { get { return Match.Instance.gameMgr.gameInfo; } }

	public void Apply()
	{
		UIUtil.SetText(txtInning, string.Format("{0}회{1}", gameInfo.inning, gameInfo.inningType == Match.InningType.Top ? "초" : "말"));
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
		SetActive(Match.Instance.MatchInfo.isHighlightGame && state == Match.GameStateType.BatterAdmission);
	}
}
