/*
 * Pumps NetworkManager once per FixedUpdate and dispatches the single action returned. Connect
 * results trigger login or reconnect packets. Disconnects either enter reconnect mode or send the
 * player back to the menu. Received packets split into system protocols, handled here, and the
 * rest, which go to the per-server callbacks assigned through the Callback_* properties. On resume
 * from pause, every server is stamped with a resume-check time. A
 * NET_RESUME_CHECK_CONNECTION_RESULT clears the check; if 5 seconds pass first, all servers are
 * disconnected and the login scene is requested. Initialize must run before FixedUpdate, which
 * uses _networkmanager without a null check.
 */
using System;
using System.Text;
using UnityEngine;

public class g_NetManager : MonoBehaviour 
{
	//네트워크 매니져 인스턴스
    NetworkManager _networkmanager;
    //메시지 처리를 하는데 필요한 인터페이스 , Login GameLobby 각각 NetworkAction이란 상속받아 처리.
    INetworkAction _networkAction;

	//CallBack 데이터 할당
    object _callback_connect;
    /// <summary>
    /// Callbacks are stored as object and cast to the matching NetworkCallBack delegate type when
    /// invoked, so the assigned value must be of that type.
    /// </summary>
    object _callback_recv;
	object _callback_recv_Ax;
	object _callback_recv_Cx;
	object _callback_recv_Chx;
    /// <summary>
    /// The server dropped when a NET_SERVER_CONNECT_RESULT arrives. It starts as BSERVER and
    /// becomes GSERVER once a game server address is received.
    /// </summary>
    SERVER_TYPE ConnectingServerType = SERVER_TYPE.BSERVER;

    /// <summary>
    /// True from a resume until a resume-check result arrives or the 5-second timeout disconnects
    /// everything.
    /// </summary>
    bool bOnResumeConnectionStatus = false;

    //액션이벤트 델리게이트함수 쓰기위한 전용 이벤트 처리 인스턴스
    dgMessage onEvent;	

	//네트워크 매니져 , 네트워크액션 초기화
	public void Initialize(NetworkManager networkmanager, INetworkAction networkAction)
    {
        _networkmanager = networkmanager;
        _networkAction = networkAction;
        // Stale locks are cleared before the checker starts with a 30-second threshold.
        PacketChecker.UnlockAll();
        PacketChecker.Active(gameObject, 30f, OnPacketDisorder);
    }

    /// <summary>
    /// Checks GSERVER, ASERVER, CSERVER and CHAMPSERVER in order. The first one still pending more
    /// than 5 seconds after its stamp triggers the reset. Example: stamped at 100.0 and checked at
    /// 105.2 gives 5.2 &gt; 5.0, so the pending states of all four are marked successful and
    /// DisconnectByResume runs.
    /// </summary>
    private void UpdateResumeConnectCheck(float fNow)
    {
        if(bOnResumeConnectionStatus && _networkmanager != null)
        {
            if(_networkmanager.GetResumeConnectionState(SERVER_TYPE.GSERVER) == true)
            {
                float fCheckTime = _networkmanager.GetResumeConnectionStateTime(SERVER_TYPE.GSERVER);
                if(fNow - fCheckTime > 5.0f)
                {
                    UnityEngine.Debug.LogError("#Network : Resume Check Error!!");
                    _networkmanager.OnResumeConnectionStateSuccess(SERVER_TYPE.GSERVER);
                    _networkmanager.OnResumeConnectionStateSuccess(SERVER_TYPE.ASERVER);
                    _networkmanager.OnResumeConnectionStateSuccess(SERVER_TYPE.CSERVER);
					_networkmanager.OnResumeConnectionStateSuccess(SERVER_TYPE.CHAMPSERVER);
                    DisconnectByResume();
                    return;
                }
            }

            if (_networkmanager.GetResumeConnectionState(SERVER_TYPE.ASERVER) == true)
            {
                float fCheckTime = _networkmanager.GetResumeConnectionStateTime(SERVER_TYPE.ASERVER);
                if (fNow - fCheckTime > 5.0f)
                {
                    UnityEngine.Debug.LogError("#Network : Resume Check Error!!");
                    _networkmanager.OnResumeConnectionStateSuccess(SERVER_TYPE.GSERVER);
                    _networkmanager.OnResumeConnectionStateSuccess(SERVER_TYPE.ASERVER);
                    _networkmanager.OnResumeConnectionStateSuccess(SERVER_TYPE.CSERVER);
					_networkmanager.OnResumeConnectionStateSuccess(SERVER_TYPE.CHAMPSERVER);
                    DisconnectByResume();
                    return;
                }
            }
            if (_networkmanager.GetResumeConnectionState(SERVER_TYPE.CSERVER) == true)
            {
                float fCheckTime = _networkmanager.GetResumeConnectionStateTime(SERVER_TYPE.CSERVER);
                if (fNow - fCheckTime > 5.0f)
                {
                    UnityEngine.Debug.LogError("#Network : Resume Check Error!!");
                    _networkmanager.OnResumeConnectionStateSuccess(SERVER_TYPE.GSERVER);
                    _networkmanager.OnResumeConnectionStateSuccess(SERVER_TYPE.ASERVER);
                    _networkmanager.OnResumeConnectionStateSuccess(SERVER_TYPE.CSERVER);
					_networkmanager.OnResumeConnectionStateSuccess(SERVER_TYPE.CHAMPSERVER);
                    DisconnectByResume();
                    return;
                }
            }

			if (_networkmanager.GetResumeConnectionState(SERVER_TYPE.CHAMPSERVER) == true)
			{
				float fCheckTime = _networkmanager.GetResumeConnectionStateTime(SERVER_TYPE.CHAMPSERVER);
				if (fNow - fCheckTime > 5.0f)
				{
					UnityEngine.Debug.LogError("#Network : Resume Check Error!!");
					_networkmanager.OnResumeConnectionStateSuccess(SERVER_TYPE.GSERVER);
					_networkmanager.OnResumeConnectionStateSuccess(SERVER_TYPE.ASERVER);
					_networkmanager.OnResumeConnectionStateSuccess(SERVER_TYPE.CSERVER);
					_networkmanager.OnResumeConnectionStateSuccess(SERVER_TYPE.CHAMPSERVER);
					DisconnectByResume();
					return;
				}
			}
		}
    }

    /// <summary>
    /// Clears the resume flag first, then disconnects all four servers before asking the action to
    /// load the login scene.
    /// </summary>
    private void DisconnectByResume()
    {
        bOnResumeConnectionStatus = false;
        _networkmanager.Disconnect(SERVER_TYPE.GSERVER);
        _networkmanager.Disconnect(SERVER_TYPE.ASERVER);
        _networkmanager.Disconnect(SERVER_TYPE.CSERVER);
		_networkmanager.Disconnect(SERVER_TYPE.CHAMPSERVER);

		if (_networkAction != null)
        {
			_networkAction.GoToLoginScene(true);
        }
    }

	//패킷수신 처리
	void FixedUpdate()
	{
        // Uses real time since startup, unaffected by Time.timeScale. It is the same clock
        // OnApplicationPause uses for the resume stamps.
        float fCheckTime = Time.realtimeSinceStartup;

        UpdateResumeConnectCheck(fCheckTime);

        // At most one network action is handled per FixedUpdate.
        NetworkAction action = _networkmanager.frameUpdate(fCheckTime);
        if (action == null)
            return;

		switch ( action.eAction )
		{
			case NETWORK_ACTION.eNET_ONCONNECT:
                {
                    this.OnConnectResult(action.bResult, action.ServerType);
                }

				break;
			case NETWORK_ACTION.eNET_ONDISCONNECT:
                {
                    this.OnDisconnectResult(action.ServerType);
                }

				break;
			case NETWORK_ACTION.eNET_RECV_TCP:	//리시브 데이터 처리
                {
                    // Reconnect, resume-check and server-connect results are system protocols
                    // handled in this class. Every other packet type goes to the per-server
                    // callbacks.
                    if( action.packetType == (ushort)PROTOCOL_SYSTEM.NET_USER_RECONNECT_RESULT ||
                        action.packetType == (ushort)PROTOCOL_SYSTEM.NET_RESUME_CHECK_CONNECTION_RESULT )
                    {
                        OnRecvMessageSystem(action.packetType, action.ServerType, new PacketRead(action));
                    }
                    else if (action.packetType == (ushort)PROTOCOL_SYSTEM.NET_SERVER_CONNECT_RESULT)
                    {
                        OnRecvMessageSystem(action.packetType, action.ServerType, new PacketRead(action));
                    }
                    else
                    {
                        OnRecvMessage(action.packetType, action.ServerType, new PacketRead(action));
                    }
                }
				break;
		}
	}

    public object Callback_recv { set { this._callback_recv = value; } }
	public object Callback_recv_Ax { set { this._callback_recv_Ax = value; } }
	public object Callback_recv_Cx { set { this._callback_recv_Cx = value; } }
	public object Callback_recv_Chx { set { this._callback_recv_Chx = value; } }
	public object Callback_connect { set { this._callback_connect = value; } }

    // 각 서버 접속 성공후 처리
	void OnConnectResult(bool bResult, SERVER_TYPE _ServerType)
    {
		// BSERVER and the other four servers may consume the result and return early. In every
		// other case, the connect callback hears the result.
		switch (_ServerType)
		{
     		case SERVER_TYPE.BSERVER:
            {
				if (bResult)
				{
					// A successful BSERVER connect sends R_USER_CONNECT unencrypted, with a zero
					// byte and a zero int. The callback is not invoked.
					PacketWriter	wout = _networkmanager.PacketEx( Net.PROTOCOL_TYPE.R_USER_CONNECT,  PACKET_ENCRYPT_TYPE.pET_NONE );
					wout.Serialize((byte)0);
					wout.Serialize(0);
					wout.SendPacketBx(false);
					return;
				}
			}
			break;
			case SERVER_TYPE.GSERVER:
			case SERVER_TYPE.ASERVER:
            case SERVER_TYPE.CSERVER:
			case SERVER_TYPE.CHAMPSERVER:
			{
                // A successful connect to a server in reconnect mode sends NET_USER_RECONNECT with
                // the stored ticket and returns without invoking the callback, even when no ticket
                // is found.
                if(bResult && Singleton<NetworkManager>.Inst.IsReconnect(_ServerType))
                {
                    Debug.LogWarning("##Newwork Reconnect Success!");

                    ReconnectTicket ticket = null;
                    if (Singleton<NetworkManager>.Inst.FindTicket(_ServerType, out ticket))
                    {
                        PacketWriter    wout = _networkmanager.PacketEx(PROTOCOL_SYSTEM.NET_USER_RECONNECT, PACKET_ENCRYPT_TYPE.pET_AES);
						wout.Serialize( ticket.GameToken); // 게임서버 토큰
						wout.Serialize( ticket.TokenKey ); // 액션서버 토큰키
						// The current local time is sent as an OLE Automation date.
						wout.Serialize(System.DateTime.Now.ToOADate());
						switch(_ServerType)
                        {
                            case SERVER_TYPE.GSERVER:
                                wout.SendPacketEx(true);
                                break;
                            case SERVER_TYPE.ASERVER:
                                wout.SendPacketAx(true);
                                break;
                            case SERVER_TYPE.CSERVER:
							wout.SendPacketCx(true);
							break;
						case SERVER_TYPE.CHAMPSERVER:
							wout.SendPacketChx(true);
							break;
						}
					}
					return;
                }
			}
			break;
		}

		// Reached for failed connects, and for successful connects outside reconnect mode.
		if (_callback_connect != null)
		{
			NetworkResult result = new NetworkResult();
			result.bResult		= bResult;
			result.ServerType	= _ServerType;

			(_callback_connect as NetworkCallBack.OnConnectResult).Invoke(result);
		}
	}

    void OnDisconnectResult(SERVER_TYPE _ServerType)
    {
		Debug.LogWarning(string.Format("###network disconnected!!! {0}", _ServerType));

        // Requests in flight on the lost connection will get no reply, so their locks are
        // released.
        PacketChecker.UnlockAll();

        switch (_ServerType)
        {
            case SERVER_TYPE.GSERVER:
                // Losing GSERVER enters reconnect mode instead of leaving the scene.
                UpdateReconnectMode(_ServerType, true);
                break;
			case SERVER_TYPE.ASERVER:
            case SERVER_TYPE.CSERVER:
			case SERVER_TYPE.CHAMPSERVER:
			{
				// Losing any of these three servers sends the player to the menu and opens a
				// message box that is handed AppCrash.RestartGame.
				if( _networkAction != null )
					_networkAction.GoToMenuScene();

				Debug.Log("AppCrash.RestartGame");
				// 서버의 연결이 끊어졌습니다. 네트워크 상태를 확인해주세요.
				MessageBoxUI.Open( MsgType.Ok, AppCrash.RestartGame, string.Format( StringTBL.GetString(999999, 0), _ServerType.ToString() ), null );
			}
			break;
		}
    }

	void Reconnect()
	{
		// Calls ConnectToServerEx with null for each server currently in reconnect mode. Those
		// connects come back through OnConnectResult, which sends the reconnect ticket.
		Debug.LogWarning("##Newwork Reconnect Try!");

        if (Singleton<NetworkManager>.Inst.IsReconnect(SERVER_TYPE.GSERVER) ||
            Singleton<NetworkManager>.Inst.IsReconnect(SERVER_TYPE.ASERVER) ||
			Singleton<NetworkManager>.Inst.IsReconnect(SERVER_TYPE.CSERVER) )
        {
            if( Singleton<NetworkManager>.Inst.IsReconnect(SERVER_TYPE.GSERVER) )  
                _networkmanager.ConnectToServerEx(null, SERVER_TYPE.GSERVER);

			if( Singleton<NetworkManager>.Inst.IsReconnect(SERVER_TYPE.ASERVER) )  
                _networkmanager.ConnectToServerEx(null, SERVER_TYPE.ASERVER);

			if( Singleton<NetworkManager>.Inst.IsReconnect(SERVER_TYPE.CSERVER) )  
                _networkmanager.ConnectToServerEx(null, SERVER_TYPE.CSERVER);

			if( Singleton<NetworkManager>.Inst.IsReconnect(SERVER_TYPE.CHAMPSERVER) )  
				_networkmanager.ConnectToServerEx(null, SERVER_TYPE.CHAMPSERVER);
		}
	}

    void UpdateReconnectMode(SERVER_TYPE _ServerType, bool bReconnectMode)
    {
        // Acts only on the first disconnect. While the server is already in reconnect mode,
        // further calls do nothing.
        if (bReconnectMode && Singleton<NetworkManager>.Inst.IsReconnect(_ServerType) == false)
        {
            Singleton<NetworkManager>.Inst.Reconnect(_ServerType, bReconnectMode);

            if (_networkAction != null)
            {
				// The action receives Reconnect to run when it chooses. Without an action,
				// reconnection starts at once.
				_networkAction.OnReconnectMode(Reconnect);
			}
			else
			{
				Reconnect();
			}

			Debug.Log("AppCrash.RestartGame");
			MessageBoxUI.Open( MsgType.Ok, AppCrash.RestartGame,
				string.Format( StringTBL.GetString(999999, 0), _ServerType.ToString() ), null );
		}
    }

    void OnPacketDisorder()
    {
        // Forwards the PacketChecker disorder callback to the current action, if one is set.
        if(_networkAction != null)
        {
            _networkAction.OnPacketDisorder();
        }
    }

	void OnRecvMessageSystem(ushort pType, SERVER_TYPE _ServerType, PacketRead reader)
	{
        // A zero result byte is followed by two Int32 tokens, which replace the stored ticket and
        // end reconnect mode. Any other value disconnects that server and requests the login
        // scene.
        if(pType == (ushort)PROTOCOL_SYSTEM.NET_USER_RECONNECT_RESULT)
        {
            byte result 	= reader.ReadByte();
            if(result == 0)
            {
				int gameToken	= reader.ReadInt32();
				int tokenkey	= reader.ReadInt32();

				Singleton<NetworkManager>.Inst.UpdateTicket(_ServerType, gameToken, tokenkey);
                Singleton<NetworkManager>.Inst.Reconnect(_ServerType, false);

                Debug.LogWarning("##Newwork Reconnect Success Final!");

                if (_networkAction != null)
                {
                    _networkAction.OnBreakGamePlay();
                }
            }
            else
            {
                Singleton<NetworkManager>.Inst.Disconnect(_ServerType);
				Debug.LogError(string.Format("###network Reconnect Fail!"));

                if(_networkAction != null)
                {
                    _networkAction.GoToLoginScene( false );
                }
            }
        }
        else if(pType == (ushort)PROTOCOL_SYSTEM.NET_SERVER_CONNECT_RESULT)
        {
            // The server being connected through is dropped whatever the result. Only on a zero
            // result are the GSERVER address and port read and stored, in the order the server
            // writes them.
            byte result             = reader.ReadByte();
            _networkmanager.Disconnect(ConnectingServerType);
            if(result == 0)
            {
                ConnectingServerType    = SERVER_TYPE.GSERVER;
                uint ipaddress          = reader.ReadUInt32();
                ushort port             = reader.ReadUInt16();
                _networkmanager.UpdateServerInfo(SERVER_TYPE.GSERVER, ipaddress, port);
			}
			else
			{
				Debug.LogError(string.Format("###network G Server Not Exists!!! {0}", result));
			}
        }
        else if(pType == (ushort)PROTOCOL_SYSTEM.NET_RESUME_CHECK_CONNECTION_RESULT)
        {
            // Clearing the shared flag stops UpdateResumeConnectCheck for all servers, though only
            // the server that answered is marked successful.
            bOnResumeConnectionStatus = false;
            Debug.LogWarning("ResumeConnectionStatus = " + bOnResumeConnectionStatus);
            if(_networkmanager != null)
            {
                _networkmanager.OnResumeConnectionStateSuccess(_ServerType);
            }
        }
	}

    public void OnRecvMessage( ushort pType, SERVER_TYPE _ServerType, PacketRead reader )
    {
		try
		{
			// ASERVER, CSERVER and CHAMPSERVER each have their own callback and protocol enum.
			// Every other server type, GSERVER included, goes to _callback_recv.
			switch(_ServerType)
			{
				case SERVER_TYPE.ASERVER: //PROTOCOL_TYPE_AX방식
				if (_callback_recv_Ax != null)
				{
					(_callback_recv_Ax as NetworkCallBack.OnRecvMessageAx).Invoke((Net.PROTOCOL_TYPE_AX)pType, reader);
				}
				break;
				case SERVER_TYPE.CSERVER: //PROTOCOL_TYPE_CX방식
				if(_callback_recv_Cx != null)
				{
					(_callback_recv_Cx as NetworkCallBack.OnRecvMessageCx) (( Net.PROTOCOL_TYPE_CX ) pType, reader ) ;
				}
				break;
				case SERVER_TYPE.CHAMPSERVER: //PROTOCOL_TYPE_CHX방식
				if(_callback_recv_Chx != null)
				{
					(_callback_recv_Chx as NetworkCallBack.OnRecvMessageChx) (( Net.PROTOCOL_TYPE_CHX ) pType, reader );
				}
				break;
				default:
				if(_callback_recv != null)
				{
					(_callback_recv as NetworkCallBack.OnRecvMessage) (( Net.PROTOCOL_TYPE ) pType, reader ) ;
				}
				break;
			}

			// Warns when the handler left unread bytes in the packet. The protocol is printed
			// through the PROTOCOL_TYPE enum whichever server sent it.
			if (reader.isRecvEnd() == false)
			{
				UnityEngine.Debug.LogWarning("[Network] recv Remaining Packet Buffer. PROTOCOL:" + ((Net.PROTOCOL_TYPE)pType).ToString() + 
					" Recv:" + reader.RecvSize() + " Read:" + reader.ReadSize());
			}
		}
		catch (Exception e)
		{
			// An exception from a handler is logged, written to the log file and passed to the
			// action, so one bad packet does not stop FixedUpdate.
			UnityEngine.Debug.LogError(e.ToString());

			Singleton<GameGlobal>.Inst.LogFile(e.ToString());

			if (_networkAction != null)
			{
				_networkAction.OnException(new ExceptionParser(e).ToString());
			}
		}
	}

	void OnApplicationQuit()
	{
		// Releases every connection held by the NetworkManager singleton when the application
		// exits.
		Singleton<NetworkManager>.Inst.Release();
		UnityEngine.Debug.Log("#Network::~OnApplicationQuit");
	}

	void OnApplicationPause(bool pauseStatus)
    {
		Debug.Log(string.Format("OnApplicationPause arg : {0}", pauseStatus));
        // Runs only on resume. It restores sleep and landscape-only rotation settings, then starts
        // a resume check unless one is already pending.
        if (!pauseStatus)
        {
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
			Screen.autorotateToLandscapeLeft = true;
			Screen.autorotateToLandscapeRight = true;
			Screen.autorotateToPortrait = false;
			Screen.autorotateToPortraitUpsideDown = false;
			Screen.orientation = ScreenOrientation.AutoRotation;

            if(_networkmanager != null && bOnResumeConnectionStatus == false)
            {
                bOnResumeConnectionStatus = true;
                float fNow = Time.realtimeSinceStartup;
                // All four servers get the same timestamp, so the 5-second window begins at the
                // same moment for each.
                _networkmanager.OnResumeConnectionState(SERVER_TYPE.GSERVER, fNow);
                _networkmanager.OnResumeConnectionState(SERVER_TYPE.ASERVER, fNow);
                _networkmanager.OnResumeConnectionState(SERVER_TYPE.CSERVER, fNow);
				_networkmanager.OnResumeConnectionState(SERVER_TYPE.CHAMPSERVER, fNow);

            }
		}
	}

    void OnApplicationFocus(bool focusStatus)
    {
        
    }
    
    /// <summary>
    /// Only one delegate is kept. Each call schedules another delayed DelayMessage, and the latest
    /// delegate replaces the stored one. Example: A with a 2 s delay, then B with a 1 s delay: at 1
    /// s B runs and is cleared, and at 2 s nothing runs.
    /// </summary>
    public void SendMessage(dgMessage _arg, float fDelay)
    {
        this.onEvent = _arg;
        // Invoke finds the method by its name string, so renaming DelayMessage breaks the delay
        // silently.
        Invoke("DelayMessage", fDelay);
    }

    void DelayMessage()
    {
        if (this.onEvent != null)
			this.onEvent();

        // Cleared after running so a later scheduled call finds nothing to run.
        this.onEvent = null;
    }

}
