using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pitcher change panel: the pitcher going out and the one coming in, shown on a player change of
/// the pitcher.
/// </summary>
public class GamePitcherChangeUI : UIBase, Match.IGameStateUI
{
	[SerializeField] private Text txtOutName;
	[SerializeField] private Text txtInName;

	private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }

	public void Apply()
	{
		var list = gameMgr.gameAct.change.defenseTeamChangeList;
		if (list.Count <= 0)
			return;
		UIUtil.SetText(txtOutName, null == list[0].outPlayer ? string.Empty : list[0].outPlayer.playerBase.name);
		UIUtil.SetText(txtInName, null == list[0].inPlayer ? string.Empty : list[0].inPlayer.playerBase.name);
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
		SetActive(state == Match.GameStateType.ChangePlayer && gameMgr.gameAct.change.defenseTeamChangeRole == E_PLAYER_POSITION.ePP_P);
	}
}
