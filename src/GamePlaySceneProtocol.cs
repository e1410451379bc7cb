/*
 * Routes network messages for the gameplay scene. Initialize binds to a GamePlayScene and
 * registers both receive callbacks with the NetworkManager; Destroy clears them and unlocks AX
 * packets. Inning-change and player-change replies for league and season modes go to
 * Match.GameKeeper, and other standard messages fall through to GlobalProtocol. On the AX channel,
 * latency heartbeats are checked against table thresholds and echoed back with the server tick.
 * Any other AX message is offered to the match protocol first, then to GlobalProtocol.
 */
using UnityEngine;


// DTO에서 제거하지 못한 참조들 입니다.
using Match;

#region GamePlaySceneProtocol
public class GamePlaySceneProtocol : IProtocol
{
	/// <summary>
	/// Counts consecutive latency reports above the force-move ping threshold while a game is
	/// running; any report at or below that threshold resets it to zero.
	/// </summary>
	int	pingInsecurityLimitCount;
	/// <summary>
	/// Same consecutive count, but against the lower warning ping threshold.
	/// </summary>
	int	PingInsecurityWarningCount;

	#region private property
	private GamePlayScene scene { get; set; }
	private GamePlaySceneUI sceneUI { get { return scene.sceneUI; } }
	private NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }
	private DataManager dataMgr { get { return Match.Instance.dataMgr; } }
    private GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    private MatchProtocol matchProtocol { get { return Match.Instance.matchProtocol; } }
	#endregion

	#region IProtocol Interface
	public bool Initialize( IScene obj )
	{
		scene = obj as GamePlayScene;
		if( null == scene ) {
			Debug.LogError( "[PROTOCOL] gameplay scene object failed!" );
			return false;
		}
		
		netMgr.RegistRecvCallback( OnRecvMessage );
		netMgr.RegistRecvCallback( OnRecvMessageAx );
		
		return true;
	}

	public void Destroy()
	{
		scene = null;

		// The casts pick the RegistRecvCallback overload for each callback kind, since a bare null
		// would match both.
		netMgr.RegistRecvCallback( (NetworkCallBack.OnRecvMessage)null );
		netMgr.RegistRecvCallback( (NetworkCallBack.OnRecvMessageAx)null );
		
		Packet.UnlockAllAX();
	}

	public void OnRecvMessage( Net.PROTOCOL_TYPE pType, PacketRead reader )
	{
		// 해당하지 않으면 GlobalProtocol로 보낸다.
		switch( pType ) {
		case Net.PROTOCOL_TYPE.A_LEAGUE_INGAME_INNING_CHANGE:
        case Net.PROTOCOL_TYPE.A_SEASON_INGAME_INNING_CHANGE:
			{ OnRecv_A_INGAME_INNING_CHANGE( reader ); } break;

        case Net.PROTOCOL_TYPE.A_LEAGUE_INGAME_PLAYER_CHANGE:
        case Net.PROTOCOL_TYPE.A_SEASON_INGAME_PLAYER_CHANGE:
			{ OnRecv_A_INGAME_PLAYER_CHANGE( reader ); } break;

		default:
			{ GlobalProtocol.OnRecvMessage( pType, reader ); } break;
		}
	}

	public void OnRecvMessageAx( Net.PROTOCOL_TYPE_AX pType, PacketRead reader )
    {
		if( pType == Net.PROTOCOL_TYPE_AX.E_MATCH_LATENCY )
		{
			uint serverTickCount = reader.ReadUInt32();
			uint localTickCount = reader.ReadUInt32();


			// Counters change only while the match has a game state; otherwise they keep their
			// last values, and the threshold checks below still run.
			if ( Match.Instance.MatchInfo.gameState != GameStateType.None )
			{
				if(localTickCount > IngameCommonTBL.GetData(IngameCommonData.NetworkLaytencyTime_ForceMovePing))
				{
					++pingInsecurityLimitCount;	
				}
				else
				{
					pingInsecurityLimitCount = 0;
				}

				if (localTickCount > IngameCommonTBL.GetData(IngameCommonData.NetworkLaytencyTime_WarningPing))
				{
					++PingInsecurityWarningCount;
				}
				else
				{
					PingInsecurityWarningCount = 0;
				}
			}


			// The force-move check wins over the warning: with a check count of 5, the fifth
			// consecutive slow report opens only the force-move message. The counter keeps rising,
			// so every later slow heartbeat opens it again.
			if(pingInsecurityLimitCount >= IngameCommonTBL.GetData(IngameCommonData.NetworkLaytency_CheckTime))
			{
				MessageBoxUI.Open(MsgType.Ok, "네트워크가 불안정하여 메인으로 슝~", 0);

			}
			else if(PingInsecurityWarningCount >= IngameCommonTBL.GetData(IngameCommonData.NetworkLaytency_CheckTime))
			{
				MessageBoxUI.Open(MsgType.Ok, "네트워크가 불안정합니다.", 0);
			}

			FPSDisplay.latencyGap = localTickCount;

			// 하트비트 회신.
			PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx( Net.PROTOCOL_TYPE_AX.N_MATCH_LATENCY );
			writer.Serialize( serverTickCount );
			writer.SendPacketAx(); //암호화는 없다.
		}
		else
		{
			// The match protocol returns false for messages it does not handle, and only those
			// reach GlobalProtocol.
			if( !matchProtocol.OnRecvMessageAx( pType, reader ) )
			{ GlobalProtocol.OnRecvMessageAx( pType, reader ); }
		}
	}
	#endregion

	#region Receive Packet Event
	private void OnRecv_A_INGAME_INNING_CHANGE( PacketRead reader )
	{
		Match.GameKeeper.OnRecv_INGAME_INNING_CHANGE( reader );
	}

	private void OnRecv_A_INGAME_PLAYER_CHANGE( PacketRead reader )
	{
		// When GameKeeper reports failure, the running game is left untouched.
		var res = Match.GameKeeper.OnRecv_INGAME_PLAYER_CHANGE( reader );
		if( !res.isOK )
			return;
		
		//모든 타석의 연출을 강제로 끝내고
		gameMgr.gameInterface.OnPause( false );

		//체인지 플레이어를 하고 옴
		gameMgr.SetGameState( GameStateType.ChangePlayer, true );
	}
	#endregion

	#region Send Packet Event
	// Result를 Lobby로 보낼 때
	public void OnSend_N_ACCOUNT_INGAME_QUIT()
	{
		Net.GProtocol.OnSend_N_ACCOUNT_INGAME_QUIT();
	}
	#endregion

}
#endregion // end GamePlaySceneProtocol
