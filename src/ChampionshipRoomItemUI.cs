/*
 * Fills one championship room entry in a list from a RoomInfo. Apply stores the room and writes
 * the fixed fields: number, title, member count, secret icon and round counts. It then calls the
 * state, inning, start-time and deck setters, which all read the stored roomInfo. The countdown
 * depends on the clock, so Update re-runs SetStartTime every frame, and that method does nothing
 * until Apply has stored a non-null room. Passing null to Apply clears the stored room and leaves
 * the texts already shown unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using Unit;

public class ChampionshipRoomItemUI : UIBase
{
	[SerializeField] Text text_State;
	[SerializeField] Text text_PlayType;
	[SerializeField] Text text_UseDeck;
	[SerializeField] Image[] image_UseDecks;
	[SerializeField] Text text_Inning;
	[SerializeField] Text text_RoomNo;
	[SerializeField] Text text_Title;
	[SerializeField] Text text_UserCount;
	[SerializeField] Text text_StartTime;
	[SerializeField] Text text_TotalRound;
	[SerializeField] Text text_roundOf;
	[SerializeField] GameObject go_SecretIcon;

	/// <summary>
	/// Room last given to Apply. The setters return early while it is null.
	/// </summary>
	protected EventMode.Championship.RoomInfo roomInfo;
	
	
	public override void Init()
	{
		base.Init();
	}
	
	public void Update()
	{
		// 시간이 가기때문에 체크해주자.
		SetStartTime();
	}
	
	public void Apply(EventMode.Championship.RoomInfo roomInfo)
	{
		// Stored before the null check, so a null room also stops the per-frame start-time
		// refresh.
		this.roomInfo = roomInfo;
		if (null == roomInfo)
			return;

		UIUtil.SetText(text_RoomNo, 950018, roomInfo.roomID);
		UIUtil.SetText(text_Title, roomInfo.roomName);
		UIUtil.SetText(text_UserCount, "{0}/{1}", roomInfo.memberCount, roomInfo.maxMemberCount);
		UIUtil.SetActive(go_SecretIcon, roomInfo.isSecret);
		UIUtil.SetText(text_TotalRound, roomInfo.totalRound);
		UIUtil.SetText(text_roundOf, 950042, EventMode.Utility.GetRoundof(1, roomInfo.totalRound));

		SetState();
		SetPlayType();
		SetInning();
		SetStartTime();
		SetUseDeck();
	}

	void SetState()
	{
		if (null == roomInfo || null == text_State)
			return;

		EventMode.Championship.ChampState champState = roomInfo.champState;
		switch (champState)
		{
		case EventMode.Championship.ChampState.Wait:
			// While waiting, the text depends on whether the join-block timer has expired. Every
			// other championship state shows one shared text.
			if (false == roomInfo.joinBlockTimer.isExpire)
			{
				UIUtil.SetText(text_State, 950005);
			}
			else
			{
				UIUtil.SetText(text_State, 950111);
			}
			break;
		default:
			UIUtil.SetText(text_State, 950006);
			break;
		}
	}

	void SetPlayType()
	{
		if (null == roomInfo || null == text_PlayType)
			return;
	}

	void SetInning()
	{
		if (null == roomInfo || null == text_Inning)
			return;

		UIUtil.SetText(text_Inning, roomInfo.inningData.inningStringID);
	}

	void SetStartTime()
	{
		if (null == roomInfo)
			return;

		bool isStartRound = roomInfo.isPlaying;
		ExpireTimer roundTimer = roomInfo.roundTimer;
		ExpireTimer joinTimer = roomInfo.joinBlockTimer;
		var roundTimerExpireTime = roundTimer.expireTime;
		// Three cases. When not playing and joining is still open, it shows the join timer's
		// expiry hour, minute and remaining time. When not playing and joining has closed, it
		// shows the same for the round timer. When playing, it shows the current round-of name
		// with the round timer's remaining time.
		if (false == isStartRound)
		{
			if (false == joinTimer.isExpire)
			{
				var joinTimerExpireTime = joinTimer.expireTime;
				UIUtil.SetText(text_StartTime, 950110, joinTimerExpireTime.Hour, joinTimerExpireTime.Minute, Manage.Utility.ToExpireTimerString(joinTimer));
			}
			else
			{
				UIUtil.SetText(text_StartTime, 950082, roundTimerExpireTime.Hour, roundTimerExpireTime.Minute, Manage.Utility.ToExpireTimerString(roundTimer));
			}
		}
		else
		{
			int curRoundNo = roomInfo.roundNo;
			int curRoundOf = roomInfo.roundOf;
			int nextRoundOf = EventMode.Utility.GetRoundof(curRoundNo + 1, roomInfo.totalRound);
			UIUtil.SetText(text_StartTime, 950083
				, EventMode.Utility.GetChampionshipRoundOfName(curRoundOf)
				, Manage.Utility.ToExpireTimerString(roundTimer));
		}
	}

	void SetUseDeck()
	{
		if (null == roomInfo)
			return;
		
		// The deck label always reads entry 1 of ChampionshipPlayerTypeOptionTBL, whatever the
		// room's mode.
		ChampionshipPlayerTypeOptionData playerTypeData = ChampionshipPlayerTypeOptionTBL.GetData(1);
		UIUtil.SetText(text_UseDeck, playerTypeData.playerTypeStringID);
		// Only the image whose index equals the numeric modeType stays active. For example,
		// modeType 2 shows image_UseDecks[2] and hides the rest, and a mode outside the array
		// hides them all.
		for (int i = 0, iCount = image_UseDecks.Length; i < iCount; ++i)
			UIUtil.SetActive(image_UseDecks[i], (i == (int)roomInfo.modeType));
	}
}
