/*
 * Shows only in AttackLineupInfo. On entry, each text slot gets the batter at the same index of
 * the attacking team's order.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Batting order panel, shown on AttackLineupInfo: the attacking team's batters in order.
/// </summary>
public class GameOffLineupUI : UIBase, Match.IGameStateUI
{
	[SerializeField] private Text[] txtBatters;

	private Match.Team attackTeam { get { return Match.Instance.gameMgr.attackTeam; } }

	public void Apply()
	{
		if (txtBatters == null)
			return;
		// The loop runs over the text slots, not the batters: slots past the batting order are
		// emptied, and batters beyond the last slot are not shown.
		for (int i = 0; i < txtBatters.Length; i++)
		{
			Match.Player batter = (i < attackTeam.batters.Length) ? attackTeam.batters[i] : null;
			// Index 0 shows "1. " followed by the name, so the numbering starts at 1.
			UIUtil.SetText(txtBatters[i], null == batter ? string.Empty : string.Format("{0}. {1}", i + 1, batter.name));
		}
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
		SetActive(state == Match.GameStateType.AttackLineupInfo);
	}
}
