/*
 * Holds an opponent index, an agreement flag and a match type.
 */
namespace QuickMatch
{
	public class FriendVersusInfo
	{
		public int opponentIndex;
		public byte isAgree;
		public byte matchQType;

		public FriendVersusInfo()
		{
		}
	}
}
