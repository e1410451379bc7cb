/*
 * Holds per-match stat and position overrides for each team's players, keyed by card TID. Away and
 * home data live in separate dictionaries, chosen by a bAway flag. SetStat and SetPosition fill
 * them, and GetStat and GetPosition read them back, returning 0 and -1 for unknown cards. Reset
 * empties everything and clears the adjust flags.
 */
using System.Collections.Generic;


namespace Match
{
    public class StatForceData : IForce
    {
        public Dictionary<int, StatUnit> awayStatData = new Dictionary<int, StatUnit>();
        public Dictionary<int, StatUnit> homeStatData = new Dictionary<int, StatUnit>();

        /// <summary>
        /// For each card TID, holds the position array that was registered first.
        /// </summary>
        public Dictionary<int, int[]> awayPosition = new Dictionary<int, int[]>();
        public Dictionary<int, int[]> homePosition = new Dictionary<int, int[]>();

        public bool isHomeAdjust = false;
        public bool isAwayAdjust = false;

        bool isStart = false;

        public StatForceData()
        {
        }

        /// <summary>
        /// The dictionaries are emptied rather than replaced, so code holding a reference to them
        /// sees the cleared state.
        /// </summary>
        public void Reset()
        {
            if (awayStatData != null)
                awayStatData.Clear();

            if (homeStatData != null)
                homeStatData.Clear();

            isHomeAdjust = false;
            isAwayAdjust = false;
            isStart = false;

            awayPosition.Clear();
            homePosition.Clear();
        }

        /// <summary>
        /// Ignores card TIDs of zero or below. A card's StatUnit is built on first use, so later
        /// calls for the same card set more stats on that same unit.
        /// </summary>
        public void SetStat(int cardTID, PlayerDetailStat stat, int value, bool bAway)
        {
            if (cardTID <= 0)
                return;

            if(bAway)
            {
                StatUnit data;
                if(!awayStatData.TryGetValue(cardTID, out data ))
                {
                    data = StatUnit.Build(cardTID);
                    awayStatData.Add(cardTID, data);
                }
                data.Set(stat, value);
            }
            else
            {
                StatUnit data;
                if (!homeStatData.TryGetValue(cardTID, out data))
                {
                    data = StatUnit.Build(cardTID);
                    homeStatData.Add(cardTID, data);
                }
                data.Set(stat, value);
            }
        }

        /// <summary>
        /// Returns 0 for a card with no entry, which looks the same as a stat stored as 0.
        /// </summary>
        public float GetStat(int cardTID, PlayerDetailStat stat, bool bAway)
        {
            StatUnit data;
            if(bAway)
            {
                if (!awayStatData.TryGetValue(cardTID, out data))
                    return 0.0f;

                return data.Get(stat);
                
            }
            else
            {
                if (!homeStatData.TryGetValue(cardTID, out data))
                    return 0.0f;

                return data.Get(stat);
            }
        }

        /// <summary>
        /// Only the first array for a card is kept, and later calls leave it unchanged. The array
        /// reference itself is stored, so later changes the caller makes to that array show up in
        /// GetPosition.
        /// </summary>
        public void SetPosition(int cardTID, bool bAway, int[] position)
        {
            if (cardTID <= 0)
                return;

            int[] data;

            if (bAway)
            {
                if (!awayPosition.TryGetValue(cardTID, out data))
                {
                    awayPosition.Add(cardTID, position);
                }
            }
            else
            {
                if (!homePosition.TryGetValue(cardTID, out data))
                {
                    homePosition.Add(cardTID, position);
                }


            }
        }

        /// <summary>
        /// Returns -1 for an unknown card. Otherwise it indexes the stored array, so a position
        /// outside its bounds throws IndexOutOfRangeException.
        /// </summary>
        public int GetPosition(int cardTID, int position, bool bAway)
        {
            int[] data;
            if (bAway)
            {
                if (!awayPosition.TryGetValue(cardTID, out data))
                    return -1;

                return data[position];
            }
            else
            {
                if (!homePosition.TryGetValue(cardTID, out data))
                    return -1;

                return data[position];
            }
        }


    }
}
