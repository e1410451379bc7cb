/*
 * Packet handlers for the championship network match and for the friend system, all on the shared
 * static managers `champMgr`, `userInfo`, `myClubMgr`, `friendMgr` and `netMgr`. The match-enter
 * handler reads a setup packet into a `Match.DataLoader` and a `Match.GameLoader` and applies both
 * to `champMgr.matchMgr`. The result handler later reads team IDs back from that same manager, so
 * enter must be handled before the result. Each friend request locks its protocol type and shows
 * the waiting UI. The matching receive handler unlocks and hides it, builds a `Result` from the
 * reader, and only on OK reads the body into `friendMgr`. Every read follows the exact wire order,
 * because `PacketRead` is consumed in sequence.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Net
{
    /// <summary>
    /// Net 명령어를 더 쉽게 사용할 수 있도록 보완해주는 클래스
    /// </summary>
    public static partial class GProtocol
    {
        #region ----------------------- E_NETOWRKMATCH_MATCH_ENTER_CHAMP -----------------------

        /// <summary>
        /// Reads the match-enter packet in wire order: header, away team, home team, then rosters,
        /// logs, records, staff, recent records, play pattern and situation. The match loader gets
        /// teams, stadium, weather, time and the inning range. The game loader gets net mode, play
        /// type, inning count, play pattern and situation. The game loader is applied only after
        /// the match data is applied successfully, yet the method returns OK in every case.
        /// </summary>
        public static Result OnRecv_E_NETOWRKMATCH_MATCH_ENTER_CHAMP(PacketRead reader)
        {
            // The match data is applied to the championship manager's own match manager, which the
            // result handler below reads too.
            Match.DataManager matchDataMgr = champMgr.matchMgr;

            // The match loader carries setup that goes through `ApplyMatchData`, while the game
            // loader carries game state applied afterwards through `ApplyGameLoader`.
            Match.DataLoader matchLoader = new Match.DataLoader();
            Match.GameLoader gameLoader = new Match.GameLoader();

            // Every header field is read even when this method stores nothing from it, because
            // each read advances the reader and all later fields depend on that offset.
            byte playType = reader.ReadByte();
            byte endType = reader.ReadByte();
            byte endInning = reader.ReadByte();
            byte ballcount = reader.ReadByte();
            byte isTieBreaking = reader.ReadByte();
            byte gameRule = reader.ReadByte();
            int stadiumTID = reader.ReadInt32();
            int weatherTID = reader.ReadInt32();
            int timZoneTID = reader.ReadInt32();
            byte playerRestDay = reader.ReadByte(); // 선수 휴식일 ON/OFF
            byte gamePattern = reader.ReadByte(); // 플레이 방식 기록
            byte playInning = reader.ReadByte(); // 몇 회 플레이인지
            byte gameSpeed = reader.ReadByte(); // 경기배속
            byte unk = reader.ReadByte();

            gameLoader.isNetMode = true;
            // The play type comes from the fifth header byte by a direct cast, so that byte's
            // numeric value must match a `Match.PlayType` member.
            gameLoader.playType = (Match.PlayType)isTieBreaking; // 실제 플레이 타입 재설정
            gameLoader.playInning = playInning; // 몇 회 플레이인지 설정
            // The game number comes from the championship manager's current round, so that round
            // must already be set when this packet arrives.
            matchLoader.gameNo = champMgr.curRoundOf; // 경기 번호 설정
            // The ball-count rule is always `Normal`, whatever the `gameRule` byte holds.
            matchLoader.gameRule = Match.BallCountRule.Normal; // 고정
            matchLoader.stadiumTID = stadiumTID;
            matchLoader.weatherTID = weatherTID;
            matchLoader.timeTID = timZoneTID;

            PlayTypeSettingData playType_data = null;
            // Maps the end-inning byte to a play-rule row: 1, 4 and 9 pick the matching inning
            // rule and 0 picks `TieBreaking`. For example, a byte of 4 loads the `Inning4` row,
            // whose start and end innings are copied below. Any other value leaves `playType_data`
            // null.
            switch (endInning) // 경기 종료조건
            {
                case 0x1:
                    playType_data = PlayTypeSettingTBL.GetData(PlayRuleType.Inning1);
                    break;
                case 0x4:
                    playType_data = PlayTypeSettingTBL.GetData(PlayRuleType.Inning4);
                    break;
                case 0x9:
                    playType_data = PlayTypeSettingTBL.GetData(PlayRuleType.Inning9);
                    break;
                case 0x0:
                    playType_data = PlayTypeSettingTBL.GetData(PlayRuleType.TieBreaking);
                    break;
            }

            // When no row was found, whether from an unmapped byte or a missing table entry, the
            // loader keeps its default start inning, end inning and tie-breaking flag.
            if (playType_data != null)
            {
                matchLoader.startInning = playType_data.startInning;
                matchLoader.endInning = playType_data.endInning;
                // The tie-breaking flag comes from the table row's rule type, so it is true only
                // when the end-inning byte was 0.
                matchLoader.isTieBreaking = playType_data.playRuleType == PlayRuleType.TieBreaking;
            }

            // The match manager is switched to NetPlay before any team data is applied to it.
            matchDataMgr.SetModuleType(Match.PlayModuleType.NetPlay);

            // The away team block comes first on the wire. Its layout is user ID, name, team,
            // uniform, three equipment IDs, emblem, country, starter, formation and two more IDs;
            // the home block repeats the same layout.
            matchLoader.awayTeamData.userID = reader.ReadInt32();
            matchLoader.awayTeamData.teamName = reader.ReadString();
            matchLoader.awayTeamData.teamTID = reader.ReadInt32();
            matchLoader.awayTeamData.teamUniformTID = reader.ReadInt32();
            int awayTeamEquipClub = reader.ReadInt32();
            int awayTeamEquipUni = reader.ReadInt32();
            int awayTeamEquipPos = reader.ReadInt32();
            matchLoader.awayTeamData.emblemTID = reader.ReadInt32();
            matchLoader.awayTeamData.countryCode = reader.ReadByte();
            // Marks the away side as the user's team when its user ID equals the logged-in account
            // ID.
            matchLoader.awayTeamData.isUserTeam = matchLoader.awayTeamData.userID == userInfo.accountID;
            matchLoader.awayTeamData.starter = reader.ReadByte();
            int awayTeamFormation = reader.ReadByte();
            int awayTeamHitCTID = reader.ReadInt32();
            int awayTeamSlot6TID = reader.ReadInt32();
            // The head coach ID starts at 0 and is filled only later, by the staff read near the
            // end of the packet.
            int awayTeamHeadCoach = 0;
            // The game loader's team info mirrors only the user ID and team ID from the match
            // loader.
            gameLoader.awayTeamInfo.userID = matchLoader.awayTeamData.userID;
            gameLoader.awayTeamInfo.teamTID = matchLoader.awayTeamData.teamTID;

            // A uniform ID of 0 falls back to the team table's default uniform. If the team isn't
            // in the table, the uniform stays 0.
            if (matchLoader.awayTeamData.teamUniformTID == 0)
            {
                TeamListData teamData = TeamListTBL.GetData(matchLoader.awayTeamData.teamTID);
                if (teamData != null)
                {
                    matchLoader.awayTeamData.teamUniformTID = teamData.teamUniform;
                }
            }

            // The home team block uses the same field layout as the away block, read right after
            // it.
            matchLoader.homeTeamData.userID = reader.ReadInt32();
            matchLoader.homeTeamData.teamName = reader.ReadString();
            matchLoader.homeTeamData.teamTID = reader.ReadInt32();
            matchLoader.homeTeamData.teamUniformTID = reader.ReadInt32();
            int homeTeamEquipClub = reader.ReadInt32();
            int homeTeamEquipUni = reader.ReadInt32();
            int homeTeamEquipPos = reader.ReadInt32();
            matchLoader.homeTeamData.emblemTID = reader.ReadInt32();
            matchLoader.homeTeamData.countryCode = reader.ReadByte();
            matchLoader.homeTeamData.isUserTeam = matchLoader.homeTeamData.userID == userInfo.accountID;
            matchLoader.homeTeamData.starter = reader.ReadByte();
            int homeTeamFormation = reader.ReadByte();
            int homeTeamHitCTID = reader.ReadInt32();
            int homeTeamSlot6TID = reader.ReadInt32();
            int homeTeamHeadCoach = 0;
            gameLoader.homeTeamInfo.userID = matchLoader.homeTeamData.userID;
            gameLoader.homeTeamInfo.teamTID = matchLoader.homeTeamData.teamTID;

            if (matchLoader.homeTeamData.teamUniformTID == 0)
            {
                TeamListData teamData = TeamListTBL.GetData(matchLoader.homeTeamData.teamTID);
                if (teamData != null)
                {
                    matchLoader.homeTeamData.teamUniformTID = teamData.teamUniform;
                }
            }

            // 선수 명단
            OnRead_A_MATCH_PLAYER_LIST_MYCLUB(reader, out matchLoader.awayTeamData.players); // 원정팀
            // The away roster is read before the home roster; each call fills the team's player
            // list through its out parameter.
            OnRead_A_MATCH_PLAYER_LIST_MYCLUB(reader, out matchLoader.homeTeamData.players); // 홈팀

            // 선수 교체 로그
            OnRead_A_PLAYER_CHANGE_LOG_MYCLUB(reader); // 원정팀
            // These calls take only the reader, so they move it past both teams' change logs; any
            // use of that data happens inside the helper.
            OnRead_A_PLAYER_CHANGE_LOG_MYCLUB(reader); // 홈팀

            // 선수 시즌 기록
            OnRead_A_SEASON_PLAYER_RECORD_MYCLUB(reader, false, FieldType.Away, matchLoader.awayTeamData.players, ref gameLoader); // [원정팀] 타자 타석 타율 출루 
            // The bool chooses batter records (false) or pitcher records (true). The wire order is
            // away batters, away pitchers, home batters, home pitchers, and each call receives
            // that team's already-read player list.
            OnRead_A_SEASON_PLAYER_RECORD_MYCLUB(reader, true, FieldType.Away, matchLoader.awayTeamData.players, ref gameLoader); // [원정팀] 투수 승 패 물꼬 홀드
            OnRead_A_SEASON_PLAYER_RECORD_MYCLUB(reader, false, FieldType.Home, matchLoader.homeTeamData.players, ref gameLoader); // [홈팀] 타자 타석 타율 출루 
            OnRead_A_SEASON_PLAYER_RECORD_MYCLUB(reader, true, FieldType.Home, matchLoader.homeTeamData.players, ref gameLoader); // [홈팀] 투수 승 패 물꼬 홀드

            // 스탭
            OnRead_A_STAFF_MYCLUB(reader, ref awayTeamHeadCoach); // 원정팀
            // Fills each team's head coach ID, which is used further down.
            OnRead_A_STAFF_MYCLUB(reader, ref homeTeamHeadCoach); // 홈팀

            // 팀 최근 전적
            OnRead_A_TEAM_RECENT_RECORD_MYCLUB(reader, ref matchLoader.awayRecord); // 원정팀
            // Recent records go straight into the match loader's away and home record fields.
            OnRead_A_TEAM_RECENT_RECORD_MYCLUB(reader, ref matchLoader.homeRecord); // 홈팀

            // 유저 선호 조작
            OnRead_A_MATCH_PLAYPATTERN(reader, ref gameLoader.userPlayPattern);

            // The game situation is the last block of the packet and fills the game loader.
            OnRead_E_MATCH_GAME_RESULT_SITUATION(reader, out gameLoader.gameSituation);

            // Head coach and equipment effects are applied only after the full packet is read,
            // since the head coach ID arrives in the staff block near the end. The away team gets
            // its head coach plus the club and position equipment IDs.
            MyClub.Utility.OnActiveHeadCoach(awayTeamHeadCoach, ref matchLoader.awayTeamData.players);
            MyClub.Utility.OnActiveEquip(awayTeamEquipClub, ref matchLoader.awayTeamData.players);
            MyClub.Utility.OnActiveEquip(awayTeamEquipPos, ref matchLoader.awayTeamData.players);

            // The home team gets the same head coach and equipment treatment as the away team.
            MyClub.Utility.OnActiveHeadCoach(homeTeamHeadCoach, ref matchLoader.homeTeamData.players);
            MyClub.Utility.OnActiveEquip(homeTeamEquipClub, ref matchLoader.homeTeamData.players);
            MyClub.Utility.OnActiveEquip(homeTeamEquipPos, ref matchLoader.homeTeamData.players);

            // 바로 데이터 적용 시키기
            if (matchLoader.ApplyMatchData(matchDataMgr))
            {
                // Game state is applied only when the match data was applied successfully, so a
                // failed apply leaves the game loader unused.
                matchDataMgr.ApplyGameLoader(gameLoader);
            }

            // Returns OK even when `ApplyMatchData` fails.
            return Result.OK;
        }

        #endregion


        #region ----------------------- E_MATCH_GAME_RESULT_CHAMP -----------------------

        /// <summary>
        /// Reads the championship match result and applies it to `champMgr.matchMgr`. Along the way
        /// it updates player experience, rank points, account experience and money, and it fills
        /// `matchResult` for the caller. It then closes the connection to ASERVER.
        /// </summary>
        public static void OnRecv_E_MATCH_GAME_RESULT_CHAMP(PacketRead reader, out MyClubVersusMatchResult matchResult)
        {
            // The lock and the waiting UI are cleared before any body field is read.
            Packet.Unlock(PROTOCOL_TYPE_AX.E_MATCH_GAME_RESULT);
            WaitingUI.Active(false);

            byte playType = reader.ReadByte();
            byte endInning = reader.ReadByte();

            // The play type is fixed to `Play`, whatever the `playType` byte holds.
            Match.PlayType type = Match.PlayType.Play;

            int endBall = reader.ReadByte();
            int endStrike = reader.ReadByte();
            // This byte is cast to `Match.InningType` further down.
            byte inningGapCount = reader.ReadByte(); // GAME_INNING_GAP 값
            byte playInning = reader.ReadByte();
            byte teamType = reader.ReadByte();

            // The result is applied to the championship's match data (that the match enter filled),
            // and team IDs and user codes are copied from its current teams.
            Match.DataManager matchDataMgr = champMgr.matchMgr;
            // Team IDs and user codes are copied from the match manager's current teams, so they
            // reflect whatever the match-enter handler applied.
            Match.GameLoader gameLoader = new Match.GameLoader();

            gameLoader.isNetMode = true;
            gameLoader.playType = type;
            gameLoader.homeTeamInfo.teamTID = matchDataMgr.homeTeamTID;
            gameLoader.homeTeamInfo.userID = matchDataMgr.teamMgr.homeTeam.userCode;
            gameLoader.awayTeamInfo.teamTID = matchDataMgr.awayTeamTID;
            gameLoader.awayTeamInfo.userID = matchDataMgr.teamMgr.awayTeam.userCode;
            gameLoader.playInning = playInning;
            gameLoader.playInningType = (Match.InningType)inningGapCount;

            // An Int16 count of inning entries follows; each entry is an inning byte, a
            // half-inning type byte and an Int16 run count.
            int inningCount = reader.ReadInt16();
            for (int i = 0; i < inningCount; i++)
            {
                byte inning = reader.ReadByte(); // 회
                byte inningType = reader.ReadByte(); // Game_InningType (0:Top, 1:Bottom)
                int inningRun = reader.ReadInt16(); // 득점

                // Top halves score for the away team and bottom halves for the home team. For
                // example, entries (1, Top, 2) and (1, Bottom, 0) add inning 1 with 2 runs to away
                // and inning 1 with 0 runs to home. Other type values are read and skipped.
                switch ((Match.InningType)inningType)
                {
                    case Match.InningType.Top:
                        gameLoader.awayTeamInfo.inningScore.Add(new Match.xInningScore(inning, inningRun));
                        break;

                    case Match.InningType.Bottom:
                        gameLoader.homeTeamInfo.inningScore.Add(new Match.xInningScore(inning, inningRun));
                        break;
                }
            }

            // 선수 명단
            OnRead_E_MATCH_GAME_RESULT_P_LIST(reader, out gameLoader.awayTeamInfo.players); // 원정팀
            // Result player lists arrive away then home, the same order as the match-enter packet.
            OnRead_E_MATCH_GAME_RESULT_P_LIST(reader, out gameLoader.homeTeamInfo.players); // 홈팀

            // 선수 교체 로그
            OnRead_E_MATCH_PLAYER_CHANGE_LIST(reader, out gameLoader.awayTeamInfo.changeDatas);
            // Change lists arrive away then home.
            OnRead_E_MATCH_PLAYER_CHANGE_LIST(reader, out gameLoader.homeTeamInfo.changeDatas);

            // 선수 기록 데이터 홈팀
            OnRead_E_MATCH_PLAYER_RECORD(reader, out gameLoader.homeTeamInfo.pitcherRecords);
            // Record blocks are read home first, pitchers before batters, which is the reverse
            // team order of the player lists; the reads must keep this sequence.
            OnRead_E_MATCH_PLAYER_RECORD(reader, out gameLoader.homeTeamInfo.batterRecords);

            // 선수 기록 데이터 원정팀
            OnRead_E_MATCH_PLAYER_RECORD(reader, out gameLoader.awayTeamInfo.pitcherRecords);
            OnRead_E_MATCH_PLAYER_RECORD(reader, out gameLoader.awayTeamInfo.batterRecords);

            // The win, loss and save pitcher IDs are read as three Int32 values in that order.
            gameLoader.winPitcherID = reader.ReadInt32();
            gameLoader.losePitcherID = reader.ReadInt32();
            gameLoader.savePitcherID = reader.ReadInt32();

            // The situation block follows the pitcher IDs, as it does at the end of the enter
            // packet.
            OnRead_E_MATCH_GAME_RESULT_SITUATION(reader, out gameLoader.gameSituation);

            // The previous account experience is captured here, before `accountExp` is overwritten
            // with the server's value further down.
            matchResult = new MyClubVersusMatchResult();
            matchResult.prevExp = userInfo.account.accountExp; // (이전) 계정 경험치

            // The reward container is cleared and sized with the count before any player
            // experience is added.
            byte rewardCount = reader.ReadByte();
            myClubMgr.versus.gameReward.Clear();
            myClubMgr.versus.gameReward.NewPlayerExp(rewardCount);

            #region 선수 경험치

            for (int i = 0; i < rewardCount; i++)
            {
                int positionID = reader.ReadInt32();
                int exp = reader.ReadInt32();

                // Looks each position ID up in the roster. Missing cards, or cards without club
                // info, are skipped, but their values have already been read, so the stream stays
                // aligned.
                PlayerBase playerData = myClubMgr.roster.FindCard(positionID);
                if (playerData != null && playerData.myClubInfo != null)
                {
                    // Receives the card's experience before the gain, because `AddExp` runs only
                    // after this call. Swapping the two would record the already-raised value as
                    // the starting point.
                    myClubMgr.versus.gameReward.AddPlayerExp(playerData, exp, playerData.myClubInfo.training.exp);

                    // UI 갱신하기전에 미리 세팅
                    playerData.myClubInfo.training.AddExp(exp);
                }
            }

            #endregion

            // The game's account experience is read here, but the account total is set later from
            // `userExp`.
            long accountExp = reader.ReadInt64(); // 게임: (계정) 경험치
            int matchPoint = reader.ReadInt32(); // 경기 포인트
            int divisionPoint = reader.ReadInt32(); // 승리 포인트
            int totalPoint = reader.ReadInt32(); // 전체 포인트
            int curWinPoint = reader.ReadInt32(); // 현재 승수

            // `prevPoint` is taken from the current rank before `SetRank` overwrites it with the
            // new win count, so this order must hold.
            matchResult.resultPoint = matchPoint;
            matchResult.successPoint = divisionPoint;
            matchResult.totalPoint = totalPoint;
            matchResult.prevPoint = myClubMgr.versus.action.curRank.winPoint;

            // UI 갱신하기전에 미리 세팅
            myClubMgr.versus.action.curRank.SetRank(3, 0, curWinPoint);

            // Three currency-kind and amount pairs follow: result, division and record rewards.
            // `matchResult` stores only the result and record amounts.
            byte resultRewardKind = reader.ReadByte(); // 재화 종류
            int resultReward = reader.ReadInt32(); // 경기 결과 보상
            matchResult.resultReward = resultReward;

            byte divisionRewardKind = reader.ReadByte(); // 재화 종류
            int divisionReward = reader.ReadInt32(); // 승리 보상

            byte recordRewardKind = reader.ReadByte(); // 재화 종류
            int recordReward = reader.ReadInt32(); // 기록 보상
            matchResult.recordReward = recordReward;

            // Class reward pairs of position ID and experience are read to move past them; this
            // method stores nothing from them.
            byte rewardClassCount = reader.ReadByte();
            for (int i = 0; i < rewardClassCount; i++)
            {
                int positionID = reader.ReadInt32(); // 선수카드 POSITIONID
                int playerUpgradeExp = reader.ReadInt32(); // 육성 경험치
            }

            // These are held totals, passed to `SetMoney` as read rather than added to the current
            // amounts.
            long gold = reader.ReadInt64(); // 보유 골드
            long cash = reader.ReadInt64(); // 보유 다이아
            long mileage = reader.ReadInt64(); // 보유 마일리지
            long userExp = reader.ReadInt64(); // Account.User: (유저/계정) 경험치

            // Overwrites the account experience captured earlier as `prevExp`, so the caller can
            // compare before and after.
            userInfo.account.accountExp = userExp;

            // 재화 적용
            userInfo.SetMoney(MoneyType.Gold, gold);
            userInfo.SetMoney(MoneyType.Cash, cash);
            userInfo.SetMoney(MoneyType.Mileage, mileage);

            // 바로 데이터 적용 시키기(골드에서는 리서치 하면서 실제 데이터 갱신됨)
            gameLoader.ApplyMatchResult(matchDataMgr);

            // Closes the ASERVER connection only after the whole packet has been read and applied.
            netMgr.Disconnect(SERVER_TYPE.ASERVER);
        }

        #endregion


        #region ----------------------- 친구 시스템 -----------------------

        #region ------------------------- 친구 정보를 가져온다. -------------------------

        /// <summary>
        /// Reads one friend entry: account ID, level, name, mark, style and date ticks, then
        /// division and index. It passes them to the friend object. It returns false only when
        /// `friendBase` is null, and in that case it reads nothing.
        /// </summary>
        public static bool OnRead_FRIEND_BASE(PacketRead reader, FriendBase friendBase)
        {
            // A null target returns before any read, which leaves the reader where it was; every
            // caller here stops processing on false.
            if (friendBase == null) return false;

            #region ----- 계정 -----
            int accountID = reader.ReadInt32();
            byte accountLevel = reader.ReadByte();
            string accountName = reader.ReadString();
            int mark = reader.ReadInt32();
            int style = reader.ReadInt32();
            long dateTime = reader.ReadInt64();
            #endregion
            #region ----- 공통 -----
            byte division = reader.ReadByte();
            int index = reader.ReadInt32();
            #endregion

            // Division이 2가 넘어가면 강제로 2로 설정
            if (division > 2) division = 2;

            // The account data gets ID, level, name, date and mark, while the clamped division and
            // the index go to the friend data.
            friendBase.SetAccountBase(accountID, accountLevel, accountName, dateTime, mark);
            friendBase.SetFriendData(division, index);
            return true;
        }

        #endregion

        #region ------------------------- 친구 리스트 및 요청 리스트를 가져온다. -------------------------

        /// <summary>
        /// 친구데이터 요청
        /// </summary>
        public static Result OnSend_R_FRIEND_INFO(int popupType = 0)
        {
            // Unlock 프로젝트에서 추가
            Packet.Lock(PROTOCOL_TYPE.R_FRIEND_INFO);

            // The waiting UI shown here stays up until `OnRecv_A_FRIEND_INFO` hides it.
            WaitingUI.Active(true);

            // `popupType` is sent as one byte, so values must fit 0 to 255.
            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_FRIEND_INFO);

            // 진입타입 - ( 0: 친구 - 친구요청 모두 정보 반환, 1: 친구요청만, 2: 친구만 )
            packet.Serialize((byte)popupType);

            // Maps the send outcome to OK or Failed.
            return packet.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// 친구 정보를 가져온다.
        /// </summary>
        public static Result OnRecv_A_FRIEND_INFO(PacketRead reader, out int popupType)
        {
            // Set before anything else so the out parameter has a value on a non-OK result too.
            popupType = 0;
            // Unlock 프로젝트에서 추가
            Packet.Unlock(PROTOCOL_TYPE.R_FRIEND_INFO);

            WaitingUI.Active(false);

            // The `Result` constructor consumes the status from the reader first; the body that
            // follows is read only when the status is OK.
            Result result = new Result(reader);
            if (result.isOK)
            {
                // `CleanUp` empties the manager before any of the four lists below are refilled,
                // and search mode is turned off.
                friendMgr.CleanUp(); // 정리
                friendMgr.SetSearchMode(false); // 일단 비활성화

                // The server echoes the popup type back, and it is returned to the caller through
                // the out parameter.
                popupType = reader.ReadByte();

                #region ------------------------- 친구 리스트 처리 -------------------------
                // The count is one byte, so at most 255 friends come in one packet. Each entry is
                // a base block, two Int16 gift values, send and receive gift states, an Int16
                // mileage, reward and medal states, an Int32 remaining time and an Int32 ID.
                byte friendListCount = reader.ReadByte();
                for (int i = 0; i < friendListCount; i++)
                {
                    Friend friend = new Friend();
                    // A failed base read returns a new `Result(0, 1001)` at once; friends added in
                    // earlier iterations stay in the manager.
                    if (!OnRead_FRIEND_BASE(reader, friend)) { return new Result(0, 1001); }
                    #region ----- 선물정보 -----                    
                    short giftSend2friend = reader.ReadInt16();
                    short giftMileage = reader.ReadInt16();
                    #endregion
                    #region ----- 친구 데이터 -----                    
                    byte sendGiftState = reader.ReadByte();
                    byte recvGiftState = reader.ReadByte();
                    short recvMileage = reader.ReadInt16();
                    byte recvRewardState = reader.ReadByte();
                    byte recvChampMedal = reader.ReadByte();
                    int remainTime = reader.ReadInt32();
                    int dummy_id = reader.ReadInt32();
                    #endregion

                    // 친구 개수 무제한
                    friend.SetGiftInfo(giftSend2friend, giftMileage);
                    friend.SetSendGiftState(sendGiftState);
                    friend.SetRecvGiftState(recvGiftState);
                    friend.SetRecvRewardState(recvRewardState);
                    // The invite timer is keyed by the friend's account ID.
                    friend.SetInviteTimer(friend.accountID);
                    friend.remainTime = remainTime;
                    // `CalcState` runs after every state setter and the remaining time, so it sees
                    // the new values.
                    friend.CalcState();
                    // The trailing Int32 of the entry is passed to `SetChampIndex`.
                    friend.SetChampIndex(dummy_id);

                    // .데이터 추가
                    friendMgr.AddFriend(friend);
                }

                // Sorting runs once, after every friend is added.
                friendMgr.SortingFriend();
                #endregion

                #region ------------------------- 친구 요청(발신) -------------------------
                // Each sent-request entry is a base block plus an Int32 that is read and not
                // stored here.
                byte friendReqSendCount = reader.ReadByte();
                for (int i = 0; i < friendReqSendCount; i++)
                {
                    FriendBase reqSend = new FriendBase();
                    if (!OnRead_FRIEND_BASE(reader, reqSend)) { return new Result(0, 1001); }
                    int dummy_id = reader.ReadInt32();

                    friendMgr.AddReqSendFriend(reqSend);
                }
                #endregion

                #region ------------------------- 친구 요청(수신) -------------------------
                // Received requests use the same layout as sent requests.
                byte friendReqRecvCount = reader.ReadByte();
                for (int i = 0; i < friendReqRecvCount; i++)
                {
                    FriendBase reqRecv = new FriendBase();
                    if (!OnRead_FRIEND_BASE(reader, reqRecv)) { return new Result(0, 1001); }
                    int dummy_id = reader.ReadInt32();

                    friendMgr.AddReqRecvFriend(reqRecv);
                }
                #endregion

                #region ------------------------- 친구 추천 리스트 -------------------------
                // Recommendations are flagged against the friend and request lists filled earlier
                // in this same packet, so the sections must be read in this order.
                byte friendRecommendCount = reader.ReadByte();
                for (int i = 0; i < friendRecommendCount; i++)
                {
                    FriendSearch search = new FriendSearch();
                    if (!OnRead_FRIEND_BASE(reader, search)) { return new Result(0, 1001); }

                    // 친구상태 설정
                    if (friendMgr.FindFriend(search.accountID) != null)
                    {
                        // Marks a recommended account that is already a friend.
                        search.SetFriendState(true);
                    }

                    // 요청상태 설정
                    if (friendMgr.FindReqRecvFriend(search.accountID) != null || friendMgr.FindReqSendFriend(search.accountID) != null)
                    {
                        // Marks a recommended account with a pending request in either direction.
                        search.SetRequestState(true);
                    }

                    friendMgr.AddRecommendFriend(search);
                }
                #endregion
            }

            // A non-OK result is returned without reading any body.
            return result;
        }

        /// <summary>
        /// 성능 개선 후 사용하지 않음(팝업 진입 방법 변경으로 FRIEND_INFO 로 통합)
        /// </summary>
        public static Result OnSend_R_FRIEND_LIST()
        {
            // Unlock 프로젝트에서 추가
            Packet.Lock(PROTOCOL_TYPE.R_FRIEND_LIST);

            WaitingUI.Active(true);

            // The request carries only the protocol header.
            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_FRIEND_LIST);
            return packet.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// 성능 개선 후 사용하지 않음(팝업 진입 방법 변경으로 FRIEND_INFO 로 통합)
        /// </summary>
        public static Result OnRecv_A_FRIEND_LIST(PacketRead reader)
        {
            // Unlock 프로젝트에서 추가
            Packet.Unlock(PROTOCOL_TYPE.R_FRIEND_LIST);

            WaitingUI.Active(false);

            // This older handler clears only the friend list and doesn't set invite timers;
            // otherwise it reads friend entries the same way `OnRecv_A_FRIEND_INFO` does.
            Result result = new Result(reader);
            if (result.isOK)
            {
                friendMgr.ClearFriends(); // 정리
                friendMgr.SetSearchMode(false); // 일단 비활성화

                byte friendListCount = reader.ReadByte();
                for (int i = 0; i < friendListCount; i++)
                {
                    Friend friend = new Friend();
                    if (!OnRead_FRIEND_BASE(reader, friend)) { return new Result(0, 1001); }
                    #region ----- 선물정보 -----                    
                    short giftSend2friend = reader.ReadInt16();
                    short giftMileage = reader.ReadInt16();
                    #endregion
                    #region ----- 친구 데이터 -----                    
                    byte sendGiftState = reader.ReadByte();
                    byte recvGiftState = reader.ReadByte();
                    short recvMileage = reader.ReadInt16();
                    byte recvRewardState = reader.ReadByte();
                    byte recvChampMedal = reader.ReadByte();
                    int remainTime = reader.ReadInt32();
                    int dummy_id = reader.ReadInt32();
                    #endregion

                    friend.SetGiftInfo(giftSend2friend, giftMileage);
                    friend.SetSendGiftState(sendGiftState);
                    friend.SetRecvGiftState(recvGiftState);
                    friend.SetRecvRewardState(recvRewardState);
                    friend.remainTime = remainTime;
                    // The state is recalculated after the gift states and remaining time are set.
                    friend.CalcState();
                    friend.SetChampIndex(dummy_id);

                    // .데이터 추가
                    friendMgr.AddFriend(friend);
                }

                // Sorts once after every friend is added.
                friendMgr.SortingFriend(); // 정렬
            }

            return result;
        }

        /// <summary>
        /// 성능 개선 후 사용하지 않음(팝업 진입 방법 변경으로 FRIEND_INFO 로 통합)
        /// </summary>
        public static Result OnSend_R_FRIEND_REQUEST_RECV_LIST()
        {
            // Unlock 프로젝트에서 추가
            Packet.Lock(PROTOCOL_TYPE.R_FRIEND_REQUEST_RECV_LIST);

            WaitingUI.Active(true);

            // The request carries only the protocol header.
            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_FRIEND_REQUEST_RECV_LIST);
            return packet.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// 성능 개선 후 사용하지 않음(팝업 진입 방법 변경으로 FRIEND_INFO 로 통합)
        /// </summary>
        public static Result OnRecv_A_FRIEND_REQUEST_RECV_LIST(PacketRead reader)
        {
            // Unlock 프로젝트에서 추가
            Packet.Unlock(PROTOCOL_TYPE.R_FRIEND_REQUEST_RECV_LIST);

            WaitingUI.Active(false);

            Result result = new Result(reader);
            if (result.isOK)
            {
                // Only the received-request list is cleared; friends and sent requests stay as
                // they are.
                friendMgr.ClearReqRecv(); // 정리

                byte friendReqRecvCount = reader.ReadByte();
                for (int i = 0; i < friendReqRecvCount; i++)
                {
                    FriendBase reqRecv = new FriendBase();
                    if (!OnRead_FRIEND_BASE(reader, reqRecv)) { return new Result(0, 1001); }

                    // 잔여 요청 가능시간
                    reqRecv.remainTime = reader.ReadInt32();

                    friendMgr.AddReqRecvFriend(reqRecv);
                }
            }

            return result;
        }

        /// <summary>
        /// 성능 개선 후 사용하지 않음(팝업 진입 방법 변경으로 FRIEND_INFO 로 통합)
        /// </summary>
        public static Result OnSend_R_FRIEND_REQUEST_SEND_LIST()
        {
            // Unlock 프로젝트에서 추가
            Packet.Lock(PROTOCOL_TYPE.R_FRIEND_REQUEST_SEND_LIST);

            WaitingUI.Active(true);

            // The request carries only the protocol header.
            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_FRIEND_REQUEST_SEND_LIST);
            return packet.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// 성능 개선 후 사용하지 않음(팝업 진입 방법 변경으로 FRIEND_INFO 로 통합)
        /// </summary>
        public static Result OnRecv_A_FRIEND_REQUEST_SEND_LIST(PacketRead reader)
        {
            // Unlock 프로젝트에서 추가
            Packet.Unlock(PROTOCOL_TYPE.R_FRIEND_REQUEST_SEND_LIST);

            WaitingUI.Active(false);

            Result result = new Result(reader);
            if (result.isOK)
            {
                // Only the sent-request list is cleared before it is refilled.
                friendMgr.ClearReqSend(); // 정리

                byte friendReqSendCount = reader.ReadByte();
                for (int i = 0; i < friendReqSendCount; i++)
                {
                    FriendBase reqSend = new FriendBase();
                    if (!OnRead_FRIEND_BASE(reader, reqSend)) { return new Result(0, 1001); }

                    // 잔여 요청 가능시간
                    reqSend.remainTime = reader.ReadInt32();

                    friendMgr.AddReqSendFriend(reqSend);
                }
            }

            return result;
        }

        #endregion

        #region ------------------------- 친구를 검색한다. -------------------------

        public static Result OnSend_R_FRIEND_SEARCH(string searchName)
        {
            // Unlock 프로젝트에서 추가
            Packet.Lock(PROTOCOL_TYPE.R_FRIEND_SEARCH);

            WaitingUI.Active(true);

            // 검색 상수 세팅
            int searchCount = FriendDefineTBL.GetData(FriendDefineData.ListSearchMax);

            // The request is a name string, an Int32 request type fixed at 1 and an Int32 result
            // count.
            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_FRIEND_SEARCH);

            // ----- 검색명 -----
            packet.Serialize(searchName);
            // ----- 요청타입 -----
            packet.Serialize((int)1);
            // ----- 검색갯수 -----
            packet.Serialize(searchCount);
            return packet.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Replaces the search list with the results and turns search mode on. The echoed name,
        /// type, count and index are read to move past them before the result entries.
        /// </summary>
        public static Result OnRecv_A_FRIEND_SEARCH(PacketRead reader)
        {
            // Unlock 프로젝트에서 추가
            Packet.Unlock(PROTOCOL_TYPE.R_FRIEND_SEARCH);

            WaitingUI.Active(false);

            Result result = new Result(reader);
            if (result.isOK)
            {
                // Only the search list is cleared, and friend and request lists must already be
                // loaded for the flags below to be right.
                friendMgr.ClearSearch(); // 정리
                friendMgr.SetSearchMode(true); // 값 활성화

                // ----- 검색명 -----
                string searchName = reader.ReadString();
                // ----- 요청타입 -----
                int reqType = reader.ReadInt32();
                // ----- 검색갯수 -----
                int searchCount = reader.ReadInt32();
                // ----- 검색인덱스 -----
                int searchIndex = reader.ReadInt32();

                // 검색 갯수
                byte searchListCount = reader.ReadByte();
                // The result count is one byte, so at most 255 entries come in one packet.
                for (int i = 0; i < searchListCount; ++i)
                {
                    FriendSearch search = new FriendSearch();
                    if (!OnRead_FRIEND_BASE(reader, search)) { return new Result(0, 1001); }

                    // 친구상태 설정
                    if (friendMgr.FindFriend(search.accountID) != null)
                    {
                        // Marks a result that is already a friend.
                        search.SetFriendState(true);
                    }

                    // 요청상태 설정
                    if (friendMgr.FindReqRecvFriend(search.accountID) != null || friendMgr.FindReqSendFriend(search.accountID) != null)
                    {
                        // Marks a result with a pending request in either direction.
                        search.SetRequestState(true);
                    }

                    // Each flagged result is added to the search list after its friend and request
                    // checks.
                    friendMgr.AddSearchFriend(search);
                }
            }

            return result;
        }

        #endregion

        #region ------------------------- 친구 요청/수락/거절/취소 -------------------------

        /// <summary>
        /// Sends a game index as an Int32 and the division as one byte, so divisions above 255 are
        /// truncated.
        /// </summary>
        public static Result OnSend_R_FRIEND_REQUEST_RECV_CONFIRM(int gameIndex, int division)
        {
            // Unlock 프로젝트에서 추가
            Packet.Lock(PROTOCOL_TYPE.R_FRIEND_REQUEST_RECV_CONFIRM);

            WaitingUI.Active(true);

            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_FRIEND_REQUEST_RECV_CONFIRM);

            // 최우선 : gameIndex
            packet.Serialize(gameIndex);
            // 최후순위 : AccountIndex (마일, 검색은 AccountIndex만으로 구동)
            packet.Serialize((byte)division);
            return packet.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_FRIEND_REQUEST_RECV_CONFIRM(PacketRead reader)
        {
            // Unlock 프로젝트에서 추가
            Packet.Unlock(PROTOCOL_TYPE.R_FRIEND_REQUEST_RECV_CONFIRM);

            WaitingUI.Active(false);

            // On OK the accepted request is removed from the received list. The returned level is
            // read to move past it, and this handler adds nothing to the friend list.
            Result result = new Result(reader);
            if (result.isOK)
            {
                int accountID = reader.ReadInt32();
                // 최신 레벨값 제공
                byte accountLevel = reader.ReadByte();

                // 요청 데이터 제거
                friendMgr.DelReqRecvFriend(accountID);
            }

            return result;
        }

        /// <summary>
        /// The leading byte 1 is the entry count, giving a single deny the same count-then-pairs
        /// layout as `OnSend_R_FRIEND_REQUEST_RECV_DENY_ALL` on the same protocol.
        /// </summary>
        public static Result OnSend_R_FRIEND_REQUEST_RECV_DENY(int gameIndex, int division)
        {
            // Unlock 프로젝트에서 추가
            Packet.Lock(PROTOCOL_TYPE.R_FRIEND_REQUEST_RECV_DENY);

            WaitingUI.Active(true);

            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_FRIEND_REQUEST_RECV_DENY);
            packet.Serialize((byte)1);
            packet.Serialize(gameIndex);
            packet.Serialize((byte)division);

            return packet.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Sends every received request in one deny packet. The count is the list size cast to a
        /// byte, so 300 entries would be written as 44. An empty list still sends a packet with
        /// count 0.
        /// </summary>
        public static Result OnSend_R_FRIEND_REQUEST_RECV_DENY_ALL()
        {
            // Unlock 프로젝트에서 추가
            Packet.Lock(PROTOCOL_TYPE.R_FRIEND_REQUEST_RECV_DENY);

            WaitingUI.Active(true);

            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_FRIEND_REQUEST_RECV_DENY);

            // 실제 데이터 갯수 체크
            byte count = (byte)friendMgr.reqRecvList.Count;

            // 갯수 설정
            packet.Serialize(count);

            // 리스트 객체 만큼 데이터 입력
            for (int i = 0; i < count; ++i)
            {
                // Each entry is the account ID as an Int32 and the division as a byte.
                FriendBase friend = friendMgr.GetReqRecvFriend(i);
                if (friend == null) continue;

                packet.Serialize(friend.accountID);
                packet.Serialize((byte)friend.division);
            }

            return packet.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Reads a count and then account ID and level pairs, removing each ID from the
        /// received-request list; IDs not in the list are passed to the manager unchanged.
        /// </summary>
        public static Result OnRecv_A_FRIEND_REQUEST_RECV_DENY(PacketRead reader)
        {
            // Unlock 프로젝트에서 추가
            Packet.Unlock(PROTOCOL_TYPE.R_FRIEND_REQUEST_RECV_DENY);

            WaitingUI.Active(false);

            Result result = new Result(reader);
            if (result.isOK)
            {
                byte count = reader.ReadByte();
                for (int i = 0; i < count; ++i)
                {
                    int accountID = reader.ReadInt32();
                    // 최신 레벨값 제공
                    byte accountLevel = reader.ReadByte();

                    // 요청 데이터 제거
                    friendMgr.DelReqRecvFriend(accountID);
                }
            }

            return result;
        }

        /// <summary>
        /// Uses the same game index and division layout as the confirm request, with no count byte.
        /// </summary>
        public static Result OnSend_R_FRIEND_REQUEST_SEND(int gameIndex, int division)
        {
            // Unlock 프로젝트에서 추가
            Packet.Lock(PROTOCOL_TYPE.R_FRIEND_REQUEST_SEND);

            WaitingUI.Active(true);

            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_FRIEND_REQUEST_SEND);

            // 최우선 : gameIndex
            packet.Serialize(gameIndex);
            // 최후순위 : AccountIndex (마일, 검색은 AccountIndex만으로 구동)
            packet.Serialize((byte)division);

            return packet.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Moves the requested account from the search list, or failing that the recommend list,
        /// into the sent-request list, marked as requested. `friend` stays null when the account is
        /// in neither list or the result isn't OK.
        /// </summary>
        public static Result OnRecv_A_FRIEND_REQUEST_SEND(PacketRead reader, out FriendBase friend)
        {
            // Unlock 프로젝트에서 추가
            Packet.Unlock(PROTOCOL_TYPE.R_FRIEND_REQUEST_SEND);

            WaitingUI.Active(false);

            friend = null;
            Result result = new Result(reader);
            if (result.isOK)
            {
                int accountID = reader.ReadInt32();
                // 최신 레벨값 제공
                byte accountLevel = reader.ReadByte();

                // The search list is checked first, so when an account is in both lists, only its
                // search entry is moved here.
                FriendSearch search = friendMgr.DelSearchFriend(accountID);
                if (search == null) // 검색에 없는 경우에는 추천리스트에도 동일한 객체가 존재하는지 검사해야 한다.
                {
                    search = friendMgr.DelRecommendFriend(accountID);
                }

                if (search != null)
                {
                    // The same object taken from the search or recommend list is what gets marked
                    // and added to the sent-request list.
                    search.SetRequestState(true);
                    friend = search;

                    // 요청 리스트에 추가
                    friendMgr.AddReqSendFriend(friend);
                }
            }

            return result;
        }

        /// <summary>
        /// The leading byte 1 is the entry count, the same layout that
        /// `OnSend_R_FRIEND_REQUEST_SEND_CANCEL_ALL` writes.
        /// </summary>
        public static Result OnSend_R_FRIEND_REQUEST_SEND_CANCEL(int gameIndex, int division)
        {
            // Unlock 프로젝트에서 추가
            Packet.Lock(PROTOCOL_TYPE.R_FRIEND_REQUEST_SEND_CANCEL);

            WaitingUI.Active(true);

            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_FRIEND_REQUEST_SEND_CANCEL);

            packet.Serialize((byte)1);
            packet.Serialize(gameIndex);
            packet.Serialize((byte)division);

            return packet.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Cancels every sent request in one packet. The count is the list size cast to a byte, and
        /// an empty list still sends count 0.
        /// </summary>
        public static Result OnSend_R_FRIEND_REQUEST_SEND_CANCEL_ALL()
        {
            // Unlock 프로젝트에서 추가
            Packet.Lock(PROTOCOL_TYPE.R_FRIEND_REQUEST_SEND_CANCEL);

            WaitingUI.Active(true);

            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_FRIEND_REQUEST_SEND_CANCEL);

            // 실제 데이터 갯수 체크
            byte count = (byte)friendMgr.reqSendList.Count;

            // 갯수 설정
            packet.Serialize(count);

            // 리스트 객체 만큼 데이터 입력
            for (int i = 0; i < count; ++i)
            {
                // Each entry is the account ID as an Int32 and the division as a byte.
                FriendBase friend = friendMgr.GetReqSendFriend(i);
                if (friend == null) continue;

                packet.Serialize(friend.accountID);
                packet.Serialize((byte)friend.division);
            }

            return packet.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Reads a count and then account ID and level pairs, removing each ID from the
        /// sent-request list.
        /// </summary>
        public static Result OnRecv_A_FRIEND_REQUEST_SEND_CANCEL(PacketRead reader)
        {
            // Unlock 프로젝트에서 추가
            Packet.Unlock(PROTOCOL_TYPE.R_FRIEND_REQUEST_SEND_CANCEL);

            WaitingUI.Active(false);

            Result result = new Result(reader);
            if (result.isOK)
            {
                byte count = reader.ReadByte();
                for (int i = 0; i < count; ++i)
                {
                    int accountID = reader.ReadInt32();
                    // 최신 레벨값 제공
                    byte accountLevel = reader.ReadByte();

                    // 요청 데이터 제거
                    friendMgr.DelReqSendFriend(accountID);
                }
            }

            return result;
        }

        #endregion

        #region ------------------------- 선물하기/보상받기 -------------------------

        /// <summary>
        /// The leading byte 1 is the entry count, matching the list layout of the send-all variant.
        /// </summary>
        public static Result OnSend_R_FRIEND_GIFT_SEND(int gameIndex, int division)
        {
            // Unlock 프로젝트에서 추가
            Packet.Lock(PROTOCOL_TYPE.R_FRIEND_GIFT_SEND);

            WaitingUI.Active(true);

            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_FRIEND_GIFT_SEND);

            packet.Serialize((byte)1);
            packet.Serialize(gameIndex);
            packet.Serialize((byte)division);

            return packet.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// 모든 친구에게 선물 보내기
        /// </summary>
        public static Result OnSend_R_FRIEND_GIFT_SEND_ALL( List<Friend> lstFriend )
        {
            // Unlock 프로젝트에서 추가
            Packet.Lock(PROTOCOL_TYPE.R_FRIEND_GIFT_SEND);

            WaitingUI.Active(true);

            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_FRIEND_GIFT_SEND);

            // 실제 데이터 갯수 체크
            if (lstFriend == null || lstFriend.Count <= 0)
            {
                // A null or empty list undoes the lock and waiting UI and returns OK without
                // sending; the writer already created is never sent.
                Packet.Unlock(PROTOCOL_TYPE.R_FRIEND_GIFT_SEND);
                WaitingUI.Active(false);
                return Result.OK;
            }

            // 선물 함수갯수 설정
            packet.Serialize((byte)lstFriend.Count);

            // 리스트 객체 만큼 데이터 입력
            for (int i = 0; i < lstFriend.Count; ++i)
            {
                packet.Serialize(lstFriend[i].accountID);
                packet.Serialize((byte)lstFriend[i].division);
            }

            return packet.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Only clears the lock and waiting UI and returns the status; this handler reads no body
        /// and changes no friend state.
        /// </summary>
        public static Result OnRecv_A_FRIEND_GIFT_SEND(PacketRead reader)
        {
            // Unlock 프로젝트에서 추가
            Packet.Unlock(PROTOCOL_TYPE.R_FRIEND_GIFT_SEND);

            WaitingUI.Active(false);

            Result result = new Result(reader);
            if (result.isOK)
            {
            }

            return result;
        }

        /// <summary>
        /// The leading byte 1 is the entry count, matching the list layout of the claim-all
        /// variant.
        /// </summary>
        public static Result OnSend_R_FRIEND_GIFT_RECV_REWARD(int gameIndex, int division)
        {
            // Unlock 프로젝트에서 추가
            Packet.Lock(PROTOCOL_TYPE.R_FRIEND_GIFT_RECV_REWARD);

            WaitingUI.Active(true);

            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_FRIEND_GIFT_RECV_REWARD);

            packet.Serialize((byte)1);
            packet.Serialize(gameIndex);
            packet.Serialize((byte)division);

            return packet.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// 모든 친구의 보상 수령
        /// </summary>
        public static Result OnSend_R_FRIEND_GIFT_RECV_REWARD_ALL(List<Friend> lstFriend)
        {
            // Unlock 프로젝트에서 추가
            Packet.Lock(PROTOCOL_TYPE.R_FRIEND_GIFT_RECV_REWARD);

            WaitingUI.Active(true);

            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_FRIEND_GIFT_RECV_REWARD);

            // 실제 데이터 갯수 체크
            if (lstFriend == null || lstFriend.Count <= 0)
            {
                // A null or empty list undoes the lock and waiting UI and returns OK without
                // sending.
                Packet.Unlock(PROTOCOL_TYPE.R_FRIEND_GIFT_RECV_REWARD);
                WaitingUI.Active(false);
                return Result.OK;
            }

            // 선물 함수갯수 설정
            packet.Serialize((byte)lstFriend.Count);

            // 리스트 객체 만큼 데이터 입력
            for (int i = 0; i < lstFriend.Count; ++i)
            {
                packet.Serialize(lstFriend[i].accountID);
                packet.Serialize((byte)lstFriend[i].division);
            }

            return packet.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// For each returned account, sets the friend's received-reward state to 1, turns on the
        /// reward effect and recalculates its state, then re-sorts the list. Accounts not found
        /// among friends are read and skipped.
        /// </summary>
        public static Result OnRecv_A_FRIEND_GIFT_RECV_REWARD(PacketRead reader)
        {
            // Unlock 프로젝트에서 추가
            Packet.Unlock(PROTOCOL_TYPE.R_FRIEND_GIFT_RECV_REWARD);

            WaitingUI.Active(false);

            Result result = new Result(reader);
            if (result.isOK)
            {
                byte count = reader.ReadByte();
                for (int i = 0; i < count; ++i)
                {
                    int accountID = reader.ReadInt32();
                    // 최신 레벨값 제공
                    byte accountLevel = reader.ReadByte();

                    Friend myFriend = friendMgr.FindFriend(accountID);
                    if (myFriend != null)
                    {
                        myFriend.SetRecvRewardState(1);
                        myFriend.SetPlayRewardEffect(true);
                        // The state is recalculated after the reward state changes, so sorting
                        // below sees the updated value.
                        myFriend.CalcState();
                    }
                }

                // The list is re-sorted because recalculated states may change each friend's
                // position.
                friendMgr.SortingFriend();
            }

            return result;
        }

        #endregion
        #endregion
    }
}
