/*
 * Bridges local match state and the network by reading incoming E_ packets and writing outgoing N_
 * packets. OnRecvMessageAx routes each incoming packet type to a private reader. Each reader pulls
 * fields in a fixed order and applies them to GameInfo, the two teams, the player actors or the
 * game state, all through the GameManager given to the constructor. The OnSend_N_ methods go the
 * other way and serialize current local values. Most gameplay senders first check isAttackControl
 * or isDefenseControl, so a packet for a side goes out only from the client that controls that
 * side or runs it as AI. Several receivers for defensive play bring ControlEnd back to Control
 * before checking the state, then pass the rest of the reader to the mechanism PacketHandler.
 * Sender and receiver must keep the same field order, or every later read is misaligned.
 */
using Gong.Mechanism;
using UnityEngine;
using Net;

using System;
using System.Collections.Generic;

namespace Match
{
	/// <summary>
	/// Holds only the GameManager reference. Every other property looks through it again on each
	/// access, so after an inning change attackTeam and defenseTeam already return the swapped
	/// sides.
	/// </summary>
	public class MatchProtocol
	{
		/// <summary>
		/// gm must not be null, because every protected property dereferences gameMgr.
		/// </summary>
		public MatchProtocol(GameManager gm)
		{
			gameMgr = gm;
		}
		
		/// <summary>
		/// Resolved from the singleton on each access rather than cached, so it always returns the
		/// current Singleton&lt;NetworkManager&gt;.Inst.
		/// </summary>
		public							NetworkManager 	netMgr		{ get { return Singleton<NetworkManager>.Inst;	} }
		protected 						GameManager 	gameMgr		{ get; set; }
		protected GameInterface 			gameInterface	{ get { return gameMgr.gameInterface;		} }
		protected PlayerManager 	 	playerMgr	{ get { return gameMgr.playerMgr; 	} }
		protected GameInfo 	 			gameInfo	{ get { return gameMgr.gameInfo; 	} }

		/// <summary>
		/// These follow gameMgr, so the same side can be defenseTeam in one half-inning and
		/// attackTeam in the next.
		/// </summary>
		protected Team 	 	defenseTeam	{ get { return gameMgr.defenseTeam; 	} }
		protected Team 	 	attackTeam	{ get { return gameMgr.attackTeam; 	} }

		/// <summary>
		/// True only in a network game when the attacking team is controlled on this client or
		/// played by AI. Example: a network game where the attack team is a human on the other
		/// client (isControl false, isAI false) gives false, so attack-side senders return without
		/// sending.
		/// </summary>
		private bool				isAttackControl
		{
			get
			{
				if ( !gameMgr.isNetworkGame )
					return false;

				if ( !gameMgr.attackTeam.isControl && !gameMgr.attackTeam.isAI )
					return false;

				return true;
			}
		}
		/// <summary>
		/// Defense-side counterpart of isAttackControl, with the same rules applied to defenseTeam.
		/// </summary>
		private bool				isDefenseControl
		{
			get
			{
				if ( !gameMgr.isNetworkGame )
					return false;

				if ( !gameMgr.defenseTeam.isControl && !gameMgr.defenseTeam.isAI )
					return false;

				return true;
			}
		}

		/// <summary>
		/// Returns true when this class handles the packet type and false otherwise, so the caller
		/// can try other handlers. The reader must be positioned at the start of the payload,
		/// because each Recv_ method reads its fields from there in a fixed order.
		/// </summary>
		public bool OnRecvMessageAx(PROTOCOL_TYPE_AX pType, PacketRead reader)
		{
			switch( pType )
			{
			case PROTOCOL_TYPE_AX.E_MATCH_STATUS:					Recv_E_MATCH_STATUS(reader);					break;
			case PROTOCOL_TYPE_AX.E_PLAYER_STATUS:					Recv_E_PLAYER_STATUS(reader);					break;
			case PROTOCOL_TYPE_AX.E_MATCH_INFO:						Recv_E_MATCH_INFO(reader);						break;
			case PROTOCOL_TYPE_AX.E_MATCH_BATTER_ADMISSION:			Recv_E_MATCH_BATTER_ADMISSION(reader);			break;
			case PROTOCOL_TYPE_AX.E_MATCH_RUNNER_INFO:				Recv_E_MATCH_RUNNER_INFO(reader);				break;
			case PROTOCOL_TYPE_AX.E_MATCH_BALL_COUNT:				Recv_E_MATCH_BALL_COUNT(reader);				break;
			case PROTOCOL_TYPE_AX.E_MATCH_PREPARE2THROW:			Recv_E_MATCH_PREPARE2THROW(reader);				break;
			case PROTOCOL_TYPE_AX.E_MATCH_PREPARE2THROW_PITCHER_COMPLETE:	Recv_E_MATCH_PREPARE2THROW_PITCHER_COMPLETE(reader);	break;
			case PROTOCOL_TYPE_AX.E_MATCH_THROW:					Recv_E_MATCH_THROW(reader);						break;
			case PROTOCOL_TYPE_AX.E_MATCH_THROWEND:					Recv_E_MATCH_THROWEND(reader);					break;
			case PROTOCOL_TYPE_AX.E_MATCH_BUNT:						Recv_E_MATCH_BUNT(reader);						break;
			case PROTOCOL_TYPE_AX.E_MATCH_SWING:					Recv_E_MATCH_SWING(reader);						break;
			case PROTOCOL_TYPE_AX.E_MATCH_HIT:						Recv_E_MATCH_HIT(reader);						break;
			case PROTOCOL_TYPE_AX.E_MATCH_ATTACKER_BASE_REACH:		Recv_E_MATCH_ATTACKER_BASE_REACH(reader);		break;
			case PROTOCOL_TYPE_AX.E_MATCH_ATTACKER_CHANGE_TOBASE:	Recv_E_MATCH_ATTACKER_CHANGE_TOBASE(reader);	break;
			case PROTOCOL_TYPE_AX.E_MATCH_DEFENDER_RUN_TO_BASE:		Recv_E_MATCH_DEFENDER_RUN_TO_BASE(reader);		break;
			case PROTOCOL_TYPE_AX.E_MATCH_DEFENDER_THROW:			Recv_E_MATCH_DEFENDER_THROW(reader);			break;
			case PROTOCOL_TYPE_AX.E_MATCH_DEFENDER_BASE_REACH:		Recv_E_MATCH_DEFENDER_BASE_REACH(reader);		break;
			case PROTOCOL_TYPE_AX.E_MATCH_DEFENDER_BASE_TAG:			Recv_E_MATCH_DEFENDER_BASE_TAG( reader );		break;
			case PROTOCOL_TYPE_AX.E_MATCH_SWITCH_DEFFORM:			Recv_E_MATCH_SWITCH_DEFFORM(reader);			break;
			case PROTOCOL_TYPE_AX.E_MATCH_PAUSE:					Recv_E_MATCH_PAUSE(reader);						break;
			case PROTOCOL_TYPE_AX.E_MATCH_INNING_CHANGE:				Recv_E_MATCH_INNING_CHANGE(reader);				break;
			case PROTOCOL_TYPE_AX.E_MATCH_PLAYER_CHANGE:				Recv_E_MATCH_PLAYER_CHANGE(reader);				break;
			case PROTOCOL_TYPE_AX.E_MATCH_GAME_SCORE:				Recv_E_MATCH_GAME_SCORE(reader);				break;
			case PROTOCOL_TYPE_AX.E_MATCH_EMOTICON:					Recv_E_MATCH_EMOTICON(reader);					break;
			case PROTOCOL_TYPE_AX.E_MATCH_SITUATION:				Recv_E_MATCH_SITUATION(reader);					break;
			case PROTOCOL_TYPE_AX.E_MATCH_TEAM_ADJUST:				Recv_E_MATCH_TEAM_ADJUST(reader);				break;
			case PROTOCOL_TYPE_AX.E_MATCH_TAG:						Recv_E_MATCH_TAG(reader);						break;

			// A user-out notice is handled here with the match packets, although its type is not
			// in the E_MATCH_ group.
			case PROTOCOL_TYPE_AX.E_BM_USER_OUT:					Recv_E_BM_USER_OUT(reader);						break;

			case PROTOCOL_TYPE_AX.E_MATCH_FORMATION_BEHAV:			Recv_E_MATCH_FORMATION_BEHAV(reader);			break;
			default:
				return false;
			}
			return true;
		}

		/// <summary>
		/// Stores the status locally before sending it. This sender has no control check, so any
		/// client calls it to report a status.
		/// </summary>
		public void OnSend_N_MATCH_STATUS(MatchStatus status)
		{
			gameInfo.matchStatus = status;
			
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_STATUS);
			writer.Serialize((byte)status);
			writer.SendPacketAx();
		}
		private void Recv_E_MATCH_STATUS(PacketRead reader)
		{
			// The byte is consumed before the Max check so the packet is read in full even when it
			// is then ignored.
			MatchStatus _match_status = (MatchStatus)reader.ReadByte();

			// Once the local status is Max, any later status packet is dropped and matchStatus
			// stays Max.
			if( MatchStatus.Max == gameInfo.matchStatus )
			{
				return;
			}

			gameInfo.matchStatus = _match_status;
			
			switch( gameInfo.matchStatus )
			{
			// On Start this client sends Start back to the server. Intro, TurnEnd, End and
			// Prepare2Throw move the game state. Any other status is only stored.
			case MatchStatus.Start:					OnSend_N_MATCH_STATUS(MatchStatus.Start);				break;
			case MatchStatus.Intro:					gameMgr.SetGameState(GameStateType.MatchInfo);		break;
			case MatchStatus.TurnEnd:				gameMgr.SetGameState(GameStateType.TurnEnd);			break;
			case MatchStatus.End:					gameMgr.SetGameState(GameStateType.GameEnd);			break;
			case MatchStatus.Prepare2Throw:			gameMgr.SetGameState( GameStateType.Ready2Hit ); break;
			}
		}
		
		/// <summary>
		/// Sends a single status byte. It has no control check, and the receivers of E_MATCH_INFO
		/// and E_PLAYER_STATUS use it as a reply.
		/// </summary>
		public void OnSend_N_PLAYER_STATUS(MatchPlayerStatus status)
		{
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_PLAYER_STATUS);
			writer.Serialize((byte)status);
			writer.SendPacketAx();
		}
		private void Recv_E_PLAYER_STATUS(PacketRead reader)
		{
			// The packet holds two entries in home-then-away order, each an Int32 followed by a
			// status byte. Only the status bytes are kept.
			reader.ReadInt32();
			MatchPlayerStatus _matchPlayerStatusA = (MatchPlayerStatus)reader.ReadByte();
			reader.ReadInt32();
			MatchPlayerStatus _matchPlayerStatusB = (MatchPlayerStatus)reader.ReadByte();

			gameMgr.homeTeam.matchPlayerState = _matchPlayerStatusA;
			gameMgr.awayTeam.matchPlayerState = _matchPlayerStatusB;
			
			// update team data
			if( _matchPlayerStatusA == MatchPlayerStatus.Play )
				gameMgr.homeTeam.controlType = ControlType.Player;
			else
			{
				// Any side that is not Play first clears mainClient and switches that team to AI
				// control. The home and away decision blocks below run after these clears and may
				// set mainClient back to true, so this order must stay.
				gameInfo.mainClient = false;
				gameMgr.homeTeam.controlType = ControlType.AI;
			}

			if( _matchPlayerStatusB == MatchPlayerStatus.Play )
				gameMgr.awayTeam.controlType = ControlType.Player;
			else
			{
				gameInfo.mainClient = false;
				gameMgr.awayTeam.controlType = ControlType.AI;
			}

			// The home and away blocks below mirror each other and decide which client becomes
			// mainClient and calls OnSynchMatchState.
			if( MatchPlayerStatus.Disconnect == _matchPlayerStatusA )
			{
				// The home side has disconnected. If this client controls away, or away is only
				// viewing, this client becomes main and resynchronizes the match. Otherwise, once
				// away has moved past Init and Ready, it is sent Play.
				if( gameMgr.awayTeam.isControl || MatchPlayerStatus.View == _matchPlayerStatusB )
				{
					gameInfo.mainClient = true;
					gameMgr.OnSynchMatchState();
				}
				else if( MatchPlayerStatus.Init != _matchPlayerStatusB && MatchPlayerStatus.Ready != _matchPlayerStatusB )
					OnSend_N_PLAYER_STATUS(MatchPlayerStatus.Play);
			}
			else if( MatchPlayerStatus.View == _matchPlayerStatusA )
			{
				// The home side is viewing. The client that controls away takes over as main and
				// resynchronizes.
				if( gameMgr.awayTeam.isControl )
				{
					gameInfo.mainClient = true;
					gameMgr.OnSynchMatchState();
				}
			}
			else if( MatchPlayerStatus.Wait == _matchPlayerStatusA )
			{
				// The home side is waiting. The away client becomes main, and a home client whose
				// game state is still Max enters Wait.
				if( gameMgr.awayTeam.isMyTeam )
				{
					gameInfo.mainClient = true;
				}
				if( gameMgr.homeTeam.isMyTeam && gameMgr.GetGameState() == GameStateType.Max )
					gameMgr.SetGameState( GameStateType.Wait );
			}
			else if( MatchPlayerStatus.Play != _matchPlayerStatusA )
			{
				// Any other home status that is not Play makes the away client main without
				// resynchronizing.
				if( gameMgr.awayTeam.isMyTeam )
					gameInfo.mainClient = true;
			}


			// Mirror of the home checks, with the roles of the two teams swapped.
			if( MatchPlayerStatus.Disconnect == _matchPlayerStatusB )
			{
				if( gameMgr.homeTeam.isControl || MatchPlayerStatus.View == _matchPlayerStatusA )
				{
					gameInfo.mainClient = true;
					gameMgr.OnSynchMatchState();
				}
				else if( MatchPlayerStatus.Init != _matchPlayerStatusA && MatchPlayerStatus.Ready != _matchPlayerStatusA  )
					OnSend_N_PLAYER_STATUS(MatchPlayerStatus.Play);					
			}
			else if( MatchPlayerStatus.View == _matchPlayerStatusB )
			{
				if( gameMgr.homeTeam.isControl )
				{
					gameInfo.mainClient = true;
					gameMgr.OnSynchMatchState();
				}
			}
			else if( MatchPlayerStatus.Wait == _matchPlayerStatusB )
			{
				if( gameMgr.homeTeam.isMyTeam )
				{
					gameInfo.mainClient = true;
				}
				if( gameMgr.awayTeam.isMyTeam && gameMgr.GetGameState() == GameStateType.Max )
					gameMgr.SetGameState( GameStateType.Wait );
			}
			else if( MatchPlayerStatus.Play != _matchPlayerStatusB )
			{
				if( gameMgr.homeTeam.isMyTeam )
					gameInfo.mainClient = true;
			}


			// 둘다 관전이면 홈팀 클라이언트로 동기화
			if(  MatchPlayerStatus.View == _matchPlayerStatusA && MatchPlayerStatus.View == _matchPlayerStatusB )
			{
				// When both sides are viewing, this assignment overrides whatever the blocks above
				// set, so only the client whose team is home stays main.
				gameInfo.mainClient = gameMgr.homeTeam.isMyTeam;

				gameMgr.OnSynchMatchState();
			}
		}
		
		/// <summary>
		/// Rebuilds the whole match from one packet in this read order: view flag, status,
		/// pitch-count ids, batting orders, inning, ball count, inning scores, player records,
		/// substitutions, player ids, pause counts. The actors are created only after all of it has
		/// been applied.
		/// </summary>
		private void Recv_E_MATCH_INFO(PacketRead reader)
		{
			byte isView = reader.ReadByte();
			// A first byte of 1 makes this client reply View. Any other value makes it reply Play.
			if( 1 == isView )
			{
				OnSend_N_PLAYER_STATUS(MatchPlayerStatus.View);
			}
			else
			{
				OnSend_N_PLAYER_STATUS(MatchPlayerStatus.Play);						
			}

			gameInfo.matchStatus = (MatchStatus)reader.ReadByte();
			// A Ready status is acknowledged to the server and puts the local game into StartWait.
			if( gameInfo.matchStatus == MatchStatus.Ready )
			{
				OnSend_N_MATCH_STATUS(MatchStatus.Ready);
				gameMgr.SetGameState(GameStateType.StartWait);
			}

			Int32 _homeProcessID = reader.ReadInt32();
			Int32 _awayProcessID = reader.ReadInt32();

			byte _homeOrder = reader.ReadByte();
			byte _awayOrder = reader.ReadByte();
			gameMgr.awayTeam.SetBattingOrder( _awayOrder );
			gameMgr.homeTeam.SetBattingOrder( _homeOrder );				
			
			// The two Int32 values read above go to each team's pitcher through IncPitchCount.
			gameMgr.awayTeam.pitcher.IncPitchCount( _awayProcessID );
			gameMgr.homeTeam.pitcher.IncPitchCount( _homeProcessID );
			
			// Inning number and type are stored in gameInfo before gameMgr.ChangeInning sets up
			// the sides for that type.
			InningType _inningType = (InningType)reader.ReadByte();
			byte _inning = reader.ReadByte();
			gameInfo.SetInning( _inning );
			gameInfo.SetInningType( _inningType );
			gameMgr.ChangeInning( _inningType );
			byte _outCount = reader.ReadByte();
			byte _strikeCount = reader.ReadByte();
			byte _ballCount = reader.ReadByte();
			gameInfo.SetOutCount( _outCount ); 
			gameInfo.SetStrikeCount( _strikeCount );
			gameInfo.SetBallCount( _ballCount );

			// An Int16 entry count comes first. Each entry is inning byte, inning-type byte and
			// Int16 score. A count of zero leaves gameScore untouched.
			int _scoreCnt = reader.ReadInt16();
			for( int i = 0; i < _scoreCnt; i++ )
			{
				byte _inn = reader.ReadByte();
				InningType _innType = (InningType)reader.ReadByte();
				int _score = reader.ReadInt16();
				gameInfo.gameScore.SetInningScore( _inn, _innType, _score );
			}

			Player _p = null;
			Int32 _pid = 0;
			byte _type = 0;
			byte _value = 0;

			// update Record
			byte _pitcherCount = reader.ReadByte();
			for( int i = 0; i < _pitcherCount; i++ )
			{
				_pid = reader.ReadInt32();
				_type = reader.ReadByte();
				_value = reader.ReadByte();

				_p = gameMgr.homeTeam.FindPitcher( _pid );
				if( null != _p && null != _p.recorder )
				{
					_p.recorder.SetRecord( (PitcherRecord.Type)_type, _value, false );
				}
			}

			_pitcherCount = reader.ReadByte();
			for( int i = 0; i < _pitcherCount; i++ )
			{
				_pid = reader.ReadInt32();
				_type = reader.ReadByte();
				_value = reader.ReadByte();

				_p = gameMgr.homeTeam.FindBatter( _pid );
				if( null != _p && null != _p.recorder )
				{
					_p.recorder.SetRecord( (BatterRecord.Type)_type, _value );
				}
			}

			_pitcherCount = reader.ReadByte();
			for( int i = 0; i < _pitcherCount; i++ )
			{
				_pid = reader.ReadInt32();
				_type = reader.ReadByte();
				_value = reader.ReadByte();

				_p = gameMgr.awayTeam.FindPitcher( _pid );
				if( null != _p && null != _p.recorder )
				{
					_p.recorder.SetRecord( (PitcherRecord.Type)_type, _value, false );
				}
			}

			_pitcherCount = reader.ReadByte();
			for( int i = 0; i < _pitcherCount; i++ )
			{
				_pid = reader.ReadInt32();
				_type = reader.ReadByte();
				_value = reader.ReadByte();

				_p = gameMgr.awayTeam.FindBatter( _pid );
				if( null != _p && null != _p.recorder )
				{
					_p.recorder.SetRecord( (BatterRecord.Type)_type, _value );
				}
			}

			// Two substitution lists follow, away first and then home. Each entry is three Int32
			// values, and the second and third are passed to ChangePlayer.
			_pitcherCount = reader.ReadByte();
			for( int i = 0; i < _pitcherCount; i++ )
			{
				Int32 _outPlayerID = reader.ReadInt32();
				Int32 _outTID = reader.ReadInt32();
				Int32 _inTID = reader.ReadInt32();

				gameMgr.awayTeam.ChangePlayer( _outTID, _inTID );
			}

			_pitcherCount = reader.ReadByte();
			for( int i = 0; i < _pitcherCount; i++ )
			{
				Int32 _outPlayerID = reader.ReadInt32();
				Int32 _outTID = reader.ReadInt32();
				Int32 _inTID = reader.ReadInt32();
				gameMgr.homeTeam.ChangePlayer( _outTID, _inTID );
			}

			// These nine Int32 ids are always read in this order so that the pause counts after
			// them start at the right offset.
			Int32 _runnerPlayerId		= reader.ReadInt32();
			Int32 _nextPlayerId			= reader.ReadInt32();
			Int32 _lastPlayerId			= reader.ReadInt32();
			
			Int32 _batPlayerID 			= reader.ReadInt32();
			Int32 _runnerPlayerID 		= reader.ReadInt32();
			Int32 _nextRunnerPlayerID 	= reader.ReadInt32();
			Int32 _lastRunnerPlayerID 	= reader.ReadInt32();
			Int32 _pitcherPlayerID 		= reader.ReadInt32();
			Int32 _nextPitcherPlayerID 	= reader.ReadInt32();
			
			gameMgr.gameRecorder.ApplyPitchers( _lastRunnerPlayerID, _pitcherPlayerID, _nextPitcherPlayerID, 0, 0 );

			Int32 _homePauseCount = reader.ReadInt32();
			Int32 _awayPauseCount = reader.ReadInt32();
			// The pause counts are taken from the server as they are. Recv_E_MATCH_PAUSE later
			// only lets them move down from these values.
			gameMgr.homeTeam.pauseCount = _homePauseCount;
			gameMgr.awayTeam.pauseCount = _awayPauseCount;

			// Pitcher, batter and defenders are created only after the teams, lineups and records
			// are in place, and the defense Setup event follows their creation.
			playerMgr.CreatePitcher();
			playerMgr.CreateBatter();
			playerMgr.CreateDefender();
			
			Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Defense(Gong.Mechanism.DEFENSE_EVENT_TYPE.Setup, -1 );
		}
		
		/// <summary>
		/// Payload order: batting-order byte, five UInt16 batter stats, three base-runner Int32
		/// ids, inning byte, inning-type byte.
		/// </summary>
		private void Recv_E_MATCH_BATTER_ADMISSION(PacketRead reader)
		{
			Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_BATTER_ADMISSION);
			
			byte					iBattingOrderNo = reader.ReadByte();
			
			int 					iBattingCount	= reader.ReadUInt16();
			int 					iHit1			= reader.ReadUInt16();
			int 					iHit2			= reader.ReadUInt16();
			int 					iHit3			= reader.ReadUInt16();
			int 					iHomeRun		= reader.ReadUInt16();
			
			int						iRunner1PId	= reader.ReadInt32();
			int						iRunner2PId	= reader.ReadInt32();
			int						iRunner3PId	= reader.ReadInt32();
			
			byte					iInning		= reader.ReadByte();
			InningType				eInningType	= (InningType)reader.ReadByte();
									
			// 10회말 정보가 늦게 전달 될때가 있다.
			if( gameMgr.GetGameState() == GameStateType.ChangeInning )
			{
				// A client still in ChangeInning is moved on to ChangeInningEnd before the batter
				// is admitted.
				gameMgr.SetGameState( GameStateType.ChangeInningEnd );						
			}
			// A half-inning in the packet that differs from the local one means this client has
			// not applied the change yet. It swaps the sides, clears defense and runners, then
			// rebuilds pitcher and defenders before the admission is applied.
			if( eInningType != gameInfo.inningType )
			{
				gameInfo.ChangeInning();
				gameMgr.ChangeInning( eInningType );
				
				Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Defense( Gong.Mechanism.DEFENSE_EVENT_TYPE.Clear, -1 );
				Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Offense( Gong.Mechanism.OFFENSE_EVENT_TYPE.ClearRunner, -1  );
				
				playerMgr.CreatePitcher();
				playerMgr.CreateDefender();
				Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Defense( Gong.Mechanism.DEFENSE_EVENT_TYPE.Setup, -1  );
			}
			gameInfo.inning = iInning;
			
			// attackTeam is read after any swap above, so the batting order goes to the side that
			// is batting in the packet's half-inning.
			attackTeam.SetBattingOrder( iBattingOrderNo );
			// The old batter runner is removed before SynchRunner places the three base runners by
			// id.
			Gong.Mechanism.Instance.DestroyRunner( E_PLAYER_POSITION.ePP_BATTER );

			GameAct.Change.SynchRunner( iRunner1PId, iRunner2PId, iRunner3PId );
			
			// The stats are written to attackTeam.curBatter as it stands after SetBattingOrder,
			// and BatterAdmission is entered only after that.
			attackTeam.curBatter.recorder.SetRecord( BatterRecord.Type.Bat, ( int )iBattingCount );
			attackTeam.curBatter.recorder.SetRecord( BatterRecord.Type.Hit1, ( int )iHit1 );
			attackTeam.curBatter.recorder.SetRecord( BatterRecord.Type.Hit2, ( int )iHit2 );
			attackTeam.curBatter.recorder.SetRecord( BatterRecord.Type.Hit3, ( int )iHit3 );
			attackTeam.curBatter.recorder.SetRecord( BatterRecord.Type.Homerun, ( int )iHomeRun );
			
			gameMgr.SetGameState( GameStateType.BatterAdmission );
		}

		/// <summary>
		/// Applies the same half-inning catch-up as Recv_E_MATCH_BATTER_ADMISSION, then places
		/// runners on first, second and third from the three ids.
		/// </summary>
		private void Recv_E_MATCH_RUNNER_INFO(PacketRead reader)
		{
			Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_RUNNER_INFO);

			int						next1PId 	= reader.ReadInt32();
			int						next2PId	= reader.ReadInt32();
			int						next3PId	= reader.ReadInt32();

			byte					iInning		= reader.ReadByte();
			InningType				eInningType	= ( InningType )reader.ReadByte();
			
			if( eInningType != gameInfo.inningType )
			{
				gameInfo.ChangeInning();
				gameMgr.ChangeInning( eInningType );
				
				Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Defense( Gong.Mechanism.DEFENSE_EVENT_TYPE.Clear, -1 );
				Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Offense( Gong.Mechanism.OFFENSE_EVENT_TYPE.ClearRunner, -1  );
				
				playerMgr.CreatePitcher();
				playerMgr.CreateDefender();
				Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Defense( Gong.Mechanism.DEFENSE_EVENT_TYPE.Setup, -1  );
			}
			gameInfo.inning = iInning;
			
			GameAct.Change.SynchRunner( next1PId, next2PId, next3PId );
		}
		
		private void Recv_E_MATCH_BALL_COUNT(PacketRead reader)
		{
			Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_BALL_COUNT);
			
			// Out, strike and ball counts come first. A UInt16 pitch count follows, then six
			// pitcher record bytes in the fixed order Outs, ER, PHit, PHomerun, Balls, BallD.
			byte _outCount = reader.ReadByte();
			byte _strikeCount = reader.ReadByte();
			byte _ballCount = reader.ReadByte();
			gameInfo.SetOutCount( _outCount ); 
			gameInfo.SetStrikeCount( _strikeCount );
			gameInfo.SetBallCount( _ballCount );
			
			defenseTeam.pitcher.pitchCount = reader.ReadUInt16();
			// Attributes are refreshed right after the pitch count changes and before the records
			// are applied.
			defenseTeam.pitcher.playerAttribute.RefreshAttributes();
			defenseTeam.pitcher.recorder.SetRecord( PitcherRecord.Type.Outs, ( int )reader.ReadByte(), false );
			defenseTeam.pitcher.recorder.SetRecord( PitcherRecord.Type.ER, ( int )reader.ReadByte(), false );
			defenseTeam.pitcher.recorder.SetRecord( PitcherRecord.Type.PHit, ( int )reader.ReadByte(), false );
			defenseTeam.pitcher.recorder.SetRecord( PitcherRecord.Type.PHomerun, ( int )reader.ReadByte(), false );
			defenseTeam.pitcher.recorder.SetRecord( PitcherRecord.Type.Balls, ( int )reader.ReadByte(), false );
			defenseTeam.pitcher.recorder.SetRecord( PitcherRecord.Type.BallD, ( int )reader.ReadByte(), false );
		}

		
		private void Recv_E_MATCH_PREPARE2THROW(PacketRead reader)
		{
			Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_PREPARE2THROW);
			gameMgr.SetGameState(GameStateType.Ready2Hit);
		}
		
		public void OnSend_N_MATCH_BALL_COUNT(bool decreaseStamina)
		{
			// Only the client that controls the defense, or runs it as AI, reports the count. Out
			// count is not part of this packet.
			if ( ! isDefenseControl) // Defence
				return;
			
			Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_BALL_COUNT);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_BALL_COUNT);
			writer.Serialize( decreaseStamina );
			writer.Serialize((byte)gameInfo.strikeCount);
			writer.Serialize((byte)gameInfo.ballCount);
			writer.SendPacketAx();
		}
		
		public void OnSend_N_MATCH_PREPARE2THROW_BATTER_COMPLETE()
		{
			// Steal state is verified on every client, even one that then returns without sending.
			gameMgr.gameAct.steal.OnVerifyStealState();
			
			if (!isAttackControl)
				return;
			
			Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_PREPARE2THROW_BATTER_COMPLETE);
			
			// Three steal delay values are followed by three steal flags, in base order first to
			// second, second to third, third to home. Recv_E_MATCH_THROW reads three floats and
			// three booleans for steals in the same order.
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_PREPARE2THROW_BATTER_COMPLETE);
			writer.Serialize( gameMgr.gameAct.steal.delayTime1Bto2B );
			writer.Serialize( gameMgr.gameAct.steal.delayTime2Bto3B );
			writer.Serialize( gameMgr.gameAct.steal.delayTime3BtoHB );
			writer.Serialize( gameMgr.gameAct.steal.isSteal1Bto2B );
			writer.Serialize( gameMgr.gameAct.steal.isSteal2Bto3B );
			writer.Serialize( gameMgr.gameAct.steal.isSteal3BtoHB );
			writer.SendPacketAx();
		}
		
		public void OnSend_N_MATCH_PREPARE2THROW_PITCHER_COMPLETE()
		{
			// defense
			if (!isDefenseControl)
				return;
			
			Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_PREPARE2THROW_PITCHER_COMPLETE);
			
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_PREPARE2THROW_PITCHER_COMPLETE);
			writer.Serialize( gameInfo.pitchTID );
			writer.Serialize( gameInfo.ballReachTime );
			writer.Serialize( gameInfo.ballMovement );
			// These two zero floats fill slots that Recv_E_MATCH_THROW reads and discards, so the
			// fields after them stay aligned.
			writer.Serialize((float)0);
			writer.Serialize((float)0);
			writer.Serialize( (float)gameInfo.pitchPos.x );
			writer.Serialize( (float)gameInfo.pitchPos.y );
			writer.Serialize( (byte)gameInfo.carelessPitch );
			writer.Serialize( (byte)gameInfo.pitchRelease );
			writer.Serialize( (byte)gameMgr.gameAct.hold.holdBase );
			
			// The final flag is true when the local hit result is Balls. The receiver reads it as
			// bBallInfo and then sets HitResult.Balls in the mechanism.
			writer.Serialize( (gameInfo.hitResult==HitResult.Balls) );
			writer.SendPacketAx();
		}
		
		/// <summary>
		/// Takes no action beyond logging, and none of the payload is read.
		/// </summary>
		public void Recv_E_MATCH_PREPARE2THROW_PITCHER_COMPLETE(PacketRead reader)
		{
			Debug.Log("Recv_E_MATCH_PREPARE2THROW_PITCHER_COMPLETE");
		}
		
		
		private void Recv_E_MATCH_THROW(PacketRead reader)
		{
			Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_THROW );
			
			PitchInfo _pitchInfo = new PitchInfo();
			
			_pitchInfo.pitchTID			= reader.ReadInt32();
			_pitchInfo.ballReachTime 	= reader.ReadFloat();
			_pitchInfo.ballMovement 	= reader.ReadFloat();
			reader.ReadFloat();
			reader.ReadFloat();
			
			// The pitch target is rebuilt from two floats into a Vector2.
			float _pitchPosX			= reader.ReadFloat();
			float _pitchPosY  			= reader.ReadFloat();
			_pitchInfo.pitchPos = new Vector2(_pitchPosX, _pitchPosY);
			
			float isSteal_1B			= reader.ReadFloat();
			float isSteal_2B			= reader.ReadFloat();
			float isSteal_3B			= reader.ReadFloat();
			bool is1BSteal				= reader.ReadBoolean();
			bool is2BSteal				= reader.ReadBoolean();
			bool is3BSteal				= reader.ReadBoolean();
			
			// Each flag and delay pair is stored against the base being stolen toward. The
			// first-base steal, for example, is stored under Base_2.
			gameInfo.SetStealBase( BaseType.Base_2, is1BSteal, isSteal_1B );
			gameInfo.SetStealBase( BaseType.Base_3, is2BSteal, isSteal_2B );
			gameInfo.SetStealBase( BaseType.Base_H, is3BSteal, isSteal_3B );
			
			_pitchInfo.carelessPitch	= (CarelessPitchType)reader.ReadByte();
			_pitchInfo.pitchRelease		= (PitchRelease)reader.ReadByte();

			gameInfo.SetHoldBase( (BaseType)reader.ReadByte() );
			
			// The indicator position is filled only when the defense is human or controlled on
			// this client. It copies gameInfo.pitchPos as it stands before SetPitchInfo applies
			// this packet.
			if( !defenseTeam.isAI || defenseTeam.isControl )
			{
				_pitchInfo.indicatorPos = gameInfo.pitchPos;
			}

			gameInfo.SetPitchInfo( _pitchInfo );
			
			bool bBallInfo = reader.ReadBoolean();
			if ( bBallInfo == true )
			{
				Gong.Mechanism.Instance.INFO_CONTAINER.SetHitResult( Gong.Mechanism.HitResult.Balls );
			}

			// Hold base values below Base_H are treated as actual bases and enter the Hold state.
			// Any other value starts the throw directly.
			if(gameInfo.holdBase < BaseType.Base_H)
			{				
				// The hold base value is passed to the defense event as an int.
				Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Defense(DEFENSE_EVENT_TYPE.HoldBase, (int)gameInfo.holdBase );
				gameMgr.SetGameState(GameStateType.Hold);
			}			
			else
			{			
				gameMgr.SetGameState(GameStateType.ThrowStart);				
			}
			
		}
		
		public void OnSend_N_MATCH_THROWEND()
		{
			// Only the client that controls the attack, or runs it as AI, reports the end of the
			// throw.
			if ( ! isAttackControl ) // If IsAttack
				return;
			
			Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_THROWEND);
			
			// Payload order: hit result byte, wild pitch flag, then five floats for start x, start
			// y, the two angles and power.
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_THROWEND);
			writer.Serialize((byte)gameInfo.hitResult);
			writer.Serialize(gameInfo.isWildPitch);
			writer.Serialize((float)gameInfo.wildPitchStartPos.x);
			writer.Serialize((float)gameInfo.wildPitchStartPos.y);
			writer.Serialize((float)gameInfo.wildPitchLHDegeree);
			writer.Serialize((float)gameInfo.wildPitchLRDegeree);
			writer.Serialize((float)gameInfo.wildPitchPower);
			writer.SendPacketAx();
		}
		
		public void Recv_E_MATCH_THROWEND(PacketRead reader)
		{
			Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_THROWEND);
			
			HitResult hitResult			= (HitResult)reader.ReadByte();
			gameInfo.SetHitResult( hitResult );
			bool active = reader.ReadBoolean();
			float x = reader.ReadFloat();
			float y = reader.ReadFloat();
			float lh = reader.ReadFloat();
			float lr = reader.ReadFloat();
			float power = reader.ReadFloat();
			
			// The two position floats become x and y of a Vector3 with z set to 0.
			Vector3 pos = new Vector3( x, y, 0 );
			
			WildPitchInfo wildPitch = new WildPitchInfo();
			wildPitch.active= active;			
			wildPitch.lh 	= lh;
			wildPitch.lr 	= lr;
			wildPitch.power = power;
			wildPitch.pos	= pos;
			gameInfo.SetWildPitchInfo( wildPitch );
			
			// The same flag is set by Recv_E_MATCH_HIT.
			gameInfo.isAttackThrowEnd = true;
			
			// ThrowEnd is always entered first. ThrowWildPitch follows only when
			// gameInfo.isWildPitch is true after SetWildPitchInfo.
			gameMgr.SetGameState( GameStateType.ThrowEnd );
			if( gameInfo.isWildPitch )
				gameMgr.SetGameState( GameStateType.ThrowWildPitch );
		}
		
		public void OnSend_N_MATCH_BUNT()
		{
			if( !gameMgr.isNetworkGame )
				return;
				
				if (!isAttackControl) // If IsAttack
					return;
			
			Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_BUNT);
			
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_BUNT);
			// Sends a ready flag and a bunt type byte, which the receiver maps to a press or a
			// release.
			writer.Serialize(gameInfo.isBuntReady);
			writer.Serialize((byte)gameInfo.buntType);
			writer.SendPacketAx();
		}
		
		public void Recv_E_MATCH_BUNT(PacketRead reader)
		{
			Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_BUNT);
			
			// Once a swing has been registered, bunt packets are dropped unread. This is safe for
			// the stream because this packet has no other fields.
			if( gameInfo.isSwing )
			{
				Debug.LogWarning("already swing");
				return;
			}
			
			bool isReady				= reader.ReadBoolean();
			BuntType buntType			= (BuntType)reader.ReadByte();
			
			if( isReady )
				gameInterface.OnPressBunt(buntType);
			else
				gameInterface.OnReleaseBunt(buntType);
		}
		
		public void OnSend_N_MATCH_SWING()
		{
			if (!isAttackControl)
				return;
			
			Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_SWING);
			
			// Payload order: hit position xyz, LH, LR, force, indicator xy, swing byte, strike
			// zone byte, slice flag, slice angle, slice point, hit result byte, foul flag, then
			// the catch block.
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_SWING);
			writer.Serialize(gameInfo.hitPos.x);
			writer.Serialize(gameInfo.hitPos.y);
			writer.Serialize(gameInfo.hitPos.z);
			writer.Serialize(gameInfo.LHValue);
			writer.Serialize(gameInfo.LRValue);
			writer.Serialize(gameInfo.hitForce);
			writer.Serialize(gameMgr.gameAct.batting.hitIndicatorPos.x);
			writer.Serialize(gameMgr.gameAct.batting.hitIndicatorPos.y);
			writer.Serialize((byte)gameInfo.swingType);
			writer.Serialize((byte)gameInfo.strikezoneType);
			writer.Serialize(gameInfo.hitSlice);
			writer.Serialize(gameInfo.sliceAngle);
			writer.Serialize(gameInfo.slicePoint);
			writer.Serialize((byte)gameInfo.hitResult);
			writer.Serialize(gameInfo.isFoul);
			// With a finished catch setup, a 1 byte is sent followed by the catch fields. Without
			// one, a 0 byte is sent followed by zeros of the same types, so the packet length does
			// not change. Recv_E_MATCH_SWING reads the catch fields only after a 1.
			if(Gong.Mechanism.Instance.DEFENSE_MANAGER.HIT_CATCH_MANAGER.SetupDone)
			{
				DHitCatchInfo _info = Gong.Mechanism.Instance.DEFENSE_MANAGER.HIT_CATCH_MANAGER.GetCatchInfo();
				
				writer.Serialize((byte)1);
				writer.Serialize((byte)Gong.Mechanism.Instance.INFO_CONTAINER.hitBallCatchType);
				writer.Serialize((byte)_info.Player.DefenseRole);
				writer.Serialize((byte)_info.Type);
				writer.Serialize((byte)_info.CatchSpeedType);
				writer.Serialize((byte)_info.Dir);
				writer.Serialize((byte)_info.MoveType);
				writer.Serialize(_info.IsFly);
				writer.Serialize(_info.IsFencePlay);
				writer.Serialize((float)_info.Position.x);
				// Position.z goes in the second position float, which the receiver reads as _posY
				// and passes to Setup_By_Network.
				writer.Serialize((float)_info.Position.z);
				writer.Serialize((float)_info.Height);
				writer.Serialize((float)_info.Time);
				writer.Serialize((float)_info.CatchAngle);
				writer.Serialize((float)_info.BallSpeed);
				writer.Serialize((float)_info.AverageSpeedOfPlayer);
				writer.Serialize((float)_info.RemainTimeWithBestSpeed);
				writer.Serialize((int)_info.MotionInfo.ParameterValue);
			}
			else
			{
				writer.Serialize((byte)0);
				writer.Serialize((byte)0);
				writer.Serialize((byte)0);
				writer.Serialize((byte)0);
				writer.Serialize((byte)0);
				writer.Serialize((byte)0);
				writer.Serialize((byte)0);
				writer.Serialize(false);
				writer.Serialize(false);
				writer.Serialize(0f);
				writer.Serialize(0f);
				writer.Serialize(0f);
				writer.Serialize(0f);
				writer.Serialize(0f);
				writer.Serialize(0f);
				writer.Serialize(0f);
				writer.Serialize(0f);
				writer.Serialize((int)0);
			}
			writer.SendPacketAx();
		}
		
		public void Recv_E_MATCH_SWING(PacketRead reader)
		{
			Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_SWING);
			
			// The field order here must match OnSend_N_MATCH_SWING, up to and including the catch
			// block flag.
			float hitPosX = reader.ReadFloat();
			float hitPosY = reader.ReadFloat();
			float hitPosZ = reader.ReadFloat();
			
			HitInfo hitInfo = new HitInfo();
			
			hitInfo.hitPos	= new Vector3(hitPosX, hitPosY, hitPosZ);
			hitInfo.LHValue = reader.ReadFloat();
			hitInfo.LRValue = reader.ReadFloat();
			hitInfo.hitForce = reader.ReadFloat();
			
			float hitSpotX = reader.ReadFloat();
			float hitSpotY = reader.ReadFloat();
			gameMgr.gameAct.batting.SetHitIndicatorPos( new Vector2( hitSpotX, hitSpotY ) );
			
			batter_swing swingType = (batter_swing)reader.ReadByte();
			strikezoneArea strikezoneType = (strikezoneArea)reader.ReadByte();
			Gong.Mechanism.Instance.INFO_CONTAINER.SetSwingType( swingType );
			Gong.Mechanism.Instance.INFO_CONTAINER.SetStrikezoneType( strikezoneType );
			
			hitInfo.hitSlice	= reader.ReadBoolean();
			hitInfo.sliceAngle	= reader.ReadFloat();
			hitInfo.slicePoint	= reader.ReadFloat();
			
			// Hit info is stored before hit result and foul are read, and both are needed for the
			// hit flags set below.
			gameInfo.SetHitInfo(hitInfo);
			
			Gong.Mechanism.HitResult hitResult = (Gong.Mechanism.HitResult)reader.ReadByte();
			bool bIsFout = reader.ReadBoolean();
			Gong.Mechanism.Instance.INFO_CONTAINER.SetHitResult(hitResult);
			Gong.Mechanism.Instance.INFO_CONTAINER.SetFoul( bIsFout );
			
			gameInfo.SetSwing(true);
			
			Gong.Mechanism.Instance.INFO_CONTAINER.SetHitByPitch( gameInfo.hitResult == HitResult.HitByPitch );
			// A hit counts only when IsHit is true for the current swing type and foul state and
			// the pitch did not hit the batter.
			Gong.Mechanism.Instance.INFO_CONTAINER.SetHit( (gameInfo.IsHit(gameInfo.swingType, gameInfo.isFoul) && !gameInfo.isHitByPitch ) );
			
			byte _hasCatchInfo = reader.ReadByte();
			
			// With networked catch info, the defense sets up the catch from the packet and
			// computes expected timing for the chosen catch player. Without it, the field
			// formation handles the batter-hit event. Both paths end by setting the batter step to
			// hit.
			if(_hasCatchInfo == 1)
			{
				
				byte _hitBallCatchType = reader.ReadByte();
				byte _playerRole = reader.ReadByte();
				byte _catchType = reader.ReadByte();
				byte _catchSpeedType = reader.ReadByte();
				byte _dir = reader.ReadByte();
				byte _moveType = reader.ReadByte();
				bool _isFly = reader.ReadBoolean();
				bool _isFencePlay = reader.ReadBoolean();
				float _posX= reader.ReadFloat();
				float _posY= reader.ReadFloat();
				float _height = reader.ReadFloat();
				float _time= reader.ReadFloat();
				float _catchAngle = reader.ReadFloat();
				float _ballSpeed = reader.ReadFloat();
				float _averageSpeedOfPlayer = reader.ReadFloat();
				float _remainTimeWithBestSpeed = reader.ReadFloat();
				int _motion = reader.ReadInt32();
				Gong.Mechanism.Instance.DEFENSE_MANAGER.OnHit();
				Gong.Mechanism.Instance.DEFENSE_MANAGER.HIT_CATCH_MANAGER.Setup_By_Network(
					_hitBallCatchType,
					_playerRole,
					_catchType,
					_catchSpeedType,
					_dir,
					_moveType,
					_isFly,
					_isFencePlay,
					_posX,
					_posY,
					_height,
					_time,
					_catchAngle,
					_ballSpeed,
					_averageSpeedOfPlayer,
					_remainTimeWithBestSpeed,
                    _motion
					);
					
				Gong.Mechanism.Instance.DEFENSE_MANAGER.TIME_EXPECT_MANAGER.ExpectTime_Simple(Gong.Mechanism.Instance.DEFENSE_MANAGER.HIT_CATCH_MANAGER.CatchPlayer);
				Gong.Mechanism.AIFunc.SetBatterHitStep(batter_hitstep.hit);
			}
			else
			{
				Gong.Mechanism.Instance.DEFENSE_MANAGER.OnHit();
				Gong.Mechanism.Instance.DEFENSE_MANAGER.FIELD_FORMATION_MANAGER.OnEvent(FIELD_FORMATION_EVENT.Batter_Hit);
				Gong.Mechanism.AIFunc.SetBatterHitStep(batter_hitstep.hit);
			}
		}
		
		public void OnSend_N_MATCH_HIT()
		{
			// Sends only the local hit result byte.
			if (!isAttackControl)
				return;
			
			Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_HIT);
			
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_HIT);
			writer.Serialize((byte)gameInfo.hitResult);
			writer.SendPacketAx();
		}
		
		public void Recv_E_MATCH_HIT(PacketRead reader)
		{
			Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_HIT);
			// The payload is not read. Receiving the packet only marks the attacking throw as
			// ended.
			gameInfo.isAttackThrowEnd = true;
		}
		
		public void OnSend_N_MATCH_ATTACKER_BASE_REACH(E_PLAYER_POSITION playerRole)
		{
			if( !gameMgr.isNetworkGame )
			{
				return;
			}
			
			// Runner arrival is reported by the client that controls the defense, not by the
			// runner's side.
			if (!isDefenseControl) // Defence
				return;
			
			Actor actor = null;
			// Only the batter and the three base runners resolve to an actor. Any other role
			// leaves actor null and nothing is sent.
			switch( playerRole )
			{
			case E_PLAYER_POSITION.ePP_RUNNER_1B:
			case E_PLAYER_POSITION.ePP_RUNNER_2B:
			case E_PLAYER_POSITION.ePP_RUNNER_3B:		
			case E_PLAYER_POSITION.ePP_BATTER:			
				actor = Gong.Mechanism.Instance.GetActor( playerRole );
				break;
			}

			if( null == actor || null == actor.aiRunner )
				return;

			Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_ATTACKER_BASE_REACH);

			if (gameMgr.GetGameState() != GameStateType.Control )
			{
				Debug.LogWarning("Send failed - Game Status : " + gameMgr.GetGameState());
				return;
			}
			
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_ATTACKER_BASE_REACH);
			// The role is sent as an offset from ePP_BATTER, so the batter is 0, and receivers add
			// the offset back.
			writer.Serialize((byte)(actor.playerRole - E_PLAYER_POSITION.ePP_BATTER));
			writer.Serialize((byte)actor.aiRunner.runState);
			writer.Serialize((byte)actor.aiRunner.currentBase);
			writer.SendPacketAx();
		}
		
		public void Recv_E_MATCH_ATTACKER_BASE_REACH(PacketRead reader)
		{
			Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_ATTACKER_BASE_REACH);
			
			// A client that has already reached ControlEnd goes back to Control so this late
			// report can still be applied.
			if( gameMgr.GetGameState() == GameStateType.ControlEnd)
			{
				gameMgr.SetGameState( GameStateType.Control );
			}
			
			// The remaining fields are read by the mechanism PacketHandler, not by this class.
			Gong.Mechanism.PacketHandler.OnReceive( MECHANISM_PACKET_TYPE.RUNNER_BASE_REACH, reader );
		}
		
		public void OnSend_N_MATCH_ATTACKER_CHANGE_TOBASE( E_PLAYER_POSITION role, Vector3 pos, runDirection runState, MBaseType pathStartBase )
		{
			if( !gameMgr.isNetworkGame )
			{
				return;
			}
				
			if (!isAttackControl) // Attack
				return;
			
			Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_ATTACKER_CHANGE_TOBASE );
			// Runner route changes may be sent during Throw as well as Control.
			if (gameMgr.GetGameState() != GameStateType.Control && gameMgr.GetGameState() != GameStateType.Throw )
			{
				Debug.LogWarning("Send failed - Game Status : " + gameMgr.GetGameState());
				return;
			}
			
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_ATTACKER_CHANGE_TOBASE);
			// Payload order: role offset from ePP_BATTER, run direction, position xyz, then the
			// base where the path starts.
			writer.Serialize((byte)(role - E_PLAYER_POSITION.ePP_BATTER));
			writer.Serialize((byte)runState);
			writer.Serialize(pos.x);
			writer.Serialize(pos.y);
			writer.Serialize(pos.z);
			writer.Serialize( (byte)pathStartBase );
			writer.SendPacketAx();
		}
		
		public void Recv_E_MATCH_ATTACKER_CHANGE_TOBASE(PacketRead reader)
		{
			Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_ATTACKER_CHANGE_TOBASE );
			if( gameMgr.GetGameState() == GameStateType.ControlEnd)
			{
				gameMgr.SetGameState( GameStateType.Control );
			}
			
			Gong.Mechanism.PacketHandler.OnReceive( MECHANISM_PACKET_TYPE.RUNNER_CHANGE_TO_BASE, reader );
		}
		
		
		// 수비자가 베이스로 직선으로 복귀
		public void OnSend_N_MATCH_DEFENDER_RUN_TO_BASE( DRunToBaseInfo Info )
		{
			if( !gameMgr.isNetworkGame )
			{
				return;
			}
			
			if (!isDefenseControl)
				return;
			
			Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_RUN_TO_BASE);

			// The state is checked before the player, so a send outside Control logs a warning
			// even when Info.Player is null.
			if (gameMgr.GetGameState() != GameStateType.Control )
			{
				Debug.LogWarning("Send failed - Game Status : " + gameMgr.GetGameState());
				return;
			}
			
			if ( null == Info.Player )
				return;
			
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_RUN_TO_BASE);
			// Only x and z of the start and end positions are sent.
			writer.Serialize( (byte)(Info.Player.DefenseRole ) );
			writer.Serialize( (byte)(Info.Base) );
			writer.Serialize( (float)(Info.StartTime) );
			writer.Serialize( (float)(Info.Time) );
			writer.Serialize( (float)(Info.Start_Pos.x) );
			writer.Serialize( (float)(Info.Start_Pos.z) );
			writer.Serialize( (float)(Info.End_Pos.x) );
			writer.Serialize( (float)(Info.End_Pos.z) );
			writer.Serialize( Info.MoveType );
			writer.SendPacketAx();
		}

		public void Recv_E_MATCH_DEFENDER_RUN_TO_BASE(PacketRead reader)
		{
			Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_DEFENDER_RUN_TO_BASE);
			
			// A client at ControlEnd goes back to Control. Any other state except Control drops
			// the packet without reading it.
			if( gameMgr.GetGameState() == GameStateType.ControlEnd)
			{
				gameMgr.SetGameState( GameStateType.Control );
			}
			if( gameMgr.GetGameState() != GameStateType.Control )
			{
				Debug.LogWarning("Recv_E_MATCH_DEFENDER_RUN_TO_BASE failed - Game Status : " + gameMgr.GetGameState());
				return;
			}

			Gong.Mechanism.PacketHandler.OnReceive( MECHANISM_PACKET_TYPE.DEFENDER_RUN_TO_BASE, reader );
		}
		
		public void OnSend_N_MATCH_DEFENDER_THROW( DThrowInfo Info, DThrowCatchInfo catchInfo )
		{
			if( !gameMgr.isNetworkGame )
			{
				return;
			}
			
			if (!isDefenseControl)
				return;
			
			Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_THROW);
			// Throws may be sent in Control, ThrowEnd or ThrowWait.
			if (gameMgr.GetGameState() != GameStateType.Control && gameMgr.GetGameState() != GameStateType.ThrowEnd && gameMgr.GetGameState() != GameStateType.ThrowWait )
			{
				Debug.LogWarning("Send failed - Game Status : " + gameMgr.GetGameState());
				return;
			}
			
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_THROW);
			// Payload order: thrower role, target role, target base, target xyz, five timing and
			// angle floats, speed, three throw flags, the run-catch flag, then the throw and catch
			// motion parameters as ints.
			writer.Serialize( (byte)(Info.Player.DefenseRole) );
			writer.Serialize( (byte)(Info.TargetPlayer.DefenseRole) );
			writer.Serialize( (byte)(Info.TargetBase) );
			writer.Serialize( (float)(Info.TargetPos.x) );
			writer.Serialize( (float)(Info.TargetPos.y) );
			writer.Serialize( (float)(Info.TargetPos.z) );
			writer.Serialize( (float)(Info.Time) );
			writer.Serialize( (float)(Info.BallStartTime) );
			writer.Serialize( (float)(Info.RealReachTime) );
			writer.Serialize( (float)(Info.WaitTime) );
			writer.Serialize( (float)(Info.LHAngle) );
			writer.Serialize( (float)(Info.Speed) );
			writer.Serialize( Info.throwWide );
			writer.Serialize( Info.throwBound );
			writer.Serialize( Info.OnBaseCatch );
			writer.Serialize( catchInfo.RunCatch );
			writer.Serialize( ( int )Info.MotionInfo.ParameterValue );	
			writer.Serialize( ( int )catchInfo.MotionInfo.ParameterValue );	
			
			
			writer.SendPacketAx();
		}
		
		// Broadcast
		public void Recv_E_MATCH_DEFENDER_THROW(PacketRead reader)
		{
			Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_DEFENDER_THROW);
			
			if( gameMgr.GetGameState() == GameStateType.ControlEnd )
			{
				gameMgr.SetGameState( GameStateType.Control );
			}
			// This receiver accepts Control or Hold, a different list from the states in which the
			// sender may send.
			if( gameMgr.GetGameState() != GameStateType.Control && gameMgr.GetGameState() != GameStateType.Hold )
			{
				Debug.LogWarning("Recv_E_MATCH_DEFENDER_THROW failed - Game Status : " + gameMgr.GetGameState());
				return;
			}
			
			Gong.Mechanism.PacketHandler.OnReceive( MECHANISM_PACKET_TYPE.DEFENDER_THROW, reader );
		}
		
		
		public void OnSend_N_MATCH_DEFENDER_BASE_REACH(E_PLAYER_POSITION role, E_PLAYER_POSITION throwErrorPlayer, bool bOut )
		{
			if ( ! isDefenseControl ) // If IsDefense
				return;
			
			Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_BASE_REACH);

			// A base reach is sent only in Control.
			if (gameMgr.GetGameState() != GameStateType.Control )
			{
				Debug.LogWarning("Send failed - Game Status : " + gameMgr.GetGameState());
				return;
			}
			
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_BASE_REACH);
			// The role goes as an offset from ePP_BATTER, followed by the throw-error player byte
			// and the out flag.
			writer.Serialize( (byte)( role - E_PLAYER_POSITION.ePP_BATTER ) );
			writer.Serialize( (byte)( throwErrorPlayer ) );
			writer.Serialize( bOut );
			writer.SendPacketAx();
		}
		
		public void Recv_E_MATCH_DEFENDER_BASE_REACH(PacketRead reader)
		{
			Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_DEFENDER_BASE_REACH);
			
			if( gameMgr.GetGameState() == GameStateType.ControlEnd )
			{
				gameMgr.SetGameState( GameStateType.Control );
			}
			if( gameMgr.GetGameState() != GameStateType.Control )
			{
				Debug.LogWarning("Recv_E_MATCH_DEFENDER_BASE_REACH failed - Game Status : " + gameMgr.GetGameState());
				return;
			}
			
			byte baseType = reader.ReadByte();
			// The byte is added back onto ePP_BATTER, so 0 gives ePP_BATTER. Because the byte is
			// unsigned, only values past ePP_RUNNER_3B can fall outside the range check below.
			E_PLAYER_POSITION role = E_PLAYER_POSITION.ePP_BATTER + baseType;
			// The throw-error byte is read to keep the stream position, and the out flag follows
			// it.
			E_PLAYER_POSITION throwPlayerType = (E_PLAYER_POSITION)reader.ReadByte();
			bool bOut = reader.ReadBoolean();
			
			if( (int)role >= (int)E_PLAYER_POSITION.ePP_BATTER && (int)role <= (int)E_PLAYER_POSITION.ePP_RUNNER_3B )
			{
				// 정상 Status 상태에서만 처리된다.
				ActState.OnJudgeRunnerOut(role, bOut );
			}
		}

		public void OnSend_N_MATCH_DEFENDER_BASE_TAG( E_PLAYER_POSITION role, E_PLAYER_POSITION throwErrorPlayer, bool bOut )
		{
			if ( !gameMgr.isNetworkGame )
				return;
			
			if (!isDefenseControl)
				return;
			
			Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_BASE_TAG );
			
			// Unlike a base reach, a tag may also be sent during Hold.
			if (gameMgr.GetGameState() != GameStateType.Control && gameMgr.GetGameState() != GameStateType.Hold )
			{
				Debug.LogWarning("Send failed - Game Status : " + gameMgr.GetGameState());
				return;
			}
			
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_BASE_TAG );
			// The layout is the same as the base reach packet: role offset, throw-error player,
			// out flag.
			writer.Serialize( (byte)( role - E_PLAYER_POSITION.ePP_BATTER ) );
			writer.Serialize( (byte)( throwErrorPlayer ) );
			writer.Serialize( bOut );
			writer.SendPacketAx();
		}

		public void Recv_E_MATCH_DEFENDER_BASE_TAG( PacketRead reader )
		{
			Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_DEFENDER_BASE_TAG );
			
			if( gameMgr.GetGameState() == GameStateType.ControlEnd)
			{
				gameMgr.SetGameState( GameStateType.Control );
			}
			if( gameMgr.GetGameState() != GameStateType.Control && gameMgr.GetGameState() != GameStateType.Hold )
			{
				Debug.LogWarning("Recv_E_MATCH_DEFENDER_BASE_TAG failed - Game Status : " + gameMgr.GetGameState());
				return;
			}
			
			// Decoded in the same way as Recv_E_MATCH_DEFENDER_BASE_REACH, and the same range
			// limits which roles are judged.
			byte baseType = reader.ReadByte();
			E_PLAYER_POSITION role = E_PLAYER_POSITION.ePP_BATTER + baseType;
			E_PLAYER_POSITION throwPlayerType = (E_PLAYER_POSITION)reader.ReadByte();
			bool bOut = reader.ReadBoolean();

			if( (int)role >= (int)E_PLAYER_POSITION.ePP_BATTER && (int)role <= (int)E_PLAYER_POSITION.ePP_RUNNER_3B )
			{
				// 정상 Status 상태에서만 처리된다.
				ActState.OnJudgeRunnerOut(role, bOut );
			}
		}		
		
		
		public void OnSend_N_MATCH_SWITCH_DEFFORM()
		{
			if ( ! isDefenseControl ) // If IsDefense
				return;
			
			Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_SWITCH_DEFFORM);
			
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_SWITCH_DEFFORM);
			// Sends only the chosen shift formation id, as an int.
			writer.Serialize((int)gameMgr.gameAct.shift.shiftFormTID);
			writer.SendPacketAx();
		}
		
		public void Recv_E_MATCH_SWITCH_DEFFORM(PacketRead reader)
		{
			Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_SWITCH_DEFFORM);

			int formationTID = reader.ReadInt32();
			// The shift is reset before the new formation id is set and applied. The Ready2Hit
			// defense event then runs with that formation in place.
			gameMgr.gameAct.shift.Reset();
			gameMgr.gameAct.shift.SetShiftFormationTID(formationTID);
			gameMgr.gameAct.shift.OnDefenseFormation();
			Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Defense(  DEFENSE_EVENT_TYPE.Ready2Hit, -1 );
		}
		
		// Defense Tag
		public void OnSend_N_MATCH_TAG( Gong.Mechanism.DTagInfo tagInfo, BASE_TAG_TYPE tagType )
		{
			if ( ! gameMgr.isNetworkGame )
				return;
			
			if (!isDefenseControl)
				return;
			
			if ( null == tagInfo )
				return;
			
			if ( null == tagInfo.Player )
				return;
			
			// Tags may be sent in ThrowEnd, Control or Hold.
			if (gameMgr.GetGameState() != GameStateType.ThrowEnd && gameMgr.GetGameState() != GameStateType.Control && gameMgr.GetGameState() != GameStateType.Hold )
			{
				Debug.LogWarning("OnSend_N_MATCH_TAG failed - Game Status : " + gameMgr.GetGameState());
				return;
			}
			
			E_PLAYER_POSITION targetRole = E_PLAYER_POSITION.ePP_NONE;
			// Without a target runner, the target role is sent as ePP_NONE.
			if ( null != tagInfo.TargetRunner )
				targetRole = tagInfo.TargetRunner.playerRole;
			
			Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_TAG );
			
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_TAG);
			// Payload order: tagger role, base, tag type, target role, start time, time.
			writer.Serialize( ( byte )tagInfo.Player.DefenseRole );
			writer.Serialize( ( byte )tagInfo.Base );
			writer.Serialize( ( byte )tagType );
			writer.Serialize( ( byte )targetRole );
			writer.Serialize( ( float )tagInfo.StartTime );
			writer.Serialize( ( float )tagInfo.Time );
			writer.SendPacketAx();
		}
		
		public void Recv_E_MATCH_TAG(PacketRead reader)
		{
			Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_TAG);
			
			if( gameMgr.GetGameState() == GameStateType.ControlEnd)
			{
				gameMgr.SetGameState( GameStateType.Control );
			}
			// As with the other defense receivers, ControlEnd goes back to Control. Anything other
			// than Control or Hold drops the packet unread.
			if( gameMgr.GetGameState() != GameStateType.Control && gameMgr.GetGameState() != GameStateType.Hold )
			{
				Debug.LogWarning("Recv_E_MATCH_TAG failed - Game Status : " + gameMgr.GetGameState());
				return;
			}
			
			Gong.Mechanism.PacketHandler.OnReceive( MECHANISM_PACKET_TYPE.DEFENDER_TAG, reader );
		}
		
		public void OnSend_N_MATCH_FORMATION_BEHAV( DFieldFormationBehaviour behav )
		{
			if ( ! isDefenseControl ) // If IsDefense
				return;
			
			Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_FORMATION_BEHAV);
			
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_FORMATION_BEHAV);
			// Payload order: player role, action type, start and end time, then end position x and
			// z only.
			writer.Serialize( ( byte )behav.Player.DefenseRole );
			writer.Serialize( ( byte )behav.actionType );
			writer.Serialize( ( float )behav.startTime );
			writer.Serialize( ( float )behav.endTime );
			writer.Serialize( ( float )behav.endPos.x );
			writer.Serialize( ( float )behav.endPos.z );
			writer.SendPacketAx();
		}
		
		public void Recv_E_MATCH_FORMATION_BEHAV(PacketRead reader)
		{
			Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_FORMATION_BEHAV);
			
			// The fields are read entirely by the mechanism PacketHandler, with no game-state
			// check here.
			Gong.Mechanism.PacketHandler.OnReceive( MECHANISM_PACKET_TYPE.DEFENDER_FORMATION_BEHAV, reader );
		}
		
		public void OnSend_N_MATCH_PAUSE(bool pause, bool bAway, bool bDecease = false)
		{
			// No control check applies. The decease flag goes first, then the pause flag, then the
			// away side as a byte of 1 or 0.
			Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_PAUSE);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_PAUSE);
			writer.Serialize( bDecease );
			writer.Serialize( pause );
			writer.Serialize( bAway ? (byte)1 : (byte)0 );
			writer.SendPacketAx();
		}
		
		public void Recv_E_MATCH_PAUSE(PacketRead reader)
		{
			Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_PAUSE);
			
			// Each flag is true for any nonzero byte.
			bool bHostPause = (0 < reader.ReadByte()) ? true : false;
			bool bGuestPause = (0 < reader.ReadByte()) ? true : false;
			
			// When this client's team is not away, the host flag is its own pause and the guest
			// flag the other side's. Example: away is mine, host 1, guest 0 gives isMyPause false,
			// isOtherPause true, and pause true.
			bool isMyPause		= (!gameMgr.awayTeam.isMyTeam) ? bHostPause : bGuestPause;
			bool isOtherPause	= (!gameMgr.awayTeam.isMyTeam) ? bGuestPause : bHostPause;
			bool pause = ( isMyPause || isOtherPause ? true : false );
			
			int homeCount = reader.ReadInt32();
			int awayCount = reader.ReadInt32();
			// A server count equal to the local count is kept. Otherwise the result is at most one
			// below the local count. Examples with local 3: server 3 keeps 3, server 5 gives
			// min(2, 5) = 2, server 1 gives 1.
			homeCount = ( gameMgr.homeTeam.pauseCount == homeCount ) ? homeCount : UnityEngine.Mathf.Min( gameMgr.homeTeam.pauseCount - 1, homeCount );
			awayCount = ( gameMgr.awayTeam.pauseCount == awayCount ) ? awayCount : UnityEngine.Mathf.Min( gameMgr.awayTeam.pauseCount - 1, awayCount );
			// The result is floored at 0. Example: local 0 and server 2 give min(-1, 2) = -1,
			// which is stored as 0.
			gameMgr.homeTeam.pauseCount = UnityEngine.Mathf.Max( 0, homeCount );
			gameMgr.awayTeam.pauseCount = UnityEngine.Mathf.Max( 0, awayCount );

			
			 gameInfo.isMyPause = isMyPause;
			 gameInfo.isOtherPause = isOtherPause;
			
			// Pause is entered only once. While already paused, the substitution time and sound
			// are not reset.
			if ( pause && gameMgr.GetGameState() != GameStateType.Pause )
			{
				gameInfo.changePlayerTime = IngameCommonTBL.GetData(IngameCommonData.VsUser_SubstituteTime);
				gameMgr.gameSound.PlaySound(EffectSoundType.CallTime);
				gameMgr.SetGameState(GameStateType.Pause);
			}
			
		}
		
		public void OnSend_N_MATCH_PLAYER_CHANGE( bool bAway, List<ChangeData> datas )
		{
			Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_PLAYER_CHANGE);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_PLAYER_CHANGE);
			// Payload order: away flag, entry count as a byte, then an out and an in card id for
			// each entry.
			writer.Serialize( bAway );
			writer.Serialize( (byte)datas.Count );
			for( int i = 0; i < datas.Count; i++ )
			{
				writer.Serialize( datas[i].outCardTID );
				writer.Serialize( datas[i].inCardTID );
			}
			writer.SendPacketAx();
		}
		
		public void Recv_E_MATCH_TEAM_ADJUST(PacketRead reader)
		{
			Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_TEAM_ADJUST);
			
			// change player position info
			byte bHome = reader.ReadByte();
			// A first byte of 0 selects the away team. Any other value selects home.
			Team team = ( 0 == bHome ? gameMgr.awayTeam : gameMgr.homeTeam );

			byte playerCnt = reader.ReadByte();
			for( int i = 0; i < playerCnt; i++ )
			{
				// Each entry is an Int32 id followed by pitcher position, pitcher index, batter
				// position and batter index bytes. Entries for unknown players are still read in
				// full.
				Int32 pid = reader.ReadInt32();
				byte pPos = reader.ReadByte();
				byte pIdx = reader.ReadByte();
				byte bPos = reader.ReadByte();
				byte bIdx = reader.ReadByte();
				Player p = team.FindPlayer( pid );
				if( null != p )
				{
					p.playerBase.pitcherPosition = PlayerDefinePositionIdTBL.ParsePosition( pPos );
					p.playerBase.pitcherIndex = pIdx;
					p.playerBase.batterPosition = PlayerDefinePositionIdTBL.ParsePosition( bPos );
					p.playerBase.batterIndex = bIdx;
					// Lineup data is reset after the new positions are stored, and only then is
					// the player relocated.
					p.ResetLineupData();
					team.LocatePosition( p );
				}
			}
			
			List<xChangeData> _dataList = new List<xChangeData>();
			byte changeCnt = reader.ReadByte();
			// Each substitution is a pair of Int32 ids, the player going out and the player coming
			// in.
			for( int i = 0; i < changeCnt; i++ )
			{
				Int32 _prePID = reader.ReadInt32();
				Int32 _newPID = reader.ReadInt32();

				team.ChangePlayer( _prePID, _newPID );
			}

			// Pending change lists send this client into ChangePlayer. With none pending, the side
			// that owns the adjusted team, locally or as AI, reports ChangePlayerComplete.
			if( 0 < gameMgr.gameAct.change.offenseTeamChangeList.Count || 0 < gameMgr.gameAct.change.defenseTeamChangeList.Count )
			{
				gameMgr.SetGameState( GameStateType.ChangePlayer );
			}
			else if( team.isControl || team.isAI )
			{
				OnSend_N_MATCH_STATUS(MatchStatus.ChangePlayerComplete);
			}
		}
		
		public void Recv_E_MATCH_PLAYER_CHANGE(PacketRead reader)
		{
			Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_PLAYER_CHANGE);
			// 0: Player change, 1:pause , 2: defense style change, 3: 시설혜택(time out just ai)
			byte type = reader.ReadByte();
			
			// pause, change
			bool bAway = reader.ReadBoolean();
			// team is the side making the change, and fieldType is the opposite side.
			Team team = (bAway) ? gameMgr.awayTeam : gameMgr.homeTeam;
			// The attacking field is the opposite of the side making the change. An away change
			// gives Home.
			int groundValue = (bAway) ? (int)FieldType.Home : (int)FieldType.Away;
			FieldType fieldType = (FieldType)groundValue;

			if( 0 == type )
			{
				// Each base that has no runner keeps 0 in this array.
				int[] orgRunnerTIDs = new int[3] { 0, 0, 0 };
				// 온라인의  경우 베이스에 있는 러너가 교체 되기 때문에, 현재 베이스 상황을 보관후 핀칭러너로 설정 원복시킴.
				Player runner = null;
				if( !Gong.Mechanism.AIFunc.IsEmptyRunner() )
				{
					for( int baseIdx = 0; baseIdx < 3; baseIdx++ )
					{
						runner = gameMgr.playerMgr.GetPlayer( E_PLAYER_POSITION.ePP_RUNNER_1B + baseIdx );
						if( runner != null )
							orgRunnerTIDs[baseIdx] = runner.cardTID;
					}
				}
				byte changeCnt = reader.ReadByte();
				
				
				// The wire order is out then in, while ChangeData takes the in id first.
				List<ChangeData> _datas = new List<ChangeData>((int)changeCnt);
				for( int i = 0; i < changeCnt; i++ )
				{
					int _outCardTID = reader.ReadInt32();
					int _inCardTID = reader.ReadInt32();
					_datas.Add( new ChangeData(_inCardTID, _outCardTID ));
				}
				
				// Making a change ends this client's own pause when the change is for its team.
				if( team.isMyTeam )
					gameMgr.gameInfo.isMyPause = false;
			
				Instance.gameMgr.gameAct.change.ChangePlayer( fieldType, _datas, orgRunnerTIDs );
				
				// After the change, the side that owns the team sends an unpause for itself.
				if(team.isControl || team.isAI)
				{
					Instance.matchProtocol.OnSend_N_MATCH_PAUSE( false, gameMgr.awayTeam == team );
				}
			}
			else if( 1 == type )
			{
				// Type 1 ends the pause.
				gameInfo.pause = false;

				// main team pause
				if( (gameMgr.homeTeam.isMyTeam && MatchPlayerStatus.Ready >= gameMgr.homeTeam.matchPlayerState) ||
				    (gameMgr.awayTeam.isMyTeam && MatchPlayerStatus.Ready >= gameMgr.awayTeam.matchPlayerState) )
				{
					playerMgr.CreatePitcher();
					playerMgr.CreateBatter();
					playerMgr.CreateDefender();
					Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Defense( DEFENSE_EVENT_TYPE.Setup, -1 );
					gameMgr.gameAct.change.Clear();
					return;
				}
				
				// change player
				gameInfo.isMyPause = false;
				gameInfo.isOtherPause = false;
				
				// With changes pending, ChangePlayer is entered with false as the second argument.
				// Otherwise the owning side, or any client in the NetPlay module, reports
				// ChangePlayerComplete.
				if( 0 < gameMgr.gameAct.change.offenseTeamChangeList.Count || 0 < gameMgr.gameAct.change.defenseTeamChangeList.Count )
				{
					gameMgr.SetGameState( GameStateType.ChangePlayer, false );
				}
				else if(team.isControl || team.isAI || gameMgr.curModuleType == PlayModuleType.NetPlay )
				{
					OnSend_N_MATCH_STATUS(MatchStatus.ChangePlayerComplete);
				}
			}
			else if( 2 == type )
			{
			}
			else
			{
				// Any type above 2 makes the owning side send an unpause.
				if(team.isControl || team.isAI)
				{
					Instance.matchProtocol.OnSend_N_MATCH_PAUSE( false, gameMgr.awayTeam == team );
				}
			}
		}
		
		public void Recv_E_MATCH_INNING_CHANGE(PacketRead reader)
		{
			Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_INNING_CHANGE);
			
			// Payload order: batting order, inning type, inning, three UInt16 totals for away (H,
			// E, B), the same three for home, then away and home score bytes.
			byte thisTeamBattingOrder = reader.ReadByte();
			InningType inningType = (InningType)reader.ReadByte();
			int inning = reader.ReadByte();
			UInt16 prevAwayH = reader.ReadUInt16();
			UInt16 prevAwayE = reader.ReadUInt16();
			UInt16 prevAwayB = reader.ReadUInt16();
			UInt16 prevHomeH = reader.ReadUInt16();
			UInt16 prevHomeE = reader.ReadUInt16();
			UInt16 prevHomeB = reader.ReadUInt16();
			
			int awayScore = reader.ReadByte();
			int homeScore = reader.ReadByte();
			
			// Only the difference from the local score is added. Example: local away 2 and packet
			// 4 give AddScore(2, Top).
			if( gameInfo.awayScore != awayScore )
			{
				gameInfo.AddScore( awayScore - gameInfo.awayScore, InningType.Top );
			}
			if( gameInfo.homeScore != homeScore )
			{
				gameInfo.AddScore( homeScore - gameInfo.homeScore, InningType.Bottom );
			}
			
			// The batting order goes to the team batting in the new half-inning: away for Top,
			// home otherwise.
			if( inningType == InningType.Top )
			{
				gameMgr.awayTeam.SetBattingOrder( thisTeamBattingOrder );
			}
			else
			{
				gameMgr.homeTeam.SetBattingOrder( thisTeamBattingOrder );
			}
			
			// The state changes before the team totals are stored.
			gameMgr.SetGameState( GameStateType.ChangeInning );
			
			gameInfo.gameScore.awayRecord.SetHits( prevAwayH );
			gameInfo.gameScore.awayRecord.SetBalls( prevAwayB );
			gameInfo.gameScore.awayRecord.SetErrors( prevAwayE );
			
			gameInfo.gameScore.homeRecord.SetHits( prevHomeH );
			gameInfo.gameScore.homeRecord.SetBalls( prevHomeB );
			gameInfo.gameScore.homeRecord.SetErrors( prevHomeE );
		}

		public void Recv_E_MATCH_GAME_SCORE(PacketRead reader)
		{
			Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_GAME_SCORE);
			
			byte awayScore = reader.ReadByte();
			byte homeScore = reader.ReadByte();
			
			int gap = 0;
			
			// Only the batting side's score is used to compute the gap. Example: in the top half
			// with local away 1 and packet 3, gap is 2. A lower packet score gives a negative gap.
			if( gameInfo.inningType == InningType.Top )
			{
				gap = (awayScore - gameInfo.awayScore);
			}
			else
			{
				gap = (homeScore - gameInfo.homeScore);
			}

			gameInfo.AddScore( gap, InningType.Max );
			// The same gap is credited as runs batted in to the current batter of attackTeam.
			GameRecorder.OnRunsBattedIn( attackTeam.curBatter, gap );
			
			// Both totals are compared after the add. A mismatch is logged but not corrected.
			if( gameInfo.awayScore != awayScore )
			{
				Debug.LogError("diff away score");
			}
			
			if( gameInfo.homeScore != homeScore )
			{
				Debug.LogError("diff home score");
			}
			
			gameMgr.SetGameState( GameStateType.Score );
		}

		public void OnSend_N_MATCH_EMOTICON( int emoticonID, bool isAttackTeam )
		{
			Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_EMOTICON);
			
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_EMOTICON);
			// Sends the emoticon id as an int and the attack-team flag.
			writer.Serialize( emoticonID );
			writer.Serialize( isAttackTeam );
			writer.SendPacketAx();
		}	
		
		public void Recv_E_MATCH_EMOTICON(PacketRead reader)
		{
			Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_EMOTICON);
			
			int emoticonID = reader.ReadInt32();
			bool isAttackGuest = reader.ReadBoolean();
			// The flag is passed as received, and the interface decides which side shows the
			// emoticon.
			gameInterface.OnShowEmoticon( emoticonID, isAttackGuest );
		}
		
		// 수비자가 빗맞힘 체크에 의한 에러 송신 : U32 CatchCardID,
		public void OnSend_N_MATCH_DEFENDER_ERROR(int errorCardTID )
		{
			if ( ! isDefenseControl ) // If IsDefense
				return;
			
			Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_ERROR);
			
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_ERROR);
			// Sends only the card id of the fielder charged with the error.
			writer.Serialize(errorCardTID);
			writer.SendPacketAx();
		}

		public void OnSend_N_MATCH_SITUATION()
		{
			if ( ! isDefenseControl ) // If IsDefense
				return;
			
			// Nothing is sent when no situations are queued. The count is written as a single
			// byte.
			int count = gameMgr.sendSituation.count;
			if( count == 0 )
				return;
			
			Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_SITUATION);
			
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_SITUATION);
			writer.Serialize( (byte)count );
			for( int i = 0; i < count; i++ )
			{
				// important!! cardID가  0이 되면 안된다.
				GameSituationInfo _situation = gameMgr.sendSituation[i];
				// A null entry aborts the whole send, and Debug.Break pauses the editor.
				if( null == _situation )
				{
					Debug.LogError("!!!--ERROR--!!!");
					Debug.Break();
					return;
				}
				
				writer.Serialize( (int)_situation.cardTID );
				writer.Serialize( (byte)_situation.inning );
				writer.Serialize( (byte)_situation.inningType );
				writer.Serialize( (byte)_situation.situation );
				// A constant 1 is written between situation and position. Recv_E_MATCH_SITUATION
				// reads that slot and discards it.
				writer.Serialize( (byte)1 );
				writer.Serialize( (byte)_situation.position );
				writer.Serialize( (byte)_situation.index );
				writer.Serialize( (byte)_situation.overall );
				writer.Serialize( (byte)_situation.extraValue );
			}
			writer.SendPacketAx();
		}
		
		public void Recv_E_MATCH_SITUATION(PacketRead reader)
		{
			byte count = reader.ReadByte();
			for( int i = 0; i < count; i++ )
			{
				GameSituationInfo info = new GameSituationInfo();

				// Each received entry starts with an Int32 sequence ahead of the fields this
				// client sends.
				info.sequence = reader.ReadInt32();
				info.cardTID = reader.ReadInt32();
				info.inning = reader.ReadByte();
				info.inningType = (InningType)reader.ReadByte();
				info.situation = (GameSituationType)reader.ReadByte();
				reader.ReadByte();
				info.position = (PlayerPosition)reader.ReadByte();
				info.index = reader.ReadByte();
				info.overall = reader.ReadByte();
				info.extraValue = reader.ReadByte();
				// Each entry is recorded as it is read, and the list is sorted once after the
				// loop.
				gameMgr.gameSituation.Happend( info );
				
				Debug.Log( info.ToString() );
			}
			
			gameMgr.gameSituation.Sort();
		}
		
		public void Recv_E_BM_USER_OUT(PacketRead reader)
		{
			Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_BM_USER_OUT);
			
			byte _type = reader.ReadByte();
			Int32 _id = reader.ReadInt32();
			// The type byte is always stored. A type of 2 also switches the interface into view
			// mode.
			gameInterface.paneltyType = _type;
			if( _type == 2 )
			{
				gameInterface.OnViewMode();
			}
		}
		
		public void OnSend_N_MATCH_PLAYPATTERN(UserPlayPattern upp)
		{
			Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_PLAYPATTERN);
			
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_PLAYPATTERN);

			// The play pattern fields are written by GProtocol.OnPack_USER_PLAYPATTERN, not by
			// this class.
			GProtocol.OnPack_USER_PLAYPATTERN( writer, upp );
			writer.SendPacketAx();
		}		
	}
}
