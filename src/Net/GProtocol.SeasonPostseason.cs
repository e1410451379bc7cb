/*
 * Builds and handles the client side of the season, postseason and quick-match messages. Each
 * OnSend_ method gets a PacketWriter for its protocol type from the network manager, writes its
 * fields and sends it; most of them first take Packet.Lock and show WaitingUI so the request can't
 * be sent twice. The matching OnRecv_ method releases the lock, hides WaitingUI and builds a
 * Result from the reader. Only when that Result is OK does it read the payload, in the exact order
 * the fields arrive, and apply it to the shared seasonMgr, myClubMgr, itemMgr and quickMatchMgr
 * state. Every read advances the reader, so a field read out of order or left out shifts every
 * value after it.
 */
using UnityEngine;
using MyClub;
using Net;
using System.Collections.Generic;
using System;

namespace Net
{
	public static partial class GProtocol
	{
		/// <summary>
		/// Handles the reply to a regular-season match end. It updates game counts, rebuilds the
		/// reward exp list with lineup and storage players, applies the per-player exp and stamina
		/// values from the server, and then moves the schedule forward.
		/// </summary>
		public static Result OnRecv_A_SEASON_MATCH_END(PacketRead reader)
		{
			// The lock is released before the result is checked, so a failed reply still frees
			// R_SEASON_MATCH_END for another request.
			Packet.Unlock(PROTOCOL_TYPE.R_SEASON_MATCH_END);
			WaitingUI.Active(false);
			
			Result retResult = new Result(reader);
			if (true == retResult.isOK)
			{
				// These eight header bytes are read in this fixed order so the reader stays
				// aligned with the payload. Any byte not used later must still be read.
				byte gameTurn = reader.ReadByte();
				byte tomorrowGameCount = reader.ReadByte();
				byte gameCount = reader.ReadByte();
				byte round = reader.ReadByte();
				byte series = reader.ReadByte();
				byte lose = reader.ReadByte();
				byte win = reader.ReadByte();
				byte clientResult = reader.ReadByte();

				seasonMgr.SetGameCount(tomorrowGameCount, gameCount);

				byte playerExpCount = reader.ReadByte();
				// NewPlayerExp is called with the server's entry count before any AddPlayerExp
				// call, so the entries seeded below go into a fresh list for this match.
				seasonMgr.gameReward.NewPlayerExp(playerExpCount);

				int rotationStart = (gameTurn - 1);
				int gameStart = rotationStart % 5;

				List<PlayerBase> rosterLineup = myClubMgr.roster.GetPlayers(RosterType.Lineup);
				for (int i = 0; i < rosterLineup.Count; ++i)
				{
					// Every lineup player is seeded with zero added exp and their current total. A
					// player the server sends no values for still shows up in the reward list with
					// a zero gain.
					seasonMgr.gameReward.AddPlayerExp(rosterLineup[i], 0, rosterLineup[i].myClubInfo.training.exp, 0);
				}

				// The sort runs after the seeding loop, so it does not change the order in which
				// reward entries were added.
				rosterLineup.Sort((o1, o2) => { return Manage.Utility.CompareByPosition(o1, o2); });

				// 보관함
				List<PlayerBase> rosterStorage = myClubMgr.roster.GetPlayers(RosterType.Storage);
				// Storage players are seeded the same way as the lineup, so they also appear in
				// the reward list for this match.
				for (int i = 0; i < rosterStorage.Count; ++i) 
				{
					seasonMgr.gameReward.AddPlayerExp(rosterStorage[i], 0, rosterStorage[i].myClubInfo.training.exp, 0);
				}

				// Each per-player record is 10 bytes: a 4-byte card id, 4-byte added exp, then one
				// byte each for stamina used and fatigue. The record count is playerExpCount.
				for (int i = 0; i < playerExpCount; ++i)
				{
					Int32 MCUID = reader.ReadInt32();
					Int32 addExp = reader.ReadInt32();
					byte useStamina = reader.ReadByte();
					byte fatigue = reader.ReadByte();

					// All four fields are read before the lookup, so a card id missing from the
					// roster just skips the update and the reader stays aligned.
					PlayerBase player = myClubMgr.roster.FindCard(MCUID);
					
					if(null != player && null != player.myClubInfo)
					{	
						player.myClubInfo.training.AddExp(addExp);
						player.useStamina	= useStamina;
						player.fatigue		= fatigue;

						// Every reward entry with this card id is updated. totalExp is taken after
						// AddExp, so it holds the total with this match's exp already applied.
						foreach (var element in seasonMgr.gameReward.addExpList)
						{
							if (element.uID == MCUID)
							{
								element.addExp		= addExp;
								element.totalExp	= player.myClubInfo.training.exp;
							}
						}
					}
				}

				//-----------------------------------------
				// MatchSchedule
				LeagueSeason.ScheduleManager	scheduleMgr = seasonMgr.scheduleMgr;
				// The schedule advances to the reported series and turn first, then records the
				// result. A clientResult of 0 passes false and any value from 1 to 255 passes
				// true.
				scheduleMgr.Next((LeagueSeason.SeriesType)series, gameTurn, true);
				scheduleMgr.Result(win, lose, (0 >= clientResult) ? false : true);
				// The match state is set to Result only after the schedule holds the new turn and
				// outcome.
				seasonMgr.OnMatchState(LeagueSeason.MatchState.Result);
				//-----------------------------------------
				Debug.LogFormat("#Network : League PR MatchEnd {0} {1}", gameTurn, series);
			}

			return retResult;
		}

		/// <summary>
		/// Sends the AI-league player records at the end of a round. It takes no packet lock and
		/// shows no WaitingUI. Error code 1001 means there is no pennant race, no match in play, or
		/// the round has not ended. Error code 1002 means there are no records to send.
		/// </summary>
		public static Result OnSend_N_SEASON_MATCH_END(int league = 0)
		{
			LeagueSeason.ScheduleManager scheduleMgr = seasonMgr.scheduleMgr;
			if (null == scheduleMgr.pennantRace || null == scheduleMgr.pennantRace.matchPlaying || false == scheduleMgr.pennantRace.matchPlaying.IsRoundEnd())
			{
		        Debug.LogError ("!!!--ERROR--!!!");
				return new Result(0, (ushort)1001);
			}
			//-----------------------------------------------------
			// AI-LEAGUE : MATCH-PLAYING
			List<BatterRecord>	batterRecords;
			List<PitcherRecord>	pitcherRecords;

			LeagueSeason.MatchPlaying matchPlaying = scheduleMgr.pennantRace.matchPlaying;
			// A failed gather is only logged. The empty check below decides whether to send
			// anything.
			if (false == matchPlaying.GatherAIPlayerRecords(out batterRecords, out pitcherRecords, league))
			{
		        Debug.LogError ("[LEAGUE] AI-Match's player record isn't gather!");
			}
			if (0 == batterRecords.Count && 0 == pitcherRecords.Count)
			{
				return new Result(0, (ushort)1002);
			}
			//-----------------------------------------------------

			PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.N_SEASON_MATCH_END, PACKET_ENCRYPT_TYPE.pET_NONE);
			// Layout: one byte for the pitcher count, then for each pitcher its uniqueID and 18
			// values of 2 bytes each. Batters follow in the same shape. The byte cast keeps only
			// the low 8 bits of each count.
			writer.Serialize((byte)pitcherRecords.Count);
			foreach (PitcherRecord pitcherRecord in pitcherRecords)
			{
				writer.Serialize(pitcherRecord.uniqueID);
				for (int pos = 0; pos < 18; ++pos)
				{
					// Each stat is indexed 0 to 17 and cast to ushort, so only its low 16 bits are
					// sent.
					writer.Serialize((ushort)pitcherRecord[pos]);
				}
			}
			writer.Serialize((byte)batterRecords.Count);
			foreach (BatterRecord batterRecord in batterRecords)
			{
				writer.Serialize(batterRecord.uniqueID);
				for (int pos = 0; pos < 18; ++pos)
				{
					writer.Serialize((ushort)batterRecord[pos]);
				}
			}

			// OK here means only that the packet was handed to the network layer. The server's
			// answer arrives separately.
			return (false == writer.SendPacketEx()) ? Result.Failed : Result.OK;
		}

		/// <summary>
		/// Requests season rewards. Award players are refreshed and then gathered with the argument
		/// 1. Each award is sent as type and ranking bytes followed by the card and team ids.
		/// </summary>
		public static Result OnSend_R_SEASON_REWARD()
		{
			if (false == Packet.Lock(PROTOCOL_TYPE.R_SEASON_REWARD))
			{
				return Result.Locked;
			}
			Packet.Lock(PROTOCOL_TYPE.R_SEASON_REWARD);
			WaitingUI.Active(true);
			//-----------------------------
			LeagueSeason.ScheduleManager scheduleMgr = seasonMgr.scheduleMgr;
			//----------------------------------
			// 시즌 보상 
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_REWARD, PACKET_ENCRYPT_TYPE.pET_NONE);
			// Debug.Break pauses the Unity editor after the error log. Execution still continues
			// to build and send the packet.
			if (false == scheduleMgr.RefreshAwardPlayers(true))
			{
		        Debug.LogError ("!!!--ERROR--!!!");
		        Debug.Break();
			}
			List<LeagueSeason.PlayerAwardInfo> awardInfos = null;
			if (false == scheduleMgr.playerAwardMgr.GatherAwardPlayers(out awardInfos, 1))
			{
				// 시즌-보상 무(無)
		        Debug.LogError ("[SEASON] award player(s) isn't exists!");
			}
			// Each award entry is two bytes (type, ranking) followed by cardTID and teamTID. The
			// leading byte is the entry count.
			writer.Serialize((byte)awardInfos.Count);
			foreach (var element in awardInfos)
			{
				writer.Serialize((byte)element.type);
				writer.Serialize((byte)element.ranking);
				writer.Serialize(element.cardTID);
				writer.Serialize(element.teamTID);
			}

			//-----------------------------
			
			return (false == writer.SendPacketEx()) ? Result.Failed : Result.OK;
		}

		/// <summary>
		/// seriesType is set to None before the result check, so callers get None whenever the
		/// reply is not OK. On success the schedule moves to the reported series at step 1.
		/// </summary>
		public static Result OnRecv_A_SEASON_REWARD(PacketRead reader, out LeagueSeason.SeriesType seriesType)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_SEASON_REWARD);
			WaitingUI.Active(false);

			seriesType = LeagueSeason.SeriesType.None;
			Result retResult = new Result(reader);
			if (true == retResult.isOK)
			{
				seriesType = (LeagueSeason.SeriesType)reader.ReadByte();

				seasonMgr.scheduleMgr.Next(seriesType, 1);
			}
			
			return retResult;
		}

		/// <summary>
		/// Takes the lock without checking its return value, so this request is sent even when one
		/// is already pending.
		/// </summary>
		public static Result OnSend_R_SEASON_POSTSEASON_INFO()
		{
			Packet.Lock(PROTOCOL_TYPE.R_SEASON_POSTSEASON_INFO);
			WaitingUI.Active(true);
			
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_POSTSEASON_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
			
			return (false == writer.SendPacketEx()) ? Result.Failed : Result.OK;
		}

		/// <summary>
		/// Applies the postseason state sent by the server. It updates team rankings and seeds,
		/// reads past the per-group win bytes, and collects the match results. It then resets the
		/// postseason with ApplyPostSeason, replays each result into its schedule, and moves on to
		/// the next series when one finishes.
		/// </summary>
		public static Result OnRecv_A_SEASON_POSTSEASON_INFO(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_SEASON_POSTSEASON_INFO);
			WaitingUI.Active(false);
			
			Result retResult = new Result(reader);
			if (true == retResult.isOK)
			{
				LeagueSeason.ScheduleManager scheduleMgr = seasonMgr.scheduleMgr;
				LeagueSeason.PostSeason postSeason = scheduleMgr.postSeason;

				// An invalid schedule or postseason is only logged and paused in the editor.
				// Parsing continues either way.
				if (false == scheduleMgr.isValid || false == scheduleMgr.postSeason.isValid)
				{
					Debug.LogErrorFormat("[LEAGUE] Post-Season object isn't valid!");
					Debug.Break();
				}

				byte series = reader.ReadByte();
				byte round = reader.ReadByte();
				byte win = reader.ReadByte();

				int iCount, iRanking, cTID;
				byte rRanking, teamSeedNo;
				LeagueSeason.Team oTeam;
				byte rTeamCount = reader.ReadByte();
				// Each team record is 6 bytes: a 4-byte team id, then ranking and seed number
				// bytes.
				for (iCount = 0; iCount < rTeamCount; ++iCount)
				{
					cTID		= reader.ReadInt32();
					rRanking	= reader.ReadByte();
					teamSeedNo	= reader.ReadByte();

					oTeam = scheduleMgr.teamMgr.FindTeam(cTID);
					if (null != oTeam && null != oTeam.rankInfo)
					{
						// A ranking that differs from the local value is logged, but the server's
						// ranking is still applied.
						if (oTeam.rankInfo.ranking != rRanking)
						{
							Debug.LogErrorFormat("[LEAGUE] team({0}) ranking({1} != {2}) error!", cTID, rRanking, oTeam.rankInfo.ranking);
						}
						oTeam.SetSeedNo(teamSeedNo);
						oTeam.rankInfo.ApplyTeamRanking((int)rRanking);
					}
					else
					{
				        Debug.LogError ("!!!--ERROR--!!!");
				        Debug.Break();
					}
				}

				byte rGroupCount = reader.ReadByte();
				int iGroup;

				// Each group block is 8 bytes. They are read only to move the reader past them to
				// the result list.
				for (iGroup = 0; iGroup < rGroupCount; ++iGroup)
				{
					byte rGroupTid = reader.ReadByte();
					byte rWin1 = reader.ReadByte();
					byte rWin2 = reader.ReadByte();
					byte rWin3_4 = reader.ReadByte();
					byte rWin5 = reader.ReadByte();
					byte rWin6 = reader.ReadByte();
					byte rWin7 = reader.ReadByte();
					byte rWin8 = reader.ReadByte();
				}
				
				// Each result record is 22 bytes: series and round bytes, home and away team ids,
				// two 2-byte scores, and home and away pitcher ids. The records are collected here
				// and applied only after ApplyPostSeason has run.
				byte iResult, rResult = reader.ReadByte();
				List<LeagueSeason.MatchInfoEx> postMatchResult = new List<LeagueSeason.MatchInfoEx>(rResult);
				for (iResult = 0; iResult < rResult; ++iResult)
				{
					LeagueSeason.MatchInfoEx rMatch = new LeagueSeason.MatchInfoEx();
					//----------------------------
					rMatch.seriesType = (LeagueSeason.SeriesType)reader.ReadByte();
					rMatch.roundNumber = reader.ReadByte();
					rMatch.homeTeamID = reader.ReadInt32();
					rMatch.awayTeamID = reader.ReadInt32();
					rMatch.homeTeamScore = reader.ReadInt16();
					rMatch.awayTeamScore = reader.ReadInt16();
					rMatch.homePitcherID = reader.ReadInt32();
					rMatch.awayPitcherID = reader.ReadInt32();
					postMatchResult.Add(rMatch);
				}

				//------------------------
				// POST-LEAGUE : 강제 setting
				if (false == scheduleMgr.ApplyPostSeason())
				{
					Debug.LogError ("!!!--ERROR--!!!");
					Debug.Break();
				}
				foreach (LeagueSeason.MatchInfoEx result in postMatchResult)
				{
					// Results whose series and team pair match no schedule are skipped without a
					// log.
					LeagueSeason.PostSeasonSchedule schedule = postSeason.FindScheduleByMatchTeam(result.seriesType, result.awayTeamID, result.homeTeamID);
					if (null != schedule)
					{
						Debug.LogFormat("[LEAGUE] ROUND({0}) [[AWAY.{1}] ({3}) vs ({4}) [{2}.HOME]] - {5}", result.roundNumber, result.awayTeamID, result.homeTeamID,
							result.awayTeamScore.ToString("00"), result.homeTeamScore.ToString("00"), result.seriesType.ToString());
						
						// The round match is looked up with the away team first, the same order
						// used by the schedule lookup.
						LeagueSeason.MatchInfo match = schedule.FindRoundMatch(result.roundNumber, result.awayTeamID, result.homeTeamID);
						if (null != match)
						{
							// Scores are applied first, then pitcher ids, both in away-then-home
							// order.
							match.Result(result.awayTeamScore, result.homeTeamScore);
							match.ResultEx(result.awayPitcherID, result.homePitcherID);
						}
						else
						{
							Debug.LogErrorFormat("[SEASON] {3} round({0}) match({1} vs {2}) find is faild!", result.roundNumber, result.awayTeamID, result.homeTeamID, result.seriesType.ToString());
						}

						// The series is refreshed after each result, so isSeriesEnding reflects
						// this result. When both the schedule and the whole series are over, the
						// next enum value, seriesType + 1, is applied.
						schedule.RefreshSeries(scheduleMgr);
						if (true == schedule.isSeriesEnding && true == postSeason.IsSeriesEnding(result.seriesType))
						{
							if (false == postSeason.ApplyNextSeries(scheduleMgr, result.seriesType + 1))	
							{
								Debug.LogError ("!!!--ERROR--!!!");
								Debug.Break();
							}
						}
						
					}
				}
			}

			return retResult;
		}

		/// <summary>
		/// Sends the finished results of a postseason series starting from sendStartRoundNumber.
		/// The checks run before the lock is taken, so the 1001 (series not ended) and 1002 (no
		/// results) returns leave no lock held.
		/// </summary>
		public static Result OnSend_R_SEASON_POSTSEASON_SIMULATION(LeagueSeason.SeriesType seriesType, int sendStartRoundNumber)
		{
			LeagueSeason.ScheduleManager scheduleMgr = seasonMgr.scheduleMgr;
			// Failing this check only logs and pauses the editor. The series-ending check that
			// follows is the one that returns.
			if (false == scheduleMgr.isValid || false == scheduleMgr.postSeason.isValid)
			{
				Debug.LogErrorFormat("[LEAGUE] Post-Season object isn't valid!");
				Debug.Break();
			}
			if (false == scheduleMgr.postSeason.IsSeriesEnding(seriesType))
			{
				Debug.LogErrorFormat("[SEASON] {0} isn't ending!", scheduleMgr.seriesType);
				Debug.Break();
				return new Result(0, (ushort)1001);
			}

			List<LeagueSeason.MatchInfo> matchResults = new List<LeagueSeason.MatchInfo>();
			if (false == scheduleMgr.postSeason.GatherResultMatches(seriesType, sendStartRoundNumber, ref matchResults))
			{
				Debug.LogErrorFormat("[LEAGUE] {0} match.result isn't exists!", scheduleMgr.seriesType);
				Debug.Break();
				return new Result(0, (ushort)1002);
			}
			//----------------------------------------
			if (false == Packet.Lock(PROTOCOL_TYPE.R_SEASON_POSTSEASON_SIMULATION))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true);
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_POSTSEASON_SIMULATION, PACKET_ENCRYPT_TYPE.pET_NONE);
			// The count byte is written first. The loop below stops at the first match that has
			// not ended.
			writer.Serialize((byte)matchResults.Count);
			foreach (LeagueSeason.MatchInfo info in matchResults)
			{
				if (false == info.isMatchEnd)
				{
					Debug.LogError ("!!!--ERROR--!!!");
					break;
				}
				// Each match is written as a round byte, the home and away team ids, the home and
				// away scores as UInt16, and the home and away pitcher UIDs.
				writer.Serialize((byte)info.roundNumber);
				writer.Serialize(info.homeTeamID);
				writer.Serialize(info.awayTeamID);
				writer.Serialize((UInt16)info.homeTeamScore);
				writer.Serialize((UInt16)info.awayTeamScore);
				writer.Serialize(info.homePitcherUID);
				writer.Serialize(info.awayPitcherUID);
			}

			return (false == writer.SendPacketEx()) ? Result.Failed : Result.OK;
		}

		/// <summary>
		/// Handles the simulation reply. The per-match records are read only to advance the reader.
		/// The series byte minus one is checked as an enabled, finished series, and the schedule
		/// then moves one series on from it.
		/// </summary>
		public static Result OnRecv_A_SEASON_POSTSEASON_SIMULATION(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_SEASON_POSTSEASON_SIMULATION);
			WaitingUI.Active(false);

			Result retResult = new Result(reader);
			if (true == retResult.isOK)
			{
				LeagueSeason.ScheduleManager scheduleMgr = seasonMgr.scheduleMgr;
				LeagueSeason.SeriesType seriesType = LeagueSeason.SeriesType.None;

				byte series		= reader.ReadByte();
				byte positions	= reader.ReadByte();
				// Each record is 21 bytes: a round byte, two team ids, two 2-byte scores widened
				// to Int32, and two pitcher ids.
				for (int iCount = 0; iCount < positions; ++iCount)
				{
					byte round		= reader.ReadByte();
					Int32 homeTID	= reader.ReadInt32();
					Int32 awayTID	= reader.ReadInt32();
					Int32 homeScore = reader.ReadInt16();
					Int32 awayScore = reader.ReadInt16();
					Int32 homePID	= reader.ReadInt32();
					Int32 awayPID	= reader.ReadInt32();
				}

				// Enum minus int: a series byte of 3 gives the value 2. The checks below apply to
				// that earlier series.
				seriesType = (LeagueSeason.SeriesType)series - 1;
				
				if (false == scheduleMgr.postSeason.isValid || false == scheduleMgr.postSeason.IsSeriesEnable(seriesType) || false == scheduleMgr.postSeason.IsSeriesEnding(seriesType))
				{
					Debug.LogError ("!!!--ERROR--!!!");
					Debug.Break();
				}
				// 다음 series 자동 계산
				if (seriesType < LeagueSeason.SeriesType.SeriesResult)
				{
					seriesType = (LeagueSeason.SeriesType)((int)seriesType + 1);
				}
				scheduleMgr.Next(seriesType, 1);
			}

			return retResult;
		}

		/// <summary>
		/// The fields are written as playType, itemUID, homeTeamTID, awayTeamTID, which is not the
		/// order of the parameters.
		/// </summary>
		public static Result OnSend_R_SEASON_POSTSEASON_MATCH_START(byte playType, int uniformTID, int awayTeamTID, int homeTeamTID, int itemUID)
		{
			if (false == Packet.Lock(PROTOCOL_TYPE.R_SEASON_POSTSEASON_MATCH_START))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true);
			
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_POSTSEASON_MATCH_START, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.Serialize(playType);
			writer.Serialize(itemUID);
			writer.Serialize(homeTeamTID);
			writer.Serialize(awayTeamTID);
			Debug.LogFormat("Send Packet >>> PROTOCOL_TYPE.R_SEASON_POSTSEASON_MATCH_START( {0}, {1}, {2}, {3} )", playType, itemUID, homeTeamTID, awayTeamTID);

			return (false == writer.SendPacketEx()) ? Result.Failed : Result.OK;
		}

		/// <summary>
		/// Builds the match data for a postseason game from the reply. It reads the match settings,
		/// uses the item if one is given, fills both team loaders, reads the player and staff
		/// lists, applies head coach and equipment effects, and loads everything into the match
		/// data manager.
		/// </summary>
		public static Result OnRecv_A_SEASON_POSTSEASON_MATCH_START(PacketRead reader)
		{
			Packet.Unlock (PROTOCOL_TYPE.R_SEASON_POSTSEASON_MATCH_START);
			WaitingUI.Active(false);
			
			Result retResult = new Result(reader);
			if (true == retResult.isOK)
			{
				LeagueSeason.ScheduleManager scheduleMgr = seasonMgr.scheduleMgr;
				LeagueSeason.TeamManager teamMgr = seasonMgr.teamMgr;

				Match.DataManager matchMgr			= scheduleMgr.matchDataMgr;
				Match.DataLoader	matchDataLoader = new Match.DataLoader();
				Match.GameLoader	matchGameLoader = new Match.GameLoader();
				//--------
				byte playType = reader.ReadByte();
				Match.PlayType matchPlayType					= LeagueManager.ConvertByteToPlayType(playType);
				FieldType matchHomeAway							= (FieldType)reader.ReadByte();
				Int32 matchWeather								= reader.ReadInt32();
				Int32 matchWeatherTime							= reader.ReadInt32();
				byte matchTempeature							= reader.ReadByte();
				Int32 matchTeamOption							= reader.ReadInt32();
				Int32 itemEquipmentUID							= reader.ReadInt32();
				Int32 itemEquipmentTID							= reader.ReadInt32();
				Int32 itemData1									= reader.ReadInt32();
				Int32 itemUID									= reader.ReadInt32();
				Int32 itemAmount								= reader.ReadInt32();
				Int32 matchAwayTeamTID							= reader.ReadInt32();
				Int32 matchHomeTeamTID							= reader.ReadInt32();
				int   matchAwayTeamCheerCount                   = reader.ReadByte();
				int   matchHomeTeamCheerCount                   = reader.ReadByte();

				//--------
				scheduleMgr.ApplyPlayType (matchPlayType, matchPlayType);
				// The item is used only when itemUID is positive. 1001 means the item was not
				// found. 1002 means the local remaining count differs from the server's
				// itemAmount. ApplyPlayType has already run when either of these returns.
				if (0 < itemUID) 
				{
					ItemBase item = itemMgr.UseItem (itemUID, (Int32)1);
					if( null == item )
					{
						return new Result(0, (ushort)1001);
					}
					if( itemAmount != item.itemCount )
					{
						return new Result(0, (ushort)1002);
					}
				}
				//--------
				matchDataLoader.gameNo			= scheduleMgr.GetMatchNo();
				matchDataLoader.weatherTID		= matchWeather;
				matchDataLoader.timeTID			= matchWeatherTime;
				matchDataLoader.temperature		= matchTempeature;
				matchDataLoader.playStyle		= scheduleMgr.playStyle;
				matchDataLoader.passInning		= scheduleMgr.passInning;
				matchDataLoader.stadiumTID		= Manage.Utility.GetStadiumTIDFromTeamTID(matchHomeTeamTID);;
				matchDataLoader.isWithDH		= true;
				matchDataLoader.isAllStar		= false;

				PlayTypeSettingData settingData = PlayTypeSettingTBL.GetData(scheduleMgr.playInning);
				// With no setting row for playInning, the match runs from inning 1 to inning 12.
				matchDataLoader.startInning		= (null != settingData) ? settingData.startInning : 1;
				matchDataLoader.endInning		= (null != settingData) ? settingData.endInning : 12;

				// The fourth argument comes from the same field-type byte for both sides. Away
				// gets true when the byte is 0, and home gets true when it equals FieldType.Home.
				if (false == OnRead_SEASON_MATCH_TEAM(ref matchDataLoader.awayTeamData, matchAwayTeamTID, matchAwayTeamCheerCount, ((int)matchHomeAway != 0 ? false : true), matchTeamOption))
				{
					return new Result(0, (ushort)1001);
				}
				if (false == OnRead_SEASON_MATCH_TEAM(ref matchDataLoader.homeTeamData, matchHomeTeamTID, matchHomeTeamCheerCount, (matchHomeAway != FieldType.Home ? false : true), matchTeamOption))
				{
					return new Result(0, (ushort)1002);
				}

				// 선수
				OnRead_A_MATCH_PLAYER_LIST_MYCLUB(reader, out matchDataLoader.awayTeamData.players);
				OnRead_A_MATCH_PLAYER_LIST_MYCLUB(reader, out matchDataLoader.homeTeamData.players);
				if ((int)matchHomeAway == 0)
				{
					OnRead_A_SEASON_MATCH_AI_PLAYER(matchHomeTeamTID, ref matchDataLoader.homeTeamData.players);
				}
				else if (matchHomeAway == FieldType.Home)
				{
					OnRead_A_SEASON_MATCH_AI_PLAYER(matchAwayTeamTID, ref matchDataLoader.awayTeamData.players);
				}

				// 스태프
				int matchAwayTeamStaff_TID = 0;
				int matchHomeTeamStaff_TID = 0;
				// Staff TIDs are read from the reader away first, then home, matching the order
				// the server sends them.
				OnRead_A_STAFF_MYCLUB(reader, ref matchAwayTeamStaff_TID);
				OnRead_A_STAFF_MYCLUB(reader, ref matchHomeTeamStaff_TID);

				OnRead_A_SEASON_RECENT_RECORD(matchAwayTeamTID, ref matchDataLoader.awayRecord);
				OnRead_A_SEASON_RECENT_RECORD(matchHomeTeamTID, ref matchDataLoader.homeRecord);
				
				//--------
				matchGameLoader.playTypeBegin = matchPlayType;
				matchGameLoader.playType = matchPlayType;
				matchGameLoader.playInning = matchDataLoader.startInning;
				//----------------------
				MyClub.Utility.OnActiveHeadCoach(matchAwayTeamStaff_TID, ref matchDataLoader.awayTeamData.players);
				MyClub.Utility.OnActiveEquip(((int)matchHomeAway != 0 ? 0 : itemEquipmentUID), ref matchDataLoader.awayTeamData.players);
				MyClub.Utility.OnActiveEquip(((int)matchHomeAway != 0 ? 0 : itemData1), ref matchDataLoader.awayTeamData.players);
				MyClub.Utility.OnActiveHeadCoach(matchHomeTeamStaff_TID, ref matchDataLoader.homeTeamData.players);
				MyClub.Utility.OnActiveEquip(((int)matchHomeAway != 0 ? itemEquipmentUID : 0), ref matchDataLoader.homeTeamData.players);
				MyClub.Utility.OnActiveEquip(((int)matchHomeAway != 0 ? itemData1 : 0), ref matchDataLoader.homeTeamData.players);
				//----------------------
				if (false == matchDataLoader.ApplyMatchData(matchMgr))
				{
					return new Result(0, (ushort)1004);
				}

				matchMgr.ApplyGameLoader(matchGameLoader);

				// Record ranks (top 5 per side) and season records are built only for non-quick
				// play. A failure here only logs and pauses the editor.
				if (false == matchMgr.isQuickPlay)
                {
			        if (false == MyClub.Utility.BuildPlayerRecRankInfo(matchMgr, FieldType.Away, 5) || false == MyClub.Utility.BuildPlayerRecRankInfo(matchMgr, FieldType.Home, 5))
			        {
						Debug.LogError ("!!!--ERROR--!!!");
						Debug.Break();
			        }

			        if (false == MyClub.Utility.BuildSeasonPlayerRecords (matchMgr, FieldType.Away) || false == MyClub.Utility.BuildSeasonPlayerRecords (matchMgr, FieldType.Home))
			        {
						Debug.LogError ("!!!--ERROR--!!!");
						Debug.Break();
					}
                }
			}
			return retResult;
		}

		/// <summary>
		/// The request body is a single zero byte.
		/// </summary>
		public static Result OnSend_R_SEASON_POSTSEASON_MATCH_END()
		{
			if (false == Packet.Lock(PROTOCOL_TYPE.R_SEASON_POSTSEASON_MATCH_END))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true);
			
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_POSTSEASON_MATCH_END, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.Serialize((byte)0);

			return (false == writer.SendPacketEx()) ? Result.Failed : Result.OK;
		}

		/// <summary>
		/// Handles the postseason match end. Its header order (round, series, win, gameTurn, game
		/// counts) differs from the regular-season reply. Only players in this game's rotation are
		/// seeded, and storage players are not seeded.
		/// </summary>
		public static Result OnRecv_A_SEASON_POSTSEASON_MATCH_END(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_SEASON_POSTSEASON_MATCH_END);
			WaitingUI.Active(false);
			
			Result retResult = new Result(reader);
			if (true == retResult.isOK)
			{
				byte round = reader.ReadByte();
				byte series = reader.ReadByte();
				byte win = reader.ReadByte();
				byte gameTurn = reader.ReadByte();
				byte tomorrowGameCount = reader.ReadByte();
				byte gameCount = reader.ReadByte();

				seasonMgr.SetGameCount(tomorrowGameCount, gameCount);

				byte playerExpCount = reader.ReadByte();
				seasonMgr.gameReward.NewPlayerExp(playerExpCount);

				// gameStart is the rotation slot for this turn. For example, gameTurn 7 gives (7 -
				// 1) % 5 = 1, and gameTurn 1 gives 0.
				int rotationStart = (gameTurn - 1);
				int gameStart = rotationStart % 5;

				List<PlayerBase> rosterLineup = myClubMgr.roster.GetPlayers(RosterType.Lineup);
				for (int i = 0; i < rosterLineup.Count; ++i)
				{
					// A starting pitcher is seeded only if its slotIndex equals gameStart. Every
					// non-SP lineup player is always seeded.
					if (PlayerPosition.SP == rosterLineup[i].position)
					{
						if (gameStart != rosterLineup[i].slotIndex)
						{
							continue;
						}
					}
					seasonMgr.gameReward.AddPlayerExp(rosterLineup[i], 0, rosterLineup[i].myClubInfo.training.exp, 0);
				}

				for (int i = 0; i < playerExpCount; ++i)
				{
					Int32 MCUID = reader.ReadInt32();
					Int32 addExp = reader.ReadInt32();
					byte useStamina = reader.ReadByte();
					byte fatigue = reader.ReadByte();

					PlayerBase player = myClubMgr.roster.FindCard(MCUID);
					// The record's fields are already read, so an unknown card id is skipped
					// without breaking alignment.
					if (null != player && null != player.myClubInfo)
					{
						player.myClubInfo.training.AddExp (addExp);
						player.useStamina = useStamina;
						player.fatigue	= fatigue;

						foreach (var element in seasonMgr.gameReward.addExpList)
						{
							if (element.uID == MCUID)
							{
								element.addExp		= addExp;
								element.totalExp	= player.myClubInfo.training.exp;
							}
						}
					}
				}

				//-----------------------------------------
				LeagueSeason.ScheduleManager scheduleMgr = seasonMgr.scheduleMgr;
				scheduleMgr.Next((LeagueSeason.SeriesType)series, gameTurn, true);
				// Only the win byte is passed to Result here, unlike the regular-season handler.
				scheduleMgr.Result(win);
				seasonMgr.OnMatchState(LeagueSeason.MatchState.Result);
				Debug.LogFormat("#Network : League PR MatchEnd {0} {1}", gameTurn, series);
			}

			return retResult;
		}

		/// <summary>
		/// Requests the postseason reward. The request has no body.
		/// </summary>
		public static Result OnSend_R_SEASON_POSTSEASON_REWARD()
		{
			if (false == Packet.Lock(PROTOCOL_TYPE.R_SEASON_POSTSEASON_REWARD))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true);
			
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_POSTSEASON_REWARD, PACKET_ENCRYPT_TYPE.pET_NONE);

			return (false == writer.SendPacketEx()) ? Result.Failed : Result.OK;
		}

		public static Result OnRecv_A_SEASON_POSTSEASON_REWARD(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_SEASON_POSTSEASON_REWARD);
			WaitingUI.Active(false);

			Result retResult = new Result(reader);
			if (true == retResult.isOK)
			{
				byte seriesType = reader.ReadByte();
				// The season state is set to Result before the schedule moves to the series the
				// server reported.
				seasonMgr.OnSeasonState(LeagueSeason.ProgressState.Result);
				seasonMgr.scheduleMgr.Next((LeagueSeason.SeriesType)seriesType);
			}

			return retResult;
		}

		public static Result OnSend_R_SEASON_END()
		{
			if (false == Packet.Lock(PROTOCOL_TYPE.R_SEASON_END))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true);
			
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_END, PACKET_ENCRYPT_TYPE.pET_NONE);

			return (false == writer.SendPacketEx()) ? Result.Failed : Result.OK;
		}

		/// <summary>
		/// endData stays null unless the result is OK. On success it holds the series byte and
		/// league level byte.
		/// </summary>
		public static Result OnRecv_A_SEASON_END(PacketRead reader, out MyClubSeasonEndData endData)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_SEASON_END);
			WaitingUI.Active(false);
			
			endData = null;
			Result retResult = new Result(reader);
			if (true == retResult.isOK)
			{
				endData				= new MyClubSeasonEndData();
				
				endData.seriesType = (LeagueSeason.SeriesType)reader.ReadByte();
			    endData.leagueLevel = reader.ReadByte();
			}
			return retResult;
		}

		/// <summary>
		/// Runs after a quick-match connection attempt. On success it switches to quick-match mode
		/// and then sends the user join with the device id and the current game number. On failure
		/// it does nothing.
		/// </summary>
		private static void OnConnectResult_QuickMatch(NetworkResult result)
        {
			if(result.bResult)
			{
                GameData.OnMatchMode(Match.GameMode.QuickMatch, Match.GameSubMode.None);
                OnSend_R_USER_JOIN(GetDeviceID(SERVER_TYPE.ASERVER), quickMatchMgr.matchDataMgr.setInfo.gameNo);
            }
        }
		#region 
		public static Result OnSend_R_QUICKMATCH_INFO()
		{
			if (false == Packet.Lock(PROTOCOL_TYPE.R_QUICKMATCH_INFO))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true);
			
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_QUICKMATCH_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
			
			return (false == writer.SendPacketEx()) ? Result.Failed : Result.OK;
		}

		public static Result OnRecv_A_QUICKMATCH_INFO(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_QUICKMATCH_INFO);
			WaitingUI.Active(false);
			
			Result retResult = new Result(reader);
			if (true == retResult.isOK)
			{
				// The first field is a double in OLE Automation date form, turned into a DateTime
				// for the roster update time.
				quickMatchMgr.SetRosterUpdateTime(DateTime.FromOADate(reader.ReadDouble()));
				Int32 tid = reader.ReadInt32();
				Int32 itemCount = reader.ReadInt32();
				Int32 itemUID = reader.ReadInt32();

				// Bookmarks and match history are cleared before the bookmark list is read, so the
				// server's list replaces the local one.
				quickMatchMgr.ClearBookmarkTeam();
				quickMatchMgr.ClearMatchHistory();
                // bookmark
				byte bookmarkTeamCount = reader.ReadByte();
				for (int i = 0; i < bookmarkTeamCount; ++i)
				{
					Int32 bookmarkTeamTID = reader.ReadInt32();
					// Bookmarks are stored by their position in the packet, starting at index 0.
					quickMatchMgr.SetBookmarkTeamTID(i, bookmarkTeamTID);
				}
			}

			return retResult;
		}

		/// <summary>
		/// This request takes the lock but shows no WaitingUI, and its reply does not touch
		/// WaitingUI either.
		/// </summary>
		public static Result OnSend_R_QUICKMATCH_MAININFO()
		{
			if(false == Packet.Lock(PROTOCOL_TYPE.R_QUICKMATCH_MAININFO))
			{
				return Result.Locked;
			}

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_QUICKMATCH_MAININFO, PACKET_ENCRYPT_TYPE.pET_NONE);

			return (false == writer.SendPacketEx()) ? Result.Failed : Result.OK;
		}

		public static Result OnRecv_A_QUICKMATCH_MAININFO(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_QUICKMATCH_MAININFO);

			Result retResult = new Result(reader);

			if (retResult.isOK)
			{
				byte statCount = reader.ReadByte();
				for (int i = 0; i < statCount; ++i)
				{
					QuickMatch.QuickMatchStatistic stat = new QuickMatch.QuickMatchStatistic();
					// A parse failure returns 1001 with the server value from the original result.
					// Statistics already added stay in the list, and Calculate is not run.
					if(false == ReadPacket_Statistic(reader, ref stat))
					{
						return new Result(retResult.server, (ushort)1001);
					}

					// Statistics are appended to the existing list, which this method does not
					// clear.
					quickMatchMgr.mainMenuInfo.statistic.Add(stat);
				}

				// The derived main-menu values are computed once, after all statistics are added.
				quickMatchMgr.mainMenuInfo.Calculate();
			}

			return retResult;
		}

		public static Result OnSend_R_QUICKMATCH_FAVORITTEAM_ADD(int teamTID)
		{
			if (false == Packet.Lock(PROTOCOL_TYPE.R_QUICKMATCH_FAVORITTEAM_ADD))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx (PROTOCOL_TYPE.R_QUICKMATCH_FAVORITTEAM_ADD, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.Serialize (teamTID);

			return (false == writer.SendPacketEx()) ? Result.Failed : Result.OK;
		}

		public static Result OnRecv_A_QUICKMATCH_FAVORITTEAM_ADD(PacketRead reader)
		{
			Packet.Unlock (PROTOCOL_TYPE.R_QUICKMATCH_FAVORITTEAM_ADD);
			WaitingUI.Active(false);
			
			Result retResult = new Result(reader);
			if (true == retResult.isOK)
			{
				// The server echoes back the team id. That id, not the one sent, is added to the
				// bookmarks.
				Int32 tid = reader.ReadInt32();
				quickMatchMgr.AddBookmarkID (tid);
				string teamName = Manage.Utility.GetTeamNameFromTeamTID(tid, false, false);
                // The confirmation text comes from the string-table entry 920078, formatted with
                // the team name.
                MessageBoxUI.Open( MsgType.Ok, Manage.Utility.GetStringFormat(920078, new object[] { teamName }),0 );
            }

			return retResult;
		}

		public static Result OnSend_R_QUICKMATCH_FAVORITTEAM_REMOVE(int teamTID)
		{
			if (false == Packet.Lock(PROTOCOL_TYPE.R_QUICKMATCH_FAVORITTEAM_REMOVE))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx (PROTOCOL_TYPE.R_QUICKMATCH_FAVORITTEAM_REMOVE, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.Serialize (teamTID);

			return (false == writer.SendPacketEx()) ? Result.Failed : Result.OK;
		}

		public static Result OnRecv_A_QUICKMATCH_FAVORITTEAM_REMOVE(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_QUICKMATCH_FAVORITTEAM_REMOVE);
			WaitingUI.Active(false);

			Result retResult = new Result(reader);
			if (true == retResult.isOK)
			{
				Int32 tid = reader.ReadInt32();
				// The echoed team id is removed from the bookmarks before the confirmation message
				// is shown.
				quickMatchMgr.DelBookmarkID(tid);
				string teamName = Manage.Utility.GetTeamNameFromTeamTID(tid, false, false);
                // The removal confirmation uses string-table entry 920079, formatted the same way
                // as the add message.
                MessageBoxUI.Open( MsgType.Ok, Manage.Utility.GetStringFormat(920079, new object[] { teamName }),0 );
            }

			return retResult;
		}
		#endregion
	}
}
