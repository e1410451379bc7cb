using UnityEngine;

/// <summary>
/// Defense lineup panel, shown on DefenseLineupInfo: one item for each fielder of the defense, the
/// pitcher marked as the key player.
/// </summary>
public class GameDefLineupUI : UIBase, Match.IGameStateUI
{
	[SerializeField] private GameDefLineupItem[] items;

	private Match.Team defenseTeam { get { return Match.Instance.gameMgr.defenseTeam; } }

	public void Apply()
	{
		if (items == null)
			return;
		int i = 0;
		foreach (var pair in defenseTeam.defender)
		{
			if (items.Length <= i)
				break;
			if (items[i] != null && pair.Value != null)
				items[i].Apply(pair.Value.playerBase, pair.Key == PlayerPosition.P);
			i++;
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
		SetActive(state == Match.GameStateType.DefenseLineupInfo);
	}
}
