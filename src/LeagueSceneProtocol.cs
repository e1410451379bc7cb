using Match;
using Net;
using UnityEngine;

/// <summary>
/// Receives and sends the league scene's packets. Each reply is parsed through GProtocol first,
/// then moves the league's pages on, and opens a message box on failure. Reply types not listed
/// are passed to GlobalProtocol.
/// </summary>
public class LeagueSceneProtocol : IProtocol
{
	LeagueScene scene { get; set; }
	LeagueSceneManager sceneMgr { get { return scene.sceneMgr; } }
	NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }
	LeagueManager leagueMgr { get { return Singleton<LeagueManager>.Inst; } }
	LeagueLoadScene loadScene { get { return sceneMgr.GetCurrentScene<LeagueLoadScene>(LeagueSubScene.Type.Load); } }

	#region IProtocol
	public bool Initialize(IScene obj)
	{
		scene = obj as LeagueScene;
		if (null == scene)
		{
			Debug.LogError("[LEAGUE >> PROTOCOL] LeagueScene object failed at protocol");
			return false;
		}
		netMgr.RegistRecvCallback(OnRecvMessage);
		netMgr.RegistRecvCallback(GlobalProtocol.OnRecvMessageAx);
		return true;
	}

	public void Destroy()
	{
		netMgr.RegistRecvCallback(GlobalProtocol.OnRecvMessage);
		netMgr.RegistRecvCallback(GlobalProtocol.OnRecvMessageAx);
	}

	public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
	{
		Debug.LogFormat("[ League ] RECV Packet >> {0} !!", pType.ToString());
		switch (pType)
		{
			case PROTOCOL_TYPE.A_LEAGUE_INFO:					OnRecv_A_LEAGUE_INFO(reader); break;
			case PROTOCOL_TYPE.A_LEAGUE_INFO_TEAM:				OnRecv_A_LEAGUE_INFO_TEAM(reader); break;
			case PROTOCOL_TYPE.A_LEAGUE_INFO_RECORD:			OnRecv_A_LEAGUE_INFO_RECORD(reader); break;
			case PROTOCOL_TYPE.A_LEAGUE_START:					OnRecv_A_LEAGUE_START(reader); break;
			case PROTOCOL_TYPE.A_LEAGUE_END:					OnRecv_A_LEAGUE_END(reader); break;
			case PROTOCOL_TYPE.A_LEAGUE_DESTROY:				OnRecv_A_LEAGUE_DESTROY(reader); break;
			case PROTOCOL_TYPE.A_LEAGUE_MATCH_CONTINUE:			OnRecv_A_LEAGUE_MATCH_CONTINUE(reader); break;
			case PROTOCOL_TYPE.A_LEAGUE_MATCH_START:			OnMatchStart(GProtocol.OnRecv_A_LEAGUE_MATCH_START(reader)); break;
			case PROTOCOL_TYPE.A_LEAGUE_MATCH_END:				OnMatchEnd(GProtocol.OnRecv_A_LEAGUE_MATCH_END(reader)); break;
			case PROTOCOL_TYPE.A_LEAGUE_MATCH_BREAK_TIME:		OnRecv_A_LEAGUE_MATCH_BREAK_TIME(reader); break;
			case PROTOCOL_TYPE.A_LEAGUE_REWARD:					OnRecv_A_LEAGUE_REWARD(reader); break;
			case PROTOCOL_TYPE.A_LEAGUE_ALLSTAR_START:			OnMatchStart(GProtocol.OnRecv_A_LEAGUE_ALLSTAR_START(reader)); break;
			case PROTOCOL_TYPE.A_LEAGUE_ALLSTAR_END:			OnRecv_A_LEAGUE_ALLSTAR_END(reader); break;
			case PROTOCOL_TYPE.A_LEAGUE_POSTSEASON_INFO:		OnRecv_A_LEAGUE_POSTSEASON_INFO(reader); break;
			case PROTOCOL_TYPE.A_LEAGUE_POSTSEASON_MATCH_START:	OnMatchStart(GProtocol.OnRecv_A_LEAGUE_POSTSEASON_MATCH_START(reader)); break;
			case PROTOCOL_TYPE.A_LEAGUE_POSTSEASON_MATCH_END:	OnMatchEnd(GProtocol.OnRecv_A_LEAGUE_POSTSEASON_MATCH_END(reader)); break;
			case PROTOCOL_TYPE.A_LEAGUE_POSTSEASON_SIMULATION:	OnRecv_A_LEAGUE_POSTSEASON_SIMULATION(reader); break;
			case PROTOCOL_TYPE.A_LEAGUE_POSTSEASON_REWARD:		OnRecv_A_LEAGUE_POSTSEASON_REWARD(reader); break;
			default: GlobalProtocol.OnRecvMessage(pType, reader); break;
		}
	}
	#endregion

	static bool IsOK(Result res)
	{
		if (!res.isOK)
			MessageBoxUI.Open(MsgType.Ok, res.GetMessage());
		return res.isOK;
	}

	#region load
	public void OnSend_R_LEAGUE_INFO() { GProtocol.OnSend_R_LEAGUE_INFO(); }
	public void OnSend_R_LEAGUE_INFO_TEAM() { GProtocol.OnSend_R_LEAGUE_INFO_TEAM(); }
	public void OnSend_R_LEAGUE_INFO_RECORD() { GProtocol.OnSend_R_LEAGUE_INFO_RECORD(); }
	public void OnSend_R_LEAGUE_POSTSEASON_INFO() { GProtocol.OnSend_R_LEAGUE_POSTSEASON_INFO(); }

	// Each load reply has set the next load state; the load page goes on to it.
	void OnRecv_A_LEAGUE_INFO(PacketRead reader)
	{
		if (IsOK(GProtocol.OnRecv_A_LEAGUE_INFO(reader)) && null != loadScene)
		{
			// A league that has ended asks the server to end it instead of loading on.
			if (leagueMgr.loadState == League.LoadState.Ending)
				OnSend_R_LEAGUE_END();
			else
				loadScene.NextLoad();
		}
	}

	void OnRecv_A_LEAGUE_INFO_TEAM(PacketRead reader)
	{
		if (IsOK(GProtocol.OnRecv_A_LEAGUE_INFO_TEAM(reader)) && null != loadScene)
			loadScene.NextLoad();
	}

	void OnRecv_A_LEAGUE_INFO_RECORD(PacketRead reader)
	{
		if (IsOK(GProtocol.OnRecv_A_LEAGUE_INFO_RECORD(reader)) && null != loadScene)
			loadScene.NextLoad();
	}

	/// <summary>While loading it finishes the load; later it opens the post season's next round.</summary>
	void OnRecv_A_LEAGUE_POSTSEASON_INFO(PacketRead reader)
	{
		if (!IsOK(GProtocol.OnRecv_A_LEAGUE_POSTSEASON_INFO(reader)))
			return;
		if (null != loadScene)
		{
			leagueMgr.OnLoadState(League.LoadState.Complete);
			loadScene.NextLoad();
		}
		else
		{
			// forced: the match page that asked (the pennant race's result) opens again on the post season's round
			scene.OnNextRound(false, true, true);
		}
	}
	#endregion

	#region league start
	/// <summary> A new league of the level, for the user's team, with the teams the league's manager holds. </summary>
	public void OnSend_R_LEAGUE_START(int level)
	{
		GProtocol.OnSend_R_LEAGUE_START((byte)leagueMgr.leagueInfo.leagueType, (byte)level, leagueMgr.userTeamTID, leagueMgr.teamMgr);
	}

	/// <summary> The new league is made (the reply set the load to its first step): its load page asks for it. </summary>
	void OnRecv_A_LEAGUE_START(PacketRead reader)
	{
		if (IsOK(GProtocol.OnRecv_A_LEAGUE_START(reader)))
			scene.ChangeSubScene(LeagueSubScene.Type.Load);
	}
	#endregion

	#region league end and destroy
	public void OnSend_R_LEAGUE_END() { GProtocol.OnSend_R_LEAGUE_END(); }
	public void OnSend_R_LEAGUE_REWARD() { GProtocol.OnSend_R_LEAGUE_REWARD(); }
	public void OnSend_R_LEAGUE_DESTROY() { GProtocol.OnSend_R_LEAGUE_DESTROY(); }

	void OnRecv_A_LEAGUE_END(PacketRead reader)
	{
		LeagueEndData endData;
		if (IsOK(GProtocol.OnRecv_A_LEAGUE_END(reader, out endData)))
		{
			// The server has removed the league: what was loaded of it goes (its team stays, for a
			// new one), and the next load, a new league's or the next entry's, begins at its first step.
			int teamTID = leagueMgr.userTeamTID;
			leagueMgr.CleanUp();
			leagueMgr.leagueInfo.SetLeagueTeam(teamTID);
			leagueMgr.OnLoadState(League.LoadState.BaseInfo);
			scene.ChangeSubScene(LeagueSubScene.Type.Result, true);
		}
	}

	/// <summary>The league is gone: the player goes back to the main menu.</summary>
	void OnRecv_A_LEAGUE_DESTROY(PacketRead reader)
	{
		if (IsOK(GProtocol.OnRecv_A_LEAGUE_DESTROY(reader)))
			AppScene.Load(SceneType.MainMenuScene, true);
	}
	#endregion

	#region match
	public void OnSend_R_LEAGUE_MATCH_CONTINUE() { GProtocol.OnSend_R_LEAGUE_MATCH_CONTINUE(); }

	public void OnSend_R_LEAGUE_PENNANTRACE_MATCHSTART(PlayType playType, int uniformTID, int itemUID)
	{
		GProtocol.OnSend_R_LEAGUE_MATCH_START(LeagueManager.ConvertPlayTypeToByte(playType), uniformTID, itemUID);
	}

	public void OnSend_R_LEAGUE_POSTSEASON_MATCHSTART(PlayType playType, int uniformTID, int awayTeamTID, int homeTeamTID, int itemUID)
	{
		GProtocol.OnSend_R_LEAGUE_POSTSEASON_MATCH_START(LeagueManager.ConvertPlayTypeToByte(playType), uniformTID, awayTeamTID, homeTeamTID, itemUID);
	}

	public void OnSend_R_LEAGUE_ALLSTAR_MATCHSTART() { GProtocol.OnSend_R_LEAGUE_ALLSTAR_START(); }
	public void OnSend_R_LEAGUE_ALLSTAR_MATCHEND() { GProtocol.OnSend_R_LEAGUE_ALLSTAR_END(); }
	public void OnSend_R_LEAGUE_PENNANTRACE_MATCHEND() { GProtocol.OnSend_R_LEAGUE_MATCH_END(); }
	public void OnSend_N_LEAGUE_PENNANTRACE_MATCHEND(int league) { GProtocol.OnSend_N_LEAGUE_MATCH_END(league); }
	public void OnSend_R_LEAGUE_PENNANTRACE_BREAKTIME() { GProtocol.OnSend_R_LEAGUE_MATCH_BREAK_TIME(); }
	public void OnSend_R_LEAGUE_POSTSEASON_MATCHEND() { GProtocol.OnSend_R_LEAGUE_POSTSEASON_MATCH_END(); }

	public void OnSend_R_LEAGUE_POSTSEASON_SIMULATION(LeagueSeason.SeriesType seriesType, int sendStartRoundNumber)
	{
		GProtocol.OnSend_R_LEAGUE_POSTSEASON_SIMULATION(seriesType, sendStartRoundNumber);
	}

	void OnRecv_A_LEAGUE_MATCH_CONTINUE(PacketRead reader)
	{
		Result res = GProtocol.OnRecv_A_LEAGUE_MATCH_CONTINUE(reader);
		// This client code means the match is already over: its finish page opens instead.
		if (!res.isOK && res.client == 1005)
			scene.ChangeSubScene(LeagueSubScene.Type.MatchFinish);
		else
			OnMatchStart(res);
	}

	void OnMatchStart(Result res)
	{
		if (IsOK(res))
			scene.OnMatchStart();
	}

	void OnMatchEnd(Result res)
	{
		if (IsOK(res))
			scene.ChangeSubScene(LeagueSubScene.Type.MatchResult);
	}

	/// <summary>
	/// The replies of a round without the user's pennant race game (a break time, the all-star day)
	/// carry no schedule, so the next is the round after this one, or the pennant race's result after
	/// its last round (as the match end's reply gives them).
	/// </summary>
	void NextRound()
	{
		LeagueSeason.ScheduleManager sMgr = leagueMgr.scheduleMgr;
		if (sMgr.roundNumber < sMgr.pennantRace.maxRoundNumber)
			sMgr.Next(LeagueSeason.SeriesType.PennantRace, sMgr.roundNumber + 1);
		else
			sMgr.Next(LeagueSeason.SeriesType.PennantResult, 0);
	}

	/// <summary>
	/// A round without the user's match is over; leaving the finish page applies the round's
	/// results, then the schedule goes on to the next round.
	/// </summary>
	void OnRecv_A_LEAGUE_MATCH_BREAK_TIME(PacketRead reader)
	{
		if (!IsOK(GProtocol.OnRecv_A_LEAGUE_MATCH_BREAK_TIME(reader)))
			return;
		NextRound();
		scene.ChangeSubScene(LeagueSubScene.Type.Lobby);
		scene.OnNextRound(true, false, true);
	}

	/// <summary> The all-star game is over: its result page opens, which moves the schedule on to the next round. </summary>
	void OnRecv_A_LEAGUE_ALLSTAR_END(PacketRead reader)
	{
		if (!IsOK(GProtocol.OnRecv_A_LEAGUE_ALLSTAR_END(reader)))
			return;
		NextRound();
		scene.ChangeSubScene(LeagueSubScene.Type.MatchResult);
	}

	/// <summary>
	/// The result box over the page (the pennant race's or the post season's, as the schedule's
	/// series is); its Next goes on. The finish and result pages close it, the post season's start its Next.
	/// </summary>
	static void OpenResultBox(System.Action onNext)
	{
		League.ResultBoxInfo info = LeagueResultBoxUI.GetSetInfo();
		info.onResultNext = onNext;
		LeagueResultBoxUI.Open(info);
	}

	/// <summary>
	/// The pennant race's reward is given: its result box opens, whose Next takes the schedule on to
	/// the finish, or into the post season, asking for its teams' seeds and games, whose reply opens
	/// its first round.
	/// </summary>
	void OnRecv_A_LEAGUE_REWARD(PacketRead reader)
	{
		LeagueSeason.SeriesType seriesType;
		if (!IsOK(GProtocol.OnRecv_A_LEAGUE_REWARD(reader, out seriesType)))
			return;
		OpenResultBox(() =>
		{
			if (LeagueSeason.SeriesType.PostSeason_C <= seriesType && seriesType <= LeagueSeason.SeriesType.PostSeason_S)
			{
				LeagueResultBoxUI.Close();
				leagueMgr.scheduleMgr.Reset(seriesType, 1);
				OnSend_R_LEAGUE_POSTSEASON_INFO();
			}
			else
				scene.OnNextRound(true, false, true);
		});
	}

	void OnRecv_A_LEAGUE_POSTSEASON_SIMULATION(PacketRead reader)
	{
		if (IsOK(GProtocol.OnRecv_A_LEAGUE_POSTSEASON_SIMULATION(reader)))
			scene.OnNextRound(true, false, true);
	}

	/// <summary> The post season's reward is given: its result box opens, whose Next leads to the league's result. </summary>
	void OnRecv_A_LEAGUE_POSTSEASON_REWARD(PacketRead reader)
	{
		if (IsOK(GProtocol.OnRecv_A_LEAGUE_POSTSEASON_REWARD(reader)))
			OpenResultBox(() => scene.ChangeSubScene(LeagueSubScene.Type.Result, true));
	}
	#endregion
}
