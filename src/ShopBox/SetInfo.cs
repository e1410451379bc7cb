namespace ShopBox
{
	/// <summary>
	/// Where the shop box opens: the shop kind (sent as the list request's category) and the
	/// category tab (matched against each goods' subCategory).
	/// </summary>
	public class SetInfo
	{
		public int kindTID;
		public int categoryTID;

		public void Set(int kindTID, int categoryTID)
		{
			this.kindTID = kindTID;
			this.categoryTID = categoryTID;
		}
	}
}
