/*
 * Slide-in popup for a rematch invitation, either sent by this player (OpenToRequest) or received
 * from the opponent (OpenToAnswer). Both openers fetch the same MainUI slot, fill in the
 * opponent's team and name, and store one callback that receives every outcome as an AnswerID. A
 * countdown in Update reports Unresponsiveness when it runs out, but only after OnOpenComplete
 * sets isUpdate and only in the Request or Answer state. On the sending side the countdown starts
 * only after the first OK, which also counts an invitation on QuickMatchResultUI and locks the
 * cancel button for a configured delay.
 */
using UnityEngine;
using Unit;
using MainMenu;
using UnityEngine.UI;


public class QuickMatchRequestUI : UIBase
{
	public enum UIState
	{
		None,
		Request,
		Answer,
		Max,
	}
	public enum AnswerID
	{
		None = 0,
		Ok,
		Cancel,
		Unresponsiveness,
		Max,
	}



	[SerializeField] CustomTimerEx		cancelBlockingTimerEx;

	[SerializeField] public UnitTeamUI		unit_TeamUI			= null;
	[SerializeField] public UnitStringUI	stringUIs			= null;
	[SerializeField] public RightSlideFrameUI frameUI			= null;
	[SerializeField] public GameObject		go_Timer			= null;
	[SerializeField] public GameObject		go_ButtonOK			= null;
	[SerializeField] public GameObject		go_ButtonCancel		= null;

	/// <summary>
	/// remainTime is the countdown in seconds. isUpdate gates Update until the open animation
	/// completes.
	/// </summary>
	float remainTime; bool isUpdate;
	/// <summary>
	/// None on the sending side means the request has not been confirmed yet.
	/// </summary>
	UIState state;

	public System.Action	onClickCancel;
	public System.Action	onClickOK;
	public System.Action<AnswerID>	onClickAction;

	/// <summary>
	/// The callback is assigned after SetRequest, which does not invoke it.
	/// </summary>
	public static QuickMatchRequestUI OpenToRequest(System.Action<AnswerID> action)
	{
		var ui = MainUI.ActiveUI<QuickMatchRequestUI>(UI.QuickMatchRequestUI, new UIResc("QuickMatch", "QuickMatchRequestUI"),
		                                              950, true, false);
		if (null != ui)
		{
			ui.SetRequest();
			ui.onClickAction = action;
		}
		return ui;
	}

	public static QuickMatchRequestUI OpenToAnswer(System.Action<AnswerID> action)
	{
		var ui = MainUI.ActiveUI<QuickMatchRequestUI>(UI.QuickMatchRequestUI, new UIResc("QuickMatch", "QuickMatchRequestUI"),
		                                              950, true, false);
		if (null != ui)
		{
			ui.SetAnswer();
			ui.onClickAction = action;
		}
		return ui;
	}

	public static QuickMatchRequestUI Active()
	{
		var ui = MainUI.GetUI<QuickMatchRequestUI>(UI.QuickMatchRequestUI);
		return ui;
	}

	/// <summary>
	/// None is returned both when the popup is absent and when a request is open but not yet
	/// confirmed.
	/// </summary>
	public static UIState GetState()
	{
		var ui = MainUI.GetUI<QuickMatchRequestUI>(UI.QuickMatchRequestUI);
		if (null != ui)
		{
			return ui.state;
		}
		return UIState.None;
	}

	public static void Close()
	{
		var ui = MainUI.GetUI<QuickMatchRequestUI>(UI.QuickMatchRequestUI);
		if (null != ui)
		{
			ui.ClosePopup();
		}
	}

	public void Update()
	{
		if (!isUpdate) return;

		if (state == UIState.Request || state == UIState.Answer)
		{
			// Once remainTime is no longer positive, Update reports Unresponsiveness instead of
			// counting down.
			if (0.0f < remainTime)
			{
				remainTime -= Time.deltaTime;
				UpdateTimer();
			}
			else OnUnresponsiveness();
		}
	}

	public override void Clear()
	{
		base.Clear();

		if( null != cancelBlockingTimerEx )
		{
			cancelBlockingTimerEx.Clear();
		}
	}

	public override void Init()
	{
		base.Init();

		if( null != frameUI ) frameUI.Init();
		SetActive(false);
	}

	public override bool Shuts()
	{
		return true;
	}
	public override void SetActive(bool value) 
	{
		base.SetActive(value);

		if (value && null != frameUI) frameUI.Open();
	}

	/// <summary>
	/// Without cancelBlockingTimerEx, the cancel button stays disabled until the next SetRequest or
	/// SetAnswer enables it again.
	/// </summary>
	void BlockCancelButtonForFixedTime()
	{
		if ( null != go_ButtonCancel )
		{
			UIUtil.SetButtonEnabled( go_ButtonCancel, false );

			System.Action timeoutEvent = CancelDelayTimeoutEvent;
			if( null != cancelBlockingTimerEx )
			{
				cancelBlockingTimerEx.StartTimer( QuickMatchCommonDefineTBL.GetData(QuickMatchCommonDefineData.REMATCHING_REQUEST_CANCLE_DELAY_TIME), timeoutEvent, null );
			}
		}
	}

	void CancelDelayTimeoutEvent()
	{
		UIUtil.SetButtonEnabled( go_ButtonCancel, true );
	}

	/// <summary>
	/// Non-positive times are ignored, leaving remainTime at 0 and the timer hidden. In the Answer
	/// state, Update would then report Unresponsiveness on its first active frame.
	/// </summary>
	public void SetTimer(float time)
	{
		if ( 0.0f < time)
		{
			remainTime = time;
			UIUtil.SetActive(go_Timer, true); UpdateTimer();
		}
	}
	public void UpdateTimer()
	{
		if( remainTime <= 0.0f ) remainTime = 0.0f;
		// Rounds up, so 2.3 seconds left shows "3"; a negative remainder is clamped so it shows
		// "0".
		UnitStringUI.Set(stringUIs, 4, Mathf.CeilToInt(remainTime).ToString());
	}

	/// <summary>
	/// Unlike SetAnswer, this leaves state at None and starts no timer; the countdown waits for
	/// OnClickOK.
	/// </summary>
	public void SetRequest()
	{
		state = UIState.None;
		remainTime = 0.0f;

		unit_TeamUI.Apply(TeamUnit.Build(Singleton<QuickMatchManager>.Inst.OpponentTeamTID));
		UnitStringUI.Set(stringUIs, 0, Manage.Utility.GetStringFormat(920104, new object[]{Singleton<QuickMatchManager>.Inst.opPlayerName}));
		UnitStringUI.Set(stringUIs, 1, string.Empty);
		UnitStringUI.Set(stringUIs, 2, 900506);
		UnitStringUI.Set(stringUIs, 3, 900502);

		UIUtil.SetActive(go_ButtonOK, true);
		UIUtil.SetActive(go_Timer, false);
		UIUtil.SetButtonEnabled( go_ButtonCancel , true );
	}
	public void SetAnswer()
	{
		// The receiving side starts counting down immediately, since it opens already in the
		// Answer state.
		state = UIState.Answer;
		remainTime = 0.0f;

		unit_TeamUI.Apply(TeamUnit.Build(Singleton<QuickMatchManager>.Inst.OpponentTeamTID));
		UnitStringUI.Set(stringUIs, 0, Manage.Utility.GetStringFormat(920105, new object[]{Singleton<QuickMatchManager>.Inst.opPlayerName}));
		UnitStringUI.Set(stringUIs, 1, 920112);
		UnitStringUI.Set(stringUIs, 2, 900503);
		UnitStringUI.Set(stringUIs, 3, 900504);

		UIUtil.SetActive(go_ButtonOK, true);
		UIUtil.SetActive(go_Timer, false);
		UIUtil.SetButtonEnabled( go_ButtonCancel , true );

		SetTimer(QuickMatchCommonDefineTBL.GetData(QuickMatchCommonDefineData.REMATCHING_DELAY_TIME));
	}

	void ClosePopup()
	{
		SetActive(false);
	}

	public void OnClickOK()
	{
		// The callback is always told Ok first. The extra steps below run only on the first OK of
		// a sent request; in the Answer state OK only forwards.
		onClickAction(AnswerID.Ok);

		if( state == UIState.None )
		{
			// リクエスト状態に変更
			state = UIState.Request;
			// ボタンを非表示
			UIUtil.SetActive(go_ButtonOK, false);
			// テキスト変更
			UnitStringUI.Set(stringUIs, 0, Manage.Utility.GetStringFormat(920113, new object[]{Singleton<QuickMatchManager>.Inst.opPlayerName}));
			// タイマーセット
			SetTimer(QuickMatchCommonDefineTBL.GetData(QuickMatchCommonDefineData.REMATCHING_DELAY_TIME));

			// The explicit cast expects the running scene to be a QuickMatchScene.
			QuickMatchScene scene = (QuickMatchScene)AppScene.scene;
			if( null != scene )
			{
				QuickMatchResultUI resultUI = scene.sceneUI.matchResultUI;
				if( null != resultUI )
				{
					// 招待回数を増やす
					resultUI.IncreaseInInvitingCount();
				}
			}

			// The request can't be withdrawn until the configured delay passes.
			BlockCancelButtonForFixedTime();
		}
	}

	public void OnClickCancel()
	{
		onClickAction(AnswerID.Cancel);
	}

	public void OnUnresponsiveness()
	{
		onClickAction(AnswerID.Unresponsiveness);
	}

	public void OnOpenComplete()
	{
		isUpdate = true;
	}

	public void OnCloseComplete()
	{
		SetActive(false);
	}
}
