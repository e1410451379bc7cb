/// <summary>
/// Routes packets received while the event-mode scene is active to championship-room handlers, and
/// wraps the matching send calls. Initialize casts the scene and registers this instance's three
/// receive methods, one per protocol family, with NetworkManager; Destroy registers the
/// GlobalProtocol handlers again, and each dispatcher forwards any type it does not list to
/// GlobalProtocol. Every receive handler has Net.GProtocol parse the packet into a Net.Result. On
/// failure most handlers show a message box. On success they update whichever championship
/// sub-scene is showing, found through accessors that return null when a different sub-scene is
/// active. Some replies chain further requests: create or join leads to a server-config request,
/// and room join leads to a room-info request, which may in turn request the user's club info.
/// </summary>
public class EventModeSceneProtocol : IProtocol
{
	/* 서버-클라이언트 통신 관리자 */
	private static NetworkCallBack.OnRecvMessage	secGlobalOnRecvMessage;
	private static NetworkCallBack.OnRecvMessageChx	secGlobalOnRecvMessageChx;
	private static NetworkCallBack.OnRecvMessageAx	secGlobalOnRecvMessageAx;

	public EventModeSceneProtocol() { }

	/// <summary>
	/// Set only by Initialize. The sceneUI and sceneMgr accessors below dereference it, so they
	/// work only after Initialize has returned true.
	/// </summary>
	private EventModeScene	scene { get; set; }
	private EventModeSceneUI	sceneUI			{ get { return scene.sceneUI; } }
	private EventModeSceneManager	sceneMgr		{ get { return scene.sceneMgr; } }
	/// <summary>
	/// Resolved from the singleton on every access; nothing is cached in this object.
	/// </summary>
	private NetworkManager	netMgr			{ get { return Singleton<NetworkManager>.Inst; } }
	private EventModeManager	eventModeMgr	{ get { return Singleton<EventModeManager>.Inst; } }
	private EventMode.ChampionshipManager	champMgr { get { return eventModeMgr.champMgr; } }

	/// <summary>
	/// Returns the current sub-scene object only when sceneMgr reports the lobby type, and the `as`
	/// cast also gives null on a type mismatch. Handlers test for null to skip UI work when the
	/// player is on a different sub-scene. The three accessors below follow the same rule for room,
	/// result and match-result.
	/// </summary>
	private EventModeChampionshipLobbyScene		champLobbyScene { get { return sceneMgr.currentScene == EventModeSubScene.Type.ChampCustomLobby ? sceneMgr.currentObject as EventModeChampionshipLobbyScene : null; } }
	private EventModeChampionshipRoomScene		champRoomScene	{ get { return sceneMgr.currentScene == EventModeSubScene.Type.ChampCustompRoom ? sceneMgr.currentObject as EventModeChampionshipRoomScene : null; } }
	private EventModeChampionshipResultScene		champResScene	{ get { return sceneMgr.currentScene == EventModeSubScene.Type.ChampCustomResult ? sceneMgr.currentObject as EventModeChampionshipResultScene : null; } }
	private EventModeChampionshipMatchResultScene	champMatchResScene	{ get { return sceneMgr.currentScene == EventModeSubScene.Type.ChampCustomMatchResult ? sceneMgr.currentObject as EventModeChampionshipMatchResultScene : null; } }

	/// <summary>
	/// All three helpers tag their text with the same prefix so event-mode protocol logs can be
	/// filtered together.
	/// </summary>
	private void	Log(string logMsg)			{ UnityEngine.Debug.LogFormat("[EventMode >> Protocol] {0}", logMsg); }
	private void	LogWarning(string logMsg)	{ UnityEngine.Debug.LogWarningFormat("[EventMode >> Protocol] {0}", logMsg); }
	private void	LogError(string logMsg)		{ UnityEngine.Debug.LogErrorFormat("[EventMode >> Protocol] {0}", logMsg); }


	/* 초기화 */
	public bool	Initialize(IScene obj)
	{
		// `as` yields null when obj is not an EventModeScene. Casting null to UnityEngine.Object
		// makes the check use Unity's overloaded equality, so a destroyed scene object also fails
		// here.
		scene = obj as EventModeScene;

		if ((UnityEngine.Object)null == scene)
		{
			LogError("EventModeScene object failed at protocol");
			// Returns before registering anything, so in this case packets keep going to whatever
			// handlers were registered before.
			return false;
		}

		// 전역 콜백을 삭제하고 현재 씬에서 다루는 콜백으로 초기화한다
		netMgr.RegistRecvCallback(OnRecvMessage);
		// Each RegistRecvCallback overload is chosen by delegate type. The method groups bind to
		// this instance, and Destroy is what hands these slots back to GlobalProtocol.
		netMgr.RegistRecvCallback(OnRecvMessageChx);
		netMgr.RegistRecvCallback(OnRecvMessageAx);

		return true;
	}

	public void	Destroy()
	{
		// The ?? assignment stores the delegate only while the static field is null. Example: the
		// first Destroy creates and stores it, and a second Destroy reuses the stored instance.
		netMgr.RegistRecvCallback(secGlobalOnRecvMessage	?? (secGlobalOnRecvMessage	= GlobalProtocol.OnRecvMessage));
		netMgr.RegistRecvCallback(secGlobalOnRecvMessageChx	?? (secGlobalOnRecvMessageChx	= GlobalProtocol.OnRecvMessageChx));
		netMgr.RegistRecvCallback(secGlobalOnRecvMessageAx	?? (secGlobalOnRecvMessageAx	= GlobalProtocol.OnRecvMessageAx));
	}

	/* 패킷 수신 */
	public void	OnRecvMessage(Net.PROTOCOL_TYPE pType, PacketRead reader)
	{
		// Logs every incoming type before the switch, including types that end up forwarded to
		// GlobalProtocol.
		UnityEngine.Debug.LogFormat("[ EventMode ] RECV Packet >> {0} !!", pType.ToString());

		// The R_ request types get their own empty cases. They are matched and dropped, so they
		// never fall through to the default branch.
		switch ( pType ) {
		// 팀대회 로비
		case Net.PROTOCOL_TYPE.A_CHAMP_LOBBY_INFO					: OnRecv_A_CHAMP_LOBBY_INFO(reader); break;
		// 팀대회 - 유저 마이클럽 정보
		case Net.PROTOCOL_TYPE.R_CHAMP_USER_MYCLUB_INFO			: break;
		case Net.PROTOCOL_TYPE.A_CHAMP_USER_MYCLUB_INFO			: OnRecv_A_CHAMP_USER_MYCLUB_INFO(reader); break;
		// 팀대회 - 입장
		case Net.PROTOCOL_TYPE.R_CHAMP_JOININFO					: break;
		case Net.PROTOCOL_TYPE.A_CHAMP_JOININFO					: OnRecv_A_CHAMP_JOININFO(reader); break;
		// 팀대회 - 입장(참여자)
		case Net.PROTOCOL_TYPE.R_CHAMP_JOININFO_MEMBER			: break;
		case Net.PROTOCOL_TYPE.A_CHAMP_JOININFO_MEMBER			: OnRecv_A_CHAMP_JOININFO_MEMBER(reader); break;
		// 팀대회 - 설정 정보	def: champSetInfo
		case Net.PROTOCOL_TYPE.R_CHAMP_SERVER_CONFIG				: break;
		case Net.PROTOCOL_TYPE.A_CHAMP_SERVER_CONFIG				: OnRecv_A_CHAMP_SERVER_CONFIG(reader); break;
		// 팀대회 - 기본 리스트
		case Net.PROTOCOL_TYPE.R_CHAMP_DEFAULT_LIST				: break;
		case Net.PROTOCOL_TYPE.A_CHAMP_DEFAULT_LIST				: OnRecv_A_CHAMP_DEFAULT_LIST(reader); break;
		// 팀대회 - 검색 결과
		case Net.PROTOCOL_TYPE.R_CHAMP_SEARCH						: break;
		case Net.PROTOCOL_TYPE.A_CHAMP_SEARCH						: OnRecv_A_CHAMP_SEARCH(reader); break;
		// 팀대회 - 생성
		case Net.PROTOCOL_TYPE.R_CHAMP_CREATE						: break;
		case Net.PROTOCOL_TYPE.A_CHAMP_CREATE						: OnRecv_A_CHAMP_CREATE(reader); break;
		// 팀대회 - 참여
		case Net.PROTOCOL_TYPE.R_CHAMP_JOIN						: break;
		case Net.PROTOCOL_TYPE.A_CHAMP_JOIN						: OnRecv_A_CHAMP_JOIN(reader); break;
		// 팀대회 - 비밀방 확인
		case Net.PROTOCOL_TYPE.R_CHAMP_SECRET_CHECK				: break;
		case Net.PROTOCOL_TYPE.A_CHAMP_SECRET_CHECK				: OnRecv_A_CHAMP_SECRET_CHECK(reader); break;
		// 클럽 라인업 확인
		case Net.PROTOCOL_TYPE.A_VERSUS_USER_LINEUP				: OnRecv_A_VERSUS_USER_LINEUP(reader); break;
		// 스쿼드 선수교체
		case Net.PROTOCOL_TYPE.A_MYCLUB_LINEUP_SWAP				: OnRecv_A_MYCLUB_LINEUP_SWAP(reader); break;
		// 스쿼드 포지션 교체
		case Net.PROTOCOL_TYPE.A_MYCLUB_POSITION_SWAP				: OnRecv_A_MYCLUB_POSITION_SWAP(reader); break;
		// 팀대회 대회방에 친구초대
		case Net.PROTOCOL_TYPE.E_CHAMP_INVITE						: OnRecv_E_CHAMP_INVITE(reader); break;
		// Unlisted types go to the global handler, so packets shared with other scenes are still
		// processed while this scene owns the callback.
		default: GlobalProtocol.OnRecvMessage(pType, reader); break;
		}
	} // OnRecvMessage()

	/// <summary>
	/// Handles the CHX family: room join, room info, tournament progress, match flow and invites.
	/// A_CHAMP_INVITE is dispatched to OnSend_A_CHAMP_INVITE, which parses a received reply despite
	/// its name.
	/// </summary>
	public void	OnRecvMessageChx(Net.PROTOCOL_TYPE_CHX pType, PacketRead reader)
	{
		UnityEngine.Debug.LogFormat("[ EventMode ] RECV Packet >> {0} !!", pType.ToString());

		switch ( pType ) {
		// 팀대회 대회방 입장
		case Net.PROTOCOL_TYPE_CHX.A_USER_JOIN					: OnRecv_A_USER_JOIN_CHAMP(reader); break;
		// 팀대회 - 대회방 참가 리더에게 전송하는 대회방 참여자 리스트
		case Net.PROTOCOL_TYPE_CHX.E_CHAMP_JOIN					: OnRecv_E_CHAMP_JOIN(reader); break;
		// 팀대회 대회방 정보
		case Net.PROTOCOL_TYPE_CHX.A_CHAMP_INFO					: OnRecv_A_CHAMP_INFO(reader); break;
		// 팀대회 - 토너먼트 시작
		case Net.PROTOCOL_TYPE_CHX.E_CHAMP_TOURNAMENT_START		: OnRecv_E_CHAMP_TOURNAMENT_START(reader); break;
		// 팀대회 - 대진 현황 갱신
		case Net.PROTOCOL_TYPE_CHX.E_CHAMP_TOURNAMENT_UPDATE	: OnRecv_E_CHAMP_TOURNAMENT_UPDATE(reader); break;
		// 팀대회 - 토너먼트 완료
		case Net.PROTOCOL_TYPE_CHX.E_CHAMP_TOURNAMENT_END		: OnRecv_E_CHAMP_TOURNAMENT_END(reader); break;
		// 팀대회 - 우승/준우승 보상 정보
		case Net.PROTOCOL_TYPE_CHX.A_CHAMP_TOURNAMENT_REWARD	: OnRecv_A_CHAMP_TOURNAMENT_REWARD(reader); break;
		// 팀대회 - 대회방 인원모집 취소
		case Net.PROTOCOL_TYPE_CHX.E_CHAMP_CANCEL				: OnRecv_E_CHAMP_CANCEL(reader); break;
		// 팀대회 - 대회방 참여자 초대
		case Net.PROTOCOL_TYPE_CHX.A_CHAMP_INVITE				: OnSend_A_CHAMP_INVITE(reader); break;
		// 팀대회 토너먼트 시작
		case Net.PROTOCOL_TYPE_CHX.A_CHAMP_TEST					: OnRecv_A_CHAMP_TEST(reader); break;
		// 팀대회 - 내 경기 킥 오프
		case Net.PROTOCOL_TYPE_CHX.A_CHAMP_MATCH_START			: OnRecv_A_CHAMP_MATCH_START(reader); break;
		// 팀대회 - 참여자 경기 준비완료 상태변경
		case Net.PROTOCOL_TYPE_CHX.E_CHAMP_CHAMGE_READY_STATE	: OnRecv_E_CHAMP_CHAMGE_READY_STATE(reader); break;
		// 팀대회 - 경기 계속 하기
		case Net.PROTOCOL_TYPE_CHX.A_CHAMP_MATCH_CONTINUE		: OnRecv_A_CHAMP_MATCH_CONTINUE(reader); break;
		// 팀대회 - 경기 계속하기, 경기 상대 텀블 대기
		case Net.PROTOCOL_TYPE_CHX.E_MATCH_MATCHING_CHAMP		: OnRecv_E_MATCH_MATCHING_CHAMP(reader); break;
		// 팀대회 - 경기 계속하기, 경기 결과
		case Net.PROTOCOL_TYPE_CHX.E_CHAMP_MATCH_RESULT			: OnRecv_E_CHAMP_MATCH_RESULT(reader); break;
		// 팀대회 - 대회방 참여자 초대 초청 메세지, 서버 전송 전에 실패
		case Net.PROTOCOL_TYPE_CHX.E_CHAMP_INVITE_FAIL			: OnRecv_E_CHAMP_INVITE_FAIL(reader); break;
		// Same fallback as the base family: anything not listed reaches
		// GlobalProtocol.OnRecvMessageChx.
		default: GlobalProtocol.OnRecvMessageChx(pType, reader); break;
		}
	} // OnRecvMessageChx()

	/// <summary>
	/// Handles the AX family: matching join, entering a matched game and the game result.
	/// Everything else falls through to GlobalProtocol.
	/// </summary>
	public void	OnRecvMessageAx(Net.PROTOCOL_TYPE_AX pType, PacketRead reader)
	{
		UnityEngine.Debug.LogFormat("[ EventMode ] RECV Packet >> {0} !!", pType.ToString());

		switch ( pType ) {
		// 팀대회 - 매칭
		case Net.PROTOCOL_TYPE_AX.A_USER_JOIN					: OnRecv_A_USER_JOIN_CHAMPMATCH(reader); break;
		// 팀대회 - 매칭된 경기
		case Net.PROTOCOL_TYPE_AX.E_NETOWRKMATCH_MATCH_ENTER	: OnRecv_E_NETOWRKMATCH_MATCH_ENTER_CHAMP(reader); break;
		// 팀대회 - 경기 결과
		case Net.PROTOCOL_TYPE_AX.E_MATCH_GAME_RESULT			: OnRecv_E_MATCH_GAME_RESULT_CHAMP(reader); break;
		default: GlobalProtocol.OnRecvMessageAx(pType, reader); break;
		}
	} // OnRecvMessageAx()

	/*---------- 팀대회 - 로비 ----------*/
	public void	OnSend_R_CHAMP_LOBBY_INFO()	{ Net.GProtocol.OnSend_R_CHAMP_LOBBY_INFO(); }

	/// <summary>
	/// All parsing happens inside Net.GProtocol. This handler only acts on failure, showing the
	/// server message in an OK box with string 900085 passed alongside it; most handlers below
	/// repeat this failure pattern.
	/// </summary>
	private void	OnRecv_A_CHAMP_LOBBY_INFO(PacketRead reader)
	{
		Net.Result	lobbyInfo = Net.GProtocol.OnRecv_A_CHAMP_LOBBY_INFO(reader);
		if ( !lobbyInfo.isOK ) {
			MessageBoxUI.Open(MsgType.Ok, null, lobbyInfo.GetMessage(), Manage.Utility.GetString(900085));
			return;
		}
	}

	/*---------- 팀대회 - 유저 마이클럽 정보 ----------*/
	public void	OnSend_R_CHAMP_USER_MYCLUB_INFO()	{ Net.GProtocol.OnSend_R_CHAMP_USER_MYCLUB_INFO(); }

	void OnRecv_A_CHAMP_USER_MYCLUB_INFO(PacketRead reader)
	{
		// On success, copies MyClubManager's team group TID and roster into champMgr before
		// telling the room UI the roster is loaded, so the UI reads the copied data.
		Net.Result	userInfo = Net.GProtocol.OnRecv_A_CHAMP_USER_MYCLUB_INFO(reader);
		if ( userInfo.isOK ) {
			champMgr.ApplyTeam(Singleton<MyClubManager>.Inst.teamGroupTID, Singleton<MyClubManager>.Inst.roster);

			if (champRoomScene != null)
				champRoomScene.subSceneUI.OnLoadCompleteRoster();

		} else
			MessageBoxUI.Open(MsgType.Ok, null, userInfo.GetMessage(), Manage.Utility.GetString(900085));
	}

	/*---------- 팀대회 - 입장 ----------*/
	public void	OnSend_R_CHAMP_JOININFO(int champIndex, int password)
	{
		// Secret rooms pass the password typed into the password box. Ordinary rooms pass 0, as
		// the secret-check handler does.
		Net.GProtocol.OnSend_R_CHAMP_JOININFO(champIndex, password);
	}

	private void	OnRecv_A_CHAMP_JOININFO(PacketRead reader)
	{
		// On success, only switches to the room sub-scene; on failure the player stays where they
		// are.
		Net.Result	joinInfo = Net.GProtocol.OnRecv_A_CHAMP_JOININFO(reader);
		if ( !joinInfo.isOK )
		{
			// This return code shows the fixed message 950105 instead of the server text. The
			// secret-check handler makes the same check.
			if( joinInfo.returnCode == Net.ReturnCode.S_CHAMP_NOT_BUILD_IN_CONFIG )
			{
				MessageBoxUI.Open(MsgType.Ok, 950105);
				return;
			}

			MessageBoxUI.Open(MsgType.Ok, null, joinInfo.GetMessage(), Manage.Utility.GetString(900085));
			return;
		}

		scene.ChangeSubScene(EventModeSubScene.Type.ChampCustompRoom, true);
	}


	/*---------- 팀대회 - 입장(참여자) ----------*/
	public void	OnSend_R_CHAMP_JOININFO_MEMBER(int champIndex, int page)
	{
		Net.GProtocol.OnSend_R_CHAMP_JOININFO_MEMBER(champIndex, page);
	}

	private void	OnRecv_A_CHAMP_JOININFO_MEMBER(PacketRead reader)
	{
		// Failure is the only visible outcome; success leaves all UI as it is.
		Net.Result	joinMemberInfo = Net.GProtocol.OnRecv_A_CHAMP_JOININFO_MEMBER(reader);
		if ( !joinMemberInfo.isOK ) {
			MessageBoxUI.Open(MsgType.Ok, null, joinMemberInfo.GetMessage(), Manage.Utility.GetString(900085));
			return;
		}
	}

	/*---------- 팀대회 - 설정 정보 -> 대회방 대회 정보 확인 ----------*/
	public void	OnSend_R_CHAMP_SERVER_CONFIG()	{ Net.GProtocol.OnSend_R_CHAMP_SERVER_CONFIG(); }

	private void	OnRecv_A_CHAMP_SERVER_CONFIG(PacketRead reader)
	{
		// Requested after a room is created or joined. Only failure is handled here.
		Net.Result	serverInfo = Net.GProtocol.OnRecv_A_CHAMP_SERVER_CONFIG(reader);
		if ( !serverInfo.isOK ) {
			MessageBoxUI.Open(MsgType.Ok, null, serverInfo.GetMessage(), Manage.Utility.GetString(900085));
			return;
		}
	}

	/*---------- 팀대회 - 디폴트 리스트 ----------*/
	public void	OnSend_R_CHAMP_DEFAULT_LIST(int startIdx, int count)
	{
		Net.GProtocol.OnSend_R_CHAMP_DEFAULT_LIST(startIdx, count);
	}

	private void	OnRecv_A_CHAMP_DEFAULT_LIST(PacketRead reader)
	{
		int		startIndex;
		int		count;
		// The parser reports the start index and count of the received page through out
		// parameters, and those two values are handed to the lobby UI.
		Net.Result	defaultList = Net.GProtocol.OnRecv_A_CHAMP_DEFAULT_LIST(reader, out startIndex, out count);

		if ( defaultList.isOK ) {
			// Skipped when the lobby is not the current sub-scene, so a reply that arrives late
			// after navigation does no UI work.
			if (champLobbyScene != null) {
				champLobbyScene.subSceneUI.Apply(startIndex, count);
			}
		} else {
			MessageBoxUI.Open(MsgType.Ok, null, defaultList.GetMessage(), Manage.Utility.GetString(900085));
		}
	}

	/*---------- 팀대회 - 검색 리스트 ----------*/
	public void	OnSend_R_CHAMP_SEARCH(EventMode.Championship.RoomSearchInfo roomSearchInfo)
	{
		Net.GProtocol.OnSend_R_CHAMP_SEARCH(roomSearchInfo);
	}

	void OnRecv_A_CHAMP_SEARCH(PacketRead reader)
	{
		int		startIndex;
		int		count;
		// Search replies feed the same lobby Apply(startIndex, count) path as the default list, so
		// the lobby shows search results with the same paging.
		Net.Result	searchResult = Net.GProtocol.OnRecv_A_CHAMP_SEARCH(reader, out startIndex, out count);

		if ( searchResult.isOK ) {
			if( searchResult.isOK)
			{
				if (champLobbyScene != null) {
					champLobbyScene.subSceneUI.Apply(startIndex, count);
				}
			}
		} else {
			MessageBoxUI.Open(MsgType.Ok, null, searchResult.GetMessage(), Manage.Utility.GetString(900085));
		}
	}

	/*---------- 팀대회 - 생성 ----------*/
	public void	OnSend_R_CHAMP_CREATE(EventMode.Championship.RoomSetInfo roomSetInfo)
	{
		Net.GProtocol.OnSend_R_CHAMP_CREATE(roomSetInfo);
	}

	private void	OnRecv_A_CHAMP_CREATE(PacketRead reader)
	{
		// On success, three steps run in order: close the creation box, refresh the top UI, then
		// request the server config for the new room.
		Net.Result	createResult = Net.GProtocol.OnRecv_A_CHAMP_CREATE(reader);
		if ( !createResult.isOK ) {
			MessageBoxUI.Open(MsgType.Ok, null, createResult.GetMessage(), Manage.Utility.GetString(900085));
			return;
		}

		/// 성공 시 생성 창 닫기
		EventModeChampionshipCustomRoomCreationBoxUI.Close();

		MainTopUI.Refresh();

		// 생성 직후 마지막 생성된 설정 정보
		OnSend_R_CHAMP_SERVER_CONFIG();
	}

	/*---------- 팀대회 - 참여 ----------*/
	public void	OnSend_R_CHAMP_JOIN(int champIndex)
	{
		Net.GProtocol.OnSend_R_CHAMP_JOIN(champIndex);
	}

	private void	OnRecv_A_CHAMP_JOIN(PacketRead reader)
	{
		Net.Result	joinResult = Net.GProtocol.OnRecv_A_CHAMP_JOIN(reader);
		if ( !joinResult.isOK ) {
			// The failure code is read from the server field and switched as a Net.ServerCode.
			ushort code = joinResult.server;
			switch( (Net.ServerCode)code )
			{
			// For the join time limit, switches back to the lobby first and then opens the
			// message. Other codes only show the message and leave the sub-scene unchanged.
			case Net.ServerCode.S_CHAMP_JOIN_LIMIT_TIME:
				{
					scene.ChangeSubScene(EventModeSubScene.Type.ChampCustomLobby, true);
					MessageBoxUI.Open(MsgType.Ok, null, joinResult.GetMessage(), Manage.Utility.GetString(900085));

					break;
				}
			default:
				MessageBoxUI.Open(MsgType.Ok, null, joinResult.GetMessage(), Manage.Utility.GetString(900085));
				break;
			}
			return;
		}

		// The success path shows fixed message 950047, then refreshes the top UI and requests the
		// server config, the same tail as a room creation.
		MessageBoxUI.Open(MsgType.Ok, 950047);

		MainTopUI.Refresh();

		// 참여 직후 마지막 설정 정보
		OnSend_R_CHAMP_SERVER_CONFIG();
	}

	/*---------- 팀대회 - 비밀방 확인 ----------*/
	public void	OnSend_R_CHAMP_SECRET_CHECK(int champIndex)
	{
		Net.GProtocol.OnSend_R_CHAMP_SECRET_CHECK(champIndex);
	}

	private void	OnRecv_A_CHAMP_SECRET_CHECK(PacketRead reader)
	{
		int	optSecretIndex;
		byte	isSecret;
		// The parser outputs the room index and a secret flag; the index is used for entry
		// whichever branch runs.
		Net.Result	secretCheckResult = Net.GProtocol.OnRecv_A_CHAMP_SECRET_CHECK(reader, out optSecretIndex, out isSecret);
		if ( !secretCheckResult.isOK )
		{
			if( secretCheckResult.returnCode == Net.ReturnCode.S_CHAMP_NOT_BUILD_IN_CONFIG )
			{
				MessageBoxUI.Open(MsgType.Ok, 950105);
				return;
			}

			MessageBoxUI.Open(MsgType.Ok, null, secretCheckResult.GetMessage(), Manage.Utility.GetString(900085));
			return;
		}

		// Worked example: optSecretIndex 12 with isSecret 0 sends OnSend_R_CHAMP_JOININFO(12, 0),
		// and its A_CHAMP_JOININFO reply switches to the room sub-scene. With isSecret 1 the
		// password box opens instead.
		if (isSecret == 1) { // isSecret 1 : 비밀방 0 : 일반방
			EventMode.Championship.RoomPasswordInput.SetInfo	pwdBoxSetInfo = EventModeChampionshipRoomPasswordInputBoxUI.GetSetInfo();
			pwdBoxSetInfo.roomID			= optSecretIndex;
			// The box keeps OnSend_R_CHAMP_JOININFO as its callback and calls it later, so the
			// same join request is sent only once the password has been entered.
			pwdBoxSetInfo.onEnterSecretRoom	= OnSend_R_CHAMP_JOININFO;

			EventModeChampionshipRoomPasswordInputBoxUI.Open(pwdBoxSetInfo);
		} else {
			OnSend_R_CHAMP_JOININFO(optSecretIndex, 0);
		}
	}

	public void	OnSend_R_VERSUS_USER_LINEUP(int accountNo)
	{
		Net.GProtocol.OnSend_R_VERSUS_USER_LINEUP(accountNo);
	}

	/// <summary>
	/// Fills the versus lineup view from the parsed lineup and opens it. If GetSetInfo returns
	/// null, nothing opens and no message is shown.
	/// </summary>
	public void	OnRecv_A_VERSUS_USER_LINEUP(PacketRead reader)
	{
		Net.UserLineupInfo	lineupInfo;

		Net.Result	result = Net.GProtocol.OnRecv_A_VERSUS_USER_LINEUP(reader, out lineupInfo);
		if ( result.isOK ) {
			Lineup.VersusViewSetInfo	setInfo = MyClubLineupViewBoxUI.GetSetInfo();
			if ( null != setInfo )
			{
				// Reset runs before the fields are filled, so values from an earlier lineup are
				// cleared wherever Reset clears them.
				setInfo.Reset();

				setInfo.account					= lineupInfo.account;

				// 팀정보
				setInfo.manageInfo.teamTID		= Manage.Utility.GetTeamTIDFromTeamGroupTID(lineupInfo.teamGroupTID);
				setInfo.manageInfo.teamRoster	= lineupInfo.teamRoster;

				// 엠블렘		
				setInfo.userEmblemTID			= lineupInfo.emblemTID;

				// 코칭스탭
				setInfo.headCoachTID			= lineupInfo.staffTID;

				// 유니폼
				setInfo.uniformTID				= lineupInfo.uniformTID;
				setInfo.uniformEffTID			= lineupInfo.uniformEffTID;
				setInfo.patchTID				= lineupInfo.patchTID;
				setInfo.patchEffTID				= lineupInfo.patchEffTID;

				// 상세보기
				setInfo.manageInfo.isMyPlayer		= false;
				// isMyPlayer false together with the detail tab marks this as another user's club
				// shown in detail view.
				setInfo.manageInfo.isDetailBoxTab	= true;

				// 기록
				if ( null == setInfo.actionRec )
					setInfo.actionRec = new float[7];
				if (null != lineupInfo.actionRec) {
					setInfo.actionRec[(int)Lineup.VersusViewSetInfo.RecType.WinPoint]	= lineupInfo.actionRec.winPoint;
					setInfo.actionRec[(int)Lineup.VersusViewSetInfo.RecType.WinCount]	= lineupInfo.actionRec.winCount;
					setInfo.actionRec[(int)Lineup.VersusViewSetInfo.RecType.LoseCount]	= lineupInfo.actionRec.loseCount;
					setInfo.actionRec[(int)Lineup.VersusViewSetInfo.RecType.DrawCount]	= lineupInfo.actionRec.drawCount;
					setInfo.actionRec[(int)Lineup.VersusViewSetInfo.RecType.WinRate]	= lineupInfo.actionRec.winRate;
					setInfo.actionRec[(int)Lineup.VersusViewSetInfo.RecType.StreakCount]= lineupInfo.actionRec.streakCount;
					setInfo.actionRec[(int)Lineup.VersusViewSetInfo.RecType.PrevRank]	= lineupInfo.actionRec.prevRank;
				}

				if ( null == setInfo.highlightRec )
					setInfo.highlightRec = new float[7];
				if (null != lineupInfo.highlightRec) {
					setInfo.highlightRec[(int)Lineup.VersusViewSetInfo.RecType.WinPoint]	= lineupInfo.highlightRec.winPoint;
					setInfo.highlightRec[(int)Lineup.VersusViewSetInfo.RecType.WinCount]	= lineupInfo.highlightRec.winCount;
					setInfo.highlightRec[(int)Lineup.VersusViewSetInfo.RecType.LoseCount]	= lineupInfo.highlightRec.loseCount;
					setInfo.highlightRec[(int)Lineup.VersusViewSetInfo.RecType.DrawCount]	= lineupInfo.highlightRec.drawCount;
					setInfo.highlightRec[(int)Lineup.VersusViewSetInfo.RecType.WinRate]		= lineupInfo.highlightRec.winRate;
					setInfo.highlightRec[(int)Lineup.VersusViewSetInfo.RecType.StreakCount]	= lineupInfo.highlightRec.streakCount;
					setInfo.highlightRec[(int)Lineup.VersusViewSetInfo.RecType.PrevRank]	= lineupInfo.highlightRec.prevRank;
				}

				MyClubLineupViewBoxUI.Open(setInfo);
			}
		} else {
			MessageBoxUI.Open(MsgType.Ok, null, result.GetMessage(), Manage.Utility.GetString(900085));
		}
	}

	/*---------- 스쿼드 선수교체 ----------*/
	public void	OnSend_R_MYCLUB_LINEUP_SWAP(int srcUID, int dstUID)
	{
		Net.GProtocol.OnSend_R_MYCLUB_LINEUP_SWAP(srcUID, dstUID);
	}

	//!< 선수교체 응답 패킷
	private void	OnRecv_A_MYCLUB_LINEUP_SWAP(PacketRead reader)
	{
		Net.Result	result = Net.GProtocol.OnRecv_A_MYCLUB_LINEUP_SWAP(reader);
		if ( result.isOK ) {
			// Close takes true on success and false on every failure path, so the lineup-change UI
			// always closes before any message appears.
			LineupChangeUI.Close(true);
		} else {
			// isClientOK false marks a failure found on the client side. Those codes get fixed
			// texts, while server-side failures show GetMessage with a plain notice caption.
			if ( !result.isClientOK ) {
				LineupChangeUI.Close(false);
				string	errorInfo = null;
				switch ( (Net.ClientCode)result.client ) {
				case Net.ClientCode.C_MYCLUB_LINEUP_SWAP_FAILED:
					errorInfo = "선수 교체에 실패했습니다.\n게임을 재시작해 주세요.";	break;
				case Net.ClientCode.C_MYCLUB_LINEUP_SWAP_NOT_FOUND_PLAYER:
					errorInfo = "선수를 찾지 못했습니다. \n 게임을 재시작해 주세요.";	break;
				case Net.ClientCode.C_MYCLUB_LINEUPUP_SWAP_INCONSISTENT_SRC:
				// Both inconsistency codes, source and destination, share one message.
				case Net.ClientCode.C_MYCLUB_LINEUP_SWAP_INCONSISTENT_DST:
					errorInfo = "선수의 정보가 서버와 맞지 않습니다.\n게임을 재시작해 주세요.";	break;
				}
				MessageBoxUI.Open(MsgType.Ok, errorInfo);				
			} else {
				LineupChangeUI.Close(false);
				MessageBoxUI.Open(MsgType.Ok, null, result.GetMessage(), "알림");
			}
		}
	}

	/*---------- 스쿼드 포지션 교체 ----------*/
	//!< 포지션 교체 요청 패킷
	public void	OnSend_R_MYCLUB_POSITION_SWAP(int srcUID, int dstUID)
	{
		Net.GProtocol.OnSend_R_MYCLUB_POSITION_SWAP(srcUID, dstUID);
	}

	//!< 포지션 교체 응답 패킷
	private void	OnRecv_A_MYCLUB_POSITION_SWAP(PacketRead reader)
	{
		Net.Result	result = Net.GProtocol.OnRecv_A_MYCLUB_POSITION_SWAP(reader);
		if ( result.isOK ) {
			// Mirrors the lineup swap handler without the client-code branch: every failure closes
			// with false and shows the server message.
			LineupChangeUI.Close(true);
		} else {
			LineupChangeUI.Close(false);
			MessageBoxUI.Open(MsgType.Ok, null, result.GetMessage(), "알림");
		}
	}

	/*---------- 팀대회 - 대회방 입장 ----------*/
	public void	OnSend_R_USER_JOIN_CHAMP(int champIndex)
	{
		Net.GProtocol.OnSend_R_USER_JOIN_CHAMP(champIndex);
	}

	private void	OnRecv_A_USER_JOIN_CHAMP(PacketRead reader)
	{
		// On success there are two paths. If the room sub-scene is not showing, switch to it and
		// stop; otherwise request room info, whose reply drives the UI.
		Net.Result joinResult = Net.GProtocol.OnRecv_A_USER_JOIN_CHAMP(reader);
		if (!joinResult.isOK) {
			MessageBoxUI.Open(MsgType.Ok, null, joinResult.GetMessage(), Manage.Utility.GetString(900085));
			return;
		}

		if (null == champRoomScene ) {
			// No room-info request is sent on this path.
			scene.ChangeSubScene(EventModeSubScene.Type.ChampCustompRoom, false);
			return;
		}

		/// 해당 대회 정보 요청만 수행하고 이후 각 상황별 처리는 OnRecv_A_CHAMP_INFO()에서 수행
		OnSend_R_CHAMP_INFO();
	}

	/*---------- 팀대회 - 대회방 참가 리더에게 전송하는 대회방 참여자 리스트  ----------*/
	private void OnRecv_E_CHAMP_JOIN(PacketRead reader)
	{
		// Sent to the room leader with the participant list. Success refreshes the room UI only
		// when the room sub-scene is current.
		Net.Result	EResult = Net.GProtocol.OnRecv_E_CHAMP_JOIN(reader);
		if (EResult.isOK) {
			if (champRoomScene != null) {
				champRoomScene.subSceneUI.Refresh();
			}
		}
		else {
			MessageBoxUI.Open(MsgType.Ok, null, EResult.GetMessage(), Manage.Utility.GetString(900085));
			return;
		}
	}

	/*---------- 팀대회 - 대회방 정보 ----------*/
	public void	OnSend_R_CHAMP_INFO()
	{
		Net.GProtocol.OnSend_R_CHAMP_INFO();
	}
	
	/// <summary>
	/// Central room-state handler. A room in the Reward state goes to the result sub-scene and
	/// stops there. Otherwise the room UI is activated and applied, and then the roster is made
	/// available.
	/// </summary>
	private void OnRecv_A_CHAMP_INFO(PacketRead reader)
	{
		Net.Result	result = Net.GProtocol.OnRecv_A_CHAMP_INFO(reader);
		if ( result.isOK ) {
			// 결과대기라면 결과씬으로 이동
			if (champMgr.roomInfo.champState == EventMode.Championship.ChampState.Reward) {
				scene.ChangeSubScene(EventModeSubScene.Type.ChampCustomResult, true);
				return;
			}

			if (champRoomScene != null)
			{
				champRoomScene.subSceneUI.SetActive(true);
				champRoomScene.subSceneUI.Apply();
			}

			// If the club is not loaded yet, requests it; OnRecv_A_CHAMP_USER_MYCLUB_INFO later
			// runs the same ApplyTeam and OnLoadCompleteRoster steps as the else branch. Both
			// paths end with champMgr holding the roster and the room UI notified.
			if (!Singleton<MyClubManager>.Inst.isLoadComplete)
				OnSend_R_CHAMP_USER_MYCLUB_INFO();
			else {
				Singleton<EventModeManager>.Inst.champMgr.ApplyTeam(Singleton<MyClubManager>.Inst.teamGroupTID, Singleton<MyClubManager>.Inst.roster);

				if (champRoomScene != null)
					champRoomScene.subSceneUI.OnLoadCompleteRoster();
			}
		} else {
			MessageBoxUI.Open(MsgType.Ok, null, result.GetMessage(), Manage.Utility.GetString(900085));
		}
	}

	/*---------- 팀대회 - 토너먼트 시작 ----------*/
	// 서버 주인의 강제 토너먼트 시작 - 모집중인 방 주인에게만 강제 시작 가능
	private void	OnRecv_E_CHAMP_TOURNAMENT_START(PacketRead reader)
	{
		// Closes the cheat box and re-applies the whole room UI with Apply; the round-update
		// handler below uses the lighter Refresh.
		Net.Result	joinResult = Net.GProtocol.OnRecv_E_CHAMP_TOURNAMENT_START(reader);
		if ( joinResult.isOK ) {
			EventModeChampionshipCheatBoxUI.Close();
			/// UI 갱신
			if( champRoomScene != null )
				champRoomScene.subSceneUI.Apply();
		} else {
			MessageBoxUI.Open(MsgType.Ok, null, joinResult.GetMessage(), Manage.Utility.GetString(900085));
		}
	}

	/*---------- 팀대회 - 대진 현황 갱신 - 라운드  ----------*/
	// 각 대회방 인원에게 전체 갱신한 정보를 전달
	private void OnRecv_E_CHAMP_TOURNAMENT_UPDATE(PacketRead reader)
	{
		// Sent to every member of the room. Success closes the cheat box and refreshes the room UI
		// when it is showing.
		Net.Result	joinResult = Net.GProtocol.OnRecv_E_CHAMP_TOURNAMENT_UPDATE(reader);
		if ( joinResult.isOK ) {
			EventModeChampionshipCheatBoxUI.Close();
			if( champRoomScene != null)
				champRoomScene.subSceneUI.Refresh();
		} else {
			MessageBoxUI.Open(MsgType.Ok, null, joinResult.GetMessage(), Manage.Utility.GetString(900085));
		}
	}

	/*---------- 팀대회 - 토너먼트 완료  ----------*/
	private void OnRecv_E_CHAMP_TOURNAMENT_END(PacketRead reader)
	{
		// Failure shows nothing here. When room info is requested and the returned state is
		// Reward, OnRecv_A_CHAMP_INFO moves on to the result sub-scene.
		Net.Result	joinResult = Net.GProtocol.OnRecv_E_CHAMP_TOURNAMENT_END(reader);
		// 이 패킷 이전에 각 경기 결과 결과보상 창들이 떠있을 수 있으므로, MatchResultUI가 열려있으면 완료정보를 보여주지 않음
		if ( joinResult.isOK && null == champMatchResScene) {
			// 대회 정보 요청으로 우승자 정보, 대회 티어 등까지 모두 획득
			OnSend_R_CHAMP_INFO();
		}
	}
	
	/*---------- 팀대회 - 우승/준우승 보상 정보 ----------*/
	public void OnSend_R_CHAMP_TOURNAMENT_REWARD() 
	{
		Net.GProtocol.OnSend_R_CHAMP_TOURNAMENT_REWARD();
	}

	private void OnRecv_A_CHAMP_TOURNAMENT_REWARD(PacketRead reader)
	{
		Net.TournamentReward	tournamentReward = null;
		// Failure shows nothing. On success the end-result box is built from tournamentReward and
		// champMgr's room info.
		Net.Result	joinResult = Net.GProtocol.OnRecv_A_CHAMP_TOURNAMENT_REWARD(reader, out tournamentReward);
		if ( joinResult.isOK ) {
			EventMode.Championship.EndResult.SetInfo setInfo = EventModeChampionshipEndResultBoxUI.GetSetInfo();
			if (null != setInfo) {
				// The rate rows are looked up by championship type, cost TID and rank. A missing
				// row gives a reward count of 0 below.
				ChampionshipCustomResultRankData dataWinner = ChampionshipCustomResultRankTBL.GetData((int)champMgr.roomInfo.champType, champMgr.roomInfo.costData.TID, ChampionshipCustomResultRankData.RankType.Winner);
				ChampionshipCustomResultRankData dataSecond = ChampionshipCustomResultRankTBL.GetData((int)champMgr.roomInfo.champType, champMgr.roomInfo.costData.TID, ChampionshipCustomResultRankData.RankType.Second);

				setInfo.playType		= Match.PlayType.Play;

				setInfo.roomNumber		= champMgr.roomInfo.roomID;
				setInfo.roomTitle		= champMgr.roomInfo.roomName;
				setInfo.promoterName	= champMgr.roomInfo.managerInfo.accountName;

				// roundOf is derived by EventMode.Utility.GetRoundof from the user's round number
				// and the room's total round count; isAdvance is true only when userRoundNo is
				// above 1.
				setInfo.roundOf			= EventMode.Utility.GetRoundof(tournamentReward.userRoundNo, champMgr.roomInfo.totalRound);
				setInfo.totalRound		= champMgr.roomInfo.totalRound;
				setInfo.isAdvance		= (tournamentReward.userRoundNo > 1) ? true : false;

				setInfo.winnerUserInfo.accountID		= tournamentReward.winner.accountID;
				setInfo.winnerUserInfo.accountName		= tournamentReward.winner.accountName;
				setInfo.winnerUserInfo.accountLevel		= tournamentReward.winner.accountLV;
				setInfo.winnerUserInfo.rewardItemTID	= 40000001;
				// The reward is totalGold times resultRate percent, truncated to long. Example:
				// totalGold 10000 and resultRate 60 give 10000 * 0.6 = 6000.
				setInfo.winnerUserInfo.rewardItemCount	= null != dataWinner ? (long)(champMgr.totalGold * ((double)dataWinner.resultRate * 0.01)) : 0;

				setInfo.secondWinnerUserInfo.accountID			= tournamentReward.second.accountID;
				setInfo.secondWinnerUserInfo.accountName		= tournamentReward.second.accountName;
				setInfo.secondWinnerUserInfo.accountLevel		= tournamentReward.second.accountLV;
				setInfo.secondWinnerUserInfo.rewardItemTID	= 40000001;
				setInfo.secondWinnerUserInfo.rewardItemCount	= null != dataSecond ? (long)(champMgr.totalGold * ((double)dataSecond.resultRate * 0.01)) : 0;

				// 결과보상 창이 닫힌 후 결과 씬 갱신
				EventModeChampionshipResultScene	resScene = champResScene;
				setInfo.onClose		= null;
				if (null != resScene)
					setInfo.onClose	= resScene.OnRewardComplete;

				EventModeChampionshipEndResultBoxUI.Open(setInfo);
			}
		}
	}

	/*---------- 팀대회 - 최초 시작 메시지  ----------*/
	// 이전 경기 모든 경기가 종료되어 대진표 상 어떤 경기 정보라도 준비가 완료되면 서버가 한 번 전송함.
	public void OnSend_R_CHAMP_MATCH_START(bool isReady) {
		// Sends the player's ready flag for the first match of a round; the A_CHAMP_MATCH_START
		// reply refreshes the room UI.
		Net.GProtocol.OnSend_R_CHAMP_MATCH_START(isReady);
	}

	private void OnRecv_A_CHAMP_MATCH_START(PacketRead reader)
	{
		Net.Result	startResult = Net.GProtocol.OnRecv_A_CHAMP_MATCH_START(reader);
		if ( startResult.isOK ) {
			if( champRoomScene != null)
				champRoomScene.subSceneUI.Refresh();
		} else {
			MessageBoxUI.Open(MsgType.Ok, null, startResult.GetMessage(), Manage.Utility.GetString(900085));
		}
	}

	/*---------- 팀대회 - 참여자 경기 준비완료 상태변경 ----------*/
	private void OnRecv_E_CHAMP_CHAMGE_READY_STATE(PacketRead reader)
	{
		// A member's ready state changed. Success refreshes the room UI when it is showing, so the
		// ready marks update.
		Net.Result	changeResult = Net.GProtocol.OnRecv_E_CHAMP_CHAMGE_READY_STATE(reader);
		if ( changeResult.isOK ) {
			if( champRoomScene != null)
				champRoomScene.subSceneUI.Refresh();
		} else {
			MessageBoxUI.Open(MsgType.Ok, null, changeResult.GetMessage(), Manage.Utility.GetString(900085));
		}
	}

	/*---------- 팀대회 - 경기 계속하기, 경기 관전 소켓에서도 뺌 ----------*/
	// 팀대회 씬 밖으로 나갈 때 모두 들어줌
	public void OnSend_N_CHAMP_SCENE_OUT() {
		// Fire-and-forget notice; no reply is handled in this class.
		Net.GProtocol.OnSend_N_CHAMP_SCENE_OUT();
	}

	
	/*---------- 팀대회 - 경기 계속하기 ----------*/
	// 경기 종료 후 경기 계속하기, 무시하면, 경기 소켓에서 빼서 끊어버림
	public void OnSend_R_CHAMP_MATCH_CONTINUE(bool isReady) {
		Net.GProtocol.OnSend_R_CHAMP_MATCH_CONTINUE(isReady);
	}

	private void OnRecv_A_CHAMP_MATCH_CONTINUE(PacketRead reader)
	{
		// Parse only: neither this handler nor OnRecv_E_MATCH_MATCHING_CHAMP below updates any UI
		// here.
		Net.GProtocol.OnRecv_A_CHAMP_MATCH_CONTINUE(reader);
	}

	/*---------- 팀대회 - 경기 계속하기, 경기 상대 텀블 대기 ----------*/
	// 경기를 플레이 완료 후 시작버튼을 누른 상태, 경기를 치룬 상대가 경기 계속하기 패킷을 보내기 전까지 보내줌
	private void OnRecv_E_MATCH_MATCHING_CHAMP(PacketRead reader)
	{
		Net.GProtocol.OnRecv_E_MATCH_MATCHING_CHAMP(reader);
	}

	/*---------- 팀대회 - 경기 계속하기, 경기 결과 ----------*/
	// 경기 결과를 양측에 보냄
	private void OnRecv_E_CHAMP_MATCH_RESULT(PacketRead reader)
	{
		// Failure is ignored. On success the schedule box is refreshed only while it is active,
		// and the room UI only while the room sub-scene is current.
		Net.Result	startResult = Net.GProtocol.OnRecv_E_CHAMP_MATCH_RESULT(reader);
		if ( startResult.isOK ) {
			// 대진 일정 리스트뷰 열려있으면 갱신
			if (EventModeChampionshipScheduleBoxUI.IsActive()) {
				EventModeChampionshipScheduleBoxUI.RefreshUI();
			}
			if( champRoomScene != null)
				champRoomScene.subSceneUI.Refresh();
		}
	}

	/*---------- 팀대회 - 매칭 ----------*/

	private void OnRecv_A_USER_JOIN_CHAMPMATCH(PacketRead reader)
	{
		// 매칭서버 정보 받으면 언락
		Packet.Unlock(Net.PROTOCOL_TYPE_AX.R_USER_JOIN);
		// Unlocking R_USER_JOIN and hiding the waiting UI happen before the result is checked, so
		// both happen even when the join failed.
		WaitingUI.Active(false);

		// Parsed directly into Net.Result rather than through GProtocol. A failure is only logged
		// with the server code; the user sees no message.
		Net.Result	result = new Net.Result(reader);
		if ( !result.isOK )
			UnityEngine.Debug.LogErrorFormat("Failed OnRecv_A_USER_JOIN : Return Code {0}", result.server);
	}

	//!< 팀대회 - 대회방 인원모집 취소
	private void OnRecv_E_CHAMP_CANCEL(PacketRead reader)
	{
		// Teardown runs in order: parse, mark the room as expired, close the cheat box, reset
		// champMgr, then drop the championship server connection if it is open.
		Net.GProtocol.OnRecv_E_CHAMP_CANCEL(reader);

		if ( null != champRoomScene )
			champRoomScene.isExpireTime = true;

		EventModeChampionshipCheatBoxUI.Close();

		Singleton<EventModeManager>.Inst.champMgr.Reset();
		if ( netMgr.IsConnected(SERVER_TYPE.CHAMPSERVER) )
			netMgr.Disconnect(SERVER_TYPE.CHAMPSERVER);

		// The message, whose confirm callback switches to the lobby, appears only while the app
		// scene is still EventModeScene; otherwise the cleanup runs silently.
		if ( AppScene.sceneType == SceneType.EventModeScene ) {
			MessageBoxUI.Open(MsgType.Ok, (msgID) => { scene.ChangeSubScene(EventModeSubScene.Type.ChampCustomLobby); }, Manage.Utility.GetString(950066));
		}
	}

	/*====================
	 *	TEST
	 *===================*/
	/*---------- 팀대회 - 토너먼트 시작  ----------*/
	// 서버 주인의 강제 토너먼트 시작 - 모집중인 방 주인에게만 강제 시작 가능
	public void OnSend_N_CHAMP_TOURNAMENT_START()
	{
		 // Sends a test request with argument 2; the reply is handled by OnRecv_A_CHAMP_TEST.
		 Net.GProtocol.OnSend_R_CHAMP_TEST(2);
	}

	/*---------- 팀대회 - 대회방 참여자 초대  ----------*/
	// 대회 참여자 초대 
	private void OnSend_R_CHAMP_INVITE( int FriendIndex)
	{
		Net.GProtocol.OnSend_R_CHAMP_INVITE(FriendIndex);
	}

	private void OnSend_A_CHAMP_INVITE(PacketRead reader)
	{
		int opt_accountid = 0;

		// The parser outputs the invited account ID, which is looked up in FriendsManager so the
		// friend's name can be formatted into message 950590 on success.
		Net.Result	startResult = Net.GProtocol.OnSend_A_CHAMP_INVITE(reader, out opt_accountid);
		FriendBase fb = Singleton<FriendsManager>.Inst.FindFriend(opt_accountid);
		if (startResult.isOK)
		{
			MessageBoxUI.Open(MsgType.Ok , Manage.Utility.GetStringFormat(950590 , new object[] { fb.accountName } ) , 0 );
		}
		else if ( !startResult.isOK)
		{
			MessageBoxUI.Open(MsgType.Ok, null, startResult.GetMessage(), Manage.Utility.GetString(900085));
		}

	}

	//!< 팀대회 - 대회 초대 받기(보냈던 닉에게 받고)
	private void OnRecv_E_CHAMP_INVITE(PacketRead reader)
	{
		// Parsing and any follow-up for a received invitation happen inside Net.GProtocol.
		Net.GProtocol.OnRecv_E_CHAMP_INVITE(reader);
	}

	/*---------- 팀대회 - 대회 초대 거절  ----------*/
	private void OnSend_N_CHAMP_INVITE_DENY()
	{
		Net.GProtocol.OnSend_N_CHAMP_INVITE_DENY();
	}

	private void OnRecv_E_CHAMP_INVITE_FAIL(PacketRead reader)
	{
		int opt_accountid = 0;
		// Only failure shows a box; the account ID output is not used after parsing.
		Net.Result	inviteconfirmresult = Net.GProtocol.OnRecv_E_CHAMP_INVITE_FAIL(reader, out opt_accountid );
		
		if (!inviteconfirmresult.isOK)
		{
			MessageBoxUI.Open(MsgType.Ok, null, inviteconfirmresult.GetMessage(), Manage.Utility.GetString(900085));

		}
	}

	private void OnRecv_A_CHAMP_TEST(PacketRead reader)
	{
		// Success does nothing. Failure maps three return codes to fixed texts and uses the server
		// message for any other code.
		Net.Result	result = Net.GProtocol.OnRecv_A_CHAMP_TEST(reader);
		if (result.isOK)
		{

		}
		else
		{
			// returnCode and the case labels are both cast to int, so the comparison is on the
			// numeric code.
			switch( (int)result.returnCode  )
			{
			case (int)Net.ReturnCode.S_CHAMP_WRONG_CHAMP_STATE:
				MessageBoxUI.Open(MsgType.Ok, null, "인원모집중인 대회만 시작 할 수 있음둥", Manage.Utility.GetString(900085));
				break;
			case (int)Net.ReturnCode.S_CHAMP_NOT_ENOUGH_PEOPLE:
				MessageBoxUI.Open(MsgType.Ok, null, "최소인원은 채워야 시작할 수 있겠죠 ^_^", Manage.Utility.GetString(900085));
				break;
			case (int)Net.ReturnCode.S_CHAMP_NOT_STARTED_CHAMP_TOURNAMENT:
				MessageBoxUI.Open(MsgType.Ok, null, "안녕하세요 토너먼트가 진행중일때만 토너먼트 라운드 진행이 가능한데 혹시 알고계셨나요?", Manage.Utility.GetString(900085));
				break;
			default:
				MessageBoxUI.Open(MsgType.Ok, null, result.GetMessage(), Manage.Utility.GetString(900085));
				break;
			}
		}
	}
	
	public void OnSend_N_MATCH_STATUS(Match.MatchStatus status)
	{
		// Forwards the given match status to the server as a notice; no reply is handled here.
		Net.GProtocol.OnSend_N_MATCH_STATUS(status);
	}

	private void OnRecv_E_NETOWRKMATCH_MATCH_ENTER_CHAMP(PacketRead reader)
	{
		//!< 팀대회 - 매칭된 경기(일반 경기 양쪽다 받는 패킷, 방장도 방원도 모두 보냄)
		Net.Result	result = Net.GProtocol.OnRecv_E_NETOWRKMATCH_MATCH_ENTER_CHAMP(reader);
		if ( result.isOK ) {
			Singleton<EventModeManager>.Inst.champMgr.userInfo.isReady = false;
			scene.ChangeSubScene(EventModeSubScene.Type.ChampCustomMatchStart, true);
		} else {
			MessageBoxUI.Open(MsgType.Ok, null, result.GetMessage(), Manage.Utility.GetString(900085));				
		}
	}

	/// 대회 경기 끝나고 현재대회방에서 사용하는 결과창
	private void OnRecv_E_MATCH_GAME_RESULT_CHAMP(PacketRead reader)
	{
		//!< 팀대회 경기 결과 - 참여 보상
		Net.MyClubVersusMatchResult	myClubVsMatchResult;
		// The parse result is not checked; the reward UI below is always built from
		// myClubVsMatchResult and the current account values.
		Net.GProtocol.OnRecv_E_MATCH_GAME_RESULT_CHAMP(reader, out myClubVsMatchResult);

		RewardEffectBoxUI.SetInfo levelupQueueSetInfo			= RewardEffectBoxUI.setInfo;
		levelupQueueSetInfo.Clear();
		levelupQueueSetInfo.expSetInfo.startExp				= 0;
		// endExp is the exp gained, counted from a start of 0. Example: prevExp 1200 and
		// accountExp 1500 give endExp 300, while startLevel comes from UserLevelTBL at 1200 and
		// endLevel is the current account level.
		levelupQueueSetInfo.expSetInfo.endExp					= (int)(Singleton<UserInfo>.Inst.account.accountExp - myClubVsMatchResult.prevExp);
		levelupQueueSetInfo.expSetInfo.prevExp				= myClubVsMatchResult.prevExp;
		levelupQueueSetInfo.expSetInfo.startLevel				= UserLevelTBL.GetLevel(myClubVsMatchResult.prevExp);
		levelupQueueSetInfo.expSetInfo.endLevel				= (int)Singleton<UserInfo>.Inst.account.accountLevel;
		levelupQueueSetInfo.expSetInfo.titleID				= 991401;
		levelupQueueSetInfo.expSetInfo.descID				= 950594;
		levelupQueueSetInfo.expSetInfo.Apply();

		// After the exp step, SetLevelUp prepares the level-up part. startType Exp makes the
		// effect box begin with the exp animation, and it opens with a null callback.
		levelupQueueSetInfo.SetLevelUp();
		levelupQueueSetInfo.levelUpSetInfo.titleID			= 991402;
		levelupQueueSetInfo.levelUpSetInfo.descID			= 991403;
		levelupQueueSetInfo.levelUpSetInfo.nameType			= Unit.UnitItemUI.NameType.NAMExCOUNT;

		levelupQueueSetInfo.startType						= RewardEffectBoxUI.Type.Exp;

		RewardEffectBoxUI.Open(levelupQueueSetInfo, null);
	}
}
