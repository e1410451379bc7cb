/*
 * Keeps one record set per team for a match and gives read-only access to the live game state
 * owned by GameManager. GameKeeper holds one TeamKeepData per side, keyed by each team's user
 * code, and sends every AddRecord call to the side whose userID matches. Situations are read as a
 * window into gameMgr.gameSituation that starts at situationIndex; Reset and ResetSimul move that
 * start to the current end. Static delegates let outside code handle in-game send and receive
 * messages, and each OnSend/OnRecv wrapper calls its delegate when one is set, otherwise it
 * returns a default result.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Match
{
	/// <summary>
	/// Holds one side's records. Each list works as a keyed table: adding an existing key
	/// overwrites its value instead of appending.
	/// </summary>
	public class TeamKeepData
	{
		public int	userID			{get; private set;}

		public List<xPlayerRecord>	batterRecords		{get; private set;}
		public List<xPlayerRecord>	pitcherRecords		{get; private set;}
		public List<xStreakRecord>	streakRecords		{get; private set;}
		public List<xPlayerValue>	pitcherStamina		{get; private set;}

		public TeamKeepData(int tID)
		{
			userID				= tID;

			batterRecords		= new List<xPlayerRecord>(18);
			pitcherRecords		= new List<xPlayerRecord>(18);
			streakRecords		= new List<xStreakRecord>(10);
			pitcherStamina		= new List<xPlayerValue>(7);
		}

		/// <summary>
		/// Empties all four tables but keeps userID and the same list objects, so anyone holding
		/// these lists sees them empty.
		/// </summary>
		public void Reset()
		{
			batterRecords.Clear();
			pitcherRecords.Clear();
			streakRecords.Clear();
			pitcherStamina.Clear();
		}

		/// <summary>
		/// Upserts by (cardTID, record type). A linear scan looks for a match and overwrites its
		/// value; with no match a new entry is appended. cardUID is not part of the key, so an
		/// updated entry keeps the cardUID it was first added with. Two calls for card 5 with the
		/// same type leave one entry holding the second value.
		/// </summary>
		public void AddRecord(int cardUID, int cardTID, BatterRecord.Type type, int value)
		{
			foreach(xPlayerRecord rec in batterRecords)
			{
				if(rec.cardTID == cardTID && rec.recordType == (int)type)
				{
					rec.recordValue = value;
					return;
				}
			}
			batterRecords.Add(new xPlayerRecord(cardUID, cardTID, (int)type, value));
		}
		/// <summary>
		/// Same upsert against pitcherRecords. Batter and pitcher types live in separate lists, so
		/// equal numeric type values never collide.
		/// </summary>
		public void AddRecord(int cardUID, int cardTID, PitcherRecord.Type type, int value)
		{
			foreach(xPlayerRecord rec in pitcherRecords)
			{
				if(rec.cardTID == cardTID && rec.recordType == (int)type)
				{
					rec.recordValue = value;
					return;
				}
			}
			pitcherRecords.Add(new xPlayerRecord(cardUID, cardTID, (int)type, value));
		}
		/// <summary>
		/// The key is cardTID plus type, and the whole StreakRecord.Value is replaced on a match.
		/// </summary>
		public void AddRecord(int cardTID, StreakRecord.Type type, StreakRecord.Value value)
		{
			foreach(xStreakRecord rec in streakRecords)
			{
				if(rec.cardTID == cardTID && rec.recordType == (int)type)
				{
					rec.recordValue = value;
					return;
				}
			}
			streakRecords.Add(new xStreakRecord(cardTID, (int)type, value));
		}
		/// <summary>
		/// Keyed by cardTID alone, so each pitcher card holds one stamina value that later calls
		/// replace.
		/// </summary>
		public void AddPitcherStamina(int cardTID, int value)
		{
			foreach(xPlayerValue pitchers in pitcherStamina)
			{
				if(pitchers.cardTID == cardTID)
				{
					pitchers.statValue = value;
					return;
				}
			}
			pitcherStamina.Add(new xPlayerValue(cardTID, value));
		}
	}

	/// <summary>
	/// Every instance property reads GameManager on each access instead of caching, so values are
	/// always current but need gameMgr to be set.
	/// </summary>
	public class GameKeeper
	{
		public static System.Func<Net.Result> onSendTurnEnd;
		public static System.Func<Net.Result> onSendGameEnd;
		public static System.Func<FieldType, List<ChangeData>, Net.Result> onSendPlayerChange;
		public static System.Func<Net.Result> onSendInningChange;
		public static System.Func<PlayType, Net.Result> onSendPlayType;

		/// <summary>
		/// A successful inning-change send outside highlight games sets this flag. Only
		/// UnPauseInningChange or Clear clear it.
		/// </summary>
		private static bool isPauseInningChange = false;

		public static System.Func<PacketRead, Net.Result> onRecvInningChange;
		public static System.Func<PacketRead, Net.Result> onRecvPlayerChange;

		public GameKeeper(GameManager gMgr)
		{
			gameMgr				= gMgr;
			
			awayTeamData		= new TeamKeepData(gameMgr.awayTeam.teamInfo.userCode);
			homeTeamData		= new TeamKeepData(gameMgr.homeTeam.teamInfo.userCode);
		}

		public GameManager		gameMgr			{get; private set;}

		public TeamKeepData		awayTeamData	{get; private set;}
		public TeamKeepData		homeTeamData	{get; private set;}
		/// <summary>
		/// Returns home when home is flagged as the user's team, otherwise away, so one side is
		/// returned even if neither is flagged.
		/// </summary>
		public TeamKeepData		userTeamData	{get { return gameMgr.homeTeam.teamInfo.isUserTeam ? homeTeamData : awayTeamData; }}

		public int				playInning		{get { return gameMgr.gameInfo.inning; }}
		public InningType		playInningType	{get { return gameMgr.gameInfo.inningType; }}
		public int				playInningScore	{get { return gameMgr.gameInfo.inningScore; }}

		public int				awayTeamScore	{get { return gameMgr.gameInfo.awayScore; }}
		public int				homeTeamScore	{get { return gameMgr.gameInfo.homeScore; }}

		public int				outCount		{get { return gameMgr.gameInfo.outCount; }}
		public int				ballCount		{get { return gameMgr.gameInfo.ballCount; }}
		public int				strikeCount		{get { return gameMgr.gameInfo.strikeCount; }}
		
		public int				pitcherStamina	{get { return gameMgr.defenseTeam.pitcher.useStaminaTotal; }}
		public int				pitchCount		{get { return gameMgr.defenseTeam.pitcher.pitchCount; }}

		public int				batterIndex		{get { return gameMgr.attackTeam.curBattingOrder; }}

		public xRunnerData		runner_01Base	{get { return GetRunnerData(E_PLAYER_POSITION.ePP_RUNNER_1B); }}
		public xRunnerData		runner_02Base	{get { return GetRunnerData(E_PLAYER_POSITION.ePP_RUNNER_2B); }}
		public xRunnerData		runner_03Base	{get { return GetRunnerData(E_PLAYER_POSITION.ePP_RUNNER_3B); }}

		public int				winPitcherID	{get { return gameMgr.gameRecorder.winPitcherUID; }}
		public int				losePitcherID	{get { return gameMgr.gameRecorder.losePitcherUID; }}
		public int				savePitcherID	{get { return gameMgr.gameRecorder.savePitcherUID; }}

		/// <summary>
		/// Count of gameSituation entries that existed at the last Reset or ResetSimul.
		/// GetSituation and situationCount treat this position as index zero.
		/// </summary>
		private int				situationIndex	{get; set;}
		/// <summary>
		/// Number of situations added since the last reset. For example, 12 entries with
		/// situationIndex 10 gives 2, and Max keeps the result at 0 if the list is shorter than the
		/// index.
		/// </summary>
		public int				situationCount	{get { return Mathf.Max(0, gameMgr.gameSituation.count - situationIndex); }}

		public UserPlayPattern		userPlayPattern	{	get{ return gameMgr.userPlayPattern; }	}

		public static bool IsPauseInningChange()
		{
			return isPauseInningChange;
		}

		public static void UnPauseInningChange()
		{
			isPauseInningChange = false;
		}

		public void Reset()
		{
			awayTeamData.Reset();
			homeTeamData.Reset();
			
			// Marks every situation so far as already consumed. ResetSimul does the same but
			// leaves team records in place.
			situationIndex = gameMgr.gameSituation.count;
		}

		public void ResetSimul()
		{
			situationIndex = gameMgr.gameSituation.count;
		}

		/// <summary>
		/// Drops the GameManager and team references, so no instance member may be used afterwards.
		/// The static send delegates and the pause flag are cleared too; the two receive delegates
		/// keep their values.
		/// </summary>
		public void Clear()
		{
			gameMgr			= null;

			awayTeamData	= null;
			homeTeamData	= null;

			situationIndex	= 0;
			onSendTurnEnd		= null;
			onSendGameEnd		= null;
			onSendPlayerChange	= null;
			onSendInningChange	= null;
			onSendPlayType		= null;
			isPauseInningChange	= false;
		}

		/// <summary>
		/// Checks away first, so if both teams share a userID the away data wins. Null means the ID
		/// belongs to neither team, and the AddRecord forwarders below then drop the record without
		/// error.
		/// </summary>
		TeamKeepData GetTeam(int userID)
		{
			if(awayTeamData.userID == userID) return awayTeamData;
			if(homeTeamData.userID == userID) return homeTeamData;
			return null;
		}

		public void AddRecord(int userID, int cardUID, int cardTID, BatterRecord.Type type, int value)
		{
			TeamKeepData team = GetTeam(userID);
			if(team != null)
				team.AddRecord(cardUID, cardTID, type, value);
		}
		public void AddRecord(int userID, int cardUID, int cardTID, PitcherRecord.Type type, int value)
		{
			TeamKeepData team = GetTeam(userID);
			if(team != null)
				team.AddRecord(cardUID, cardTID, type, value);
		}
		public void AddRecord(int userID, int cardTID, StreakRecord.Type type, StreakRecord.Value value)
		{
			TeamKeepData team = GetTeam(userID);
			if(team != null)
				team.AddRecord(cardTID, type, value);
		}
		public void AddPitcherStamina(int userID, int cardTID, int value)
		{
			TeamKeepData team = GetTeam(userID);
			if(team != null)
				team.AddPitcherStamina(cardTID, value);
		}

		/// <summary>
		/// Returns (0, 0) when no player stands at that runner position. A runner without a
		/// recorder or an opponent pitcher is logged as an error and also yields (0, 0).
		/// </summary>
		public xRunnerData GetRunnerData(E_PLAYER_POSITION pos)
		{
			Player	runner = gameMgr.playerMgr.GetPlayer(pos);
			if(runner != null)
			{
				if((runner.recorder != null) && (runner.recorder.opponentPitcher != null))
				{
					return new xRunnerData(runner.cardTID, runner.recorder.opponentPitcher.cardTID);
				}
				Debug.LogErrorFormat("[MATCH] runner({0}:{1}) data error!", pos.ToString(), runner.cardTID);
			}
			return new xRunnerData(0, 0);
		}

		/// <summary>
		/// The index is relative to the last reset: 0 is the first situation recorded after it, and
		/// valid values run from 0 to situationCount - 1.
		/// </summary>
		public GameSituationInfo GetSituation(int index)
		{
			return gameMgr.gameSituation[situationIndex + index];
		}

		public void LOG_GameTurnEnd()
		{
		}
		public void LOG_GameInningChange()
		{
		}
		public void LOG_GameRecords()
		{
		}
		public void LOG_TeamRecords(FieldType type, TeamKeepData teamData)
		{
		}
		public void LOG_GameSituations()
		{
		}

		/// <summary>
		/// With no handler set, this wrapper and the other send and receive wrappers report OK, so
		/// callers carry on as if the message were handled.
		/// </summary>
		public static Net.Result OnSend_INGAME_TURNEND()
		{
			if(onSendTurnEnd != null)
				return onSendTurnEnd();
			return Net.Result.OK;
		}

		public static Net.Result OnSend_INGAME_GAMEEND()
		{
			if(onSendGameEnd != null)
				return onSendGameEnd();
			return Net.Result.OK;
		}

		public static Net.Result OnSend_INGAME_PLAYER_CHANGE(FieldType fieldType, List<ChangeData> changeList)
		{
			if(onSendPlayerChange != null)
				return onSendPlayerChange(fieldType, changeList);
			return Net.Result.OK;
		}

		public static Net.Result OnSend_INGAME_INNING_CHANGE()
		{
			// Unlike the other wrappers, a missing handler here yields Failed. Outside highlight
			// games the result also sets the pause flag, so a successful send holds the inning
			// change until UnPauseInningChange is called.
			var result	= onSendInningChange != null ? onSendInningChange() : Net.Result.Failed;
			if(!Instance.MatchInfo.isHighlightGame)
				isPauseInningChange = result.isOK;
			return result;
		}

		public static Net.Result OnSend_INGAME_PLAYTYPE(PlayType type)
		{
			if(onSendPlayType != null)
				return onSendPlayType(type);
			return Net.Result.OK;
		}

		public static Net.Result OnRecv_INGAME_INNING_CHANGE(PacketRead reader)
		{
			if(onRecvInningChange != null)
				return onRecvInningChange(reader);
			return Net.Result.OK;
		}

		public static Net.Result OnRecv_INGAME_PLAYER_CHANGE(PacketRead reader)
		{
			if(onRecvPlayerChange != null)
				return onRecvPlayerChange(reader);
			return Net.Result.OK;
		}
	}
}
