/*
 * Reads and writes the client's binary game packets for a finished net match, quick-match records
 * and statistics, shop goods and purchases, card-pack openings, and inventory use and deletion.
 * Most request senders lock a protocol type, show the waiting indicator, serialize arguments in a
 * fixed order and report whether the send went out. The matching receivers release that lock, hide
 * the indicator and build a Result from the reader, returning early when it is not OK. They then
 * read every field in wire order, including ones they drop, so the reader stays aligned. Decoded
 * data goes into shared singleton managers and the user's money balances.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Net {
	public static partial class GProtocol {

		/// <summary>
		/// Each of these accessors resolves its manager on every use instead of caching it, so it
		/// always sees the current singleton.
		/// </summary>
		static UserInfo userInfo { get { return Singleton<UserInfo>.Inst; } }
		static NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }
		static NetworkCallBack.OnConnectResult jz, ka, kb, kh;

		/// <summary>
		/// Unlike the others, this goes through Match.Instance rather than a Singleton, and
		/// champMgr below is reached through the event mode manager.
		/// </summary>
		static Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
		static ItemManager itemMgr { get { return Singleton<ItemManager>.Inst; } }
		static MyClubManager myClubMgr { get { return Singleton<MyClubManager>.Inst; } }
		static QuickMatchManager quickMatchMgr { get { return Singleton<QuickMatchManager>.Inst; } }
		static ShopManager shopMgr { get { return Singleton<ShopManager>.Inst; } }
		static LeagueManager leagueMgr { get { return Singleton<LeagueManager>.Inst; } }
		static FriendsManager friendMgr { get { return Singleton<FriendsManager>.Inst; } }
		static EventModeManager eventModeMgr { get { return Singleton<EventModeManager>.Inst; } }
		static EventMode.ChampionshipManager champMgr { get { return eventModeMgr.champMgr; } }
		static MissionManager missionMgr { get { return Singleton<MissionManager>.Inst; } }

		/// <summary>
		/// Takes the id from GameGlobal and logs it at error level with the server type as {1} and
		/// the id as {0}, e.g. " [ASERVER] Try to login !! DeviceID = …".
		/// </summary>
		private static string GetDeviceID(SERVER_TYPE serverType) {
			string uuid = GameGlobal.GetDeviceID();

			Debug.LogErrorFormat(" [{1}] Try to login !! DeviceID = {0}", uuid, serverType.ToString());
			return uuid;
		}

        /// <summary>
        /// Rebuilds a finished net match from the reply and applies it to the quick-match data
        /// manager, then updates money and drops the ASERVER connection. The field order is strict:
        /// header bytes, inning scores, player lists, change lists, records, decision pitchers,
        /// situation, then rewards and balances.
        /// </summary>
        public static void OnRecv_E_MATCH_GAME_RESULT(PacketRead reader) {
            // This reply releases a lock keyed by the PROTOCOL_TYPE_AX enum, not PROTOCOL_TYPE.
            Packet.Unlock(PROTOCOL_TYPE_AX.E_MATCH_GAME_RESULT);
            WaitingUI.Active(false);

            // count, seq, play and homeScore are read only to advance the reader; the play type
            // stays Play whatever the packet holds.
            byte count = reader.ReadByte();
            byte seq = reader.ReadByte();
            Match.PlayType playType = Match.PlayType.Play;
            int play = reader.ReadByte();
            int homeScore = reader.ReadByte();
            byte playInningType = reader.ReadByte();
            byte playInning = reader.ReadByte();
            byte isAbnormalEnd = reader.ReadByte();

			// Team TIDs and user codes come from the local match data, not from the packet.
			Match.DataManager matchDataMgr = quickMatchMgr.matchDataMgr;

            Match.GameLoader gameLoader = new Match.GameLoader();
            gameLoader.isNetMode = true;
            gameLoader.playType = playType;

            gameLoader.homeTeamInfo.teamTID = matchDataMgr.homeTeamTID;
            gameLoader.homeTeamInfo.userID = matchDataMgr.teamMgr.homeTeam.userCode;
            gameLoader.awayTeamInfo.teamTID = matchDataMgr.awayTeamTID;
            gameLoader.awayTeamInfo.userID = matchDataMgr.teamMgr.awayTeam.userCode;
            gameLoader.playInning = playInning;
            gameLoader.playInningType = (Match.InningType)playInningType;

            // The count is a 16-bit value and each entry is byte inning, byte side, 16-bit score.
            // For example, two entries (1, Top, 3) and (1, Bottom, 0) give the away team 3 and the
            // home team 0 in inning 1. Entries whose side is neither Top nor Bottom are consumed
            // and dropped.
            int scoreNum = reader.ReadInt16();
            for (int i = 0; i < scoreNum; ++i) {
                int inning = reader.ReadByte();
                int inningType = reader.ReadByte();
                int score = reader.ReadInt16();

                switch ((Match.InningType)inningType) {
                    case Match.InningType.Top:
                        gameLoader.awayTeamInfo.inningScore.Add(new Match.xInningScore(inning, score));
                        break;

                    case Match.InningType.Bottom:
                        gameLoader.homeTeamInfo.inningScore.Add(new Match.xInningScore(inning, score));
                        break;
                }
            }

            // 선수들
            OnRead_E_MATCH_GAME_RESULT_P_LIST(reader, out gameLoader.awayTeamInfo.players); 
            OnRead_E_MATCH_GAME_RESULT_P_LIST(reader, out gameLoader.homeTeamInfo.players);

            // 선수교체 목록
            OnRead_E_MATCH_PLAYER_CHANGE_LIST(reader, out gameLoader.awayTeamInfo.changeDatas);
            // Change lists, like the player lists, come away then home. The record blocks that
            // follow switch to home first, each side giving pitchers before batters.
            OnRead_E_MATCH_PLAYER_CHANGE_LIST(reader, out gameLoader.homeTeamInfo.changeDatas);

            // 개인 기록들
            OnRead_E_MATCH_PLAYER_RECORD(reader, out gameLoader.homeTeamInfo.pitcherRecords);
            OnRead_E_MATCH_PLAYER_RECORD(reader, out gameLoader.homeTeamInfo.batterRecords);
            OnRead_E_MATCH_PLAYER_RECORD(reader, out gameLoader.awayTeamInfo.pitcherRecords);
            OnRead_E_MATCH_PLAYER_RECORD(reader, out gameLoader.awayTeamInfo.batterRecords);

            gameLoader.winPitcherID = reader.ReadInt32();
            gameLoader.losePitcherID = reader.ReadInt32();
            gameLoader.savePitcherID = reader.ReadInt32();

            OnRead_E_MATCH_GAME_RESULT_SITUATION(reader, out gameLoader.gameSituation);

            // The result is applied here, before the reward tail is read, so everything after this
            // point only updates money.
            gameLoader.ApplyMatchResult(matchDataMgr);

            // Each simulation entry is two 32-bit values, read and discarded to reach the reward
            // fields.
            byte simulCount = reader.ReadByte();
            for(int i = 0; i < simulCount; ++i) {
                int playerTID = reader.ReadInt32();
                int responseID = reader.ReadInt32();
            }

            // Level, exp, mission, league and item fields are consumed to keep the reader aligned;
            // none is applied here.
            long gold_Game = reader.ReadInt64();
            int account_Level = reader.ReadInt32();
            int account_Lank = reader.ReadInt32();
            int account_Exp = reader.ReadInt32();
            int account_ExpAdd = reader.ReadInt32();

            byte rewardMissionCount = reader.ReadByte();
            int rewardITID = reader.ReadInt32();

            byte leagueApplyFlag = reader.ReadByte();
            int applyID = reader.ReadInt32();
            byte leagueResult = reader.ReadByte();
            int leagueResultMyFieldCode = reader.ReadInt32();

            byte getItemCount = reader.ReadByte();
            for(int i = 0; i < getItemCount; ++i) {
                int tid = reader.ReadInt32();
                int itemCount = reader.ReadInt32();
            }

			// Four balances are on the wire, but only gold, cash and mileage are stored; point is
			// read and left unused.
			long gold = reader.ReadInt64();
			long cash = reader.ReadInt64();
			long mileage = reader.ReadInt64();
			long point = reader.ReadInt64();

			userInfo.SetMoney(MoneyType.Gold, gold);
			userInfo.SetMoney(MoneyType.Cash, cash);
			userInfo.SetMoney(MoneyType.Mileage, mileage);

			// The match-server connection is closed once the result has been handled.
			netMgr.Disconnect(SERVER_TYPE.ASERVER);
		}

		/* QUICKMATCH (START) */
		// 퀵매치전적조회
		public static Result OnSend_R_QUICKMATCH_RECORD(byte GameType, int Page) {
			// The lock's return value is not checked, so this request never returns Result.Locked.
			Packet.Lock(PROTOCOL_TYPE.R_QUICKMATCH_RECORD);

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_QUICKMATCH_RECORD);
			writer.Serialize(GameType);
			writer.Serialize(Page);

			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
		}
		/// <summary>
		/// Fills quick-match totals, per-club pitcher and batter records and the match history for
		/// the mode given by the leading seq byte.
		/// </summary>
		public static Result OnRecv_A_QUICKMATCH_RECORD(PacketRead reader) {
			Packet.Unlock(PROTOCOL_TYPE.R_QUICKMATCH_RECORD);
			WaitingUI.Active(false);

			Result result = new Result(reader);
			if (!result.isOK) return result;

			byte seq						= reader.ReadByte();
			int iPlayType					= reader.ReadInt32();
			int iPlayCount					= reader.ReadInt32();
			int iWinCount					= reader.ReadInt32();
			int iLoseCount					= reader.ReadInt32();
			// SetMatchRecord takes win, lose, draw: the second value is the wins, the fourth the
			// losses and the third the draws.
			quickMatchMgr.SetMatchRecord((QuickMatchMode)seq, iPlayCount, iLoseCount, iWinCount);

			// Each club entry is a mode byte followed by exactly 18 32-bit values. One 18-element
			// buffer is refilled and passed for every entry.
			int iUserClubCnt				= reader.ReadByte();
			int[] iPitcherRecord			= new int[18];
			for (int i = 0; i < iUserClubCnt; i++) {
				byte btUserClubSeq			= reader.ReadByte();
				for (int j = 0; j < 18; j++) {
					iPitcherRecord[j]		= reader.ReadInt32();
				}
				quickMatchMgr.AddUserPitcherRecord((QuickMatchMode)btUserClubSeq, iPitcherRecord);
			}

			// Batter blocks share the 18-value layout and the single reused buffer of the pitcher
			// blocks above.
			int iPlayerClubCnt				= reader.ReadByte();
			int[] iBatterRecord				= new int[18];
			for (int i = 0; i < iPlayerClubCnt; i++) {
				byte btUserClubSeq			= reader.ReadByte();
				for (int l = 0; l < 18; l++) {
					iBatterRecord[l]		= reader.ReadInt32();
				}
				quickMatchMgr.AddUserBatterRecord((QuickMatchMode)btUserClubSeq, iBatterRecord);
			}

			QuickMatch.RecordData data		= null;
			// Page number, team year and save pitcher are read per entry but not stored.
			byte btGameRecodeCnt			= reader.ReadByte();
			for (int i = 0; i < btGameRecodeCnt; i++) {
				int iPageNum				= reader.ReadInt32();
				byte btUserTeamNo			= reader.ReadByte();
				int iMyTeamTID				= reader.ReadInt32();
				int iMyTeamYear				= reader.ReadInt32();
				int iOppTeamTID				= reader.ReadInt32();
				string szTeamNmae			= reader.ReadString();
				int iMyTeamScore			= reader.ReadInt16();
				int iOppTeamScore			= reader.ReadInt16();
				byte btOutCnt				= reader.ReadByte();
				int iWin					= reader.ReadInt32();
				int iLose					= reader.ReadInt32();
				int iSave					= reader.ReadInt32();
				// The date arrives as an OLE Automation double, and only its year, month and day
				// are kept.
				double dGameDate			= reader.ReadDouble();

				System.DateTime dtTime		= System.DateTime.FromOADate(dGameDate);

				data						= new QuickMatch.RecordData();
				// btUserTeamNo 0 puts the user's team and score on the away side, and 1 puts them
				// on the home side. Any other value fills both sides with the opponent, and isHome
				// is true only for 1.
				data.awayTeamTID			= btUserTeamNo != 0 ? iOppTeamTID	: iMyTeamTID;
				data.homeTeamTID			= btUserTeamNo != 1 ? iOppTeamTID	: iMyTeamTID;
				data.year					= dtTime.Year;
				data.month					= dtTime.Month;
				data.day					= dtTime.Day;
				// Scores follow the same side assignment as the team TIDs above.
				data.awayScore				= btUserTeamNo != 0 ? iOppTeamScore	: iMyTeamScore;
				data.homeScore				= btUserTeamNo != 1 ? iOppTeamScore	: iMyTeamScore;
				data.state					= btOutCnt;
				data.pitcherID_W			= iWin;
				data.pitcherID_L			= iLose;
				data.name					= szTeamNmae;
				data.isHome					= btUserTeamNo == 1;

				// Every history entry goes under the mode of the outer seq, not a per-entry mode.
				quickMatchMgr.AddMatchHistory((QuickMatchMode)seq, data);
			}
			return result;
		}
		// 선수로 보는 퀵매치 전적조회
		public static Result OnSend_R_QUICKMATCH_RECORD_PLAYER() {
			// Sends an empty body; the lock's return value is not checked.
			Packet.Lock(PROTOCOL_TYPE.R_QUICKMATCH_RECORD_PLAYER);

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_QUICKMATCH_RECORD_PLAYER);

			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
		}
		/// <summary>
		/// Per-player records use the same 18-slot layout as the club records, but each value is
		/// 16-bit here. Both loops refill one shared buffer before each Add call.
		/// </summary>
		public static Result OnRecv_A_QUICKMATCH_RECORD_PLAYER(PacketRead reader) {
			Packet.Unlock(PROTOCOL_TYPE.R_QUICKMATCH_RECORD_PLAYER);
			WaitingUI.Active(false);

			Result result = new Result(reader);
			if (!result.isOK) return result;

			int[] iPitcherRecord		= new int[18];
			byte btPitcherRecordCnt		= reader.ReadByte();
			for (int i = 0; i < btPitcherRecordCnt; i++) {
				int iPitcherTID			= reader.ReadInt32();
				for (int j = 0; j < 18; j++) {
					iPitcherRecord[j]	= reader.ReadInt16();
				}
				quickMatchMgr.AddPlayerPitcherRecord(iPitcherTID, iPitcherRecord);
			}

			byte btBatterRecordCnt		= reader.ReadByte();
			for (int i = 0; i < btBatterRecordCnt; i++) {
				int iBatterTID			= reader.ReadInt32();
				for (int j = 0; j < 18; j++) {
					iPitcherRecord[j]	= reader.ReadInt16();
				}
				quickMatchMgr.AddPlayerBatterRecord(iBatterTID, iPitcherRecord);
			}

			return result;
		}

		// AI와의 퀵매치경기 시작을 서버에 알림
		public static Result OnSend_N_QUICKMATCH_AI_MATCH_START() {
			// This notification neither locks nor shows the waiting indicator.
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.N_QUICKMATCH_AI_MATCH_START);

			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
		}
		// AI와의 퀵매치경기 결과를 서버에 보냄
		public static Result OnSend_R_QUICKMATCH_AI_MATCH_END() {
			Match.GameResult gameResult = quickMatchMgr.matchDataMgr.gameResult;
			if (gameResult == null || gameResult.gameScore == null) {
				return Result.Failed;
			}
			Packet.Lock(PROTOCOL_TYPE.R_QUICKMATCH_AI_MATCH_END);

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_QUICKMATCH_AI_MATCH_END);

			// 퀵매치경기 조건
			byte btIsSimul			= 0;
			// The simulation, save and outing flags are always sent as 0; only the advantage type
			// varies.
			byte btIsSave			= 0;
			byte btAdvantageType	= 0;
			byte btOuting			= 0;
			// Maps the rule to its inning number: Inning4 sends 4 and TieBreaking sends 0. Any
			// rule not listed here also sends 0.
			switch (quickMatchMgr.PlayRuleType) {
				case PlayRuleType.TieBreaking:		btAdvantageType		= 0;			break;
				case PlayRuleType.Inning1:			btAdvantageType		= 1;			break;
				case PlayRuleType.Inning4:			btAdvantageType		= 4;			break;
				case PlayRuleType.Inning9:			btAdvantageType		= 9;			break;
			}

			writer.Serialize(btIsSimul);
			writer.Serialize(btIsSave);
			writer.Serialize(btAdvantageType);
			writer.Serialize(btOuting);

			// 경기 결과
			writer.Serialize((byte)quickMatchMgr.MyTeamField);
			writer.Serialize(quickMatchMgr.MyTeamTID);
			writer.Serialize((byte)0x0);
			writer.Serialize(quickMatchMgr.OpponentTeamTID);
			// Home score goes before away score, both narrowed to 16 bits.
			writer.Serialize((short)gameResult.homeScore);
			writer.Serialize((short)gameResult.awayScore);
			// The outcome byte is taken from the user's side: a positive delta sends 0, a negative
			// one 1 and zero 2. For example, an away user with awayDeltaScore -2 sends 0x1.
			if (quickMatchMgr.MyTeamField == FieldType.Away) {
				writer.Serialize((byte)(0 < gameResult.awayDeltaScore ? 0x0 : 0 > gameResult.awayDeltaScore ? 0x1 : 0x2));
			} else {
				writer.Serialize((byte)(0 < gameResult.homeDeltaScore ? 0x0 : 0 > gameResult.homeDeltaScore ? 0x1 : 0x2));
			}
			writer.Serialize(gameResult.winPitcherTID);
			writer.Serialize(gameResult.losePitcherTID);
			writer.Serialize(gameResult.savePitcherTID);

			// 타자기록
			TeamRecord teamRecord		= quickMatchMgr.MyTeamField == FieldType.Away ? gameResult.awayTeamRecord : gameResult.homeTeamRecord;
			int iCnt					= teamRecord.batterRecords.Count;
			writer.Serialize((byte)iCnt);
			for (int i = 0; i < iCnt; i++) {
				writer.Serialize(teamRecord.batterRecords[i].cardTID);
				for (int j = 0; j < 18; j++) {
					writer.Serialize((short)teamRecord.batterRecords[i].record[j]);
				}
			}
			// 투수기록
			iCnt						= teamRecord.pitcherRecords.Count;
			writer.Serialize((byte)iCnt);
			for (int i = 0; i < iCnt; i++) {
				writer.Serialize(teamRecord.pitcherRecords[i].cardTID);
				for (int j = 0; j < 18; j++) {
					writer.Serialize((short)teamRecord.pitcherRecords[i].record[j]);
				}
			}

			// The play pattern is appended after both record blocks.
			OnPack_USER_PLAYPATTERN(writer, gameResult.userPlayPattern);

			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;

		}
		// AI와의 퀵매치 보상 지금, 포인트 획득
		public static Result OnRecv_A_QUICKMATCH_AI_MATCH_END(PacketRead reader) {
			Packet.Unlock(PROTOCOL_TYPE.R_QUICKMATCH_AI_MATCH_END);
			WaitingUI.Active(false);

			Result result = new Result(reader);
			if (!result.isOK) return result;

			byte btGameResult					= reader.ReadByte();
			int iResultPoint					= reader.ReadInt32();

			byte btConditionResult				= reader.ReadByte();
			int iConditionPoint					= reader.ReadInt32();
			byte btConditionCha					= reader.ReadByte();
			int iConditionCnt					= reader.ReadInt32();

			// These three are 32-bit on the wire even though they are held in longs.
			long iGold							= reader.ReadInt32();
			long iTotalPoint					= reader.ReadInt32();

			long iAccountExp					= reader.ReadInt32();

			long gold							= reader.ReadInt64();
			long cash							= reader.ReadInt64();
			long mileage						= reader.ReadInt64();

			userInfo.SetMoney(MoneyType.Gold, gold);
			userInfo.SetMoney(MoneyType.Cash, cash);
			userInfo.SetMoney(MoneyType.Mileage, mileage);

			return result;
		}
		// 퀵매치 통계보기
		public static Result OnSend_R_QUICKMATCH_STATISTICS() {
			// A held lock returns Result.Locked before any UI change or send.
			if(!Packet.Lock(PROTOCOL_TYPE.R_QUICKMATCH_STATISTICS)) {
				return Result.Locked;
			}

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_QUICKMATCH_STATISTICS);

			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
		}
		/// <summary>
		/// Rebuilds the user's and the overall statistic lists from the reply, then opens the
		/// statistics box with the reply's timestamp.
		/// </summary>
		public static Result OnSend_A_QUICKMATCH_STATISTICS(PacketRead reader) {
			Packet.Unlock(PROTOCOL_TYPE.R_QUICKMATCH_STATISTICS);
			WaitingUI.Active(false);

			Result result = new Result(reader);
			if (!result.isOK) return result;

			System.DateTime dtTime					= System.DateTime.FromOADate(reader.ReadDouble());
			int iCnt								= reader.ReadByte();
			quickMatchMgr.data.statistic_My			= new QuickMatch.QuickMatchStatisticEx(iCnt);
			for (int i = 0; i < iCnt; i++) {
				QuickMatch.QuickMatchStatistic quickMatchStatistic		= null;
				// An entry is always fully consumed, but it is kept only when the helper reports a
				// positive team TID.
				if (ReadPacket_Statistic(reader, ref quickMatchStatistic)) {
					quickMatchMgr.data.statistic_My.Add(quickMatchStatistic);
				}
			}
			iCnt									= reader.ReadByte();
			quickMatchMgr.data.statistic_Total		= new QuickMatch.QuickMatchStatisticEx(iCnt);
			for (int i = 0; i < iCnt; i++) {
				QuickMatch.QuickMatchStatistic quickMatchStatistic	= null;
				if (ReadPacket_Statistic(reader, ref quickMatchStatistic)) {
					// index is the entry's position in the packet. If entry 0 is skipped, the next
					// kept entry still gets index 1.
					quickMatchStatistic.index		= i;
					quickMatchMgr.data.statistic_Total.Add(quickMatchStatistic);
				}
			}
			QuickMatchStatisticsBoxUI.Open(dtTime);

			return result;
		}
		/// <summary>
		/// Reads one team statistic in the order TID, win, draw, lose, 18 pitcher values and 18
		/// batter values. Creates the object when null and returns true only for a team TID above
		/// zero.
		/// </summary>
		public static bool ReadPacket_Statistic(PacketRead reader, ref QuickMatch.QuickMatchStatistic statistic) {
			if (statistic == null) statistic			= new QuickMatch.QuickMatchStatistic();

			statistic.teamTID				= reader.ReadInt32();
			statistic.win					= reader.ReadInt32();
			statistic.draw					= reader.ReadInt32();
			statistic.lose					= reader.ReadInt32();

			statistic.pitcherRec.SetTeamTID(statistic.teamTID);
			statistic.batterRec.SetTeamTID(statistic.teamTID);

			// All 18 pitcher values are stored, since every index passes the i < 18 test.
			int iPitcherRecSeq = 18;
			for (int i = 0; i < iPitcherRecSeq; i++) {
				int iRecData			= reader.ReadInt32();
				if (i < 18) {
					statistic.pitcherRec.SetRecord((PitcherRecord.Type)i, iRecData);
				}
			}

			int iBatterRecSeq = 18;
			for (int i = 0; i < iBatterRecSeq; i++) {
				int iRecData			= reader.ReadInt32();
				// Only the first 15 batter values are stored; the last 3 are read to keep
				// alignment.
				if (i < 15) {
					statistic.batterRec.SetRecord((BatterRecord.Type)i, iRecData);
				}
			}
			return statistic != null && statistic.teamTID > 0;
		}

		/* QUICKMATCH (END) */

		public static void OnRead_A_ITEM_INFO(PacketRead reader) {
			byte count = reader.ReadByte();
			for(int i = 0; i < count; ++i) {
				int uid = reader.ReadInt32();
				int tid = reader.ReadInt32();
				int amount = reader.ReadInt32();
				byte state = 0;
				int activeDate = reader.ReadInt32();
				int expiredDate = reader.ReadInt32();
				itemMgr.AddItem(uid, tid, amount, state, activeDate, expiredDate);
			}
		}
		/// <summary>
		/// state and sel become booleans only when equal to 1, so 2 counts as false. The TID is
		/// 16-bit, and the constructor takes the selection flag before the state flag.
		/// </summary>
		public static void OnRead_A_EMBLEM_INFO(PacketRead reader) {
			byte count = reader.ReadByte();
			for (int i = 0; i < count; ++i) {
				int uid = reader.ReadInt32();
				int state = reader.ReadByte();
				int sel = reader.ReadByte();
				int tid = reader.ReadInt16();
				int duration = reader.ReadInt32();

				Singleton<UserInfo>.Inst.emblemMgr.Add(new User.EmblemBase(uid, 1 == sel, 1 == state, tid, duration));
			}
		}
		/// <summary>
		/// Same wire layout and flag rules as the emblem list, but entries go to the skin manager.
		/// </summary>
		public static void OnRead_A_UISKIN_INFO(PacketRead reader) {
			byte count = reader.ReadByte();
			for (int i = 0; i < count; ++i) {
				int uid = reader.ReadInt32();
				int state = reader.ReadByte();
				int sel = reader.ReadByte();
				int tid = reader.ReadInt16();
				int duration = reader.ReadInt32();

				Singleton<UserInfo>.Inst.skinMgr.Add(new User.SkinBase(uid, 1 == sel, 1 == state, tid, duration));
			}
		}

		/* STORE (START) */

		// 상점 상품 목록을 요청 [조회할 카테고리]
		public static Result OnSend_R_SHOP_LIST(byte btCategory) {
			// A held lock returns Result.Locked before the waiting indicator is shown.
			if(!Packet.Lock(PROTOCOL_TYPE.R_SHOP_LIST)) {
				return Result.Locked;
			}

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SHOP_LIST);
			writer.Serialize(btCategory);

			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
		}
		// 상점 상품 정보를 받음
		public static Result OnRecv_A_SHOP_LIST(PacketRead reader) {
			// Replaces one category's goods with those in the reply.
			Packet.Unlock(PROTOCOL_TYPE.R_SHOP_LIST);
			WaitingUI.Active(false);

			Result result = new Result(reader);
			if (!result.isOK) return result;

			/* 상품목록 구성 시작 */
			int btCategory						= reader.ReadByte();
			// The category comes from the reply, and that category is cleared before entries are
			// added, so each reply fully replaces its contents.
			shopMgr.ClearGoods(btCategory);
			int iCnt							= reader.ReadByte();

			for (int i = 0; i < iCnt; i++) {
				GoodsData goodsData				= new GoodsData();

				goodsData.shopUID				= reader.ReadInt32();
				goodsData.elementType			= (ShopElementType)reader.ReadByte();
				goodsData.subCategory			= reader.ReadByte();
				goodsData.goodsTitle			= reader.ReadString();
				goodsData.goodsDescript			= reader.ReadString();
				goodsData.orderNo				= reader.ReadInt32();
				int year						= reader.ReadInt32();
				int month						= reader.ReadInt32();
				int day							= reader.ReadInt32();
				// Year, month, day, director and option are consumed but not stored.
				int director					= reader.ReadInt32();
				int option						= reader.ReadInt32();
				goodsData.moneyType				= (MoneyType)reader.ReadByte();
				goodsData.itemTID				= reader.ReadInt32();
				for (int j = 0; j < 1; j++) {
					// Exactly one event-tag byte is on the wire per entry.
					goodsData.eventTags.Add(reader.ReadByte());
				}
				goodsData.backColorTID			= reader.ReadByte();
				goodsData.backBGName			= reader.ReadString();
				// Three price slots are always on the wire. Each has item TID, item count,
				// original price, discount price, bonus TID and bonus count.
				for (int j = 0; j < 3; j++) {
					int itemTID					= reader.ReadInt32();
					int itemCnt					= reader.ReadInt32();
					int priceOrg				= reader.ReadInt32();
					int priceDis				= reader.ReadInt32();
					int rewardTID				= reader.ReadInt32();
					int rewardCnt				= reader.ReadInt32();

					// Slots with a count of zero or less are dropped. For counts 10, 0 and 50,
					// buyOptions gets two options, and its second one comes from the third slot.
					if (0 < itemCnt) {
						Shop.BuyOption buyOption	= new Shop.BuyOption();
						buyOption.itemCount			= itemCnt;
						buyOption.priceOriginal		= priceOrg;
						buyOption.priceDiscount		= priceDis;
						buyOption.bonusItem			= new ItemUnitEx(rewardTID, rewardCnt);

						goodsData.buyOptions.Add(buyOption);
					}
				}
				shopMgr.AddGoods(btCategory, goodsData);
			}

			Debug.LogFormat("[SHOP] {0} Category Goods Count = {1}", btCategory, iCnt);
			/* 상품목록 구성 끝 */

			return result;
		}
		
		// 특정상품 정보를 요첨 [조회할 상품의 UID]
		public static Result OnSend_R_SHOP_ELEMENT(int shopLinkID) {
			if(!Packet.Lock(PROTOCOL_TYPE.R_SHOP_ELEMENT)) {
				return Result.Locked;
			}

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SHOP_ELEMENT);
			writer.Serialize(shopLinkID);

			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
		}
		// 요청한 특정상품 정보를 반환 [RESULT, 조회한 상품UID, 조회된 상품정보]
		public static Result OnRecv_A_SHOP_ELEMENT(PacketRead reader, ref GoodsData goodsData) {
			// Returns a single goods entry to the caller without touching the shop manager. On
			// failure the ref argument is left as the caller passed it.
			Packet.Unlock(PROTOCOL_TYPE.R_SHOP_ELEMENT);
			WaitingUI.Active(false);

			Result result = new Result(reader);
			if (!result.isOK) return result;

			// The echoed link id is read but not used.
			int shopLinkID					= reader.ReadInt32();

			goodsData						= new GoodsData();

			goodsData.shopUID				= reader.ReadInt32();
			goodsData.elementType			= (ShopElementType)reader.ReadByte();
			goodsData.subCategory			= reader.ReadByte();
			goodsData.goodsTitle			= reader.ReadString();
			goodsData.goodsDescript			= reader.ReadString();
			goodsData.orderNo				= reader.ReadInt32();
			int year						= reader.ReadInt32();
			int month						= reader.ReadInt32();
			int day							= reader.ReadInt32();
			int director					= reader.ReadInt32();
			int option						= reader.ReadInt32();
			goodsData.moneyType				= (MoneyType)reader.ReadByte();
			goodsData.itemTID				= reader.ReadInt32();
			for (int j = 0; j < 1; j++) {
				goodsData.eventTags.Add(reader.ReadByte());
			}
			goodsData.backColorTID			= reader.ReadByte();
			goodsData.backBGName			= reader.ReadString();
			for (int j = 0; j < 3; j++) {
				int itemTID					= reader.ReadInt32();
				int itemCnt					= reader.ReadInt32();
				int priceOrg				= reader.ReadInt32();
				int priceDis				= reader.ReadInt32();
				int rewardTID				= reader.ReadInt32();
				int rewardCnt				= reader.ReadInt32();

				// Same slot filter as the list reply, but here the slot's item TID is also copied
				// into the option.
				if (0 < itemCnt) {
					Shop.BuyOption buyOption	= new Shop.BuyOption();
					buyOption.itemTID			= itemTID;
					buyOption.itemCount			= itemCnt;
					buyOption.priceOriginal		= priceOrg;
					buyOption.priceDiscount		= priceDis;
					buyOption.bonusItem			= new ItemUnitEx(rewardTID, rewardCnt);
					goodsData.buyOptions.Add(buyOption);
				}
			}

			return result;
		}

		// 상품을 구매 [구매할 특정상품 UID, 선택한 슬롯 Index]
		public static Result OnSend_R_SHOP_BUY(int shopUID, byte btSlotIndex) {
			if(!Packet.Lock(PROTOCOL_TYPE.R_SHOP_BUY)) {
				return Result.Locked;
			}

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SHOP_BUY);
			writer.Serialize(shopUID);
			writer.Serialize(btSlotIndex);

			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
		}
		// 구매 결과가 반환 [구매 결과]
		public static Result OnRecv_A_SHOP_BUY(PacketRead reader, out ShopBuyList buyList) {
			// Returns what one purchase granted and merges the inventory changes from the reply.
			// buyList stays null unless the result is OK.
			Packet.Unlock(PROTOCOL_TYPE.R_SHOP_BUY);
			WaitingUI.Active(false);

			buyList							= null;

			Result result					= new Result(reader);
			if (!result.isOK) return result;

			buyList							= new ShopBuyList();

			/* 구매 결과 획득 */
			buyList.shopUID					= reader.ReadInt32();
			// 카드팩 개봉여부
			byte btIsPackOpen				= reader.ReadByte();
			// Any nonzero byte counts as an opened pack.
			buyList.isPackOpen				= (0x0 >= btIsPackOpen ? false : true);
			// 유저획득 아이템
			int iUserTID					= reader.ReadInt32();
			// Gold, cash and mileage TIDs are skipped here; currency gains are added from the
			// totals further down.
			int iUserCnt					= reader.ReadInt32();
			if (iUserTID != ItemTBL.goldTID && iUserTID != ItemTBL.cashTID && iUserTID != ItemTBL.mileageTID) {
				buyList.getItems.Add(new ItemUnitEx(iUserTID, iUserCnt));
			}
			// 보너스 아이템
			int iBonsTID					= reader.ReadInt32();
			int iBonsCnt					= reader.ReadInt32();
			int iBonsDate					= reader.ReadInt32();
			// A bonus is kept only when its TID is positive and it is not a currency; its date
			// field is unused.
			if (0 < iBonsTID && iBonsTID != ItemTBL.goldTID && iBonsTID != ItemTBL.cashTID && iBonsTID != ItemTBL.mileageTID) {
				buyList.getItems.Add(new ItemUnitEx(iBonsTID, iBonsCnt));
			}
			/* 구매 결과 획득 만료 */

			OnRead_A_ITEM_INFO(reader);
			// With the item list read just above, the emblem and skin lists follow, each merged
			// into its manager.
			OnRead_A_EMBLEM_INFO(reader);
			OnRead_A_UISKIN_INFO(reader);

			/* 개인 업적 및 돈 획득 처리 */
			// SHOP_BUY_ACHIEVE
			int iAchieve_Shop				= reader.ReadInt32();
			// These achievement values, the event token count and the exp below are read but not
			// applied.
			int iAchieve_Shop_TP			= reader.ReadInt32();
			int iAchieve_Shop_TP_Total		= reader.ReadInt32();
			long iGold_Shop					= reader.ReadInt64();
			long iCash_Shop					= reader.ReadInt64();
			long iMileage_Shop				= reader.ReadInt64();
			// EVENTMODE_PLAY
			int iEventTokenCnt				= reader.ReadInt32();
			long iAddExp					= reader.ReadInt64();
			// Currency gains are added only when positive, after any item gains.
			if (0L < iGold_Shop)				buyList.getItems.Add(new ItemUnitEx(ItemTBL.goldTID,		iGold_Shop));	// 획득한 돈이 총게
			if (0L < iCash_Shop)				buyList.getItems.Add(new ItemUnitEx(ItemTBL.cashTID,		iCash_Shop));	// 획득한 돈이 총게
			if (0L < iMileage_Shop)				buyList.getItems.Add(new ItemUnitEx(ItemTBL.mileageTID,		iMileage_Shop));// 획득한 돈이 총게
			/* 개인 업적 및 돈 획득 처리 끝 */

			/* 전체 업적 및 돈 획득 처리 */
			long gold						= reader.ReadInt64();
			// These are the new totals, set directly as balances rather than added to the current
			// ones.
			long cash						= reader.ReadInt64();
			long mileage					= reader.ReadInt64();
			int iAchieve_MyClubSP			= reader.ReadInt32();
			long iAchieve_MyClubTP			= reader.ReadInt64();
			// Team SP is not on the wire and is always set to zero.
			int iAchieve_MyClubTeamSP		= 0x00;
			/* 전체 업적 및 돈 획득 처리 끝 */

			userInfo.SetMoney(MoneyType.Gold, gold);
			userInfo.SetMoney(MoneyType.Cash, cash);
			userInfo.SetMoney(MoneyType.Mileage, mileage);
			userInfo.SetMoney(MoneyType.MyClubSP, iAchieve_MyClubSP);
			userInfo.SetMoney(MoneyType.MyClubTP, iAchieve_MyClubTP);
			userInfo.SetMoney(MoneyType.MyClubTeamSP, iAchieve_MyClubTeamSP);

			return result;
		}

		/// <summary>
		/// Builds the opened cards from the reply. No lock is released, and it always returns OK.
		/// </summary>
		public static Result OnRecv_E_CARDPACK_OPEN(PacketRead reader, out CardPackOpen cardPackOpen) {
			WaitingUI.Active(false);

			cardPackOpen					= new CardPackOpen();

			// The open sequence is read but unused.
			int open_seq					= reader.ReadInt32();

			int iCnt						= reader.ReadByte();
			for (int i = 0; i < iCnt; i++) {
				int iSeq					= reader.ReadInt32();
				int itemTID					= reader.ReadInt32();
				int iProperty				= reader.ReadInt32();

				List<MyClub.Attribute> values	= new List<MyClub.Attribute>();
				// Each card carries exactly three 32-bit attributes, paired with indices 0 to 2.
				for (int j = 0; j < 3; j++) {
					int iAttrib				= reader.ReadInt32();
					values.Add(new MyClub.Attribute(j, iAttrib));
				}

				PlayerBase player			= PlayerFactory.BuildMyClubCard(iSeq, itemTID, values);
				// Cards the factory cannot build are dropped, so the list can be shorter than the
				// count.
				if (player != null) {
					player.ApplyCondition(iProperty, 0, Manage.Utility.dayOfWeek);
					cardPackOpen.cardList.Add(player);
				}
			}
			return Result.OK;
		}

		/* INVENTORY (START) */
		// 인벤토리 아이템을 사용 [사용할 아이템 UID, 사용할 아이템 개수]
		public static Result OnSend_R_INVENTORY_ITEM_USE(int itemUID, int itemCount) {
			// A held lock returns Result.Locked before any UI change.
			if(!Packet.Lock(PROTOCOL_TYPE.R_INVENTORY_ITEM_USE)) {
				return Result.Locked;
			}
			WaitingUI.Active(true);

			PacketWriter writer				= netMgr.PacketEx(PROTOCOL_TYPE.R_INVENTORY_ITEM_USE);
			writer.Serialize(itemUID);
			writer.Serialize(itemCount);

			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
		}
		// 사용 결과를 반환 [사용 결과, 획득 골드, 획득 캐쉬, 사용한 아이템 남은 개수]
		public static Result OnRecv_A_INVENTORY_ITEM_USE(PacketRead reader, out ItemUseData itemUseData) {
			// Applies an item use: it decrements the local item, sets exp and balances, and
			// reports the gains. itemUseData stays null unless the result is OK.
			Packet.Unlock(PROTOCOL_TYPE.R_INVENTORY_ITEM_USE);
			WaitingUI.Active(false);

			itemUseData						= null;

			Result result					= new Result(reader);
			if (!result.isOK) return result;

			itemUseData						= new ItemUseData();

			// 아이템 사용결과 정보
			int iItemUID					= reader.ReadInt32();
			// The wire order after this is pack flag, four result values, achievement values,
			// selection count, exp, three balances and club SP/TP. The result value and
			// achievement values are not used.
			int iItemCount					= reader.ReadInt32();
			byte btIsPackOpen				= reader.ReadByte();
			long iUsingResultValue			= reader.ReadInt64();
			long iUsingResultGold			= reader.ReadInt64();
			long iUsingResultCash			= reader.ReadInt64();
			long iUsingResultMgileage		= reader.ReadInt64();
			// SHOP_BUY_ACHIEVE
			int iAchieve_Shop_TP			= reader.ReadInt32();
			long iAchieve_Shop_TP_Total		= reader.ReadInt64();
			int iSelectCount				= reader.ReadInt32();
			long iAccountExp				= reader.ReadInt64();
			// USING_ITEM_BEST
			long iGold_User					= reader.ReadInt64();
			long iCash_User					= reader.ReadInt64();
			long iMileage_User				= reader.ReadInt64();
			int iAchieve_MyClubSP			= reader.ReadInt32();
			long iAchieve_MyClubTP			= reader.ReadInt64();

			int iAchieve_MyClubTeamSP		= 0x00;

			// The local item is reduced by the count the server returns. A mismatch between its
			// remaining count and iSelectCount is only logged.
			ItemBase itemUse				= itemMgr.UseItem(iItemUID, iItemCount);
			if (itemUse != null && itemUse.itemCount != iSelectCount) {
				Debug.LogErrorFormat("Not match item remain counts ( {0}, {1} )", itemUse.itemUID, itemUse.itemCount);
			}

			/* 계정 경험치 획득 */
			userInfo.account.accountExp		= iAccountExp;
			// Balances are set from the reply's totals, and team SP is always zeroed.
			userInfo.SetMoney(MoneyType.Gold, iGold_User);
			userInfo.SetMoney(MoneyType.Cash, iCash_User);
			userInfo.SetMoney(MoneyType.Mileage, iMileage_User);
			userInfo.SetMoney(MoneyType.MyClubSP, iAchieve_MyClubSP);
			userInfo.SetMoney(MoneyType.MyClubTP, iAchieve_MyClubTP);
			userInfo.SetMoney(MoneyType.MyClubTeamSP, iAchieve_MyClubTeamSP);
			/* 계정 경험치 획득 만료 */

			itemUseData.isOpen				= (0 >= btIsPackOpen ? false : true);
			// useItemTID is 0 when the local use returned no item.
			itemUseData.useItemTID			= (null != itemUse ? itemUse.itemTID : 0);
			itemUseData.useItemCount		= iItemCount;
			itemUseData.getGold				= iUsingResultGold;
			itemUseData.getCash				= iUsingResultCash;
			itemUseData.getMileage			= iUsingResultMgileage;

			return result;
		}

		// 인베토리 아이템을 삭제 [삭제할 아이템 UID]
		public static Result OnSend_R_INVENTORY_ITEM_DELETE(int invenUID) {
			// A held lock returns Result.Locked before any UI change.
			if(!Packet.Lock(PROTOCOL_TYPE.R_INVENTORY_ITEM_DELETE)) {
				return Result.Locked;
			}

			WaitingUI.Active(true);

			PacketWriter writer				= netMgr.PacketEx(PROTOCOL_TYPE.R_INVENTORY_ITEM_DELETE);
			writer.Serialize(invenUID);

			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
		}
		// 삭제 결과를 반환 [사용 결과, 사용한 아이템 UID]
		public static Result OnRecv_A_INVENTORY_ITEM_DELETE(PacketRead reader, out int uID) {
			// Removes the item locally and unequips it from the team when it was a patch or
			// uniform. uID stays 0 unless the result is OK.
			Packet.Unlock(PROTOCOL_TYPE.R_INVENTORY_ITEM_DELETE);
			WaitingUI.Active(false);

			uID								= 0;

			Result result					= new Result(reader);
			if (!result.isOK) return result;

			uID								= reader.ReadInt32();
			byte isPatch					= reader.ReadByte();
			byte isUniform					= reader.ReadByte();

			// After the local delete, each flag equal to 1 unequips its slot, but only if team
			// options are loaded; both can apply in one reply.
			itemMgr.DelItem(uID);

			// 패치 삭제 시 장착 해제
			if (isPatch == 1 && myClubMgr.teamOption != null) {
				myClubMgr.TeamUnEquip(MyClub.EquipType.Patch);
			}
			// 유니폼 삭제 시 장착 해제
			if (isUniform == 1 && myClubMgr.teamOption != null) {
				myClubMgr.TeamUnEquip(MyClub.EquipType.Uniform);
			}
			return result;
		}

		/* INVENTORY (END) */

		public static void OnRead_PLAYER_CARD(PacketRead reader, out PlayerBase pBase) {
			// Reads the sequence and TID as 32-bit values and leaves pBase as whatever the factory
			// returns.
			int iSeq						= reader.ReadInt32();
			int iTID						= reader.ReadInt32();
			pBase							= PlayerFactory.BuildNewCard(iSeq, iTID);
		}
	}
}
// End of file.
