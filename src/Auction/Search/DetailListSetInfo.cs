/*
 * The data handed to a detail list UI: the entries to show, in display order, plus two integer
 * positions. The list is created empty so callers can add entries right away.
 */
using System.Collections.Generic;

namespace Auction.Search
{
    public class DetailListSetInfo
    {
        /// <summary>
        /// The constructor replaces this null with an empty list, so a new instance never has a
        /// null list unless a caller assigns one.
        /// </summary>
        public List<DetailItem> lstItems = null;
        public int selected = 0;
        public int started = 0;

        /// <summary>
        /// Resets both positions to zero along with the empty list.
        /// </summary>
        public DetailListSetInfo()
        {
            lstItems = new List<DetailItem>();
            selected = 0;
            started = 0;
        }
    }
}
