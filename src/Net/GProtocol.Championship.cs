/*
 * Client-side handlers for the championship (tournament) protocol. OnSend methods build and send
 * requests, and the matching OnRecv methods parse replies and pushed events into the shared
 * champMgr, myClubMgr and UserInfo state. PROTOCOL_TYPE messages go out through SendPacketEx.
 * PROTOCOL_TYPE_CHX messages go through SendPacketChx, whose server is reached after the
 * SERVER_CONFIG reply connects to SERVER_TYPE.CHAMPSERVER. Most requests lock their protocol type
 * and show WaitingUI, and the reply handler unlocks it and hides the UI, so each reply must arrive
 * for the same type that was locked. Every reader is positional, so fields are read in wire order
 * even when their values are discarded.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Net
{
	/// <summary>
	/// 게임 프로토콜
	/// </summary>
	public static partial class GProtocol
	{
		/// <summary>
		/// Parses the join-info reply. It overwrites champMgr.roomInfo, then rebuilds memberList
		/// from scratch. Failures return a Result tagged with the protocol name: 1001 if the room
		/// block fails to parse, 1002 if any member fails. Members parsed before a failure stay in
		/// the list.
		/// </summary>
		public static Result OnRecv_A_CHAMP_JOININFO(PacketRead reader)
		{
			// Unlocking and hiding the waiting UI come before the status check, so they happen for
			// error replies too.
			Packet.Unlock(PROTOCOL_TYPE.R_CHAMP_JOININFO);
			WaitingUI.Active(false);

			var result = new Net.Result(reader);
			if (result.isOK)
			{
				if (OnRead_CHAMP_ROOMINFO(reader, champMgr.roomInfo) == false)
					return new Net.Result(PROTOCOL_TYPE.R_CHAMP_JOININFO.ToString(), 1001);

				// Cleared before reading so the list holds only this reply's members; JoinPlayer
				// adds them back one at a time.
				champMgr.memberList.Clear();
				// Member count is one byte, so at most 255 members arrive in one reply.
				var attendCount = reader.ReadByte();
				for (byte i = 0; i < attendCount; ++i)
				{
					EventMode.Championship.User member = null;
					if (OnRead_CHAMP_MEMBERINFO(reader, out member) == false)
						return new Net.Result(PROTOCOL_TYPE.R_CHAMP_JOININFO.ToString(), 1002);

					champMgr.JoinPlayer(member);
				}
				// Sorted once after all inserts, rather than after each JoinPlayer.
				champMgr.memberList.Sort();
			}
			return result;
		}

        /// <summary>
        /// Requests joining the room with the given index. A false from SendPacketEx becomes
        /// Result.Failed; otherwise OK only means the packet was sent, and the outcome arrives in
        /// OnRecv_A_CHAMP_JOIN.
        /// </summary>
        public static Net.Result OnSend_R_CHAMP_JOIN(int champIndex)
        {
            Packet.Lock(PROTOCOL_TYPE.R_CHAMP_JOIN);
            WaitingUI.Active(true);

            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_CHAMP_JOIN
                                                 , PACKET_ENCRYPT_TYPE.pET_NONE);
            packet.Serialize(champIndex);
            if (packet.SendPacketEx(false) == false)
                return Net.Result.Failed;

            return Net.Result.OK;
        }
        public static Net.Result OnRecv_A_CHAMP_JOIN(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CHAMP_JOIN);
            WaitingUI.Active(false);

            var result = new Net.Result(reader);
            if (result.isOK)
            {
                // roomInfo is cleared before JoinRoom so nothing from a previously viewed room
                // carries over.
                champMgr.roomInfo.Clear();
                champMgr.JoinRoom(reader.ReadInt32()); // champIndex

                // Fee and cost TIDs are read only to advance the reader to the money fields that
                // follow.
                int champEntryFeeTID = reader.ReadInt32();
                int champCostTID = reader.ReadInt32();
                long currGold = reader.ReadInt64();
                long currCash = reader.ReadInt64();

                // The server returns absolute balances after the entry fee, so they replace the
                // local values rather than being subtracted.
                UserInfo.Inst.SetMoney(MoneyType.Gold, currGold);
                UserInfo.Inst.SetMoney(MoneyType.Cash, currCash);
            }

            return result;
        }
        /// <summary>
        /// Asks whether a room is secret, which callers can use to decide whether a password is
        /// needed before joining.
        /// </summary>
        public static Net.Result OnSend_R_CHAMP_SECRET_CHECK(int champIndex)
        {
            Packet.Lock(PROTOCOL_TYPE.R_CHAMP_SECRET_CHECK);
            WaitingUI.Active(true);

            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_CHAMP_SECRET_CHECK
                                                 , PACKET_ENCRYPT_TYPE.pET_NONE);
            packet.Serialize(champIndex);
            if (packet.SendPacketEx(false) == false)
                return Net.Result.Failed;

            return Net.Result.OK;
        }
        /// <summary>
        /// On a non-OK reply both out values stay 0, so callers should check the Result before
        /// trusting them.
        /// </summary>
        public static Net.Result OnRecv_A_CHAMP_SECRET_CHECK(PacketRead reader, out int champIndex, out byte isSecretRoom)
        {
            champIndex = 0;
            isSecretRoom = 0;
            Packet.Unlock(PROTOCOL_TYPE.R_CHAMP_SECRET_CHECK);
            WaitingUI.Active(false);

            var result = new Net.Result(reader);
            if (result.isOK)
            {
                champIndex = reader.ReadInt32();
                isSecretRoom = reader.ReadByte();
            }

            return result;
        }

        /// <summary>
        /// Requests the championship server address; the reply handler uses it to open the second
        /// connection.
        /// </summary>
        public static Net.Result OnSend_R_CHAMP_SERVER_CONFIG()
        {
            Packet.Lock(PROTOCOL_TYPE.R_CHAMP_SERVER_CONFIG);
            WaitingUI.Active(true);

            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_CHAMP_SERVER_CONFIG
                                                 , PACKET_ENCRYPT_TYPE.pET_NONE);
            if (packet.SendPacketEx(false) == false)
                return Net.Result.Failed;

            return Net.Result.OK;
        }

        /// <summary>
        /// On success, stores host and port for CHAMPSERVER and starts the connection, passing
        /// OnCHXConnectResult_Champ as the callback. PROTOCOL_TYPE_CHX requests depend on this
        /// connection.
        /// </summary>
        public static Net.Result OnRecv_A_CHAMP_SERVER_CONFIG(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CHAMP_SERVER_CONFIG);
            WaitingUI.Active(false);

            Net.Result result = new Net.Result(reader);
            if (result.isOK)
            {
                string host = reader.ReadStringA();
                // The port arrives as a signed 16-bit value and is cast to ushort, so a wire value
                // of -1 becomes 65535.
                ushort port = (ushort)reader.ReadInt16();

                netMgr.UpdateAddress(SERVER_TYPE.CHAMPSERVER, host, port);
                netMgr.ConnectToServerEx(jz ?? (jz = OnCHXConnectResult_Champ), SERVER_TYPE.CHAMPSERVER);
            }
            return result;
        }

        /// <summary>
        /// Requests the user's club as it should look inside championship mode; the reply replaces
        /// the whole roster.
        /// </summary>
        public static Net.Result OnSend_R_CHAMP_USER_MYCLUB_INFO()
        {
            Packet.Lock(PROTOCOL_TYPE.R_CHAMP_USER_MYCLUB_INFO);
            WaitingUI.Active(true);

            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_CHAMP_USER_MYCLUB_INFO
                                                 , PACKET_ENCRYPT_TYPE.pET_NONE);
            if (packet.SendPacketEx(false) == false)
                return Net.Result.Failed;

            return Net.Result.OK;
        }

        /// <summary>
        /// Rebuilds the roster from the reply in this order: players into the inventory, then
        /// lineup slots, staff, and finally team patch and uniform. Lineup moves use card UIDs, so
        /// the players must already be in the inventory when the lineup section is applied.
        /// </summary>
        public static Net.Result OnRecv_A_CHAMP_USER_MYCLUB_INFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CHAMP_USER_MYCLUB_INFO);
            WaitingUI.Active(false);

            Net.Result result = new Net.Result(reader);
            if (result.isOK)
            {
                // Both capacities are saved before Cleanup and reapplied after it, so the roster
                // keeps its current limits whatever Cleanup does to them.
                int maxInven = myClubMgr.roster.invenMaxCount;
                int maxStorage = myClubMgr.roster.storageMaxCount;

                myClubMgr.roster.Cleanup();
                myClubMgr.roster.ResetInvenMaxCount(maxInven);
                myClubMgr.roster.ResetStorageMaxCount(maxStorage);
                myClubMgr.SetTeamGroupTID(reader.ReadByte()); // teamGroupTID
                // Patch and uniform UIDs are read here because of wire order, but they are only
                // applied at the end, after the roster is built.
                int patchUID = reader.ReadInt32();
                int uniformUID = reader.ReadInt32();

                short players = reader.ReadInt16();
                for (short idx = 0; idx < players; ++idx)
                {
                    int cardTID = reader.ReadInt32();
                    int cardUID = reader.ReadInt32();
                    // Fields such as reserved and leftCount are not used, but they must still be
                    // read to keep the following fields aligned.
                    byte reserved = reader.ReadByte();
                    byte isLock = reader.ReadByte();
                    int trainingTID = reader.ReadInt32();
                    byte trainingType = reader.ReadByte();
                    int conditionTID = reader.ReadInt32();
                    byte conditionType = reader.ReadByte();
                    byte useStamina = reader.ReadByte();
                    byte fatigue = reader.ReadByte();
                    double leftCount = reader.ReadDouble();
                    // The local day of week is passed to ApplyCondition together with the
                    // condition TID and type.
                    int nowDayOfWeek = Manage.Utility.dayOfWeek;
                    // stat
                    var stat = StatUnit.Build();
                    // Exactly 21 stat bytes follow, mapped by position onto PlayerDetailStat
                    // values 0 through 20.
                    for (int iter = 0; iter < 21; ++iter)
                        stat.Add((PlayerDetailStat)iter, reader.ReadByte());

                    // attribute
                    var attributes = new List<MyClub.Attribute>();
                    // Each player carries three attribute ints, stored with their slot index 0, 1
                    // and 2.
                    for (var attIdx = 0; attIdx < 3/*속성은 세가지*/; ++attIdx)
                        attributes.Add(new MyClub.Attribute(attIdx, reader.ReadInt32()));

                    // If BuildToInven returns null, the player's bytes have already been consumed,
                    // so parsing continues in step with the next player and this one is skipped.
                    var safe = myClubMgr.roster.BuildToInven(cardTID, cardUID);
                    if (safe != null)
                    {
                        safe.useStamina = useStamina;
                        safe.fatigue = fatigue;
                        safe.isLock = isLock != 0;
                        // MyClubInfoInit runs before the stats, training and attributes are added,
                        // since those calls write into myClubInfo.
                        safe.MyClubInfoInit();
                        safe.MyClubAddStat(MyClub.PlayerStatus.Training, stat);
                        safe.myClubInfo.training.Build(trainingTID, trainingType);
                        for (var i = 0; i < attributes.Count; ++i)
                            safe.myClubInfo.attribute.Build(attributes[i]);
                        // The attribute stat bonus is taken from the attribute data built in the
                        // loop above, so it must come after that loop.
                        safe.MyClubAddStat(MyClub.PlayerStatus.Attribute, safe.myClubInfo.attribute.GetStat());
                        safe.ApplyCondition(conditionTID, conditionType, nowDayOfWeek);

                        // A condition TID below 1 is only logged; the player is still kept.
                        if (conditionTID < 1) Debug.LogWarningFormat("Player uID :{0} condition tID : {1}", safe.cardUID, conditionTID);
                    }
                }

                // 라인업 로딩
                byte lineupSize = reader.ReadByte();
                // Each lineup entry is a card UID, a position byte and a batting order, applied by
                // moving that card from the inventory into the lineup.
                for (byte idx = 0; idx < lineupSize; ++idx)
                {
                    int cardUID = reader.ReadInt32();
                    byte positionType = reader.ReadByte();
                    byte battingOrder = reader.ReadByte();

                    myClubMgr.roster.MoveInvenToLineup(cardUID, battingOrder, (PlayerPosition)positionType);
                }

                byte staffCount = reader.ReadByte();
                for (byte i = 0; i < staffCount; ++i)
                {
                    // The type byte is cast straight to the enum. Type.None is treated as the head
                    // coach, Farm, Scouter and Trainer go to ApplyStaff, and any other value is
                    // ignored after its bytes are read.
                    var type = (MyClubStaffConstData.Type)reader.ReadByte();
                    int cardTID = reader.ReadInt32();
                    byte isLock = reader.ReadByte();
                    int cardUID = reader.ReadInt32();
                    switch (type)
                    {
                    case MyClubStaffConstData.Type.None: myClubMgr.ApplyTeamHeadCoach(cardTID, cardUID); break;
                    case MyClubStaffConstData.Type.Farm:        myClubMgr.ApplyStaff(type, cardTID, cardUID); break;
                    case MyClubStaffConstData.Type.Scouter:     myClubMgr.ApplyStaff(type, cardTID, cardUID); break;
                    case MyClubStaffConstData.Type.Trainer:     myClubMgr.ApplyStaff(type, cardTID, cardUID); break;
                    }
                }

                // 유니폼 패치 적용
                myClubMgr.TeamUnEquip(MyClub.EquipType.Patch);
                // Both equipment slots are cleared before equipping, so the new UIDs replace the
                // current items instead of stacking on them.
                myClubMgr.TeamUnEquip(MyClub.EquipType.Uniform);

                myClubMgr.TeamOnEquip(MyClub.EquipType.Patch,   patchUID);
                myClubMgr.TeamOnEquip(MyClub.EquipType.Uniform, uniformUID);
            }

            return result;
        }

        /// <summary>
        /// Requests one page of a room's member list.
        /// </summary>
        public static Net.Result OnSend_R_CHAMP_JOININFO_MEMBER(int champIndex, int page)
        {
            Packet.Lock(PROTOCOL_TYPE.R_CHAMP_JOININFO_MEMBER);
            WaitingUI.Active(true);

            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_CHAMP_JOININFO_MEMBER
                                                 , PACKET_ENCRYPT_TYPE.pET_NONE);
            packet.Serialize(champIndex);
            packet.Serialize(page);

            if (packet.SendPacketEx(false) == false)
                return Net.Result.Failed;

            return Net.Result.OK;
        }
        /// <summary>
        /// Only unlocks, hides the waiting UI and returns the status; it reads no member data.
        /// </summary>
        public static Net.Result OnRecv_A_CHAMP_JOININFO_MEMBER(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CHAMP_JOININFO_MEMBER);
            WaitingUI.Active(false);

            var result = new Net.Result(reader);
            if (result.isOK)
            {
            }

            return result;
        }

        /// <summary>
        /// Serializes the search window (start index and count) followed by the four filter TIDs,
        /// in the order the server expects.
        /// </summary>
        public static Result OnSend_R_CHAMP_SEARCH(EventMode.Championship.RoomSearchInfo roomSearchInfo)
        {
            Packet.Lock(PROTOCOL_TYPE.R_CHAMP_SEARCH);
            WaitingUI.Active(true);

            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_CHAMP_SEARCH
                                                 , PACKET_ENCRYPT_TYPE.pET_NONE);
            
            packet.Serialize(roomSearchInfo.startRoomIndex);
            packet.Serialize(roomSearchInfo.roomCount);

            packet.Serialize(roomSearchInfo.playerTypeTID);
            packet.Serialize(roomSearchInfo.inningTID);
            packet.Serialize(roomSearchInfo.entryTID);
            packet.Serialize(roomSearchInfo.costTID);

            if (packet.SendPacketEx(false) == false)
                return Net.Result.Failed;

            return Net.Result.OK;
        }
        /// <summary>
        /// Replaces champMgr.roomList with the rooms in this page. Only startIndex and maxCount go
        /// back to the caller; the other counters are read to advance the reader.
        /// </summary>
        public static Result OnRecv_A_CHAMP_SEARCH(PacketRead reader, out int startIndex, out int maxCount)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CHAMP_SEARCH);
            WaitingUI.Active(false);

            startIndex = 0;
            maxCount = 0;
            var result = new Net.Result(reader);
            if (result.isOK)
            {
                champMgr.roomList.Clear();

                startIndex = reader.ReadInt32();
                int lastIndex = reader.ReadInt32();
                maxCount = reader.ReadInt32();
                int currentCount = reader.ReadInt32();

                int all = reader.ReadInt32();

                int found = reader.ReadInt32();
                int returned = reader.ReadInt32();
                byte readRoomCount = reader.ReadByte();
                // The number of rooms in the page is one byte. A room whose info fails to parse is
                // left out of roomList.
                for ( int idx = 0 ; idx < readRoomCount ; ++idx )
                {

                    var roomInfo = new EventMode.Championship.RoomInfo();
                    if(OnRead_CHAMP_ROOMINFO(reader, roomInfo))
                        champMgr.roomList.Add(roomInfo);
                }
            }
            return result;
        }

        /// <summary>
        /// Reads the reason byte so the packet is consumed; nothing else happens here.
        /// </summary>
        public static void OnRecv_E_CHAMP_CANCEL(PacketRead reader)
        {
            int reason = reader.ReadByte();
        }

        /// <summary>
        /// Join request on the championship connection. Unlike the main-server requests, it returns
        /// Result.Locked without sending if the lock is already held.
        /// </summary>
        public static Net.Result OnSend_R_USER_JOIN_CHAMP(int matchID)
        {
            if (Packet.Lock(PROTOCOL_TYPE_CHX.R_USER_JOIN) == false)
                return Net.Result.Locked;

            WaitingUI.Active(true);

            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE_CHX.R_USER_JOIN
                                                 , PACKET_ENCRYPT_TYPE.pET_NONE);
            // The device ID for CHAMPSERVER is written in SerializeA form, followed by the room
            // index.
            packet.SerializeA(GetDeviceID(SERVER_TYPE.CHAMPSERVER));
            packet.Serialize(matchID); // self ChampRoom Index
            if (packet.SendPacketChx(false) == false)
                return Net.Result.Failed;
            
            return Net.Result.OK;
        }
        public static Result OnRecv_A_USER_JOIN_CHAMP(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE_CHX.R_USER_JOIN);
            WaitingUI.Active(false);
            var result = new Net.Result(reader);
            if (result.isOK)
            {
                // The ChampUnearnedWin setting is reset to false before entering the room.
                GameSetting.UpdateSetting(SettingType.ChampUnearnedWin, false);
                champMgr.JoinRoom(reader.ReadInt32()); // champIndex
            }
            return result;
        }
        /// <summary>
        /// 플레이어가 챔피언십에 참여한 경우
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public static Net.Result OnRecv_E_CHAMP_JOIN(PacketRead reader)
        {
            // Pushed when another player joins. 1001 is returned if the member block fails to
            // parse.
            EventMode.Championship.User member = null;
            if (OnRead_CHAMP_MEMBERINFO(reader, out member) == false)
                return new Net.Result(PROTOCOL_TYPE_CHX.E_CHAMP_JOIN.ToString(), 1001);

            champMgr.JoinPlayer(member);
            champMgr.memberList.Sort();
            // memberCount is recomputed from the list after insertion, so it follows the client's
            // list rather than a server-sent count.
            champMgr.roomInfo.memberCount = champMgr.memberList.Count;
            
            return Net.Result.OK;
        }

        /// <summary>
        /// Clears isLoadComplete before sending. It stays false until OnRecv_A_CHAMP_INFO has
        /// parsed every section, so readers can tell whether a full snapshot is in place.
        /// </summary>
        public static Net.Result OnSend_R_CHAMP_INFO()
        {
            if (Packet.Lock(PROTOCOL_TYPE_CHX.R_CHAMP_INFO) == false)
                return Net.Result.Locked;

            WaitingUI.Active(true);

            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE_CHX.R_CHAMP_INFO
                                                 , PACKET_ENCRYPT_TYPE.pET_NONE);
            champMgr.roomInfo.isLoadComplete = false;
            if (packet.SendPacketChx(false) == false)
                return Net.Result.Failed;
            
            return Net.Result.OK;
        }

        /// <summary>
        /// 현재 리그에 관한 모든 주요 데이터 전달
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public static Net.Result OnRecv_A_CHAMP_INFO(PacketRead reader)
        {
            // Full snapshot parse, in this order: status, room info, members, schedule, round
            // start times. An early error return (1001 room, 1002 member, 1003 match) leaves
            // isLoadComplete false and the partly rebuilt lists in place.
            Packet.Unlock(PROTOCOL_TYPE_CHX.R_CHAMP_INFO);
            WaitingUI.Active(false);
            var result = new Net.Result(reader);
            if (result.isOK)
            {
                //리그 진행정보
                byte status = reader.ReadByte();
                if (OnRead_CHAMP_ROOMINFO(reader, champMgr.roomInfo) == false)
                    return new Net.Result(PROTOCOL_TYPE_CHX.R_CHAMP_INFO.ToString(), 1001);

                //리그 멤버
                champMgr.memberList.Clear();
                byte memberCount = reader.ReadByte();
                for (int idx = 0 ; idx < memberCount ; ++idx)
                {

                    EventMode.Championship.User member = null;
                    if (OnRead_CHAMP_MEMBERINFO(reader, out member) == false)
                        return new Net.Result(PROTOCOL_TYPE_CHX.R_CHAMP_INFO.ToString(), 1002);

                    // In this reply each member block is followed by seed number, round number and
                    // a ready byte, where any non-zero value means ready.
                    member.seedNo = reader.ReadInt32();
                    member.roundNo = reader.ReadInt32();
                    member.isReady = reader.ReadByte() > 0;

                    champMgr.JoinPlayer(member);
                }
                champMgr.memberList.Sort();

                //리그 일정
                champMgr.schedule.Clear();
                byte scheduleCount = reader.ReadByte();
                for (int idx = 0 ; idx < scheduleCount ; ++idx)
                {

                    EventMode.Championship.RoundMatch match = null;
                    if (OnRead_CHAMP_MATCHINFO(reader, out match) == false)
                        return new Net.Result(PROTOCOL_TYPE_CHX.R_CHAMP_INFO.ToString(), 1003);

                    // Each match takes the room's current play state, since the match block itself
                    // does not carry it.
                    match.playState = champMgr.roomInfo.GetCurrentPlayState();
                    // True when the user's seed is on either side. For example, with user seed 3,
                    // top 3 and bottom 6 give true, while top 4 and bottom 6 give false.
                    match.isUserMatch = !(champMgr.userInfo.seedNo != match.topSeedNo && champMgr.userInfo.seedNo != match.botSeedNo);

                    champMgr.AddMatch(match);
                }
                //라운드 시작 시간
                champMgr.roomInfo.roundStartTimes.Clear();
                byte roundTimeCount = reader.ReadByte();
                for(int idx = 0; idx < roundTimeCount; ++idx)
                {
                    int roundNo = reader.ReadInt32();
                    var startTime = reader.ReadDouble();
                    // Start times arrive as OLE Automation date doubles (days, with the fraction
                    // as time of day) and are converted with DateTime.FromOADate. Entries are
                    // added after Clear here, unlike the events below, which assign by key.
                    champMgr.roomInfo.roundStartTimes.Add(roundNo, System.DateTime.FromOADate(startTime));
                }
                //완전 로드 체크
                champMgr.roomInfo.isLoadComplete = true;
            }
            return result;
        }

        /// <summary>
        /// Pushed when the tournament starts. It sets the round, the remaining seconds and the
        /// state, then updates the seed and round of each listed member. UIDs not in memberList are
        /// skipped, but their fields are still consumed.
        /// </summary>
        public static Net.Result OnRecv_E_CHAMP_TOURNAMENT_START(PacketRead reader)
        {
            champMgr.roomInfo.roundNo = reader.ReadInt32();
            champMgr.roomInfo.roundRemainSec = reader.ReadInt32();
            champMgr.roomInfo.champState = (EventMode.Championship.ChampState)reader.ReadByte();

            byte memberCount = reader.ReadByte();
            for (int idx = 0 ; idx < memberCount ; ++idx)
            {
                int champUID = reader.ReadInt32();
                int roundNo = reader.ReadInt32();
                int seedNo = reader.ReadInt32();

                var champUser = champMgr.memberList.Find(champUID);
                if (champUser != null)
                {
                    champUser.roundNo = roundNo;
                    champUser.seedNo = seedNo;
                }
            }
            //리그 일정
            champMgr.schedule.Clear();
            byte scheduleCount = reader.ReadByte();
            for (int idx = 0 ; idx < scheduleCount ; ++idx)
            {

                EventMode.Championship.RoundMatch match = null;
                if (OnRead_CHAMP_MATCHINFO(reader, out match) == false)
                    continue;

                match.playState = champMgr.roomInfo.GetCurrentPlayState();
                match.isUserMatch = !(champMgr.userInfo.seedNo != match.topSeedNo && champMgr.userInfo.seedNo != match.botSeedNo);

                champMgr.AddMatch(match);
            }
            champMgr.schedule.Sort();
            //라운드 시작 시간
            var currentRoundTime = reader.ReadDouble();
            // The start time is set by key, so a start event that repeats replaces the stored time.
            champMgr.roomInfo.roundStartTimes[champMgr.roomInfo.roundNo] = System.DateTime.FromOADate(currentRoundTime);

            return Net.Result.OK;
        }
        /// <summary>
        /// Pushed on tournament progress. Unlike the start event, it merges matches into the
        /// existing schedule instead of clearing it.
        /// </summary>
        public static Net.Result OnRecv_E_CHAMP_TOURNAMENT_UPDATE(PacketRead reader)
        {
            int nextRoundNo = 0;
            nextRoundNo = reader.ReadInt32();
            // Raises the ChampRoundUpdate setting only when the round changes. For example, a
            // stored round 2 and a received round 3 set the flag, while receiving 2 again leaves
            // it as it was.
            if (nextRoundNo != champMgr.roomInfo.roundNo)
                GameSetting.UpdateSetting(SettingType.ChampRoundUpdate, true);
            champMgr.roomInfo.roundNo = nextRoundNo;

            champMgr.roomInfo.roundRemainSec = reader.ReadInt32();

            byte memberCount = reader.ReadByte();
            for (int idx = 0 ; idx < memberCount ; ++idx)
            {
                int champUID = reader.ReadInt32();
                int roundNo = reader.ReadInt32();
                int seedNo = reader.ReadInt32();

                var champUser = champMgr.memberList.Find(champUID);
                if (champUser != null)
                {
                    champUser.roundNo = roundNo;
                    champUser.seedNo = seedNo;
                }
            }
            //리그 일정
            byte scheduleCount = reader.ReadByte();
            for (int idx = 0 ; idx < scheduleCount ; ++idx)
            {

                EventMode.Championship.RoundMatch match = null;
                if (OnRead_CHAMP_MATCHINFO(reader, out match) == false)
                    continue;

				// Matches here do not get playState assigned. New round/match pairs are added; for
				// a pair already in the schedule, CopyTo is called on the cached match with the
				// freshly read one, and nothing new is added.
				match.isUserMatch = !(champMgr.userInfo.seedNo != match.topSeedNo && champMgr.userInfo.seedNo != match.botSeedNo);
				var cacheMatch = champMgr.schedule.FindMatch(match.roundNo, match.matchNo);
				if (cacheMatch == null)
					champMgr.AddMatch(match);
				else
					cacheMatch.CopyTo(match);
            }
            champMgr.schedule.Sort();
            //라운드 시작 시간
            var currentRoundTime = reader.ReadDouble();
            // The start time is set by key, so an update that keeps the same round number replaces
            // the stored time.
            champMgr.roomInfo.roundStartTimes[nextRoundNo] = System.DateTime.FromOADate(currentRoundTime);

            return Net.Result.OK;
        }
        /// <summary>
        /// Reads the champion flag byte so the packet is consumed, then returns OK.
        /// </summary>
        public static Net.Result OnRecv_E_CHAMP_TOURNAMENT_END(PacketRead reader)
        {
            //You Are Champion?
            byte isChamp = reader.ReadByte();

            return Net.Result.OK;
        }

        public static Net.Result OnSend_R_CHAMP_TOURNAMENT_REWARD()
        {
            if (Packet.Lock(PROTOCOL_TYPE_CHX.R_CHAMP_TOURNAMENT_REWARD) == false)
                return Net.Result.Locked;

            WaitingUI.Active(true);

            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE_CHX.R_CHAMP_TOURNAMENT_REWARD
                                                 , PACKET_ENCRYPT_TYPE.pET_NONE);
            if (packet.SendPacketChx(false) == false)
                return Net.Result.Failed;

            return Net.Result.OK;
        }
        /// <summary>
        /// reward stays null unless the status is OK. The fee, cost and total-point fields are read
        /// only to reach the winner and runner-up blocks.
        /// </summary>
        public static Result OnRecv_A_CHAMP_TOURNAMENT_REWARD(PacketRead reader, out TournamentReward reward)
        {
            Packet.Unlock(PROTOCOL_TYPE_CHX.R_CHAMP_TOURNAMENT_REWARD);
            WaitingUI.Active(false);
            reward = null;

            var result = new Net.Result(reader);
            if (result.isOK)
            {
                reward = new TournamentReward();

                reward.userRoundNo = reader.ReadInt32();
                reward.rewardItemTID = reader.ReadInt32();
                reward.rewardCount = reader.ReadInt32();
                int champEntryFeeTID = reader.ReadInt32();
                int champCostTID = reader.ReadInt32();
                int userTotalPoint = reader.ReadInt32();

                // Each of the top two finishers is a member block followed by win, draw and loss
                // counts as ints. The bool returned by OnRead_CHAMP_MEMBERINFO is not checked
                // here.
                OnRead_CHAMP_MEMBERINFO(reader, out reward.winner);
                reward.winnerRec.winCount = reader.ReadInt32();
                reward.winnerRec.drawCount = reader.ReadInt32();
                reward.winnerRec.loseCount = reader.ReadInt32();
                OnRead_CHAMP_MEMBERINFO(reader, out reward.second);
                reward.secondRec.winCount = reader.ReadInt32();
                reward.secondRec.drawCount = reader.ReadInt32();
                reward.secondRec.loseCount = reader.ReadInt32();
            }
            return result;
        }

        /// <summary>
        /// Sends the ready flag as a single byte, 1 for ready and 0 otherwise.
        /// </summary>
        public static Net.Result OnSend_R_CHAMP_MATCH_START(bool isReady)
        {
            if (Packet.Lock(PROTOCOL_TYPE_CHX.R_CHAMP_MATCH_START) == false)
                return Net.Result.Locked;

            WaitingUI.Active(true);

            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE_CHX.R_CHAMP_MATCH_START
                                                 , PACKET_ENCRYPT_TYPE.pET_NONE);
            packet.Serialize((byte)(isReady == false ? 0 : 1));
            if (packet.SendPacketChx(false) == false)
                return Net.Result.Failed;

            return Net.Result.OK;
        }
        public static Result OnRecv_A_CHAMP_MATCH_START(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE_CHX.R_CHAMP_MATCH_START);
            WaitingUI.Active(false);

            var result = new Net.Result(reader);
            if (result.isOK)
            {
                //본인 준비상태 응답...
                champMgr.userInfo.isReady = reader.ReadByte() > 0;
            }
            return result;
        }

        /// <summary>
        /// Another member's ready toggle. 1001 is returned when the UID is not in memberList,
        /// leaving all states unchanged.
        /// </summary>
        public static Net.Result OnRecv_E_CHAMP_CHAMGE_READY_STATE(PacketRead reader)
        {
            int champUID = reader.ReadInt32();
            bool isReady = reader.ReadByte() > 0 ;
            var user = champMgr.memberList.Find(champUID);
            if(user == null)
                return new Net.Result(PROTOCOL_TYPE_CHX.E_CHAMP_CHAMGE_READY_STATE.ToString(), 1001);

            user.isReady = isReady;
            return Net.Result.OK;
        }

        /// <summary>
        /// Fire-and-forget notice: it takes no lock and shows no waiting UI, because no reply is
        /// expected.
        /// </summary>
        public static Net.Result OnSend_N_CHAMP_SCENE_OUT()
        {
            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE_CHX.N_CHAMP_SCENE_OUT
                                                 , PACKET_ENCRYPT_TYPE.pET_NONE);
            if (packet.SendPacketChx(false) == false)
                return Net.Result.Failed;

            return Net.Result.OK;
        }

        /// <summary>
        /// Requests matching for the next league match. The isReady argument is not written to the
        /// packet, so the body is empty.
        /// </summary>
        public static Net.Result OnSend_R_CHAMP_MATCH_CONTINUE(bool isReady)
        {
            if (Packet.Lock(PROTOCOL_TYPE_CHX.R_CHAMP_MATCH_CONTINUE) == false)
                return Net.Result.Locked;

            WaitingUI.Active(true);

            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE_CHX.R_CHAMP_MATCH_CONTINUE
                                                 , PACKET_ENCRYPT_TYPE.pET_NONE);
            if (packet.SendPacketChx(false) == false)
                return Net.Result.Failed;
            
            return Net.Result.OK;
        }        
        /// <summary>
        /// 리그 매치 매칭요청에 따른 응답
        /// </summary>
        public static Result OnRecv_A_CHAMP_MATCH_CONTINUE(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE_CHX.R_CHAMP_MATCH_CONTINUE);
            WaitingUI.Active(false);

            var result = new Net.Result(reader);
            if (result.isOK)
            {
				// matchID is stored before the checks below, so it is updated even when one of
				// them fails.
				champMgr.matchID = reader.ReadUInt32();
				string strIP = reader.ReadStringA();
				ushort port = (ushort)reader.ReadInt16();

                // Failures here reuse the E_MATCH_MATCHING_CHAMP name: 1002 when the user's own
                // member info is missing, 1003 when the schedule has no match for the user's seed
                // in curRoundNo.
                if (champMgr.userInfo == null)
                    return new Net.Result(PROTOCOL_TYPE_CHX.E_MATCH_MATCHING_CHAMP.ToString(), 1002);

                champMgr.currMatch = champMgr.schedule.FindUserMatch(champMgr.userInfo.seedNo, champMgr.curRoundNo);
                if (champMgr.currMatch == null)
                    return new Net.Result(PROTOCOL_TYPE_CHX.E_MATCH_MATCHING_CHAMP.ToString(), 1003);

                // The match server address is recorded under ASERVER, then the connection starts
                // with OnAConnectResult_Champ as the callback.
                netMgr.UpdateAddress(SERVER_TYPE.ASERVER, strIP, port);
                netMgr.ConnectToServerEx(ka ?? (ka = OnAConnectResult_Champ), SERVER_TYPE.ASERVER);
            }
            else
                return result;

            return result;
        }

		/// <summary>
		/// Pushed when the server pairs a member. That member's seed finds the match in the current
		/// round, the match is marked Playing, and the client connects to the given ASERVER
		/// address. It returns 1002 for an unknown UID and 1003 when no match is found.
		/// </summary>
		public static Result OnRecv_E_MATCH_MATCHING_CHAMP(PacketRead reader)
        {
			champMgr.matchID = reader.ReadUInt32();
            int champUID = reader.ReadInt32();
			string strIP = reader.ReadStringA();
			ushort port = (ushort)reader.ReadInt16();

            var champUser = champMgr.memberList.Find(champUID);
            if (champUser == null)
                return new Net.Result(PROTOCOL_TYPE_CHX.E_MATCH_MATCHING_CHAMP.ToString(), 1002);

            champMgr.currMatch = champMgr.schedule.FindUserMatch(champUser.seedNo, champMgr.curRoundNo);
            if (champMgr.currMatch == null)
                return new Net.Result(PROTOCOL_TYPE_CHX.E_MATCH_MATCHING_CHAMP.ToString(), 1003);

            champMgr.currMatch.matchState = EventMode.Championship.MatchState.Playing;

            netMgr.UpdateAddress(SERVER_TYPE.ASERVER, strIP, port);
            netMgr.ConnectToServerEx(kb ?? (kb = OnAConnectResult_Champ), SERVER_TYPE.ASERVER);

            return Net.Result.OK;
        }
        /// <summary>
        /// Applies a finished match and moves the winner forward. Lookups that miss are skipped,
        /// but every field is still read so the reader stays aligned.
        /// </summary>
        public static Net.Result OnRecv_E_CHAMP_MATCH_RESULT(PacketRead reader)
		{
			int roundNo = reader.ReadInt32();
			int matchNo = reader.ReadInt32();

			int winSeedNo = reader.ReadInt32();
			// The loser's seed is read but not used; the winner's seed carries everything needed
			// below.
			int loseSeedNo = reader.ReadInt32();
			int drawRecType = reader.ReadByte();
			int topPoint = reader.ReadInt16();
			int botPoint = reader.ReadInt16();
			int topDefense = reader.ReadInt16();
			int botDefense = reader.ReadInt16();
			
			EventMode.Championship.RoundMatch resultMatch = champMgr.schedule.FindMatch(roundNo, matchNo);
			if (resultMatch != null)
			{
				resultMatch.ApplyResult(winSeedNo, topPoint, botPoint);
				resultMatch.ApplyDraw((EventMode.Championship.DrawRecType)drawRecType, topDefense, botDefense);
			}


			int nextRoundNo = reader.ReadInt32();
			int nextMatchNo = reader.ReadInt32();
			// Side index 0 places the winner in the next match's top slot, and any other value
			// places it in the bottom slot. For example, winSeed 5 with side 1 sets
			// nextMatch.botSeedNo to 5.
			int winSideIdx = reader.ReadByte();

			EventMode.Championship.RoundMatch nextMatch = champMgr.schedule.FindMatch(nextRoundNo, nextMatchNo);
			if (nextMatch != null)
			{
				if (winSideIdx == 0)
					nextMatch.topSeedNo = winSeedNo;
				else
					nextMatch.botSeedNo = winSeedNo;
			}

			// If the user's seed won, the user's round advances to the next match's round, which
			// keeps FindUserMatch pointed at the right round.
			if (winSeedNo == champMgr.userInfo.seedNo)
				champMgr.userInfo.roundNo = nextRoundNo;

			return Net.Result.OK;
		}

		/// <summary>
		/// Invites a friend to the current room. It locks the request but does not show the waiting
		/// UI, though the reply handler hides it.
		/// </summary>
		public static Net.Result OnSend_R_CHAMP_INVITE(int FriendIndex)
		{
			if (Packet.Lock(PROTOCOL_TYPE_CHX.R_CHAMP_INVITE) == false)
				return Net.Result.Locked;

			PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE_CHX.R_CHAMP_INVITE, PACKET_ENCRYPT_TYPE.pET_NONE);

			packet.Serialize(FriendIndex);

			if (packet.SendPacketChx(false) == false)
				return Net.Result.Failed;

			return Net.Result.OK;
		}
		/// <summary>
		/// Despite the OnSend prefix, this parses the invite reply: it unlocks R_CHAMP_INVITE and
		/// returns the sender index only on OK.
		/// </summary>
		public static Net.Result OnSend_A_CHAMP_INVITE(PacketRead reader, out int sendUserIndex)
		{
			sendUserIndex = 0;
			Packet.Unlock(PROTOCOL_TYPE_CHX.R_CHAMP_INVITE);
			WaitingUI.Active(false);
			  
			var result = new Net.Result(reader);

			if (result.isOK)
			{
				sendUserIndex = reader.ReadInt32();
			}

			return result;
		}
		/// <summary>
		/// Pushed when a friend invites this user. It reads the friend's base info and the room
		/// info, then shows a prompt. Both objects are captured by the button callback, which uses
		/// the room ID and password later.
		/// </summary>
		public static void OnRecv_E_CHAMP_INVITE(PacketRead reader)
		{
			FriendBase FB = new FriendBase();
			EventMode.Championship.RoomInfo ChampInfo = new EventMode.Championship.RoomInfo();

			OnRead_FRIEND_BASE(reader, FB);
			OnRead_CHAMP_ROOMINFO(reader, ChampInfo);

			AlarmBoxUI.OnFriendInvite(FB.accountName, ChampInfo.roomName
				, (id) =>
					{
						var quickMatchMgr = Singleton<QuickMatchManager>.Inst;
						// If no QuickMatchManager instance exists, the click is ignored and the
						// prompt stays open.
						if (quickMatchMgr == null) return;
						else if (id == AlarmBox.ButtonID.Left)
						{
							// Left button: closes the prompt, sends the deny notice, then requests
							// join info for the invited room, in that order.
							AlarmBoxUI.Close(true);
							OnSend_N_CHAMP_INVITE_DENY();
							OnSend_R_CHAMP_JOININFO(ChampInfo.roomID, ChampInfo.password);
						}
						if (id == AlarmBox.ButtonID.Cancel)
						{
							AlarmBoxUI.Close(true);
							OnSend_N_CHAMP_INVITE_DENY();
						}
					});
			
		}

		/// <summary>
		/// Notice on the main server with no body and no lock; the send result is discarded.
		/// </summary>
		public static void OnSend_N_CHAMP_INVITE_DENY()
		{
			PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.N_CHAMP_INVITE_DENY, PACKET_ENCRYPT_TYPE.pET_NONE);
			packet.SendPacketEx(false);
		}
		/// <summary>
		/// Invite-failure event. It does not touch any lock, and sendUserIndex stays 0 unless the
		/// status is OK.
		/// </summary>
		public static Net.Result OnRecv_E_CHAMP_INVITE_FAIL(PacketRead reader, out int sendUserIndex)
		{
			sendUserIndex = 0;

			var result = new Net.Result(reader);

			if (result.isOK)
			{
				sendUserIndex = reader.ReadInt32();
			}

			return result;
		}

		/// <summary>
		/// Despite the OnRecv prefix, this sends an empty N_CHAMP_TEST_FORCE_REGIST notice on the
		/// championship connection.
		/// </summary>
		public static void OnRecv_N_CHAMP_TEST_FORCE_REGIST()
		{
			PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE_CHX.N_CHAMP_TEST_FORCE_REGIST, PACKET_ENCRYPT_TYPE.pET_NONE);
			packet.SendPacketChx(false);
		}

		public static Result OnSend_R_CHAMP_TEST(int type)
		{
			PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE_CHX.R_CHAMP_TEST, PACKET_ENCRYPT_TYPE.pET_NONE);
			// The test type is cast to a byte, so only its low 8 bits are sent; for example, 256
			// goes out as 0.
			packet.Serialize((byte)type);
			if (packet.SendPacketChx(false) == false)
				return Net.Result.Failed;

			return Net.Result.OK;
		}

		/// <summary>
		/// Only turns the reply into a Result; no payload is read.
		/// </summary>
		public static Result OnRecv_A_CHAMP_TEST(PacketRead reader)
		{
			var result = new Net.Result(reader);

			if (result.isOK)
			{

			}

			return result;
		}
	}
}
