/*
 * Sends and receives the versus-mode messages: resuming a highlight match, in-game substitutions,
 * match end and rewards, an opponent's lineup, rankings, per-card versus records and placement
 * matches. Requests built here lock their protocol type, show the waiting UI, serialize a body and
 * send it. The matching receive handler unlocks the same type, hides the UI, builds a Result from
 * the reader and reads the body only when that result is OK. Body reads must follow the server's
 * write order exactly, because the reader advances one field at a time. The continue handler loads
 * myClubMgr.versus.matchDataMgr, and the match-end request later reads its gameResult from that
 * same manager.
 */
using Manage;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Game Play Protocol 데이터
/// </summary>
#region * GameProtocol
namespace Net
{
    public static partial class GProtocol
    {
        //─────────────────────────────────────────────
        public static Result OnRecv_A_VERSUS_HIGHLIGHT_MATCH_CONTINUE(PacketRead reader)
        {
            // The request type is unlocked and the waiting UI hidden before the result is parsed,
            // so both are undone even when the server reports an error.
            Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_HIGHLIGHT_MATCH_CONTINUE);
            WaitingUI.Active(false);

            // Result is built from the reader before any body field is read. Every read below
            // depends on the previous one having consumed exactly its own width, so reordering or
            // dropping a read shifts all later values.
            var result = new Result(reader);
            if (result.isOK)
            {
                var stadiumTID = reader.ReadInt32();
                var weatherTID = reader.ReadInt32();
                var timeTID = reader.ReadInt32();
                var gameMode = reader.ReadByte();

                // Byte 0 means the user plays Away and any other value means Home, so 1 and 2 both
                // give Home. The later casts of myFieldType to FieldType leave the value
                // unchanged.
                var myFieldType = reader.ReadByte() == 0 ? FieldType.Away : FieldType.Home;
                var myFirstPitcherIndex = reader.ReadByte();
                var myTeamTID = reader.ReadInt32();
                var myEmblemTID = reader.ReadInt32();
                var myUniformTID = reader.ReadInt32();
                var myHeadCoachTID = reader.ReadInt32();
                var myPitchingCoachTID = reader.ReadInt32();
                var myOffenseCoachTID = reader.ReadInt32();

                var enemyUserKey = reader.ReadInt32();
                var enemyTeamName = reader.ReadString();
                var enemyTeamTID = reader.ReadInt32();
                var enemyEmblemTID = reader.ReadInt32();
                var enemyCountryCode = reader.ReadByte();
                var enemyFirstPitcherIndex = reader.ReadByte();
                var enemyRank = reader.ReadInt32();
                var enemyWinPoint = reader.ReadInt32();
                var enemyUniformTID = reader.ReadInt32();
                var enemyHeadCoachTID = reader.ReadInt32();
                var enemyPitchingCoachTID = reader.ReadInt32();
                var enemyOffenseCoachTID = reader.ReadInt32();

                var awayPitchCount = reader.ReadInt32();
                var homePitchCount = reader.ReadInt32();
                var awayBatterIndex = reader.ReadByte();
                var homeBatterIndex = reader.ReadByte();
                var awayHoldCondition = reader.ReadByte();
                var homeHoldCondition = reader.ReadByte();

                // Resume point of the match: inning type and inning number, then the out, strike
                // and ball counts. All of these are copied onto the GameLoader below.
                var continueTurnType = reader.ReadByte();
                var continueTurn = reader.ReadByte();
                var continueOutCount = reader.ReadByte();
                var continueStrikeCount = reader.ReadByte();
                var continueBallCount = reader.ReadByte();

                // tDataMgr is the shared versus match data manager. TeamFactory writes the user's
                // team into it, and ApplyMatchData and ApplyGameLoader later load this packet's
                // state into it.
                var tDataMgr = myClubMgr.versus.matchDataMgr;
                var tInfo = new Match.DataLoader();
                var tLoader = new Match.GameLoader();
                var curInfo = new MyClub.VersusMatchInfo(MyClub.VersusType.Highlight);

                // The resumed highlight is set up as a continuing game that is not in net mode. It
                // starts from the received inning, inning type and count, and both sides' pitch
                // counts, batter indexes and hold conditions come from the packet.
                tLoader.isNetMode = false;
                tLoader.isContinue = true;
                tLoader.playType = Match.PlayType.Highlight;
                tLoader.playInning = continueTurn;
                tLoader.playInningType = (Match.InningType)continueTurnType;
                tLoader.outCount = continueOutCount;
                tLoader.strikeCount = continueStrikeCount;
                tLoader.ballCount = continueBallCount;
                tLoader.awayTeamInfo.pitchCount = awayPitchCount;
                tLoader.homeTeamInfo.pitchCount = homePitchCount;
                tLoader.awayTeamInfo.batterIndex = awayBatterIndex;
                tLoader.homeTeamInfo.batterIndex = homeBatterIndex;
                tLoader.awayTeamInfo.holdCondition = awayHoldCondition;
                tLoader.homeTeamInfo.holdCondition = homeHoldCondition;

                // The game number is the current highlight match count and the season is the
                // current versus season. The rule is always Normal for this path.
                tInfo.gameNo = myClubMgr.versus.highlight.matchCount;
                tInfo.seasonNo = myClubMgr.versus.seasonNo;
                tInfo.gameRule = Match.BallCountRule.Normal;
                tInfo.stadiumTID = stadiumTID;
                tInfo.weatherTID = weatherTID;
                tInfo.timeTID = timeTID;

                // Only the first PlayTypeSetting row supplies the start and end innings. When that
                // row is null, the DataLoader keeps whatever innings it already holds.
                var tPlayType = PlayTypeSettingTBL.GetListData()[0];
                if (tPlayType != null)
                {
                    tInfo.startInning = tPlayType.startInning;
                    tInfo.endInning = tPlayType.endInning;
                }

                //Away, Home 정보 설정
                Match.xTeamLoadData tAway, tHome;

                // tAway and tHome do not follow their names. tAway is always the user's slot and
                // tHome is always the opponent's. When the user is Home, tAway refers to
                // homeTeamData and tHome to awayTeamData. When the user is Away, each refers to
                // its own side.
                if (((FieldType)myFieldType) == FieldType.Home)
                {
                    tHome = tInfo.awayTeamData;
                    tAway = tInfo.homeTeamData;
                }
                else
                {
                    tHome = tInfo.homeTeamData;
                    tAway = tInfo.awayTeamData;
                }

                // Builds the user's match team from the main roster into tDataMgr on the user's
                // side, with the chosen first pitcher. GetTeam reads that team back just below.
                TeamFactory.BuildMyClubMatchTeam(tDataMgr, myClubMgr.roster.GetMainRosterPlayers(), userInfo.accountID, (FieldType)myFieldType, myTeamTID, userInfo.accountName, myFirstPitcherIndex, true);

                //팀스펙 정보
                tAway.teamUniformTID = myUniformTID;
                tAway.emblemTID = myEmblemTID;

                // MakeTeamLoadData fills the user's load slot from the team just built. The
                // uniform and emblem are set on that slot before this call.
                var ttg = tDataMgr.teamMgr.GetTeam((FieldType)myFieldType);
                tInfo.MakeTeamLoadData(ref ttg, ref tAway, (FieldType)myFieldType);

                // The opponent slot is filled directly from packet fields and flagged as not a
                // user team. Its starter is the opponent's first pitcher index.
                tHome.userID = enemyUserKey;
                tHome.teamName = enemyTeamName;
                tHome.teamTID = enemyTeamTID;
                tHome.teamUniformTID = enemyUniformTID;
                tHome.countryCode = enemyCountryCode;
                tHome.isUserTeam = false;
                tHome.starter = enemyFirstPitcherIndex;
                tHome.emblemTID = enemyEmblemTID;

                // Player lists arrive away first, then home. They are written by absolute side
                // rather than through the user and opponent aliases above.
                OnRead_A_MATCH_PLAYER_LIST_MYCLUB(reader, out tInfo.awayTeamData.players);
                OnRead_A_MATCH_PLAYER_LIST_MYCLUB(reader, out tInfo.homeTeamData.players);

                // Copies the away side's user ID and team TID into the GameLoader's away info.
                // This must run after both load slots are filled, because either one can be the
                // away side.
                var tATeamInfo = tLoader.awayTeamInfo;
                tATeamInfo.userID = tInfo.awayTeamData.userID;
                tATeamInfo.teamTID = tInfo.awayTeamData.teamTID;

                int enemyHeadCoachPK = 0;
                int enemyPitchCoachPK = 0;

                // Two staff blocks follow, and each yields one key. The first key is activated
                // with OnActiveHeadCoach on the away player list and the second on the home player
                // list.
                OnRead_A_STAFF_MYCLUB(reader, ref enemyHeadCoachPK);
                OnRead_A_STAFF_MYCLUB(reader, ref enemyPitchCoachPK);
                //게임에서 사용할 인게임은 넣어준다.
                MyClub.Utility.OnActiveHeadCoach(enemyHeadCoachPK,
                    ref tInfo.awayTeamData.players);

                //사용할장비를 활성 시킨다.
                MyClub.Utility.OnActiveEquip(((FieldType)myFieldType) != FieldType.Home ?
                    myHeadCoachTID :
                    enemyHeadCoachTID, ref tInfo.awayTeamData.players);

                // For the away list, the head and offense coach TIDs come from the user when the
                // user is Away and from the opponent when the user is Home. The home list takes
                // the other side's TIDs, so each list gets its own team's coaches.
                MyClub.Utility.OnActiveEquip(((FieldType)myFieldType) != FieldType.Home ?
                    myOffenseCoachTID :
                    enemyOffenseCoachTID, ref tInfo.awayTeamData.players);

                //게임에서 사용할 인게임은 넣어준다.
                MyClub.Utility.OnActiveHeadCoach(enemyPitchCoachPK,
                    ref tInfo.homeTeamData.players);

                //사용할장비를 활성 시킨다.
                MyClub.Utility.OnActiveEquip(((FieldType)myFieldType) != FieldType.Home ?
                    enemyHeadCoachTID :
                    myHeadCoachTID, ref tInfo.homeTeamData.players);

                // Offense coach equipment for the home list is chosen the same way: the opponent's
                // TID when the user is Away, and the user's when Home.
                MyClub.Utility.OnActiveEquip(((FieldType)myFieldType) != FieldType.Home ?
                    enemyOffenseCoachTID :
                    myOffenseCoachTID, ref tInfo.homeTeamData.players);

                // Inning scores come as a 16-bit count, then for each entry an inning byte, a side
                // byte and an unsigned 16-bit score. Side 0 goes to the away list and any other
                // value to home. For example, (3, 1, 2) adds 2 runs in inning 3 to the home list.
                short scoreCount = reader.ReadInt16();
                for (int i = 0; i < scoreCount; i++)
                {
                    var inning = reader.ReadByte();
                    var fieldType = reader.ReadByte();
                    var score = reader.ReadUInt16();

                    if (fieldType == 0)//어웨이
                    {
                        tLoader.awayTeamInfo.inningScore.Add(new Match.xInningScore(inning, score));
                    }
                    else
                    {
                        tLoader.homeTeamInfo.inningScore.Add(new Match.xInningScore(inning, score));
                    }
                }

                // Substitution lists, then pitcher records, then batter records follow. Each is
                // read away first and home second.
                OnRead_E_MATCH_PLAYER_CHANGE_LIST(reader, out tLoader.awayTeamInfo.changeDatas);
                OnRead_E_MATCH_PLAYER_CHANGE_LIST(reader, out tLoader.homeTeamInfo.changeDatas);

                OnRead_E_MATCH_PLAYER_RECORD(reader, out tLoader.awayTeamInfo.pitcherRecords);
                OnRead_E_MATCH_PLAYER_RECORD(reader, out tLoader.homeTeamInfo.pitcherRecords);

                OnRead_E_MATCH_PLAYER_RECORD(reader, out tLoader.awayTeamInfo.batterRecords);
                OnRead_E_MATCH_PLAYER_RECORD(reader, out tLoader.homeTeamInfo.batterRecords);

                // Only one streak record block is sent. It is stored on the loader team info for
                // the user's side.
                var tTeamInfo = ((FieldType)myFieldType == FieldType.Home) ?
                       tLoader.homeTeamInfo :
                       tLoader.awayTeamInfo;

                OnRead_E_MATCH_PLAYER_STREAK_RECORD(reader, out tTeamInfo.streakRecords);

                // Exactly three runner entries follow, for first, second and third base in that
                // order. Each entry is a card TID followed by a unique ID.
                for (int i = 0; i < 3; ++i)
                {
                    var aTID = reader.ReadInt32();
                    var aUID = reader.ReadInt32();

                    if (i == 0)
                        tLoader.runner_01base = new Match.xRunnerData(aTID, aUID);
                    else if (i == 1)
                        tLoader.runner_02base = new Match.xRunnerData(aTID, aUID);
                    else if (i == 2)
                        tLoader.runner_03base = new Match.xRunnerData(aTID, aUID);
                }

                // The win, lose and save pitcher IDs come before the play pattern and situation
                // blocks. They are held in locals and assigned to the loader only after those
                // blocks are read.
                var nTmpWinPitcherID = reader.ReadInt32();
                var nTmpLosePitcherID = reader.ReadInt32();
                var nTmpSavePitcherID = reader.ReadInt32();

                OnRead_A_MATCH_PLAYPATTERN(reader, ref tLoader.userPlayPattern);

                OnRead_E_MATCH_GAME_RESULT_SITUATION(reader, out tLoader.gameSituation);

                tLoader.winPitcherID = nTmpWinPitcherID;
                tLoader.losePitcherID = nTmpLosePitcherID;
                tLoader.savePitcherID = nTmpSavePitcherID;

                // ApplyGameLoader and the NetHighlight module type are applied only when
                // ApplyMatchData succeeds. The match info below is stored and the OK result
                // returned in either case.
                if (tInfo.ApplyMatchData(tDataMgr))
                {
                    tDataMgr.ApplyGameLoader(tLoader);
                    tDataMgr.SetModuleType(Match.PlayModuleType.NetHighlight);
                }

                // The user's VersusMatchTeam takes its identity from the local account and club.
                // Its starting pitcher comes from the team on the user's side in the match data
                // manager, and its rank is the current highlight rank and win point.
                var my = new MyClub.VersusMatchTeam();
                my.userKey = userInfo.accountID;
                my.teamTID = myClubMgr.teamTID;
                my.emblem = userInfo.emblemTID;
                my.name = userInfo.accountName;
                my.pitcherIdx = myFirstPitcherIndex;
                my.pitcher = ((FieldType)myFieldType == FieldType.Home) ?
                    myClubMgr.versus.matchDataMgr.teamMgr.homeTeam.startPitcher :
                    myClubMgr.versus.matchDataMgr.teamMgr.awayTeam.startPitcher;
                my.rank.SetRank((byte)MyClub.VersusType.Highlight, myClubMgr.versus.highlight.curRank.rank, myClubMgr.versus.highlight.curRank.winPoint);

                // The opponent's entry uses the packet values. Its starting pitcher is taken from
                // the team on the side opposite the user.
                var enemy = new MyClub.VersusMatchTeam();
                enemy.userKey = enemyUserKey;
                enemy.teamTID = enemyTeamTID;
                enemy.emblem = enemyEmblemTID;
                enemy.name = enemyTeamName;
                enemy.pitcherIdx = enemyFirstPitcherIndex;
                enemy.pitcher = ((FieldType)myFieldType == FieldType.Home) ?
                    myClubMgr.versus.matchDataMgr.teamMgr.awayTeam.startPitcher :
                    myClubMgr.versus.matchDataMgr.teamMgr.homeTeam.startPitcher;
                enemy.rank.SetRank((byte)MyClub.VersusType.Highlight, enemyRank, enemyWinPoint);

                // Away and home are assigned by the user's side. The result replaces
                // highlight.matchInfo, which the match-end request reads back through
                // GetUserField.
                curInfo.awayTeam = ((FieldType)myFieldType == FieldType.Home) ? enemy : my;
                curInfo.homeTeam = ((FieldType)myFieldType == FieldType.Home) ? my : enemy;
                curInfo.stadiumID = stadiumTID;
                myClubMgr.versus.highlight.matchInfo = curInfo;
            }

            return result;
        }

        //─────────────────────────────────────────────
        public static Result OnSend_R_VERSUS_HIGHLIGHT_INGAME_PLAYER_CHANGE(FieldType fieldType, List<Match.ChangeData> listData)
        {
            // A second request of this type while one is pending returns Locked without sending
            // anything. The receive handler for the reply releases the lock.
            if (!Packet.Lock(PROTOCOL_TYPE.R_VERSUS_HIGHLIGHT_INGAME_PLAYER_CHANGE))
                return Result.Locked;

            WaitingUI.Active(true);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_VERSUS_HIGHLIGHT_INGAME_PLAYER_CHANGE);
            // The body is a side byte, an entry count byte, then each pair as out-card TID
            // followed by in-card TID. listData must hold at most 255 entries for the count byte
            // to match the number of pairs written.
            writer.Serialize((byte)fieldType);
            writer.Serialize((byte)listData.Count);
            for (int i = 0; i < listData.Count; i++)
            {
                writer.Serialize(listData[i].outCardTID);
                writer.Serialize(listData[i].inCardTID);
            }
            if (!writer.SendPacketEx(false))
                return Result.Failed;
            return Result.OK;
        }
        /// <summary>
        /// Applies a substitution reply to the running match. fieldType is overwritten from the
        /// packet on success and left unchanged otherwise.
        /// </summary>
        public static Result OnRecv_A_VERSUS_HIGHLIGHT_INGAME_PLAYER_CHANGE(PacketRead reader, ref FieldType fieldType)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_HIGHLIGHT_INGAME_PLAYER_CHANGE);
            WaitingUI.Active(false);

            var result = new Result(reader);
            if (result.isOK)
            {
                fieldType = (FieldType)reader.ReadByte();
                byte count = reader.ReadByte();
                List<Match.ChangeData> lstDatas = new List<Match.ChangeData>((int)count);
                // Each pair arrives in-card first and out-card second, while ChangeData takes the
                // out-card first. The constructor arguments are therefore in the reverse of the
                // read order.
                for (byte i = 0; i < count; i++)
                {
                    var In = reader.ReadInt32();
                    var Out = reader.ReadInt32();
                    lstDatas.Add(new Match.ChangeData(Out, In));
                }

                // baseTIDs holds the card TIDs on first, second and third base. An entry stays 0
                // when the bases are empty or no player is found at that position.
                var baseTIDs = new int[3];
                if (!Gong.Mechanism.AIFunc.IsEmptyRunner())
                {
                    Match.Player player = null;
                    for (int i = 0; i < 3; ++i)
                    {
                        // Runner positions are taken as three consecutive values starting at
                        // ePP_RUNNER_1B: first, second and third base.
                        player = Match.Instance.gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B + i);
                        if (player != null)
                            baseTIDs[i] = player.cardTID;
                    }
                }

                // The substitution goes to the in-game change action together with the current
                // runners' TIDs.
                Match.Instance.gameMgr.gameAct.change.ChangePlayer(fieldType, lstDatas, baseTIDs);
            }

            return result;
        }
        //─────────────────────────────────────────────
        public static Result OnSend_N_VERSUS_HIGHLIGHT_INGAME_SKIPPED()
        {
            // Delegates to the shared skip sender under the versus highlight protocol type, which
            // determines the lock and the message sent.
            return OnSend_N_INGAME_HIGHLIGHT_SKIPPED(PROTOCOL_TYPE.N_VERSUS_HIGHLIGHT_INGAME_SKIPPED);
        }

        //─────────────────────────────────────────────
        public static Result OnSend_N_VERSUS_HIGHLIGHT_INGAME_TURNEND()
        {
            // Delegates to the shared turn-end sender with the versus highlight protocol type.
            return OnSend_N_INGAME_TURNEND(PROTOCOL_TYPE.N_VERSUS_HIGHLIGHT_INGAME_TURNEND);
        }

        //─────────────────────────────────────────────
        public static Result OnSend_N_VERSUS_HIGHLIGHT_INGAME_HOLDCONDITION(FieldType fieldType)
        {
            // Delegates to the shared hold-condition sender with the versus highlight protocol
            // type and the given side.
            return OnSend_N_INGAME_HOLDCONDITION(PROTOCOL_TYPE.N_VERSUS_HIGHLIGHT_INGAME_HOLDCONDITION, fieldType);
        }

        //─────────────────────────────────────────────
        public static Result OnSend_R_VERSUS_HIGHLIGHT_MATCH_END()
        {
            // The game result is checked before the lock is taken. A missing result or score
            // returns Failed without locking or showing the waiting UI.
            var result = myClubMgr.versus.matchDataMgr.gameResult;
            if (result == null || result.gameScore == null)
                return Result.Failed;

            if (!Packet.Lock(PROTOCOL_TYPE.R_VERSUS_HIGHLIGHT_MATCH_END))
                return Result.Locked;

            WaitingUI.Active(true);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_VERSUS_HIGHLIGHT_MATCH_END);

            //완료상태
            byte gameType = 0;
            // Four fixed header bytes are written in order: game type, game result, exit code and
            // continue count. The exit code is sent as 9 and the others as 0.
            byte gameResult = 0;
            byte exitCode = 9;
            byte continueCount = 0;

            writer.Serialize(gameType);
            writer.Serialize(gameResult);
            writer.Serialize(exitCode);
            writer.Serialize(continueCount);

            // 경기 진행 정보 전송
            writer.Serialize((byte)myClubMgr.versus.highlight.matchInfo.GetUserField());
            writer.Serialize((short)result.awayScore);
            writer.Serialize((short)result.homeScore);

            // The outcome byte comes from the user's side score delta: positive gives 0, negative
            // gives 1 and zero gives 2. For example, awayDeltaScore 3 sends 0, -2 sends 1 and 0
            // sends 2.
            if ((FieldType)myClubMgr.versus.highlight.matchInfo.GetUserField() == FieldType.Away)
            {
                writer.Serialize((byte)((0 < result.awayDeltaScore) ? 0 : ((0 > result.awayDeltaScore) ? 1 : 2)));
            }
            else
            {
                writer.Serialize((byte)((0 < result.homeDeltaScore) ? 0 : ((0 > result.homeDeltaScore) ? 1 : 2)));
            }

            writer.Serialize(result.winPitcherTID);
            writer.Serialize(result.losePitcherTID);
            writer.Serialize(result.savePitcherTID);

            // Only the user's own team records are sent, chosen by the stored match side. Each
            // record is its unique ID followed by RecordMax values narrowed to short. The counts
            // are single bytes, so each list must stay within 255 entries.
            TeamRecord my = (FieldType)myClubMgr.versus.highlight.matchInfo.GetUserField() == FieldType.Away ? result.awayTeamRecord : result.homeTeamRecord;
            Int32 nBatterCount = my.batterRecords.Count;
            writer.Serialize((byte)nBatterCount);
            for (int k = 0; k < nBatterCount; k++)
            {
                writer.Serialize(my.batterRecords[k].uniqueID);
                for (int i = 0; i < (int)(BatterRecord.Type.RecordMax); i++)
                {
                    writer.Serialize((short)(my.batterRecords[k].record[i]));
                }
            }
            int nPichterCount = my.pitcherRecords.Count;
            writer.Serialize((byte)nPichterCount);
            for (int k = 0; k < nPichterCount; k++)
            {
                writer.Serialize(my.pitcherRecords[k].uniqueID);
                for (int i = 0; i < (int)(PitcherRecord.Type.RecordMax); i++)
                {
                    writer.Serialize((short)(my.pitcherRecords[k].record[i]));
                }
            }

            // Two trailing zero bytes close the body.
            writer.Serialize((byte)0);
            writer.Serialize((byte)0);

            if (!writer.SendPacketEx(false))
                return Result.Failed;
            return Result.OK;
        }

        //─────────────────────────────────────────────
        public static Result OnRecv_A_VERSUS_HIGHLIGHT_MATCH_END(PacketRead reader, out MyClubVersusMatchResult matchResult)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_HIGHLIGHT_MATCH_END);
            WaitingUI.Active(false);

            // matchResult is created before the status check. Callers always get a non-null
            // object, left at its defaults when the result is not OK.
            matchResult = new MyClubVersusMatchResult();

            var result = new Result(reader);
            if (result.isOK)
            {
                // The first byte is the number of player experience entries that follow.
                // gameReward is cleared and prepared for that count before the entries are read.
                byte alreadyCheck = reader.ReadByte();

                myClubMgr.versus.gameReward.Clear();
                myClubMgr.versus.gameReward.NewPlayerExp(alreadyCheck);

                for (byte i = 0; i < alreadyCheck; i++)
                {
                    var cardUID = reader.ReadInt32();
                    var addExp = reader.ReadInt32();

                    //선수 경험치 추가
                    var player = myClubMgr.roster.FindCard(cardUID);

                    // Entries for cards not in the roster, or without club info, are skipped.
                    // Their bytes were already read, so the stream stays aligned. AddPlayerExp
                    // receives the experience before AddExp raises it, so the reward keeps the
                    // pre-match value.
                    if (player != null && player.myClubInfo != null)
                    {
                        myClubMgr.versus.gameReward.AddPlayerExp(player, addExp, player.myClubInfo.training.exp, 0);
                        player.myClubInfo.training.AddExp(addExp);
                    }
                }

                // Ranking and reward fields follow in a fixed order. Each field is read whether or
                // not it is kept, so later reads stay aligned.
                var myPrevRank = reader.ReadInt32();
                var myAddWinPoint = reader.ReadInt32();
                var myWinPointPhase = reader.ReadInt32();
                var myWinPoint = reader.ReadInt32();
                var myRankWinPoint = reader.ReadInt32();
                var win = reader.ReadByte();
                var EXP = reader.ReadInt32();
                var userEXP = reader.ReadInt64();
                var rewardFlag = reader.ReadByte();
                var clearRewardTID = reader.ReadInt32();
                var clearRewardLevel = reader.ReadByte(); //우승 보상 등급
                var recordRewardTID = reader.ReadInt32();

                matchResult.resultPoint = myAddWinPoint;
                matchResult.successPoint = myWinPointPhase;
                matchResult.totalPoint = myWinPoint;
                // prevPoint and prevExp capture the stored win point and account experience before
                // SetRank and the accountExp assignment below overwrite them. Moving those writes
                // earlier would make each previous value equal the new one.
                matchResult.prevPoint = myClubMgr.versus.highlight.curRank.winPoint;
                matchResult.resultReward = EXP;
                matchResult.extraReward = (int)userEXP;
                matchResult.recordReward = recordRewardTID;
                matchResult.prevExp = userInfo.account.accountExp;

                //순위변동정보 입력
                myClubMgr.versus.highlight.curRank.SetRank((byte)MyClub.VersusType.Highlight, myPrevRank, myRankWinPoint);

                // The win streak and clear reward count sit between the rank fields and the
                // balances and must be consumed here.
                var myWinStreakCount = reader.ReadInt64();

                //우승보상 리스트
                var clearRewardCount = reader.ReadByte();

                // The balances and account experience are absolute values from the server and
                // replace the local ones.
                var money_Gold = reader.ReadInt64();
                var money_Cash = reader.ReadInt64();
                var money_Mileage = reader.ReadInt64();
                var userExp = reader.ReadInt64();

                userInfo.account.accountExp = userExp;
                userInfo.SetMoney(MoneyType.Gold, money_Gold);
                userInfo.SetMoney(MoneyType.Cash, money_Cash);
                userInfo.SetMoney(MoneyType.Mileage, money_Mileage);
            }

            return result;
        }

        //─────────────────────────────────────────────
        public static Result OnSend_R_VERSUS_USER_LINEUP(int nGameIndex)
        {
            // Same lock, waiting UI and send sequence as the other requests here. The body is only
            // the game index.
            if (!Packet.Lock(PROTOCOL_TYPE.R_VERSUS_USER_LINEUP))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_VERSUS_USER_LINEUP);
            writer.Serialize(nGameIndex);

            if (!writer.SendPacketEx(false))
                return Result.Failed;

            return Result.OK;
        }

        //─────────────────────────────────────────────
        public static Result OnRecv_A_VERSUS_USER_LINEUP(PacketRead reader, out UserLineupInfo userLineupInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_USER_LINEUP);
            WaitingUI.Active(false);

            // userLineupInfo stays null when the result is not OK, so callers must check the
            // result before using it.
            userLineupInfo = null;

            var result = new Result(reader);
            if (result.isOK)
            {
                userLineupInfo = new UserLineupInfo();

                userLineupInfo.account = new User.Account();
                userLineupInfo.account.accountID = reader.ReadInt32();
                userLineupInfo.account.accountExp = reader.ReadInt64();
                userLineupInfo.teamGroupTID = reader.ReadByte();
                userLineupInfo.account.accountName = reader.ReadString();
                userLineupInfo.emblemTID = reader.ReadInt32();
                userLineupInfo.uniformTID = reader.ReadInt32();
                userLineupInfo.uniformEffTID = reader.ReadInt32();
                userLineupInfo.patchTID = reader.ReadInt32();
                userLineupInfo.patchEffTID = reader.ReadInt32();

                // Cards are first built into the inventory of a fresh Roster. The lineup block
                // afterwards moves them by library index, so it depends on this block being read
                // first.
                userLineupInfo.teamRoster = new Roster();
                byte cnt = reader.ReadByte();
                for (int i = 0; i < cnt; i++)
                {
                    var libraryIndex = reader.ReadInt32();
                    var cardTID = reader.ReadInt32();
                    var condition = reader.ReadInt32();
                    var holdRoster = reader.ReadByte();
                    var holdCondition = reader.ReadByte();

                    // If BuildToInven returns null, the stat and attribute values for that card
                    // are still read, so the next card starts at the right offset.
                    var card = userLineupInfo.teamRoster.BuildToInven(libraryIndex, cardTID);
                    if (card != null)
                        card.MyClubInfoInit();

                    // One byte per PlayerDetailStat up to Max is read, then three int attribute
                    // values. MyClubInfoInit runs before card.myClubInfo is used for the
                    // attributes.
                    for (byte k = 0; k < (byte)PlayerDetailStat.Max; k++)
                    {
                        var exp = reader.ReadByte();
                        if (card != null)
                            card.myClubTrainingStatus.Add((PlayerDetailStat)k, (int)exp);
                    }

                    for (int m = 0; m < 3; m++)
                    {
                        var value = reader.ReadInt32();
                        if (card != null)
                            card.myClubInfo.attribute.Build(m, value);
                    }

                    // Condition is applied after the stats and attributes, using the hold-roster
                    // byte and Utility.dayOfWeek.
                    if (card != null)
                        card.ApplyCondition(condition, holdRoster, Utility.dayOfWeek);
                }

                byte count = reader.ReadByte();
                for (int i = 0; i < count; i++)
                {
                    var libraryIndex = reader.ReadInt32();
                    var posLabel = reader.ReadByte();
                    var orderIndex = reader.ReadByte();

                    // Each lineup entry moves the card with this library index from inventory to
                    // the given order slot and position.
                    userLineupInfo.teamRoster.MoveInvenToLineup(libraryIndex, orderIndex, (PlayerPosition)posLabel);
                }

                byte staffCnt = reader.ReadByte();
                for (byte i = 0; i < staffCnt; i++)
                {
                    var staffGrade = reader.ReadByte();
                    var staffTID = reader.ReadInt32();
                    var staffExp = reader.ReadByte();
                    // Only the head coach entry is kept, and its third value is stored as
                    // staffGrade. When several head coach entries arrive, the last one wins.
                    if (staffGrade == (byte)MyClub.MyStaffPrivilege.HeadCoach)
                    {
                        userLineupInfo.staffTID = staffTID;
                        userLineupInfo.staffGrade = staffExp;
                    }
                }

                byte gameModeCount = reader.ReadByte();
                for (byte i = 0; i < gameModeCount; i++)
                {
                    var gameType = reader.ReadByte();
                    var record = new UserLineupInfo.Record();

                    record.winCount = reader.ReadInt32();
                    record.drawCount = reader.ReadInt32();
                    record.loseCount = reader.ReadInt32();
                    record.winPoint = reader.ReadInt32();
                    record.streakCount = reader.ReadInt32();
                    var bestPoint = reader.ReadInt32();
                    record.prevRank = reader.ReadInt32();

                    // Only Action and Highlight records are kept, and entries for other game types
                    // are read and dropped. The best point value sits between streak count and
                    // previous rank, so it must be consumed at that point.
                    if (gameType == (byte)MyClub.VersusType.Action)
                    {
                        userLineupInfo.actionRec = record;
                    }
                    else if (gameType == (byte)MyClub.VersusType.Highlight)
                    {
                        userLineupInfo.highlightRec = record;
                    }
                }

                // Batter and pitcher record blocks follow, each entry a byte key and RecordMax
                // ints. They are consumed to finish reading the body.
                byte batterCount = reader.ReadByte();
                for (byte i = 0; i < batterCount; i++)
                {
                    var key_B = reader.ReadByte();
                    for (int x = 0; x < (int)BatterRecord.Type.RecordMax; x++)
                    {
                        var value_B = reader.ReadInt32();
                    }
                }

                byte pitcherCount = reader.ReadByte();
                for (byte i = 0; i < pitcherCount; i++)
                {
                    var key_P = reader.ReadByte();
                    for (int x = 0; x < (int)PitcherRecord.Type.RecordMax; x++)
                    {
                        var value_P = reader.ReadInt32();
                    }
                }
            }

            return result;
        }

        //─────────────────────────────────────────────
        public static Result OnSend_R_VERSUS_USER_TOP_RANK(byte rankType, byte btType, int nPage)
        {
            // The body is rank type, then battle type, then the page number.
            if (!Packet.Lock(PROTOCOL_TYPE.R_VERSUS_USER_TOP_RANK))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_VERSUS_USER_TOP_RANK);
            writer.Serialize(rankType);
            writer.Serialize(btType);
            writer.Serialize(nPage);

            if (!writer.SendPacketEx(false))
                return Result.Failed;

            return Result.OK;
        }

        //─────────────────────────────────────────────
        public static Result OnRecv_A_VERSUS_USER_TOP_RANK(
            PacketRead reader,
            out int type,
            out List<MyClub.VersusMatchTeam> outLst,
            out int recordType,        //조회타입(C : 승리,패배,승률,연승 P : 승리,연승,세이브)
            out int recordPoint,       //내기록 점수
            out int recordRanking)     //내기록 등수
        {
            Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_USER_TOP_RANK);
            WaitingUI.Active(false);

            // The outputs default to zero and an empty list, so callers receive defined values
            // even on failure.
            type = 0;
            recordType = 0;
            recordPoint = 0;
            recordRanking = 0;

            outLst = new List<MyClub.VersusMatchTeam>();

            var result = new Result(reader);
            if (result.isOK)
            {
                // The reply header order is record type, rank type, team group TID, then the
                // user's own ranking and point.
                recordType = reader.ReadByte();
                var rankType = reader.ReadByte();
                var MyTeamGroupTID = reader.ReadInt32();
                recordRanking = reader.ReadInt32();
                recordPoint = reader.ReadInt32();

                byte rankCount = reader.ReadByte();

                for (int i = 0; i < rankCount; ++i)
                {
                    var userID = reader.ReadInt32();
                    var rank = reader.ReadInt32();
                    var name = reader.ReadString();
                    var teamGrouopTID = reader.ReadByte();
                    var emblemTID = reader.ReadInt32();
                    var winPoint = reader.ReadInt32();

                    MyClub.VersusMatchTeam curRank = new MyClub.VersusMatchTeam();
                    curRank.userKey = userID;
                    curRank.name = name;
                    curRank.emblem = emblemTID;
                    curRank.teamGroupTID = teamGrouopTID;
                    // Each entry's rank is set with the reply's rank type, which is also returned
                    // as type.
                    curRank.rank.SetRank(rankType, rank, winPoint);
                    outLst.Add(curRank);
                }

                type = rankType;
                // Entries are sorted with CompareByRank after all are read, so the order in which
                // they arrived does not matter.
                outLst.Sort(MyClub.VersusMatchTeam.CompareByRank);
            }

            return result;
        }

        //─────────────────────────────────────────────
        public static Result OnSend_R_VERSUS_PLAYER_PITCHER_TOP_RANK(int type, int recordType, int page)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_VERSUS_PLAYER_PITCHER_TOP_RANK))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_VERSUS_PLAYER_PITCHER_TOP_RANK);
            writer.Serialize((byte)type);           //0 선수 , 1 투수
            writer.Serialize((byte)recordType);     //3 액션, 4 하이라이트
            writer.Serialize((int)page);            //요청할 페이지 (1,2,3 ...)

            if (!writer.SendPacketEx(false))
                return Result.Failed;

            return Result.OK;
        }

        //─────────────────────────────────────────────
        public static Result OnRecv_A_VERSUS_PLAYER_PITCHER_TOP_RANK(PacketRead reader, out MyClub.VersusTopRank data)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_PLAYER_PITCHER_TOP_RANK);
            WaitingUI.Active(false);

            // data is always allocated. On success it is marked as a pitcher ranking and filled.
            data = new MyClub.VersusTopRank();

            var result = new Result(reader);
            if (result.isOK)
            {
                // The header is versus type, record type and then the current page, which has to
                // be read before the entry count can be reached.
                data.versusType = reader.ReadByte();
                data.recordType = reader.ReadByte();
                var currentPage = reader.ReadInt32();
                data.isPitcher = true;

                var count = reader.ReadByte();
                for (int i = 0; i < count; ++i)
                {
                    // Each entry is read as user key, rank, name, card TID, team group byte,
                    // emblem and point. Build runs after all fields are set and before the entry
                    // is added.
                    MyClub.VersusTopRankInfo info = new MyClub.VersusTopRankInfo();
                    info.userKey = reader.ReadInt32();
                    info.rank = reader.ReadInt32();
                    info.name = reader.ReadString();
                    info.cardTID = reader.ReadInt32();
                    info.teamGroupTID = reader.ReadByte();
                    info.emblem = reader.ReadInt32();
                    info.point = reader.ReadInt32();
                    info.Build();
                    data.Add(info);
                }
                // Sorted by rank after every entry has been added.
                data.SortByRank();
            }

            return result;
        }

        //─────────────────────────────────────────────
        public static Result OnSend_R_VERSUS_PLAYER_BATTER_TOP_RANK(int type, int recordType, int page)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_VERSUS_PLAYER_BATTER_TOP_RANK))
                return Result.Locked;

            WaitingUI.Active(true);

            // Same body layout as the pitcher ranking request; only the protocol type differs.
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_VERSUS_PLAYER_BATTER_TOP_RANK);
            writer.Serialize((byte)type);           //0 선수 , 1 투수
            writer.Serialize((byte)recordType);     //3 액션, 4 하이라이트
            writer.Serialize((int)page);            //요청할 페이지 (1,2,3 ...)

            if (!writer.SendPacketEx(false))
                return Result.Failed;

            return Result.OK;
        }

        //─────────────────────────────────────────────
        public static Result OnRecv_A_VERSUS_PLAYER_BATTER_TOP_RANK(PacketRead reader, out MyClub.VersusTopRank data)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_PLAYER_BATTER_TOP_RANK);
            WaitingUI.Active(false);

            data = new MyClub.VersusTopRank();

            var result = new Result(reader);
            if (result.isOK)
            {
                data.versusType = reader.ReadByte();
                data.recordType = reader.ReadByte();
                var currentPage = reader.ReadInt32();
                // Same reply layout as the pitcher ranking; here isPitcher is false.
                data.isPitcher = false;

                var count = reader.ReadByte();
                for (int i = 0; i < count; ++i)
                {
                    MyClub.VersusTopRankInfo info = new MyClub.VersusTopRankInfo();
                    info.userKey = reader.ReadInt32();
                    info.rank = reader.ReadInt32();
                    info.name = reader.ReadString();
                    info.cardTID = reader.ReadInt32();
                    info.teamGroupTID = reader.ReadByte();
                    info.emblem = reader.ReadInt32();
                    info.point = reader.ReadInt32();
                    info.Build();
                    data.Add(info);
                }
                // Sorted by rank after every entry has been added.
                data.SortByRank();
            }

            return result;
        }

        //─────────────────────────────────────────────
        public static Result OnSend_R_MYCLUB_CARD_RECORD_VERSUS(int cardUID, int isPitcher)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_MYCLUB_CARD_RECORD_VERSUS))
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_MYCLUB_CARD_RECORD_VERSUS);
            writer.Serialize(cardUID);
            // The pitcher flag is sent as a single byte after the card unique ID.
            writer.Serialize((byte)isPitcher);

            if (!writer.SendPacketEx(false))
                return Result.Failed;

            return Result.OK;
        }

        //─────────────────────────────────────────────
        public static Result OnRecv_A_MYCLUB_CARD_RECORD_VERSUS(PacketRead reader, out List<DetailMyClubRecord> lst)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_MYCLUB_CARD_RECORD_VERSUS);
            WaitingUI.Active(false);

            // Two placeholder entries are always returned: index 0 for Action and index 1 for
            // Highlight. A mode missing from the reply keeps a fresh record that is never marked
            // valid here.
            lst = new List<DetailMyClubRecord>();
            for (int i = 0; i < 2; ++i)
                lst.Add(new DetailMyClubRecord());

            var result = new Result(reader);
            if (result.isOK)
            {
                int index = reader.ReadInt32();
                // Only the value 1 marks pitcher records; any other byte means batter records. The
                // flag applies to every entry in the reply.
                bool IsPitcher = reader.ReadByte() == 1 ? true : false;
                int count = reader.ReadByte();
                for (int i = 0; i < count; ++i)
                {
                    DetailMyClubRecord newData = new DetailMyClubRecord();
                    newData.isVaild = true;
                    newData.isPitcher = IsPitcher;
                    newData.gameType = (MyClub.VersusType)reader.ReadByte();

                    // Records are 16-bit values, one per record type, using the pitcher or batter
                    // types chosen by the flag.
                    if (IsPitcher)
                    {
                        for (int j = 0; j < (int)PitcherRecord.Type.RecordMax; ++j)
                            newData.pitRec.SetRecord((PitcherRecord.Type)j, reader.ReadInt16());
                    }
                    else
                    {
                        for (int j = 0; j < (int)BatterRecord.Type.RecordMax; ++j)
                            newData.batRec.SetRecord((BatterRecord.Type)j, reader.ReadInt16());
                    }

                    // Entries of other game types are read but not stored, and a repeated type
                    // overwrites the earlier entry.
                    if (newData.gameType == MyClub.VersusType.Action)
                        lst[0] = newData;

                    if (newData.gameType == MyClub.VersusType.Highlight)
                        lst[1] = newData;
                }
            }

            return result;
        }

        //─────────────────────────────────────────────
        public static Result OnSend_R_VERSUS_PLACEMENT_MATCH_START(MyClub.VersusType versusType)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_VERSUS_PLACEMENT_MATCH_START))
                return Result.Locked;

            WaitingUI.Active(true);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_VERSUS_PLACEMENT_MATCH_START);
            // The body is the versus type as a single byte.
            writer.Serialize((byte)versusType);

            if (!writer.SendPacketEx(false))
                return Result.Failed;
            return Result.OK;
        }

        //─────────────────────────────────────────────
        public static Result OnRecv_A_VERSUS_PLACEMENT_MATCH_START(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_PLACEMENT_MATCH_START);
            WaitingUI.Active(false);

            var result = new Result(reader);
            if (result.isOK)
            {
                //경기정보 버전에 따른 플래그 타입을 넣기 위한 현재 값은 EMPTY임
                var matchStarFlags = (MyClub.VersusType)reader.ReadByte();
                // The flags byte is read first so that OnRead_MATCH_GAME_INFO starts at the game
                // info itself.
                OnRead_MATCH_GAME_INFO(reader);
            }

            return result;
        }

        //─────────────────────────────────────────────
        public static Result OnSend_R_VERSUS_PLACEMENT_PLAYER_CHANGE()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_VERSUS_PLACEMENT_PLAYER_CHANGE))
                return Result.Locked;
            WaitingUI.Active(true);
            // The request carries no body beyond its protocol type.
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_VERSUS_PLACEMENT_PLAYER_CHANGE);
            if (!writer.SendPacketEx(false))
                return Result.Failed;
            return Result.OK;
        }
    }
}

#endregion
