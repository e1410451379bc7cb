/*
 * Tracks one player card's statistics for a match: a per-game batter record, a per-game pitcher
 * record, an optional streak record, season records supplied from outside, and a total record
 * built from season and game figures. Plate-appearance events are reported on the batter's
 * recorder. That recorder updates its own batter record and, through the opponentPitcher link set
 * at each at-bat, the pitcher's record and streaks as well. Initialize must run before any event
 * because it creates every record. Destroy nulls them, and Reset zeroes game figures but keeps the
 * season records.
 */
using UnityEngine;

namespace Match
{
    public class PlayerRecorder
    {
        public int cardUID { get; private set; }
        public int cardTID { get; private set; }

        public TeamRecorder teamRecorder { get; private set; }

        /// <summary>
        /// Starts true and becomes false once OnEnterPlayer or OnStartPitcher puts the player in
        /// the game; Reset and Destroy set it back to true.
        /// </summary>
        public bool isChangable { get; private set; }		// 교체 가능 여부
        /// <summary>
        /// True once the player has appeared as a batter or as a pitcher; it reads both records, so
        /// it dereferences null after Destroy.
        /// </summary>
        public bool isGamePlay { get { return batterRecord.isGamePlay || pitcherRecord.isGamePlay; } }

        #region Rcord Of Game
        /// <summary>
        /// Copies identity from the card, then builds each record in turn; the team TID goes into
        /// the batter, pitcher, streak and total records, and isUser decides whether a streak
        /// record is created at all. The return value is always true.
        /// </summary>
        public bool Initialize(TeamRecorder rec, PlayerBase player, bool isUser)
        {
            cardUID = player.cardUID;
            cardTID = player.cardTID;
            teamRecorder = rec;
            isChangable = true;

            InitBatterRecord(player, rec.teamTID);
            InitPitcherRecord(player, rec.teamTID);
            InitStreakRecord(player, rec.teamTID, isUser);
            InitSeasonRecord(player);
            InitTotalReocrd(player, rec.teamTID);
            return true;
        }

        public void Destroy()
        {
            cardUID = 0;
            cardTID = 0;
            teamRecorder = null;
            isChangable = true;

            ClearBatterRecord();
            ClearPitcherRecord();
            ClearStreakRecord();
            ClearSeasonRecord();
            ClearTotalRecord();
        }

        /// <summary>
        /// Clears game figures for a new match while keeping the card, team and season records; the
        /// batter, pitcher and total records are reset in place, so Initialize must have run first.
        /// </summary>
        public void Reset()
        {
            isChangable = true;

            ResetBatterRecord();
            ResetPitcherRecord();
            ResetStreakRecord();
            ResetTotalRecord();
        }

        /// <summary>
        /// Settles only the per-game streaks, so it belongs after every event of the match; calling
        /// it twice runs the same renew or break calls again.
        /// </summary>
        public void OnGameEnd()
        {
            OnStreakGame();
        }
        #endregion

        #region Record of Batter
        public BatterRecord batterRecord { get; private set; }
        /// <summary>
        /// Recorder of the pitcher facing this batter, set by OnEnterAtBat; each plate-appearance
        /// event mirrors its effect into it when it is not null.
        /// </summary>
        public PlayerRecorder opponentPitcher { get; private set; }
        /// <summary>
        /// Set when this runner reached base on an error; OnRunsSocred then charges no earned run
        /// to the pitcher.
        /// </summary>
        public bool isBaseOfError { get; private set; }

        private void InitBatterRecord(PlayerBase player, int teamTID)
        {
            batterRecord = new BatterRecord(player.cardUID, player.cardTID, teamTID);
            batterRecord.SetBaseInfo((int)player.mainPosition);
            opponentPitcher = null;

            isBaseOfError = false;
        }

        private void ClearBatterRecord()
        {
            batterRecord = null;
            opponentPitcher = null;

            isBaseOfError = false;
        }

        private void ResetBatterRecord()
        {
            batterRecord.Reset();
            opponentPitcher = null;

            isBaseOfError = false;
        }

        /// <summary>
        /// The overload picked by the enum decides which record is read: BatterRecord.Type reads
        /// the game batter record, PitcherRecord.Type the pitcher record and StreakRecord.Type the
        /// streak record.
        /// </summary>
        public int GetRecord(BatterRecord.Type type)
        {
            return batterRecord.GetRecord(type);
        }

        public void SetRecord(BatterRecord.Type type, int value)
        {
            batterRecord.SetRecord(type, value);
        }

        /// <summary>
        /// Unlike SetRecord, this sends the value read back by GetRecord after the update, not the
        /// increment itself, and only when the recorder belongs to a team.
        /// </summary>
        public void AddRecord(BatterRecord.Type type, int value = 1)
        {
            batterRecord.AddRecord(type, value);
            if (teamRecorder != null)
                GameRecorder.OnSendRecord(teamRecorder.userID, cardUID, cardTID, type, GetRecord(type));
        }

        /// <summary>
        /// Marks the game as played through SetRecord, which sends nothing, and locks the player
        /// against further changes.
        /// </summary>
        public void OnEnterPlayer(int lineup, int order = 1)        // 선수가 선수단에 입장
        {
            batterRecord.SetGamePlay(lineup, order);
            SetRecord(BatterRecord.Type.Game, 1);
            isChangable = false;
        }

        /// <summary>
        /// The incoming player takes this player's lineup slot with the next order number (order 1
        /// gives 2). It also inherits the error flag and the current pitcher. A substitute runner
        /// who scores is therefore charged to the same pitcher, and counts as earned only if the
        /// original batter did not reach on an error.
        /// </summary>
        public void OnChangePlayer(PlayerRecorder inPlayer)
        {
            inPlayer.OnEnterPlayer(batterRecord.lineup, batterRecord.order + 1);
            inPlayer.isBaseOfError = isBaseOfError;
            inPlayer.opponentPitcher = opponentPitcher;
        }

        /// <summary>
        /// Call before each plate appearance: it clears the error flag left from the previous time
        /// on base and links the pitcher who receives the mirrored records.
        /// </summary>
        public void OnEnterAtBat(PlayerRecorder opPitcher)          // 선수가 타석에 입장
        {
            isBaseOfError = false;
            opponentPitcher = opPitcher;
        }

        /// <summary>
        /// Each hit follows one pattern. The team hit count rises, and the batter gets an at-bat
        /// and the hit column. The hit streak is renewed and the home-run streak broken. The
        /// pitcher gets an opponent at-bat and a hit allowed, and both pitcher streaks are broken.
        /// teamRecorder must be set.
        /// </summary>
        public void OnSingleHit()
        {
            teamRecorder.AddHits();
            AddRecord(BatterRecord.Type.Bat, 1);
            AddRecord(BatterRecord.Type.Hit1, 1);
            OnStreakHit(true);
            OnStreakHomeRun(false);

            if (opponentPitcher != null)
            {
                opponentPitcher.AddRecord(PitcherRecord.Type.OpponentBat, 1);
                opponentPitcher.AddRecord(PitcherRecord.Type.PHit, 1);
                opponentPitcher.OnStreakPHit(false);
                opponentPitcher.OnStreakStrikeOut(false);
            }
        }

        public void OnDoubleHit()
        {
            teamRecorder.AddHits();
            AddRecord(BatterRecord.Type.Bat, 1);
            AddRecord(BatterRecord.Type.Hit2, 1);
            OnStreakHit(true);
            OnStreakHomeRun(false);

            if (opponentPitcher != null)
            {
                opponentPitcher.AddRecord(PitcherRecord.Type.OpponentBat, 1);
                opponentPitcher.AddRecord(PitcherRecord.Type.PHit, 1);
                opponentPitcher.OnStreakPHit(false);
                opponentPitcher.OnStreakStrikeOut(false);
            }
        }

        public void OnTripleHit()
        {
            teamRecorder.AddHits();
            AddRecord(BatterRecord.Type.Bat, 1);
            AddRecord(BatterRecord.Type.Hit3, 1);
            OnStreakHit(true);
            OnStreakHomeRun(false);

            if (opponentPitcher != null)
            {
                opponentPitcher.AddRecord(PitcherRecord.Type.OpponentBat, 1);
                opponentPitcher.AddRecord(PitcherRecord.Type.PHit, 1);
                opponentPitcher.OnStreakPHit(false);
                opponentPitcher.OnStreakStrikeOut(false);
            }
        }

        /// <summary>
        /// Differs from the other hits only by renewing the home-run streak and adding PHomerun to
        /// the pitcher alongside PHit.
        /// </summary>
        public void OnHomeRun()
        {
            teamRecorder.AddHits();
            AddRecord(BatterRecord.Type.Bat, 1);
            AddRecord(BatterRecord.Type.Homerun, 1);
            OnStreakHit(true);
            OnStreakHomeRun(true);

            if (opponentPitcher != null)
            {
                opponentPitcher.AddRecord(PitcherRecord.Type.OpponentBat, 1);
                opponentPitcher.AddRecord(PitcherRecord.Type.PHomerun, 1);
                opponentPitcher.AddRecord(PitcherRecord.Type.PHit, 1);
                opponentPitcher.OnStreakPHit(false);
                opponentPitcher.OnStreakStrikeOut(false);
            }
        }

        /// <summary>
        /// A walk counts as an at-bat here and leaves the batter's hit and home-run streaks
        /// untouched, while both pitcher streaks are broken.
        /// </summary>
        public void OnBaseOnBalls()
        {
            teamRecorder.AddBaseOnBalls();
            AddRecord(BatterRecord.Type.Bat, 1);
            AddRecord(BatterRecord.Type.Balls, 1);

            if (opponentPitcher != null)
            {
                opponentPitcher.AddRecord(PitcherRecord.Type.OpponentBat, 1);
                opponentPitcher.AddRecord(PitcherRecord.Type.Balls, 1);
                opponentPitcher.OnStreakPHit(false);
                opponentPitcher.OnStreakStrikeOut(false);
            }
        }

        /// <summary>
        /// Same as a walk except that the BallD columns are used; the team count still goes to
        /// AddBaseOnBalls.
        /// </summary>
        public void OnHitByPitchedBall()
        {
            teamRecorder.AddBaseOnBalls();
            AddRecord(BatterRecord.Type.Bat, 1);
            AddRecord(BatterRecord.Type.BallD, 1);

            if (opponentPitcher != null)
            {
                opponentPitcher.AddRecord(PitcherRecord.Type.OpponentBat, 1);
                opponentPitcher.AddRecord(PitcherRecord.Type.BallD, 1);
                opponentPitcher.OnStreakPHit(false);
                opponentPitcher.OnStreakStrikeOut(false);
            }
        }

        /// <summary>
        /// No team call and no batter streak change; the pitcher gains an out and renews the
        /// OnStreakPHit streak, because no runner reached safely.
        /// </summary>
        public void OnSacrificeHit()
        {
            AddRecord(BatterRecord.Type.Bat, 1);
            AddRecord(BatterRecord.Type.SacrificeHit, 1);

            if (opponentPitcher != null)
            {
                opponentPitcher.AddRecord(PitcherRecord.Type.OpponentBat, 1);
                opponentPitcher.AddRecord(PitcherRecord.Type.SacrificeHit, 1);
                opponentPitcher.AddRecord(PitcherRecord.Type.Outs, 1);
                opponentPitcher.OnStreakPHit(true);
                opponentPitcher.OnStreakStrikeOut(false);
            }
        }

        /// <summary>
        /// Setting isBaseOfError first means a later OnRunsSocred for this runner skips the earned
        /// run; the batter's hit streaks break even though no out was made.
        /// </summary>
        public void OnBaseByError()
        {
            isBaseOfError = true;

            AddRecord(BatterRecord.Type.Bat, 1);
            OnStreakHit(false);
            OnStreakHomeRun(false);

            if (opponentPitcher != null)
            {
                opponentPitcher.AddRecord(PitcherRecord.Type.OpponentBat, 1);
                opponentPitcher.OnStreakPHit(false);
                opponentPitcher.OnStreakStrikeOut(false);
            }
        }

        /// <summary>
        /// The only event that renews the pitcher's strikeout streak; it also counts an out and
        /// renews the streak that the other outs renew.
        /// </summary>
        public void OnStrikeOut()
        {
            AddRecord(BatterRecord.Type.Bat, 1);
            AddRecord(BatterRecord.Type.StrikeOut, 1);
            OnStreakHit(false);
            OnStreakHomeRun(false);

            if (opponentPitcher != null)
            {
                opponentPitcher.AddRecord(PitcherRecord.Type.OpponentBat, 1);
                opponentPitcher.AddRecord(PitcherRecord.Type.PStrikeOut, 1);
                opponentPitcher.AddRecord(PitcherRecord.Type.Outs, 1);
                opponentPitcher.OnStreakPHit(true);
                opponentPitcher.OnStreakStrikeOut(true);
            }
        }

        /// <summary>
        /// An out in play: the pitcher gets an out and the OnStreakPHit renewal, but the strikeout
        /// streak breaks.
        /// </summary>
        public void OnHitOut()
        {
            AddRecord(BatterRecord.Type.Bat, 1);
            OnStreakHit(false);
            OnStreakHomeRun(false);

            if (opponentPitcher != null)
            {
                opponentPitcher.AddRecord(PitcherRecord.Type.OpponentBat, 1);
                opponentPitcher.AddRecord(PitcherRecord.Type.Outs, 1);
                opponentPitcher.OnStreakPHit(true);
                opponentPitcher.OnStreakStrikeOut(false);
            }
        }

        /// <summary>
        /// Counts the at-bat for both sides without touching any streak or outcome column.
        /// </summary>
        public void OnAtBat()
        {
            AddRecord(BatterRecord.Type.Bat, 1);

            if (opponentPitcher != null)
            {
                opponentPitcher.AddRecord(PitcherRecord.Type.OpponentBat, 1);
            }
        }

        /// <summary>
        /// Each attempt adds StealTry and only a success adds StealSuccess; three attempts with two
        /// successes give StealTry 3 and StealSuccess 2.
        /// </summary>
        public void OnStolenBase(bool isSucceeded)
        {
            AddRecord(BatterRecord.Type.StealTry, 1);
            if (isSucceeded)
                AddRecord(BatterRecord.Type.StealSuccess, 1);
        }

        /// <summary>
        /// Credits the run to the batter; the linked pitcher gets an earned run only when the
        /// runner did not reach on an error. For example, a runner who reached through
        /// OnBaseByError and then scores adds Runs but no ER.
        /// </summary>
        public void OnRunsSocred()
        {
            AddRecord(BatterRecord.Type.Runs, 1);

            if (opponentPitcher != null && isBaseOfError == false)
                opponentPitcher.AddRecord(PitcherRecord.Type.ER, 1);
        }

        /// <summary>
        /// point is added as given, so a play that drives in 3 passes 3.
        /// </summary>
        public void OnRunsBattedIn(int point)
        {
            AddRecord(BatterRecord.Type.RBI, point);
        }

        /// <summary>
        /// count goes into the batter record, but the team error count rises by exactly one
        /// whatever count is.
        /// </summary>
        public void OnError(int count)
        {
            teamRecorder.AddError();
            AddRecord(BatterRecord.Type.BError, count);
        }

        /// <summary>
        /// Same rule as OnError, but written into the pitcher record through the PitcherRecord
        /// overload of AddRecord.
        /// </summary>
        public void OnPError(int count)
        {
            teamRecorder.AddError();
            AddRecord(PitcherRecord.Type.PError, count);
        }
        #endregion

        #region Record of Pitcher
        public PitcherRecord pitcherRecord { get; private set; }

        public int pitcherOrder
        {
            get { return pitcherRecord.order; }
        }

        private void InitPitcherRecord(PlayerBase player, int teamTID)
        {
            pitcherRecord = new PitcherRecord(player.cardUID, player.cardTID, teamTID);
            pitcherRecord.SetBaseInfo((int)player.mainPosition);
        }

        private void ClearPitcherRecord()
        {
            pitcherRecord = null;
        }

        private void ResetPitcherRecord()
        {
            pitcherRecord.Reset();
        }

        public int GetRecord(PitcherRecord.Type type)
        {
            return pitcherRecord.GetRecord(type);
        }

        /// <summary>
        /// Sends only when isSend is true, so by default a value that is set stays local.
        /// </summary>
        public void SetRecord(PitcherRecord.Type type, int value, bool isSend = false)
        {
            pitcherRecord.SetRecord(type, value);
            if (teamRecorder != null && isSend == true)
                GameRecorder.OnSendRecord(teamRecorder.userID, cardUID, cardTID, type, GetRecord(type));
        }

        public void AddRecord(PitcherRecord.Type type, int value = 1)
        {
            pitcherRecord.AddRecord(type, value);
            if (teamRecorder != null)
                GameRecorder.OnSendRecord(teamRecorder.userID, cardUID, cardTID, type, GetRecord(type));
        }

        /// <summary>
        /// Order 1 marks the starter, which is the only pitcher OnStarterPoint scores.
        /// </summary>
        public void OnStartPitcher(int order)
        {
            pitcherRecord.SetGamePlay(order);
            SetRecord(PitcherRecord.Type.Game, 1);
            isChangable = false;
        }

        /// <summary>
        /// Gives the reliever the next order: the starter is 1, the first reliever 2.
        /// </summary>
        public void OnChangePitcher(PlayerRecorder inPlayer)
        {
            inPlayer.OnStartPitcher(pitcherRecord.order + 1);
        }

        public void OnRunnerOut()
        {
            AddRecord(PitcherRecord.Type.Outs, 1);
        }

        /// <summary>
        /// A chain of gates. QS is added on its own. CG needs teamRecorder.MaxPitcherOrder() to be
        /// 1 or less, SHO needs CG, and the no-hit and perfect checks only log. For example, a lone
        /// pitcher with 27 outs and 0 ER gets QS, CG and SHO.
        /// </summary>
        public void OnStarterPoint()
        {
            if (pitcherRecord.order != 1)
                return;

            if (IsQualityStart() == true)
                AddRecord(PitcherRecord.Type.QS);
            if (teamRecorder.MaxPitcherOrder() > 1)
                return;

            AddRecord(PitcherRecord.Type.CG);
            if (IsShutoutGame() == false)
                return;

            AddRecord(PitcherRecord.Type.SHO);
            if (IsNoHitNoRun() == false)
                return;

            Debug.Log("[RECORD] NoHitNoRun!");
            if (IsPerfectGame() == false)
                return;

            Debug.Log("[RECORD] PerfectGame!");
        }

        /// <summary>
        /// Needs at least 18 outs and at most 3 earned runs: 18 outs with 3 ER qualifies, while 17
        /// outs or 4 ER does not.
        /// </summary>
        public bool IsQualityStart()
        {
            if (pitcherRecord.GetRecord(PitcherRecord.Type.Outs) < 18)
                return false;
            if (pitcherRecord.GetRecord(PitcherRecord.Type.ER) > 3)
                return false;
            return true;
        }

        /// <summary>
        /// Looks only at earned runs, so runs scored after an error do not spoil it.
        /// </summary>
        public bool IsShutoutGame()
        {
            if (pitcherRecord.GetRecord(PitcherRecord.Type.ER) > 0)
                return false;
            return true;
        }

        private bool IsNoHitNoRun()
        {
            if (pitcherRecord.GetRecord(PitcherRecord.Type.PHit) > 0)
                return false;
            if (pitcherRecord.GetRecord(PitcherRecord.Type.ER) > 0)
                return false;
            return true;
        }

        /// <summary>
        /// Checks walks, hit batters, hits and earned runs only; fielding errors and runs that are
        /// not earned are not looked at.
        /// </summary>
        private bool IsPerfectGame()
        {
            if (pitcherRecord.GetRecord(PitcherRecord.Type.Balls) > 0)
                return false;
            if (pitcherRecord.GetRecord(PitcherRecord.Type.BallD) > 0)
                return false;
            if (pitcherRecord.GetRecord(PitcherRecord.Type.PHit) > 0)
                return false;
            if (pitcherRecord.GetRecord(PitcherRecord.Type.ER) > 0)
                return false;
            return true;
        }
        #endregion

        #region Record of Streak
        /// <summary>
        /// Null for players created with isUser false; every streak method then returns early or
        /// yields a zero value.
        /// </summary>
        public StreakRecord streakRecord { get; private set; }

        private void InitStreakRecord(PlayerBase player, int teamTID, bool isUser)
        {
            streakRecord = isUser ? new StreakRecord(player.cardUID, player.cardTID, teamTID) : null;
        }

        private void ClearStreakRecord()
        {
            streakRecord = null;
        }

        private void ResetStreakRecord()
        {
            if (streakRecord == null)
                return;
            streakRecord.Reset();
        }

        /// <summary>
        /// Returns a new zero Value when no streak record exists, so callers never receive null.
        /// </summary>
        public StreakRecord.Value GetRecord(StreakRecord.Type type)
        {
            if (streakRecord == null)
                return new StreakRecord.Value(0);
            return streakRecord.GetRecord(type);
        }
        /// <summary>
        /// This overload of GameRecorder.OnSendRecord receives cardTID but no cardUID.
        /// </summary>
        public void SetRecord(StreakRecord.Type type, StreakRecord.Value value, bool isSend)
        {
            if (streakRecord == null)
                return;
            streakRecord.SetRecord(type, value);
            if (isSend && teamRecorder != null)
                GameRecorder.OnSendRecord(teamRecorder.userID, cardTID, type, GetRecord(type));
        }

        /// <summary>
        /// Renew or Break runs on the fetched value and reports whether it should be kept; only
        /// then is it written back and sent, so an unchanged streak sends nothing.
        /// </summary>
        private void OnStreakRecord(StreakRecord.Type type, bool isRenew)
        {
            if (streakRecord == null)
                return;

            var record = GetRecord(type);
            bool isSend = isRenew ? record.Renew() : record.Break();
            if (isSend == false)
                return;
            SetRecord(type, record, isSend);
        }

        private void OnStreakHit(bool isRenew)
        {
            OnStreakRecord(StreakRecord.Type.Bat_Hit, isRenew);
        }

        private void OnStreakHomeRun(bool isRenew)
        {
            OnStreakRecord(StreakRecord.Type.Bat_Homerun, isRenew);
        }

        private void OnStreakStrikeOut(bool isRenew)
        {
            OnStreakRecord(StreakRecord.Type.Bat_Strikeout, isRenew);
        }

        /// <summary>
        /// Used on the pitcher's recorder: outs renew it, and every event that puts the batter on
        /// base breaks it.
        /// </summary>
        private void OnStreakPHit(bool isRenew)
        {
            OnStreakRecord(StreakRecord.Type.Bat_Out, isRenew);
        }

        /// <summary>
        /// Per-game streaks advance only for the roles actually played; each one is renewed when
        /// its column is above zero and broken otherwise. For example, a batter with 0 hits and 1
        /// run breaks Game_Hit and renews Game_Runs.
        /// </summary>
        private void OnStreakGame()
        {
            if (streakRecord == null)
                return;
            if (batterRecord.isGamePlay)
            {
                OnStreakRecord(StreakRecord.Type.Game_Hit, batterRecord.HIT > 0 ? true : false);
                OnStreakRecord(StreakRecord.Type.Game_Homerun, GetRecord(BatterRecord.Type.Homerun) > 0 ? true : false);
                OnStreakRecord(StreakRecord.Type.Game_RBI, GetRecord(BatterRecord.Type.RBI) > 0 ? true : false);
                OnStreakRecord(StreakRecord.Type.Game_Runs, GetRecord(BatterRecord.Type.Runs) > 0 ? true : false);
                OnStreakRecord(StreakRecord.Type.Game_Steal, GetRecord(BatterRecord.Type.StealSuccess) > 0 ? true : false);
            }
            if (pitcherRecord.isGamePlay)
            {
                OnStreakRecord(StreakRecord.Type.Game_QS, GetRecord(PitcherRecord.Type.QS) > 0 ? true : false);
            }
        }
        #endregion

        #region Season Record
        /// <summary>
        /// Held in a non-readonly field, so calling seasonRecord.SetRecord changes the field
        /// itself. A Real record fills both slots, and any other record type leaves both slots as
        /// they were.
        /// </summary>
        struct SeasonRecord
        {
            public int uID;
            public IRecord batter;
            public IRecord pitcher;
            public SeasonRecord(int uID)
            {
                this.uID = uID;
                this.batter = null;
                this.pitcher = null;
            }

            public void SetRecord(IRecord record)
            {
                if (record == null)
                    return;
                switch (record.recordType)
                {
                    case RecordType.Batter:
                        batter = record;
                        break;
                    case RecordType.Pitcher:
                        pitcher = record;
                        break;
                    case RecordType.Real:
                        this.batter = record;
                        this.pitcher = record;
                        break;
                }
            }
        }
        /// <summary>
        /// The default value has uID 0 and both records null until InitSeasonRecord runs.
        /// </summary>
        private SeasonRecord seasonRecord = new SeasonRecord();
        public IRecord sBatterRecord { get { return seasonRecord.batter; } }
        public IRecord sPitcherRecord { get { return seasonRecord.pitcher; } }

        public void InitSeasonRecord(PlayerBase player)
        {
            // uID is filled with the card's TID, not its UID.
            seasonRecord = new SeasonRecord(player.cardTID);
        }

        /// <summary>
        /// Drops both season records but keeps uID.
        /// </summary>
        public void ClearSeasonRecord()
        {
            seasonRecord = new SeasonRecord(seasonRecord.uID);
        }

        public void SetSeasonRecord(IRecord record)
        {
            seasonRecord.SetRecord(record);
        }
        #endregion

        #region Total Record (시즌데이터 + 경기데이터)
        public TotalRecord totalRecord { get; private set; }

        private void InitTotalReocrd(PlayerBase player, int teamTID)
        {
            totalRecord = new TotalRecord(player.cardUID, player.cardTID, teamTID);
        }

        private void ClearTotalRecord()
        {
            totalRecord = null;
        }

        private void ResetTotalRecord()
        {
            totalRecord.Reset();
        }

        /// <summary>
        /// Rebuilds the total from a reset. A Real season record alone defines the total, and this
        /// game's records are then not added. Otherwise each game record is paired with the season
        /// record of its kind. The as casts give null when the season slot is empty or holds
        /// another type.
        /// </summary>
        public void RefreshTotalReocrd()
        {
            totalRecord.Reset();
            if (sBatterRecord != null && sBatterRecord.recordType == RecordType.Real)
            {
                totalRecord.SetRecord(sBatterRecord as RealRecord);
            }
            else
            {
                totalRecord.SetReocrd(batterRecord, sBatterRecord as BatterRecord);
                totalRecord.SetRecord(pitcherRecord, sPitcherRecord as PitcherRecord);
            }

        }

        /// <summary>
        /// Values come from totalRecord, which this class fills only in RefreshTotalReocrd.
        /// </summary>
        public int GetTotalRecord(BatterRecord.Type type)
        {
            return totalRecord.GetRecord(type);
        }

        public int GetTotalRecord(PitcherRecord.Type type)
        {
            return totalRecord.GetRecord(type);
        }
        #endregion
    }
}
