/*
 * Requests the season screens' data from the server in stages and parses each reply into the
 * shared season manager. Each OnSend locks its protocol and shows the waiting UI. The matching
 * OnRecv unlocks, hides the waiting UI, builds a Result from the reader and, on success, reads
 * fields in exact wire order. Loading moves forward through seasonMgr.OnLoadState: play info ends
 * at BaseInfo, season info at TeamInfo or Ending, and team info at Record.
 */
using System;
using UnityEngine;
using DateTime = System.DateTime;

namespace Net
{
    public static partial class GProtocol
    {
        /// <summary>
        /// Reads myClubMgr.season again on every access, so each handler works on whatever season
        /// object the club manager holds at that moment.
        /// </summary>
        static MyClub.Season seasonMgr { get { return myClubMgr.season; } }

        #region [ S 시즌 플레이 ]
        /// <summary>
        /// Sends an empty request; the lock and waiting UI stay on until OnRecv_A_SEASON_PLAY_INFO
        /// clears them.
        /// </summary>
        public static Result OnSend_R_SEASON_PLAY_INFO()
        {
            Packet.Lock(PROTOCOL_TYPE.R_SEASON_PLAY_INFO);
            WaitingUI.Active();

            PacketWriter send = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_PLAY_INFO);
            if (!send.SendPacketEx(false))
                return Result.Failed;

            return Result.OK;
        }

        public static Result OnRecv_A_SEASON_PLAY_INFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_PLAY_INFO);
            WaitingUI.Active(false);
            var result = new Result(reader);
            if (result.isOK)
            {
                int year = reader.ReadByte();
                int gameType = reader.ReadByte();
                int round = reader.ReadByte();
                byte awayScore = reader.ReadByte();
                byte homeScore = reader.ReadByte();

                seasonMgr.SetGameCount(awayScore, homeScore);
                seasonMgr.scheduleMgr.Set((LeagueSeason.SeriesType)gameType, year, round);

                // A schedule count of 0 skips the loop. Each entry is 1+4+4+1+1+4 = 15 bytes, and
                // every field must be read even when it is not stored, so that the next entry
                // starts at the right offset.
                byte schedules = reader.ReadByte();
                for (int i = 0; i < schedules; ++i)
                {
                    byte matchNo = reader.ReadByte();
                    int awayTID = reader.ReadInt32();
                    int homeTID = reader.ReadInt32();
                    byte result_type = reader.ReadByte();
                    byte inning = reader.ReadByte();
                    int time = reader.ReadInt32();

                    // Only the match number, time and home team TID reach levelMgr; the away TID,
                    // result type and inning are read just to move the reader forward.
                    seasonMgr.levelMgr.Add(matchNo, time, homeTID);
                }

                // WasCreated is raised only when the schedule manager holds a series type other
                // than None.
                if (seasonMgr.scheduleMgr.seriesType != LeagueSeason.SeriesType.None)
                    seasonMgr.OnCreateState(MyClub.SeasonCreateState.WasCreated);

                seasonMgr.OnLoadState(MyClub.SeasonLoadState.BaseInfo);
            }
            return result;
        }
        #endregion

        #region [ S 시즌 정보 ]
        public static Result OnSend_R_SEASON_INFO()
        {
            Packet.Lock(PROTOCOL_TYPE.R_SEASON_INFO);
            WaitingUI.Active();

            PacketWriter send = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_INFO);
            if (!send.SendPacketEx(false))
                return Result.Failed;

            return Result.OK;
        }

        public static Result OnRecv_A_SEASON_INFO(PacketRead reader)
        {

            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_INFO);
            WaitingUI.Active(false);

            // The state is marked Failed up front, so the None early return and a non-OK result
            // both leave it there; only a full successful parse replaces it with TeamInfo or
            // Ending.
            seasonMgr.OnLoadState(MyClub.SeasonLoadState.Failed);

            var result = new Result(reader);
            if (result.isOK)
            {
                byte reward = reader.ReadByte();
                byte gameLevel = reader.ReadByte();
                byte type = reader.ReadByte();
                int period = reader.ReadInt32();

                byte round = reader.ReadByte();
                byte ween_series = reader.ReadByte();
                byte reserved = reader.ReadByte();
                int winnerScore = reader.ReadByte();
                bool isDirty = reader.ReadByte() > 0;
                byte awayScore = reader.ReadByte();
                byte homeScore = reader.ReadByte();

                byte awayGameCount = reader.ReadByte();
                byte homeGameCount = reader.ReadByte();

                LeagueSeason.SeriesType seasonType = (LeagueSeason.SeriesType)type;
                // A None series aborts with a new Result(0, 1001) instead of the server's result.
                // By then all header bytes are consumed, but no manager state has changed.
                if (seasonType == LeagueSeason.SeriesType.None)
                    return new Result(0, 1001);

                seasonMgr.SetGameCount(awayGameCount, homeGameCount);
                LeagueSeason.ScheduleManager scheduleMgr = seasonMgr.scheduleMgr;

                LeagueSeason.TeamManager teamMgr = seasonMgr.teamMgr;

                // Any positive winner score gives state 1 and zero gives state 0; for example,
                // winnerScore 2 casts 1 to MatchState.
                LeagueSeason.MatchState state = (LeagueSeason.MatchState)(winnerScore > 0 ? 1 : 0);
                // Start receives the period and gameLevel, Reset the series, round and match
                // state, and Result the two scores and the dirty flag; the derby and all-star
                // values are then set to 0.
                scheduleMgr.Start(period, gameLevel, false);
                scheduleMgr.Reset((LeagueSeason.SeriesType)type, round, state);
                scheduleMgr.Result(awayScore, homeScore, isDirty);
                scheduleMgr.SetHRDerby(0);
                scheduleMgr.SetAllStar(0);

                // SeasonResult is the only type that ends the season and moves loading to Ending;
                // every other non-None type continues to TeamInfo.
                if (seasonType == LeagueSeason.SeriesType.SeasonResult)
                {
                    seasonMgr.OnSeasonState(LeagueSeason.ProgressState.End);
                    seasonMgr.OnLoadState(MyClub.SeasonLoadState.Ending);
                }
                else
                {
                    seasonMgr.OnSeasonState(LeagueSeason.ProgressState.Ing);
                    seasonMgr.OnLoadState(MyClub.SeasonLoadState.TeamInfo);
                }
            }
            return result;
        }
        #endregion

        #region [ S 시즌 정보 - 팀 ]
        public static Result OnSend_R_SEASON_INFO_TEAM()
        {
            Packet.Lock(PROTOCOL_TYPE.R_SEASON_INFO_TEAM);
            WaitingUI.Active();

            PacketWriter send = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_INFO_TEAM);
            if (!send.SendPacketEx(false))
                return Result.Failed;

            return Result.OK;
        }

        public static Result OnRecv_A_SEASON_INFO_TEAM(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_INFO_TEAM);
            WaitingUI.Active(false);
            // Set to Failed first, so a team that cannot be built or a failed result leaves
            // loading marked Failed.
            seasonMgr.OnLoadState(MyClub.SeasonLoadState.Failed);

            var result = new Result(reader);
            if (result.isOK)
            {
                LeagueSeason.ScheduleManager scheduleManager = seasonMgr.scheduleMgr;
                LeagueSeason.TeamManager teamManager = seasonMgr.teamMgr;
                int userTeamTID = seasonMgr.userTeamTID;
                teamManager.Clear();

                byte teams = reader.ReadByte();
                // Each team entry is 4+1+1+1+1 = 8 bytes. myTeam is read, but the user-team flag
                // comes from comparing the TID with seasonMgr.userTeamTID.
                for (int i = 0; i < teams; ++i)
                {
                    int teamTID = reader.ReadInt32();
                    byte myTeam = reader.ReadByte();
                    byte win = reader.ReadByte();
                    byte draw = reader.ReadByte();
                    byte lose = reader.ReadByte();

                    // Built from whatever level the schedule manager holds when this reply
                    // arrives.
                    LeagueSeason.Team seasonTeam = MyClub.Utility.BuildSeasonTeam(scheduleManager.level, teamTID, teamTID == userTeamTID);
                    // If any team cannot be built, parsing stops with Result(0, 1001), the
                    // remaining entries stay unread and the load state stays Failed.
                    if (seasonTeam == null)
                        return new Result(0, 1001);

                    // ApplyTeamRecord takes win, lose, draw, while the wire order is win, draw,
                    // lose.
                    seasonTeam.rankInfo.ApplyTeamRecord(win, lose, draw, 0);
                    seasonTeam.SetGameCountFromRankInfo();

                    LeagueSeason.OtherRecord totalRecord = new LeagueSeason.OtherRecord();
                    totalRecord.winCount = win;
                    totalRecord.loseCount = lose;
                    totalRecord.drawCount = draw;
                    seasonTeam.SetTotalSeasonResult(totalRecord);
                }
                seasonMgr.scheduleMgr.InitSeasonTeamRecords();
                seasonMgr.OnLoadState(MyClub.SeasonLoadState.Record);
            }
            return result;
        }
        #endregion

        #region [ S 시즌 정보 - 기록 ]
        /// <summary>
        /// Requests the season record data with an empty payload, using the same lock and
        /// waiting-UI pattern as the other requests.
        /// </summary>
        public static Result OnSend_R_SEASON_INFO_RECORD()
        {
            Packet.Lock(PROTOCOL_TYPE.R_SEASON_INFO_RECORD);
            WaitingUI.Active();

            PacketWriter send = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_INFO_RECORD);
            if (!send.SendPacketEx(false))
                return Result.Failed;

            return Result.OK;
        }
        #endregion
    }
}
