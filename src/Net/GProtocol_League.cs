/*
 * Runs the client side of the league protocol, plus one friend-removal exchange. Each OnSend_
 * method locks its protocol type, shows the waiting UI, serializes its arguments into a
 * PacketWriter from netMgr and sends. Its OnRecv_ partner unlocks the same type, hides the UI and
 * parses a Result; only on success does it read the body, in the exact order the server wrote it,
 * into leagueMgr, its schedule and team managers, or match loaders. The league load moves through
 * states in order: info sets TeamInfo or Ending, team info sets Record, and records set Schedule.
 * Match start and continue fill a DataLoader and a GameLoader and apply both to the schedule's
 * match DataManager.
 */
using System.Collections.Generic;
using UnityEngine;
using Manage;
using Match;
using LeagueSeason;
using Team = LeagueSeason.Team;
using TeamManager = LeagueSeason.TeamManager;

namespace Net
{
    public static partial class GProtocol
    {
        #region 프렌드
        /// <summary>
        /// Sends a removal request for one relation. A byte 1 is written ahead of the
        /// gameIndex/division pair, and the reply is read back as a byte count followed by that
        /// many entries.
        /// </summary>
        public static Result OnSend_R_FRIEND_REMOVE(int gameIndex, int division)
        {
            // The lock taken here is released only in OnRecv_A_FRIEND_REMOVE. Unlike the match
            // requests, the return value of Lock is not checked, so the packet is sent even if the
            // type was already locked.
            Packet.Lock(PROTOCOL_TYPE.R_FRIEND_REMOVE);
            WaitingUI.Active();

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_FRIEND_REMOVE);
            writer.Serialize((byte)1);
            writer.Serialize(gameIndex);                    //삭제할 유저의 게임 식별자
            // division is cast to a byte, so the wire carries only its low 8 bits.
            writer.Serialize((byte)division);               //관계

            // If sending fails, the lock and the waiting UI stay on, because only the matching
            // receive handler clears them.
            if (!writer.SendPacketEx()) return Result.Failed;

            return Result.OK;
        }

        /// <summary>
        /// friend ends up holding the return of the last DelFriend call. It stays null when the
        /// result is not OK or the count is 0. With a count of 2, the first removed friend is
        /// replaced by the second.
        /// </summary>
        public static Result OnRecv_A_FRIEND_REMOVE(PacketRead reader, out FriendBase friend)
        {
            // Unlocking and hiding the waiting UI come before the Result is parsed, so they happen
            // even when the server reports failure.
            Packet.Unlock(PROTOCOL_TYPE.R_FRIEND_REMOVE);
            WaitingUI.Active(false);

            friend = null;
            Result result = new Result(reader);
            if (result.isOK)
            {
                byte cnt = reader.ReadByte();       //목록 수

                for (int i = 0; i < cnt; i++)
                {
                    int gameIndex = reader.ReadInt32();     //삭제한 유저의 게임 식별자
                    byte division = reader.ReadByte();      //요청한 관계

                    // Each entry is 5 bytes (Int32 game index plus a relation byte). Both fields
                    // are read for every entry so the reader stays aligned with the next one.
                    friend = friendMgr.DelFriend(gameIndex);
                }
            }
            return result;
        }
        #endregion

        #region 리그 정보 요청 및 응답
        // 리그 정보를 서버에 요청한다.
        public static Result OnSend_R_LEAGUE_INFO()
        {
            // Requests the league's base info. The body is only the protocol type, and
            // OnRecv_A_LEAGUE_INFO releases this lock.
            Packet.Lock(PROTOCOL_TYPE.R_LEAGUE_INFO);
            WaitingUI.Active();
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_LEAGUE_INFO);
            if (!writer.SendPacketEx(false)) return Result.Failed;
            return Result.OK;
        }

        // 서버에게 리그 정보를 요청한 결과를 수신 받는다.
        public static Result OnRecv_A_LEAGUE_INFO(PacketRead reader)
        {
            // Releases the lock taken by OnSend_R_LEAGUE_INFO.
            Packet.Unlock(PROTOCOL_TYPE.R_LEAGUE_INFO);
            WaitingUI.Active(false);
            
            // Failed is set first so that a non-OK result or the SeriesType.None early return
            // leaves the load in Failed. Only the success paths at the end replace it with Ending
            // or TeamInfo.
            leagueMgr.OnLoadState(League.LoadState.Failed);

            Result result = new Result(reader);
            if (result.isOK)
            {
                // Fixed-layout block: type, level and series type as bytes; team TID as Int32;
                // season as Int64; month, day and progress type as bytes; progress day as Int32;
                // then match count, quick-play flag, away result and home result as single bytes.
                // All of it is read before any value is checked.
                byte lType = reader.ReadByte();
                byte lLevel = reader.ReadByte();
                byte seriesType = reader.ReadByte();
                int leagueTeamTID = reader.ReadInt32();
                long season = reader.ReadInt64();
                byte seasonMonth = reader.ReadByte();
                byte seasonDay = reader.ReadByte();
                byte progressType = reader.ReadByte();
                int progressDay = reader.ReadInt32();
                int matchesCnt = reader.ReadByte();
                // Any nonzero byte means quick play, for example 1 or 255 gives true and only 0
                // gives false.
                bool isQuickPlay = reader.ReadByte() > (byte)0 ? true : false;
                byte resultAway = reader.ReadByte();
                byte resultHome = reader.ReadByte();

                SeriesType resultType = (SeriesType)seriesType;
                // A None series type aborts after the whole block has been consumed. League info
                // and the schedule are left unchanged, and the load state stays Failed.
                if (resultType == SeriesType.None)
                {
                    return new Result(0, 1001);
                }

                ScheduleManager scheduleMgr = leagueMgr.scheduleMgr;
                TeamManager teamMgr = leagueMgr.teamMgr;

                // League type, level and team are stored first because scheduleMgr.Start reads
                // leagueTeamTID and leagueLevel back from leagueInfo on the next lines.
                leagueMgr.leagueInfo.SetLeagueType((League.LeagueType)lType);
                leagueMgr.leagueInfo.SetLeagueLevel(lLevel);
                leagueMgr.leagueInfo.SetLeagueTeam(leagueTeamTID);
                // Any match count above zero marks the schedule as Playing. For example, 1 gives
                // Playing and 0 gives Waiting.
                MatchState matchState = matchesCnt > (byte)0 ? MatchState.Playing : MatchState.Waiting;
                
                // Start, Reset and Result run in this order, so the schedule is started for the
                // team and level before the series type, month and match state are applied, and
                // the last series result is applied after that.
                scheduleMgr.Start(leagueMgr.leagueInfo.leagueTeamTID, leagueMgr.leagueInfo.leagueLevel, false);
                scheduleMgr.Reset((SeriesType)seriesType, seasonMonth, matchState);
                scheduleMgr.Result(resultAway, resultHome, isQuickPlay);
                
                // Home-run derby and all-star values are reset to 0 on every successful info load.
                scheduleMgr.SetHRDerby(0);
                scheduleMgr.SetAllStar(0);

                //리그가 종료 상태
                if (resultType == SeriesType.SeasonResult)
                {
                    // SeasonResult is the only series type that marks the league as ended and
                    // moves loading to Ending. Every other non-None type takes the else branch,
                    // sets Ing and moves loading to TeamInfo.
                    leagueMgr.OnState(ProgressState.End);
                    leagueMgr.OnLoadState(League.LoadState.Ending);
                }
                else
                {
                    leagueMgr.OnState(ProgressState.Ing);
                    leagueMgr.OnLoadState(League.LoadState.TeamInfo);
                }
            }

            return result;
        }
        #endregion
        #region 리그 팀 정보 요청 및 응답
        //리그 팀 정보를 서버에 요청
        public static Result OnSend_R_LEAGUE_INFO_TEAM()
        {
            // Requests the teams, rosters and lineups of the current league. The body is only the
            // protocol type.
            Packet.Lock(PROTOCOL_TYPE.R_LEAGUE_INFO_TEAM);
            WaitingUI.Active();

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_LEAGUE_INFO_TEAM);

            if (!writer.SendPacketEx(false)) return Result.Failed;
            return Result.OK;
        }

        //서버에게 리그팀 정보를 요청한 결과를 수신받는다.
        public static Result OnRecv_A_LEAGUE_INFO_TEAM(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_LEAGUE_INFO_TEAM);
            WaitingUI.Active(false);

            // Failed is set first, so any early return during team parsing leaves the load in
            // Failed.
            leagueMgr.OnLoadState(League.LoadState.Failed);

            Result result = new Result(reader);
            if (result.isOK)
            {
                ScheduleManager scheduleMgr = leagueMgr.scheduleMgr;
                TeamManager teamMgr = leagueMgr.teamMgr;

                // The local user team TID decides below which built team is flagged as the user's.
                int userTeamTID = leagueMgr.userTeamTID;
                
                // teamMgr is cleared before rebuilding. The player and lineup loops below look
                // teams up through teamMgr.FindTeam, so they can only find teams present after
                // this rebuild.
                teamMgr.Clear();

                // Team entries are 8 bytes each: Int32 TID, then game count, win, draw and lose as
                // bytes.
                byte teamCnt = reader.ReadByte();
                for (int i = 0; i < teamCnt; i++)
                {
                    int teamTID = reader.ReadInt32();            // 팀 식별자
                    byte gameCnt = reader.ReadByte();            // 게임 수
                    byte win = reader.ReadByte();                // 승
                    byte draw = reader.ReadByte();               // 무
                    byte lose = reader.ReadByte();               // 패

                    // The team matching userTeamTID is built as the user team. If a team cannot be
                    // built, parsing stops mid-stream: teams built so far remain, the rest of the
                    // packet is not read, and the load state stays Failed.
                    Team team = League.Utility.BuildKBOLeagueTeam(teamTID, teamTID == userTeamTID);
                    if (null == team)
                    {
                        return new Result(0, 1001);
                    }

                    // The wire order is win, draw, lose, but ApplyTeamRecord takes win, lose,
                    // draw, with 0 as the fourth value.
                    team.rankInfo.ApplyTeamRecord(win, lose, draw, 0);
                    // The game count is derived from rankInfo, so this call must follow
                    // ApplyTeamRecord. For example, 5 wins, 1 draw and 4 losses are applied first,
                    // then the count is taken from that record.
                    team.SetGameCountFromRankInfo();

                    // The same win, lose and draw counts are also stored as the team's total
                    // season result.
                    OtherRecord otherRecord = new OtherRecord();
                    otherRecord.winCount = win;
                    otherRecord.loseCount = lose;
                    otherRecord.drawCount = draw;
                    team.SetTotalSeasonResult(otherRecord);
                }

                // The player count is a UInt16, unlike the byte counts around it. Each entry is 10
                // bytes: team Int32, card Int32, victory stat byte and condition byte.
                int PlayerInfoCnt = reader.ReadUInt16();
                for (int i = 0; i < PlayerInfoCnt; i++)
                {
                    int teamTID = reader.ReadInt32();                   // 팀 식별자
                    int cardTID = reader.ReadInt32();                   // 선수 식별자
                    byte victoryStat = reader.ReadByte();               // 승리 스탯
                    byte condition = reader.ReadByte();                 // 컨디션

                    // Entries whose team is not found are skipped, but their bytes have already
                    // been read, so the stream stays aligned.
                    Team team = teamMgr.FindTeam(teamTID);
                    if (null != team)
                    {
                        // cardTID is passed for both parameters of BuildToStorage.
                        PlayerBase playerBase = team.teamRoster.BuildToStorage(cardTID, cardTID);
                        if (null != playerBase)
                        {
                            // The league info (victory stat, condition) is attached before the
                            // condition lookup. The condition TID for SetPlayerBaseCondition comes
                            // from LeaguePlayerinfoTBL by the player's cardTID.
                            playerBase.leagueInfo = new LeagueInfo(victoryStat, condition);
                            Manage.Utility.SetPlayerBaseCondition(ref playerBase, LeaguePlayerinfoTBL.GetConditionTID(playerBase.cardTID));
                        }
                    }
                }

                // Lineup entries move players out of storage by playerInfoIdx. This loop must run
                // after the player loop has filled storage. Each entry is 10 bytes: team Int32,
                // index Int32, bat order byte and position byte.
                byte lineupCnt = reader.ReadByte();
                for (int i = 0; i < lineupCnt; i++)
                {
                    int teamTID = reader.ReadInt32();                   // 팀 식별자
                    int playerInfoIdx = reader.ReadInt32();             // 리그 선수 배열 인덱스
                    byte batOrder = reader.ReadByte();                  // 차례
                    byte position = reader.ReadByte();                  // 포지션

                    Team team = teamMgr.FindTeam(teamTID);
                    if (team != null)
                    {
                        // The position byte is cast straight to PlayerPosition, and batOrder is
                        // passed as read.
                        team.teamRoster.MoveStorageToLineup(playerInfoIdx, batOrder, (PlayerPosition)position);
                    }
                }

                // Each uniform-usage entry takes 14 bytes (1 + 1 + 2 + 2 + 4 + 4), read in this
                // order so the reader stays positioned correctly.
                short uniCnt = reader.ReadInt16();
                for (int i = 0; i < uniCnt; ++i)
                {
                    int teamTid = reader.ReadByte();                    // 팀 식별자
                    int leagueLevel = reader.ReadByte();                // 리그 레벨
                    short useCount = reader.ReadInt16();                // 사용 횟수
                    short cumulativeCount = reader.ReadInt16();         // 누적 횟수
                    int lastUsed = reader.ReadInt32();                  // 마지막 사용 경기
                    int futureUsed = reader.ReadInt32();                // 다음 사용 경기
                }


                //리그 팀 정보를 전부 수신받아서 전체에 대한 처리가 끝나면 스케쥴의 팀 레코드를 설정
                leagueMgr.scheduleMgr.InitSeasonTeamRecords();

                // Record is set only after every section has been read and InitSeasonTeamRecords
                // has run over the complete team set.
                leagueMgr.OnLoadState(League.LoadState.Record);
            }

            return result;
        }
        #endregion

        #region 리그 기록 정보 요청 및 응답

        //리그 기록 정보를 서버에 요청
        public static Result OnSend_R_LEAGUE_INFO_RECORD()
        {
            // Requests team and player summary records. The body is only the protocol type.
            Packet.Lock(PROTOCOL_TYPE.R_LEAGUE_INFO_RECORD);
            WaitingUI.Active();

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_LEAGUE_INFO_RECORD);

            if (!writer.SendPacketEx(false)) return Result.Failed;

            return Result.OK;
        }

        /// <summary>
        /// 서버에게 리그 기록 정보를 요청한 결과를 수신받는다.
        /// </summary>
        public static Result OnRecv_A_LEAGUE_INFO_RECORD(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_LEAGUE_INFO_RECORD);
            WaitingUI.Active(false);

            // Failed is set first, so any missing team, player or total record leaves the load in
            // Failed with the rest of the packet unread.
            leagueMgr.OnLoadState(League.LoadState.Failed);

            Result result = new Result(reader);
            if (result.isOK)
            {
                TeamManager teamMgr = leagueMgr.teamMgr;

                //----------------------------------------------------------
                //리그 팀 요약 기록
                //----------------------------------------------------------

                int teamRecordCount = (int)reader.ReadByte();   //팀 기록 수
                // Team pitcher summaries: each team takes 76 bytes, a 4-byte TID followed by 18
                // Int32 values. Index j is cast to PitcherRecord.Type for each of the 18.
                for (int i = 0; i < teamRecordCount; ++i)
                {
                    int teamTID = reader.ReadInt32(); // 팀 식별자

                    Team team = teamMgr.FindTeam(teamTID);
                    // Teams must already exist from the team-info step. An unknown TID stops
                    // parsing here.
                    if (null == team)
                    {
                        return new Result(0, 1001);
                    }

                    TeamTotalRecord totalRecord = team.recordInfo.totalRecord;
                    // The team's totalRecord must already exist, because values are written into
                    // it rather than replacing it.
                    if (null == totalRecord)
                    {
                        return new Result(0, 1002);
                    }

                    //투수 기록
                    int pitcherRecordCount = 18;
                    for (int j = 0; j < pitcherRecordCount; ++j)
                    {
                        int record = reader.ReadInt32();
                        if (j < 18)    //기존 타입만 보관.
                        {
                            totalRecord.pitcherRecords.SetRecord((PitcherRecord.Type)j, record);
                        }
                    }
                }

                // Team batter summaries repeat the layout: TID plus 18 Int32 values, 76 bytes per
                // team. Only indexes 0 to 14 are stored, and the last three values are read only
                // to advance the stream.
                teamRecordCount = (int)reader.ReadByte();   //팀 기록 수
                for (int i = 0; i < teamRecordCount; ++i)
                {
                    int teamTID = reader.ReadInt32(); // 팀 식별자

                    Team team = teamMgr.FindTeam(teamTID);
                    if (null == team)
                    {
                        return new Result(0, 1003);
                    }

                    TeamTotalRecord totalRecord = team.recordInfo.totalRecord;
                    if (null == totalRecord)
                    {
                        return new Result(0, 1004);
                    }

                    //타자 기록
                    int batterRecordCount = 18;
                    for (int j = 0; j < batterRecordCount; ++j)
                    {
                        int record = reader.ReadInt32();
                        if (j < 15)     //기존 타입만 보관.
                        {
                            totalRecord.batterRecords.SetRecord((BatterRecord.Type)j, record);
                        }
                    }
                }

                //----------------------------------------------------------
                //리그 선수 요약 기록
                //----------------------------------------------------------

                int playerRecordCount = (int)reader.ReadByte();
                // Player pitcher records use Int16 values, unlike the Int32 team summaries. Each
                // entry is 4 + 18 × 2 = 40 bytes.
                for (int i = 0; i < playerRecordCount; ++i)
                {
                    int playerTID = reader.ReadInt32();                   // 선수 식별자

                    Team team = null;
                    // FindPlayerInTeam returns the player and gives back the owning team through
                    // the out parameter. The team is checked first, so a failed lookup is reported
                    // against the team before the player.
                    PlayerBase playerBase = teamMgr.FindPlayerInTeam(playerTID, out team);
                    if (null == team)
                    {
                        return new Result(0, 1005);
                    }

                    if (null == playerBase)
                    {
                        return new Result(0, 1006);
                    }

                    // A fresh record is keyed by the player's card UID and TID and the owning
                    // team's TID. Its base info comes from the player's main position.
                    PitcherRecord record = new PitcherRecord(playerBase.cardUID, playerBase.cardTID, team.teamTID);
                    record.SetBaseInfo((int)playerBase.mainPosition);

                    //투수 기록
                    int recordCount = 18;
                    for (int j = 0; j < recordCount; ++j)
                    {
                        int nRecord = reader.ReadInt16();
                        if (j < 18)    //기존 타입만 보관.
                        {
                            record.SetRecord((PitcherRecord.Type)j, nRecord);
                        }
                    }

                    team.recordInfo.InsertPitcherRecord(record, true);
                }

                // Player batter records use the same 40-byte layout. All 18 Int16 values are read,
                // and only indexes 0 to 14 are stored.
                playerRecordCount = (int)reader.ReadByte();
                for (int i = 0; i < playerRecordCount; ++i)
                {
                    int playerTID = reader.ReadInt32();                   // 선수 식별자

                    Team team = null;
                    PlayerBase playerBase = teamMgr.FindPlayerInTeam(playerTID, out team);
                    if (null == team)
                    {
                        return new Result(0, 1007);
                    }

                    if (null == playerBase)
                    {
                        return new Result(0, 1008);
                    }

                    BatterRecord record = new BatterRecord(playerBase.cardUID, playerBase.cardTID, team.teamTID);
                    record.SetBaseInfo((int)playerBase.mainPosition);

                    //타자 기록
                    int recordCount = 18;
                    for (int j = 0; j < recordCount; ++j)
                    {
                        int nRecord = reader.ReadInt16();
                        if (j < 15)     //기존 타입만 보관.
                        {
                            record.SetRecord((BatterRecord.Type)j, nRecord);
                        }
                    }

                    // Each built batter record is inserted into the owning team's record info.
                    team.recordInfo.InsertBatterRecord(record, true);
                }

                //리그 팀 기록 정보를 전부 수신받아서 전체에 대한 처리가 끝나면 스케쥴을 로딩 상태로 설정
                leagueMgr.OnLoadState(League.LoadState.Schedule);
            }

            return result;
        }
        #endregion

        #region 리그 시작 요청 및 응답

        // 리그 시작을 서버에 요청한다.
        public static Result OnSend_R_LEAGUE_START(byte leagueType, byte level, int userTeamTID, TeamManager teamMgr)
        {
            // Wire order: league type, level, user team TID, team count byte and team TIDs, lineup
            // count byte and 10-byte lineup entries (team, card, slot, position), then storage
            // count byte and 8-byte storage entries (team, card).
            Packet.Lock(PROTOCOL_TYPE.R_LEAGUE_START);
            WaitingUI.Active();

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_LEAGUE_START);

            writer.Serialize(leagueType);                   // 리그 종류
            writer.Serialize(level);                        // 리그 수준

            writer.Serialize(userTeamTID);                  // 유저 팀 식별자


            //-----------------------------------------------------------------
            //팀 선수 정보(로스터)
            //-----------------------------------------------------------------

            int playerLineupCount = 0;
            // Totals are summed while the team TIDs are written, so each count is known before its
            // player block is serialized.
            int playerStorageCount = 0;

            //팀 키, 로스터 정보에서 타석순서로 정렬된 리스트를 저장하여 관리
            Dictionary<int, List<PlayerBase>> lineupList = new Dictionary<int, List<PlayerBase>>();
            // Both maps are keyed by teamTID, so Add throws if two teams in teamMgr share a TID.
            Dictionary<int, List<PlayerBase>> storageList = new Dictionary<int, List<PlayerBase>>();

            int teamCount = teamMgr.teamCount;
            // The team count is written as one byte, so counts above 255 keep only their low 8
            // bits.
            writer.Serialize((byte)teamCount);
            for (int i = 0; i < teamCount; ++i)
            {
                Team team = teamMgr.GetTeamByIndex(i);
                // A null team aborts before anything is sent. The lock and waiting UI taken above
                // stay on, because no response will arrive.
                if (null == team)
                {
                    return Result.Failed;
                }

                int teamTID = team.teamTID;

                List<PlayerBase> playerBaseLineupList = team.teamRoster.GetPlayers(RosterType.Lineup);
                List<PlayerBase> playerBaseStorageList = team.teamRoster.GetPlayers(RosterType.Storage);
                
                // A team with a null list adds no player entries, but its TID is still written in
                // the team block below.
                if (null != playerBaseLineupList)
                {
                    playerLineupCount += playerBaseLineupList.Count;

                    lineupList.Add(teamTID, playerBaseLineupList);
                }

                if (null != playerBaseStorageList)
                {
                    playerStorageCount += playerBaseStorageList.Count;

                    storageList.Add(teamTID, playerBaseStorageList);
                }

                // Only the TID is written per team here. Players follow in separate blocks after
                // every team is listed.
                writer.Serialize(teamTID);
            }

            // The lineup total is cast to a byte; with 10 teams of 9 lineup players it is 90.
            writer.Serialize((byte)playerLineupCount);
            int realPlayerLineupCount = 0;
            // Each lineup entry repeats its team key, so a player is tied to its team by the entry
            // itself rather than by its position in the block.
            foreach (KeyValuePair<int, List<PlayerBase>> kvp in lineupList)
            {
                foreach (PlayerBase playerBase in kvp.Value)
                {
                    ++realPlayerLineupCount;

                    writer.Serialize(kvp.Key);                          // 팀 식별자
                    writer.Serialize(playerBase.cardTID);               // 선수 식별자
                    // Slot index and position are each truncated to a byte.
                    writer.Serialize((byte)playerBase.slotIndex);       // 슬롯 번호
                    writer.Serialize((byte)playerBase.position);        // 포지션
                }
            }

            // Storage entries carry only team and card TIDs; slot and position are not sent for
            // storage.
            writer.Serialize((byte)playerStorageCount);
            int realPlayerStorageCount = 0;
            foreach (KeyValuePair<int, List<PlayerBase>> kvp in storageList)
            {
                foreach (PlayerBase playerBase in kvp.Value)
                {
                    ++realPlayerStorageCount;

                    writer.Serialize(kvp.Key);                          // 팀 식별자
                    writer.Serialize(playerBase.cardTID);               // 선수 식별자
                }
            }

            if (!writer.SendPacketEx(false)) return Result.Failed;

            return Result.OK;
        }

        public static Result OnRecv_A_LEAGUE_START(PacketRead reader)
        {
            // Releases the start lock. Create and load states change only on an OK result.
            Packet.Unlock(PROTOCOL_TYPE.R_LEAGUE_START);
            WaitingUI.Active(false);

            Result result = new Result(reader);
            if (result.isOK)
            {
                //리그 시작 설정(남아 있다면 스폰서 스킵 때문에 1회 스킵)
                GameSetting.UpdateSetting(SettingType.LeagueStart, true);

                // NowCreate is set before BaseInfo, so the load chain begins with the league
                // already marked as created.
                leagueMgr.OnCreateState(League.CreateState.NowCreate);
                leagueMgr.OnLoadState(League.LoadState.BaseInfo);
            }

            return result;
        }
        #endregion

        #region 리그 종료 요청 및 응답

        // 리그 종료를 서버에 요청한다.
        public static Result OnSend_R_LEAGUE_DESTROY()
        {
            // Requests removal of the current league. The body is only the protocol type.
            Packet.Lock(PROTOCOL_TYPE.R_LEAGUE_DESTROY);
            WaitingUI.Active();

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_LEAGUE_DESTROY);

            if (!writer.SendPacketEx(false)) return Result.Failed;

            return Result.OK;
        }

        public static Result OnRecv_A_LEAGUE_DESTROY(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_LEAGUE_DESTROY);
            WaitingUI.Active(false);

            Result result = new Result(reader);
            if (result.isOK)
            {
                // Local league data is cleaned up before the create state returns to NotCreate. On
                // a non-OK result, both stay as they were.
                leagueMgr.CleanUp();

                leagueMgr.OnCreateState(League.CreateState.NotCreate);
            }
            return result;
        }
        #endregion

        #region 리그 타순 변경 요청 및 응답
        /// <summary>
        /// Sends a lineup-swap request whose body is only the protocol type.
        /// </summary>
        public static Result OnSend_R_LEAGUE_LINEUP_SWAP()
        {
            Packet.Lock(PROTOCOL_TYPE.R_LEAGUE_LINEUP_SWAP);
            WaitingUI.Active();

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_LEAGUE_LINEUP_SWAP);

            if (!writer.SendPacketEx(false)) return Result.Failed;
            return Result.OK;
        }

        /// <summary>
        /// Releases the lineup-swap lock and UI and returns the parsed result; no league state is
        /// changed here.
        /// </summary>
        public static Result OnRecv_A_LEAGUE_LINEUP_SWAP(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_LEAGUE_LINEUP_SWAP);
            WaitingUI.Active(false);

            Result result = new Result(reader);
            if (result.isOK)
            {

            }

            return result;
        }
        #endregion

        #region 리그 포지션 변경 요청 및 응답
        /// <summary>
        /// Sends a position-swap request whose body is only the protocol type.
        /// </summary>
        public static Result OnSend_R_LEAGUE_POSITION_SWAP()
        {
            Packet.Lock(PROTOCOL_TYPE.R_LEAGUE_POSITION_SWAP);
            WaitingUI.Active();

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_LEAGUE_POSITION_SWAP);

            if (!writer.SendPacketEx(false)) return Result.Failed;
            return Result.OK;
        }

        /// <summary>
        /// Releases the position-swap lock and UI and returns the parsed result; no league state is
        /// changed here.
        /// </summary>
        public static Result OnRecv_A_LEAGUE_POSITION_SWAP(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_LEAGUE_POSITION_SWAP);
            WaitingUI.Active(false);

            Result result = new Result(reader);
            if (result.isOK)
            {

            }

            return result;
        }
        #endregion

        #region 리그 게임 정보 요청 및 응답
        /// <summary>
        /// Sends a history request whose body is only the protocol type.
        /// </summary>
        public static Result OnSend_R_LEAGUE_HISTORY()
        {
            Packet.Lock(PROTOCOL_TYPE.R_LEAGUE_HISTORY);
            WaitingUI.Active();

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_LEAGUE_HISTORY);

            if (!writer.SendPacketEx(false)) return Result.Failed;
            return Result.OK;
        }

        /// <summary>
        /// Releases the history lock and UI and returns the parsed result; nothing further is read.
        /// </summary>
        public static Result OnRecv_A_LEAGUE_HISTORY(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_LEAGUE_HISTORY);
            WaitingUI.Active(false);

            Result result = new Result(reader);
            if (result.isOK)
            {

            }

            return result;
        }
        #endregion

        #region 리그 경기 휴식시간 정보 요청 및 응답
        /// <summary>
        /// Sends a break-time request whose body is only the protocol type.
        /// </summary>
        public static Result OnSend_R_LEAGUE_MATCH_BREAK_TIME()
        {
            Packet.Lock(PROTOCOL_TYPE.R_LEAGUE_MATCH_BREAK_TIME);
            WaitingUI.Active();

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_LEAGUE_MATCH_BREAK_TIME);

            if (!writer.SendPacketEx(false)) return Result.Failed;
            return Result.OK;
        }

        /// <summary>
        /// Releases the break-time lock and UI and returns the parsed result; nothing further is
        /// read.
        /// </summary>
        public static Result OnRecv_A_LEAGUE_MATCH_BREAK_TIME(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_LEAGUE_MATCH_BREAK_TIME);
            WaitingUI.Active(false);

            Result result = new Result(reader);
            if (result.isOK)
            {

            }

            return result;
        }
        #endregion

        #region 리그 경기 시작 요청 및 응답

        // 리그 경기 시작을 서버에 요청한다.
        public static Result OnSend_R_LEAGUE_MATCH_START(byte playType, int uniformTID, int itemUID)
        {
            // The lock is checked here. If this type is already locked, Result.Locked is returned
            // before the waiting UI is shown or anything is sent.
            if (!Packet.Lock(PROTOCOL_TYPE.R_LEAGUE_MATCH_START)) return Result.Locked;
            WaitingUI.Active();

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_LEAGUE_MATCH_START);

            // Body: play type byte, uniform TID Int32, item UID Int32.
            writer.Serialize(playType);                     // 경기할 플레이 종류
            writer.Serialize(uniformTID);                   // 사용할 유니폼 식별자
            writer.Serialize(itemUID);                      // 사용할 아이템 식별자

            if (!writer.SendPacketEx(false)) return Result.Failed;
            return Result.OK;
        }

        public static Result OnRecv_A_LEAGUE_MATCH_START(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_LEAGUE_MATCH_START);
            WaitingUI.Active(false);

            Result result = new Result(reader);
            if (result.isOK)
            {
                ScheduleManager schedule = leagueMgr.scheduleMgr;
                TeamManager team = leagueMgr.teamMgr;

                //경기 데이터 생성
                DataManager matchMgr = schedule.matchDataMgr;

                //매치 데이터 로더 생성
                Match.DataLoader dataLoader = new Match.DataLoader();
                Match.GameLoader gameLoader = new Match.GameLoader();

                // The play-type byte is mapped through LeagueManager.ConvertByteToPlayType before
                // use.
                byte bytePlayType = reader.ReadByte();

                Match.PlayType playType = LeagueManager.ConvertByteToPlayType(bytePlayType);
                //플레이 타입
                FieldType fieldType = (FieldType)reader.ReadByte();                     //경기 상대
                // Body after the play type: field byte, weather, time, temperature byte, uniform,
                // item UID, remaining item count, away and home TIDs, then the two starter indexes
                // as bytes. The two player lists follow after these.
                int weatherTID = reader.ReadInt32();                                        //날씨
                int timeTID = reader.ReadInt32();                                       //시간
                byte temperature = reader.ReadByte();                                   //온도
                int uniformTID = reader.ReadInt32();                                    //사용할 유니폼
                int itemUID = reader.ReadInt32();                                       //사용한 아이템 식별자
                int remainItemCount = reader.ReadInt32();                               //아이템 남은 개수
                int awayTeamTID = reader.ReadInt32();                                   //어웨이 팀 식별자
                int homeTeamTID = reader.ReadInt32();                                   //홈 팀 식별자
                int awayTeamStarterIDX = reader.ReadByte();                             //어웨이 팀 선발투수 인덱스
                int homeTeamStarterIDX = reader.ReadByte();                             //홈 팀 선발투수 인덱스

                //사용된 아이템이 있는 경우
                ItemBase itemBase;
                // A positive itemUID consumes one local item. The server's remaining count must
                // equal the local count after use; for example, if the server says 2 but 3 remain
                // locally, parsing stops. The local UseItem has already run by then.
                if (0 < itemUID)
                {
                    itemBase = itemMgr.UseItem(itemUID, 1);
                    if (null == itemBase)
                    {
                        return new Result(0, 1001);
                    }
                    else if (itemBase.itemCount != remainItemCount)
                    {
                        return new Result(0, 1002);
                    }
                }

                //경기 방식 지정
                schedule.ApplyPlayType(playType, playType, PlayStyle.All);

                // The game number is taken from the schedule rather than the packet.
                dataLoader.gameNo = schedule.GetMatchNo();                                  //현재 플레이 가능한 경기 번호
                dataLoader.weatherTID = weatherTID;                                         //날씨 식별자
                dataLoader.timeTID = timeTID;                                               //시간 식별자
                dataLoader.temperature = temperature;                                       //온도
                dataLoader.playStyle = schedule.playStyle;                                  //플레이 스타일
                dataLoader.passInning = schedule.passInning;                                //건너 뛰는 이닝
                // The stadium is derived from the home team's TID.
                dataLoader.stadiumTID = Manage.Utility.GetStadiumTIDFromTeamTID(homeTeamTID);        //홈 구장
                dataLoader.isWithDH = true;
                dataLoader.isAllStar = false;
                // Start and end innings come from PlayTypeSettingTBL keyed by schedule.playInning.
                // Without a row they default to 1 and 12.
                PlayTypeSettingData playTypeInfo = PlayTypeSettingTBL.GetData(schedule.playInning);
                dataLoader.startInning = playTypeInfo == null ? 1 : playTypeInfo.startInning;
                dataLoader.endInning = playTypeInfo == null ? 12 : playTypeInfo.endInning;

                // fieldType picks which side is the user's: Away marks the away team as user and
                // gives it uniformTID, and Home does the same for the home team. The non-user side
                // always gets its table uniform.
                if (false == OnRead_LEAGUE_MATCH_TEAM(ref dataLoader.awayTeamData, awayTeamTID, awayTeamStarterIDX, fieldType == FieldType.Away, uniformTID))
                {
                    return new Result(0, 1001);
                }

                if (false == OnRead_LEAGUE_MATCH_TEAM(ref dataLoader.homeTeamData, homeTeamTID, homeTeamStarterIDX, fieldType == FieldType.Home, uniformTID))
                {
                    return new Result(0, 1002);
                }

                // Player lists are read away first, then home, matching the wire order.
                OnRead_A_MATCH_PLAYER_LIST_LEAGUE(reader, out dataLoader.awayTeamData.players);
                OnRead_A_MATCH_PLAYER_LIST_LEAGUE(reader, out dataLoader.homeTeamData.players);
                
                // A fresh match starts with the begin and current play types equal and the inning
                // set to the table's start inning.
                gameLoader.playTypeBegin = playType;
                gameLoader.playType = playType;
                gameLoader.playInning = dataLoader.startInning;

                // Match data is applied before the GameLoader, so ApplyGameLoader works on a
                // DataManager already holding both teams and the settings.
                if (!dataLoader.ApplyMatchData(matchMgr))
                {
                    return new Result(0, 1004);
                }

                matchMgr.ApplyGameLoader(gameLoader);

                //연승과 연패를 누적 정보에 적용
                if (!League.Utility.BuildUserStreakRecords(matchMgr))
                {
                    // On a failed streak build this logs and calls Debug.Break, which pauses the
                    // Unity editor. The method still returns the OK result.
                    Debug.LogError("!!!--ERROR--!!!");
                    Debug.Break();
                }

                // Per-player league records for both sides are built only when the match is not a
                // quick play.
                if (!matchMgr.isQuickPlay)
                {
                    //원정 팀의 로스터(타자 & 투수)
                    if (!League.Utility.BuildLeaguePlayerRecords(matchMgr, FieldType.Away) ||
                        !League.Utility.BuildLeaguePlayerRecords(matchMgr, FieldType.Home))
                    {
                        Debug.LogError("!!!--ERROR--!!!");
                        Debug.Break();
                    }
                }
            }

            return result;
        }
        #endregion

        #region 리그 경기 이어 하기 요청 및 응답

        // 리그 경기 이어 하기를 서버에 요청한다.
        public static Result OnSend_R_LEAGUE_MATCH_CONTINUE()
        {
            // As with match start, an existing lock returns Result.Locked without sending.
            if (!Packet.Lock(PROTOCOL_TYPE.R_LEAGUE_MATCH_CONTINUE)) return Result.Locked;
            WaitingUI.Active();

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_LEAGUE_MATCH_CONTINUE);

            if (!writer.SendPacketEx(false)) return Result.Failed;
            return Result.OK;
        }

        public static Result OnRecv_A_LEAGUE_MATCH_CONTINUE(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_LEAGUE_MATCH_CONTINUE);
            WaitingUI.Active(false);

            Result result = new Result(reader);
            if (result.isOK)
            {
                ScheduleManager schedule = leagueMgr.scheduleMgr;
                TeamManager team = leagueMgr.teamMgr;

                //경기 데이터 생성
                DataManager matchMgr = schedule.matchDataMgr;

                //매치 데이터 로더 생성
                Match.GameLoader gLoader = new Match.GameLoader();
                Match.DataLoader dLoader = new Match.DataLoader();

                // Any nonzero byte means the user has a chance to win, which the server sends from
                // the sixth inning with one out or more.
                bool isPlayerChance = reader.ReadByte() > (byte)0 ? true : false;   // 플레이어 찬스 여부(6회 원아웃 이상에서 승리 가능한 상태)
                
                // Two play-type bytes follow: the type the match began with, then the current
                // type.
                Match.PlayType playTypeBegin = LeagueManager.ConvertByteToPlayType(reader.ReadByte());
                Match.PlayType playType = LeagueManager.ConvertByteToPlayType(reader.ReadByte());

                int stadiumTID = reader.ReadInt32();                                        //구장 식별자
                int weatherTID = reader.ReadInt32();                                        //날씨 식별자
                int timeTID = reader.ReadInt32();                                           //시간 식별자
                byte temperature = reader.ReadByte();                                       //온도

                // Field side byte: Away or Home marks which team the user controls.
                FieldType fieldType = (FieldType)reader.ReadByte();                         //어느 진영인지

                int awayTeamTID = reader.ReadInt32();                                       //어웨이 팀 식별자
                int homeTeamTID = reader.ReadInt32();                                       //홈 팀 식별자

                int awayTeamPitchCount = reader.ReadInt32();                                //어웨이 팀 투구 수
                int homeTeamPitchCount = reader.ReadInt32();                                //홈 팀 투구 수

                int awayTeamStarterIDX = reader.ReadByte();                                 //어웨이 팀 선발투수 인덱스
                int homeTeamStarterIDX = reader.ReadByte();                                 //홈 팀 선발투수 인덱스

                int awayTeamBatterIDX = reader.ReadByte();                                  //어웨이 팀 타자 인덱스
                int homeTeamBatterIDX = reader.ReadByte();                                  //홈 팀 타자 인덱스

                // Per-team hold values come as bytes, away then home, like the pitch counts,
                // starters and batter indexes above.
                int awayTeamHoldCondition = reader.ReadByte();                              //어웨이 팀 홀드 변수
                int homeTeamHoldCondition = reader.ReadByte();                              //홈 팀 홀드 변수

                // Current situation: inning half, inning number, outs, strikes and balls, one byte
                // each.
                InningType playInningType = (InningType)reader.ReadByte();                  //현재 이닝 진행 상황
                int playInning = reader.ReadByte();                                         //현재 이닝
                int outCount = reader.ReadByte();                                           //아웃 카운트
                int strikeCount = reader.ReadByte();                                        //스트라이크 카운트
                int ballCount = reader.ReadByte();                                          //볼 카운트

                // League match mode is set before the schedule and loaders are filled.
                GameData.OnMatchMode(GameMode.League, GameSubMode.None);

                // Unlike match start, begin and current play types may differ here because the
                // match is resumed.
                schedule.ApplyPlayType(playTypeBegin, playType, PlayStyle.All);
                dLoader.gameNo = schedule.GetMatchNo();                                  //현재 플레이 가능한 경기 번호
                dLoader.weatherTID = weatherTID;                                            //날씨 식별자
                dLoader.timeTID = timeTID;                                                  //시간 식별자
                dLoader.temperature = temperature;                                          //온도
                dLoader.playStyle = schedule.playStyle;                                     //플레이 스타일
                dLoader.passInning = schedule.passInning;                                   //건너 뛰는 이닝
                // The stadium comes from the packet rather than being derived from the home team.
                dLoader.stadiumTID = stadiumTID;                                            //구장 식별자
                dLoader.isWithDH = true;                                                    //DH제 여부
            dLoader.isAllStar = false;
            PlayTypeSettingData playTypeInfo = PlayTypeSettingTBL.GetData(schedule.playInning);
            // Same table lookup and 1 to 12 defaults as match start.
            dLoader.startInning = playTypeInfo == null ? 1 : playTypeInfo.startInning;
            dLoader.endInning = playTypeInfo == null ? 12 : playTypeInfo.endInning;
                
                // With uniformTID 0, OnRead_LEAGUE_MATCH_TEAM falls back to the TeamListTBL
                // uniform even for the user team.
                int uniformTID = 0;

                // These calls set isUserTeam on each side, which the streak reads further down
                // depend on, so they must come first.
                if (false == OnRead_LEAGUE_MATCH_TEAM(ref dLoader.awayTeamData, awayTeamTID, awayTeamStarterIDX, fieldType == FieldType.Away, uniformTID))
                {
                    return new Result(0, 1001);
                }

                if (false == OnRead_LEAGUE_MATCH_TEAM(ref dLoader.homeTeamData, homeTeamTID, homeTeamStarterIDX, fieldType == FieldType.Home, uniformTID))
                {
                    return new Result(0, 1002);
                }

                OnRead_A_MATCH_PLAYER_LIST_LEAGUE(reader, out dLoader.awayTeamData.players);
                OnRead_A_MATCH_PLAYER_LIST_LEAGUE(reader, out dLoader.homeTeamData.players);

                gLoader.playTypeBegin = playTypeBegin;                                  //최초 경기 방식
                gLoader.playType = playType;                                            //현재 경기 방식
                gLoader.playInningType = playInningType;                                //현재 이닝 상황
                gLoader.playInning = playInning;                                        //현재 이닝 값

                gLoader.awayTeamInfo.holdCondition = awayTeamHoldCondition;             //어웨이 팀 홀드 변수
                gLoader.homeTeamInfo.holdCondition = homeTeamHoldCondition;             //홈 팀 홀드 변수

                gLoader.awayTeamInfo.pitchCount = awayTeamPitchCount;                   //어웨이 팀 투구 수
                gLoader.homeTeamInfo.pitchCount = homeTeamPitchCount;                   //홈 팀 투구 수

                gLoader.awayTeamInfo.batterIndex = awayTeamBatterIDX;                   //어웨이 팀 타자 인덱스
                gLoader.homeTeamInfo.batterIndex = homeTeamBatterIDX;                   //홈 팀 타자 인덱스

                gLoader.outCount = outCount;                                            //아웃 카운트
                gLoader.strikeCount = strikeCount;                                      //스트라이크 카운트
                gLoader.ballCount = ballCount;                                          //볼 카운트

                // Marks the loader as a resumed game rather than a fresh start.
                gLoader.isContinue = true;

                //각 팀 이닝별 점수
                OnRead_LEAGUE_INNING_SCORE(reader, ref gLoader);

                //타자 / 투수 교체리스트
                OnRead_E_MATCH_PLAYER_CHANGE_LIST(reader, out gLoader.awayTeamInfo.changeDatas);
                // Change lists are read away first, then home.
                OnRead_E_MATCH_PLAYER_CHANGE_LIST(reader, out gLoader.homeTeamInfo.changeDatas);

                //선수 기록들
                OnRead_E_MATCH_PLAYER_RECORD(reader, out gLoader.awayTeamInfo.pitcherRecords);
                // Pitcher records for away then home, followed by batter records for away then
                // home; this order must match the server.
                OnRead_E_MATCH_PLAYER_RECORD(reader, out gLoader.homeTeamInfo.pitcherRecords);

                OnRead_E_MATCH_PLAYER_RECORD(reader, out gLoader.awayTeamInfo.batterRecords);
                OnRead_E_MATCH_PLAYER_RECORD(reader, out gLoader.homeTeamInfo.batterRecords);

                // Streak records are sent only for the user's side, so at most one side normally
                // reads them. Skipping either check would misalign every later field.
                if (dLoader.awayTeamData.isUserTeam)
                {
                    //연승 / 연패 개인 성향
                    OnRead_E_MATCH_PLAYER_STREAK_RECORD(reader, out gLoader.awayTeamInfo.streakRecords);
                }

                if (dLoader.homeTeamData.isUserTeam)
                {
                    //연승 / 연패 개인 성향
                    OnRead_E_MATCH_PLAYER_STREAK_RECORD(reader, out gLoader.homeTeamInfo.streakRecords);
                }

                //1루 주자 정보
                OnRead_LEAGUE_MATCH_RUNNER(reader, out gLoader.runner_01base);
                //2루 주자 정보
                OnRead_LEAGUE_MATCH_RUNNER(reader, out gLoader.runner_02base);
                //3루 주자 정보
                OnRead_LEAGUE_MATCH_RUNNER(reader, out gLoader.runner_03base);

                // Win, loss and save pitcher IDs are three Int32 values read after the three
                // runners.
                gLoader.winPitcherID = reader.ReadInt32();
                gLoader.losePitcherID = reader.ReadInt32();
                gLoader.savePitcherID = reader.ReadInt32();

                //유저 플레이 패턴.
                OnRead_A_MATCH_PLAYPATTERN(reader, ref gLoader.userPlayPattern);

                // 경기 결과 이벤트 정보.
                OnRead_E_MATCH_GAME_RESULT_SITUATION(reader, out gLoader.gameSituation);

                // Match data is applied before the GameLoader, the same ordering as match start.
                if (!dLoader.ApplyMatchData(matchMgr))
                {
                    return new Result(0, 1004);
                }

                matchMgr.ApplyGameLoader(gLoader);

                //게임이 종료되었으면..
                if (gLoader.IsGameEnd() && !schedule.isQuickPlay)
                {
                    // For a finished, non-quick-play game, both rosters are copied into the
                    // GameLoader, each list pre-sized to the player count, before the match result
                    // is applied.
                    gLoader.homeTeamInfo.players = new List<xPlayerData>(dLoader.homeTeamData.players.Count);
                    foreach (xPlayerData players in dLoader.homeTeamData.players)
                    {
                        gLoader.homeTeamInfo.players.Add(players);
                    }

                    gLoader.awayTeamInfo.players = new List<xPlayerData>(dLoader.awayTeamData.players.Count);
                    foreach (xPlayerData players in dLoader.awayTeamData.players)
                    {
                        gLoader.awayTeamInfo.players.Add(players);
                    }

                    // When the result applies, the schedule moves to Finish and a Result built
                    // from 0 and 1005 is returned instead of the OK one. If it does not apply, the
                    // method falls through and returns the OK result without building player
                    // records.
                    if (gLoader.ApplyMatchResult(matchMgr))
                    {
                        //게임 종료 상태
                        schedule.OnMatchState(MatchState.Finish);
                        return new Result(0, 1005);
                    }
                }
                else if (!matchMgr.isQuickPlay)
                {
                    //원정 팀의 로스터(타자 & 투수)
                    if (!League.Utility.BuildLeaguePlayerRecords(matchMgr, FieldType.Away) ||
                        !League.Utility.BuildLeaguePlayerRecords(matchMgr, FieldType.Home))
                    {
                        // The same log-and-break handling as match start. The OK result is still
                        // returned.
                        Debug.LogError("!!!--ERROR--!!!");
                        Debug.Break();
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Fills teamData for one side from a team already in teamMgr and returns false if the TID
        /// is unknown. teamData is created when null. The user side gets the account ID as userID;
        /// the other side gets its team TID. The uniform is the given one for the user side when
        /// above 0, otherwise the table default, or 0 if the team has no table row.
        /// </summary>
        private static bool OnRead_LEAGUE_MATCH_TEAM(ref xTeamLoadData teamData, int teamTID, int starterIDx, bool bUserTeam, int uniformTID)
        {
            Team team = leagueMgr.teamMgr.FindTeam(teamTID);
            if (null == team)
            {
                return false;
            }

            // Despite its name, this holds the TID of whichever team is being loaded, user or not.
            int userTeamTID = teamTID; //팀 식별자
            // Country code is always written as 0.
            int countryCode = 0; //팀 국가 코드

            if (null == teamData)
            {
                teamData = new xTeamLoadData();
            }
            teamData.userID = (!bUserTeam) ? userTeamTID : userInfo.accountID;
            teamData.teamTID = userTeamTID;
            teamData.teamName = Manage.Utility.GetTeamNameFromTeamTID(userTeamTID, false, false);
            teamData.isUserTeam = bUserTeam;
            teamData.countryCode = countryCode;
            teamData.starter = starterIDx;

            // Example: user side with uniformTID 0 gives uniTID 0, which then falls back to
            // TeamListTBL.teamUniform. A non-user side always starts at 0, so it always takes the
            // table value.
            int uniTID = (!bUserTeam) ? 0 : uniformTID;
            if (uniTID <= 0)
            {
                TeamListData listData = TeamListTBL.GetData(teamTID);
                if (null != listData)
                {
                    uniTID = listData.teamUniform;
                }
            }

            teamData.teamUniformTID = uniTID;

            return true;
        }

        /// <summary>
        /// Reads an Int16 count, then 4-byte entries: inning byte, half byte, Int16 score. Top
        /// entries go to the away team and Bottom entries to the home team; other half values are
        /// read and dropped. For example, (3, Top, 2) appends a score of 2 for inning 3 to the away
        /// team's list.
        /// </summary>
        private static void OnRead_LEAGUE_INNING_SCORE(PacketRead reader, ref Match.GameLoader gLoader)
        {
            int nSize = reader.ReadInt16(); //이닝별 스코어가 있는 이닝 수

            for (int i = 0; i < nSize; ++i) //이닝별 스코어가 있는 이닝 수
            {
                int _inning_byte = reader.ReadByte(); //현재 이닝
                int _playInningType_byte = reader.ReadByte(); //이닝 값 표현
                int _score = reader.ReadInt16(); // 점수

                switch ((Match.InningType)_playInningType_byte)
                {
                    case Match.InningType.Top:
                        gLoader.awayTeamInfo.inningScore.Add(new Match.xInningScore(_inning_byte, _score));
                        break;
                    case Match.InningType.Bottom:
                        gLoader.homeTeamInfo.inningScore.Add(new Match.xInningScore(_inning_byte, _score));
                        break;
                }
            }
        }

        /// <summary>
        /// A runner is two Int32 values, index then target. It is called once for each of first,
        /// second and third base, in that order.
        /// </summary>
        private static void OnRead_LEAGUE_MATCH_RUNNER(PacketRead reader, out Match.xRunnerData data)
        {
            int idx = reader.ReadInt32();
            int target = reader.ReadInt32();

            data = new Match.xRunnerData(idx, target);
        }

        #endregion

        #region 리그 타자/투수 교체 요청 및 응답
        //리그 타자/투수 교체를 서버에 요청
        public static Result OnSend_R_LEAGUE_INGAME_PLAYER_CHANGE(FieldType fieldType, List<Match.ChangeData> listData)
        {       
            // Delegates to the shared in-game player change sender, passing the league-specific
            // protocol type.
            return OnSend_R_INGAME_PLAYER_CHANGE(PROTOCOL_TYPE.R_LEAGUE_INGAME_PLAYER_CHANGE, fieldType, listData);
        }

        #endregion
    }
}
