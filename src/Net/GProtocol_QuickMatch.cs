/*
 * Sends and reads the quick-match packets. The random queue and the friend invite go to the game
 * server through SendPacketEx; the match room, the lineup and the match status go to the action
 * server through SendPacketAx. Every request except the match-status notice first takes
 * Packet.Lock on its protocol id and returns Locked, unsent, if the lock is refused. Its A_ reply
 * goes through OnRecv_A, which unlocks that id and reads the return code. The E_ handlers write
 * server events into quickMatchMgr: the opponent's name, team and field, and the two ready flags
 * that queue cancel, room enter, expel and destroy clear.
 */
using System.Collections.Generic;

namespace Net
{
    /// <summary>
    /// Quick match against people: the random queue and the friend (exercise) invite on the game
    /// server, and the match room, the lineup exchange and the match status on the action server.
    /// </summary>
    public static partial class GProtocol
    {
        /// <summary>
        /// The ready byte of the last ready request. It is set only after the lock on
        /// R_MATCHROOM_READY is taken, and it is read back when the reply arrives to decide
        /// isMyReady.
        /// </summary>
        static byte sentReady;

        /// <summary> A lineup: its count, then each player's card, position and slot. </summary>
        static void OnPack_QUICKMATCH_LINEUP(PacketWriter writer, List<PlayerBase> lstData)
        {
            // The count is cast to byte, so a list of 256 players would be written as 0. Three
            // values follow for each player, in list order.
            writer.Serialize((byte)lstData.Count);
            foreach (PlayerBase player in lstData)
            {
                // Each entry is the card id, then the position and the slot index, each of those
                // cut to one byte.
                writer.Serialize(player.cardTID);
                writer.Serialize((byte)player.position);
                writer.Serialize((byte)player.slotIndex);
            }
        }

        /// <summary> The opponent's team, uniform and starting pitcher, put on opTeam. </summary>
        static void OnRead_QUICKMATCH_OPPONENT_TEAM(PacketRead reader)
        {
            // Read order is team id (Int32), uniform id (Int32), then starter (byte). Both the
            // room-enter event and the user-change event rely on this layout.
            int teamTID = reader.ReadInt32();
            int uniformTID = reader.ReadInt32();
            byte starter = reader.ReadByte();

            QuickMatch.Team opTeam = quickMatchMgr.opTeam;
            // SetTeam comes first so that a positive uniform id read from the packet overrides
            // what it set. A uniform id of 0 or below keeps SetTeam's value.
            quickMatchMgr.SetTeam(teamTID, opTeam);
            if (0 < uniformTID)
                opTeam.uniformTID = uniformTID;
            quickMatchMgr.SetStartingPitcher(opTeam, starter);
        }

        /// <summary>
        /// Shared reply path for game-server ids. It frees the lock so the same request can be sent
        /// again, hides the waiting UI and reads the leading Int32 return code. The reader is left
        /// just past that code, so a caller can read the rest of the body.
        /// </summary>
        static Result OnRecv_A(PROTOCOL_TYPE type, PacketRead reader)
        {
            Packet.Unlock(type);
            WaitingUI.Active(false);
            return new Result(reader);
        }

        /// <summary>
        /// Same as the overload above, for action-server protocol ids.
        /// </summary>
        static Result OnRecv_A(PROTOCOL_TYPE_AX type, PacketRead reader)
        {
            Packet.Unlock(type);
            WaitingUI.Active(false);
            return new Result(reader);
        }

        #region 랜덤 대전
        /// <summary>
        /// Body layout is team id, rule as a byte, uniform id, pitcher order as a byte, then the
        /// lineup. The room lineup requests below put these fields in other orders.
        /// </summary>
        public static Result OnSend_R_QUICKMATCH_RANDOM_Q_JOIN(int teamTID, PlayRuleType playRuleType, int uniformTID, List<PlayerBase> lstData, int pitcherOrder)
        {
            if (false == Packet.Lock(PROTOCOL_TYPE.R_QUICKMATCH_RANDOM_Q_JOIN))
                return Result.Locked;
            // The waiting UI is shown only once the lock is held. The matching reply hides it
            // again through OnRecv_A.
            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_QUICKMATCH_RANDOM_Q_JOIN);
            writer.Serialize(teamTID);
            writer.Serialize((byte)playRuleType);
            writer.Serialize(uniformTID);
            writer.Serialize((byte)pitcherOrder);
            OnPack_QUICKMATCH_LINEUP(writer, lstData);

            // Failed means the packet was not sent; Result.OK only means it left, and the server's
            // answer arrives in the A_ handler.
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_QUICKMATCH_RANDOM_Q_JOIN(PacketRead reader)
        {
            return OnRecv_A(PROTOCOL_TYPE.R_QUICKMATCH_RANDOM_Q_JOIN, reader);
        }

        public static Result OnSend_R_QUICKMATCH_RANDOM_Q_CANCEL()
        {
            if (false == Packet.Lock(PROTOCOL_TYPE.R_QUICKMATCH_RANDOM_Q_CANCEL))
                return Result.Locked;
            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_QUICKMATCH_RANDOM_Q_CANCEL);
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_QUICKMATCH_RANDOM_Q_CANCEL(PacketRead reader)
        {
            return OnRecv_A(PROTOCOL_TYPE.R_QUICKMATCH_RANDOM_Q_CANCEL, reader);
        }

        /// <summary> The server dropped the queued match; the packet has no body. </summary>
        public static void OnRecv_E_QUICKMATCH_RAMDOM_Q_CANCEL(PacketRead reader)
        {
            // With the queued match dropped, neither side counts as ready.
            quickMatchMgr.isMyReady = false;
            quickMatchMgr.isOpponentReady = false;
        }
        #endregion

        #region 친선 대전(평가전) 초대
        public static Result OnSend_R_QUICKMATCH_EXERCISE_INVITE(byte matchQType, int nGameIndex, byte modeType)
        {
            if (false == Packet.Lock(PROTOCOL_TYPE.R_QUICKMATCH_EXERCISE_INVITE))
                return Result.Locked;

            // The invited friend's index is kept: the reply names the friend through it.
            quickMatchMgr.friendVersusInfo.opponentIndex = nGameIndex;
            // The match queue type is recorded before the packet is built. A refused lock above
            // returns early and leaves both this and opponentIndex unchanged.
            quickMatchMgr.SetMatchQType(matchQType);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_QUICKMATCH_EXERCISE_INVITE);
            writer.Serialize(matchQType);
            writer.Serialize(nGameIndex);
            writer.Serialize(modeType);

            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// invite stays null unless the result is OK. In that case the Int32 id and the name after
        /// the return code are read into a new QuickMatchInvite.
        /// </summary>
        public static Result OnRecv_A_QUICKMATCH_EXERCISE_INVITE(PacketRead reader, out QuickMatchInvite invite)
        {
            invite = null;
            Result result = OnRecv_A(PROTOCOL_TYPE.R_QUICKMATCH_EXERCISE_INVITE, reader);
            if (result.isOK)
            {
                invite = new QuickMatchInvite();
                invite.ID = reader.ReadInt32();
                invite.name = reader.ReadString();
            }
            return result;
        }

        /// <summary>
        /// Reads the inviter's game index, name, match type and no-response flag in that order. The
        /// index and name become the opponent's, and the caller gets the rest through the out
        /// values.
        /// </summary>
        public static void OnRecv_E_QUICKMATCH_EXERCISE_INVITE(PacketRead reader, out byte qMatchType, out string accName, out byte notResponse)
        {
            int gameIndex = reader.ReadInt32();
            accName = reader.ReadString();
            qMatchType = reader.ReadByte();
            notResponse = reader.ReadByte();

            quickMatchMgr.friendVersusInfo.opponentIndex = gameIndex;
            quickMatchMgr.opPlayerName = accName;
        }

        /// <summary>
        /// Unlike the random queue requests, the invite requests do not show the waiting UI.
        /// OnRecv_A still hides it on the reply.
        /// </summary>
        public static Result OnSend_R_QUICKMATCH_EXERCISE_INVITE_DENY()
        {
            if (false == Packet.Lock(PROTOCOL_TYPE.R_QUICKMATCH_EXERCISE_INVITE_DENY))
                return Result.Locked;

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_QUICKMATCH_EXERCISE_INVITE_DENY);
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_QUICKMATCH_EXERCISE_INVITE_DENY(PacketRead reader)
        {
            return OnRecv_A(PROTOCOL_TYPE.R_QUICKMATCH_EXERCISE_INVITE_DENY, reader);
        }

        /// <summary> The invite was withdrawn; the body is a return code. </summary>
        public static Result OnRecv_E_QUICKMATCH_EXERCISE_INVITE_DENY(PacketRead reader)
        {
            return new Result(reader);
        }

        public static Result OnSend_R_QUICKMATCH_EXERCISE_ANSWER(byte isAgree, byte denyType)
        {
            if (false == Packet.Lock(PROTOCOL_TYPE.R_QUICKMATCH_EXERCISE_ANSWER))
                return Result.Locked;

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_QUICKMATCH_EXERCISE_ANSWER);
            // Two bytes: the agree flag, then the deny type.
            writer.Serialize(isAgree);
            writer.Serialize(denyType);

            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_QUICKMATCH_EXERCISE_ANSWER(PacketRead reader)
        {
            return OnRecv_A(PROTOCOL_TYPE.R_QUICKMATCH_EXERCISE_ANSWER, reader);
        }

        /// <summary> The invited friend's answer: agreed or not, and the deny type (1: busy). </summary>
        public static void OnRecv_E_QUICKMATCH_EXERCISE_ANSWER(PacketRead reader, out bool result, out byte isOK)
        {
            // Only a byte of 1 counts as agreement; any other value gives false.
            result = (1 == reader.ReadByte());
            isOK = reader.ReadByte();
        }
        #endregion

        #region 대전방 (ASERVER)
        /// <summary>
        /// The waiting UI is hidden here because the reply may not come through OnRecv_A. The
        /// lineup is sent next with OnSend_R_NETWORKMATCH_LOAD_USERLINEUP_DATA.
        /// </summary>
        public static void OnRecv_E_NETWORKMATCH_LOAD_USERLINEUP_DATA(PacketRead reader)
        {
            // The server's request for this side's lineup has no body.
            WaitingUI.Active(false);
        }

        /// <summary>
        /// Body layout is team list id, pitcher order as a byte, uniform id, then the lineup.
        /// </summary>
        public static Result OnSend_R_NETWORKMATCH_LOAD_USERLINEUP_DATA(int teamListTID, int pitcherOrder, int uniformTID, List<PlayerBase> lstData)
        {
            if (false == Packet.Lock(PROTOCOL_TYPE_AX.R_NETWORKMATCH_LOAD_USERLINEUP_DATA))
                return Result.Locked;

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.R_NETWORKMATCH_LOAD_USERLINEUP_DATA);
            writer.Serialize(teamListTID);
            writer.Serialize((byte)pitcherOrder);
            writer.Serialize(uniformTID);
            OnPack_QUICKMATCH_LINEUP(writer, lstData);

            return writer.SendPacketAx() ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_NETWORKMATCH_LOAD_USERLINEUP_DATA(PacketRead reader)
        {
            return OnRecv_A(PROTOCOL_TYPE_AX.R_NETWORKMATCH_LOAD_USERLINEUP_DATA, reader);
        }

        /// <summary>
        /// Both sides are in the room: the game number, this side's field, and the opponent's
        /// name, emblem and team.
        /// </summary>
        public static void OnRecv_E_NETOWRKMATCH_MATCH_ENTER(PacketRead reader)
        {
            // Read order is game number, this side's field as a byte, opponent name, opponent
            // emblem, then the opponent's team block.
            quickMatchMgr.matchDataMgr.setInfo.gameNo = reader.ReadInt32();
            quickMatchMgr.SetMyTeamField((FieldType)reader.ReadByte());
            quickMatchMgr.opPlayerName = reader.ReadString();
            quickMatchMgr.opTeam.emblemTID = reader.ReadInt32();
            OnRead_QUICKMATCH_OPPONENT_TEAM(reader);

            // A freshly entered room starts with neither side ready.
            quickMatchMgr.isMyReady = false;
            quickMatchMgr.isOpponentReady = false;
        }

        /// <summary>
        /// The inning type is a byte and the stadium, weather and time ids are Int32, matching the
        /// event reader below.
        /// </summary>
        public static Result OnSend_R_MATCHROOM_GAME_CHANGE(byte GameTypeInning, int StadiumUID, int WeatherUID, int TimeUID)
        {
            if (false == Packet.Lock(PROTOCOL_TYPE_AX.R_MATCHROOM_GAME_CHANGE))
                return Result.Locked;

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.R_MATCHROOM_GAME_CHANGE);
            writer.Serialize(GameTypeInning);
            writer.Serialize(StadiumUID);
            writer.Serialize(WeatherUID);
            writer.Serialize(TimeUID);

            return writer.SendPacketAx() ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_MATCHROOM_GAME_CHANGE(PacketRead reader)
        {
            return OnRecv_A(PROTOCOL_TYPE_AX.R_MATCHROOM_GAME_CHANGE, reader);
        }

        public static void OnRecv_E_MATCHROOM_GAME_CHANGE(PacketRead reader, out int gameTypeInning, out int stadiumUID, out int weatherUID, out int timeUID)
        {
            // The inning type comes as one byte and is widened to int for the caller.
            gameTypeInning = reader.ReadByte();
            stadiumUID = reader.ReadInt32();
            weatherUID = reader.ReadInt32();
            timeUID = reader.ReadInt32();
        }

        /// <summary>
        /// Body layout is team list id, uniform id, starter as a byte, then the lineup. This is the
        /// same order as the opponent's team block that OnRead_QUICKMATCH_OPPONENT_TEAM reads.
        /// </summary>
        public static Result OnSend_R_MATCHROOM_USER_CHANGE(int TeamListTID, int UniformTID, List<PlayerBase> lstData, int starter)
        {
            if (false == Packet.Lock(PROTOCOL_TYPE_AX.R_MATCHROOM_USER_CHANGE))
                return Result.Locked;

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.R_MATCHROOM_USER_CHANGE);
            writer.Serialize(TeamListTID);
            writer.Serialize(UniformTID);
            writer.Serialize((byte)starter);
            OnPack_QUICKMATCH_LINEUP(writer, lstData);

            return writer.SendPacketAx() ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_MATCHROOM_USER_CHANGE(PacketRead reader)
        {
            return OnRecv_A(PROTOCOL_TYPE_AX.R_MATCHROOM_USER_CHANGE, reader);
        }

        /// <summary> The opponent changed team: its team, uniform and starter. </summary>
        public static void OnRecv_E_MATCHROOM_USER_CHANGE(PacketRead reader)
        {
            OnRead_QUICKMATCH_OPPONENT_TEAM(reader);
        }

        public static Result OnSend_R_MATCHROOM_HOME_AWAY_CHANGE()
        {
            if (false == Packet.Lock(PROTOCOL_TYPE_AX.R_MATCHROOM_HOME_AWAY_CHANGE))
                return Result.Locked;

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.R_MATCHROOM_HOME_AWAY_CHANGE);
            return writer.SendPacketAx() ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_MATCHROOM_HOME_AWAY_CHANGE(PacketRead reader)
        {
            return OnRecv_A(PROTOCOL_TYPE_AX.R_MATCHROOM_HOME_AWAY_CHANGE, reader);
        }

        /// <summary> The sides were swapped: the body is this side's new field. </summary>
        public static void OnRecv_E_MATCHROOM_HOME_AWAY_CHANGE(PacketRead reader)
        {
            quickMatchMgr.SetMyTeamField((FieldType)reader.ReadByte());
        }

        public static Result OnSend_R_MATCHROOM_READY(byte isReady)
        {
            if (false == Packet.Lock(PROTOCOL_TYPE_AX.R_MATCHROOM_READY))
                return Result.Locked;

            // Stored before sending, so the reply handler knows which state the server accepted.
            sentReady = isReady;
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.R_MATCHROOM_READY);
            writer.Serialize(isReady);

            return writer.SendPacketAx() ? Result.OK : Result.Failed;
        }

        /// <summary> Once the server takes it, the ready flag sent is this side's. </summary>
        public static Result OnRecv_A_MATCHROOM_READY(PacketRead reader)
        {
            Result result = OnRecv_A(PROTOCOL_TYPE_AX.R_MATCHROOM_READY, reader);
            if (result.isOK)
                quickMatchMgr.isMyReady = (1 == sentReady);
            return result;
        }

        public static void OnRecv_E_MATCHROOM_READY(PacketRead reader)
        {
            // The opponent counts as ready only for a byte of 1.
            quickMatchMgr.isOpponentReady = (1 == reader.ReadByte());
        }

        public static Result OnSend_R_MATCHROOM_EXPEL()
        {
            if (false == Packet.Lock(PROTOCOL_TYPE_AX.R_MATCHROOM_EXPEL))
                return Result.Locked;

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.R_MATCHROOM_EXPEL);
            return writer.SendPacketAx() ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_MATCHROOM_EXPEL(PacketRead reader)
        {
            return OnRecv_A(PROTOCOL_TYPE_AX.R_MATCHROOM_EXPEL, reader);
        }

        /// <summary> One side left the room: nobody is ready any more. </summary>
        public static void OnRecv_E_MATCHROOM_EXPEL(PacketRead reader)
        {
            // Clearing both flags makes both sides send ready again before a match can start.
            quickMatchMgr.isMyReady = false;
            quickMatchMgr.isOpponentReady = false;
        }

        public static Result OnSend_R_MATCHROOM_DESTROY()
        {
            if (false == Packet.Lock(PROTOCOL_TYPE_AX.R_MATCHROOM_DESTROY))
                return Result.Locked;

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.R_MATCHROOM_DESTROY);
            return writer.SendPacketAx() ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_MATCHROOM_DESTROY(PacketRead reader)
        {
            return OnRecv_A(PROTOCOL_TYPE_AX.R_MATCHROOM_DESTROY, reader);
        }

        public static void OnRecv_E_MATCHROOM_DESTROY(PacketRead reader)
        {
            quickMatchMgr.isMyReady = false;
            quickMatchMgr.isOpponentReady = false;
        }
        #endregion

        #region 경기 상태
        /// <summary>
        /// A notice: no lock, no waiting UI and no reply handler. Several can be sent back to back,
        /// and the status is cut to one byte.
        /// </summary>
        public static Result OnSend_N_MATCH_STATUS(Match.MatchStatus status)
        {
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_STATUS);
            writer.Serialize((byte)status);

            return writer.SendPacketAx() ? Result.OK : Result.Failed;
        }

        public static void OnRecv_E_MATCH_STATUS(PacketRead reader)
        {
            // The status byte is cast straight to Match.MatchStatus, so a value with no named
            // member is stored as it is.
            quickMatchMgr.matchStatus = (Match.MatchStatus)reader.ReadByte();
        }
        #endregion
    }
}
