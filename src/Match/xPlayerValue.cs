/*
 * Pairs a card TID with a stat value; both default to 0 when omitted.
 */
using UnityEngine;

namespace Match
{
    public class xPlayerValue
    {
        public int cardTID { get; set; }
        public int statValue { get; set; }

        public xPlayerValue(int TID = 0, int value = 0)
        {
            this.cardTID = TID;
            this.statValue = value;
        }
    }
}
