/*
 * Serialises the client's in-game and mission requests onto the network and reads the server's
 * answers back into match, mission, user and club state. Most requests follow one handshake: an
 * OnSend method locks its protocol and shows the waiting UI, and the matching OnRecv or OnRead
 * method unlocks that same protocol, hides the UI, and reads the payload only when the leading
 * Result is OK. Every reader consumes fields in the exact order and width the server writes them.
 * Values that are read but never stored still move the stream forward, so dropping or reordering
 * any read misaligns every field after it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Net
{
	public static partial class GProtocol
	{
		//-------------------------------------------------------
		// Match
		//-------------------------------------------------------		
		static Result OnSend_N_INGAME_HIGHLIGHT_SKIPPED(PROTOCOL_TYPE protocol)
		{
			// The packet layout is fixed: 12 top-inning scores, 12 bottom-inning scores, the
			// homerun and trajectory blocks, the record blocks, then the count, runner, pitcher
			// and situation fields. The receiver depends on this order, so nothing here can be
			// moved.
			PacketWriter packetWriter = netMgr.PacketEx(protocol);

			var keeper = Match.Instance.gameMgr.gameKeeper;
			var gameScore = Match.Instance.gameMgr.gameInfo.gameScore;

			// Innings are numbered from 1, so i = 0 asks for inning 1 and i = 11 for inning 12.
			// Each score is narrowed to a short before it is written.
			for (int i = 0; i < 12; ++i)
			{
				short topScore = (short)gameScore.GetInningScore(i + 1, Match.InningType.Top);
				packetWriter.Serialize(topScore);
			}

			for (int i = 0; i < 12; ++i)
			{
				short bottomScore = (short)gameScore.GetInningScore(i + 1, Match.InningType.Bottom);
				packetWriter.Serialize(bottomScore);
			}

			byte homerunCount = 0;
			packetWriter.Serialize(homerunCount);
			for (int i = 0; i < homerunCount; ++i)
			{
				int fieldType = 0;
				int xPos = 0;
				int yPos = 0;

				packetWriter.Serialize(fieldType);
				packetWriter.Serialize(xPos);
				packetWriter.Serialize(yPos);
			}

			byte trajectoryBallTypeCount = 0;
			packetWriter.Serialize(trajectoryBallTypeCount);
			for (var btIter = 0; btIter < trajectoryBallTypeCount; ++btIter)
			{
				int trajectoryOriginalIndex = 0;
				int trajectoryIndex = 0;
				int effectPositionCase = 0;

				packetWriter.Serialize(trajectoryOriginalIndex);
				packetWriter.Serialize(trajectoryIndex);
				packetWriter.Serialize(effectPositionCase);
			}

			// The record lists go out in a fixed order: away pitchers, home pitchers, away
			// batters, home batters, then the user team's streak records.
			OnPack_MATCH_PLAYER_RECORD(packetWriter, keeper.awayTeamData.pitcherRecords);
			OnPack_MATCH_PLAYER_RECORD(packetWriter, keeper.homeTeamData.pitcherRecords);
			OnPack_MATCH_PLAYER_RECORD(packetWriter, keeper.awayTeamData.batterRecords);
			OnPack_MATCH_PLAYER_RECORD(packetWriter, keeper.homeTeamData.batterRecords);
			OnPack_MATCH_PLAYER_STREAK_RECORD(packetWriter, keeper.userTeamData.streakRecords);

			// The current inning is written as a byte, the half as a byte, and the running inning
			// score as a short.
			packetWriter.Serialize((byte)keeper.playInning);
			packetWriter.Serialize((byte)keeper.playInningType);
			packetWriter.Serialize((short)keeper.playInningScore);

			packetWriter.Serialize(Match.Instance.gameMgr.awayTeam.pitcher.pitchCount);
			packetWriter.Serialize(Match.Instance.gameMgr.homeTeam.pitcher.pitchCount);

			packetWriter.Serialize((byte)Match.Instance.gameMgr.awayTeam.curBattingOrder);
			packetWriter.Serialize((byte)Match.Instance.gameMgr.homeTeam.curBattingOrder);

			packetWriter.Serialize((byte)keeper.outCount);
			packetWriter.Serialize((byte)keeper.strikeCount);
			packetWriter.Serialize((byte)keeper.ballCount);

			// Each of the three bases sends the runner's card TID followed by the TID of the
			// pitcher tied to that runner.
			packetWriter.Serialize(keeper.runner_01Base.cardTID);
			packetWriter.Serialize(keeper.runner_01Base.pitcherTID);
			packetWriter.Serialize(keeper.runner_02Base.cardTID);
			packetWriter.Serialize(keeper.runner_02Base.pitcherTID);
			packetWriter.Serialize(keeper.runner_03Base.cardTID);
			packetWriter.Serialize(keeper.runner_03Base.pitcherTID);

			packetWriter.Serialize(keeper.winPitcherID);
			packetWriter.Serialize(keeper.losePitcherID);
			packetWriter.Serialize(keeper.savePitcherID);

			// A highlight game sends a null play pattern in place of the keeper's recorded one.
			OnPack_USER_PLAYPATTERN(packetWriter, !keeper.gameMgr.isHighlightGame ? keeper.userPlayPattern : null);

			OnPack_MATCH_SITUATION(packetWriter, keeper);

			OnPack_MATCH_PLAYER_STAMINA(packetWriter, keeper.gameMgr.awayTeam);
			OnPack_MATCH_PLAYER_STAMINA(packetWriter, keeper.gameMgr.homeTeam);

			// The keeper writes its logs and is reset only after a successful send. Logging runs
			// before Reset so the logs still see this turn's state. When the send fails, the
			// keeper keeps its data.
			if (true == packetWriter.SendPacketEx())
			{
				keeper.LOG_GameTurnEnd();
				keeper.LOG_GameRecords();
				keeper.LOG_GameSituations();
				keeper.Reset();

				return Result.OK;
			}
			else
			{
				return Result.Failed;
			}
		}

		//-------------------------------------------------------
		static Result OnSend_R_INGAME_INNING_CHANGE(PROTOCOL_TYPE protocol)
		{
			// When the protocol is already locked, the call returns Locked at once, so no second
			// inning-change request can go out while one is waiting for an answer.
			if (false == Packet.Lock(protocol))
				return Result.Locked;

            WaitingUI.Active(true);

            Match.GameKeeper keeper = Match.Instance.gameMgr.gameKeeper;

            PacketWriter packetWriter = netMgr.PacketEx(protocol);
            // The half-inning type is written before the inning number.
            // OnRead_A_INGAME_INNING_CHANGE reads them back in the same order.
            packetWriter.Serialize((byte)keeper.playInningType);
            packetWriter.Serialize((byte)keeper.playInning);

			if (false == packetWriter.SendPacketEx())
			{
				return Result.Failed;
			}

			return Result.OK;
		}

		//-------------------------------------------------------
		static Result OnRead_A_INGAME_INNING_CHANGE(PROTOCOL_TYPE unlockProtocol, PacketRead reader)
		{
			// The unlock, hiding the waiting UI and un-pausing the inning change all happen before
			// the result is checked, so they also run when the server reports an error.
			Packet.Unlock(unlockProtocol);
            WaitingUI.Active(false);

            Match.GameKeeper.UnPauseInningChange();

			Result result = new Result(reader);
			if (result.isOK)
			{
                Match.GameKeeper keeper = Match.Instance.gameMgr.gameKeeper;
                // A missing game keeper returns its own error result before any payload byte is
                // read.
                if (keeper == null) return new Result(0, (ushort)1001);

				int recvInningType = reader.ReadByte();
				int recvInning = reader.ReadByte();

				// The echoed inning and half are compared with the keeper's current values. A
				// mismatch is only logged and the server's result is still returned unchanged.
				if (keeper.playInning != recvInning || (int)keeper.playInningType != recvInningType)
				{
					Debug.LogErrorFormat("[INGAME] Protocol Type : {0} error!", unlockProtocol);
				}
			}

			return result;
		}

		//-------------------------------------------------------
		//	경기 종료
		//-------------------------------------------------------
		public static Result OnSend_N_ACCOUNT_INGAME_QUIT()
		{
			// This is a notification with no body and no lock, so it can be sent again at any
			// time.
			PacketWriter packetWriter = netMgr.PacketEx(PROTOCOL_TYPE.N_ACCOUNT_INGAME_QUIT);
			if (false == packetWriter.SendPacketEx())
			{
				return Result.Failed;
			}

			return Result.OK;
		}

		//-------------------------------------------------------
		//	공통
		//-------------------------------------------------------
		public static Result OnRead_MATCH_GAME_INFO(PacketRead reader)
		{
			// Both team blocks follow the three ints and the event byte in order. The first call
			// consumes the first team and the second call the next.
			int gameTypeMask = reader.ReadInt32();
			int gameStateMask = reader.ReadInt32();
			int gameSeqNo = reader.ReadInt32();
			int regularEventMask = reader.ReadByte();

			OnRead_MATCH_GAME_TEAMINFO(reader);

			OnRead_MATCH_GAME_TEAMINFO(reader);

			return Result.OK;
		}

		//-------------------------------------------------------
		public static Result OnRead_MATCH_GAME_TEAMINFO(PacketRead reader)
		{
			// The header fields make up a fixed 59-byte block: an int TID, a string, six ints, two
			// bytes, one long and seven ints. The string's length is set by the reader.
			int recvTID = reader.ReadInt32();
			string recvTeamName = reader.ReadString();
			int recvTotalRBI = reader.ReadInt32();
			int recvTotalWins = reader.ReadInt32();
			int recvTotalLoses = reader.ReadInt32();
			int recvTotalDraws = reader.ReadInt32();
			int recvTotalAttendance = reader.ReadInt32();
			int recvTotalHomerun = reader.ReadInt32();
			byte recvHomeTeamLevel = reader.ReadByte();
			byte recvHomeTeamDifficulty = reader.ReadByte();
			long recvHomeExp = reader.ReadInt64();
			Int32 recvHomeSkillPoint = reader.ReadInt32();
			Int32 recvHomeFieldPower = reader.ReadInt32();
			Int32 recvHomeTeamPower = reader.ReadInt32();
			Int32 recvHomeMoral = reader.ReadInt32();
			Int32 recvBaseDefence = reader.ReadInt32();
			Int32 recvBenchDefence = reader.ReadInt32();

			List<Match.xPlayerData> _matchInfo;
			List<Match.xTeamRecentRecord> _recentVOList = new List<Match.xTeamRecentRecord>();
			Match.GameLoader _gameLoader = new Match.GameLoader();
			Int32 _staffClassCode = 0;

			// The nested blocks follow in this order: recent records, player list, staff, then
			// season records read once with false and once with true. The player list filled by
			// the second call is passed to both season-record reads.
			OnRead_A_TEAM_RECENT_RECORD_MYCLUB(reader, ref _recentVOList);
			OnRead_A_MATCH_PLAYER_LIST_MYCLUB(reader, out _matchInfo);
			OnRead_A_STAFF_MYCLUB(reader, ref _staffClassCode);
			OnRead_A_SEASON_PLAYER_RECORD_MYCLUB(reader, false, FieldType.Home, _matchInfo, ref _gameLoader);
			OnRead_A_SEASON_PLAYER_RECORD_MYCLUB(reader, true, FieldType.Home, _matchInfo, ref _gameLoader);

			return Result.OK;
		}
			

		//-------------------------------------------------------
		//	경기 정보 싱크
		//-------------------------------------------------------
		public static Result OnRead_MATCH_GAME_SYNC(PacketRead reader)
		{
			// The fixed header here is 36 bytes: three ints, two bytes, a short, three bytes, two
			// ints, then four more bytes.
			int recvGameTypeMask = reader.ReadInt32();
			int recvGameStateMask = reader.ReadInt32();
			int recvGameSeqNo = reader.ReadInt32();
			byte recvHomeTeamLevel = reader.ReadByte();
			byte recvHomeTeamDifficulty = reader.ReadByte();
			Int16 recvAwayRosterCheckSum = reader.ReadInt16();
			byte recvAwayRunner1 = reader.ReadByte();
			byte recvAwayRunner2 = reader.ReadByte();
			byte recvAwayRunner3 = reader.ReadByte();
			Int32 recvAwaySPMain = reader.ReadInt32();
			Int32 recvAwaySPSub = reader.ReadInt32();
			byte recvHomeRunner1 = reader.ReadByte();
			byte recvHomerRunner2 = reader.ReadByte();
			byte recvHomerRunner3 = reader.ReadByte();
			byte recvRegularEventMask = reader.ReadByte();

			int i;
			// Only three innings of top and bottom scores are read here, each as an int32, so this
			// block is 24 bytes.
			for (i = 0; i < 3; i++)
			{
				int topScore = reader.ReadInt32();
				int bottomScore = reader.ReadInt32();
			}

			Int16 recvCheeringUpCount = reader.ReadInt16();
			// Each cheering entry is 4 bytes: a field byte, an area byte and a ushort value. A
			// count of zero or less reads nothing.
			for (i = 0; i < recvCheeringUpCount; i++)
			{
				byte fieldType = reader.ReadByte();
				byte areaType = reader.ReadByte();
				UInt16 value = reader.ReadUInt16();
			}	// 	for (i < recvCheeringUpCount)

			List<Match.xTeamRecentRecord> _recentVOList = new List<Match.xTeamRecentRecord>();
			Match.GameLoader _gameLoader = new Match.GameLoader();
			Match.xTeamLoadInfo _awayMatchInfo = new Match.xTeamLoadInfo();

			// After the situation block come two player-sync blocks, four record lists (away and
			// home pitchers, then away and home batters), two change lists and one streak block,
			// in that order.
			OnRead_E_MATCH_GAME_RESULT_SITUATION(reader, out _gameLoader.gameSituation);
			OnRead_A_MATCH_PLAYER_SYNC(reader);	// 양팀 길드원 응원떡밥 받기
			OnRead_A_MATCH_PLAYER_SYNC(reader);
			OnRead_E_MATCH_PLAYER_RECORD(reader, out _gameLoader.awayTeamInfo.pitcherRecords);
			OnRead_E_MATCH_PLAYER_RECORD(reader, out _gameLoader.homeTeamInfo.pitcherRecords);
			OnRead_E_MATCH_PLAYER_RECORD(reader, out _gameLoader.awayTeamInfo.batterRecords);
			OnRead_E_MATCH_PLAYER_RECORD(reader, out _gameLoader.homeTeamInfo.batterRecords);
			OnRead_E_MATCH_PLAYER_CHANGE_LIST(reader, out _gameLoader.awayTeamInfo.changeDatas);
			OnRead_E_MATCH_PLAYER_CHANGE_LIST(reader, out _gameLoader.homeTeamInfo.changeDatas);
			OnRead_E_MATCH_PLAYER_STREAK_RECORD(reader, out _awayMatchInfo.streakRecords);

			// Three int32 fields sit between the streak records and the play pattern, and they
			// must be read before the play pattern.
			int recvHomeFieldPower = reader.ReadInt32();
			int recvBaseDefence = reader.ReadInt32();
			int recvBenchDefence = reader.ReadInt32();

			OnRead_A_MATCH_PLAYPATTERN(reader, ref _gameLoader.userPlayPattern);

			return Result.OK;
		}

		private static void OnRead_A_MATCH_PLAYER_SYNC(PacketRead reader)
		{
			// The entry count is a single byte, so at most 255 entries follow. Each entry is 6
			// bytes: an int32 TID and two bytes.
			byte _count = reader.ReadByte();

			for (int i = 0; i < _count; i++)
			{
				int _tID = reader.ReadInt32();
				int _congCnt = (int)reader.ReadByte();
				int _congNum = (int)reader.ReadByte();
			}
		}

		//-------------------------------------------------------
		public static Result OnSend_R_MISSION_DAILY_INFO()
		{
			// This request has no body. The answer is handled by OnRecv_A_MISSION_DAILY_INFO,
			// which releases the same lock.
			if (false == Packet.Lock(PROTOCOL_TYPE.R_MISSION_DAILY_INFO))
				return Result.Locked;

            WaitingUI.Active(true);

			PacketWriter packetWriter = netMgr.PacketEx(PROTOCOL_TYPE.R_MISSION_DAILY_INFO);
			if (false == packetWriter.SendPacketEx())
			{
				return Result.Failed;
			}

			return Result.OK;
		}

		//-------------------------------------------------------
		public static Result OnRecv_A_MISSION_DAILY_INFO(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_MISSION_DAILY_INFO);
            WaitingUI.Active(false);

			Result result = new Result(reader);

			if (result.isOK)
			{
				// The server's interval is increased by 5 before it is stored, so a value of 60 is
				// kept as 65.
				int nextTimeInterval = reader.ReadInt32() + 5;
				byte userLevel = reader.ReadByte();
				byte missionCount = reader.ReadByte();

				// The summary is passed to the daily mission manager before any mission is added.
				// Each mission entry is then 14 bytes: a slot byte, three int32 values and a
				// reward byte.
				Singleton<MissionManager>.Inst.dailyMission.SetDailyMissionInfo(nextTimeInterval, missionCount, userLevel);

				for (var iterMission = 0; iterMission < missionCount; ++iterMission)
				{
					byte missionSlotNumber = reader.ReadByte();
					int missionTID = reader.ReadInt32();
					int currentCount = reader.ReadInt32();
					int progressCount = reader.ReadInt32();
					byte readyReward = reader.ReadByte();

					// Any reward byte of 1 or more marks the mission as ready to claim, so a value
					// of 2 also counts as true.
					Singleton<MissionManager>.Inst.dailyMission.AddMission(missionSlotNumber, missionTID, currentCount, progressCount, (readyReward >= 1));
				}
			}

			return result;
		}

		//-------------------------------------------------------
		public static Result OnSend_R_MISSION_DAILY_RECV_REWARD(List<int> lst)
		{
			if (false == Packet.Lock(PROTOCOL_TYPE.R_MISSION_DAILY_RECV_REWARD))
				return Result.Locked;

            WaitingUI.Active(true);

			PacketWriter packetWriter = netMgr.PacketEx(PROTOCOL_TYPE.R_MISSION_DAILY_RECV_REWARD);
			// The count and every slot number go out as single bytes. The list must therefore hold
			// at most 255 entries, each slot below 256.
			int missionCount = lst.Count;
			packetWriter.Serialize((byte)missionCount);
			for (int i = 0; i < missionCount; i++)
			{
				packetWriter.Serialize((byte)lst[i]);
			}
			if (false == packetWriter.SendPacketEx())
			{
				return Result.Failed;
			}

			return Result.OK;
		}

		//-------------------------------------------------------
		public static Result OnRecv_A_MISSION_DAILY_RECV_REWARD( PacketRead reader, out List<DailyMissionRewardTBLData> rewardDataList)
		{
			rewardDataList = new List<DailyMissionRewardTBLData>();
			var lstMissionSlotNumber = new List<int>();

			Packet.Unlock(PROTOCOL_TYPE.R_MISSION_DAILY_RECV_REWARD);
            WaitingUI.Active(false);

			Result result = new Result(reader);

			if (result.isOK)
			{
				// The slot numbers come first. One empty reward record is created per slot, so
				// rewardDataList[j] matches lstMissionSlotNumber[j].
				byte rewardCount = reader.ReadByte();
				int i;
				for(i=0; i < rewardCount; i++)
				{
					byte missionSlotNumber = reader.ReadByte();
					lstMissionSlotNumber.Add(missionSlotNumber);
					var rewardData = new DailyMissionRewardTBLData();
					rewardDataList.Add(rewardData);
				}
				// This byte is consumed only to reach the reward items that follow it.
				int dataMissionCount = reader.ReadByte();
	
				for (int j = 0; j < rewardCount; j++)
				{
					// The number of items per slot does not come from the packet. It is taken from
					// the local mission data found by slot number. For example, with two slots
					// whose local reward counts are 3 and 1, four item pairs are read, each an
					// int32 TID and an int64 count. The local data must therefore match what the
					// server sent.
					for (int k = 0; k < Singleton<MissionManager>.Inst.dailyMission.FindMissionBaseFromSlotNum((int)lstMissionSlotNumber[j]).rewardCount; k++)
					{
						var reward = new DailyMissionRewardTBLData.RewardItem();
						reward.itemTID = reader.ReadInt32();
						reward.itemCount = reader.ReadInt64();

						rewardDataList[j].rewardItemList.Add(reward);
					}

				}
			}
			return result;
		}

		//-------------------------------------------------------
		public static Result OnSend_R_MISSION_DAILY_RESET()
		{
			// This request is sent under the R_MISSION_DAILY_RECV_RESET protocol, and
			// OnRecv_A_MISSION_DAILY_RESET unlocks that same value.
			if (false == Packet.Lock(PROTOCOL_TYPE.R_MISSION_DAILY_RECV_RESET))
				return Result.Locked;

            WaitingUI.Active(true);

			PacketWriter packetWriter = netMgr.PacketEx(PROTOCOL_TYPE.R_MISSION_DAILY_RECV_RESET);
			if (false == packetWriter.SendPacketEx())
			{
				return Result.Failed;
			}

			return Result.OK;
		}

		//-------------------------------------------------------
		public static Result OnRecv_A_MISSION_DAILY_RESET(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_MISSION_DAILY_RECV_RESET);

            WaitingUI.Active(false);

			Result result = new Result(reader);

			if (result.isOK)
			{			
				int itemTID_Gold = reader.ReadInt32();
				int itemTID_Cash = reader.ReadInt32();
				int priceCash = reader.ReadInt32();
				byte payType = reader.ReadByte();
				long acGold = reader.ReadInt64();
				long acCash = reader.ReadInt64();
				long acMileage = reader.ReadInt64();
				int missionCount = reader.ReadByte();

				// Only one balance is updated. A positive gold item TID wins; the cash balance is
				// set only when the gold TID is 0 or less and the cash TID is positive.
				if (itemTID_Gold > 0)
				{
					Singleton<UserInfo>.Inst.SetMoney(MoneyType.Gold, acGold);
				}
				else if (itemTID_Cash > 0)
				{
					Singleton<UserInfo>.Inst.SetMoney(MoneyType.Cash, acCash);
				}
				// Each mission entry is still read in full, 14 bytes ending in a boolean, so the
				// stream stays aligned.
				for (var iterMission = 0; iterMission < missionCount; ++iterMission)
				{

					byte missionSlotNumber = reader.ReadByte();
					int missionTID = reader.ReadInt32();
					int currentCount = reader.ReadInt32();
					int progressCount = reader.ReadInt32();
					var readyReward = reader.ReadBoolean();
					byte temp = (byte)(readyReward == false ? 0 : 1);
				}
			}
			return result;
		}

		//-------------------------------------------------------
		//  Version. 2 
		//-------------------------------------------------------
		public static Result OnRecv_E_LOAD_MISSION_GROW(PacketRead reader)
		{
			// The count is one byte. Each entry is 14 bytes: three int32 values and two flag
			// bytes, where only a value of exactly 1 counts as true. The clear flag is what gets
			// passed to the mission manager.
			var missionCount = reader.ReadByte();
			for (int i = 0; i < missionCount; i++)
			{
				var seasonTID = reader.ReadInt32();
				var missionTID = reader.ReadInt32();
				var currentCount = reader.ReadInt32();
				var receive = 1 == reader.ReadByte();
				var clear = 1 == reader.ReadByte();
				missionMgr.Setting_Growth(seasonTID, missionTID, currentCount, clear);
			}

			return Result.OK;
		}

		//-------------------------------------------------------
		public static Result OnRecv_E_PROGRESS_MISSION_GROW(PacketRead reader, out int seasonTID, out int tID, out bool isReward)
		{
			seasonTID = reader.ReadInt32();
			tID = reader.ReadInt32();
			var currentCount = reader.ReadInt32();
			var receive = 1 == reader.ReadByte();
			var clear = 1 == reader.ReadByte();

			// The stored progress is updated first, so the reward check that follows sees the new
			// count and clear state.
			missionMgr.Setting_Growth(seasonTID, tID, currentCount, clear);

			isReward = missionMgr.IsRewardGrowth(seasonTID, tID);

			return Result.OK;
		}

		//-------------------------------------------------------
		public static Result OnSend_R_MISSION_GROW_REWARD(int seasonTID)
		{
			// Only the season TID is sent. OnRecv_A_MISSION_GROW_REWARD releases the lock.
			if (false == Packet.Lock(PROTOCOL_TYPE.R_MISSION_GROW_REWARD))
				return Result.Locked;

            WaitingUI.Active(true);

			var packetWriter = netMgr.PacketEx(PROTOCOL_TYPE.R_MISSION_GROW_REWARD);
			packetWriter.Serialize(seasonTID);
			if (false == packetWriter.SendPacketEx())
				return Result.Failed;

			return Result.OK;
		}

		//-------------------------------------------------------
		public static Result OnRecv_A_MISSION_GROW_REWARD(PacketRead reader, out MissionGrowReward reward)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_MISSION_GROW_REWARD);
            WaitingUI.Active(false);

			reward = new MissionGrowReward();

			var result = new Result(reader);
			if (result.isOK)
			{
				// The payload is three int32 TIDs, an int32 count, two flag bytes, eight int64
				// values and two int32 item fields, read in exactly this order.
				var missionTID = reader.ReadInt32();
				var seasonTID = reader.ReadInt32();
				var growthTID = reader.ReadInt32();
				var currentCount = reader.ReadInt32();
				var clear = 1 == reader.ReadByte();
				var receive = 1 == reader.ReadByte();
				var exp = reader.ReadInt64();
				var money1 = reader.ReadInt64();
				var money2 = reader.ReadInt64();
				var money3 = reader.ReadInt64();
				var playerExp = reader.ReadInt64();
				var gold = reader.ReadInt64();
				var cash = reader.ReadInt64();
				var mileage = reader.ReadInt64();
				var itemTID = reader.ReadInt32();
				var itemCount = reader.ReadInt32();

				// The account's experience and level are captured before the experience is
				// overwritten below, so the reward can show where progress started.
				var startPlayerExp = userInfo.account.accountExp;
				var startPlayerLevel = userInfo.account.accountLevel;

				missionMgr.Setting_Growth(seasonTID, growthTID, currentCount, receive);

				userInfo.account.accountExp = playerExp;

				// Gold, cash and mileage are all set to the balances the server sent, not added to
				// the current amounts.
				Singleton<UserInfo>.Inst.SetMoney(MoneyType.Gold, gold);
				Singleton<UserInfo>.Inst.SetMoney(MoneyType.Cash, cash);
				Singleton<UserInfo>.Inst.SetMoney(MoneyType.Mileage, mileage);

				reward.seasonTID = seasonTID;
				reward.tID = missionTID;

				// The reward bar starts at 0 and ends at the granted experience. prevExp keeps the
				// account experience from before the update.
				reward.startExp = 0;
				reward.endExp = exp;
				reward.prevExp = startPlayerExp;

				reward.startLevel = startPlayerLevel;
				// The end level is read after accountExp has been assigned, so it reflects
				// whatever that assignment leaves in accountLevel.
				reward.endLevel = userInfo.account.accountLevel;
				reward.reward = Items.Utility.GetReward(money1, money2, money3, itemTID, itemCount);
			}

			return result;
		}

		//-------------------------------------------------------
		public static Result OnSend_R_MISSION_ACHIEVEMENT_INFO()
		{
			if (false == Packet.Lock(PROTOCOL_TYPE.R_MISSION_ACHIEVEMENT_INFO))
				return Result.Locked;

            WaitingUI.Active(true);

			var packetWriter = netMgr.PacketEx(PROTOCOL_TYPE.R_MISSION_ACHIEVEMENT_INFO);
			// When the send fails, Failed is returned with the waiting UI still active.
			return packetWriter.SendPacketEx() ? Result.OK : Result.Failed;
		}

		//-------------------------------------------------------
		public static Result OnRecv_A_MISSION_ACHIEVEMENT_INFO(PacketRead reader, out List<Achievement.ItemPacket> lstItemPacket)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_MISSION_ACHIEVEMENT_INFO);
            WaitingUI.Active(false);

			lstItemPacket = new List<Achievement.ItemPacket>();

			var result = new Result(reader);
			if (result.isOK)
			{
				// At most 255 entries are read, since the count is one byte. Each entry is 9
				// bytes: an int32 group, a step byte and an int32 clear count.
				var itemPacketCount = reader.ReadByte();
				for (int i = 0; i < itemPacketCount; i++)
				{
					var itemPacket = new Achievement.ItemPacket();
					itemPacket.achievementGroup = reader.ReadInt32();
					itemPacket.rewardStep = reader.ReadByte();
					itemPacket.clearCount = reader.ReadInt32();
					lstItemPacket.Add(itemPacket);
				}
			}

			return result;
		}

		//-------------------------------------------------------
		public static Result OnSend_R_MISSION_ACHIEVEMENT_REWARD(Achievement.RewardSerialize serialize)
		{
			// The null check runs before the lock, so a null argument returns Failed without
			// locking the protocol.
			if (serialize == null || serialize.lstAchievementInfo == null)
				return Result.Failed;
			if (false == Packet.Lock(PROTOCOL_TYPE.R_MISSION_ACHIEVEMENT_REWARD))
				return Result.Locked;

            WaitingUI.Active(true);

			var packetWriter = netMgr.PacketEx(PROTOCOL_TYPE.R_MISSION_ACHIEVEMENT_REWARD);
			// Each achievement is sent as its int32 group followed by its step narrowed to a byte,
			// after a one-byte count.
			packetWriter.Serialize((byte)serialize.lstAchievementInfo.Count);
			for (int i = 0; i < serialize.lstAchievementInfo.Count; i++)
			{
				packetWriter.Serialize(serialize.lstAchievementInfo[i].group);
				packetWriter.Serialize((byte)serialize.lstAchievementInfo[i].step);
			}
			return packetWriter.SendPacketEx() ? Result.OK : Result.Failed;
		}

		//-------------------------------------------------------
		public static Result OnRecv_A_MISSION_ACHIEVEMENT_REWARD(PacketRead reader, out Achievement.RewardPacket rewardPacket)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_MISSION_ACHIEVEMENT_REWARD);
            WaitingUI.Active(false);

			// Both lists are created before the result is checked, so callers get empty lists
			// instead of null on an error result.
			rewardPacket = new Achievement.RewardPacket();
			rewardPacket.lstAchievementInfo = new List<Achievement.RewardPacket.AchievementInfo>();
			rewardPacket.lstRewardInfo = new List<Achievement.RewardPacket.RewardInfo>();

			var result = new Result(reader);
			if (result.isOK)
			{
				var achievementCount = reader.ReadByte();
				for (int i = 0; i < achievementCount; i++)
				{
					var achievementInfo = new Achievement.RewardPacket.AchievementInfo();
					achievementInfo.group = reader.ReadInt32();
					achievementInfo.step = reader.ReadByte();
					rewardPacket.lstAchievementInfo.Add(achievementInfo);
				}

				// The reward item count follows the achievement entries directly. Each item is an
				// int32 TID and an int64 count, and the count is narrowed to int when stored.
				var rewardItemCount = reader.ReadByte();
				for (int i = 0; i < rewardItemCount; i++)
				{
					var rewardInfo = new Achievement.RewardPacket.RewardInfo();
					rewardInfo.rewardItemTID = reader.ReadInt32();
					rewardInfo.rewardItemCount = (int)reader.ReadInt64();
					rewardPacket.lstRewardInfo.Add(rewardInfo);
				}
			}

			return result;
		}

		//-------------------------------------------------------
		public static Result OnSend_N_MISSION_CONTENTS_ENTER(PROTOCOL_TYPE protocol)
		{
			// This sends a body-less notification under whatever protocol the caller passes,
			// without a lock or waiting UI.
			var packetWriter = netMgr.PacketEx(protocol);
			if (false == packetWriter.SendPacketEx())
			{
				return Result.Failed;
			}

			return Result.OK;
		}

		//------------------------------------------------
		// MyClub
		//------------------------------------------------
		static void OnConnectResult_MyClub(NetworkResult result)
		{
			// The match mode is switched to MyClub versus before the join request is sent. Nothing
			// is done when the connection failed.
			if (result.bResult == true)
			{
				GameData.OnMatchMode(Match.GameMode.MyClub, Match.GameSubMode.MyClub_Versus);
				OnSend_R_USER_JOIN(GetDeviceID(SERVER_TYPE.ASERVER), myClubMgr.versus.matchDataMgr.setInfo.gameNo);
			}
		}

		//-------------------------------------------------------
		public static void OnRead_MYCLUB_CARD_CONDITION(PacketRead reader, ref PlayerBase pBase)
		{
			// Consumes one int32 and two bytes. The day byte is cast to DayOfWeek, where 0 means
			// Sunday.
			var tID = reader.ReadInt32();
			var weight = reader.ReadByte();
			var dayType = (System.DayOfWeek)reader.ReadByte();
		}

		//-------------------------------------------------------
		public static Result OnRead_MYCLUB_CARD(PacketRead reader, Roster teamRoster, out PlayerBase newCard)
		{
			// The card is added to the inventory only when both the card and the roster exist. OK
			// is returned either way, so callers must check newCard for null.
			OnRead_PLAYER_CARD(reader, out newCard);
			if (newCard != null && teamRoster != null)
				teamRoster.AddCard(newCard, RosterType.Inven);

			return Result.OK;
		}

		//-------------------------------------------------------
		public static Result OnRead_MYCLUB_CARD_TRAINING(PacketRead reader, ref PlayerBase newCard)
		{
			var tID = reader.ReadInt32();
			var level = reader.ReadByte();
			// MyClubInfoInit runs only when the info is not yet valid, so training is always
			// built on initialised info.
			if (false == newCard.IsValidMyClubInfo)
				newCard.MyClubInfoInit();
			
			// The training entry is built, the Training status is flagged, and then 21 single-byte
			// stats are read, indexed from PlayerDetailStat 0 to 20.
			newCard.myClubInfo.training.Build(tID, level);
			newCard.playerStatus.Add((int)MyClub.PlayerStatus.Training, true);
			for (var i = 0; i < 21; i++)
			{
				int stat = (int)reader.ReadByte();
				newCard.myClubTrainingStatus.Add((PlayerDetailStat)i, stat);
			}
				
			return Result.OK;
		}

		//-------------------------------------------------------
		public static Result OnRead_MYCLUB_CARD_ATTRIBUTE(PacketRead reader, ref PlayerBase newCard)
		{
			// Three attribute slots are read, each an int32 TID. Every bonus stat on an attribute
			// is added to the card, except null entries and entries whose stat type or value is
			// negative.
			newCard.playerStatus.Add((int)MyClub.PlayerStatus.Attribute, true);
			for (var i = 0; i < 3; i++)
			{
				var tID = reader.ReadInt32();
				newCard.myClubInfo.attribute.Build(i, tID);

				var att = newCard.myClubInfo.attribute[i];
				var attData = att.data;
				for (var j = 0; j < attData.addStat.Length; j++)
				{
					var stat = attData.addStat[j];
					if (null == stat)
						continue;
					if (null == stat.addStatData)
						continue;
					if ((int)stat.addStatData.statType < 0 || stat.addStatData.statValue < 0)
						continue;

					newCard.myClubAttributeStatus.Add(stat.addStatData.statType, stat.addStatData.statValue);
				}
			}

			return Result.OK;
		}

		//-------------------------------------------------------
		public static Result OnSend_R_MYCLUB_INFO()
		{
			if (false == Packet.Lock(PROTOCOL_TYPE.R_MYCLUB_INFO))
				return Result.Locked;

            WaitingUI.Active(true);

			var packetWriter = netMgr.PacketEx(PROTOCOL_TYPE.R_MYCLUB_INFO);
			if (false == packetWriter.SendPacketEx())
			{
				return Result.Failed;
			}

			return Result.OK;
		}

		//-------------------------------------------------------
		public static Result OnRecv_A_MYCLUB_INFO(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_MYCLUB_INFO);
            WaitingUI.Active(false);

			Result result = new Result(reader);
			if (result.isOK)
			{
				// The team group is a byte, TP is an int64 and SP is an int32. The team SP balance
				// is reset to 0 because the payload carries no value for it.
				myClubMgr.SetTeamGroupTID(reader.ReadByte());
				userInfo.SetMoney(MoneyType.MyClubTP, reader.ReadInt64());
				userInfo.SetMoney(MoneyType.MyClubTeamSP, 0);
				userInfo.SetMoney(MoneyType.MyClubSP, reader.ReadInt32());
				
				// The roster is cleared before its capacity limits are reset and the cards are
				// rebuilt, so no card from an earlier load remains.
				myClubMgr.roster.Cleanup();
				myClubMgr.roster.ResetInvenMaxCount(reader.ReadInt16());
				myClubMgr.roster.ResetStorageMaxCount(reader.ReadInt16());

				int _teamAttackRank = reader.ReadInt32();
				int _teamDefenceRank = reader.ReadInt32();

				myClubMgr.versus.action.curRank.SetRank((byte)MyClub.VersusType.Action, _teamAttackRank, 0);
				myClubMgr.versus.highlight.curRank.SetRank((byte)MyClub.VersusType.Highlight, _teamDefenceRank, 0);

				// The patch and uniform TIDs are read here but applied only at the end, after the
				// staff block.
				int _equipPatchTID = reader.ReadInt32();
				int _equipUniformTID = reader.ReadInt32();

				short _invenCount = reader.ReadInt16();
				// Each inventory card takes 63 bytes: 30 bytes of scalar fields, 21 stat bytes and
				// three int32 attribute TIDs. All of them are read before the card is built, so
				// the stream stays aligned even when BuildToInven returns null.
				for (int i = 0; i < _invenCount; ++i)
				{
                    int _uid = reader.ReadInt32();

					int _cardTID = reader.ReadInt32();
					byte _gainState = reader.ReadByte();
					byte _lockState = reader.ReadByte();
					int _trainingSubID = reader.ReadInt32();
					byte _trainingLevel = reader.ReadByte();
					int _conditionTID = reader.ReadInt32();
					byte _weight = reader.ReadByte();
					byte _useStamina = reader.ReadByte();
					byte _fatigue = reader.ReadByte();
					var _lastUpdateTime = reader.ReadDouble();
					// The condition is applied using the client's current day of week, not a value
					// from the packet.
					var _dayWeek = Manage.Utility.dayOfWeek;

					var _stat = StatUnit.Build();
					for (int j = 0; j < 21; j++)
					{
						_stat.Add((PlayerDetailStat)j, (int)reader.ReadByte());
					}

					var _attUIDs = new List<MyClub.Attribute>();
					for (int j = 0; j < 3; j++)
					{
						var _attTID = reader.ReadInt32();
						_attUIDs.Add( new MyClub.Attribute(j, _attTID));
					}

					PlayerBase _base = myClubMgr.roster.BuildToInven(_uid, _cardTID);

					if (_base != null)
					{
						_base.useStamina = _useStamina;
						_base.fatigue = _fatigue;
						// Any non-zero lock byte marks the card as locked.
						_base.isLock = _lockState == 0 ? false : true;
						// The club info is initialised first. Then training stats are added and
						// training is built, all three attributes are built and their combined
						// stat added, and the condition is applied last.
						_base.MyClubInfoInit();

						_base.MyClubAddStat(MyClub.PlayerStatus.Training, _stat);
						_base.myClubInfo.training.Build(_trainingSubID, _trainingLevel);

						for (int j = 0; j < _attUIDs.Count; j++)
						{
							_base.myClubInfo.attribute.Build(_attUIDs[j]);
						}
						_base.MyClubAddStat(MyClub.PlayerStatus.Attribute, _base.myClubInfo.attribute.GetStat());

						_base.ApplyCondition(_conditionTID, _weight, _dayWeek);
						// A condition TID below 1 is still applied; it only raises a warning
						// afterwards.
						if (_conditionTID < 1)
						{
							UnityEngine.Debug.LogWarningFormat("Player uID :{0} condition tID : {1}", _base.cardUID, _conditionTID);
						}



					}
				}

				// Lineup and storage entries refer to cards by UID and move them out of the
				// inventory. They must therefore come after the inventory loop that created those
				// cards.
				byte _lineUpCount = reader.ReadByte();
				for (int i = 0; i < _lineUpCount; i++)
				{
					int _uid = reader.ReadInt32();
					byte _position = reader.ReadByte();
					byte _battinOrder = reader.ReadByte();

					myClubMgr.roster.MoveInvenToLineup(_uid, _battinOrder, (PlayerPosition)_position);
				}

				byte _storageCount = reader.ReadByte();
				for (int i = 0; i < _storageCount; i++)
				{
					int _uid = reader.ReadInt32();

					myClubMgr.roster.MoveInvenToStorage(_uid);
				}

				byte _staffCount = reader.ReadByte();
				for (int i = 0; i < _staffCount; i++)
				{
					// Every staff entry's 10 bytes are read before the switch. A type of None is
					// treated as the head coach, and types other than the four listed are read but
					// ignored.
					MyClubStaffConstData.Type _type = (MyClubStaffConstData.Type)reader.ReadByte();
					int _uid = reader.ReadInt32();
					byte _level = reader.ReadByte();
					int _certificateTID = reader.ReadInt32(); 

					switch (_type)
					{
					case MyClubStaffConstData.Type.None:
						myClubMgr.ApplyTeamHeadCoach(_uid, _certificateTID);
						break;
					case MyClubStaffConstData.Type.Farm:
					case MyClubStaffConstData.Type.Scouter:
					case MyClubStaffConstData.Type.Trainer:
						myClubMgr.ApplyStaff(_type, _uid, _certificateTID);
						break;
					}
				}

				// Both team equipment slots are emptied before the received patch and uniform are
				// equipped.
				myClubMgr.TeamUnEquip(MyClub.EquipType.Patch);
				myClubMgr.TeamUnEquip(MyClub.EquipType.Uniform);
				myClubMgr.TeamOnEquip(MyClub.EquipType.Patch, _equipPatchTID);
				myClubMgr.TeamOnEquip(MyClub.EquipType.Uniform, _equipUniformTID);

				// The load state moves to SeasonInfo only after the whole payload has been
				// applied.
				myClubMgr.SetLoadState(MyClub.LoadState.SeasonInfo);
			}

			return result;
		}

		//-------------------------------------------------------
		public static Result OnSend_R_MYCLUB_MAININFO()
		{
			// Unlike the other locked requests in this class, no waiting UI is shown while this
			// one is pending.
			if (false == Packet.Lock(PROTOCOL_TYPE.R_MYCLUB_MAININFO))
				return Result.Locked;

			var packetWriter = netMgr.PacketEx(PROTOCOL_TYPE.R_MYCLUB_MAININFO);
			if (false == packetWriter.SendPacketEx())
			{
				return Result.Failed;
			}

			return Result.OK;
		}
	}
}
