/*
 * Builds and parses the client's network messages for league season steps, mailbox actions, match
 * joining, matchmaking and in-game turn reporting. Most request senders follow one pattern: take
 * the per-protocol lock from Packet, show the waiting UI, write fields in a fixed order and send.
 * The matching OnRecv handler releases that same lock, hides the UI, reads a Result and reads the
 * payload only after that. Notification senders (N_) skip the lock and the UI. The private OnPack
 * and OnRead helpers fix the byte layout of player lists, records, situations and play patterns,
 * so every read sequence must match the server's field order and widths exactly.
 */
using System;
using System.Collections.Generic;
using Gong.Mechanism;
using Match;
using UnityEngine;

using AI = Gong.Mechanism.AIFunc;


namespace Net
{
	//================================================================//
	// GAME PROTOCOL 
	//================================================================//

	public static partial class GProtocol
	{
		/// <summary>
		/// Asks the server for the postseason reward. Returns Locked without sending while a
		/// request of this type is still pending; OnRecv_A_LEAGUE_POSTSEASON_REWARD releases that
		/// lock.
		/// </summary>
		public static Result OnSend_R_LEAGUE_POSTSEASON_REWARD()
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_LEAGUE_POSTSEASON_REWARD) == false)
			{
				return Result.Locked;
			}

			WaitingUI.Active(true, null);

            PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_LEAGUE_POSTSEASON_REWARD, PACKET_ENCRYPT_TYPE.pET_NONE);
			if (pw.SendPacketEx(false) == false)
			{
				return Result.Failed;
			}
            return Result.OK;
		}

        public static Result OnRecv_A_LEAGUE_POSTSEASON_REWARD(PacketRead reader)
        {
            // Unlock and hide the waiting UI before checking the result, so a failed reply also
            // frees this request type for a new send.
            Packet.Unlock(PROTOCOL_TYPE.R_LEAGUE_POSTSEASON_REWARD);
            WaitingUI.Active(false, null);
            // Constructing Result consumes the status from the reader; the payload after it is
            // read only when the status is OK.
            Result result = new Result(reader);
            if (result.isOK)
            {
                LeagueSeason.SeriesType Type = (LeagueSeason.SeriesType)reader.ReadByte();
                // reward and score are read to consume their fields in order; only the series type
                // is passed on to the schedule.
                int reward = reader.ReadInt32();
                int score = reader.ReadInt32();
                leagueMgr.OnState(LeagueSeason.ProgressState.Result);          // 리그 성적 보상 대기중

                leagueMgr.scheduleMgr.Next(Type, 0, false);                    // 리그 성적 보상 : 프로그래스는 0으로 끊음
            }
            return result;
        }

        /// <summary>
        /// Requests the league end; the reply is handled by OnRecv_A_LEAGUE_END under the same
        /// lock.
        /// </summary>
        public static Result OnSend_R_LEAGUE_END()
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_LEAGUE_END) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true, null);

            PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_LEAGUE_END, PACKET_ENCRYPT_TYPE.pET_NONE);
            if (pw.SendPacketEx(false) == false)
            {
                return Result.Failed;
            }
            return Result.OK;
        }

        /// <summary>
        /// Fills endData with the series type and league level only on an OK result; otherwise
        /// endData stays null, so callers must check the result before using it.
        /// </summary>
        public static Result OnRecv_A_LEAGUE_END(PacketRead reader, out LeagueEndData endData)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_LEAGUE_END);
            WaitingUI.Active(false, null);
            endData = null;

            Result result = new Result(reader);
            if (result.isOK)
            {
                endData = new LeagueEndData();
                endData.seriesType = (LeagueSeason.SeriesType)reader.ReadByte();
                endData.leagueLevel = reader.ReadByte();

                leagueMgr.OnState(LeagueSeason.ProgressState.End);
            }
            return result;
        }

        /// <summary>
        /// Sends the team overall as one byte; as a notification it takes no lock and shows no
        /// waiting UI.
        /// </summary>
        public static Result OnSend_N_LEAGUE_OVERALL_SYNC(byte teamOverall)
        {
            PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.N_LEAGUE_OVERALL_SYNC, PACKET_ENCRYPT_TYPE.pET_NONE);
            pw.Serialize(teamOverall);

            if (pw.SendPacketEx(false) == false)
            {
                return Result.Failed;
            }

            return Result.OK;
        }

        //================================================================//

        public static Result OnSend_R_MAILITEM_LIST(int mailIndex, int mailCount)
		{
			// Sends mailIndex and mailCount as two Int32 values in that order.
			if (Packet.Lock(PROTOCOL_TYPE.R_MAILITEM_LIST) == false)
			{
				return Result.Locked;
			}

			WaitingUI.Active(true, null);

			var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_MAILITEM_LIST, PACKET_ENCRYPT_TYPE.pET_NONE);

			writer.Serialize(mailIndex);
			writer.Serialize(mailCount);

			if (writer.SendPacketEx(false) == false)
			{
				return Result.Failed;
			}

			return Result.OK;
		}

		public static Result OnRecv_A_MAILITEM_LIST(PacketRead reader, out MailListData mails)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_MAILITEM_LIST);
			WaitingUI.Active(false, null);
			mails = null;

			Result result = new Result(reader);
			if (result.isOK)
			{
				mails = new MailListData();

				// These two values must still be read so that maxMailCount and the list after them
				// line up; their values are not kept.
				int mailIndex = reader.ReadInt32();
				int mailCount = reader.ReadInt32();

				mails.maxMailCount = reader.ReadInt32();

				// The entry count is one byte, so one reply holds at most 255 mails; each
				// MailData.Read consumes its whole entry before the next one starts.
				byte count = reader.ReadByte();

				for (int i = 0; i < count; ++i)
				{
					MailData mailData = new MailData();
					mailData.Read(reader);
					mails.mailDatas.Add(mailData);
				}
			}
			return result;
		}

		//================================================================//

		public static Result OnSend_R_MAILITEM_RECV(int mailUID)
		{
			// Claims one mail in the same list form as the claim-all request, a one-byte count of
			// 1 followed by the UID, so both senders share one wire format and one reply handler.
			if (Packet.Lock(PROTOCOL_TYPE.R_MAILITEM_RECV) == false)
			{
				return Result.Locked;
			}

			WaitingUI.Active(true, null);

			var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_MAILITEM_RECV, PACKET_ENCRYPT_TYPE.pET_NONE);

			writer.Serialize((byte)1);		// count = 1
			writer.Serialize(mailUID);

			if (writer.SendPacketEx(false) == false)
			{
				return Result.Failed;
			}

			return Result.OK;
		}

        public static Result OnSend_R_MAILITEM_RECV_ALL(List<int> mailUIDs)
        {
            // Shares the R_MAILITEM_RECV lock with the single-mail claim, so only one claim of
            // either kind can be pending at a time.
            if (Packet.Lock(PROTOCOL_TYPE.R_MAILITEM_RECV) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true, null);

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_MAILITEM_RECV, PACKET_ENCRYPT_TYPE.pET_NONE);
            // For example, 8 UIDs give a count of 5 and only mailUIDs[0] to mailUIDs[4] are sent;
            // 3 UIDs give 3; an empty list sends a count of 0. UIDs past the fifth are not sent by
            // this call.
            int count = Mathf.Min(5, mailUIDs.Count); // 메일 받기 프로토콜 최대 5개 제한

            writer.Serialize((byte)count);
            for(int i = 0; i < count; i++)
            {
                writer.Serialize(mailUIDs[i]);
            }

            if (writer.SendPacketEx(false) == false)
            {
                return Result.Failed;
            }

            return Result.OK;
        }

		/// <summary>
		/// The sections are read strictly in order: mails, money, items into itemMgr, cards into
		/// the roster, emblem info, UI skin info, then the balances. Reading any section out of
		/// order would shift every field after it.
		/// </summary>
		public static Result OnRecv_A_MAILITEM_RECV(PacketRead reader, out MailRecvData mailRecvData)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_MAILITEM_RECV);
			WaitingUI.Active(false, null);

			mailRecvData = null;

			Result result = new Result(reader);

			if (result.isOK)
			{
				mailRecvData = new MailRecvData();

				mailRecvData.ReadMails(reader);
                mailRecvData.ReadMoney(reader);
				mailRecvData.ReadItems(reader, itemMgr);
				mailRecvData.ReadCards(reader, myClubMgr.roster);

				OnRead_A_EMBLEM_INFO(reader);
				OnRead_A_UISKIN_INFO(reader);

				// Widths differ: gold, cash, mileage and MyClubTP are Int64, while MyClubSP and
				// the value stored as ChallengePoint are Int32.
				long gold = reader.ReadInt64();
				long cash = reader.ReadInt64();
				long Mileage = reader.ReadInt64();
				int nMyClubSP = reader.ReadInt32();
				long nMyClubTP = reader.ReadInt64();
				// MyClubTeamSP is not in the packet; every OK reply sets it to 0.
				int nMyClubTeamSP = 0;

				int nPlatinumB = reader.ReadInt32();

				userInfo.SetMoney(MoneyType.Gold, gold);
				userInfo.SetMoney(MoneyType.Cash, cash);
				userInfo.SetMoney(MoneyType.Mileage, Mileage);
				userInfo.SetMoney(MoneyType.MyClubSP, nMyClubSP);
				userInfo.SetMoney(MoneyType.MyClubTP, nMyClubTP);
				userInfo.SetMoney(MoneyType.MyClubTeamSP, nMyClubTeamSP);
				userInfo.SetMoney(MoneyType.ChallengePoint, nPlatinumB);
			}
			return result;
		}

		//================================================================//

		public static Result OnSend_R_MAILITEM_DELETE(int mailUID)
		{
			// Deletes one mail by UID; the reply is parsed by MailDelData.ReadMails in
			// OnRecv_A_MAILITEM_DELETE.
			if (Packet.Lock(PROTOCOL_TYPE.R_MAILITEM_DELETE) == false)
			{
				return Result.Locked;
			}

			WaitingUI.Active(true, null);

			var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_MAILITEM_DELETE, PACKET_ENCRYPT_TYPE.pET_NONE);

			writer.Serialize(mailUID);

			if (writer.SendPacketEx(false) == false)
			{
				return Result.Failed;
			}

			return Result.OK;
		}

		public static Result OnRecv_A_MAILITEM_DELETE(PacketRead reader, out MailDelData delData)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_MAILITEM_DELETE);
			WaitingUI.Active(false, null);
			delData = null;

			Result result = new Result(reader);
			if (result.isOK)
			{
				delData = new MailDelData();
				delData.ReadMails(reader);
			}
			return result;
		}

		//================================================================//

		public static Result OnSend_R_USER_JOIN(string deviceID, int matchID)
		{
			// Uses the AX protocol set throughout: the lock, the packet builder and the send all
			// use AX variants, and the device ID is written with SerializeA before the Int32 match
			// ID.
			if (Packet.Lock(PROTOCOL_TYPE_AX.R_USER_JOIN) == false)
			{
				return Result.Locked;
			}

			WaitingUI.Active(true, null);

			var writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.R_USER_JOIN, PACKET_ENCRYPT_TYPE.pET_NONE);

			writer.SerializeA(deviceID);
			writer.Serialize(matchID);

			if (writer.SendPacketAx(false) == false)
			{
				return Result.Failed;
			}

			return Result.OK;
		}

		public static Result OnRecv_A_USER_JOIN(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE_AX.R_USER_JOIN);
			WaitingUI.Active(false, null);
			Result result = new Result(reader);
			// Only the failure path logs, with the server's return code; the result is returned
			// either way.
			if (result.isOK == false)
			{
				Debug.LogErrorFormat("Failed OnRecv_A_USER_JOIN : Return Code {0}", result.server);
			}
			return result;
		}

		//================================================================//

		public static void OnRecv_E_MATCH_MATCHING(PacketRead reader, out int matchID)
		{
			// Takes no lock and releases none. Reads the game number, match type, server address
			// and port, and for types 1, 2, 3 and 7 points ASERVER at that host and connects. Any
			// other type connects nothing, but matchID is still set to gameNo.
			int gameNo = reader.ReadInt32();
			byte matchType = reader.ReadByte();

			string serverIP = reader.ReadStringA();
			// The port arrives as a signed Int16 and is cast to ushort, so a port above 32767
			// keeps its value: -25536 becomes 40000.
			ushort serverPort = (ushort)reader.ReadInt16();

			QuickMatchManager quickMatchMgr = Singleton<QuickMatchManager>.Inst;

			switch (matchType)
			{
				case 1:		// 랜덤 대전 매칭
					// The address is updated before ConnectToServerEx so that the connection goes
					// to the host just read.
					netMgr.UpdateAddress(SERVER_TYPE.ASERVER, serverIP, serverPort);
					netMgr.ConnectToServerEx(OnConnectResult_QuickMatch, SERVER_TYPE.ASERVER);

					quickMatchMgr.SetReserveGameNum(gameNo);

					// 랜덤대전 로딩 조건
					if (quickMatchMgr.state != QuickMatch.QuickMatchState.Random_Search)
					{

						// Outside Random_Search, the scene is loaded in Random_Loading only when
						// the friend-versus info holds one of the four random modes; any other
						// mode leaves the scene as it is.
						QuickMatchMode mode = (QuickMatchMode)quickMatchMgr.friendVersusInfo.matchQType;

						if (mode == QuickMatchMode.Random_2P ||
							mode == QuickMatchMode.Random_3P ||
							mode == QuickMatchMode.Random_5P ||
							mode == QuickMatchMode.Random_6P
						    )
						{
							// 대기중 게임 ESC - 랜덤대전 입장에서 로딩후 다시 대기씬으로 리턴됨.
							AppScene.Load(SceneType.QuickMatchScene, (int)QuickMatch.QuickMatchState.Random_Loading, true);
						}
					}
					break;

				case 2:		// 친구 대전 시작
					netMgr.UpdateAddress(SERVER_TYPE.ASERVER, serverIP, serverPort);
					netMgr.ConnectToServerEx(OnConnectResult_QuickMatch, SERVER_TYPE.ASERVER);

					quickMatchMgr.SetReserveGameNum(gameNo);

					// In Friend_ChangeLineup nothing changes on screen. If the quick match scene
					// is already open in VS_Friend, its UI is reset in place; otherwise the scene
					// is loaded in Friend_ChangeLineup.
					if (quickMatchMgr.state != QuickMatch.QuickMatchState.Friend_ChangeLineup)
					{
						if (AppScene.sceneType == SceneType.QuickMatchScene &&
							quickMatchMgr.PlayMode == QuickMatchMode.VS_Friend)
						{
							MainUI.ShutsUIs();
							(AppScene.scene as QuickMatchScene).sceneUI.SetupPrepareUI(QuickMatchMode.VS_Friend);
						}
						else
						{
							AppScene.Load(SceneType.QuickMatchScene, (int)QuickMatch.QuickMatchState.Friend_ChangeLineup, true);
						}
					}
					break;

				case 3:		// Multi League
					// The game number is stored on the MyClub match data before connecting, and
					// this case uses the MyClub connect callback instead of the quick-match one.
					myClubMgr.versus.matchDataMgr.setInfo.gameNo = gameNo;
					netMgr.UpdateAddress(SERVER_TYPE.ASERVER, serverIP, serverPort);

					netMgr.ConnectToServerEx(OnConnectResult_MyClub, SERVER_TYPE.ASERVER);
					break;

				// Type 7 takes the same steps as type 3.
				case 7:		// Multi League Second Game
					myClubMgr.versus.matchDataMgr.setInfo.gameNo = gameNo;
					netMgr.UpdateAddress(SERVER_TYPE.ASERVER, serverIP, serverPort);

					netMgr.ConnectToServerEx(OnConnectResult_MyClub, SERVER_TYPE.ASERVER);
					break;
			}

			matchID = gameNo;
		}

		/// <summary>
		/// Writes the recorded situations: a one-byte count, then for each situation the card ID
		/// and eight bytes. The fifth byte is always 0, and OnRead_E_MATCH_GAME_RESULT_SITUATION
		/// skips one byte at the same point in its own layout.
		/// </summary>
		private static void OnPack_MATCH_SITUATION(PacketWriter pw, GameKeeper gKeeper)
		{
			// Both the written count and the loop bound use the byte value, so 300 situations
			// become a count of 44 and only the first 44 are written.
			byte count = (byte)gKeeper.situationCount;
			pw.Serialize(count);
			for (int i = 0; i < count; i++)
			{
				GameSituationInfo info = gKeeper.GetSituation(i);
				if (info == null)
				{
					Debug.LogError("!!!--ERROR--!!!");
					Debug.Break();
				}
				pw.Serialize(info.cardTID);
				pw.Serialize((byte)info.inning);
				pw.Serialize((byte)info.inningType);
				pw.Serialize((byte)info.situation);
				pw.Serialize((byte)0);
				pw.Serialize((byte)info.position);
				pw.Serialize((byte)info.index);
				pw.Serialize((byte)info.overall);
				pw.Serialize((byte)info.extraValue);
			}
		}

		/// <summary>
		/// Each record is the card ID, then type and value as one byte each, so a recordValue above
		/// 255 keeps only its low byte.
		/// </summary>
		private static void OnPack_MATCH_PLAYER_RECORD(PacketWriter pw, List<xPlayerRecord> list)
		{
			byte count = (byte)list.Count;
			pw.Serialize(count);
			for (int i = 0; i < count; i++)
			{
				pw.Serialize(list[i].cardTID);
				pw.Serialize((byte)list[i].recordType);
				pw.Serialize((byte)list[i].recordValue);
			}
		}

		/// <summary>
		/// ongoing and maximum are written with their own types, and
		/// OnRead_E_MATCH_PLAYER_STREAK_RECORD reads them back as UInt16.
		/// </summary>
		private static void OnPack_MATCH_PLAYER_STREAK_RECORD(PacketWriter pw, List<xStreakRecord> list)
		{
			byte count = (byte)list.Count;
			pw.Serialize(count);
			for (int i = 0; i < count; i++)
			{
				pw.Serialize(list[i].cardTID);
				pw.Serialize((byte)list[i].recordType);
				pw.Serialize(list[i].recordValue.ongoing);
				pw.Serialize(list[i].recordValue.maximum);
			}
		}

		/// <summary>
		/// Writes hot/cold location counts, then hit-direction counts. A null pattern writes just
		/// two zero counts, which OnRead_A_MATCH_PLAYPATTERN reads as an empty pattern.
		/// </summary>
		public static void OnPack_USER_PLAYPATTERN(PacketWriter pw, UserPlayPattern upp)
		{
			if (upp == null)
			{
				pw.Serialize((byte)0);
				pw.Serialize((byte)0);
				return;
			}

			byte count = (byte)upp.locationHotCold.Count;
			pw.Serialize(count);
			for (int i = 0; i < count; i++)
			{
				byte isPitcher = (upp.locationHotCold[i].isPitcher == true) ? (byte)1 : (byte)0;
				byte isLeft = (upp.locationHotCold[i].isLeft == true) ? (byte)1 : (byte)0;
				pw.Serialize(isPitcher);
				pw.Serialize(isLeft);
				// Each entry carries exactly nine total/count pairs, each one narrowed to Int16.
				for (int k = 0; k < 9; k++)
				{
					pw.Serialize((Int16)upp.locationHotCold[i].total[k]);
					pw.Serialize((Int16)upp.locationHotCold[i].count[k]);
				}
			}

			byte countZone = (byte)upp.directionHitBall.Length;
			pw.Serialize(countZone);
			for (int zone = 0; zone < countZone; zone++)
			{
				// Each zone index is written ahead of its three direction values, so the reader
				// can place every zone by its index.
				pw.Serialize((byte)zone);
				for (int pathIdx = 0; pathIdx < 3; pathIdx++)
				{
					pw.Serialize((Int16)upp.directionHitBall[zone].direction[pathIdx]);
				}
			}
		}

		/// <summary>
		/// Writes one team's pitcher stamina: a count, then the card ID, total stamina used and
		/// fatigue, the last two as bytes. A null team writes only a count of 0.
		/// </summary>
		private static void OnPack_MATCH_PLAYER_STAMINA(PacketWriter pw, Team team)
		{
			if (team == null)
			{
				pw.Serialize((byte)0);
				return;
			}

			pw.Serialize((byte)team.pitchers.Length);
			foreach (Player pitcher in team.pitchers)
			{
				pw.Serialize(pitcher.cardTID);
				pw.Serialize((byte)pitcher.useStaminaTotal);
				pw.Serialize((byte)pitcher.fatigue);
			}
		}

		/// <summary>
		/// Each entry holds three Int32 values, four status bytes and four position bytes. Then
		/// come 21 training bytes, each applied through SetAddStat with statKey and its index 0-20,
		/// and finally three Int32 attribute values.
		/// </summary>
		private static void OnRead_A_USER_JOIN_P_LIST(PacketRead reader, int statKey, out List<xPlayerData> list)
		{
			byte count = reader.ReadByte();
			list = new List<xPlayerData>(count);			// reserved memory.

			for (int i = 0; i < count; i++)
			{
				xPlayerData pData = new xPlayerData();

				pData.uniqueID = reader.ReadInt32();
				pData.cardTID = reader.ReadInt32();
				pData.exp = reader.ReadInt32();

				pData.trainingCount = reader.ReadByte();
				pData.useStamina = reader.ReadByte();
				pData.fatigue = reader.ReadByte();
				pData.condition = reader.ReadByte();

				pData.pitcher_pos = reader.ReadByte();
				pData.pitcher_idx = reader.ReadByte();
				pData.batter_pos = reader.ReadByte();
				pData.batter_idx = reader.ReadByte();

				for (byte j = 0; j < 21; j++)
				{
					byte buttonID = j;
					byte training = reader.ReadByte();

					pData.SetAddStat(statKey, buttonID, training);
				}

				for (byte j = 0; j < 3; j++)											// warningSpeedBall1_Limit2_Limit3_Limit
				{
					// The three attribute values are read and dropped so that the reader stays
					// aligned for the next player.
					int nAttrInfo = reader.ReadInt32();
				}

				list.Add(pData);
			}
		}

		/// <summary>
		/// Uses the same entry layout as the join list but ends after the four position bytes, with
		/// no training or attribute section.
		/// </summary>
		private static void OnRead_A_MATCH_PLAYER_LIST_QUICK(PacketRead reader, out List<xPlayerData> list)
		{
			byte count = reader.ReadByte();
			list = new List<xPlayerData>(count);			// reserved memory.

			for (int i = 0; i < count; i++)
			{
				xPlayerData pData = new xPlayerData();

				pData.uniqueID = reader.ReadInt32();
				pData.cardTID = reader.ReadInt32();
				pData.exp = reader.ReadInt32();

				pData.trainingCount = reader.ReadByte();
				pData.useStamina = reader.ReadByte();
				pData.fatigue = reader.ReadByte();
				pData.condition = reader.ReadByte();

				pData.pitcher_pos = reader.ReadByte();
				pData.pitcher_idx = reader.ReadByte();
				pData.batter_pos = reader.ReadByte();
				pData.batter_idx = reader.ReadByte();

				list.Add(pData);
			}
		}

		/// <summary>
		/// Uses the same prefix as the other player lists. Then 21 training slot types are applied
		/// with slot indexes 0-20, and three attributes are collected with indexes 0-2 and applied
		/// together after their loop.
		/// </summary>
		private static void OnRead_A_MATCH_PLAYER_LIST_MYCLUB(PacketRead reader, out List<xPlayerData> list)
		{
			byte count = reader.ReadByte();
			list = new List<xPlayerData>(count);			// reserved memory.

			for (int i = 0; i < count; i++)
			{
				xPlayerData pData = new xPlayerData();

				pData.uniqueID = reader.ReadInt32();
				pData.cardTID = reader.ReadInt32();
				pData.exp = reader.ReadInt32();

				pData.trainingCount = reader.ReadByte();
				pData.useStamina = reader.ReadByte();
				pData.fatigue = reader.ReadByte();
				pData.condition = reader.ReadByte();

				pData.pitcher_pos = reader.ReadByte();
				pData.pitcher_idx = reader.ReadByte();
				pData.batter_pos = reader.ReadByte();
				pData.batter_idx = reader.ReadByte();

				for (byte j = 0; j < 21; j++)
				{
					byte slotID = j;
					byte trainingSlotType = reader.ReadByte();

					MyClub.Utility.OnActiveTraining(slotID, trainingSlotType, ref pData);
				}

				List<MyClub.Attribute> attributes = new List<MyClub.Attribute>();
				for (byte j = 0; j < 3; j++)													// warningSpeedBall1_Limit2_Limit3_Limit
				{
					int nAttrInfo = reader.ReadInt32();
					attributes.Add(new MyClub.Attribute((int)j, nAttrInfo));
				}

				MyClub.Utility.OnActiveAttribute(attributes, ref pData);

				list.Add(pData);
			}
		}

		/// <summary>
		/// Uses the same layout as OnRead_A_MATCH_PLAYER_LIST_QUICK.
		/// </summary>
		private static void OnRead_A_MATCH_PLAYER_LIST_LEAGUE(PacketRead reader, out List<xPlayerData> list)
		{
			byte count = reader.ReadByte();
			list = new List<xPlayerData>(count);			// reserved memory.

			for (int i = 0; i < count; i++)
			{
				xPlayerData pData = new xPlayerData();

				pData.uniqueID = reader.ReadInt32();
				pData.cardTID = reader.ReadInt32();
				pData.exp = reader.ReadInt32();

				pData.trainingCount = reader.ReadByte();
				pData.useStamina = reader.ReadByte();
				pData.fatigue = reader.ReadByte();
				pData.condition = reader.ReadByte();

				pData.pitcher_pos = reader.ReadByte();
				pData.pitcher_idx = reader.ReadByte();
				pData.batter_pos = reader.ReadByte();
				pData.batter_idx = reader.ReadByte();

				list.Add(pData);
			}
		}

		/// <summary>
		/// Each result entry carries one Int32 that is used as both uniqueID and cardTID, then exp
		/// and the four position bytes; the stamina and condition fields keep their defaults.
		/// </summary>
		private static void OnRead_E_MATCH_GAME_RESULT_P_LIST(PacketRead reader, out List<xPlayerData> list)
		{
			byte count = reader.ReadByte();
			list = new List<xPlayerData>(count);			// reserved memory.

			for (int i = 0; i < count; i++)
			{
				xPlayerData pData = new xPlayerData();

				pData.uniqueID = pData.cardTID = reader.ReadInt32();
				pData.exp = reader.ReadInt32();

				pData.pitcher_pos = reader.ReadByte();
				pData.pitcher_idx = reader.ReadByte();
				pData.batter_pos = reader.ReadByte();
				pData.batter_idx = reader.ReadByte();

				list.Add(pData);
			}
		}

		/// <summary>
		/// Reads each substitution as sequence number, outgoing card ID and incoming card ID; a
		/// list of 0 or 1 entries is left unsorted.
		/// </summary>
		private static void OnRead_E_MATCH_PLAYER_CHANGE_LIST(PacketRead reader, out List<xChangeData> list)
		{
			byte count = reader.ReadByte();
			list = new List<xChangeData>(count);

			for (int i = 0; i < count; i++)
			{
				xChangeData changeData = new xChangeData();
				changeData.seqNO = reader.ReadInt32();
				changeData.outCardTID = reader.ReadInt32();
				changeData.inCardTID = reader.ReadInt32();

				list.Add(changeData);
			}

			if (1 < count)
			{
				list.Sort(Match.xChangeData.Compare);	// 순번대로 sort해줌.
			}
		}

		/// <summary>
		/// Each entry is a card ID, a one-byte type and a one-byte value, which is the layout
		/// OnPack_MATCH_PLAYER_RECORD writes.
		/// </summary>
		private static void OnRead_E_MATCH_PLAYER_RECORD(PacketRead reader, out List<xPlayerRecord> list)
		{
			byte count = reader.ReadByte();
			list = new List<xPlayerRecord>(count);

			for (int i = 0; i < count; i++)
			{
				xPlayerRecord changeData = new xPlayerRecord(0, 0, 0, 0);
				changeData.cardTID = reader.ReadInt32();
				changeData.recordType = reader.ReadByte();
				changeData.recordValue = reader.ReadByte();

				list.Add(changeData);
			}
		}

		/// <summary>
		/// Each entry is a card ID, a one-byte type and two UInt16 values, in the same order
		/// OnPack_MATCH_PLAYER_STREAK_RECORD writes them.
		/// </summary>
		private static void OnRead_E_MATCH_PLAYER_STREAK_RECORD(PacketRead reader, out List<xStreakRecord> list)
		{
			byte count = reader.ReadByte();
			list = new List<xStreakRecord>(count);

			for (int i = 0; i < count; i++)
			{
				xStreakRecord r = new xStreakRecord(0, 0, 0);
				r.cardTID = reader.ReadInt32();
				r.recordType = reader.ReadByte();
				r.recordValue.ongoing = reader.ReadUInt16();
				r.recordValue.maximum = reader.ReadUInt16();

				list.Add(r);
			}
		}

		/// <summary>
		/// Each situation starts with an Int32 sequence that the packer in this file does not
		/// write. Every entry is added through Happend, and the whole set is sorted once after the
		/// loop.
		/// </summary>
		private static void OnRead_E_MATCH_GAME_RESULT_SITUATION(PacketRead reader, out GameSituation data)
		{
			byte situationCount = reader.ReadByte();
			data = new GameSituation(situationCount);

			for (int i = 0; i < situationCount; i++)
			{
				GameSituationInfo info = new GameSituationInfo();
				info.sequence = reader.ReadInt32();
				info.cardTID = reader.ReadInt32();
				info.inning = reader.ReadByte();
				info.inningType = (Match.InningType)reader.ReadByte();
				info.situation = (GameSituationType)reader.ReadByte();
				// This byte is read and discarded to keep the fields that follow aligned.
				reader.ReadByte();
				info.position = (PlayerPosition)reader.ReadByte();
				info.index = reader.ReadByte();
				info.overall = reader.ReadByte();
				info.extraValue = reader.ReadByte();

				data.Happend(info);
			}
			data.Sort();
		}

		/// <summary>
		/// Reads zone entries, then path entries, and creates the pattern when the caller passes
		/// null. Unlike OnRead_A_MATCH_PLAYPATTERN, this layout uses Int32 values.
		/// </summary>
		private static void OnRead_USER_PLAYPATTERN(PacketRead reader, ref UserPlayPattern upp)
		{
			if (upp == null)
			{
				upp = new UserPlayPattern();
			}

			byte countZone = reader.ReadByte();
			for (int i = 0; i < countZone; i++)
			{
				OnRead_USER_PLAYPATTERN_ZONE(reader, ref upp);
			}

			byte countPath = reader.ReadByte();
			for (int i = 0; i < countPath; i++)
			{
				OnRead_USER_PLAYPATTERN_PATH(reader, ref upp);
			}
		}

		private static void OnRead_USER_PLAYPATTERN_PATH(PacketRead reader, ref UserPlayPattern upp)
		{
			if (upp == null)
			{
				upp = new UserPlayPattern();
			}

			byte zone = reader.ReadByte();
			for (int pathIdx = 0; pathIdx < 3; pathIdx++)
			{
				Int32 count = reader.ReadInt32();
				// The zone byte indexes directionHitBall directly, so a value past its length
				// throws IndexOutOfRangeException.
				upp.directionHitBall[zone].direction[pathIdx] = count;
			}
		}

		private static void OnRead_USER_PLAYPATTERN_ZONE(PacketRead reader, ref UserPlayPattern upp)
		{
			if (upp == null)
			{
				upp = new UserPlayPattern();
			}

			// Fresh nine-slot arrays are allocated on every call.
			int[] total = new int[9];
			int[] count = new int[9];

			byte isPitcher = reader.ReadByte();
			byte isLeft = reader.ReadByte();
			for (int k = 0; k < 9; k++)
			{
				total[k] = reader.ReadInt32();
				count[k] = reader.ReadInt32();
			}

			// isPitcher and isLeft count as true only for a byte of exactly 1; any other value
			// counts as false.
			upp.SetHotColdCount(isPitcher == 1, isLeft == 1, total, count);
		}

		/// <summary>
		/// Reads the layout OnPack_USER_PLAYPATTERN writes: Int16 values, with each zone index
		/// ahead of its three directions.
		/// </summary>
		private static void OnRead_A_MATCH_PLAYPATTERN(PacketRead reader, ref UserPlayPattern upp)
		{
			if (upp == null)
			{
				upp = new UserPlayPattern();
			}

			// The two arrays are allocated once and refilled for every position entry before
			// SetHotColdCount is called.
			int[] total = new int[9];
			int[] count = new int[9];

			byte positionCount = reader.ReadByte();
			for (int i = 0; i < positionCount; i++)
			{
				byte isPitcher = reader.ReadByte();
				byte isLeft = reader.ReadByte();

				for (int k = 0; k < 9; k++)
				{
					total[k] = reader.ReadInt16();
					count[k] = reader.ReadInt16();
				}

				upp.SetHotColdCount(isPitcher == 1, isLeft == 1, total, count);
			}

			byte zoneCount = reader.ReadByte();
			for (int i = 0; i < zoneCount; i++)
			{
				byte zone = reader.ReadByte();

				for (int pathIdx = 0; pathIdx < 3; pathIdx++)
				{
					Int32 val = reader.ReadInt16();
					upp.directionHitBall[zone].direction[pathIdx] = val;
				}
			}
		}

		/// <summary>
		/// Sends one side's substitutions: the side as a byte, the count as a byte, then the
		/// outgoing and incoming card IDs for each change. The lock is taken on the protocol the
		/// caller passes in.
		/// </summary>
		private static Result OnSend_R_INGAME_PLAYER_CHANGE(PROTOCOL_TYPE protocol, FieldType fieldType, List<ChangeData> listData)
		{
			if (Packet.Lock(protocol) == false)
			{
				return Result.Locked;
			}

			WaitingUI.Active(true, null);

			var writer = netMgr.PacketEx(protocol, PACKET_ENCRYPT_TYPE.pET_NONE);

			writer.Serialize((byte)fieldType);
			writer.Serialize((byte)listData.Count);
			for (int i = 0; i < listData.Count; i++)
			{
				writer.Serialize(listData[i].outCardTID);
				writer.Serialize(listData[i].inCardTID);
			}

			if (writer.SendPacketEx(false) == false)
			{
				return Result.Failed;
			}

			return Result.OK;
		}

		/// <summary>
		/// unlockProtocol must be the protocol given to OnSend_R_INGAME_PLAYER_CHANGE; otherwise
		/// that lock stays held.
		/// </summary>
		private static Result OnRead_A_INGAME_PLAYER_CHANGE(PROTOCOL_TYPE unlockProtocol, PacketRead reader)
		{
			Packet.Unlock(unlockProtocol);
			WaitingUI.Active(false, null);

			Result result = new Result(reader);
			if (result.isOK)
			{
				// GAME에 바로 반영한다.
				FieldType fieldType = (FieldType)reader.ReadByte();
				byte count = reader.ReadByte();
				List<Match.ChangeData> list = new List<Match.ChangeData>(count);
				for (byte i = 0; i < count; i++)
				{
					int outTID = reader.ReadInt32();
					int inTID = reader.ReadInt32();
					// ChangeData takes the incoming card ID first, although the packet lists the
					// outgoing one first.
					list.Add(new Match.ChangeData(inTID, outTID));
				}
				// The card IDs of positions 11, 12 and 13 go into slots 0, 1 and 2. A missing
				// player leaves 0 in its slot, and when AI.IsEmptyRunner() is true all three slots
				// stay 0.
				int[] arrCardID = new int[3];
				if (AI.IsEmptyRunner() == false)
				{
					Player runner = null;
					for (int i = 0; i < 3; i++)
					{
						runner = Match.Instance.gameMgr.playerMgr.GetPlayer((E_PLAYER_POSITION)(11 + i));
						if (runner != null) arrCardID[i] = runner.cardTID;
					}
				}

				Match.Instance.gameMgr.gameAct.change.ChangePlayer(fieldType, list, arrCardID);	// IngameTurn 이전에는 ChangePlayer를 GameProtocol 에서 호출 하지 말자. - 필요하더라도 래핑하자.
			}
			return result;
		}

		/// <summary>
		/// Reports a turn end in a fixed order: inning, inning type and score; two sections with
		/// zero counts; pitcher records away then home; batter records away then home; the user
		/// team's streaks; pitch and count state; three runner slots; decision pitchers; play
		/// pattern; situations; and both teams' stamina.
		/// </summary>
		private static Result OnSend_N_INGAME_TURNEND(PROTOCOL_TYPE protocol)
		{
			var writer = netMgr.PacketEx(protocol, PACKET_ENCRYPT_TYPE.pET_NONE);

			var recorder = Match.Instance.gameMgr.gameKeeper;
			writer.Serialize((byte)recorder.playInning);
			writer.Serialize((byte)recorder.playInningType);
			writer.Serialize((Int16)recorder.playInningScore);

			// Both counts are 0, so these loops write nothing and only the two count bytes go out.
			byte playerResutCount = 0;
			writer.Serialize(playerResutCount);

			for (int i = 0; i < playerResutCount; ++i)
			{
				int cardTID = 0;
				int pitDelta = 0;
				int batDelta = 0;
				writer.Serialize(cardTID);
				writer.Serialize(pitDelta);
				writer.Serialize(batDelta);
			}
			byte situationCount = 0;
			writer.Serialize(situationCount);

			for (int i = 0; i < situationCount; ++i)
			{
				int cardTID = 0;
				int situation = 0;
				int score = 0;
				writer.Serialize(cardTID);
				writer.Serialize(situation);
				writer.Serialize(score);
			}

			OnPack_MATCH_PLAYER_RECORD(writer, recorder.awayTeamData.pitcherRecords);
			OnPack_MATCH_PLAYER_RECORD(writer, recorder.homeTeamData.pitcherRecords);

			OnPack_MATCH_PLAYER_RECORD(writer, recorder.awayTeamData.batterRecords);
			OnPack_MATCH_PLAYER_RECORD(writer, recorder.homeTeamData.batterRecords);

			OnPack_MATCH_PLAYER_STREAK_RECORD(writer, recorder.userTeamData.streakRecords);

			writer.Serialize(recorder.pitchCount);	// * only client
			writer.Serialize((byte)recorder.batterIndex);	// * only client
			writer.Serialize((byte)recorder.outCount);		// *
			writer.Serialize((byte)recorder.strikeCount);	// *
			writer.Serialize((byte)recorder.ballCount);		// *

			writer.Serialize(recorder.runner_01Base.cardTID);
			writer.Serialize(recorder.runner_01Base.pitcherTID);
			writer.Serialize(recorder.runner_02Base.cardTID);
			writer.Serialize(recorder.runner_02Base.pitcherTID);
			writer.Serialize(recorder.runner_03Base.cardTID);
			writer.Serialize(recorder.runner_03Base.pitcherTID);

			writer.Serialize(recorder.winPitcherID);	// *
			writer.Serialize(recorder.losePitcherID);	// *
			writer.Serialize(recorder.savePitcherID);	// *

			// A highlight game sends an empty pattern in place of the recorded one.
			OnPack_USER_PLAYPATTERN(writer, (recorder.gameMgr.isHighlightGame == true) ? null : recorder.userPlayPattern);

			OnPack_MATCH_SITUATION(writer, recorder);

			OnPack_MATCH_PLAYER_STAMINA(writer, recorder.gameMgr.awayTeam);
			OnPack_MATCH_PLAYER_STAMINA(writer, recorder.gameMgr.homeTeam);

			if (writer.SendPacketEx(false) == false)
			{
				return Result.Failed;
			}

			// Logging and Reset run only after a successful send; if the send fails, the recorder
			// keeps this turn's data.
			recorder.LOG_GameTurnEnd();
			recorder.LOG_GameRecords();
			recorder.LOG_GameSituations();

			recorder.Reset();

			return Result.OK;
		}

		/// <summary>
		/// Writes the side byte, then that side's hold condition as an int; any value other than
		/// Away takes the home team's value.
		/// </summary>
		private static Result OnSend_N_INGAME_HOLDCONDITION(PROTOCOL_TYPE protocol, FieldType fieldType)
		{
			var writer = netMgr.PacketEx(protocol, PACKET_ENCRYPT_TYPE.pET_NONE);

			int holdCondition = (fieldType == FieldType.Away) ? Match.Instance.gameMgr.gameRecorder.awayTeam.holdCondition : Match.Instance.gameMgr.gameRecorder.homeTeam.holdCondition;
			writer.Serialize((byte)fieldType);
			writer.Serialize(holdCondition);

			if (writer.SendPacketEx(false) == false)
			{
				return Result.Failed;
			}

			return Result.OK;
		}

		/// <summary>
		/// Sends the play type as one byte with no lock and no waiting UI.
		/// </summary>
		private static Result OnSend_N_INGAME_PLAYTYPE_CHANGE(PROTOCOL_TYPE protocol, byte playType)
		{
			var writer = netMgr.PacketEx(protocol, PACKET_ENCRYPT_TYPE.pET_NONE);

			writer.Serialize(playType);

			if (writer.SendPacketEx(false) == false)
			{
				return Result.Failed;
			}
			return Result.OK;
		}
	}

}
