/*
 * Sends client requests, and parses server replies and pushes, for accounts, notifications,
 * broadcasts, startup data, play records, play patterns, name changes and skin or emblem equips.
 * Results are stored in shared managers or in the caller's ref and out values. Most senders take a
 * per-protocol lock through Packet.Lock and show the waiting UI. The OnRecv handler for the same
 * protocol releases that lock and hides the UI before reading, so a repeat request returns
 * Result.Locked until its answer arrives. Every handler reads fields strictly in wire order, so
 * each read, even one whose value is discarded, keeps the later fields aligned.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using MyClub;
using League;
using Match;
using EventMode;

namespace Net
{
    public static partial class GProtocol
    {
        #region ====================================【일반 프로토콜 수신】====================================
        /// <summary> (MyClubScene, QuickMatchScene) </summary>
        public static void OnRead_GAMENOTI(PacketRead reader)
        {
            // Reads a byte-counted list of notification entries, each a type byte, a count and a
            // sub value, and passes each one to GameNotiManager in arrival order. A count of 0
            // reads nothing more. Both the standalone update push and the startup game-info load
            // call this, so the two packets share this layout.
            byte gameNotifyCount = reader.ReadByte();
            for (int index = 0; index < gameNotifyCount; ++index)
            {
                // Each entry is 9 bytes: 1 for the type and 4 each for count and subValue. For
                // example, 3 entries take 28 bytes including the leading count byte.
                GameNotiType type = (GameNotiType)reader.ReadByte();
                int count = reader.ReadInt32();
                int subValue = reader.ReadInt32();

                Singleton<GameNotiManager>.Inst.UpdateNotification(type, count, subValue);
            }
        }


        #region << 방송 >>
        /// <summary>
        /// Handles a server broadcast push. It reads a type, an account name, two ints and a 64-bit
        /// amount, wraps them in a BroadCastBase and queues it on BroadCastManager. No lock is
        /// taken or released here.
        /// </summary>
        public static void OnRecv_E_BROADCAST_MESSAGE(PacketRead reader)
        {
            int broadcastType = reader.ReadInt32();
            string accountName = reader.ReadString();
            int mainValue = reader.ReadInt32();
            int subValue = reader.ReadInt32();
            long getMoneyAmount = reader.ReadInt64();

            BroadCastBase broadCast = new BroadCastBase();
            broadCast.broadcastType = broadcastType;
            // extraValues are stored in a different order from the wire: name, money amount,
            // mainValue, subValue. Anything that reads them by position depends on this order, not
            // on the packet's.
            broadCast.extraValues.Add(accountName);
            broadCast.extraValues.Add(getMoneyAmount);
            broadCast.extraValues.Add(mainValue);
            broadCast.extraValues.Add(subValue);

            Singleton<BroadCastManager>.Inst.Push(broadCast);
        }

        /// <summary>
        /// Reads the notice text so the reader moves past it; the text is not stored or passed on
        /// here.
        /// </summary>
        public static void OnRecv_E_BROADCAST_NOTICE(PacketRead reader)
        {
            string noticeContent = reader.ReadString();
        }
        #endregion


        #region << 게임 노티 >>
        /// <summary>
        /// Sends a one-byte notification update with no lock and no waiting UI, so calls are not
        /// held back by an earlier one. Returns Failed only when SendPacketEx reports failure.
        /// </summary>
        public static Result OnSend_N_GAMENOTI_UPDATE(byte gameNoti)
        {
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.N_GAMENOTI_UPDATE, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(gameNoti);

            if (false == writer.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        /// <summary>
        /// The update push has the same body as the notification block inside the startup load, so
        /// it reuses the shared reader.
        /// </summary>
        public static void OnRecv_E_GAMENOTI_UPDATE(PacketRead reader)
        {
            OnRead_GAMENOTI(reader);
        }
        #endregion
        #endregion




        #region ========================================【로그인/회원가입】(LobbyScene, LobbyProportion)========================================
        //가입 -> (서버) -> 가입완료
        public static Result OnSend_R_ACCOUNT_CREATE()
        {
            // The lock allows one account-create request at a time; OnRecv_A_ACCOUNT_CREATE
            // releases it. No fields are serialized into this request.
            if (false == Packet.Lock(PROTOCOL_TYPE.R_ACCOUNT_CREATE))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_ACCOUNT_CREATE, PACKET_ENCRYPT_TYPE.pET_NONE);

            if (false == writer.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        /// <summary>
        /// Releases the create lock and hides the waiting UI before parsing. It then turns on the
        /// user info box notification setting whatever the result code is, and returns the Result
        /// read from the reader for the caller to inspect.
        /// </summary>
        public static Result OnRecv_A_ACCOUNT_CREATE(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_ACCOUNT_CREATE);

            WaitingUI.Active(false);

            GameSetting.UpdateSetting(SettingType.UserInfoBoxNoti, true);

            return new Result(reader);
        }


        //신규 회원닉네임 중복체크-아이디체크(LobbyScene)
        public static Result OnSend_R_ACCOUNT_NAMECHECK(string accountName)
        {
            // Unlike the other account requests, the name check does not show the waiting UI, and
            // its reply handler does not hide it.
            if (false == Packet.Lock(PROTOCOL_TYPE.R_ACCOUNT_NAMECHECK))
                return Result.Locked;

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_ACCOUNT_NAMECHECK, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(accountName);

            if (false == writer.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        /// <summary>
        /// The reply carries nothing after the Result that this handler reads, so the caller judges
        /// the outcome from the Result alone.
        /// </summary>
        public static Result OnRecv_A_ACCOUNT_NAMECHECK(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_ACCOUNT_NAMECHECK);

            return new Result(reader);
        }


        //로그인 요청 -> (서버) -> 로그인 완료됨
        public static Result OnSend_R_ACCOUNT_LOGIN(string deviceID)
        {
            // Login takes its own lock and shows the waiting UI until OnRecv_A_ACCOUNT_LOGIN runs.
            if (false == Packet.Lock(PROTOCOL_TYPE.R_ACCOUNT_LOGIN))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_ACCOUNT_LOGIN, PACKET_ENCRYPT_TYPE.pET_NONE);
            // The device ID is written with SerializeA rather than the Serialize used for the
            // other strings in this file, so switching writers changes the bytes sent.
            writer.SerializeA(deviceID);

            if (false == writer.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        /// <summary>
        /// loginResult stays null unless the Result is OK. In that case two flag bytes follow, each
        /// true for any nonzero value: 2 gives true and 0 gives false.
        /// </summary>
        public static Result OnRecv_A_ACCOUNT_LOGIN(PacketRead reader, out LoginResult loginResult)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_ACCOUNT_LOGIN);

            WaitingUI.Active(false);

            // Assigned before parsing so that a failed result leaves the out value null rather
            // than unset.
            loginResult = null;

            Result result = new Result(reader);
            if (result.isOK)
            {
                loginResult = new LoginResult();
                loginResult.isNewAccount = (reader.ReadByte() == 0) ? false : true;
                loginResult.isRecommandUpdate = (reader.ReadByte() == 0) ? false : true;
            }

            return result;
        }


        #region << 종료(강제종료) >>
        /// <summary>
        /// No Result is read from this push, so the first byte is the logout type itself. The
        /// handler returns OK once that byte is read.
        /// </summary>
        public static Result OnRecv_E_ACCOUNT_LOGOUT(PacketRead reader, out byte logoutType)
        {
            logoutType = reader.ReadByte();

            return Result.OK;
        }
        #endregion
        #endregion




        #region ====================================【초기데이터 로드】(LobbyScene)(User/MyClub/Mastery...)====================================
        /// <summary> 회원 초기 데이터 로드 (서버접속 중 ... OnReady()처럼 넷 프로토콜 콜백하여 실행된 게 아닙니다. 커넥트하면서 유저 -> 서버에 동기화 날림) </summary>
        public static Result OnRecv_E_LOAD_GAMEINFO(PacketRead reader)
        {
            #region << 계정 정보 >>
            // The startup load has no Result header; the account fields start at the first byte.
            // The scalar fields up to the interest list are read into locals first and applied
            // afterward, so the parsing depends on the order of the reads, not of the assignments.
            int accountID = reader.ReadInt32();
            string nickName = reader.ReadString();
            int nameChangeCount = reader.ReadInt32();
            #endregion


            #region << (Money)Common : Gold/Cash/Mileage >>
            long gold = reader.ReadInt64();
            long cash = reader.ReadInt64();
            long mileage = reader.ReadInt64();
            #endregion


            #region << 계정 경험치 >>
            long accountExp = reader.ReadInt64();
            #endregion


            #region << equipEmblemTID/equipSkinTID >>
            int equipEmblemTID = reader.ReadInt32();
            int equipSkinTID = reader.ReadInt32();
            #endregion


            #region << 마이클럽팀팀력/스펙포인트 - TP/SP >>
            // TP and SP arrive as 32-bit ints, while gold, cash and mileage above are 64-bit.
            int myClubTP = reader.ReadInt32();
            int myClubSP = reader.ReadInt32();
            #endregion


            #region << 챌린지 포인트 >>
            int challengePoint = reader.ReadInt32();
            #endregion


            // These five fields sit between the challenge point and the interest list. The two
            // create-state bytes are mapped to create states further down.
            int championshipRoomID = reader.ReadInt32();
            byte dayOfWeek = reader.ReadByte();
            int conditionTime = reader.ReadInt32();
            byte myClubCreateState = reader.ReadByte();
            byte leagueCreateState = reader.ReadByte();


            #region << 경매 관심 목록 >>
            // The interest list is cleared before refilling, so a repeated load replaces the list
            // rather than appending to it. Each entry is one 32-bit ID; for example, 4 interests
            // take 1 + 16 bytes.
            myClubMgr.auctionMgr.interest.ClearInterest();

            byte interestCount = reader.ReadByte();
            for (int index = 0; index < interestCount; ++index)
            {
                int interestID = reader.ReadInt32();
                myClubMgr.auctionMgr.interest.AddInterest(interestID);
            }
            #endregion


            // Account ID, name and experience are written straight into userInfo.account, while
            // the name-change count and the balances go through setter methods.
            userInfo.account.accountID = accountID;
            userInfo.account.accountName = nickName;
            userInfo.account.accountExp = accountExp;

            userInfo.SetNameChangeCount(nameChangeCount);

            //급여/보너스(재화)
            userInfo.SetMoneyWithoutSave(MoneyType.Gold, gold);
            userInfo.SetMoneyWithoutSave(MoneyType.Cash, cash);
            userInfo.SetMoneyWithoutSave(MoneyType.Mileage, mileage);
            // Like gold, cash and mileage just above, these use SetMoneyWithoutSave, whereas the
            // name-change reply uses SetMoney for its balances.
            userInfo.SetMoneyWithoutSave(MoneyType.MyClubTP, myClubTP);
            userInfo.SetMoneyWithoutSave(MoneyType.MyClubSP, myClubSP);
            userInfo.SetMoneyWithoutSave(MoneyType.ChallengePoint, challengePoint);

            // The skin time setting is computed locally from the current skin time and cast to
            // int; it is not read from the packet.
            GameSetting.UpdateSetting(SettingType.SkinTime, (int)Manage.Skin.Utility.GetCurrentSkinTime());

            // Any nonzero state byte counts as created (for example 1 or 2 both give WasCreated); only
            // 0 gives NotCreate.
            myClubMgr.SetCreate((0 < myClubCreateState) ? MyClub.CreateState.WasCreated : MyClub.CreateState.NotCreate);
            // The league state uses the same nonzero rule as the club state but goes through
            // OnCreateState instead of SetCreate.
            leagueMgr.OnCreateState((0 < leagueCreateState) ? League.CreateState.WasCreated : League.CreateState.NotCreate);

            // The championship room ID from the packet is passed to JoinRoom unchanged.
            eventModeMgr.champMgr.JoinRoom(championshipRoomID);

            Manage.Utility.dayOfWeek = dayOfWeek;

            // OnStart receives the packet's condition time before AddAction registers the club
            // condition refresh.
            Singleton<ConditionTimer>.Inst.OnStart(conditionTime);
            Singleton<ConditionTimer>.Inst.AddAction(new ConditionTimer.Action(ConditionTimer.Type.MyClub_Player, myClubMgr.RefreshCondition));

            // The notification block sits in the middle of this packet, after the fields above and
            // before the emblem list, so it must be read exactly here.
            OnRead_GAMENOTI(reader);



            #region << 스킨/엠블럼 재료창고/추가 >>
            #region << 엠블럼 >>
            // Each emblem entry is 12 bytes: a TID int, two flag bytes, a 16-bit day count and a
            // 32-bit remaining time. For example, 2 emblems take 1 + 24 bytes.
            byte emblemCount = reader.ReadByte();
            
            for (int index = 0; index < emblemCount; ++index)
            {
                int emblemTID = reader.ReadInt32();
                byte isOwning = reader.ReadByte();
                byte isNoti = reader.ReadByte();
                short dayCount = reader.ReadInt16();
                int remainTime = reader.ReadInt32();
                
                // Unlike the create-state bytes, the owning and notification flags are true only
                // when the byte is exactly 1, so a byte of 2 maps to false.
                Singleton<UserInfo>.Inst.emblemMgr.Add(new User.EmblemBase
                    (emblemTID, 1 == isOwning, 1 == isNoti, dayCount, remainTime));
            }

            // The default emblem is added after the server's list, owned and without notification.
            // Only then is the equipped TID selected, so SetCurrent runs once both the server's
            // emblems and the default are in the manager.
            Singleton<UserInfo>.Inst.emblemMgr.Add(new User.EmblemBase(UserEmblemListTBL.GetDefaultTID(), true, false, 0, 0));
            Singleton<UserInfo>.Inst.emblemMgr.SetCurrent(equipEmblemTID);
            #endregion


            #region << 스킨 >>
            // Skins use the same 12-byte entry layout and the same exactly-1 flag rule as emblems.
            byte skinCount = reader.ReadByte();
            
            for (int index = 0; index < skinCount; ++index)
            {
                int skinTID = reader.ReadInt32();
                byte isOwning = reader.ReadByte();
                byte isNoti = reader.ReadByte();
                short dayCount = reader.ReadInt16();
                int remainTime = reader.ReadInt32();
                
                Singleton<UserInfo>.Inst.skinMgr.Add(new User.SkinBase(skinTID, 1 == isOwning, 1 == isNoti, dayCount, remainTime));
            }

            // As with emblems, the default skin is added before the equipped skin is set.
            Singleton<UserInfo>.Inst.skinMgr.Add(new User.SkinBase(UserSkinListTBL.GetDefaultTID(), true, false, 0, 0));
            Singleton<UserInfo>.Inst.skinMgr.SetCurrent(equipSkinTID);
            #endregion
            #endregion





            #region << <화면 9> 마스터리 숙련도 >>
            // A fresh cache object replaces any previous one, and the point array is then sized to
            // the received count.
            Singleton<UserInfo>.Inst.masteryMgr.infoCacheData = new global::Mastery.InfoCacheData();
            byte masteryPointCount = reader.ReadByte();
            Singleton<UserInfo>.Inst.masteryMgr.infoCacheData.arr_masteryPoint = new int[(int)(masteryPointCount)];
            // Each point entry holds two ints, and only the second is kept. For example, a count
            // of 3 reads 6 ints and stores the 2nd, 4th and 6th at indexes 0, 1 and 2.
            for (int j = 0; j < masteryPointCount; ++j)
            {
                int unknownPoint = reader.ReadInt32();
                Singleton<UserInfo>.Inst.masteryMgr.infoCacheData.arr_masteryPoint[j] = reader.ReadInt32();
            }
            #endregion

            // The skill key list is rebuilt from a second byte count, which reuses the
            // masteryPointCount variable.
            Singleton<UserInfo>.Inst.masteryMgr.infoCacheData.lstSkillCustomKey = new List<UserMasterySkillCustomKey>();

            masteryPointCount = reader.ReadByte();

            // Each key entry reads three ints: a leading value that is discarded, then the list
            // TID and the level.
            for (int j = 0; j < masteryPointCount; ++j)
            {
                UserMasterySkillCustomKey custom_key = new UserMasterySkillCustomKey();
                reader.ReadInt32(); // userID
                custom_key.listTID = reader.ReadInt32(); // tid
                custom_key.level = reader.ReadInt32();
                Singleton<UserInfo>.Inst.masteryMgr.infoCacheData.lstSkillCustomKey.Add(custom_key);
            }

            // The cache is handed to CacheMasteryInfo only after both lists are filled.
            Singleton<UserInfo>.Inst.masteryMgr.CacheMasteryInfo(Singleton<UserInfo>.Inst.masteryMgr.infoCacheData);


            // Returns OK once every field has been read; this handler builds no Result from the
            // packet.
            return Result.OK;
        }


        /// <summary> 회원 초기 데이터 로드@[아이템] (서버접속 중 ... OnReady()처럼 넷 프로토콜 콜백하여 실행된 게 아닙니다. 커넥트하면서 유저 -> 서버에 동기화 날림) </summary>
        public static Result OnRecv_E_LOAD_ITEMINFO(PacketRead reader)
        {
            // The item load has no Result header and starts with a 16-bit card count, so at most
            // 32767 entries can be described. A negative value makes the loop read nothing.
            short playerListCount = reader.ReadInt16(); // 선수카드 총수

            #region << < 각 항목별 반복 수신 > >>
            for (int index = 0; index < playerListCount; ++index)
            {
                // Each entry is 21 bytes: five ints with one byte in fourth place. The byte is
                // passed to AddItem as a raw byte, not turned into a bool.
                int playerItemTID = reader.ReadInt32();
                int purchaseType = reader.ReadInt32();
                int trainLevelCount = reader.ReadInt32();
                byte isNotiDot = reader.ReadByte();
                int trainLevelCountBeforeReset = reader.ReadInt32();

                int playerTID = reader.ReadInt32();

                itemMgr.AddItem(playerItemTID, purchaseType, trainLevelCount, isNotiDot, trainLevelCountBeforeReset, playerTID);
            }
            #endregion


            #region << <마이클럽> 유니폼/패치 >>
            int equipPatch = reader.ReadInt32();
            int equipUniform = reader.ReadInt32();


            // Both slots are unequipped before the received IDs are equipped, so any earlier equip
            // is cleared first.
            myClubMgr.TeamUnEquip(MyClub.EquipType.Patch);
            myClubMgr.TeamUnEquip(MyClub.EquipType.Uniform);

            myClubMgr.TeamOnEquip(MyClub.EquipType.Patch, equipPatch);
            myClubMgr.TeamOnEquip(MyClub.EquipType.Uniform, equipUniform);
            #endregion

            return Result.OK;
        }
        #endregion





        #region ====================================【전적1 - 종합전적】(PlayboardScene)====================================
        /// <summary>
        /// Sends the game index for the club record board and locks that protocol until the reply
        /// handler below runs.
        /// </summary>
        public static Result OnSend_R_ACCOUNT_PLAYBOARD_MYCLUB(int gameIndex)
        {
            if (false == Packet.Lock(Net.PROTOCOL_TYPE.R_ACCOUNT_PLAYBOARD_MYCLUB))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(Net.PROTOCOL_TYPE.R_ACCOUNT_PLAYBOARD_MYCLUB, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(gameIndex);

            if (false == writer.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        /// <summary>
        /// Fills the caller's team TID, overall, season and versus values only when the Result is
        /// OK. On failure they keep whatever the caller passed in.
        /// </summary>
        public static Result OnRecv_A_ACCOUNT_PLAYBOARD_MYCLUB(PacketRead reader,
            ref int myClubTeamTID, ref int myClubTeamOverall,
            ref UserInfoBoxUI.SetInfo.Season season,
            ref MyClub.Versus versus)
        {
            Packet.Unlock(Net.PROTOCOL_TYPE.R_ACCOUNT_PLAYBOARD_MYCLUB);

            WaitingUI.Active(false);

            Result result = new Result(reader);
            if (result.isOK)
            {
                // The first int is read and discarded before the team TID. The overall arrives as
                // a byte and is stored in an int.
                int myClubTeamTIDCheck = reader.ReadInt32();

                myClubTeamTID = reader.ReadInt32();
                myClubTeamOverall = reader.ReadByte();

                // league and unknown6 are not copied into season but must still be read, in this
                // order, to keep the later offsets right.
                byte league = reader.ReadByte();
                byte level = reader.ReadByte();
                byte series = reader.ReadByte();
                byte roundNumber = reader.ReadByte();
                int unknown6 = reader.ReadInt32();
                byte rank = reader.ReadByte();
                bool isPostSeason = 0 < reader.ReadByte();
                byte win = reader.ReadByte();
                byte draw = reader.ReadByte();
                byte lose = reader.ReadByte();

                season.seasonSeries = series;
                season.seasonLevel = level;

                season.rank = rank;
                season.isPostSeason = isPostSeason;
                season.win = win;
                season.draw = draw;
                season.lose = lose;
                season.roundNumber = roundNumber;

                // Each versus entry is 25 bytes: a type byte and six ints, the last of which is
                // discarded.
                byte versusMatchCount = reader.ReadByte();
                for (byte index = 0; index < versusMatchCount; ++index)
                {
                    byte versusMatchtype = reader.ReadByte();
                    int versusWin = reader.ReadInt32();
                    int versusDraw = reader.ReadInt32();
                    int versusLose = reader.ReadInt32();
                    int versusRank = reader.ReadInt32();
                    int unknown4 = reader.ReadInt32();
                    int unknown5 = reader.ReadInt32();

                    // Only the Action type goes to versus.action; every other type byte overwrites
                    // versus.highlight. If two non-Action entries arrive, highlight ends up with
                    // the later one.
                    if (versusMatchtype == (byte)MyClub.VersusType.Action)
                    {
                        // The rank and the fifth int go to SetCurrRank together before the win,
                        // lose and draw counts are copied.
                        versus.action.SetCurrRank(versusRank, unknown4);

                        versus.action.record.winCount = versusWin;
                        versus.action.record.loseCount = versusLose;
                        versus.action.record.drawCount = versusDraw;
                    }
                    else
                    {
                        versus.highlight.SetCurrRank(versusRank, unknown4);

                        versus.highlight.record.winCount = versusWin;
                        versus.highlight.record.loseCount = versusLose;
                        versus.highlight.record.drawCount = versusDraw;
                    }
                }
            }

            return result;
        }
        #endregion




        #region ====================================【전적2 - 퀵매치 승패 통계】(PlayboardScene)====================================
        /// <summary>
        /// Uses the same lock and waiting-UI pattern as the other record requests, keyed to the
        /// quick match protocol.
        /// </summary>
        public static Result OnSend_R_ACCOUNT_PLAYBOARD_QUICKMATCH(int gameIndex)
        {
            if (false == Packet.Lock(PROTOCOL_TYPE.R_ACCOUNT_PLAYBOARD_QUICKMATCH))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_ACCOUNT_PLAYBOARD_QUICKMATCH, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(gameIndex);

            if (false == writer.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        /// <summary>
        /// Writes win, draw and lose into the caller's array at the index given by each entry's
        /// type byte.
        /// </summary>
        public static Result OnRecv_A_ACCOUNT_PLAYBOARD_QUICKMATCH(PacketRead reader, ref QuickMatch.Record[] quickMatchWLD)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_ACCOUNT_PLAYBOARD_QUICKMATCH);

            WaitingUI.Active(false);

            Result result = new Result(reader);
            if (result.isOK)
            {
                // The leading 32-bit total is read first so that the list count is taken from the
                // right offset.
                int winTotalCount = reader.ReadInt32();

                byte count = reader.ReadByte();
                for (byte index = 0; index < count; ++index)
                {
                    byte type = reader.ReadByte();
                    int win = reader.ReadInt32();
                    int draw = reader.ReadInt32();
                    int lose = reader.ReadInt32();

                    int gameCount = win + draw + lose;

                    // A type at or beyond the array length is skipped after its 13 bytes have
                    // already been read, so the stream stays aligned. With a 3-element array,
                    // types 3 and above are ignored.
                    if (quickMatchWLD.Length <= type)
                        continue;

                    quickMatchWLD[type].win = win;
                    quickMatchWLD[type].lose = lose;
                    quickMatchWLD[type].draw = draw;
                }
            }

            return result;
        }
        #endregion




        #region ====================================【전적3 - 리그기록】(PlayboardScene)====================================
        public static Result OnSend_R_ACCOUNT_PLAYBOARD_LEAGUE(int gameIndex)
        {
            if (false == Packet.Lock(PROTOCOL_TYPE.R_ACCOUNT_PLAYBOARD_LEAGUE))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_ACCOUNT_PLAYBOARD_LEAGUE, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(gameIndex);

            if (false == writer.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        /// <summary>
        /// Fills the league record only when the Result is OK and its code is not
        /// S_ACCOUNT_PLAYBOARD_NOT_CREATED_LEAGUE.
        /// </summary>
        public static Result OnRecv_A_ACCOUNT_PLAYBOARD_LEAGUE(PacketRead reader, ref UserInfoBoxUI.SetInfo.League league)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_ACCOUNT_PLAYBOARD_LEAGUE);

            WaitingUI.Active(false);

            Result result = new Result(reader);
            if (result.isOK)
            {
                // The whole 29-byte payload is read before the return code is checked, so the
                // not-created case still consumes every field.
                int unknownFameValue = reader.ReadInt32();

                int teamTID = reader.ReadInt32();
                byte overall = reader.ReadByte();
                byte division = reader.ReadByte();
                byte level = reader.ReadByte();
                byte series = reader.ReadByte();
                byte rank = reader.ReadByte();
                // Any nonzero post-season byte counts as true.
                bool isPostSeason = 0 < reader.ReadByte();
                byte win = reader.ReadByte();
                byte draw = reader.ReadByte();
                byte lose = reader.ReadByte();

                int famePoint = reader.ReadInt32();
                long leagueMoney = reader.ReadInt64();

                // This return code passes result.isOK, yet the handler leaves league untouched and
                // returns the result so the caller can see the code.
                if (ReturnCode.S_ACCOUNT_PLAYBOARD_NOT_CREATED_LEAGUE == result.returnCode)
                    return result;

                league.leagueSeries = series;
                league.teamTID = teamTID;
                league.overall = overall;
                league.leagueLevel = level;
                league.rank = rank;
                league.isPostSeason = isPostSeason;
                league.win = win;
                league.lose = lose;
                league.draw = draw;
                league.famePoint = famePoint;
                league.leagueMoney = leagueMoney;
            }

            return result;
        }
        #endregion




        #region ====================================【플레이패턴1 - 마이클럽 타석/구질/존/루트】(PlayboardPatternUI)====================================
        /// <summary>
        /// Locks the club play-pattern request and shows the waiting UI until its reply handler
        /// runs.
        /// </summary>
        public static Result OnSend_R_ACCOUNT_PLAYPATTERN_MYCLUB(int gameIndex)
        {
            if (false == Packet.Lock(PROTOCOL_TYPE.R_ACCOUNT_PLAYPATTERN_MYCLUB))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_ACCOUNT_PLAYPATTERN_MYCLUB, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(gameIndex);

            if (false == writer.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        /// <summary>
        /// isCreate is reset to false first, so a failed Result reports false. When the Result is
        /// OK, isCreate is true only for a byte of exactly 1.
        /// </summary>
        public static Result OnRecv_A_ACCOUNT_PLAYPATTERN_MYCLUB(PacketRead reader, ref bool isCreate, ref User.Record userRecord)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_ACCOUNT_PLAYPATTERN_MYCLUB);

            WaitingUI.Active(false);

            isCreate = false;

            Result result = new Result(reader);
            if (result.isOK)
            {
                int winTotalCount = reader.ReadInt32();

                isCreate = 1 == reader.ReadByte();

                // A null record is replaced by a new one, which reaches the caller through the ref
                // parameter.
                if (null == userRecord)
                    userRecord = new User.Record();

                // Exactly 18 pitcher ints and then 18 batter ints, 144 bytes in all, come before
                // the play pattern section. These counts are fixed in the code, not read from the
                // packet.
                for (int index = 0; index < 18; ++index)
                    userRecord.pitcherRecord[index] = reader.ReadInt32();

                for (int index = 0; index < 18; ++index)
                    userRecord.batterRecord[index] = reader.ReadInt32();

                // The pattern is copied into a local and passed by ref to the shared pattern
                // reader, which reads the rest of the reply.
                UserPlayPattern playPattern = userRecord.playPattern;
                OnRead_USER_PLAYPATTERN(reader, ref playPattern);
            }

            return result;
        }
        #endregion




        #region ====================================【플레이패턴2 - 퀵매치 타격/투구/존/루트】(PlayboardPatternUI)====================================
        /// <summary>
        /// Locks the quick match play-pattern request and shows the waiting UI until its reply
        /// handler runs.
        /// </summary>
        public static Result OnSend_R_ACCOUNT_PLAYPATTERN_QUICKMATCH(int gameIndex)
        {
            if (false == Packet.Lock(PROTOCOL_TYPE.R_ACCOUNT_PLAYPATTERN_QUICKMATCH))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_ACCOUNT_PLAYPATTERN_QUICKMATCH, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(gameIndex);

            if (false == writer.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        /// <summary>
        /// Reads four sections, each a byte count followed by entries that start with a type byte
        /// used directly as the index into quickMatchRecord. A type can appear in some sections and
        /// not in others.
        /// </summary>
        public static Result OnRecv_A_ACCOUNT_PLAYPATTERN_QUICKMATCH(PacketRead reader, ref User.Record[] quickMatchRecord)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_ACCOUNT_PLAYPATTERN_QUICKMATCH);

            WaitingUI.Active(false);

            Result result = new Result(reader);
            if (result.isOK)
            {
                int winTotalCount = reader.ReadInt32();

                // Each pitcher entry is 73 bytes: the type byte and 18 ints. Batter entries below
                // use the same size.
                byte quickMatchPitcherRecordCount = reader.ReadByte();
                for (int index = 0; index < (int)quickMatchPitcherRecordCount; ++index)
                {
                    byte type = reader.ReadByte();
                    User.Record record = quickMatchRecord[(int)type];

                    for (int index2 = 0; index2 < 18; ++index2)
                        record.pitcherRecord[index2] = reader.ReadInt32();
                }

                byte quickMatchBatterRecordCount = reader.ReadByte();
                for (int index = 0; index < (int)quickMatchBatterRecordCount; ++index)
                {
                    byte type = reader.ReadByte();
                    User.Record record = quickMatchRecord[(int)type];

                    for (int index2 = 0; index2 < 18; ++index2)
                        record.batterRecord[index2] = reader.ReadInt32();
                }

                // The zone and path sections use their own readers, OnRead_USER_PLAYPATTERN_ZONE
                // and OnRead_USER_PLAYPATTERN_PATH, rather than the full pattern reader used by
                // the club and league replies.
                byte playPatternCount = reader.ReadByte();
                for (int index = 0; index < (int)playPatternCount; ++index)
                {
                    byte type = reader.ReadByte();
                    User.Record record = quickMatchRecord[(int)type];
                    UserPlayPattern playPattern = record.playPattern;
                    OnRead_USER_PLAYPATTERN_ZONE(reader, ref playPattern);
                }

                byte headingZoneCount = reader.ReadByte();
                for (int index = 0; index < (int)headingZoneCount; ++index)
                {
                    byte type = reader.ReadByte();
                    User.Record record = quickMatchRecord[(int)type];
                    UserPlayPattern playPattern = record.playPattern;
                    OnRead_USER_PLAYPATTERN_PATH(reader, ref playPattern);
                }
            }

            return result;
        }
        #endregion




        #region ====================================【플레이패턴3 - 리그 타석/구질/존/루트】(PlayboardPatternUI)====================================
        /// <summary>
        /// Locks the league play-pattern request and shows the waiting UI until its reply handler
        /// runs.
        /// </summary>
        public static Result OnSend_R_ACCOUNT_PLAYPATTERN_LEAGUE(int gameIndex)
        {
            if (false == Packet.Lock(PROTOCOL_TYPE.R_ACCOUNT_PLAYPATTERN_LEAGUE))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_ACCOUNT_PLAYPATTERN_LEAGUE, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(gameIndex);

            if (false == writer.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        /// <summary>
        /// Uses the same layout as the club pattern reply: a total, a create flag, 18 pitcher ints,
        /// 18 batter ints and then the pattern. userRecord must already be non-null, since this
        /// handler does not create one.
        /// </summary>
        public static Result OnRecv_A_ACCOUNT_PLAYPATTERN_LEAGUE(PacketRead reader, ref bool isLeagueCreate, ref User.Record userRecord)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_ACCOUNT_PLAYPATTERN_LEAGUE);

            WaitingUI.Active(false);

            isLeagueCreate = false;

            Result result = new Result(reader);
            if (result.isOK)
            {
                int winTotalCount = reader.ReadInt32();

                isLeagueCreate = 1 == reader.ReadByte();

                for (int index = 0; index < 18; ++index)
                    userRecord.pitcherRecord[index] = reader.ReadInt32();

                for (int index = 0; index < 18; ++index)
                    userRecord.batterRecord[index] = reader.ReadInt32();

                UserPlayPattern playPattern = userRecord.playPattern;
                OnRead_USER_PLAYPATTERN(reader, ref playPattern);
            }

            return result;
        }
        #endregion








        #region ====================================【홈】(HomeScene) - (유저 슬롯)====================================
        /// <summary>
        /// Requests the home-screen summary for the given game index under its own lock.
        /// </summary>
        public static Result OnSend_R_ACCOUNT_GAMEINFO(int gameIndex)
        {
            if (false == Packet.Lock(PROTOCOL_TYPE.R_ACCOUNT_GAMEINFO))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_ACCOUNT_GAMEINFO, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(gameIndex);

            if (false == writer.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        /// <summary>
        /// Fills account, versus and challenge from the reply only when the Result is OK.
        /// </summary>
        public static Result OnRecv_A_ACCOUNT_GAMEINFO(PacketRead reader,
            ref UserInfoBoxUI.SetInfo.Account account,
            ref MyClub.Versus versus,
            ref UserInfoBoxUI.SetInfo.ChallengeInfo challenge)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_ACCOUNT_GAMEINFO);

            WaitingUI.Active(false);

            Result result = new Result(reader);
            if (result.isOK)
            {
                account.accountID = reader.ReadInt32();
                account.division = reader.ReadByte();
                account.accountName = reader.ReadString();
                account.emblemTID = reader.ReadInt32();
                account.skinTID = reader.ReadInt32();
                account.accountExp = reader.ReadInt64();

                account.achievementCompleteCount = reader.ReadInt32();

                // isMyClubCreate is true only for a byte of exactly 1. The overall that follows is
                // a single byte.
                account.isMyClubCreate = (1 == reader.ReadByte());
                account.myClubOverall = reader.ReadByte();

                int weeklyRank = reader.ReadInt32();
                int unknownChallengeInfo = reader.ReadInt32();
                int unknownMyTarget = reader.ReadInt32();
                int unknownOtherTarget = reader.ReadInt32();

                challenge.weeklyRank = weeklyRank;
                // New achievement states are built from the received targets, keeping each
                // existing max, so the max values must already be set on challenge before this
                // call.
                challenge.myAchievement = new Challenge.AchievementState(Challenge.Achievement.My, unknownMyTarget, challenge.myAchievement.max);
                challenge.allUserAchievement = new Challenge.AchievementState(Challenge.Achievement.AllUser, unknownOtherTarget, challenge.allUserAchievement.max);

                // Each versus entry is 25 bytes. Win, draw, lose and the last int are read only
                // for alignment; just the type, rank and unknownRank reach SetVersusInfo.
                byte versusGradeCount = reader.ReadByte();
                for (int index = 0; index < (int)versusGradeCount; ++index)
                {
                    byte versusMatchType = reader.ReadByte();
                    int win = reader.ReadInt32();
                    int draw = reader.ReadInt32();
                    int lose = reader.ReadInt32();
                    int rank = reader.ReadInt32();

                    int unknownRank = reader.ReadInt32();
                    int unknownValue = reader.ReadInt32();

                    versus.SetVersusInfo(versusMatchType, rank, unknownRank);
                }
            }

            return result;
        }
        #endregion




        #region ====================================【회원가입/데이터정보】(Header/UserInfoBoxUI)====================================
        /// <summary>
        /// Sends the requested new name under the change-name lock.
        /// </summary>
        public static Result OnSend_R_ACCOUNT_CHANGE_NAME(string accountName)
        {
            if (false == Packet.Lock(PROTOCOL_TYPE.R_ACCOUNT_CHANGE_NAME))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_ACCOUNT_CHANGE_NAME, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(accountName);

            if (false == writer.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        public static Result OnRecv_A_ACCOUNT_CHANGE_NAME(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_ACCOUNT_CHANGE_NAME);

            WaitingUI.Active(false);

            Result result = new Result(reader);
            if (result.isOK)
            {
                // The reply holds the name, three counters, one more int and then three 64-bit
                // balances. Only the name, the change count and the balances are applied.
                string accountName = reader.ReadString();
                int nameChangeCount = reader.ReadInt32();
                int remainNameChangeCount = reader.ReadInt32();
                int nameChangeUsingCash = reader.ReadInt32();
                int unknownValue = reader.ReadInt32();
                long gold = reader.ReadInt64();
                long cash = reader.ReadInt64();
                long mileage = reader.ReadInt64();

                userInfo.account.accountName = accountName;
                userInfo.SetNameChangeCount(nameChangeCount);
                // Balances here go through SetMoney, not the SetMoneyWithoutSave used by the
                // startup load.
                userInfo.SetMoney(MoneyType.Gold, gold);
                userInfo.SetMoney(MoneyType.Cash, cash);
                userInfo.SetMoney(MoneyType.Mileage, mileage);
            }

            return result;
        }
        #endregion




        #region ====================================【유저정보창 스킨/엠블럼 레이어】(UserInfoBoxUI - 내 스킨/내 엠블렘 or 남의 스킨/남의 엠블렘)====================================
        /// <summary>
        /// Sends the skin TID to equip; the reply handler applies the server's answer.
        /// </summary>
        public static Result OnSend_R_ACCOUNT_EQUIP_SKIN(int uiSKinTID)
        {
            if (false == Packet.Lock(PROTOCOL_TYPE.R_ACCOUNT_EQUIP_SKIN))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_ACCOUNT_EQUIP_SKIN, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(uiSKinTID);

            if (false == writer.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        public static Result OnRecv_A_ACCOUNT_EQUIP_SKIN(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_ACCOUNT_EQUIP_SKIN);

            WaitingUI.Active(false);

            Result result = new Result(reader);
            if (result.isOK)
            {
                // The reply has 11 bytes after the Result: the TID, an owning byte, a 16-bit day
                // count and a 32-bit remaining time. Owning is true only for a byte of exactly 1.
                int skinTID = reader.ReadInt32(); // equipSkinTID
                byte isOwning = reader.ReadByte();
                short dayCount = reader.ReadInt16();
                int remainTime = reader.ReadInt32();

                // The TID applied is the one in the reply, not necessarily the one that was sent.
                Singleton<UserInfo>.Inst.skinMgr.Equip(skinTID, 1 == isOwning, dayCount, remainTime);
            }

            return result;
        }


        /// <summary>
        /// The emblem equip request and reply mirror the skin equip pair, each with its own lock.
        /// </summary>
        public static Result OnSend_R_ACCOUNT_EQUIP_EMBLEM(int emblemTID)
        {
            if (false == Packet.Lock(PROTOCOL_TYPE.R_ACCOUNT_EQUIP_EMBLEM))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_ACCOUNT_EQUIP_EMBLEM, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(emblemTID);

            if (false == writer.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        public static Result OnRecv_A_ACCOUNT_EQUIP_EMBLEM(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_ACCOUNT_EQUIP_EMBLEM);

            WaitingUI.Active(false);

            Result result = new Result(reader);
            if (result.isOK)
            {
                // Uses the same 11-byte layout and exactly-1 owning rule as the skin equip reply.
                int emblemTID = reader.ReadInt32(); // equipEmblemTID
                byte isOwning = reader.ReadByte();
                short dayCount = reader.ReadInt16();
                int remainTime = reader.ReadInt32();

                Singleton<UserInfo>.Inst.emblemMgr.Equip(emblemTID, 1 == isOwning, dayCount, remainTime);
            }

            return result;
        }
        #endregion




        #region ====================================【숙련도 스킬조각 가져다 박는 레이어】====================================
        #region ====================================【숙련도:숙련드 조각 입력 팝업 - 받은 정보 때려박기】(SkillSlotUpgradeLayer)====================================
        /// <summary>
        /// Sends the game index for the mastery board under its own lock and shows the waiting UI.
        /// </summary>
        public static Result OnSend_R_ACCOUNT_PLAYBOARD_MASTERY(int gameIndex)
        {
            if (false == Packet.Lock(PROTOCOL_TYPE.R_ACCOUNT_PLAYBOARD_MASTERY))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_ACCOUNT_PLAYBOARD_MASTERY, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(gameIndex);

            if (false == writer.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }
        #endregion
        #endregion
    }
}
