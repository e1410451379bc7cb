/*
 * Keeps one team's match statistics: a team-level record handed in from outside, plus the player
 * recorders that this class creates and owns. Initialize must run first because it creates the
 * list that most methods iterate, and it attaches a new recorder to each batter and pitcher that
 * lacks one. GameStart reports the starters to GameRecorder, and GameEnd finalizes every player
 * recorder. RefreshRecords rebuilds the team totals from the in-play player records. GetTeamRecord
 * returns clones of those records, and Destroy releases the recorders and drops the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Match
{
    public class TeamRecorder
    {
        public TeamRecorder()
        {
        }

        public bool isUser { get; private set; }

        public int userID { get; private set; }

        public int teamTID { get; private set; }

        /// <summary>
        /// Set to 0 by Initialize and changed only through SetHoldCondition.
        /// </summary>
        public int holdCondition { get; private set; }

        public BaseRecord record { get; private set; }

        public List<PlayerRecorder> playerRecorders { get; private set; }

        public bool Initialize(Team team, BaseRecord gsRecord)
        {
            this.isUser = team.isMyTeam;
            this.userID = team.teamInfo.userCode;
            this.teamTID = team.teamInfo.teamTID;
            this.holdCondition = 0;
            this.record = gsRecord;
            // The list must exist before the loops below, because NewPlayerRecorder adds to it.
            this.playerRecorders = new List<PlayerRecorder>();
            foreach (Player batter in team.batters)
            {
                // A player who already has a recorder keeps it, and it is not added to this team's
                // list. If the same Player object is both a batter and a pitcher, it therefore
                // gets only one recorder. If creation fails, the player's recorder stays null.
                if (batter != null && batter.recorder == null)
                {
                    batter.recorder = this.NewPlayerRecorder(batter.playerBase, this.isUser);
                }
            }
            foreach (Player pitcher in team.pitchers)
            {
                if (pitcher != null && pitcher.recorder == null)
                {
                    pitcher.recorder = this.NewPlayerRecorder(pitcher.playerBase, this.isUser);
                }
            }
            // Returns true whether or not every player recorder was created.
            return true;
        }

        public void Destroy()
        {
            this.userID = 0;
            this.teamTID = 0;
            this.record = null;
            if (this.playerRecorders != null)
            {
                foreach (PlayerRecorder playerRecorder in this.playerRecorders)
                {
                    // Each player recorder is destroyed before the list is emptied and released.
                    // Later calls that iterate the list need a new Initialize.
                    playerRecorder.Destroy();
                }
                this.playerRecorders.Clear();
                this.playerRecorders = null;
            }
        }

        public void Reset()
        {
            // Requires a non-null record. This reset also clears the runs, which RefreshRecords
            // keeps.
            this.record.Reset();
            foreach (PlayerRecorder playerRecorder in this.playerRecorders)
            {
                playerRecorder.Reset();
            }
        }

        public void SetHoldCondition(int condition)
        {
            this.holdCondition = condition;
        }

        public void GameStart(Team team)
        {
            foreach (Player player in team.batters)
            {
                // Only batting indices 0 to 8 are reported as starters, so a player at index 9 or
                // above is skipped.
                if (player != null && player.playerBase.batterIndex < 9)
                {
                    GameRecorder.OnStartPlayer(player, player.playerBase.batterIndex, 1, true);
                }
            }
            GameRecorder.OnStartPlayer(team.pitcher, 0, 1, false);
        }

        public void GameEnd()
        {
            // The recorder with pitcher order 1 gets its starter call before any recorder gets
            // OnGameEnd.
            PlayerRecorder pitcherByOrder = this.GetPitcherByOrder(1);
            if (pitcherByOrder != null)
            {
                pitcherByOrder.OnStarterPoint();
            }
            foreach (PlayerRecorder playerRecorder in this.playerRecorders)
            {
                playerRecorder.OnGameEnd();
            }
        }

        public PlayerRecorder NewPlayerRecorder(PlayerBase player, bool isUser)
        {
            PlayerRecorder playerRecorder = new PlayerRecorder();
            if (!playerRecorder.Initialize(this, player, isUser))
            {
                // On failure the recorder is logged, not added to the list, and null is returned
                // to the caller.
                Debug.LogErrorFormat("[RECORD] PlayerRecorder initalize failed! > no.{0} name.{1}", new object[] { player.cardUID, player.name });
                return null;
            }
            this.playerRecorders.Add(playerRecorder);
            return playerRecorder;
        }

        /// <summary>
        /// Linear search that returns the first recorder whose cardUID matches, or null if none
        /// does.
        /// </summary>
        public PlayerRecorder FindPlayerRecorder(int uniqueID)
        {
            for (int i = 0; i < this.playerRecorders.Count; i++)
            {
                if (this.playerRecorders[i].cardUID == uniqueID)
                {
                    return this.playerRecorders[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Counts every recorder in the given lineup, whether or not it is in play. For example,
        /// orders 1, 2 and 4 give 4, and an empty lineup gives 0.
        /// </summary>
        public int MaxBatterOrder(int lineup)
        {
            int maxOrder = 0;
            for (int i = 0; i < this.playerRecorders.Count; i++)
            {
                if (lineup == this.playerRecorders[i].batterRecord.lineup)
                {
                    maxOrder = Mathf.Max(maxOrder, (int)this.playerRecorders[i].batterRecord.order);
                }
            }
            return maxOrder;
        }

        public PlayerRecorder GetBatterByOrder(int lineup, int order)
        {
            for (int i = 0; i < this.playerRecorders.Count; i++)
            {
                // Unlike MaxBatterOrder, this lookup needs the batter record to be in play, as
                // well as a matching order and lineup.
                if (this.playerRecorders[i].batterRecord.isGamePlay && this.playerRecorders[i].batterRecord.order == order && this.playerRecorders[i].batterRecord.lineup == lineup)
                {
                    return this.playerRecorders[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Takes the highest pitcher order across all recorders regardless of play status, or 0
        /// when the list is empty.
        /// </summary>
        public int MaxPitcherOrder()
        {
            int maxOrder = 0;
            for (int i = 0; i < this.playerRecorders.Count; i++)
            {
                maxOrder = Mathf.Max(maxOrder, (int)this.playerRecorders[i].pitcherRecord.order);
            }
            return maxOrder;
        }

        public PlayerRecorder GetPitcherByOrder(int order)
        {
            for (int i = 0; i < this.playerRecorders.Count; i++)
            {
                if (this.playerRecorders[i].pitcherRecord.isGamePlay && this.playerRecorders[i].pitcherRecord.order == order)
                {
                    return this.playerRecorders[i];
                }
            }
            return null;
        }

        public void AddHits(int value = 1)
        {
            // These adders do nothing once record is null, for example after Destroy.
            if (this.record != null)
            {
                this.record.AddHits(value);
            }
        }

        public void AddError(int value = 1)
        {
            if (this.record != null)
            {
                this.record.AddErrors(value);
            }
        }

        public void AddBaseOnBalls(int value = 1)
        {
            if (this.record != null)
            {
                this.record.AddBalls(value);
            }
        }

        /// <summary>
        /// Rebuilds the team's hits, walks and errors from scratch out of the player records, so it
        /// can be called repeatedly without double counting; the runs stay the scoreboard's. Only
        /// records marked as in play count.
        /// </summary>
        public void RefreshRecords()
        {
            if (this.record == null)
            {
                return;
            }
            // The runs are read before Reset, which clears them, and are then restored.
            int runs = this.record.runs;
            this.record.Reset();
            this.record.SetRuns(runs);
            foreach (PlayerRecorder playerRecorder in this.playerRecorders)
            {
                if (playerRecorder.batterRecord.isGamePlay)
                {
                    this.record.AddHits(playerRecorder.batterRecord.HIT);
                    // Both walk types go into one ball count. For example, a batter with 1 Balls
                    // and 1 BallD adds 2.
                    this.record.AddBalls(playerRecorder.batterRecord.GetRecord(BatterRecord.Type.Balls));
                    this.record.AddBalls(playerRecorder.batterRecord.GetRecord(BatterRecord.Type.BallD));
                    this.record.AddErrors(playerRecorder.batterRecord.GetRecord(BatterRecord.Type.BError));
                }
                if (playerRecorder.pitcherRecord.isGamePlay)
                {
                    // Team errors combine batters' BError and pitchers' PError counts.
                    this.record.AddErrors(playerRecorder.pitcherRecord.GetRecord(PitcherRecord.Type.PError));
                }
            }
        }

        public TeamRecord GetTeamRecord()
        {
            TeamRecord teamRecord = new TeamRecord(this.userID, this.teamTID, this.isUser);
            foreach (PlayerRecorder playerRecorder in this.playerRecorders)
            {
                if (playerRecorder.batterRecord.isGamePlay)
                {
                    // Clones are inserted, so the returned TeamRecord does not hold this
                    // recorder's own record objects.
                    teamRecord.InsertBatterRecord(playerRecorder.batterRecord.Clone(), false);
                }
                if (playerRecorder.pitcherRecord.isGamePlay)
                {
                    teamRecord.InsertPitcherRecord(playerRecorder.pitcherRecord.Clone(), false);
                }
                // The streak check uses the recorder's own isGamePlay flag rather than its
                // sub-records, and skips a recorder whose streakRecord is null.
                if (playerRecorder.isGamePlay && playerRecorder.streakRecord != null)
                {
                    teamRecord.InsertStreakRecord(playerRecorder.streakRecord.Clone(false), false);
                }
            }
            return teamRecord;
        }
    }
}
