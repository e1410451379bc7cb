/*
 * Keeps a running win/lose/draw tally, either set outright through Reset or grown one game at a
 * time through Result, and works out the total games and the count without draws from the three
 * counters each time they are read.
 */
using UnityEngine;

namespace LeagueSeason
{
    public class OtherRecord
    {
        public OtherRecord()
        {
        }

        //=====================================================================================
        public int winCount { get; set; }
        public int loseCount { get; set; }
        public int drawCount { get; set; }

        //=====================================================================================
        public int gameCount { get { return (winCount + loseCount + drawCount); } }
        /// <summary>
        /// Counts only decided games, so draws are left out: a 3-2-1 record gives 5 here and 6 for
        /// gameCount.
        /// </summary>
        public int rateCount { get { return (winCount + loseCount); } }

        //=====================================================================================
        public void Reset(int win, int lose, int draw)
        {
            winCount = win;
            loseCount = lose;
            drawCount = draw;
        }

        /// <summary>
        /// Only the sign of deltaScore matters, so scores of 3 and 1 each add one win.
        /// </summary>
        public void Result(int deltaScore)
        {
            // delta == 0 은 무승부
            if (0 < deltaScore)
            {
                winCount += 1;
            }
            else if (deltaScore < 0)
            {
                loseCount += 1;
            }
            else
            {
                drawCount += 1;
            }
        }
    }
}
