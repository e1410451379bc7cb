/*
 * Pause popup. Init prepares the frame and fills seven label slots from string ids, and opening
 * the popup brings it to the front. Close, continue, cancel and Shuts all hide it and tell the
 * game interface to unpause. The config button runs the optional onClickConfig callback and then
 * opens the options window, while exit hands control to OnGameExit.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class MatchPausePopupUI : UIBase, Match.IGameStateUI {
	[SerializeField]
	private Unit.UnitStringUI unit_Strings;

	[SerializeField]
	private PopupFrameUI uiFrame;

	private Match.GameInterface gameInterface
	{
		get { return Match.Instance.gameInterface; }
	}

    public override void Init() {
        base.Init();

		if (uiFrame != null)
			uiFrame.Init();

		if (unit_Strings != null)
		{
			Unit.UnitStringUI.Set(unit_Strings, 0, 910168);
			Unit.UnitStringUI.Set(unit_Strings, 1, 910170);
			Unit.UnitStringUI.Set(unit_Strings, 2, 910169);
			Unit.UnitStringUI.Set(unit_Strings, 3, 910171);
			Unit.UnitStringUI.Set(unit_Strings, 4, 910162);
			Unit.UnitStringUI.Set(unit_Strings, 5, 910172);
			Unit.UnitStringUI.Set(unit_Strings, 6, 910173);
		}
    }

	/// <summary>
	/// SetAsLastSibling draws the popup above its sibling UI each time it opens.
	/// </summary>
	public override void SetActive(bool value)
	{
		base.SetActive(value);

		if (value == true)
			transform.SetAsLastSibling();
	}

	public override bool Shuts()
	{
		Close();

		return true;
	}

    public void Close() {
		SetActive(false);
		gameInterface.OnPause(false);
	}

    public System.Action onClickConfig;
	public void OnClickConfig() {
        if (onClickConfig != null) {
            onClickConfig();
        }

		OptionUI.Open(null);
    }

    public System.Action onClickContinue;
    public void OnClickContinue()
    {
        Close();
    }

    public System.Action onClickExit;
	public void OnClickExit() {
		gameInterface.OnGameExit();
	}

	public void OnCancel()
	{
		Close();
	}

	void SetEnable(Button btn, bool bEnable)
	{
		if (btn == null)
			return;

		btn.enabled = bEnable;
	}

	#region Match.IGameState
    public void OnEnter(Match.GameStateType state) {
        SetActive(state);
    }

    public void OnUpdate(Match.GameStateType state) {

    }

    public void OnExit(Match.GameStateType state) {

    }

    /// <summary>
    /// None, StartWait and Wait hide the popup. The default case returns without calling SetActive,
    /// so in any other state the popup keeps its current visibility.
    /// </summary>
    public void SetActive(Match.GameStateType state) {
        bool bEnable = false;
        switch (state) {
            case Match.GameStateType.None:
            case Match.GameStateType.StartWait:
            case Match.GameStateType.Wait:
                bEnable = false;
                break;
            default:
                return;
        }

        SetActive(bEnable);
	}
	#endregion
}
