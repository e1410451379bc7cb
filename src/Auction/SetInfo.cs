/*
 * Carries the data for the bid and buyout popup. isAbleBid and isAbleInstant only reflect
 * sellType, and isFirstGoods is true when minPrice is below 1.
 */
using UnityEngine;
using UnityEngine.UI;
using MyClub;
using Unit;

namespace Auction
{
    namespace Bid
    {
        public class SetInfo
        {
            public SellType sellType = SellType.None;
            public PlayerBase playerBase;
            public long maxPrice;
            public long minPrice;
            public long avgPrice;
            /// <summary>
            /// Handed back as the first argument of onBid and onBuyout.
            /// </summary>
            public long tradeNum;
            public long inputPrice;
            public long defaultPrice;

            public System.Action onClose;
            public System.Action onClickRegist;
            public System.Action<long, long> onBid;
            public System.Action<long, long> onBuyout;

            public bool isAbleBid { get { return sellType == SellType.Bid; } }
            public bool isAbleInstant { get { return sellType == SellType.BuyOut; } }
            public bool isFirstGoods { get { return minPrice < 1; } }

            /// <summary>
            /// tradeNum, defaultPrice, onBid and onBuyout are left untouched, so a reused object
            /// keeps them.
            /// </summary>
            public void Reset()
            {
                sellType = SellType.None;

                playerBase = null;
                maxPrice = 0;
                minPrice = 0;
                avgPrice = 0;
                inputPrice = 0;
                onClose = null;
                onClickRegist = null;
            }
        }
    }
}
