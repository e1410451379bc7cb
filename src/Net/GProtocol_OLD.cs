/*
 * Runs the season-mode request and response exchange with the server. Most send methods lock their
 * protocol type, show the waiting UI and write a packet. The matching receive handlers unlock that
 * type, hide the UI and parse a Result; only when it is OK do they read the rest of the payload,
 * field by field in a fixed order, into seasonMgr, its teamMgr and scheduleMgr. Match start and
 * match continue read the same team, player and staff layout into a DataLoader and a GameLoader.
 * Both loaders are then applied to the schedule's match DataManager, and continue also restores
 * the game in progress. Match end sends the other teams' round results back.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Match;
using MyClub;
using LeagueSeason;
using Team = LeagueSeason.Team;
using TeamManager = LeagueSeason.TeamManager;
using Utility = MyClub.Utility;

namespace Net
{
    public static partial class GProtocol
    {
        /// <summary>
        /// Reads the season record snapshot as one sequential stream, in this order: the user
        /// team's win, lose and draw counts; its pitching and batting totals; a pitching-totals
        /// block and a batting-totals block per team; then pitcher-card and batter-card records.
        /// Any block that is not stored still has to be consumed, or every later field would be
        /// read from the wrong offset. The error codes show where it stopped: 1002 for missing
        /// pitching totals, 1004 for batting totals, 1006 for a missing pitcher player, 1008 for a
        /// missing batter player.
        /// </summary>
        public static Result OnRecv_A_SEASON_INFO_RECORD(PacketRead reader)
        {
            // The unlock and UI hide come before any parsing, so the lock is released on every
            // return path, including the error returns below.
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_INFO_RECORD);
            WaitingUI.Active(false);

            // Failed is set up front and replaced by Schedule only at the very end of a complete
            // read. A non-OK Result or any early error return therefore leaves the load state at
            // Failed.
            seasonMgr.OnLoadState(SeasonLoadState.Failed);

            Result ret = new Result(reader);
            // The payload is read only when the status is OK; otherwise the Result is returned as
            // parsed.
            if (ret.isOK == true)
            {
                TeamManager tMgr = seasonMgr.teamMgr;

                // 팀
                OtherRecord otherRecord = new OtherRecord();
                // Three Int32 counts in this order: wins, losses, draws.
                otherRecord.winCount = reader.ReadInt32();
                otherRecord.loseCount = reader.ReadInt32();
                otherRecord.drawCount = reader.ReadInt32();

                seasonMgr.userTeam.SetTotalSeasonResult(otherRecord);

                // The user team's totals: 18 Int32 pitching values, then 18 Int32 batting values.
                TeamTotalRecord totalRecord = new TeamTotalRecord(seasonMgr.userTeamTID);

                // Value i is stored under PitcherRecord.Type i, so the stream order must match the
                // enum order.
                for (int i = 0; i < 18; i++)
                {
                    int recordValue = reader.ReadInt32();
                    if (i < 18)
                        totalRecord.pitcherRecords.SetRecord((PitcherRecord.Type)i, recordValue);
                }

                // All 18 batting values are read, but only indexes 0 to 14 become
                // BatterRecord.Type entries. Values 15, 16 and 17 are consumed and dropped, which
                // keeps the following team block aligned.
                for (int i = 0; i < 18; i++)
                {
                    int recordValue = reader.ReadInt32();
                    if (i < 15)
                        totalRecord.batterRecords.SetRecord((BatterRecord.Type)i, recordValue);
                }

                seasonMgr.userTeam.SetTotalSeasonRecord(totalRecord);

                // The team count is a single byte, so a block holds at most 255 teams.
                int readCO = reader.ReadByte();
                for (int i = 0; i < readCO; ++i)
                {
                    int teamTID = reader.ReadInt32();
                    Team findTeam = tMgr.FindTeam(teamTID);
                    // An unknown team skips setting the totals, but its 18 values are still read
                    // so the next team ID lines up in the stream.
                    if (findTeam == null)
                    {
                        for (int k = 0; k < 18; k++)
                            reader.ReadInt32();
                        continue;
                    }

                    // The team's existing total record is filled in place rather than replaced. A
                    // team that has none aborts with 1002, leaving the rest of the payload unread.
                    TeamTotalRecord teamTotalRecord = findTeam.recordInfo.totalRecord;
                    if (teamTotalRecord == null)
                        return new Result((ushort)0, (ushort)1002);

                    for (int k = 0; k < 18; k++)
                    {
                        int recordValue = reader.ReadInt32();
                        if (k < 18)
                            teamTotalRecord.pitcherRecords.SetRecord((PitcherRecord.Type)k, recordValue);
                    }
                }

                // Batting totals use the same layout as the pitching block: a byte count, then for
                // each team a TID and 18 Int32 values.
                readCO = reader.ReadByte();
                for (int i = 0; i < readCO; ++i)
                {
                    int batterroleTID = reader.ReadInt32();
                    Team findTeam = tMgr.FindTeam(batterroleTID);
                    if (findTeam == null)
                    {
                        for (int k = 0; k < 18; k++)
                            reader.ReadInt32();
                        continue;
                    }

                    TeamTotalRecord teamTotalRecord = findTeam.recordInfo.totalRecord;
                    // A found team without a total record aborts with 1004, and the rest of the
                    // stream stays unread.
                    if (teamTotalRecord == null)
                        return new Result((ushort)0, (ushort)1004);

                    for (int k = 0; k < 18; k++)
                    {
                        int recordValue = reader.ReadInt32();
                        // As with the user team, only the first 15 of the 18 values are stored.
                        if (k < 15)
                            teamTotalRecord.batterRecords.SetRecord((BatterRecord.Type)k, recordValue);
                    }
                }

                // Card-level pitching records: a byte count, then for each card a card TID and 18
                // Int16 values. These are narrower than the Int32 team totals.
                readCO = reader.ReadByte();
                for (int i = 0; i < readCO; ++i)
                {
                    int cardTID = reader.ReadInt32();
                    Team findTeam = null;
                    
                    // FindPlayerInTeam returns the player and reports the owning team through the
                    // out parameter. The two results are checked separately: a missing team skips
                    // the entry, while a found team with no player aborts.
                    PlayerBase findPlayer = seasonMgr.teamMgr.FindPlayerInTeam(cardTID, out findTeam);
                    // When a card's team is unknown, this loop reads and drops its 18 values and
                    // moves on, while the batter loop stops with break. Any remaining batter
                    // entries are then left unread in the buffer.
                    if (findTeam == null)
                    {
                        for (int k = 0; k < 18; k++)
                            reader.ReadInt16();
                        continue;
                    }
                    // A found team without the player aborts with 1006.
                    if (findPlayer == null)
                        return new Result((ushort)0, (ushort)1006);
                    // Each card gets a fresh record keyed by the player's card UID, card TID and
                    // team TID, with base info taken from its main position. The record is then
                    // inserted into that team's record info.
                    PitcherRecord pitcherRecord = new PitcherRecord(findPlayer.cardUID, findPlayer.cardTID, findTeam.teamTID);

                    pitcherRecord.SetBaseInfo((int)findPlayer.mainPosition);

                    for (int k = 0; k < 18; k++)
                    {
                        short recordValue = reader.ReadInt16();
                        if (k < 18)
                            pitcherRecord.SetRecord((PitcherRecord.Type)k, recordValue);
                    }

                    findTeam.recordInfo.InsertPitcherRecord(pitcherRecord, true);
                }

                // Batter cards use the same layout as pitcher cards: card TID plus 18 Int16
                // values, of which the first 15 are stored.
                readCO = reader.ReadByte();
                for (int i = 0; i < readCO; ++i)
                {
                    int cardTID = reader.ReadInt32();
                    Team findTeam = null;

                    PlayerBase findPlayer = seasonMgr.teamMgr.FindPlayerInTeam(cardTID, out findTeam);
                    if (findTeam == null)
                        break;
                    // A found team without the player aborts with 1008.
                    if (findPlayer == null)
                        return new Result((ushort)0, (ushort)1008);
                    BatterRecord batterRecord = new BatterRecord(findPlayer.cardUID, findPlayer.cardTID, findTeam.teamTID);

                    batterRecord.SetBaseInfo((int)findPlayer.mainPosition);

                    for (int k = 0; k < 18; k++)
                    {
                        short recordValue = reader.ReadInt16();
                        if (k < 15)
                            batterRecord.SetRecord((BatterRecord.Type)k, recordValue);
                    }

                    findTeam.recordInfo.InsertBatterRecord(batterRecord, true);
                }

                // Reached only when every block was read without an error return.
                seasonMgr.OnLoadState(SeasonLoadState.Schedule);
            }

            return ret;
        }

        /// <summary>
        /// Requests the round results. The packet has no body beyond its protocol type, and the
        /// lock and waiting UI stay on until OnRecv_A_SEASON_INFO_ROUND clears them.
        /// </summary>
        public static Result OnSend_R_SEASON_INFO_ROUND()
        {
            Packet.Lock(PROTOCOL_TYPE.R_SEASON_INFO_ROUND);

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_INFO_ROUND, PACKET_ENCRYPT_TYPE.pET_NONE);
            
            // OK only means the packet was handed to the sender; the server's answer arrives later
            // in the receive handler.
            if (writer.SendPacketEx(false) == false)
                return Result.Failed;
            else
                return Result.OK;
        }

        /// <summary>
        /// Applies finished round results from the server to the pennant race's match schedule.
        /// </summary>
        public static Result OnRecv_A_SEASON_INFO_ROUND(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_INFO_ROUND);
            WaitingUI.Active(false);

            Result ret = new Result(reader);
            if(ret.isOK == true)
            {
                PennantRace pennantRace = seasonMgr.scheduleMgr.pennantRace;

                // A valid schedule and pennant race are required before any entry is read.
                // Otherwise the handler returns 1001 and leaves the payload unread.
                if (seasonMgr.scheduleMgr.isValid == false || seasonMgr.scheduleMgr.pennantRace.isValid == false)
                {
                    return new Result((ushort)0, (ushort)1001);
                }

                // The count is Int16. Each entry is 21 bytes: series byte, round Int32, away TID
                // Int32, two Int16 result values and two Int32 starter TIDs. For example, 3
                // entries occupy 63 bytes after the count.
                short matchCO = reader.ReadInt16();
                for (int i = 0; i < matchCO; ++i)
                {
                    int seriesTypeVal = (int)reader.ReadByte();             // 시리즈
                    int round = reader.ReadInt32();                         // 몇 라운드

                    int awayTeamTID = reader.ReadInt32();                   // 어웨이 팀 번호

                    int awayWinValue = (int)reader.ReadInt16();             // 어웨이 경기 승 값
                    int homeLoseValue = (int)reader.ReadInt16();            // 홈팀 경기 패 값

                    int awayTeamStarterTID = reader.ReadInt32();            // 어웨이 팀 턴 선발 선수 번호
                    int homeTeamStarterTID = reader.ReadInt32();            // 홈팀 턴 선발 선수 번호

                    // Entries are matched by series, round and away team. An entry that matches
                    // nothing is still fully read and then skipped, so later entries stay aligned.
                    MatchInfo matchInfo = pennantRace.matchSchedule.Find(seriesTypeVal, round, awayTeamTID);
                    if (matchInfo != null)
                    {
                        matchInfo.Result(awayWinValue, homeLoseValue);
                        matchInfo.ResultEx(awayTeamStarterTID, homeTeamStarterTID);
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Starts a season. The body is written in this order: a constant 0 byte, the level byte,
        /// then the user team TID as Int32.
        /// </summary>
        public static Result OnSend_R_SEASON_START(byte level, int userTeamTID)
        {
            Packet.Lock(PROTOCOL_TYPE.R_SEASON_START);

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_START, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize((byte)0);
            writer.Serialize(level);
            writer.Serialize(userTeamTID);

            if (writer.SendPacketEx(false) == false)
                return Result.Failed;
            else
                return Result.OK;
        }

        /// <summary>
        /// On success, marks the season as being created, moves loading to BaseInfo and clears
        /// useStamina and fatigue on every roster player.
        /// </summary>
        public static Result OnRecv_A_SEASON_START(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_START);
            WaitingUI.Active(false);

            Result ret = new Result(reader);
            if (ret.isOK == true)
            {
                seasonMgr.OnCreateState(SeasonCreateState.NowCreate);

                seasonMgr.OnLoadState(SeasonLoadState.BaseInfo);

                List<PlayerBase> roster = myClubMgr.roster.GetPlayers();
                // GetPlayers may return null, in which case no player is reset.
                if (roster != null)
                {
                    foreach (var player in roster)
                    {
                        player.useStamina = 0;
                        player.fatigue = 0;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Asks the server to remove the season. The packet has no body.
        /// </summary>
        public static Result OnSend_R_SEASON_DESTROY()
        {
            Packet.Lock(PROTOCOL_TYPE.R_SEASON_DESTROY);

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_DESTROY, PACKET_ENCRYPT_TYPE.pET_NONE);
            if (writer.SendPacketEx(false) == false)
                return Result.Failed;
            else
                return Result.OK;
        }

        public static Result OnRecv_A_SEASON_DESTROY(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_DESTROY);
            WaitingUI.Active(false);

            Result ret = new Result(reader);
            if (ret.isOK == true)
            {
                // Local season data is cleaned up before the create state returns to NotCreate,
                // and only after the server reports OK.
                seasonMgr.CleanUp();

                seasonMgr.OnCreateState(SeasonCreateState.NotCreate);
            }

            return ret;
        }

        // 라운드 시작
        public static Result OnSend_R_SEASON_MATCH_START(byte playType, int uniformTID, int itemUID)
        {
            // Unlike the info requests, a failed lock returns Result.Locked before the waiting UI
            // is shown. A second start while one is pending therefore sends nothing.
            if(Packet.Lock(PROTOCOL_TYPE.R_SEASON_MATCH_START) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_MATCH_START, PACKET_ENCRYPT_TYPE.pET_NONE);
            // The body is the playType byte followed by the itemUID as Int32.
            writer.Serialize(playType);
            writer.Serialize(itemUID);

            if (writer.SendPacketEx(false) == false)
                return Result.Failed;
            else
                return Result.OK;
        }

        /// <summary>
        /// Builds a new match from the server's setup. The steps are: read the header, check the
        /// consumed item, set the schedule's play type, fill a DataLoader with game and team data
        /// and a GameLoader that starts at the first inning. Both loaders are applied to the
        /// schedule's match DataManager, then streak, rank and season player records are built
        /// unless quick play is on. Codes: 1001 or 1002 for an item or team failure, 1004 when
        /// ApplyMatchData fails.
        /// </summary>
        public static Result OnRecv_A_SEASON_MATCH_START(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_MATCH_START);
            WaitingUI.Active(false);

            Result ret = new Result(reader);
            if(ret.isOK == true)
            {
                ScheduleManager schMgr = seasonMgr.scheduleMgr;
                TeamManager tMgr = seasonMgr.teamMgr;

                DataManager matchDataMgr = schMgr.matchDataMgr;

                DataLoader dLoader = new DataLoader();
                GameLoader gLoader = new GameLoader();

                // Header order: play type byte, field type byte, weather and time TIDs,
                // temperature byte, four staff Int32 values, item UID and count, away and home
                // team TIDs, then one starter byte per side.
                byte playTypeByte = reader.ReadByte();
                PlayType playType = LeagueManager.ConvertByteToPlayType(playTypeByte);

                FieldType fieldType = (FieldType)reader.ReadByte();

                int weatherTID  = reader.ReadInt32();
                int timeTID     = reader.ReadInt32();

                byte temperature = reader.ReadByte();

                int awe_staff_01 = reader.ReadInt32();
                int awe_staff_02 = reader.ReadInt32();
                int hom_staff_01 = reader.ReadInt32();
                int hom_staff_02 = reader.ReadInt32();

                int itemUID = reader.ReadInt32();
                int itemCount = reader.ReadInt32();

                int awayTeamTID = reader.ReadInt32();
                int homeTeamTID = reader.ReadInt32();

                int awayTeamStarterID = (int)reader.ReadByte();
                int homeTeamStarterID = (int)reader.ReadByte();

                // Filled later from the stream by OnRead_A_STAFF_MYCLUB, after both player lists.
                int awayAI_Staff = 0;
                int homeAI_Staff = 0;

                //보유 아이템 수량 확인 및 사용
                if (0 < itemUID)
                {
                    // An item is used only when the server reports a positive item UID, and then
                    // with a count of 1.
                    ItemBase item = itemMgr.UseItem(itemUID, 1);

                    // A missing item is an error only when the server still reports a positive
                    // count. With a count of 0 the handler continues.
                    if (item == null && 0 < itemCount)
                        return new Result((ushort)0, (ushort)1001);

                    // After use, the client-side item count must equal the count the server sent,
                    // or the handler aborts with 1002.
                    if (0 < itemCount && item.itemCount != itemCount)
                        return new Result((ushort)0, (ushort)1002);
                }

                // For a fresh match the starting play type and the current play type are the same
                // value.
                schMgr.ApplyPlayType(playType, playType, PlayStyle.All);

                // 경기 기본 정보
                {
                    // The game number comes from the schedule, not from the packet.
                    dLoader.gameNo = schMgr.GetMatchNo();

                    // 날씨
                    dLoader.weatherTID = weatherTID;
                    // 시간대
                    dLoader.timeTID = timeTID;
                    // 구장 온도
                    dLoader.temperature = temperature;
                    // 경기스타일 (500이닝, 1000이닝, 에이스 매치)
                    dLoader.playStyle = schMgr.playStyle;

                    // 이닝 경과.
                    dLoader.passInning = schMgr.passInning;
                    // 경기장 ID   
                    dLoader.stadiumTID = Manage.Utility.GetStadiumTIDFromTeamTID(homeTeamTID);

                    // 지명타자 제 구단 룰
                    dLoader.isWithDH = true;
                    // 올스타전 여부
                    dLoader.isAllStar = false;

                    // 이닝 설정
                    PlayTypeSettingData playInfo = PlayTypeSettingTBL.GetData(schMgr.playInning);
                    // When no PlayTypeSettingTBL row exists for the schedule's playInning, the
                    // match falls back to innings 1 through 12.
                    dLoader.startInning = ((playInfo == null) ? 1 : playInfo.startInning);
                    dLoader.endInning = ((playInfo == null) ? 12 : playInfo.endInning);
                }

                //어웨이 정보
                {
                    // The user's side is the one equal to fieldType; with Away, the away team is
                    // flagged as the user team. A team that teamMgr cannot find aborts with 1001
                    // for away or 1002 for home.
                    if (OnRead_SEASON_MATCH_TEAM(ref dLoader.awayTeamData, awayTeamTID, awayTeamStarterID, fieldType == FieldType.Away ? true : false, awe_staff_01) == false)
                        return new Result((ushort)0, (ushort)1001);
                }

                //홈 정보
                {
                    if (OnRead_SEASON_MATCH_TEAM(ref dLoader.homeTeamData, homeTeamTID, homeTeamStarterID, fieldType == FieldType.Home ? true : false, awe_staff_01) == false)
                        return new Result((ushort)0, (ushort)1002);
                }

                // The away list is read before the home list, in stream order.
                OnRead_A_MATCH_PLAYER_LIST_MYCLUB(reader, out dLoader.awayTeamData.players);
                OnRead_A_MATCH_PLAYER_LIST_MYCLUB(reader, out dLoader.homeTeamData.players);

                // Table-driven AI bonuses are applied only to the side that is not the user's. A
                // fieldType that is neither Away nor Home changes no list.
                if (fieldType == FieldType.Away)
                {
                    OnRead_A_SEASON_MATCH_AI_PLAYER(homeTeamTID, ref dLoader.homeTeamData.players);
                }
                else if (fieldType == FieldType.Home)
                {
                    OnRead_A_SEASON_MATCH_AI_PLAYER(awayTeamTID, ref dLoader.awayTeamData.players);
                }

                // Staff values are read away first, then home, right after the player lists.
                OnRead_A_STAFF_MYCLUB(reader, ref awayAI_Staff);
                OnRead_A_STAFF_MYCLUB(reader, ref homeAI_Staff);

                // Recent records are built from the local schedule and consume nothing from the
                // stream.
                OnRead_A_SEASON_RECENT_RECORD(awayTeamTID, ref dLoader.awayRecord);
                OnRead_A_SEASON_RECENT_RECORD(homeTeamTID, ref dLoader.homeRecord);

                // GameLoader
                {
                    // 게임 플레이 타입
                    gLoader.playTypeBegin = playType;
                    // The game loader starts at the table's start inning, with no scores, runners
                    // or count carried over.
                    gLoader.playType = playType;

                    // 게임 체류 이닝
                    gLoader.playInning = dLoader.startInning;

                    // 감독 상태 적용 (닉네임, 능력치)
                    Utility.OnActiveHeadCoach(awayAI_Staff, ref dLoader.awayTeamData.players);
                    // Both staff_02 equip values go only to the user's side. With fieldType Away,
                    // the away players get both and the home players get two calls with 0. With
                    // any other fieldType the home players get both and the away players get 0.
                    Utility.OnActiveEquip((fieldType == FieldType.Away) ? awe_staff_02 : 0, ref dLoader.awayTeamData.players);
                    Utility.OnActiveEquip((fieldType == FieldType.Away) ? hom_staff_02 : 0, ref dLoader.awayTeamData.players);
                    Utility.OnActiveHeadCoach(homeAI_Staff, ref dLoader.homeTeamData.players);
                    Utility.OnActiveEquip((fieldType == FieldType.Away) ? 0 : awe_staff_02, ref dLoader.homeTeamData.players);
                    Utility.OnActiveEquip((fieldType == FieldType.Away) ? 0 : hom_staff_02, ref dLoader.homeTeamData.players);
                }

                // ApplyMatchData must succeed before the GameLoader is applied; a failure returns
                // 1004.
                if (dLoader.ApplyMatchData(matchDataMgr) == false)
                    return new Result((ushort)0, (ushort)1004);

                matchDataMgr.ApplyGameLoader(gLoader);

                // A failure here is logged and pauses the editor through Debug.Break, but no error
                // is returned and ret stays OK.
                if (Utility.BuildUserStreakRecords(matchDataMgr) == false)
                {
                    Debug.LogError("!!!--ERROR--!!!");
                    Debug.Break();
                }

                //선수 기록 조회
                if (matchDataMgr.isQuickPlay == false)
                {
                    // Rank info is built for the away and home sides with 5 as the count argument.
                    // Failures are reported the same way as the streak build and do not change
                    // ret.
                    if (Utility.BuildPlayerRecRankInfo(matchDataMgr, FieldType.Away, 5) == false || Utility.BuildPlayerRecRankInfo(matchDataMgr, FieldType.Home, 5) == false)
                    {
                        Debug.LogError("!!!--ERROR--!!!");
                        Debug.Break();
                    }

                    if (Utility.BuildSeasonPlayerRecords(matchDataMgr, FieldType.Away) == false || Utility.BuildSeasonPlayerRecords(matchDataMgr, FieldType.Home) == false)
                    {
                        Debug.LogError("!!!--ERROR--!!!");
                        Debug.Break();
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Reads nothing from the packet. It adds table-driven stats to the AI team's players for
        /// the schedule's level. For each player, the lineup attribute stats go into add-stat slot
        /// 4 over 21 detail stats. The training stats go into slot 3, and trainingCount is set from
        /// the training row.
        /// </summary>
        private static void OnRead_A_SEASON_MATCH_AI_PLAYER(int teamTID, ref List<Match.xPlayerData> list)
        {
            if (list == null)
                return;

            int level = seasonMgr.scheduleMgr.level;

            for (int i = 0; i < list.Count; ++i)
            {
                //어웨이, 홈 중 유저팀이 아닌 그 팀의 캐릭터들을 참조해서 돔
                SeasonLineupData lineupData = SeasonLineupTBL.GetLineup(level, teamTID, list[i].cardTID);
                // A player without a lineup row is skipped entirely, so it also gets no training
                // stats.
                if (lineupData == null)
                    continue;

                // statUnit starts null and is handed by ref to GetAttributeStat once per attribute
                // TID; the resulting unit is read after the loop.
                StatUnit statUnit = null;
                for (int j = 0; j < lineupData.attributeTIDs.Length; j++)
                {
                    Utility.GetAttributeStat(lineupData.attributeTIDs[j], ref statUnit);
                }

                // Indexes 0 to 20 are cast to PlayerDetailStat, so the 21 values follow that
                // enum's order.
                for (int j=0; j<21; ++j)
                {
                    list[i].SetAddStat(4, j, statUnit.Get((PlayerDetailStat)j));
                }

                PlayerData p_data = PlayerTBL.GetData(list[i].cardTID);
                if (p_data == null)
                    continue;

                // Whether the player is a pitcher, judged by the main position in PlayerTBL,
                // selects which training row applies.
                bool bIsPitcher = Manage.Utility.IsPitcherPosition((PlayerPosition)p_data.mainposition);

                SeasonPlayerTrainingData trainingData = SeasonPlayerTrainingTBL.GetTraining(level, bIsPitcher);
                if (trainingData == null)
                    continue;

                list[i].trainingCount = trainingData.trainingCount;

                for (int j=0; j<21; ++j)
                {
                    list[i].SetAddStat(3, j, trainingData.addStats[j]);
                }
            }
        }

        /// <summary>
        /// Builds up to five recent results for one team from the local schedule, asking
        /// GetMatchSchedule for the current series type with 1.
        /// </summary>
        private static void OnRead_A_SEASON_RECENT_RECORD(int teamTID, ref List<Match.xTeamRecentRecord> lst)
        {
            LeagueSeason.MatchSchedule sch = seasonMgr.scheduleMgr.GetMatchSchedule(seasonMgr.scheduleMgr.seriesType, 1);
            if (sch == null)
                return;

            // The list is cleared only when a schedule exists. Without one, the previous contents
            // remain.
            lst.Clear();

            for (int i = 0; i < 5; i++)
            {
                // Checks rounds roundNumber-5 through roundNumber-1. For example, with roundNumber
                // 3 the candidates are -2, -1, 0, 1 and 2, and only rounds 1 and 2 pass the check
                // below.
                int roundNo = seasonMgr.scheduleMgr.roundNumber - 5 + i;
                if (roundNo <= 0)
                    continue;

                MatchInfo info = null;

                if (sch.GetRoundMatch(roundNo, teamTID, out info))
                {
                    // Matches that have not ended are skipped, so the list can hold fewer than
                    // five entries.
                    if (!info.isMatchEnd)
                        continue;

                    // The date is derived rather than read: now minus roundNo hours. Round 1 is
                    // stamped one hour ago and round 2 two hours ago.
                    DateTime time = DateTime.Now;
                    time = time.AddHours(-roundNo);

                    Match.xTeamRecentRecord rec = new Match.xTeamRecentRecord();

                    // From this team's point of view, state is 0 when it outscored the opponent, 1
                    // when it scored less, and 2 on a tie. If the team is on neither side, state
                    // stays 0.
                    int teamState = 0;

                    if (info.awayTeamID == teamTID)
                    {
                        if (info.awayTeamScore > info.homeTeamScore)
                            teamState = 0;
                        else if (info.awayTeamScore < info.homeTeamScore)
                            teamState = 1;
                        else
                            teamState = 2;
                    }
                    else if (info.homeTeamID == teamTID)
                    {
                        if (info.awayTeamScore > info.homeTeamScore)
                            teamState = 1;
                        else if (info.awayTeamScore < info.homeTeamScore)
                            teamState = 0;
                        else
                            teamState = 2;
                    }

                    rec.awayTeamTID = info.awayTeamID;
                    rec.homeTeamTID = info.homeTeamID;

                    rec.awayScore = info.awayTeamScore;
                    rec.homeScore = info.homeTeamScore;

                    rec.state = teamState;

                    // Stored as an OLE Automation date, a double counting days.
                    rec.date = time.ToOADate();

                    lst.Add(rec);
                }
            }
        }

        // 경기 재시작
        public static Result OnSend_R_SEASON_MATCH_CONTINUE()
        {
            // As with match start, a failed lock returns Result.Locked before anything is shown or
            // sent.
            if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_MATCH_CONTINUE) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_MATCH_CONTINUE, PACKET_ENCRYPT_TYPE.pET_NONE);
            if (writer.SendPacketEx(false) == false)
                return Result.Failed;
            else
                return Result.OK;
        }

        /// <summary>
        /// Rebuilds a match in progress. The DataLoader setup is the same as match start, except
        /// that the stadium and the all-star flag come from the packet. The GameLoader is then
        /// restored with the inning, count, scores, substitutions, records, streaks, runners,
        /// decision pitchers, play pattern and game situation. If the restored game has already
        /// ended and quick play is off, the result is applied and 1005 is returned.
        /// </summary>
        public static Result OnRecv_A_SEASON_MATCH_CONTINUE(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_MATCH_CONTINUE);
            WaitingUI.Active(false);

            Result ret = new Result(reader);
            if(ret.isOK == true)
            {
                ScheduleManager schMgr = seasonMgr.scheduleMgr;
                TeamManager tMgr = seasonMgr.teamMgr;

                DataManager matchDataMgr = schMgr.matchDataMgr;

                GameLoader gLoader = new GameLoader();
                DataLoader dLoader = new DataLoader();

                // 연장 정보
                bool isAllStar          = (reader.ReadByte() > 0) ? true : false;
                // Two play types are read: the one the game began with, and the current one.
                PlayType playTypeBegin  = LeagueManager.ConvertByteToPlayType(reader.ReadByte());
                PlayType playType       = LeagueManager.ConvertByteToPlayType(reader.ReadByte());

                // 날씨 정보
                int stadiumTID = reader.ReadInt32();
                int weatherTID = reader.ReadInt32();
                int timeTID = reader.ReadInt32();
                byte temperature = reader.ReadByte();

                // 선공 정보
                FieldType fieldType = (FieldType)reader.ReadByte();

               // 코칭스텝
                int awe_staff_01 = reader.ReadInt32();
                int awe_staff_02 = reader.ReadInt32();
                int hom_staff_01 = reader.ReadInt32();
                int hom_staff_02 = reader.ReadInt32();

                // 팀 정보
                int awayTeamTID = reader.ReadInt32();
                int homeTeamTID = reader.ReadInt32();

                // 게임 이닝 정보
                int awayPitcherPitchCount = reader.ReadInt32();
                int homePitcherPitchCount = reader.ReadInt32();
                int awayTeamStarterID = reader.ReadByte();
                int homeTeamStarterID = reader.ReadByte();
                int awayBatterIndex = reader.ReadByte();
                int homeBatterIndex = reader.ReadByte();

                int awayHoldCondition = reader.ReadByte();
                int homeHoldCondition = reader.ReadByte();

                // Inning type and inning number, then the out, strike and ball counts, each one
                // byte.
                InningType inningType = (InningType)reader.ReadByte();
                int inningValue = (int)reader.ReadByte();

                int outCount = (int)reader.ReadByte();
                int strikeCount = (int)reader.ReadByte();
                int ballCount = (int)reader.ReadByte();

                int awayAI_Staff = 0;
                int homeAI_Staff = 0;

                // The game mode is set to MyClub season here before the play type is applied to
                // the schedule.
                GameData.OnMatchMode(Match.GameMode.MyClub, Match.GameSubMode.MyClub_Season);

                schMgr.ApplyPlayType(playTypeBegin, playType, PlayStyle.All);

                dLoader.gameNo = schMgr.GetMatchNo();

                // 날씨
                dLoader.weatherTID = weatherTID;
                // 시간대
                dLoader.timeTID = timeTID;
                // 구장 온도
                dLoader.temperature = temperature;
                // 경기스타일 (500이닝, 1000이닝, 에이스 매치)
                dLoader.playStyle = schMgr.playStyle;

                // 이닝 경과.
                dLoader.passInning = schMgr.passInning;
                // 경기장 ID   
                dLoader.stadiumTID = stadiumTID;

                // 지명타자 제 구단 룰
                dLoader.isWithDH = true;
                // 올스타전 여부
                dLoader.isAllStar = isAllStar;

                // 이닝 설정
                PlayTypeSettingData playInfo = PlayTypeSettingTBL.GetData(schMgr.playInning);
                dLoader.startInning = ((playInfo == null) ? 1 : playInfo.startInning);
                dLoader.endInning = ((playInfo == null) ? 12 : playInfo.endInning);

                //어웨이 정보
                {
                    if (OnRead_SEASON_MATCH_TEAM(ref dLoader.awayTeamData, awayTeamTID, awayTeamStarterID, fieldType == FieldType.Away ? true : false, awe_staff_01) == false)
                        return new Result((ushort)0, (ushort)1001);
                }

                //홈 정보
                {
                    // Both sides pass awe_staff_01 as the uniform argument, the same as in match
                    // start.
                    if (OnRead_SEASON_MATCH_TEAM(ref dLoader.homeTeamData, homeTeamTID, homeTeamStarterID, fieldType == FieldType.Home ? true : false, awe_staff_01) == false)
                        return new Result((ushort)0, (ushort)1002);
                }

                OnRead_A_MATCH_PLAYER_LIST_MYCLUB(reader, out dLoader.awayTeamData.players);
                OnRead_A_MATCH_PLAYER_LIST_MYCLUB(reader, out dLoader.homeTeamData.players);

                if (fieldType == FieldType.Away)
                {
                    OnRead_A_SEASON_MATCH_AI_PLAYER(homeTeamTID, ref dLoader.homeTeamData.players);
                }
                else if (fieldType == FieldType.Home)
                {
                    OnRead_A_SEASON_MATCH_AI_PLAYER(awayTeamTID, ref dLoader.awayTeamData.players);
                }

                OnRead_A_STAFF_MYCLUB(reader, ref awayAI_Staff);
                OnRead_A_STAFF_MYCLUB(reader, ref homeAI_Staff);

                OnRead_A_SEASON_RECENT_RECORD(awayTeamTID, ref dLoader.awayRecord);
                OnRead_A_SEASON_RECENT_RECORD(homeTeamTID, ref dLoader.homeRecord);

                // GameLoader
                {
                    // 게임 플레이 타입
                    gLoader.playTypeBegin = playTypeBegin;
                    gLoader.playType = playType;

                    // 게임 상황
                    gLoader.playInningType = inningType;
                    gLoader.playInning = inningValue;

                    gLoader.awayTeamInfo.holdCondition = awayHoldCondition;
                    gLoader.homeTeamInfo.holdCondition = homeHoldCondition;

                    gLoader.awayTeamInfo.pitchCount = awayPitcherPitchCount;
                    gLoader.homeTeamInfo.pitchCount = homePitcherPitchCount;

                    gLoader.awayTeamInfo.batterIndex = awayBatterIndex;
                    gLoader.homeTeamInfo.batterIndex = homeBatterIndex;

                    gLoader.outCount = outCount;
                    gLoader.strikeCount = strikeCount;
                    gLoader.ballCount = ballCount;

                    // Marks the loader as resuming a game rather than starting one.
                    gLoader.isContinue = true;

                    // 이닝 별 스코어
                    OnRead_SEASON_INNING_SCORE(reader, ref gLoader);

                    // 교체 정보 읽기
                    OnRead_E_MATCH_PLAYER_CHANGE_LIST(reader, out gLoader.awayTeamInfo.changeDatas);
                    OnRead_E_MATCH_PLAYER_CHANGE_LIST(reader, out gLoader.homeTeamInfo.changeDatas);

                    // 선수 기록 읽기
                    OnRead_E_MATCH_PLAYER_RECORD(reader, out gLoader.awayTeamInfo.pitcherRecords);
                    OnRead_E_MATCH_PLAYER_RECORD(reader, out gLoader.homeTeamInfo.pitcherRecords);

                    OnRead_E_MATCH_PLAYER_RECORD(reader, out gLoader.awayTeamInfo.batterRecords);
                    OnRead_E_MATCH_PLAYER_RECORD(reader, out gLoader.homeTeamInfo.batterRecords);

                    // 연승 누적 기록
                    if (dLoader.awayTeamData.isUserTeam)
                        OnRead_E_MATCH_PLAYER_STREAK_RECORD(reader, out gLoader.awayTeamInfo.streakRecords);
                    if (dLoader.homeTeamData.isUserTeam)
                        OnRead_E_MATCH_PLAYER_STREAK_RECORD(reader, out gLoader.homeTeamInfo.streakRecords);

                    // 3베이스 러너
                    OnRead_SEASON_MATCH_RUNNER(reader, out gLoader.runner_01base);
                    OnRead_SEASON_MATCH_RUNNER(reader, out gLoader.runner_02base);
                    OnRead_SEASON_MATCH_RUNNER(reader, out gLoader.runner_03base);

                    // 승리 투수
                    gLoader.winPitcherID = reader.ReadInt32();
                    // 패전 투수
                    gLoader.losePitcherID = reader.ReadInt32();
                    // 세이브 투수
                    gLoader.savePitcherID = reader.ReadInt32();

                    // 유저 턴 플레이 패턴
                    OnRead_A_MATCH_PLAYPATTERN(reader, ref gLoader.userPlayPattern);

                    // 게임 결과 상황
                    OnRead_E_MATCH_GAME_RESULT_SITUATION(reader, out gLoader.gameSituation);

                    // 감독 상태 적용 (닉네임, 능력치)
                    Utility.OnActiveHeadCoach(awayAI_Staff, ref dLoader.awayTeamData.players);
                    Utility.OnActiveEquip((fieldType == FieldType.Away) ? awe_staff_02 : 0, ref dLoader.awayTeamData.players);
                    Utility.OnActiveEquip((fieldType == FieldType.Away) ? hom_staff_02 : 0, ref dLoader.awayTeamData.players);
                    Utility.OnActiveHeadCoach(homeAI_Staff, ref dLoader.homeTeamData.players);
                    Utility.OnActiveEquip((fieldType == FieldType.Away) ? 0 : awe_staff_02, ref dLoader.homeTeamData.players);
                    Utility.OnActiveEquip((fieldType == FieldType.Away) ? 0 : hom_staff_02, ref dLoader.homeTeamData.players);
                }

                if (dLoader.ApplyMatchData(matchDataMgr) == false)
                    return new Result((ushort)0, (ushort)1004);

                matchDataMgr.ApplyGameLoader(gLoader);

                // 경기가 마지막 경기이면..
                if (gLoader.IsGameEnd() && schMgr.isQuickPlay == false)
                {
                    #region [[Player Info List Copy]]
                    gLoader.homeTeamInfo.players = new List<xPlayerData>(dLoader.homeTeamData.players.Count);
                    foreach (xPlayerData pData in dLoader.homeTeamData.players)
                    {
                        gLoader.homeTeamInfo.players.Add(pData);
                    }

                    gLoader.awayTeamInfo.players = new List<xPlayerData>(dLoader.awayTeamData.players.Count);
                    foreach (xPlayerData pData in dLoader.awayTeamData.players)
                    {
                        gLoader.awayTeamInfo.players.Add(pData);
                    }
                    #endregion

                    // On success the schedule moves to Finish and a Result with code 1005 is
                    // returned instead of the server's. If ApplyMatchResult fails, ret is returned
                    // and no rank or season records are built.
                    if (gLoader.ApplyMatchResult(matchDataMgr))
                    {
                        schMgr.OnMatchState(MatchState.Finish);

                        return new Result((ushort)0, (ushort)1005);
                    }
                }
                else
                {//선수 기록 조회
                    // A game still in progress gets the same rank and season record building as
                    // match start.
                    if (matchDataMgr.isQuickPlay == false)
                    {
                        if (Utility.BuildPlayerRecRankInfo(matchDataMgr, FieldType.Away, 5) == false || Utility.BuildPlayerRecRankInfo(matchDataMgr, FieldType.Home, 5) == false)
                        {
                            Debug.LogError("!!!--ERROR--!!!");
                            Debug.Break();
                        }

                        if (Utility.BuildSeasonPlayerRecords(matchDataMgr, FieldType.Away) == false || Utility.BuildSeasonPlayerRecords(matchDataMgr, FieldType.Home) == false)
                        {
                            Debug.LogError("!!!--ERROR--!!!");
                            Debug.Break();
                        }
                    }
                }
            }

            return ret;
        }
        
        /// <summary>
        /// Reads nothing from the packet. It fills a team's load data from teamMgr and the tables,
        /// and returns false only when the team TID is unknown. teamData is created when null. An
        /// AI side uses its team TID as userID and an AI emblem, while the user side uses the
        /// account ID and emblem. The uniform is uniformTID only for the user side; if that is 0 or
        /// less, the team table's uniform is used. Example: user side with uniformTID 0 gets
        /// TeamListTBL's teamUniform. With no table row, the value stays at 0 or below.
        /// </summary>
        static bool OnRead_SEASON_MATCH_TEAM(ref xTeamLoadData teamData, int teamTID, int starterIDx, bool bUserTeam, int uniformTID)
        {
            Team team = seasonMgr.teamMgr.FindTeam(teamTID);
            if (team == null)
                return false;

            if (teamData == null)
                teamData = new xTeamLoadData();

            teamData.userID     = (bUserTeam == false) ? teamTID     : userInfo.accountID;
            teamData.teamTID    = teamTID;
            teamData.teamName   = Manage.Utility.GetTeamNameFromTeamTID(teamTID, false, false);
            teamData.isUserTeam = bUserTeam;
            teamData.countryCode = 0;
            teamData.starter    = starterIDx;
            teamData.emblemTID  = (bUserTeam == false) ? UserEmblemListTBL.GetAITID() : userInfo.emblemTID;

            int uniform = (bUserTeam == false) ? 0 : uniformTID;
            if (uniform <= 0)
            {
                TeamListData teamListData = TeamListTBL.GetData(teamTID);
                if (teamListData != null)
                    uniform = teamListData.teamUniform;
            }

            teamData.teamUniformTID = uniform;
            return true;
        }

        /// <summary>
        /// The count is Int16. Each entry is an inning byte, a field byte and an Int16 score. Top
        /// entries go to the away side and Bottom entries to the home side; other field values are
        /// read and dropped. Entries are appended to whatever inningScore already holds.
        /// </summary>
        static void OnRead_SEASON_INNING_SCORE(PacketRead reader, ref GameLoader gLoader)
        {
            int recordCnt = reader.ReadInt16();
            for (int i = 0; i < recordCnt; ++i)
            {
                int inningSeq = (int)reader.ReadByte();
                int fieldType = (int)reader.ReadByte();
                int score = (int)reader.ReadInt16();

                switch ((InningType)fieldType)
                {
                    case InningType.Top: gLoader.awayTeamInfo.inningScore.Add(new xInningScore(inningSeq, score)); break;
                    case InningType.Bottom: gLoader.homeTeamInfo.inningScore.Add(new xInningScore(inningSeq, score)); break;
                }
            }
        }

        /// <summary>
        /// Each runner is two Int32 values: card TID, then stat TID.
        /// </summary>
        static void OnRead_SEASON_MATCH_RUNNER(PacketRead reader, out xRunnerData data)
        {
            int cardTID = reader.ReadInt32();
            int statTID = reader.ReadInt32();

            data = new xRunnerData(cardTID, statTID);
        }

        // 선수 교체
        public static Result OnSend_R_SEASON_INGAME_PLAYER_CHANGE(FieldType fieldType, List<ChangeData> listData)
        {
            // Delegates to the shared in-game change sender with the season protocol type.
            return OnSend_R_INGAME_PLAYER_CHANGE(PROTOCOL_TYPE.R_SEASON_INGAME_PLAYER_CHANGE, fieldType, listData);
        }

        public static Result OnRecv_A_SEASON_INGAME_PLAYER_CHANGE(PacketRead reader)
        {
            // Delegates to the shared reader, which handles the unlock for the season protocol
            // type.
            return OnRead_A_INGAME_PLAYER_CHANGE(PROTOCOL_TYPE.R_SEASON_INGAME_PLAYER_CHANGE, reader);
        }

        // 이닝 교체
        public static Result OnSend_R_SEASON_INGAME_INNING_CHANGE()
        {
            // Delegates to the shared inning-change sender with the season protocol type.
            return OnSend_R_INGAME_INNING_CHANGE(PROTOCOL_TYPE.R_SEASON_INGAME_INNING_CHANGE);
        }

        public static Result OnRecv_A_SEASON_INGAME_INNING_CHANGE(PacketRead reader)
        {
            return OnRead_A_INGAME_INNING_CHANGE(PROTOCOL_TYPE.R_SEASON_INGAME_INNING_CHANGE, reader);
        }

        // 게임 진행 턴 통보 (지시권을 상대에게 넘김)
        public static Result OnSend_N_SEASON_INGAME_TURNEND()
        {
            // the missions' progress is kept with the turn, for the game resumed
            seasonMgr.scheduleMgr.matchDataMgr.OverLayDBInGameMission((int)InGameMissionDB.Flag.Season);
            return OnSend_N_INGAME_TURNEND(PROTOCOL_TYPE.N_SEASON_INGAME_TURNEND);
        }

        // 볼넷, 사구, 삼진이 나왔을 경우 Hold Mode를 끝냄 (지시권을 가지고 넘김)
        public static Result OnSend_N_SEASON_INGAME_HOLDCONDITION(FieldType fieldType)
        {
            // Delegates with the season protocol type and the side whose hold mode ends.
            return OnSend_N_INGAME_HOLDCONDITION(PROTOCOL_TYPE.N_SEASON_INGAME_HOLDCONDITION, fieldType);
        }

        public static Result OnSend_N_SEASON_INGAME_PLAYTYPE_CHANGE(PlayType playType)
        {
            // The play type is converted to its byte form with Season.ConvertPlayTypeToByte before
            // delegating.
            return OnSend_N_INGAME_PLAYTYPE_CHANGE(PROTOCOL_TYPE.N_SEASON_INGAME_PLAYTYPE_CHANGE, Season.ConvertPlayTypeToByte(playType));
        }

        public static Result OnSend_N_SEASON_INGAME_SKIPPED()
        {
            // Delegates to the shared highlight-skip notifier with the season highlight protocol
            // type.
            return OnSend_N_INGAME_HIGHLIGHT_SKIPPED(PROTOCOL_TYPE.N_SEASON_HIGHLIGHT_INGAME_SKIPPED);
        }

        /// <summary>
        /// How many round results a match end reports: the other teams' games, up to the first
        /// invalid result, where the writing loop stops.
        /// </summary>
        static int CountReportedResults(MatchPlaying matchPlaying, int userTeamTID)
        {
            int count = 0;
            foreach (var item in matchPlaying.roundMatches)
            {
                // Stops at the same invalid entry as the writing loop, so the count and the
                // written entries end together.
                if (item.matchResult.isValid == false)
                    break;
                // The writing loop skips by comparing away and home IDs directly. The count stays
                // right only while IsMatchTeam gives the same answer as that test.
                if (item.matchInfo.IsMatchTeam(userTeamTID) == false)
                    count++;
            }
            return count;
        }

        // 경기 종료
        public static Result OnSend_R_SEASON_MATCH_END()
        {
            // The pennant race and matchPlaying must exist and the round must be over. Otherwise
            // the method logs and returns 1001 before locking, so nothing stays locked.
            ScheduleManager schedMgr = seasonMgr.scheduleMgr;
            if (schedMgr.pennantRace == null || schedMgr.pennantRace.matchPlaying == null || !schedMgr.pennantRace.matchPlaying.IsRoundEnd())
            {
                Debug.LogError("!!!--ERROR--!!!");
                return new Result((ushort)0, (ushort)1001);
            }

            if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_MATCH_END) == false)
                return Result.Locked;

            WaitingUI.Active(true);

            // This request is AES-encrypted and goes through NetworkManager.Inst, while the other
            // requests here use netMgr with no encryption.
            PacketWriter writer = NetworkManager.Inst.PacketEx(PROTOCOL_TYPE.R_SEASON_MATCH_END, PACKET_ENCRYPT_TYPE.pET_AES);

            MatchPlaying matchPlaying = schedMgr.pennantRace.matchPlaying;

            int mvpPlayerTID = 0;

            // The MVP is reported only when it belongs to the user's team; otherwise 0 is sent.
            if ((matchPlaying.mvpRecord) != null && (matchPlaying.mvpRecord.teamTID == schedMgr.userTeamTID))
            {
                mvpPlayerTID = matchPlaying.mvpRecord.cardTID;
            }

            // Body order: MVP card TID as Int32, the count byte, then the entries.
            writer.Serialize(mvpPlayerTID);

            int userTeamTID = seasonMgr.userTeamTID;

            // The count byte is the number of entries actually written, because the loop skips
            // the user's own match. Example: 5 round matches give a count of 4 and four
            // entries. If an entry fails isValid, the loop stops early and the count covers only
            // the entries before it.
            writer.Serialize((byte)CountReportedResults(matchPlaying, userTeamTID));
            foreach (var item in matchPlaying.roundMatches)
            {
                if (item.matchResult.isValid == false)
                {
                    Debug.LogError("!!!--ERROR--!!!");
                    break;
                }

                if (item.matchInfo.awayTeamID == userTeamTID || item.matchInfo.homeTeamID == userTeamTID)
                    continue;

                // Each entry is away and home team IDs, both scores as ushort, then away and home
                // starter TIDs.
                writer.Serialize(item.matchInfo.awayTeamID);
                writer.Serialize(item.matchInfo.homeTeamID);
                writer.Serialize((ushort)item.matchResult.awayScore);
                writer.Serialize((ushort)item.matchResult.homeScore);
                writer.Serialize(item.matchResult.awayStarterTID);
                writer.Serialize(item.matchResult.homeStarterTID);
            }

            if (writer.SendPacketEx(false) == false)
                return Result.Failed;
            else
                return Result.OK;
        }
    }
}
