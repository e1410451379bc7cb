/*
 * Drives the quick-match scene's network traffic: after binding to a QuickMatchScene it registers
 * two receive dispatchers with the NetworkManager and asks the server for quick-match info. Each
 * dispatcher switches on a packet type, hands the reader to the matching GProtocol parser, then
 * updates the scene UI or the QuickMatchManager singleton and shows a message box when the parsed
 * Result is not OK. Public OnSend_ methods are thin wrappers that the UI calls to issue requests,
 * whose answers come back through the same dispatchers. The game number stored on a matching event
 * is later read when joining, so those two calls depend on order. Destroy clears the scene and
 * registers GlobalProtocol's handlers, which also receive every packet type this class does not
 * handle.
 */
using UnityEngine;
using Net;
using System.Collections.Generic;


public class QuickMatchSceneProtocol : IProtocol
{
	//==================================================================================================================
	//	PROPERTY
	//==================================================================================================================
	private QuickMatchScene scene { get; set; }
	private QuickMatchSceneUI sceneUI { get { return scene.sceneUI; } }
	/// <summary>
	/// Both singletons are fetched on every access rather than cached.
	/// </summary>
	private QuickMatchManager quickMatchMgr { get { return Singleton<QuickMatchManager>.Inst; } }
	private NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }



	//==================================================================================================================
	//	CONSTRUCTOR
	//==================================================================================================================



	//==================================================================================================================
	//	METHOD
	//==================================================================================================================
	public bool Initialize(IScene obj)
	{
		// The `as` cast yields null for any other scene type, which the check below turns into a
		// logged failure and a false return with nothing registered or sent.
		scene = obj as QuickMatchScene;
		if (null == scene)
		{
			Debug.LogError("[PROTOCOL] QuickMatch scene object failed!");
			return false;
		}

		// Both dispatchers are registered before the info request goes out, so the
		// A_QUICKMATCH_INFO reply is routed to OnRecvMessage here.
		netMgr.RegistRecvCallback(OnRecvMessage);
		netMgr.RegistRecvCallback(OnRecvMessageAX);

        OnSend_R_QUICKMATCH_INFO();

        return true;
	}


	public void Destroy()
	{
		scene = null;

		// These are the same two GlobalProtocol handlers that the dispatchers' default cases call.
		netMgr.RegistRecvCallback(GlobalProtocol.OnRecvMessage);
		netMgr.RegistRecvCallback(GlobalProtocol.OnRecvMessageAx);
	}




	/// <summary>
	/// Logs each packet, then routes it by PROTOCOL_TYPE; A_ handlers return a Result that this
	/// switch discards, so only direct callers can inspect it.
	/// </summary>
	public void OnRecvMessage(PROTOCOL_TYPE type, PacketRead reader)
	{
		Debug.LogFormat("[ QuickMatch ] RECV Packet >> {0} !!", type.ToString());
		switch (type)
		{
			//	즐겨찾기
			case PROTOCOL_TYPE.A_QUICKMATCH_FAVORITTEAM_ADD: OnRecv_A_QUICKMATCH_FAVORITTEAM_ADD(reader); break;
			case PROTOCOL_TYPE.A_QUICKMATCH_FAVORITTEAM_REMOVE: OnRecv_A_QUICKMATCH_FAVORITTEAM_REMOVE(reader); break;

			//	대결
			case PROTOCOL_TYPE.A_QUICKMATCH_RANDOM_Q_JOIN:			OnRecv_A_QUICKMATCH_RANDOM_Q_JOIN(reader); break;
			case PROTOCOL_TYPE.A_QUICKMATCH_RANDOM_Q_CANCEL:		OnRecv_A_QUICKMATCH_RANDOM_Q_CANCEL(reader); break;
			case PROTOCOL_TYPE.E_QUICKMATCH_RAMDOM_Q_CANCEL: OnRecv_E_QUICKMATCH_RAMDOM_Q_CANCEL(reader); break;

			case PROTOCOL_TYPE.E_MATCH_MATCHING: OnRecv_E_MATCH_MATCHING(reader); break;

			case PROTOCOL_TYPE.A_QUICKMATCH_RECORD: OnRecv_A_QUICKMATCH_RECORD(reader); break;

			case PROTOCOL_TYPE.A_QUICKMATCH_RECORD_PLAYER: OnRecv_A_QUICKMATCH_RECORD_PLAYER(reader); break;
			case PROTOCOL_TYPE.A_QUICKMATCH_AI_MATCH_END: OnRecv_A_QUICKMATCH_AI_MATCH_END(reader); break;
			case PROTOCOL_TYPE.A_QUICKMATCH_STATISTICS: OnRecv_A_QUICKMATCH_STATISTICS(reader); break;

			case PROTOCOL_TYPE.A_QUICKMATCH_INFO: 
				OnRecv_A_QUICKMATCH_INFO(reader);
				break;

			// Any type without a case here, including ones this scene never expects, falls through
			// to the shared global handler.
			default: GlobalProtocol.OnRecvMessage(type, reader); break;
		}
	}


	/// <summary>
	/// Same pattern as OnRecvMessage, but for the PROTOCOL_TYPE_AX enum, which carries the user
	/// join, lineup loading, match status and match room packets.
	/// </summary>
	public void OnRecvMessageAX(PROTOCOL_TYPE_AX type, PacketRead reader)
	{
		Debug.LogFormat("[ QuickMatch ] RECV Packet >> {0} !!", type.ToString());
		switch (type)
		{
			case PROTOCOL_TYPE_AX.A_USER_JOIN:											OnRecv_A_USER_JOIN(reader); break;
			case PROTOCOL_TYPE_AX.E_MATCH_STATUS:										OnRecv_E_MATCH_STATUS(reader); break;
			case PROTOCOL_TYPE_AX.E_MATCH_GAME_RESULT:									OnRecv_E_MATCH_GAME_RESULT(reader); break;
			case PROTOCOL_TYPE_AX.E_NETWORKMATCH_LOAD_USERLINEUP_DATA:					OnRecv_E_NETWORKMATCH_LOAD_USERLINEUP_DATA(reader); break;
			case PROTOCOL_TYPE_AX.A_NETWORKMATCH_LOAD_USERLINEUP_DATA:					OnRecv_A_NETWORKMATCH_LOAD_USERLINEUP_DATA(reader); break;
			case PROTOCOL_TYPE_AX.E_NETOWRKMATCH_MATCH_ENTER:							OnRecv_E_NETOWRKMATCH_MATCH_ENTER(reader); break;

			case PROTOCOL_TYPE_AX.E_MATCHROOM_READY:									OnRecv_E_MATCHROOM_READY(reader); break;
			case PROTOCOL_TYPE_AX.E_MATCHROOM_HOME_AWAY_CHANGE:							OnRecv_E_MATCHROOM_HOME_AWAY_CHANGE(reader); break;
			case PROTOCOL_TYPE_AX.E_MATCHROOM_EXPEL:									OnRecv_E_MATCHROOM_EXPEL(reader); break;
			case PROTOCOL_TYPE_AX.E_MATCHROOM_USER_CHANGE:								OnRecv_E_MATCHROOM_USER_CHANGE(reader); break;
			case PROTOCOL_TYPE_AX.E_MATCHROOM_GAME_CHANGE:								OnRecv_E_MATCHROOM_GAME_CHANGE(reader); break;
			case PROTOCOL_TYPE_AX.E_MATCHROOM_DESTROY:									OnRecv_E_MATCHROOM_DESTROY(reader); break;
			case PROTOCOL_TYPE_AX.A_MATCHROOM_READY:									OnRecv_A_MATCHROOM_READY(reader); break;
			case PROTOCOL_TYPE_AX.A_MATCHROOM_HOME_AWAY_CHANGE:							OnRecv_A_MATCHROOM_HOME_AWAY_CHANGE(reader); break;
			case PROTOCOL_TYPE_AX.A_MATCHROOM_EXPEL:									OnRecv_A_MATCHROOM_EXPEL(reader); break;
			case PROTOCOL_TYPE_AX.A_MATCHROOM_USER_CHANGE:								OnRecv_A_MATCHROOM_USER_CHANGE(reader); break;
			case PROTOCOL_TYPE_AX.A_MATCHROOM_GAME_CHANGE:								OnRecv_A_MATCHROOM_GAME_CHANGE(reader); break;
			case PROTOCOL_TYPE_AX.A_MATCHROOM_DESTROY:									OnRecv_A_MATCHROOM_DESTROY(reader); break;




			// Unhandled AX packets go to GlobalProtocol's AX handler.
			default: GlobalProtocol.OnRecvMessageAx(type, reader); break;
		}
	}




	//	보내고 있다
	public Result OnSend_R_QUICKMATCH_INFO()
	{
		// The reply arrives as A_QUICKMATCH_INFO and is handled by OnRecv_A_QUICKMATCH_INFO below.
		return GProtocol.OnSend_R_QUICKMATCH_INFO();
	}

	Result OnRecv_A_QUICKMATCH_INFO(PacketRead reader)
	{
		// Only failures reach the UI here; on success nothing beyond GProtocol's own parsing
		// happens in this class.
		Result res = GProtocol.OnRecv_A_QUICKMATCH_INFO(reader);
		if (false == res.isOK)
		{
			// The server's message from the Result is shown in an OK box, the same shape used by
			// every failing A_ handler in this class.
			MessageBoxUI.Open(MsgType.Ok, null, res.GetMessage(), Manage.Utility.GetString(900085), null, null, null, 0.0f);
		}

		return res;
	}





	//=================================================================================================
	//	즐겨찾기
	//=================================================================================================
	//	보내고 있다
	public Result OnSend_R_QUICKMATCH_FAVORITTEAM_ADD(int teamTID)
	{
		return GProtocol.OnSend_R_QUICKMATCH_FAVORITTEAM_ADD(teamTID);
	}

	Result OnRecv_A_QUICKMATCH_FAVORITTEAM_ADD(PacketRead reader)
	{
		// ApplyBookmark runs on both outcomes, so the bookmark display is redrawn whether the add
		// was accepted or refused; on refusal the error box opens after the redraw.
		Result res = GProtocol.OnRecv_A_QUICKMATCH_FAVORITTEAM_ADD(reader);
		if (false == res.isOK)
		{
			sceneUI.ApplyBookmark();

			MessageBoxUI.Open(MsgType.Ok, null, res.GetMessage(), Manage.Utility.GetString(900085), null, null, null, 0.0f);
		}else
		{
			sceneUI.ApplyBookmark();
		}

		return res;
	}




	//	보내고 있다
	public Result OnSend_R_QUICKMATCH_FAVORITTEAM_REMOVE(int teamTID)
	{
		return GProtocol.OnSend_R_QUICKMATCH_FAVORITTEAM_REMOVE(teamTID);
	}

	Result OnRecv_A_QUICKMATCH_FAVORITTEAM_REMOVE(PacketRead reader)
	{
		// Unlike the add handler, the bookmark display is redrawn only when the removal succeeds;
		// a refusal just shows the error.
		Result res = GProtocol.OnRecv_A_QUICKMATCH_FAVORITTEAM_REMOVE(reader);
		if (false == res.isOK)
		{
			MessageBoxUI.Open(MsgType.Ok, null, res.GetMessage(), Manage.Utility.GetString(900085), null, null, null, 0.0f);
		}else
		{
			sceneUI.ApplyBookmark();
		}

		return res;
	}




	//=================================================================================================
	//	대결
	//=================================================================================================
	//	보내고 있다
	public Result OnSend_R_QUICKMATCH_RANDOM_Q_JOIN(int teamTID, PlayRuleType playRuleType, int uniformTID, List<PlayerBase> lstData, int pitcherOrder)
	{
		// The lineup list and pitcher order are forwarded unchanged; the server's answer is
		// handled by OnRecv_A_QUICKMATCH_RANDOM_Q_JOIN.
		return GProtocol.OnSend_R_QUICKMATCH_RANDOM_Q_JOIN(teamTID, playRuleType, uniformTID, lstData, pitcherOrder);
	}

	Result OnRecv_A_QUICKMATCH_RANDOM_Q_JOIN(PacketRead reader)
	{
		// A successful join changes nothing here; the later E_MATCH_MATCHING event carries the
		// game number.
		Result res = GProtocol.OnRecv_A_QUICKMATCH_RANDOM_Q_JOIN(reader);
		if (false == res.isOK)
		{
			MessageBoxUI.Open(MsgType.Ok, null, res.GetMessage(), Manage.Utility.GetString(900085), null, null, null, 0.0f);
		}

		return res;
	}



	//	보내고 있다
	public Result OnSend_R_QUICKMATCH_RANDOM_Q_CANCEL()
	{
		return GProtocol.OnSend_R_QUICKMATCH_RANDOM_Q_CANCEL();
	}

	Result OnRecv_A_QUICKMATCH_RANDOM_Q_CANCEL(PacketRead reader)
	{
		// On success the prepare UI is refreshed, a fixed message box is shown and, when a
		// MainTopUI exists, scene changes are unblocked again.
		Result res = GProtocol.OnRecv_A_QUICKMATCH_RANDOM_Q_CANCEL(reader);
		if (false == res.isOK)
		{
			MessageBoxUI.Open(MsgType.Ok, null, res.GetMessage(), Manage.Utility.GetString(900085), null, null, null, 0.0f);
		}
		else
		{
			sceneUI.RefreshPrepareUI();
			MessageBoxUI.Open(MsgType.Ok, 920098, 0.0f);

			if (null != MainTopUI.instance)
			{
				MainTopUI.instance.BlockSceneChange(false);
			}
		}

		return res;
	}



	//	대결 취소
	void OnRecv_E_QUICKMATCH_RAMDOM_Q_CANCEL(PacketRead reader)
	{
		// The packet is parsed first, then the user is asked in an OK/Cancel box; Cancel only
		// closes it.
		GProtocol.OnRecv_E_QUICKMATCH_RAMDOM_Q_CANCEL(reader);
		MessageBoxUI.Open(MsgType.OkCancel, (MsgID msgID) =>
		{
			if (MsgID.Ok == msgID)
			{
				// Choosing OK replays the random-versus button click and then refreshes the
				// prepare UI.
				sceneUI.quickMatchPrepareUI.OnClickVersusRandom();
				sceneUI.RefreshPrepareUI();
			}
		}, Manage.Utility.GetString(920099), string.Empty, Manage.Utility.GetString(920071), Manage.Utility.GetString(920072), null, 0.0f);
	}





	//	매칭
	void OnRecv_E_MATCH_MATCHING(PacketRead reader)
	{
		// Receives the game number for the match the server has formed.
		int gameNo;
		GProtocol.OnRecv_E_MATCH_MATCHING(reader, out gameNo);

		// Stored in the manager's set info, where OnSend_R_USER_JOIN reads it; a join sent before
		// this event carries whatever number was stored earlier.
		quickMatchMgr.matchDataMgr.setInfo.gameNo = gameNo;
	}




	//=================================================================================================
	//	인게임 카드 보낸 뒤 내용 적용
	//=================================================================================================
	//		보내고 있다
	public Result OnSend_R_USER_JOIN(string deviceID)
	{
		// Sends the device ID together with the game number saved by OnRecv_E_MATCH_MATCHING.
		return GProtocol.OnSend_R_USER_JOIN(deviceID, quickMatchMgr.matchDataMgr.setInfo.gameNo);
	}

	Result OnRecv_A_USER_JOIN(PacketRead reader)
	{
		Result res = GProtocol.OnRecv_A_USER_JOIN(reader);
		if (false == res.isOK)
		{
			MessageBoxUI.Open(MsgType.Ok, null, res.GetMessage(), Manage.Utility.GetString(900085), null, null, null, 0.0f);
		}

		return res;
	}




	/// <summary>
	/// Answers the server's lineup request at once with this user's team data.
	/// </summary>
	public void OnRecv_E_NETWORKMATCH_LOAD_USERLINEUP_DATA(PacketRead reader)
	{
		GProtocol.OnRecv_E_NETWORKMATCH_LOAD_USERLINEUP_DATA(reader);

        // When MyTeamTID is 0 the reply is (0, 0, 0, empty list) and myTeam is never read;
        // otherwise the starter, uniform and main roster of myTeam are sent, e.g. MyTeamTID 12
        // sends 12 with that team's values.
        OnSend_R_NETWORKMATCH_LOAD_USERLINEUP_DATA
			(
				quickMatchMgr.MyTeamTID,
				quickMatchMgr.MyTeamTID != 0 ? quickMatchMgr.myTeam.starter : 0,
				quickMatchMgr.MyTeamTID != 0 ? quickMatchMgr.myTeam.uniformTID : 0,
				quickMatchMgr.MyTeamTID != 0 ? quickMatchMgr.myTeam.roster.GetMainRosterPlayers() : new List<PlayerBase>()
            );
	}

	//	보내고 있다
	public Result OnSend_R_NETWORKMATCH_LOAD_USERLINEUP_DATA(int teamListTID, int pitcherOrder, int uniformTID, List<PlayerBase> lstData)
	{
		return GProtocol.OnSend_R_NETWORKMATCH_LOAD_USERLINEUP_DATA(teamListTID, pitcherOrder, uniformTID, lstData);
	}

	public Result OnRecv_A_NETWORKMATCH_LOAD_USERLINEUP_DATA(PacketRead reader)
	{
		// Passes the parsed Result straight back without showing any message on failure.
		return GProtocol.OnRecv_A_NETWORKMATCH_LOAD_USERLINEUP_DATA(reader);
	}




	//	서로 팀 선택이 끝났네
	public void OnRecv_E_NETOWRKMATCH_MATCH_ENTER(PacketRead reader)
	{
		// Fires once both sides have finished choosing teams.
		GProtocol.OnRecv_E_NETOWRKMATCH_MATCH_ENTER(reader);

		// If the scene manager is null the method returns before the state or UI change, leaving
		// the manager's state as it was.
		QuickMatchSceneManager sceneMgr = (AppScene.scene as QuickMatchScene).sceneMgr;
		if (null == sceneMgr)
		{
			return;
		}

		//	친선일때
		if (Singleton<AppScene>.Inst.subSceneType == (int)AppScene.SubScene.QuickMatch_Friend)
		{
			quickMatchMgr.state = QuickMatch.QuickMatchState.Friend_ChangeLineup;
		}
		//	랜덤매칭일때
		else
		{
			quickMatchMgr.state = QuickMatch.QuickMatchState.Random_ChangeLineup;
		}

		// Both branches end the same way, showing the prepare UI and calling OnMatchingRandom.
		sceneUI.ActiveUI(QuickMatchSceneUI.UIType.Prepare);
		sceneUI.OnMatchingRandom();
	}








    /// <summary>
    /// The byte inning type and the three IDs are passed to GProtocol in the same order as the
    /// parameters.
    /// </summary>
    public Result OnSend_R_MATCHROOM_GAME_CHANGE(byte GameTypeInning, int StadiumUID, int WeatherUID, int TimeUID)
    {
        return GProtocol.OnSend_R_MATCHROOM_GAME_CHANGE(
              GameTypeInning
            , StadiumUID
            , WeatherUID
            , TimeUID
        );
    }

    Result OnRecv_A_MATCHROOM_GAME_CHANGE(PacketRead reader)
    {
        Result res = GProtocol.OnRecv_A_MATCHROOM_GAME_CHANGE(reader);
        if (false == res.isOK)
        {
            MessageBoxUI.Open(MsgType.Ok, null, res.GetMessage(), Manage.Utility.GetString(900085), null, null, null, 0.0f);
        }
        return res;
    }

    void OnRecv_E_MATCHROOM_GAME_CHANGE(PacketRead reader)
    {
		int gameTypeInning;
		int stadiumUID;
		int weatherUID;
		int timeUID;
        // The four room settings are unpacked from the packet and pushed into the manager before
        // ApplySetting runs on the prepare UI.
        GProtocol.OnRecv_E_MATCHROOM_GAME_CHANGE(reader, out gameTypeInning, out stadiumUID, out weatherUID, out timeUID);

        quickMatchMgr.RefreshMatchRoomInfo(gameTypeInning, stadiumUID, weatherUID, timeUID);

        sceneUI.quickMatchPrepareUI.ApplySetting();
    }


    /// <summary>
    /// Note the parameter order here (team, uniform, list, starter) differs from the lineup-load
    /// send, which puts the pitcher order second.
    /// </summary>
    public Result OnSend_R_MATCHROOM_USER_CHANGE(int TeamListTID, int UniformTID, List<PlayerBase> lstData, int starter)
    {
        return GProtocol.OnSend_R_MATCHROOM_USER_CHANGE(
              TeamListTID
            , UniformTID
            , lstData
            , starter
        );
    }

    Result OnRecv_A_MATCHROOM_USER_CHANGE(PacketRead reader)
    {
        Result res = GProtocol.OnRecv_A_MATCHROOM_USER_CHANGE(reader);
        if (false == res.isOK)
        {
            MessageBoxUI.Open(MsgType.Ok, null, res.GetMessage(), Manage.Utility.GetString(900085), null, null, null, 0.0f);
        }
        return res;
    }

    void OnRecv_E_MATCHROOM_USER_CHANGE(PacketRead reader)
    {
        // After the other side's change is parsed the prepare UI is refreshed; no state is kept in
        // this class.
        GProtocol.OnRecv_E_MATCHROOM_USER_CHANGE(reader);
        sceneUI.RefreshPrepareUI();
    }


    public Result OnSend_R_MATCHROOM_HOME_AWAY_CHANGE()
    {
        return GProtocol.OnSend_R_MATCHROOM_HOME_AWAY_CHANGE();
    }

    Result OnRecv_A_MATCHROOM_HOME_AWAY_CHANGE(PacketRead reader)
    {
        Result res = GProtocol.OnRecv_A_MATCHROOM_HOME_AWAY_CHANGE(reader);
        if (false == res.isOK)
        {
            MessageBoxUI.Open(MsgType.Ok, null, res.GetMessage(), Manage.Utility.GetString(900085), null, null, null, 0.0f);
        }
        return res;
    }

    void OnRecv_E_MATCHROOM_HOME_AWAY_CHANGE(PacketRead reader)
    {
        // Same as the user change event: parse, then refresh the prepare UI.
        GProtocol.OnRecv_E_MATCHROOM_HOME_AWAY_CHANGE(reader);
        sceneUI.RefreshPrepareUI();
    }


    /// <summary>
    /// The ready flag is sent as a byte rather than a bool.
    /// </summary>
    public Result OnSend_R_MATCHROOM_READY(byte isReady)
    {
        return GProtocol.OnSend_R_MATCHROOM_READY(isReady);
    }

    Result OnRecv_A_MATCHROOM_READY(PacketRead reader)
    {
        Result res = GProtocol.OnRecv_A_MATCHROOM_READY(reader);
        if (false == res.isOK)
        {
            MessageBoxUI.Open(MsgType.Ok, null, res.GetMessage(), Manage.Utility.GetString(900085), null, null, null, 0.0f);
        }
        return res;
    }

    void OnRecv_E_MATCHROOM_READY(PacketRead reader)
    {
        // Uses ApplyReady instead of a full prepare UI refresh.
        GProtocol.OnRecv_E_MATCHROOM_READY(reader);
        sceneUI.ApplyReady();
    }



    public Result OnSend_R_MATCHROOM_EXPEL()
    {
        return GProtocol.OnSend_R_MATCHROOM_EXPEL();
    }

    Result OnRecv_A_MATCHROOM_EXPEL(PacketRead reader)
    {
        Result res = GProtocol.OnRecv_A_MATCHROOM_EXPEL(reader);
        if (false == res.isOK)
        {
            MessageBoxUI.Open(MsgType.Ok, null, res.GetMessage(), Manage.Utility.GetString(900085), null, null, null, 0.0f);
        }
        return res;
    }

    void OnRecv_E_MATCHROOM_EXPEL(PacketRead reader)
    {
        // Only GProtocol parses this event; this class makes no UI change for it.
        GProtocol.OnRecv_E_MATCHROOM_EXPEL(reader);
    }


    public Result OnSend_R_MATCHROOM_DESTROY()
    {
        return GProtocol.OnSend_R_MATCHROOM_DESTROY();
    }

    Result OnRecv_A_MATCHROOM_DESTROY(PacketRead reader)
    {
        Result res = GProtocol.OnRecv_A_MATCHROOM_DESTROY(reader);
        if (false == res.isOK)
        {
            MessageBoxUI.Open(MsgType.Ok, null, res.GetMessage(), Manage.Utility.GetString(900085), null, null, null, 0.0f);
        }
        return res;
    }

    void OnRecv_E_MATCHROOM_DESTROY(PacketRead reader)
    {
        // Parsing comes first, then the prepare UI and mode are refreshed, a message box opens and
        // scene changes are unblocked before the connection to ASERVER is closed last.
        GProtocol.OnRecv_E_MATCHROOM_DESTROY(reader);

        sceneUI.RefreshPrepareUI();
        sceneUI.quickMatchPrepareUI.ApplyMode();
        MessageBoxUI.Open(MsgType.Ok, null, Manage.Utility.GetString(920098), null, null, null, null, 0.0f);

        MainTopUI.instance.BlockSceneChange(false);
        netMgr.Disconnect(SERVER_TYPE.ASERVER);
    }








    public Result OnSend_N_MATCH_STATUS(Match.MatchStatus status)
    {
        // Reports the given match status to the server; no reply handler for it appears in either
        // switch.
        return Net.GProtocol.OnSend_N_MATCH_STATUS(status);
    }

    void OnRecv_E_MATCH_STATUS(PacketRead reader)
    {
        Net.GProtocol.OnRecv_E_MATCH_STATUS(reader);
    }

    void OnRecv_E_MATCH_GAME_RESULT(PacketRead reader)
    {
		// The result is parsed before the UI shows it, and the manager's status is reset to None
		// afterwards.
		Net.GProtocol.OnRecv_E_MATCH_GAME_RESULT(reader);

        sceneUI.OnResult();

        quickMatchMgr.OnStatus(QuickMatchScene.Status.None);
    }



    //***********************
    //	전적
    public Result OnSend_R_QUICKMATCH_RECORD(byte GameType, int Page)
    {
        // GameType and Page select which slice of records the server returns.
        return GProtocol.OnSend_R_QUICKMATCH_RECORD(GameType, Page);
    }

    Result OnRecv_A_QUICKMATCH_RECORD(PacketRead reader)
    {
        Result res = GProtocol.OnRecv_A_QUICKMATCH_RECORD(reader);
        if (true == res.isOK)
        {
            // The record panel is made visible only after a successful parse, so a failed request
            // leaves it in its current state.
            UIUtil.SetActive(scene.sceneUI.recordUI, true);
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, res.GetMessage(), Manage.Utility.GetString(900085), null, null, null, 0.0f);
        }
        return res;
    }



    // 선수 전적
    public Result OnSend_R_QUICKMATCH_RECORD_PLAYER()
    {
        return GProtocol.OnSend_R_QUICKMATCH_RECORD_PLAYER();
    }

    Result OnRecv_A_QUICKMATCH_RECORD_PLAYER(PacketRead reader)
    {
        Result res = GProtocol.OnRecv_A_QUICKMATCH_RECORD_PLAYER(reader);
        if (true == res.isOK)
        {
            // On success the scene UI applies the player record data that GProtocol just parsed.
            sceneUI.OnApplyRecord();
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, res.GetMessage(), Manage.Utility.GetString(900085), null, null, null, 0.0f);
        }
        return res;
    }



    //***********************



    public void OnSend_N_QUICKMATCH_AI_MATCH_START()
    {
        // Returns nothing and neither switch has a matching receive case, so no answer is
        // processed here.
        GProtocol.OnSend_N_QUICKMATCH_AI_MATCH_START();
    }

    public Result OnSend_R_QUICKMATCH_AI_MATCH_END()
    {
        return GProtocol.OnSend_R_QUICKMATCH_AI_MATCH_END();
    }

    Result OnRecv_A_QUICKMATCH_AI_MATCH_END(PacketRead reader)
    {
        // Only failures are surfaced; a successful end changes nothing in this class.
        Result res = GProtocol.OnRecv_A_QUICKMATCH_AI_MATCH_END(reader);
        if (false == res.isOK)
        {
            MessageBoxUI.Open(MsgType.Ok, null, res.GetMessage(), Manage.Utility.GetString(900085), null, null, null, 0.0f);
        }

        return res;
    }


    public void OnSend_R_QUICKMATCH_STATISTICS()
    {
        // The answer arrives as A_QUICKMATCH_STATISTICS and is handled below.
        GProtocol.OnSend_R_QUICKMATCH_STATISTICS();
    }

    public void OnRecv_A_QUICKMATCH_STATISTICS(PacketRead reader)
    {
        // Unlike the other A_ handlers this one returns nothing, so the Result is used only to
        // decide on the error box.
        Result res = GProtocol.OnSend_A_QUICKMATCH_STATISTICS(reader);
        if (false == res.isOK)
        {
            MessageBoxUI.Open(MsgType.Ok, null, res.GetMessage(), Manage.Utility.GetString(900085), null, null, null, 0.0f);
        }
    }
}
