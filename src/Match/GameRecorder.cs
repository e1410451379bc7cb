/*
 * Tracks which pitchers will get the win, the loss and a save or hold as scores and pitchers
 * change during a match, and writes Win, Lose, Save and Hold records through the PlayerRecorder
 * objects of two TeamRecorder instances. Scores, inning, half and outs are read live from the
 * static GameManager set in the constructor, so every instance shares it. ChangeScore and
 * ChangePitcher keep leadTeam and the three decision fields current during play, and clear the
 * decisions whenever the lead changes hands. GameEnd fills any decisions that are still empty,
 * cancels holds and awards the records. Initialize must run before GameStart, ChangeScore or
 * GameEnd, because those use the team recorders directly.
 */
using UnityEngine;
using Gong.Mechanism;

namespace Match
{
    public partial class GameRecorder
    {
        public GameRecorder( GameManager gm )
        {
            gameMgr = gm;
        }

        /// <summary>
        /// Static, so the static handlers in GameRecorder_Static reach the live recorder through
        /// gameMgr.gameRecorder. Destroy sets it to null, and after that the handlers that test it
        /// do nothing.
        /// </summary>
        private static GameManager gameMgr
        {
            get;
            set;
        }
        
        public TeamRecorder awayTeam
        {
            get;
            private set;
        }

        public TeamRecorder homeTeam
        {
            get;
            private set;
        }

        /// <summary>
        /// The side currently ahead, or FieldType.Max while the score is tied. It holds the lead
        /// last seen by ChangeScore, GameEnd or ApplyPitchers, and those methods compare it with
        /// the live score to detect a change of lead.
        /// </summary>
        private FieldType leadTeam
        {
            get;
            set;
        }

        private PlayerRecorder winPitcher
        {
            get;
            set;
        }

        private PlayerRecorder losePitcher
        {
            get;
            set;
        }

        /// <summary>
        /// Pitcher tracked for a hold or save. ChangePitcher awards a Hold once this pitcher
        /// reaches the team's hold condition, and GameEnd awards a Save when the conditions there
        /// are met.
        /// </summary>
        private PlayerRecorder savePitcher
        {
            get;
            set;
        }

		/// <summary>
		/// Running tally for the current pitcher's stint, shared by all instances.
		/// InningPitcherRecord creates it on first use, GameStart clears it and every pitching
		/// change resets it.
		/// </summary>
		private static PitcherRecord curInningPitcher
		{
			get;
			set;
		}

        private int awayTeamScore
        {
            get
            {
                return gameMgr.gameInfo.awayScore;
            }
        }

        private int homeTeamScore
        {
            get
            {
                return gameMgr.gameInfo.homeScore;
            }
        }
        
        private int inning
        {
            get
            {
                return gameMgr.gameInfo.inning;
            }
        }
        
        private InningType inningType
        {
            get
            {
                return gameMgr.gameInfo.inningType;
            }
        }

        private int outCount
        {
            get
            {
                return gameMgr.gameInfo.outCount;
            }
        }

        /// <summary>
        /// Runner count from AIFunc with RunnerCountType.score. ChangePitcher compares the lead
        /// against this count.
        /// </summary>
        private int runnerCount
        {
            get
            {
                return AIFunc.GetRunnerCount( RunnerCountType.score );
            }
        }

        /// <summary>
        /// Returns the cardTID of the winning pitcher, or 0 while none is decided. The lose and
        /// save variants below follow the same rule.
        /// </summary>
        public int winPitcherUID
        {
            get
            {
                return ( winPitcher == null ? 0 : winPitcher.cardTID );
            }
        }

        public int losePitcherUID
        {
            get
            {
                return ( losePitcher == null ? 0 : losePitcher.cardTID );
            }
        }

        public int savePitcherUID
        {
            get
            {
                return ( savePitcher == null ? 0 : savePitcher.cardTID );
            }
        }

		/// <summary>
		/// Never returns null: an all-zero record is created on first use, including after
		/// GameStart clears the field.
		/// </summary>
		public static PitcherRecord InningPitcherRecord()
		{
			if ( curInningPitcher == null )
			{
				curInningPitcher = new PitcherRecord( 0, 0, 0 );
			}
			
			return curInningPitcher;
		}

        /// <summary>
        /// Builds both team recorders from the GameManager teams and from the scoreboard's
        /// BaseRecord for each side, then clears the decisions. Always returns true.
        /// </summary>
        public bool Initialize()
        {
            awayTeam = new TeamRecorder();
            awayTeam.Initialize( gameMgr.awayTeam, gameMgr.gameInfo.gameScore.awayRecord );
                        
            homeTeam = new TeamRecorder();
            homeTeam.Initialize( gameMgr.homeTeam, gameMgr.gameInfo.gameScore.homeRecord );
                
            leadTeam = FieldType.Max;
            winPitcher = null;
            losePitcher = null;
            savePitcher = null;

            return true;
        }

        /// <summary>
        /// Setting the shared gameMgr to null also disables the static handlers that check it.
        /// </summary>
        public void Destroy()
        {
            winPitcher = null;
            losePitcher = null;
            savePitcher = null;
            
            if ( homeTeam != null )
            {
                homeTeam.Destroy();
                homeTeam = null;
            }
            
            if ( awayTeam != null )
            {
                awayTeam.Destroy();
                awayTeam = null;
            }

            gameMgr = null;
        }

		/// <summary>
		/// Unlike GameStart, this keeps the shared stint record and does not rebind the team
		/// recorders to the teams.
		/// </summary>
		public void Reset()
		{
			leadTeam = FieldType.Max;
			winPitcher = null;
			losePitcher = null;
            savePitcher = null;
            
            if ( homeTeam != null )
                homeTeam.Reset();
                
            if ( awayTeam != null )
                awayTeam.Reset();            
		}

		public void GameStart()
		{
		 	leadTeam = FieldType.Max;
    		winPitcher = null;
    		losePitcher = null;
            savePitcher = null;
			curInningPitcher = null;
			
			awayTeam.GameStart( gameMgr.awayTeam );
			homeTeam.GameStart( gameMgr.homeTeam );
		}

        /// <summary>
        /// Example: a final score of 3-5 makes lastLeadTeam Home. If ChangeScore last saw Home
        /// ahead, the decisions made during play are kept; otherwise they are cleared here and
        /// rebuilt below.
        /// </summary>
        public void GameEnd()
        {
            FieldType lastLeadTeam = FieldType.Max;
            if ( awayTeamScore < homeTeamScore )    lastLeadTeam = FieldType.Home;
            if ( awayTeamScore > homeTeamScore )    lastLeadTeam = FieldType.Away;

            if ( leadTeam != lastLeadTeam )
            {
                leadTeam = lastLeadTeam;
    
                winPitcher = null;
                losePitcher = null;
                savePitcher = null;
            }

            if ( leadTeam != FieldType.Max )
            {
                // Holds are cancelled on the trailing side only. CheckCancelHold zeroes Hold for
                // any of its pitchers whose ER is nonzero.
                CheckCancelHold( ( leadTeam == FieldType.Home ? awayTeam : homeTeam ) );

                if ( winPitcher == null )
                {
                    TeamRecorder tr = ( leadTeam != FieldType.Home ? awayTeam : homeTeam );
                    // The fallback winner is the leading side's pitcher with the highest order,
                    // meaning the one in the game at the end.
                    winPitcher = tr.GetPitcherByOrder( tr.MaxPitcherOrder() );
                }
                
                if ( losePitcher == null )
                {
                    TeamRecorder tr = ( leadTeam == FieldType.Home ? awayTeam : homeTeam );
                    // The fallback loser is the trailing side's last pitcher, chosen the same way.
                    losePitcher = tr.GetPitcherByOrder( tr.MaxPitcherOrder() );
                }
                
                if ( savePitcher == null )
                {
                    TeamRecorder tr = ( leadTeam != FieldType.Home ? awayTeam : homeTeam );
                    PlayerRecorder pr = tr.GetPitcherByOrder( tr.MaxPitcherOrder() );
                   
                    // The finishing pitcher gets the save only when he is not the winner, has at
                    // least 9 outs and has an ER no greater than the Inn3_SaveCondition table
                    // value.
                    if ( pr != null && pr != winPitcher && pr.GetRecord( PitcherRecord.Type.Outs ) >= 9 && pr.GetRecord( PitcherRecord.Type.ER ) <= IngameCommonTBL.GetData( IngameCommonData.Inn3_SaveCondition ) )
                    {
                        savePitcher = pr;
                    }
                }
            }
            
            else
            {
                // On a tie no decisions are assigned, but holds are still cancelled for both
                // sides.
                CheckCancelHold( homeTeam );
                CheckCancelHold( awayTeam );
            }

            // 보고
            if ( winPitcher != null )
            {
                // Each decided pitcher gets exactly one record, and the teams' own GameEnd runs
                // only after these awards.
                winPitcher.AddRecord( PitcherRecord.Type.Win, 1 );
            }
            
            if ( losePitcher != null )
            {
                losePitcher.AddRecord( PitcherRecord.Type.Lose, 1 );
            }
            
            if ( savePitcher != null )
            {
                savePitcher.AddRecord( PitcherRecord.Type.Save, 1 );
            }

			awayTeam.GameEnd();
			homeTeam.GameEnd();
        }
        
        /// <summary>
        /// Re-evaluates the decisions after a score change along one of two paths. Either the same
        /// side still leads (or it is still tied), or the lead has changed, which includes a tie
        /// turning into a lead and a lead turning into a tie.
        /// </summary>
        public void ChangeScore()
        {
            FieldType lastLeadTeam = FieldType.Max;
            if ( awayTeamScore < homeTeamScore )    lastLeadTeam = FieldType.Home;
            if ( awayTeamScore > homeTeamScore )    lastLeadTeam = FieldType.Away;

            // This margin is also used up step by step in the losing-pitcher walk below.
            int scoreDifference = Mathf.Abs( awayTeamScore - homeTeamScore );

            if ( leadTeam == lastLeadTeam )
            {
                if ( lastLeadTeam != FieldType.Max )
                {
                    TeamRecorder tr = ( lastLeadTeam != FieldType.Home ? awayTeam : homeTeam );
                    int maxPitcherOrder = tr.MaxPitcherOrder();

                    // True when the leading side is the one batting (away in Top, home in Bottom),
                    // so tr is the batting team's pitching staff.
                    if ( leadTeam == FieldType.Away && inningType == InningType.Top ||
                        leadTeam == FieldType.Home && inningType == InningType.Bottom )
                    {
                        // Needs at least one reliever. Orders start at 1 for the starter.
                        if ( 1 < maxPitcherOrder )
                        {
                            PlayerRecorder lastPitcher = tr.GetPitcherByOrder( maxPitcherOrder - 0 );
                           
                            // Only a pitcher with no outs yet can become the save candidate here.
                            if ( lastPitcher.pitcherRecord.GetRecord( PitcherRecord.Type.Outs ) < 1 )
                            {
                                // Skipped when a different pitcher is already the candidate, and
                                // in the bottom half of inning 9 or later.
                                if ( ( savePitcher == null || ( savePitcher != null && savePitcher == lastPitcher ) ) && ( inning < 9 || inningType == InningType.Top ) )
                                {
                                    // Example: a lead of 3 sets hold condition 3, and a lead of 1
                                    // or 2 sets condition 1. Any other margin drops the candidate.
                                    if ( scoreDifference == 3 )
                                    {
                                        tr.SetHoldCondition( 3 );
                                        savePitcher = lastPitcher;
                                    }

                                    else if ( scoreDifference == 1 || scoreDifference == 2 )
                                    {
                                        tr.SetHoldCondition( 1 );
                                        savePitcher = lastPitcher;
                                    }

                                    else
                                    {
                                        savePitcher = null;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            else
            {
                // The lead changed, so all three decisions start over.
                leadTeam = lastLeadTeam;

                winPitcher = null;
                losePitcher = null;
                savePitcher = null;

                if ( leadTeam != FieldType.Max )
                {
                    TeamRecorder tr = ( lastLeadTeam != FieldType.Home ? awayTeam : homeTeam );
                    int maxPitcherOrder = tr.MaxPitcherOrder();
                        
                    if ( 1 < maxPitcherOrder )
                    {
                        PlayerRecorder lastPitcher = tr.GetPitcherByOrder( maxPitcherOrder - 0 );
                        
                        // 이닝첫 교체에서 승리투수 획득
                        if ( lastPitcher.pitcherRecord.GetRecord( PitcherRecord.Type.Outs ) < 1 )
                        {
                            // Walks back from order max-1 toward the starter. The first pitcher
                            // with at least one out becomes the winner.
                            for ( int i = 1; i < maxPitcherOrder; i++ )
                            {
                                PlayerRecorder pr = tr.GetPitcherByOrder( maxPitcherOrder - i );
                                if ( pr == null )
                                    break;

                                // The starter needs 15 outs to qualify. This drops to 1 in
                                // QuickMatch PlayAB mode with a rule type other than Inning9. A
                                // starter who falls short ends the search with no winner.
                                int minOuts = 15;
                                
                                    //event_60101
                                if ( Singleton<QuickMatchManager>.Inst != null && Singleton<QuickMatchManager>.Inst.PlayMode == QuickMatchMode.PlayAB && Singleton<QuickMatchManager>.Inst.PlayRuleType != PlayRuleType.Inning9 )
                                    minOuts = 1;
                                
                                if ( pr.pitcherOrder == 1 && pr.GetRecord( PitcherRecord.Type.Outs ) < minOuts )
                                    break;

                                // A pitcher with no outs is skipped but does not stop the search.
                                if ( pr.GetRecord( PitcherRecord.Type.Outs ) < 1 )
                                    continue;

                                winPitcher = pr;

                                // Uses the same margin rule as the other path, but does not clear
                                // the candidate for other margins.
                                if ( inning < 9 || inningType == InningType.Top )
                                {
                                    if ( scoreDifference == 3 )
                                    {
                                        tr.SetHoldCondition( 3 );
                                        savePitcher = lastPitcher;
                                    }

                                    else if ( scoreDifference == 1 || scoreDifference == 2 )
                                    {
                                        tr.SetHoldCondition( 1 );
                                        savePitcher = lastPitcher;
                                    }
                                }

                                break;
                            }
                        }
                    }

                    // 패전투수 얻기
                    tr = ( lastLeadTeam != FieldType.Home ? homeTeam : awayTeam );
                    // Walks the trailing side from its latest pitcher backward and subtracts each
                    // pitcher's ER from the margin. The pitcher whose ER covers what is left
                    // becomes the loser and has his Hold cleared. Example: with a margin of 3, the
                    // latest pitcher's ER of 1 leaves 2; the previous pitcher's ER of 2 covers
                    // that, so he loses.
                    maxPitcherOrder = tr.MaxPitcherOrder();
                    
                    for ( int i = 0; i < maxPitcherOrder; i++ )
                    {
                        PlayerRecorder pr = tr.GetPitcherByOrder( maxPitcherOrder - i );
                        if ( pr == null )
                            continue;

                        int er = pr.GetRecord( PitcherRecord.Type.ER );
                        if ( er == 0 )
                            continue;


                        if ( scoreDifference <= er )
                        {
                            if ( pr.pitcherRecord.GetRecord( PitcherRecord.Type.Hold ) > 0 )
                                pr.SetRecord( PitcherRecord.Type.Hold, 0, true );

                            if ( losePitcher == null && lastLeadTeam != FieldType.Max )
                                losePitcher = pr;

                            break;
                        }

                        scoreDifference -= er;
                    }
                }
            }
        }

        /// <summary>
        /// Receives the incoming pitcher. It acts only while one side leads, and only for that
        /// side's pitching changes.
        /// </summary>
        public void ChangePitcher( PlayerRecorder pitcher )
        {
            if ( pitcher.pitcherRecord.isGamePlay == false )
            {
                Debug.LogError( "[RECORDER] pitcher player error" );
                return;
            }

            if ( leadTeam == FieldType.Max )
                return;

            TeamRecorder tr = ( ( leadTeam != FieldType.Home ? awayTeam : homeTeam ) );
            if ( tr != pitcher.teamRecorder )
                return;

            if ( winPitcher == null )
            {
                // The pitcher being replaced, one order below the incoming one, is the winner
                // candidate.
                PlayerRecorder pr = tr.GetPitcherByOrder( pitcher.pitcherOrder - 1 );
                if ( pr == null )
                    return;

                // Uses the same starter threshold as ChangeScore.
                int minOuts = 15;
                
                //event_60101
                if ( Singleton<QuickMatchManager>.Inst != null && Singleton<QuickMatchManager>.Inst.PlayMode == QuickMatchMode.PlayAB && Singleton<QuickMatchManager>.Inst.PlayRuleType != PlayRuleType.Inning9 )
                    minOuts = 1;
                
                // 이닝소화에 의한 첫 교체이면 승리투수 획득 제외
                if ( pr.pitcherOrder == 1 && pr.GetRecord( PitcherRecord.Type.Outs ) < minOuts )
                    return;

                if ( pr.GetRecord( PitcherRecord.Type.Outs ) < 1 )
                    return;

                winPitcher = pr;
            }

            if ( winPitcher != null )
            {
                if ( savePitcher == null )
                {
                    PlayerRecorder pr = tr.GetPitcherByOrder( pitcher.pitcherOrder - 1 );
                    
                    // A departing pitcher with at least 9 outs and an ER within Inn3_SaveCondition
                    // becomes the candidate, with hold condition 9.
                    if ( pr != null && pr != winPitcher && pr.GetRecord( PitcherRecord.Type.Outs ) >= 9 && pr.GetRecord( PitcherRecord.Type.ER ) <= IngameCommonTBL.GetData( IngameCommonData.Inn3_SaveCondition )  )
                    {
                        tr.SetHoldCondition( 9 );
                        savePitcher = pr;
                    }
                }

                // The candidate earns a Hold once his outs reach the team's holdCondition. He is
                // then cleared so the incoming pitcher can take his place.
                if ( savePitcher != null && savePitcher.GetRecord( PitcherRecord.Type.Outs ) >= tr.holdCondition )
                {
                    savePitcher.AddRecord( PitcherRecord.Type.Hold, 1 );
                    savePitcher = null;
                }

                int scoreDifference = Mathf.Abs( awayTeamScore - homeTeamScore );
                // The incoming pitcher becomes the candidate. A margin of 3 with no runners,
                // before inning 9 or with no outs, gives condition 3. Otherwise a margin within
                // runnerCount+2 gives condition 1. Example: a margin of 4 with 2 runners passes 4
                // <= 4, so the condition is 1.
                if ( scoreDifference == 3 && runnerCount == 0 && ( inning < 9 || outCount == 0 ) )
                {
                    tr.SetHoldCondition( 3 );
                    savePitcher = pitcher;
                }

                else if ( scoreDifference <= runnerCount + 2 )
                {
                    tr.SetHoldCondition( 1 );
                    savePitcher = pitcher;
                }
            }
        }

        /// <summary>
        /// Sets the decisions from card IDs and the hold conditions from the arguments instead of
        /// deriving them. On a tie the existing decisions are left unchanged.
        /// </summary>
        public void ApplyPitchers( int winPID, int losePID, int savePID, int homeHC, int awayHC )
        {
            FieldType lastLeadTeam = FieldType.Max;
            if ( awayTeamScore < homeTeamScore )    lastLeadTeam = FieldType.Home;
            if ( awayTeamScore > homeTeamScore )    lastLeadTeam = FieldType.Away;
            leadTeam = lastLeadTeam;

            Player player = null;
            if ( leadTeam == FieldType.Home )
            {
                player = gameMgr.homeTeam.pitcher;

                winPitcher = GetPitcherRecorder( winPID, gameMgr.homeTeam );
                losePitcher = GetPitcherRecorder( losePID, gameMgr.awayTeam );
                savePitcher = GetPitcherRecorder( savePID, gameMgr.homeTeam );
            }

            if ( leadTeam == FieldType.Away )
            {
                player = gameMgr.awayTeam.pitcher;

                winPitcher = GetPitcherRecorder( winPID, gameMgr.awayTeam );
                losePitcher = GetPitcherRecorder( losePID, gameMgr.homeTeam );
                savePitcher = GetPitcherRecorder( savePID, gameMgr.awayTeam );
            }

            // When no winner ID matched, a winner is derived by treating the leading side's
            // current pitcher as an incoming change.
            if ( winPitcher == null && player != null && player.recorder != null )
            {
                ChangePitcher( player.recorder );
            }
            
            // Applied last, so these values override any condition that ChangePitcher set.
            homeTeam.SetHoldCondition( homeHC );
            awayTeam.SetHoldCondition( awayHC );
        }

        /// <summary>
        /// Returns null for a non-positive ID or for a pitcher the team cannot find.
        /// </summary>
        private PlayerRecorder GetPitcherRecorder( int TID, Team team )
        {
            if ( 0 < TID )
            {
                Player player = team.FindPitcher( TID );
                if ( player != null )
                    return player.recorder;
            }

            return null;
        }

        /// <summary>
        /// Zeroes Hold for every pitcher on the team, from order max down to 1, whose ER is
        /// nonzero.
        /// </summary>
        private void CheckCancelHold( TeamRecorder team )
        {
            int maxPitcher = team.MaxPitcherOrder();
            for( int i = 0; i < maxPitcher; i++ )
            {
                PlayerRecorder player = team.GetPitcherByOrder( maxPitcher - i );
                if ( player == null )
                    continue;

                int er = player.GetRecord( PitcherRecord.Type.ER );
                if ( er == 0 )
                    continue;
                
                if ( player.pitcherRecord.GetRecord( PitcherRecord.Type.Hold ) > 0 )
                    player.SetRecord( PitcherRecord.Type.Hold, 0, true );
            }
        }
    }
}
