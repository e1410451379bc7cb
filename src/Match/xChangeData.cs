/*
 * One substitution record with a sequence number, an incoming card and an outgoing card; Compare
 * orders records by ascending seqNO for List.Sort.
 */
namespace Match
{
	public class xChangeData
	{
		public int seqNO;
		public int inCardTID;
		public int outCardTID;

		public xChangeData()
		{
		}

		public static int Compare(xChangeData left, xChangeData right)
		{
			if(left.seqNO > right.seqNO)
			{
				return 1;
			}
			else if(left.seqNO < right.seqNO)
			{
				return -1;
			}
			return 0;
		}
	}
}
