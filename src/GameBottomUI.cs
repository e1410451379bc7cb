/*
 * Shows a main text line and a skip text line at the bottom of the match screen, chosen by the
 * current game state. As a Match.IGameStateUI, OnEnter first decides visibility through SetActive
 * and calls Apply to set both texts only when the panel is shown. OnUpdate calls Refresh, which in
 * a network game with a pending skip switches the skip line to the wait text. The static
 * SetSkipWait finds the current GamePlayScene and makes the same switch from outside this object.
 */
using UnityEngine;
using UnityEngine.UI;
using Manage;

public class GameBottomUI : UIBase, Match.IGameStateUI
{
#region Variable

    [SerializeField]
    private Text txtMain = null;

    [SerializeField]
    private Text txtSkip = null;

#endregion

#region Propertiy

    /// <summary>
    /// These properties read Match.Instance on every access and cache nothing, so they follow
    /// whatever instance is current.
    /// </summary>
    public Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    public Match.DataManager dataMgr { get { return Match.Instance.dataMgr; } }
    public Match.GameInfo gameInfo { get { return gameMgr.gameInfo; } }

#endregion
	
#region Delegate Method

	public void Apply(Match.GameStateType state)
	{
		// States without a case here leave both texts as they were. None and StartWait use the
		// same skip text ID as SetSkipWaitText, and most other states use 910012.
		switch(state)
		{
		case Match.GameStateType.None:
        case Match.GameStateType.StartWait:
			SetMainText(910014);
			SetSkipText(910013);
			break;

		case Match.GameStateType.Wait:
			SetMainText(910014);
			SetSkipText(910012);
			break;

        case Match.GameStateType.MatchInfo:
			SetMainText(910015);
			SetSkipText(910012);
			break;

		case Match.GameStateType.StadiumInfo:
			SetMainText(910016);
			SetSkipText(910012);
			break;

		case Match.GameStateType.CasterInfo:
			SetMainText(910017);
			SetSkipText(910012);
			break;

		case Match.GameStateType.WeatherInfo:
			SetMainText(910018);
			SetSkipText(910012);
			break;

		case Match.GameStateType.PreviousInfo:
			SetMainText(910019);
			SetSkipText(910012);
			break;

		case Match.GameStateType.DefenseLineupInfo:
			SetMainText(910020);
			SetSkipText(910012);
			break;

		case Match.GameStateType.PitcherAdmission:
			SetMainText(910021);
			SetSkipText(910012);
			break;

		case Match.GameStateType.AttackLineupInfo:
			SetMainText(910022);
			SetSkipText(910012);
			break;

		case Match.GameStateType.BatterAdmission:
			// One is added to curBattingOrder before formatting, so an order value of 0 is shown
			// as 1.
			SetMainText(Utility.GetStringFormat(910023, gameMgr.attackTeam.curBattingOrder + 1));
			SetSkipText(910012);
			break;

		// Only the main text changes here, and the skip text keeps its previous value. If
		// inningType is neither Top nor Bottom, neither text is changed.
		case Match.GameStateType.ChangeInning:
			var score = Match.Instance.gameScore;
			if(score.inningType == Match.InningType.Top)
			{
				SetMainText(Utility.GetStringFormat(910024, score.inning));
			}
			else if(score.inningType == Match.InningType.Bottom)
			{
				SetMainText(Utility.GetStringFormat(910025, score.inning));
			}
			break;

        case Match.GameStateType.MissionGamePlayInfo:
            {
                SetMainText(910250);
                SetSkipText(910012);
                break;
            }

		case Match.GameStateType.Pause:
			SetMainText(910202);
			SetSkipText(910203);
			break;
		}

	}

	public void Refresh(Match.GameStateType state)
	{
		// This runs on every update, but only the lineup and batter-admission states check for a
		// skip.
		switch (state) {
		case Match.GameStateType.AttackLineupInfo:
		case Match.GameStateType.BatterAdmission:
            
            // Both flags must be set, so a local game never switches the skip text here.
            if (gameMgr.isNetworkGame && gameMgr.gameJumper.isSkip)
            {
                SetSkipWaitText();
            }
            break;
		}
	}

#endregion

#region Method

	private void SetMainText(int stringTID)
	{
		UIUtil.SetText(txtMain, stringTID);
	}

    private void SetMainText(string text)
    {
        UIUtil.SetText(txtMain, text);
    }

	private void SetSkipText(int stringTID)
	{
		UIUtil.SetText (txtSkip, stringTID);
	}

    /// <summary>
    /// AppScene.scene is used when the scene type is GamePlayScene, and otherwise FindObjectOfType
    /// searches for one.
    /// </summary>
    public static void SetSkipWait()
    {
        GamePlayScene scene;

        if (AppScene.sceneType == SceneType.GamePlayScene)
        {
            scene = AppScene.scene as GamePlayScene;
        }
        else
        {
            scene = FindObjectOfType<GamePlayScene>();
        }

        // If any link in the chain is missing, the call returns without doing anything.
        if (scene == null ||
            scene.sceneUI == null ||
            scene.sceneUI.uiGamePlay == null ||
            scene.sceneUI.uiGamePlay.bottomUI == null)
        {
            return;
        }
        scene.sceneUI.uiGamePlay.bottomUI.SetSkipWaitText();
    }

	/// <summary>
	/// This uses the same ID as the StartWait skip text.
	/// </summary>
	public void SetSkipWaitText()
	{
		SetSkipText(910013);
	}
#endregion

#region IState
	public void OnEnter (Match.GameStateType state)
	{
		SetActive (state);
		// isActive was just set by SetActive, and a hidden panel skips Apply, so its texts keep
		// their old values.
		if (!isActive) {
			return;
		}
		Apply (state);
	}

	public void OnUpdate (Match.GameStateType state)
	{
        Refresh (state);
	}

	public void OnExit (Match.GameStateType state)
	{
	}
#endregion

#region Interface
	/// <summary>
	/// Info states are shown unless the game is a highlight game. Pause is shown only when
	/// isMyPause is false. ChangePlayer and unlisted states, including None and Wait, are hidden,
	/// so OnEnter never applies their texts. ChangeInningEnd is shown but has no case in Apply.
	/// </summary>
	public void SetActive(Match.GameStateType state)
	{
		// This local shadows the base isActive and is passed to base.SetActive at the end.
		bool isActive = false;
		switch(state)
		{
		case Match.GameStateType.StartWait:
        case Match.GameStateType.MatchInfo:
		case Match.GameStateType.StadiumInfo:
		case Match.GameStateType.CasterInfo:
		case Match.GameStateType.WeatherInfo:
		case Match.GameStateType.PreviousInfo:
		case Match.GameStateType.DefenseLineupInfo:
		case Match.GameStateType.PitcherAdmission:
		case Match.GameStateType.AttackLineupInfo:
        case Match.GameStateType.MissionGamePlayInfo:
		case Match.GameStateType.BatterAdmission:
        case Match.GameStateType.ChangeInning:
		case Match.GameStateType.ChangeInningEnd:
			isActive = gameMgr.isHighlightGame ? false : true;
			break;

		case Match.GameStateType.Pause:
			isActive = gameInfo.isMyPause ? false : true;
			break;

		case Match.GameStateType.ChangePlayer:
			break;
		}

		base.SetActive (isActive);
	}
    #endregion
}
