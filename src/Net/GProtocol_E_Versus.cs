/*
 * Decodes the match-start and match-result events for online club versus play, and provides the
 * shared sub-list readers that both use. The match-start handler reads a fixed header, both team
 * blocks and then a run of sub-lists in strict order. It then applies head coach and amulet
 * effects to the player lists, loads everything into the versus match data manager and stores a
 * VersusMatchInfo summary. The result handler reads inning scores, player lists and records,
 * rewards and currencies, applies them to the same data manager and disconnects from the record
 * server. Every read must follow the wire order, because each field starts where the previous one
 * ended.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Match;

namespace Net
{
    public static partial class GProtocol
    {
        #region [ S 경기 시작 ]
        /// <summary>
        /// The header is six bytes, three Int32 TIDs and five more bytes. stadiumType, weatherType,
        /// matchType, condition, door, matchCondition, postponeCount and place are read only to
        /// move the reader forward.
        /// </summary>
        public static void OnRecv_E_NETOWRKMATCH_MATCH_ENTER_MYCLUB(PacketRead reader)
        {
            byte stadiumType = reader.ReadByte();
            byte weatherType = reader.ReadByte();
            byte gameType = reader.ReadByte();
            byte matchType = reader.ReadByte();
            byte condition = reader.ReadByte();
            byte door = reader.ReadByte();

            int stadiumTID = reader.ReadInt32();
            int weatherTID = reader.ReadInt32();
            int timeTID = reader.ReadInt32();

            byte matchCondition = reader.ReadByte();
            byte postponeCount = reader.ReadByte();
            byte aiLevel = reader.ReadByte();
            byte place = reader.ReadByte();
            byte status = reader.ReadByte();

            // datas collects team and player data for the match data manager, while gameInfo
            // collects loader settings and the season records filled further down.
            var datas = new Match.DataLoader();
            var gameInfo = new Match.GameLoader();
            gameInfo.isNetMode = true;
            gameInfo.playType = Match.PlayType.Play;
            gameInfo.playInning = aiLevel;
            // The game and season numbers come from client-side versus state, not from this
            // packet.
            datas.gameNo = myClubMgr.versus.action.matchCount;
            datas.seasonNo = myClubMgr.versus.seasonNo;

            datas.gameRule = Match.BallCountRule.Normal;

            datas.stadiumTID = stadiumTID;
            datas.weatherTID = weatherTID;
            datas.timeTID = timeTID;

            PlayTypeSettingData playSetting = null;
            // gameType selects the inning rule: 1, 4 and 9 map to the matching inning rows, and 0
            // maps to tie-breaking. For example, gameType 4 loads the Inning4 row and copies its
            // start and end inning into datas. Any other value leaves playSetting null, so the
            // start and end inning keep their defaults.
            switch (gameType)
            {
                case 1:
                    playSetting = PlayTypeSettingTBL.GetData(PlayRuleType.Inning1);
                    break;
                case 4:
                    playSetting = PlayTypeSettingTBL.GetData(PlayRuleType.Inning4);
                    break;
                case 9:
                    playSetting = PlayTypeSettingTBL.GetData(PlayRuleType.Inning9);
                    break;
                case 0:
                    playSetting = PlayTypeSettingTBL.GetData(PlayRuleType.TieBreaking);
                    break;
            }

            if (playSetting != null)
            {
                datas.startInning = playSetting.startInning;
                datas.endInning = playSetting.endInning;
            }

            Match.DataManager dataMgr = myClubMgr.versus.matchDataMgr;
            dataMgr.SetModuleType(PlayModuleType.NetPlay);
            myClubMgr.versus.OnStatus((MatchStatus)status);
            //////////////////////////////////////////////////////////////
            ///////          Team A
            ///////////////////////////////////////////////////////////////
            datas.awayTeamData.userID = reader.ReadInt32();
            datas.awayTeamData.teamName = reader.ReadString();
            datas.awayTeamData.teamTID = reader.ReadInt32();
            datas.awayTeamData.teamUniformTID = reader.ReadInt32();             //팀유니폼 TID
            int teamAAmuletHaederTID = reader.ReadInt32();                      //팀 헤더 아뮬렛 TID
            int teamAAmuletTrauserTID = reader.ReadInt32();                     //팀 트라우져 아뮬렛 TID
            int teamAAmuletSocksTID = reader.ReadInt32();                       //팀 삭스 아뮬렛 TID
            int teamAEmblemTID = reader.ReadInt32();                            //팀 엠블럼 TID
            datas.awayTeamData.countryCode = reader.ReadByte();                 //팀 국가 코드
            datas.awayTeamData.isUserTeam = (datas.awayTeamData.userID == userInfo.accountID);  //유저 팀 여부
            datas.awayTeamData.starter = reader.ReadByte();                     //선발투수 선수 슬롯 인덱스
            datas.awayTeamData.emblemTID = (!datas.awayTeamData.isUserTeam) ? teamAEmblemTID : userInfo.emblemTID; //AI팀 엠블럼TID만 서버에서 내려옴 유저는 기존보유 정보
            // Reads one byte between the starter slot and the rank counts and drops it, keeping
            // the next field aligned.
            reader.ReadByte();
            // The rank win and lose counts are held until the VersusMatchTeam summary is built at
            // the end.
            int awayRank_WinCount = reader.ReadInt32();
            int awayRank_LoseCount = reader.ReadInt32();
            // Starts at 0 and is replaced only if the staff list holds an entry of staff type 0.
            int awayHeadCoachTID = 0;


            // 원정팀 기본 저장
            gameInfo.awayTeamInfo.userID = datas.awayTeamData.userID;
            gameInfo.awayTeamInfo.teamTID = datas.awayTeamData.teamTID;
            // A uniform TID of 0 falls back to the team's default uniform from TeamListTBL; if the
            // team has no table row, the TID stays 0.
            if (datas.awayTeamData.teamUniformTID == 0)
            {
                TeamListData teamAData = TeamListTBL.GetData(datas.awayTeamData.teamTID);
                if (teamAData != null)
                    datas.awayTeamData.teamUniformTID = teamAData.teamUniform;
            }
            //////////////////////////////////////////////////////////////
            ///////          Team B
            ///////////////////////////////////////////////////////////////
            datas.homeTeamData.userID = reader.ReadInt32();
            datas.homeTeamData.teamName = reader.ReadString();
            datas.homeTeamData.teamTID = reader.ReadInt32();
            datas.homeTeamData.teamUniformTID = reader.ReadInt32();             //팀유니폼 TID
            int teamBAAmuletHaederTID = reader.ReadInt32();                     //팀 헤더 아뮬렛 TID
            int teamBAAmuletTrauserTID = reader.ReadInt32();                    //팀 트라우져 아뮬렛 TID
            int teamBAAmuletSocksTID = reader.ReadInt32();                      //팀 삭스 아뮬렛 TID
            int teamBEmblemTID = reader.ReadInt32();                            //팀 엠블럼 TID
            datas.homeTeamData.countryCode = reader.ReadByte();                 //팀 국가 코드
            datas.homeTeamData.isUserTeam = (datas.homeTeamData.userID == userInfo.accountID);    //유저 팀 여부
            datas.homeTeamData.starter = reader.ReadByte();                     //선발투수 선수 슬롯 인덱스
            datas.homeTeamData.emblemTID = (!datas.homeTeamData.isUserTeam) ? teamBEmblemTID : userInfo.emblemTID; //AI팀 엠블럼TID만 서버에서 내려옴 유저는 기존보유 정보
            // The same dropped byte as in the away block; both team blocks share one layout.
            reader.ReadByte();
            int homeRank_WinCount = reader.ReadInt32();
            int homeRank_LoseCount = reader.ReadInt32();
            int homeHeadCoachTID = 0;

            // 홈팀 기본 저장
            gameInfo.homeTeamInfo.userID = datas.homeTeamData.userID;
            gameInfo.homeTeamInfo.teamTID = datas.homeTeamData.teamTID;
            if (datas.homeTeamData.teamUniformTID == 0)
            {
                TeamListData teamAData = TeamListTBL.GetData(datas.homeTeamData.teamTID);
                if (teamAData != null)
                    datas.homeTeamData.teamUniformTID = teamAData.teamUniform;
            }
            #region 선수 데이터 최신화 작업(EMatchPlayerList)
            // Away players are read before home players. The season records, head coach and amulet
            // steps below work on these lists.
            OnRead_A_MATCH_PLAYER_LIST_MYCLUB(reader, out datas.awayTeamData.players);   //원정팀 선수 목록
            OnRead_A_MATCH_PLAYER_LIST_MYCLUB(reader, out datas.homeTeamData.players);   //홈팀 선수 목록
            #endregion

            // Two change logs are consumed one after the other; their contents are not stored.
            OnRead_A_PLAYER_CHANGE_LOG_MYCLUB(reader);
            OnRead_A_PLAYER_CHANGE_LOG_MYCLUB(reader);

            // Four record lists follow in this order: away batters, away pitchers, home batters,
            // home pitchers. The bool selects pitcher records, and the field type selects which
            // team's seasonRecords receives them.
            OnRead_A_SEASON_PLAYER_RECORD_MYCLUB(reader, false, FieldType.Away, datas.awayTeamData.players, ref gameInfo);
            OnRead_A_SEASON_PLAYER_RECORD_MYCLUB(reader, true, FieldType.Away, datas.awayTeamData.players, ref gameInfo);
            OnRead_A_SEASON_PLAYER_RECORD_MYCLUB(reader, false, FieldType.Home, datas.homeTeamData.players, ref gameInfo);
            OnRead_A_SEASON_PLAYER_RECORD_MYCLUB(reader, true, FieldType.Home, datas.homeTeamData.players, ref gameInfo);

            // Each staff list reports its head coach TID through the ref argument; a list without
            // a type-0 entry leaves the value at 0.
            OnRead_A_STAFF_MYCLUB(reader, ref awayHeadCoachTID);    //원정팀 스탭
            OnRead_A_STAFF_MYCLUB(reader, ref homeHeadCoachTID);    //홈팀 스탭

            OnRead_A_TEAM_RECENT_RECORD_MYCLUB(reader, ref datas.awayRecord);       //원정팀 최근경기승패
            OnRead_A_TEAM_RECENT_RECORD_MYCLUB(reader, ref datas.homeRecord);       //홈팀 최근경기승패

            // The play pattern and the game situation are the last fields this handler reads from
            // the packet.
            OnRead_A_MATCH_PLAYPATTERN(reader, ref gameInfo.userPlayPattern);   //게임 진행 패턴
            OnRead_E_MATCH_GAME_RESULT_SITUATION(reader, out gameInfo.gameSituation);

            // Coach and amulet effects run only after every read, so the player lists are complete
            // when they are changed.
            MyClub.Utility.OnActiveHeadCoach(awayHeadCoachTID, ref datas.awayTeamData.players);          //원정팀 코치 능력치 처리

            //원정팀 아뮬렛 효과 적용
            MyClub.Utility.OnActiveEquip(teamAAmuletHaederTID, ref datas.awayTeamData.players);
            MyClub.Utility.OnActiveEquip(teamAAmuletSocksTID, ref datas.awayTeamData.players);

            MyClub.Utility.OnActiveHeadCoach(homeHeadCoachTID, ref datas.homeTeamData.players);          //홈팀 코치 능력치 처리

            //홈팀 아뮬렛 효과 적용
            MyClub.Utility.OnActiveEquip(teamBAAmuletHaederTID, ref datas.homeTeamData.players);
            MyClub.Utility.OnActiveEquip(teamBAAmuletSocksTID, ref datas.homeTeamData.players);

            // The loader settings reach the data manager only when ApplyMatchData reports success.
            if (datas.ApplyMatchData(dataMgr))
            {
                dataMgr.ApplyGameLoader(gameInfo);
            }

            // The summary is built even when ApplyMatchData fails, and the starting pitchers are
            // read back from the data manager's team manager after the apply step.
            MyClub.VersusMatchInfo versus = new MyClub.VersusMatchInfo(MyClub.VersusType.Action);
            versus.stadiumID = stadiumTID;
            MyClub.VersusMatchTeam awayTeam = new MyClub.VersusMatchTeam();
            awayTeam.userKey = datas.awayTeamData.userID;
            awayTeam.teamTID = datas.awayTeamData.teamTID;
            awayTeam.emblem = datas.awayTeamData.emblemTID;
            awayTeam.pitcherIdx = datas.awayTeamData.starter;
            awayTeam.name = datas.awayTeamData.teamName;
            awayTeam.pitcher = dataMgr.teamMgr.awayTeam.startPitcher;
            // The rank is recorded under the NetPlay module id, with the win and lose counts read
            // from the team block.
            awayTeam.rank.SetRank((byte)Match.PlayModuleType.NetPlay, awayRank_WinCount, awayRank_LoseCount);

            MyClub.VersusMatchTeam homeTeam = new MyClub.VersusMatchTeam();
            homeTeam.userKey = datas.homeTeamData.userID;
            homeTeam.teamTID = datas.homeTeamData.teamTID;
            homeTeam.emblem = datas.homeTeamData.emblemTID;
            homeTeam.pitcherIdx = datas.homeTeamData.starter;
            homeTeam.name = datas.homeTeamData.teamName;
            homeTeam.pitcher = dataMgr.teamMgr.homeTeam.startPitcher;
            homeTeam.rank.SetRank((byte)Match.PlayModuleType.NetPlay, homeRank_WinCount, homeRank_LoseCount);

            versus.awayTeam = awayTeam;
            versus.homeTeam = homeTeam;

            myClubMgr.versus.action.SetMatchInfo(versus);
        }
        #endregion

        #region [ S 경기 양식 - 게임 결과 ]
        /// <summary>
        /// Fills matchResult and the data manager from the result event. The scores arrive home
        /// then away, inning scores are split by half-inning, and player record lists arrive home
        /// before away, the reverse of the player and change lists.
        /// </summary>
        public static void OnRecv_E_MATCH_GAME_RESULT_MYCLUB(PacketRead reader, out MyClubVersusMatchResult matchResult)
        {
            Packet.Unlock(PROTOCOL_TYPE_AX.E_MATCH_GAME_RESULT);
            WaitingUI.Active(false);

            #region [ 이닝 스코어 ]
            // winner, gameVersus, homeScore, awayScore and gameOver are read but not stored in
            // gameResult here.
            byte winner = reader.ReadByte();
            byte gameVersus = reader.ReadByte();
            // The result is always treated as normal play; no play type is read from the packet.
            PlayType playType = PlayType.Play;
            int homeScore = reader.ReadByte();
            int awayScore = reader.ReadByte();
            byte playInningType = reader.ReadByte();
            byte playInning = reader.ReadByte();
            byte gameOver = reader.ReadByte();

            Match.DataManager dataMgr = myClubMgr.versus.matchDataMgr;

            Match.GameLoader gameResult = new Match.GameLoader();
            gameResult.isNetMode = true;
            gameResult.playType = playType;

            // Team TIDs and user codes come from the data manager loaded at match start, not from
            // this packet.
            gameResult.homeTeamInfo.teamTID = dataMgr.homeTeamTID;
            gameResult.homeTeamInfo.userID = dataMgr.teamMgr.homeTeam.userCode;

            gameResult.awayTeamInfo.teamTID = dataMgr.awayTeamTID;
            gameResult.awayTeamInfo.userID = dataMgr.teamMgr.awayTeam.userCode;

            gameResult.playInning = playInning;
            gameResult.playInningType = (Match.InningType)playInningType;

            // Each inning entry is a byte inning number, a status byte and an Int16 value. Top
            // entries go to the away team, Bottom entries to the home team, and any other status
            // is dropped. For example, (3, Top, 2) adds xInningScore(3, 2) to the away list.
            var inningCount = reader.ReadInt16();
            for (int i = 0; i < inningCount; ++i)
            {
                int scoreInning = reader.ReadByte();
                byte inningStatus = reader.ReadByte();
                int inningValue = reader.ReadInt16();

                switch ((Match.InningType)inningStatus)
                {
                    case Match.InningType.Top:    //원정팀 
                        gameResult.awayTeamInfo.inningScore.Add(new Match.xInningScore(scoreInning, inningValue));
                        break;
                    case Match.InningType.Bottom:   //홈팀
                        gameResult.homeTeamInfo.inningScore.Add(new Match.xInningScore(scoreInning, inningValue));
                        break;
                }
            }
            #endregion
            #region [ 이닝 타자, 투수 정보 ]
            // Player lists and change lists are read away first, then home.
            OnRead_E_MATCH_GAME_RESULT_P_LIST(reader, out gameResult.awayTeamInfo.players);
            OnRead_E_MATCH_GAME_RESULT_P_LIST(reader, out gameResult.homeTeamInfo.players);
            #endregion
            #region [ 플레이어 변경사항 처리 ]
            OnRead_E_MATCH_PLAYER_CHANGE_LIST(reader, out gameResult.awayTeamInfo.changeDatas);
            OnRead_E_MATCH_PLAYER_CHANGE_LIST(reader, out gameResult.homeTeamInfo.changeDatas);
            #endregion
            #region [ 선수 기록 ]
            // Record lists arrive home first, with pitchers before batters on each side.
            OnRead_E_MATCH_PLAYER_RECORD(reader, out gameResult.homeTeamInfo.pitcherRecords);
            OnRead_E_MATCH_PLAYER_RECORD(reader, out gameResult.homeTeamInfo.batterRecords);

            OnRead_E_MATCH_PLAYER_RECORD(reader, out gameResult.awayTeamInfo.pitcherRecords);
            OnRead_E_MATCH_PLAYER_RECORD(reader, out gameResult.awayTeamInfo.batterRecords);
            #endregion

            // The win, lose and save pitcher IDs are three Int32 values, read before the final
            // game situation.
            gameResult.winPitcherID = reader.ReadInt32();
            gameResult.losePitcherID = reader.ReadInt32();
            gameResult.savePitcherID = reader.ReadInt32();
            OnRead_E_MATCH_GAME_RESULT_SITUATION(reader, out gameResult.gameSituation);

            matchResult = new MyClubVersusMatchResult();
            // Captured before any reward is applied, so it holds the account experience from
            // before this match.
            matchResult.prevExp = userInfo.account.accountExp;
            #region [ 선수 훈련경험치 ]
            byte trainingExpCount = reader.ReadByte();

            // The reward state is cleared and sized for the entry count before the loop fills it.
            myClubMgr.versus.gameReward.Clear();
            myClubMgr.versus.gameReward.NewPlayerExp(trainingExpCount);
            for (int i = 0; i < trainingExpCount; ++i)
            {
                int playerUID = reader.ReadInt32();
                int trainingExp = reader.ReadInt32();
                // Entries for players who are not in the roster, or who have no club info, are
                // skipped after their eight bytes are consumed.
                PlayerBase player = myClubMgr.roster.FindCard(playerUID);
                if (player != null && player.myClubInfo != null)
                {
                    // The reward entry receives the player's training exp before AddExp runs, so
                    // it keeps the earlier value alongside the gain.
                    myClubMgr.versus.gameReward.AddPlayerExp(player, trainingExp, player.myClubInfo.training.exp, 0);
                    player.myClubInfo.training.AddExp(trainingExp);
                }
            }
            #endregion

            #region [ 계정경험치 및 승점 및 보상증가량 ]
            long accountExp = reader.ReadInt64();
            int plusPoint = reader.ReadInt32();        //승점득점양
            int successPoint = reader.ReadInt32();     //승점적용양(승리만)
            int totalPoint = reader.ReadInt32();       //승점총량
            int winCount = reader.ReadInt32();         //승수

            matchResult.resultPoint = plusPoint;
            matchResult.successPoint = successPoint;
            matchResult.totalPoint = totalPoint;
            // prevPoint is read before SetRank updates the current rank.
            matchResult.prevPoint = myClubMgr.versus.action.curRank.winPoint;

            myClubMgr.versus.action.curRank.SetRank((byte)Match.PlayModuleType.NetPlay, 0, winCount);

            // rewardCount, allInningCount, plusAllInning and recordCount are read only to move
            // forward. The reward, record and extra amounts go to matchResult, and the extra
            // amount is narrowed from Int64 to int.
            byte rewardCount = reader.ReadByte();
            int plusHonor = reader.ReadInt32();     //승점 보상 증가량
            matchResult.resultReward = plusHonor;
            byte allInningCount = reader.ReadByte();
            int plusAllInning = reader.ReadInt32();
            byte recordCount = reader.ReadByte();
            int plusRecord = reader.ReadInt32();
            matchResult.recordReward = plusRecord;
            long plusRewardExtra = reader.ReadInt64();
            matchResult.extraReward = (int)plusRewardExtra;

            // Each mission entry is two Int32 counts, consumed without being stored.
            byte missionCount = reader.ReadByte();
            for (int i = 0; i < missionCount; ++i)
            {
                int missionClearCount = reader.ReadInt32();
                int missionCurCount = reader.ReadInt32();
            }

            // Four Int64 totals close the reward section and are written directly into userInfo
            // below, replacing the stored values.
            long prevGold = reader.ReadInt64();
            long goldAmount = reader.ReadInt64();
            long mileageAmount = reader.ReadInt64();
            long honorAmount = reader.ReadInt64();

            long prevAccountExp = accountExp;
            long postAccountExp = honorAmount;
            userInfo.account.accountExp = postAccountExp;
            userInfo.SetMoney(MoneyType.Gold, prevGold);
            userInfo.SetMoney(MoneyType.Cash, goldAmount);
            userInfo.SetMoney(MoneyType.Mileage, mileageAmount);
            #endregion

            // Applied after all fields are read and before the record server is disconnected.
            gameResult.ApplyMatchResult(dataMgr);

            //기록전용 서버 연결해제
            netMgr.Disconnect(SERVER_TYPE.ASERVER);
        }
        #endregion

        #region [ C 팀의 Overall 변경 동기화 ]
        /// <summary>
        /// Sends the team overall as one byte with no lock, waiting UI or reply handling; callers
        /// only learn whether the send succeeded.
        /// </summary>
        public static Result OnSend_N_MYCLUB_OVERALL_SYNC(byte teamOverall)
        {
            PacketWriter send = netMgr.PacketEx(PROTOCOL_TYPE.N_MYCLUB_OVERALL_SYNC);
            send.Serialize(teamOverall);

            if (!send.SendPacketEx(false))
                return Result.Failed;

            return Result.OK;
        }

        #endregion

        #region [ C 경기 양식 공용 기능]
        /// <summary>
        /// Each staff entry is a type byte, an Int32 TID and a level byte. Only type 0 is kept, and
        /// when several type-0 entries appear, the last one wins.
        /// </summary>
        private static void OnRead_A_STAFF_MYCLUB(PacketRead reader, ref int headCoachTID)
        {
            byte staffCount = reader.ReadByte();
            for (byte i = 0; i < staffCount; ++i)
            {
                int staffType = reader.ReadByte();
                int convertTID = reader.ReadInt32();
                byte staffLevel = reader.ReadByte();
                if (staffType == 0) headCoachTID = convertTID; //임시 해드코치 AI 고정능력치 더미 선수로 작업
            }
        }

        /// <summary>
        /// Consumes a skill list with an Int32 TID and a byte level per entry, without storing
        /// them.
        /// </summary>
        private static void OnRead_A_TEAMSKILL_MYCLUB(PacketRead reader)
        {
            byte skillCount = reader.ReadByte();
            for (int i = 0; i < skillCount; ++i)
            {
                int skillTID = reader.ReadInt32();
                int skillLevel = reader.ReadByte();
            }
        }
        /// <summary>
        /// Consumes a change log of three Int32 values per entry without storing them; the
        /// match-start handler calls it twice.
        /// </summary>
        private static void OnRead_A_PLAYER_CHANGE_LOG_MYCLUB(PacketRead reader)
        {
            byte changeLogCount = reader.ReadByte();
            for (byte i = 0; i < changeLogCount; ++i)
            {
                int playerUserID = reader.ReadInt32();
                int convertTID = reader.ReadInt32();
                int replacementID = reader.ReadInt32();
            }
        }

        /// <summary>
        /// Consumes a record list in which each player has one Int32 ID and 18 Int16 values,
        /// without storing them.
        /// </summary>
        private static void OnRead_A_PLAYER_RECORD_MYCLUB(PacketRead reader)
        {
            byte resultCount = reader.ReadByte();
            for (byte i = 0; i < resultCount; ++i)
            {
                int playerUserID = reader.ReadInt32();
                for (int recType = 0; recType < 18; ++recType)
                {
                    short recValue = reader.ReadInt16();
                }
            }
        }

        /// <summary>
        /// Reads one record list into the chosen side's seasonRecords. The list is created on first
        /// use, so the batter and pitcher calls for the same side append to one list.
        /// </summary>
        private static void OnRead_A_SEASON_PLAYER_RECORD_MYCLUB(PacketRead reader, bool isPitcher, FieldType fieldType, List<Match.xPlayerData> players, ref Match.GameLoader gLoader)
        {
            // The buffer is reused for every player; each player overwrites all 18 slots before
            // they are used.
            int[] recordDatas = new int[18];
            List<IRecord> recordCollect = null;
            switch (fieldType)
            {
                case FieldType.Home:
                    if (gLoader.homeTeamInfo.seasonRecords == null)
                        gLoader.homeTeamInfo.seasonRecords = new List<IRecord>();
                    recordCollect = gLoader.homeTeamInfo.seasonRecords;
                    break;
                case FieldType.Away:
                    if (gLoader.awayTeamInfo.seasonRecords == null)
                        gLoader.awayTeamInfo.seasonRecords = new List<IRecord>();
                    recordCollect = gLoader.awayTeamInfo.seasonRecords;
                    break;
            }

            // All 18 values are read before the player lookup, so a skipped player still leaves
            // the reader aligned.
            byte recordCount = reader.ReadByte();
            for (byte i = 0; i < recordCount; ++i)
            {
                int playerUserID = reader.ReadInt32();
                for (int recIdx = 0; recIdx < 18; ++recIdx)
                {
                    int recordData = reader.ReadInt16();
                    recordDatas[recIdx] = recordData;
                }

                int teamPlayerIndex = MyClub.Utility.GetPlayerTIDByUIDAtInGameData(playerUserID, players);
                // Players whose UID is not found among this side's in-game players (index below 1)
                // get no record.
                if (teamPlayerIndex < 1)
                    continue;

                if (isPitcher)
                {
                    // Pitcher and batter records take the same 18 values in slot order, so slot n
                    // is set as Type n of the record's enum.
                    PitcherRecord record = new PitcherRecord(playerUserID, teamPlayerIndex, 0);
                    for (int typeIdx = 0; typeIdx < 18; ++typeIdx)
                    {
                        record.SetRecord((PitcherRecord.Type)typeIdx, recordDatas[typeIdx]);
                    }
                    recordCollect.Add(record);
                }
                else
                {
                    BatterRecord record = new BatterRecord(playerUserID, teamPlayerIndex, 0);
                    for (int typeIdx = 0; typeIdx < 18; ++typeIdx)
                    {
                        record.SetRecord((BatterRecord.Type)typeIdx, recordDatas[typeIdx]);
                    }
                    recordCollect.Add(record);
                }
            }
        }

        /// <summary>
        /// Appends to the caller's list without clearing it. Each entry is a byte field type, two
        /// Int32 TIDs, two Int16 scores, a state byte and a double date.
        /// </summary>
        private static void OnRead_A_TEAM_RECENT_RECORD_MYCLUB(PacketRead reader, ref List<Match.xTeamRecentRecord> lst)
        {
            var cnt = reader.ReadByte();
            for (int i = 0; i < cnt; ++i)
            {
                int awayTID = 0, homeTID = 0;

                var fieldType = reader.ReadByte();
                var tidA = reader.ReadInt32();
                var tidB = reader.ReadInt32();
                var scoreA = reader.ReadInt16();
                var scoreH = reader.ReadInt16();
                var state = reader.ReadByte();
                var date = reader.ReadDouble();


                // Field type 0 means tidA is away and tidB is home; any other value swaps them.
                // For example, (1, 10, 20) gives away 20 and home 10. The scores keep their wire
                // order in both cases.
                if (fieldType == 0)
                {
                    awayTID = tidA;
                    homeTID = tidB;
                }
                else
                {
                    awayTID = tidB;
                    homeTID = tidA;
                }

                Match.xTeamRecentRecord recentRecord = new Match.xTeamRecentRecord();
                recentRecord.awayTeamTID = awayTID;
                recentRecord.homeTeamTID = homeTID;
                recentRecord.awayScore = scoreA;
                recentRecord.homeScore = scoreH;
                recentRecord.state = state;
                recentRecord.date = date;

                lst.Add(recentRecord);
            }
        }
        #endregion
    }
}
