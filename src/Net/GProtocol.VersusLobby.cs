/*
 * Client-side handlers for the versus lobby, record, queue and highlight-match messages of the
 * game server protocol. Each OnSend method takes the lock for its PROTOCOL_TYPE through
 * Packet.Lock and returns Result.Locked without sending if that fails. Otherwise it shows the
 * waiting UI, serializes its arguments and sends, returning Failed when SendPacketEx reports
 * failure. Each OnRecv_A method first releases the same lock and hides the waiting UI, then builds
 * a Result from the reader, and reads the payload only when isOK, in a fixed field order, into the
 * shared myClubMgr state or into out parameters. Where a type byte picks the target, Action
 * selects versus.action and every other value selects versus.highlight.
 */
using System;
using UnityEngine;

namespace Net
{
    public static partial class GProtocol
    {
        #region Highlight

        /// <summary>
        /// Parses the lobby answer: season and continue flags, rank and win/draw/loss counts, then
        /// per-player season records, recent opponents and placement matches, in that order. The
        /// ref outputs type and seasonUpdate are written only when the result is OK and the
        /// selected VersusInfo is not null. isMatchContinue is written whenever the result is OK.
        /// </summary>
        public static Result OnRecv_A_VERSUS_LOBBY_INFO(PacketRead reader, ref Byte type, ref Byte seasonUpdate, ref bool isMatchContinue)
        {
            // The lock is released before the result is checked, so a failed answer still frees
            // the protocol for the next request.
            Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_LOBBY_INFO);

            WaitingUI.Active(false);

            // Result consumes the status part of the packet from the reader. Every read below
            // depends on that position, so it must stay the first read.
            Result result = new Result(reader);

            if (result.isOK)
            {
                Byte currSeasonUpdate = reader.ReadByte();
                Byte currContinue = reader.ReadByte();
                int  currSeasonNo = reader.ReadInt32();
                byte currType = reader.ReadByte();
                int  curRank  = reader.ReadInt32();
                int  rankPoint = reader.ReadInt32();
                // These two Int32 fields are read and discarded only so that the reader stays
                // aligned with the packet layout.
                reader.ReadInt32();
                reader.ReadInt32();
                int  winCount  = reader.ReadInt32();
                int  drawCount = reader.ReadInt32();
                int  loseCount = reader.ReadInt32();

                // Five more Int32 fields are skipped for the same alignment reason before the
                // player blocks.
                reader.ReadInt32();
                reader.ReadInt32();
                reader.ReadInt32();
                reader.ReadInt32();
                reader.ReadInt32();

                // Scratch buffer that is reused for every pitcher and batter entry. Its length is
                // the pitcher record count, and each value arrives as Int16 and is widened to int.
                int[] arr = new int[(int)PitcherRecord.Type.RecordMax];
                // The club's team TID is read once and passed to every season record created
                // below.
                int currTeamTID = myClubMgr.teamTID;

                // Only the byte value 1 counts as continuing. For example, 0 or 2 both give false.
                isMatchContinue = (currContinue == 1);

                int currAccountSeasonNo = (int)currSeasonNo;

                // The season number is handed to versus before any record is rebuilt.
                myClubMgr.versus.OnSeasonNo(currAccountSeasonNo);

                // The selection is made by comparing with Action, so an unknown type byte also
                // lands in highlight.
                MyClub.VersusInfo info = (currType != (byte)MyClub.VersusType.Action) ? myClubMgr.versus.highlight : myClubMgr.versus.action;
                                
                // When info is null the rest of the payload is left unread, and type and
                // seasonUpdate keep the caller's values.
                if (info != null)
                {
                    info.SetCurrRank((int)curRank, (int)rankPoint);
                    info.SetContinue(currContinue);
                    info.record.winCount = winCount;
                    info.record.drawCount = drawCount;
                    info.record.loseCount = loseCount;

                    // Clears earlier season records (the UID lists and the players' records) before
                    // the pitcher and batter blocks rebuild them. The win, draw and loss counts set
                    // just above are assigned before this call.
                    info.record.Reset();
                    info.ResetSeasonRecord();

                    // The pitcher count is one byte, so at most 255 entries follow. Each entry is
                    // an Int32 UID followed by the pitcher record count of Int16 values.
                    Byte pitcherLen = reader.ReadByte();

                    // The values are read before the roster lookup, so the reader advances the
                    // same amount whether or not the card is found.
                    for (int i = 0; i < pitcherLen; i++)
                    {
                        int pitcherUID = reader.ReadInt32();

                        for (int j = 0; j < (int)PitcherRecord.Type.RecordMax; j++)
                        {
                            arr[j] = (int)reader.ReadInt16();
                        }

                        // The UID is looked up in the club roster. A record is created only for
                        // cards found there.
                        PlayerBase player = myClubMgr.roster.FindCard(pitcherUID);

                        if (player != null)
                        {
                            // The record is created for this card and team, then filled in enum
                            // order, so arr[0] goes to the first PitcherRecord.Type value, and so
                            // on.
                            PitcherRecord rec = info.MakePitcherSeasonRecord(player.cardUID, player.cardTID, currTeamTID);

                            for (int j = 0; j < (int)PitcherRecord.Type.RecordMax; j++)
                            {
                                rec.SetRecord((PitcherRecord.Type)j, arr[j]);
                            }

                            rec.SetBaseInfo((int)player.mainPosition);
                        }

                        // The UID is appended even when the roster had no card, so
                        // lstSeasonPitcherUID can hold UIDs with no matching season record.
                        info.record.lstSeasonPitcherUID.Add(pitcherUID);
                    }

                    // The batter block uses the same layout as the pitcher block: a byte count,
                    // then a UID and values per entry.
                    Byte batterLen = reader.ReadByte();
                    for (int i = 0; i < batterLen; i++)
                    {
                        int batterUID = reader.ReadInt32();

                        // The number of Int16 values read per batter follows the pitcher record
                        // count, matching the layout used in the pitcher loop.
                        for (int j = 0; j < (int)PitcherRecord.Type.RecordMax; j++)
                        {
                            arr[j] = (int)reader.ReadInt16();
                        }

                        PlayerBase player = myClubMgr.roster.FindCard(batterUID);

                        if (player != null)
                        {
                            BatterRecord rec = info.MakeBatterSeasonRecord(player.cardUID, player.cardTID, currTeamTID);

                            // Values are copied from arr in BatterRecord enum order, starting at
                            // index 0.
                            for (int j = 0; j < (int)BatterRecord.Type.RecordMax; j++)
                            {
                                rec.SetRecord((BatterRecord.Type)j, arr[j]);
                            }


                            rec.SetBaseInfo((int)player.mainPosition);
                        }

                        // As with pitchers, the batter UID is listed whether or not a record was
                        // made.
                        info.record.lstSeasonBatterUID.Add(batterUID);
                    }

                    // Each recent-opponent entry is stored at slot i in the order received. The
                    // call that follows reorders them by time.
                    byte recentTeamLength = reader.ReadByte();

                    for (int i = 0; i < recentTeamLength; i++)
                    {
                        byte  recentResult = reader.ReadByte();

                        int winRecord = reader.ReadInt32();
                        int drawRecord = reader.ReadInt32();
                        int lossRecord = reader.ReadInt32();
                        var title = reader.ReadString();
                        var   teamEmblemTID = reader.ReadInt16();
                        var   baseEmblemTID = reader.ReadInt16();
                        var   countryCode   = reader.ReadByte();
                        int getPoint = reader.ReadInt32();
                        double recordDate   = reader.ReadDouble();

                        // getPoint is not a constructor argument, so it is set on the team object
                        // right after construction.
                        MyClub.VersusRecentTeam teamRecentRec = new MyClub.VersusRecentTeam(drawRecord, lossRecord, title, 0, (int)countryCode, (int)teamEmblemTID, (int)baseEmblemTID, recentResult, recordDate);
                        teamRecentRec.team.getPoint = getPoint;
                        // The slot index comes from the packet order, so a later entry with the
                        // same i would overwrite an earlier one.
                        info.SetRecentRecordTeamInfo(i, teamRecentRec);
                    }

                    // 최근경기 정렬
                    info.OnSortRecentRecordByTime();

                    // Placement results follow as a byte count of entries, each holding match
                    // number, result, opponent TID and the two scores.
                    Byte placementMatchLength = reader.ReadByte();
                    for(int i = 0; i < placementMatchLength; i++)
                    {
                        var matchNo   = reader.ReadInt32();
                        var matchResult = reader.ReadByte();
                        var oppTeamID = reader.ReadInt32();
                        var awayScore = reader.ReadInt16();
                        var homeScore = reader.ReadInt16();

                        var data        = new MyClub.PlacementMatch.Data();
                        data.matchNo    = matchNo;
                        data.result     = matchResult;
                        data.opTeamTID  = oppTeamID;
                        data.awayScore  = awayScore;
                        data.homeScore  = homeScore;

                        // matchNo is 1-based, so match 1 is stored at index 0. Results are stored
                        // per info.type, keeping highlight and action placements apart.
                        myClubMgr.placementMatchRec.Set(info.type, matchNo - 1, data);
                    }

                    // The outputs are assigned only after the whole payload has been read.
                    type = currType;
                    seasonUpdate = currSeasonUpdate;
                }
            }

            return result;
        }

        /// <summary>
        /// Handles a server-pushed season reward. No lock is released, no waiting UI is touched and
        /// no Result is read from the packet, so the payload starts directly with the type byte and
        /// the method always returns OK.
        /// </summary>
        public static Result OnRecv_E_VERSUS_SEASON_REWARD(PacketRead reader, out MyClubVersusSeasonReward reward)
        {
            // A fresh reward object is created on every call and assigned to the out parameter
            // before any read.
            reward = new MyClubVersusSeasonReward();

            reward.type = (MyClub.VersusType)reader.ReadByte();

            // The reward list is a byte count followed by pairs of an Int32 item id and an Int64
            // value.
            Byte reward_size = reader.ReadByte();
            for (int i = 0; i < reward_size; ++i)
            {
                int itemId      = reader.ReadInt32();
                long itemValue  = reader.ReadInt64();
                reward.lstReward.Add(new ItemUnit(itemId, itemValue));
            }

            reward.seasonIdx = reader.ReadInt32();
            reward.newRankPoint = reader.ReadInt32();
            reward.newRank = reader.ReadInt32();
            reward.gradePoint = reader.ReadInt32();

            reward.rank = reader.ReadInt32();
            reward.strikeOutCount = reader.ReadInt32();
            reward.strikeOutRank = reader.ReadInt32();
            reward.homerunCount = reader.ReadInt32();
            reward.homerunRank = reader.ReadInt32();
            reward.succesiveCount = reader.ReadInt32();
            reward.succesiveRank = reader.ReadInt32();

            // Here the branch tests for Action directly, so any other type value updates the
            // highlight rank.
            if (reward.type == MyClub.VersusType.Action)
            {
                myClubMgr.versus.action.curRank.SetRank((Byte)reward.type, reward.newRank, reward.newRankPoint);
            }
            else
            {
                myClubMgr.versus.highlight.curRank.SetRank((Byte)reward.type, reward.newRank, reward.newRankPoint);
            }

            return Result.OK;
        }

        /// <summary>
        /// Requests one page of match history for a versus type. The type goes as a byte and the
        /// page as an Int32.
        /// </summary>
        public static Result OnSend_R_VERSUS_RECORD_MATCH_HISTORY(Byte versusType, int page)
        {
            if (false == Packet.Lock(PROTOCOL_TYPE.R_VERSUS_RECORD_MATCH_HISTORY))
                return Result.Locked;

            WaitingUI.Active(true);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_VERSUS_RECORD_MATCH_HISTORY);

            writer.Serialize(versusType);
            writer.Serialize(page);

            return (!writer.SendPacketEx()) ? Result.Failed : Result.OK;
        }

        /// <summary>
        /// Parses a page of team match history. versusType is written only when the result is OK.
        /// </summary>
        public static Result OnRecv_A_VERSUS_RECORD_MATCH_HISTORY(PacketRead reader, ref Byte versusType)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_RECORD_MATCH_HISTORY);

            WaitingUI.Active(false);

            Result result = new Result(reader);

            if(result.isOK)
            {
                versusType = reader.ReadByte();

                MyClub.VersusInfo info = (versusType != (byte)MyClub.VersusType.Action) ? myClubMgr.versus.highlight : myClubMgr.versus.action;

                if(info != null)
                {
                    // The page number comes from the payload. The last-page flag comes from the
                    // return code, since an OK result can still carry S_PAGE_IS_LASTPAGE.
                    info.record.teamSeasonRecordPage        = reader.ReadInt32();
                    info.record.isTeamSeasonRecordMaxPage   = (ReturnCode.S_PAGE_IS_LASTPAGE == result.returnCode);

                    // The record list is cleared before filling, so each answer replaces the
                    // previous page instead of appending to it.
                    info.ClearTeamSeasonRecord();

                    byte recordSize = reader.ReadByte();

                    // Each entry is read as result, three counts, opponent title, two emblem TIDs,
                    // country code, point and date, in that order.
                    for (int recordIdx = 0; recordIdx < recordSize; recordIdx++)
                    {
                        MyClub.VersusRecentRecord record = new MyClub.VersusRecentRecord();

                        byte cardResult     = reader.ReadByte();
                        int  winCount       = reader.ReadInt32();
                        int  drawCount      = reader.ReadInt32();
                        int  loseCount      = reader.ReadInt32();
                        var  opponentTitle  = reader.ReadString();
                        var  teamEmblemTID  = reader.ReadInt16();
                        var  baseEmblemTID  = reader.ReadInt16();
                        var  countryCode    = reader.ReadByte();
                        int point           = reader.ReadInt32();
                        double recordDate   = reader.ReadDouble();

                        MyClub.VersusRecentTeam teamRecentRec = new MyClub.VersusRecentTeam(drawCount, loseCount, opponentTitle, 0, (int)countryCode, (int)teamEmblemTID, (int)baseEmblemTID, cardResult, recordDate);
                        // getPoint is set after construction because the constructor does not take
                        // it.
                        teamRecentRec.team.getPoint = point;
                        record.SetTeamInfo(teamRecentRec); // 팀전적

                        info.AddTeamSeasonRecord(record);
                    }
                    // Sorting runs once, after all entries of the page have been added.
                    info.OnSortTeamSeasonRecord();
                }
            }

            return result;
        }

        /// <summary>
        /// Sends a team record request carrying only the type byte.
        /// </summary>
        public static Result OnSend_R_VERSUS_RECORD_TEAM(Byte btType)
        {
            if (false == Packet.Lock(PROTOCOL_TYPE.R_VERSUS_RECORD_TEAM))
                return Result.Locked;

            WaitingUI.Active(true);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_VERSUS_RECORD_TEAM);

            writer.Serialize(btType);

            return (!writer.SendPacketEx()) ? Result.Failed : Result.OK;
        }

        /// <summary>
        /// Only the status is read for this answer; the OK branch parses no payload fields.
        /// </summary>
        public static Result OnRecv_A_VERSUS_RECORD_TEAM(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_RECORD_TEAM);

            WaitingUI.Active(false);

            Result result = new Result(reader);

            if (result.isOK)
            {
            }

            return result;
        }

        /// <summary>
        /// Sends a player record request carrying only the type byte.
        /// </summary>
        public static Result OnSend_R_VERSUS_RECORD_PLAYER(Byte btType)
        {
            if (false == Packet.Lock(PROTOCOL_TYPE.R_VERSUS_RECORD_PLAYER))
                return Result.Locked;

            WaitingUI.Active(true);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_VERSUS_RECORD_PLAYER);

            writer.Serialize(btType);

            return (!writer.SendPacketEx()) ? Result.Failed : Result.OK;
        }

        /// <summary>
        /// Only the status is read for this answer; no payload is parsed.
        /// </summary>
        public static Result OnRecv_A_VERSUS_RECORD_PLAYER(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_RECORD_PLAYER);

            WaitingUI.Active(false);

            Result result = new Result(reader);

            if (result.isOK)
            {
            }

            return result;
        }

        /// <summary>
        /// Requests the all-time totals for one versus type, sent as a single byte.
        /// </summary>
        public static Result OnSend_R_VERSUS_RECORD_TOTAL(Byte btType)
        {
            if (false == Packet.Lock(PROTOCOL_TYPE.R_VERSUS_RECORD_TOTAL))
                return Result.Locked;

            WaitingUI.Active(true);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_VERSUS_RECORD_TOTAL);

            writer.Serialize(btType);

            return (!writer.SendPacketEx()) ? Result.Failed : Result.OK;
        }

        /// <summary>
        /// Parses all-time totals: combined team totals, per-season team totals, then per-player
        /// pitcher and batter totals.
        /// </summary>
        public static Result OnRecv_A_VERSUS_RECORD_TOTAL(PacketRead reader, out Byte versusType)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_RECORD_TOTAL);

            WaitingUI.Active(false);

            // versusType is set to 0 up front so the out parameter has a value when the result is
            // not OK.
            versusType  = 0;
            Result result = new Result(reader);

            if (result.isOK)
            {
                versusType      = reader.ReadByte();

                // Action selects versus.action; any other type byte selects versus.highlight.
                MyClub.VersusInfo info = (versusType != (byte)MyClub.VersusType.Action) ? myClubMgr.versus.highlight : myClubMgr.versus.action;
                int[] arr           = new int[(int)PitcherRecord.Type.RecordMax];
                int currTeamTID     = myClubMgr.teamTID;

                // Both collections are cleared before the reads, so the totals are rebuilt from
                // this packet alone.
                info.record.teamTotalRecords.Clear();
                info.record.teamTotalAllRecords.Clear();

                ///// 통합 데이터
                info.record.teamTotalAllRecords.win             = reader.ReadInt32();
                info.record.teamTotalAllRecords.draw            = reader.ReadInt32();
                info.record.teamTotalAllRecords.lose            = reader.ReadInt32();
                info.record.teamTotalAllRecords.maxSuccessive   = reader.ReadInt32();

                // Unlike the lobby season records, every total value here is an Int32. The record
                // starts from zeroed constructor arguments and is filled in enum order.
                info.record.teamTotalAllRecords.pitcherRec = new PitcherRecord(0, 0, 0);

                for (int j = 0; j < (int)PitcherRecord.Type.RecordMax; j++)
                {
                    info.record.teamTotalAllRecords.pitcherRec.SetRecord((PitcherRecord.Type)j, (int)reader.ReadInt32());
                }

                info.record.teamTotalAllRecords.batterRec = new BatterRecord(0, 0, 0);

                // The batter totals are read in a loop bounded by the pitcher record count, like
                // the player loops in the lobby handler.
                for (int j = 0; j < (int)PitcherRecord.Type.RecordMax; j++)
                {
                    info.record.teamTotalAllRecords.batterRec.SetRecord((BatterRecord.Type)j, (int)reader.ReadInt32());
                }

                // Per-season entries: a byte count, then for each entry the season index,
                // win/draw/lose, max successive, and the pitcher and batter value blocks. They are
                // added in packet order.
                byte recordSize = reader.ReadByte();

                for (int i = 0; i < recordSize; i++)
                {
                    MyClub.VersusSeasonRecord records = new MyClub.VersusSeasonRecord();

                    records.seasonIdx = reader.ReadInt32();
                    records.win = reader.ReadInt32();
                    records.draw = reader.ReadInt32();
                    records.lose = reader.ReadInt32();
                    records.maxSuccessive = reader.ReadInt32();

                    records.pitcherRec = new PitcherRecord(0, 0, 0);

                    for (int j = 0; j < (int)PitcherRecord.Type.RecordMax; j++)
                    {
                        records.pitcherRec.SetRecord((PitcherRecord.Type)j, (int)reader.ReadInt32());
                    }

                    records.batterRec = new BatterRecord(0, 0, 0);

                    for (int j = 0; j < (int)PitcherRecord.Type.RecordMax; j++)
                    {
                        records.batterRec.SetRecord((BatterRecord.Type)j, (int)reader.ReadInt32());
                    }

                    info.record.teamTotalRecords.Add(records);
                }

                // Called after the team totals and before the per-player total records are created
                // from the next block.
                info.ResetTotalRecord();

                // 투수 통합
                byte pitcherLen = reader.ReadByte();

                // Same pattern as the lobby season loop, except that values are Int32 and the
                // records are totals. Values are read before the roster lookup to keep the reader
                // aligned.
                for (int i = 0; i < pitcherLen; i++)
                {
                    int pitcherUID  = reader.ReadInt32();

                    for (int j = 0; j < (int)PitcherRecord.Type.RecordMax; j++)
                    {
                        arr[j] = (int)reader.ReadInt32();
                    }

                    PlayerBase player = myClubMgr.roster.FindCard(pitcherUID);

                    if (player != null)
                    {
                        PitcherRecord rec   = info.MakePitcherTotalRecord(player.cardUID, player.cardTID, currTeamTID);

                        for (int j = 0; j < (int)PitcherRecord.Type.RecordMax; j++)
                        {
                            rec.SetRecord((PitcherRecord.Type)j, arr[j]);
                        }

                        rec.SetBaseInfo((int)player.mainPosition);
                    }

                    // The UID is appended even when no record was made for it.
                    info.record.lstTotalPitcherUID.Add(pitcherUID);
                }

                // The batter totals follow with the same layout: a byte count, then a UID and
                // Int32 values per entry.
                byte batterLen = reader.ReadByte();
                for (int i = 0; i < batterLen; i++)
                {
                    int batterUID = reader.ReadInt32();

                    for (int j = 0; j < (int)PitcherRecord.Type.RecordMax; j++)
                    {
                        arr[j] = (int)reader.ReadInt32();
                    }

                    PlayerBase player = myClubMgr.roster.FindCard(batterUID);

                    if (player != null)
                    {
                        BatterRecord rec    = info.MakeBatterTotalRecord(player.cardUID, player.cardTID, currTeamTID);

                        for (int j = 0; j < (int)BatterRecord.Type.RecordMax; j++)
                        {
                            rec.SetRecord((BatterRecord.Type)j, arr[j]);
                        }


                        rec.SetBaseInfo((int)player.mainPosition);
                    }

                    // As with pitchers, the batter UID is listed whether or not the roster had the
                    // card.
                    info.record.lstTotalBatterUID.Add(batterUID);
                }
            }

            return result;
        }

        /// <summary>
        /// Joins the action queue, sending the inning and try count as two bytes in that order.
        /// </summary>
        public static Result OnSend_R_VERSUS_ACTION_Q_JOIN(Byte inning, Byte btTryCount)
        {
            if (false == Packet.Lock(PROTOCOL_TYPE.R_VERSUS_ACTION_Q_JOIN))
                return Result.Locked;

            WaitingUI.Active(true);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_VERSUS_ACTION_Q_JOIN);

            writer.Serialize(inning);
            writer.Serialize(btTryCount);

            return (!writer.SendPacketEx()) ? Result.Failed : Result.OK;
        }
        /// <summary>
        /// Only the status is read for this answer.
        /// </summary>
        public static Result OnRecv_A_VERSUS_ACTION_Q_JOIN(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_ACTION_Q_JOIN);

            WaitingUI.Active(false);

            Result result = new Result(reader);

            if (result.isOK)
            {
            }

            return result;
        }

        /// <summary>
        /// Sends a continue request with an empty body; the header alone identifies it.
        /// </summary>
        public static Result OnSend_R_VERSUS_ACTION_Q_MATCH_CONTINUE()
        {
            if (false == Packet.Lock(PROTOCOL_TYPE.R_VERSUS_ACTION_Q_MATCH_CONTINUE))
                return Result.Locked;

            WaitingUI.Active(true);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_VERSUS_ACTION_Q_MATCH_CONTINUE);
            
            return (!writer.SendPacketEx()) ? Result.Failed : Result.OK;
        }


        /// <summary>
        /// On OK, reads the game number, server address and port, then connects to that server.
        /// </summary>
        public static Result OnRecv_A_VERSUS_ACTION_Q_MATCH_CONTINUE(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_ACTION_Q_MATCH_CONTINUE);

            WaitingUI.Active(false);

            Result result = new Result(reader);

            if (result.isOK)
            {
                int gameNo = reader.ReadInt32();
                string ip = reader.ReadStringA();
                // The port is sent as Int16 and cast to ushort, which keeps the bit pattern. For
                // example, -25536 becomes 40000.
                ushort port = (ushort)reader.ReadInt16();

                // The game number is stored before connecting, so it is already in place when the
                // connect callback runs.
                myClubMgr.versus.matchDataMgr.setInfo.gameNo = gameNo;

                // The address must be updated before ConnectToServerEx, because the connect call
                // only names the server type.
                netMgr.UpdateAddress(SERVER_TYPE.ASERVER, ip, port);

                // The ?? assignment creates the OnConnectResult_MyClub callback delegate only when
                // the cached field is null, and reuses it on later calls.
                netMgr.ConnectToServerEx(kh ?? (kh = new NetworkCallBack.OnConnectResult(OnConnectResult_MyClub)), SERVER_TYPE.ASERVER);
            }

            return result;
        }

        /// <summary>
        /// Cancels queueing for the given versus type, with the enum sent as a byte.
        /// </summary>
        public static Result OnSend_R_VERSUS_Q_CANCEL(MyClub.VersusType type)
        {
            if (false == Packet.Lock(PROTOCOL_TYPE.R_VERSUS_Q_CANCEL))
                return Result.Locked;

            WaitingUI.Active(true);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_VERSUS_Q_CANCEL);

            writer.Serialize((byte)type);

            return (!writer.SendPacketEx()) ? Result.Failed : Result.OK;
        }

        /// <summary>
        /// Only the status is read for this answer.
        /// </summary>
        public static Result OnRecv_A_VERSUS_Q_CANCEL(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_Q_CANCEL);

            WaitingUI.Active(false);

            Result result = new Result(reader);

            if (result.isOK)
            {
            }

            return result;
        }

        /// <summary>
        /// Requests an action queue extension with an empty body.
        /// </summary>
        public static Result OnSend_R_VERSUS_ACTION_Q_EXTEND()
        {
            if (false == Packet.Lock(PROTOCOL_TYPE.R_VERSUS_ACTION_Q_EXTEND))
                return Result.Locked;

            WaitingUI.Active(true);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_VERSUS_ACTION_Q_EXTEND);

            return (!writer.SendPacketEx()) ? Result.Failed : Result.OK;
        }

        /// <summary>
        /// extendGradeTID stays 0 unless the result is OK, and then it takes the Int32 from the
        /// payload.
        /// </summary>
        public static Result OnRecv_A_VERSUS_ACTION_Q_EXTEND(PacketRead reader, out int extendGradeTID)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_ACTION_Q_EXTEND);

            WaitingUI.Active(false);
            extendGradeTID = 0;

            Result result = new Result(reader);

            if (result.isOK)
            {
                extendGradeTID = reader.ReadInt32();
            }

            return result;
        }

        /// <summary>
        /// Requests a highlight queue extension with an empty body.
        /// </summary>
        public static Result OnSend_R_VERSUS_HIGHLIGHT_Q_EXTEND()
        {
            if (false == Packet.Lock(PROTOCOL_TYPE.R_VERSUS_HIGHLIGHT_Q_EXTEND))
                return Result.Locked;

            WaitingUI.Active(true);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_VERSUS_HIGHLIGHT_Q_EXTEND);

            return (!writer.SendPacketEx()) ? Result.Failed : Result.OK;
        }

        /// <summary>
        /// Only the status is read for this answer.
        /// </summary>
        public static Result OnRecv_A_VERSUS_HIGHLIGHT_Q_EXTEND(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_HIGHLIGHT_Q_EXTEND);

            WaitingUI.Active(false);

            Result result = new Result(reader);

            if (result.isOK)
            {
            }

            return result;
        }


        /// <summary>
        /// Joins the highlight queue, sending the retry count as one byte.
        /// </summary>
        public static Result OnSend_R_VERSUS_HIGHLIGHT_Q_JOIN(byte RetryCount)
        {
            if (false == Packet.Lock(PROTOCOL_TYPE.R_VERSUS_HIGHLIGHT_Q_JOIN))
                return Result.Locked;

            WaitingUI.Active(true);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_VERSUS_HIGHLIGHT_Q_JOIN);

            writer.Serialize(RetryCount);

            return (!writer.SendPacketEx()) ? Result.Failed : Result.OK;
        }
        /// <summary>
        /// Builds a complete highlight match from the answer. It reads both teams, their player
        /// lists, staff, recent records and season player records into a DataLoader, applies them
        /// to matchDataMgr, then stores a summary as versus.highlight.matchInfo.
        /// </summary>
        public static Result OnRecv_A_VERSUS_HIGHLIGHT_Q_JOIN(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_HIGHLIGHT_Q_JOIN);

            WaitingUI.Active(false);

            Result result = new Result(reader);

            if (result.isOK)
            {
                // An OK result with the matching-fail code carries no match payload. Nothing is
                // read, and highlight.matchInfo keeps its previous value.
                if (result.returnCode != ReturnCode.S_VERSUS_HIGHLIGHT_MATCHING_FAIL)
                {
                    Match.DataLoader dataLoader = new Match.DataLoader();
                    Match.GameLoader gameLoader = new Match.GameLoader();
                    MyClub.VersusMatchInfo matchInfo = new MyClub.VersusMatchInfo(MyClub.VersusType.Highlight);

                    {
                        Byte fieldType  = reader.ReadByte();
                        int stadiumTID  = reader.ReadInt32();
                        int awayWaitTime = reader.ReadInt32();
                        int homeWaitTime = reader.ReadInt32();

                        Byte isContinue = reader.ReadByte();

                        // A field type of 0 decides which team's list each of the two
                        // recent-record blocks below is added to.
                        bool baserunningSetting = (fieldType == 0);

                        int awayRank = 0;
                        int awayRankPoint = 0;
                        int homeRank = 0;
                        int homeRankPoint = 0;
                        int away_headCoach = 0;
                        int home_headCoach = 0;

                        int away_SP_POSSIBLE = 0;
                        int away_SP_CONTINUOUS = 0;
                        int away_SP_PECULIAR = 0;
                        int home_SP_POSSIBLE = 0;
                        int home_SP_CONTINUOUS = 0;
                        int home_SP_PECULIAR = 0;

                        {
                            // Each team block is read as user ID, name, team TID, uniform TID,
                            // three SP values, emblem, country, starter, rank and rank point, away
                            // first and then home.
                            dataLoader.awayTeamData.userID = reader.ReadInt32();
                            dataLoader.awayTeamData.teamName = reader.ReadString();
                            dataLoader.awayTeamData.teamTID = reader.ReadInt32();
                            dataLoader.awayTeamData.teamUniformTID = reader.ReadInt32();
                            away_SP_POSSIBLE = reader.ReadInt32();
                            away_SP_CONTINUOUS = reader.ReadInt32();
                            away_SP_PECULIAR = reader.ReadInt32();
                            dataLoader.awayTeamData.emblemTID = reader.ReadInt32();
                            dataLoader.awayTeamData.countryCode = reader.ReadByte();
                            // The team is marked as the user's own when its user ID equals the
                            // logged-in account ID.
                            dataLoader.awayTeamData.isUserTeam = (dataLoader.awayTeamData.userID == userInfo.accountID);
                            dataLoader.awayTeamData.starter = reader.ReadByte();
                            awayRank = reader.ReadInt32();
                            awayRankPoint = reader.ReadInt32();

                            // A uniform TID of 0 falls back to the team table's uniform. If the
                            // table has no row for the team, it stays 0.
                            if (dataLoader.awayTeamData.teamUniformTID == 0)
                            {
                                TeamListData teamData = TeamListTBL.GetData(dataLoader.awayTeamData.teamTID);
                                if (teamData != null)
                                {
                                    dataLoader.awayTeamData.teamUniformTID = teamData.teamUniform;
                                }
                            }

                            dataLoader.homeTeamData.userID = reader.ReadInt32();
                            dataLoader.homeTeamData.teamName = reader.ReadString();
                            dataLoader.homeTeamData.teamTID = reader.ReadInt32();
                            dataLoader.homeTeamData.teamUniformTID = reader.ReadInt32();
                            home_SP_POSSIBLE = reader.ReadInt32();
                            home_SP_CONTINUOUS = reader.ReadInt32();
                            home_SP_PECULIAR = reader.ReadInt32();
                            dataLoader.homeTeamData.emblemTID = reader.ReadInt32();
                            dataLoader.homeTeamData.countryCode = reader.ReadByte();
                            dataLoader.homeTeamData.isUserTeam = (dataLoader.homeTeamData.userID == userInfo.accountID);
                            dataLoader.homeTeamData.starter = reader.ReadByte();
                            homeRank = reader.ReadInt32();
                            homeRankPoint = reader.ReadInt32();

                            if (dataLoader.homeTeamData.teamUniformTID == 0)
                            {
                                TeamListData teamData = TeamListTBL.GetData(dataLoader.homeTeamData.teamTID);
                                if (teamData != null)
                                {
                                    dataLoader.homeTeamData.teamUniformTID = teamData.teamUniform;
                                }
                            }
                        }

                        // The player lists are read away first (index 0) and then home, matching
                        // the packet order.
                        for (int fieldIdx = 0; fieldIdx < 2; ++fieldIdx)
                        {
                            if (fieldIdx == 1) OnRead_A_MATCH_PLAYER_LIST_MYCLUB(reader, out dataLoader.homeTeamData.players);
                            else OnRead_A_MATCH_PLAYER_LIST_MYCLUB(reader, out dataLoader.awayTeamData.players);
                        }

                        // Staff blocks are read away then home, each filling that side's head
                        // coach value.
                        OnRead_A_STAFF_MYCLUB(reader, ref away_headCoach);
                        OnRead_A_STAFF_MYCLUB(reader, ref home_headCoach);

                        {
                            byte recentCnt = reader.ReadByte();

                            for (int recentIdx = 0; recentIdx < recentCnt; recentIdx++)
                            {
                                // teamIdx 0 means the first TID is the away team; otherwise the
                                // two are swapped. For example, teamIdx 1 with TIDs 10 and 20
                                // gives away 20 and home 10.
                                byte teamIdx = reader.ReadByte();

                                int awayTeamTID = 0;
                                int homeTeamTID = 0;

                                int teamTID1 = reader.ReadInt32();
                                int teamTID2 = reader.ReadInt32();

                                short awayScore = reader.ReadInt16();
                                short homeScore = reader.ReadInt16();
                                byte state = reader.ReadByte();

                                double matchTime = reader.ReadDouble();

                                if (teamIdx == 0)
                                {
                                    awayTeamTID = teamTID1;
                                    homeTeamTID = teamTID2;
                                }
                                else
                                {
                                    awayTeamTID = teamTID2;
                                    homeTeamTID = teamTID1;
                                }

                                Match.xTeamRecentRecord record = new Match.xTeamRecentRecord();
                                record.awayTeamTID = awayTeamTID;
                                record.homeTeamTID = homeTeamTID;
                                record.awayScore = awayScore;
                                record.homeScore = homeScore;
                                record.state = state;
                                record.date = matchTime;

                                // With field type 0 the first block goes to homeRecord; otherwise
                                // it goes to awayRecord.
                                if (baserunningSetting)
                                {
                                    dataLoader.homeRecord.Add(record);
                                }
                                else
                                {
                                    dataLoader.awayRecord.Add(record);
                                }
                            }


                            // The second block goes to the opposite list from the first, so the
                            // two blocks never land in the same list.
                            byte recentCnt2 = reader.ReadByte();

                            for (int recentIdx = 0; recentIdx < recentCnt2; recentIdx++)
                            {
                                byte teamIdx = reader.ReadByte();

                                int awayTeamTID = 0;
                                int homeTeamTID = 0;

                                int teamTID1 = reader.ReadInt32();
                                int teamTID2 = reader.ReadInt32();

                                short awayScore = reader.ReadInt16();
                                short homeScore = reader.ReadInt16();
                                byte state = reader.ReadByte();

                                double matchTime = reader.ReadDouble();

                                if (teamIdx == 0)
                                {
                                    awayTeamTID = teamTID1;
                                    homeTeamTID = teamTID2;
                                }
                                else
                                {
                                    awayTeamTID = teamTID2;
                                    homeTeamTID = teamTID1;
                                }

                                Match.xTeamRecentRecord record = new Match.xTeamRecentRecord();
                                record.awayTeamTID = awayTeamTID;
                                record.homeTeamTID = homeTeamTID;
                                record.awayScore = awayScore;
                                record.homeScore = homeScore;
                                record.state = state;
                                record.date = matchTime;

                                if (baserunningSetting)
                                {
                                    dataLoader.awayRecord.Add(record);
                                }
                                else
                                {
                                    dataLoader.homeRecord.Add(record);
                                }
                            }
                        }

                        {
                            // Four season record blocks are read in a fixed order: away with false
                            // then true, then home with false then true. Changing the order would
                            // misalign the reader.
                            OnRead_A_SEASON_PLAYER_RECORD_MYCLUB(reader, false, FieldType.Away, dataLoader.awayTeamData.players, ref gameLoader);
                            OnRead_A_SEASON_PLAYER_RECORD_MYCLUB(reader, true, FieldType.Away, dataLoader.awayTeamData.players, ref gameLoader);
                            OnRead_A_SEASON_PLAYER_RECORD_MYCLUB(reader, false, FieldType.Home, dataLoader.homeTeamData.players, ref gameLoader);
                            OnRead_A_SEASON_PLAYER_RECORD_MYCLUB(reader, true, FieldType.Home, dataLoader.homeTeamData.players, ref gameLoader);

                            // activeEquip
                            MyClub.Utility.OnActiveHeadCoach(home_headCoach, ref dataLoader.homeTeamData.players);
                            // The home team's SP values are applied to its players after the head
                            // coach.
                            MyClub.Utility.OnActiveEquip(home_SP_POSSIBLE, ref dataLoader.homeTeamData.players);
                            MyClub.Utility.OnActiveEquip(home_SP_PECULIAR, ref dataLoader.homeTeamData.players);

                            if (dataLoader.homeTeamData.teamUniformTID == 0)
                            {
                                TeamListData teamData = TeamListTBL.GetData(dataLoader.homeTeamData.teamTID);
                                if (teamData != null)
                                {
                                    dataLoader.homeTeamData.teamUniformTID = teamData.teamUniform;
                                }
                            }

                            // The same head coach and SP application is done for the away team.
                            MyClub.Utility.OnActiveHeadCoach(away_headCoach, ref dataLoader.awayTeamData.players);
                            MyClub.Utility.OnActiveEquip(away_SP_POSSIBLE, ref dataLoader.awayTeamData.players);
                            MyClub.Utility.OnActiveEquip(away_SP_PECULIAR, ref dataLoader.awayTeamData.players);

                            if (dataLoader.awayTeamData.teamUniformTID == 0)
                            {
                                TeamListData teamData = TeamListTBL.GetData(dataLoader.awayTeamData.teamTID);
                                if (teamData != null)
                                {
                                    dataLoader.awayTeamData.teamUniformTID = teamData.teamUniform;
                                }
                            }
                        }

                        // Only the first row of the play type setting table is used. The inning
                        // range is left unchanged if that row is null.
                        PlayTypeSettingData playTypeSetting = PlayTypeSettingTBL.GetListData()[0];
                        if (playTypeSetting != null)
                        {
                            dataLoader.startInning = playTypeSetting.startInning;
                            dataLoader.endInning = playTypeSetting.endInning;
                        }

                        // game
                        {
                            dataLoader.stadiumTID = stadiumTID;
                            // The game number comes from the local highlight match count, not from
                            // the packet.
                            dataLoader.gameNo = myClubMgr.versus.highlight.matchCount;
                            dataLoader.seasonNo = myClubMgr.versus.seasonNo;

                            // The highlight is set up to start at inning 1 with net mode off.
                            gameLoader.isNetMode = false;
                            gameLoader.playType = Match.PlayType.Highlight;
                            gameLoader.playInning = 1;
                            
                            // Match data is applied before the game loader and the module type,
                            // and the start pitchers below are read from matchDataMgr after these
                            // calls.
                            dataLoader.ApplyMatchData(myClubMgr.versus.matchDataMgr);
                            myClubMgr.versus.matchDataMgr.ApplyGameLoader(gameLoader);
                            myClubMgr.versus.matchDataMgr.SetModuleType(Match.PlayModuleType.NetHighlight);
                        }

                        MyClub.VersusMatchTeam away = new MyClub.VersusMatchTeam();
                        away.userKey = dataLoader.awayTeamData.userID;
                        away.teamTID = dataLoader.awayTeamData.teamTID;
                        away.emblem = dataLoader.awayTeamData.emblemTID;
                        away.name = dataLoader.awayTeamData.teamName;
                        away.pitcherIdx = dataLoader.awayTeamData.starter;
                        // startPitcher is taken from matchDataMgr's team manager, so it reflects
                        // the state left by the apply calls above.
                        away.pitcher = myClubMgr.versus.matchDataMgr.teamMgr.awayTeam.startPitcher;
                        away.rank.SetRank((byte)MyClub.VersusType.Highlight, awayRank, awayRankPoint);

                        MyClub.VersusMatchTeam home = new MyClub.VersusMatchTeam();
                        home.userKey = dataLoader.homeTeamData.userID;
                        home.teamTID = dataLoader.homeTeamData.teamTID;
                        home.emblem = dataLoader.homeTeamData.emblemTID;
                        home.name = dataLoader.homeTeamData.teamName;
                        home.pitcherIdx = dataLoader.homeTeamData.starter;
                        home.pitcher = myClubMgr.versus.matchDataMgr.teamMgr.homeTeam.startPitcher;
                        home.rank.SetRank((byte)MyClub.VersusType.Highlight, homeRank, homeRankPoint);

                        matchInfo.awayTeam = away;
                        matchInfo.homeTeam = home;
                        matchInfo.stadiumID = stadiumTID;

                        // The match info is stored only after the whole payload has been parsed.
                        myClubMgr.versus.highlight.matchInfo = matchInfo;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Asks to continue a highlight match, with an empty body.
        /// </summary>
        public static Result OnSend_R_VERSUS_HIGHLIGHT_MATCH_CONTINUE()
        {
            if (false == Packet.Lock(PROTOCOL_TYPE.R_VERSUS_HIGHLIGHT_MATCH_CONTINUE))
                return Result.Locked;

            WaitingUI.Active(true);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_VERSUS_HIGHLIGHT_MATCH_CONTINUE);

            return (!writer.SendPacketEx()) ? Result.Failed : Result.OK;
        }
        #endregion
    }
}
