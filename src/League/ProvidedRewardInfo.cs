/*
 * Holds the reward amounts actually granted: season figures (MVP, rank, golden glove, player
 * record), series figures (MVP, rank) and a list of reward items. Clear zeroes the figures and
 * empties the list.
 */
using System.Collections.Generic;

using LeagueSeason;

namespace League
{
    public class ProvidedRewardInfo
    {
        public enum Count
        {
            MaxItem     = 3
        }

        public int seasonMVP;
        public int seasonRank;
        public int goldenGlove;
        public int playerRecord;
        public int seriesMVP;
        public int seriesRank;
        /// <summary>
        /// The 3 is only the list's initial capacity, not a limit on how many items it can hold.
        /// </summary>
        public List<ItemUnitEx> rewardItems = new List<ItemUnitEx>((int)Count.MaxItem);

        public ProvidedRewardInfo() { return; }

        public void Clear()
        {
            seasonMVP    = 0;
            seasonRank   = 0;
            goldenGlove  = 0;
            playerRecord = 0;
            seriesMVP    = 0;
            seriesRank   = 0;
            rewardItems.Clear();
        }

        public string ToString()
        {
            return( string.Format("PR(MVP.{0},R.{1},GG.{2},PR.{3}), PS(MVP.{4},R.{5}), (I.{6})",
                seasonMVP, seasonRank, goldenGlove, playerRecord, seriesMVP, seriesRank,
                rewardItems.Count
            ));
        }
    }
}
