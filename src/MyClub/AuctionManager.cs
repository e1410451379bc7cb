/*
 * Holds the client-side auction lists. AuctionManager creates one holder each for recruit, bid,
 * regist, interest and hot issue, and its Clear resets all of them in turn. Each holder wraps a
 * list of AuctionGoods with add, remove-by-trade-number and clear helpers. Recruit and interest
 * also keep 1-based page counters. Regist and interest read their capacity limits from
 * MyClubCommonDefineTBL on every access rather than storing them.
 */
namespace MyClub
{
	/// <summary>
	/// Holds one page of goods plus the bid allowance; currPage and maxPage are 1-based, so the
	/// defaults describe a single page.
	/// </summary>
	public class AuctionRecruit
	{
		public System.Collections.Generic.List<global::MyClub.AuctionGoods> lst { get; private set; }
		public int remainBicCount;
		public int maxBidCount;
		public int currPage;
		public int maxPage;
		public bool isDefault;

		/// <summary>
		/// True while at least one bid is left; zero and negative counts both read as no bids.
		/// </summary>
		public bool isUseBid { get { return 0 < remainBicCount; } }
		/// <summary>
		/// Uses &lt;=, so a currPage past maxPage still counts as the last page; with the defaults
		/// (1 and 1) isMaxPage and isMinPage are both true.
		/// </summary>
		public bool isMaxPage { get { return maxPage <= currPage; } }
		public bool isMinPage { get { return currPage <= 1; } }
		public bool isEmpty { get { return lst.Count < 1; } }
		public AuctionRecruit() { lst = new System.Collections.Generic.List<global::MyClub.AuctionGoods>(); remainBicCount = 0; maxBidCount = 0; currPage = 1; maxPage = 1; isDefault = false; }

		/// <summary>
		/// Resets to the same values the constructor sets, reusing the existing list instance.
		/// </summary>
		public void Clear() { lst.Clear(); remainBicCount = 0; maxBidCount = 0; currPage = 1; maxPage = 1; isDefault = false; }
		public void AddGoods(global::MyClub.AuctionGoods goods) { if (null == lst) return; lst.Add(goods); }
		/// <summary>
		/// Removes only the first goods whose tradeNo matches and then stops; an unknown tradeNo
		/// leaves the list unchanged. The other holders' RemoveGoods work the same way.
		/// </summary>
		public void RemoveGoods(long tradeNo) { if (null == lst) return; for (int i = 0; i < lst.Count; ++i) { if (lst[i].tradeNo == tradeNo) { lst.Remove(lst[i]); break; } } }
		public void ClearGoods() { lst.Clear(); }
	}
	public class AuctionBid
	{
		public System.Collections.Generic.List<global::MyClub.AuctionGoods> lst;
		public int ableCount;
		public int useCount;

		/// <summary>
		/// lst is still null at this point, so the list is created here before Clear, which calls
		/// lst.Clear() without a null check.
		/// </summary>
		public AuctionBid() { if (null == lst) lst = new System.Collections.Generic.List<global::MyClub.AuctionGoods>(); Clear(); }

		public void Clear() { lst.Clear(); ableCount = 0; useCount = 0; }
		public void AddGoods(global::MyClub.AuctionGoods goods) { if (null == lst) return; lst.Add(goods); }
		public void RemoveGoods(long tradeNo) { if (null == lst) return; for (int i = 0; i < lst.Count; ++i) { if (lst[i].tradeNo == tradeNo) { lst.Remove(lst[i]); break; } } }
		public void ClearGoods() { lst.Clear(); }
	}
	public class AuctionRegist
	{
		/// <summary>
		/// The list must exist before Clear runs, because Clear dereferences lst directly.
		/// </summary>
		public AuctionRegist() { if (null == lst) lst = new System.Collections.Generic.List<global::MyClub.AuctionGoods>(); Clear(); }

		public System.Collections.Generic.List<global::MyClub.AuctionGoods> lst { get; private set; }
		/// <summary>
		/// Looked up from the common define table on every read; remainCount and AddGoods both
		/// depend on it.
		/// </summary>
		public int maxCount { get { return global::MyClubCommonDefineTBL.GetData(global::MyClubCommonDefineData.AuctionRegistMax); } }
		/// <summary>
		/// Example: maxCount 10 with 3 goods gives 7; a list longer than maxCount gives a negative
		/// value.
		/// </summary>
		public int remainCount { get { return null == lst ? 0 : maxCount - lst.Count; } }

		public void Clear() { lst.Clear(); }
		/// <summary>
		/// Once the list has reached maxCount the goods are dropped silently; nothing tells the
		/// caller it was not added.
		/// </summary>
		public void AddGoods(global::MyClub.AuctionGoods goods) { if (null == lst) return; if (maxCount <= lst.Count) return; lst.Add(goods); }
		public void RemoveGoods(long tradeNo) { if (null == lst) return; for (int i = 0; i < lst.Count; ++i) { if (lst[i].tradeNo == tradeNo) { lst.Remove(lst[i]); break; } } }
		public void ClearGoods() { lst.Clear(); }
		private int GetCurrCount() { if (null == lst) return 0; int count = 0; for (int i = 0; i < lst.Count; ++i) { if (lst[i].isVaild) ++count; } return count; }
		/// <summary>
		/// Orders by sellState descending, then by remainTime ascending. A sellState of 2 comes
		/// before 1 whatever the times; with equal sellState, remainTime 30 comes before 60.
		/// </summary>
		private int CompareByRemain(global::MyClub.AuctionGoods left, global::MyClub.AuctionGoods right)
		{
			if (left.sellState < right.sellState) return 1;
			if (left.sellState > right.sellState) return -1;
			if (left.remainTime < right.remainTime) return -1;
			if (left.remainTime > right.remainTime) return 1;
			return 0;
		}
		/// <summary>
		/// Sorts in place; List.Sort is not stable, so goods that compare equal may change their
		/// relative order.
		/// </summary>
		public void SortByRemain() { lst.Sort(CompareByRemain); }
	}
	/// <summary>
	/// Keeps the card TIDs marked as interest separately from the page of goods loaded for them;
	/// ClearPage drops only the page and counters, while Clear drops the TIDs as well.
	/// </summary>
	public class AuctionInterest
	{
		public System.Collections.Generic.List<int> lstInterest;
		public System.Collections.Generic.List<global::MyClub.AuctionGoods> lstGoods;
		public int currPage;
		public int maxPage;

		public int currCount { get { return null == lstInterest ? 0 : lstInterest.Count; } }
		public int maxCount { get { return global::MyClubCommonDefineTBL.GetData(global::MyClubCommonDefineData.AuctionFavoriteMax); } }
		public bool isMaxPage { get { return maxPage <= currPage; } }
		public bool isMinPage { get { return currPage <= 1; } }
		public bool isEmptyInterest { get { return lstInterest.Count < 1; } }
		public bool isEmptyGoods { get { return lstGoods.Count < 1; } }
		/// <summary>
		/// True once the TID count reaches the table limit, from which point AddInterest refuses
		/// further TIDs.
		/// </summary>
		public bool isMax { get { return maxCount <= currCount; } }

		public AuctionInterest()
		{
			if (null == lstInterest) lstInterest = new System.Collections.Generic.List<int>();
			if (null == lstGoods) lstGoods = new System.Collections.Generic.List<global::MyClub.AuctionGoods>();
			Clear();
		}

		public void Clear() { ClearPage(); ClearInterest(); }
		public void ClearPage() { currPage = 1; maxPage = 1; ClearGoods(); }

		/// <summary>
		/// There is no duplicate check: adding the same TID twice stores it twice and uses two
		/// slots toward maxCount.
		/// </summary>
		public void AddInterest(int cardTID) { if (isMax) return; lstInterest.Add(cardTID); }
		/// <summary>
		/// List.Remove drops only the first occurrence of cardTID and does nothing when it is
		/// absent.
		/// </summary>
		public void RemoveInterest(int cardTID) { if (currCount < 1) return; lstInterest.Remove(cardTID); }
		public void ClearInterest() { if (null == lstInterest) return; lstInterest.Clear(); }
		public bool IsInterest(int cardTID) { return lstInterest.Contains(cardTID); }

		public void AddGoods(global::MyClub.AuctionGoods goods) { if (null == lstGoods) return; lstGoods.Add(goods); }
		public void RemoveGoods(long tradeNo) { if (null == lstGoods) return; for (int i = 0; i < lstGoods.Count; ++i) { if (lstGoods[i].tradeNo == tradeNo) { lstGoods.Remove(lstGoods[i]); break; } } }
		public void ClearGoods() { lstGoods.Clear(); }
	}
	/// <summary>
	/// Holds no state; it exists so AuctionManager can clear it alongside the other holders.
	/// </summary>
	public class AuctionHotIssue
	{
		public AuctionHotIssue() { }
		public void Clear() { }
	}
	/// <summary>
	/// Owns one instance of each auction holder for its whole lifetime; the setters are private, so
	/// callers clear holders rather than replace them.
	/// </summary>
	public class AuctionManager
	{
		public global::MyClub.AuctionRecruit recruit { get; private set; }
		public global::MyClub.AuctionBid bid { get; private set; }
		public global::MyClub.AuctionRegist regist { get; private set; }
		public global::MyClub.AuctionInterest interest { get; private set; }
		public global::MyClub.AuctionHotIssue hotIssue { get; private set; }

		public AuctionManager()
		{
			this.recruit	= new global::MyClub.AuctionRecruit();
			this.bid		= new global::MyClub.AuctionBid();
			this.regist		= new global::MyClub.AuctionRegist();
			this.interest	= new global::MyClub.AuctionInterest();
			this.hotIssue	= new global::MyClub.AuctionHotIssue();
		}

		/// <summary>
		/// Clears every holder, including the interest TIDs, not just the loaded pages.
		/// </summary>
		public void Clear()
		{
			recruit.Clear();
			bid.Clear();
			regist.Clear();
			interest.Clear();
			hotIssue.Clear();
		}
	}
}//namespace MyClub
