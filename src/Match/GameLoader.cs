/*
 * Restores a saved match into a live GameManager and rebuilds a GameResult from the same saved
 * data. The public fields hold the loaded state: inning, half, count, runners, per-team info,
 * decision pitchers, situations and play pattern. ApplyMatchGame pushes this state into the
 * manager in a fixed order. Substitutions and season records come first. Outside net mode it then
 * restores per-player records, the scoreboard, runners, situations, the play pattern and decision
 * pitchers, and finally the game state. ApplyMatchResult instead fills dataMgr.gameResult,
 * deriving lineup and pitcher order from the substitution list through SetPlayerOrder. IsGameEnd
 * judges the stored score and inning alone.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Match
{
    public class GameLoader
    {
        #region PlayData
        /// <summary>
        /// When true, ApplyMatchGame stops after substitutions, pitch counts, batting order and
        /// season records. Per-player records, scoreboard, runners, situations, play pattern and
        /// game state are not restored.
        /// </summary>
        public bool isNetMode;
        /// <summary>
        /// Read only by ApplyGameState. True resumes at Ready2Hit and reopens the current at-bat;
        /// false resumes at BatterAdmission.
        /// </summary>
        public bool isContinue;
        public PlayType playTypeBegin;
        /// <summary>
        /// ApplyUserPlayPattern copies nothing when this is PlayType.Quick.
        /// </summary>
        public PlayType playType;

        /// <summary>
        /// Restored as the scoreboard cursor after the per-inning scores are replayed. IsGameEnd
        /// returns false for any value below 9.
        /// </summary>
        public int playInning;
        public xTeamLoadInfo awayTeamInfo = new xTeamLoadInfo();
        public xTeamLoadInfo homeTeamInfo = new xTeamLoadInfo();
        public InningType playInningType;
        /// <summary>
        /// Together with ballCount and strikeCount, copied into gameInfo by ApplyGameInning.
        /// IsGameEnd treats a value above 2 as three outs.
        /// </summary>
        public int outCount;
        public int ballCount;
        public int strikeCount;
        /// <summary>
        /// A runner whose cardTID is 0 (the default here) means an empty base, and ApplyGameRunner
        /// creates nothing for it.
        /// </summary>
        public xRunnerData runner_01base = new xRunnerData(0, 0);
        public xRunnerData runner_02base = new xRunnerData(0, 0);
        public xRunnerData runner_03base = new xRunnerData(0, 0);

        /// <summary>
        /// These three ids go to gameRecorder.ApplyPitchers when a game is loaded and into
        /// GameResult when a result is built.
        /// </summary>
        public int winPitcherID;
        public int losePitcherID;
        public int savePitcherID;

        /// <summary>
        /// When null, both ApplyGameSituation overloads return false. On load, each entry is
        /// replayed into the manager through Happend.
        /// </summary>
        public GameSituation gameSituation; //!< Team / Player's StreakRecord

        public UserPlayPattern userPlayPattern; //!< 사용자의 투구 플레이 패턴
        #endregion
        #region load
        /// <summary>
        /// Always returns true, and the helpers' return values are ignored. isSimul skips the actor
        /// rebuild inside ApplyGameInning and the play-pattern copy. The mission update at the end
        /// runs in every mode.
        /// </summary>
        public bool ApplyMatchGame(GameManager gameMgr, bool isSimul = false)
        {
            GameRecorder.OnGameStart();

            // Substitutions are replayed before any record lookup, so the later Find calls by card
            // id run against the team after its players were changed.
            ApplyTeamPlayer(gameMgr.awayTeam, awayTeamInfo);
            ApplyTeamPlayer(gameMgr.homeTeam, homeTeamInfo);

            ApplySeasonRecord(gameMgr.awayTeam, awayTeamInfo);
            ApplySeasonRecord(gameMgr.homeTeam, homeTeamInfo);

            if (!isNetMode)
            {
                // ApplyGameRecord 에서 HoldCondition 처리하려면 선수들 팀상황 기록을 먼저 로드
                ApplyTeamRecord(gameMgr.awayTeam, awayTeamInfo);
                ApplyTeamRecord(gameMgr.homeTeam, homeTeamInfo);

                // ApplyGameInning calls ChangeInning with the loaded half before runners are
                // placed and looked up on gameMgr.attackTeam and defenseTeam.
                ApplyGameInning(gameMgr, isSimul);

                ApplyGameRunner(gameMgr, runner_01base, E_PLAYER_POSITION.ePP_RUNNER_1B);
                ApplyGameRunner(gameMgr, runner_02base, E_PLAYER_POSITION.ePP_RUNNER_2B);
                ApplyGameRunner(gameMgr, runner_03base, E_PLAYER_POSITION.ePP_RUNNER_3B);

                ApplyGameSituation(gameMgr);

                if (!isSimul)
                {
                    ApplyUserPlayPattern(gameMgr);
                }

                // 스코어 및 records 설정
                ApplyGameRecord(gameMgr, winPitcherID, losePitcherID, savePitcherID, homeTeamInfo.holdCondition, awayTeamInfo.holdCondition);

                // Out 되었으면 이닝 전환
                ApplyGameState(gameMgr);
            }


            Instance.dataMgr.UpdateInGameMission(gameMgr, false);
            Debug.Log("[LOADER] Match(...) game loading success!");

            return true;
        }

        /// <summary>
        /// Replays only innings with a nonzero score. For away inning 3 with score 2, it calls
        /// SetInning(3) and then AddScore(2, Top). Innings with no runs are skipped.
        /// </summary>
        private bool ApplyGameInning(GameManager gameMgr, bool isSimul)
        {
            GameScoreboard record = gameMgr.gameInfo.gameScore;

            foreach (xInningScore data in awayTeamInfo.inningScore)
            {
                if (data.score > 0)
                {
                    // 현재 이닝에 스코어 있는 인덱스로 이동
                    record.SetInning(data.inning);
                    // 원정 스코어 등록
                    record.AddScore(data.score, InningType.Top);
                }
            }

            foreach (xInningScore data in homeTeamInfo.inningScore)
            {
                if (data.score > 0)
                {
                    // 현재 이닝에 스코어 있는 인덱스로 이동
                    record.SetInning(data.inning);
                    // 홈팀 스코어 등록
                    record.AddScore(data.score, InningType.Bottom);
                }
            }

            // Must follow both loops, because each SetInning moved the cursor to the last scored
            // inning rather than the current one.
            record.SetInning(playInning);
            record.SetInningType(playInningType);

            gameMgr.gameInfo.SetOutCount(outCount);
            gameMgr.gameInfo.SetBallCount(ballCount);
            gameMgr.gameInfo.SetStrikeCount(strikeCount);

            // Called after the counts are set. The third argument is true here.
            gameMgr.ChangeInning(playInningType, isSimul, true);

            if (!isSimul)
            {
                // 기물 초기화 후 다시 셋업
                Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Defense(Gong.Mechanism.DEFENSE_EVENT_TYPE.Clear, -1);
                Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Offense(Gong.Mechanism.OFFENSE_EVENT_TYPE.ClearRunner, -1);

                // The batter is created and then all actors are hidden before the pitcher and
                // defenders are created and defense Setup runs.
                gameMgr.playerMgr.CreateBatter();
                Gong.Mechanism.Instance.SetAllActorActive(false, false);

                gameMgr.playerMgr.CreatePitcher();
                gameMgr.playerMgr.CreateDefender();

                Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Defense(Gong.Mechanism.DEFENSE_EVENT_TYPE.Setup, -1);
                // The tie-break runner is placed only after defense setup, and only for a
                // non-simulated game.
                if (gameMgr.isTieBreaking)
                    ActState.SetTieBreakingRunner();
            }

            return true;
        }

        /// <summary>
        /// Replays substitutions in stored order, replacing outCardTID with inCardTID; a null list
        /// is skipped. It then sets pitch count and stamina used from the same saved pitchCount on
        /// the pitcher left after the changes, and restores the batting order index.
        /// </summary>
        private bool ApplyTeamPlayer(Team team, xTeamLoadInfo teamData)
        {
            #region 선수교체내역 로드
            if (teamData.changeDatas != null)
            {
                foreach (xChangeData data in teamData.changeDatas)
                {
                    team.ChangePlayer(data.outCardTID, data.inCardTID);
                }
            }
            #endregion

            team.pitcher.pitchCount = teamData.pitchCount;
            team.pitcher.useStaminaTotal = teamData.pitchCount;
            team.SetBattingOrder(teamData.batterIndex);

            return true;
        }

        // 각 팀(타자/투수/카운터) 기록들을 로드
        private bool ApplyTeamRecord(Team team, xTeamLoadInfo teamData)
        {
            // The Player is cached across all three loops, and a Find runs only when the card id
            // differs from the previous record. It is not reset between sections, so a pitcher or
            // streak record whose id matches the last handled record reuses that Player.
            Player player = null;

            #region Batter
            if (teamData.batterRecords != null)
            {
                foreach (xPlayerRecord data in teamData.batterRecords)
                {
                    // For records with cards 101, 101, 205 in that order, only two lookups run:
                    // one for 101 and one for 205. Unknown cards and players without a recorder
                    // are skipped silently.
                    if (player == null || player.cardTID != data.cardTID)
                        player = team.FindBatter(data.cardTID);

                    if (player != null && player.recorder != null)
                        player.recorder.SetRecord((BatterRecord.Type)data.recordType, data.recordValue);
                }
            }
            #endregion

            #region Pitcher
            if (teamData.pitcherRecords != null)
            {
                foreach (xPlayerRecord data in teamData.pitcherRecords)
                {
                    if (player == null || player.cardTID != data.cardTID)
                        player = team.FindPitcher(data.cardTID);

                    if (player != null && player.recorder != null)
                        player.recorder.SetRecord((PitcherRecord.Type)data.recordType, data.recordValue, false);
                }
            }
            #endregion

            if (teamData.streakRecords != null)
            {
                foreach (xStreakRecord data in teamData.streakRecords)
                {
                    if (player == null || player.cardTID != data.cardTID)
                        player = team.FindPlayer(data.cardTID);

                    if (player != null && player.recorder != null)
                        player.recorder.SetRecord((StreakRecord.Type)data.recordType, data.recordValue, false);
                }
            }

            return true;
        }

        /// <summary>
        /// A cardTID above 0 marks an occupied base. The runner is created at pos, and the runner's
        /// at-bat record is reopened against the pitcher saved with it. Only the batter is
        /// null-checked, so the pitcher passed to OnEnterAtBat may be null.
        /// </summary>
        private bool ApplyGameRunner(GameManager gameMgr, xRunnerData data, E_PLAYER_POSITION pos)
        {
            if (data.cardTID > 0)
            {
                gameMgr.playerMgr.CreateRunner(pos, data.cardTID);

                // 주자타석 타자기록 시작
                Player batter = gameMgr.attackTeam.FindBatter(data.cardTID);
                Player pitcher = gameMgr.defenseTeam.FindPitcher(data.pitcherTID);
                if (batter != null)
                    GameRecorder.OnEnterAtBat(batter, pitcher);
            }
            return true;
        }

        /// <summary>
        /// Refreshes whichever team recorders exist, then applies the decision pitchers and hold
        /// conditions. The gameKeeper is reset whether or not a gameRecorder exists.
        /// </summary>
        private bool ApplyGameRecord(GameManager gameMgr, int winPID, int losePID, int savePID, int homeHC, int awayHC)
        {
            if (gameMgr.gameRecorder != null)
            {
                #region CardRecord Reset ~ TeamRecord refreh
                TeamRecorder away = gameMgr.gameRecorder.awayTeam;
                if (away != null)
                    away.RefreshRecords();

                TeamRecorder home = gameMgr.gameRecorder.homeTeam;
                if (home != null)
                    home.RefreshRecords();
                #endregion
                gameMgr.gameRecorder.ApplyPitchers(winPID, losePID, savePID, homeHC, awayHC);
            }

            if (gameMgr.gameKeeper != null)
                gameMgr.gameKeeper.Reset();

            return true;
        }

        /// <summary>
        /// Returns false without touching the manager when nothing was loaded. Entries are passed
        /// to Happend as the same objects, not clones. Entries with a positive sequence keep it;
        /// others are numbered after the highest sequence seen so far.
        /// </summary>
        private bool ApplyGameSituation(GameManager gameMgr)
        {
            if (gameSituation == null)
            {
                return false;
            }

            for (int i = 0; i < gameSituation.count; ++i)
                gameMgr.gameSituation.Happend(gameSituation[i]);

            if (gameMgr.gameKeeper != null)
            {
                // The keeper logs the replayed situations before it is reset.
                gameMgr.gameKeeper.LOG_GameSituations();

                gameMgr.gameKeeper.Reset();
            }

            return true;
        }

        /// <summary>
        /// Returns false for Quick play or when no pattern was loaded.
        /// </summary>
        private bool ApplyUserPlayPattern(GameManager gameMgr)
        {
            if (playType == PlayType.Quick)
            {
                return false;
            }

            if (userPlayPattern == null)
            {
                return false;
            }

            UserPlayPattern playUp = gameMgr.userPlayPattern;
            // The local is passed by ref, so any reassignment inside CopyTo changes only playUp.
            // The manager sees the data only through writes into its existing object.
            userPlayPattern.CopyTo(ref playUp);
            return true;
        }

        /// <summary>
        /// Priority order: game end, then three outs (inning change), otherwise resume play.
        /// isContinue resumes at the pitch, past BatterAdmission, so the batter at the plate enters
        /// his at-bat against the pitcher on the mound here; otherwise play restarts from batting setup.
        /// </summary>
        private bool ApplyGameState(GameManager gameMgr)
        {
            if (gameMgr.gameInfo.IsGameEnd())
            {
                gameMgr.SetGameState(GameStateType.GameEnd, false);
            }
            else if (gameMgr.gameInfo.outCount > 2)
            {
                gameMgr.SetGameState(GameStateType.ChangeInning, false);
            }
            else
            {
                if (isContinue)
                    GameRecorder.OnEnterAtBat(gameMgr.attackTeam.curBatter, gameMgr.defenseTeam.pitcher);
                gameMgr.SetGameState(isContinue ? GameStateType.Ready2Hit : GameStateType.BatterAdmission, false);
            }

            return true;
        }

        /// <summary>
        /// Returns false when no season records were loaded. Each record is matched to a player by
        /// card id across the whole team, and unmatched ones are skipped.
        /// </summary>
        private bool ApplySeasonRecord(Team team, xTeamLoadInfo teamData)
        {
            if (teamData.seasonRecords == null)
            {
                return false;
            }

            foreach (IRecord record in teamData.seasonRecords)
            {
                Player player = team.FindPlayer(record.cardTID);
                if (player != null && player.recorder != null)
                {
                    player.recorder.SetSeasonRecord(record);
                }
            }

            return true;
        }
        #endregion
        #region IsGameEnd

        /// <summary>
        /// Uses only the loaded fields, not the GameManager. Top 9th, home 3 away 2, three outs:
        /// true. In the bottom half, any home lead ends the game at once; after three outs with
        /// away ahead, it is true; a tie stays false.
        /// </summary>
        public bool IsGameEnd()
        {
            int awayScore = awayTeamInfo.score;
            int homeScore = homeTeamInfo.score;

            if (playInning < 9)
            {
                return false;
            }

            if (playInningType == InningType.Top)
            {
                if (awayScore < homeScore && 2 < outCount)
                {
                    return true;
                }
            }
            else
            {
                if (awayScore < homeScore)
                {
                    return true;
                }
                else if (2 < outCount && awayScore != homeScore)
                {
                    return true;
                }
            }

            return false;
        }
        #endregion

        #region Result
        /**
         * @brief save flow : gongGameRecorder.gameEndProcess->AtManager.AlertGameEnd->AtManager.GameOver->GameResult~
         * dataMgr.gameResult에는 gongGameRecorder.gameEndProcess에서 GameRecorder.FillGameResult를 호출해 만들었기 때문에
         * 여기서는 GameMgr가 아닌 dataMgr에 저장해야 한다.
         */
        public bool ApplyMatchResult(DataManager dataMgr)
        {
            dataMgr.gameResult.Clear();

            // Must run before ApplyTeamRecord, which writes hits, balls and errors into
            // gResult.gameScore; that object is created here.
            ApplyGameScore(dataMgr.gameResult);
            ApplyTeamRecord(dataMgr.gameResult);
            ApplyGameRecord(dataMgr.gameResult);
            ApplyGameSituation(dataMgr.gameResult);

            return true;
        }

        /// <summary>
        /// Builds a fresh scoreboard spanning innings 1 to Config.gameMaxInning. It seeds hits,
        /// balls and errors from the saved counts and replays nonzero inning scores as
        /// ApplyGameInning does. The three counts may then be overwritten from the rebuilt team
        /// records.
        /// </summary>
        private bool ApplyGameScore(GameResult gResult)
        {
            GameScoreboard gScore = new GameScoreboard();
            gResult.gameScore = gScore;

            gScore.Reset(1, Config.gameMaxInning);
            gScore.awayRecord.hits = awayTeamInfo.hitCount;
            gScore.awayRecord.balls = awayTeamInfo.ballCount;
            gScore.awayRecord.errors = awayTeamInfo.errorCount;

            foreach (xInningScore data in awayTeamInfo.inningScore)
            {
                if (data.score > 0)
                {
                    gScore.SetInning(data.inning);
                    gScore.AddScore(data.score, InningType.Top);
                }
            }

            gScore.homeRecord.hits = homeTeamInfo.hitCount;
            gScore.homeRecord.balls = homeTeamInfo.ballCount;
            gScore.homeRecord.errors = homeTeamInfo.errorCount;

            foreach (xInningScore data in homeTeamInfo.inningScore)
            {
                if (data.score > 0)
                {
                    gScore.SetInning(data.inning);
                    gScore.AddScore(data.score, InningType.Bottom);
                }
            }

            gScore.SetInning(playInning);
            gScore.SetInningType(playInningType);

            return true;
        }

        private bool ApplyTeamRecord(GameResult gResult)
        {
            TeamRecord tRecord = null;
            // The out overload always returns true, so both teams are always filled.
            if (ApplyTeamRecord(out tRecord, awayTeamInfo))
            {
                gResult.awayTeamRecord = tRecord;

                BatterRecord bRecord = tRecord.GetTeamBatterRecord();
                PitcherRecord pRecord = tRecord.GetTeamPitcherRecord();
                if (bRecord != null && pRecord != null)
                {
                    gResult.gameScore.awayRecord.SetHits(bRecord.HIT);
                    gResult.gameScore.awayRecord.SetBalls(bRecord.BSD);
                    // Errors combine batter and pitcher error records. For example, 1 BError plus
                    // 2 PError gives 3.
                    gResult.gameScore.awayRecord.SetErrors(bRecord.GetRecord(BatterRecord.Type.BError) + pRecord.GetRecord(PitcherRecord.Type.PError));
                }
            }

            tRecord = null;
            if (ApplyTeamRecord(out tRecord, homeTeamInfo))
            {
                gResult.homeTeamRecord = tRecord;

                BatterRecord bRecord = tRecord.GetTeamBatterRecord();
                PitcherRecord pRecord = tRecord.GetTeamPitcherRecord();
                if (bRecord != null && pRecord != null)
                {
                    gResult.gameScore.homeRecord.SetHits(bRecord.HIT);
                    gResult.gameScore.homeRecord.SetBalls(bRecord.BSD);
                    gResult.gameScore.homeRecord.SetErrors(bRecord.GetRecord(BatterRecord.Type.BError) + pRecord.GetRecord(PitcherRecord.Type.PError));
                }
            }

            return true;
        }

        /// <summary>
        /// Streak records are enabled only when a saved streak list exists. SetPlayerOrder first
        /// derives each player's lineup slot and order, which the two build loops read. The saved
        /// per-player values are then applied using the same card-id cache as the Team overload,
        /// looking records up with 0 as the first argument.
        /// </summary>
        private bool ApplyTeamRecord(out TeamRecord teamRecord, xTeamLoadInfo teamData)
        {
            teamRecord = new TeamRecord(teamData.userID, teamData.teamTID, teamData.streakRecords != null);
            SetPlayerOrder(teamData);

            #region BatterRecord
            // Slots run from 0 to 8. Within a slot, order 1 is the starter and each substitute has
            // the next order. The while loop stops at the first missing order.
            for (int lineup = 0; lineup < 9; ++lineup)
            {
                int order = 1;
                xPlayerData data = GetBatter(lineup, order, teamData.players);
                while (data != null)
                {
                    BatterRecord bRecord = teamRecord.MakeBatterRecord(data.uniqueID, data.cardTID, teamData.teamTID);
                    bRecord.SetGamePlay(lineup, order);
                    bRecord.SetBaseInfo(data.batter_pos);

                    // The order is incremented before the lookup. A slot with a starter at order 1
                    // and a pinch hitter at order 2 yields two records.
                    data = GetBatter(lineup, ++order, teamData.players);
                }
            }
            #endregion

            #region PitcherRecord
            {
                int order = 1;
                xPlayerData data = GetPitcher(order, teamData.players);
                while (data != null)
                {
                    PitcherRecord pRecord = teamRecord.MakePitcherRecord(data.uniqueID, data.cardTID, teamData.teamTID);
                    PlayerPosition pos = order == 1 ? PlayerPosition.SP : PlayerPosition.RP; //!< 로직 상, 불펜투수는 cell을 미리 만들어야 한다.
                    pRecord.SetGamePlay(order);
                    pRecord.SetBaseInfo((int)pos);

                    data = GetPitcher(++order, teamData.players);
                }
            }
            #endregion

            BatterRecord bData = null;
            foreach (xPlayerRecord data in teamData.batterRecords)
            {
                if (bData == null || bData.cardTID != data.cardTID)
                    bData = teamRecord.FindBatterRecord(0, data.cardTID);

                if (bData != null)
                    bData.SetRecord((BatterRecord.Type)data.recordType, data.recordValue);
                else
                    Debug.LogErrorFormat("[RECORD] batter.({0}) find is failed!", data.cardTID);
            }

            PitcherRecord pData = null;
            foreach (xPlayerRecord data in teamData.pitcherRecords)
            {
                if (pData == null || pData.cardTID != data.cardTID)
                {
                    // Looks the record up with 0 as the first argument. If it is not found, a
                    // starter record is created from the player list and this record is applied
                    // to it.
                    pData = teamRecord.FindPitcherRecord(0, data.cardTID);
                    // 원정팀 게임시작할 때 스타팅으로 SP 를 위한 초기화.
                    // 저장데이터에는 순서정보가 없어서, 원정은 마지막교체, 홈은 낮은번호 처리.
                    if (pData == null)
                    {
                        // An unreplaced starter keeps pitcher_order 0 after SetPlayerOrder, so
                        // GetPitcher(1) never finds him. This fallback creates his SP record the
                        // first time one of his records appears.
                        xPlayerData pInfo = GetPlayer(data.cardTID, teamData.players);
                        if (pInfo != null)
                        {
                            PitcherRecord pRecord = teamRecord.MakePitcherRecord(pInfo.uniqueID, pInfo.cardTID, teamData.teamTID);
                            PlayerPosition pos = PlayerPosition.SP;
                            pRecord.SetGamePlay(1);
                            pRecord.SetBaseInfo((int)pos);
                            pData = pRecord;
                        }
                    }
                }

                if (pData != null)
                    pData.SetRecord((PitcherRecord.Type)data.recordType, data.recordValue);
                else
                    Debug.LogErrorFormat("[RECORD] pitcher.({0}) find is failed!", data.cardTID);
            }

            if (teamData.streakRecords != null)
            {
                // A streak record is created for every player before any values are applied, so
                // the card-id lookups below can find them.
                foreach (xPlayerData data in teamData.players)
                {
                    teamRecord.MakeStreakRecord(data.uniqueID, data.cardTID, teamData.teamTID);
                }

                StreakRecord sData = null;
                foreach (xStreakRecord data in teamData.streakRecords)
                {
                    if (sData == null || sData.cardTID != data.cardTID)
                        sData = teamRecord.FindStreakRecord(0, data.cardTID);

                    if (sData != null)
                        sData.SetRecord((StreakRecord.Type)data.recordType, data.recordValue);
                    else
                        Debug.LogErrorFormat("[RECORD] streak.({0}) find is failed!", data.cardTID);
                }
            }

            return true;
        }

        private bool ApplyGameRecord(GameResult gResult)
        {
            gResult.winPitcherTID = winPitcherID;
            gResult.losePitcherTID = losePitcherID;
            gResult.savePitcherTID = savePitcherID;

            return true;
        }

        /// <summary>
        /// When no situations were loaded, this pauses the editor and returns false. The caller's
        /// result keeps the null set by Clear, because the new GameResult is assigned only to the
        /// parameter.
        /// </summary>
        private bool ApplyGameSituation(GameResult gResult)
        {
            if (gameSituation == null)
            {
                gResult = new GameResult();
                Debug.Break();
                return false;
            }

            // Stores the loader's own instance rather than a clone, so the result and the loader
            // share it.
            gResult.gameSituation = gameSituation;

            return true;
        }

        // xTeamLoadInfo에 저장된 batter/pos에 의해 xPlayerData로 batter/pos를 재구성
        private bool SetPlayerOrder(xTeamLoadInfo teamInfo)
        {
            // On a null list, logs, pauses the editor and returns false. The caller ignores the
            // result.
            if (teamInfo.players == null)
            {
                Debug.LogError("!!!--ERROR--!!!");
                Debug.Break();
                return false;
            }

            foreach (xPlayerData data in teamInfo.players)
            {
                if (data.batter_idx < 9)
                    data.batter_order = 1;

                if (data.pitcher_idx < 5)
                    data.pitcher_order = 0;
            }

            if (teamInfo.changeDatas != null)
            {
                foreach (xChangeData data in teamInfo.changeDatas)
                {
                    xPlayerData newPData = GetPlayer(data.inCardTID, teamInfo.players);
                    xPlayerData oldPData = GetPlayer(data.outCardTID, teamInfo.players);
                    if (newPData != null && oldPData != null)
                    {
                        // An outgoing player with a batting order is handled as a batter change;
                        // otherwise he is treated as a pitcher and given order 1 if he had none.
                        if (0 < oldPData.batter_order)
                        {
                            // A player who already has an order keeps it, so the first change that
                            // reaches him wins.
                            if (newPData.batter_order == 0)
                            {
                                newPData.batter_idx = oldPData.batter_idx;
                                newPData.batter_pos = oldPData.batter_pos;
                                newPData.batter_order = oldPData.batter_order + 1;
                            }
                        }
                        else
                        {
                            if (oldPData.pitcher_order == 0)
                                oldPData.pitcher_order = 1; //!< 로디드 여부에 대한 값이 없기 때문에 1로 세팅
                        }

                        // This runs after either branch, so a player who both bats and pitches can
                        // pass on both orders. The first pitcher swapped out becomes order 1 and
                        // his replacement order 2.
                        if (0 < oldPData.pitcher_order)
                        {
                            if (newPData.pitcher_order == 0)
                            {
                                newPData.pitcher_idx = oldPData.pitcher_idx;
                                newPData.pitcher_pos = oldPData.pitcher_pos;
                                newPData.pitcher_order = oldPData.pitcher_order + 1;
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Linear search that returns the first player with this card id, or null.
        /// </summary>
        private xPlayerData GetPlayer(int cardTID, List<xPlayerData> players)
        {
            foreach (xPlayerData data in players)
            {
                if (data.cardTID == cardTID)
                    return data;
            }
            return null;
        }

        // batter_idx! / batter_order.
        // order = 1(선발), 2(첫교체), ...
        private xPlayerData GetBatter(int lineup, int order, List<xPlayerData> players)
        {
            foreach (xPlayerData data in players)
            {
                if (data.batter_idx == lineup && data.batter_order == order)
                    return data;
            }
            return null;
        }

        /// <summary>
        /// Returns the first player with this pitcher order. Callers start at 1, so players left at
        /// 0 are never matched here.
        /// </summary>
        private xPlayerData GetPitcher(int order, List<xPlayerData> players)
        {
            foreach (xPlayerData data in players)
            {
                if (data.pitcher_order == order)
                    return data;
            }
            return null;
        }
        #endregion

        #region LOG
        public void LOG_GameInfo()
        {
        }

        public void LOG_TeamInfo()
        {
        }

        public void LOG_RunnerInfo()
        {
        }

        public void LOG_GameRecords()
        {
        }

        public void LOG_TeamRecords(FieldType type, xTeamLoadInfo teamData)
        {
        }
        #endregion
    }
}
