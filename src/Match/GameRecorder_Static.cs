/*
 * Static entry points for play events. Each one forwards the event to the involved player's
 * recorder when the player and the recorder exist, and hits, walks and runs also add to the shared
 * stint record from InningPitcherRecord. Game start, game end and pitcher changes reach the live
 * GameRecorder through the static gameMgr, so they do nothing before a GameRecorder is constructed
 * or after Destroy. OnSendRecord passes records on to gameKeeper, and OnSituation reports a play
 * situation to either the network sender or the local handler.
 */
using UnityEngine;
using Gong.Mechanism;

namespace Match
{
    public partial class GameRecorder
    {
        public static void OnGameStart()
        {
            if ( gameMgr != null && gameMgr.gameRecorder != null )
                gameMgr.gameRecorder.GameStart();
        }

        public static void OnGameEnd()
        {
            if ( gameMgr != null && gameMgr.gameRecorder != null )
                gameMgr.gameRecorder.GameEnd();
        }

        /// <summary>
        /// isBatter chooses between entering the lineup at the given slot and starting as a pitcher
        /// with the given order.
        /// </summary>
        public static void OnStartPlayer( Player player, int lineup, int order, bool isBatter )
        {
            if ( player != null && player.recorder != null )
            {
                if ( isBatter )
                {
                    player.recorder.OnEnterPlayer( lineup, order );
                }

                else
                {
                    player.recorder.OnStartPitcher( order );
                }
            }
        }

        /// <summary>
        /// Both players need recorders, or nothing is recorded, not even the stint reset.
        /// </summary>
        public static void OnChangePlayer( Player inPlayer, Player outPlayer, bool isBatter )
        {
            if ( inPlayer != null && inPlayer.recorder != null &&
                outPlayer != null && outPlayer.recorder != null )
            {
                if ( isBatter )
                {
                    outPlayer.recorder.OnChangePlayer( inPlayer.recorder );
                }

                else
                {
                    // The order of steps matters. The outgoing recorder is updated first, then the
                    // decisions for the incoming pitcher, and finally the stint tally is reset for
                    // him.
                    outPlayer.recorder.OnChangePitcher( inPlayer.recorder );

                    if ( gameMgr != null && gameMgr.gameRecorder != null )
                    {
                        gameMgr.gameRecorder.ChangePitcher( inPlayer.recorder );
                    }

                    InningPitcherRecord().Reset();
                }
            }
        }

        public static void OnEnterAtBat( Player batter, Player pitcher )
        {
            if ( batter != null && batter.recorder != null &&
                pitcher != null && pitcher.recorder != null )
            {
                batter.recorder.OnEnterAtBat( pitcher.recorder );
            }
        }

        public static void OnSingleHit( Player batter )
        {
            if ( batter != null && batter.recorder != null )
                batter.recorder.OnSingleHit();
            
			// The stint tally counts the hit even when the batter has no recorder.
			InningPitcherRecord().AddRecord( PitcherRecord.Type.PHit, 1 );
        }

        public static void OnDoubleHit( Player batter )
        {
            if ( batter != null && batter.recorder != null )
                batter.recorder.OnDoubleHit();
            
			InningPitcherRecord().AddRecord( PitcherRecord.Type.PHit, 1 );
        }

        public static void OnTripleHit( Player batter )
        {
            if ( batter != null && batter.recorder != null )
                batter.recorder.OnTripleHit();
            
			InningPitcherRecord().AddRecord( PitcherRecord.Type.PHit, 1 );
        }

        public static void OnHomeRun( Player batter )
        {
            if ( batter != null && batter.recorder != null )
                batter.recorder.OnHomeRun();

			InningPitcherRecord().AddRecord( PitcherRecord.Type.PHit, 1 );
			// A home run counts both as a hit and as a homer in the stint tally.
			InningPitcherRecord().AddRecord( PitcherRecord.Type.PHomerun, 1 );
        }

        public static void OnBaseOnBalls( Player batter )
        {
            if ( batter != null && batter.recorder != null )
                batter.recorder.OnBaseOnBalls();
            
			// A walk goes to Balls in the stint tally, while a hit-by-pitch below goes to BallD.
			InningPitcherRecord().AddRecord( PitcherRecord.Type.Balls, 1 );
        }

        public static void OnHitByPitchedBall( Player batter )
        {
            if ( batter != null && batter.recorder != null )
                batter.recorder.OnHitByPitchedBall();
            
			InningPitcherRecord().AddRecord( PitcherRecord.Type.BallD, 1 );
        }

        /// <summary>
        /// Sacrifices, errors, strikeouts and outs update only the batter's recorder, not the stint
        /// tally.
        /// </summary>
        public static void OnSacrificeHit( Player batter )
        {
            if ( batter != null && batter.recorder != null )
                batter.recorder.OnSacrificeHit();
        }

        public static void OnBaseByError( Player batter )
        {
            if ( batter != null && batter.recorder != null )
                batter.recorder.OnBaseByError();
        }

        public static void OnStrikeOut( Player batter )
        {
            if ( batter != null && batter.recorder != null )
                batter.recorder.OnStrikeOut();
        }

        public static void OnHitOut( Player batter )
        {
            if ( batter != null && batter.recorder != null )
			{
                batter.recorder.OnHitOut();
			}
        }

        public static void OnAtBat( Player batter )
        {
            if ( batter != null && batter.recorder != null )
			{
                batter.recorder.OnAtBat();
			}
        }

        /// <summary>
        /// Takes the pitcher, not the runner, and credits the out to the pitcher's recorder.
        /// </summary>
        public static void OnRunnerOut( Player pitcher )
        {
            if ( pitcher != null && pitcher.recorder != null )
			{
                pitcher.recorder.OnRunnerOut();
			}
        }

        public static void OnStolenBase( Player runner, bool isSucceeded )
        {
            if ( runner != null && runner.recorder != null )
                runner.recorder.OnStolenBase( isSucceeded );
        }

        public static void OnRunsSocred( Player runner )
        {
            if ( runner != null && runner.recorder != null )
                runner.recorder.OnRunsSocred();
            
			// Every run scored is tallied as ER against the current stint, whether or not the
			// runner has a recorder.
			InningPitcherRecord().AddRecord( PitcherRecord.Type.ER, 1 );
        }

        public static void OnRunsBattedIn( Player batter, int point )
        {
            if ( batter != null && batter.recorder != null )
                batter.recorder.OnRunsBattedIn( point );
        }

        /// <summary>
        /// Errors by a pitcher go to OnPError; errors by any other defender go to OnError.
        /// </summary>
        public static void OnError( Player defender, int count )
        {
            if ( defender != null && defender.recorder != null )
            {
                if ( defender.isPitcher )
                {
                    defender.recorder.OnPError( count );
                }
                
                else
                {
                    defender.recorder.OnError( count );
                }
            }
        }

        /// <summary>
        /// The three overloads differ only in the kind of record. Each one drops the record when
        /// gameMgr or gameKeeper is missing.
        /// </summary>
        public static void OnSendRecord( int userID, int cardUID, int cardTID, BatterRecord.Type recType, int recValue )
        {
            if ( gameMgr != null && gameMgr.gameKeeper != null )
            {
                gameMgr.gameKeeper.AddRecord( userID, cardUID, cardTID, recType, recValue );
            }
        }

        public static void OnSendRecord( int userID, int cardUID, int cardTID, PitcherRecord.Type recType, int recValue )
        {
            if ( gameMgr != null && gameMgr.gameKeeper != null )
            {
                gameMgr.gameKeeper.AddRecord( userID, cardUID, cardTID, recType, recValue );
            }
        }

        public static void OnSendRecord( int userID, int playerUID, StreakRecord.Type recType, StreakRecord.Value recValue )
        {
            if ( gameMgr != null && gameMgr.gameKeeper != null )
            {
                gameMgr.gameKeeper.AddRecord( userID, playerUID, recType, recValue );
            }
        }

        /// <summary>
        /// Builds a snapshot of the inning, the half and the player's details. Network games send
        /// it through sendSituation; other games use gameSituation.
        /// </summary>
        public static void OnSituation( GameSituationType type, Player player, int extraValue = 0 )
        {
            GameSituationInfo gsInfo = new GameSituationInfo(); 
            gsInfo.inning = gameMgr.gameInfo.inning;
            gsInfo.inningType = gameMgr.gameInfo.inningType;
            gsInfo.cardTID = player.cardTID;
            gsInfo.situation = type;
            gsInfo.position = player.position;
            gsInfo.index = player.slotIndex;
            gsInfo.overall = player.realOverall;
            gsInfo.extraValue = extraValue;

            if( gameMgr.isNetworkGame )
                gameMgr.sendSituation.Happend( gsInfo );
            else
                gameMgr.gameSituation.Happend( gsInfo );
        }
    }
}
