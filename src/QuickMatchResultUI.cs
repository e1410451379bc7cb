/*
 * Drives the post-match screen of a quick match. It wraps a MatchResultUI created at Init and
 * manages a rematch button limited both by a count of invitations and by a countdown.
 * requestCountMax is read once at Init. requestCount rises through IncreaseInInvitingCount, which
 * QuickMatchRequestUI calls on each confirmed request. The button label shows the remaining count
 * and time. When the count is used up or the timer expires, the button is disabled and the timer
 * stopped. Rematch and new-match clicks are forwarded to the onRematch and onNewMatch delegates.
 */
using UnityEngine;
using UnityEngine.UI;
using Unit;


public class QuickMatchResultUI : UIBase
{
	[SerializeField] public UnitStringUI	stringUIs				= null;
	[SerializeField] public ColorSetter 	colorSetter				= null;
	[SerializeField] Button btnRematch = null;
	[SerializeField] CustomTimerEx			rematchingButtonTimerEx;

	private int requestCountMax;
	private int requestCount;

	MatchResultUI uiMatchResult;

	public dgOnUIEvent onRematch;
	public dgOnUIEvent onNewMatch;

	private QuickMatchManager quickMatchMgr
	{
		get { return Singleton<QuickMatchManager>.Inst; }
	}

	private bool isVaild { get { return (null != uiMatchResult)? true : false; } }
	
	/// <summary>
	/// Example: with a maximum of 3 and 2 invitations sent, 1 remains.
	/// </summary>
	private int RemainRequestCount { get { return (requestCountMax - requestCount); } }
	
	public override void Init()
	{
		base.Init();

		UnitStringUI.Set(stringUIs, 0, 920101);
		UnitStringUI.Set(stringUIs, 1, 920102);

		requestCountMax = QuickMatchCommonDefineTBL.GetData(QuickMatchCommonDefineData.REMATCHING_REQUEST_COUNT);

		uiMatchResult = UIBase.MakeUI<MatchResultUI>(this.gameObject, new UIResc("Match", "MatchResultUI"), true);
	}

	public override void Clear()
	{
		base.Clear();

		if (null != uiMatchResult) uiMatchResult.Clear();

		if( null != rematchingButtonTimerEx )
		{
			rematchingButtonTimerEx.Clear();
		}
	}

	/// <summary>
	/// Handles the close action only in the three result states. If the inner MatchResultUI does
	/// not consume it, a new match is started; either way true is returned. In any other state it
	/// returns false.
	/// </summary>
	public override bool Shuts()
	{
		bool isOpened = false;
		switch (quickMatchMgr.state)
		{
			case QuickMatch.QuickMatchState.AI_Result:
			case QuickMatch.QuickMatchState.Random_Result:
			case QuickMatch.QuickMatchState.Friend_Result:
				if (!uiMatchResult.Shuts()) OnClickNewMatch();
				isOpened = true;
				break;
		}
		return isOpened;
	}

	void RematchingButtonTimeoutEvent()
	{
		DisableRematchButton();
	}

	void RematchingButtonTickEvent()
	{
		if( null != rematchingButtonTimerEx )
		{
			RefreshRematchingButton();
		}
	}

	void RefreshRematchingButton()
	{
		if( null != rematchingButtonTimerEx )
		{
			// Label arguments are the remaining invitations and the timer's minutes and seconds,
			// refreshed on every tick.
			UIUtil.SetButtonName( btnRematch, Manage.Utility.GetStringFormat(991201, new object[]{ RemainRequestCount, rematchingButtonTimerEx.time.Minutes, rematchingButtonTimerEx.time.Seconds }) );
		}
	}

	void DisableRematchButton()
	{
		UIUtil.SetButtonEnabled( btnRematch, false );
		if( null != rematchingButtonTimerEx )
		{
			rematchingButtonTimerEx.Stop();
		}
		UIUtil.SetButtonName( btnRematch, Manage.Utility.GetStringFormat(991202, new object[]{}) ); 
	}
	
	public void SetResult(Match.DataManager dataMgr)
	{
		uiMatchResult.SetResult(dataMgr);

		// The button is enabled again here only while requests remain; the timer and the request
		// count are not reset.
		if (RemainRequestCount > 0) btnRematch.interactable = true;
		else DisableRematchButton();
		// Enabling interactable here doesn't start the countdown; SetTimer does that separately.
		colorSetter.SetColor(ColorSetter.State.Normal);
	}

	/// <summary>
	/// VS_AI gets no countdown. Random and friend matches start one only while invitations remain;
	/// its ticks refresh the label and its timeout disables the button.
	/// </summary>
	public void SetTimer()
	{
		switch (Singleton<QuickMatchManager>.Inst.PlayMode)
		{
		case QuickMatchMode.VS_AI:
			break;

		case QuickMatchMode.VS_Random:
		case QuickMatchMode.VS_Friend:
			if( null != rematchingButtonTimerEx && RemainRequestCount > 0 )
			{
				rematchingButtonTimerEx.StartTimer( QuickMatchCommonDefineTBL.GetData(QuickMatchCommonDefineData.REMATCHING_REQUEST_DELAY_TIME), RematchingButtonTimeoutEvent, RematchingButtonTickEvent );
				RefreshRematchingButton();
			}
		break;
		}
	}
	
	public void IncreaseInInvitingCount()
	{
		this.requestCount++;

		// The invitation that reaches the maximum disables the button at once. Earlier ones only
		// refresh the label with the new remaining count.
		if (this.requestCount >= this.requestCountMax)
		{
			DisableRematchButton();
		}
		else
		{
			RefreshRematchingButton();
		}
		
	}

	public void OnClickRematch()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if (onRematch != null)
		{
			onRematch();
		}
	}

	public void OnClickNewMatch()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if (onNewMatch != null)
		{
			onNewMatch();
		}
	}
}
