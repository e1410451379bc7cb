/*
 * Routes challenge packets between the server and the open part of the challenge scene. Initialize
 * registers OnRecvMessage as the network receive callback and Destroy registers GlobalProtocol's
 * instead, so the two calls must bracket the scene's life. Each OnSend passes straight to
 * GProtocol. Each OnRecv lets GProtocol parse the reply, shows any failure through Check, and on
 * success calls the open part only when it is of the expected type. A reply that arrives after the
 * user has moved on is still parsed but touches no screen.
 */
using System.Collections.Generic;
using Net;

/// <summary>
/// Scene-side handler for the challenge packets: each request goes out through GProtocol, each
/// reply is parsed there and then applied to the part of the scene that asked for it; a failed
/// reply shows the server's message. Packets of other kinds go to GlobalProtocol.
/// </summary>
public class ChallengeSceneProtocol : IProtocol
{
	private ChallengeScene scene { get; set; }
	private NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }

	public bool Initialize(IScene obj)
	{
		// Any IScene that is not a ChallengeScene fails here, logs an error and leaves the receive
		// callback untouched.
		scene = obj as ChallengeScene;
		if (null == scene)
		{
			UnityEngine.Debug.LogError("[PROTOCOL] Challenge scene object failed!");
			return false;
		}
		netMgr.RegistRecvCallback(OnRecvMessage);
		return true;
	}

	public void Destroy()
	{
		// Clearing scene makes Current give null for every type from here on.
		scene = null;
		netMgr.RegistRecvCallback(GlobalProtocol.OnRecvMessage);
	}

	public void OnRecvMessage(PROTOCOL_TYPE type, PacketRead reader)
	{
		switch (type)
		{
			case PROTOCOL_TYPE.A_CHALLENGE_LOBBY_ENTER:						OnRecv_A_CHALLENGE_LOBBY_ENTER(reader); break;
			case PROTOCOL_TYPE.A_CHALLENGE_WEEKLY_BUY_PLAY_COUNT:			OnRecv_A_CHALLENGE_WEEKLY_BUY_PLAY_COUNT(reader); break;
			case PROTOCOL_TYPE.A_CHALLENGE_TIE_BREAK_DAILY_LOBBY_ENTER:		OnRecv_A_CHALLENGE_TIE_BREAK_DAILY_LOBBY_ENTER(reader); break;
			case PROTOCOL_TYPE.A_CHALLENGE_TIE_BREAK_DAILY_INGAME_START:		OnRecv_A_CHALLENGE_TIE_BREAK_DAILY_INGAME_START(reader); break;
			case PROTOCOL_TYPE.A_CHALLENGE_TIE_BREAK_DAILY_INGAME_END:		OnRecv_A_CHALLENGE_TIE_BREAK_DAILY_INGAME_END(reader); break;
			case PROTOCOL_TYPE.A_CHALLENGE_TIE_BREAK_WEEKLY_LOBBY_ENTER:	OnRecv_A_CHALLENGE_TIE_BREAK_WEEKLY_LOBBY_ENTER(reader); break;
			case PROTOCOL_TYPE.A_CHALLENGE_TIE_BREAK_WEEKLY_INGAME_START:	OnRecv_A_CHALLENGE_TIE_BREAK_WEEKLY_INGAME_START(reader); break;
			case PROTOCOL_TYPE.A_CHALLENGE_TIE_BREAK_WEEKLY_INGAME_END:		OnRecv_A_CHALLENGE_TIE_BREAK_WEEKLY_INGAME_END(reader); break;
			// Anything not listed, non-challenge packets included, goes to GlobalProtocol, so
			// common replies are still handled while this scene is open.
			default: GlobalProtocol.OnRecvMessage(type, reader); break;
		}
	}

	/// <summary>A failed reply shows the server's message and gives false.</summary>
	static bool Check(Result result)
	{
		// The message box only reports the failure; the caller gets the same isOK and decides what
		// to skip.
		if (false == result.isOK)
			MessageBoxUI.Open(MsgType.Ok, null, result.GetMessage(), Manage.Utility.GetString(900085));
		return result.isOK;
	}

	T Current<T>() where T : ChallengeSubScene
	{
		// Gives null when the scene is gone or the open part is another type, for example a daily
		// lobby reply that arrives while the lobby is open.
		return null == scene ? null : scene.GetCurrentScene<T>();
	}

	// 챌린지 로비
	public Result OnSend_R_CHALLENGE_LOBBY_ENTER() { return GProtocol.OnSend_R_CHALLENGE_LOBBY_ENTER(); }
	void OnRecv_A_CHALLENGE_LOBBY_ENTER(PacketRead reader)
	{
		List<Challenge.WeeklyAchievementReward> rewards = null;
		// The lobby reply is applied through Adjust on whatever part is open, not only the lobby;
		// ChallengeLobbyScene shows its screen there.
		if (Check(GProtocol.OnRecv_A_CHALLENGE_LOBBY_ENTER(reader, ref rewards)))
		{
			ChallengeSubScene current = Current<ChallengeSubScene>();
			if (null != current)
				current.Adjust();
		}
	}

	// 주간 도전 횟수 구매
	public Result OnSend_R_CHALLENGE_WEEKLY_BUY_PLAY_COUNT(int contentTID) { return GProtocol.OnSend_R_CHALLENGE_WEEKLY_BUY_PLAY_COUNT(contentTID); }
	void OnRecv_A_CHALLENGE_WEEKLY_BUY_PLAY_COUNT(PacketRead reader)
	{
		// The weekly part is looked up before the parse, and a successful reply refreshes
		// MainTopUI even when no weekly part is open.
		ChallengeTieBreakWeeklyScene weekly = Current<ChallengeTieBreakWeeklyScene>();
		if (false == Check(GProtocol.OnRecv_A_CHALLENGE_WEEKLY_BUY_PLAY_COUNT(reader)))
			return;
		MainTopUI.Refresh();
		if (null != weekly)
			weekly.Refresh_PlayCount();
	}

	// 이닝 대결 - 일일
	public Result OnSend_R_CHALLENGE_TIE_BREAK_DAILY_LOBBY_ENTER(int contentTID) { return GProtocol.OnSend_R_CHALLENGE_TIE_BREAK_DAILY_LOBBY_ENTER(contentTID); }
	void OnRecv_A_CHALLENGE_TIE_BREAK_DAILY_LOBBY_ENTER(PacketRead reader)
	{
		ChallengeTieBreakDailyScene daily = Current<ChallengeTieBreakDailyScene>();
		// Check runs first, so a failed reply shows its message even when the daily part is gone.
		if (Check(GProtocol.OnRecv_A_CHALLENGE_TIE_BREAK_DAILY_LOBBY_ENTER(reader)) && null != daily)
			daily.Apply();
	}

	public Result OnSend_R_CHALLENGE_TIE_BREAK_DAILY_INGAME_START(int contentTID) { return GProtocol.OnSend_R_CHALLENGE_TIE_BREAK_DAILY_INGAME_START(contentTID); }
	void OnRecv_A_CHALLENGE_TIE_BREAK_DAILY_INGAME_START(PacketRead reader)
	{
		ChallengeTieBreakDailyScene daily = Current<ChallengeTieBreakDailyScene>();
		// OnMatchStart is called only after the server has accepted the start.
		if (Check(GProtocol.OnRecv_A_CHALLENGE_TIE_BREAK_DAILY_INGAME_START(reader)) && null != daily)
			daily.OnMatchStart();
	}

	public Result OnSend_R_CHALLENGE_TIE_BREAK_DAILY_INGAME_END(int contentTID, List<Challenge.TieBreak.MatchRecord> lst) { return GProtocol.OnSend_R_CHALLENGE_TIE_BREAK_DAILY_INGAME_END(contentTID, lst); }
	void OnRecv_A_CHALLENGE_TIE_BREAK_DAILY_INGAME_END(PacketRead reader)
	{
		ChallengeTieBreakDailyMatchResultScene result = Current<ChallengeTieBreakDailyMatchResultScene>();
		// The result part must be open when the end reply arrives; otherwise the result is parsed
		// but never shown.
		if (Check(GProtocol.OnRecv_A_CHALLENGE_TIE_BREAK_DAILY_INGAME_END(reader)) && null != result)
			result.Apply();
	}

	// 이닝 대결 - 주간
	public Result OnSend_R_CHALLENGE_TIE_BREAK_WEEKLY_LOBBY_ENTER(int contentTID) { return GProtocol.OnSend_R_CHALLENGE_TIE_BREAK_WEEKLY_LOBBY_ENTER(contentTID); }
	void OnRecv_A_CHALLENGE_TIE_BREAK_WEEKLY_LOBBY_ENTER(PacketRead reader)
	{
		ChallengeTieBreakWeeklyScene weekly = Current<ChallengeTieBreakWeeklyScene>();
		if (Check(GProtocol.OnRecv_A_CHALLENGE_TIE_BREAK_WEEKLY_LOBBY_ENTER(reader)) && null != weekly)
			weekly.Apply();
	}

	public Result OnSend_R_CHALLENGE_TIE_BREAK_WEEKLY_INGAME_START(int contentTID, int curDifficult, int opponentLineupTID) { return GProtocol.OnSend_R_CHALLENGE_TIE_BREAK_WEEKLY_INGAME_START(contentTID, curDifficult, opponentLineupTID); }
	void OnRecv_A_CHALLENGE_TIE_BREAK_WEEKLY_INGAME_START(PacketRead reader)
	{
		ChallengeTieBreakWeeklyScene weekly = Current<ChallengeTieBreakWeeklyScene>();
		// As with the daily start, the weekly part starts its match only on a successful reply.
		if (Check(GProtocol.OnRecv_A_CHALLENGE_TIE_BREAK_WEEKLY_INGAME_START(reader)) && null != weekly)
			weekly.OnMatchStart();
	}

	public Result OnSend_R_CHALLENGE_TIE_BREAK_WEEKLY_INGAME_END(int contentTID, List<Challenge.TieBreak.MatchRecord> lst) { return GProtocol.OnSend_R_CHALLENGE_TIE_BREAK_WEEKLY_INGAME_END(contentTID, lst); }
	void OnRecv_A_CHALLENGE_TIE_BREAK_WEEKLY_INGAME_END(PacketRead reader)
	{
		ChallengeTieBreakWeeklyMatchResultScene result = Current<ChallengeTieBreakWeeklyMatchResultScene>();
		if (Check(GProtocol.OnRecv_A_CHALLENGE_TIE_BREAK_WEEKLY_INGAME_END(reader)) && null != result)
			result.Apply();
	}
}
