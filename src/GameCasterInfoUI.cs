/*
 * Shows four fixed text lines only during the CasterInfo state. OnEnter sets visibility through
 * SetActive and, when the panel is visible, fills slots 0 to 3 of unitStrings.
 */
using Manage;
using System;
using Unit;
using UnityEngine;
using UnityEngine.UI;

public class GameCasterInfoUI : UIBase, Match.IGameStateUI
{
	#region Variable
	[SerializeField]
	private UnitStringUI unitStrings = null;
	#endregion

	#region Delegate Method
	public void Apply()
	{

		// Each call sets one slot by index, and the IDs do not depend on the state or any match
		// data.
		UnitStringUI.Set (unitStrings, 0, 910002);
		UnitStringUI.Set (unitStrings, 1, 910003);
		UnitStringUI.Set (unitStrings, 2, 910004);
		UnitStringUI.Set (unitStrings, 3, 910005);
	}

	#endregion

	#region IState
	public void OnEnter (Match.GameStateType state)
	{
		SetActive (state);
		if (!isActive) {
			return;
		}
		Apply ();
	}

	public void OnUpdate (Match.GameStateType state)
	{

	}

	public void OnExit (Match.GameStateType state)
	{
	}
	#endregion

	#region Interface
	/// <summary>
	/// Every other state hides the panel.
	/// </summary>
	public void SetActive(Match.GameStateType state)
	{
		bool isActive = false;
		switch(state)
		{
		case Match.GameStateType.CasterInfo:
			isActive = true;
			break;
		}

		base.SetActive(isActive);
	}
	#endregion


}
