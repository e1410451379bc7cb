/*
 * Shows a warning or sanction message panel. Init creates the close timer, writes the fixed touch
 * prompt and hides the panel, and Apply fills the title and body from preType. OnUpdate advances
 * the close timer while it is active, and OnClose stops the timer and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class MatchMessageUI : UIBase, Match.IGameStateUI
{
	private enum type
	{
		None = 0,
		Warning,		//경고
		Panelty,		//제재
		MessageMax
	}

	[SerializeField]
	private Text txt_Title;
	[SerializeField]
	private Text txt_Message;
	[SerializeField]
	private Text txt_Touch;
	[SerializeField]
	private float closeTime;

	private type preType = type.None;
	private type curType = type.None;

	private CustomTimer closeTimer;
	private Match.GameInterface gameInterface
	{
		get { return Match.Instance.gameInterface; }
	}

	public override void Init()
	{
		base.Init();

		closeTimer = new CustomTimer();

		SetStatic();
		SetActive(false);
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void Apply()
	{
		SetMessage();
	}

	void SetStatic()
	{
		UIUtil.SetText(txt_Touch, 910375);	//화면을 터치해주세요.
	}

	/// <summary>
	/// The title and message ids come from preType, not curType. With None both ids stay -1, and
	/// that value is passed to UIUtil.SetText as it is.
	/// </summary>
	void SetMessage()
	{
		int titleTBLID = -1;
		int msgTBLID = -1;
		Color titleColor = new Color();

		switch (preType)
		{
			case type.Warning:
				titleTBLID = 910371;	//경고
				msgTBLID = 910373;		//경고 메시지
				titleColor = ContentsColorTBL.GetColor(ContentsColorTBL.type.Warning);
				break;
			case type.Panelty:
				titleTBLID = 910372;	//제재
				msgTBLID = 910374;		//제재 메시지
				titleColor = ContentsColorTBL.GetColor(ContentsColorTBL.type.Ban);
				break;
		}

		UIUtil.SetText(txt_Title, titleTBLID);
		UIUtil.SetText(txt_Message, msgTBLID);
	}

	public void OnClose()
	{
		if (closeTimer.Active)
			closeTimer.Active = false;

		SetActive(false);
	}

	#region Match.IGameState
    public void OnEnter(Match.GameStateType state) {
        SetActive(state);
    }

    public void OnUpdate(Match.GameStateType state) {
		if (closeTimer != null)
		{
			if (closeTimer.Active == true)
			{
				closeTimer.AddDeltaTime();
			}
		}
    }

    public void OnExit(Match.GameStateType state) {

    }

    /// <summary>
    /// Every game state leads to the panel being hidden.
    /// </summary>
    public void SetActive(Match.GameStateType state)
	{
		bool bEnable = false;

		SetActive(bEnable);
	}
	#endregion
}
