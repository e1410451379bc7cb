
namespace MyClub
{
    /// <summary>
    /// None is -1 so that Ing takes the value 0; a zeroed SellState field therefore reads as Ing,
    /// not None.
    /// </summary>
    public enum SellState
    {
        /// <summary>
        /// 없음.
        /// </summary>
        None = -1,

        /// <summary>
        /// 대기.
        /// </summary>
        Ing = 0,

        /// <summary>
        /// 대기.
        /// </summary>
        Wating,

        /// <summary>
        /// 실패.
        /// </summary>
        Fail,

        /// <summary>
        /// 성공.
        /// </summary>
        Success,
    }

    public enum SellType
    {
        None = -1,

        /// <summary>
        /// 경매.
        /// </summary>
        Bid = 0,

        /// <summary>
        /// 즉시구매.
        /// </summary> 
        BuyOut = 1,

        /// <summary>
        /// Max equals the count of Bid and BuyOut, so it is valid as a bound for arrays indexed by
        /// SellType.
        /// </summary>
        Max = 2,
    }
}
