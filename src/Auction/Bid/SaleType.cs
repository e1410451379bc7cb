namespace Auction.Bid
{
    public enum SaleType
    {
        None,
        /// <summary>
        /// 경매
        /// </summary>
        Auction,
        /// <summary>
        /// 즉시구매
        /// </summary>
        Instant
    }
}
