namespace ShopBox
{
	/// <summary>
	/// The goods shown by the detail popup and what its buy button calls (shopUID, option index).
	/// </summary>
	public class DetailInfo
	{
		public GoodsData goodsData;
		public System.Action<int, int> onBuy;
	}
}
