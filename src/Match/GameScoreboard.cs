/*
 * Holds a match's line score. ScoreInfo stores one side's runs per inning, BaseRecord stores the
 * run, hit, error and ball totals, and GameScoreboard pairs one of each per side with the current
 * inning and half. After every score change the runs in a BaseRecord are rewritten from the
 * per-inning sum, so the two stay equal. GameScoreboard also advances the half-inning and decides
 * when the game ends. Reset must be called before any other use, because it creates the inner
 * objects.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Match
{
    public class ScoreInfo
    {
        /// <summary>
        /// One entry per inning. Entries stay in insertion order and are not sorted.
        /// </summary>
        private class InningScore
        {
            public InningScore( int inning, int score )
            {
                this.inning = inning;
                this.score = score;
            }

            public int inning;
            public int score;
        }
        
        private List<InningScore> scores;

        /// <summary>
        /// Capacity only sets the initial list size, and is raised to 1 when it is zero or
        /// negative.
        /// </summary>
        public ScoreInfo( int capacity = 12 )
        {
            scores = new List<InningScore>( Mathf.Max(1, capacity) );
        }

        public ScoreInfo Clone()
        {
            ScoreInfo scoreInfo = new ScoreInfo( scores.Count );
            foreach ( InningScore score in scores )
            {
                scoreInfo.scores.Add( new InningScore( score.inning, score.score ) );
            }

            return scoreInfo;
        }

        /// <summary>
        /// Overwrites the inning's entry or appends a new one, whereas AddInningScore adds to the
        /// existing value.
        /// </summary>
        public void SetInningScore( int inning, int score )
        {
            InningScore inningScore = FindScoreInfo( inning );
            if ( inningScore != null )
            {
                inningScore.score = score;
            }
            
            else
            {
                scores.Add( new InningScore(inning, score) );
            }
        }
        
        public void AddInningScore( int inning, int score )
        {
            InningScore inningScore = FindScoreInfo( inning );
            if ( inningScore != null )
            {
                inningScore.score += score;
            }

            else
            {
                scores.Add( new InningScore(inning, score) );
            }
        }
        
        /// <summary>
        /// Innings with no entry read as 0.
        /// </summary>
        public int GetInningScore( int inning )
        {
            InningScore inningScore = FindScoreInfo( inning );
            if ( inningScore != null )
                return inningScore.score;
                
            return 0;
        }

        public int GetTotalScore()
        {
            int totalScore = 0;
            for( int i = 0; i < scores.Count; i++ )
            {
                totalScore += scores[i].score;
            }
            
            return totalScore;
        }

        /// <summary>
        /// Linear search. Each inning has at most one entry, because both writers reuse an entry
        /// when they find one.
        /// </summary>
        private InningScore FindScoreInfo( int inning )
        {
            for( int i = 0; i < scores.Count; i++ )
            {
                if ( scores[i].inning == inning )
                    return scores[i];
            }
        
            return null;
        }
    }
    
    public class BaseRecord
    {
        public BaseRecord( )
        {
            runs = 0;
            hits = 0;
            errors = 0;
            balls = 0;
        }

        public BaseRecord( BaseRecord right )
        {
            runs = right.runs;
            hits = right.hits;
            errors = right.errors;
            balls = right.balls;
        }

        /// <summary>
        /// Arguments come in the order runs, hits, balls, errors, which differs from the property
        /// order.
        /// </summary>
        public BaseRecord( int r, int h, int b, int e )
        {
            runs = r;
            hits = h;
            balls = b;
            errors = e;
        }

        public int runs
        {
            get;
            set;
        }

        public int hits
        {
            get;
            set;
        }
        
        public int errors
        {
            get;
            set;
        }
        
        public int balls
        {
            get;
            set;
        }
        
        public void Reset()
        {
			errors = balls = hits = runs = 0;
        }

        public void SetRuns( int value )
        {
            runs = value;
        }
        
        public void SetHits( int value )
        {
            hits = value;
        }
        
        public void SetErrors( int value )
        {
            errors = value;
        }
        
        public void SetBalls( int value )
        {
            balls = value;
        }

        public void AddRuns( int value )
        {
            runs += value;
        }

        public void AddHits( int value )
        {
            hits += value;
        }
        
        public void AddErrors( int value )
        {
            errors += value;
        }
        
        public void AddBalls( int value )
        {
            balls += value;
        }
    }

    public class GameScoreboard
    {
        public GameScoreboard()
        {
        }

        public int inning
        {
            get;
            private set;
        }

        public InningType inningType
        {
            get;
            private set;
        }

        public int inningLimit
        {
            get;
            private set;
        }

        /// <summary>
        /// Runs of the side batting in the current half.
        /// </summary>
        public int inningScore
        {
            get
            {
                return GetInningScore( inning, inningType );
            }
        }

        private ScoreInfo awayInningScore
        {
            get;
            set;
        }

        private ScoreInfo homeInningScore
        {
            get;
            set;
        }

        public int awayScore
        {
            get
            {
                return awayRecord.runs;
            }
        }

        public int homeScore
        {
            get
            {
                return homeRecord.runs;
            }
        }

        public BaseRecord awayRecord
        {
            get;
            private set;
        }

        public BaseRecord homeRecord
        {
            get;
            private set;
        }

        /// <summary>
        /// Reset creates fresh containers. Inning, half and both sides' scores are then overwritten
        /// with new copies, so the clone shares no objects with the original.
        /// </summary>
        public GameScoreboard Clone()
        {
            GameScoreboard newObject = new GameScoreboard();
            newObject.Reset( 1, inningLimit );
            newObject.inning = inning;
            newObject.inningType = inningType;

            newObject.awayInningScore = awayInningScore.Clone();
            newObject.homeInningScore = homeInningScore.Clone();
            newObject.awayRecord = new BaseRecord( awayRecord );
            newObject.homeRecord = new BaseRecord( homeRecord );
            
            return newObject;
        }

        /// <summary>
        /// Also starts at Top and rebuilds empty per-inning scores and totals. inningLimit later
        /// bounds SetInning and the inning-score reads and writes.
        /// </summary>
        public void Reset( int startInning, int gameMaxInning )
        {
            inning = startInning;
            inningType = InningType.Top;
            inningLimit = gameMaxInning;

            awayInningScore = new ScoreInfo(12);
            homeInningScore = new ScoreInfo(12);

            awayRecord = new BaseRecord( 0, 0, 0, 0 );
            homeRecord = new BaseRecord( 0, 0, 0, 0 );
        }
        
        /// <summary>
        /// Top adds to away and Bottom adds to home, at the current inning, with no inning range
        /// check. Example: scoring 2 and then 1 in the top of inning 3 leaves away's inning 3 at 3,
        /// and away runs become the sum over all innings.
        /// </summary>
        public void AddScore( int value, InningType inningType )
        {
            if ( inningType == InningType.Top )
            {
                awayInningScore.AddInningScore( inning, value );
                awayRecord.SetRuns( awayInningScore.GetTotalScore() );
            }
            
            else
            {
                homeInningScore.AddInningScore( inning, value );
                homeRecord.SetRuns( homeInningScore.GetTotalScore() );
            }
        }

        /// <summary>
        /// Values outside 1..inningLimit are ignored.
        /// </summary>
        public void SetInning( int value )
        {
            if ( 0 < value && value <= inningLimit )
            {
                inning = value;
            }
        }
        
        public void SetInningType( InningType value )
        {
            if ( value != InningType.Max )
                inningType = value;
        }

        /// <summary>
        /// An inning outside 1..inningLimit, or a half other than Top or Bottom, changes nothing.
        /// </summary>
        public void SetInningScore( int inning, InningType innType, int score )
        {
            if ( 0 < inning && inning <= inningLimit )
            {
                if ( innType == InningType.Top )
                {
                    awayInningScore.SetInningScore( inning, score );
                    awayRecord.SetRuns( awayInningScore.GetTotalScore() );
                }

                if ( innType == InningType.Bottom )
                {
                    homeInningScore.SetInningScore( inning, score );
                    homeRecord.SetRuns( homeInningScore.GetTotalScore() );
                }
            }
        }
        
        /// <summary>
        /// Returns 0 for an inning outside 1..inningLimit or a half other than Top and Bottom.
        /// </summary>
        public int GetInningScore( int inning, InningType innType )
        {
            if ( 0 < inning && inning <= inningLimit )
            {
                if ( innType == InningType.Top )
                {
                    return GetInningScore( inning, true );
                }

                if ( innType == InningType.Bottom )
                {
                    return GetInningScore( inning, false );
                }
            }
            
            return 0;
        }
        
        public int GetInningScore( int inning, bool away )
        {
            if ( 0 < inning && inning <= inningLimit )
            {
                if ( away == true )
                {
                    return awayInningScore.GetInningScore( inning );
                }
                
                return homeInningScore.GetInningScore( inning );
            }
            
            return 0;
        }

        /// <summary>
        /// Bottom wraps to Top of the next inning, with no check against inningLimit.
        /// </summary>
        public void ChangeInning()
        {
            if ( inningType == InningType.Top )
            {
                inningType = InningType.Bottom;
            }
            
            else
            {
                inningType = InningType.Top;
                inning++;
            }
        }

        /// <summary>
        /// Example: in the bottom of inning 9, tied 2-2, with outCount 3 and a limit of 12, the
        /// game continues; the same state at inning 12 ends it. From inning 9 on, home ahead in a
        /// bottom half ends the game at once. In a top half it ends only after three outs.
        /// </summary>
        public bool IsGameEnd( int outCount )
        {
            if ( inning < 9 )
                return false;

            if ( inningType == InningType.Top )
            {
                if ( awayScore < homeScore && outCount > 2 )
                    return true;
            }
            else
            {
                if ( awayScore < homeScore )
                    return true;

                if ( outCount > 2 )
                {
                    if ( awayScore != homeScore || inning >= inningLimit )
                        return true;
                }
            }

            return false;
        }
    }
}
