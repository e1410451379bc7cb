using League;
using Manage;
using Match;
using System.Collections.Generic;
using UnityEngine;

namespace Net
{
    public static partial class GProtocol
    {
        //INGAME
        #region 정규리그 ingame

        // <summary>
        // 교체 정보 요청
        // </summary>
        public static Result OnRecv_A_LEAGUE_INGAME_PLAYER_CHANGE(PacketRead reader)
            => OnRead_A_INGAME_PLAYER_CHANGE(PROTOCOL_TYPE.R_LEAGUE_INGAME_PLAYER_CHANGE, reader);
        // <summary>
        // 이닝 체인지
        // </summary>
        public static Result OnSend_R_LEAGUE_INGAME_INNING_CHANGE()
            => OnSend_R_INGAME_INNING_CHANGE(PROTOCOL_TYPE.R_LEAGUE_INGAME_INNING_CHANGE);
        // <summary>
        // 이닝 체인지
        // </summary>
        public static Result OnRecv_A_LEAGUE_INGAME_INNING_CHANGE(PacketRead reader)
            => OnRead_A_INGAME_INNING_CHANGE(PROTOCOL_TYPE.R_LEAGUE_INGAME_INNING_CHANGE, reader);

        //HIGHLIGHT
        // <summary>
        // 현재 타석 종료 - 하이라이트 넘김 확인 요청
        // </summary>
        public static Result OnSend_N_LEAGUE_INGAME_TURNEND()
            => OnSend_N_INGAME_TURNEND(PROTOCOL_TYPE.N_LEAGUE_INGAME_TURNEND);
        // <summary>
        // 경기 중 쥐고 있는 특수 구장특성 발동 확인 요청
        // </summary>
        public static Result OnSend_N_LEAGUE_INGAME_HOLDCONDITION(FieldType fieldType)
            => OnSend_N_INGAME_HOLDCONDITION(PROTOCOL_TYPE.N_LEAGUE_INGAME_HOLDCONDITION, fieldType);
        // <summary>
        // 하이라이트 skip 확인 요청
        // </summary>
        public static Result OnSend_N_LEAGUE_INGAME_SKIPPED() => OnSend_N_INGAME_HIGHLIGHT_SKIPPED(PROTOCOL_TYPE.N_LEAGUE_HIGHLIGHT_INGAME_SKIPPED);
        #endregion

        //INGAME(선수교체)
        #region 정규리그 ingame(선수교체)
        // <summary>
        // 선수교체 방식 변경 요청
        // </summary>
        public static Result OnSend_N_LEAGUE_INGAME_PLAYTYPE_CHANGE(Match.PlayType playType)
            => OnSend_N_INGAME_PLAYTYPE_CHANGE(PROTOCOL_TYPE.N_LEAGUE_INGAME_PLAYTYPE_CHANGE, LeagueManager.ConvertPlayTypeToByte(playType));
        #endregion

        // <summary>
        // 정규 리그 경기 결과 처리 요청
        // </summary>
        public static Result OnSend_R_LEAGUE_MATCH_END()
        {
            var scheduleMgr = leagueMgr.scheduleMgr;
            // Sending is refused unless the round being played has fully ended; code 1001 is
            // returned without locking the protocol or showing the waiting UI.
            if (scheduleMgr.pennantRace == null ||
                scheduleMgr.pennantRace.matchPlaying == null ||
                scheduleMgr.pennantRace.matchPlaying.IsRoundEnd() == false)
            {
                Debug.LogError("!!!--ERROR--!!!");
                return new Result(0, 1001);
            }

            // Lock returns false while an earlier request of this type is still outstanding; the
            // waiting UI is only shown after the lock succeeds, so a locked call leaves the UI
            // untouched.
            if (Packet.Lock(PROTOCOL_TYPE.R_LEAGUE_MATCH_END) == false)
                return Result.Locked;
            WaitingUI.Active();
            // This request is AES-encrypted, unlike the other league requests in this file.
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_LEAGUE_MATCH_END, PACKET_ENCRYPT_TYPE.pET_AES);
            var match = scheduleMgr.pennantRace.matchPlaying;
            // Zero is sent when there is no MVP or the MVP belongs to the other team, so the MVP
            // card is only reported for the user's side.
            var mvpCardTID = 0;
            if (match.mvpRecord != null &&
                match.mvpRecord.teamTID == scheduleMgr.userTeamTID)
            {
                mvpCardTID = match.mvpRecord.cardTID;
            }
            writer.Serialize(mvpCardTID);

            var userTeamTID = leagueMgr.userTeamTID;
            // The count byte is the number of entries actually written: the user team's games are
            // skipped and the loop stops at the first invalid result.
            writer.Serialize((byte)CountReportedResults(match, userTeamTID));
            foreach (var info in match.roundMatches)
            {
                // Stopping at the first invalid result sends only the entries before it, as the
                // count byte announced.
                if (info.matchResult.isValid == false)
                {
                    Debug.LogError("!!!--ERROR--!!!");
                    break;
                }
                // The user's own game is not sent here; only AI-versus-AI results follow, each as
                // away ID, home ID, two scores cast to ushort, then the two starter TIDs. Field
                // order is fixed by the reader on the other side.
                if (info.matchInfo.awayTeamID == userTeamTID ||
                    info.matchInfo.homeTeamID == userTeamTID)
                    continue;

                writer.Serialize(info.matchInfo.awayTeamID);
                writer.Serialize(info.matchInfo.homeTeamID);
                writer.Serialize((ushort)info.matchResult.awayScore);
                writer.Serialize((ushort)info.matchResult.homeScore);
                writer.Serialize(info.matchResult.awayStarterTID);
                writer.Serialize(info.matchResult.homeStarterTID);
            }
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        //<summary>
        //for Unity Main-thread recv
        //</summary> 
        public static Result OnRecv_A_LEAGUE_MATCH_END(PacketRead reader)
        {
            // Unlock and hide the waiting UI before checking the result, so a failed reply never
            // leaves the protocol locked.
            Packet.Unlock(PROTOCOL_TYPE.R_LEAGUE_MATCH_END);
            WaitingUI.Active(false);

            Result result = new Result(reader);
            if (result.isOK)
            {
                // All fields are read in wire order even when unused, because each read advances
                // the reader; removing one shifts every later field.
                byte round_number = reader.ReadByte();
                byte current_index = reader.ReadByte();
                byte svc_seriesType = reader.ReadByte();
                byte svc_matchIndex = reader.ReadByte();
                byte svc_matchState = reader.ReadByte();
                byte svc_mvpPlayer = reader.ReadByte();
                int svc_seriesAwayTeamTID = reader.ReadInt32();
                int svc_seriesHomeTeamTID = reader.ReadInt32();
                int svc_seriesAwayWins = reader.ReadInt32();
                long svc_nextMatchTime = reader.ReadInt64(); //시리즈가 끝났을때의 다음 경기 시간(이 값은 사용하지 않음)

                var scheduleMgr = leagueMgr.scheduleMgr;
                // Next must run before Result so the result is applied against the schedule
                // position the server reports.
                scheduleMgr.Next((LeagueSeason.SeriesType)svc_seriesType, round_number, true);
                scheduleMgr.Result(svc_matchState, svc_matchIndex, svc_mvpPlayer > 0 ? true : false);
                leagueMgr.OnMatchState(LeagueSeason.MatchState.Result);

                // Both placeholders are {0}, so only round_number is printed.
                Debug.LogFormat("#Network : League PR MatchEnd {0} {0}",
                    round_number, svc_seriesType);
            }
            return result;
        }
        // <summary>
        // AI TEAM 정규리그 경기 결과 처리 요청
        // </summary>
        public static Result OnSend_N_LEAGUE_MATCH_END(int league = 0)
        {
            var scheduleMgr = leagueMgr.scheduleMgr;
            if (scheduleMgr.pennantRace == null ||
                scheduleMgr.pennantRace.matchPlaying == null ||
                scheduleMgr.pennantRace.matchPlaying.IsRoundEnd() == false)
            {
                Debug.LogError("!!!--ERROR--!!!");
                return new Result(0, 1001);
            }

            var matchPlaying = scheduleMgr.pennantRace.matchPlaying;

            // A failed gather is only logged; the record lists it produced are still used below.
            if (matchPlaying.GatherAIPlayerRecords(out List<BatterRecord> batterRecords,
                out List<PitcherRecord> pitcherRecords, league) == false)
            {
                Debug.LogError("[LEAGUE] AI-Match's player record isn't gather!");
            }

            //선수 기록이 1명도 없으면 처리할 필요 없음!
            if (batterRecords.Count == 0 && pitcherRecords.Count == 0)
            {
                return new Result(0, 1002);
            }

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.N_LEAGUE_MATCH_END, PACKET_ENCRYPT_TYPE.pET_NONE);
            // Each record is its unique ID followed by exactly 18 ushort fields; the count byte
            // limits each list to 255 records.
            writer.Serialize((byte)pitcherRecords.Count);
            foreach (var record in pitcherRecords)
            {
                writer.Serialize(record.uniqueID);
                for (int i = 0; i < 18; i++)
                {
                    writer.Serialize((ushort)record[i]);
                }
            }

            writer.Serialize((byte)batterRecords.Count);
            foreach (var record in batterRecords)
            {
                writer.Serialize(record.uniqueID);
                for (int i = 0; i < 18; i++)
                {
                    writer.Serialize((ushort)record[i]);
                }
            }
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        // <summary>
        // 정규 리그 보상 요청
        // </summary>
        public static Result OnSend_R_LEAGUE_REWARD()
        {
            // The lock result is ignored here, so a second call while one is pending still sends.
            Packet.Lock(PROTOCOL_TYPE.R_LEAGUE_REWARD);
            WaitingUI.Active();
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_LEAGUE_REWARD, PACKET_ENCRYPT_TYPE.pET_NONE);
            //수령하지 않은 보상이 없을 경우에는 count가 0이 될수 있다.
            byte count = 0;
            // The count is always 0, so the loop below never runs and only the count byte goes
            // out.
            writer.Serialize(count);
            for (int i = 0; i < count; ++i)
            {
                byte inning_seriesType = 0;
                byte inning_seriesRound = 0;
                int rewardID = 0;
                int coach_exp = 0;
                writer.Serialize(inning_seriesType);
                writer.Serialize(inning_seriesRound);
                writer.Serialize(rewardID);
                writer.Serialize(coach_exp);
            }
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        //<summary>
        //for Unity Main-thread recv
        //</summary> 
        public static Result OnRecv_A_LEAGUE_REWARD(PacketRead reader, out LeagueSeason.SeriesType seriesType)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_LEAGUE_REWARD);
            WaitingUI.Active(false);
            seriesType = LeagueSeason.SeriesType.None;
            Result result = new Result(reader);
            if (result.isOK)
            {
                // The gold, cash, item, coach and time fields must be read in order even though
                // only seriesType is used.
                seriesType = (LeagueSeason.SeriesType)(int)reader.ReadByte();
                int goods_gold = reader.ReadInt32();
                int goods_cash = reader.ReadInt32();
                int item_tid = reader.ReadInt32();
                int item_unique = reader.ReadInt32();
                int item_count = reader.ReadInt32();
                int coach_exp = reader.ReadInt32();
                int coach_level = reader.ReadInt32();
                long nextTime = reader.ReadInt64();

                // After a reward the schedule advances to round 1 of the returned series type.
                leagueMgr.scheduleMgr.Next(seriesType, 1, false);
            }
            return result;
        }

        // <summary>
        // 홈런 더비 시작 요청
        // </summary>
        public static Result OnSend_R_LEAGUE_HRDERBY_START()
        {
            Packet.Lock(PROTOCOL_TYPE.R_LEAGUE_HRDERBY_START);
            WaitingUI.Active();
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_LEAGUE_HRDERBY_START, PACKET_ENCRYPT_TYPE.pET_NONE);
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        //<summary>
        //for Unity Main-thread recv
        //</summary> 
        public static Result OnRecv_A_LEAGUE_HRDERBY_START(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_LEAGUE_HRDERBY_START);
            WaitingUI.Active(false);
            Result result = new Result(reader);
            if (result.isOK)
            {

            }
            return result;
        }

        // <summary>
        // 다음 홈런 더비 경기 정보 요청
        // </summary>
        public static Result OnSend_R_LEAGUE_HRDERBY_INFO()
        {
            Packet.Lock(PROTOCOL_TYPE.R_LEAGUE_HRDERBY_INFO);
            WaitingUI.Active();
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_LEAGUE_HRDERBY_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        //<summary>
        //for Unity Main-thread recv
        //</summary> 
        public static Result OnRecv_A_LEAGUE_HRDERBY_INFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_LEAGUE_HRDERBY_INFO);
            WaitingUI.Active(false);
            Result result = new Result(reader);
            if (result.isOK)
            {

            }
            return result;
        }

        // <summary>
        // 홈런 더비 경기 시작 요청
        // </summary>
        public static Result OnSend_R_LEAGUE_HRDERBY_MATCH_START()
        {
            Packet.Lock(PROTOCOL_TYPE.R_LEAGUE_HRDERBY_MATCH_START);
            WaitingUI.Active();
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_LEAGUE_HRDERBY_MATCH_START, PACKET_ENCRYPT_TYPE.pET_NONE);
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        //<summary>
        //for Unity Main-thread recv
        //</summary> 
        public static Result OnRecv_A_LEAGUE_HRDERBY_MATCH_START(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_LEAGUE_HRDERBY_MATCH_START);
            WaitingUI.Active(false);
            Result result = new Result(reader);
            if (result.isOK)
            {

            }
            return result;
        }

        // <summary>
        // 홈런 더비 다음 라운드 요청
        // </summary>
        public static Result OnSend_R_LEAGUE_HRDERBY_MATCH_CONTINUE()
        {
            Packet.Lock(PROTOCOL_TYPE.R_LEAGUE_HRDERBY_MATCH_CONTINUE);
            WaitingUI.Active();
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_LEAGUE_HRDERBY_MATCH_CONTINUE, PACKET_ENCRYPT_TYPE.pET_NONE);
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        //<summary>
        //for Unity Main-thread recv
        //</summary> 
        public static Result OnRecv_A_LEAGUE_HRDERBY_MATCH_CONTINUE(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_LEAGUE_HRDERBY_MATCH_CONTINUE);
            WaitingUI.Active(false);
            Result result = new Result(reader);
            if (result.isOK)
            {

            }
            return result;
        }
        // <summary>
        // 투구 요청
        // </summary>
        public static Result OnSend_R_LEAGUE_HRDERBY_INGAME_THROW()
        {
            Packet.Lock(PROTOCOL_TYPE.R_LEAGUE_HRDERBY_INGAME_THROW);
            WaitingUI.Active();
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_LEAGUE_HRDERBY_INGAME_THROW, PACKET_ENCRYPT_TYPE.pET_NONE);
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        //<summary>
        //for Unity Main-thread recv
        //</summary> 
        public static Result OnRecv_A_LEAGUE_HRDERBY_INGAME_THROW(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_LEAGUE_HRDERBY_INGAME_THROW);
            WaitingUI.Active(false);
            Result result = new Result(reader);
            if (result.isOK)
            {

            }
            return result;
        }

        // <summary>
        // 타격 결과 요청
        // </summary>
        public static Result OnSend_R_LEAGUE_HRDERBY_INGAME_HITRESULT()
        {
            Packet.Lock(PROTOCOL_TYPE.R_LEAGUE_HRDERBY_INGAME_HITRESULT);
            WaitingUI.Active();
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_LEAGUE_HRDERBY_INGAME_HITRESULT, PACKET_ENCRYPT_TYPE.pET_NONE);
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        //<summary>
        //for Unity Main-thread recv
        //</summary> 
        public static Result OnRecv_A_LEAGUE_HRDERBY_INGAME_HITRESULT(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_LEAGUE_HRDERBY_INGAME_HITRESULT);
            WaitingUI.Active(false);
            Result result = new Result(reader);
            if (result.isOK)
            {

            }
            return result;
        }

        // <summary>
        // 홈런 더비 경기 종료 요청
        // </summary>
        public static Result OnSend_R_LEAGUE_HRDERBY_MATCH_END()
        {
            Packet.Lock(PROTOCOL_TYPE.R_LEAGUE_HRDERBY_MATCH_END);
            WaitingUI.Active();
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_LEAGUE_HRDERBY_MATCH_END, PACKET_ENCRYPT_TYPE.pET_NONE);
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        //<summary>
        //for Unity Main-thread recv
        //</summary> 
        public static Result OnRecv_A_LEAGUE_HRDERBY_MATCH_END(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_LEAGUE_HRDERBY_MATCH_END);
            WaitingUI.Active(false);
            Result result = new Result(reader);
            if (result.isOK)
            {
            }
            return result;
        }
        // <summary>
        // 홈런 더비 종료 요청
        // </summary>
        public static Result OnSend_R_LEAGUE_HRDERBY_END()
        {
            Packet.Lock(PROTOCOL_TYPE.R_LEAGUE_HRDERBY_END);
            WaitingUI.Active();
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_LEAGUE_HRDERBY_END, PACKET_ENCRYPT_TYPE.pET_NONE);
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        //<summary>
        //for Unity Main-thread recv
        //</summary> 
        public static Result OnRecv_A_LEAGUE_HRDERBY_END(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_LEAGUE_HRDERBY_END);
            WaitingUI.Active(false);
            Result result = new Result(reader);
            if (result.isOK)
            {

            }
            return result;
        }

        // <summary>
        // 올스타 경기 시작 요청
        // </summary>
        public static Result OnSend_R_LEAGUE_ALLSTAR_START()
        {
            Packet.Lock(PROTOCOL_TYPE.R_LEAGUE_ALLSTAR_START);
            WaitingUI.Active();
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_LEAGUE_ALLSTAR_START, PACKET_ENCRYPT_TYPE.pET_NONE);
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        //<summary>
        //for Unity Main-thread recv
        //</summary> 
        public static Result OnRecv_A_LEAGUE_ALLSTAR_START(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_LEAGUE_ALLSTAR_START);
            WaitingUI.Active(false);
            Result result = new Result(reader);
            if (result.isOK)
            {

            }
            return result;
        }

        // <summary>
        // 올스타 경기 종료 요청
        // </summary>
        public static Result OnSend_R_LEAGUE_ALLSTAR_END()
        {
            Packet.Lock(PROTOCOL_TYPE.R_LEAGUE_ALLSTAR_END);
            WaitingUI.Active();
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_LEAGUE_ALLSTAR_END, PACKET_ENCRYPT_TYPE.pET_NONE);
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        //<summary>
        //for Unity Main-thread recv
        //</summary> 
        public static Result OnRecv_A_LEAGUE_ALLSTAR_END(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_LEAGUE_ALLSTAR_END);
            WaitingUI.Active(false);
            Result result = new Result(reader);
            if (result.isOK)
            {

            }
            return result;
        }

        // <summary>
        // 올스타 경기 skip 요청
        // </summary>
        public static Result OnSend_R_LEAGUE_ALLSTAR_SKIP()
        {
            Packet.Lock(PROTOCOL_TYPE.R_LEAGUE_ALLSTAR_SKIP);
            WaitingUI.Active();
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_LEAGUE_ALLSTAR_SKIP, PACKET_ENCRYPT_TYPE.pET_NONE);
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        //<summary>
        //for Unity Main-thread recv
        //</summary> 
        public static Result OnRecv_A_LEAGUE_ALLSTAR_SKIP(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_LEAGUE_ALLSTAR_SKIP);
            WaitingUI.Active(false);
            Result result = new Result(reader);
            if (result.isOK)
            {

            }
            return result;
        }

        // <summary>
        // 포스트 시즌 정보 요청
        // </summary>
        public static Result OnSend_R_LEAGUE_POSTSEASON_INFO()
        {
            Packet.Lock(PROTOCOL_TYPE.R_LEAGUE_POSTSEASON_INFO);
            WaitingUI.Active();
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_LEAGUE_POSTSEASON_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        //<summary>
        //for Unity Main-thread recv
        //</summary> 
        public static Result OnRecv_A_LEAGUE_POSTSEASON_INFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_LEAGUE_POSTSEASON_INFO);
            WaitingUI.Active(false);
            Result result = new Result(reader);
            if (result.isOK)
            {
                var calendarMgr = leagueMgr.scheduleMgr;
                var postSeason = calendarMgr.postSeason;
                // An invalid post-season object only logs and pauses the editor; parsing
                // continues.
                if (calendarMgr.isValid == false ||
                    calendarMgr.postSeason.isValid == false)
                {
                    Debug.LogErrorFormat("[LEAGUE] Post-Season object isn't valid!");
                    Debug.Break();
                }

                int season_scheduleID = (int)reader.ReadByte();
                int season_phaseID = (int)reader.ReadByte();
                int legacy_seriesType = (int)reader.ReadByte();
                int num_competitors = (int)reader.ReadByte();
                // Each competitor is a 4-byte TID, a ranking byte and a seed byte.
                for (int idx = 0; idx < num_competitors; idx++)
                {
                    int competitor_tid = reader.ReadInt32();
                    int competitor_ranking = (int)reader.ReadByte();
                    int competitor_legacy = (int)reader.ReadByte(); //legacy_seedNo

                    var team = calendarMgr.teamMgr.FindTeam(competitor_tid);
                    if (team != null && team.rankInfo != null)
                    {
                        if (team.rankInfo.ranking != competitor_ranking)
                        {
                            Debug.LogErrorFormat("[LEAGUE] team({0}) ranking({1} != {2}) error!", 
                                competitor_tid, competitor_ranking, team.rankInfo.ranking);
                        }

                        // A ranking that disagrees with the local one is logged, but the server's
                        // ranking and seed always overwrite it.
                        team.SetSeedNo(competitor_legacy);
                        team.rankInfo.ApplyTeamRanking(competitor_ranking, 0f);
                    }
                    else
                    {
                        Debug.LogError("!!!--ERROR--!!!");
                        Debug.Break();
                    }
                }

                // Award entries are read only to advance the reader; every field is one byte.
                int num_award_prize = (int)reader.ReadByte();
                for (int idx = 0; idx < num_award_prize; idx++)
                {
                    int winner_tid = reader.ReadByte();
                    int winner_seeding = reader.ReadByte();
                    int type_award_ID = reader.ReadByte();
                    int iuptr_goods_gold = reader.ReadByte();
                    int iuptr_goods_cash = reader.ReadByte();
                    int iuptr_item_tid = reader.ReadByte();
                    int iuptr_item_unique = reader.ReadByte();
                    int iuptr_item_count = reader.ReadByte();
                }

                int num_competitions = (int)reader.ReadByte();
                List<LeagueSeason.MatchInfoEx> competitions = new List<LeagueSeason.MatchInfoEx>(num_competitions);
                for (int idx = 0; idx < num_competitions; idx++)
                {
                    LeagueSeason.MatchInfoEx element = new LeagueSeason.MatchInfoEx();
                    element.seriesType = (LeagueSeason.SeriesType)(int)reader.ReadByte();
                    element.roundNumber = (int)reader.ReadByte();
                    element.homeTeamID = reader.ReadInt32();
                    element.awayTeamID = reader.ReadInt32();
                    // Scores arrive as Int16 here, while outgoing scores are written as ushort.
                    element.homeTeamScore = reader.ReadInt16();
                    element.awayTeamScore = reader.ReadInt16();
                    element.homePitcherID = reader.ReadInt32();
                    element.awayPitcherID = reader.ReadInt32();
                    competitions.Add(element);
                }

                //NOTE: 포스트 시즌 준비!
                if (calendarMgr.ApplyPostSeason() == false)
                {
                    Debug.LogError("!!!--ERROR--!!!");
                    Debug.Break();
                }

                foreach (var match in competitions)
                {
                    var series = postSeason.FindScheduleByMatchTeam(match.seriesType, match.awayTeamID, match.homeTeamID);
                    if (series != null)
                    {
                        Debug.LogFormat("[LEAGUE] ROUND({0}) [[AWAY.{1}] ({3}) vs ({4}) [{2}.HOME]] - {5}", 
                            match.roundNumber, 
                            match.awayTeamID, 
                            match.homeTeamID, 
                            match.awayTeamScore.ToString("00"), 
                            match.homeTeamScore.ToString("00"), 
                            match.seriesType.ToString());

                        var round_match = series.FindRoundMatch(match.roundNumber, match.awayTeamID, match.homeTeamID);
                        if (round_match != null)
                        {
                            round_match.Result(match.awayTeamScore, match.homeTeamScore);
                            round_match.ResultEx(match.awayPitcherID, match.homePitcherID);
                        }
                        else
                        {
                            Debug.LogErrorFormat("[SEASON] {3} round({0}) match({1} vs {2}) find is faild!", 
                                match.roundNumber, match.awayTeamID, match.homeTeamID, match.seriesType.ToString());
                        }

                        // Refreshing the series after each result lets the ending check see the
                        // updated win counts.
                        series.RefreshSeries(calendarMgr);
                        if (series.isSeriesEnding && postSeason.IsSeriesEnding(match.seriesType))
                        {
                            // The next series is the enum value one above the current one, so
                            // series types must stay in bracket order.
                            if (postSeason.ApplyNextSeries(calendarMgr, match.seriesType + 1) == false)
                            {
                                Debug.LogError("!!!--ERROR--!!!");
                                Debug.Break();
                            }
                        }
                    }
                }
            }
            return result;
        }
        public static Result OnSend_R_LEAGUE_POSTSEASON_SIMULATION(LeagueSeason.SeriesType seriesType, int sendStartRoundNumber)
        {
            var scheduleManager = leagueMgr.scheduleMgr;
            if (scheduleManager.isValid == false ||
                scheduleManager.postSeason.isValid == false)
            {
                Debug.LogErrorFormat("[LEAGUE] Post-Season object isn't valid!");
                Debug.Break();
            }

            // Only a series that has ended locally may be reported; the check runs before locking
            // so a refusal leaves nothing locked.
            if (scheduleManager.postSeason.IsSeriesEnding(seriesType) == false)
            {
                Debug.LogErrorFormat("[SEASON] {0} isn't ending!", scheduleManager.seriesType);
                Debug.Break();
                return new Result(0, 1001);
            }

            var competitions = new List<LeagueSeason.MatchInfo>();
            if (scheduleManager.postSeason.GatherResultMatches(seriesType, sendStartRoundNumber, ref competitions) == false)
            {
                Debug.LogErrorFormat("[LEAGUE] {0} match.result isn't exists!", scheduleManager.seriesType);
                Debug.Break();
                return new Result(0, 1002);
            }

            if (Packet.Lock(PROTOCOL_TYPE.R_LEAGUE_POSTSEASON_SIMULATION) == false)
                return Result.Locked;

            WaitingUI.Active();
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_LEAGUE_POSTSEASON_SIMULATION, PACKET_ENCRYPT_TYPE.pET_NONE);
            // The count byte covers every gathered match; breaking on an unfinished match sends
            // fewer entries than announced.
            writer.Serialize((byte)competitions.Count);
            foreach (var info in competitions)
            {
                if (info.isMatchEnd == false)
                {
                    Debug.LogError("!!!--ERROR--!!!");
                    break;
                }
                // Home fields are written before away fields here, the reverse of the
                // regular-season request.
                writer.Serialize((byte)info.roundNumber);
                writer.Serialize((int)info.homeTeamID);
                writer.Serialize((int)info.awayTeamID);
                writer.Serialize((ushort)info.homeTeamScore);
                writer.Serialize((ushort)info.awayTeamScore);
                writer.Serialize((int)info.homePitcherUID);
                writer.Serialize((int)info.awayPitcherUID);
            }
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        //<summary>
        //for Unity Main-thread recv
        //</summary> 
        public static Result OnRecv_A_LEAGUE_POSTSEASON_SIMULATION(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_LEAGUE_POSTSEASON_SIMULATION);
            WaitingUI.Active(false);
            Result result = new Result(reader);
            if (result.isOK)
            {
                var scheduleManager = leagueMgr.scheduleMgr;
                var lastSeriesType = LeagueSeason.SeriesType.None;

                byte svr_last_roundNumber = reader.ReadByte();
                byte svc_matchCount = reader.ReadByte();
                // Match entries are read only to move the reader past them.
                for (int i = 0; i < (int)svc_matchCount; i++)
                {
                    int matchState = (int)reader.ReadByte();
                    int homeTeamID = reader.ReadInt32();
                    int awayTeamID = reader.ReadInt32();
                    int homeTeamScore = (int)reader.ReadInt16();
                    int awayTeamScore = (int)reader.ReadInt16();
                    int homePitcherUID = reader.ReadInt32();
                    int awayPitcherUID = reader.ReadInt32();
                }

                // The series type is derived as round number minus one; for example a round number
                // of 3 gives series type 2.
                lastSeriesType = (LeagueSeason.SeriesType)(svr_last_roundNumber - 1);
                if (scheduleManager.postSeason.isValid == false ||
                    scheduleManager.postSeason.IsSeriesEnable(lastSeriesType) == false ||
                    scheduleManager.postSeason.IsSeriesEnding(lastSeriesType) == false)
                {
                    Debug.LogError("!!!--ERROR--!!!");
                    Debug.Break();
                }

                // Before SeriesResult the schedule moves on to the following series; from
                // SeriesResult on it stays on the same series type.
                if (lastSeriesType < LeagueSeason.SeriesType.SeriesResult)
                {
                    lastSeriesType += 1;
                }
                scheduleManager.Next(lastSeriesType, 1, false);
            }
            return result;
        }

        // <summary>
        // 포스트 시즌 경기 시작 요청
        // </summary>
        public static Result OnSend_R_LEAGUE_POSTSEASON_MATCH_START(byte playType, int uniformTID, int awayTeamTID, int homeTeamTID, int itemUID)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_LEAGUE_POSTSEASON_MATCH_START) == false)
                return Result.Locked;
            WaitingUI.Active();
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_LEAGUE_POSTSEASON_MATCH_START, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(playType);
            writer.Serialize(uniformTID);
            // Field order is play type, uniform, item, home, then away, which differs from the
            // parameter order.
            writer.Serialize(itemUID);
            writer.Serialize(homeTeamTID);
            writer.Serialize(awayTeamTID);
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        //<summary>
        //for Unity Main-thread recv
        //</summary> 
        public static Result OnRecv_A_LEAGUE_POSTSEASON_MATCH_START(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_LEAGUE_POSTSEASON_MATCH_START);
            WaitingUI.Active(false);
            Result result = new Result(reader);
            if (result.isOK)
            {
                var scheduleManager = leagueMgr.scheduleMgr;
                var teamManager = leagueMgr.teamMgr;
                var gameData = scheduleManager.matchDataMgr;
                var matchData = new DataLoader();
                var gameConfig = new GameLoader();

                // Every header field is read before any can fail, so an early return below leaves
                // the player lists unread in the reader.
                var svc_playType = reader.ReadByte();
                var playType = LeagueManager.ConvertByteToPlayType(svc_playType);
                var fieldType = (FieldType)reader.ReadByte();
                int svc_weatherTID = reader.ReadInt32();
                int svc_timeZoneTID = reader.ReadInt32();
                byte svc_temperature = reader.ReadByte();
                int svc_advantageUniformTID = reader.ReadInt32();
                int svc_advantageItemUID = reader.ReadInt32();
                int svc_advantageItemCount = reader.ReadInt32();
                int svc_awayTeamTID = reader.ReadInt32();
                int svc_homeTeamTID = reader.ReadInt32();
                int svc_awayTeamOption = reader.ReadByte();
                int svc_homeTeamOption = reader.ReadByte();

                //NOTE: SET PLAY TYPE!!!
                scheduleManager.ApplyPlayType(playType, playType, Match.PlayStyle.All);

                ItemBase item;
                // An item UID of 0 or less means no advantage item was used.
                if (0 < svc_advantageItemUID)
                {
                    item = itemMgr.UseItem(svc_advantageItemUID, 1);
                    if (item == null)
                    {
                        return new Result((ushort)0, (ushort)1001);
                    }
                    else if (item.itemCount != svc_advantageItemCount)
                    {
                        //응답 오류.. 인벤쪽
                        return new Result((ushort)0, (ushort)1002);
                    }
                }

                matchData.gameNo = scheduleManager.GetMatchNo();
                matchData.weatherTID = svc_weatherTID;
                matchData.timeTID = svc_timeZoneTID;
                matchData.temperature = svc_temperature;
                matchData.playStyle = scheduleManager.playStyle;
                matchData.passInning = scheduleManager.passInning;
                matchData.stadiumTID = Manage.Utility.GetStadiumTIDFromTeamTID(svc_homeTeamTID);
                matchData.isWithDH = true;
                matchData.isAllStar = false;
                PlayTypeSettingData play_info = PlayTypeSettingTBL.GetData(scheduleManager.playInning);
                // Without a play type row for the current inning the match defaults to innings 1
                // to 12.
                matchData.startInning = (play_info == null) ? 1 : play_info.startInning;
                matchData.endInning = (play_info == null) ? 12 : play_info.endInning;


                // The advantage uniform is applied only to the side the user plays, decided by
                // fieldType.
                if (OnRead_LEAGUE_MATCH_TEAM(ref matchData.awayTeamData, svc_awayTeamTID, 
                    svc_awayTeamOption, fieldType == FieldType.Away, svc_advantageUniformTID) == false)
                {
                    return new Result((ushort)0, (ushort)1001);
                }
                if (OnRead_LEAGUE_MATCH_TEAM(ref matchData.homeTeamData, svc_homeTeamTID,
                    svc_homeTeamOption, fieldType == FieldType.Home, svc_advantageUniformTID) == false)
                {
                    return new Result((ushort)0, (ushort)1002);
                }

                // The away list must be read before the home list to match the wire order.
                OnRead_A_MATCH_PLAYER_LIST_LEAGUE(reader, out matchData.awayTeamData.players);
                OnRead_A_MATCH_PLAYER_LIST_LEAGUE(reader, out matchData.homeTeamData.players);

                gameConfig.playTypeBegin = playType;
                gameConfig.playType = playType;
                gameConfig.playInning = matchData.startInning;

                // Match data must be applied before the game loader, and player records are built
                // only for games that are not quick play.
                if (matchData.ApplyMatchData(gameData) == false)
                {
                    return new Result((ushort)0, (ushort)1004);
                }
                gameData.ApplyGameLoader(gameConfig);

                if (gameData.isQuickPlay == false)
                {
                    if (League.Utility.BuildLeaguePlayerRecords(gameData, FieldType.Away) == false ||
                        League.Utility.BuildLeaguePlayerRecords(gameData, FieldType.Home) == false)
                    {
                        Debug.LogError("!!!--ERROR--!!!");
                        Debug.Break();
                    }
                }
            }
            return result;
        }
        // <summary>
        // 포스트 시즌 경기 종료 요청
        // </summary>
        public static Result OnSend_R_LEAGUE_POSTSEASON_MATCH_END()
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_LEAGUE_POSTSEASON_MATCH_END) == false)
                return Result.Locked;
            WaitingUI.Active();
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_LEAGUE_POSTSEASON_MATCH_END, PACKET_ENCRYPT_TYPE.pET_NONE);
            // A single zero byte is the entire request body.
            writer.Serialize((byte)0);
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        //<summary>
        //for Unity Main-thread recv
        //</summary> 
        public static Result OnRecv_A_LEAGUE_POSTSEASON_MATCH_END(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_LEAGUE_POSTSEASON_MATCH_END);
            WaitingUI.Active(false);
            Result result = new Result(reader);
            if (result.isOK)
            {
                byte inning_number = reader.ReadByte();
                byte inning_seriesType = reader.ReadByte();
                byte inning_seriesRoundNumber = reader.ReadByte();
                byte inning_matchRoundNum = reader.ReadByte();
                var calendar = leagueMgr.scheduleMgr;

                //마지막으로 플레이한 경기 정보로 다음 일정 구함!
                calendar.Next((LeagueSeason.SeriesType)inning_seriesType, inning_matchRoundNum, true);
                //마지막으로 플레이한 경기 결과 적용!
                calendar.Result(inning_seriesRoundNumber);
                //리그 결과 셋팅!!
                leagueMgr.OnMatchState(LeagueSeason.MatchState.Result);

                // Both placeholders are {0}, so only the match round number is printed.
                Debug.LogFormat("#Network : League PR MatchEnd {0} {0}",
                    inning_matchRoundNum, inning_seriesType);
            }
            return result;
        }
    }
}
